using System.Windows.Input;
using ReportGenerator.Views;

namespace ReportGenerator.ViewModels
{
    /// <summary>
    /// Model widoku raportu tabelarycznego: zapis do PDF i powrót do pełnego raportu.
    /// </summary>
    class PartialReportViewModel : ReportViewModelBase
    {
        /// <summary>
        /// The PDF command calls this view's GeneratePdf, so it writes this view's document.
        /// </summary>
        public PartialReportViewModel(PartialReportView view)
            : base(view.GeneratePdf)
        {
        }

        public ICommand FullReportCommand
        {
            // Returns to the full report by its registered type name.
            get { return NavigateCommand(typeof(ReportGeneratorView).Name); }
        }
    }
}
