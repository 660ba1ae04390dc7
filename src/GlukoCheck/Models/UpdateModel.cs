/*
 * Does the file work of an update in the working directory. It extracts the downloaded archive
 * over the installed files, removes leftover temporary, pending-overwrite and archive files, and
 * starts the main program before ending this process. Its FtpConnection supplies the archive path,
 * so removal matches where DownloadFile wrote the file.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Ionic.Zip;
using UpgradeModule.Logger;
using UpgradeModule.ViewModels;
using System.Windows;
using UpgradeModule.Models;

namespace UpgradeModule.Models
{
    public class UpdateModel
    {
        public FtpConnection ftp { get; set; }
        public ConfigConnection config { get; set; }
        public UpdateModel()
        {
            ftp = new FtpConnection();
            config = new ConfigConnection();
        }

        public void StartGlucoseApplication()
        {
            // Environment.Exit ends this process right after the launch, so nothing after a call
            // to this method runs.
            Process.Start("Gluko.exe");
            Environment.Exit(0);
        }

        public bool UnZipingFile(string fileName)
        {
            using(var zip = ZipFile.Read(fileName))
            {
                var dir = Directory.GetCurrentDirectory();
                try
                {
                    // Existing files with the same names are replaced without prompting; the
                    // method either returns true or throws.
                    zip.ExtractAll(dir, ExtractExistingFileAction.OverwriteSilently);
                    return true;
                }
                catch(Exception)
                {
                    throw;
                }
            }
        }

        public void RemoveTempFiles()
        {
            var actualFiles = Directory.GetFiles(Directory.GetCurrentDirectory());
            // Keeps paths whose last four characters contain "tmp", e.g. "data.tmp" through
            // ".tmp". The first failed delete stops the loop and the exception goes to the caller.
            var removeFiles = actualFiles.Where(d => d.Substring(d.Length - 4).Contains("tmp")).ToList();
            foreach(var file in removeFiles)
            {
                try
                {
                    File.Delete(file);
                }
                catch(Exception)
                {
                    throw;
                }
            }
        }

        public void RemoveUpdateFile()
        {
            // Built the same way as the download target, so it names the archive that DownloadFile
            // fetched.
            var tempfilename = ftp.TEMP_DIRECTORY + ftp.FILE_NAME;
            if(File.Exists(tempfilename))
            {
                try
                {
                    File.Delete(tempfilename);
                }
                catch(Exception)
                {
                    throw;
                }
            }
        }

        public void RemoveOverridFile()
        {
            var actualFiles = Directory.GetFiles(Directory.GetCurrentDirectory());
            // Matches "PendingOverwrite" anywhere in the full path, not only in the file name.
            var removeFiles = actualFiles.Where(d => d.Contains("PendingOverwrite")).ToList();
            foreach(var file in removeFiles)
            {
                try
                {
                    File.Delete(file);
                }
                catch(Exception)
                {
                    throw;
                }
            }
        }
    }
}
