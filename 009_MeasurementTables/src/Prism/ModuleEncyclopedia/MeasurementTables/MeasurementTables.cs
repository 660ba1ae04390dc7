namespace MeasurementTables
{
	using Microsoft.Practices.Prism.Modularity;
	using Microsoft.Practices.Prism.Regions;
	using Unity;

	/// <summary>
	/// Modul do definiowania elementów widoku wyników podpiętych pod kontroler modułu <see cref="ModulTestTechniczny.MeasurementsResults"/>
	/// </summary>
	public class MeasurementTables : IModule
	{
		protected IRegionManager RegionManager { get; private set; }
		protected IUnityContainer Container { get; private set; }

		public MeasurementTables(IRegionManager regionManager, IUnityContainer container)
		{
			this.RegionManager = regionManager;
			this.Container = container;
		}
		/// <summary>
		/// Metoda realizowana podczas inicjalizacji modułu
		/// </summary>
		public void Initialize()
		{
		}
	}
}
