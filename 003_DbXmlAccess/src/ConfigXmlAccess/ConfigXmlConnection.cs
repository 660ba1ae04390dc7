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

        private XDocument _xmlDbFile;

        private void OpenConnection()
        {
            _xmlDbFile = XDocument.Load(FILE_NAME);
        }

        private void CloseConnection()
        {
            _xmlDbFile = null;
        }

        private string getValue(string section, string name)
        {
            OpenConnection();
            try
            {
                return _xmlDbFile.Root.Element(section).Element(name).Value;
            }
            finally
            {
                CloseConnection();
            }
        }

        private void setValue(string section, string name, string value)
        {
            OpenConnection();
            try
            {
                _xmlDbFile.Root.Element(section).Element(name).Value = value;
                _xmlDbFile.Save(FILE_NAME);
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
            OpenConnection();
            try
            {
                return _xmlDbFile.Root.Element(APPLICATION_TITLE).Element(languageTitle).Element(languageSelectedTitle).Value;
            }
            finally
            {
                CloseConnection();
            }
        }

        public bool SetLanguage(string language)
        {
            OpenConnection();
            try
            {
                _xmlDbFile.Root.Element(APPLICATION_TITLE).Element(languageTitle).Element(languageSelectedTitle).Value = language;
                _xmlDbFile.Save(FILE_NAME);
                return true;
            }
            finally
            {
                CloseConnection();
            }
        }

        public List<string> GetLanguagesList()
        {
            OpenConnection();
            try
            {
                return _xmlDbFile.Root.Element(APPLICATION_TITLE).Element(languageTitle).Element(languagesListTitle)
                    .Elements().Select(s => s.Value).ToList();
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
            setValue(DATABASE_TITLE, ACTUAL_FILE_NAME, fileName);
        }

        public string GetDefaultFileName()
        {
            return getValue(DATABASE_TITLE, DEFAULT_FILE_NAME);
        }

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
            setValue(BACKUP_TITLE, BACKUP_SELECTED_PERIOD, numberOfDays);
        }

        public DateTime GetDateBackup()
        {
            return getValue(BACKUP_TITLE, BACKUP_DATE).ToDateTime();
        }

        public void SetDateBackup(string date)
        {
            setValue(BACKUP_TITLE, BACKUP_DATE, date);
        }

        public string GetDayInterval()
        {
            return getValue(DEFAULTS_TITLE, DAY_INTERVAL);
        }

        public void SetDayInterval(string dayInterval)
        {
            setValue(DEFAULTS_TITLE, DAY_INTERVAL, dayInterval);
        }

        public string GetLowInterval()
        {
            return getValue(DEFAULTS_TITLE, LOW_INTERVAL);
        }

        public void SetLowInterval(string lowInterval)
        {
            setValue(DEFAULTS_TITLE, LOW_INTERVAL, lowInterval);
        }

        public string GetTopInterval()
        {
            return getValue(DEFAULTS_TITLE, TOP_INTERVAL);
        }

        public void SetTopInterval(string topInterval)
        {
            setValue(DEFAULTS_TITLE, TOP_INTERVAL, topInterval);
        }

        public void Dispose()
        {
        }
    }
}
