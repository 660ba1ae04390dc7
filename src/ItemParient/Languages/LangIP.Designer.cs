using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace ItemParient.Languages
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [DebuggerNonUserCode]
    public class LangIP
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager
        {
            get
            {
                if (ItemParient.Languages.LangIP.resourceMan == null)
                    ItemParient.Languages.LangIP.resourceMan = new ResourceManager("ItemParient.Languages.LangIP", typeof(ItemParient.Languages.LangIP).Assembly);
                return ItemParient.Languages.LangIP.resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static CultureInfo Culture
        {
            get
            {
                return ItemParient.Languages.LangIP.resourceCulture;
            }
            set
            {
                ItemParient.Languages.LangIP.resourceCulture = value;
            }
        }

        public static string acceptButton
        {
            get
            {
                return ItemParient.Languages.LangIP.ResourceManager.GetString("acceptButton", ItemParient.Languages.LangIP.resourceCulture);
            }
        }

        public static string correctButton
        {
            get
            {
                return ItemParient.Languages.LangIP.ResourceManager.GetString("correctButton", ItemParient.Languages.LangIP.resourceCulture);
            }
        }

        public static string diabetesType1
        {
            get
            {
                return ItemParient.Languages.LangIP.ResourceManager.GetString("diabetesType1", ItemParient.Languages.LangIP.resourceCulture);
            }
        }

        public static string diabetesType2
        {
            get
            {
                return ItemParient.Languages.LangIP.ResourceManager.GetString("diabetesType2", ItemParient.Languages.LangIP.resourceCulture);
            }
        }

        public static string diabetesTypePregnancy
        {
            get
            {
                return ItemParient.Languages.LangIP.ResourceManager.GetString("diabetesTypePregnancy", ItemParient.Languages.LangIP.resourceCulture);
            }
        }

        public static string diabetesTypeToSteroid
        {
            get
            {
                return ItemParient.Languages.LangIP.ResourceManager.GetString("diabetesTypeToSteroid", ItemParient.Languages.LangIP.resourceCulture);
            }
        }

        public static string editPatient
        {
            get
            {
                return ItemParient.Languages.LangIP.ResourceManager.GetString("editPatient", ItemParient.Languages.LangIP.resourceCulture);
            }
        }

        public static string editPatientViewPatientData
        {
            get
            {
                return ItemParient.Languages.LangIP.ResourceManager.GetString("editPatientViewPatientData", ItemParient.Languages.LangIP.resourceCulture);
            }
        }

        public static string editPatientViewPatientSettings
        {
            get
            {
                return ItemParient.Languages.LangIP.ResourceManager.GetString("editPatientViewPatientSettings", ItemParient.Languages.LangIP.resourceCulture);
            }
        }

        public static string editPatientViewTitle
        {
            get
            {
                return ItemParient.Languages.LangIP.ResourceManager.GetString("editPatientViewTitle", ItemParient.Languages.LangIP.resourceCulture);
            }
        }

        public static string female
        {
            get
            {
                return ItemParient.Languages.LangIP.ResourceManager.GetString("female", ItemParient.Languages.LangIP.resourceCulture);
            }
        }

        public static string male
        {
            get
            {
                return ItemParient.Languages.LangIP.ResourceManager.GetString("male", ItemParient.Languages.LangIP.resourceCulture);
            }
        }

        public static string newPatient
        {
            get
            {
                return ItemParient.Languages.LangIP.ResourceManager.GetString("newPatient", ItemParient.Languages.LangIP.resourceCulture);
            }
        }

        public static string newPatientTitle
        {
            get
            {
                return ItemParient.Languages.LangIP.ResourceManager.GetString("newPatientTitle", ItemParient.Languages.LangIP.resourceCulture);
            }
        }

        public static string nextButton
        {
            get
            {
                return ItemParient.Languages.LangIP.ResourceManager.GetString("nextButton", ItemParient.Languages.LangIP.resourceCulture);
            }
        }

        public static string patientDataBirdDate
        {
            get
            {
                return ItemParient.Languages.LangIP.ResourceManager.GetString("patientDataBirdDate", ItemParient.Languages.LangIP.resourceCulture);
            }
        }

        public static string patientDataFemale
        {
            get
            {
                return ItemParient.Languages.LangIP.ResourceManager.GetString("patientDataFemale", ItemParient.Languages.LangIP.resourceCulture);
            }
        }

        public static string patientDataLastName
        {
            get
            {
                return ItemParient.Languages.LangIP.ResourceManager.GetString("patientDataLastName", ItemParient.Languages.LangIP.resourceCulture);
            }
        }

        public static string patientDataMale
        {
            get
            {
                return ItemParient.Languages.LangIP.ResourceManager.GetString("patientDataMale", ItemParient.Languages.LangIP.resourceCulture);
            }
        }

        public static string patientDataName
        {
            get
            {
                return ItemParient.Languages.LangIP.ResourceManager.GetString("patientDataName", ItemParient.Languages.LangIP.resourceCulture);
            }
        }

        public static string patientDataPersonalTitle
        {
            get
            {
                return ItemParient.Languages.LangIP.ResourceManager.GetString("patientDataPersonalTitle", ItemParient.Languages.LangIP.resourceCulture);
            }
        }

        public static string patientDataPesel
        {
            get
            {
                return ItemParient.Languages.LangIP.ResourceManager.GetString("patientDataPesel", ItemParient.Languages.LangIP.resourceCulture);
            }
        }

        public static string patientDataSex
        {
            get
            {
                return ItemParient.Languages.LangIP.ResourceManager.GetString("patientDataSex", ItemParient.Languages.LangIP.resourceCulture);
            }
        }

        public static string patientHealthDiabetes
        {
            get
            {
                return ItemParient.Languages.LangIP.ResourceManager.GetString("patientHealthDiabetes", ItemParient.Languages.LangIP.resourceCulture);
            }
        }

        public static string patientHealthGlucose
        {
            get
            {
                return ItemParient.Languages.LangIP.ResourceManager.GetString("patientHealthGlucose", ItemParient.Languages.LangIP.resourceCulture);
            }
        }

        public static string patientHealthTitle
        {
            get
            {
                return ItemParient.Languages.LangIP.ResourceManager.GetString("patientHealthTitle", ItemParient.Languages.LangIP.resourceCulture);
            }
        }

        public static string patientHealthYear
        {
            get
            {
                return ItemParient.Languages.LangIP.ResourceManager.GetString("patientHealthYear", ItemParient.Languages.LangIP.resourceCulture);
            }
        }

        public static string patirntContactAddress
        {
            get
            {
                return ItemParient.Languages.LangIP.ResourceManager.GetString("patirntContactAddress", ItemParient.Languages.LangIP.resourceCulture);
            }
        }

        public static string patirntContactEmail
        {
            get
            {
                return ItemParient.Languages.LangIP.ResourceManager.GetString("patirntContactEmail", ItemParient.Languages.LangIP.resourceCulture);
            }
        }

        public static string patirntContactPhone
        {
            get
            {
                return ItemParient.Languages.LangIP.ResourceManager.GetString("patirntContactPhone", ItemParient.Languages.LangIP.resourceCulture);
            }
        }

        public static string patirntContactTitle
        {
            get
            {
                return ItemParient.Languages.LangIP.ResourceManager.GetString("patirntContactTitle", ItemParient.Languages.LangIP.resourceCulture);
            }
        }

        public static string saveChangedMessage
        {
            get
            {
                return ItemParient.Languages.LangIP.ResourceManager.GetString("saveChangedMessage", ItemParient.Languages.LangIP.resourceCulture);
            }
        }

        public static string saveChangedTitle
        {
            get
            {
                return ItemParient.Languages.LangIP.ResourceManager.GetString("saveChangedTitle", ItemParient.Languages.LangIP.resourceCulture);
            }
        }

        public static string saveDBError
        {
            get
            {
                return ItemParient.Languages.LangIP.ResourceManager.GetString("saveDBError", ItemParient.Languages.LangIP.resourceCulture);
            }
        }

        public static string saveErrorAdmin
        {
            get
            {
                return ItemParient.Languages.LangIP.ResourceManager.GetString("saveErrorAdmin", ItemParient.Languages.LangIP.resourceCulture);
            }
        }

        public static string saveErrorTitle
        {
            get
            {
                return ItemParient.Languages.LangIP.ResourceManager.GetString("saveErrorTitle", ItemParient.Languages.LangIP.resourceCulture);
            }
        }

        public static string setData
        {
            get
            {
                return ItemParient.Languages.LangIP.ResourceManager.GetString("setData", ItemParient.Languages.LangIP.resourceCulture);
            }
        }

        public static string settingsAfternnon
        {
            get
            {
                return ItemParient.Languages.LangIP.ResourceManager.GetString("settingsAfternnon", ItemParient.Languages.LangIP.resourceCulture);
            }
        }

        public static string settingsDayIntervalTitle
        {
            get
            {
                return ItemParient.Languages.LangIP.ResourceManager.GetString("settingsDayIntervalTitle", ItemParient.Languages.LangIP.resourceCulture);
            }
        }

        public static string settingsEvening
        {
            get
            {
                return ItemParient.Languages.LangIP.ResourceManager.GetString("settingsEvening", ItemParient.Languages.LangIP.resourceCulture);
            }
        }

        public static string settingsHigh
        {
            get
            {
                return ItemParient.Languages.LangIP.ResourceManager.GetString("settingsHigh", ItemParient.Languages.LangIP.resourceCulture);
            }
        }

        public static string settingsLow
        {
            get
            {
                return ItemParient.Languages.LangIP.ResourceManager.GetString("settingsLow", ItemParient.Languages.LangIP.resourceCulture);
            }
        }

        public static string settingsMorning
        {
            get
            {
                return ItemParient.Languages.LangIP.ResourceManager.GetString("settingsMorning", ItemParient.Languages.LangIP.resourceCulture);
            }
        }

        public static string settingsNight
        {
            get
            {
                return ItemParient.Languages.LangIP.ResourceManager.GetString("settingsNight", ItemParient.Languages.LangIP.resourceCulture);
            }
        }

        public static string settingsSave
        {
            get
            {
                return ItemParient.Languages.LangIP.ResourceManager.GetString("settingsSave", ItemParient.Languages.LangIP.resourceCulture);
            }
        }

        public static string settingsTarget
        {
            get
            {
                return ItemParient.Languages.LangIP.ResourceManager.GetString("settingsTarget", ItemParient.Languages.LangIP.resourceCulture);
            }
        }

        public static string settingsViewTitle
        {
            get
            {
                return ItemParient.Languages.LangIP.ResourceManager.GetString("settingsViewTitle", ItemParient.Languages.LangIP.resourceCulture);
            }
        }

        public static string summation
        {
            get
            {
                return ItemParient.Languages.LangIP.ResourceManager.GetString("summation", ItemParient.Languages.LangIP.resourceCulture);
            }
        }

        internal LangIP()
        {
        }
    }
}
