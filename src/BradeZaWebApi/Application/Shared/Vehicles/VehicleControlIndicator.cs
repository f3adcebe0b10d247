/*
 * Links one named control indicator of a vehicle, with its parameter type, to the last reading
 * seen for it, written to JSON under short keys.
 */
namespace BradeZaWebApi.Application.Shared.Vehicles
{
    using Torlafen.DataTypes;
    using Newtonsoft.Json;
 
    /// <summary>
    /// DTO dla obiektu odzwierciedlającego wskaźnik kontrolny pojazdu
    /// </summary>
    public class VehicleControlIndicator
    {
        [JsonProperty("Id")]
        public int VehicalControlIndicatorId { get; set; }

        [JsonProperty("VI")]
        public int VehicleId { get; set; }

        [JsonProperty("Nm")]
        public string Name { get; set; }

        [JsonProperty("Tp")]
        public ParamTypes Type { get; set; }

        /// <summary>
        /// Carries the reading's time and its untyped value.
        /// </summary>
        [JsonProperty("LV")]
        public VehicleParam LastKnownValue { get; set; }
    }
}
