/*
 * Code-behind that loads the XAML and gives each new view its own PatientsListViewModel as data
 * context.
 */
using System.Windows.Controls;
using PatientsListModule.ViewModels;

namespace PatientsListModule.Views
{
    public partial class PatientsListView : UserControl
    {
        public PatientsListView()
        {
            InitializeComponent();
            this.DataContext = new PatientsListViewModel();
        }
    }
}
