/*
 * Main window; each construction creates a new ShellViewModel as its binding source.
 */
using System.Windows;
using Glukometr.ViewModel;

namespace Glukometr.View
{
    /// <summary>
    /// Interaction logic for ShellWindow.xaml
    /// </summary>
    public partial class ShellWindow : Window
    {
        public ShellWindow()
        {
            InitializeComponent();
            this.DataContext = new ShellViewModel();
        }
    }
}
