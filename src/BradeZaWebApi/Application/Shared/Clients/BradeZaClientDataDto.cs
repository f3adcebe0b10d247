/*
 * Holds a client's database name, client id and two server addresses, serialized by
 * Newtonsoft.Json under short JSON keys.
 */
using Newtonsoft.Json;

namespace BradeZaWebApi.Application.Shared.Clients
{
    public class BradeZaClientDataDto
    {
        [JsonProperty("DB")]
        public string DatabaseName { get; set; }

        [JsonProperty("CI")]
        public string ClientId { get; set; }

        [JsonProperty("DBS")]
        public string DBServerAddress { get; set; }

        [JsonProperty("AC")]
        public string ACServerAddress { get; set; }
    }
}
