/*
 * Download screen, which creates its own DownloadViewModel as the DataContext on each
 * construction.
 */
using System.Windows.Controls;
using DownloadModule.ViewModels;

namespace DownloadModule.Views
{
    public partial class DownloadView : UserControl
    {
        public DownloadView()
        {
            InitializeComponent();
            this.DataContext = new DownloadViewModel();
        }
    }
}
