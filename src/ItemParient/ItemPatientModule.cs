/*
 * A Prism module that, on Initialize, registers five patient-related views in the Unity container.
 * Each view is registered as object under its own type name, so it can be resolved by that name.
 * The container is supplied through the constructor and kept for that call.
 */
using ItemParient.Views;
using Microsoft.Practices.Prism.Modularity;
using Unity;

namespace ItemParient
{
    public class ItemPatientModule : IModule
    {
        private IUnityContainer container;

        public ItemPatientModule(IUnityContainer container)
        {
            this.container = container;
        }

        public void Initialize()
        {
            container.RegisterType<object, ItemParientView>(typeof(ItemParientView).Name);
            container.RegisterType<object, SummaryView>(typeof(SummaryView).Name);
            container.RegisterType<object, NewPatientView>(typeof(NewPatientView).Name);
            container.RegisterType<object, EditPatientView>(typeof(EditPatientView).Name);
            container.RegisterType<object, IntervalsPatientView>(typeof(IntervalsPatientView).Name);
        }
    }
}
