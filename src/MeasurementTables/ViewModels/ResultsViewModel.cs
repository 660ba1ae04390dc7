namespace MeasurementTables.ViewModels
{
    using System;
    using CommonServiceLocator;
    using DataCotainerModule;
    using DataCotainerModule.Buisness;
    using DataCotainerModule.InfrastructureMVVM;
    using Microsoft.Practices.Prism.Regions;

	/// <summary>
	/// Logika widoku <see cref="MeasurementTables.Views.ResultsView"/>: wybór wykresu (liniowy, dobowy, tygodniowy) oraz świeży wykres, statystyki i wykresy kołowe po wybraniu zakładki
	/// </summary>
    internal class ResultsViewModel : BaseViewModel, IStartedSettingsObservaber
    {
        private IRegionManager regionManager;
        private IChartsViewsObservable chartsViewsObservable;

        public ResultsViewModel()
        {
            regionManager = ServiceLocator.Current.GetInstance<IRegionManager>();
            chartsViewsObservable = ServiceLocator.Current.GetInstance<IChartsViewsObservable>();
            ServiceLocator.Current.GetInstance<IStartedSettingsObservable>().AddObservableStartedSettings(this);
        }

        public bool LineChart
        {
            // Reads the selection from the shared service, so every instance reports the same
            // chart.
            get { return chartsViewsObservable.SelectedChart == ChartsViewDefinition.LineChart; }
            // Setting false is ignored; only selecting a chart acts.
            set { if (value) SelectChart(ChartsViewDefinition.LineChart); }
        }

        public bool DayChart
        {
            get { return chartsViewsObservable.SelectedChart == ChartsViewDefinition.DayChart; }
            set { if (value) SelectChart(ChartsViewDefinition.DayChart); }
        }

        public bool WeekChart
        {
            get { return chartsViewsObservable.SelectedChart == ChartsViewDefinition.WeekChart; }
            set { if (value) SelectChart(ChartsViewDefinition.WeekChart); }
        }

        /// <summary>
        /// Ustawia wybrany wykres i pokazuje jego widok (CharesModule rejestruje LineChartView, DayChartView, WeekChartView)
        /// </summary>
        private void SelectChart(ChartsViewDefinition chart)
        {
            chartsViewsObservable.SelectedChart = chart;
            // The view name is the enum name plus "View", so DayChart navigates to DayChartView. A
            // new chart value needs a view registered under that name.
            regionManager.RequestNavigate("ResultsChartRegion", new Uri(chart + "View", UriKind.Relative));
        }

        /// <summary>
        /// Po wybraniu zakładki: świeży wykres, statystyki i wykresy kołowe otwartego pacjenta
        /// </summary>
        public void SetStartedSettingsComponenets()
        {
            // Navigates to the current chart again so that it is rebuilt when the tab is shown.
            SelectChart(chartsViewsObservable.SelectedChart);
            regionManager.RequestNavigate("ResultsStatisticRegion", new Uri("StatisticView", UriKind.Relative));
            regionManager.RequestNavigate("ResultsPieChartRegion", new Uri("PieChartView", UriKind.Relative));
        }
    }
}
