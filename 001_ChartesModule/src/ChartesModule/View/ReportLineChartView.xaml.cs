using System.Windows.Controls;
using ChartesModule.ViewModel;

namespace ChartesModule.View
{
    /// <summary>
    /// The report's copy of LineChartView: the same drawing over ReportLineChartViewModel.
    /// </summary>
    public partial class ReportLineChartView : UserControl
    {
        public ReportLineChartView()
        {
            InitializeComponent();
            DataContext = new ReportLineChartViewModel();
        }
    }
}
