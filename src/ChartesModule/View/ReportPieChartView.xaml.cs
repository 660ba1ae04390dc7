using System.Windows.Controls;
using ChartesModule.ViewModel;

namespace ChartesModule.View
{
    /// <summary>
    /// The report's pie, with ChartTemplates' pie styles, over ReportPieChartViewModel (the report's interval).
    /// </summary>
    public partial class ReportPieChartView : UserControl
    {
        /// <summary>
        /// The view model is created directly, not resolved from the container or the service
        /// locator.
        /// </summary>
        public ReportPieChartView()
        {
            InitializeComponent();
            DataContext = new ReportPieChartViewModel();
        }
    }
}
