/*
 * One route point, with latitude and longitude kept as strings and a timestamp, under the JSON
 * keys Lt, Ln and T.
 */
namespace BradeZaWebApi.Application.Shared.Routes.Dto
{
    using System;
    using Newtonsoft.Json;

    public class RouteEventPoint
    {
        [JsonProperty("Lt")]
        public string Latitude { get; set; }
        [JsonProperty("Ln")]
        public string Longitude { get; set; }
        [JsonProperty("T")]
        public DateTime TimeStamp { get; set; }
    }
}
