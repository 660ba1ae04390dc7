/*
 * Only loads the patient edit view's XAML; no DataContext is set in code.
 */
using System.Windows.Controls;

namespace ItemParient.Views
{
    public partial class EditPatientView : UserControl
    {
        public EditPatientView()
        {
            InitializeComponent();
        }
    }
}
