/*
 * Fetches a road card's details from the web API on first request and caches them by card id, so
 * later calls for that id return the stored value until Clear empties the cache.
 */
using System.Collections.Generic;
using BradeZaWebApi.Application.Shared.RoadCards;
using BradeZaWebApi.Presentation.Http.RoadCards;
using FentaTo.Log;
using WebApiLibrary.Common;

namespace Torlafen.CardFiles.RoadCards
{
    /// <summary>
    /// Reads a road card's details from the web API (GetRoadCardDetails) once and keeps them until
    /// Clear; null when they cannot be read (the error is logged).
    /// </summary>
    internal class RoadCardDetailsProvider : IRoadCardDetailsProvider
    {
        private readonly Dictionary<int, RoadCardExport.RoadCardDetailsViewModel> mCache = new Dictionary<int, RoadCardExport.RoadCardDetailsViewModel>();

        public RoadCardExport.RoadCardDetailsViewModel GetRoadCardDetails(RoadCardDto roadCard)
        {
            RoadCardExport.RoadCardDetailsViewModel details;
            // Keyed by Id alone, so separate RoadCardDto instances with the same Id share one
            // entry.
            if (mCache.TryGetValue(roadCard.Id, out details))
                return details;
            try
            {
                RoadCardDetailsDto dto = BradeZaApi.Instance.SendRequest<GetRoadCardDetailsResponse>(
                    new GetRoadCardDetailsRequest { CardId = roadCard.Id }, "GetRoadCardDetails").Result.RoadCard;
                details = dto != null ? new RoadCardExport.RoadCardDetailsViewModel(dto) : null;
            }
            catch (System.Exception ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
                details = null;
            }
            // A null from a failed or empty read is cached too, so that card keeps returning null
            // without a new request until Clear.
            mCache[roadCard.Id] = details;
            return details;
        }

        public void Clear()
        {
            mCache.Clear();
        }
    }
}
