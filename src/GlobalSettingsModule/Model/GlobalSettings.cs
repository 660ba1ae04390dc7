/*
 * Reads and writes general application settings through a configuration connection resolved once
 * in the constructor. It covers the four day-period boundary hours, the low and top glucose
 * limits, and the UI language. Numbers are stored as strings and parsed on read, so a malformed
 * stored value throws from the getter. Setting the language also restarts the application.
 */
using ConfigXmlAccess;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GlobalSettingsModule.Model
{
    class GlobalSettings
    {
        IConfigXmlConnection config;
        
        public GlobalSettings()
        {
            config = ServiceLocator.Current.GetInstance<IConfigXmlConnection>();
        }

        #region -- Time Intervals --
        /// <summary>
        /// The stored day interval is one string of four two-digit fields in the order night,
        /// morning, afternoon, evening. A string shorter than eight characters makes Substring
        /// throw.
        /// </summary>
        public byte[] GetDaysIntervals()
        {
            byte[] days = new byte[4];
            string settings = config.GetDayInterval();
            for (int i = 0; i < days.Length; i++)
            {
                days[i] = byte.Parse(settings.Substring(i * 2, 2));
            }
            return days;
        }

        public void SetDaysIntervals(byte night, byte morning, byte afternoon, byte evening)
        {
            // For example, 6, 12, 18 and 22 become "06121822". Each value must stay below 100,
            // because a three-digit field would shift every field after it when read back.
            string settings = night.ToString("00") + morning.ToString("00") + afternoon.ToString("00") + evening.ToString("00");
            config.SetDayInterval(settings);
        }
        #endregion

        #region -- Low and top Glucose --
        public int GetLowGlucose()
        {
            return int.Parse(config.GetLowInterval());
        }
        public void SetLowGlucose(int lowGlucose)
        {
            config.SetLowInterval(lowGlucose.ToString());
        }

        public int GetTopGlucose()
        {
            return int.Parse(config.GetTopInterval());
        }
        public void SetTopGlucose(int topGlucose)
        {
            config.SetTopInterval(topGlucose.ToString());
        }
        #endregion

        #region -- Languages --

        public List<string> GetLanguagesList()
        {
            return config.GetLanguagesList();
        }

        public string GetCurentLanguage()
        {
            return config.GetLanguage();
        }

        public void SetCurrentLanguage(string language)
        {
            config.SetLanguage(language);
            // Any language name that contains "Polski" selects pl-PL; every other name falls back
            // to en-US.
            if(language.Contains("Polski"))
            {
                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("pl-PL");
            }
            else
            {
                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US");
            }
            // Starts a new process from the application's resource assembly location, then shuts
            // this one down, so calling this method ends the current session.
            System.Diagnostics.Process.Start(System.Windows.Application.ResourceAssembly.Location);
            System.Windows.Application.Current.Shutdown();
        }
        #endregion
    }
}
