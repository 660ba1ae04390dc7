using System.Windows.Controls;
using ChartesModule.ViewModel;

namespace ChartesModule.View
{
    /// <summary>
    /// The report's copy of DayChartView: the same drawing over ReportDayChartViewModel.
    /// </summary>
    public partial class ReportDayChartView : UserControl
    {
        public ReportDayChartView()
        {
            InitializeComponent();
            DataContext = new ReportDayChartViewModel();
        }
    }
}
