/*
 * Tests the update module against a Python FTP server script that runs as a child process for each
 * test. The constructor builds the server root with public_html/gluko, picks a free loopback port,
 * starts the script and waits for its "ready" line. It then points UpdateServer in the test's
 * config.conf at that port. Tests place version.txt and GlukoChek.zip in the served folder.
 * Dispose stops the server before the base cleanup and then deletes the server root.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml.Linq;
using GlukoCheck.Languages;
using Ionic.Zip;
using UpgradeModule;
using UpgradeModule.Models;
using UpgradeModule.ViewModels;
using Xunit;

namespace GlukoChek.Tests
{
    /// <summary>The updater against stubs/ftp (the stand-in update server) started on a free port here.</summary>
    public class UpdaterTests : TestBase
    {
        private readonly Process server;
        private readonly string serverRoot;
        private readonly string served;

        public UpdaterTests()
        {
            // The server root sits beside Folder, not inside it, so Dispose deletes it separately.
            serverRoot = Folder + "-ftp";
            served = Path.Combine(serverRoot, "public_html", "gluko");
            Directory.CreateDirectory(served);
            // Port 0 lets the system choose a free port. The listener is stopped again so that the
            // script can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            server = StartStub(Path.Combine("ftp", "update_server.py"), $"\"{serverRoot}\" {port}");
            // Blocks until the script prints its first line; any line other than "ready" fails the
            // constructor.
            Assert.Equal("ready", server.StandardOutput.ReadLine());

            var config = XDocument.Load("config.conf");
            config.Root.Element("Application").Element("UpdateServer").Value = "ftp://127.0.0.1:" + port;
            config.Save("config.conf");
        }

        private void Serve(string version)
        {
            File.WriteAllText(Path.Combine(served, "version.txt"), version);
        }

        [Fact]
        public void OnlyANewerServerVersionIsAnUpdate()
        {
            // Nothing is served yet, so the check is expected to throw a WebException rather than
            // return false.
            Assert.Throws<WebException>(() => new FtpConnection().CheckUpdated());
            // The asserts that follow expect "1,1" to count as newer and "1.0" and "0.9" not to,
            // so a comma is treated like a dot.
            Serve("1,1");
            Assert.True(new FtpConnection().CheckUpdated());
            Serve("1.0");
            Assert.False(new FtpConnection().CheckUpdated());
            Serve("0.9");
            Assert.False(new FtpConnection().CheckUpdated());
            // minor 10 comes after minor 9
            new ConfigConnection().SetVersion("1.9");
            // Expects the trailing newline to be ignored and each part to be compared as a number:
            // 10 > 9, although "1.10" sorts before "1.9" as text.
            Serve("1.10\n");
            Assert.True(new FtpConnection().CheckUpdated());

            // the server account is the one config.conf names
            var config = XDocument.Load("config.conf");
            // A wrong password in config.conf should make the server login fail, which surfaces as
            // a WebException.
            config.Root.Element("Application").Element("UpdatePassword").Value = "not-the-password";
            config.Save("config.conf");
            Assert.Throws<WebException>(() => new FtpConnection().CheckUpdated());
        }

        [Fact]
        public void DownloadedZipIsUnpackedIntoTheWorkingFolderAndTheServerVersionStored()
        {
            Serve("1.1");
            using (var zip = new ZipFile())
            {
                zip.AddEntry("Gluko.exe", "new program");
                zip.AddEntry("pl/Gluko.resources.dll", "new resources");
                zip.Save(Path.Combine(served, "GlukoChek.zip"));
            }
            // An old Gluko.exe already exists, so the assert below shows that unpacking overwrites
            // existing files.
            File.WriteAllText("Gluko.exe", "old program");

            // the steps of ViewUpdate.DoWork (which ends by starting Gluko.exe and leaving)
            var vm = new UpgradeWindowViewModel();
            var ftp = new FtpConnection();
            ftp.DownloadFile(vm);
            // Unpacks the downloaded archive, including its pl/ subfolder, into the current folder
            // and must return true.
            Assert.True(vm.model.UnZipingFile(ftp.TEMP_DIRECTORY + ftp.NEW_VERSION_FILE));
            // Reads the served version into checkedVersion, which is then stored, so the final
            // CheckUpdated sees equal versions and returns false.
            ftp.CheckNumberUpdatingVersion();
            new ConfigConnection().SetVersion(ftp.checkedVersion);

            Assert.Equal("new program", File.ReadAllText("Gluko.exe"));
            Assert.Equal("new resources", File.ReadAllText(Path.Combine("pl", "Gluko.resources.dll")));
            Assert.Equal("1.1", new ConfigConnection().GetVersion());
            Assert.False(new FtpConnection().CheckUpdated());
        }

        [Fact]
        public void FirstStartStoresTheSystemLanguageOnce()
        {
            // The UI culture belongs to the thread, so it is saved here and restored in finally
            // even when an assert fails.
            var culture = Thread.CurrentThread.CurrentUICulture;
            try
            {
                var conf = new ConfigConnection();
                // English is stored first so that the test can see SetupLanguages replace it on
                // first start with the language of the pl-PL culture.
                conf.SetLanguage("English");
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("pl-PL");
                new LanguageHelper().SetupLanguages();
                Assert.Equal("Polski", conf.GetLanguage());
                Assert.Equal("Nowa aktualizacja", LangUd.Title);
                // The first SetupLanguages is expected to clear the first-start state.
                Assert.False(conf.CheckFirstStartApp());

                conf.SetLanguage("English");
                // On this second call the stored English is kept even though the culture is still
                // pl-PL, because the system language is only taken on first start.
                new LanguageHelper().SetupLanguages();
                Assert.Equal("English", conf.GetLanguage());
                Assert.Equal("New update", LangUd.Title);
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = culture;
            }
        }

        public override void Dispose()
        {
            // Kill only if the process is still running. WaitForExit then makes sure the process
            // has ended before its root folder is deleted.
            if (!server.HasExited)
                server.Kill();
            server.WaitForExit();
            base.Dispose();
            try { Directory.Delete(serverRoot, true); } catch (IOException) { }
        }
    }
}
