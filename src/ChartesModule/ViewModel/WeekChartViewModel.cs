/*
 * Folds glucose readings onto a dummy week, 1 to 7 January 2001. Each reading keeps its weekday
 * and time of day, so readings from different weeks overlay. While the week chart is selected,
 * UpdateData sets the scale, bands and a seven-entry legend on the calling thread. It then builds
 * the points on a pool task from a snapshot and publishes them in a continuation.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ChartesModule.Languages;
using ChartesModule.Model;
using DataCotainerModule;
using DataCotainerModule.Buisness;
using DataCotainerModule.Logger;

namespace ChartesModule.ViewModel
{
    class WeekChartViewModel : LinearChartsObservaberBase
    {
        private ObservableCollection<KeyValuePair<string, int>> _weekChartAgstract;
        private DateTime dateStartPeriodAxis;
        private DateTime dateStopPeriodAxis;
        private bool _isActive;

        /// <summary>
        /// Unlike the other collections here, the setter raises no change notification.
        /// </summary>
        public ObservableCollection<KeyValuePair<string, int>> WeekChartAbstract
        {
            get { return _weekChartAgstract; }
            set { _weekChartAgstract = value; }
        }

        /// <summary>
        /// The axis spans the seven dummy days and is set before the first UpdateData.
        /// </summary>
        public WeekChartViewModel()
        {
            DateStartPeriodAxis = new DateTime(2001, 1, 1, 0, 0, 0);
            DateStopPeriodAxis = new DateTime(2001, 1, 7, 23, 59, 59);
            UpdateData();
        }

        /// <summary>
        /// The data argument only decides whether anything is built; the points come from the
        /// container's period data.
        /// </summary>
        private void UpdateWeekSeries(List<GlucoseData> data)
        {
            try
            {
                ChartDataList = new ObservableCollection<ChartData>();
                if (data.Any())
                {
                    foreach (GlucoseData glucoseData in dataContainer.PeriodDataContainer)
                    {
                        ChartDataList.Add(new ChartData(createDateTime(glucoseData.MeasurementDate), 
                                                        glucoseData.Value,
                                                        String.Format("{0:dd.MM.yyyy HH:mm}\n{1} mg/dl", glucoseData.MeasurementDate, glucoseData.Value)));
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.Message, ex.StackTrace, ex.TargetSite.Name);
            }
        }

        /// <summary>
        /// 1 January 2001 is a Monday, so day numbers 1–7 give dummy dates with the matching
        /// weekday. A Wednesday reading at 15:42:10 becomes 3 January 2001 15:42:00, with seconds
        /// dropped.
        /// </summary>
        private DateTime createDateTime(DateTime date)
        {
            int day = 1;
            switch (date.DayOfWeek)
            {
                case DayOfWeek.Monday: day = 1; break;
                case DayOfWeek.Tuesday: day = 2; break;
                case DayOfWeek.Wednesday: day = 3; break;
                case DayOfWeek.Thursday: day = 4; break;
                case DayOfWeek.Friday: day = 5; break;
                case DayOfWeek.Saturday: day = 6; break;
                case DayOfWeek.Sunday: day = 7; break;
            }

            return new DateTime(2001, 1, day, date.Hour, date.Minute, 0);
        }

        private void updateWeekChartAbstract()
        {
            // Seven zero-valued legend entries, Monday first, in the order of the dummy days.
            WeekChartAbstract = new ObservableCollection<KeyValuePair<string, int>>();
            WeekChartAbstract.Add(new KeyValuePair<string, int>(lang_ch.chartsMonday, 0));
            WeekChartAbstract.Add(new KeyValuePair<string, int>(lang_ch.chartsTuesday, 0));
            WeekChartAbstract.Add(new KeyValuePair<string, int>(lang_ch.chartsWednesday, 0));
            WeekChartAbstract.Add(new KeyValuePair<string, int>(lang_ch.chartsThursday, 0));
            WeekChartAbstract.Add(new KeyValuePair<string, int>(lang_ch.chartsFriday, 0));
            WeekChartAbstract.Add(new KeyValuePair<string, int>(lang_ch.chartsSaturday, 0));
            WeekChartAbstract.Add(new KeyValuePair<string, int>(lang_ch.chartsSunday, 0));
        }

        public sealed override void UpdateData()
        {
            if (chartsUpdateObservable.SelectedChart == ChartsViewDefinition.WeekChart)
            {
                StartDateTime = dataContainer.FromDate;
                StopDateTime = dataContainer.ToDate;

                // With no period data, the scale, bands and legend keep earlier values while the
                // series below becomes empty.
                if (dataContainer.PeriodDataContainer.Any())
                {
                    MaxValue = maxValueCalc();
                    UpdateLimitBands(dataContainer.CurentPatient.GlukozaZakresDolny, dataContainer.CurentPatient.GlukozaZakresGorny);
                    updateWeekChartAbstract();
                }

                // The snapshot lets the task work on the items present now, even if the
                // container's list changes later.
                List<GlucoseData> dataCopy = new List<GlucoseData>();
                dataContainer.PeriodDataContainer.ForEach((item) => dataCopy.Add(item));

                System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    // The task has no try of its own. An error faults it and surfaces from
                    // res.Result, where the continuation logs it, and then no points are
                    // published.
                    List<ChartData> res = new List<ChartData>();
                    foreach (GlucoseData data in dataCopy)
                    {
                        res.Add(new ChartData(createDateTime(data.MeasurementDate), data.Value,
                            String.Format("{0:dd.MM.yyyy HH:mm}\n{1} mg/dl", data.MeasurementDate, data.Value)));
                    }
                    return res;
                }).ContinueWith((res) =>
                {
                    try
                    {
                        // No scheduler is given, so ChartDataList is assigned from a pool thread.
                        IEnumerable<ChartData> dataResults = res.Result;
                        ChartDataList = new ObservableCollection<ChartData>(dataResults);
                    }
                    catch (Exception ex)
                    {
                        Logger.Write(ex.Message, ex.StackTrace, ex.TargetSite.Name);
                    }
                });

            }
        }

        public DateTime DateStartPeriodAxis
        {
            get { return dateStartPeriodAxis; }
            set
            {
                dateStartPeriodAxis = value;
                OnPropertyChanged(()=>DateStartPeriodAxis);
            }
        }

        public DateTime DateStopPeriodAxis
        {
            get { return dateStopPeriodAxis; }
            set
            {
                dateStopPeriodAxis = value;
                OnPropertyChanged(() => DateStopPeriodAxis);
            }
        }

        /// <summary>
        /// Raises no change notification.
        /// </summary>
        public bool IsActive
        {
            get { return _isActive; }
            set { _isActive = value; }
        }
    }
}
