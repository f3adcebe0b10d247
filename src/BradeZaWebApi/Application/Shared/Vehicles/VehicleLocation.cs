/*
 * An address and position for a vehicle, with coordinates kept as strings and short JSON keys. As
 * IWSData, it exposes address parts as tokens and reports its data type as EWSDataType.Degeo.
 */
namespace BradeZaWebApi.Application.Shared.Vehicles
{
    using System.Collections.Generic;

    using Newtonsoft.Json;

    public class VehicleLocation : IWSData
    {
        public int Id { get; set; }

        [JsonProperty("Lt")]
        public string Lat { get; set; }

        [JsonProperty("Ln")]
        public string Lon { get; set; }

        [JsonProperty("Cr")]
        public string Country { get; set; }

        [JsonProperty("Ct")]
        public string County { get; set; }
        
        [JsonProperty("Ds")]
        public string District { get; set; }

        [JsonProperty("Br")]
        public string Borough { get; set; }

        [JsonProperty("St")]
        public string Street { get; set; }

        [JsonProperty("Rd")]
        public string Road { get; set; }

        [JsonProperty("Zp")]
        public string Zip { get; set; }

        [JsonProperty("Hs")]
        public string HouseNr { get; set; }

        /// <summary>
        /// Nullable, so a location can carry no speed limit.
        /// </summary>
        [JsonProperty("SL")]
        public int? SpeedLimit { get; set; }

        /// <summary>
        /// Returns a new list of five entries in the order borough, country, county, district,
        /// street. Null parts stay in the list as null, and Road, Zip and HouseNr are not included.
        /// </summary>
        public List<string> GetTokens()
        {
            return new List<string>(new string[] { Borough, Country, County, District, Street });
        }

        public EWSDataType GetDataType()
        {
            return EWSDataType.Degeo;
        }
    }
}
