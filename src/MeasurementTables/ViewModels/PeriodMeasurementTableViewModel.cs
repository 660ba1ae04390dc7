/*
 * Builds a table of glucose measurements for the time range held by a shared data container,
 * grouped by day and colour-coded against the patient's glucose limits. The constructor creates
 * its own model and registers this view model as an observer of the model's data container, so the
 * container can call UpdateData. UpdateData copies the container's measurements and range limits,
 * then does the grouping on a background task. For each reading it picks colours, files the
 * reading under a capitalised long-date heading and sorts each day's readings by hour. A
 * continuation then replaces DataTable with the finished groups. DataTableUpdate does the same
 * grouping synchronously, filling DataTable directly.
 */
namespace MeasurementTables.ViewModels
{
    using DataCotainerModule;
    using DataCotainerModule.Buisness;
    using DataCotainerModule.InfrastructureMVVM;
    using MeasurementTables.BuisnessLogic;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading.Tasks;
    using ConfigXmlAccess;

	/// <summary>
	/// Klasa reprezentuje ViewModel dla obiektu <see cref="MeasurementTables.Views.PeriodMeasurementTableView"/>, zawierającego w widoku czasowym przedział informacji uzyskanych z modułu, pomiarów glikozy, ułożonych w tabele z podziałem na wyróżnienia kolorystyczne.
	/// </summary>
    class PeriodMeasurementTableViewModel: BaseViewModel, ITimeIntervalObservaber
    {
        /// <summary>
        /// Supplies the data container, the period-name lookup and the colour map used for every
        /// reading.
        /// </summary>
        private MeasurementTablesModel model;
   
		private ObservableCollection<PeriodMeasurementsGlucoseData> _dataTable;
		/// <summary>
		/// Źródło danych, uporządkowane w sposób zgrupowany.
		/// </summary>
		public ObservableCollection<PeriodMeasurementsGlucoseData> DataTable
		{
			get { return _dataTable; }
			// Updates reach the view by replacing the whole collection, so this setter is where
			// the change notification is raised.
			set { _dataTable = value; OnPropertyChanged(() => DataTable); }
		}

		private DateTime _startDateTime;
		/// <summary>
		/// Czas dolnej granicy przedziału czasowego pomiarów
		/// </summary>
		public DateTime StartDateTime
		{
			get { return _startDateTime; }
			set
			{
				// Truncates to midnight, so a value of 14:35 on a day becomes 00:00:00 of that
				// day; no change notification is raised.
				_startDateTime = new DateTime(value.Year, value.Month, value.Day, 0, 0, 0);
			}
		}

		/// <summary>
		/// Czas górnej granicy przedziału czasowego pomiarów
		/// </summary>
		private DateTime _stopDateTime = new DateTime();
		public DateTime StopDateTime
		{
			get { return _stopDateTime; }
			set
			{
				// Extends the value to 23:59:59 of its day, so the whole last day falls inside the
				// range.
				_stopDateTime = new DateTime(value.Year, value.Month, value.Day, 23, 59, 59);
			}
		}

		/// <summary>
		/// Konstruktor klasy
		/// </summary>
        public PeriodMeasurementTableViewModel()
        {
            // The cast on the next line assumes the container implements ITimeIntervalObservable;
            // otherwise construction throws InvalidCastException.
            model = new MeasurementTablesModel();
            ((ITimeIntervalObservable)model.dataContainer).AddObservable(this);
            // Starts empty so the view binds to a non-null collection before the first update.
            DataTable = new ObservableCollection<PeriodMeasurementsGlucoseData>();
        }

		/// <summary>
		/// Metoda synchroniczna realizowana podczas aktualizacji danych
		/// </summary>
		/// <param name="data"></param>
		private void DataTableUpdate(List<GlucoseData> data)
		{
			// DataTable is emptied before grouping and filled only in the final loop, so an
			// exception during grouping leaves it empty.
			try
			{
                // Przygowanie pustej zawartości
				DataTable = new ObservableCollection<PeriodMeasurementsGlucoseData>();
				// Holds one group per day, appended in order of first appearance, so day order
				// follows input order.
				ObservableCollection < PeriodMeasurementsGlucoseData > result = new ObservableCollection<PeriodMeasurementsGlucoseData>();

                // Grupowanie pomiarów glikozy wg kryterium daty wykonania pomiaru
                foreach (GlucoseData d in data)
				{
					PeriodMeasurementsGlucoseData pM = new PeriodMeasurementsGlucoseData();
					PeriodItemMeasurements itemM = new PeriodItemMeasurements();

					// Zero-padded 24-hour text, so the string sort below matches time order, e.g.
					// "09:05" sorts before "13:40".
					itemM.MeasurementHour = String.Format("{0:HH:mm}", d.MeasurementDate);
					itemM.Value = d.Value;
					// A period missing from the lookup throws KeyNotFoundException, which is
					// caught and logged below.
					itemM.PeriodName = model.MeasurementPeriods[d.MeasurementPeriod];
					
                    // With limits 70 and 180, a value of 69 gets the below-range colours, 70 the
                    // in-range colours, and 180 the above-range colours, because the upper limit
                    // is exclusive.
                    if(itemM.Value < model.dataContainer.CurentPatient.GlukozaZakresDolny)
                    {
                        itemM.Color = model.Colors[NameOfColors.BelowTheRangeColor];
                        itemM.BackgroundColor = model.Colors[NameOfColors.BelowTheRangeBackgroundColor];
                    }
                    else if(itemM.Value < model.dataContainer.CurentPatient.GlukozaZakresGorny)
                    {
                        itemM.Color = model.Colors[NameOfColors.InTheFieldColor];
                        itemM.BackgroundColor = model.Colors[NameOfColors.InTheFieldBackgroundColor];
                    }
                    else
                    {
                        itemM.Color = model.Colors[NameOfColors.AboveTheRangeColor];
                        itemM.BackgroundColor = model.Colors[NameOfColors.AboveTheRangeBackgroundColor];
                    }

					// Day and month names follow the current thread culture. Only the first
					// character is upper-cased, turning a lowercase weekday name into a
					// capitalised heading.
					string DateString = String.Format("{0:dddd dd MMMM yyyy}",d.MeasurementDate);
					DateString = DateString.First().ToString().ToUpper() + DateString.Substring(1);

					// Reuses the existing group for this day heading, or creates and registers a
					// new one.
					if (result.Any(t => t.DateMeasurement.Contains(DateString)))
					{
						pM = result.Where(t => t.DateMeasurement.Contains(DateString)).Select(t => t).SingleOrDefault();
					}
					else
					{
						pM = new PeriodMeasurementsGlucoseData();
						pM.DateMeasurement = DateString;
						pM.Measurements = new List<PeriodItemMeasurements>();
						result.Add(pM);
					}
					result.Where(t => t.DateMeasurement.Contains(DateString)).Select(t => t).SingleOrDefault().Measurements.Add(itemM);
				}
				
				// Copies each group with its readings ordered by hour; OrderBy is stable, so
				// readings with the same hour keep their input order.
				foreach(PeriodMeasurementsGlucoseData d in result)
				{
					PeriodMeasurementsGlucoseData dSorted = new PeriodMeasurementsGlucoseData();
					dSorted.DateMeasurement = d.DateMeasurement;
					dSorted.Measurements = new List<PeriodItemMeasurements>();
                    IOrderedEnumerable<PeriodItemMeasurements> sortedMeasurements =
                        d.Measurements.OrderBy(s => s.MeasurementHour);
					foreach(PeriodItemMeasurements i in sortedMeasurements)
						dSorted.Measurements.Add(i);

					DataTable.Add(dSorted);
				}
			}
			catch (Exception ex)
			{
                DataCotainerModule.Logger.Logger.Write(ex.Message, ex.StackTrace, ex.TargetSite.Name);
			}
		}

		/// <summary>
		/// Przypisuje aktualne dane pomiarów glikozy i ich struktury jeśli takie są dostępne. 
		/// </summary>
		public void UpdateData()
		{
			// Both setters snap the container's range to whole-day bounds.
			StartDateTime = model.dataContainer.FromDate;
			StopDateTime = model.dataContainer.ToDate;
			List<GlucoseData> data = new List<GlucoseData>();

			// Copies the container's list on the calling thread, so the background task iterates
			// its own list.
			model.dataContainer.PeriodDataContainer.ForEach(item =>
			{
				data.Add(item);
			});

			// Limits are read before the task starts, so grouping uses the values current at the
			// time of the call.
			int lowRange = model.dataContainer.CurentPatient.GlukozaZakresDolny;
			int topRange = model.dataContainer.CurentPatient.GlukozaZakresGorny;
			var task = Task.Factory.StartNew<IEnumerable<PeriodMeasurementsGlucoseData>>(() =>
			{
				// Runs on the worker thread before any date formatting, because String.Format uses
				// the executing thread's current culture.
				LanguageHelper formating = new LanguageHelper();
				formating.SetCultureLanguage();

				List<PeriodMeasurementsGlucoseData> dataResult = new List<PeriodMeasurementsGlucoseData>();
				// A local collection that is not bound to the view, so filling it off the UI
				// thread raises no change notifications.
				ObservableCollection<PeriodMeasurementsGlucoseData> result = new ObservableCollection<PeriodMeasurementsGlucoseData>();

				try
				{
					foreach (GlucoseData d in data)
					{
						PeriodMeasurementsGlucoseData pM = new PeriodMeasurementsGlucoseData();
						PeriodItemMeasurements itemM = new PeriodItemMeasurements();

						itemM.MeasurementHour = String.Format("{0:HH:mm}", d.MeasurementDate);
						itemM.Value = d.Value;
						itemM.PeriodName = model.MeasurementPeriods[d.MeasurementPeriod];

                        try
                        {
                            if (itemM.Value < lowRange)
                            {
                                itemM.Color = model.Colors[NameOfColors.BelowTheRangeColor];
                                itemM.BackgroundColor = model.Colors[NameOfColors.BelowTheRangeBackgroundColor];
                            }
                            else if (itemM.Value < topRange)
                            {
                                itemM.Color = model.Colors[NameOfColors.InTheFieldColor];
                                itemM.BackgroundColor = model.Colors[NameOfColors.InTheFieldBackgroundColor];
                            }
                            else
                            {
                                itemM.Color = model.Colors[NameOfColors.AboveTheRangeColor];
                                itemM.BackgroundColor = model.Colors[NameOfColors.AboveTheRangeBackgroundColor];
                            }

                            string DateString = String.Format("{0:dddd dd MMMM yyyy}", d.MeasurementDate);
                            DateString = DateString.First().ToString().ToUpper() + DateString.Substring(1);

                            if (result.Any(t => t.DateMeasurement.Contains(DateString)))
                            {
                                pM = result.Where(t => t.DateMeasurement.Contains(DateString)).Select(t => t).SingleOrDefault();
                            }
                            else
                            {
                                pM = new PeriodMeasurementsGlucoseData();
                                pM.DateMeasurement = DateString;
                                pM.Measurements = new List<PeriodItemMeasurements>();
                                result.Add(pM);
                            }
                            result.Where(t => t.DateMeasurement.Contains(DateString)).Select(t => t).SingleOrDefault().Measurements.Add(itemM);
                        }
                        catch (Exception)
                        {
                            // Rethrows to the outer catch. That catch logs the error and returns
                            // dataResult, which is still empty because it is filled only after
                            // grouping completes.
                            throw;
                        }
					}

					foreach (PeriodMeasurementsGlucoseData d in result)
					{
						PeriodMeasurementsGlucoseData dSorted = new PeriodMeasurementsGlucoseData();
						dSorted.DateMeasurement = d.DateMeasurement;
						dSorted.Measurements = new List<PeriodItemMeasurements>();
                        IOrderedEnumerable<PeriodItemMeasurements> sortedMeasurements =
                            d.Measurements.OrderBy(s => s.MeasurementHour);
						foreach (PeriodItemMeasurements i in sortedMeasurements)
							dSorted.Measurements.Add(i);

						dataResult.Add(dSorted);
					}
				}
				catch (Exception ex)
				{
					DataCotainerModule.Logger.Logger.Write(ex.Message, ex.StackTrace, ex.TargetSite.Name);
				}
				// Returns the sorted groups, or an empty list if grouping failed.
				return dataResult;
			});

			// Runs after the task finishes. If the task faulted, res.Result would throw an
			// AggregateException, which the catch here logs.
			task.ContinueWith((res =>
			{
				try
				{
					// Replacing the collection rather than adding items raises a single DataTable
					// change for the whole result.
					DataTable = new ObservableCollection<PeriodMeasurementsGlucoseData>(res.Result);
				}
				catch (Exception ex)
				{
                    DataCotainerModule.Logger.Logger.Write(ex.Message, ex.StackTrace, ex.TargetSite.Name);
				}
			}));
		}
	}
}
