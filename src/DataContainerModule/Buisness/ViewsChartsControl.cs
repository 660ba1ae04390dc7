/*
 * Holds the chosen chart kind and, on each assignment, calls UpdateData on every registered
 * observer in the order added. Observers get no argument and read SelectedChart themselves.
 */
using System.Collections.Generic;

namespace DataCotainerModule.Buisness
{
    public class ViewsChartsControl : IChartsViewsObservable
    {
        private List<IChartsViewsObservaber> _observaberList;

        public ViewsChartsControl()
        {
            _observaberList = new List<IChartsViewsObservaber>();
        }

        private ChartsViewDefinition _selectedChart;
        public ChartsViewDefinition SelectedChart
        {         
            get { return _selectedChart; }
            // This notifies even when the value is unchanged, so each assignment triggers one
            // UpdateData per observer.
            set { _selectedChart = value; NotifyObservalesChartsViewsControl(); }
        }

        public void AddObservableChartsViewsControl(IChartsViewsObservaber o)
        {
            _observaberList.Add(o);
        }

        public void RemoveObservableChartsViewsControl(IChartsViewsObservaber o)
        {
            _observaberList.Remove(o); 
        }

        public void NotifyObservalesChartsViewsControl()
        {
            foreach (var p in _observaberList)
            {
                p.UpdateData();
            }
        }
    }
}
