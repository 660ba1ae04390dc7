/*
 * A Prism module whose Initialize registers DownloadView in the Unity container as object under
 * its type name. Views can then be resolved by that name.
 */
using Microsoft.Practices.Prism.Modularity;
using DownloadModule.Views;
using Unity;

namespace DownloadModule
{
    public class Download : IModule
    {
        private IUnityContainer container;

        public Download(IUnityContainer container)
        {
            this.container = container;
        }

        public void Initialize()
        {
            container.RegisterType<object, DownloadView>(typeof(DownloadView).Name);
        }
    }
}
