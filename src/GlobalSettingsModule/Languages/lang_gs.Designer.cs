namespace GlobalSettingsModule.Languages {
    /// <summary>
    ///   Klasa zasobu wymagająca konkretnego typu do wyszukiwania zlokalizowanych łańcuchów itp.
    /// </summary>
    // Ta klasa została wygenerowana automatycznie przez klasę StronglyTypedResourceBuilder
    // wygenerowaną automatycznie przez narzędzie takie jak ResGen lub Visual Studio.
    // Aby dodać lub usunąć członka, edytuj plik ResX, a następnie ponownie uruchom narzędzie ResGen
    // z opcją /str lub ponownie utwórz projekt programu VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class lang_gs {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal lang_gs() {
        }
        
        /// <summary>
        ///   Zwraca buforowane wystąpienie ResourceManager używane przez tę klasę.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GlobalSettingsModule.Languages.lang_gs", typeof(lang_gs).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Przesłania właściwość CurrentUICulture bieżącego wątku we wszystkich
        ///   przypadkach przeszukiwania zasobów z użyciem tej silnie typizowanej klasy zasobu.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do System.
        /// </summary>
        public static string gsAbout {
            get {
                return ResourceManager.GetString("gsAbout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do danych autora.
        /// </summary>
        public static string gsAboutAuthor {
            get {
                return ResourceManager.GetString("gsAboutAuthor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Autor zakupionego oprogramowania.
        /// </summary>
        public static string gsAboutCustomer {
            get {
                return ResourceManager.GetString("gsAboutCustomer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Nazwa oprogramowania.
        /// </summary>
        public static string gsAboutName {
            get {
                return ResourceManager.GetString("gsAboutName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wydawca.
        /// </summary>
        public static string gsAboutPublisher {
            get {
                return ResourceManager.GetString("gsAboutPublisher", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wykonaj kopię.
        /// </summary>
        public static string gsBackupInfo {
            get {
                return ResourceManager.GetString("gsBackupInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Data ostatniej kopii.
        /// </summary>
        public static string gsBackupLastCopy {
            get {
                return ResourceManager.GetString("gsBackupLastCopy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wybierz folder.
        /// </summary>
        public static string gsBackupSelectFile {
            get {
                return ResourceManager.GetString("gsBackupSelectFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Kopia zapasowa bazy danych.
        /// </summary>
        public static string gsBackupTitle {
            get {
                return ResourceManager.GetString("gsBackupTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Operacje bazodanowe.
        /// </summary>
        public static string gsDataBase {
            get {
                return ResourceManager.GetString("gsDataBase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Plik „{0}” został pomyślnie zarejestrowany w ładowniku.
        /// </summary>
        public static string gsDataBaseBackupText1 {
            get {
                return ResourceManager.GetString("gsDataBaseBackupText1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Rejestracja pliku w ładowniku.
        /// </summary>
        public static string gsDataBaseBackupTitle {
            get {
                return ResourceManager.GetString("gsDataBaseBackupTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wykonaj.
        /// </summary>
        public static string gsDataBaseButtonGo {
            get {
                return ResourceManager.GetString("gsDataBaseButtonGo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wykonaj później.
        /// </summary>
        public static string gsDataBaseButtonGoLater {
            get {
                return ResourceManager.GetString("gsDataBaseButtonGoLater", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Przywróć.
        /// </summary>
        public static string gsDataBaseButtonRestore {
            get {
                return ResourceManager.GetString("gsDataBaseButtonRestore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wybierz plik.
        /// </summary>
        public static string gsDataBaseSelectFile {
            get {
                return ResourceManager.GetString("gsDataBaseSelectFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Popołudnie.
        /// </summary>
        public static string gsDayIntervalAfternoon {
            get {
                return ResourceManager.GetString("gsDayIntervalAfternoon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Noc.
        /// </summary>
        public static string gsDayIntervalEvening {
            get {
                return ResourceManager.GetString("gsDayIntervalEvening", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Od.
        /// </summary>
        public static string gsDayIntervalFrom {
            get {
                return ResourceManager.GetString("gsDayIntervalFrom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Rano.
        /// </summary>
        public static string gsDayIntervalMorning {
            get {
                return ResourceManager.GetString("gsDayIntervalMorning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wieczór.
        /// </summary>
        public static string gsDayIntervalNight {
            get {
                return ResourceManager.GetString("gsDayIntervalNight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Odcinki doby.
        /// </summary>
        public static string gsDayIntervals {
            get {
                return ResourceManager.GetString("gsDayIntervals", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Do.
        /// </summary>
        public static string gsDayIntervalTo {
            get {
                return ResourceManager.GetString("gsDayIntervalTo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Brak informacji.
        /// </summary>
        public static string gsDescription {
            get {
                return ResourceManager.GetString("gsDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Eksport danych.
        /// </summary>
        public static string gsExport {
            get {
                return ResourceManager.GetString("gsExport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wystąpił błąd podczas próby eksportu danych. Sprawdź względność pomiarów oraz poprawność aktualizacji dowiązania bazodanowego w Ustawieniach w zakładce Baza danych.
        ///Treść błedu: {0}.
        /// </summary>
        public static string gsExportError {
            get {
                return ResourceManager.GetString("gsExportError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Dane zostały pomyślnie wyeksportowane..
        /// </summary>
        public static string gsExportSuccessInfo {
            get {
                return ResourceManager.GetString("gsExportSuccessInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Eksport.
        /// </summary>
        public static string gsExportTitle {
            get {
                return ResourceManager.GetString("gsExportTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Dolny próg glikemii.
        /// </summary>
        public static string gsGlucoseBottonBand {
            get {
                return ResourceManager.GetString("gsGlucoseBottonBand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Glikemia najmniejszej wartości wykresu.
        /// </summary>
        public static string gsGlucoseDefault {
            get {
                return ResourceManager.GetString("gsGlucoseDefault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Górny próg glikemii.
        /// </summary>
        public static string gsGlucoseTopBand {
            get {
                return ResourceManager.GetString("gsGlucoseTopBand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Proces importu zakończony niepowodzeniem. Upewnij się, że wybrany folder zawiera pliki bazodanowe programu showMyDiabeteComp.
        ///Opis błedu: {0}.
        /// </summary>
        public static string gsImportError {
            get {
                return ResourceManager.GetString("gsImportError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Imię i naziwsko.
        /// </summary>
        public static string gsImportName {
            get {
                return ResourceManager.GetString("gsImportName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Zaznacz pacjentów do importu.
        /// </summary>
        public static string gsImportSelect {
            get {
                return ResourceManager.GetString("gsImportSelect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Zaznacz / Odznacz.
        /// </summary>
        public static string gsImportSelectAll {
            get {
                return ResourceManager.GetString("gsImportSelectAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Proces zakończony pomyślnie..
        /// </summary>
        public static string gsImportSuccess {
            get {
                return ResourceManager.GetString("gsImportSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Import.
        /// </summary>
        public static string gsImportTitle {
            get {
                return ResourceManager.GetString("gsImportTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Informacje.
        /// </summary>
        public static string gsInfo {
            get {
                return ResourceManager.GetString("gsInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Ustawienia języka.
        /// </summary>
        public static string gsLanguage {
            get {
                return ResourceManager.GetString("gsLanguage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Baza danych.
        /// </summary>
        public static string gsOpenDatabase {
            get {
                return ResourceManager.GetString("gsOpenDatabase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Plik domyślny.
        /// </summary>
        public static string gsOpenDatabaseDefaultFile {
            get {
                return ResourceManager.GetString("gsOpenDatabaseDefaultFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Ścieżka.
        /// </summary>
        public static string gsOpenDatabasePath {
            get {
                return ResourceManager.GetString("gsOpenDatabasePath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wskaż lub wpisz plik bazy danych.
        /// </summary>
        public static string gsOpenDatabaseSpecifyFile {
            get {
                return ResourceManager.GetString("gsOpenDatabaseSpecifyFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Przywracanie bazy danych spowoduje nadpisanie wszystkich aktualnych danych oraz usunięcie wszystkich nie wysłanych danych pomiarowych..
        /// </summary>
        public static string gsRestoreInfo {
            get {
                return ResourceManager.GetString("gsRestoreInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Zapisz.
        /// </summary>
        public static string gsSave {
            get {
                return ResourceManager.GetString("gsSave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Wybierz.
        /// </summary>
        public static string gsSelectFile {
            get {
                return ResourceManager.GetString("gsSelectFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Ogólne.
        /// </summary>
        public static string gsTabPanelGlobal {
            get {
                return ResourceManager.GetString("gsTabPanelGlobal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do Ustawienia.
        /// </summary>
        public static string gsViewTitle {
            get {
                return ResourceManager.GetString("gsViewTitle", resourceCulture);
            }
        }
    }
}
