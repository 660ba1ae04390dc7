/*
 * Shows the week chart, creating a new WeekChartViewModel as its binding source on each
 * construction.
 */
using System.Windows.Controls;
using ChartesModule.ViewModel;

namespace ChartesModule.View
{
    public partial class WeekChartView : UserControl
    {
        public WeekChartView()
        {
            InitializeComponent();
            DataContext = new WeekChartViewModel();
        }
    }
}
