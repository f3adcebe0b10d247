namespace Torlafen.Reports
{
	/// <summary>
	/// Column names of RzmpPrDataSet.ResultTable, which RzmpPrTable binds its columns and indexes to.
	/// </summary>
	public enum RzmpPrDataSetEnum
	{
		WrkDay,
		ShiftStart,
		ShiftStop,
		Shift,
		ShiftName,
		StartTime,
		StopTime,
		RouteTime,
		Distance,
		WorkerTime,
		WorkTimeMO,
		EffectTime,
		EffectWork,
		MOCnt,
		FuelUsage
	}
}
