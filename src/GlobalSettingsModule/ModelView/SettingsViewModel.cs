/*
 * View model behind the settings screen, covering backups, the active database file, patient
 * export and import, day-period hours, glucose limits and language. The constructor creates its
 * four models and fills every list and value from them, and only then sets isReady. From that
 * point on, the hour, glucose and language setters write each change straight back through
 * GlobalSettings. Commands call private handlers that use the models, refresh the affected bound
 * properties and report results in message boxes. Most handlers catch and log exceptions and keep
 * the current values.
 */
using DataCotainerModule.Logger;
using DataCotainerModule.InfrastructureMVVM;
using GlobalSettingsModule.Languages;
using GlobalSettingsModule.Model;
using GlobalSettingsModule.View;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace GlobalSettingsModule.ModelView
{
    class SettingsViewModel :BaseViewModel, INavigationAware
    {

        #region -- Fields --
        private BackupDataModel _backupModel;
        private ExportModel _exportModel;
        private InportModel _inportModel;
        private GlobalSettings _globalSettings;
        /// <summary>
        /// Stays false while the constructor loads values, so those assignments are not written
        /// back. Without it, loading the current language would call SetCurrentLanguage, which
        /// restarts the application.
        /// </summary>
        private bool isReady = false;

        private ObservableCollection<string> _backupDaysList;
        private string _backupDaysListSelected;
        private ObservableCollection<string> _backupFilesList;
        private string _backupFileListSelectes;
        private bool _restreBackupIsEnable;
        private string _lastBackupDateString;
        private string _pathToCurrentDataBase;
        private ObservableCollection<ItemPatientExpInp> _exportPatientsList;
        private bool _checkAllPatientExport;
        /// <summary>
        /// Created up front so CheckAllPatientInport works before any import file has been opened.
        /// </summary>
        private ObservableCollection<ItemPatientExpInp> inportPatientsList = new ObservableCollection<ItemPatientExpInp>();
        private bool checkAllPatientInport;

        private byte _endNightHour;
        private byte _endMorningHour;
        private byte _endAfretnoonHour;
        private byte _endEveningHour;
        private int _lowGlucose;
        private int _topGlucose;
        private string _selectedLangualge;
        private ObservableCollection<string> languagesList;

        #endregion

        #region -- Properity --

        public ObservableCollection<string> BackupDaysList
        {
            get { return _backupDaysList; }
            set { _backupDaysList = value; }
        }
        public string BackupDaysListSelected
        {
            get { return _backupDaysListSelected; }
            set
            {
                // Unlike the hour, glucose and language setters, this one writes to the config
                // regardless of isReady. The initial selection made in updateBackupDaysList
                // therefore stores the value it has just read.
                _backupDaysListSelected = value;
                updateBackupPeriodDay();
                OnPropertyChanged(() => BackupDaysListSelected);
            }
        }

        public ObservableCollection<string> BackupFilesList
        {
            get { return _backupFilesList; }
            set 
            { _backupFilesList = value;
            OnPropertyChanged(() => this.BackupFilesList);
            }
        }
        public string BackupFileListSelected
        {
            get { return _backupFileListSelectes; }
            set 
            { 
                _backupFileListSelectes = value;
                    // Index 0 is the placeholder that updateBackupFilesList adds first, so restore
                    // is enabled only when a real file is selected. The list must be non-empty
                    // when this setter runs.
                    if (_backupFileListSelectes != BackupFilesList[0])
                    {
                        RestoreBackupIsEnable = true;
                    }
                    else
                    {
                        RestoreBackupIsEnable = false;
                    }
                OnPropertyChanged(() => this.BackupFileListSelected);
            }
        }

        public bool RestoreBackupIsEnable
        {
            get { return _restreBackupIsEnable; }
            set
            {
                _restreBackupIsEnable = value;
                OnPropertyChanged(() => this.RestoreBackupIsEnable);
            }
        }

        public string LastBackupDateString
        {
            get { return _lastBackupDateString; }
            set
            {
                _lastBackupDateString = value;
                OnPropertyChanged(() => this.LastBackupDateString);
            }
        }

        public string PathToCurrentDataBase
        {
            get { return _pathToCurrentDataBase; }
            set
            {
                _pathToCurrentDataBase = value;
                OnPropertyChanged(() => this.PathToCurrentDataBase);
            }
        }

        public ObservableCollection<ItemPatientExpInp> ExportPatientsList
        {
            get { return _exportPatientsList; }
            set 
            { _exportPatientsList = value; OnPropertyChanged(() => this.ExportPatientsList); }
        }

        public bool CheckAllPatientExport
        {
            get { return _checkAllPatientExport; }
            set 
            { 
                _checkAllPatientExport = value;
                updateAllCheckedExportedPatients(value);
                OnPropertyChanged(() => this.CheckAllPatientExport); 
            }
        }


        public ObservableCollection<ItemPatientExpInp> InportPatientsList
        {
            get { return inportPatientsList; }
            set 
            {
                inportPatientsList = value;
                OnPropertyChanged(() => this.InportPatientsList);
            }
        }

        public bool CheckAllPatientInport
        {
            get { return checkAllPatientInport; }
            set 
            {
                checkAllPatientInport = value;
                updateAllCheckedInportedPatients(value);
                OnPropertyChanged(()=> this.CheckAllPatientInport);
            }
        }

        public byte EndNightHour
        {
            get { return _endNightHour; }
            set 
            {
                _endNightHour = value;
                OnPropertyChanged(() => this.EndNightHour);
                // Once loading is done, changing any one hour saves all four together.
                if (isReady) { setDayIntervals(); } 
            }
        }
        public byte EndMorningHour
        {
            get { return _endMorningHour; }
            set 
            {
                _endMorningHour = value;
                OnPropertyChanged(() => this.EndMorningHour);
                if (isReady) { setDayIntervals(); }
            }
        }
        public byte EndAfternoonHour
        {
            get { return _endAfretnoonHour; }
            set 
            {
                _endAfretnoonHour = value;
                OnPropertyChanged(() => this.EndAfternoonHour);
                if (isReady) { setDayIntervals(); }
            }
        }
        public byte EndEveningHour
        {
            get { return _endEveningHour; }
            set 
            {
                _endEveningHour = value;
                OnPropertyChanged(() => this.EndEveningHour);
                if (isReady) { setDayIntervals(); }
            }
        }

       /// <summary>
       /// Maps 0 to 3 onto the night, morning, afternoon and evening end hours, the same order
       /// GlobalSettings stores them in. Any other index reads as 0, and writes to it are ignored.
       /// </summary>
       public byte this[byte index]
       { 
            get
            {
                switch (index)
                {
                    case 0:
                        return this.EndNightHour;
                        
                    case 1:
                        return this.EndMorningHour;
                        
                    case 2:
                        return this.EndAfternoonHour;
                        
                    case 3:
                        return this.EndEveningHour;
                        
                    default:
                        return 0;
                        
                }
            }
            set
            {
                switch (index)
                {
                    case 0:
                        this.EndNightHour = value;
                        break;
                    case 1:
                        this.EndMorningHour = value;
                        break;
                    case 2:
                        this.EndAfternoonHour = value;
                        break;
                    case 3:
                        this.EndEveningHour = value;
                        break;
                    default:
                        break;
                }
            }
        }

        public int LowGlucose
        {
            get { return _lowGlucose; }
            set 
            {
                _lowGlucose = value;
                OnPropertyChanged(() => this.LowGlucose);
                if (isReady) { setLowGlucose(); }

            }
        }

        public int TopGlucose
        {
            get { return _topGlucose; }
            set 
            {
                _topGlucose = value;
                OnPropertyChanged(() => this.TopGlucose);
                if (isReady) { setTopGlucose(); }
            }
        }

        public string SelectedLanguage
        {
            get { return _selectedLangualge; }
            set
            {
                _selectedLangualge = value;
                if (isReady) { setCurrentLanguage(value); }
                OnPropertyChanged(() => this.SelectedLanguage);
            }
        }

        public ObservableCollection<string> LanguagesList
        {
            get { return languagesList; }
            set
            {
                languagesList = value;
                OnPropertyChanged(() => this.LanguagesList); 
            }
        }

        #endregion

        #region -- Command --
        public ICommand ExecuteBackupCommand
        {
            // Each read builds a new command object that wraps the handler.
            get { return new BaseCommand(new Action(executeBackup)); }
        }

        public ICommand RestoreBackupCommand 
        {
            get { return new BaseCommand(new Action(restoreBackup)); }
        }

        public ICommand OpenDataBaseCommand 
        {
            get { return new BaseCommand(new Action(openDataBase)); }
        }

        public ICommand OpenDefaultDataBaseCommand
        {
            get { return new BaseCommand(new Action(openDefaultDataBase)); }
        }

        public ICommand SaveExportedPatientsCommand
        {
            get{ return new BaseCommand(new Action(saveExportedPatients));}
        }

        public ICommand OpenDataBaseToInportCommand
        {
            get { return new BaseCommand(new Action(openDataBaseToInport)); }
        }

        public ICommand SaveInportedPatientsCommand
        {
            get { return new BaseCommand(new Action(saveInportedPatients)); }
        }

         #endregion

        #region -- Constructor --

        /// <summary>
        /// isReady is set only after every loader has run, so nothing assigned during construction
        /// is written back to the configuration.
        /// </summary>
        public SettingsViewModel(SettingsView view)
        {
            _backupModel = new BackupDataModel();
            _exportModel = new ExportModel();
            _inportModel = new InportModel();
            _globalSettings = new Model.GlobalSettings();
            updateBackupDaysList();
            updateBackupFilesList();
            setLastBackupDateString();
            getCurrentPathToActualDataBase();
            getLanguageList();
            getCurrentLanguage();
            getPatientsListExport();
            getGlobalSettings();
            isReady = true;
        }
        #endregion


        private void getGlobalSettings()
        {
            try
            {
                // A single try block covers all the reads, so a bad glucose value also skips
                // loading the hours.
                LowGlucose = _globalSettings.GetLowGlucose();
                TopGlucose = _globalSettings.GetTopGlucose();
                byte[] settings = _globalSettings.GetDaysIntervals();
                for (byte i = 0; i < settings.Length; i++)
                {
                    // Goes through the hour setters; while isReady is false they only raise change
                    // notifications.
                    this[i] = settings[i];
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.Message, ex.StackTrace, ex.TargetSite.Name);
            }
        }

        private void setLowGlucose()
        {
            try
            {
                _globalSettings.SetLowGlucose(LowGlucose);
            }
            catch (Exception ex)
            {
                Logger.Write(ex.Message, ex.StackTrace, ex.TargetSite.Name);
            }
        }
        
        private void setTopGlucose()
        {
            try
            {
                _globalSettings.SetTopGlucose(TopGlucose);
            }
            catch (Exception ex)
            {
                Logger.Write(ex.Message, ex.StackTrace, ex.TargetSite.Name);
            }
        }
        
        private void setDayIntervals()
        {
            try
            {
                // Reads the four hours through the indexer in night, morning, afternoon, evening
                // order.
                _globalSettings.SetDaysIntervals(this[0], this[1], this[2], this[3]);    
            }
            catch (Exception ex)
            {
                Logger.Write(ex.Message, ex.StackTrace, ex.TargetSite.Name);
            }
        }

        #region -- Backup --
        private void updateBackupDaysList()
        {
            try
            {
                this.BackupDaysList = new ObservableCollection<string>();
                foreach (string daysNumber in _backupModel.BackupPeriodsList)
                {
                    BackupDaysList.Add(daysNumber);
                }
                // Selecting the stored period triggers updateBackupPeriodDay, which writes the
                // same value back to the config.
                BackupDaysListSelected = _backupModel.GetCurrentSettingBackupPeriodDay();
            }
            catch(Exception ex)
            {
                Logger.Write(ex.Message, ex.StackTrace, ex.TargetSite.Name);
            }
        }

        private void updateBackupPeriodDay()
        {
            try
            {
                // ExecuteAutomaticBackup reads this stored period when the module initializes.
                _backupModel.SetCurrentSettingBackupPeriodDay(this.BackupDaysListSelected);
            }
            catch (Exception ex)
            {
                Logger.Write(ex.Message, ex.StackTrace, ex.TargetSite.Name);
            }
           
        }

        private void executeBackup()
        {
            try
            {
                // Records today's date only after the backup call returns, then refreshes the date
                // label and file list so the new file appears. Any failure is shown to the user
                // and logged.
                _backupModel.ExecuteBackup();
                _backupModel.SetActualBackupDate();
                setLastBackupDateString();
                updateBackupFilesList();
                MessageBox.Show(lang_gs.gsBackupInfo, lang_gs.gsBackupTitle, MessageBoxButton.OK, MessageBoxImage.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, lang_gs.gsBackupTitle, MessageBoxButton.OK, MessageBoxImage.Error);
                Logger.Write(ex.Message, ex.StackTrace, ex.TargetSite.Name);
            }
        }

        private void restoreBackup()
        {
            try
            {
                // Passes the name as displayed, with its first nine characters already removed by
                // updateBackupFilesList.
                _backupModel.RestoreDataBase(this.BackupFileListSelected);
                updateBackupFilesList();
                MessageBox.Show(lang_gs.gsRestoreInfo, lang_gs.gsBackupTitle, MessageBoxButton.OK, MessageBoxImage.Information);
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message, lang_gs.gsBackupTitle, MessageBoxButton.OK, MessageBoxImage.Error);
                Logger.Write(ex.Message, ex.StackTrace, ex.TargetSite.Name);
            }
        }

        private void updateBackupFilesList()
        {
            try
            {
                // A new collection replaces the old one and gets the localized placeholder first.
                // Selecting that placeholder at the end turns RestoreBackupIsEnable off.
                this.BackupFilesList = new ObservableCollection<string>();
                this.BackupFilesList.Add(lang_gs.gsBackupSelectFile);
                foreach (string fileName in _backupModel.GetBackupFilesList())
                {
                    // Drops the first nine characters of each name. A shorter name throws, which
                    // leaves the list partly filled and skips the final selection.
                    this.BackupFilesList.Add(fileName.Substring(9));
                }
                this.BackupFileListSelected = BackupFilesList[0];
            }
            catch (Exception ex)
            {
                Logger.Write(ex.Message, ex.StackTrace, ex.TargetSite.Name);
            }
        }

        private void setLastBackupDateString()
        {
            string fitstPartOfString = lang_gs.gsBackupLastCopy;
            try
            {
                // The localized prefix is followed by the date in day.month.four-digit-year form.
                LastBackupDateString = fitstPartOfString + String.Format("{0:dd.MM.yyyy}", _backupModel.GetLastBackupDate());
            }
            catch (Exception ex)
            {
                 Logger.Write(ex.Message, ex.StackTrace, ex.TargetSite.Name);
            }
        }
        #endregion

        private void getCurrentPathToActualDataBase()
        {
            try
            {
                PathToCurrentDataBase = _backupModel.GetCurrentPathToActualDataBase();
            }
            catch (Exception ex)
            {
                Logger.Write(ex.Message, ex.StackTrace, ex.TargetSite.Name);
            }
        }

        private void openDataBase()
        {
            string PathToFile;
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "Xml files (*.xml)|*.xml";
            try
            {
                if (ofd.ShowDialog() == true)
                {
                    PathToFile = ofd.InitialDirectory + ofd.FileName;
                    _backupModel.SetActualDataBaseFile(PathToFile);
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.Message, ex.StackTrace, ex.TargetSite.Name);
            }
            // Runs whether the dialog was cancelled, succeeded or failed, so the label and export
            // list always reflect the stored setting.
            getCurrentPathToActualDataBase();
            getPatientsListExport();
        }

        private void openDefaultDataBase()
        {
            try
            {
                _backupModel.SetDefaultDataBase();
            }
            catch (Exception ex)
            {
                Logger.Write(ex.Message, ex.StackTrace, ex.TargetSite.Name);
            }
            getCurrentPathToActualDataBase();
            getPatientsListExport();
        }

        private void getPatientsListExport()
        {
            // The list is replaced before loading, so a failed load leaves it empty instead of
            // showing the previous database's patients.
            ExportPatientsList = new ObservableCollection<ItemPatientExpInp>();
            try
            {
                _exportModel.GetPatientList();
            }
            catch (Exception ex)
            {
                Logger.Write(ex.Message, ex.StackTrace, ex.TargetSite.Name); 
                return;
            }
            
            foreach(ItemPatientExpInp patient in _exportModel.PatientsList)
            {
               ExportPatientsList.Add(patient);
            }
        }

        private void updateAllCheckedExportedPatients(bool isChecked)
        {
            // Sets IsChecked on every entry; an empty list is left unchanged.
            if (ExportPatientsList.Any())
            {
                foreach (ItemPatientExpInp patient in ExportPatientsList)
                {
                    patient.IsChecked = isChecked;
                }
            }
        }

        private void saveExportedPatients()
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "Xml files (*.xml)|*.xml";
            // Cancelling the save dialog ends the export before anything is written.
            if (sfd.ShowDialog() != true)
                return;
            string path = sfd.InitialDirectory + sfd.FileName;

            List<ItemPatientExpInp> selectedPatients = new List<ItemPatientExpInp>();
            // Only checked entries are exported; with none checked, an empty file is still
            // created.
            foreach (ItemPatientExpInp patient in ExportPatientsList.Where(e => e.IsChecked))
            {
                selectedPatients.Add(patient);
            }

            try
            {
                if(_exportModel.ExportChangetPatients(path, selectedPatients))
                {
                    MessageBox.Show(lang_gs.gsExportSuccessInfo, lang_gs.gsExportTitle, MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
            catch(Exception ex)
            {
                // The exception text is inserted into the localized error template.
                MessageBox.Show(string.Format(lang_gs.gsExportError, ex.Message), lang_gs.gsExportTitle, MessageBoxButton.OK, MessageBoxImage.Error);
                Logger.Write(ex.Message, ex.StackTrace, ex.TargetSite.Name);
            }
        }

        private void openDataBaseToInport()
        {
            string path;
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "Xml files (*.xml)| *.xml";
            try
            {
                // A cancelled dialog returns before the list is rebuilt, so the previous entries
                // stay.
                if (ofd.ShowDialog() != true)
                    return;
                path = ofd.InitialDirectory + ofd.FileName;
                _inportModel.GetPatientList(path);
            }
            catch (Exception ex)
            {
                Logger.Write(ex.Message, ex.StackTrace, ex.TargetSite.Name);
            }

            // Runs even after a logged load failure and rebuilds the list from whatever the import
            // model's PatientList holds.
            InportPatientsList = new ObservableCollection<ItemPatientExpInp>();
            foreach (ItemPatientExpInp itemPatient in _inportModel.PatientList)
            {
                InportPatientsList.Add(itemPatient);
            }
        }

        private void saveInportedPatients()
        {
            // Works on the entries loaded by openDataBaseToInport; only the checked ones are
            // passed to the import model.
            List<ItemPatientExpInp> selectedPatients = new List<ItemPatientExpInp>();
            foreach (ItemPatientExpInp patient in InportPatientsList.Where(i => i.IsChecked))
            {
                selectedPatients.Add(patient);
            }

            try
            {
                // Success is reported only when the import model returns true.
                if(_inportModel.InportChangedPatients(selectedPatients))
                {
                    MessageBox.Show(lang_gs.gsImportSuccess, lang_gs.gsImportTitle, MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
            catch(Exception ex)
            {
                MessageBox.Show(string.Format(lang_gs.gsImportError, ex.Message), lang_gs.gsImportTitle, MessageBoxButton.OK, MessageBoxImage.Error);
                Logger.Write(ex.Message, ex.StackTrace, ex.TargetSite.Name);
            }
        }

        private void updateAllCheckedInportedPatients(bool isChecked)
        {
            if (InportPatientsList.Any())
            {
                foreach (ItemPatientExpInp patient in InportPatientsList)
                {
                    patient.IsChecked = isChecked;
                }
            }
        }

        private void getLanguageList()
        {
            // Replaced before loading, so a failure leaves an empty list.
            this.LanguagesList = new ObservableCollection<string>();
            try
            {
                foreach (string lang in _globalSettings.GetLanguagesList())
                {
                    LanguagesList.Add(lang);
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.Message, ex.StackTrace, ex.TargetSite.Name);
            }
        }

        private void getCurrentLanguage()
        {
            try
            {
                // Runs while isReady is false, so this assignment does not trigger a language
                // switch and restart.
                SelectedLanguage = _globalSettings.GetCurentLanguage();
            }
            catch (Exception ex)
            {
                Logger.Write(ex.Message, ex.StackTrace, ex.TargetSite.Name);
            }
        }

        private void setCurrentLanguage(string language)
        {
            try
            {
                // Saving a language restarts the application from inside GlobalSettings.
                _globalSettings.SetCurrentLanguage(language);
            }
            catch (Exception ex)
            {
                Logger.Write(ex.Message, ex.StackTrace, ex.TargetSite.Name);
            }
        }

        #region -- NavigationAware --
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning false tells Prism not to reuse this instance for navigation requests, so a
            // new view and view model are created each time.
            return false;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {

        }

        #endregion



    }
}
