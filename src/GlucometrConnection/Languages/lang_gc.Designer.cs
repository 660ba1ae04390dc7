namespace GlucometrConnection.Languages {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class lang_gc {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal lang_gc() {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GlucometrConnection.Languages.lang_gc", typeof(lang_gc).Assembly);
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
        ///   Looks up a localized string similar to Error connecting to port .
        /// </summary>
        public static string gcErrorConnecting {
            get {
                return ResourceManager.GetString("gcErrorConnecting", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Connected with the glucometer on port .
        /// </summary>
        public static string gcConnectionSuccess {
            get {
                return ResourceManager.GetString("gcConnectionSuccess", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No glucometer detected on this port..
        /// </summary>
        public static string gcNotDetectDevice {
            get {
                return ResourceManager.GetString("gcNotDetectDevice", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No glucometer detected. Check the USB cable and turn the device on..
        /// </summary>
        public static string gcNotDetectDeviceUSB {
            get {
                return ResourceManager.GetString("gcNotDetectDeviceUSB", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Connection established..
        /// </summary>
        public static string gcSuccess {
            get {
                return ResourceManager.GetString("gcSuccess", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Communication error with the glucometer..
        /// </summary>
        public static string gcCommuncationError {
            get {
                return ResourceManager.GetString("gcCommuncationError", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Data downloaded from the glucometer..
        /// </summary>
        public static string gcDataReady {
            get {
                return ResourceManager.GetString("gcDataReady", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Measurements read successfully..
        /// </summary>
        public static string gcSuccesfull {
            get {
                return ResourceManager.GetString("gcSuccesfull", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Measurement read error..
        /// </summary>
        public static string gcMeasuremetError {
            get {
                return ResourceManager.GetString("gcMeasuremetError", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Download measurements.
        /// </summary>
        public static string gcDownload {
            get {
                return ResourceManager.GetString("gcDownload", resourceCulture);
            }
        }
    }
}
