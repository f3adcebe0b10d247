/*
 * A route id with its list of event points, sent in JSON under the key P.
 */
namespace BradeZaWebApi.Application.Shared.Routes.Dto
{
    using System.Collections.Generic;
    using Newtonsoft.Json;

    public class RouteDetails
    {
        public int Id { get; set; }

        [JsonProperty("P")]
        public List<RouteEventPoint> Points { get; set; }

        /// <summary>
        /// Starts with an empty list, so Points is not null on a new instance.
        /// </summary>
        public RouteDetails()
        {
            Points = new List<RouteEventPoint>();
        }
    }
}
