/*
 * Backs the patient settings screen. The constructor loads the glucose range and the end hours of
 * the four day periods from IntervalsPatientModel into bindable properties. SaveCommand writes
 * these values back through the same model instance. Each property setter raises PropertyChanged,
 * so the bound fields follow code changes as well as user input.
 */
using System;
using System.Windows.Input;
using DataCotainerModule.Buisness;
using DataCotainerModule.InfrastructureMVVM;
using DataCotainerModule.Logger;
using ItemParient.BuisnessModel;

namespace ItemParient.ViewModels
{
    /// <summary>
    /// Prezenter widoku ustawien pacjenta: zakres glukozy i godziny konca przedzialow dobowych.
    /// </summary>
    class IntervalsPatientViewModel : BaseViewModel
    {
        private IntervalsPatientModel model;
        private int _glukozaDolny;
        private int _glukozaGorny;
        private byte _endNight;
        private byte _endMorning;
        private byte _endAfternoon;
        private byte _endEvening;

        public IntervalsPatientViewModel()
        {
            model = new IntervalsPatientModel();
            GlukozaDolny = model.GetLowPeriod();
            GlukozaGorny = model.GetTopPeropd();
            // Its result is not used; it is called for its effect on the model, before PeriodsHour
            // is read on the next lines.
            model.GetDayIntervals();
            // The explicit byte cast narrows each stored value, and hour values from 0 to 23 fit
            // unchanged. Each of the four lookups uses its own DaysIntervals key.
            EndNight = (byte)model.PeriodsHour[DaysIntervals.Night];
            EndMorning = (byte)model.PeriodsHour[DaysIntervals.Morning];
            EndAfternoon = (byte)model.PeriodsHour[DaysIntervals.Afternoon];
            EndEvening = (byte)model.PeriodsHour[DaysIntervals.Evening];
        }

        public int GlukozaDolny
        {
            get { return _glukozaDolny; }
            set { _glukozaDolny = value; OnPropertyChanged(() => GlukozaDolny); }
        }
        public int GlukozaGorny
        {
            get { return _glukozaGorny; }
            set { _glukozaGorny = value; OnPropertyChanged(() => GlukozaGorny); }
        }
        public byte EndNight
        {
            get { return _endNight; }
            set { _endNight = value; OnPropertyChanged(() => EndNight); }
        }
        public byte EndMorning
        {
            get { return _endMorning; }
            set { _endMorning = value; OnPropertyChanged(() => EndMorning); }
        }
        public byte EndAfternoon
        {
            get { return _endAfternoon; }
            set { _endAfternoon = value; OnPropertyChanged(() => EndAfternoon); }
        }
        public byte EndEvening
        {
            get { return _endEvening; }
            set { _endEvening = value; OnPropertyChanged(() => EndEvening); }
        }

        /// <summary>
        /// A new command bound to save is built on every read of this property.
        /// </summary>
        public ICommand SaveCommand
        {
            get { return new BaseCommand(save); }
        }

        /// <summary>
        /// Saves the glucose range first, then the four end hours, then calls UpdatePeriodsData.
        /// Values go to the model as entered, with no ordering check here. If any step throws, the
        /// exception is only logged, the later steps are skipped, earlier steps are not undone, and
        /// the user sees no message.
        /// </summary>
        private void save()
        {
            try
            {
                model.SaveGlicoseIntervals(GlukozaDolny, GlukozaGorny);
                model.SaveDaysIntervals(EndNight, EndMorning, EndAfternoon, EndEvening);
                model.UpdatePeriodsData();
            }
            catch (Exception ex)
            {
                Logger.Write(ex.Message, ex.StackTrace, ex.TargetSite.Name);
            }
        }
    }
}
