using System.Windows.Controls;
using ChartesModule.ViewModel;

namespace ChartesModule.View
{
    /// <summary>
    /// The report's day chart: ChartTemplates' DayChartTemplate over ReportDayChartViewModel.
    /// </summary>
    public partial class ReportDayChartView : UserControl
    {
        /// <summary>
        /// The view model is created directly, not resolved from the container.
        /// </summary>
        public ReportDayChartView()
        {
            InitializeComponent();
            DataContext = new ReportDayChartViewModel();
        }
    }
}
