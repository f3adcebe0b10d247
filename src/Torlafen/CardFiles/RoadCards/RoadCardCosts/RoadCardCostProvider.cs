/*
 * Reaches road-card costs through the shared BradeZaApi client. One process-wide instance, handed
 * out by GetInstance, turns each call into one web API request named by the string passed with it.
 * The reads wait on the request's Result before taking the costs from the response. A search wraps
 * its filter in a request object, and a delete sends the whole set of numbers at once. An import
 * passes the file path and column order straight to the API helper, and an export by type comes
 * back as one string.
 */
using System.Collections.Generic;
using BradeZaWebApi.Application.Shared.RoadCards;
using BradeZaWebApi.Presentation.Http.RoadCards;
using WebApiLibrary.Common;

namespace Torlafen.CardFiles.RoadCards.RoadCardCosts
{
    /// <summary>
    /// Cost numbers through BradeZaApi: one web API call per operation, named after its request.
    /// </summary>
    public class RoadCardCostProvider : IRoadCardCostProvider
    {
        /// <summary>
        /// Created once, when the class is first used; the private constructor keeps it the only
        /// instance.
        /// </summary>
        private static readonly RoadCardCostProvider instance = new RoadCardCostProvider();

        private RoadCardCostProvider()
        {
        }

        public static IRoadCardCostProvider GetInstance()
        {
            return instance;
        }

        public IEnumerable<CostDto> GetCosts()
        {
            // Reading Result waits for the reply before the Costs list is taken from it.
            return BradeZaApi.Instance.SendRequest<GetCostsResponse>(new GetCostsRequest(), "GetCosts").Result.Costs;
        }

        public IEnumerable<CostDto> SearchCosts(CostFilter filter)
        {
            var request = new GetFilteredCostsRequest { Filter = filter };
            return BradeZaApi.Instance.SendRequest<GetCostsResponse>(request, "GetFilteredCosts").Result.Costs;
        }

        public void AddCost(CostDto cost)
        {
            BradeZaApi.Instance.SendRequest<GetCostResponse>(new AddCostRequest { Cost = cost }, "AddCost");
        }

        public void DeleteCosts(HashSet<string> numbers)
        {
            // Every number goes in one request, and an empty set still sends it.
            BradeZaApi.Instance.SendRequest<GetCostResponse>(new DeleteCostRequest { CostNumbers = numbers }, "DeleteCost");
        }

        public void ImportCosts(string filepath, string[] columnOrder)
        {
            BradeZaApi.Instance.ImportRoadCardCosts(filepath, columnOrder);
        }

        public string GetCostsByType(CostType type)
        {
            // The result here is the whole export as one string, not a list of records.
            return BradeZaApi.Instance.SendRequest<ExportCostsResponse>(new ExportCostsRequest { CostType = type }, "ExportCosts").Result.Costs;
        }
    }
}
