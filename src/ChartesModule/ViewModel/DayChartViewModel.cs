/*
 * Folds glucose readings onto a dummy four-day axis, 1 to 4 January 2001, where each day stands
 * for one part of the patient's day (night, morning, afternoon, evening) stretched to 24 hours.
 * The patient's PrzedzialyDobowe string holds four two-digit hours. updatePeriodsDefinitions turns
 * them into boundaries and part lengths, which convertPeriodToDate and getHour use to rescale each
 * reading's hour. UpdateData acts only while the day chart is selected; it builds the points on a
 * pool task from a snapshot and publishes them in a continuation.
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
using CommonServiceLocator;

namespace ChartesModule.ViewModel
{
    public class DayChartViewModel : LinearChartsObservaberBase
    {
        private int _night;
        private int _morning;
        private int _afternoon;
        private int _evening;
        private int _nightIntervalHour;
        private int _morningIntervalHour;
        private int _afternoonIntervalHour;
        private int _eveningIntervalHour;

        private ObservableCollection<KeyValuePair<string, int>> _dayChartAgstract;
        private DateTime _startPeriodAxis;
        private DateTime _stopPeriodAxis;

        /// <summary>
        /// The axis spans exactly the four dummy days and is set before the first UpdateData.
        /// </summary>
        public DayChartViewModel()
        {
            StartPeriodAxis = new DateTime(2001, 1, 1, 0, 0, 0);
            StopPeriodAxis = new DateTime(2001, 1, 4, 23, 59, 59);
            UpdateData();
        }

        public sealed override void UpdateData()
        {
            if (chartsUpdateObservable.SelectedChart == ChartsViewDefinition.DayChart)
            {
                StartDateTime = dataContainer.FromDate;
                StopDateTime = dataContainer.ToDate;

                // Scale, bands and legend are refreshed only when there is period data. With none,
                // earlier values stay and the series below becomes empty.
                if (dataContainer.PeriodDataContainer.Any())
                {
                    MaxValue = maxValueCalc();
                    UpdateLimitBands(dataContainer.CurentPatient.GlukozaZakresDolny, dataContainer.CurentPatient.GlukozaZakresGorny);
                    updateDayAbstractSeries();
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
                        // Boundaries are parsed inside the task, just before the loop that needs
                        // them. A parse or conversion error stops the loop, and the points built
                        // so far are still returned.
                        updatePeriodsDefinitions();
                        foreach (GlucoseData data in dataCopy)
                        {
                            res.Add(new ChartData(convertPeriodToDate(data.MeasurementPeriod, data.MeasurementDate),
                                data.Value,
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
                        // No scheduler is given, so this also runs on a pool thread. Result throws
                        // only if the task itself faulted, and that is logged.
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

        /// <summary>
        /// The data argument only decides whether anything is built. The points come from the
        /// container's period data and are added one by one to a fresh collection.
        /// </summary>
        private void updateDaySeries(List<GlucoseData> data)
        {
            ChartDataList = new ObservableCollection<ChartData>();
            if (data.Any())
            {
                updatePeriodsDefinitions();
                foreach (GlucoseData glucoseData in dataContainer.PeriodDataContainer)
                {
                    ChartDataList.Add(new ChartData(convertPeriodToDate(glucoseData.MeasurementPeriod, glucoseData.MeasurementDate), 
                                                    glucoseData.Value,
                                                    String.Format("{0:dd.MM.yyyy HH:mm}\n{1} mg/dl", glucoseData.MeasurementDate, glucoseData.Value)));
                }
            }
        }

        private void updateDayAbstractSeries()
        {
            // Four zero-valued legend entries whose labels show each part's hour range. The night
            // label runs from the hour at offset 6 to the one at offset 0, matching the boundaries
            // getHour uses. The string needs at least eight characters, and this call is outside
            // any try.
            DayChartAbstract = new ObservableCollection<KeyValuePair<string, int>>();
            
            DayChartAbstract.Add(new KeyValuePair<string, int>(string.Format("{2} {0}-{1}", dataContainer.CurentPatient.PrzedzialyDobowe.Substring(6, 2), dataContainer.CurentPatient.PrzedzialyDobowe.Substring(0, 2), lang_ch.chartsNight), 0));
            DayChartAbstract.Add(new KeyValuePair<string, int>(string.Format("{2} {0}-{1}", dataContainer.CurentPatient.PrzedzialyDobowe.Substring(0, 2), dataContainer.CurentPatient.PrzedzialyDobowe.Substring(2, 2), lang_ch.chartsMorning), 0));
            DayChartAbstract.Add(new KeyValuePair<string, int>(string.Format("{2} {0}-{1}", dataContainer.CurentPatient.PrzedzialyDobowe.Substring(2, 2), dataContainer.CurentPatient.PrzedzialyDobowe.Substring(4, 2), lang_ch.chartsAfternoon), 0));
            DayChartAbstract.Add(new KeyValuePair<string, int>(string.Format("{2} {0}-{1}", dataContainer.CurentPatient.PrzedzialyDobowe.Substring(4, 2), dataContainer.CurentPatient.PrzedzialyDobowe.Substring(6, 2), lang_ch.chartsEvening), 0));
        }

        /// <summary>
        /// The part of day picks the dummy date (night 1st, morning 2nd, afternoon 3rd, evening
        /// 4th) and the boundaries; minutes are kept unscaled. An hour outside 0–23, or a period
        /// matching none of the four, leaves the default DateTime.
        /// </summary>
        private DateTime convertPeriodToDate(DaysIntervals period, DateTime dateMeasuement)
        {  
            DateTime result = new DateTime();
            try
            {
                if (period == DaysIntervals.Night)
                {
                    int hour = getHour(_evening, _night, _nightIntervalHour, dateMeasuement.Hour);
                    result = new DateTime(2001, 1, 1, hour, dateMeasuement.Minute, 0);
                }
                if (period == DaysIntervals.Morning)
                {
                    int hour = getHour(_night, _morning, _morningIntervalHour, dateMeasuement.Hour);
                    result = new DateTime(2001, 1, 2, hour, dateMeasuement.Minute, 0);
                }
                if (period == DaysIntervals.Afternoon)
                {
                    int hour = getHour(_morning, _afternoon, _afternoonIntervalHour, dateMeasuement.Hour);
                    result = new DateTime(2001, 1, 3, hour, dateMeasuement.Minute, 0);
                }
                if (period == DaysIntervals.Evening)
                {
                    int hour = getHour(_afternoon, _evening, _eveningIntervalHour, dateMeasuement.Hour);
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
        /// Scales the offset from the part's start by 24 / length, using integer division. With
        /// boundaries 06,12,18,22, a morning reading at 9 gives (9−6)·(24/6)=12. A night reading at
        /// 1 crosses midnight (start 22 ≥ stop 6), so it gives (24+1−22)·(24/8)=9. A 5-hour part
        /// scales by 4.
        /// </summary>
        private int getHour(int startPeriod, int stopPeriod, int intervalHour, int hour)
        {
            if (startPeriod >= stopPeriod)
            {
                if (startPeriod > hour)
                {
                    return (24 + hour - startPeriod)*(24/intervalHour);
                }
                return (hour - startPeriod) * (24 / intervalHour);
            }
            return (hour - startPeriod) * (24 / intervalHour);
        }

        /// <summary>
        /// Each parsed hour ends the part it is named for and starts the next; night runs from the
        /// evening value to the night value. Lengths wrap past midnight, and equal boundaries give
        /// 24, so for hours 0–23 each length lies between 1 and 24.
        /// </summary>
        private void updatePeriodsDefinitions()
        {
            _night = int.Parse(dataContainer.CurentPatient.PrzedzialyDobowe.Substring(0, 2));
            _morning = int.Parse(dataContainer.CurentPatient.PrzedzialyDobowe.Substring(2, 2));
            _afternoon = int.Parse(dataContainer.CurentPatient.PrzedzialyDobowe.Substring(4, 2));
            _evening = int.Parse(dataContainer.CurentPatient.PrzedzialyDobowe.Substring(6, 2));

            _morningIntervalHour = _night < _morning ? _morning - _night : _morning + 24 - _night;
            _afternoonIntervalHour = _morning < _afternoon ? _afternoon - _morning : _afternoon + 24 - _morning;
            _eveningIntervalHour = _afternoon < _evening ? _evening - _afternoon : _evening + 24 - _afternoon;
            _nightIntervalHour = _evening < _night ? _night - _evening : _night + 24 - _evening;
        }

        public ObservableCollection<KeyValuePair<string, int>> DayChartAbstract
        {
            get { return _dayChartAgstract; }
            set
            {
                _dayChartAgstract = value;
                OnPropertyChanged(() => DayChartAbstract);
            }
        }

        public DateTime StartPeriodAxis
        {
            get { return _startPeriodAxis; }
            set
            {
                _startPeriodAxis = value;
                OnPropertyChanged(()=>StartPeriodAxis);
            }
        }

        public DateTime StopPeriodAxis
        {
            get { return _stopPeriodAxis; }
            set
            {
                _stopPeriodAxis = value;
                OnPropertyChanged(() => StopPeriodAxis);
            }
        }
    }
}
