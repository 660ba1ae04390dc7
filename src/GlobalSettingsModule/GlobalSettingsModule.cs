/*
 * Prism module that, when initialized, registers the settings view in the Unity container under
 * its type name and then runs the automatic backup check. Any exception from the backup check is
 * logged, so module initialization still finishes.
 */
using System;
using Unity;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.Modularity;
using GlobalSettingsModule.View;
using GlobalSettingsModule.Model;
using DataCotainerModule.Logger;



namespace GlobalSettingsModule
{
    public class GlobalSettingsModule : IModule
    {
        
        IRegionManager regionManager { get; set; }
        IUnityContainer container { get; set; }

        #region --Constructor--
        public GlobalSettingsModule(IRegionManager regionManager, IUnityContainer container)
        {
            this.regionManager = regionManager;
            this.container = container;
        }
        #endregion
        // --Initialize()--

        public void  Initialize()
        {
            // The view is registered as Object and named by its type name, which is how Prism's
            // Unity navigation resolves a view from a string such as "SettingsView".
            this.container.RegisterType(typeof(Object), typeof(SettingsView), typeof(SettingsView).Name);
            try
            {
                // Backs up only if the configured period has passed since the last backup.
                new BackupDataModel().ExecuteAutomaticBackup();
            }
            catch (Exception ex)
            {
                Logger.Write(ex.Message, ex.StackTrace, ex.TargetSite.Name);
            }
        }
    }
}
