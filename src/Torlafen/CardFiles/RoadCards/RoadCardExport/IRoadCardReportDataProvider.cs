using System.Collections.Generic;
using System.Data;
using Torlafen.CommonComp.PrintAndExport.RoadCards;

namespace Torlafen.CardFiles.RoadCards.RoadCardExport
{
    /// <summary>
    /// What the road-card print and export (RoadCardsInfo) takes: the cards of each kind and the
    /// header table, and the data of each report part of one card (OnRoadCardProcessing).
    /// </summary>
    internal interface IRoadCardReportDataProvider
    {
        DataTable DailyRoadCards { get; }
        DataTable WeeklyRoadCards { get; }
        DataTable MonthlyRoadCards { get; }
        DataTable HeadTable { get; }

        IList<RoadCardDataSource> OnRoadCardProcessing(string reportName, int idRoadCard);
    }
}
