/*
 * Computes glucose statistics for a fixed time window by filtering GlucodeDataContainer to
 * measurements strictly between the inherited StartIntervalDate and StopIntervalDate, so both
 * bounds must be set before any method is called. The sample count keeps zero-valued measurements,
 * while every other method drops them. The range counts compare against the current patient's
 * lower and upper glucose limits and split values into disjoint bands: in range, above, below, and
 * at or under 50.
 */
using System;
using System.Linq;
using DataCotainerModule.Buisness;
namespace StatisticModule.Model
{
    class StatisticStaticPeriodsModel : StatisticModel
    {
        public override int GetNumberOfSamplesCount()
        {
            // Counts every measurement in the window, zero values included, so it can exceed the
            // sum of the four band counts.
            return Convert.ToInt32(DataContainer.GlucodeDataContainer.Where(d => d.MeasurementDate > StartIntervalDate && d.MeasurementDate < StopIntervalDate).Count());
        }

        public override int GetInTheFieldCount()
        {
            // Both limits are strict here, so a value exactly equal to either limit is counted by
            // the above- or below-range method instead.
            return Convert.ToInt32(DataContainer.GlucodeDataContainer.Where(
                d => d.Value > DataContainer.CurentPatient.GlukozaZakresDolny && d.Value < DataContainer.CurentPatient.GlukozaZakresGorny && d.MeasurementDate > StartIntervalDate && d.MeasurementDate < StopIntervalDate && d.Value != 0).Count());
        }
        public override int GetAboveTheRangeCount()
        {
            // Values over 850 fall into no band at all: not here, and not in the in-range count
            // either.
            return Convert.ToInt32(DataContainer.GlucodeDataContainer.Where(
                d => d.Value >= DataContainer.CurentPatient.GlukozaZakresGorny && d.MeasurementDate > StartIntervalDate && d.MeasurementDate < StopIntervalDate && d.Value != 0 && d.Value <= 850).Count());


        }

        public override int GetBelowTheRangCount()
        {
            // The lower cut at 50 hands those readings to GetHipoglycaemiaCount: 50 counts there,
            // while 51 counts here when the lower limit is 51 or more.
            return Convert.ToInt32(DataContainer.GlucodeDataContainer.Where(
                d => d.Value <= DataContainer.CurentPatient.GlukozaZakresDolny && d.MeasurementDate > StartIntervalDate && d.MeasurementDate < StopIntervalDate && d.Value != 0 && d.Value > 50).Count());
        }
        public override int GetHipoglycaemiaCount()
        {
            return Convert.ToInt32(DataContainer.GlucodeDataContainer.Where(
                d => d.Value <= 50 && d.MeasurementDate > StartIntervalDate && d.MeasurementDate < StopIntervalDate && d.Value != 0).Count());
        }
        public override int GetAvargeValue()
        {
            // Convert.ToInt32 rounds the mean to the nearest integer with halves going to even:
            // 120.5 becomes 120 and 121.5 becomes 122.
            return Convert.ToInt32(DataContainer.GlucodeDataContainer.Where(                
                d =>  d.MeasurementDate > StartIntervalDate && d.MeasurementDate < StopIntervalDate && d.Value != 0).Average(s => s.Value));

        }
        public override int GetMinValue()
        {
            return Convert.ToInt32(DataContainer.GlucodeDataContainer.Where(
                d => d.MeasurementDate > StartIntervalDate && d.MeasurementDate < StopIntervalDate && d.Value != 0).Min(s => s.Value));
        }

        public override int GetMaxValue()
        {
            return Convert.ToInt32(DataContainer.GlucodeDataContainer.Where(                
                d => d.MeasurementDate > StartIntervalDate && d.MeasurementDate < StopIntervalDate && d.Value != 0 ).Max(s => s.Value));
        }


    }
}
