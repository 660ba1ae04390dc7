/*
 * Talks to a glucometer over a serial port at 9600 baud, 8 data bits and one stop bit, and turns
 * its reply into a list of GlucoseData readings. Callers run CheckPorts first to find the port
 * whose device echoes the alive command, then ConnectWithGlucometr to reopen that port, then
 * GetData, which reads the whole reply, closes the port and passes the text to EncodingData. The
 * port name, the SerialPort, PortCorrect and RespondData are state shared between these steps, and
 * ErrorInfo carries a localized status after each one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO.Ports;
using System.Threading;
using GlucometrConnection.Languages;
using GlucometrConnection.Abstract;
using DataCotainerModule.Buisness;

namespace GlucometrConnection.Business
{
    public class DeviceG400Connection : IDeviceConnection
    {

        private Parity parity;

        public string DeviceModel { get; private set; }
        private readonly int baudRate = 9600;
        private readonly int dataBits = 8;
        private StopBits stopBits = StopBits.One;
        /// <summary>
        /// Default name only; CheckPorts overwrites it with each port it tries and leaves it on the
        /// accepted one, which ConnectWithGlucometr reopens.
        /// </summary>
        public string portName = "COM3";
        private string aliveStatusCommand;
        private string getDataCommand;

        public List<GlucoseData> GlucoseDataList { get; set; }
        public List<string> ListPorts { get; set; }
        public string ErrorInfo { get; set; }
        public bool PortCorrect { get; set; } =false;
        public string RespondData { get; set; }
        // ASCII: // STX V 0 0 0 XOR ETX
        //ASCII: STX A 0 0 0 XOR ETX
        private SerialPort port;
        /// <summary>
        /// Builds both commands once as ASCII strings so they can be written to the port and also
        /// searched for in the device's reply.
        /// </summary>
        public DeviceG400Connection()
        {
            ASCIIEncoding converter = new ASCIIEncoding();
            aliveStatusCommand= converter.GetString(new byte[7] { 02, 65, 00, 00, 00, 127, 03 });
            getDataCommand = converter.GetString(new byte[7] { 02, 86, 00, 00, 00, 127, 03 });
            DeviceModel = "Cera-Chek G400";
        }
        public void CheckPorts()
        {
            PortCorrect = false;
            GetPortsNames();
            foreach (var item in ListPorts)
            {
                portName = item;
                port = new SerialPort(portName, baudRate, parity, dataBits, stopBits);
                try
                {
                    port.Open();
                }
                catch (Exception)
                {
                    // Appends rather than replaces, so one line per port that failed to open
                    // builds up before the loop moves on.
                    ErrorInfo += lang_gc.gcErrorConnecting + portName + "\n";
                    continue;
                }
                //Aby COM działał należy wysłać pusta komendę "02 41 00 00 00 7F 03".
                //Port jest prawidłowy tylko w sytuacji gdy glukometr odpowie nam na żądanie
                if (port.IsOpen)
                {
                    port.Write(aliveStatusCommand);
                    // The 100 ms pause gives the device time to answer; only a reply containing
                    // the same command counts, and the port is disposed either way so
                    // ConnectWithGlucometr can open it again.
                    Thread.Sleep(100);
                    if (port.ReadExisting().Contains(aliveStatusCommand))
                    {
                        PortCorrect = true;
                        ErrorInfo = lang_gc.gcConnectionSuccess + portName + "\n";
                        port.Dispose();
                        break;
                    }
                    PortCorrect = false;
                    ErrorInfo = lang_gc.gcNotDetectDevice;
                    port.Dispose();
                }
            };
            // With no ports, or none answering, the per-port messages are replaced by one
            // not-detected message.
            if (!PortCorrect)
            {
                ErrorInfo = lang_gc.gcNotDetectDeviceUSB;
            }

        }

        /// <summary>
        /// Does nothing unless CheckPorts accepted a port; an open failure sets ErrorInfo and
        /// rethrows.
        /// </summary>
        public void ConnectWithGlucometr()
        {
            if (PortCorrect)
            {
                port = new SerialPort(portName, baudRate, parity, dataBits, stopBits);
                try
                {
                    port.Open();
                    ErrorInfo = lang_gc.gcSuccess;
                }
                catch (Exception)
                {
                    ErrorInfo = lang_gc.gcCommuncationError;
                    throw;
                }
            }

        }

        /// <summary>
        /// Repeats the alive check, then sends the data request and keeps reading while bytes
        /// remain, pausing 200 ms between reads so a reply arriving in chunks is collected whole.
        /// The finally block closes and disposes the port even on failure, so ConnectWithGlucometr
        /// must run again before another call; an exception skips parsing and propagates.
        /// </summary>
        public void GetData()
        {
            if (PortCorrect)
            {
                try
                {
                    port.Write(aliveStatusCommand);
                    Thread.Sleep(100);
                    if (port.ReadExisting().Contains(aliveStatusCommand))
                    {
                        RespondData = string.Empty;
                        port.Write(getDataCommand);
                        Thread.Sleep(500);
                        while (port.BytesToRead != 0)
                        {
                            RespondData += port.ReadExisting();
                            Thread.Sleep(200);
                        }
                    }
                    else
                    {
                        ErrorInfo = lang_gc.gcCommuncationError;
                        throw new TimeoutException(ErrorInfo);
                    }
                }
                finally
                {
                    port.Close();
                    port.Dispose();
                }
                ErrorInfo = lang_gc.gcDataReady;
                EncodingData();
            }
        }

        /// <summary>
        /// Parses RespondData frame by frame: STX and V, a three-digit length, one skipped
        /// character, length/13 records of 13 characters, one more skipped character and an
        /// optional ETX. It stops once a seven-character terminating frame is removed and nothing
        /// remains; text not starting with STX V, including empty text, raises FormatException, and
        /// too-short text makes Substring throw. Counter numbers records across all frames.
        /// </summary>
        public void EncodingData()
        {
            string data = RespondData, dataLength;
            bool IsEnd = false;
            GlucoseDataList = new List<GlucoseData>();
            int Counter = 0;

            while (!IsEnd)
            {
                if (data.StartsWith(string.Format("{0}V", (char)02), StringComparison.Ordinal))
                {
                    // TrimStart strips every leading STX or V character, not just one of each.
                    data = data.TrimStart(new char[] { (char)02, 'V' });
                    dataLength = data.Substring(0, 3);
                    data = data.Remove(0, 3);
                    data.Substring(0, 1);

                    data = data.Remove(0, 1);
                    // A length of 039 gives 39 / 13 = 3 records; integer division drops any
                    // remainder.
                    for (int i = 0; i < Convert.ToInt32(dataLength) / 13; i++)
                    {
                        GlucoseDataList.Add(StringToGlucoseData(data.Substring(0, 13), Counter));
                        data = data.Remove(0, 13);
                        Counter++;
                    }

                    Convert.ToChar(data.Substring(0, 1));
                    data = data.Remove(0, 1);
                    if (data.Substring(0, 1).Contains((char)03))
                    {
                        data = data.Remove(0, 1);
                    }
                    if (data.Substring(0, 7).Contains(string.Format("{0}E{1}{2}{3}{4}{5}", (char)02, 0, 0, 0, 't', (char)03)))
                    {
                        data = data.Remove(0, 7);
                        if(data == string.Empty)
                        {
                            IsEnd = true;
                        }
                    }
                }
                else
                {
                    ErrorInfo = lang_gc.gcCommuncationError;
                    throw new FormatException(ErrorInfo);
                }
            }
            ErrorInfo = lang_gc.gcSuccesfull;
        }

        /// <summary>
        /// XORs the character codes of the whole string; for "AB" that is 65 ^ 66 = 3, and an empty
        /// string gives 0.
        /// </summary>
        private int XORCalculate(string value)
        {
            int resutl = 0;
            var data = value;

            for (int j = 0; j < data.Length; j++)
            {
                char character = data[j];
                resutl ^= character;
            }
            return resutl;
        }
        /// <summary>
        /// Copies the system's serial port names into ListPorts; any exception is rethrown
        /// unchanged.
        /// </summary>
        private void GetPortsNames()
        {
            try
            {
                this.ListPorts = SerialPort.GetPortNames().Select(s => s).ToList();
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// Reads a 13-character record as two-digit year (plus 2000), month, day, hour and minute,
        /// then a three-digit value such as "095" giving 95. The hour picks the period: 0–5 Night,
        /// 6–11 Morning, 12–17 Afternoon, 18–23 Evening, so hour 14 gives Afternoon. A conversion
        /// or invalid-date error sets Description and returns the record holding only the fields
        /// assigned before the failure.
        /// </summary>
        private GlucoseData StringToGlucoseData(string item, int index)
        {
            GlucoseData result = new GlucoseData();
            result.IdMeasurement = index;
            try
            {
                result.MeasurementDate = new DateTime(Convert.ToInt32(2000 + Convert.ToInt32(item.Substring(0, 2))),
                Convert.ToInt32(item.Substring(2, 2)), Convert.ToInt32(item.Substring(4, 2)), Convert.ToInt32(item.Substring(6, 2)), Convert.ToInt32(item.Substring(8, 2)), 0);
                result.Value = Convert.ToInt32(item.Substring(10, 3));
                if (result.MeasurementDate.Hour >= 06)
                {
                    if (result.MeasurementDate.Hour < 12)
                    {
                        result.MeasurementPeriod = DaysIntervals.Morning;
                    }
                }
                if (result.MeasurementDate.Hour >= 12)
                {
                    if (result.MeasurementDate.Hour < 18)
                    {
                        result.MeasurementPeriod = DaysIntervals.Afternoon;
                    }
                }
                if (result.MeasurementDate.Hour >= 18)
                {
                    if (result.MeasurementDate.Hour < 24)
                    {
                        result.MeasurementPeriod = DaysIntervals.Evening;
                    }
                }
                if (result.MeasurementDate.Hour >= 00)
                {
                    if (result.MeasurementDate.Hour < 06)
                    {
                        result.MeasurementPeriod = DaysIntervals.Night;
                    }
                }
            }
            catch (Exception)
            {
                result.Description = lang_gc.gcMeasuremetError;
                return result;
            }


            return result;
        }
    }
}
