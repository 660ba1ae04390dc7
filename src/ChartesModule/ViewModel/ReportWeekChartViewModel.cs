/*
 * Folds the selected period's glucose readings onto a single week. Each reading keeps its hour and
 * minute but is moved by weekday to a day from 2001-01-01 to 2001-01-07, Monday first, so readings
 * from different weeks overlap. UpdateWeekSeries builds ChartDataList through createDateTime, sets
 * MaxValue and the limit bands, and fills WeekChartAbstract with the seven localized day names.
 * The constructor sets the seven-day axis and runs UpdateWeekSeries on a task that it waits for.
 * UpdateData runs it again after copying the container's date range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ChartesModule.Model;
using DataCotainerModule.Buisness;
using System.Collections.ObjectModel;
using DataCotainerModule.Logger;
using System.Threading.Tasks;

namespace ChartesModule.ViewModel
{
    class ReportWeekChartViewModel : LinearChartsBase
    {

        private ObservableCollection<KeyValuePair<string, int>> _weekChartAgstract;
        /// <summary>
        /// Holds seven day labels, Monday to Sunday, each with a zero value. Its setter raises no
        /// change notification.
        /// </summary>
        public ObservableCollection<KeyValuePair<string, int>> WeekChartAbstract
        {
            get { return _weekChartAgstract; }
            set { _weekChartAgstract = value; }
        }

        DateTime dateStartPeriodAxis;

        public DateTime DateStartPeriodAxis
        {
            get { return dateStartPeriodAxis; }
            set
            {
                dateStartPeriodAxis = value;
                OnPropertyChanged(() => DateStartPeriodAxis);
            }
        }

        DateTime dateStopPeriodAxis;
        public DateTime DateStopPeriodAxis
        {
            get { return dateStopPeriodAxis; }
            set
            {
                dateStopPeriodAxis = value;
                OnPropertyChanged(() => DateStopPeriodAxis);
            }
        }
        public ReportWeekChartViewModel()
        {
            //Interwaly dzienne na znakach
            DateStartPeriodAxis = new DateTime(2001, 1, 1, 0, 0, 0);
            // 2001-01-01 is a Monday, so each axis day's real weekday matches the day number that
            // createDateTime assigns.
            DateStopPeriodAxis = new DateTime(2001, 1, 7, 23, 59, 59);

            var task = Task.Factory.StartNew(() => { UpdateWeekSeries(); });
            task.Wait();
        }
        private void UpdateWeekSeries()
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
                        // The point is placed at the folded week time, but its tooltip text keeps
                        // the real date and value.
                        ChartDataList.Add(new ChartData(createDateTime(item.MeasurementDate), item.Value, String.Format("{0:dd.MM.yyyy HH:mm}\n{1} mg/dl", item.MeasurementDate, item.Value)));
                    }

                    MaxValue = maxValueCalc();

                    UpdateLimitBands(dataContainer.CurentPatient.GlukozaZakresDolny, dataContainer.CurentPatient.GlukozaZakresGorny);
                    updateWeekChartAbstract();
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.Message, ex.StackTrace, ex.TargetSite.Name);
            }
        }
        /// <summary>
        /// Metoda ustawia datę punktu na osi wykresu tygodniowego
        /// </summary>
        private DateTime createDateTime(DateTime date)
        {
            // Monday maps to 1 and Sunday to 7, so the result is the day of the month within the
            // first week of 2001.
            int day = 1;

            switch (date.DayOfWeek)
            {
                case DayOfWeek.Monday:
                    day = 1;
                    break;

                case DayOfWeek.Tuesday:
                    day = 2;
                    break;

                case DayOfWeek.Wednesday:
                    day = 3;
                    break;

                case DayOfWeek.Thursday:
                    day = 4;
                    break;

                case DayOfWeek.Friday:
                    day = 5;
                    break;

                case DayOfWeek.Saturday:
                    day = 6;
                    break;

                case DayOfWeek.Sunday:
                    day = 7;
                    break;

                default:
                    break;
            }

            // Seconds are dropped, so a Wednesday reading at 14:37:20 becomes 2001-01-03 14:37:00.
            return new DateTime(2001, 1, day, date.Hour, date.Minute, 0);
        }
        private void updateWeekChartAbstract()
        {
            WeekChartAbstract = new ObservableCollection<KeyValuePair<string, int>>();
            WeekChartAbstract.Add(new KeyValuePair<string, int>(ChartesModule.Languages.lang_ch.chartsMonday, 0));
            WeekChartAbstract.Add(new KeyValuePair<string, int>(ChartesModule.Languages.lang_ch.chartsTuesday, 0));
            WeekChartAbstract.Add(new KeyValuePair<string, int>(ChartesModule.Languages.lang_ch.chartsWednesday, 0));
            WeekChartAbstract.Add(new KeyValuePair<string, int>(ChartesModule.Languages.lang_ch.chartsThursday, 0));
            WeekChartAbstract.Add(new KeyValuePair<string, int>(ChartesModule.Languages.lang_ch.chartsFriday, 0));
            WeekChartAbstract.Add(new KeyValuePair<string, int>(ChartesModule.Languages.lang_ch.chartsSaturday, 0));
            WeekChartAbstract.Add(new KeyValuePair<string, int>(ChartesModule.Languages.lang_ch.chartsSunday, 0));
        }
        public void UpdateData()
        {
            // The date range is copied from the container here, but UpdateWeekSeries reads only
            // PeriodDataContainer.
            StartDateTime = dataContainer.FromDate;
            StopDateTime = dataContainer.ToDate;
            UpdateWeekSeries();
        }
    }
}
