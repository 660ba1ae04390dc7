/*
 * Defines plain data holders for glucose readings, and a Prism module whose Initialize registers
 * three report views in the Unity container. ReportGeneratorModule receives the region manager and
 * the container through its constructor and keeps them for later use. Initialize must run after
 * construction, which is the order Prism follows when it loads an IModule. Each view is registered
 * against the Object type under its own class name, so it can be resolved by that string name.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;
using ReportGenerator.Languages;
using ReportGenerator.Views;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using DataCotainerModule;
using DataCotainerModule.Logger;
using Image = System.Windows.Controls.Image;
using Path = System.Windows.Shapes.Path;


namespace ReportGenerator
{
    /// <summary>
    /// Struktura definiująca pojedynczy zestaw danych glikemii
    /// </summary>
    struct GlucoseDataRaportTable
    {
        /// <summary>
        /// All three values are stored as already formatted strings, so these rows do no parsing or
        /// date arithmetic.
        /// </summary>
        public string Date { get; set; }
        public string Hour { get; set; }
        public string Value { get; set; }

    }

    /// <summary>
    /// Struktura zawierająca pojedyncze pornowanie wyników
    /// </summary>
    class PeriodsGlucoseRaportTable
    {
        public string Date { get; set; }
        public string DayOfWeek { get; set; }
        public List<ItemMeasurement> ListMeasutements { get; set; }

        /// <summary>
        /// The measurement list starts empty rather than null, so callers can add ItemMeasurement
        /// entries straight away.
        /// </summary>
        public PeriodsGlucoseRaportTable(string date, string dayOfWeek)
        {
            Date = date;
            DayOfWeek = dayOfWeek;
            ListMeasutements = new List<ItemMeasurement>();
        }



    }

    /// <summary>
    /// Struktura zawierająca pojedynczy pomiar
    /// </summary>
    class ItemMeasurement
    {
        public string Hour { get; set; }
        public string Value { get; set; }

        public ItemMeasurement(string hour, string value)
        {
            Hour = hour;
            Value = value;
        }
    }

    /// <summary>
    /// Główny moduł ReportGenerator
    /// </summary>
    public class ReportGeneratorModule : IModule
    {
        protected IRegionManager regionManager { get; private set; }
        protected IUnityContainer Container { get; private set; }


        public ReportGeneratorModule(IRegionManager regionManager, IUnityContainer container)
        {
            this.regionManager = regionManager;
            this.Container = container;


        }

        public void Initialize()
        {
            // Without a lifetime manager, Unity resolves a new view instance for every request
            // made with this name.
            Container.RegisterType<Object, ReportGeneratorView>(typeof(ReportGeneratorView).Name);
            Container.RegisterType<Object, PartialReportView>(typeof(PartialReportView).Name);
            Container.RegisterType<Object, PartialChartReportView>(typeof(PartialChartReportView).Name);
            
        }
    }
}
