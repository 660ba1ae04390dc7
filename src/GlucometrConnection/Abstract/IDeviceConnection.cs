/*
 * Declares what a glucometer link offers: probing ports, connecting and reading data, plus the
 * readings, status text, port flag and model name.
 */
using DataCotainerModule.Buisness;
using System.Collections.Generic;

namespace GlucometrConnection.Abstract
{
    public interface IDeviceConnection
    {
        List<GlucoseData> GlucoseDataList { get; set; }
        string ErrorInfo { get; set; }

        void CheckPorts();
        void ConnectWithGlucometr();
        void GetData();
        bool PortCorrect { get; set; }
        string DeviceModel { get;  }
    }
}
