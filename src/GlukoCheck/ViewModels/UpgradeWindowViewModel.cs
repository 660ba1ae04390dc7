/*
 * Backs the upgrade window. It shows two lines of localized text and a progress value, and offers
 * one command to start the main program at once and one to run the update. The update runs on a
 * background task that changes these properties as it goes. Setting IsReady to true launches the
 * main program and ends the process.
 */
using System;
using System.CodeDom.Compiler;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows.Input;
using GlukoCheck.Languages;
using GlukoCheck.ViewModels;
using DataCotainerModule.InfrastructureMVVM;
using UpgradeModule.Models;


namespace UpgradeModule.ViewModels
{
    public class UpgradeWindowViewModel : BaseViewModel
    {
        /// <summary>
        /// Shared with ViewUpdate, which calls its file operations during the update.
        /// </summary>
        public UpdateModel model { get; set; }

        private int _progress;
        public int Progress
        {
            get { return _progress; }
            set
            {
                _progress = value;
                OnPropertyChanged(() => Progress);
            }
        }

        private string _firstLineText;
        public string FirstLineText
        {
            get { return _firstLineText; }
            set
            {
                _firstLineText = value;
                OnPropertyChanged(() => FirstLineText);
            }
        }

        private string _secuendLineText;
        private bool isReady;

        public string SecundLineText
        {
            get { return _secuendLineText; }
            set
            {
                _secuendLineText = value;
                OnPropertyChanged(() => SecundLineText);
            }
        }

        public bool IsReady
        {
            get { return this.isReady; }
            set
            {
                this.isReady = value;
                // Only true triggers the launch, and StartGlucoseApplication exits the process, so
                // that assignment is final.
                if(value)
                    this.model.StartGlucoseApplication();
            }
        }

        public UpgradeWindowViewModel()
        {
            this.model = new UpdateModel();
            // The texts come from LangUd in the current UI culture, which startup has already set.
            this.FirstLineText = LangUd.Tex1;
            this.SecundLineText = LangUd.Text2;
            this.isReady = false;
        }

        public ICommand OpenApplicationCommand
        {
            get
            {
                // A new command object is created on each property read. Both commands are always
                // enabled, since no check is passed.
                return new BaseCommand(openApplication);
            }
        }

        public ICommand UpdateApplicationCommand
        {
            get
            {
                return new BaseCommand(updateApplication);
            }
        }

        private void openApplication()
        {
            this.model.StartGlucoseApplication();
        }

        private void updateApplication()
        {
            var up = new ViewUpdate();
            // DoWork runs on a thread-pool task so the window stays responsive. That thread has
            // its own UI culture, which DoWork sets first.
            Task.Factory.StartNew(() => up.DoWork(this));
        }
    }
}
