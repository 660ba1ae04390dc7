/*
 * Runs the updater's startup: it creates the log file, applies the saved UI language, then asks
 * the update server whether a newer version exists. Network, file and parsing failures are logged,
 * some with an error box, and they leave isNewUpdate false. A newer version opens the upgrade
 * window; otherwise the main program is launched and this process exits.
 */
using System;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Windows;
using System.Xml;
using UpgradeModule;
using UpgradeModule.Logger;
using UpgradeModule.Models;
using UpgradeModule.ViewModels;
using UpgradeModule.Views;

namespace UpgradeModule
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            // The log file is created before anything below can call Logger.Write.
            Logger.Logger.CreateLoggerFile();
            var langHelper = new LanguageHelper();

            // Runs before any window is created, so the thread's UI culture already selects the
            // right LangUd strings.
            langHelper.SetupLanguages();
            base.OnStartup(e);
            var connect = new FtpConnection();
            bool isNewUpdate = false;
            try
            {
                // With a minimum speed of 0, any adapter that is up and passes the name filters
                // counts. If no adapter qualifies, the server check is skipped and the main
                // program starts.
                if (connect.CheckNetworkAvailable(0))
                    isNewUpdate = connect.CheckUpdated();
            }
            catch (FileNotFoundException ex)
            {
                // FileNotFound, IO, Format and Xml failures (for example a missing config.conf or
                // a non-numeric version string) are only logged, with no message box.
                Logger.Logger.Write(ex.Message, ex.StackTrace, ex.TargetSite.Name);
            }
            catch (IOException ex)
            {
                Logger.Logger.Write(ex.Message, ex.StackTrace, ex.TargetSite.Name);
            }
            catch (FormatException ex)
            {
                Logger.Logger.Write(ex.Message, ex.StackTrace, ex.TargetSite.Name);
            }
            catch (XmlException ex)
            {
                Logger.Logger.Write(ex.Message, ex.StackTrace, ex.TargetSite.Name);
            }
            catch (WebException ex)
            {
                MessageBox.Show("Nie mozna nawiązań połączenia z serwerem.", "Błąd połączenia z serwerem", MessageBoxButton.OK,
                        MessageBoxImage.Error);
                Logger.Logger.Write(ex.Message, ex.StackTrace, ex.TargetSite.Name);
            }
            catch(ArgumentNullException ex)
            {
                MessageBox.Show("Nie znaleziono pliku wersji na serwerze.", "Błąd połączenia z serwerem", MessageBoxButton.OK,
                        MessageBoxImage.Error);
                Logger.Logger.Write(ex.Message, ex.StackTrace, ex.TargetSite.Name);
            }
            catch (NotSupportedException ex)
            {
                MessageBox.Show("Nie można odczytać pliku wersji.", "Błąd połączenia z serwerem", MessageBoxButton.OK,
                        MessageBoxImage.Error);
                Logger.Logger.Write(ex.Message, ex.StackTrace, ex.TargetSite.Name);
            }
            catch (Exception ex)
            {
                // This general handler must stay after the specific ones above. It also covers
                // other errors, such as the ArgumentException that Version.Parse throws for a
                // version with a single component.
                MessageBox.Show("Problem podczas łączenia z serwerem, spróbuj później.", "Błąd połączenia z serwerem", MessageBoxButton.OK,
                        MessageBoxImage.Error);
                Logger.Logger.Write(ex.Message, ex.StackTrace, ex.TargetSite.Name);
            }



            if (isNewUpdate)
            {
                var upgrad = new UpgradeWindow();
                upgrad.Show();
            }
            else
            {
                var update = new UpdateModel();  
                // StartGlucoseApplication ends the process with Environment.Exit, so control does
                // not come back here.
                update.StartGlucoseApplication();
                GC.Collect();
            }
        }
    }
}
