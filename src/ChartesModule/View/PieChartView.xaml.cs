using System.Windows.Controls;
using ChartesModule.ViewModel;

namespace ChartesModule.View
{
    /// <summary>
    /// The four pies: the chosen interval, the last month, the last three months and since the last visit.
    /// </summary>
    public partial class PieChartView : UserControl
    {
        /// <summary>
        /// Each pie gets its own view model, and each computes its series synchronously while being
        /// constructed.
        /// </summary>
        public PieChartView()
        {
            InitializeComponent();
            intervalPie.Content = new PieChartViewModel();
            lastMonthPie.Content = new PieChartViewModelLastMonth();
            lastThreeMonthPie.Content = new PieChartViewModelLastThreeMonth();
            lastVisitPie.Content = new PieChartViewModelLastVisit();
        }
    }
}
