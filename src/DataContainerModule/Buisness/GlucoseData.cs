/*
 * One measurement. Being a struct, a copy read from a list can be changed without touching the
 * list entry.
 */
using System;

namespace DataCotainerModule.Buisness
{
    public struct GlucoseData
    {
        public int IdMeasurement { get; set; }
        public DateTime MeasurementDate { get; set; }
        public DaysIntervals MeasurementPeriod { get; set; }
        public int Value { get; set; }
        public string Description { get; set; }
    }
}
