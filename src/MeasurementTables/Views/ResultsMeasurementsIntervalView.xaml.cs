/*
 * Code-behind that loads the XAML and gives each new view its own
 * ResultsMeasurementsInvervalViewModel as data context.
 */
using System.Windows.Controls;
using MeasurementTables.ViewModels;

namespace MeasurementTables.Views
{
    public partial class ResultsMeasurementsIntervalView : UserControl
    {
        public ResultsMeasurementsIntervalView()
        {
            InitializeComponent();
            DataContext = new ResultsMeasurementsInvervalViewModel();
        }
    }
}
