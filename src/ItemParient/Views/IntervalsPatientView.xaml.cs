/*
 * Patient settings view; each construction creates a new IntervalsPatientViewModel, which loads
 * the current values at once.
 */
using ItemParient.ViewModels;
using System.Windows.Controls;

namespace ItemParient.Views
{
    public partial class IntervalsPatientView : UserControl
    {
        public IntervalsPatientView()
        {
            InitializeComponent();
            this.DataContext = new IntervalsPatientViewModel();
        }
    }
}
