/*
 * Adds the observable series of chart points for the line-style charts, which subclasses replace
 * as a whole, and the rule for the vertical scale.
 */
using System.Collections.ObjectModel;
using System.Linq;

namespace ChartesModule.Model
{
    public class LinearChartsBase : ChartsBase
    {
        private ObservableCollection<ChartData> _chartDataList;

        public ObservableCollection<ChartData> ChartDataList
        {
            get { return _chartDataList; }
            set
            {
                _chartDataList = value;
                OnPropertyChanged(() => ChartDataList);
            }
        }

        public LinearChartsBase()
            : base()
        {
            ChartDataList = new ObservableCollection<ChartData>();
        }

        /// <summary>
        /// Highest reading plus 20, never below 200: a peak of 250 gives 270, a peak of 150 gives
        /// 200. Max throws on an empty list, so callers check Any first.
        /// </summary>
        protected virtual int maxValueCalc()
        {
            int temp = 20 + (dataContainer.PeriodDataContainer.Max(v => v.Value));
            temp = temp < 200 ? 200 : temp;
            return temp;

        }
    }
}
