/*
 * Prism module entry point for the statistics screen: it receives the region manager and Unity
 * container by constructor injection, and registers the statistics view when Prism initializes the
 * module.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using DataCotainerModule;

using CommonServiceLocator;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.Modularity;
using Unity;
using StatisticModule.Views;

namespace StatisticModule
{
    public class StatisticModule :IModule
    {
        private IRegionManager regionManager;
        private IUnityContainer container;

        /// <summary>
        /// construcotor mudule
        /// </summary>
        /// <param name="regionManager"></param>
        /// <param name="container"></param>
        public StatisticModule(IRegionManager regionManager, IUnityContainer container)
        {
            this.regionManager = regionManager;
            this.container = container;
        }
        /// <summary>
        /// Initialize module
        /// </summary>
        public void Initialize()
        {
            // Registering under the type name as object lets region navigation resolve the view
            // from the string "StatisticView".
            container.RegisterType<object, StatisticView>(typeof(StatisticView).Name);
        }

    }
}
