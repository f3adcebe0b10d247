/*
 * One timestamped reading with an untyped value, written as T and V, while ID keeps its own name
 * in JSON.
 */
namespace BradeZaWebApi.Application.Shared.Vehicles
{
    using System;
    using Newtonsoft.Json;

    public class VehicleParam
    {
        public int ID { get; set; }

        [JsonProperty("T")]
        public DateTime Time { get; set; }

        [JsonProperty("V")]
        public object Value { get; set; }
    }
}
