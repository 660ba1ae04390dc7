/*
 * Sets the current thread's UI culture from the stored language name. It uses pl-PL when the name
 * contains "Polski" and en-US for any other value.
 */
using System.Globalization;
using System.Threading;

namespace ConfigXmlAccess
{
    public class LanguageHelper
    {
        /// <summary>
        /// Ustawia kulturę wątku według języka wybranego w config.conf.
        /// </summary>
        public void SetCultureLanguage()
        {
            using (var conf = new ConfigXmlConnection())
            {
                // string.Contains is an ordinal, case-sensitive match, so "polski" in lower case
                // falls through to en-US.
                if (conf.GetLanguage().Contains("Polski"))
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("pl-PL");
                else
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
            }
        }
    }
}
