/*
 * Gives each xunit test its own working folder and a Unity container holding the application's
 * services. The constructor copies config.conf from the build output into a new temp folder, makes
 * that folder the current directory, then registers the services and installs the container as the
 * global ServiceLocator. Dispose restores the directory and deletes the folder. The current
 * directory and the locator are process-wide, so the assembly attribute turns off parallel test
 * runs. Static helpers build sample patients and measurements and launch Python scripts from the
 * stubs folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using CommonServiceLocator;
using ConfigXmlAccess;
using DataCotainerModule;
using DataCotainerModule.Buisness;
using DbXmlAccess;
using GlucometrConnection.Abstract;
using GlucometrConnection.Business;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.UnityExtensions;
using Unity;
using Unity.Lifetime;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GlukoChek.Tests
{
    /// <summary>
    /// Each test works in a fresh temporary folder holding its own config.conf, with the services wired
    /// as Bootstrapper.ConfigureContainer wires them and set as the ServiceLocator.
    /// </summary>
    public abstract class TestBase : IDisposable
    {
        protected readonly string Folder;
        protected readonly IUnityContainer Container;
        protected readonly RecordingRegionManager Regions = new RecordingRegionManager();
        private readonly string previousFolder;

        protected TestBase()
        {
            // Kept so Dispose can put back the process-wide current directory that the constructor
            // changes below.
            previousFolder = Directory.GetCurrentDirectory();
            // The "N" format gives 32 hex digits without hyphens, so every test gets a distinct
            // folder name under the temp path.
            Folder = Path.Combine(Path.GetTempPath(), "glukochek-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config.conf"), Path.Combine(Folder, "config.conf"));
            // This runs after the copy, so relative paths such as "config.conf" used by the code
            // under test resolve to this test's private copy.
            Directory.SetCurrentDirectory(Folder);

            Container = new UnityContainer();
            Container.RegisterInstance<IRegionManager>(Regions);
            // With ContainerControlledLifetimeManager, every Resolve on this container returns one
            // shared instance; the registrations without it return a new object on each Resolve.
            Container.RegisterType<IDataContainer, DataContainer>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IConfigXmlConnection, ConfigXmlConnection>();
            Container.RegisterType<IDbXmlConnection, DbXmlConnection>();
            Container.RegisterType<IDeviceConnection, DeviceG400Connection>();
            Container.RegisterType<IChartsViewsObservable, ViewsChartsControl>(new ContainerControlledLifetimeManager());
            Container.RegisterType<ISelectedViewObservable, SelectedViewControl>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IStartedSettingsObservable, StartedSettingsControl>(new ContainerControlledLifetimeManager());
            var locator = new UnityServiceLocatorAdapter(Container);
            // The lambda captures this test's adapter, which replaces whatever locator an earlier
            // test installed.
            ServiceLocator.SetLocatorProvider(() => locator);
        }

        protected T Get<T>()
        {
            return Container.Resolve<T>();
        }

        protected static Patient NewPatient(string imie, string nazwisko, string pesel, string przedzialy = "06121822")
        {
            return new Patient(0, imie, nazwisko, pesel, new DateTime(1980, 5, 17), "Kwiatowa 1, Kraków", "123456789",
                imie.ToLower() + "@example.com", 70, 180, new DateTime(2010, 3, 1), "Typ1")
            {
                Plec = Sex.Female,
                PierwszaWizyta = new DateTime(2020, 1, 2, 10, 0, 0),
                OstatniaWizyta = new DateTime(2020, 1, 2, 10, 0, 0),
                PrzedzialyDobowe = przedzialy,
                ModelGlukometru = ""
            };
        }

        protected static GlucoseData Measurement(DateTime date, int value)
        {
            return new GlucoseData { MeasurementDate = date, Value = value };
        }

        /// <summary>Starts a stand-in of stubs/ (a Python 3 script) with its input and output redirected.</summary>
        protected static Process StartStub(string script, string arguments)
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Walks up from the output folder through its parents until a folder containing
            // stubs/<script> is found.
            while (!File.Exists(Path.Combine(dir.FullName, "stubs", script)))
                dir = dir.Parent;
            // The script path is quoted so that spaces in it survive, and the arguments are
            // appended exactly as given.
            return Process.Start(new ProcessStartInfo("/usr/bin/python3", $"\"{Path.Combine(dir.FullName, "stubs", script)}\" {arguments}")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            });
        }

        public virtual void Dispose()
        {
            Directory.SetCurrentDirectory(previousFolder);
            // Only IOException is ignored, so a file that is still open cannot fail the test
            // during cleanup; other exceptions still propagate.
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }

    /// <summary>The region manager of a run without WPF: records each navigation and tells Navigated, which may build the view's view models.</summary>
    public class RecordingRegionManager : IRegionManager
    {
        public readonly List<string> Navigations = new List<string>();
        public Action<string> Navigated;

        public void RequestNavigate(string regionName, Uri source)
        {
            // An entry is the region name, a colon and the URI text, so RequestNavigate("A", new
            // Uri("B", UriKind.Relative)) records "A:B".
            Navigations.Add(regionName + ":" + source.OriginalString);
            // Receives the entry just added, and only when a handler is set.
            Navigated?.Invoke(Navigations.Last());
        }
    }
}
