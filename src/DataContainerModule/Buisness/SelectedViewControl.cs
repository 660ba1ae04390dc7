/*
 * Holds the selected view as a byte and calls UpdateSelectionView on each registered observer, in
 * the order added, whenever the value is assigned or NotifyObservalesSelectedView runs.
 */
using System.Collections.Generic;

namespace DataCotainerModule.Buisness
{
    //Control wyboru view viewsDefinitions
    public class SelectedViewControl : ISelectedViewObservable
    {
        private List<ISelectedViewObservaber> _observaberList;

        public SelectedViewControl()
        {
            _observaberList = new List<ISelectedViewObservaber>();
        }

        private byte _selectedView;
        public byte SelectedView
        {         
            get { return _selectedView; }
            // Every assignment notifies, even when the value is the same, and observers get no
            // argument, so they read SelectedView back.
            set { _selectedView = value; NotifyObservalesSelectedView(); }
        }

        public void AddObservableSelectedView(ISelectedViewObservaber o)
        {
            _observaberList.Add(o);
        }

        public void RemoveObservableSelectedView(ISelectedViewObservaber o)
        {
            _observaberList.Remove(o); 
        }

        public void NotifyObservalesSelectedView()
        {
            // Observers must not add or remove observers during this loop, because changing a List
            // while enumerating it throws.
            foreach (var p in _observaberList)
            {
                p.UpdateSelectionView();
            }
        }
    }
}
