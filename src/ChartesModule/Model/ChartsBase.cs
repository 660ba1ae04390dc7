/*
 * Base view model for the glucose charts. It fetches the shared data container once, on
 * construction, and holds the vertical scale (MaxValue), the normal-range band as fractions of
 * that scale, and the reporting window. Subclasses set MaxValue before calling UpdateLimitBands,
 * because the bands are computed from it.
 */
using System;
using DataCotainerModule;
using DataCotainerModule.Buisness;
using DataCotainerModule.InfrastructureMVVM;
using CommonServiceLocator;

namespace ChartesModule.Model
{
    public class ChartsBase : BaseViewModel
    {
        protected IDataContainer dataContainer;
        private double _lowLimit;
        private double topLimit;
        private int _maxValue;
        private DateTime _startDateTime;
        private DateTime _stopDateTime;

        public ChartsBase()
        {
            // The container is resolved here, so the service locator must be configured before any
            // chart view model is constructed.
            dataContainer = ServiceLocator.Current.GetInstance<IDataContainer>();
        }

        public double LowLimit
        {
            get { return _lowLimit; }
            set
            {
                _lowLimit = value;
                OnPropertyChanged(() => LowLimit);
            }
        }

        public double TopLimit
        {
            get { return topLimit; }
            set
            {
                topLimit = value;
                OnPropertyChanged(() => TopLimit);
            }
        }

        public int MaxValue
        {
            get { return _maxValue; }
            set
            {
                _maxValue = value;
                OnPropertyChanged(()=>MaxValue);
            }
        }

        /// <summary>
        /// StartDateTime and StopDateTime raise no change notification, unlike the other
        /// properties.
        /// </summary>
        public DateTime StartDateTime
        {
            get { return _startDateTime; }
            set
            {
                _startDateTime = value;
            }
        }

        public DateTime StopDateTime
        {
            get { return _stopDateTime; }
            set
            {
                _stopDateTime = value;
            }
        }

        /// <summary>
        /// Turns the patient's limits into fractions of MaxValue; with MaxValue 200, limits 70 and
        /// 180 give 0.35 and 0.9.
        /// </summary>
        protected virtual void UpdateLimitBands(int lowLimit, int topLimit)
        {
            LowLimit = ((double)1/MaxValue) * lowLimit;
            TopLimit = ((double) 1/MaxValue)*topLimit;
        }
    }
}
