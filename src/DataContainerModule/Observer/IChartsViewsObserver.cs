/*
 * Observer pair for chart changes: ViewsChartsControl implements the observable and calls
 * UpdateData on each registered observer when SelectedChart is assigned.
 */
using DataCotainerModule.Buisness;


namespace DataCotainerModule
{
    public interface IChartsViewsObservaber
    {
        void UpdateData();
    }
    public interface IChartsViewsObservable
    {
        ChartsViewDefinition SelectedChart { get; set; }

        void AddObservableChartsViewsControl(IChartsViewsObservaber o);
        void RemoveObservableChartsViewsControl(IChartsViewsObservaber o);
        void NotifyObservalesChartsViewsControl();
    }
}
