/*
 * View model that shows glucose statistics for three windows: the period chosen in the shared data
 * container, the last 30 days, and the last 91 days. Each window has eight bindable integers, and
 * every setter raises PropertyChanged even when the value is unchanged. UpdateData runs the three
 * window updates one after another on a worker task and blocks until they finish. The constructor
 * calls it once after registering with the data container. Each update either fills its eight
 * properties from a model's query methods or resets them to zero when there is no data. Exceptions
 * are logged rather than rethrown.
 */
using System;
using System.Linq;
using DataCotainerModule;
using DataCotainerModule.InfrastructureMVVM;
using System.Windows;
using System.Threading.Tasks;
using System.Windows.Media.Animation;
using CommonServiceLocator;
using DataCotainerModule.Buisness;
using StatisticModule.Model;

namespace StatisticModule.ViewModels
{
    /// <summary>
    /// StatisticViewModel class
    /// </summary>
    class StatisticViewModel : BaseViewModel, DataCotainerModule.ITimeIntervalObservaber, Microsoft.Practices.Prism.Regions.INavigationAware
    {
        /// <summary>
        /// Reused for the user-chosen period across calls, with its bounds rewritten on each
        /// update; the two fixed windows build a new model on every call instead.
        /// </summary>
        StatisticModel model = null;
      
        /// <summary>
        /// NumberSamples
        /// </summary>
        private int _numberSamples;

        /// <summary>
        /// These setters are called from the task thread started by UpdateData, not from the thread
        /// that called it.
        /// </summary>
        public int NumberSamples
        {
            get { return _numberSamples; }
            set
            {
                _numberSamples = value;
                OnPropertyChanged(() => NumberSamples);
            }
        }

        /// <summary>
        /// inTheField
        /// </summary>
        private int _inTheField;

        public int InTheField
        {
            get { return _inTheField; }
            set
            {
                _inTheField = value;
                OnPropertyChanged(() => InTheField);
            }
        }


        /// <summary>
        /// _aboveTheRange
        /// </summary>
        private int _aboveTheRange;

        public int AboveTheRange
        {
            get { return _aboveTheRange; }
            set
            {
                _aboveTheRange = value;
                OnPropertyChanged(() => AboveTheRange);
            }
        }


        /// <summary>
        /// Below the range
        /// </summary>
        private int _belowTheRange;

        public int BelowTheRange
        {
            get { return _belowTheRange; }
            set
            {
                _belowTheRange = value;
                OnPropertyChanged(() => BelowTheRange);
            }
        }

        /// <summary>
        /// Hipoglycaemia
        /// </summary>
        private int _hipoglycaemia;
        public int Hipoglycaemia
        {
            get { return _hipoglycaemia; }
            set { _hipoglycaemia = value;
            OnPropertyChanged(() => Hipoglycaemia);
            }
        }
        /// <summary>
        /// Avarge
        /// </summary>
        private int _average;

        public int Average
        {
            get { return _average; }
            set
            {
                _average = value;
                OnPropertyChanged(() => Average);
            }
        }

        /// <summary>
        /// Minimum non-zero reading in the chosen period, or 0 when that period has no data.
        /// </summary>
        private int _lowest;
        public int Lowest
        {
            get { return _lowest; }
            set { _lowest = value;
            OnPropertyChanged(() => Lowest);
            }
        }
        private int _highest;

        public int Highest
        {
            get { return _highest; }
            set { _highest = value;
            OnPropertyChanged(() => Highest);
            }
        }
        //LastMonth period

        /// <summary>
        /// NumberSamples
        /// </summary>
        private int _numberSamplesLastMonth;

        /// <summary>
        /// Last-month group: filled by updateDataLastMonth over the 30 days ending at the moment of
        /// the update.
        /// </summary>
        public int NumberSamplesLastMonth
        {
            get { return _numberSamplesLastMonth; }
            set
            {
                _numberSamplesLastMonth = value;
                OnPropertyChanged(() => NumberSamplesLastMonth);
            }
        }

        /// <summary>
        /// inTheField
        /// </summary>
        private int _inTheFieldLastMonth;

        public int InTheFieldLastMonth
        {
            get { return _inTheFieldLastMonth; }
            set
            {
                _inTheFieldLastMonth = value;
                OnPropertyChanged(() => InTheFieldLastMonth);
            }
        }


        /// <summary>
        /// _aboveTheRange
        /// </summary>
        private int _aboveTheRangeLastMonth;

        public int AboveTheRangeLastMonth
        {
            get { return _aboveTheRangeLastMonth; }
            set
            {
                _aboveTheRangeLastMonth = value;
                OnPropertyChanged(() => AboveTheRangeLastMonth);
            }
        }


        /// <summary>
        /// Below the range
        /// </summary>
        private int _belowTheRangeLastMonth;

        public int BelowTheRangeLastMonth
        {
            get { return _belowTheRangeLastMonth; }
            set
            {
                _belowTheRangeLastMonth = value;
                OnPropertyChanged(() => BelowTheRangeLastMonth);
            }
        }

        /// <summary>
        /// Hipoglycaemia
        /// </summary>
        private int _hipoglycaemiaLastMonth;
        public int HipoglycaemiaLastMonth
        {
            get { return _hipoglycaemiaLastMonth; }
            set
            {
                _hipoglycaemiaLastMonth = value;
                OnPropertyChanged(() => HipoglycaemiaLastMonth);
            }
        }
        /// <summary>
        /// Avarge
        /// </summary>
        private int _averageLastMonth;

        public int AverageLastMonth
        {
            get { return _averageLastMonth; }
            set
            {
                _averageLastMonth = value;
                OnPropertyChanged(() => AverageLastMonth);
            }
        }

        private int _lowestLastMonth;
        public int LowestLastMonth
        {
            get { return _lowestLastMonth; }
            set
            {
                _lowestLastMonth = value;
                OnPropertyChanged(() => LowestLastMonth);
            }
        }
        private int _highestLastMonth;

        public int HighestLastMonth
        {
            get { return _highestLastMonth; }
            set
            {
                _highestLastMonth = value;
                OnPropertyChanged(() => HighestLastMonth);
            }
        }

        //Last three month period

        /// <summary>
        /// NumberSamples
        /// </summary>
        private int _numberSamplesThreeMonth;

        /// <summary>
        /// Three-month group: filled by updateDataThreeMonth over the 91 days ending at the moment
        /// of the update.
        /// </summary>
        public int NumberSamplesThreeMonth
        {
            get { return _numberSamplesThreeMonth; }
            set
            {
                _numberSamplesThreeMonth = value;
                OnPropertyChanged(() => NumberSamplesThreeMonth);
            }
        }

        /// <summary>
        /// inTheField
        /// </summary>
        private int _inTheFieldThreeMonth;

        public int InTheFieldThreeMonth
        {
            get { return _inTheFieldThreeMonth; }
            set
            {
                _inTheFieldThreeMonth = value;
                OnPropertyChanged(() => InTheFieldThreeMonth);
            }
        }


        /// <summary>
        /// _aboveTheRange
        /// </summary>
        private int _aboveTheRangeThreeMonth;

        public int AboveTheRangeThreeMonth
        {
            get { return _aboveTheRangeThreeMonth; }
            set
            {
                _aboveTheRangeThreeMonth = value;
                OnPropertyChanged(() => AboveTheRangeThreeMonth);
            }
        }


        /// <summary>
        /// Below the range
        /// </summary>
        private int _belowTheRangeThreeMonth;

        public int BelowTheRangeThreeMonth
        {
            get { return _belowTheRangeThreeMonth; }
            set
            {
                _belowTheRangeThreeMonth = value;
                OnPropertyChanged(() => BelowTheRangeThreeMonth);
            }
        }

        /// <summary>
        /// Hipoglycaemia
        /// </summary>
        private int _hipoglycaemiaThreeMonth;
        public int HipoglycaemiaThreeMonth
        {
            get { return _hipoglycaemiaThreeMonth; }
            set
            {
                _hipoglycaemiaThreeMonth = value;
                OnPropertyChanged(() => HipoglycaemiaThreeMonth);
            }
        }
        /// <summary>
        /// Avarge
        /// </summary>
        private int _averageThreeMonth;

        public int AverageThreeMonth
        {
            get { return _averageThreeMonth; }
            set
            {
                _averageThreeMonth = value;
                OnPropertyChanged(() => AverageThreeMonth);
            }
        }

        private int _lowestThreeMonth;
        public int LowestThreeMonth
        {
            get { return _lowestThreeMonth; }
            set
            {
                _lowestThreeMonth = value;
                OnPropertyChanged(() => LowestThreeMonth);
            }
        }
        /// <summary>
        /// _highestThreeMonth
        /// </summary>
        private int _highestThreeMonth;

        public int HighestThreeMonth
        {
            get { return _highestThreeMonth; }
            set
            {
                _highestThreeMonth = value;
                OnPropertyChanged(() => HighestThreeMonth);
            }
        }

        /// <summary>
        /// StatisticViewModel constructor
        /// </summary>
        public StatisticViewModel()
        {
            // The model must exist before the next line, because registration goes through
            // model.DataContainer.
            model=new StatisticModel();
            ((ITimeIntervalObservable)model.DataContainer).AddObservable(this);
            // Runs the first computation during construction, and Wait in UpdateData holds the
            // constructor until all three windows are filled.
            UpdateData();
        }
        /// <summary>
        /// Update Data seted by user in this view
        /// </summary>
        private void updateDataPeriods()
        {
            try
            {
                // The bounds are copied into the model on every call, so the latest FromDate and
                // ToDate are picked up before any query runs.
                model.StartIntervalDate = model.DataContainer.FromDate;
                model.StopIntervalDate = model.DataContainer.ToDate;
                // With no period data, all eight values are reset to zero, so the screen does not
                // keep figures from an earlier period.
                if (model.DataContainer.PeriodDataContainer.Any())
                {
                    NumberSamples = model.GetNumberOfSamplesCount();
                    InTheField = model.GetInTheFieldCount();
                    AboveTheRange = model.GetAboveTheRangeCount();
                    BelowTheRange = model.GetBelowTheRangCount();
                    Hipoglycaemia = model.GetHipoglycaemiaCount();
                    Average = model.GetAvargeValue();
                    Lowest = model.GetMinValue();
                    Highest = model.GetMaxValue();
                }
                else
                {
                    NumberSamples = 0;
                    InTheField = 0;
                    AboveTheRange = 0;
                    BelowTheRange = 0;
                    Hipoglycaemia = 0;
                    Average = 0;
                    Lowest = 0;
                    Highest = 0;
                }
            }
            catch (Exception ex)
            {
                // Logging swallows the failure, leaving partial results: if GetAvargeValue throws,
                // the three counts before it hold new values while Average, Lowest and Highest
                // keep their old ones.
                DataCotainerModule.Logger.Logger.Write(ex.Message, ex.StackTrace, ex.TargetSite.Name);                
            }    
        }
        /// <summary>
        /// Update data in view for Last One Month Period
        /// </summary>
        private void updateDataLastMonth()
        {
            try
            {
                // A fresh model per call carries this window's bounds, so the user-period model's
                // bounds are left untouched.
                StatisticStaticPeriodsModel periodModel = new StatisticStaticPeriodsModel();

                periodModel.StopIntervalDate = DateTime.Now;//last date in period
                TimeSpan month = new TimeSpan(30, 00, 00, 00);//30 dana
                // If the update runs on the 31st at 12:00, the window opens on the 1st at 12:00;
                // the strict comparisons exclude readings at exactly either instant.
                periodModel.StartIntervalDate = periodModel.StopIntervalDate - month;//first date in last period

                // Uses the same strict window as the model methods, so the queries run only when
                // the window holds at least one measurement, and zeros are shown otherwise.
                if (periodModel.DataContainer.GlucodeDataContainer.Where(d => d.MeasurementDate > periodModel.StartIntervalDate && d.MeasurementDate < periodModel.StopIntervalDate).Any())
                { 
                    
                    NumberSamplesLastMonth = periodModel.GetNumberOfSamplesCount();
                    InTheFieldLastMonth = periodModel.GetInTheFieldCount();
                    AboveTheRangeLastMonth = periodModel.GetAboveTheRangeCount();
                    BelowTheRangeLastMonth = periodModel.GetBelowTheRangCount();
                    HipoglycaemiaLastMonth = periodModel.GetHipoglycaemiaCount();
                    AverageLastMonth = periodModel.GetAvargeValue();
                    LowestLastMonth = periodModel.GetMinValue();
                    HighestLastMonth = periodModel.GetMaxValue();

                }
                else
                {
                    NumberSamplesLastMonth = 0;
                    InTheFieldLastMonth = 0;
                    AboveTheRangeLastMonth = 0;
                    BelowTheRangeLastMonth = 0;
                    HipoglycaemiaLastMonth = 0;
                    AverageLastMonth = 0;
                    LowestLastMonth = 0;
                    HighestLastMonth = 0;
                }
            }
            catch (Exception ex)
            {
                // Same partial-update behaviour as the period update: properties assigned before
                // the failing call keep their new values.
                DataCotainerModule.Logger.Logger.Write(ex.Message, ex.StackTrace, ex.TargetSite.Name);
            }    
        }
        /// <summary>
        /// Update data in view for Last Three Months Period
        /// </summary>
        private void updateDataThreeMonth()
        {
            try
            {
                StatisticStaticPeriodsModel periodModel = new StatisticStaticPeriodsModel();

                periodModel.StopIntervalDate = DateTime.Now;//last date in period
                TimeSpan threeMonths = new TimeSpan(91, 00, 00, 00);//last 91 dana
                // A reference time of 10:00 on a given day gives a start 91 days earlier at 10:00,
                // which roughly covers three calendar months.
                periodModel.StartIntervalDate = periodModel.StopIntervalDate - threeMonths;//first date in last period
                // Same guard as the last-month update, applied to the 91-day window.
                if (periodModel.DataContainer.GlucodeDataContainer.Where(d => d.MeasurementDate > periodModel.StartIntervalDate && d.MeasurementDate < periodModel.StopIntervalDate).Any())
                {
                    NumberSamplesThreeMonth = periodModel.GetNumberOfSamplesCount();
                    InTheFieldThreeMonth = periodModel.GetInTheFieldCount();
                    AboveTheRangeThreeMonth = periodModel.GetAboveTheRangeCount();
                    BelowTheRangeThreeMonth = periodModel.GetBelowTheRangCount();
                    HipoglycaemiaThreeMonth = periodModel.GetHipoglycaemiaCount();
                    AverageThreeMonth = periodModel.GetAvargeValue();
                    LowestThreeMonth = periodModel.GetMinValue();
                    HighestThreeMonth = periodModel.GetMaxValue();
                }
                else
                {
                    NumberSamplesThreeMonth = 0;
                    InTheFieldThreeMonth = 0;
                    AboveTheRangeThreeMonth = 0;
                    BelowTheRangeThreeMonth = 0;
                    HipoglycaemiaThreeMonth = 0;
                    AverageThreeMonth = 0;
                    LowestThreeMonth = 0;
                    HighestThreeMonth = 0;
                }
            }
            catch (Exception ex)
            {
                // Any failure here is logged and swallowed, so UpdateData still returns normally.
                DataCotainerModule.Logger.Logger.Write(ex.Message, ex.StackTrace, ex.TargetSite.Name);
            }    
        }

        /// <summary>
        /// Update data in view
        /// </summary>
        public void UpdateData()
        {
            //Applay data form Period
            Task.Factory.StartNew(() =>
                { 
                // The three updates run in this order on one worker task. Each catches its own
                // exceptions, so a failure in one does not stop the next, and the Wait below never
                // sees an error from them.
                updateDataPeriods();
                //Applay data form last one month
                updateDataLastMonth();
                //Applay data from last three  month
                updateDataThreeMonth();
                }).Wait();   
        }


        #region implementing INavigationAware:
        
        /// <summary>
        /// IsNavigationTarget
        /// </summary>
        /// <param name="navigationContext"></param>
        /// <returns></returns>
        public bool IsNavigationTarget(Microsoft.Practices.Prism.Regions.NavigationContext navigationContext)
        {
                // Returning false tells Prism region navigation not to reuse the existing view for
                // a navigation request, so a new view is created each time.
                return false;
        }
        /// <summary>
        /// OnNavigatedFrom implementation
        /// </summary>
        /// <param name="navigationContext">The navigation context.</param>
        public void OnNavigatedFrom(Microsoft.Practices.Prism.Regions.NavigationContext navigationContext)
        {
            
        }

        /// <summary>
        /// OnNavigatedTo implementation
        /// </summary>
        /// <param name="navigationContext"></param>
        public void OnNavigatedTo(Microsoft.Practices.Prism.Regions.NavigationContext navigationContext)
        {
           
        }

        #endregion 


    }
}
