/*
 * Code-behind for the settings view. It creates its own SettingsViewModel as the data context, so
 * constructing the view loads every setting from the configuration and databases.
 */
using DataCotainerModule.InfrastructureMVVM;
using GlobalSettingsModule.ModelView;
using System.Windows;
using System.Windows.Controls;

namespace GlobalSettingsModule.View
{
    /// <summary>
    /// Interaction logic for SettingsView.xaml
    /// </summary>
    public partial class SettingsView : UserControl
    {
        public SettingsView()
        {
            InitializeComponent();
            // The view model's constructor runs all its loaders synchronously here, before the
            // view is shown.
            this.DataContext = new SettingsViewModel(this);


            
        }

        public void SetInitialSettings(double glucoseLowInterval, double glucoseTopInterval)
        {
            double minI = glucoseLowInterval / 460;
            double maxI = glucoseTopInterval / 460;
            
        }


       
    }
}
