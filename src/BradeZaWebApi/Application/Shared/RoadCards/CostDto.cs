/*
 * Abstract base for cost records, written to JSON under one-letter keys and routed through
 * CostDtoConverter for serialization.
 */
namespace BradeZaWebApi.Application.Shared.RoadCards
{
    using System;
    using Newtonsoft.Json;

    [JsonConverter(typeof(CostDtoConverter))]
    public abstract class CostDto
    {
        public CostDto(CostType type)
        {
            CostCenterType = type;
        }

        [JsonProperty("N")]
        public string Number { get; set; }
        [JsonProperty("I")]
        public DateTime ImportDate { get; set; }
        [JsonProperty("S")]
        public string SapDescription { get; set; }
        [JsonProperty("F")]
        public string FkAccount { get; set; }
        /// <summary>
        /// Each subclass sets this through the base constructor, but the public setter still allows
        /// it to change later.
        /// </summary>
        [JsonProperty("C")]
        public CostType CostCenterType { get; set; }
    }
}
