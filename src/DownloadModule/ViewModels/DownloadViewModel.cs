/*
 * Backs the download screen. Its command reads measurements from a glucometer through
 * IDeviceConnection and stores them for the patient currently held in IDataContainer. The database
 * access and the data container are resolved once from the service locator, while the device is
 * resolved anew on each download. After a read it saves the measurements, the glucometer model and
 * the current time as the last visit, then reloads the patient's measurements into the container.
 * Status shows the device's message, or the exception's message when a step throws.
 */
using System;
using System.Windows.Input;
using CommonServiceLocator;
using DataCotainerModule;
using DataCotainerModule.Buisness;
using DataCotainerModule.InfrastructureMVVM;
using DataCotainerModule.Logger;
using DbXmlAccess;
using GlucometrConnection.Abstract;

namespace DownloadModule.ViewModels
{
    /// <summary>
    /// Prezenter pobierania pomiarow z glukometru i zapisu ich dla otwartego pacjenta.
    /// </summary>
    class DownloadViewModel : BaseViewModel
    {
        private IDbXmlConnection dbAccess;
        private IDataContainer dataContainer;
        private string _status;

        public DownloadViewModel()
        {
            dbAccess = ServiceLocator.Current.GetInstance<IDbXmlConnection>();
            dataContainer = ServiceLocator.Current.GetInstance<IDataContainer>();
        }

        public string Status
        {
            get { return _status; }
            set { _status = value; OnPropertyChanged(() => Status); }
        }
        public ICommand DownloadCommand
        {
            // A new command bound to download is created on every read of this property.
            get { return new BaseCommand(download); }
        }

        private void download()
        {
            try
            {
                IDeviceConnection device = ServiceLocator.Current.GetInstance<IDeviceConnection>();
                device.CheckPorts();
                // When the port check fails, nothing is read or saved, but Status below still
                // shows the device's ErrorInfo.
                if (device.PortCorrect)
                {
                    device.ConnectWithGlucometr();
                    device.GetData();
                    // The patient is read from the container only after the device has returned
                    // data; a missing patient makes the next lines throw, and the catch reports
                    // that in Status.
                    Patient patient = dataContainer.CurentPatient;
                    dbAccess.SetMeasurements(device.GlucoseDataList, patient);
                    dbAccess.SetGlucomertModel(patient.IdPatient, device.DeviceModel);
                    dbAccess.SetLastVisitDate(patient.IdPatient, DateTime.Now);
                    // The container receives what the database returns after the save, not the raw
                    // list downloaded from the device.
                    dataContainer.GlucodeDataContainer = dbAccess.GetMeasurements(patient);
                }
                Status = device.ErrorInfo;
            }
            catch (Exception ex)
            {
                Logger.Write(ex.Message, ex.StackTrace, ex.TargetSite.Name);
                Status = ex.Message;
            }
        }
    }
}
