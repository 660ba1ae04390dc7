// Stand-in for Prism 4 (Microsoft.Practices.Prism.Regions): only the members GlukoChek calls.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Unity;

namespace Microsoft.Practices.Prism.Regions
{
    public interface INavigationAware
    {
        bool IsNavigationTarget(NavigationContext navigationContext);
        void OnNavigatedTo(NavigationContext navigationContext);
        void OnNavigatedFrom(NavigationContext navigationContext);
    }

    public class NavigationContext
    {
        public Uri Uri { get; private set; }
        public UriQuery Parameters { get; private set; }

        public NavigationContext(Uri uri)
        {
            Uri = uri;
            string source = uri.OriginalString;
            int question = source.IndexOf('?');
            Parameters = new UriQuery(question < 0 ? string.Empty : source.Substring(question + 1));
        }
    }

    public class UriQuery
    {
        private readonly Dictionary<string, string> entries = new Dictionary<string, string>();

        public UriQuery(string query)
        {
            foreach (string pair in query.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int equals = pair.IndexOf('=');
                string name = equals < 0 ? pair : pair.Substring(0, equals);
                entries[Uri.UnescapeDataString(name)] = equals < 0 ? string.Empty : Uri.UnescapeDataString(pair.Substring(equals + 1));
            }
        }

        public string this[string name]
        {
            get
            {
                string value;
                return entries.TryGetValue(name, out value) ? value : null;
            }
        }
    }

    public interface IRegionManager
    {
        void RequestNavigate(string regionName, Uri source);
    }

    /// <summary>
    /// A region is a ContentControl naming itself with the attached property RegionName. Navigating a region
    /// resolves the view named before '?' from the container and shows it there.
    /// </summary>
    public class RegionManager : IRegionManager
    {
        private static readonly Dictionary<string, ContentControl> regions = new Dictionary<string, ContentControl>();

        public static readonly DependencyProperty RegionNameProperty = DependencyProperty.RegisterAttached(
            "RegionName", typeof(string), typeof(RegionManager), new PropertyMetadata(null, onRegionNameChanged));

        public static string GetRegionName(DependencyObject element)
        {
            return (string)element.GetValue(RegionNameProperty);
        }

        public static void SetRegionName(DependencyObject element, string value)
        {
            element.SetValue(RegionNameProperty, value);
        }

        private static void onRegionNameChanged(DependencyObject element, DependencyPropertyChangedEventArgs e)
        {
            regions[(string)e.NewValue] = (ContentControl)element;
        }

        private readonly IUnityContainer container;

        public RegionManager(IUnityContainer container)
        {
            this.container = container;
        }

        public void RequestNavigate(string regionName, Uri source)
        {
            ContentControl region;
            if (!regions.TryGetValue(regionName, out region))
                return;
            // Each navigation resolves a new view and never calls IsNavigationTarget, unlike
            // Prism, which reuses a view already in the region that answers true. Only the views'
            // DataContexts are notified here, while Prism also notifies a view that itself
            // implements INavigationAware.
            string viewName = source.OriginalString.Split('?')[0];
            var context = new NavigationContext(source);
            object view = container.Resolve<object>(viewName);

            var oldView = region.Content as FrameworkElement;
            var oldAware = oldView == null ? null : oldView.DataContext as INavigationAware;
            if (oldAware != null)
                oldAware.OnNavigatedFrom(context);

            region.Content = view;
            var newView = view as FrameworkElement;
            var newAware = newView == null ? null : newView.DataContext as INavigationAware;
            if (newAware != null)
                newAware.OnNavigatedTo(context);
        }
    }
}
