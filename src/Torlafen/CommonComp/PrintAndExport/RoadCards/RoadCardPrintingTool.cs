/*
 * Prints road cards by building a RoadCardReport from the print info and passing its report, file
 * name and page settings to the inherited PrintRoadCardList.
 */
using Torlafen.Kernel;
using FentaTo.Log;

namespace Torlafen.CommonComp.PrintAndExport.RoadCards
{
    public class RoadCardPrintingTool : PrintByMSRepView
    {
        public bool PrintRoadCards(RoadCardsPrintInfo info)
        {
            var roadCardReport = new RoadCardReport();
            // Errors from Initialize reach the caller. Print errors are shown, logged and reported
            // as false.
            roadCardReport.Initialize(info);
            try
            {
                PrintRoadCardList(roadCardReport.Report, info.ReportFileName, info.PageInfo);
                // The result is true only when PrintRoadCardList returned without an exception.
                return true;
            }
            catch (System.Exception ex)
            {
                TorlafenMessageBox.Show(ex.Message, "BradeZa");
                Logs.Log(Logs.LogLevel.Error, ex);
                return false;
            }
        }
    }
}
