/*
 * Prism module that shows the patient list in PatientListRegion as soon as the module is
 * initialized.
 */
using System;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using PatientsListModule.Views;
using Unity;

namespace PatientsListModule
{
    public class PatientsListModule : IModule
    {
        private IRegionManager regionManager;
        private IUnityContainer container;

        public PatientsListModule(IRegionManager regionManager, IUnityContainer container)
        {
            this.regionManager = regionManager;
            this.container = container;
        }

        public void Initialize()
        {
            // The view is registered as object under its type name so that navigation by that name
            // can resolve it, which is why this line must come before the navigation below.
            container.RegisterType<object, PatientsListView>(typeof(PatientsListView).Name);
            regionManager.RequestNavigate("PatientListRegion", new Uri(typeof(PatientsListView).Name, UriKind.Relative));
        }
    }
}
