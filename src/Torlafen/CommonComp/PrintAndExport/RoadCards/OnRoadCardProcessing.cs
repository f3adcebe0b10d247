using System.Collections.Generic;

namespace Torlafen.CommonComp.PrintAndExport.RoadCards
{
    /// <summary>Gives the data sources of a road card's sub-report (report path, road card id).</summary>
    public delegate IList<RoadCardDataSource> OnRoadCardProcessing(string reportName, int idRoadCard);
}
