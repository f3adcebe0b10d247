/*
 * Carries the inputs for a road-card report: the three tables and the subreport handler used by
 * both printing and exporting, plus the export target or the print page settings.
 */
using System.Data;

namespace Torlafen.CommonComp.PrintAndExport.RoadCards
{
    public class RoadCardsInfo
    {
        public DataTable DailyRoadCards { get; set; }
        public DataTable WeeklyRoadCards { get; set; }
        public DataTable MonthlyRoadCards { get; set; }
        public OnRoadCardProcessing RoadCardProcessingHandler { get; set; }
        /// <summary>
        /// Name without the .rdlc extension, which is appended when the path is built.
        /// </summary>
        public string ReportFileName { get; set; }
    }

    public class RoadCardsExportInfo : RoadCardsInfo
    {
        public ExportType ExportType { get; set; }
        public string OutputFilePath { get; set; }
    }

    public class RoadCardsPrintInfo : RoadCardsInfo
    {
        public PageInfo PageInfo { get; set; }
    }
}
