/*
 * Reads and writes single settings in the XML file config.conf, addressing each one by a path of
 * element names below the document root. Each getter or setter loads the whole file into
 * _xmlConfigFile, walks the path with element, and sets the field back to null afterwards. Most do
 * this through getValue or setValue; the language list does the same steps inline. Setters change
 * one element's text and save the whole document back. No document is kept between calls, so every
 * call sees the file as it is on disk at that moment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using DataCotainerModule.Buisness;

namespace ConfigXmlAccess
{
    /// <summary>
    /// Dostęp do pliku ustawień config.conf wspólnego z programem aktualizującym (UpgradeModule.Models.ConfigConnection).
    /// </summary>
    public class ConfigXmlConnection : IConfigXmlConnection
    {
        /// <summary>
        /// A relative name, so the file is resolved against the process's current directory, both
        /// when loading and when saving.
        /// </summary>
        readonly string FILE_NAME = "config.conf";
        readonly string APPLICATION_TITLE = "Application";
        readonly string VERSION_TITLE = "Version";
        readonly string languageTitle = "Language";
        readonly string languageSelectedTitle = "SelectedLanguage";
        readonly string languagesListTitle = "Languages";
        readonly string DATABASE_TITLE = "DataBase";
        readonly string ACTUAL_FILE_NAME = "ActualFileName";
        readonly string DEFAULT_FILE_NAME = "DefaultFileName";
        readonly string BACKUP_TITLE = "Backup";
        readonly string BACKUP_PERIODS = "Periods";
        readonly string BACKUP_SELECTED_PERIOD = "SelectedPeriod";
        readonly string BACKUP_DATE = "LastBackupDate";
        readonly string DEFAULTS_TITLE = "Defaults";
        readonly string DAY_INTERVAL = "DayIntervals";
        readonly string LOW_INTERVAL = "LowInterval";
        readonly string TOP_INTERVAL = "TopInterval";

        /// <summary>
        /// Holds the loaded document only while one getter or setter runs; it is null before the
        /// first call and after each one.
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

        /// <summary>
        /// Steps down from the root one child per name, taking the first child with that name at
        /// each level. Example: ("Application", "Version") gives root/Application/Version. With an
        /// empty path it returns the root itself. If a name is not found, Element returns null, and
        /// the next step or the caller's use of Value throws a NullReferenceException.
        /// </summary>
        private XElement element(params string[] path)
        {
            XElement result = _xmlConfigFile.Root;
            foreach (string name in path)
                result = result.Element(name);
            return result;
        }

        /// <summary>
        /// Returns the element's Value, which is the concatenated text inside it. The finally
        /// clears the document even when the path lookup throws. OpenConnection sits before the
        /// try, so a failed load throws without reaching it.
        /// </summary>
        private string getValue(params string[] path)
        {
            OpenConnection();
            try
            {
                return element(path).Value;
            }
            finally
            {
                CloseConnection();
            }
        }

        /// <summary>
        /// Replaces the element's content with the given text and saves the whole document to the
        /// same file, so every other setting is written back as it was read. A missing path throws
        /// before Save, which leaves the file on disk unchanged.
        /// </summary>
        private void setValue(string value, params string[] path)
        {
            OpenConnection();
            try
            {
                element(path).Value = value;
                _xmlConfigFile.Save(FILE_NAME);
            }
            finally
            {
                CloseConnection();
            }
        }

        public string GetVersion()
        {
            return getValue(APPLICATION_TITLE, VERSION_TITLE);
        }

        public string GetLanguage()
        {
            return getValue(APPLICATION_TITLE, languageTitle, languageSelectedTitle);
        }

        /// <summary>
        /// Returns true whenever setValue returns, so a failure reaches the caller as an exception,
        /// never as false.
        /// </summary>
        public bool SetLanguage(string language)
        {
            setValue(language, APPLICATION_TITLE, languageTitle, languageSelectedTitle);
            return true;
        }

        /// <summary>
        /// Collects the text of every child of Application/Language/Languages in document order,
        /// whatever the children's element names are. It returns an empty list when there are none.
        /// </summary>
        public List<string> GetLanguagesList()
        {
            OpenConnection();
            try
            {
                return element(APPLICATION_TITLE, languageTitle, languagesListTitle).Elements().Select(s => s.Value).ToList();
            }
            finally
            {
                CloseConnection();
            }
        }

        public string GetActualFileName()
        {
            return getValue(DATABASE_TITLE, ACTUAL_FILE_NAME);
        }

        public void SetActualDataBaseFileName(string fileName)
        {
            setValue(fileName, DATABASE_TITLE, ACTUAL_FILE_NAME);
        }

        public string GetDefaultFileName()
        {
            return getValue(DATABASE_TITLE, DEFAULT_FILE_NAME);
        }

        /// <summary>
        /// Returns the Periods element's text as one raw string; any splitting into separate
        /// periods is left to the caller.
        /// </summary>
        public string GetBackupPeriods()
        {
            return getValue(BACKUP_TITLE, BACKUP_PERIODS);
        }

        public string GetNumbersOfDaysBackupPeriod()
        {
            return getValue(BACKUP_TITLE, BACKUP_SELECTED_PERIOD);
        }

        public void SetSelectedBackupPeriod(string numberOfDays)
        {
            setValue(numberOfDays, BACKUP_TITLE, BACKUP_SELECTED_PERIOD);
        }

        /// <summary>
        /// The stored text is turned into a DateTime by the ToDateTime extension from
        /// DataCotainerModule.Buisness, so that method decides which formats are accepted.
        /// </summary>
        public DateTime GetDateBackup()
        {
            return getValue(BACKUP_TITLE, BACKUP_DATE).ToDateTime();
        }

        /// <summary>
        /// The text is stored exactly as given, so it must be in a form that GetDateBackup's
        /// ToDateTime can read back.
        /// </summary>
        public void SetDateBackup(string date)
        {
            setValue(date, BACKUP_TITLE, BACKUP_DATE);
        }

        public string GetDayInterval()
        {
            return getValue(DEFAULTS_TITLE, DAY_INTERVAL);
        }

        public void SetDayInterval(string dayInterval)
        {
            setValue(dayInterval, DEFAULTS_TITLE, DAY_INTERVAL);
        }

        public string GetLowInterval()
        {
            return getValue(DEFAULTS_TITLE, LOW_INTERVAL);
        }

        public void SetLowInterval(string lowInterval)
        {
            setValue(lowInterval, DEFAULTS_TITLE, LOW_INTERVAL);
        }

        public string GetTopInterval()
        {
            return getValue(DEFAULTS_TITLE, TOP_INTERVAL);
        }

        public void SetTopInterval(string topInterval)
        {
            setValue(topInterval, DEFAULTS_TITLE, TOP_INTERVAL);
        }

        /// <summary>
        /// Nothing to release: no document or file handle is held between calls, so a using block
        /// only limits the object's lifetime.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
