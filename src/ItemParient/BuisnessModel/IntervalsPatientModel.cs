/*
 * Reads and writes a patient's glucose limits and daily period boundaries, using the current
 * patient held by the shared data container and saving changes through the database connection. A
 * glucose limit falls back to the configuration value when the patient's stored value is zero. Day
 * periods are kept as one string of four two-digit end hours: SaveDaysIntervals writes it, and
 * GetDayIntervals parses it and also fills PeriodsHour. UpdatePeriodsData notifies observers
 * registered on the container.
 */
using System.Collections.Generic;
using DataCotainerModule;
using DataCotainerModule.Buisness;
using ConfigXmlAccess;
using DbXmlAccess;
using CommonServiceLocator;

namespace ItemParient.BuisnessModel
{
    class IntervalsPatientModel
    {
        //referencja do klasy przechowywującej dane   
        IDataContainer dataContainer;
        //refernecja config xml
        IConfigXmlConnection config;
        //referencja db xml
        IDbXmlConnection dbAccess;
        //obsewator zmiany czasu
        ITimeIntervalObservable dataUpdateObservable;
        //slownik godziny poczatku danego przedzialu
        public Dictionary<DaysIntervals, int> PeriodsHour { get; set; }

        public IntervalsPatientModel()
        {
            dataContainer = ServiceLocator.Current.GetInstance<IDataContainer>();
            config = ServiceLocator.Current.GetInstance<IConfigXmlConnection>();
            dbAccess = ServiceLocator.Current.GetInstance<IDbXmlConnection>();
            // The container itself serves as the observable, so this explicit cast throws
            // InvalidCastException at construction if the container does not implement
            // ITimeIntervalObservable.
            dataUpdateObservable = (ITimeIntervalObservable)dataContainer;
        }

        //pobranie aktualnego dolnego zakresu dla danego pacjenta
        public int GetLowPeriod()
        {
            // Zero counts as unset, so a patient without its own lower limit gets the configured
            // default; int.Parse throws if the configured text is not an integer.
            if(dataContainer.CurentPatient.GlukozaZakresDolny != 0){
                    return dataContainer.CurentPatient.GlukozaZakresDolny;
            }
            return int.Parse(config.GetLowInterval());
        }

        //pobranie aktualnego gornego zakresu dla danego pacjenta
        public int GetTopPeropd()
        {
            // Same rule as GetLowPeriod: a zero upper limit falls back to the configuration value.
            if (dataContainer.CurentPatient.GlukozaZakresGorny != 0)
            {
                return dataContainer.CurentPatient.GlukozaZakresGorny;
            }
            return int.Parse(config.GetTopInterval());
        }

        //funkcja zwracajaca slownik przedzialow dobowych wraz z wilkoscia w godzinach (np 8 godzin w porannym przedziale)
        public Dictionary<DaysIntervals, int> GetDayIntervals()
        {
           Dictionary<DaysIntervals, int> diccPeriodHours = new Dictionary<DaysIntervals, int>();
           PeriodsHour = new Dictionary<DaysIntervals, int>();
           string daysIntervals = dataContainer.CurentPatient.PrzedzialyDobowe;
           // Positions 0-1, 2-3, 4-5 and 6-7 hold the end hours of night, morning, afternoon and
           // evening, matching the "00" format that SaveDaysIntervals writes; a string shorter
           // than eight characters makes Substring throw.
           int iendNight = int.Parse(daysIntervals.Substring(0,2));
           int iendMorning = int.Parse(daysIntervals.Substring(2, 2));
           int iendAftrn = int.Parse(daysIntervals.Substring(4, 2));
           int iendEvng = int.Parse(daysIntervals.Substring(6, 2));
           // Each period starts where the previous one ends, and night starts at the end of
           // evening; for "06121822" night 22→6 gives 8, morning 6, afternoon 6 and evening 4,
           // totalling 24.
           diccPeriodHours.Add(DaysIntervals.Night, ConvertIntervalsHoursToLenghtHours(iendEvng,iendNight));
           diccPeriodHours.Add(DaysIntervals.Morning, ConvertIntervalsHoursToLenghtHours(iendNight,iendMorning));
           diccPeriodHours.Add(DaysIntervals.Afternoon, ConvertIntervalsHoursToLenghtHours(iendMorning,iendAftrn));
           diccPeriodHours.Add(DaysIntervals.Evening, ConvertIntervalsHoursToLenghtHours(iendAftrn,iendEvng));
           // PeriodsHour keeps the raw end hours and is rebuilt on every call, so it stays null
           // until this method has run.
           PeriodsHour.Add(DaysIntervals.Night, iendNight);
           PeriodsHour.Add(DaysIntervals.Morning, iendMorning);
           PeriodsHour.Add(DaysIntervals.Afternoon, iendAftrn);
           PeriodsHour.Add(DaysIntervals.Evening, iendEvng);
            return diccPeriodHours;
        }

        //zapis wprowadzonych przedzialow stezenia glukozy
        public void SaveGlicoseIntervals(int lowGlucose, int topGlucose)
        {
            var patient = dataContainer.CurentPatient;
            patient.GlukozaZakresDolny = lowGlucose;
            patient.GlukozaZakresGorny = topGlucose;
            dbAccess.UpdatePatient(patient);
        }

        //zapisanie rozkladu dobowego
        public void SaveDaysIntervals(byte endNight,byte endMorning,byte endAfternoon,byte endEvening)
        {
            var patient = dataContainer.CurentPatient;
            var daysIntervals = endNight.ToString("00") + endMorning.ToString("00") + endAfternoon.ToString("00") + endEvening.ToString("00");
            patient.PrzedzialyDobowe =  daysIntervals;
            dbAccess.UpdatePatient(patient);
        }

        public void UpdatePeriodsData()
        {
            dataUpdateObservable.NotifyObservales();
        }

        //metoda prywatna wykonujacuy konwersje gdzy przedzial obejmuje przejscie przez polnoc
        private int ConvertIntervalsHoursToLenghtHours(int startHour, int stopHour)
        {
            // Equal hours give 0; a later start wraps past midnight, so 22 to 6 gives 24-22+6=8.
            if(startHour <= stopHour)
                return (stopHour - startHour);
           return 24 - startHour + stopHour;
        }
    }
}
