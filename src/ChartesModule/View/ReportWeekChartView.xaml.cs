using System.Windows.Controls;
using ChartesModule.ViewModel;

namespace ChartesModule.View
{
    /// <summary>
    /// The report's week chart: ChartTemplates' WeekChartTemplate over ReportWeekChartViewModel.
    /// </summary>
    public partial class ReportWeekChartView : UserControl
    {
        /// <summary>
        /// The view model is created directly, not resolved from the container.
        /// </summary>
        public ReportWeekChartView()
        {
            InitializeComponent();
            DataContext = new ReportWeekChartViewModel();
        }
    }
}
