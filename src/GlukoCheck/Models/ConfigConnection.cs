/*
 * Reads and writes config.conf, an XML file whose root holds an Application element with Version,
 * FirstStart, Language/SelectedLanguage and the update server, login and password. Each getter and
 * setter loads the file afresh, works on that copy and, for setters, saves it back. So no state
 * survives between calls, and writes by other instances are seen on the next call. A missing
 * element makes the .Value access throw NullReferenceException, which reaches the caller.
 */
using System;
using System.Xml.Linq;
using System.Xml.XPath;

namespace UpgradeModule.Models
{
    public class ConfigConnection : IDisposable
    {
        /// <summary>
        /// The relative name is resolved against the current working directory.
        /// </summary>
        readonly string FILE_NAME = "config.conf";
        readonly string APPLICATION_TITLE = "Application";
        readonly string VERSION_TITLE = "Version";
        readonly string FIRST_START = "FirstStart";
        readonly string languageTitle = "Language";
        readonly string languageSelectedTitle = "SelectedLanguage";
        readonly string UPDATE_SERVER = "UpdateServer";
        readonly string UPDATE_LOGIN = "UpdateLogin";
        readonly string UPDATE_PASSWORD = "UpdatePassword";

        /// <summary>
        /// Holds the loaded document only during a single call; CloseConnection drops it.
        /// </summary>
        private XDocument _xmlConfigFile;

        private void OpenConnection()
        {
            _xmlConfigFile = XDocument.Load(FILE_NAME);
        }

        private void CloseConnection()
        {
            _xmlConfigFile = null;
        }

        public string GetVersion()
        {
            string version = null;
            try
            {
                OpenConnection();
                version = _xmlConfigFile.Root.Element(APPLICATION_TITLE).Element(VERSION_TITLE).Value;
                CloseConnection();
            }
            catch (Exception)
            {
                throw;
            }

            return version;
        }

        public string GetUpdateServer()
        {
            return getApplicationValue(UPDATE_SERVER);
        }

        public string GetUpdateLogin()
        {
            return getApplicationValue(UPDATE_LOGIN);
        }

        public string GetUpdatePassword()
        {
            return getApplicationValue(UPDATE_PASSWORD);
        }

        /// <summary>
        /// The finally block clears the document even when the element is missing and the lookup
        /// throws.
        /// </summary>
        private string getApplicationValue(string name)
        {
            OpenConnection();
            try
            {
                return _xmlConfigFile.Root.Element(APPLICATION_TITLE).Element(name).Value;
            }
            finally
            {
                CloseConnection();
            }
        }

        public bool SetVersion(string version)
        {
            OpenConnection();
            bool isComplate = false;
            // The value is changed in memory before saving, so if Save throws, the file on disk
            // keeps the old version.
            _xmlConfigFile.Root.Element(APPLICATION_TITLE).Element(VERSION_TITLE).Value = version;
            try
            {
                _xmlConfigFile.Save(FILE_NAME);
                isComplate = true;
            }
            catch (Exception)
            {
                throw;
            }
            CloseConnection();
            return isComplate;
        }

        public bool CheckFirstStartApp()
        {
            OpenConnection();
            bool result = false;
            var app = _xmlConfigFile.Root.Element(APPLICATION_TITLE).Element(FIRST_START);
            // FirstStart flips from "Yes" to "No" here, so true is returned only once. Any other
            // value, including "yes" in lower case, counts as not the first start.
            if(app.Value == "Yes")
            {
                result =  true;
                app.Value = "No";
            }
            try
            {
                // The document is saved even when nothing changed, so this call always needs write
                // access to config.conf.
                _xmlConfigFile.Save(FILE_NAME);
            }
            catch(Exception)
            {
                throw;
            }
            CloseConnection();
            return result;
        }

        public bool SetLanguage(string language)
        {
            OpenConnection();
            bool result = false;
            _xmlConfigFile.Root.Element(APPLICATION_TITLE).Element(languageTitle).Element(languageSelectedTitle).Value = language;
            try
            {
                _xmlConfigFile.Save(FILE_NAME);
                result = true;
            }
            catch(Exception)
            {
                throw;
            }
            finally
            {
                CloseConnection();
            }
            return result;
        }

        public string GetLanguage()
        {
            OpenConnection();
            try
            {
                return _xmlConfigFile.Root.Element(APPLICATION_TITLE).Element(languageTitle).Element(languageSelectedTitle).Value;
            }
            catch(Exception)
            {
                throw;
            }
            finally
            {
                CloseConnection();
            }
        }

        public void Dispose()
        {
        }
    }
}
