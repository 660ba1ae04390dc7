/*
 * Registers four chart views in the Unity container when Prism initializes the module, so each can
 * later be resolved by name.
 */
namespace ChartesModule
{
    using ChartesModule.Languages;
    using ChartesModule.ViewModel;
    using DataCotainerModule;
    using Microsoft.Practices.Prism.Modularity;
    using Unity;
    using ChartesModule.View;
    public class CharesModule : IModule
    {
        private IUnityContainer container;
        public CharesModule(IUnityContainer container)
        {
            this.container = container;
        }
        public void Initialize()
        {
           // Mapping from object with the class name as key lets code resolve a view by that
           // string alone, without referencing the view type.
           container.RegisterType<object, LineChartView>(typeof(LineChartView).Name);
           container.RegisterType<object, DayChartView>(typeof(DayChartView).Name);
           container.RegisterType<object, WeekChartView>(typeof(WeekChartView).Name);
           container.RegisterType<object, PieChartView>(typeof(PieChartView).Name);
        }
    }
}
