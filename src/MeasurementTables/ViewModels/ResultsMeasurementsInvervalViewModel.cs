namespace MeasurementTables.ViewModels
{
    using DataCotainerModule;
    using DataCotainerModule.InfrastructureMVVM;
    using System;
    using CommonServiceLocator;
    using System.Collections.Generic;

	/// <summary>
	/// Klasa zawierająca logikę widoku <see cref="MeasurementTables.Views.ResultsMeasurementsIntervalView"/> przedziału interwałowego
	/// </summary>
    internal class ResultsMeasurementsInvervalViewModel : BaseViewModel, IStartedSettingsObservaber
    {
        #region Public classes        
		/// <summary>
		/// Zdefiniowane interwały, które możliwe są do ustawienia w widoku
		/// </summary>
        public enum DateIntervalsDefine
        {
			/// <summary>
			/// Dawa tygodnie
			/// </summary>
            TwoWeeks,
			/// <summary>
			/// Miesiąc
			/// </summary>
            LastMonth,
			/// <summary>
			/// Dwa miesiące
			/// </summary>
            TwoMonths,
			/// <summary>
			/// Trzy miesiące
			/// </summary>
            ThreeMonth,
			/// <summary>
			/// pół roku
			/// </summary>
            HalfYear,
			/// <summary>
			/// Wartości z ostatniej wizyty
			/// </summary>
			LastVisit,
			/// <summary>
			/// manualnie wybierany przyzział interwałowy daty
			/// </summary>
			Manual
        }
        #endregion


        #region Private properties
        /// <summary>
        /// Słownik przechowujący informację o dacie i zastosowanym filtrze przenoszący wartość TimeSpan
        /// </summary>
        private Dictionary<DateIntervalsDefine, TimeSpan> DateIntervalDictionary;
        /// <summary>
        /// Access to modified data privider interface
        /// </summary>
        private ITimeIntervalObservable accessToObservable;
        /// <summary>
        /// IDataContainer - częśc modelu z danymi
        /// </summary>
        private IDataContainer dataContainer;
        /// <summary>
        /// Interfejs dostarczyciela powiadomień o zmianie kończących ładowanie strony typu PageLoad
        /// </summary>
        private IStartedSettingsObservable startedSettingsObservable;
        #endregion
        #region Public properties

		private DateTime _startintervalDate;
		/// <summary>
		/// Czasowa dolna granica przedziału interwałowego typu <see cref="System.DateTime"/>
		/// </summary>
		public DateTime StartIntervalDate
		{
			get { return _startintervalDate; }
			set
			{
				// Truncated to midnight and pushed into the shared container. Observers are
				// notified here only in manual mode; preset intervals notify once in
				// UpdateDateInterval.
				_startintervalDate = new DateTime(value.Year, value.Month, value.Day, 0, 0, 0);
				accessToObservable.FromDate = _startintervalDate;
				if (_dataPickerIsEnabled)
				{
					accessToObservable.NotifyObservales();
				}
				OnPropertyChanged(() => StartIntervalDate);
			}
		}

		private DateTime _stopIntervalDate;
		/// <summary>
		/// Czasowa górna granica przedziału interwałowego typu <see cref="System.DateTime"/>
		/// </summary>
		public DateTime StopIntervalDate
		{
			get { return _stopIntervalDate; }
			set
			{
				// The stop bound covers the whole day up to 23:59:59 and is written to the shared
				// container.
				_stopIntervalDate = new DateTime(value.Year, value.Month, value.Day, 23, 59, 59);
				accessToObservable.ToDate = _stopIntervalDate;
				if (_dataPickerIsEnabled)
				{
					accessToObservable.NotifyObservales();
				}
				OnPropertyChanged(() => StopIntervalDate);
			}
		}
		private TimeSpan _dateInterval;
		/// <summary>
		/// Wartość różnicy pomiędzy wartością dolnej i górnej granicy typu <see cref="System.TimeSpan"/> 
		/// </summary>
		public TimeSpan DateInterval
		{
			get { return _dateInterval; }
			set { _dateInterval = value; }
		}

		private bool _twoWeek;
		/// <summary>
		/// Indykator obecności widoku interwału dwu tygodni
		/// </summary>
		public bool TwotWeek
		{
			get { return _twoWeek; }
			set
			{
				_twoWeek = value;
				// Only true recomputes the interval; setting false just stores the flag.
				if(value==true)
				{
					UpdateDateInterval(DateIntervalsDefine.TwoWeeks);
				}
				OnPropertyChanged(() => TwotWeek);
			}
		}
		private bool _lastMonth;
		/// <summary>
		/// Indykator obecności widoku interwału miesiąca
		/// </summary>
		public bool LastMonth
		{
			get { return _lastMonth; }
			set
			{
				_lastMonth = value;
				if (value == true)
				{
					UpdateDateInterval(DateIntervalsDefine.LastMonth);
				}
				OnPropertyChanged(() => LastMonth);
			}
		}

		private bool _twoMonth;
		/// <summary>
		/// Indykator obecności widoku interwału 2 miesięcy
		/// </summary>
		public bool TwoMonth
		{
			get { return _twoMonth; }
			set
			{
				_twoMonth = value;
				if (value == true)
				{
					UpdateDateInterval(DateIntervalsDefine.TwoMonths);
				}
				OnPropertyChanged(() => TwoMonth);
			}
		}

		private bool _threeMonth;
		/// <summary>
		/// Indykator obecności widoku wiedzu interwału 3 miesięcy
		/// </summary>
		public bool ThreeMonth
		{
			get { return _threeMonth; }
			set
			{
				_threeMonth = value;
				if (value == true)
				{
					UpdateDateInterval(DateIntervalsDefine.ThreeMonth);
				}
				OnPropertyChanged(() => ThreeMonth);
			}
		}

		private bool _halfYear;
		/// <summary>
		/// Indykator obecność widoku interwału półrocznego
		/// </summary>
		public bool HalfYear
		{
			get { return _halfYear; }
			set
			{
				_halfYear = value;
				if (value == true)
				{
					UpdateDateInterval(DateIntervalsDefine.HalfYear);
				}
				OnPropertyChanged(() => HalfYear);
			}
		}

		private bool _manual;
		/// <summary>
		/// Indykator obecności widoku interwału do manualnego dobierania wartości
		/// </summary>
        public bool Manual
		{
			get { return _manual; }
			set
			{
				// Manual mode enables the date pickers, which makes each date setter notify
				// observers. The interval itself is not recomputed here.
				_manual = value; DatePickerIEnabled = value;
				OnPropertyChanged(() => Manual);
			}
		}

		private bool _lastVisit;
		/// <summary>
		/// Indykatro obecności widoków interwału daty ostatniej wizyty
		/// </summary>
		public bool LastVisit
		{
			get { return _lastVisit; }
			set
			{
				_lastVisit = value;
				if (value == true)
				{
					UpdateDateInterval(DateIntervalsDefine.LastVisit);
				}
				OnPropertyChanged(() => LastVisit);
			}
		}

		private bool _dataPickerIsEnabled;
		/// <summary>
		/// Indykator aktywności widoku interwału typu <see cref="System.DateTime"/>
		/// </summary>
		public bool DatePickerIEnabled
		{
			get { return _dataPickerIsEnabled; }
			set
			{
				_dataPickerIsEnabled = value;
				OnPropertyChanged(() => DatePickerIEnabled);
			}
		}
        #endregion
        #region Constructors
		/// <summary>
		/// Konstruktor klasy do logiki widoku <see cref="MeasurementTables.Views.ResultsMeasurementsIntervalView"/> przedziału interwałowego
		/// </summary>
        public ResultsMeasurementsInvervalViewModel()
        {
            // Both services come from the global locator. The container must also implement
            // ITimeIntervalObservable, or the cast on the next line throws.
            dataContainer = ServiceLocator.Current.GetInstance<IDataContainer>();
            accessToObservable = (ITimeIntervalObservable)dataContainer;
            startedSettingsObservable = ServiceLocator.Current.GetInstance<IStartedSettingsObservable>();
            // Registered so that SetStartedSettingsComponenets can select the default interval at
            // startup.
            startedSettingsObservable.AddObservableStartedSettings(this);
            // Must run before any preset flag is set, because UpdateDateInterval indexes this
            // dictionary.
            UpdateDateIntervalDictionary();
        }
        #endregion
        #region Class methods

        /// <summary>
        /// Aktualizuje datę początku i końca analizowanego interwału w czasie widoku
        /// </summary>
        /// <param name="interval">zmienna enum określająca parametry interwału</param>
        private void UpdateDateInterval(DateIntervalsDefine interval)
        {
            // Stop is set first because preset starts are computed back from it. For TwoWeeks the
            // stop becomes today at 23:59:59; minus 14 days and truncated, the start is midnight
            // 14 days earlier, so the range covers 15 calendar days.
            StopIntervalDate = DateTime.Now;
            switch (interval)
            {
                case DateIntervalsDefine.TwoWeeks:
                    StartIntervalDate = StopIntervalDate - DateIntervalDictionary[DateIntervalsDefine.TwoWeeks];
                    break;
                case DateIntervalsDefine.LastMonth:
                    StartIntervalDate = StopIntervalDate - DateIntervalDictionary[DateIntervalsDefine.LastMonth];
                    break;
                case DateIntervalsDefine.TwoMonths:
                    StartIntervalDate = StopIntervalDate - DateIntervalDictionary[DateIntervalsDefine.TwoMonths];
                    break;
                case DateIntervalsDefine.ThreeMonth:
                    StartIntervalDate = StopIntervalDate - DateIntervalDictionary[DateIntervalsDefine.ThreeMonth];
                    break;
                case DateIntervalsDefine.HalfYear:
                    StartIntervalDate = StopIntervalDate - DateIntervalDictionary[DateIntervalsDefine.HalfYear];
                    break;
                case DateIntervalsDefine.LastVisit:
                    // Starts at the patient's last visit; the setter truncates it to midnight.
                    StartIntervalDate = dataContainer.CurentPatient.OstatniaWizyta;
                    break;   
                case DateIntervalsDefine.Manual:
					// Manual leaves both bounds unchanged.
					break;
            }
            // For presets, observers get one notification here after both bounds are updated.
            accessToObservable.NotifyObservales();
        }

        /// <summary>
        /// Uzupełnia słownik informacją o dacie i zastosowanym filtrze
        /// </summary>
        private void UpdateDateIntervalDictionary() 
        {
            // Months are fixed day counts, not calendar months: 31, 62, 92 and 183 days.
            TimeSpan month = new TimeSpan(31, 0, 0, 0);
            TimeSpan twoMonth = new TimeSpan(62, 0, 0, 0);
            TimeSpan threeMonth = new TimeSpan(92, 0, 0, 0);
            TimeSpan halfYear = new TimeSpan(183, 0, 0, 0);
            DateIntervalDictionary = new Dictionary<DateIntervalsDefine, TimeSpan>();
            DateIntervalDictionary.Add(DateIntervalsDefine.TwoWeeks,  new TimeSpan(14, 0, 0, 0));
            DateIntervalDictionary.Add(DateIntervalsDefine.LastMonth, month);
            DateIntervalDictionary.Add(DateIntervalsDefine.TwoMonths, twoMonth);
            DateIntervalDictionary.Add(DateIntervalsDefine.ThreeMonth, threeMonth);
            DateIntervalDictionary.Add(DateIntervalsDefine.HalfYear,  halfYear);
        }

        #endregion
        #region INterface Implementation
        /// <summary>
        /// Realizuje wstępne ustawienia interwału daty
        /// </summary>
        public void SetStartedSettingsComponenets()
        {
            // Default selection at startup. It applies the one-month interval and notifies
            // observers.
            LastMonth = true;
        }

        #endregion
    }
}
