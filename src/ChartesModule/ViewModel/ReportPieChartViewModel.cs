/*
 * Builds pie chart data for the report period between the shared data container's start and end
 * dates, and each slice label carries its share as a whole percentage. The constructor calls
 * UpdateData, which sets the period and waits on a task running updatePieSeries. updatePieSeries
 * counts readings into four slices using the current patient's glucose bounds, or sets the series
 * to null when the period has no readings.
 */
namespace ChartesModule.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.Linq;
    using System.Threading.Tasks;
    using ChartesModule.Languages;
    using ChartesModule.Model;
    using DataCotainerModule.Logger;
    using CommonServiceLocator;

    class ReportPieChartViewModel : PieChartBase
    {
        public ReportPieChartViewModel()
        {
          UpdateData();
        }
        private void updatePieSeries()
        {
            try
            {
                PieSeriesData = new ObservableCollection<KeyValuePair<string, int>>();
                if (dataContainer.GlucodeDataContainer.Where(d => d.MeasurementDate > StartDateTime && d.MeasurementDate < StopDateTime).Count() == 0)
                {
                    PieSeriesData = null;
                }
                else
                {
                    // The percentage base counts nonzero readings up to 850 and is raised to at
                    // least 1, so the divisions below cannot divide by zero when every reading in
                    // the period is 0 or above 850.
                    int smallPiesSum = Math.Max(1, dataContainer.GlucodeDataContainer.Where(d => d.MeasurementDate > StartDateTime && d.MeasurementDate < StopDateTime && d.Value != 0 && d.Value <= 850).Count());
                    int belowValue = Convert.ToInt32(dataContainer.GlucodeDataContainer.Where(d => d.MeasurementDate > StartDateTime && d.MeasurementDate < StopDateTime && d.Value <= dataContainer.CurentPatient.GlukozaZakresDolny && d.Value > 50).Count());
                    // Integer division truncates: with three readings, one in each of three
                    // slices, each label shows 33%, so the shown percentages can total under 100.
                    PieSeriesData.Add(new KeyValuePair<string, int>(string.Format(lang_ch.chartsBelowNorm + " {0}%", (belowValue * 100) / smallPiesSum), belowValue));
                     
                    int inValue = Convert.ToInt32(dataContainer.GlucodeDataContainer.Where(d => d.MeasurementDate > StartDateTime && d.MeasurementDate < StopDateTime && d.Value > dataContainer.CurentPatient.GlukozaZakresDolny && d.Value < dataContainer.CurentPatient.GlukozaZakresGorny && d.Value <= 850).Count());
                    PieSeriesData.Add(new KeyValuePair<string, int>(string.Format(lang_ch.chartsInNorm + " {0}%", (inValue * 100) / smallPiesSum), inValue));

                    int aboveValue = Convert.ToInt32(dataContainer.GlucodeDataContainer.Where(d => d.MeasurementDate > StartDateTime && d.MeasurementDate < StopDateTime && d.Value >= dataContainer.CurentPatient.GlukozaZakresGorny && d.Value <= 850).Count());
                    PieSeriesData.Add(new KeyValuePair<string, int>(string.Format(lang_ch.chartsAboveNorm + " {0}%", (aboveValue * 100) / smallPiesSum), aboveValue));

                    int hipoValue = Convert.ToInt32(dataContainer.GlucodeDataContainer.Where(d => d.MeasurementDate > StartDateTime && d.MeasurementDate < StopDateTime && d.Value <= 50 && d.Value != 0).Count());
                    PieSeriesData.Add(new KeyValuePair<string, int>(string.Format(lang_ch.chartsHipoglicemia + " {0}%", (hipoValue * 100) / smallPiesSum), hipoValue));
                }
            }
            catch (Exception ex)
            {
                // Exceptions are only logged, which can leave the series partly filled.
                Logger.Write(ex.Message, ex.StackTrace, ex.TargetSite.Name);
            }
        }
        public override void UpdateData()
        {
            StartDateTime = dataContainer.FromDate;
            // Unlike the fixed-length views, the window comes straight from the container's chosen
            // range.
            StopDateTime = dataContainer.ToDate; 

            Task.Factory.StartNew(() =>
            {
                updatePieSeries();
            }).Wait();
        }
    }
}
