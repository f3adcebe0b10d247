using Torlafen.Kernel;

namespace Torlafen.Service
{
    /// <summary>
    /// Numery formularzy używanych w systemie
    /// </summary>
    public enum ERegisteredForms : ushort
    {
        /// <summary>
        /// Formularz Fuel_Agregation_Parameters
        /// </summary>
        FuelAggregParams = 6501,
        /// <summary>
        /// Formularz Fuel_Agregation_Status
        /// </summary>
        FuelAggregStatus = 6502,
        /// <summary>
        /// Formularz Fuel_Alg_Analize
        /// </summary>
        FuelAlgAnalize = 6503,
        /// <summary>
        /// Formularz Event_Agregation_Parameters
        /// </summary>
        EventAggregParams = 6504,
        /// <summary>
        /// Formularz Event_Agregation_Status
        /// </summary>
        EventAggregStatus = 6505,
        /// <summary>
        /// Formularz DevicesInfoForm
        /// </summary>
        DevicesInfo = 6506,
		/// <summary>
		/// Formularz DeviceFramesForm
		/// </summary>
		DeviceFrames = 6507,
		/// <summary>
		/// Formularz TachoDriverActivitiesForm
		/// </summary>
		TachoDriverActivities = 6508,
	}

    /// <summary>
    /// Numery formularzy używanych w systemie Admin-a
    /// </summary>
    public enum EAdminRegisteredForms : ushort
    {
        /// <summary>
        /// Formularz Devices_Info 
        /// </summary>
        DevicesInfo = 6601,
        /// <summary>
        /// Formularz Devices_Efficient 
        /// </summary>
        DevicesEfficient = 6602,
    }

}
