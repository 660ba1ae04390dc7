/*
 * Defines reading and writing the application's named settings. Most values travel as strings,
 * which callers convert themselves; the exceptions are the language list, the language-change flag
 * and the backup date. The interface extends IDisposable so that implementations can be used in
 * using blocks.
 */
using System;
using System.Collections.Generic;

namespace ConfigXmlAccess
{
    public interface IConfigXmlConnection : IDisposable
    {
        string GetVersion();
        string GetLanguage();
        bool SetLanguage(string language);
        List<string> GetLanguagesList();
        string GetActualFileName();
        void SetActualDataBaseFileName(string fileName);
        string GetDefaultFileName();
        string GetBackupPeriods();
        string GetNumbersOfDaysBackupPeriod();
        void SetSelectedBackupPeriod(string numberOfDays);
        DateTime GetDateBackup();
        void SetDateBackup(string date);
        string GetDayInterval();
        void SetDayInterval(string dayInterval);
        string GetLowInterval();
        void SetLowInterval(string lowInterval);
        string GetTopInterval();
        void SetTopInterval(string topInterval);
    }
}
