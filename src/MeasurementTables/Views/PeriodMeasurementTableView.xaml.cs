/*
 * Code-behind that loads the XAML and gives each new view its own PeriodMeasurementTableViewModel
 * as data context.
 */
using System.Windows.Controls;
using MeasurementTables.ViewModels;

namespace MeasurementTables.Views
{
    public partial class PeriodMeasurementTableView : UserControl
    {
        public PeriodMeasurementTableView()
        {
            InitializeComponent();
            DataContext = new PeriodMeasurementTableViewModel();
        }
    }
}
