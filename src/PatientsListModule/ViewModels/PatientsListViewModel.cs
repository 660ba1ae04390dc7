/*
 * Backs the patient list by loading every patient sorted by surname, then first name, and offering
 * commands that act on the selected row. Opening makes that patient and its measurements current
 * in the shared data container and switches the shell to the charts view. Removing deletes the
 * patient and reloads the list.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using CommonServiceLocator;
using DataCotainerModule;
using DataCotainerModule.Buisness;
using DataCotainerModule.InfrastructureMVVM;
using DbXmlAccess;

namespace PatientsListModule.ViewModels
{
    /// <summary>
    /// Prezenter listy pacjentow: otwiera wybranego pacjenta albo go usuwa.
    /// </summary>
    class PatientsListViewModel : BaseViewModel
    {
        private IDbXmlConnection dbAccess;
        private IDataContainer dataContainer;
        private ISelectedViewObservable viewObservable;
        private ObservableCollection<Patient> _patients;
        private Patient _selectedPatient;

        public PatientsListViewModel()
        {
            dbAccess = ServiceLocator.Current.GetInstance<IDbXmlConnection>();
            dataContainer = ServiceLocator.Current.GetInstance<IDataContainer>();
            viewObservable = ServiceLocator.Current.GetInstance<ISelectedViewObservable>();
            loadPatients();
        }

        public ObservableCollection<Patient> Patients
        {
            get { return _patients; }
            set { _patients = value; OnPropertyChanged(() => Patients); }
        }
        public Patient SelectedPatient
        {
            get { return _selectedPatient; }
            set { _selectedPatient = value; OnPropertyChanged(() => SelectedPatient); }
        }
        public ICommand OpenCommand
        {
            get { return new BaseCommand(open); }
        }
        public ICommand RemoveCommand
        {
            get { return new BaseCommand(remove); }
        }

        private void loadPatients()
        {
            // The whole collection is replaced rather than edited, so the view learns of the
            // change through the Patients notification.
            Patients = new ObservableCollection<Patient>(dbAccess.GetPatientsList().OrderBy(p => p.Nazwisko).ThenBy(p => p.Imie));
        }

        private void open()
        {
            // With no row selected the command does nothing.
            if (SelectedPatient == null)
                return;
            // The patient is read again by id and has to be set first, because the next line reads
            // it back from the container to load its measurements.
            dataContainer.CurentPatient = dbAccess.GetItemPationet(SelectedPatient.IdPatient);
            dataContainer.GlucodeDataContainer = dbAccess.GetMeasurements(dataContainer.CurentPatient);
            viewObservable.SelectedView = (byte)ViewsDefinition.ChartsView;
        }

        private void remove()
        {
            if (SelectedPatient == null)
                return;
            dbAccess.RemovePatient(SelectedPatient);
            // Reloading from the database keeps the same sort order after the removal.
            loadPatients();
        }
    }
}
