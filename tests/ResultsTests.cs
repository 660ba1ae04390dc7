/*
 * Tests the results tab, whose line, day and week charts, statistics, measurement table and pie
 * charts all read the same IDataContainer. Open sets the current patient and its measurements, and
 * ChooseInterval sets both dates and then notifies observers, which is what makes each view model
 * recompute. Some view models fill their lists on a worker thread, so WaitFor polls for a
 * condition and Shown records each list's size at the moment its change is announced.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using ChartesModule.Model;
using ChartesModule.ViewModel;
using DataCotainerModule;
using DataCotainerModule.Buisness;
using MeasurementTables.ViewModels;
using StatisticModule.Model;
using StatisticModule.ViewModels;
using Xunit;

namespace GlukoChek.Tests
{
    public class ResultsTests : TestBase
    {
        /// <summary>
        /// To is the last second of 7 January so anything on that day counts; the statistics test
        /// places a measurement exactly on each end.
        /// </summary>
        private static readonly DateTime From = new DateTime(2024, 1, 1), To = new DateTime(2024, 1, 7, 23, 59, 59);

        // the limits 70/180 and day intervals 06121822 of NewPatient; values on each border
        private static readonly int[] BorderValues = { 40, 50, 51, 70, 71, 179, 180, 850 };

        private IDataContainer Open(params GlucoseData[] measurements)
        {
            var data = Get<IDataContainer>();
            data.CurentPatient = NewPatient("Anna", "Nowak", "80051712345");
            data.GlucodeDataContainer = measurements.ToList();
            return data;
        }

        private void ChooseInterval(DateTime from, DateTime to)
        {
            // The container also serves as the time-interval observable; notifying after both
            // dates are set lets observers see the new pair at once.
            var interval = (ITimeIntervalObservable)Get<IDataContainer>();
            interval.FromDate = from;
            interval.ToDate = to;
            interval.NotifyObservales();
        }

        private static void WaitFor(Func<bool> condition)
        {
            // Polls at most 200 times 25 ms, about 5 seconds; the final assert checks again so a
            // timeout fails the test.
            for (int i = 0; i < 200 && !condition(); i++)
                Thread.Sleep(25);
            Assert.True(condition());
        }

        /// <summary>The sizes a bound view finds when told of a new list: the list must be whole by then, not filled after it on a worker thread.</summary>
        private static List<int> Shown(INotifyPropertyChanged vm, string property, Func<int> count)
        {
            var shown = new List<int>();
            // The lock guards notifications arriving from a worker thread; the count is taken
            // inside the handler, so a list still filling then shows a smaller size.
            vm.PropertyChanged += (s, e) => { if (e.PropertyName == property) lock (shown) shown.Add(count()); };
            return shown;
        }

        private static GlucoseData[] OnDay(DateTime day, params int[] values)
        {
            // The i-th value is placed at 08:00 plus i minutes, so all fall on one morning with
            // distinct times.
            return values.Select((v, i) => Measurement(day.AddHours(8).AddMinutes(i), v)).ToArray();
        }

        [Fact]
        public void SelectingTheTabPicksTheLastMonthAndUpdatesChartStatisticsAndTable()
        {
            // One measurement 2 days ago and one 40 days ago: the last month holds one, the last
            // three months hold two, hence 1, 1, 2 below.
            var data = Open(Measurement(DateTime.Today.AddDays(-2).AddHours(8), 100), Measurement(DateTime.Today.AddDays(-40).AddHours(8), 150));
            var chart = new LineChartViewModel();
            var statistic = new StatisticViewModel();
            var table = new PeriodMeasurementTableViewModel();
            // ResultsView builds its view model, then its interval chooser; PieChartView builds the pies
            new ResultsViewModel();
            var interval = new ResultsMeasurementsInvervalViewModel();
            PieChartBase[] pies = null;
            // The pies are built only when the pie view is navigated to, as that view would build
            // them.
            Regions.Navigated = n => { if (n == "ResultsPieChartRegion:PieChartView") pies = new PieChartBase[] { new PieChartViewModelLastMonth(), new PieChartViewModelLastThreeMonth() }; };

            // The start-up notification selects the last month: from 31 days before today to the
            // last second of today.
            Get<IStartedSettingsObservable>().NotifyObservalesStartedSettings();

            Assert.True(interval.LastMonth);
            Assert.Equal(DateTime.Today.AddDays(-31), data.FromDate);
            Assert.Equal(DateTime.Today.AddDays(1).AddSeconds(-1), data.ToDate);
            Assert.Equal(new[] { 100 }, data.PeriodDataContainer.Select(m => m.Value));
            WaitFor(() => chart.ChartDataList.Count == 1);
            Assert.Equal(100, chart.ChartDataList[0].Value);
            Assert.Equal(new[] { 1, 1, 2 }, new[] { statistic.NumberSamples, statistic.NumberSamplesLastMonth, statistic.NumberSamplesThreeMonth });
            WaitFor(() => table.DataTable.Count == 1);
            // Each pie has four slices, so eight values: the month pie holds 100 in its in-range
            // slice and the three-month pie holds 100 and 150 there.
            Assert.Equal(new[] { 0, 1, 0, 0, 0, 2, 0, 0 }, pies.SelectMany(p => p.PieSeriesData.Select(s => s.Value)));
            Assert.Equal(new[] { "ResultsChartRegion:LineChartView", "ResultsStatisticRegion:StatisticView", "ResultsPieChartRegion:PieChartView" },
                Regions.Navigations);
        }

        [Fact]
        public void StatisticsCountEachBorderOnceAndKeepToTheInterval()
        {
            var day = new DateTime(2024, 1, 5);
            // Besides the eight border values there are 100 at each end of the interval and 851 at
            // midnight of the same day.
            var data = Open(OnDay(day, BorderValues).Concat(new[] { Measurement(From, 100), Measurement(To, 100), Measurement(day, 851) }).ToArray());
            ChooseInterval(From, To);

            var interval = new StatisticModel();
            var staticPeriod = new StatisticStaticPeriodsModel { StartIntervalDate = From, StopIntervalDate = To };
            foreach (StatisticModel model in new[] { interval, staticPeriod })
            {
                // The borders split as 40 and 50 hypoglycaemia, 51 and 70 below, 71 and 179 in
                // range, 180 and 850 above.
                Assert.Equal(2, model.GetInTheFieldCount());      // 71, 179
                Assert.Equal(2, model.GetAboveTheRangeCount());   // 180, 850
                Assert.Equal(2, model.GetBelowTheRangCount());    // 51, 70
                Assert.Equal(2, model.GetHipoglycaemiaCount());   // 40, 50
                Assert.Equal(40, model.GetMinValue());
            }
            // The interval model counts only the eight border values: 1491 / 8 = 186.375, shown as
            // 186.
            Assert.Equal(8, interval.GetNumberOfSamplesCount());
            Assert.Equal(186, interval.GetAvargeValue());      // 1491 / 8
            Assert.Equal(850, interval.GetMaxValue());
            // The static period also counts 851, giving 9 samples and (1491 + 851) / 9 = 260.2,
            // shown as 260; neither model counts the two 100s on the interval's ends.
            Assert.Equal(9, staticPeriod.GetNumberOfSamplesCount());
            Assert.Equal(260, staticPeriod.GetAvargeValue());  // (1491 + 851) / 9
            Assert.Equal(851, staticPeriod.GetMaxValue());
        }

        [Fact]
        public void ChartsDrawTheSelectedKindPlacedByDayPeriodAndWeekday()
        {
            Open(Measurement(new DateTime(2024, 1, 1, 8, 0, 0), 100),   // Monday, morning
                Measurement(new DateTime(2024, 1, 3, 23, 0, 0), 200),     // Wednesday, night before midnight
                Measurement(new DateTime(2024, 1, 4, 2, 30, 0), 60),      // Thursday, the same night after midnight
                Measurement(new DateTime(2024, 1, 4, 19, 0, 0), 150));    // Thursday, evening
            ChooseInterval(From, To);
            var line = new LineChartViewModel();
            var day = new DayChartViewModel();
            var week = new WeekChartViewModel();
            var results = new ResultsViewModel();
            // Recorders are attached before switching so the size seen at notification time can be
            // checked.
            var dayShown = Shown(day, "ChartDataList", () => day.ChartDataList.Count);
            var weekShown = Shown(week, "ChartDataList", () => week.ChartDataList.Count);

            WaitFor(() => line.ChartDataList.Count == 4);
            Assert.Equal(new DateTime(2024, 1, 4, 19, 0, 0), line.ChartDataList[0].Key);
            // The day chart stays empty until it is chosen.
            Assert.Empty(day.ChartDataList);

            results.DayChart = true;
            WaitFor(() => dayShown.Contains(4));
            Assert.Equal(new[] { new DateTime(2001, 1, 4, 6, 0, 0), new DateTime(2001, 1, 1, 12, 30, 0), new DateTime(2001, 1, 1, 3, 0, 0), new DateTime(2001, 1, 2, 8, 0, 0) },
                day.ChartDataList.Select(p => p.Key));
            Assert.Equal(220, day.MaxValue);
            // LowLimit is the limit 70 as a fraction of MaxValue, here 70 / 220.
            Assert.Equal(70.0 / 220, day.LowLimit, 6);
            Assert.Equal(4, day.DayChartAbstract.Count);
            Assert.Empty(week.ChartDataList);

            results.WeekChart = true;
            WaitFor(() => weekShown.Contains(4));
            // Week keys keep the time and move the weekday onto the week starting Monday
            // 2001-01-01, e.g. Thursday 2024-01-04 19:00 becomes 2001-01-04 19:00; newest comes
            // first, as in the line chart.
            Assert.Equal(new[] { new DateTime(2001, 1, 4, 19, 0, 0), new DateTime(2001, 1, 4, 2, 30, 0), new DateTime(2001, 1, 3, 23, 0, 0), new DateTime(2001, 1, 1, 8, 0, 0) },
                week.ChartDataList.Select(p => p.Key));
            Assert.Equal(new[] { "ResultsChartRegion:DayChartView", "ResultsChartRegion:WeekChartView" }, Regions.Navigations);
        }

        [Fact]
        public void TableGroupsByDaySortsByHourColoursByRangeAndLabelsEvening()
        {
            // Three measurements on two days, the first day's added out of hour order, so the
            // table must sort them.
            Open(Measurement(new DateTime(2024, 1, 1, 19, 0, 0), 200), Measurement(new DateTime(2024, 1, 1, 8, 0, 0), 60),
                Measurement(new DateTime(2024, 1, 2, 13, 0, 0), 100));
            var table = new PeriodMeasurementTableViewModel();
            var shown = Shown(table, "DataTable", () => table.DataTable.Count);
            ChooseInterval(From, To);

            // Two rows, one per day, must already be complete when the change is announced; the
            // newer day is row 0.
            WaitFor(() => shown.Contains(2));
            Assert.Equal(new[] { "13:00" }, table.DataTable[0].Measurements.Select(m => m.MeasurementHour));
            var first = table.DataTable[1].Measurements;
            Assert.Equal(new[] { "08:00", "19:00" }, first.Select(m => m.MeasurementHour));
            Assert.Equal(new[] { "Rano", "Wieczór" }, first.Select(m => m.PeriodName));
            Assert.Equal("Południe", table.DataTable[0].Measurements[0].PeriodName);
            // The colours follow the range: 60 below, 200 above, 100 within 70 to 180.
            Assert.Equal(new[] { "#2568b4", "#f93c47", "#4b763c" }, new[] { first[0].Color, first[1].Color, table.DataTable[0].Measurements[0].Color });
        }

        [Fact]
        public void PiesShareBelowInAboveAndHypoglycaemia()
        {
            var data = Open(OnDay(new DateTime(2024, 1, 5), BorderValues).Concat(new[] { Measurement(new DateTime(2024, 1, 5, 12, 0, 0), 851) }).ToArray());
            // With both dates set to To before the pies are built, the interval-bound pie has no
            // data until an interval is chosen.
            data.FromDate = data.ToDate = To;
            var pies = new PieChartBase[] { new PieChartViewModel(), new PieChartViewModelLastMonth(), new PieChartViewModelLastThreeMonth(), new PieChartViewModelLastVisit() };
            Assert.Null(pies[0].PieSeriesData);

            ChooseInterval(From, To);
            // Each pie shows 2 in every slice, 8 of the 9 measurements, so 851 lands in no slice.
            foreach (var pie in pies)
                Assert.Equal(new[] { 2, 2, 2, 2 }, pie.PieSeriesData.Select(s => s.Value));
        }
    }
}
