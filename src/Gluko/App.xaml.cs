/*
 * Startup sets the UI culture from config.conf first, and then runs the bootstrapper.
 */
using System.Windows;
using ConfigXmlAccess;

namespace Glukometr
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            // This runs before the bootstrapper, so whatever the bootstrapper creates looks up
            // resources in the chosen language.
            new LanguageHelper().SetCultureLanguage();
            new Bootstrapper().Run();
        }
    }
}
