/*
 * Starts the WPF application through Prism's Unity bootstrapper: it builds a ShellWindow as the
 * shell, shows it as the application's main window, lists eight modules in the module catalog and
 * registers shared services in the Unity container. The base Run method calls these overrides in
 * its own sequence, and ConfigureContainer runs before the shell is created. That is why
 * ShellViewModel and the modules can resolve IDataContainer and the observable registries through
 * the service locator.
 */
using ConfigXmlAccess;
using DataCotainerModule;
using DataCotainerModule.Logger;
using DbXmlAccess;
using GlobalSettingsModule;
using DownloadModule;
using GlucometrConnection.Abstract;
using GlucometrConnection.Business;
using Glukometr.View;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.UnityExtensions;
using Unity;
using Unity.Lifetime;
using ReportGenerator;
using ResultsRegion;
using StatisticModule;
using ChartesModule;
using System;
using ItemParient;
using System.Windows;

using PatientsListModule;

namespace Glukometr
{
    class Bootstrapper :UnityBootstrapper
    {
        protected override DependencyObject CreateShell()
        {
            return new ShellWindow();
        }

        protected override void InitializeShell()
        {
            base.InitializeShell();
            // The log file is created before the window is shown, so a failure while showing it
            // can be written by the catch below.
            Logger.CreateLoggerFile();
            try
            {
                Application.Current.MainWindow = (Window)this.Shell;
                Application.Current.MainWindow.Show();
            }
            catch (Exception exc)
            {
                // A failure to show the window is logged and not rethrown, so startup goes on
                // without a visible main window.
                Logger.Write(exc.Message,exc.StackTrace,exc.TargetSite.Name);
            }
        }

        protected override void ConfigureModuleCatalog()
        {
            base.ConfigureModuleCatalog();
            // The cast works because the base bootstrapper's default catalog is a ModuleCatalog; a
            // catalog of another type would throw InvalidCastException here.
            ModuleCatalog cataloge = (ModuleCatalog)this.ModuleCatalog;
            cataloge.AddModule(typeof(Download));
            cataloge.AddModule(typeof(ReportGeneratorModule));
            cataloge.AddModule(typeof(ResultRegion));
            cataloge.AddModule(typeof(PatientsListModule.PatientsListModule));
            cataloge.AddModule(typeof(ItemPatientModule));
            cataloge.AddModule(typeof(GlobalSettingsModule.GlobalSettingsModule));
            cataloge.AddModule(typeof(StatisticModule.StatisticModule));
            cataloge.AddModule(typeof(CharesModule));
        }

        protected override void ConfigureServiceLocator()
        {
            base.ConfigureServiceLocator();
        }

        protected override void ConfigureContainer()
        {
            base.ConfigureContainer();
            // With ContainerControlledLifetimeManager every resolve returns one shared instance,
            // so all modules see the same data container, including the current patient.
            this.Container.RegisterType<IDataContainer, DataCotainerModule.Buisness.DataContainer>
                (new ContainerControlledLifetimeManager());
            // These three have no lifetime manager, so Unity builds a new instance on each
            // resolve.
            this.Container.RegisterType<IConfigXmlConnection, ConfigXmlConnection>();
            this.Container.RegisterType<IDbXmlConnection, DbXmlConnection>();
            this.Container.RegisterType<IDeviceConnection, DeviceG400Connection>();
            // These registries are singletons, so an observer registered on one (as ShellViewModel
            // does with the selected-view registry) gets notifications raised by any other
            // component that resolves it.
            this.Container.RegisterType<IChartsViewsObservable, DataCotainerModule.Buisness.ViewsChartsControl>(new ContainerControlledLifetimeManager());
            this.Container.RegisterType<ISelectedViewObservable, DataCotainerModule.Buisness.SelectedViewControl>(new ContainerControlledLifetimeManager());
            this.Container.RegisterType<IStartedSettingsObservable, DataCotainerModule.Buisness.StartedSettingsControl>(new ContainerControlledLifetimeManager());
        }
    }
}
