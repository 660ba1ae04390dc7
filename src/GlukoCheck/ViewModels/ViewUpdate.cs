/*
 * Runs the update as three numbered steps in one loop. Step 0 clears leftovers and downloads the
 * archive, step 1 extracts it and records the new version, and step 2 starts the main program
 * through IsReady. Failures are logged and most also show a message box, but a failed download or
 * install still ends in step 2. Status text and progress are written to the view model along the
 * way.
 */
using System;
using System.Windows;
using GlukoCheck.Languages;
using UpgradeModule;
using UpgradeModule.Logger;
using UpgradeModule.Models;
using UpgradeModule.ViewModels;

namespace GlukoCheck.ViewModels
{
    public class ViewUpdate
    {
        /// <summary>
        /// Set in step 0 and reused in step 1 for the archive path and the version check.
        /// </summary>
        private FtpConnection ftp;
        public void DoWork(UpgradeWindowViewModel vm)
        {
            var langHelp = new LanguageHelper();
            // This runs on a background thread, whose UI culture is set here so LangUd messages
            // match the saved language.
            langHelp.InitializeLanguage();

            // Each step is a separate if on i, not an else-if. A successful step 0 falls through
            // to the end of the body, and the loop increment moves on to step 1.
            for (int i = 0; i < 3; i++)
            {
                if (i == 0)
                {
                    try
                    {
                        vm.model.RemoveUpdateFile();
                    }
                    catch (Exception ex)
                    {
                        Logger.Write(ex.Message, ex.StackTrace, ex.TargetSite.Name);
                    }
                    try
                    {
                        vm.model.RemoveOverridFile();
                    }
                    catch (Exception ex)
                    {
                        Logger.Write(ex.Message, ex.StackTrace, ex.TargetSite.Name);
                    }
                    try
                    {
                        // Only this cleanup shows a message, the directory-edit error; the two
                        // cleanups above are only logged.
                        vm.model.RemoveTempFiles();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(LangUd.errorDirectoryEdit, LangUd.atorizationError, MessageBoxButton.OK,
                            MessageBoxImage.Error);
                        Logger.Write(ex.Message, ex.StackTrace, ex.TargetSite.Name);
                    }

                    vm.FirstLineText = LangUd.wait;
                    vm.SecundLineText = LangUd.downloading;
                    try
                    {
                        ftp = new FtpConnection();
                        ftp.DownloadFile(vm);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(LangUd.downloadError, LangUd.aktualizationError, MessageBoxButton.OK,
                            MessageBoxImage.Error);
                        Logger.Write(ex.Message, ex.StackTrace, ex.TargetSite.Name);
                        i = 1;      // nothing to install: go on with step 2, the start of the program
                        // continue runs the loop increment, so i becomes 2 and a failed download
                        // never reaches extraction.
                        continue;
                    }
                }
                if (i == 1)
                {
                    vm.SecundLineText = LangUd.installing;
                    try
                    {
                        if (vm.model.UnZipingFile(ftp.TEMP_DIRECTORY + ftp.NEW_VERSION_FILE))
                        {
                            vm.Progress = 100;
                            var conf = new ConfigConnection();
                            // The server's version.txt is read again and saved as the local
                            // version, so the next startup's CheckUpdated finds no newer version.
                            // If extraction failed, the old version stays and the update is
                            // offered again.
                            ftp.CheckNumberUpdatingVersion();
                            conf.SetVersion(ftp.checkedVersion);
                        }
                    }
                    catch (Ionic.Zip.BadReadException ex)
                    {
                        MessageBox.Show(LangUd.damagedArchiwum, LangUd.instalError, MessageBoxButton.OK,
                            MessageBoxImage.Error);
                        Logger.Write(ex.Message, ex.StackTrace, ex.TargetSite.Name);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(LangUd.downladUpdateError, LangUd.instalError, MessageBoxButton.OK,
                            MessageBoxImage.Error);
                        Logger.Write(ex.Message, ex.StackTrace, ex.TargetSite.Name);
                    }
                    finally
                    {
                        try
                        {
                            // Runs after success or failure. The downloaded archive itself stays
                            // until step 0 of a later update removes it.
                            vm.model.RemoveTempFiles();
                            vm.model.RemoveOverridFile();
                        }
                        catch (Exception ex)
                        {
                            Logger.Write(ex.Message, ex.StackTrace, ex.TargetSite.Name);
                        }
                    }
                }

                if (i == 2)
                {
                    // Setting IsReady launches the main program and exits the process, so the loop
                    // ends here.
                    vm.IsReady = true;
                }
            }
        }
    }
}
