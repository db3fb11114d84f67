namespace Evdanor.Datev.DesktopAPIs.Test
{

	/// <summary>
	/// Provides data sources for the Desktop API simulator.
	/// </summary>
	public enum SimulatorDataSource
	{
		/// <summary>
		/// The data source for the DATEV API example.
		/// </summary>
		DatevApiExample,
		/// <summary>
		/// The data source for the DATEV ASP API example.
		/// </summary>
		DatevAspApi,
		/// <summary>
		/// The data source for the DATEV ASP API Wellerex example.
		/// </summary>
		DatevAspApiWellerex,
		/// <summary>
		/// The data source for the DATEV ASP API Garladex example.
		/// </summary>
		DatevAspApiGarladex,
		/// <summary>
		/// The data source for the DATEV ASP API Happe example.
		/// </summary>
		DatevAspApiHappe,
	}
}
