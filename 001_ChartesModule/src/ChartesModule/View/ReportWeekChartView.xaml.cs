using System.Windows.Controls;
using ChartesModule.ViewModel;

namespace ChartesModule.View
{
    /// <summary>
    /// The report's copy of WeekChartView: the same drawing over ReportWeekChartViewModel.
    /// </summary>
    public partial class ReportWeekChartView : UserControl
    {
        public ReportWeekChartView()
        {
            InitializeComponent();
            DataContext = new ReportWeekChartViewModel();
        }
    }
}
