/*
 * Observer pair for the selected view; SelectedViewControl implements the observable and calls
 * UpdateSelectionView on each observer.
 */
namespace DataCotainerModule
{
    public interface ISelectedViewObservaber
    {
        void UpdateSelectionView();
    }
    public interface ISelectedViewObservable
    {
        byte SelectedView { get; set; }

        void AddObservableSelectedView(ISelectedViewObservaber o);
        void RemoveObservableSelectedView(ISelectedViewObservaber o);
        void NotifyObservalesSelectedView();
    }
}
