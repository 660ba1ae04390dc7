using System;
using System.Windows.Input;
using CommonServiceLocator;
using DataCotainerModule.InfrastructureMVVM;
using Microsoft.Practices.Prism.Regions;

namespace ReportGenerator.ViewModels
{
    /// <summary>
    /// Wspólna część modeli widoków raportów: zapis dokumentu widoku do PDF i przejście do innego raportu.
    /// </summary>
    abstract class ReportViewModelBase : BaseViewModel
    {
        private readonly Action generatePdf;
        private readonly IRegionManager regionManager;

        /// <summary>
        /// generatePdf is the view's own PDF method, so each report saves its own document.
        /// </summary>
        protected ReportViewModelBase(Action generatePdf)
        {
            this.generatePdf = generatePdf;
            regionManager = ServiceLocator.Current.GetInstance<IRegionManager>();
        }

        public ICommand GeneratePdfCommand
        {
            // A new command object is created on every get.
            get { return new BaseCommand(generatePdf); }
        }

        /// <summary>
        /// Komenda pokazująca w regionie ReportRegion raport zarejestrowany pod nazwą viewName.
        /// </summary>
        protected ICommand NavigateCommand(string viewName)
        {
            // "ReportRegion" has to match the name of the region that hosts the reports. The view
            // name must match a type name registered in ReportGeneratorModule.
            return new BaseCommand(() => regionManager.RequestNavigate("ReportRegion", new Uri(viewName, UriKind.Relative)));
        }
    }
}
