using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using DataCotainerModule.Buisness;
using ConfigXmlAccess;
using System.IO;
using System.Xml.Schema;
using System.Xml.XPath;

namespace DbXmlAccess
{
    /// <summary>
    /// Each public operation loads the whole file into _xmlDbFile, edits it in memory, saves and
    /// clears the field, so no document is kept between calls.
    /// </summary>
    public class DbXmlConnection : IDbXmlConnection
    {
        private XDocument _xmlDbFile;
        private string _fileName = "dbglukochek.xml";
        private IConfigXmlConnection configConnection;
        /// <summary>
        /// These strings are the element and attribute names in the stored file; renaming one stops
        /// existing files from being read.
        /// </summary>
        private readonly string Base = "Base";
        private readonly string Patients = "Patients";
        private readonly string Patient = "Patient";
        private readonly string IdPatient = "IdPatient";
        private readonly string Measurements = "Measurements";
        private readonly string Config = "Config";
        private readonly string NextPatient = "NextPatient";
        private readonly string NextMeasurement = "NextMeasurement";
        private readonly string Measurement = "Measurement";
        private readonly string IdMeasurement = "IdMeasurement";
        private readonly string Date = "Date";
        private readonly string Value = "Value";
        private readonly string Imie = "Imie";
        private readonly string Nazwisko = "Nazwisko";
        private readonly string Pesel = "Pesel";
        private readonly string DataUrodzenia = "DataUrodzenia";
        private readonly string Plec = "Plec";
        /// <summary>
        /// The field name differs from the stored name: the file holds the element "Telefon".
        /// </summary>
        private readonly string Nrtelefonu = "Telefon";
        private readonly string Email = "Email";
        private readonly string Adres = "Adres";
        private readonly string PierwszaWizyta = "PierwszaWizyta";
        private readonly string OstatniaWizyta = "OstatniaWizyta";
        private readonly string PrzedzialyDobowe = "PrzedzialyDobowe";
        /// <summary>
        /// The field name differs from the stored name: the file holds the element "DolnaGranica".
        /// </summary>
        private readonly string DolaGranica = "DolnaGranica";
        private readonly string GornaGranica = "GornaGranica";
        private readonly string TypCukrzycy = "TypCukrzycy";
        private readonly string DataRozpoznania = "DataRozpoznania";
        private readonly string ModelGlukometru = "ModelGlukometru";

        /// <summary>
        /// Konstruktor inicjalizujący klasę i wzywający do utworzenia pliku bazy jeżeli nie istnieje
        /// oraz ustalający nową nazwę tego pliku.
        /// </summary>
        public DbXmlConnection()
        {
            configConnection = new ConfigXmlConnection();
            // This must run before CreateXMLFileWhereThereIsNot, which checks the file named in
            // _fileName.
            this._fileName = this.configConnection.GetActualFileName();

            // If the configured file is missing, _fileName switches to the default name for the
            // life of this instance, and an empty base is created only when the default file is
            // missing too.
            CreateXMLFileWhereThereIsNot();
        }

        /// <summary>
        /// Metoda tworząca plik bazy danych jeżeli nie istnieje, najpierw sprawdza
        /// czy istnieje zdefiniowany plik bazy danych bazy, a jeżeli on nie istnieje
        /// to sprawdza czy istnieje plik domyślny i nadaje mu tą funckcję.
        /// </summary>
        private void CreateXMLFileWhereThereIsNot()
        {
            //sprawdzenie czy istnieje zdefiniowany wcześniej plik bazy tworzy jeżeli nie istnieje
            if (!File.Exists(_fileName))
            {
                //pobieranie nazwy domyślnego pliku bazy danych
                this._fileName = this.configConnection.GetDefaultFileName();

                //sprawdzenie czy domyślny plik istnieje, tworzenie jeżeli nie istnieje
                if (!File.Exists(_fileName))
                {
                    //tworzenie nowego pliku
                    CreateXmlFile(this._fileName);
                }
            }
        }

        /// <summary>
        /// Tworzenie XML-a.
        /// </summary>
        ///<param name="fileName">
        ///Nazwa pliku w którym ma zostać utworzona baza danych.
        ///</param>
        public void CreateXmlFile(string fileName)
        {
            // 1. STWORZ PLIK
            // 1.1 Utworzenie dokumentu
            XDocument file = new XDocument(new XDeclaration("1.0", "utf-8", "yes"));
            // 1.2 Komentarz. Strukturę zostaw dla zachowania czytelności
            XComment comment = new XComment(Base);
            // 1.3 Element, który będzie nadrzędny
            XElement root = new XElement(Base);
            // 1.4 "Tabele" bazy danych, komentarze zostaw
            XElement patients = new XElement(Patients);
            // The layout is a Base root with Patients, Measurements and Config children; every
            // query below walks this path.
            XElement measurements = new XElement(Measurements);
            XElement config = new XElement(Config);

            // 2. ŁĄCZENIE ELEMENTÓW
            // 2.1 Głowne elementy
            file.Add(comment);
            // The comment is added before the root, so it precedes the root element in the saved
            // file.
            file.Add(root);
            // 2.2 Tabele dopisane do głównego elementu
            file.Root.Add(patients);
            file.Root.Add(measurements);
            file.Root.Add(config);
            // 2.3 Inicjalizacja elementów (id)
            XElement nextPatient = new XElement(
                new XElement(NextPatient, "1")
                );
            // The outer XElement copies the inner one, so the result is a NextPatient element
            // whose text is 1.
            XElement nextMeasurement = new XElement(
                new XElement(NextMeasurement, "1")
                );
            // Both counters start at 1; AddNewPatient reads NextPatient as the id for the next
            // patient.
            file.Root.Element(Config).Add(nextPatient);
            file.Root.Element(Config).Add(nextMeasurement);

            // 3. ZAPIS PLIKU
            try
            {
                // Save replaces any existing file of that name, so calling this on a live base
                // leaves it empty.
                file.Save(fileName);
            }
            catch (Exception)
            {
                // throw; rethrows with the original stack trace; this catch, like the ones below,
                // adds no handling.
                throw;
            }
        }

        /// <summary>
        /// Otwiera plik bazy danych przed zapytnaniem.
        /// </summary>
        ///<param name="fileName">
        ///Nazwa pliku bazodanowego do zapytania.
        ///</param>
        private void OpenConnection(string fileName)
        {
            try
            {
                // The file is read again on every call, so changes written by other instances
                // since the last call are seen. A missing file or malformed XML throws here.
                _xmlDbFile = XDocument.Load(fileName);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Zamyka dostęp do pliku bazodanowego.
        /// </summary>
        private void CloseConnection()
        {
            // XDocument.Load has already closed the file; clearing the field only drops the
            // in-memory document.
            _xmlDbFile = null;
        }

        /// <summary>
        /// Metoda dodaje nowego pacjenta z przekazanym obiektem Patient do aktualnej bazy danych.
        /// </summary>
        /// <param name="patient">
        /// Obiek type Patient, aktualny nowy pacjent.
        /// </param>
        public bool AddNewPatient(Patient patient)
        {
            return AddNewPatient(patient, _fileName);
        }

        /// <summary>
        /// Metoda dodaje nowego pacjenta z przekazanym obiektem Patient do bazy danych w przekazanym jako argument pliku.
        /// </summary>
        /// <param name="patient">
        /// Obiek type Patient, aktualny nowy pacjent.
        /// </param>
        /// <param name="fileName">
        /// Nazwa pliku, w którym operujemy na danych.
        /// </param>
        public bool AddNewPatient(Patient patient, string fileName)
        {
            Boolean stats;
            int newId = 1;
            // Openning the connection
            OpenConnection(fileName);

            // Definiowanie i pozyskanie Id pacjenta
            XElement config = _xmlDbFile.Root.Element(Config);
            // Throws if Config or NextPatient is missing or its text is not an integer. For
            // example, a stored 7 gives the new patient id 7 and leaves 8 in the counter.
            newId = Convert.ToInt32(config.Element(NextPatient).Value);

            // Tworzenie nowego elementu pacjenta
            XElement newPatient = new XElement(Patient,
                new XAttribute(IdPatient, newId),
                new XElement(Imie, patient.Imie),
                new XElement(Nazwisko, patient.Nazwisko),
                new XElement(Pesel, patient.Pesel),
                new XElement(DataUrodzenia, patient.DataUrodzenia),
                new XElement(Plec, patient.Plec),
                new XElement(Adres, patient.Adres),
                new XElement(Email, patient.AdresEmail),
                new XElement(Nrtelefonu, patient.NrTelefonu),
                new XElement(TypCukrzycy, patient.RodzajChoroby),
                new XElement(DataRozpoznania, patient.DatoRozpoczeciaChoroby),
                new XElement(DolaGranica, patient.GlukozaZakresDolny),
                new XElement(GornaGranica, patient.GlukozaZakresGorny),
                new XElement(PierwszaWizyta, patient.PierwszaWizyta),
                new XElement(OstatniaWizyta, patient.OstatniaWizyta),
                new XElement(PrzedzialyDobowe, patient.PrzedzialyDobowe),
                new XElement(ModelGlukometru, patient.ModelGlukometru)
                );
            //Utworzenie nowego pacjenta
            _xmlDbFile.Root.Element(Patients).Add(newPatient);
            // The counter only grows and RemovePatient never lowers it, so ids of removed patients
            // are not handed out again.
            newId += 1;

            // Przypisanie następnego Id dla pacjeta
            config.Element(NextPatient).Value = newId.ToString();

            try
            {
                // The new patient and the advanced counter are written in one save; if it throws,
                // both are dropped with the document in finally.
                _xmlDbFile.Save(fileName);
                stats = true;
            }
            catch (Exception)
            {
                stats = false;
                throw;
            }
            finally
            {
                // Closing db connection
                CloseConnection();
            }
            // This line is reached only after a successful save, so the method returns true or
            // throws.
            return stats;
        }

        /// <summary>
        /// Metoda nadpisuje obiekt pacjenta w aktualnej bazie danych.
        /// </summary>
        /// <param name="patient">
        /// Obiek type Patient, aktualny nowy pacjent.
        /// </param>
        public bool UpdatePatient(Patient patient)
        {
            // Openning the connection
            OpenConnection(_fileName);

            // Selectowanie obiektu który chcemy zapisać
            XElement oldPatient = _xmlDbFile.Root.Element(Patients).Elements(Patient)
                .Where(s => s.Attribute(IdPatient).Value == patient.IdPatient.ToString())
                .SingleOrDefault();

            // Nadpisanie danych
            oldPatient.Element(Imie).Value = patient.Imie;
            // The lookup above uses SingleOrDefault. An unknown id leaves oldPatient null and
            // these assignments throw NullReferenceException; two patients with the same id throw
            // InvalidOperationException.
            oldPatient.Element(Nazwisko).Value = patient.Nazwisko;
            oldPatient.Element(Pesel).Value = patient.Pesel;
            oldPatient.Element(DataUrodzenia).Value = patient.DataUrodzenia.ToStringData();
            // The enum name is stored, and GetItemPationet reads back "Male" as Sex.Male and any
            // other text as Sex.Female.
            oldPatient.Element(Plec).Value = patient.Plec.ToString();
            oldPatient.Element(Adres).Value = patient.Adres;
            oldPatient.Element(Email).Value = patient.AdresEmail;
            oldPatient.Element(Nrtelefonu).Value = patient.NrTelefonu;
            oldPatient.Element(TypCukrzycy).Value = patient.RodzajChoroby;
            // The limits are stored as integer text, and GetItemPationet reads them with
            // int.Parse.
            oldPatient.Element(DolaGranica).Value = patient.GlukozaZakresDolny.ToString();
            oldPatient.Element(GornaGranica).Value = patient.GlukozaZakresGorny.ToString();
            oldPatient.Element(DataRozpoznania).Value = patient.DatoRozpoczeciaChoroby.ToStringData();
            // PierwszaWizyta, OstatniaWizyta and ModelGlukometru keep their stored values; the
            // last two change only through SetLastVisitDate and SetGlucomertModel.
            oldPatient.Element(PrzedzialyDobowe).Value = patient.PrzedzialyDobowe;

            try
            {
                _xmlDbFile.Save(_fileName);
                return true;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // Closing db connection
                CloseConnection();
            }
        }

        /// <summary>
        /// Metoda zaktualizuje z przekazaną datę ostatniej wizyty w bazie danyhc obiektowi pacjenta.
        /// </summary>
        /// <param name="idPatient">
        /// Id pacjenta dla którego zostanie zaktualizowana ostatnia wizyta.
        /// </param>
        /// <param name="lastVisitDate">
        /// Data ostatniej wizyty pacjenta.
        /// </param>
        public void SetLastVisitDate(int idPatient, DateTime lastVisitDate)
        {
            OpenConnection(_fileName);

            // Selectowanie obiektu do aktualizacji
            XElement element = _xmlDbFile.Root.Elements(Patients).Elements(Patient)
                .Where(s => s.Attribute(IdPatient).Value == idPatient.ToString())
                .Select(s => s.Element(OstatniaWizyta))
                .SingleOrDefault();

            try
            {
                // For an unknown id, element is null and this throws NullReferenceException before
                // anything is saved.
                element.Value = lastVisitDate.ToStringData();
                _xmlDbFile.Save(_fileName);
            }
            catch (Exception)
            {

                throw;
            }
            CloseConnection();
        }

        /// <summary>
        /// Metoda nadpisuje z przecazany ciąg znaków z nazwą glukometru pacjenta w obiekcie w pacjenta w bazie danych.
        /// </summary>
        /// <param name="idPatient">
        /// Id pacjenta do którego chcemy wstawić Id Glukometru.
        /// </param>
        /// <param name="glucometrModel">
        /// Ciąg znaków z nazwą glukometru.
        /// </param>
        public void SetGlucomertModel(int idPatient, string glucometrModel)
        {
            OpenConnection(_fileName);

            // Selectowanie obiektu do aktualizacji
            XElement element = _xmlDbFile.Root.Elements(Patients).Elements(Patient)
                .Where(s => s.Attribute(IdPatient).Value == idPatient.ToString())
                .Select(s => s.Element(ModelGlukometru))
                .SingleOrDefault();

            try
            {
                // The XElement.Value setter throws ArgumentNullException for a null model, so a
                // null glucometrModel saves nothing.
                element.Value = glucometrModel;
                _xmlDbFile.Save(_fileName);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                CloseConnection();
            }
        }

        /// <summary>
        /// Metoda usuwająca z aktualnego pliku przekazanego jako parametr pacjentato i cały pomiary wykonane dla niego.
        /// </summary>
        /// <param name="patient">
        /// Obiek Patient, pacjent do usunięcia.
        /// </param>
        public bool RemovePatient(Patient patient)
        {
            Boolean stats = false;
            // Patients and measurements are matched on the IdPatient attribute across the whole
            // document, so every measurement stored for the id goes with the patient. An unknown
            // id removes nothing, yet the file is still saved and true is returned.
            OpenConnection(_fileName);

            // Usuwanie pacjenta
            _xmlDbFile.Descendants(Patient)
                .Where(s => s.Attribute(IdPatient).Value == patient.IdPatient.ToString())
                .Remove();
            // Usuwanie pomiarów pacjenta
            _xmlDbFile.Descendants(Measurement)
                .Where(s => s.Attribute(IdPatient).Value == patient.IdPatient.ToString())
                .Remove();

            try
            {
                _xmlDbFile.Save(_fileName);
                stats = true;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // Closing db connection
                CloseConnection();
            }
            return stats;
        }

        /// <summary>
        /// Metoda która zwraca listę wszytkcih pacjentów dla aktualnego pliku.
        /// </summary>
        public List<Patient> GetPatientsList()
        {
            return GetPatientsList(this._fileName);
        }

        /// <summary>
        /// Metoda która zwraca listę wszytkcih pacjentów dla aktualnego pliku.
        /// </summary>
        /// <param name="fileName">
        /// Nazwa pliku z którego pobierana jest lista pacjentów.
        /// </param>
        public List<Patient> GetPatientsList(string fileName)
        {
            OpenConnection(fileName);
            try
            {
                // ToList runs the deferred query inside try, before finally clears _xmlDbFile.
                // Only the fields set here are filled; the rest keep their defaults, so use
                // GetItemPationet for a full record.
                return _xmlDbFile.Root.Elements(Patients).Elements(Patient)
                    .Select(item => new Patient
                    {
                        IdPatient = Convert.ToInt32(item.Attribute(IdPatient).Value),
                        Imie = item.Element(Imie).Value,
                        Nazwisko = item.Element(Nazwisko).Value,
                        Pesel = item.Element(Pesel).Value,
                        PierwszaWizyta = item.Element(PierwszaWizyta).Value.ToDateTime(),
                        DataUrodzenia = item.Element(DataUrodzenia).Value.ToDateTime(),
                        RodzajChoroby = item.Element(TypCukrzycy).Value,
                        OstatniaWizyta = item.Element(OstatniaWizyta).Value.ToDateTime()
                    })
                    .ToList();
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // Closing db connection
                CloseConnection();
            }
        }

        /// <summary>
        /// Pobiera dane pojedynczego pacjenta na podstwawie przekazania Id pacjenta.
        /// </summary>
        /// <param name="idPatient">
        /// Id pacejta do zapytania
        /// </param>
        public Patient GetItemPationet(int idPatient)
        {
            return GetItemPationet(idPatient, this._fileName);
        }
        /// <summary>
        /// Pobiera dane pojedynczego pacjenta na podstwawie przekazania Id pacjenta.
        /// </summary>
        /// <param name="idPatient">
        /// Id pacejta do zapytania
        /// </param>
        /// <param name="fileName">
        /// Nazwa pliku z którego pobierane są dane.
        /// </param>
        public Patient GetItemPationet(int idPatient, string fileName)
        {
            Patient mPatient = null;
            OpenConnection(fileName);
            try
            {
                // SingleOrDefault gives null for an unknown id and throws
                // InvalidOperationException for a duplicate. int.Parse throws FormatException if a
                // limit element is empty.
                mPatient = _xmlDbFile.Root.Elements(Patients).Elements(Patient)
                    .Where(s => s.Attribute(IdPatient).Value == idPatient.ToString())
                    .Select(s => new Patient
                    {
                        IdPatient = Convert.ToInt32(s.Attribute(IdPatient).Value),
                        Imie = s.Element(Imie).Value,
                        Nazwisko = s.Element(Nazwisko).Value,
                        Pesel = s.Element(Pesel).Value,
                        Adres = s.Element(Adres).Value,
                        DataUrodzenia = s.Element(DataUrodzenia).Value.ToDateTime(),
                        Plec = s.Element(Plec).Value == "Male" ? Sex.Male : Sex.Female,
                        NrTelefonu = s.Element(Nrtelefonu).Value,
                        AdresEmail = s.Element(Email).Value,
                        RodzajChoroby = s.Element(TypCukrzycy).Value,
                        DatoRozpoczeciaChoroby = s.Element(DataRozpoznania).Value.ToDateTime(),
                        GlukozaZakresDolny = int.Parse(s.Element(DolaGranica).Value),
                        GlukozaZakresGorny = int.Parse(s.Element(GornaGranica).Value),
                        PierwszaWizyta = s.Element(PierwszaWizyta).Value.ToDateTime(),
                        OstatniaWizyta = s.Element(OstatniaWizyta).Value.ToDateTime(),
                        PrzedzialyDobowe = s.Element(PrzedzialyDobowe).Value,
                        ModelGlukometru = s.Element(ModelGlukometru).Value
                    })
                    .SingleOrDefault();
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // Closing db connection
                CloseConnection();
            }
            return mPatient;
        }

        /// <summary>
        /// pobiera id pacjenta z przekazanych w przekazane w parametrach: imie, nazwisko oraz pesel pacjenta.
        /// </summary>
        /// <param name="name">
        /// Imie szukanego pacjenta.
        /// </param>
        /// <param name="lastName">
        /// Nazwisko szukanego pacjenta.
        /// </param>
        /// <param name="pesel">
        /// Identyfikacja numerem pesel szukanego pacjenta w bazie danych.
        /// </param>
        public int GetIdPatient(string name, string lastName, string pesel)
        {
            return GetIdPatient(name, lastName, pesel, this._fileName);
        }
        /// <summary>
        /// pobiera id pacjenta z przekazanych w przekazane w parametrach: imie, nazwisko oraz pesel pacjenta.
        /// </summary>
        /// <param name="name">
        /// Imie szukanego pacjenta.
        /// </param>
        /// <param name="lastName">
        /// Nazwisko szukanego pacjenta.
        /// </param>
        /// <param name="pesel">
        /// Identyfikacja numerem pesel szukanego pacjenta w bazie danych.
        /// </param>
        /// <param name="fileName">
        /// Nazwa pliku w którym operujemy na bazie danych.
        /// </param>
        public int GetIdPatient(string name, string lastName, string pesel, string fileName)
        {
            int Id = 0;
            OpenConnection(fileName);
            try
            {
                // The match is exact and case-sensitive on all three fields. No match yields 0,
                // which is never issued as an id because the counter starts at 1; two matches
                // throw InvalidOperationException.
                Id = _xmlDbFile.Root.Elements(Patients).Elements(Patient)
                    .Where(s => s.Element(Imie).Value == name
                        && s.Element(Nazwisko).Value == lastName
                        && s.Element(Pesel).Value == pesel
                        )
                    .Select(s => Convert.ToInt32(s.Attribute(IdPatient).Value))
                    .SingleOrDefault();
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // Closing db connection
                CloseConnection();
            }
            return Id;
        }


        /// <summary>
        /// Metoda zapisuje w bazie danych pomiary pacjenta, pomijając pomiary już zapisane.
        /// </summary>
        /// <param name="measurementList">
        /// Lista zawierająca pomiary.
        /// </param>
        /// <param name="patient">
        /// Obiek pacjenta, dla zawiera pomiary.
        /// </param>
        public bool SetMeasurements(List<GlucoseData> measurementList, Patient patient)
        {
            return SetMeasurements(measurementList, patient, this._fileName);
        }
        /// <summary>
        /// Metoda zapisuje w bazie danych pomiary pacjenta, pomijając pomiary już zapisane.
        /// </summary>
        /// <param name="measurementList">
        /// Lista zawierająca pomiary.
        /// </param>
        /// <param name="patient">
        /// Obiek pacjenta, dla zawiera pomiary.
        /// </param>
        /// <param name="fileName">
        /// Nazwa pliku, w którym operujemy na bazie danych.
        /// </param>
        public bool SetMeasurements(List<GlucoseData> measurementList, Patient patient, string fileName)
        {
            //Lista tymczasowa pomairów którę nie zawieraja się dotychczasowych danych bazodanowych
            List<GlucoseData> _tempMeasurements = new List<GlucoseData>();
            OpenConnection(fileName);

            // Wyszukiwanie identycznych pomiarów w bazie
            foreach (GlucoseData item in measurementList)
            {
                try              // Wyszukiwanie
                {
                    // A reading is treated as already stored when the same patient has an entry
                    // with equal Value text and a Date containing the same minute-precision text,
                    // so two readings of 110 within one minute count as one. The check runs
                    // against the loaded file only, so equal readings inside measurementList
                    // itself are all added.
                    if (!_xmlDbFile.Root.Elements(Measurements).Elements(Measurement)
                    .Where(s => s.Attribute(IdPatient).Value == patient.IdPatient.ToString())
                    .Select(s => s)
                    .Where(s => s.Element(Value).Value == item.Value.ToString() &&
                                s.Element(Date).Value.Contains(string.Format("{0:HH:mm dd.MM.yyyy}", item.MeasurementDate)))
                    .Select(s => s.Value)
                    .Any())
                    {
                        // New readings are only collected here and are appended after the whole
                        // list has been checked.
                        _tempMeasurements.Add(item);
                    }
                }

                catch (Exception)
                {
                    throw;
                }
            }
            //Wstawienie nowoych danych pomiarowych z listy tymczasowej
            try
            {
                foreach (GlucoseData item in _tempMeasurements)
                {
                    // Dodanie do bazy pomiaru dla pacjenta
                    XElement newMeasuremnet = new XElement(Measurement,
                    new XAttribute(IdPatient, patient.IdPatient),
                    new XAttribute(Pesel, patient.Pesel),
                    new XElement(IdMeasurement, item.IdMeasurement),
                    new XElement(Date, string.Format("{0:HH:mm dd.MM.yyyy}", item.MeasurementDate)),
                    new XElement(Value, item.Value)
                    );
                    // IdMeasurement is copied from the item, and the NextMeasurement counter in
                    // Config is not changed here.
                    _xmlDbFile.Root.Element(Measurements).Add(newMeasuremnet);
                }
                // One save covers the whole batch. An empty or fully duplicate list still saves
                // the unchanged file and returns true.
                _xmlDbFile.Save(fileName);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // Closing db connection
                CloseConnection();
            }
            return true;
        }

        /// <summary>
        /// Metoda wyszukuje w bazie i zwraca pomiary pacjenta.
        /// </summary>
        /// <param name="patient">
        /// Obiek pacjenta, dla którego wyszukujemy.
        /// </param>
        public List<GlucoseData> GetMeasurements(Patient patient)
        {
            return GetMeasurements(patient, this._fileName);
        }
        /// <summary>
        /// Metoda wyszukuje w bazie i zwraca pomiary pacjenta.
        /// </summary>
        /// <param name="patient">
        /// Obiek pacjenta, dla którego wyszukujemy.
        /// </param>
        /// <param name="fileName">
        /// Nazwa pliku w którym szukamy pomiarów.
        /// </param>
        public List<GlucoseData> GetMeasurements(Patient patient, string fileName)
        {
            List<GlucoseData> items = new List<GlucoseData>();
            OpenConnection(fileName);
            try
            {
                // The foreach runs the deferred query inside try, so all reading finishes before
                // finally clears the document.
                foreach (GlucoseData item in _xmlDbFile.Root.Elements(Measurements).Elements(Measurement)
                     .Where(s => s.Attribute(IdPatient).Value == patient.IdPatient.ToString())
                    .Select(s => new GlucoseData
                    {
                        IdMeasurement = Convert.ToInt32(s.Element(IdMeasurement).Value),
                        Value = Convert.ToInt32(s.Element(Value).Value),
                        MeasurementDate = s.Element(Date).Value.ToDateTime()
                    }))
                {
                    items.Add(item);
                }
            }
            catch (Exception)
            {

                throw;
            }
            finally
            {
                // Closing db connection
                CloseConnection();
            }
            return items;
        }

        /// <summary>
        /// Metoda tworzy plik archiwum dla bazy danych aktualnej. Data wykonania zawarta jest w
        /// nazwie plilku wynikowego.
        /// </summary>
        public void ExecuteBaskupDataBase()
        {
            OpenConnection(_fileName);
            // "Archiwum" is relative, so it resolves against the process's current directory.
            if (!Directory.Exists("Archiwum"))
            {
                Directory.CreateDirectory("Archiwum");
            }
            try
            {
                // The name holds only the day (ddMMyyyy, then "backup.xml"), so a second backup on
                // the same day overwrites the first.
                _xmlDbFile.Save(getCurrentBackupFileName());
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                CloseConnection();
            }
        }

        /// <summary>
        /// Metoda pobierająca nazwy plików archiwalnych.
        /// </summary>
        public string[] GetListBackupFiles()
        {
            try
            {
                if (!Directory.Exists("Archiwum"))
                {
                    Directory.CreateDirectory("Archiwum");
                }
                // Returned entries include the "Archiwum/" prefix. RestoreDataBase adds that
                // prefix itself, so callers pass only the file name part.
                return Directory.GetFiles("Archiwum/");
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Metoda przywracająca plik archiwalny jako aktualny.
        /// </summary>
        /// <param name="baseFileName">
        /// Nazwa pliku archiwum bez ścieżki dostępu.
        /// </param>
        public bool RestoreDataBase(string baseFileName)
        {
            Boolean retestats = false;
            // Today's state is archived before the restore overwrites it, but only when no backup
            // for today exists yet.
            if (!new FileInfo(getCurrentBackupFileName()).Exists)
            {
                ExecuteBaskupDataBase();
            }
            try
            {
                // A missing or malformed archive throws here, before _fileName is touched;
                // otherwise its content replaces the current base without any structure check.
                _xmlDbFile = XDocument.Load(@"Archiwum/" + baseFileName);
                _xmlDbFile.Save(_fileName);
                retestats = true;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                CloseConnection();
            }
            // The method returns true or throws.
            return retestats;
        }

        #region Helpers
        /// <summary>
        /// Konwerter string na odpowiednie wartig z Enum DaysInterval.
        /// </summary>
        /// <param name="period">
        /// Przedział czasowy.
        /// </param>
        private DaysIntervals PeriodConverter(string period)
        {
            // Unrecognised periods fall back to Morning, the same result as "Day0612".
            DaysIntervals retPeroiod = DaysIntervals.Morning;
            switch (period)
            {
                // The keys name hour ranges; "Night1824" maps to Evening and "Night2406" to Night.
                case "Night1824":
                    retPeroiod = DaysIntervals.Evening;
                    break;
                case "Night2406":
                    retPeroiod = DaysIntervals.Night;
                    break;
                case "Day0612":
                    retPeroiod = DaysIntervals.Morning;
                    break;
                case "Day1218":
                    retPeroiod = DaysIntervals.Afternoon;
                    break;
                default:
                    break;
            }
            return retPeroiod;
        }

        #endregion

        private string getCurrentBackupFileName()
        {
            // DateTime.Today is the local date, so the name changes at local midnight.
            return string.Format(@"Archiwum/{0:ddMMyyyy}backup.xml", DateTime.Today);
        }
    }
}
