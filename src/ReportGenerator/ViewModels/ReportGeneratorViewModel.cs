using System.Windows.Input;
using ReportGenerator.Views;

namespace ReportGenerator.ViewModels
{
    /// <summary>
    /// Model widoku pełnego raportu: zapis do PDF, przejście do raportu tabelarycznego i raportu z wykresami.
    /// </summary>
    class ReportGeneratorViewModel : ReportViewModelBase
    {
        /// <summary>
        /// The PDF command writes the full report view's document.
        /// </summary>
        public ReportGeneratorViewModel(ReportGeneratorView view)
            : base(view.GeneratePdf)
        {
        }

        public ICommand PartialReportCommand
        {
            // Each get returns a new command. Both targets are found by the names registered in
            // ReportGeneratorModule.Initialize.
            get { return NavigateCommand(typeof(PartialReportView).Name); }
        }

        public ICommand PartialChartReportCommand
        {
            get { return NavigateCommand(typeof(PartialChartReportView).Name); }
        }
    }
}
