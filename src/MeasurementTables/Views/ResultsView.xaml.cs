/*
 * Code-behind that sets a new ResultsViewModel as data context before loading the XAML, so
 * bindings find it at once.
 */
using System.Windows.Controls;
using MeasurementTables.ViewModels;

namespace MeasurementTables.Views
{
    public partial class ResultsView : UserControl
    {
        public ResultsView()
        {
            DataContext = new ResultsViewModel();
            InitializeComponent();
        }
    }
}
