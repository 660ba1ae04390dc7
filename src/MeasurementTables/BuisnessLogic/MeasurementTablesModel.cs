/*
 * Resolves an IDataContainer through the service locator and builds two lookup tables: display
 * labels for four times of day, and hex colour strings for readings in, below or above the range.
 * The two structs hold one date's readings, each with its hour, period label, integer value and a
 * foreground/background colour pair.
 */
using DataCotainerModule;
using DataCotainerModule.Buisness;
using CommonServiceLocator;
using System.Collections.Generic;

namespace MeasurementTables.BuisnessLogic
{
    internal class MeasurementTablesModel
    {
        public IDataContainer dataContainer { get; set; }


        public Dictionary<DaysIntervals, string> MeasurementPeriods { get; set; }
        public Dictionary<NameOfColors, string> Colors { get; set; }


        public MeasurementTablesModel()
        {
            // The service locator must be configured before this model is constructed.
            dataContainer = ServiceLocator.Current.GetInstance<IDataContainer>();
            measurementPeriodUpdate();
            colorsUpdate();
        }


        private void colorsUpdate()
        {
            // A new dictionary is created on each call, so calling it again replaces the table
            // instead of hitting Add's duplicate-key exception.
            Colors = new Dictionary<NameOfColors, string>();

            Colors.Add(NameOfColors.InTheFieldColor, "#4b763c");
            Colors.Add(NameOfColors.InTheFieldBackgroundColor, "#d1fdd3");
            Colors.Add(NameOfColors.BelowTheRangeColor, "#2568b4");
            Colors.Add(NameOfColors.BelowTheRangeBackgroundColor, "#90bfed");
            Colors.Add(NameOfColors.AboveTheRangeColor, "#f93c47");
            Colors.Add(NameOfColors.AboveTheRangeBackgroundColor, "#f9a6ab");
        }

        private void measurementPeriodUpdate()
        {
            // Like the colour table, this is rebuilt from scratch on each call.
            MeasurementPeriods = new Dictionary<DaysIntervals, string>();
            
            MeasurementPeriods.Add(DaysIntervals.Morning, "Rano");
            MeasurementPeriods.Add(DaysIntervals.Afternoon, "Południe");
            MeasurementPeriods.Add(DaysIntervals.Evening, "Wieczór");
            MeasurementPeriods.Add(DaysIntervals.Night, "Noc");
        }

    }

    internal struct PeriodMeasurementsGlucoseData
    {
        public string DateMeasurement { get; set; }
        public List<PeriodItemMeasurements> Measurements { get; set; }
    }

    internal struct PeriodItemMeasurements
    {
        public string MeasurementHour { get; set; }
        public string PeriodName { get; set; }
        public int Value { get; set; }

        public string Color { get; set;  }
        public string BackgroundColor { get; set; }
    }

    /// <summary>
    /// Members come in foreground/background pairs for each of three ranges, and colorsUpdate
    /// assigns a value to every member.
    /// </summary>
    public enum NameOfColors
    {
        InTheFieldColor,
        InTheFieldBackgroundColor,
        BelowTheRangeColor,
        BelowTheRangeBackgroundColor,
        AboveTheRangeColor,
        AboveTheRangeBackgroundColor,
    }

}
