// Stand-in for Prism 4 (Microsoft.Practices.Prism.UnityExtensions): only the members GlukoChek calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CommonServiceLocator;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;
using Unity.Lifetime;

namespace Microsoft.Practices.Prism.UnityExtensions
{
    public abstract class UnityBootstrapper
    {
        public IUnityContainer Container { get; protected set; }
        public ModuleCatalog ModuleCatalog { get; protected set; }
        public DependencyObject Shell { get; protected set; }

        /// <summary>
        /// Modules are resolved and initialized directly in the order they were added, with no
        /// ModuleManager, dependency ordering or on-demand loading as in Prism.
        /// </summary>
        public void Run()
        {
            ModuleCatalog = new ModuleCatalog();
            ConfigureModuleCatalog();
            Container = new UnityContainer();
            ConfigureContainer();
            ConfigureServiceLocator();
            Shell = CreateShell();
            if (Shell != null)
                InitializeShell();
            foreach (Type moduleType in ModuleCatalog.Modules)
                ((IModule)Container.Resolve(moduleType)).Initialize();
        }

        protected virtual void ConfigureModuleCatalog()
        {
        }

        protected virtual void ConfigureContainer()
        {
            // Only the region manager is registered, as a singleton, whereas Prism's bootstrapper
            // also registers services such as the event aggregator and module manager.
            Container.RegisterType<IRegionManager, RegionManager>(new ContainerControlledLifetimeManager());
        }

        protected virtual void ConfigureServiceLocator()
        {
            var locator = new UnityServiceLocatorAdapter(Container);
            ServiceLocator.SetLocatorProvider(() => locator);
        }

        protected abstract DependencyObject CreateShell();

        protected virtual void InitializeShell()
        {
        }
    }

    public class UnityServiceLocatorAdapter : ServiceLocatorImplBase
    {
        private readonly IUnityContainer container;

        public UnityServiceLocatorAdapter(IUnityContainer container)
        {
            this.container = container;
        }

        protected override object DoGetInstance(Type serviceType, string key)
        {
            return container.Resolve(serviceType, key);
        }

        protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
        {
            return container.ResolveAll(serviceType);
        }
    }
}
