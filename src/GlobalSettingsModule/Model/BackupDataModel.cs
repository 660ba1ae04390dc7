/*
 * Model for backup and database-file settings. It reads and writes the configuration through
 * IConfigXmlConnection, and runs backup, file listing and restore through IDbXmlConnection. The
 * constructor resolves the config connection once and parses the allowed backup periods right
 * away. The database connection is looked up from the service locator each time it is used.
 * ExecuteAutomaticBackup uses the stored last-backup date and the selected period to decide
 * whether a backup is due, and records today's date when it runs one.
 */
using ConfigXmlAccess;
using DataCotainerModule.Buisness;
using DbXmlAccess;
using CommonServiceLocator;
using System;
using System.Collections.Generic;

namespace GlobalSettingsModule.Model
{
    public class BackupDataModel
    {

        IConfigXmlConnection config;
        /// <summary>
        /// Resolved on every access rather than cached, so each call uses whatever instance the
        /// locator returns at that moment.
        /// </summary>
        IDbXmlConnection dbConnection { get { return ServiceLocator.Current.GetInstance<IDbXmlConnection>(); } }

        private List<string> _backupPeriodsList;
        public List<string> BackupPeriodsList
        {
            get { return _backupPeriodsList; }
            set { this._backupPeriodsList = value; }
        }
    
         public BackupDataModel()
         {
             config = ServiceLocator.Current.GetInstance<IConfigXmlConnection>();
             getPeriodsList();
         }

         /// <summary>
         /// Splits the configured period string into consecutive two-character entries: "071430"
         /// gives "07", "14" and "30". An empty string gives an empty list, and an odd length makes
         /// the last Substring throw.
         /// </summary>
         private void getPeriodsList()
         {
             this.BackupPeriodsList = new List<string>();
             string PeriodsString = config.GetBackupPeriods();
             while (PeriodsString.Length != 0)
             {
                 BackupPeriodsList.Add(PeriodsString.Substring(0, 2).ToString());
                 PeriodsString = PeriodsString.Remove(0, 2);
             }
         }

         public void ExecuteBackup()
         {
             dbConnection.ExecuteBaskupDataBase();
         }

         public string GetCurrentSettingBackupPeriodDay()
         {
             return config.GetNumbersOfDaysBackupPeriod();
         }

         public void SetCurrentSettingBackupPeriodDay (string numberOfDays)
         {
             config.SetSelectedBackupPeriod(numberOfDays);
         }

         public string[] GetBackupFilesList()
         {
             return dbConnection.GetListBackupFiles();
         }

         public void RestoreDataBase(string baseFileName)
         {
             dbConnection.RestoreDataBase(baseFileName);
         }

         public DateTime GetLastBackupDate()
         {
             return config.GetDateBackup();
         }

         public string GetCurrentPathToActualDataBase()
         {
             return config.GetActualFileName();
         }

         public void SetDefaultDataBase()
         {
             config.SetActualDataBaseFileName(config.GetDefaultFileName());
         }

         public void SetActualDataBaseFile(string path)
         {
             config.SetActualDataBaseFileName(path);
         }

         public void SetActualBackupDate()
         {
             // Stores today's date through the ToStringData extension; GetLastBackupDate reads it
             // back as a DateTime.
             config.SetDateBackup(DateTime.Today.ToStringData());
         }

         //kopia zapasowa przy starcie programu, gdy minal wybrany okres od ostatniej kopii
         public void ExecuteAutomaticBackup()
         {
             // A backup is due when the last backup date plus the period in days is today or
             // earlier. With period "07" and a last backup on day D, it runs on day D+7 or any
             // later start. A non-numeric period makes int.Parse throw to the caller.
             if (GetLastBackupDate().AddDays(int.Parse(GetCurrentSettingBackupPeriodDay())) <= DateTime.Today)
             {
                 ExecuteBackup();
                 SetActualBackupDate();
             }
         }
    }
}
