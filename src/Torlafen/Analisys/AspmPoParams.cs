using Torlafen.Kernel;
using Torlafen.Reports;

namespace Torlafen.Analisys
{
    /// <summary>
    /// Side panel of the ASPM_PO vehicle analysis: the vehicle and up to seven of its parameters,
    /// chosen as on the ASP_PO sheet, with the report's own default dates. No data interval is
    /// picked, so every reading is listed.
    /// </summary>
    public class AspmPoParams : AspPoParams
    {
        public override bool InitContent()
        {
            base.InitContent();
            SetDefaultDates("ASPM_PO", EReportDefDates.rdtUpdate, EPeriods.FullDay);
            return true;
        }
    }
}
