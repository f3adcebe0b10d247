/*
 * Exports road-card reports to a file and defines the name-and-table pair used to feed subreport
 * data sources.
 */
using System;
using Torlafen.Kernel;
using Microsoft.Reporting.WinForms;
using FentaTo.Log;

namespace Torlafen.CommonComp.PrintAndExport.RoadCards
{
    public class RoadCardDataSource 
    {
        public string Name { get; private set; }
        public System.Data.DataTable Data { get; private set; }

        public RoadCardDataSource(string name, System.Data.DataTable data)
        {
            Name = name;
            Data = data;
        }
    }

    public class RoadCardExportingTool : ExportByMSRepView
    {
        public bool ExportRoadCards(RoadCardsExportInfo info)
        {
            // Setup runs outside the try, so its failures reach the caller. Only errors from
            // Export are shown to the user, logged and turned into a false return.
            var roadCardReport = new RoadCardReport();
            roadCardReport.Initialize(info);
            try
            {
                Export(info.ExportType, info.OutputFilePath, roadCardReport.Report);
                return true;
            }
            catch (Exception ex)
            {
                TorlafenMessageBox.Show(ex.Message, "BradeZa");
                Logs.Log(Logs.LogLevel.Error, ex);
                return false;
            }
        }
    }
}
