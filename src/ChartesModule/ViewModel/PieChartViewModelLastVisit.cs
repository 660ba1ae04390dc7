/*
 * Counts glucose readings dated after the current patient's last visit and before the container's
 * end date, sorting them into four pie slices against the patient's lower and upper limits.
 * UpdateData sets that date window and then runs updatePieSeries on a task that it waits for. The
 * data is therefore in PieSeriesData by the time the constructor returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataCotainerModule;
using System.Collections.ObjectModel;
using DataCotainerModule.Logger;
using DataCotainerModule.Buisness;
using ChartesModule.Languages;
using ChartesModule.Model;

namespace ChartesModule.ViewModel
{
    class PieChartViewModelLastVisit : PieChartBase
    {
        public PieChartViewModelLastVisit()
            : base()
        {
            UpdateData();
        }

        private void updatePieSeries()
        {
            try
            {
                PieSeriesData = new ObservableCollection<KeyValuePair<string, int>>();
                // Both date bounds are exclusive. When no reading falls inside them, PieSeriesData
                // is set to null rather than left as an empty collection.
                if (dataContainer.GlucodeDataContainer.Where(d => d.MeasurementDate > StartDateTime && d.MeasurementDate < StopDateTime).Count() == 0)
                {
                    PieSeriesData = null;
                }
                else
                {
                    // A below-norm reading is at or below the lower limit but above 50. With a
                    // lower limit of 70, a reading of 60 is counted here and a reading of 45 goes
                    // to the last slice.
                    PieSeriesData.Add(new KeyValuePair<string, int>(lang_ch.chartsBelowNorm, Convert.ToInt32(dataContainer.GlucodeDataContainer.Where(d => d.MeasurementDate > StartDateTime && d.MeasurementDate < StopDateTime && d.Value <= dataContainer.CurentPatient.GlukozaZakresDolny && d.Value > 50).Count())));
                    // An in-norm reading lies strictly between the two limits. Readings above 850
                    // are left out of this slice and the next one, so they are counted in no
                    // slice.
                    PieSeriesData.Add(new KeyValuePair<string, int>(lang_ch.chartsInNorm, Convert.ToInt32(dataContainer.GlucodeDataContainer.Where(d => d.MeasurementDate > StartDateTime && d.MeasurementDate < StopDateTime && d.Value > dataContainer.CurentPatient.GlukozaZakresDolny && d.Value < dataContainer.CurentPatient.GlukozaZakresGorny && d.Value <= 850).Count())));
                    PieSeriesData.Add(new KeyValuePair<string, int>(lang_ch.chartsAboveNorm, Convert.ToInt32(dataContainer.GlucodeDataContainer.Where(d => d.MeasurementDate > StartDateTime && d.MeasurementDate < StopDateTime && d.Value >= dataContainer.CurentPatient.GlukozaZakresGorny && d.Value <= 850).Count())));

                    // This slice takes every value at or below 50 except exactly 0, so zero
                    // readings appear in no slice.
                    PieSeriesData.Add(new KeyValuePair<string, int>(lang_ch.chartsHipoglicemia, Convert.ToInt32(dataContainer.GlucodeDataContainer.Where(d => d.MeasurementDate > StartDateTime && d.MeasurementDate < StopDateTime && d.Value <= 50 && d.Value != 0).Count())));
                }
            }
            catch (Exception ex)
            {
                // The exception is only logged. If it is raised partway through, PieSeriesData
                // keeps whatever slices were already added.
                Logger.Write(ex.Message, ex.StackTrace, ex.TargetSite.Name);
            }

        }

        public override void UpdateData()
        {
            StartDateTime = dataContainer.CurentPatient.OstatniaWizyta;
            StopDateTime = dataContainer.ToDate;
            // Wait blocks the caller until the counts are built, so the task gives no concurrency.
            var task = System.Threading.Tasks.Task.Factory.StartNew(() => { updatePieSeries(); });
            task.Wait();
        }
    }
}
