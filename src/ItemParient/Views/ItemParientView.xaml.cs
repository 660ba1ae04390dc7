/*
 * Patient view that creates a new ItemPatientViewModel as its DataContext on each construction.
 */
using ItemParient.ViewModels;
using System.Windows.Controls;

namespace ItemParient.Views
{
    public partial class ItemParientView : UserControl
    {
        public ItemParientView()
        {
            InitializeComponent();
            this.DataContext = new ItemPatientViewModel();
        }
    }
}
