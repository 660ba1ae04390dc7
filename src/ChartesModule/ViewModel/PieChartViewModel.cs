/*
 * Sorts the readings of the whole glucose container that fall strictly between StartDateTime and
 * StopDateTime into four pie slices: below norm, in norm, above norm and hypoglycaemia. Unlike the
 * linear charts, it updates whatever chart is selected, and UpdateData blocks until the slices are
 * built.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using ChartesModule.Languages;
using ChartesModule.Model;
using DataCotainerModule;
using DataCotainerModule.Buisness;
using DataCotainerModule.Logger;

namespace ChartesModule.ViewModel
{
    class PieChartViewModel : PieChartBase
    {
        public PieChartViewModel()
        {
            UpdateData();
        }

        private void updatePieSeries()
        {
            try
            {
                PieSeriesData = new ObservableCollection<System.Collections.Generic.KeyValuePair<string, int>>();
                // With no readings in the window the series becomes null rather than staying
                // empty. Otherwise each slice filters the container again.
                if (dataContainer.GlucodeDataContainer.Where((d) => d.MeasurementDate > StartDateTime && d.MeasurementDate < StopDateTime).Count() == 0)
                {
                    PieSeriesData = null;
                }
                else
                {
                    // With limits 70 and 180: 70 falls below norm, 71 to 179 in norm and 180
                    // above, while 50 is hypoglycaemia. Readings of 0 or over 850 fall in no
                    // slice, and below norm needs more than 50.
                    PieSeriesData.Add(new System.Collections.Generic.KeyValuePair<string, int>(lang_ch.chartsBelowNorm,
                        Convert.ToInt32(dataContainer.GlucodeDataContainer.Where(
                            (d) =>
                                d.MeasurementDate > StartDateTime && d.MeasurementDate < StopDateTime &&
                                d.Value <= dataContainer.CurentPatient.GlukozaZakresDolny && d.Value > 50)
                            .LongCount())));
                    PieSeriesData.Add(new System.Collections.Generic.KeyValuePair<string, int>(lang_ch.chartsInNorm,
                        Convert.ToInt32(dataContainer.GlucodeDataContainer.Where(
                            (d) =>
                                d.MeasurementDate > StartDateTime && d.MeasurementDate < StopDateTime &&
                                d.Value > dataContainer.CurentPatient.GlukozaZakresDolny &&
                                d.Value < dataContainer.CurentPatient.GlukozaZakresGorny && d.Value <= 850)
                            .LongCount())));
                    PieSeriesData.Add(new System.Collections.Generic.KeyValuePair<string, int>(lang_ch.chartsAboveNorm,
                        Convert.ToInt32(dataContainer.GlucodeDataContainer.Where(
                            (d) =>
                                d.MeasurementDate > StartDateTime && d.MeasurementDate < StopDateTime &&
                                d.Value >= dataContainer.CurentPatient.GlukozaZakresGorny && d.Value <= 850)
                            .LongCount())));
                    PieSeriesData.Add(new System.Collections.Generic.KeyValuePair<string, int>(lang_ch.chartsHipoglicemia,
                        Convert.ToInt32(dataContainer.GlucodeDataContainer.Where(
                            (d) => d.MeasurementDate > StartDateTime && d.MeasurementDate < StopDateTime
                                   && d.Value <= 50 && d.Value != 0).LongCount())));
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.Message, ex.StackTrace, ex.TargetSite.Name);    
            }
        }

        /// <summary>
        /// The window comes from the container's dates. Wait holds the caller until updatePieSeries
        /// finishes; that method logs its own errors, so Wait receives none of them.
        /// </summary>
        public override void UpdateData()
        {
            StartDateTime = dataContainer.FromDate;
            StopDateTime = dataContainer.ToDate;
            System.Threading.Tasks.Task.Factory.StartNew((() =>
            {
                updatePieSeries();
            })).Wait();
        }
    }
}
