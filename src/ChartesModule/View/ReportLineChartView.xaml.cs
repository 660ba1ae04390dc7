using System.Windows.Controls;
using ChartesModule.ViewModel;

namespace ChartesModule.View
{
    /// <summary>
    /// The report's line chart: ChartTemplates' LineChartTemplate over ReportLineChartViewModel.
    /// </summary>
    public partial class ReportLineChartView : UserControl
    {
        /// <summary>
        /// The view model is created directly, not resolved from the container.
        /// </summary>
        public ReportLineChartView()
        {
            InitializeComponent();
            DataContext = new ReportLineChartViewModel();
        }
    }
}
