/*
 * Builds a paged, fixed-layout table of the current patient's glucose readings and lets the user
 * save it as a PDF. The constructor resolves the shared IDataContainer and, if it holds period
 * data, calls initializeDocument. That method filters the container's glucose readings to the
 * FromDate–ToDate range and lays them out as pages, each holding two three-column tables, appended
 * to reportDocument. The label factory methods take their sizes and colours from the readonly
 * layout fields. GeneratePdf writes the already built reportDocument to XPS in memory and converts
 * that to PDF, so it relies on the constructor having filled the document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Annotations.Storage;
using CommonServiceLocator;
using DataCotainerModule;
using DataCotainerModule.Buisness;
using System.IO.Packaging;
using System.Windows.Xps.Packaging;
using System.Printing;
using System.IO;
using System.Windows.Xps;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Effects;
using PdfSharp.Xps;

namespace ReportGenerator.Views
{
    /// <summary>
    /// Interaction logic for PartialReportView.xaml
    /// </summary> 
    public partial class PartialReportView : UserControl
    {
        /// <summary>
        /// Resolved once in the constructor; supplies the patient, date range and readings used by
        /// the layout and by the PDF file name.
        /// </summary>
        private IDataContainer dataContainer;
        /// <summary>
        /// Width of one table column. Every label's size and left offset comes from it, and each
        /// table grid is three columns wide (360).
        /// </summary>
        private readonly int szerokosc=120;
        /// <summary>
        /// Height of the table header row, which is also the top offset of the first data row.
        /// </summary>
        private readonly int naglowekWysokosc = 40;
        private readonly int naglowekRozmiarCzcionki = 16;
        private readonly int rozmiarCzcionki = 14;
        /// <summary>
        /// Height of one data row; a date label is this times the number of rows in its day block.
        /// </summary>
        private readonly int komurkaWysokosc = 30;
        /// <summary>
        /// Rows per table column. It is set to 22 on the first page and 28 on later pages before
        /// any read, so this initial 30 never reaches the layout.
        /// </summary>
        private int liczbaKomurekWBloku = 30;

        public PartialReportView()
        {
            InitializeComponent();
            DataContext = new ViewModels.PartialReportViewModel(this);
            dataContainer = ServiceLocator.Current.GetInstance<IDataContainer>();

            // Pages are only built when the container holds period data; otherwise this class adds
            // no pages to reportDocument.
            if (dataContainer.PeriodDataContainer.Any())
            {
                initializeDocument();
            }
        }

        /// <summary>
        /// Lays out every page in one pass and adds each to reportDocument. It reads the readings
        /// in time order with a single running index shared by both columns of all pages, so each
        /// reading appears once.
        /// </summary>
        private void initializeDocument()
        {
            #region startPage
            // Start-page header block; it is added only to page 1 further down.
            Grid grid = new Grid();
            grid.HorizontalAlignment = HorizontalAlignment.Stretch;
            grid.VerticalAlignment = VerticalAlignment.Top;
            grid.Margin = new Thickness(0, 0, 40, 0);
            grid.MinWidth = 750;


            Image im = new Image();
            BitmapImage logo = new BitmapImage();
            logo.BeginInit();
            logo.UriSource = new Uri("pack://application:,,,/images/logo.png", UriKind.RelativeOrAbsolute);
            // OnLoad decodes the whole image at EndInit, so the bitmap is ready in memory before
            // the page is written out.
            logo.CacheOption = BitmapCacheOption.OnLoad;
            logo.EndInit();
            im.Source = logo;

            im.Height = 50;
            im.Width = 400;
            im.HorizontalAlignment = HorizontalAlignment.Left;
            im.VerticalAlignment = VerticalAlignment.Top;

            TextBlock dateTB = new TextBlock();
            // The time shown is when the document was built, not when it is exported, since
            // GeneratePdf writes this prebuilt document.
            dateTB.Text =Languages.lang_rg.reportDate+ (string.Format(" {0:dd.MM.yyyy HH:mm}", DateTime.Now));
            dateTB.HorizontalAlignment = HorizontalAlignment.Right;
            dateTB.VerticalAlignment = VerticalAlignment.Top;
            dateTB.Margin = new Thickness(40, 0,40,0);

            TextBlock birdDate = new TextBlock();
            birdDate.Text = Languages.lang_rg.reportBirdDate + string.Format(" {0:dd.MM.yyyy}", dataContainer.CurentPatient.DataUrodzenia);
            birdDate.HorizontalAlignment = HorizontalAlignment.Left;
            birdDate.VerticalAlignment = VerticalAlignment.Top;
            birdDate.Margin = new Thickness(0, 60, 0,0);
            birdDate.FontSize = 12;

            TextBlock intervalTB = new TextBlock();
            intervalTB.Text =Languages.lang_rg.reportInterval + (string.Format(" {0:dd.MM.yyyy} - {1:dd.MM.yyyy}", dataContainer.FromDate, dataContainer.ToDate));
            intervalTB.HorizontalAlignment = HorizontalAlignment.Left;
            intervalTB.VerticalAlignment = VerticalAlignment.Top;
            intervalTB.Margin = new Thickness(0, 80, 0,0);
            intervalTB.FontSize = 12;          

            TextBlock nameTB = new TextBlock();
            nameTB.Text = string.Format("{0} {1}", dataContainer.CurentPatient.Imie, dataContainer.CurentPatient.Nazwisko);
            nameTB.HorizontalAlignment = HorizontalAlignment.Left;
            nameTB.VerticalAlignment = VerticalAlignment.Top;
            nameTB.Margin = new Thickness(22, 110, 0,0);
            nameTB.FontSize = 24;
            nameTB.FontWeight = FontWeights.Bold;

            grid.Children.Add(im);
            grid.Children.Add(dateTB);
            grid.Children.Add(birdDate);
            grid.Children.Add(intervalTB);
            grid.Children.Add(nameTB);
            #endregion


            List<GlucoseData> dane=new List<GlucoseData>();
            // The strict comparisons leave out readings stamped exactly at FromDate or ToDate.
            // Time ordering is required because day blocks are found by comparing each reading
            // with the next one.
            foreach (GlucoseData data in dataContainer.GlucodeDataContainer.Where(s=>s.MeasurementDate>dataContainer.FromDate && s.MeasurementDate<dataContainer.ToDate).OrderBy(d=>d.MeasurementDate))
            {
                dane.Add(data);
            }

            int count = dane.Count();
            int measurementIndex = 0;

            #region stronaTabelki
            int pageNumber = 0;
            // pomoc keeps the page loop running; wynik is the index just past the current column's
            // last reading; parzystosc is declared outside the loop so the day colours keep
            // alternating across columns and pages.
            bool pomoc = true;
            int wynik = 0;
            bool parzystosc = true;

            // Page total, assuming 44 rows on page 1 (two columns of 22) and 56 on each later page
            // (two of 28). Integer division truncates toward zero. For count 10, 1 + (-34/56) = 1;
            // for 100, 1 + 56/56 = 2 and 100 is not over 100, so 2; for 101, 2 and then 101 > 100
            // gives 3.
            int strony = 1 + (count - 44) / 56;
            if (strony == 1)
            {
                if (count > 44) strony = strony + 1;
            }
            else if (strony > 1)
            {
                if (count > 44 + (strony - 1) * 56)
                    strony = strony + 1;
            }

            // Each pass builds one page and fills its left column and then its right one.
            while (pomoc)
            {
                PageContent pageContent = new PageContent();
                FixedPage pg = new FixedPage();

                Grid tabelaPage = new Grid();
                tabelaPage.HorizontalAlignment = HorizontalAlignment.Stretch;
                tabelaPage.VerticalAlignment = VerticalAlignment.Top;
                tabelaPage.Height = 960;
                // The 40-unit margin on all sides frames the 960-high content area.
                tabelaPage.Margin = new Thickness(40);

                pageNumber++;
                
                //TextBlock górny opis:
                TextBlock tbimientialog = new TextBlock();
                tbimientialog.Text = string.Format("{0} {1}", dataContainer.CurentPatient.Imie, dataContainer.CurentPatient.Nazwisko);
                tbimientialog.HorizontalAlignment = HorizontalAlignment.Left;
                tbimientialog.VerticalAlignment = VerticalAlignment.Top;
                tbimientialog.Margin = new Thickness(0, 0, 0, 0);
                tbimientialog.FontSize = 20;
                tbimientialog.FontWeight = FontWeights.Bold;

                TextBlock tbdatatabldialog = new TextBlock();
                tbdatatabldialog.Text = Languages.lang_rg.reportDate + (string.Format(" {0:dd.MM.yyyy HH:mm}", DateTime.Now));
                tbdatatabldialog.HorizontalAlignment = HorizontalAlignment.Right;
                tbdatatabldialog.VerticalAlignment = VerticalAlignment.Top;
                tbdatatabldialog.Margin = new Thickness(0, 0, 60, 0);

                TextBlock pageTB = new TextBlock();
                // Shows the current page over the total estimated above.
                pageTB.Text = Languages.lang_rg.page +(string.Format(" {0}/{1}",pageNumber,strony));
                pageTB.HorizontalAlignment = HorizontalAlignment.Center;
                pageTB.VerticalAlignment = VerticalAlignment.Bottom;
                // The negative top margin moves the bottom-aligned footer down into the page
                // margin.
                pageTB.Margin = new Thickness(0, -30, 0, 0);
                tabelaPage.Children.Add(pageTB);


                // Page 1 carries the start-page header and table title, which leaves room for only
                // 22 rows per column; later pages carry a compact name and date line and get 28.
                if (pageNumber == 1)
                {
                    TextBlock chartTitle = CreateChartTitleTextBlock(Languages.lang_rg.tableTitle);
                    chartTitle.Margin= new Thickness(0, 190, 0, 0); 
                    tabelaPage.Children.Add(chartTitle);

                    tabelaPage.Children.Add(grid);
                    liczbaKomurekWBloku = 22;
                }
                else
                {
                    liczbaKomurekWBloku = 28;
                    tabelaPage.Children.Add(tbimientialog);
                    tabelaPage.Children.Add(tbdatatabldialog);
                }

                //DODANIE 2 GRIDOW TABELARYCZNYCH
                Grid grid1 = new Grid();
                // Two columns side by side. The top margin clears the start-page header on page 1
                // (220) or the compact header on later pages (30).
                grid1.Width = 3 * szerokosc;
                grid1.HorizontalAlignment = HorizontalAlignment.Left;
                grid1.VerticalAlignment = VerticalAlignment.Top;
                if(pageNumber==1) grid1.Margin = new Thickness(0, 220, 0, 0);
                else grid1.Margin = new Thickness(0, 30, 0, 0);

                Grid grid2 = new Grid();
                grid2.Width = 3 * szerokosc;
                grid2.HorizontalAlignment = HorizontalAlignment.Left;
                grid2.VerticalAlignment = VerticalAlignment.Top;

                // grid2 starts where grid1 ends, at the width of three columns.
                if (pageNumber == 1) grid2.Margin = new Thickness(3*szerokosc, 220, 0, 0);
                else                grid2.Margin = new Thickness(3*szerokosc, 30, 0, 0);

                //GRID1
                if (measurementIndex < count)
                {
                    // Header left offsets are 0, 118 and 236, so neighbouring 120-wide headers
                    // overlap by two units and share their 2-thick borders.
                    Label lbData = CreataTitleTableLabel(Languages.lang_rg.headerDate, 0);
                    Label lbHour = CreataTitleTableLabel(Languages.lang_rg.headerHour, szerokosc - 2);
                    Label lbWart = CreataTitleTableLabel(Languages.lang_rg.headerValue, (2*szerokosc) - 4);
                    grid1.Children.Add(lbData);
                    grid1.Children.Add(lbHour);
                    grid1.Children.Add(lbWart);

                    string data = null;
                    int lastIndex = 0;
                    int komurkiWBloku = 0;
                    // Stops the column after its row budget; padding rows below can shrink this
                    // end index.
                    wynik = measurementIndex + liczbaKomurekWBloku;
                    while (measurementIndex < wynik)
                    {
                        // Row top = header height + row index × row height; for example, the third
                        // row (lastIndex 2) sits at 40 + 2 × 30 = 100.
                        Label lbHourWartosc = CreateDataTableLabel(string.Format("{0:HH:mm}", dane[measurementIndex].MeasurementDate), szerokosc - 2, naglowekWysokosc + (lastIndex * komurkaWysokosc), komurkaWysokosc, parzystosc);
                        Label lbWartProbki = CreateDataTableLabel(dane[measurementIndex].Value.ToString(), (2 * szerokosc) - 3, naglowekWysokosc + (lastIndex * komurkaWysokosc), komurkaWysokosc, parzystosc);
                        grid1.Children.Add(lbHourWartosc);
                        grid1.Children.Add(lbWartProbki);

                        DateTime current = dane[measurementIndex].MeasurementDate;
                        // The last reading gets year 1 as its "next" date, which never matches a
                        // real date, so the final day block is always closed.
                        DateTime next = measurementIndex == count - 1 ? new DateTime(1, 1, 1) : dane[measurementIndex + 1].MeasurementDate;


                        komurkiWBloku++;
                        // A day block also closes at the column's last slot, so a day split across
                        // columns or pages gets a date label in each column.
                        if (current.Date != next.Date || (measurementIndex == wynik - 1))
                        {
                            //dodawanie pustych komurek na koniec bloków (dat):
                            if (komurkiWBloku == 1)
                            {
                                // A day with one reading gets an empty row below it, so its
                                // two-line date and weekday label spans two rows instead of one.
                                lastIndex = lastIndex + 1;
                                Label labe = CreateDataTableLabel("", szerokosc - 2, naglowekWysokosc + (lastIndex * komurkaWysokosc), komurkaWysokosc, parzystosc);
                                Label label = CreateDataTableLabel("", (2 * szerokosc) - 3, naglowekWysokosc + (lastIndex * komurkaWysokosc), komurkaWysokosc, parzystosc);
                                grid1.Children.Add(labe);
                                grid1.Children.Add(label);
                                komurkiWBloku++;
                                // The padding row uses one of the column's slots, so one fewer
                                // reading fits in this column.
                                wynik--;
                            }

                            data = string.Format("{0:dd.MM.yyyy\ndddd}", dane[measurementIndex].MeasurementDate);
                            // Tops the label at the block's first row and spans all its rows. For
                            // example, three rows ending at lastIndex 2 give top 40 + 60 − 60 = 40
                            // and height 90.
                            Label lbDate = CreateDataTableLabel(data, 0, naglowekWysokosc + (lastIndex * komurkaWysokosc) - (komurkiWBloku - 1) * komurkaWysokosc, komurkaWysokosc * komurkiWBloku, parzystosc);
                            grid1.Children.Add(lbDate);
                            komurkiWBloku = 0;
                            // Each day block gets the other background colour from the one before
                            // it.
                            parzystosc = !parzystosc;

                        }
                        measurementIndex++;
                        lastIndex = lastIndex + 1;
                        // All readings are placed, so the column ends early even if slots remain.
                        if (measurementIndex == count)
                        {
                            break;
                        }
                    }
                }
                //GRID2
                if (measurementIndex < count)
                {
                    Label lbData = CreataTitleTableLabel(Languages.lang_rg.headerDate, 0);
                    Label lbHour = CreataTitleTableLabel(Languages.lang_rg.headerHour, szerokosc - 2);
                    Label lbWart = CreataTitleTableLabel(Languages.lang_rg.headerValue, (2 * szerokosc) - 4);
                    grid2.Children.Add(lbData);
                    grid2.Children.Add(lbHour);
                    grid2.Children.Add(lbWart);

                    string data = null;
                    int lastIndex = 0;
                    int komurkiWBloku = 0;
                    wynik = measurementIndex + liczbaKomurekWBloku;
                    // i and measurementIndex start equal and both advance once per pass, so this
                    // loop ends at the same point as grid1's while loop; the body reads
                    // measurementIndex.
                    for(int i=measurementIndex; i < wynik; i++)
                    {
                        // Same row layout, day-block closing and padding rules as in grid1, placed
                        // in the right-hand grid.
                        Label lbHourWartosc = CreateDataTableLabel(string.Format("{0:HH:mm}", dane[measurementIndex].MeasurementDate), szerokosc-2, naglowekWysokosc + (lastIndex * komurkaWysokosc), komurkaWysokosc, parzystosc);
                        Label lbWartProbki = CreateDataTableLabel(dane[measurementIndex].Value.ToString(), (2 * szerokosc) - 3, naglowekWysokosc + (lastIndex * komurkaWysokosc), komurkaWysokosc, parzystosc);
                        grid2.Children.Add(lbHourWartosc);
                        grid2.Children.Add(lbWartProbki);

                        DateTime current = dane[measurementIndex].MeasurementDate;
                        DateTime next = measurementIndex == count - 1 ? new DateTime(1, 1, 1) : dane[measurementIndex + 1].MeasurementDate;
                        komurkiWBloku++;
                        if (current.Date != next.Date||(measurementIndex==wynik-1))
                        {
                            //dodawanie pustych komurek na koniec bloków (dat):
                            if (komurkiWBloku == 1)
                            {
                                lastIndex = lastIndex + 1;
                                Label labe = CreateDataTableLabel("", szerokosc - 2, naglowekWysokosc + (lastIndex * komurkaWysokosc), komurkaWysokosc, parzystosc);
                                Label label = CreateDataTableLabel("", (2 * szerokosc) - 3, naglowekWysokosc + (lastIndex * komurkaWysokosc), komurkaWysokosc, parzystosc);
                                grid2.Children.Add(labe);
                                grid2.Children.Add(label);
                                komurkiWBloku++;
                                wynik--;
                            }

                            data = string.Format("{0:dd.MM.yyyy\ndddd}", dane[measurementIndex].MeasurementDate);
                            Label lbDate = CreateDataTableLabel(data, 0, naglowekWysokosc + (lastIndex * komurkaWysokosc)-(komurkiWBloku-1)*komurkaWysokosc, komurkaWysokosc * komurkiWBloku, parzystosc);
                            grid2.Children.Add(lbDate);
                            komurkiWBloku = 0;
                            parzystosc = !parzystosc;

                        }
                        measurementIndex++;
                        lastIndex = lastIndex + 1;
                        if (measurementIndex == count)
                        {
                            break;
                        }
                    }
                }

                // The page loop ends once the shared index has passed the last reading. With no
                // readings, one page is still built carrying only the headers.
                if (measurementIndex >= count)
                    pomoc = false;

                tabelaPage.Children.Add(grid1);
                tabelaPage.Children.Add(grid2);
                pg.Children.Add(tabelaPage);
                pageContent.Child = pg;
                // Each FixedPage is wrapped in a PageContent before being added to the document's
                // page collection.
                reportDocument.Pages.Add(pageContent);
            }
            #endregion
        }

        /// <summary>
        /// Returns a top-aligned, stretching grid with a 40-unit right margin and a minimum width
        /// of 750, offset by the given left and top margins.
        /// </summary>
        private Grid CreateChartGrid(int leftMargin,int topMargin)
        {
            return new Grid() 
            { 
                HorizontalAlignment = HorizontalAlignment.Stretch, 
                VerticalAlignment = VerticalAlignment.Top, 
                Margin = new Thickness(leftMargin, topMargin, 40, 0), MinWidth = 750 
            };
        }
        /// <summary>
        /// Returns a bold, 14-point, top-left title; the caller may replace its default margin.
        /// </summary>
        private TextBlock CreateChartTitleTextBlock(string text)
        {
            return new TextBlock()
            {
                Text = text,
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Top,
                Margin = new Thickness(20, 10, 0, 0),
                FontSize = 14,
                FontWeight = FontWeights.Bold       
            };
        }
        /// <summary>
        /// Header cell: 120 wide and 40 high, with a 2-thick black border on a sandy background;
        /// only its left offset varies.
        /// </summary>
        private Label CreataTitleTableLabel(string content,int leftMargin)
        {
            return new Label()
            {
                Content = content,
                BorderBrush = Brushes.Black,
                BorderThickness = new Thickness(2),
                Background = Brushes.SandyBrown,
                Width = szerokosc,
                Height = naglowekWysokosc,
                FontSize = naglowekRozmiarCzcionki,
                FontWeight = FontWeights.Bold,
                FontFamily = new FontFamily("Segoe UI"),
                HorizontalContentAlignment = HorizontalAlignment.Center,
                VerticalContentAlignment = VerticalAlignment.Center,
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Top,
                Margin = new Thickness(leftMargin, 0, 0, 0)
            };
        }
        /// <summary>
        /// Data cell, one unit narrower than a column with a 1-thick border. isParity picks Snow or
        /// Wheat so alternating day blocks can be told apart, and the height varies so date labels
        /// can span several rows.
        /// </summary>
        private Label CreateDataTableLabel(string content,int leftMargin,int topMargin,int height, bool isParity)
        {
            Label tek = new Label();
            tek.Content = content;
            tek.BorderBrush = Brushes.Black;
            tek.BorderThickness = new Thickness(1);
            if (isParity)
                tek.Background = Brushes.Snow;
            else
                tek.Background = Brushes.Wheat;
            tek.Width = szerokosc-1;
            tek.Height = height;
            tek.FontSize = rozmiarCzcionki;
            tek.FontFamily = new FontFamily("Segoe UI");
            tek.HorizontalContentAlignment = HorizontalAlignment.Center;
            tek.VerticalContentAlignment = VerticalAlignment.Center;
            tek.HorizontalAlignment = HorizontalAlignment.Left;
            tek.VerticalAlignment = VerticalAlignment.Top;
            tek.Margin = new Thickness(leftMargin, topMargin, 0, 0);

            return tek;
        }

        /// <summary>
        /// Asks the user for a target path and converts the prebuilt reportDocument to a PDF there;
        /// cancelling the dialog does nothing.
        /// </summary>
        public void GeneratePdf()
        {
            // The suggested file name is the patient's first and last name, today's date and a
            // fixed suffix.
            string name = string.Format("{0} {1} {2}", dataContainer.CurentPatient.Imie, dataContainer.CurentPatient.Nazwisko, string.Format("{0:dd.MM.yyyy}", DateTime.Now)) + " czastkowy.pdf";

            System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog();
            dialog.Filter = "Pdf File (*.pdf)|*.pdf|Show All Files (*.*)|*.*";
            dialog.FileName = name;
            dialog.Title =Languages.lang_rg.saveFile;
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // The XPS is built in memory only as input for the PDF converter; no XPS file is
                // written to disk.
                MemoryStream fs = new MemoryStream();
                Package package = Package.Open(fs, FileMode.Create);
                XpsDocument doc = new XpsDocument(package);
                XpsDocumentWriter writer = XpsDocument.CreateXpsDocumentWriter(doc);
                writer.Write(reportDocument);
                // Closing the XPS document and then the package finishes writing it into fs before
                // the converter reads the stream.
                doc.Close();
                package.Close();
                try
                {
                    string documentPath = dialog.FileName;
                    // Reads the in-memory XPS back and converts it to a PDF at the chosen path.
                    PdfSharp.Xps.XpsConverter.Convert(PdfSharp.Xps.XpsModel.XpsDocument.Open(fs), documentPath, 0);
                }
                catch(Exception)
                {
                    // Errors while reopening or converting the XPS are shown in a message box
                    // instead of propagating to the caller.
                    MessageBox.Show(Languages.lang_rg.pdfError,Languages.lang_rg.pdfErrorTitle,MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
        }
    }
}
