/*
 * Summary view that creates a new SummaryViewModel as its DataContext on each construction.
 */
using ItemParient.ViewModels;
using System.Windows.Controls;

namespace ItemParient.Views
{
    public partial class SummaryView : UserControl
    {
        public SummaryView()
        {
            InitializeComponent();
            this.DataContext = new SummaryViewModel();
        }
    }
}
