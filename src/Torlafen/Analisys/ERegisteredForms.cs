namespace Torlafen.Analisys
{
	/// <summary>
	/// Identifiers run from 9501 upward; a new form needs an unused value within the ushort range.
	/// </summary>
	public enum ERegisteredForms : ushort
	{
		ASP_PO = 9501,	//New Asp Report
		AP_PO = 9502,	//New AKP Report
		AGCVForm = 9503,//New A GCV Report
		AV_FUEL = 9504, //Average Fuel Consumption
		AV_FUEL_PO = 9505, //Average Fuel Consumption Report
		COST_PO = 9506, //New Cost Analyses Report
		COST_ALL = 9507, //New Cost Analyses Sum Report
		KM_POL = 9508, //Odometer status report
		RWF_PO = 9509, //Rewind odometer report
		ASPM_PO = 9510,	//New ASPM Report
	}
	
}
