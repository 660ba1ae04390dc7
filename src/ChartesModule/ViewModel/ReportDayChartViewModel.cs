/*
 * Lays the selected period's glucose readings out on a four-day axis, one axis day for each part
 * of the day. Each reading's period picks a day from 2001-01-01 to 2001-01-04, and its hour within
 * that period is stretched across that whole day. The patient's PrzedzialyDobowe string holds four
 * two-digit hours, the ends of night, morning, afternoon and evening at offsets 0, 2, 4 and 6.
 * updateDaySeries parses them first, then converts every reading, and finally builds the
 * DayChartAbstract labels. The constructor runs UpdateData on a task and waits for it.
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
    public class ReportDayChartViewModel : LinearChartsBase
    {

        /// <summary>
        /// Each of these holds the hour at which its period ends, which is also the hour the next
        /// period starts. Night runs from _evening to _night.
        /// </summary>
        int _night;
        int _morning;
        int _afternoon;
        int _evening;


        /// <summary>
        /// These are period lengths in hours, from 1 to 24 once they are set. They stay 0 until
        /// updatePeriodsDefinitions runs, so getHour must not run before it or it would divide by
        /// zero.
        /// </summary>
        int _nightIntervalHour = 0;
        int _morningIntervalHour = 0;
        int _afternoonIntervalHour = 0;
        int _eveningIntervalHour = 0;

        ObservableCollection<KeyValuePair<string, int>> _dayChartAgstract;
        /// <summary>
        /// Holds four labels, each with a zero value. Its setter raises no change notification.
        /// </summary>
        public ObservableCollection<KeyValuePair<string, int>> DayChartAbstract
        {
            get { return _dayChartAgstract; }
            set { _dayChartAgstract = value; }
        }        

        DateTime _startPeriodAxis;
        public DateTime StartPeriodAxis
        {
            get { return _startPeriodAxis; }
            set
            {
                _startPeriodAxis = value;
                OnPropertyChanged(() => StartPeriodAxis);
            }
        }

        DateTime _stopPeriodAxis;
        public DateTime StopPeriodAxis
        {
            get { return _stopPeriodAxis; }
            set
            {
                _stopPeriodAxis = value;
                OnPropertyChanged(() => StopPeriodAxis);
            }
        }
        public ReportDayChartViewModel()
        {
            //Interwaly dzienne na znakach
            StartPeriodAxis = new DateTime(2001, 1, 1, 0, 0, 0);
            // The axis covers four whole days, in the order night, morning, afternoon, evening.
            StopPeriodAxis = new DateTime(2001, 1, 4, 23, 59, 59);

            var task = Task.Factory.StartNew(() => { UpdateData(); });
            task.Wait();
        }
        private void updateDaySeries()
        {
            try
            {
                // ChartDataList stays null when the period has no readings.
                ChartDataList = null;
                
                if (dataContainer.PeriodDataContainer.Any())
                {
                    //ustawiamy parametry
                    updatePeriodsDefinitions();

                    ChartDataList = new ObservableCollection<ChartData>();
                    // Iterates over a ToList snapshot of the container.
                    foreach (GlucoseData item in dataContainer.PeriodDataContainer.ToList())
                    {
                        // The point sits at the mapped axis time, but its tooltip text shows the
                        // real measurement date and value.
                        ChartDataList.Add(new ChartData(convertPeriodToDate(item.MeasurementPeriod, item.MeasurementDate), item.Value, String.Format("{0:dd.MM.yyyy HH:mm}\n{1} mg/dl", item.MeasurementDate, item.Value)));
                    }

                    MaxValue = maxValueCalc();

                    UpdateLimitBands(dataContainer.CurentPatient.GlukozaZakresDolny, dataContainer.CurentPatient.GlukozaZakresGorny);
                    updateDayAbstractSeries();
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.Message, ex.StackTrace, ex.TargetSite.Name);
            }
        }
        private void updateDayAbstractSeries()
        {
            DayChartAbstract = new ObservableCollection<KeyValuePair<string, int>>();
            // With PrzedzialyDobowe "06121822", the labels read night 22-06, morning 06-12,
            // afternoon 12-18 and evening 18-22.
            DayChartAbstract.Add(new KeyValuePair<string, int>(String.Format("{2} {0}-{1}", dataContainer.CurentPatient.PrzedzialyDobowe.Substring(6, 2), dataContainer.CurentPatient.PrzedzialyDobowe.Substring(0, 2),ChartesModule.Languages.lang_ch.chartsNight), 0));
            DayChartAbstract.Add(new KeyValuePair<string, int>(String.Format("{2} {0}-{1}", dataContainer.CurentPatient.PrzedzialyDobowe.Substring(0, 2), dataContainer.CurentPatient.PrzedzialyDobowe.Substring(2, 2), ChartesModule.Languages.lang_ch.chartsMorning), 0));
            DayChartAbstract.Add(new KeyValuePair<string, int>(String.Format("{2} {0}-{1}", dataContainer.CurentPatient.PrzedzialyDobowe.Substring(2, 2), dataContainer.CurentPatient.PrzedzialyDobowe.Substring(4, 2), ChartesModule.Languages.lang_ch.chartsAfternoon), 0));
            DayChartAbstract.Add(new KeyValuePair<string, int>(String.Format("{2} {0}-{1}", dataContainer.CurentPatient.PrzedzialyDobowe.Substring(4, 2), dataContainer.CurentPatient.PrzedzialyDobowe.Substring(6, 2), ChartesModule.Languages.lang_ch.chartsEvening), 0));

        }
        private DateTime convertPeriodToDate(DaysIntervals period, DateTime dateMeasuement)
        {
            DateTime result = new DateTime();
            try
            {
                // A period that matches none of the four branches leaves result as the default
                // DateTime.
                if (period == DaysIntervals.Night)
                {
                    // An hour of 24 or more makes the DateTime constructor throw. The catch below
                    // then logs it and returns the default DateTime.
                    var hour = getHour(_evening, _night, _nightIntervalHour, dateMeasuement.Hour);
                    result = new DateTime(2001, 1, 1, hour, dateMeasuement.Minute, 0);
                }
                if (period == DaysIntervals.Morning)
                {
                    var hour = getHour(_night, _morning, _morningIntervalHour, dateMeasuement.Hour);
                    result = new DateTime(2001, 1, 2, hour, dateMeasuement.Minute, 0);
                }
                if (period == DaysIntervals.Afternoon)
                {
                    var hour = getHour(_morning, _afternoon, _afternoonIntervalHour, dateMeasuement.Hour);
                    result = new DateTime(2001, 1, 3, hour, dateMeasuement.Minute, 0);
                }
                if (period == DaysIntervals.Evening)
                {
                    var hour = getHour(_afternoon, _evening, _eveningIntervalHour, dateMeasuement.Hour);
                    result = new DateTime(2001, 1, 4, hour, dateMeasuement.Minute, 0);
                }
            }
            catch (Exception ex)
            {
                Logger.Write(ex.Message, ex.StackTrace, ex.TargetSite.Name);
            }
            return result;
        }
        /// <summary>
        /// Scales the hours elapsed since startPeriod by 24 / intervalHour, using integer division.
        /// For a morning from 6 to 12, the length is 6 and the factor is 4, so a reading at 9 maps
        /// to (9-6)*4 = 12, noon of the axis day. When the length does not divide 24 evenly, the
        /// factor is truncated and the period does not reach the end of the day.
        /// </summary>
        private int getHour(int startPeriod, int stopPeriod, int intervalHour, int hour)
        {

            if (startPeriod < stopPeriod)
            {
                return (hour - startPeriod) * (24 / intervalHour);
            }
            else
            {
                // This handles a period that wraps past midnight. For a night from 22 to 6 (length
                // 8, factor 3), a reading at 2 maps to (24+2-22)*3 = 12, and a reading at 23 maps
                // to (23-22)*3 = 3.
                if (startPeriod > hour)
                {
                    return (24 + hour - startPeriod) * (24 / intervalHour);
                }
                else
                {
                    return (hour - startPeriod) * (24 / intervalHour);
                }
            }
        }
        private void updatePeriodsDefinitions()
        {
            // Substring and int.Parse throw if the string is shorter than 8 characters or not
            // numeric. The exception is caught and logged in updateDaySeries.
            _night = int.Parse(dataContainer.CurentPatient.PrzedzialyDobowe.Substring(0, 2));
            _morning = int.Parse(dataContainer.CurentPatient.PrzedzialyDobowe.Substring(2, 2));
            _afternoon = int.Parse(dataContainer.CurentPatient.PrzedzialyDobowe.Substring(4, 2));
            _evening = int.Parse(dataContainer.CurentPatient.PrzedzialyDobowe.Substring(6, 2));
            // Each length wraps past midnight when the end hour is not greater than the start
            // hour. For night 22 to 6, that gives 6 + 24 - 22 = 8. Equal hours give 24.
            _morningIntervalHour = _night < _morning ? _morning - _night : _morning + 24 - _night;
            _afternoonIntervalHour = _morning < _afternoon ? _afternoon - _morning : _afternoon + 24 - _morning;
            _eveningIntervalHour = _afternoon < _evening ? _evening - _afternoon : _evening + 24 - _afternoon;
            _nightIntervalHour = _evening < _night ? _night - _evening : _night + 24 - _evening;

        }
        public void UpdateData()
        {
            // The date range is copied from the container here, but the series itself is built
            // only from PeriodDataContainer.
            StartDateTime = dataContainer.FromDate;
            StopDateTime = dataContainer.ToDate;
            updateDaySeries();
        }
    }
}
