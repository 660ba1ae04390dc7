/*
 * Plots the selected period's glucose readings on a real date axis and sets three date labels for
 * it. UpdateData widens the axis to whole days, from midnight of the first reading's day to
 * 23:59:59 of the last reading's day. It then sets the start, middle and stop labels and calls
 * UpdateLineChartData, which fills ChartDataList, MaxValue and the limit bands. The constructor
 * runs UpdateData on a task and waits for it.
 */
using System;
using System.Linq;
using ChartesModule.Model;
using DataCotainerModule.Buisness;
using System.Collections.ObjectModel;
using DataCotainerModule.Logger;
using System.Threading.Tasks;

namespace ChartesModule.ViewModel
{
    public class ReportLineChartViewModel : LinearChartsBase
    {
        /// <summary>
        /// These labels use the dd.MM.yyyy format and are set to empty strings when the period has
        /// no readings.
        /// </summary>
        string _startDateLabel;
        public string StartDateLabel
        {
            get { return _startDateLabel; }
            set
            {
                _startDateLabel = value;
                OnPropertyChanged(() => StartDateLabel);
            }
        }

        string _stopDateLabel;
        public string StopDateLabel
        {
            get { return _stopDateLabel; }
            set
            {
                _stopDateLabel = value;
                OnPropertyChanged(() => StopDateLabel);
            }
        }

        string _middleDateLabel;
        public string MiddleDateLabel
        {
            get { return _middleDateLabel; }
            set
            {
                _middleDateLabel = value;
                OnPropertyChanged(() => MiddleDateLabel);
            }
        }

        public ReportLineChartViewModel()
        {
            var task = Task.Factory.StartNew(() => { UpdateData(); });
            task.Wait();
        }
        public void UpdateLineChartData()
        {
            try
            {
                // ChartDataList is set to null first, so it stays null when the period has no
                // readings.
                ChartDataList = null;

                if (dataContainer.PeriodDataContainer.Any())
                {
                    ChartDataList = new ObservableCollection<ChartData>();
                    foreach (GlucoseData item in dataContainer.PeriodDataContainer.ToList())
                    {
                        // Points keep their real measurement time, unlike the day and week charts,
                        // which remap it.
                        ChartDataList.Add(new ChartData(item.MeasurementDate, item.Value, String.Format("{0:dd.MM.yyyy HH:mm}\n{1} mg/dl", item.MeasurementDate, item.Value)));
                    }
                    MaxValue = maxValueCalc();

                    UpdateLimitBands(dataContainer.CurentPatient.GlukozaZakresDolny, dataContainer.CurentPatient.GlukozaZakresGorny);
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.Message, ex.StackTrace, ex.TargetSite.Name);
            }
        }
        public void UpdateData()
        {

            if (dataContainer.PeriodDataContainer.Any())
            {
                StartDateTime = dataContainer.FromDate;
                StopDateTime = dataContainer.ToDate;

                DateTime tempStart = dataContainer.PeriodDataContainer.Min(s => s.MeasurementDate);
                DateTime tempStop = dataContainer.PeriodDataContainer.Max(s => s.MeasurementDate);

                // Readings from day 2 at 08:15 to day 5 at 19:40 give an axis running from day 2
                // 00:00:00 to day 5 23:59:59.
                StartDateTime = new DateTime(tempStart.Year, tempStart.Month, tempStart.Day, 0, 0, 0);
                StopDateTime = new DateTime(tempStop.Year, tempStop.Month, tempStop.Day, 23, 59, 59);

                StartDateLabel = String.Format("{0:dd.MM.yyyy}", StartDateTime);
                StopDateLabel = String.Format("{0:dd.MM.yyyy}", StopDateTime);

                // The middle label marks half the span back from the stop. For the axis above,
                // that is day 3 at 23:59:59.5, which is labelled as day 3.
                TimeSpan diff = StopDateTime - StartDateTime;
                TimeSpan halfDiff = new TimeSpan(diff.Ticks / 2);

                MiddleDateLabel = String.Format("{0:dd.MM.yyyy}", StopDateTime - halfDiff);

                if (dataContainer.GlucodeDataContainer != null)
                {
                    // This runs only when GlucodeDataContainer is not null, although the points
                    // themselves come from PeriodDataContainer.
                    UpdateLineChartData();
                }
            }
            else
            {
                // Only the labels are cleared here. ChartDataList keeps whatever value it had
                // before.
                StartDateLabel = String.Empty;
                StopDateLabel = String.Empty;
                MiddleDateLabel = String.Empty;
            }
        }
    }
}
