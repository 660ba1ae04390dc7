using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ConfigXmlAccess;
using DataCotainerModule;
using DataCotainerModule.Buisness;
using DbXmlAccess;
using GlucometrConnection.Business;
using GlucometrConnection.Languages;
using Xunit;

namespace GlukoChek.Tests
{
    public class DbXmlConnectionTests : TestBase
    {
        [Fact]
        public void PatientsAreStoredReadUpdatedFoundAndRemoved()
        {
            var db = Get<IDbXmlConnection>();
            // Resolving the connection is expected to have created the default database file in
            // the working directory.
            Assert.True(File.Exists("dbglukochek.xml"));

            Assert.True(db.AddNewPatient(NewPatient("Anna", "Nowak", "80051712345")));
            db.AddNewPatient(NewPatient("Jan", "Kowalski", "75010154321"));
            int annaId = db.GetIdPatient("Anna", "Nowak", "80051712345");
            int janId = db.GetIdPatient("Jan", "Kowalski", "75010154321");
            // The ids are expected to be 1 and 2 in insertion order, so the database must start
            // empty.
            Assert.Equal(new[] { 1, 2 }, new[] { annaId, janId });
            Assert.Equal(2, db.GetPatientsList().Count);

            var anna = db.GetItemPationet(annaId);
            Assert.Equal("Nowak", anna.Nazwisko);
            // The test never sets these fields (sex, onset date, day periods, upper glucose
            // limit), so they are the values NewPatient supplies.
            Assert.Equal(Sex.Female, anna.Plec);
            Assert.Equal(new DateTime(1980, 5, 17), anna.DataUrodzenia);
            Assert.Equal(new DateTime(2010, 3, 1), anna.DatoRozpoczeciaChoroby);
            Assert.Equal("06121822", anna.PrzedzialyDobowe);
            Assert.Equal(180, anna.GlukozaZakresGorny);

            anna.Nazwisko = "Nowak-Zielińska";
            anna.DataUrodzenia = new DateTime(1981, 6, 18);
            anna.PrzedzialyDobowe = "05111721";
            db.UpdatePatient(anna);
            db.SetLastVisitDate(annaId, new DateTime(2024, 2, 3, 11, 30, 0));
            db.SetGlucomertModel(annaId, "Cera-Chek G400");
            anna = db.GetItemPationet(annaId);
            Assert.Equal("Nowak-Zielińska", anna.Nazwisko);
            Assert.Equal(new DateTime(1981, 6, 18), anna.DataUrodzenia);
            // UpdatePatient keeps the onset date, which was not changed on the object, while the
            // last-visit and meter-model setters write their own fields.
            Assert.Equal(new DateTime(2010, 3, 1), anna.DatoRozpoczeciaChoroby);
            Assert.Equal(new DateTime(2024, 2, 3, 11, 30, 0), anna.OstatniaWizyta);
            Assert.Equal("Cera-Chek G400", anna.ModelGlukometru);
            Assert.Equal("Kowalski", db.GetItemPationet(janId).Nazwisko);

            // A measurement is stored first to show that the removal deletes the patient's
            // measurements too, not only the patient entry.
            db.SetMeasurements(new List<GlucoseData> { Measurement(new DateTime(2024, 1, 1, 8, 0, 0), 100) }, anna);
            db.RemovePatient(anna);
            Assert.Null(db.GetItemPationet(annaId));
            Assert.Empty(db.GetMeasurements(anna));
            Assert.Equal(new[] { "Jan" }, db.GetPatientsList().Select(p => p.Imie).ToArray());
        }

        [Fact]
        public void MeasurementsAlreadyStoredAreSkipped()
        {
            var db = Get<IDbXmlConnection>();
            db.AddNewPatient(NewPatient("Anna", "Nowak", "80051712345"));
            var anna = db.GetItemPationet(1);
            var first = new DateTime(2024, 1, 1, 8, 15, 0);
            db.SetMeasurements(new List<GlucoseData> { Measurement(first, 100), Measurement(first.AddHours(5), 150) }, anna);
            // The first batch stored 100 at 08:15 and 150 five hours later. In this batch the
            // repeated 100 at 08:15 is skipped, but 101 at the same time and 100 a day later are
            // kept, so a duplicate must match on both date and value.
            db.SetMeasurements(new List<GlucoseData> { Measurement(first, 100), Measurement(first, 101), Measurement(first.AddDays(1), 100) }, anna);

            var stored = db.GetMeasurements(anna).OrderBy(m => m.MeasurementDate).ThenBy(m => m.Value).ToList();
            // Sorted by date, then value, the stored readings are 100 and 101 at 08:15, then 150
            // at 13:15, then 100 the next day.
            Assert.Equal(new[] { 100, 101, 150, 100 }, stored.Select(m => m.Value).ToArray());
            Assert.Equal(first, stored[0].MeasurementDate);
            Assert.Equal(first.AddDays(1), stored[3].MeasurementDate);
        }

        [Fact]
        public void BackupIsListedAndRestoreBringsItsContentBack()
        {
            var db = Get<IDbXmlConnection>();
            db.AddNewPatient(NewPatient("Anna", "Nowak", "80051712345"));
            db.ExecuteBaskupDataBase();
            // The backup is listed by full path; only its file name is compared and then passed to
            // the restore.
            var backup = Path.GetFileName(Assert.Single(db.GetListBackupFiles()));
            Assert.Equal(string.Format("{0:ddMMyyyy}backup.xml", DateTime.Today), backup);

            db.AddNewPatient(NewPatient("Jan", "Kowalski", "75010154321"));
            // Jan was added after the backup, so he disappears once the restore brings back the
            // database as it was when the backup ran.
            Assert.True(db.RestoreDataBase(backup));
            Assert.Equal(new[] { "Anna" }, db.GetPatientsList().Select(p => p.Imie).ToArray());
        }
    }

    public class ConfigXmlConnectionTests : TestBase
    {
        [Fact]
        public void SettingsAreReadBackAfterWriting()
        {
            // One instance writes the settings inside a using block and a fresh instance reads
            // them, so the values must outlive the first instance.
            using (var config = new ConfigXmlConnection())
            {
                config.SetLanguage("English");
                config.SetActualDataBaseFileName("inna.xml");
                config.SetSelectedBackupPeriod("14");
                config.SetDateBackup(new DateTime(2024, 5, 6).ToStringData());
                config.SetDayInterval("05111723");
                config.SetLowInterval("65");
                config.SetTopInterval("170");
            }
            var read = new ConfigXmlConnection();
            Assert.Equal("English", read.GetLanguage());
            Assert.Equal(new List<string> { "Polski", "English" }, read.GetLanguagesList());
            Assert.Equal("inna.xml", read.GetActualFileName());
            Assert.Equal("dbglukochek.xml", read.GetDefaultFileName());
            // The test writes no backup periods; it writes only the chosen number of days.
            Assert.Equal("01071430", read.GetBackupPeriods());
            Assert.Equal("14", read.GetNumbersOfDaysBackupPeriod());
            Assert.Equal(new DateTime(2024, 5, 6), read.GetDateBackup());
            Assert.Equal("05111723", read.GetDayInterval());
            Assert.Equal("65", read.GetLowInterval());
            Assert.Equal("170", read.GetTopInterval());
        }
    }

    public class DataContainerTests : TestBase
    {
        class CountingObserver : ITimeIntervalObservaber
        {
            public int Updates;
            public void UpdateData() { Updates++; }
        }

        [Fact]
        public void PeriodHoldsMeasurementsInsideTheIntervalWithTheirDayPeriods()
        {
            var container = (DataContainer)Get<IDataContainer>();
            var observer = new CountingObserver();
            container.AddObservable(observer);
            container.CurentPatient = NewPatient("Anna", "Nowak", "80051712345", "05111722");
            var day = new DateTime(2024, 3, 10);
            container.GlucodeDataContainer.AddRange(new[]
            {
                Measurement(day.AddHours(-1), 120),              // before the interval
                Measurement(day.AddHours(2), 90),                // night (22..05), after midnight
                Measurement(day.AddHours(7), 0),                 // no value
                Measurement(day.AddHours(8), 110),               // morning (05..11)
                Measurement(day.AddHours(12), 900),              // over 850
                Measurement(day.AddHours(13), 140),              // afternoon (11..17)
                Measurement(day.AddHours(19), 160),              // evening (17..22)
                Measurement(day.AddHours(23), 100),              // night, before midnight
                Measurement(day.AddDays(1).AddHours(1), 130),    // after the interval
            });
            // ToDate is midnight after the day, so the 01:00 reading of the next day falls outside
            // the interval.
            container.FromDate = day;
            container.ToDate = day.AddDays(1);
            container.NotifyObservales();

            Assert.Equal(1, observer.Updates);
            // Four of the nine readings are dropped: one before the interval, one after it, the
            // zero value and the value above 850. The remaining five come newest first, at 23:00,
            // 19:00, 13:00, 08:00 and 02:00.
            Assert.Equal(new[] { 100, 160, 140, 110, 90 }, container.PeriodDataContainer.Select(m => m.Value).ToArray());
            // Both night readings, 02:00 and 23:00, get Night, so the night period wraps past
            // midnight.
            Assert.Equal(new[] { DaysIntervals.Night, DaysIntervals.Evening, DaysIntervals.Afternoon, DaysIntervals.Morning, DaysIntervals.Night },
                container.PeriodDataContainer.Select(m => m.MeasurementPeriod).ToArray());
        }
    }

    public class DeviceG400ConnectionTests
    {
        [Fact]
        public void EncodingDataReadsEveryRecordOfEveryFrame()
        {
            // Each 13-digit record is read as two digits each for year, month, day, hour and
            // minute, then a three-digit value, as the asserts below show.
            const char STX = (char)2, ETX = (char)3;
            string frame1 = STX + "V026" + "0" + "2403100745123" + "2403101330087" + "X" + ETX;
            string frame2 = STX + "V013" + "0" + "2403102215201" + "X" + ETX;
            var device = new DeviceG400Connection { RespondData = frame1 + frame2 + STX + "E000t" + ETX };

            device.EncodingData();

            // Records from both frames are collected in order: two from the first frame, one from
            // the second.
            Assert.Equal(new[] { new DateTime(2024, 3, 10, 7, 45, 0), new DateTime(2024, 3, 10, 13, 30, 0), new DateTime(2024, 3, 10, 22, 15, 0) },
                device.GlucoseDataList.Select(m => m.MeasurementDate).ToArray());
            Assert.Equal(new[] { 123, 87, 201 }, device.GlucoseDataList.Select(m => m.Value).ToArray());
            Assert.Equal(new[] { DaysIntervals.Morning, DaysIntervals.Afternoon, DaysIntervals.Evening },
                device.GlucoseDataList.Select(m => m.MeasurementPeriod).ToArray());

            // an answer that is no data frame is an error, not a loop for ever
            device.RespondData = "NAK" + ETX;
            // The call runs on a task with a five-second wait, so a hang makes Wait return false
            // and the assertion fail instead of blocking the test run.
            var run = Task.Run(() => device.EncodingData());
            // Wait wraps the exception thrown inside the task in an AggregateException, and the
            // inner exception must be a FormatException.
            Assert.IsType<FormatException>(Assert.Throws<AggregateException>(() => run.Wait(5000)).InnerException);
            // Besides throwing, the connection stores the localized communication error text in
            // ErrorInfo.
            Assert.Equal(lang_gc.gcCommuncationError, device.ErrorInfo);
        }
    }
}
