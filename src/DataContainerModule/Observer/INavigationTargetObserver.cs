/*
 * Observer pair around a boolean NavigationTarget: implementers register observers and call
 * UpdateNavigationTarget on them when notifying.
 */
namespace DataCotainerModule
{
    public interface INavigationTargetObservaber
    {
        void UpdateNavigationTarget();
    }
    public interface INavigationTargetObservable
    {
        bool NavigationTarget { get; set; }

        void AddObservableNavigationTarget(INavigationTargetObservaber o);
        void RemoveObservableNavigationTarget(INavigationTargetObservaber o);
        void NotifyObservalesNavigationTarget();
    }
}
