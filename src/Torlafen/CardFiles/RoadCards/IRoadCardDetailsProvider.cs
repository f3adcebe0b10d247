using BradeZaWebApi.Application.Shared.RoadCards;
using FentaTo.Log;

namespace Torlafen.CardFiles.RoadCards
{
    /// <summary>
    /// Supplies road-card details and caches them per driver until Clear is called.
    /// </summary>
    internal interface IRoadCardDetailsProvider
    {
        /// <summary>
        /// Get details for a road card from API or from DB
        /// </summary>
        RoadCardExport.RoadCardDetailsViewModel GetRoadCardDetails(RoadCardDto roadCard);

        /// <summary>
        /// Clear state (cached details) for all drivers
        /// </summary> 
        void Clear();
    }
}
