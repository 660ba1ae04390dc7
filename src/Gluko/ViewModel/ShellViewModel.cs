/*
 * Drives the shell window: it maps the selected tab to a list or details layout and navigates
 * Prism regions to that tab's views. The constructor takes the region manager and the shared
 * services from the service locator and registers itself with the selected-view registry. When
 * that registry calls UpdateSelectionView, SelectedView is copied into TabSelected. The setter of
 * TabSelected runs updateMenu, which sets ViewMode and with it the IsListView and IsDetailsView
 * flags, and then runs updateView, which requests region navigation or, for charts, a
 * started-settings notification. The window title is built once from the version read from the
 * config file.
 */
using DataCotainerModule;
using DataCotainerModule.Buisness;
using DataCotainerModule.InfrastructureMVVM;
using Glukometr.View;
using GlucometrConnection.Business;
using Microsoft.Practices.Prism.Regions;
using CommonServiceLocator;
using System;

namespace Glukometr.ViewModel
{
    /// <summary>
    /// Implements the observer interface so the selected-view registry can call UpdateSelectionView
    /// when the selection changes elsewhere.
    /// </summary>
    class ShellViewModel : BaseViewModel,ISelectedViewObservaber
    {
           ISelectedViewObservable selectedViewObservable;
        public enum ViewModeDefinition 
        {
            ListView,
            DetailsView
        }

         
       
        IDataContainer dataContainer;
        IRegionManager regionManager;
        ITimeIntervalObservable intevalChangeObservable;
        ShellViewModel.ViewModeDefinition viewMode;
        IStartedSettingsObservable startSettingsResultsObservable;
        /// <summary>
        /// ViewMode raises no change notification of its own; the views see the change only through
        /// the two flags. A value outside the two cases leaves both flags as they were.
        /// </summary>
        public ViewModeDefinition ViewMode
        {
            get { return viewMode; }
            set
            {
                viewMode = value;
                switch (value)
                {
                    case ViewModeDefinition.ListView:
                        this.IsListView = true;
                        this.IsDetailsView = false;
                        break;
                    case ViewModeDefinition.DetailsView:
                        this.IsListView = false;
                        this.IsDetailsView = true;
                        break;
                    default:
                        break;
                }
            }
        }

        string _titleShell;
        public string TitleShell 
        {
            get { return _titleShell; }
            set
            {
                _titleShell = value;
                OnPropertyChanged(() => TitleShell);
            }
        }

        
        bool isListView;
        bool isDetailsView;
        /// <summary>
        /// TabSelected is stored as a byte and cast straight to ViewsDefinition, so its values must
        /// match that enum's numeric values.
        /// </summary>
        byte _tabSelected;
        ViewsDefinition _tabsMode;
        public bool IsListView 
        {
            get { return isListView; }
            set
            {
                isListView = value;
                OnPropertyChanged(() => IsListView);
            }
        }
        public bool IsDetailsView 
        {
            get { return isDetailsView; }
            set
            {
                isDetailsView = value;
                OnPropertyChanged(() => IsDetailsView);
            }
        }
        public byte TabSelected
        {
            get { return _tabSelected; }
            set
            {
                _tabSelected = value;
                // The layout flags are switched before navigation starts, and the TabSelected
                // notification is raised only after both steps.
                updateMenu();
                updateView();
                OnPropertyChanged(() => TabSelected);
            }
        }
        public ViewsDefinition TabsMode
        {
            get { return _tabsMode; }
            set { _tabsMode = value; }
        }

        public ShellViewModel()
        {
            regionManager = ServiceLocator.Current.GetInstance<IRegionManager>();
            dataContainer = ServiceLocator.Current.GetInstance<IDataContainer>();
            // This cast needs the shared DataContainer to also implement ITimeIntervalObservable;
            // if it does not, the constructor throws InvalidCastException.
            intevalChangeObservable = (ITimeIntervalObservable)dataContainer;
            this.selectedViewObservable = ServiceLocator.Current.GetInstance<ISelectedViewObservable>();
            this.selectedViewObservable.AddObservableSelectedView(this);
            this.startSettingsResultsObservable = ServiceLocator.Current.GetInstance<IStartedSettingsObservable>();

            // Initialize puts the shell into list layout before any tab is selected.
            Initialize();

            // The using block disposes the config connection once the version is read; a version
            // of 2.1 gives the title "GlukoChek 2.1".
            using (ConfigXmlAccess.IConfigXmlConnection configXmlConnection = 
                new ConfigXmlAccess.ConfigXmlConnection())
            {
                this.TitleShell = "GlukoChek " + configXmlConnection.GetVersion();
            }
        }
        void Initialize()
        {

            ViewMode = ViewModeDefinition.ListView;
        }

        void updateMenu()
        {
            // Values not listed fall to default and keep the current ViewMode.
            switch ((ViewsDefinition)TabSelected)
            {
                case ViewsDefinition.PatientListView:
                case ViewsDefinition.NewPatientView:
                case ViewsDefinition.SettingsView:
                    ViewMode = ViewModeDefinition.ListView;
                    break;
                case ViewsDefinition.EditPatientView:
                case ViewsDefinition.DownloadDataView:
                case ViewsDefinition.ChartsView:
                case ViewsDefinition.ReportsView:
                    ViewMode = ViewModeDefinition.DetailsView;
                    break;
                default:
                    break;
            }
         }
        void updateView()
        {

            switch ((ViewsDefinition)TabSelected)
            {
                case ViewsDefinition.PatientListView:
                    regionManager.RequestNavigate("PatientListRegion",
                        new Uri("PatientsListView", UriKind.Relative));
                    break;
                case ViewsDefinition.NewPatientView:
                    regionManager.RequestNavigate("NewPatientRegion", new Uri("NewPatientView", UriKind.Relative));
                    // The query passes id 0 and mode New to the item view's navigation, so the
                    // form opens for a new patient.
                    string newPatientTarget = "ItemParientView?id=0&source=NewButton&mode=New";
                    regionManager.RequestNavigate("NewPatientPartView", new Uri(newPatientTarget, UriKind.Relative));
                    break;
                case ViewsDefinition.EditPatientView:
                    regionManager.RequestNavigate("EditPatientRegion", new Uri("EditPatientView", UriKind.Relative));
                    // Needs CurentPatient to be set before the edit tab is chosen, or this line
                    // throws NullReferenceException. For example, IdPatient 7 gives
                    // "ItemParientView?id=7&source=EditButton&mode=Edit".
                    string editPatientTarget = "ItemParientView?id=" + this.dataContainer.CurentPatient.IdPatient + "&source=EditButton&mode=Edit";
                    regionManager.RequestNavigate("DataPatientEditView", new Uri(editPatientTarget, UriKind.Relative));
                    regionManager.RequestNavigate("IntervalsPatientEditView", new Uri("IntervalsPatientView", UriKind.Relative));
                    break;
                case ViewsDefinition.DownloadDataView:
                    regionManager.RequestNavigate("DownloadDataRegion", new Uri("DownloadView", UriKind.Relative));
                    break;
                case ViewsDefinition.ChartsView:
                    // The charts tab does no navigation here; it tells the started-settings
                    // observers to act instead.
                    startSettingsResultsObservable.NotifyObservalesStartedSettings();
                    break;
                case ViewsDefinition.SettingsView:
                    regionManager.RequestNavigate("KonfigurationRegion", new Uri("SettingsView", UriKind.Relative));
                    break;
                case ViewsDefinition.ReportsView:
                    regionManager.RequestNavigate("ReportRegion", new Uri("ReportGeneratorView", UriKind.Relative));
                    break;
                default:
                    break;
            }
        }

        public void UpdateSelectionView()
        {
            // Assigning through the property runs the whole setter chain, including navigation,
            // even when the value has not changed.
            this.TabSelected = selectedViewObservable.SelectedView;
        }
    }
}
