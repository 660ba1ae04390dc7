/*
 * Tests the models behind the settings tab: manual and automatic backups, restore, export and
 * import of chosen patients, stored defaults and switching the database file. Backups are written
 * to the Archiwum folder as the day, month and year followed by "backup.xml", and
 * GetBackupFilesList returns names that still carry the folder prefix. SetActualDataBaseFile and
 * SetDefaultDataBase choose the file every model then works on, including models built before the
 * switch.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using DataCotainerModule.Buisness;
using DbXmlAccess;
using GlobalSettingsModule.Languages;
using GlobalSettingsModule.Model;
using Xunit;

namespace GlukoChek.Tests
{
    /// <summary>The models SettingsViewModel drives (settings tab).</summary>
    public class SettingsTests : TestBase
    {
        /// <summary>
        /// A fixed time, so moved measurements can be compared exactly.
        /// </summary>
        static readonly DateTime Day = new DateTime(2024, 3, 10, 8, 15, 0);

        [Fact]
        public void BackupIsMadeListedDatedAndRestored()
        {
            var db = Get<IDbXmlConnection>();
            db.AddNewPatient(NewPatient("Anna", "Nowak", "80051712345"));
            db.SetMeasurements(new List<GlucoseData> { Measurement(Day, 100) }, db.GetItemPationet(1));
            var backup = new BackupDataModel();
            // Backup periods are offered as two-digit day counts.
            Assert.Equal(new[] { "01", "07", "14", "30" }, backup.BackupPeriodsList);
            backup.SetCurrentSettingBackupPeriodDay("14");
            Assert.Equal("14", backup.GetCurrentSettingBackupPeriodDay());

            backup.ExecuteBackup();
            // Records today as the last backup date, which GetLastBackupDate returns.
            backup.SetActualBackupDate();
            // SettingsViewModel lists the names with Substring(9) (without "Archiwum/") and restores by that name
            string today = Assert.Single(backup.GetBackupFilesList()).Substring(9);
            Assert.Equal(string.Format("{0:ddMMyyyy}backup.xml", DateTime.Today), today);
            Assert.Equal(DateTime.Today, backup.GetLastBackupDate());

            // restoring an older backup first keeps a copy of today's database
            File.Move("Archiwum/" + today, "Archiwum/01022024backup.xml");
            db.AddNewPatient(NewPatient("Jan", "Kowalski", "75010154321"));
            // Restoring brings back one patient and one measurement, and first saves the
            // two-patient database under today's backup name.
            backup.RestoreDataBase("01022024backup.xml");
            Assert.Equal(new[] { "Anna" }, db.GetPatientsList().Select(p => p.Imie).ToArray());
            Assert.Equal(new[] { 100 }, db.GetMeasurements(db.GetItemPationet(1)).Select(m => m.Value).ToArray());
            Assert.Equal(2, db.GetPatientsList("Archiwum/" + today).Count);
        }

        [Fact]
        public void AutomaticBackupIsMadeAtStartOnlyWhenTheChosenPeriodHasPassed()
        {
            Get<IDbXmlConnection>().AddNewPatient(NewPatient("Anna", "Nowak", "80051712345"));
            var config = Get<ConfigXmlAccess.IConfigXmlConnection>();
            // GlobalSettingsModule.Initialize makes it; the shipped period is 7 days
            config.SetDateBackup(DateTime.Today.AddDays(-6).ToStringData());
            new BackupDataModel().ExecuteAutomaticBackup();
            Assert.Empty(new BackupDataModel().GetBackupFilesList());
            Assert.Equal(DateTime.Today.AddDays(-6), config.GetDateBackup());

            // At seven days a backup holding the one patient is made and the backup date becomes
            // today.
            config.SetDateBackup(DateTime.Today.AddDays(-7).ToStringData());
            new BackupDataModel().ExecuteAutomaticBackup();
            Assert.Equal("Anna", Assert.Single(Get<IDbXmlConnection>().GetPatientsList(Assert.Single(new BackupDataModel().GetBackupFilesList()))).Imie);
            Assert.Equal(DateTime.Today, config.GetDateBackup());
        }

        [Fact]
        public void TheTabsModelsWorkOnTheDatabaseChosenAfterThemWereBuilt()
        {
            var db = Get<IDbXmlConnection>();
            db.AddNewPatient(NewPatient("Anna", "Nowak", "80051712345"));
            db.CreateXmlFile("export.xml");
            db.AddNewPatient(NewPatient("Jan", "Kowalski", "75010154321"), "export.xml");
            // Three files: the default with patient 1, export.xml with another patient, and an
            // empty inna.xml that is chosen after the models exist.
            db.CreateXmlFile("inna.xml");
            // built once, as SettingsViewModel builds them, then "open database"
            var backup = new BackupDataModel();
            var export = new ExportModel();
            var inport = new InportModel();
            backup.SetActualDataBaseFile("inna.xml");

            backup.ExecuteBackup();
            // The backup made after the switch is empty, so it copied inna.xml rather than the
            // default file.
            Assert.Empty(db.GetPatientsList(Assert.Single(backup.GetBackupFilesList())));
            inport.GetPatientList("export.xml");
            Assert.True(inport.InportChangedPatients(inport.PatientList));
            // Import writes into inna.xml and leaves the default file with only its first patient;
            // export then lists inna.xml's one patient.
            Assert.Equal("Jan", Assert.Single(db.GetPatientsList("inna.xml")).Imie);
            Assert.Equal("Anna", Assert.Single(db.GetPatientsList("dbglukochek.xml")).Imie);
            export.GetPatientList();
            Assert.Equal("Jan Kowalski", Assert.Single(export.PatientsList).Name);
        }

        [Fact]
        public void ChosenPatientsAreExportedAndImportedWithoutDoubles()
        {
            var db = Get<IDbXmlConnection>();
            foreach (var p in new[] { NewPatient("Anna", "Nowak", "80051712345"), NewPatient("Jan", "Kowalski", "75010154321"), NewPatient("Ewa", "Adamska", "90020254321") })
                db.AddNewPatient(p);
            db.SetMeasurements(new List<GlucoseData> { Measurement(Day, 100), Measurement(Day.AddHours(5), 150) }, db.GetItemPationet(1));
            db.SetMeasurements(new List<GlucoseData> { Measurement(Day, 90) }, db.GetItemPationet(2));
            db.SetMeasurements(new List<GlucoseData> { Measurement(Day, 120) }, db.GetItemPationet(3));

            var export = new ExportModel();
            export.GetPatientList();
            Assert.Equal(new[] { "Ewa Adamska", "Jan Kowalski", "Anna Nowak" }, export.PatientsList.Select(p => p.Name).ToArray());
            // Skip(1) exports the second and third patients of the list, leaving out the first.
            Assert.True(export.ExportChangetPatients("export.xml", export.PatientsList.Skip(1).ToList()));

            // another database already holding Anna with one of her measurements
            db.CreateXmlFile("inna.xml");
            db.AddNewPatient(NewPatient("Anna", "Nowak", "80051712345"), "inna.xml");
            // The target already holds the same patient with the 100 taken at Day, so importing
            // must not double either.
            db.SetMeasurements(new List<GlucoseData> { Measurement(Day, 100) }, db.GetItemPationet(1, "inna.xml"), "inna.xml");
            new BackupDataModel().SetActualDataBaseFile("inna.xml");

            var inport = new InportModel();
            inport.GetPatientList("export.xml");
            Assert.Equal(new[] { "Jan Kowalski", "Anna Nowak" }, inport.PatientList.Select(p => p.Name).ToArray());
            Assert.True(inport.InportChangedPatients(inport.PatientList));

            var patients = db.GetPatientsList("inna.xml").OrderBy(p => p.IdPatient).ToList();
            Assert.Equal(new[] { "Anna", "Jan" }, patients.Select(p => p.Imie).ToArray());
            // The existing patient gains only the missing 150, giving 100 and 150 with no
            // duplicate 100.
            Assert.Equal(new[] { 100, 150 }, db.GetMeasurements(patients[0], "inna.xml").Select(m => m.Value).OrderBy(v => v).ToArray());
            // The other patient is added under a new id with birth date and measurement carried
            // over.
            var jan = db.GetItemPationet(patients[1].IdPatient, "inna.xml");
            Assert.Equal(new DateTime(1980, 5, 17), jan.DataUrodzenia);
            Assert.Equal(new[] { Day }, db.GetMeasurements(jan, "inna.xml").Select(m => m.MeasurementDate).ToArray());
        }

        [Fact]
        public void DefaultsAreStoredAndTheChosenDatabaseIsOpened()
        {
            var settings = new GlobalSettings();
            // Values stored through one GlobalSettings are read back by a fresh one; the
            // configuration keeps the hours as "05111722".
            settings.SetDaysIntervals(5, 11, 17, 22);
            settings.SetLowGlucose(65);
            settings.SetTopGlucose(170);
            settings = new GlobalSettings();
            Assert.Equal(new byte[] { 5, 11, 17, 22 }, settings.GetDaysIntervals());
            Assert.Equal("05111722", Get<ConfigXmlAccess.IConfigXmlConnection>().GetDayInterval());
            Assert.Equal(new[] { 65, 170 }, new[] { settings.GetLowGlucose(), settings.GetTopGlucose() });
            Assert.Equal(new[] { "Polski", "English" }, settings.GetLanguagesList());
            Assert.Equal("Polski", settings.GetCurentLanguage());

            var db = Get<IDbXmlConnection>();
            db.CreateXmlFile("inna.xml");
            db.AddNewPatient(NewPatient("Anna", "Nowak", "80051712345"), "inna.xml");
            var backup = new BackupDataModel();
            backup.SetActualDataBaseFile("inna.xml");
            // The chosen file becomes the current path, and the database at once lists its
            // patient.
            Assert.Equal("inna.xml", backup.GetCurrentPathToActualDataBase());
            Assert.Equal("Anna", Assert.Single(Get<IDbXmlConnection>().GetPatientsList()).Imie);
            backup.SetDefaultDataBase();
            Assert.Equal("dbglukochek.xml", backup.GetCurrentPathToActualDataBase());
            Assert.Empty(Get<IDbXmlConnection>().GetPatientsList());
            // a chosen file that is gone falls back to the default one
            backup.SetActualDataBaseFile("brak.xml");
            Assert.Empty(Get<IDbXmlConnection>().GetPatientsList());
        }

        [Fact]
        public void LabelsAreFoundInEnglishAndPolish()
        {
            // English labels come from the invariant culture, Polish ones from pl-PL.
            Assert.Equal("Settings", lang_gs.ResourceManager.GetString("gsViewTitle", CultureInfo.InvariantCulture));
            Assert.Equal("Ustawienia", lang_gs.ResourceManager.GetString("gsViewTitle", new CultureInfo("pl-PL")));
        }
    }
}
