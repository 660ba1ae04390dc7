/*
 * Keeps the UI language in config.conf and on the current thread. On the first run it stores the
 * OS UI culture in the config as Polski or English. After that, a value containing Polski selects
 * pl-PL and anything else selects en-US. Errors are logged and leave the culture unchanged.
 */
using System;
using System.Globalization;
using System.Threading;
using UpgradeModule.Logger;
using UpgradeModule.Models;

namespace UpgradeModule
{
    public class LanguageHelper
    {
        public void SetupLanguages()
        {
            using (var conf = new ConfigConnection())
            {
                try
                {
                    // The first-run step comes first so the config already holds a language when
                    // the culture is read from it.
                    initializeLanguageFirstRun(conf);
                    setLanguageCulture(conf);
                }
                catch (Exception ex)
                {
                    Logger.Logger.Write(ex.Message, ex.StackTrace, ex.TargetSite.Name);
                }
            }
        }
        /// <summary>
        /// Only sets the culture. It suits new threads, because CurrentUICulture is per thread and
        /// LangUd lookups with a null culture follow it.
        /// </summary>
        public void InitializeLanguage()
        {
            using (var conf = new ConfigConnection())
            {
                try
                {
                    setLanguageCulture(conf);
                }
                catch (Exception ex)
                {
                    Logger.Logger.Write(ex.Message, ex.StackTrace, ex.TargetSite.Name);
                }
            }
        }

        private void setLanguageCulture(ConfigConnection conf)
        {
            if (conf.GetLanguage().Contains("Polski"))
            {
                var tCulture = new CultureInfo("pl-PL");
                Thread.CurrentThread.CurrentUICulture = tCulture;
            }
            else
            {
                var tCulture = new CultureInfo("en-US");
                Thread.CurrentThread.CurrentUICulture = tCulture;
            }
        }
        private void initializeLanguageFirstRun(ConfigConnection conf)
        {
            if (conf.CheckFirstStartApp())
            {
                var culture = CultureInfo.CurrentUICulture;
                Thread.CurrentThread.CurrentUICulture = culture;
                // ToString gives the culture name, e.g. "pl-PL". A neutral "pl" or any other
                // culture is stored as English.
                if (culture.ToString().Contains("pl-PL"))
                    conf.SetLanguage("Polski");
                else
                    conf.SetLanguage("English");
            }
        }
    }
}
