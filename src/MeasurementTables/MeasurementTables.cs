namespace ResultsRegion
{
	using System;
	using MeasurementTables.Views;
	using Microsoft.Practices.Prism.Modularity;
	using Microsoft.Practices.Prism.Regions;
	using Unity;

	/// <summary>
	/// Modul do definiowania elementów widoku wyników podpiętych pod kontroler modułu <see cref="ModulTestTechniczny.MeasurementsResults"/>
	/// </summary>
	public class ResultRegion : IModule
	{
		protected IRegionManager RegionManager { get; private set; }
		protected IUnityContainer Container { get; private set; }

		public ResultRegion(IRegionManager regionManager, IUnityContainer container)
		{
			this.RegionManager = regionManager;
			this.Container = container;
		}
		/// <summary>
		/// Metoda realizowana podczas inicjalizacji modułu
		/// </summary>
		public void Initialize()
		{
			Container.RegisterType<object, ResultsView>(typeof(ResultsView).Name);
			// Must come after the registration above, because navigation resolves the view by the
			// type-name string registered there.
			RegionManager.RequestNavigate("ResultsRegion", new Uri(typeof(ResultsView).Name, UriKind.Relative));
		}
	}
}
