/*
 * Shows a summary of the patient data held in ItemPatientModel.TempPatient, copying it once into
 * bindable properties when the object is constructed. Prism region navigation calls OnNavigatedTo,
 * which reads id, source and mode from the navigation parameters into fields. The two button
 * commands read those fields later. Save asks SummaryModel to persist the data and then switches
 * the selected view through ISelectedViewObservable according to mode. Cancel uses the region
 * manager to load ItemParientView back with source=Summary, choosing the regions from the source
 * and mode pair.
 */
using System;
using System.Windows;
using System.Windows.Input;
using DataCotainerModule;
using DataCotainerModule.Buisness;
using DataCotainerModule.InfrastructureMVVM;
using DataCotainerModule.Logger;
using ItemParient.BuisnessModel;
using ItemParient.Languages;
using Microsoft.Practices.Prism.Regions;
using CommonServiceLocator;
using System.Security.Authentication;
using System.IO;

namespace ItemParient.ViewModels
{
    /// <summary>
    /// Klasa prezentera-modelu widoku zbiorczego.
    /// </summary>
    class SummaryViewModel : BaseViewModel, INavigationAware
    {
        #region Zmienne globalne
        //zmienne globalne
        private SummaryModel model;
        private IRegionManager regionManager;
        private ISelectedViewObservable viewObservable;
        /// <summary>
        /// Keeps its default enum value until OnNavigatedTo recognises a source string;
        /// anulujButton acts only on particular source and mode pairs.
        /// </summary>
        private SourceInduction source;             //reprezentuje widok, z którego pochodzi zapytanie
        /// <summary>
        /// Set only from the "mode" navigation parameter; saveButton switches views only for New or
        /// Edit.
        /// </summary>
        private ContextMode mode;                   //reprezentuje tryb pracy (tworzenie, edycja) 
        /// <summary>
        /// Parsed in OnNavigatedTo and sent back unchanged in the ItemParientView URIs built by
        /// anulujButton.
        /// </summary>
        private int id;
        
        //dane konkretnego pacjenta
        private string _title;//tytuł odpowiedniego widoku
        private string _imie;
        private string _nazwisko;
        private string _dataUrodzenia;
        private string _dataUrodzeniaText;
        private string _plec;
        private string _pesel;
        private string _adres;
        private string _telefon;
        private string _email;
        private string _typCukrzycy;
        private string _rokZdiagnozowania;
        private int _glukozaDolny;
        private int _glukozaGorny;
        #endregion

        #region Właściwości
        //właściwości powiązane z komponentami widoku
        public string Title
        {
            get { return _title; }
            set { _title = value; this.OnPropertyChanged(() => Title); }
        }
        public string Imie
        {
            get { return _imie; }
            // Upper-cases only the first character with the current culture, so "anna" becomes
            // "Anna"; an empty string throws IndexOutOfRangeException and null throws
            // NullReferenceException.
            set { _imie = value[0].ToString().ToUpper() + value.Substring(1); this.OnPropertyChanged(() => Imie); }
        }
        public string Nazwisko
        {
            get { return _nazwisko; }
            // Same first-letter capitalisation and the same empty or null behaviour as Imie.
            set { _nazwisko = value[0].ToString().ToUpper() + value.Substring(1); this.OnPropertyChanged(() => Nazwisko); }
        }
        public string DataUrodzenia
        {
            get { return _dataUrodzenia; }
            set { _dataUrodzenia = value; this.OnPropertyChanged(() => DataUrodzenia); }
        }
        public string DataUrodzeniaText
        {
            get { return _dataUrodzeniaText; }
            set { _dataUrodzeniaText = value; this.OnPropertyChanged(() => DataUrodzeniaText); }
        }
        public string Plec
        {
            get { return _plec; }
            set { _plec = value; this.OnPropertyChanged(() => Plec); }
        }
        public string Pesel
        {
            get { return _pesel; }
            set { _pesel = value; this.OnPropertyChanged(() => Pesel); }
        }
        public string Adres
        {
            get { return _adres; }
            set { _adres = value; this.OnPropertyChanged(() => Adres); }
        }
        public string Telefon
        {
            get { return _telefon; }
            set { _telefon = value; this.OnPropertyChanged(() => Telefon); }
        }
        public string Email
        {
            get { return _email; }
            set { _email = value; this.OnPropertyChanged(() => Email); }
        }
        public string TypCukrzycy
        {
            get { return _typCukrzycy; }
            set { _typCukrzycy = value; this.OnPropertyChanged(() => TypCukrzycy); }
        }
        public string RokZdiagnozowania
        {
            get { return _rokZdiagnozowania; }
            // Raises no change notification, so a bound view sees only the value present when the
            // binding reads it.
            set { _rokZdiagnozowania = value; }
        }
        public int GlukozaDolny
        {
            get { return _glukozaDolny; }
            set { _glukozaDolny = value; this.OnPropertyChanged(() => GlukozaDolny); }
        }
        public int GlukozaGorny
        {
            get { return _glukozaGorny; }
            set { _glukozaGorny = value; this.OnPropertyChanged(() => GlukozaGorny); }
        }
        public ICommand SaveButtonCommand
        {
            get
            {
                // Each read builds a new BaseCommand wrapping the same handler.
                return new BaseCommand(saveButton);
            }
        }
        public ICommand AnulujButtonCommand
        {
            get
            {
                return new BaseCommand(anulujButton);
            }
        }
        #endregion

        #region Konstruktor prezentera-modelu widoku
        /// <summary>
        /// Konstruktor inicjalizujący wszystkie komponenty, korzystajacy z serwisów modułu Prism
        /// </summary>
        public SummaryViewModel()
        {
            // Dependencies come from the global service locator, so it must be configured before
            // this view model is created.
            regionManager = ServiceLocator.Current.GetInstance<IRegionManager>();
            viewObservable = ServiceLocator.Current.GetInstance<ISelectedViewObservable>();
            model = new SummaryModel();
            // Runs before OnNavigatedTo, so the properties reflect TempPatient as it was at
            // construction, not at navigation.
            initialComponents();
        }
        #endregion
        #region Metody prywatne
        /// <summary>
        /// Metoda inicjalizująca komponenety okna wartościami domyślnymi
        /// </summary>
        private void initialComponents()
        {
            Title = LangIP.summation;
            Imie = ItemPatientModel.TempPatient.Imie;
            Nazwisko = ItemPatientModel.TempPatient.Nazwisko;
            Pesel = ItemPatientModel.TempPatient.Pesel;
            // Produces a two-digit day and month and a four-digit year, separated by literal dots.
            DataUrodzenia = string.Format("{0:dd.MM.yyyy}", ItemPatientModel.TempPatient.DataUrodzenia);
            // Any value other than Sex.Female is shown with the male text.
            Plec = (ItemPatientModel.TempPatient.Plec == Sex.Female) ? LangIP.female : LangIP.male;
            Adres = ItemPatientModel.TempPatient.Adres;
            Telefon = ItemPatientModel.TempPatient.NrTelefonu;
            Email = ItemPatientModel.TempPatient.AdresEmail;
            // Displays the enum member name of RodzajChoroby.
            TypCukrzycy = ItemPatientModel.TempPatient.RodzajChoroby.ToString();
            // Keeps only the four-digit year of DatoRozpoczeciaChoroby.
            RokZdiagnozowania = string.Format("{0:yyyy}", ItemPatientModel.TempPatient.DatoRozpoczeciaChoroby);
            GlukozaDolny = ItemPatientModel.TempPatient.GlukozaZakresDolny;
            GlukozaGorny = ItemPatientModel.TempPatient.GlukozaZakresGorny;
        }
        /// <summary>
        /// Metoda obsługująca wciśnięcie przycisku zapisz
        /// </summary>
        void saveButton()
        {
            try
            {
                // If SavePatient throws, none of the view switches below run and control goes to
                // the matching catch.
                model.SavePatient();
                // New returns to the patient list; Edit returns to the edit view and confirms; any
                // other mode saves without changing the view.
                if (mode == ContextMode.New)
                {
                    this.viewObservable.SelectedView = (byte)ViewsDefinition.PatientListView;
                }
                if (mode == ContextMode.Edit)
                {
                    this.viewObservable.SelectedView = (byte)ViewsDefinition.EditPatientView;
                    // The confirmation box is shown after the selected view has already been
                    // switched.
                    MessageBox.Show(LangIP.saveChangedMessage, LangIP.saveChangedTitle, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
            }
            catch (IOException ex)
            {
                // The specific IOException and AuthenticationException handlers precede the
                // general one, so each gets its own localised message.
                MessageBox.Show(LangIP.saveDBError, LangIP.saveErrorTitle, MessageBoxButton.OK, MessageBoxImage.Error);
                Logger.Write(ex.Message, ex.StackTrace, ex.TargetSite.Name);
            }
            catch (AuthenticationException ex)
            {
                MessageBox.Show(LangIP.saveErrorAdmin, LangIP.saveErrorTitle, MessageBoxButton.OK, MessageBoxImage.Error);
                Logger.Write(ex.Message, ex.StackTrace, ex.TargetSite.Name);
            }
            catch (Exception ex)
            {   
                // The fallback shows the raw exception text instead of a localised message.
                MessageBox.Show(ex.Message, LangIP.saveErrorTitle, MessageBoxButton.OK, MessageBoxImage.Error);
                Logger.Write(ex.Message, ex.StackTrace, ex.TargetSite.Name);
            }
        }
        /// <summary>
        /// Metoda obsługująca wciśnięcie przycisku anuluj
        /// </summary>
        void anulujButton()
        {
            // Each of the three branches matches one source and mode pair; any other pair, such as
            // source Summary, makes cancel do nothing. Each branch first loads the host view into
            // the outer region and then loads ItemParientView into its inner region.
            if (source == SourceInduction.NewButton && mode == ContextMode.New)//nowy pacjent z widoku listy
            {
                regionManager.RequestNavigate("NewPatientRegion", new Uri("NewPatientView", UriKind.Relative));
                // For id 7 and mode New this builds
                // "ItemParientView?id=7&source=Summary&mode=New".
                string itemPatientUri = "ItemParientView?id=" + id + "&source=Summary" + "&mode=" + mode.ToString();
                regionManager.RequestNavigate("NewPatientPartView", new Uri(itemPatientUri, UriKind.Relative));
            }
            #region Obsługa z widoku list pacjentów
            if (source == SourceInduction.List && mode == ContextMode.New)//nowy pacjent z widoku listy
            {
                // Uses the same URI shape as the NewButton branch but different host view and
                // inner region names.
                regionManager.RequestNavigate("NewPatientRegion", new Uri("EditFromListPatientView", UriKind.Relative));
                string itemPatientUri = "ItemParientView?id=" + id + "&source=Summary" + "&mode=" + mode.ToString();
                regionManager.RequestNavigate("EditPatientPartView", new Uri(itemPatientUri, UriKind.Relative));
            }
            #endregion
            #region Obsługa z widoku szczegółów pacjenta
            if (source == SourceInduction.EditButton && mode == ContextMode.Edit)//edycja pacjenta z widoku szczegółów
            {
                regionManager.RequestNavigate("EditPatientRegion", new Uri("EditPatientView", UriKind.Relative));
                // The edit host also refills the IntervalsPatientEditView region before the data
                // region is loaded.
                regionManager.RequestNavigate("IntervalsPatientEditView", new Uri("IntervalsPatientView", UriKind.Relative));
                string itemPatientUri = "ItemParientView?id=" + id + "&source=Summary" + "&mode=" + mode.ToString();
                regionManager.RequestNavigate("DataPatientEditView", new Uri(itemPatientUri, UriKind.Relative));
            }
            #endregion
        }
        #endregion
        #region Implementacja INavigationAware

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning false tells Prism never to reuse this instance, so each navigation to the
            // view creates a new view model and re-reads TempPatient.
            return false;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // A missing "id" parameter gives null and converts to 0; a non-numeric value throws
            // FormatException before source and mode are read.
            id = Convert.ToInt32(navigationContext.Parameters["id"]);
            //konwersja łańcuchów znakowych na typy prostc
            switch (navigationContext.Parameters["source"])
            {
                case "NewButton": source = SourceInduction.NewButton;
                    break;
                case "EditButton": source = SourceInduction.EditButton;
                    break;
                case "List": source = SourceInduction.List;
                    break;
                case "Summary": source = SourceInduction.Summary;
                    break;
                // An unrecognised or missing source leaves the field at its previous value.
                default:
                    break;
            }
            switch (navigationContext.Parameters["mode"])
            {
                case "New": mode = ContextMode.New;
                    break;
                case "Edit": mode = ContextMode.Edit;
                    break;
                // An unrecognised or missing mode likewise leaves the field unchanged.
                default:
                    break;
            }
        }

        #endregion
    }
}
