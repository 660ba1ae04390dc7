/*
 * Tests the glucometer download against a process started from g400/g400.py, which prints a line
 * "READY " plus the serial port it serves and keeps running until its standard input is closed.
 * Each test wraps one G400 in a using block, so the process is stopped even when an assertion
 * throws. Tests either call IDeviceConnection directly, in the order CheckPorts,
 * ConnectWithGlucometr, GetData, or run DownloadViewModel's DownloadCommand, which also writes to
 * the database and refreshes IDataContainer. Records and Dates are parallel arrays: the record at
 * each index must parse to the date at that index.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using DataCotainerModule;
using DataCotainerModule.Buisness;
using DbXmlAccess;
using DownloadModule.ViewModels;
using GlucometrConnection.Abstract;
using GlucometrConnection.Business;
using GlucometrConnection.Languages;
using Xunit;

namespace GlukoChek.Tests
{
    /// <summary>Download from the glucometer through stubs/g400, the stand-in Cera-Chek G400 on a serial port.</summary>
    public class DownloadTests : TestBase
    {
        // YYMMDDhhmmVVV: a morning, an afternoon, an evening and a night measurement
        private static readonly string[] Records = { "2401150730123", "2401161245200", "2312312359085", "2402290130300" };
        /// <summary>
        /// Dates[i] is what Records[i] must parse to, e.g. "2401150730123" gives 2024-01-15 07:30
        /// with value 123; the third record is in 2023 and the fourth is a leap day, so the list is
        /// not in date order, which is why the container check sorts both sides.
        /// </summary>
        private static readonly DateTime[] Dates =
        {
            new DateTime(2024, 1, 15, 7, 30, 0), new DateTime(2024, 1, 16, 12, 45, 0),
            new DateTime(2023, 12, 31, 23, 59, 0), new DateTime(2024, 2, 29, 1, 30, 0)
        };

        /// <summary>stubs/g400 started as root for one test: the port it is linked at, stopped by closing its input.</summary>
        private sealed class G400 : IDisposable
        {
            /// <summary>
            /// Its standard output carries the READY line, and its standard input is held open
            /// because closing it is what stops the process.
            /// </summary>
            private readonly Process process;
            /// <summary>
            /// The text after the six-character "READY " prefix; the tests compare it with the
            /// connection's messages and set it on the connection directly.
            /// </summary>
            public readonly string Port;

            /// <summary>
            /// The arguments are joined with single spaces into one command line, so an argument
            /// containing a space would reach the script as two.
            /// </summary>
            public G400(params string[] args)
            {
                process = StartStub(Path.Combine("g400", "g400.py"), string.Join(" ", args));
                // ReadLine runs on a worker task so the constructor can give up after two minutes
                // instead of blocking forever on a process that never writes.
                var ready = Task.Run(() => process.StandardOutput.ReadLine());
                Assert.True(ready.Wait(TimeSpan.FromMinutes(2)), "stubs/g400 did not start");
                // A null line means the process ended before writing anything; the fallback text
                // is then what StartsWith reports, so the failure names what the script needs.
                Assert.StartsWith("READY ", ready.Result ?? "stubs/g400 failed (it needs root and /dev/fuse)");
                // Substring(6) cuts off exactly "READY ".
                Port = ready.Result.Substring(6);
            }

            public void Dispose()
            {
                // Closing input asks the process to end; if it has not exited within 20 seconds it
                // is killed so the test run does not hang.
                process.StandardInput.Close();
                if (!process.WaitForExit(20000))
                    process.Kill();
            }
        }

        /// <summary>
        /// libc symlink and unlink are used only to add and remove a dangling port entry; each
        /// returns 0 on success.
        /// </summary>
        [DllImport("libc", SetLastError = true)]
        private static extern int symlink(string target, string link);
        [DllImport("libc", SetLastError = true)]
        private static extern int unlink(string path);

        /// <summary>
        /// Adds two patients and opens only the second; the first stays as a control that must
        /// receive no measurements from a download.
        /// </summary>
        private Patient OpenPatient()
        {
            var db = Get<IDbXmlConnection>();
            db.AddNewPatient(NewPatient("Jan", "Kowalski", "75010154321"));
            db.AddNewPatient(NewPatient("Anna", "Nowak", "80051712345"));
            var anna = db.GetItemPationet(db.GetIdPatient("Anna", "Nowak", "80051712345"));
            Get<IDataContainer>().CurentPatient = anna;
            return anna;
        }

        [Fact]
        public void CheckPortsFindsTheDeviceAndGetDataGivesItsRecords()
        {
            // The records follow the option, so the device reports all four while the option is
            // set to 3.
            using (var g400 = new G400(new[] { "--per-frame", "3" }.Concat(Records).ToArray()))
            {
                var device = Get<IDeviceConnection>();
                device.CheckPorts();
                Assert.True(device.PortCorrect);
                // After a successful scan ErrorInfo holds the success text, the found port and a
                // trailing newline.
                Assert.Equal(lang_gc.gcConnectionSuccess + g400.Port + "\n", device.ErrorInfo);

                device.ConnectWithGlucometr();
                device.GetData();
                Assert.Equal(lang_gc.gcSuccesfull, device.ErrorInfo);
                Assert.Equal(Dates, device.GlucoseDataList.Select(d => d.MeasurementDate).ToArray());
                Assert.Equal(new[] { 123, 200, 85, 300 }, device.GlucoseDataList.Select(d => d.Value).ToArray());
                // With the default day intervals 07:30 is morning, 12:45 afternoon, 23:59 evening
                // and 01:30 night, while the values come from each record's last three digits.
                Assert.Equal(new[] { DaysIntervals.Morning, DaysIntervals.Afternoon, DaysIntervals.Evening, DaysIntervals.Night },
                    device.GlucoseDataList.Select(d => d.MeasurementPeriod).ToArray());
            }
        }

        [Fact]
        public void DownloadStoresTheRecordsForTheOpenPatientOnceAndRefreshesTheContainer()
        {
            var anna = OpenPatient();
            var db = Get<IDbXmlConnection>();
            var container = Get<IDataContainer>();
            using (new G400(Records))
            {
                var vm = new DownloadViewModel();
                // One download fills the container for the open patient and writes to the
                // database; the container order is not fixed, so only sorted dates are compared.
                vm.DownloadCommand.Execute(null);
                Assert.Equal(lang_gc.gcSuccesfull, vm.Status);
                Assert.Equal(Dates.OrderBy(d => d).ToArray(), container.GlucodeDataContainer.Select(d => d.MeasurementDate).OrderBy(d => d).ToArray());
                var stored = db.GetItemPationet(anna.IdPatient);
                Assert.Equal("Cera-Chek G400", stored.ModelGlukometru);
                // Only the date part is compared, since the last visit is set to the download
                // time.
                Assert.Equal(DateTime.Today, stored.OstatniaWizyta.Date);
                Assert.Empty(db.GetMeasurements(db.GetItemPationet(db.GetIdPatient("Jan", "Kowalski", "75010154321"))));

                // A second download of the same records adds nothing: both the stored list and the
                // container still hold exactly four measurements.
                vm.DownloadCommand.Execute(null);
                Assert.Equal(lang_gc.gcSuccesfull, vm.Status);
                Assert.Equal(Records.Length, db.GetMeasurements(anna).Count);
                Assert.Equal(Records.Length, container.GlucodeDataContainer.Count);
            }
        }

        [Fact]
        public void WithNoDeviceAnsweringNoPortIsCorrectAndNoDataIsRead()
        {
            // With "--silent" the port exists but nothing answers, so the scan finds no device.
            using (var g400 = new G400("--silent"))
            {
                var device = Get<IDeviceConnection>();
                device.CheckPorts();
                Assert.False(device.PortCorrect);
                Assert.Equal(lang_gc.gcNotDetectDeviceUSB, device.ErrorInfo);

                // a glucometer that answered the scan and then went silent
                device.PortCorrect = true;
                ((DeviceG400Connection)device).portName = g400.Port;
                // The forced port and flag let GetData read from a port that never replies; it
                // must throw TimeoutException, report the communication error and leave
                // GlucoseDataList null.
                device.ConnectWithGlucometr();
                Assert.Throws<TimeoutException>(() => device.GetData());
                Assert.Equal(lang_gc.gcCommuncationError, device.ErrorInfo);
                Assert.Null(device.GlucoseDataList);
            }
        }

        [Fact]
        public void APortThatCannotOpenIsSkippedAndTheDeviceFoundOnTheNext()
        {
            var anna = OpenPatient();
            using (var g400 = new G400(Records))
            {
                // listed before the device's port, the newer entry of /dev
                var broken = g400.Port + "-broken";
                // The link points at a path that does not exist, so opening it fails and the scan
                // has to move on to the real port.
                Assert.Equal(0, symlink("/nonexistent-g400-port", broken));
                var vm = new DownloadViewModel();
                try
                {
                    vm.DownloadCommand.Execute(null);
                }
                finally
                {
                    // Removed in finally so the dangling entry cannot outlive a failing download
                    // and disturb later tests.
                    unlink(broken);
                }
                // Success and four stored measurements show the failed port was skipped rather
                // than ending the download.
                Assert.Equal(lang_gc.gcSuccesfull, vm.Status);
                Assert.Equal(Records.Length, Get<IDbXmlConnection>().GetMeasurements(anna).Count);
            }
        }
    }
}
