/*
 * Backs the patient form used both to enter a new patient and to edit a stored one, then hands the
 * data on to a summary view. OnNavigatedTo reads id, source and mode from the navigation query and
 * loads a stored patient or the held temporary patient as the source asks. After that,
 * configurateTemplate sets the title and defaults. Validated setters update a matching *Validation
 * flag, which picks a border colour. The next command checks four of those flags, stores the
 * values in the model as a temporary patient and navigates to SummaryView.
 */
using DataCotainerModule;
using DataCotainerModule.Buisness;
using DataCotainerModule.InfrastructureMVVM;
using DataCotainerModule.Logger;
using ItemParient.BuisnessModel;
using ItemParient.Languages;
using Microsoft.Practices.Prism.Regions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Input;

namespace ItemParient.ViewModels
{
    public class ItemPatientViewModel : BaseViewModel, INavigationAware
    {
        private ItemParient.BuisnessModel.ItemPatientModel model;
        private IRegionManager regionManager;
        /// <summary>
        /// Patient id from the navigation query, or 0 when the query has none. When coming back
        /// from the summary, next routes id 0 the same way as a fresh entry.
        /// </summary>
        private int id;
        /// <summary>
        /// Which screen opened the form. It is set in OnNavigatedTo and steers both
        /// configurateTemplate and the navigation target chosen in next.
        /// </summary>
        private SourceInduction source;
        private ContextMode mode;
        private ObservableCollection<string> _diebetesList;
        private string _title;
        private string _imie;
        private string _nazwisko;
        private DateTime _dataUrodzenia;
        private string _dataUrodzeniaText;
        private bool _kobieta;
        private bool _mezczyzna;
        private string _pesel;
        private string _adres;
        private string _telefon;
        private string _email;
        /// <summary>
        /// Held as the enum. The TypCukrzycy property exposes it as the display string from the
        /// model's dictionary.
        /// </summary>
        private DiabetesType _typCukrzycy;
        /// <summary>
        /// Only the year matters here, because the setter always stores 1 January of the entered
        /// year.
        /// </summary>
        private DateTime _rokZdiagnozowania;
        private int _glukozaDolny;
        private int _glukozaGorny;
        private DateTime _pierwszaWizyta;
        private DateTime _ostatniaWizyta;
        /// <summary>
        /// When assigned through the properties, each flag's setter also sets the matching border
        /// colour, so flag and colour stay in step.
        /// </summary>
        private bool _peselValidation;
        private bool _imieValidation;
        private bool _nazwiskoValidation;
        private bool _dataUrodzeniaValidation;
        private bool _rokZdiagnozowaniaValidation;
        private bool _emailVAlidation;
        private string _peselBorderColor;
        private string _imieBorderColor;
        private string _nazwiskoBorderColor;
        private string _dataUrodzeniaBorderColor;
        private string _rokZdiagnozowaniaBorderColor;
        private string _emailBordrColor;
        /// <summary>
        /// Hex colour strings handed to the view through the *BorderColor properties: correctColor
        /// for a valid field and incorrectColor for an invalid one.
        /// </summary>
        private readonly string correctColor;
        private readonly string incorrectColor;

        /// <summary>
        /// Resolves the region manager from the global service locator, so one must be registered
        /// before this view model is built. The diabetes list is filled here, before navigation
        /// supplies anything else.
        /// </summary>
        public ItemPatientViewModel()
        {
            this.correctColor = "#c6a406";
            this.incorrectColor = "#840000";
            this.regionManager = (IRegionManager)CommonServiceLocator.ServiceLocator.Current.GetInstance(typeof(IRegionManager));
            this.model = new ItemParient.BuisnessModel.ItemPatientModel();
            this.diebetesListUpdate();
        }

        public ObservableCollection<string> DiebetesList
        {
            get
            {
                return this._diebetesList;
            }
            set
            {
                this._diebetesList = value;
            }
        }

        public string Title
        {
            get
            {
                return this._title;
            }
            set
            {
                this._title = value;
                OnPropertyChanged<string>(() => this.Title);
            }
        }

        public string Imie
        {
            get
            {
                return this._imie;
            }
            set
            {
                // Upper-cases only the first character and keeps the rest, so "anna" becomes
                // "Anna". Null or empty text is stored as given and marks the field invalid.
                this._imie = string.IsNullOrEmpty(value) ? value : value[0].ToString().ToUpper() + value.Substring(1);
                this.ImieValidation = !string.IsNullOrEmpty(value);
                OnPropertyChanged<string>(() => this.Imie);
            }
        }

        public string Nazwisko
        {
            get
            {
                return this._nazwisko;
            }
            set
            {
                // Same rule as Imie: the first letter is upper-cased, and null or empty text marks
                // the field invalid.
                this._nazwisko = string.IsNullOrEmpty(value) ? value : value[0].ToString().ToUpper() + value.Substring(1);
                this.NazwiskoValidation = !string.IsNullOrEmpty(value);
                OnPropertyChanged<string>(() => this.Nazwisko);
            }
        }

        public DateTime DataUrodzenia
        {
            get
            {
                return this._dataUrodzenia;
            }
            set
            {
                this._dataUrodzenia = value;
                // Any assigned date counts as valid here. The placeholder date of today is
                // rejected later, in next.
                this.DataUrodzeniaValidation = true;
                OnPropertyChanged<DateTime>(() => this.DataUrodzenia);
            }
        }

        public string DataUrodzeniaText
        {
            get
            {
                return this._dataUrodzeniaText;
            }
            set
            {
                this._dataUrodzeniaText = value;
                OnPropertyChanged<string>(() => this.DataUrodzeniaText);
            }
        }

        public bool Kobieta
        {
            get
            {
                return this._kobieta;
            }
            set
            {
                this._kobieta = value;
                OnPropertyChanged<bool>(() => this.Kobieta);
            }
        }

        public bool Mezczyzna
        {
            get
            {
                return this._mezczyzna;
            }
            set
            {
                // Only the field is set. Kobieta is the value passed to the model in next.
                this._mezczyzna = value;
            }
        }

        public string Pesel
        {
            get
            {
                return this._pesel;
            }
            set
            {
                long peselNumber;
                // Valid only for exactly 11 characters that parse as a long, such as
                // "90010112345". The value is stored either way, so partial input stays in the
                // box.
                if (value.Length != 11 || !long.TryParse(value, out peselNumber))
                {
                    this.PeselValidation = false;
                }
                else
                {
                    this.PeselValidation = true;
                }
                this._pesel = value;
                OnPropertyChanged<string>(() => this.Pesel);
            }
        }

        public string Adres
        {
            get
            {
                return this._adres;
            }
            set
            {
                this._adres = value;
                OnPropertyChanged<string>(() => this.Adres);
            }
        }

        public string Telefon
        {
            get
            {
                return this._telefon;
            }
            set
            {
                this._telefon = value;
                OnPropertyChanged<string>(() => this.Telefon);
            }
        }

        public string Email
        {
            get
            {
                return this._email;
            }
            set
            {
                this._email = value;
                // emailValidate writes EmailValidation while it runs, and this assignment replaces
                // that with the final result. An empty address counts as invalid.
                this.EmailValidation = this.emailValidate(value);
                OnPropertyChanged<string>(() => this.Email);
            }
        }

        public string TypCukrzycy
        {
            get
            {
                // Looks up the display string for the stored enum. A key missing from the
                // dictionary gives null.
                return (from k in this.model.DiebeseTypeDictionary
                                                                                                 where k.Key == this._typCukrzycy
                                                                                                 select k).Select<KeyValuePair<DiabetesType, string>, string>((v => v.Value)).SingleOrDefault<string>();
            }
            set
            {
                // Reverse lookup by display string. Text not in the dictionary stores the enum's
                // default value, and two keys sharing one string would make SingleOrDefault throw.
                this._typCukrzycy = (from v in this.model.DiebeseTypeDictionary
                                                                                                                   where v.Value == value
                                                                                                                   select v).Select<KeyValuePair<DiabetesType, string>, DiabetesType>((k => k.Key)).SingleOrDefault<DiabetesType>();
                OnPropertyChanged<string>(() => this.TypCukrzycy);
            }
        }

        public string RokZdiagnozowania
        {
            get
            {
                // Shows only the year of the stored date, so 1 January 2000 displays as "2000".
                return this._rokZdiagnozowania.Year.ToString();
            }
            set
            {
                // Reset first, so text failing the checks below marks the field invalid while the
                // last good year stays stored.
                this.RokZdiagnozowaniaValidation = false;
                int result;
                if (int.TryParse(value, out result) && result >= 1 && result <= 9999)
                {
                    this._rokZdiagnozowania = new DateTime(result, 1, 1);
                    OnPropertyChanged<string>(() => this.RokZdiagnozowania);
                    // Parsed text can still be longer than four characters. "02005" stores 2005
                    // but stays invalid, while "2005" is stored and valid.
                    if (value.ToString().Length < 5)
                        this.RokZdiagnozowaniaValidation = true;
                }
            }
        }

        public int GlukozaDolny
        {
            get
            {
                return this._glukozaDolny;
            }
            set
            {
                this._glukozaDolny = value;
                OnPropertyChanged<int>(() => this.GlukozaDolny);
            }
        }

        public int GlukozaGorny
        {
            get
            {
                return this._glukozaGorny;
            }
            set
            {
                this._glukozaGorny = value;
                OnPropertyChanged<int>(() => this.GlukozaGorny);
            }
        }

        public bool PeselValidation
        {
            get
            {
                return this._peselValidation;
            }
            set
            {
                this._peselValidation = value;
                // Only the colour change is announced; the flag itself raises no notification.
                this.PeselBorderColor = value ? this.correctColor : this.incorrectColor;
            }
        }

        public bool ImieValidation
        {
            get
            {
                return this._imieValidation;
            }
            set
            {
                this._imieValidation = value;
                this.ImieBorderColor = value ? this.correctColor : this.incorrectColor;
            }
        }

        public bool NazwiskoValidation
        {
            get
            {
                return this._nazwiskoValidation;
            }
            set
            {
                this._nazwiskoValidation = value;
                this.NazwiskoBorderColor = value ? this.correctColor : this.incorrectColor;
            }
        }

        public bool DataUrodzeniaValidation
        {
            get
            {
                return this._dataUrodzeniaValidation;
            }
            set
            {
                this._dataUrodzeniaValidation = value;
                this.DataUrodzeniaBorderColor = value ? this.correctColor : this.incorrectColor;
            }
        }

        public bool RokZdiagnozowaniaValidation
        {
            get
            {
                return this._rokZdiagnozowaniaValidation;
            }
            set
            {
                this._rokZdiagnozowaniaValidation = value;
                this.RokZdiagnozowaniaBorderColor = value ? this.correctColor : this.incorrectColor;
            }
        }

        public bool EmailValidation
        {
            get
            {
                return this._emailVAlidation;
            }
            set
            {
                this._emailVAlidation = value;
                this.EmailBorderColor = value ? this.correctColor : this.incorrectColor;
            }
        }

        public string PeselBorderColor
        {
            get
            {
                return this._peselBorderColor;
            }
            set
            {
                this._peselBorderColor = value;
                OnPropertyChanged<string>(() => this.PeselBorderColor);
            }
        }

        public string ImieBorderColor
        {
            get
            {
                return this._imieBorderColor;
            }
            set
            {
                this._imieBorderColor = value;
                OnPropertyChanged<string>(() => this.ImieBorderColor);
            }
        }

        public string NazwiskoBorderColor
        {
            get
            {
                return this._nazwiskoBorderColor;
            }
            set
            {
                this._nazwiskoBorderColor = value;
                OnPropertyChanged<string>(() => this.NazwiskoBorderColor);
            }
        }

        public string DataUrodzeniaBorderColor
        {
            get
            {
                return this._dataUrodzeniaBorderColor;
            }
            set
            {
                this._dataUrodzeniaBorderColor = value;
                OnPropertyChanged<string>(() => this.DataUrodzeniaBorderColor);
            }
        }

        public string RokZdiagnozowaniaBorderColor
        {
            get
            {
                return this._rokZdiagnozowaniaBorderColor;
            }
            set
            {
                this._rokZdiagnozowaniaBorderColor = value;
                OnPropertyChanged<string>(() => this.RokZdiagnozowaniaBorderColor);
            }
        }

        public string EmailBorderColor
        {
            get
            {
                return this._emailBordrColor;
            }
            set
            {
                this._emailBordrColor = value;
                OnPropertyChanged<string>(() => this.EmailBorderColor);
            }
        }

        public ICommand NextCommand
        {
            get
            {
                // A new command object wrapping next is built on every read.
                return new BaseCommand(new Action(this.next), null);
            }
        }

        private void next()
        {
            // A new form starts with every flag true, so untouched fields whose setters never ran
            // would pass without these null checks.
            if (this.Imie == null)
                this.ImieValidation = false;
            if (this.Nazwisko == null)
                this.NazwiskoValidation = false;
            // Today is the placeholder a new form starts with, so an unchanged birth date counts
            // as not entered.
            if (this.DataUrodzenia == DateTime.Today)
                this.DataUrodzeniaValidation = false;
            if (this.Pesel == null)
                this.PeselValidation = false;
            // Only name, surname, birth date and PESEL block navigation. The e-mail and
            // diagnosis-year flags only colour their borders.
            if (this.ImieValidation && this.NazwiskoValidation && (this.DataUrodzeniaValidation && this.PeselValidation))
            {
                // Passes the backing fields rather than the properties, so the enum diabetes type
                // and full DateTime values reach the model.
                this.model.SetTempPatient(this.id, this._imie, this._nazwisko, this._dataUrodzenia, this._kobieta, this._pesel, this._adres, this._telefon, this._email, this._typCukrzycy, this._rokZdiagnozowania, this._glukozaDolny, this._glukozaGorny, this._pierwszaWizyta, this._ostatniaWizyta);
                if (this.source == SourceInduction.NewButton)
                {
                    // NewButton, List, and Summary with id 0 or mode New all go to
                    // NewPatientRegion. Summary in Edit mode goes to DataPatientEditView, and
                    // EditButton goes to EditPatientRegion. Summary with a nonzero id in EditList
                    // mode does not navigate.
                    this.regionManager.RequestNavigate("NewPatientRegion", new Uri("SummaryView?id=" + this.id.ToString() + "&source=" + SourceInduction.NewButton.ToString() + "&mode=" + this.mode.ToString(), UriKind.Relative));
                }
                if (this.source == SourceInduction.Summary)
                {
                    if (this.id == 0)
                    {
                        // With no id, the return from the summary is passed on with source
                        // NewButton, the same as a fresh entry.
                        this.regionManager.RequestNavigate("NewPatientRegion", new Uri("SummaryView?id=" + this.id.ToString() + "&source=" + SourceInduction.NewButton.ToString() + "&mode=" + this.mode.ToString(), UriKind.Relative));
                    }
                    else
                    {
                        if (this.mode == ContextMode.New)
                        {
                            this.regionManager.RequestNavigate("NewPatientRegion", new Uri("SummaryView?id=" + this.id.ToString() + "&source=" + SourceInduction.NewButton.ToString() + "&mode=" + this.mode.ToString(), UriKind.Relative));
                        }
                        if (this.mode == ContextMode.Edit)
                        {
                            // Edit mode reports itself as EditButton and uses a different region
                            // name from the other branches.
                            this.regionManager.RequestNavigate("DataPatientEditView", new Uri("SummaryView?id=" + this.id.ToString() + "&source=" + SourceInduction.EditButton.ToString() + "&mode=" + this.mode.ToString(), UriKind.Relative));
                        }
                    }
                }
                if (this.source == SourceInduction.List)
                {
                    this.regionManager.RequestNavigate("NewPatientRegion", new Uri("SummaryView?id=" + this.id.ToString() + "&source=" + SourceInduction.List.ToString() + "&mode=" + this.mode.ToString(), UriKind.Relative));
                }
                // Source holds one value, so at most one branch above has run. This return ends
                // every case except EditButton.
                if (this.source != SourceInduction.EditButton)
                    return;
                this.regionManager.RequestNavigate("EditPatientRegion", new Uri("SummaryView?id=" + this.id.ToString() + "&source=" + SourceInduction.EditButton.ToString() + "&mode=" + this.mode.ToString(), UriKind.Relative));
            }
        }

        private void configurateTemplate()
        {
            // A new form starts with these flags true, so empty fields are not shown in red before
            // anything is typed. next catches what is still unset.
            if (this.source == SourceInduction.NewButton)
            {
                this.PeselValidation = true;
                this.ImieValidation = true;
                this.NazwiskoValidation = true;
                this.DataUrodzeniaValidation = true;
                this.EmailValidation = true;
            }
            // Set on every opening, so the last-visit value sent to the model is the time the form
            // was opened.
            this._ostatniaWizyta = DateTime.Now;
            switch (this.source)
            {
                case SourceInduction.List:
                    this.Title = LangIP.editPatient;
                    break;
                case SourceInduction.NewButton:
                    this.Title = LangIP.newPatient;
                    this.Kobieta = true;
                    try
                    {
                        // Default glucose bounds come from the model. A failure is logged and
                        // leaves the bounds unchanged.
                        this.GlukozaDolny = this.model.GetLowInterval();
                        this.GlukozaGorny = this.model.GetTopInterval();
                    }
                    catch (Exception ex)
                    {
                        Logger.Write(ex.Message, ex.StackTrace, ex.TargetSite.Name);
                    }
                    // Goes through the setter, so the diagnosis year starts valid at 2000.
                    this.RokZdiagnozowania = "2000";
                    // Today is the marker that next treats as a birth date not yet entered.
                    this.DataUrodzenia = DateTime.Today;
                    this._pierwszaWizyta = DateTime.Today;
                    this.DataUrodzeniaText = LangIP.setData;
                    break;
                case SourceInduction.EditButton:
                case SourceInduction.Summary:
                    this.Title = LangIP.editPatient;
                    break;
            }
        }

        private void diebetesListUpdate()
        {
            // Filled from the dictionary's values, the same strings TypCukrzycy maps back to the
            // enum, so a choice from this list finds its key.
            this.DiebetesList = new ObservableCollection<string>();
            foreach (KeyValuePair<DiabetesType, string> keyValuePair in this.model.DiebeseTypeDictionary)
                this.DiebetesList.Add(keyValuePair.Value);
        }

        private void loadPatient(int id)
        {
            try
            {
                // Copies through the property setters, so every validation flag and border colour
                // is recomputed from the loaded data. An exception is logged and leaves the fields
                // set up to that point.
                Patient patient = this.model.GetPatient(id);
                this.Imie = patient.Imie;
                this.Nazwisko = patient.Nazwisko;
                this.Pesel = patient.Pesel;
                this.DataUrodzenia = patient.DataUrodzenia;
                this.Adres = patient.Adres;
                this.Telefon = patient.NrTelefonu;
                this.Email = patient.AdresEmail;
                // Any value other than Female is shown as male.
                this.Kobieta = patient.Plec == Sex.Female;
                this.Mezczyzna = patient.Plec != Sex.Female;
                this.TypCukrzycy = patient.RodzajChoroby;
                this.RokZdiagnozowania = patient.DatoRozpoczeciaChoroby.Year.ToString();
                this.GlukozaDolny = patient.GlukozaZakresDolny;
                this.GlukozaGorny = patient.GlukozaZakresGorny;
            }
            catch (Exception ex)
            {
                Logger.Write(ex.Message, ex.StackTrace, ex.TargetSite.Name);
            }
        }

        private void loadTempPatient()
        {
            // Restores the static TempPatient held by ItemPatientModel, the path used when source
            // is Summary. Like loadPatient, it goes through the setters so flags are recomputed.
            this.Imie = ItemPatientModel.TempPatient.Imie;
            this.Nazwisko = ItemPatientModel.TempPatient.Nazwisko;
            this.Pesel = ItemPatientModel.TempPatient.Pesel;
            this.DataUrodzenia = ItemPatientModel.TempPatient.DataUrodzenia;
            this.Adres = ItemPatientModel.TempPatient.Adres;
            this.Telefon = ItemPatientModel.TempPatient.NrTelefonu;
            this.Email = ItemPatientModel.TempPatient.AdresEmail;
            this.Kobieta = ItemPatientModel.TempPatient.Plec == Sex.Female;
            this.Mezczyzna = ItemPatientModel.TempPatient.Plec != Sex.Female;
            this.TypCukrzycy = ItemPatientModel.TempPatient.RodzajChoroby;
            this.RokZdiagnozowania = ItemPatientModel.TempPatient.DatoRozpoczeciaChoroby.Year.ToString();
            this.GlukozaDolny = ItemPatientModel.TempPatient.GlukozaZakresDolny;
            this.GlukozaGorny = ItemPatientModel.TempPatient.GlukozaZakresGorny;
        }

        private bool emailValidate(string strIn)
        {
            // Cleared first, because domainMapper sets it to true to signal a domain that
            // IdnMapping rejects.
            this.EmailValidation = false;
            if (string.IsNullOrEmpty(strIn))
                return false;
            // Replaces everything from the first @ to the end with @ plus the domain in ASCII
            // form, so an internationalised domain is checked in that form.
            strIn = Regex.Replace(strIn, "(@)(.+)$", new MatchEvaluator(this.domainMapper));
            // Here true means the domain conversion failed, not that the address is valid.
            // Otherwise the address is matched case-insensitively against a local-part@domain
            // pattern that also accepts a quoted local part and a bracketed IPv4 literal.
            if (this.EmailValidation)
                return false;
            else
                return Regex.IsMatch(strIn, "^(?(\")(\"[^\"]+?\"@)|(([0-9a-z]((\\.(?!\\.))|[-!#\\$%&'\\*\\+/=\\?\\^`\\{\\}\\|~\\w])*)(?<=[0-9a-z])@))(?(\\[)(\\[(\\d{1,3}\\.){3}\\d{1,3}\\])|(([0-9a-z][-\\w]*[0-9a-z]*\\.)+[a-z0-9]{2,17}))$", RegexOptions.IgnoreCase);
        }

        private string domainMapper(Match match)
        {
            IdnMapping idnMapping = new IdnMapping();
            // Group 1 is the @ and group 2 is the domain after it.
            string domainName = match.Groups[2].Value;
            try
            {
                domainName = idnMapping.GetAscii(domainName);
            }
            catch (ArgumentException)
            {
                // Serves as the error flag for emailValidate. The unconverted domain is still
                // returned.
                this.EmailValidation = true;
            }
            return match.Groups[1].Value + domainName;
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // False makes Prism create a fresh view instead of reusing this one, so no form state
            // carries over between navigations.
            return false;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // A missing id parameter converts to 0.
            this.id = Convert.ToInt32(navigationContext.Parameters["id"]);
            string source = navigationContext.Parameters["source"];
            string mode = navigationContext.Parameters["mode"];
            // Loading happens before configurateTemplate, so for List and EditButton only the
            // title and last-visit time change afterwards. An unrecognised source string leaves
            // source at its enum default.
            switch (source)
            {
                case "List":
                    this.source = SourceInduction.List;
                    this.loadPatient(this.id);
                    break;
                case "NewButton":
                    this.source = SourceInduction.NewButton;
                    break;
                case "EditButton":
                    this.source = SourceInduction.EditButton;
                    this.loadPatient(this.id);
                    break;
                case "Summary":
                    this.source = SourceInduction.Summary;
                    this.loadTempPatient();
                    break;
            }
            // An unrecognised mode string leaves mode at its enum default.
            switch (mode)
            {
                case "New":
                    this.mode = ContextMode.New;
                    break;
                case "Edit":
                    this.mode = ContextMode.Edit;
                    break;
                case "EditList":
                    this.mode = ContextMode.EditList;
                    break;
            }
            // Runs last so that it sees the parsed source and does not overwrite loaded values.
            this.configurateTemplate();
        }
    }
}
