/*
 * Ties a cost to the period it applies to, with an optional time it was added.
 */
namespace BradeZaWebApi.Application.Shared.RoadCards
{
    using System;
    using Newtonsoft.Json;

    public class ExternalCostDto
    {
        public CostDto Cost { get; set; }

        public DateTime AppliesFromDate { get; set; }

        public DateTime AppliesToDate { get; set; }

        /// <summary>
        /// Kept out of JSON because it only mirrors Cost.Number, and reading it while Cost is null
        /// throws NullReferenceException.
        /// </summary>
        [JsonIgnore]
        public string CostNumber
        {
            get
            {
                return Cost.Number;
            }
        }

        public DateTime? AddedAt { get; set; }
    }
}
