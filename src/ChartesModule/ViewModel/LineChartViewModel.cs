/*
 * Plots each glucose reading at its real timestamp. While the line chart is selected, UpdateData
 * widens the axis to whole days around the earliest and latest reading and sets start, middle and
 * end labels, scale and bands. It then builds the points on a pool task from a snapshot and
 * publishes them in a continuation. UpdateLineChartData builds the same points synchronously from
 * a list the caller supplies.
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
    public class LineChartViewModel : LinearChartsObservaberBase
    {
        private String _startDateLabel;
        private String _stopDateLabel;
        private String _middleDateLabel;

        private bool _isActive;

        public LineChartViewModel()
        {
            UpdateData();
        }

        public string StartDateLabel
        {
            get { return _startDateLabel; }
            set
            {
                _startDateLabel = value;
                OnPropertyChanged(()=>StartDateLabel);
            }
        }

        public string StopDateLabel
        {
            get { return _stopDateLabel; }
            set
            {
                _stopDateLabel = value;
                OnPropertyChanged(() => StopDateLabel);
            }
        }

        public string MiddleDateLabel
        {
            get { return _middleDateLabel; }
            set
            {
                _middleDateLabel = value;
                OnPropertyChanged(() => MiddleDateLabel);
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

        /// <summary>
        /// Replaces the series with an empty collection first, then adds each point. On an error,
        /// it logs and the points added so far stay.
        /// </summary>
        public void UpdateLineChartData(List<GlucoseData> data)
        {
            try
            {
                ChartDataList = new ObservableCollection<ChartData>();
                if (data.Any())
                {
                    foreach (GlucoseData glucoseData in data)
                    {

                        ChartDataList.Add(new ChartData(
                            glucoseData.MeasurementDate,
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

        public sealed override void UpdateData()
        {

            if (chartsUpdateObservable.SelectedChart == ChartsViewDefinition.LineChart)
            {
                if (dataContainer.PeriodDataContainer.Any())
                {
                    // Min and Max rely on the Any check above, since both throw on an empty list.
                    DateTime minDate = dataContainer.PeriodDataContainer.Min(s => s.MeasurementDate);
                    DateTime maxDate = dataContainer.PeriodDataContainer.Max(s => s.MeasurementDate);

                    // The window widens to midnight of the first day and 23:59:59 of the last.
                    StartDateTime = new DateTime(minDate.Year, minDate.Month, minDate.Day, 0, 0, 0);
                    StopDateTime = new DateTime(maxDate.Year, maxDate.Month, maxDate.Day, 23, 59, 59);

                    StartDateLabel = String.Format("{0:dd.MM.yyyy}", StartDateTime);
                    StopDateLabel = String.Format("{0:dd.MM.yyyy}", StopDateTime);
                    TimeSpan wholeSpan = StopDateTime - StartDateTime;
                    // The middle label lies half the span back from the stop. A first reading at
                    // 10:00 and a last one at 08:00 two days later give a span of 2 days 23:59:59.
                    // Half of that is 1 day 11:59:59.5, which lands just before midday of the day
                    // between.
                    TimeSpan middleSpan = new TimeSpan(wholeSpan.Ticks / 2);
                    MiddleDateLabel = String.Format("{0:dd.MM.yyyy}", StopDateTime - middleSpan);
                    MaxValue = maxValueCalc(); 
                    UpdateLimitBands(dataContainer.CurentPatient.GlukozaZakresDolny, dataContainer.CurentPatient.GlukozaZakresGorny);
                }
                else
                {
                    // With no data the labels are cleared, but the window, scale and bands keep
                    // their earlier values.
                    StartDateLabel = String.Empty;
                    StopDateLabel = String.Empty;
                    MiddleDateLabel = String.Empty;
                }

                // The snapshot lets the task work on the items present now, even if the
                // container's list changes later.
                List<GlucoseData> dataCopy = new List<GlucoseData>();
                dataContainer.PeriodDataContainer.ForEach((item) => dataCopy.Add(item));

                System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    List<ChartData> res = new List<ChartData>();

                    try
                    {
                        foreach (GlucoseData data in dataCopy)
                        {
                            res.Add(new ChartData(data.MeasurementDate, data.Value,
                                String.Format("{0:dd.MM.yyyy HH:mm}\n{1} mg/dl", data.MeasurementDate, data.Value)));
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Write(ex.Message, ex.StackTrace, ex.TargetSite.Name);
                    }

                    return res;
                }).ContinueWith((res) =>
                {
                    try
                    {
                        // No scheduler is given, so ChartDataList is assigned from a pool thread.
                        // A loop error inside the task was already logged, and the partial list is
                        // published.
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
    }
}
