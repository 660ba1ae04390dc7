using System.Windows;

namespace UpgradeModule.Views
{
    /// <summary>
    /// Interaction logic for UpgradeWindow.xaml
    /// </summary>
    public partial class UpgradeWindow : Window
    {
        /// <summary>
        /// No logic beyond loading the XAML. The behaviour lives in UpgradeWindowViewModel.
        /// </summary>
        public UpgradeWindow()
        {
            InitializeComponent();
        }
    }
}
