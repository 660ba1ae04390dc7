/*
 * Builds patient records from form values and either saves them at once or holds them for a later
 * save. AddPatient writes straight to the database, while SetTempPatient only fills the static
 * TempPatient that SummaryModel reads later. An id of zero means a new patient: it gets the
 * configured default day periods and is added. A non-zero id keeps the periods already stored for
 * that patient and is updated. The diabetes type enum is turned into display text through a
 * dictionary built in the constructor.
 */
using System;
using System.Collections.Generic;
using DataCotainerModule.Buisness;
using ItemParient.Languages;
using DbXmlAccess;
using ConfigXmlAccess;
using DataCotainerModule;
using CommonServiceLocator;

namespace ItemParient.BuisnessModel
{
    class ItemPatientModel
    {
        //obiekt pacjenta przechowujacy tymczasowo dane nowego pacietna
        public static Patient TempPatient;
        //dostep do bazy
        IDbXmlConnection dbAccess;
        //dostep w confingu
        IConfigXmlConnection configConnection;
        //connector przechowujacy dane chwilowe
        IDataContainer dataContainer;

        //slownik i metoda ustawiajaca wartosci z kofu chorob
        public Dictionary<DiabetesType, string> DiebeseTypeDictionary;
        public ItemPatientModel()
        {
            dbAccess = ServiceLocator.Current.GetInstance<IDbXmlConnection>();
            configConnection = ServiceLocator.Current.GetInstance<IConfigXmlConnection>();
            dataContainer = ServiceLocator.Current.GetInstance<IDataContainer>();
            // Must run before AddPatient or SetTempPatient, because both index this dictionary.
            createDiebeseDictionary();
        }

        #region PUBLIC METHODS
        public void AddPatient(int id, string imie, string nazwisko, DateTime dataUrodzenia, bool kobieta , string pesel , string adres , string telefon , string email, DiabetesType typCukrzycy, DateTime dataZdiagnozowania, int glukozaDolny, int glukozaGorny, DateTime pierwszaWizyta, DateTime ostatniaWizyta)
        {
            // Indexing DiebeseTypeDictionary with a type that is not one of the four added keys
            // throws KeyNotFoundException; for an existing id the day periods are read back from
            // the database, so editing here never changes them.
            var patient = new Patient{
                IdPatient = id, 
                Imie = imie,
                Nazwisko = nazwisko, 
                DataUrodzenia = dataUrodzenia,
                Plec = kobieta? Sex.Female:Sex.Male, 
                Pesel = pesel, 
                Adres = adres, 
                NrTelefonu = telefon, 
                AdresEmail = email,
                RodzajChoroby = DiebeseTypeDictionary[typCukrzycy],
                DatoRozpoczeciaChoroby = dataZdiagnozowania,
                GlukozaZakresDolny = glukozaDolny,
                GlukozaZakresGorny = glukozaGorny,
                PierwszaWizyta = pierwszaWizyta, 
                OstatniaWizyta = ostatniaWizyta,
                PrzedzialyDobowe = id == 0 ? configConnection.GetDayInterval() : dbAccess.GetItemPationet(id).PrzedzialyDobowe
            };
            if(id == 0)
                dbAccess.AddNewPatient(patient);
            else dbAccess.UpdatePatient(patient);
        }

        //pobiera dlny zakres stezenia
        public int GetLowInterval()
        {
            // Unlike IntervalsPatientModel.GetLowPeriod, this ignores the patient's own limit and
            // returns only the configured default.
            return int.Parse(configConnection.GetLowInterval());
        }

        //pobiera gorny zakres stezeni
        public int GetTopInterval()
        {
            // Configured default upper limit, parsed the same way; it throws if the text is not an
            // integer.
            return int.Parse(configConnection.GetTopInterval());
        }

        //pobiera Paciemta wg id z bazyy
        public Patient GetPatient(int patientId)
        {
            return dbAccess.GetItemPationet(patientId);
        }

        //aktualizuje dane Paciemta w obiekcie DataContainer
        public void SetUpdatatParientData(int id)
        {
            // Reloads the record from the database into the container, so later readers of
            // CurentPatient see what was saved.
            dataContainer.CurentPatient= dbAccess.GetItemPationet(id);
        }

        //ustawia tymczasowy obiekt Patient z podanych danych
        public void SetTempPatient(int id, string imie, string nazwisko, DateTime dataUrodzenia, bool kobieta, string pesel, string adres, string telefon, string email, DiabetesType typCukrzycy, DateTime dataZdiagnozowania, int glukozaDolny, int glukozaGorny, DateTime pierwszaWizyta, DateTime ostatniaWizyta)
        {
            // Same mapping as AddPatient, including the id-zero rule for day periods, but nothing
            // is written to the database here; SummaryModel.SavePatient saves it.
            TempPatient = new Patient 
            {   
                IdPatient = id,
                Imie = imie,
                Nazwisko = nazwisko,
                Pesel = pesel,
                DataUrodzenia = dataUrodzenia,
                Plec = kobieta? Sex.Female : Sex.Male,
                Adres = adres,
                NrTelefonu = telefon,
                AdresEmail = email,
                RodzajChoroby = DiebeseTypeDictionary[typCukrzycy],
                DatoRozpoczeciaChoroby = dataZdiagnozowania, 
                GlukozaZakresDolny = glukozaDolny,
                GlukozaZakresGorny = glukozaGorny,
                PierwszaWizyta = pierwszaWizyta,
                OstatniaWizyta = ostatniaWizyta,
                PrzedzialyDobowe = id == 0 ? configConnection.GetDayInterval() : dbAccess.GetItemPationet(id).PrzedzialyDobowe

            };

        }

        private void createDiebeseDictionary()
        {
            // Maps each of the four diabetes types to its localized text from LangIP; that text is
            // what gets stored in RodzajChoroby.
            DiebeseTypeDictionary = new Dictionary<DiabetesType,string>();
            DiebeseTypeDictionary.Add(DiabetesType.Typ1, LangIP.diabetesType1);
            DiebeseTypeDictionary.Add(DiabetesType.Typ2,LangIP.diabetesType2);
            DiebeseTypeDictionary.Add(DiabetesType.Ciazawa,LangIP.diabetesTypePregnancy);
            DiebeseTypeDictionary.Add(DiabetesType.Posterydowa,LangIP.diabetesTypeToSteroid);
        }
        #endregion
    }
}
