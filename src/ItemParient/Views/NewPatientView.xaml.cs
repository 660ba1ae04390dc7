/*
 * Only loads the new-patient view's XAML; no DataContext is set in code.
 */
using System.Windows.Controls;

namespace ItemParient.Views
{
    public partial class NewPatientView : UserControl
    {
        public NewPatientView()
        {
            InitializeComponent();
        }
    }
}
