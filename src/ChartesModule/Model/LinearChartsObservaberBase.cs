/*
 * Base for linear chart views that listen for time interval changes and chart view updates.
 * Construction registers the instance with the data container, cast to ITimeIntervalObservable,
 * and with the IChartsViewsObservable resolved from the service locator. Navigating away from the
 * view unregisters it from both, and the finalizer unregisters it again. Subclasses override
 * UpdateData to refresh their data.
 */
using System.Linq.Expressions;

using DataCotainerModule;
using Microsoft.Practices.Prism.Regions;
using System.Windows;
using CommonServiceLocator;

namespace ChartesModule.Model
{
    public abstract class LinearChartsObservaberBase : LinearChartsBase, ITimeIntervalObservaber, IChartsViewsObservaber, INavigationAware
    {
        protected IChartsViewsObservable chartsUpdateObservable;

        protected ITimeIntervalObservable timeIntervalObservable;

        public LinearChartsObservaberBase()
        {
            timeIntervalObservable = (ITimeIntervalObservable)dataContainer;
            timeIntervalObservable.AddObservable(this);

            chartsUpdateObservable = ServiceLocator.Current.GetInstance<IChartsViewsObservable>();
            chartsUpdateObservable.AddObservableChartsViewsControl(this);
        }

        ~LinearChartsObservaberBase()
        {
            chartsUpdateObservable.RemoveObservableChartsViewsControl(this);
            timeIntervalObservable.RemoveObservable(this);
        }

        public virtual void UpdateData()
        {
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning false makes Prism navigation create a new view instance instead of reusing
            // this one.
            return false;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            timeIntervalObservable.RemoveObservable(this);
            chartsUpdateObservable.RemoveObservableChartsViewsControl(this);
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
        }
    }
}
