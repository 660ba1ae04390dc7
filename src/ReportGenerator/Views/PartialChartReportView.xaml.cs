/*
 * Builds a single fixed A4 page for a partial chart report and can export it to a PDF file. The
 * constructor resolves the shared IDataContainer and calls initializeDocument only when the
 * container holds period data. initializeDocument assembles a header with the logo, report date,
 * birth date, date range and patient name, stacks three chart grids down the page, and adds the
 * page to reportDocument. GeneratePdf later serializes reportDocument into an in-memory XPS
 * package and converts it with PdfSharp.Xps into the file the user picks. The two Label helpers
 * build table header and data cells sized by the settings fields.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Printing;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Imaging;
using System.Windows.Xps.Packaging;
using ChartesModule.View;
using DataCotainerModule;
using DataCotainerModule.Buisness;
using CommonServiceLocator;
using System.Windows.Forms;
using DataCotainerModule.Logger;
using ReportGenerator.Languages;
using ReportGenerator.ViewModels;
using System.Windows.Xps;
using Page = System.Windows.Controls.Page;
using Label = System.Windows.Controls.Label;
using Path = System.IO.Path;
using Image = System.Windows.Controls.Image;
using PageRange = System.Windows.Controls.PageRange;
using PageRangeSelection = System.Windows.Controls.PageRangeSelection;
using PrintDialog = System.Windows.Controls.PrintDialog;
using PrintQueue = System.Printing.PrintQueue;
using PrintSystemException = System.Printing.PrintSystemException;
using PrintTicket = System.Printing.PrintTicket;
using Thickness = System.Windows.Thickness;
using UserControl = System.Windows.Controls.UserControl;
using HorizontalAlignment = System.Windows.HorizontalAlignment;
using FontFamily = System.Windows.Media.FontFamily;
using PdfSharp.Xps;

using Size = System.Windows.Size;

namespace ReportGenerator.Views
{
    /// <summary>
    /// Interaction logic for PartialChartReportView.xaml
    /// </summary>
    public partial class PartialChartReportView : UserControl
    {

        /// <summary>
        /// The chart views are created inside initializeDocument. They stay null when the container
        /// has no period data, or when building fails before they are assigned.
        /// </summary>
        private ReportLineChartView primaryChart;
        private ReportDayChartView dayChart;
        private ReportPieChartView statisticChart;
        private ReportWeekChartView weekChart;


        /// <summary>
        /// Resolved from the service locator in the constructor, it supplies the patient, the
        /// report date range and the period data that is checked before building.
        /// </summary>
        private IDataContainer dataContainer;

        // Format arkusza A4 na 96DPI 794x1123


        // ustawienia
        private readonly int szerokosc = 120;
        /// <summary>
        /// Sizes here are WPF device-independent units of 1/96 inch. Header cells are 120 wide and
        /// 40 tall with 16-point text, while data cells are 119 wide with 14-point text and a
        /// height chosen by the caller.
        /// </summary>
        private readonly int naglowekWysokosc = 40;
        private readonly int naglowekRozmiarCzcionki = 16;
        private readonly int rozmiarCzcionki = 14;
        private readonly int komurkaWysokosc = 30;


        private int liczbaKomurekWBloku = 30;

        public PartialChartReportView()
        {
            InitializeComponent();
            // The view model is given this view instance, so it is created before the data
            // container is read and whether or not any page gets built.
            DataContext = new PartialChartReportViewModel(this);
            dataContainer = ServiceLocator.Current.GetInstance<IDataContainer>();


            // With an empty PeriodDataContainer, initializeDocument is skipped, so no page and no
            // chart views are created.
            if (dataContainer.PeriodDataContainer.Any())
            {
                initializeDocument();

            }

        }

        /// <summary>
        /// Inicjalizuje wszystkie elementy i dodaje je do dokumentu.
        /// </summary>
        private void initializeDocument()
        {


            // Every building step sits in one try block, and the page is added to reportDocument
            // only as the last step. An exception anywhere, for example from a null CurentPatient,
            // therefore leaves the document without this page.
            try
            {
                #region Pheader Strona główna

                FixedPage page = new FixedPage();

                // nagłówek
                Grid headerGrid = new Grid();
                headerGrid.HorizontalAlignment = HorizontalAlignment.Stretch;
                headerGrid.VerticalAlignment = VerticalAlignment.Top;
                headerGrid.Margin = new Thickness(40, 40, 40, 0);
                // The header spans the page with 40 units of margin on the left, top and right and
                // a minimum width of 750 (790 - 40).
                headerGrid.MinWidth = 790 - 40;
                var path = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
                Image imgLogo = new Image();
                BitmapImage logo = new BitmapImage();
                logo.BeginInit();
                // The logo is read from the application's pack resources, and OnLoad caching loads
                // the whole image at EndInit instead of reading it lazily.
                logo.UriSource = new Uri(@"pack://application:,,,/images/logo.png");
                logo.CacheOption = BitmapCacheOption.OnLoad;
                logo.EndInit();

                imgLogo.Source = logo;
                imgLogo.Height = 50;
                imgLogo.Width = 400;
                imgLogo.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                imgLogo.VerticalAlignment = VerticalAlignment.Top;

                TextBlock reportDateTbl = new TextBlock();
                // The text is the localized label followed by the current local time, formatted as
                // day.month.year hour:minute.
                reportDateTbl.Text = lang_rg.reportDate + string.Format(" {0:dd.MM.yyyy HH:mm}", System.DateTime.Now);
                reportDateTbl.HorizontalAlignment = HorizontalAlignment.Right;
                reportDateTbl.VerticalAlignment = VerticalAlignment.Top;
                reportDateTbl.Margin = new Thickness(40, 0, 40, 0);

                TextBlock reportBirdDateTbl = new TextBlock();
                reportBirdDateTbl.Text = lang_rg.reportBirdDate + string.Format(" {0:dd.MM.yyyy}",
                    dataContainer.CurentPatient.DataUrodzenia);
                reportBirdDateTbl.HorizontalAlignment = HorizontalAlignment.Left;
                reportBirdDateTbl.VerticalAlignment = VerticalAlignment.Top;
                // Header rows are placed by top margin inside the header grid, which itself starts
                // 40 below the page top: the birth date at 60, the date range at 80, and the
                // larger bold patient name at 110 with a 22 indent.
                reportBirdDateTbl.Margin = new Thickness(0, 60, 0, 0);
                reportBirdDateTbl.FontSize = 12;

                TextBlock reportIntervalTbl = new TextBlock();
                reportIntervalTbl.Text = lang_rg.reportInterval + string.Format(" {0:dd.MM.yyyy} - {1:dd.MM.yyyy}",
                    dataContainer.FromDate, dataContainer.ToDate);
                reportIntervalTbl.HorizontalAlignment = HorizontalAlignment.Left;
                reportIntervalTbl.VerticalAlignment = VerticalAlignment.Top;
                reportIntervalTbl.Margin = new Thickness(0, 80, 0, 0);
                reportIntervalTbl.FontSize = 12;

                System.Windows.Controls.TextBlock helloTextTbl = new System.Windows.Controls.TextBlock();
                helloTextTbl.Text =
                    string.Format("{0} {1}", dataContainer.CurentPatient.Imie, dataContainer.CurentPatient.Nazwisko);
                helloTextTbl.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                helloTextTbl.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                helloTextTbl.Margin = new System.Windows.Thickness(22, 110, 0, 0);
                helloTextTbl.FontSize = 24;
                helloTextTbl.FontWeight = FontWeights.Bold;

                headerGrid.Children.Add(imgLogo);
                headerGrid.Children.Add(reportDateTbl);
                headerGrid.Children.Add(reportBirdDateTbl);
                headerGrid.Children.Add(reportIntervalTbl);
                headerGrid.Children.Add(helloTextTbl);
                #endregion

                #region Linear Chart

                // The three chart grids start at page tops 210, 470 and 730, which are 260 apart.
                // This leaves 10 units between consecutive 250-tall charts, and the last chart
                // ends at 980, within the 1123-unit A4 height.
                var linearChartGrid = CreateChartGrid(40, 210);
                var linearChartTitle = CreateChartTitleTextBlock(lang_rg.lintChartTitle);
                primaryChart = new ReportLineChartView();
                primaryChart.Height = 250;
                primaryChart.HorizontalAlignment = HorizontalAlignment.Stretch;
                // The 40-unit right margin keeps the chart 40 units inside the grid, and the grid
                // has its own right margin of another 40.
                primaryChart.Margin = new Thickness(0,0,40,0);
                linearChartGrid.Children.Add(linearChartTitle);
                linearChartGrid.Children.Add(primaryChart);
                #endregion

                #region Day Chart
                var dayChartGrid = CreateChartGrid(40, 470);
                var dayChartTitle = CreateChartTitleTextBlock(lang_rg.dayChartTitle);
                dayChart = new ReportDayChartView();
                dayChart.Height = 250;
                dayChart.HorizontalAlignment = HorizontalAlignment.Stretch;
                dayChart.Margin = new Thickness(0, 0, 40, 0);
                dayChartGrid.Children.Add(dayChartTitle);
                dayChartGrid.Children.Add(dayChart);
                #endregion


                #region Week Chart
                var weekChartGrid = CreateChartGrid(40, 730);
                var weekChartTitle = CreateChartTitleTextBlock(lang_rg.weekChartTitle);
                weekChart = new ReportWeekChartView();
                weekChart.Height = 250;
                weekChart.HorizontalAlignment = HorizontalAlignment.Stretch;
                weekChart.Margin = new Thickness(0, 0, 40, 0);
                weekChartGrid.Children.Add(weekChartTitle);
                weekChartGrid.Children.Add(weekChart);
                #endregion


                //Dodawnia kontrolek do Pola drukowania
                page.Children.Add(headerGrid);

                //rozpoczęcie wykresu liniowego
                page.Children.Add(linearChartGrid);
                //zakończnie wykresu liniowego

                //rozpoczęcie wykresu dni
                page.Children.Add(dayChartGrid);
                //zakończenie wykresu dni

                //rozpoczęcie wykresu tygodniowego
                page.Children.Add(weekChartGrid);
                //zakończnie wykresu tygodniowego


                PageContent pageContent = new PageContent();
                // The FixedPage with its four grids becomes the single PageContent of the
                // document.
                pageContent.Child = page;

                //Dodawnia strony do dokumentu (w tym przypadku jest to 1 więc poniżej dodawnie stron jest pominięty
                reportDocument.Pages.Add(pageContent);

            }
            catch (Exception e)
            {
                // Failures are shown to the user as a localized message, and the exception
                // message, stack trace and source are logged.
                System.Windows.MessageBox.Show(lang_rg.reportError, lang_rg.reportErrorTitle, MessageBoxButton.OK, MessageBoxImage.Hand);
                DataCotainerModule.Logger.Logger.Write(e.Message, e.StackTrace, e.Source);
            }


        }

        /// <summary>
        /// Tworzy grid dla danego wykresu, nadaje mu odpowiedni wcięcia.
        /// </summary>
        /// <param name="leftMargin">Wcięcie lewe</param>
        /// <param name="topMargin">wcięcie górne</param>
        /// <returns>Grid dla wykresu</returns>
        private Grid CreateChartGrid(int leftMargin, int  topMargin)
        {
            // Only the left and top margins vary. Position on the FixedPage comes from these
            // margins with top alignment, and every chart grid keeps a right margin of 40 and a
            // minimum width of 750.
            return new Grid
            {
                HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch,
                VerticalAlignment = System.Windows.VerticalAlignment.Top,
                Margin = new Thickness(leftMargin, topMargin, 40, 0),
                MinWidth = 790 - 40
            };
        }


        /// <summary>
        /// Tworzy komonent typu TextBlock z tytułem wykresu/
        /// </summary>
        /// <param name="text">Tytuł</param>
        /// <returns></returns>
        private TextBlock CreateChartTitleTextBlock(string text)
        {
            // Titles sit 20 from the left and 10 from the top of their chart grid, in the same
            // grid cell as the chart, in 14-point bold.
            return new TextBlock()
            {
                Text = text,
                HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                VerticalAlignment = System.Windows.VerticalAlignment.Top,
                Margin = new Thickness(20, 10, 0, 0),
                FontSize = 14,
                FontWeight = FontWeights.Bold
            };
        }

        /// <summary>
        /// Tworzy label, który będzie wykorzystywany do wyswietlania tytułu tabeli.
        /// </summary>
        /// <param name="content">Zawrtość labelu</param>
        /// <param name="leftMargin">WciKcie lewe</param>
        /// <returns></returns>
        private Label CreataTitleTableLabel(string content, int leftMargin)
        {
            // Header cells are placed horizontally by leftMargin alone, with no top offset. Their
            // width of 120 and height of 40 come from the settings fields, and they have a 2-unit
            // black border and a sandy brown fill.
            return new Label()
            {
                Content = content,
                BorderBrush = System.Windows.Media.Brushes.Black,
                BorderThickness = new System.Windows.Thickness(2),
                Background = System.Windows.Media.Brushes.SandyBrown,
                Width = szerokosc,
                Height = naglowekWysokosc,
                FontSize = naglowekRozmiarCzcionki,
                FontWeight = FontWeights.Bold,
                FontFamily = new FontFamily("Segoe UI"),
                HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center,
                VerticalContentAlignment = System.Windows.VerticalAlignment.Center,
                HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                VerticalAlignment = System.Windows.VerticalAlignment.Top,
                Margin = new Thickness(leftMargin, 0, 0, 0)
            };
        }

        /// <summary>
        /// Tworzy jedną komórkę tabeli .
        /// </summary>
        /// <param name="content">Zawartość komórki</param>
        /// <param name="leftMargin">WciKcie lewe</param>
        /// <param name="topMargin">wciecie górne</param>
        /// <param name="height">Wysokość komórki</param>
        /// <param name="isParity">czy wiersz jest parzysty</param>
        /// <returns></returns>
        private Label CreateDataTableLabel(string content, int leftMargin, int topMargin, int height, bool isParity)
        {
            var label = new Label();
            label.Content = content;
            label.BorderBrush = System.Windows.Media.Brushes.Black;
            label.BorderThickness = new System.Windows.Thickness(1);
            // The fill alternates by isParity, with true giving Snow and false giving Wheat, so a
            // caller that toggles the flag on each row gets striped rows.
            label.Background = isParity ? System.Windows.Media.Brushes.Snow : System.Windows.Media.Brushes.Wheat;
            // Data cells are one unit narrower than header cells: 120 - 1 = 119.
            label.Width = szerokosc - 1;
            label.Height = height;
            label.FontSize = rozmiarCzcionki;
            label.FontFamily = new FontFamily("Segoe UI");
            label.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
            label.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
            label.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            label.VerticalAlignment = VerticalAlignment.Top;
            label.Margin = new Thickness(leftMargin, topMargin, 0, 0);
            return label;
        }

        /// <summary>
        /// Generuje PDFa ze stronami określonymi w parametrach. Wszelkie błędy są sygnalizowane jak i zapisywane w logu.
        /// </summary>
        public void GeneratePdf()
        {

            // The suggested file name is the first name, last name and today's date as dd.MM.yyyy,
            // followed by the localized partial-report suffix and the .pdf extension.
            string pdfName = string.Format("{0} {1} {2}", dataContainer.CurentPatient.Imie, dataContainer.CurentPatient.Nazwisko, string.Format("{0:dd.MM.yyyy}", System.DateTime.Now)) + " "+lang_rg.reportPartialName+".pdf";
            //Dialog zapisu Okna. W tym miejscu użytkownik określa miejsce i nazwę pliku.
            SaveFileDialog sDialog = new SaveFileDialog();
            // The filter pairs display text with a pattern; PDF files are listed first, followed
            // by an option to show all files.
            sDialog.Filter = "Pdf File (*.pdf)|*.pdf|Show All Files (*.*)|*.*";
            sDialog.FileName = pdfName;
            sDialog.Title = lang_rg.saveFile;

            //Sprawdza czy użtykownik kliknieł ok i zapisuje tworzony plik Pdf/
            if (sDialog.ShowDialog() == DialogResult.OK)
            {
                // The XPS package is built in memory rather than on disk. Closing the XpsDocument
                // and then the package writes its content into ms before the converter reads it.
                MemoryStream ms = new MemoryStream();
                var package = System.IO.Packaging.Package.Open(ms, FileMode.Create);
                var doc = new XpsDocument(package);
                XpsDocument.CreateXpsDocumentWriter(doc).Write(reportDocument);
                doc.Close();
                package.Close();

                // Only the conversion is guarded. An error while writing the XPS package
                // propagates to the caller, while a conversion error shows a localized message and
                // is not written to the log.
                try
                {
                    string pdfPath = sDialog.FileName;

                    // PdfSharp.Xps opens the XPS package from the same memory stream and writes
                    // the PDF to the path the user chose in the dialog.
                    XpsConverter.Convert(PdfSharp.Xps.XpsModel.XpsDocument.Open(ms), pdfPath, 0);


                }
                catch (Exception)
                {
                    System.Windows.MessageBox.Show(lang_rg.pdfError, lang_rg.pdfErrorTitle, MessageBoxButton.OK, MessageBoxImage.Hand);

                }

            }
        }
    }
}
