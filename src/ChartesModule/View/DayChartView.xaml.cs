/*
 * Shows the day chart, creating a new DayChartViewModel as its binding source on each
 * construction.
 */
using System.Windows.Controls;
using ChartesModule.ViewModel;

namespace ChartesModule.View
{
    public partial class DayChartView : UserControl
    {
        public DayChartView()
        {
            InitializeComponent();
            DataContext = new DayChartViewModel();
        }
    }
}
