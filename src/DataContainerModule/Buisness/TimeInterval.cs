/*
 * Start and stop times; the constructor stores both as given without checking their order.
 */
using System;

namespace DataCotainerModule.Buisness
{
    public class TimeInterval
    {
        public DateTime DateIntervalStart {get; set;}
        public DateTime DateInternalStop {get; set;}

        public TimeInterval(DateTime startInterval, DateTime stopInterval)
        {
            DateIntervalStart = startInterval;
            DateInternalStop = stopInterval;
        }
    }
}
