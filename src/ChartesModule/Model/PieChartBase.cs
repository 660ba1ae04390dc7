/*
 * Base for pie chart views whose slices are string-keyed integer values in PieSeriesData. The
 * constructor starts the collection empty and registers the instance as a time interval observer
 * of the data container.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

using System.Linq.Expressions;

using System.Windows;
using DataCotainerModule;

namespace ChartesModule.Model
{
    class PieChartBase : ChartsBase, ITimeIntervalObservaber
    {
        // Колекція даних, що відмальовуються на графіці
        private ObservableCollection<KeyValuePair<string, int>> _pieSeriesData;
        public ObservableCollection<KeyValuePair<string, int>> PieSeriesData
        {
            get
            {
                return _pieSeriesData;
            }
            set
            {
                _pieSeriesData = value;
                // Raises change notification so that bindings pick up a replaced collection, and
                // not only item changes inside it.
                OnPropertyChanged(() => PieSeriesData);
            }
        }

        public PieChartBase()
            : base()
        {
            PieSeriesData = new ObservableCollection<KeyValuePair<string, int>>();
            ((ITimeIntervalObservable)dataContainer).AddObservable(this);
        }

        public virtual void UpdateData()
        {
        }
    }
}
