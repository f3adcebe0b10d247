using System.Collections.Generic;
using BradeZaWebApi.Application.Shared.RoadCards;
using BradeZaWebApi.Presentation.Http.RoadCards;

namespace Torlafen.CardFiles.RoadCards.RoadCardCosts
{
    /// <summary>
    /// The cost-number dictionary of road cards (FormCostList), kept by the web API.
    /// Failures come out as BradeZaRequestException with the server's result code.
    /// </summary>
    public interface IRoadCardCostProvider
    {
        IEnumerable<CostDto> GetCosts();

        IEnumerable<CostDto> SearchCosts(CostFilter filter);

        void AddCost(CostDto cost);

        void DeleteCosts(HashSet<string> numbers);

        /// <summary>Uploads a CSV file whose columns come in columnOrder.</summary>
        void ImportCosts(string filepath, string[] columnOrder);

        /// <summary>The costs of one type as CSV text.</summary>
        string GetCostsByType(CostType type);
    }
}
