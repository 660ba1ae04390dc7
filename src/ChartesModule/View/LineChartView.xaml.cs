/*
 * Shows the line chart, creating a new LineChartViewModel as its binding source on each
 * construction.
 */
using System.Windows.Controls;
using ChartesModule.ViewModel;

namespace ChartesModule.View
{
    public partial class LineChartView : UserControl
    {
        public LineChartView()
        {
            InitializeComponent();
            DataContext = new LineChartViewModel();
        }
    }
}
