namespace StatisticModule.Languages {
    /// <summary>
    ///   Klasa wyłączona ze ścisłego określania typów, używana do wyszukiwania zlokalizowanych ciągów znaków itd.
    /// </summary>
    // Ta klasa została wygenerowana automatycznie przez klasę StronglyTypedResourceBuilder.
    // za pomocą narzędzia takiego jak ResGen lub Visual Studio.
    // Aby dodać lub usunąć element składowy, należy edytować plik ResX, a następnie ponownie uruchomić narzędzie ResGen
    // z opcją /str lub ponownie utworzyć projekt programu VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class lang_sm {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal lang_sm() {
        }
        
        /// <summary>
        ///   Zwraca buforowane wystąpienie klasy ResourceManager używane przez tę klasę.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("StatisticModule.Languages.lang_sm", typeof(lang_sm).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Przesłania właściwość CurrentUICulture bieżącego wątku dla wszystkich
        ///   przypadków przeszukań zasobów za pomocą tej klasy wyłączonej ze ścisłego określania typów.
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
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do above.
        /// </summary>
        public static string above {
            get {
                return ResourceManager.GetString("above", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do aboveAvarge.
        /// </summary>
        public static string aboveAvarge {
            get {
                return ResourceManager.GetString("aboveAvarge", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do avarge.
        /// </summary>
        public static string avarge {
            get {
                return ResourceManager.GetString("avarge", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do below.
        /// </summary>
        public static string below {
            get {
                return ResourceManager.GetString("below", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do belowAvarge.
        /// </summary>
        public static string belowAvarge {
            get {
                return ResourceManager.GetString("belowAvarge", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do declaredTimeInterval.
        /// </summary>
        public static string declaredTimeInterval {
            get {
                return ResourceManager.GetString("declaredTimeInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do highest.
        /// </summary>
        public static string highest {
            get {
                return ResourceManager.GetString("highest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do hipo.
        /// </summary>
        public static string hipo {
            get {
                return ResourceManager.GetString("hipo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do hipoglicemia.
        /// </summary>
        public static string hipoglicemia {
            get {
                return ResourceManager.GetString("hipoglicemia", resourceCulture);
            }
        }

        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do inNorm.
        /// </summary>
        public static string inNorm {
            get {
                return ResourceManager.GetString("inNorm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do inTheRange.
        /// </summary>
        public static string inTheRange {
            get {
                return ResourceManager.GetString("inTheRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do lastMonth.
        /// </summary>
        public static string lastMonth {
            get {
                return ResourceManager.GetString("lastMonth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do lowest.
        /// </summary>
        public static string lowest {
            get {
                return ResourceManager.GetString("lowest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do numberOfMeasurement.
        /// </summary>
        public static string numberOfMeasurement {
            get {
                return ResourceManager.GetString("numberOfMeasurement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wyszukuje zlokalizowany ciąg znaków podobny do threMonth.
        /// </summary>
        public static string threMonth {
            get {
                return ResourceManager.GetString("threMonth", resourceCulture);
            }
        }
    }
}
