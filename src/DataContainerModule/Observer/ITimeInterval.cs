/*
 * Observer pair for the date window; DataContainer implements it and rebuilds its period data
 * before calling each observer's UpdateData.
 */
using System;

namespace DataCotainerModule
{
    public interface ITimeIntervalObservaber
    {
        void UpdateData();
    }
    public interface ITimeIntervalObservable
    {
        DateTime FromDate { get; set; }
        DateTime ToDate { get; set; }

        void AddObservable(ITimeIntervalObservaber o);
        void RemoveObservable(ITimeIntervalObservaber o);
        void NotifyObservales();
    }
}
