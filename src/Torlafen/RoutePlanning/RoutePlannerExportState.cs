namespace Torlafen.RoutePlanning
{
	/// <summary>
	/// Export state of a planned route (RoutePlanners.exportState, set by setRoutePlannerExportState).
	/// NULL is a route never offered for export.
	/// </summary>
	public enum RoutePlannerExportState : byte
	{
		DontExport = 1,
		Closed = DontExport,
		WaitsExport = 2,
		Allowed = WaitsExport,
		Exported = 3,
	}
}
