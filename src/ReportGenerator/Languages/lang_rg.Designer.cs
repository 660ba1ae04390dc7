namespace ReportGenerator.Languages {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class lang_rg {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal lang_rg() {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ReportGenerator.Languages.lang_rg", typeof(lang_rg).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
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
        ///   Looks up a localized string similar to Report date:.
        /// </summary>
        public static string reportDate {
            get {
                return ResourceManager.GetString("reportDate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Date of birth:.
        /// </summary>
        public static string reportBirdDate {
            get {
                return ResourceManager.GetString("reportBirdDate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Report period:.
        /// </summary>
        public static string reportInterval {
            get {
                return ResourceManager.GetString("reportInterval", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Statistics of the period.
        /// </summary>
        public static string statTitle {
            get {
                return ResourceManager.GetString("statTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Statistics.
        /// </summary>
        public static string stat {
            get {
                return ResourceManager.GetString("stat", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to measurements..
        /// </summary>
        public static string measurement {
            get {
                return ResourceManager.GetString("measurement", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to measurements..
        /// </summary>
        public static string measurements {
            get {
                return ResourceManager.GetString("measurements", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to mg/dl highest glycaemia..
        /// </summary>
        public static string topValue {
            get {
                return ResourceManager.GetString("topValue", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to mg/dl lowest glycaemia..
        /// </summary>
        public static string lowValue {
            get {
                return ResourceManager.GetString("lowValue", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Target glucose range:.
        /// </summary>
        public static string glucoseInterval {
            get {
                return ResourceManager.GetString("glucoseInterval", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to mg/dl hyperglycaemia..
        /// </summary>
        public static string hight {
            get {
                return ResourceManager.GetString("hight", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to mg/dl hypoglycaemia..
        /// </summary>
        public static string low {
            get {
                return ResourceManager.GetString("low", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Glycaemia over the period.
        /// </summary>
        public static string lintChartTitle {
            get {
                return ResourceManager.GetString("lintChartTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Glycaemia by time of day.
        /// </summary>
        public static string dayChartTitle {
            get {
                return ResourceManager.GetString("dayChartTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Glycaemia by day of the week.
        /// </summary>
        public static string weekChartTitle {
            get {
                return ResourceManager.GetString("weekChartTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Page.
        /// </summary>
        public static string page {
            get {
                return ResourceManager.GetString("page", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Measurements.
        /// </summary>
        public static string tableTitle {
            get {
                return ResourceManager.GetString("tableTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Date.
        /// </summary>
        public static string headerDate {
            get {
                return ResourceManager.GetString("headerDate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Hour.
        /// </summary>
        public static string headerHour {
            get {
                return ResourceManager.GetString("headerHour", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Value.
        /// </summary>
        public static string headerValue {
            get {
                return ResourceManager.GetString("headerValue", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The report could not be built..
        /// </summary>
        public static string reportError {
            get {
                return ResourceManager.GetString("reportError", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Report error.
        /// </summary>
        public static string reportErrorTitle {
            get {
                return ResourceManager.GetString("reportErrorTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to charts.
        /// </summary>
        public static string reportPartialName {
            get {
                return ResourceManager.GetString("reportPartialName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Save the report as PDF.
        /// </summary>
        public static string saveFile {
            get {
                return ResourceManager.GetString("saveFile", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The PDF file could not be saved. It may be open in another program..
        /// </summary>
        public static string pdfError {
            get {
                return ResourceManager.GetString("pdfError", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to PDF error.
        /// </summary>
        public static string pdfErrorTitle {
            get {
                return ResourceManager.GetString("pdfErrorTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The PDF file could not be generated..
        /// </summary>
        public static string pdfGenerateError {
            get {
                return ResourceManager.GetString("pdfGenerateError", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Save as PDF.
        /// </summary>
        public static string savePdf {
            get {
                return ResourceManager.GetString("savePdf", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Table report.
        /// </summary>
        public static string tableReport {
            get {
                return ResourceManager.GetString("tableReport", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Chart report.
        /// </summary>
        public static string chartReport {
            get {
                return ResourceManager.GetString("chartReport", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Full report.
        /// </summary>
        public static string fullReport {
            get {
                return ResourceManager.GetString("fullReport", resourceCulture);
            }
        }
    }
}
