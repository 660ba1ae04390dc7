/*
 * Talks to the update server through WebClient, using the server address and credentials from
 * config.conf. CheckUpdated compares the local version in the config with the text of version.txt
 * on the server. DownloadFile fetches the update archive into an Update folder under the working
 * directory. checkedVersion is shared state: CheckNumberUpdatingVersion fills it, and callers read
 * it afterwards to save the new version.
 */
using System;
using System.Globalization;
using System.Net;
using System.Net.NetworkInformation;
using System.Xml.XPath;
using UpgradeModule.Models;
using UpgradeModule.ViewModels;
using UpgradeModule.Views;

namespace UpgradeModule.Models
{
    public class FtpConnection
    {
        public string errorInfo { get; set; }
        /// <summary>
        /// Each read builds a new ConfigConnection and reloads config.conf, so one request reads
        /// the file separately for the login, the password and the server.
        /// </summary>
        private string LOGIN { get { return new ConfigConnection().GetUpdateLogin(); } }
        private string PASSWORD { get { return new ConfigConnection().GetUpdatePassword(); } }
        private string FTP_SERVET { get { return new ConfigConnection().GetUpdateServer(); } }
        private readonly string CATALOG = "/public_html/gluko";
        private readonly string VERSION_FILE = "/version.txt";
        public readonly string NEW_VERSION_FILE = "/GlukoChek.zip";
        /// <summary>
        /// Fixed when the object is constructed; a later change of working directory does not move
        /// it.
        /// </summary>
        public readonly string TEMP_DIRECTORY = System.IO.Directory.GetCurrentDirectory() + "/Update/";
        public readonly string FILE_NAME = "GlukoChek.zip";
        private string actualVersion;
        public string checkedVersion;

        public void CheckNumberUpdatingVersion()
        {
            // The configured server string is joined to the catalog and file names with no
            // separator added.
            string request = FTP_SERVET + CATALOG + VERSION_FILE;
            using(WebClient client = new WebClient())
            {
                client.Credentials = new NetworkCredential(LOGIN, PASSWORD);
                try
                {
                    // The whole file text is kept as it is, with no trimming; CheckUpdated later
                    // normalizes commas.
                    checkedVersion = client.DownloadString(request);
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        public bool CheckUpdated()
        {
            try
            {
                // The local version loads first, so a missing or unreadable config.conf throws
                // before any network request.
                GetActualVersion();
            }
            catch(Exception)
            {
                throw;
            }

            CheckNumberUpdatingVersion();

            // Commas become dots on both sides so versions written with commas still parse. For
            // example, server "1,2,1" against local "1.2" gives 1.2.1 > 1.2, so the method returns
            // true.
            checkedVersion = checkedVersion.Replace(",", ".");
            actualVersion = actualVersion.Replace(",", ".");
            try
            {
                // Version.Parse needs two to four numeric parts. A single number throws
                // ArgumentException and non-numeric text throws FormatException; both go to the
                // caller. Equal versions return false.
                if(Version.Parse(checkedVersion) > Version.Parse(actualVersion))
                    return true;
            }
            catch(Exception)
            {
                throw;
            }
            return false;
        }

        public void DownloadFile(UpgradeWindowViewModel vm)
        {
            try
            {
                string request = FTP_SERVET + CATALOG + NEW_VERSION_FILE;

                using(var client = new WebClient())
                {

                    client.Credentials = new NetworkCredential(LOGIN, PASSWORD);
                    // CreateDirectory does nothing if the folder already exists, and the download
                    // replaces any earlier archive with the same name.
                    System.IO.Directory.CreateDirectory(TEMP_DIRECTORY);
                    client.DownloadFile(request, TEMP_DIRECTORY + FILE_NAME);
                }
            }
            catch(Exception)
            {
                throw;
            }
        }

        public bool CheckNetworkAvailable(long minimumSpeed)
        {
            // A quick system-wide check runs first; only after it passes are the adapters
            // inspected one by one.
            if(!NetworkInterface.GetIsNetworkAvailable())
            {
                return false;
            }

            NetworkInterface[] adapters = NetworkInterface.GetAllNetworkInterfaces();

            foreach(NetworkInterface networkInterface in adapters)
            {
                // Accepts the first adapter that is up and is not a loopback, tunnel or virtual
                // adapter (by name or description), nor one of the two listed descriptions. The
                // method returns false if none qualifies.
                if(networkInterface.OperationalStatus == OperationalStatus.Up
                    && (networkInterface.NetworkInterfaceType != NetworkInterfaceType.Loopback
                    && networkInterface.NetworkInterfaceType != NetworkInterfaceType.Tunnel)
                    && networkInterface.Speed >= minimumSpeed
                    && (networkInterface.Description.IndexOf("virtual", StringComparison.OrdinalIgnoreCase) < 0)
                    && (networkInterface.Name.IndexOf("virtual", StringComparison.OrdinalIgnoreCase) < 0)
                    && (!networkInterface.Description.Equals("Microsoft Loopback Adapter", StringComparison.OrdinalIgnoreCase))
                    && (!networkInterface.Description.Equals("TAP-Windows Adapter V9", StringComparison.OrdinalIgnoreCase)))
                {
                    return true;
                }
            }
            return false;
        }

        private void GetActualVersion()
        {
            var conf = new ConfigConnection();
            actualVersion = conf.GetVersion();
        }
    }
}
