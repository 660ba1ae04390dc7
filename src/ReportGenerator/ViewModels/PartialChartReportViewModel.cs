using System.Windows.Input;
using ReportGenerator.Views;

namespace ReportGenerator.ViewModels
{
    /// <summary>
    /// Model widoku raportu z wykresami: zapis do PDF i powrót do pełnego raportu.
    /// </summary>
    class PartialChartReportViewModel : ReportViewModelBase
    {
        /// <summary>
        /// The PDF command calls this view's GeneratePdf, so it saves the document the view has
        /// built.
        /// </summary>
        public PartialChartReportViewModel(PartialChartReportView view)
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
