namespace Torlafen.Analisys
{
	/// <summary>
	/// Values start at 9601, kept apart from the 9501 range of ERegisteredForms.
	/// </summary>
	public enum EDriveDynamicRegisteredForms : ushort
	{
		ADYN_PO = 9601,     //New Anadyn Report
		CHART_RESTRICTIONS = 9602,  //Chart for acceleration and deceleration
	}
}
