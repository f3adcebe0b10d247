/*
 * Builds a LocalReport for road cards from a RoadCardsInfo. The base class points the report at
 * its file, binds the daily, weekly and monthly tables as named data sources, and fills each
 * subreport on demand through the caller's handler. RoadCardReport offers export and print setup;
 * the print overload also keeps the page settings.
 */
using System;
using Torlafen.Kernel;
using Microsoft.Reporting.WinForms;

namespace Torlafen.CommonComp.PrintAndExport.RoadCards
{
    class BaseRoadCardReport
    {
        public LocalReport Report { get; private set; }
        private OnRoadCardProcessing RoadCardProcessingHandler { get; set; }

        protected BaseRoadCardReport()
        {
            Report = new LocalReport();
            Report.EnableHyperlinks = true;
        }

        protected void Initialize(RoadCardsInfo info)
        {
            // ReportFileName comes without extension, and the .rdlc file is looked up in the
            // schema directory. The three data source names must match the dataset names in that
            // report file.
            string path = AGS.RepSchemaDir + "\\" + info.ReportFileName + ".rdlc";
            Report.ReportPath = path;
            Report.DataSources.Clear();
            Report.DataSources.Add(new ReportDataSource("DailyRoadCards", info.DailyRoadCards));
            Report.DataSources.Add(new ReportDataSource("WeeklyRoadCards", info.WeeklyRoadCards));
            Report.DataSources.Add(new ReportDataSource("MonthlyRoadCards", info.MonthlyRoadCards));
            
            RoadCardProcessingHandler = info.RoadCardProcessingHandler;
             
            Report.SubreportProcessing += LocalRep_SubreportProcessing;
        }

        /// <summary>
        /// Runs for each subreport instance. If the first IdRoadCard value isn't an integer, the
        /// subreport keeps its current data sources. Otherwise, they are replaced by what the
        /// handler returns for that subreport path and id.
        /// </summary>
        void LocalRep_SubreportProcessing(object sender, SubreportProcessingEventArgs e)
        {
            int roadCardId;
            if(!Int32.TryParse(e.Parameters["IdRoadCard"].Values[0], out roadCardId))
            {
                return;
            }
            e.DataSources.Clear();
            var list = RoadCardProcessingHandler(e.ReportPath, roadCardId);
            foreach(var input in list)
            {
                e.DataSources.Add(new ReportDataSource(input.Name, input.Data));
            }   
        }
    }

    class RoadCardReport : BaseRoadCardReport
    {
        PageInfo pageInfo;

        public RoadCardReport()
        {
        }

        public void Initialize(RoadCardsExportInfo info)
        {
            base.Initialize(info);
        }

        public void Initialize(RoadCardsPrintInfo info)
        {
            base.Initialize(info);
            pageInfo = info.PageInfo;
        }
    }
}
