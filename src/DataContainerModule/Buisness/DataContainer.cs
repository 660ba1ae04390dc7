/*
 * Holds one patient's full list of measurements and derives from it the measurements inside a date
 * window, each labelled with a part of the day. A caller sets CurentPatient, fills
 * GlucodeDataContainer, sets FromDate and ToDate, and then calls NotifyObservales. That call
 * rebuilds PeriodDataContainer and only then tells each registered observer to reload. Changing
 * the dates or lists by themselves notifies nobody.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataCotainerModule.Buisness
{
    public class DataContainer:IDataContainer, ITimeIntervalObservable
    {
        public List<GlucoseData> GlucodeDataContainer { get; set; }//zawiera wszystkie pomiary pacienta bez podziału na przedziały czasowe

        public List<GlucoseData> PeriodDataContainer { get; set; }//zawiera wszysytkie pomiary pacienta z przedzialu 
        //miedzy FormDate a ToDate

        public Patient CurentPatient { get; set; }

        /// <summary>
        /// Observers are called in the order they were added. Adding one observer twice makes it
        /// update twice, and Remove drops only the first match.
        /// </summary>
        private List<ITimeIntervalObservaber> _observaberList { get; set; }

        /// <summary>
        /// Hour boundaries parsed from the patient on each rebuild. Each one marks where the range
        /// after it starts.
        /// </summary>
        private int _night;
        private int _morning;
        private int _afternoon;
        private int _evening;
        
        public DataContainer()
        {
            GlucodeDataContainer = new List<GlucoseData>();
            PeriodDataContainer = new List<GlucoseData>();
            _observaberList = new List<ITimeIntervalObservaber>();
        }

        #region IDataContainer zmienne rozwiazujace problem wstrzykiwania informacji wybranego okresu czasu z bazy danych
        private DateTime _fromDate;
        private DateTime _toDate;

        /// <summary>
        /// Setting either date only stores it; PeriodDataContainer changes only when
        /// NotifyObservales runs.
        /// </summary>
        public DateTime FromDate
        {
            get { return _fromDate; }
            set { _fromDate = value; }
        }

        public DateTime ToDate
        {
            get { return _toDate; }
            set { _toDate = value; }
        }
        #endregion


        public void ClearPeriodDataContainer()
        {
            PeriodDataContainer.Clear();
        }

        public void ClearGlucoseDataContainer()
        {
            GlucodeDataContainer.Clear();
        }

        public void ClearCurrentPaient()
        {
            CurentPatient = null;
        }

        /// <summary>
        /// Starts at Night and tests the four ranges in order, and each later match overwrites the
        /// result. A range whose start is greater than its end wraps past midnight, so it matches
        /// hours at or after the start or before the end. The range [_night, _morning) gives
        /// Morning. With _night 6, _morning 11, _afternoon 17 and _evening 22, hour 8 gives
        /// Morning, hour 23 matches 23 &gt;= 22 and gives Night, and hour 3 matches 3 &lt; 6 and
        /// also gives Night. If two neighbouring boundaries are equal, that range is never chosen.
        /// </summary>
        private DaysIntervals updatePediodsIntervals(int hour)
        {          
            DaysIntervals result = DaysIntervals.Night;
            //noc do poranku
            if (_night < _morning)
            {
                if (hour >= _night && hour < _morning)
                    result = DaysIntervals.Morning;
            }
            if (_night > _morning)
            {
                if (((hour >= _night && hour <= 24) || (hour < _morning && _morning >= 0)))
                    result = DaysIntervals.Morning;
            }
            
            //pornaek do po poludniu
            if (_morning < _afternoon)
            {
                if (hour >= _morning && hour < _afternoon)
                    result = DaysIntervals.Afternoon;
            }
            if (_morning > _afternoon)
            {
                if ((hour >= _morning && hour <= 24) || (hour < _afternoon && _afternoon >= 0))
                    result = DaysIntervals.Afternoon;
            }
            //popoludnie do wieczor
            if (_afternoon < _evening)
            {
                if (hour >= _afternoon && hour < _evening)
                    result = DaysIntervals.Evening;
            }
            if (_afternoon > _evening)
            {
                if ((hour >= _afternoon && hour <= 24) || (hour < _evening && _evening >= 0))
                    result = DaysIntervals.Evening;
            }
            //wieczor na noc
            if (_evening < _night)
            {
                if (hour >= _evening && hour < _night)
                    result = DaysIntervals.Night;
            }
            if (_evening > _night)
            {
                if ((hour >= _evening && hour <= 24) || (hour < _night && _night >= 0))
                    result = DaysIntervals.Night;
            }
            
            return result;
        }

        void UpdatePeriodDataContainer() //wykonywany przy zmianie daty w kontroli daty
        {
            ClearPeriodDataContainer();
            updatePeriodsIntervalsDefinitions();
            // Both date ends are exclusive, so a reading stamped exactly at FromDate or ToDate is
            // dropped. Zero values and values above 850 are skipped, and the rest come out newest
            // first.
            var result = from d in GlucodeDataContainer
                         where d.MeasurementDate > FromDate && d.MeasurementDate < ToDate
                         && d.Value != 0 && d.Value <= 850
                         orderby d.MeasurementDate descending
                         select d;
            foreach (var r in result)
            {
                // Each kept reading becomes a new entry whose MeasurementPeriod comes from its
                // hour; the source list is not modified.
                var item = new GlucoseData();
                item.IdMeasurement = r.IdMeasurement;
                item.MeasurementDate = r.MeasurementDate;
                item.MeasurementPeriod = updatePediodsIntervals(r.MeasurementDate.Hour);
                item.Value = r.Value;
                item.Description = r.Description;
                PeriodDataContainer.Add(item);
            }
                

        }

        /// <summary>
        /// Reads four two-digit numbers at offsets 0, 2, 4 and 6 of PrzedzialyDobowe. CurentPatient
        /// must therefore be set, and the string must hold at least eight parseable characters;
        /// otherwise Substring or Int32.Parse throws and the rebuild stops.
        /// </summary>
        private void updatePeriodsIntervalsDefinitions()
        {
            _night = Int32.Parse(CurentPatient.PrzedzialyDobowe.Substring(0, 2));
            _morning = Int32.Parse(CurentPatient.PrzedzialyDobowe.Substring(2, 2));
            _afternoon = Int32.Parse(CurentPatient.PrzedzialyDobowe.Substring(4, 2));
            _evening = Int32.Parse(CurentPatient.PrzedzialyDobowe.Substring(6, 2));
        }


        public void AddObservable(ITimeIntervalObservaber o)
        {
            _observaberList.Add(o);
        }

        public void RemoveObservable(ITimeIntervalObservaber o)
        {
            _observaberList.Remove(o);
        }

        public void NotifyObservales() //wywoluj po zmianie daty
        {
            // Rebuilding first means that observers reading PeriodDataContainer in UpdateData see
            // the new window.
            UpdatePeriodDataContainer();
            foreach (ITimeIntervalObservaber d in _observaberList)
            {
                d.UpdateData();
            }
        }
    }
}
