/*
 * Builds a printable multi-page glucose report for the current patient and exports it as a PDF.
 * The constructor fetches the shared data container. Only when the period holds measurements does
 * it call initializeView. That method fills reportDocument with a title page and then data pages.
 * The title page holds patient details, summary figures and charts. Each data page holds a
 * two-column table of measurements grouped by date, built from the label helpers at the bottom,
 * which share the width, height and font fields. GeneratePdf writes whatever pages reportDocument
 * holds at that moment to an in-memory XPS package and converts it to a PDF file the user picks.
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
using System.Windows.Shapes;
using System.Windows.Xps;
using DataCotainerModule;
using CommonServiceLocator;
using DataCotainerModule.Buisness;
using System.Windows.Xps.Serialization;
using ChartesModule.View;
using ChartesModule.ViewModel;
using DataCotainerModule.Logger;
using PdfSharp.Xps.XpsModel;
using PdfSharp.Xps;
using System.Reflection;
using System.IO;
using System.Windows.Media.Imaging;
using System.Printing;

namespace ReportGenerator.Views
{
    /// <summary>
    /// Interaction logic for ReportGeneratorView.xaml
    /// </summary>
    public partial class ReportGeneratorView : UserControl
    {
        /// <summary>
        /// Chart controls placed on the report pages; they are created only in initializeView, so
        /// they stay null when the constructor skips it.
        /// </summary>
        private ReportLineChartView primaryChart;
        private ReportDayChartView dayChart;
        private ReportPieChartView statisticChart;
        private ReportWeekChartView weekChart;
        /// <summary>
        /// Data source taken from the service locator; it supplies the period's measurements, the
        /// current patient and the FromDate/ToDate interval printed on the title page.
        /// </summary>
        private IDataContainer dataContainer;

        /// <summary>
        /// Pages are added to reportDocument here only when the period has at least one
        /// measurement; with an empty period this constructor adds none.
        /// </summary>
        public ReportGeneratorView()
        {
            try
            {
                InitializeComponent();
                // The DataContext is set before the container lookup, so the view model exists
                // even if the lookup or the report build below throws.
                this.DataContext = new ViewModels.ReportGeneratorViewModel(this);

                dataContainer = ServiceLocator.Current.GetInstance<IDataContainer>();

                // initializeView indexes into the data and sizes the page count from the item
                // count, so it is only run on a non-empty period.
                if (dataContainer.PeriodDataContainer.Any())
                    initializeView();
            }
            catch (Exception ex)
            {
                // Setup failures are only logged; the control is still constructed, possibly
                // without report pages.
                Logger.Write(ex.Message, ex.StackTrace, ex.TargetSite.Name);
            }
        }

        /// <summary>
        /// Table column width in pixels; column offsets, header cell width and data cell width are
        /// all derived from it.
        /// </summary>
        private readonly int szerokosc = 120;
        /// <summary>
        /// Height of the table header row; it is also the top offset of the first data row in every
        /// block.
        /// </summary>
        private readonly int naglowekWysokosc = 40;
        private readonly int naglowekRozmiarCzcionki = 16;
        private readonly int rozmiarCzcionki = 14;
        /// <summary>
        /// Height of one data row, so row n of a block sits at 40 + n*30 pixels.
        /// </summary>
        private readonly int komurkaWysokosc = 30;
        /// <summary>
        /// Rows per table block; the initial 30 is overwritten on every pass of the page loop with
        /// 18 for page 2 or 28 for later pages.
        /// </summary>
        private int liczbaKomurekWBloku = 30;

        /// <summary>
        /// Builds the title page and then one data page per loop pass, appending each to
        /// reportDocument in order; the table loop relies on the measurements being in the
        /// container's order, grouping consecutive items with the same date.
        /// </summary>
        private void initializeView()
        {
            try
            {
                // The title page holds the header grid, the statistics grid and the line and day
                // charts.
                FixedPage logoPage = new FixedPage();
                Grid logoGrid = new Grid();
                logoGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                logoGrid.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                logoGrid.Margin = new Thickness(40, 40, 40, 0);
                logoGrid.MinWidth = 750;

                string exePath = System.IO.Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);


                Image logoImage = new Image();
                BitmapImage logo = new BitmapImage();
                logo.BeginInit();
                // Loaded from the application's packed resources; OnLoad reads the whole image
                // during EndInit instead of on first use.
                logo.UriSource = new Uri("pack://application:,,,/images/logo.png");
                logo.CacheOption = BitmapCacheOption.OnLoad;
                logo.EndInit();
                logoImage.Source = logo;
                logoImage.Height = 50;
                logoImage.Width = 400;
                logoImage.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                logoImage.VerticalAlignment = System.Windows.VerticalAlignment.Top;

                TextBlock dateTextBlock = new TextBlock();
                // Time stamp of report generation, formatted as day.month.year hours:minutes.
                dateTextBlock.Text = Languages.lang_rg.reportDate + String.Format(" {0:dd.MM.yyyy HH:mm}", DateTime.Now);
                dateTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                dateTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                dateTextBlock.Margin = new Thickness(40, 0, 40, 0);
                TextBlock birdDateTextBlock = new TextBlock();
                birdDateTextBlock.Text = Languages.lang_rg.reportBirdDate + String.Format(" {0:dd.MM.yyyy}", dataContainer.CurentPatient.DataUrodzenia);
                birdDateTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                birdDateTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                // All header items share one Grid cell and are stacked by top margin: birth date
                // at 60, interval at 80 and patient name at 110 pixels, under the 50-pixel logo.
                birdDateTextBlock.Margin = new Thickness(0, 120/2, 0, 0);
                birdDateTextBlock.FontSize = 12;

                TextBlock intervalTextBlock = new TextBlock();
                // Shows the period bounds from the container, not the dates of the first and last
                // measurement.
                intervalTextBlock.Text = Languages.lang_rg.reportInterval + String.Format(" {0:dd.MM.yyyy} - {1:dd.MM.yyyy}", dataContainer.FromDate, dataContainer.ToDate);
                intervalTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                intervalTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                intervalTextBlock.Margin = new Thickness(0, 160/2, 0, 0);
                intervalTextBlock.FontSize = 12;

                TextBlock patientTextBlock = new TextBlock();
                patientTextBlock.Text = String.Format("{0} {1}", dataContainer.CurentPatient.Imie, dataContainer.CurentPatient.Nazwisko);
                patientTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                patientTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                patientTextBlock.Margin = new Thickness(22, 220/2, 0, 0);
                patientTextBlock.FontSize = 24;
                patientTextBlock.FontWeight = FontWeights.Bold;

                logoGrid.Children.Add(logoImage);
                logoGrid.Children.Add(dateTextBlock);
                logoGrid.Children.Add(birdDateTextBlock);
                logoGrid.Children.Add(intervalTextBlock);
                logoGrid.Children.Add(patientTextBlock);

                // Each figure below is read from this model with a separate call; the sample count
                // is requested twice.
                var statistic = new StatisticModule.Model.StatisticModel();

                Grid statisitcGrid = new Grid();
                statisitcGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                statisitcGrid.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                // Statistics block starts 140 pixels down, below the header items; the pie chart
                // sits on its left and the text column on its right.
                statisitcGrid.Margin = new Thickness(40, 280/2, 40, 0);
                statisitcGrid.MinWidth = 750;

                statisticChart = new ReportPieChartView();
                statisticChart.Height = 300;
                statisticChart.Width = 450;
                statisticChart.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                statisticChart.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                statisticChart.Margin = new Thickness(0, 60/2, 0, 0);

                TextBlock statHeadr = new TextBlock();
                statHeadr.Text = Languages.lang_rg.statTitle;
                statHeadr.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                statHeadr.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                statHeadr.Margin = new Thickness(40/2, 90/2, 0, 0);
                statHeadr.FontSize = 14;
                statHeadr.FontWeight = FontWeights.Bold;

                Grid labelGrid = new Grid();
                labelGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                labelGrid.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                labelGrid.Height = 300;
                labelGrid.Width = 300;
                // Right-hand text column; its rows sit at top offsets 40, 65, 90 and 115 for
                // count, average, maximum and minimum, then the range heading at 145 and its
                // bounds at 170 and 195.
                labelGrid.Margin = new Thickness(0, 140/2, 0, 0);


                TextBlock statisticheaderLabel = new TextBlock();
                statisticheaderLabel.Text = Languages.lang_rg.stat;
                statisticheaderLabel.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                statisticheaderLabel.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                statisticheaderLabel.Margin = new Thickness(40/2, 0, 0, 0);
                statisticheaderLabel.FontSize = 20;
                statisticheaderLabel.FontWeight = FontWeights.Bold;

              
                TextBlock measurementcountTextBlock = new TextBlock();
                measurementcountTextBlock.Text = String.Format("{0}", statistic.GetNumberOfSamplesCount());
                measurementcountTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                measurementcountTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                // Each figure is a 50-pixel bold number at left 10, with its caption starting at
                // left 65 on the same top offset.
                measurementcountTextBlock.Margin = new Thickness(20/2, 80/2, 0, 0);
                measurementcountTextBlock.Width = 50;
                measurementcountTextBlock.FontSize = 16;
                measurementcountTextBlock.FontWeight = FontWeights.Bold;

                TextBlock measurementheaderTextBlock = new TextBlock();
                // Counts of 5 or more take the measurement string and smaller counts take
                // measurements.
                measurementheaderTextBlock.Text = statistic.GetNumberOfSamplesCount()>=5? Languages.lang_rg.measurement: Languages.lang_rg.measurements;
                measurementheaderTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                measurementheaderTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                measurementheaderTextBlock.Margin = new Thickness(130/2, 80/2, 0, 0);
                measurementheaderTextBlock.FontSize = 16;

                TextBlock avargeTextBlock = new TextBlock();
                avargeTextBlock.Text = String.Format("{0}",statistic.GetAvargeValue());
                avargeTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                avargeTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                avargeTextBlock.Margin = new Thickness(20/2, 130/2, 0, 0);
                avargeTextBlock.Width = 50;
                avargeTextBlock.FontSize = 16;
                avargeTextBlock.FontWeight = FontWeights.Bold;

                TextBlock avargeHeaderTextBlock = new TextBlock();
                // This caption is a fixed literal with the unit, not a resource from the language
                // file like the other captions.
                avargeHeaderTextBlock.Text = "mg/dl średnia glikemia.";
                avargeHeaderTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                avargeHeaderTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                avargeHeaderTextBlock.Margin = new Thickness(130/2, 130/2, 0, 0);
                avargeHeaderTextBlock.FontSize = 16;

                TextBlock maxvalueTextBlock = new TextBlock();
                maxvalueTextBlock.Text = String.Format("{0}",statistic.GetMaxValue());
                maxvalueTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                maxvalueTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                maxvalueTextBlock.Margin = new Thickness(20/2, 180/2, 0, 0);
                maxvalueTextBlock.Width = 50;
                maxvalueTextBlock.FontSize = 16;
                maxvalueTextBlock.FontWeight = FontWeights.Bold;

                TextBlock maxvalueHeaderTextBlock = new TextBlock();
                maxvalueHeaderTextBlock.Text = Languages.lang_rg.topValue;
                maxvalueHeaderTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                maxvalueHeaderTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                maxvalueHeaderTextBlock.Margin = new Thickness(130/2, 180/2, 0, 0);
                maxvalueHeaderTextBlock.FontSize = 16;


                TextBlock minvalueTextBlock = new TextBlock();
                minvalueTextBlock.Text = String.Format("{0}",statistic.GetMinValue());
                minvalueTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                minvalueTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                minvalueTextBlock.Margin = new Thickness(20/2, 230/2, 0, 0);
                minvalueTextBlock.Width = 50;
                minvalueTextBlock.FontSize = 16;
                minvalueTextBlock.FontWeight = FontWeights.Bold;

                TextBlock minvalueHeaderTextBlock = new TextBlock();
                minvalueHeaderTextBlock.Text = Languages.lang_rg.lowValue;
                minvalueHeaderTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                minvalueHeaderTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                minvalueHeaderTextBlock.Margin = new Thickness(130/2, 230/2, 0, 0);
                minvalueHeaderTextBlock.FontSize = 16;

                TextBlock zakresTextBlock = new TextBlock();
                zakresTextBlock.Text = Languages.lang_rg.glucoseInterval;
                zakresTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                zakresTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                zakresTextBlock.Margin = new Thickness(40/2, 290/2, 0, 0);
                zakresTextBlock.FontSize = 16;
                zakresTextBlock.FontWeight = FontWeights.Bold;

                TextBlock zakresTopTextBlock = new TextBlock();
                // Upper and lower bounds of the patient's glucose range, shown with > and <
                // prefixes.
                zakresTopTextBlock.Text = String.Format("> {0}",dataContainer.CurentPatient.GlukozaZakresGorny);
                zakresTopTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                zakresTopTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                zakresTopTextBlock.Margin = new Thickness(20/2, 340/2, 0, 0);
                zakresTopTextBlock.Width = 50;
                zakresTopTextBlock.FontSize = 16;
                zakresTopTextBlock.FontWeight = FontWeights.Bold;

                TextBlock zakretTopHeaderTextBlock = new TextBlock();
                zakretTopHeaderTextBlock.Text = Languages.lang_rg.hight;
                zakretTopHeaderTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                zakretTopHeaderTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                zakretTopHeaderTextBlock.Margin = new Thickness(130/2, 340/2, 0, 0);
                zakretTopHeaderTextBlock.FontSize = 16;

                TextBlock zakresLowTextBlock = new TextBlock();
                zakresLowTextBlock.Text = String.Format("< {0}",dataContainer.CurentPatient.GlukozaZakresDolny);
                zakresLowTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                zakresLowTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                zakresLowTextBlock.Margin = new Thickness(20/2, 390/2, 0, 0);
                zakresLowTextBlock.Width = 50;
                zakresLowTextBlock.FontSize = 16;
                zakresLowTextBlock.FontWeight = FontWeights.Bold;

                TextBlock zakretLowHeaderTextBlock = new TextBlock();
                zakretLowHeaderTextBlock.Text = Languages.lang_rg.low;
                zakretLowHeaderTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                zakretLowHeaderTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                zakretLowHeaderTextBlock.Margin = new Thickness(130/2, 390/2, 0, 0);
                zakretLowHeaderTextBlock.FontSize = 16;

    
                labelGrid.Children.Add(statisticheaderLabel);

                labelGrid.Children.Add(measurementcountTextBlock);
                labelGrid.Children.Add(measurementheaderTextBlock);


                labelGrid.Children.Add(avargeTextBlock);
                labelGrid.Children.Add(avargeHeaderTextBlock);

                labelGrid.Children.Add(maxvalueTextBlock);
                labelGrid.Children.Add(maxvalueHeaderTextBlock);

                labelGrid.Children.Add(minvalueTextBlock);
                labelGrid.Children.Add(minvalueHeaderTextBlock);

                labelGrid.Children.Add(zakresTextBlock);
                labelGrid.Children.Add(zakresTopTextBlock);
                labelGrid.Children.Add(zakretTopHeaderTextBlock);
                labelGrid.Children.Add(zakresLowTextBlock);
                labelGrid.Children.Add(zakretLowHeaderTextBlock);

                statisitcGrid.Children.Add(statisticChart);
                statisitcGrid.Children.Add(statHeadr);
                statisitcGrid.Children.Add(labelGrid);

                // Line chart starts 460 pixels down on the title page and the day chart 260 pixels
                // below it at 720.
                Grid primaryChartGrid = CreateChartGrid(40, 920/2);

                TextBlock primaryChartTextBlock = CreateChartTitleTextBlock(Languages.lang_rg.lintChartTitle);

                primaryChart = new ReportLineChartView();
                primaryChart.Height = 250;
                primaryChart.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                primaryChart.Margin = new Thickness(0, 0, 40, 0);

                primaryChartGrid.Children.Add(primaryChartTextBlock);
                primaryChartGrid.Children.Add(primaryChart);

                Grid dayChartGrid = CreateChartGrid(40, 1440/2);

                TextBlock dayChartTextBlock = CreateChartTitleTextBlock(Languages.lang_rg.dayChartTitle);

                dayChart = new ReportDayChartView();
                dayChart.Height = 250;
                dayChart.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                dayChart.Margin = new Thickness(0, 0, 40, 0);

                dayChartGrid.Children.Add(dayChartTextBlock);
                dayChartGrid.Children.Add(dayChart);

                // The week chart grid is built here but placed on the first data page, 40 pixels
                // into that page's grid.
                Grid weekChartgrid = CreateChartGrid(0, 40);

                TextBlock weekChartTextBlock = CreateChartTitleTextBlock(Languages.lang_rg.weekChartTitle);

                weekChart = new ReportWeekChartView();
                weekChart.Height = 250;
                weekChart.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                weekChart.Margin = new Thickness(0, 0, 40,0);



                weekChartgrid.Children.Add(weekChartTextBlock);
                weekChartgrid.Children.Add(weekChart);

               

                logoPage.Children.Add(logoGrid);
                logoPage.Children.Add(statisitcGrid);
                logoPage.Children.Add(primaryChartGrid);
                logoPage.Children.Add(dayChartGrid);
               

                var reportPage = new PageContent();
                reportPage.Child = logoPage;
                // Title page is added before any data page, so it is always page 1 of the
                // document.
                reportDocument.Pages.Add(reportPage);

                // Copied into a list so the table code can index by counter and look ahead at
                // counter+1.
                List<DataCotainerModule.Buisness.GlucoseData> dataList = new List<DataCotainerModule.Buisness.GlucoseData>();

                foreach (DataCotainerModule.Buisness.GlucoseData gd in dataContainer.PeriodDataContainer)
                {
                    dataList.Add(gd);
                }

                // counter is the index of the next measurement to place; it carries across both
                // columns and all pages, as does parity, which alternates cell backgrounds per
                // date group.
                int count = dataList.Count();
                int counter = 0;
                int pageNumber = 1;
                bool isWork = true;
                int iter = 0;
                bool parity = true;
                // Total pages including the title page: page 2 fits two blocks of 18 (36 rows),
                // each later page two of 28 (56). Integer division truncates toward zero, so any
                // count up to 91 starts at 2. For example, count 40 gives 2 + 4/56 = 2 and the
                // check below raises it to 3. Count 100 gives 2 + 64/56 = 3, and since 100 > 92 it
                // becomes 4.
                int pageCount = 2+((count - 36) / 56);
                if (pageCount == 2)
                {
                    // Here pageCount is 2, so the threshold is 36, the row capacity of page 2.
                    if (count > pageCount * 18) pageCount++;
                }
                else if (pageCount > 2)
                {
                    // Adds a page when rows remain beyond the pages counted so far: 36 on page 2
                    // plus 56 for each further page.
                    if (count > 36 + (pageCount - 2) * 56) pageCount++;
                }
                // Each pass builds one data page, fills its left block and then its right block,
                // and stops once every measurement has been placed.
                while (isWork)
                {
                    PageContent reportDataPage = new PageContent();
                    FixedPage dataPage = new FixedPage();
                    Grid reportDataGrid = new Grid();
                    reportDataGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                    reportDataGrid.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                    // The fixed 960-pixel height gives the bottom-aligned page number a fixed
                    // place on every data page.
                    reportDataGrid.Height = 960;
                    reportDataGrid.Margin = new Thickness(40, 40, 40, 40);
                    // Incremented first, so the first data page is numbered 2, after the title
                    // page.
                    pageNumber++;

                    TextBlock patientDataTextBlock = new TextBlock();
                    patientDataTextBlock.Text = String.Format("{0} {1}", dataContainer.CurentPatient.Imie, dataContainer.CurentPatient.Nazwisko);
                    patientDataTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    patientDataTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                    patientDataTextBlock.Margin = new Thickness(0, 0, 0, 0);
                    patientDataTextBlock.FontSize = 20;
                    patientDataTextBlock.FontWeight = FontWeights.Bold;

                    TextBlock dateDataTextBlock = new TextBlock();
                    dateDataTextBlock.Text = Languages.lang_rg.reportDate+String.Format(" {0:dd.MM.yyyy HH:mm}", DateTime.Now);
                    dateDataTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    dateDataTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                    dateDataTextBlock.Margin = new Thickness(0, 0, 60, 0);


                    TextBlock pageDataTextBlock = new TextBlock();
                    pageDataTextBlock.Text = Languages.lang_rg.page+String.Format(" {0}/{1}",pageNumber, pageCount);
                    pageDataTextBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    pageDataTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                    // Bottom-aligned with a negative top margin so it sits at the foot of the
                    // 960-pixel grid.
                    pageDataTextBlock.Margin = new Thickness(0, -30, 0, 0);

                    reportDataGrid.Children.Add(pageDataTextBlock);
                    reportDataGrid.Children.Add(patientDataTextBlock);
                    reportDataGrid.Children.Add(dateDataTextBlock);
               

                    // The first data page also carries the week chart and the table heading, which
                    // leaves room for only 18 rows per column instead of 28.
                    if (pageNumber == 2)
                    {

                        TextBlock tableHeaderData = CreateChartTitleTextBlock(Languages.lang_rg.tableTitle);
                        // Heading at 310 pixels, just above the tables, which start at 340 on this
                        // page.
                        tableHeaderData.Margin = new Thickness(20, 300 + 20 / 2, 0, 0);

                        reportDataGrid.Children.Add(weekChartgrid);
                        reportDataGrid.Children.Add(tableHeaderData);
                        liczbaKomurekWBloku = 18;
                    }
                    else
                        liczbaKomurekWBloku = 28;


                    // Two 360-pixel columns side by side, the right one shifted 360 pixels; each
                    // holds one block of rows.
                    Grid leftValueGrid = new Grid();
                    leftValueGrid.Width = 360;
                    leftValueGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    leftValueGrid.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                    if (pageNumber == 2)
                        leftValueGrid.Margin = new Thickness(0, 340, 0, 0);
                    else
                        leftValueGrid.Margin = new Thickness(0, 30, 0, 0);

                    Grid rightValueGrid = new Grid();
                    rightValueGrid.Width = 360;
                    rightValueGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    rightValueGrid.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                    if (pageNumber == 2)
                        rightValueGrid.Margin = new Thickness(360, 340, 0, 0);
                    else
                        rightValueGrid.Margin = new Thickness(360, 30, 0, 0);


                    // counter is below count whenever a pass runs, so the left block is filled on
                    // every data page.
                    if (counter <= count)
                    { 
                        Label leftDateLabel = CreataTitleTableLabel(Languages.lang_rg.headerDate, 0);
                        // Header cells start at 0, 118 and 236, two pixels short of multiples of
                        // the 120 width, so neighbouring 2-pixel borders overlap.
                        Label leftHourLabel = CreataTitleTableLabel(Languages.lang_rg.headerHour, szerokosc - 2);
                        Label leftValueLabel = CreataTitleTableLabel(Languages.lang_rg.headerValue, 2 * szerokosc - 4);

                        leftValueGrid.Children.Add(leftDateLabel);
                        leftValueGrid.Children.Add(leftHourLabel);
                        leftValueGrid.Children.Add(leftValueLabel);
                        // dataCounter counts rows in the current date group; pomiarCounter is the
                        // row index within this block, including blank filler rows.
                        string dataLabel = null;
                        int dataCounter = 0;
                        int pomiarCounter = 0;

   
                            // One past the last index this block may take; it drops by one for
                            // each filler row, since a filler takes a row slot.
                            iter = counter + liczbaKomurekWBloku;

                            while (counter < iter)
                            {

                                // Hour and value cells are added for every measurement; the date
                                // cell is added once per date group, when the group closes.
                                Label leftHourOfRowLabel = CreateDataTableLabel(String.Format("{0:HH:mm}", dataList[counter].MeasurementDate), szerokosc - 2, naglowekWysokosc + pomiarCounter * komurkaWysokosc, komurkaWysokosc, parity);
                                Label leftValueOfRowLabel = CreateDataTableLabel(dataList[counter].Value.ToString(), 2 * szerokosc - 3, naglowekWysokosc + pomiarCounter * komurkaWysokosc, komurkaWysokosc, parity);

                                leftValueGrid.Children.Add(leftHourOfRowLabel);
                                leftValueGrid.Children.Add(leftValueOfRowLabel);


                                DateTime current = dataList[counter].MeasurementDate;
                                // The last measurement gets year 1 as its next date, so the final
                                // date group closes on that row.
                                DateTime next = (counter == count - 1) ? new DateTime(1, 1, 1) : dataList[counter+1].MeasurementDate;

                                dataCounter++;

                                // A group closes where the next measurement has another date or at
                                // the block's last slot, so a day split across two blocks gets a
                                // date cell in each.
                                if (current.Date != next.Date||counter==iter-1)
                                {
                                    // A one-row group gets a blank row below it, which makes its
                                    // date cell two rows tall. The filler takes a slot, so iter
                                    // drops by one and the block places one measurement fewer.
                                    if (dataCounter == 1)
                                    {
                                        pomiarCounter++;
                                        Label leftHourOfRowLabelEx = CreateDataTableLabel("", szerokosc - 2, naglowekWysokosc + pomiarCounter * komurkaWysokosc, komurkaWysokosc, parity);
                                        Label leftValueOfRowLabelEx = CreateDataTableLabel("", 2 * szerokosc - 3, naglowekWysokosc + pomiarCounter * komurkaWysokosc, komurkaWysokosc, parity);
                                        

                                        leftValueGrid.Children.Add(leftHourOfRowLabelEx);
                                        leftValueGrid.Children.Add(leftValueOfRowLabelEx);
                                        dataCounter++;
                                        iter--;
                                    }
                                    // Gives the date on one line and the full weekday name on the
                                    // next, using the current culture.
                                    dataLabel = String.Format("{0:dd.MM.yyyy\ndddd}", dataList[counter].MeasurementDate);
                                   
                                    // The date cell spans the group: top = 40 + pomiarCounter*30 -
                                    // (dataCounter-1)*30, height = 30*dataCounter. A group of
                                    // three rows ending at row 2 gets top 40 and height 90. A
                                    // single row at row 4 plus its filler at row 5 gets top 160
                                    // and height 60.
                                    Label leftDateOfRow = CreateDataTableLabel(dataLabel, 0, naglowekWysokosc + pomiarCounter * komurkaWysokosc - (dataCounter - 1) * komurkaWysokosc, komurkaWysokosc * dataCounter, parity);
                                    leftValueGrid.Children.Add(leftDateOfRow);


                                    dataCounter = 0;
                                    // The background alternates per date group, not per row.
                                    parity = !parity;
                                }
                                counter++;
                                pomiarCounter++;
                                // Stops mid-block when the data runs out, leaving the rest of the
                                // block empty.
                                if (counter == count)
                                    break;
                            }

                    }

                    // The right column gets a header and rows only if measurements remain after
                    // the left block.
                    if (counter < count)
                    {

                        Label leftDateLabel = CreataTitleTableLabel(Languages.lang_rg.headerDate, 0);
                        Label leftHourLabel = CreataTitleTableLabel(Languages.lang_rg.headerHour, szerokosc - 2);
                        Label leftValueLabel = CreataTitleTableLabel(Languages.lang_rg.headerValue, 2 * szerokosc - 4);

                        rightValueGrid.Children.Add(leftDateLabel);
                        rightValueGrid.Children.Add(leftHourLabel);
                        rightValueGrid.Children.Add(leftValueLabel);
                        string dataLabel = null;
                        int dataCounter = 0;
                        int pomiarCounter = 0;


                        // Same block bound as the left column, counted from where the left block
                        // stopped.
                        iter = counter + liczbaKomurekWBloku;


                        // j starts at counter and both advance by one per pass, so the bound check
                        // matches the left block's while loop; rows are always read through
                        // counter.
                        for(int j= counter;j<iter;j++)
                        {

                            // Same row, grouping and filler logic as the left block, written into
                            // rightValueGrid, with parity continuing from the left column.
                            Label leftHourOfRowLabel = CreateDataTableLabel(String.Format("{0:HH:mm}", dataList[counter].MeasurementDate), szerokosc - 2, naglowekWysokosc + pomiarCounter * komurkaWysokosc, komurkaWysokosc, parity);
                            Label leftValueOfRowLabel = CreateDataTableLabel(dataList[counter].Value.ToString(), 2 * szerokosc - 3, naglowekWysokosc + pomiarCounter * komurkaWysokosc, komurkaWysokosc, parity);

                            rightValueGrid.Children.Add(leftHourOfRowLabel);
                            rightValueGrid.Children.Add(leftValueOfRowLabel);


                            DateTime current = dataList[counter].MeasurementDate;
                            DateTime next = (counter == count - 1) ? new DateTime(1, 1, 1) : dataList[counter + 1].MeasurementDate;

                            dataCounter++;

                            if (current.Date != next.Date || counter == iter - 1)
                            {
                                if (dataCounter == 1)
                                {
                                    pomiarCounter++;
                                    Label leftHourOfRowLabelEx = CreateDataTableLabel("", szerokosc - 2, naglowekWysokosc + pomiarCounter * komurkaWysokosc, komurkaWysokosc, parity);
                                    Label leftValueOfRowLabelEx = CreateDataTableLabel("", 2 * szerokosc - 3, naglowekWysokosc + pomiarCounter * komurkaWysokosc, komurkaWysokosc, parity);


                                    rightValueGrid.Children.Add(leftHourOfRowLabelEx);
                                    rightValueGrid.Children.Add(leftValueOfRowLabelEx);
                                    dataCounter++;
                                    iter--;
                                }
                                dataLabel = String.Format("{0:dd.MM.yyyy\ndddd}", dataList[counter].MeasurementDate);

                                Label leftDateOfRow = CreateDataTableLabel(dataLabel, 0, naglowekWysokosc + pomiarCounter * komurkaWysokosc - (dataCounter - 1) * komurkaWysokosc, komurkaWysokosc * dataCounter, parity);
                                rightValueGrid.Children.Add(leftDateOfRow);


                                dataCounter = 0;
                                parity = !parity;
                            }
                            counter++;
                            pomiarCounter++;
                            if (counter == count)
                                break;
                        }
                    }

                    // The loop ends once every measurement has been placed; the page built in this
                    // pass is still added below.
                    if (counter >= count)
                        isWork = false;

                    reportDataGrid.Children.Add(leftValueGrid);
                    // Both columns are added even when the right one stayed empty.
                    reportDataGrid.Children.Add(rightValueGrid);
                    dataPage.Children.Add(reportDataGrid);
                    reportDataPage.Child = dataPage;
                    reportDocument.Pages.Add(reportDataPage);
                }
            }
            catch (Exception ex)
            {
                // Any failure while building shows an error box and is logged; pages already added
                // to reportDocument stay there.
                MessageBox.Show(Languages.lang_rg.reportError, Languages.lang_rg.reportErrorTitle, MessageBoxButton.OK, MessageBoxImage.Error);
                Logger.Write(ex.Message, ex.StackTrace, ex.Source);
            }
        }

        /// <summary>
        /// Chart container: full width with a 750-pixel minimum, a 40-pixel right margin and the
        /// given left and top offsets.
        /// </summary>
        private Grid CreateChartGrid(int leftMargin, int topMargin)
        {
            return new Grid() { HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch, VerticalAlignment = System.Windows.VerticalAlignment.Top, Margin = new Thickness(leftMargin, topMargin, 40, 0), MinWidth = 750 };
        }

        /// <summary>
        /// Bold 14-point title placed 20 pixels in and 10 down; page 2 overrides the margin for the
        /// table heading.
        /// </summary>
        private TextBlock CreateChartTitleTextBlock(string text)
        {
            return new TextBlock() { Text = text, HorizontalAlignment = System.Windows.HorizontalAlignment.Left, VerticalAlignment = System.Windows.VerticalAlignment.Top, Margin = new Thickness(40/2, 20/2, 0, 0), FontSize = 14, FontWeight = FontWeights.Bold };
        }

        /// <summary>
        /// Header cell: one column wide and 40 pixels high, with bold 16-point text on sandy brown
        /// and a 2-pixel border.
        /// </summary>
        private Label CreataTitleTableLabel(string content, int leftMargin)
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
                HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center,
                VerticalContentAlignment = System.Windows.VerticalAlignment.Center,
                HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                VerticalAlignment = System.Windows.VerticalAlignment.Top,
                Margin = new Thickness(leftMargin, 0, 0, 0)
            };
        }

        /// <summary>
        /// Data cell with a 1-pixel border; the height is passed in so date cells can span several
        /// rows, and isParity picks Snow or Wheat.
        /// </summary>
        private Label CreateDataTableLabel(string content, int leftMargin, int topMargin, int height, bool isParity)
        {
            Label columnLabel = new Label();
            columnLabel.Content = content;
            columnLabel.BorderBrush = Brushes.Black;
            columnLabel.BorderThickness = new Thickness(1);
            if (isParity)
                columnLabel.Background = Brushes.Snow;
            else
                columnLabel.Background = Brushes.Wheat;
            // One pixel narrower than a column: cells at 0, 118 and 237 make the first two columns
            // overlap by one pixel and the last two meet exactly.
            columnLabel.Width = szerokosc - 1;
            columnLabel.Height = height;
            columnLabel.FontSize = rozmiarCzcionki;
            columnLabel.FontFamily = new FontFamily("Segoe UI");
            columnLabel.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
            columnLabel.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
            columnLabel.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            columnLabel.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            columnLabel.Margin = new Thickness(leftMargin, topMargin, 0, 0);
            return columnLabel;
        }

        /// <summary>
        /// Asks for a target path, renders reportDocument to XPS in memory and converts that to a
        /// PDF at the chosen path.
        /// </summary>
        public void GeneratePdf()
        {
            // Default name is first name, last name, today's date and the suffix pelny.pdf.
            string name = String.Format("{0} {1} {2}", dataContainer.CurentPatient.Imie, dataContainer.CurentPatient.Nazwisko, String.Format("{0:dd.MM.yyyy}", DateTime.Now)) + " pelny.pdf";
            System.Windows.Forms.SaveFileDialog dlg = new System.Windows.Forms.SaveFileDialog();
            dlg.Filter = "Pdf File (*.pdf)|*.pdf|Show All Files (*.*)|*.*";
            dlg.FileName = name;
            dlg.Title = Languages.lang_rg.saveFile;
            System.Windows.Forms.DialogResult res = dlg.ShowDialog();

            // Cancelling the dialog writes nothing.
            if (res == System.Windows.Forms.DialogResult.OK)
            {
                // The XPS package is written to a MemoryStream rather than a file on disk.
                MemoryStream xpsStream = new System.IO.MemoryStream();
                System.IO.Packaging.Package package = System.IO.Packaging.Package.Open(xpsStream, System.IO.FileMode.Create);
                System.Windows.Xps.Packaging.XpsDocument doc = new System.Windows.Xps.Packaging.XpsDocument(package);
                System.Windows.Xps.XpsDocumentWriter _xpsWriter = System.Windows.Xps.Packaging.XpsDocument.CreateXpsDocumentWriter(doc);
                _xpsWriter.Write(reportDocument);
                // Closing the XPS document and package before conversion flushes the package parts
                // into the stream that is read next. Failures up to this point happen outside the
                // try and reach the caller.
                doc.Close();
                package.Close();

                try
                {
                    string completeFilePath = dlg.FileName;
                    // The PDF is written to the path from the dialog.
                    PdfSharp.Xps.XpsModel.XpsDocument xpsDoc = PdfSharp.Xps.XpsModel.XpsDocument.Open(xpsStream);
                    PdfSharp.Xps.XpsConverter.Convert(xpsDoc, completeFilePath, 0);
                }
                catch (System.IO.IOException ex)
                {
                    // I/O failures get their own message and are not logged.
                    MessageBox.Show(Languages.lang_rg.pdfError, Languages.lang_rg.pdfErrorTitle, MessageBoxButton.OK, MessageBoxImage.Error);
                }
                catch (Exception ex)
                {
                    // Any other failure shows a generic message and is logged with a fixed source
                    // text.
                    MessageBox.Show(Languages.lang_rg.pdfGenerateError);
                    Logger.Write(ex.Message, ex.StackTrace, "unkonwn");
                }

            }

            
        }
    }
}
