using System;
using System.Linq;
using CommonServiceLocator;
using DataCotainerModule;
using DataCotainerModule.Buisness;
namespace StatisticModule.Model
{
    /// <summary>
    /// A model class for Satistic statistic data 
    /// </summary>
    public class StatisticModel
    {
        public DataCotainerModule.IDataContainer DataContainer { get; private set; }
        public DateTime StartIntervalDate { get; set; }
        public DateTime StopIntervalDate { get; set; }

        /// <summary>
        /// StatisticModel constructor
        /// </summary>
        public StatisticModel()
        {
            // Resolved once from the global service locator. The locator must be configured before
            // this model is built, and a later re-registration is not picked up.
            DataContainer = ServiceLocator.Current.GetInstance<IDataContainer>();
        }

        /// <summary>
        /// Returns a number of samples
        /// </summary>
        /// <returns></returns>
        public virtual int GetNumberOfSamplesCount()
        {
            var samples = DataContainer.PeriodDataContainer;
            return Convert.ToInt32(samples.Count());
        }

        /// <summary>
        /// Returns the number of samples in the field
        /// </summary>
        /// <returns></returns>
        public virtual int GetInTheFieldCount()
        {
            // Both bounds are strict. A reading equal to either patient bound is counted below or
            // above the range instead, never here.
            var inTheField = DataContainer.PeriodDataContainer.Where(
                d => d.Value > DataContainer.CurentPatient.GlukozaZakresDolny && d.Value < DataContainer.CurentPatient.GlukozaZakresGorny);
            return Convert.ToInt32(inTheField.Count());
        }

        /// <summary>
        /// Above the range
        /// </summary>
        /// <returns></returns>
        public virtual int GetAboveTheRangeCount()
        {
            // Readings above 850 fall into no range count.
            var aboveTheRange = DataContainer.PeriodDataContainer.Where(
                d => d.Value >= DataContainer.CurentPatient.GlukozaZakresGorny && d.Value <= 850);
            return Convert.ToInt32(aboveTheRange.Count());
        }

        /// <summary>
        /// Below the range
        /// </summary>
        /// <returns></returns>
        public virtual int GetBelowTheRangCount()
        {
            // Readings of 50 or less go to the hypoglycaemia count instead, so the two counts
            // never overlap.
            var belowTheRange = DataContainer.PeriodDataContainer.Where(
                d => d.Value <= DataContainer.CurentPatient.GlukozaZakresDolny && d.Value > 50);
            return Convert.ToInt32(belowTheRange.Count());
        }

        public virtual int GetHipoglycaemiaCount()
        {
            // Zero readings are left out here, but the average, minimum and maximum below still
            // include them.
            var hipoglycemia = DataContainer.PeriodDataContainer.Where(
                d => d.Value <= 50 && d.Value!=0);
            return Convert.ToInt32(hipoglycemia.Count());
        }

        /// <summary>
        /// Convert.ToInt32 rounds half to even, so an average of 102.5 gives 102 and 103.5 gives
        /// 104.
        /// </summary>
        public virtual int GetAvargeValue()
        { 
            var avarge=DataContainer.PeriodDataContainer.Average(s=>s.Value);
            return Convert.ToInt32(avarge);
        
        }

        public virtual int GetMinValue()
        {
            var minValue = DataContainer.PeriodDataContainer.Min(s => s.Value);
            return Convert.ToInt32(minValue);
        }
        
        public virtual int GetMaxValue()
        {
            var maxValue = DataContainer.PeriodDataContainer.Max(s => s.Value);
            return Convert.ToInt32(maxValue);
        }

    }//class
}
