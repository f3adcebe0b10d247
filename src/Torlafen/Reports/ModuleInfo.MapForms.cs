using System.Windows.Forms;

namespace Torlafen.Reports
{
    public partial class ModuleInfo
    {
        /// <summary>
        /// The report windows whose data sets or views use the maps module (Torlafen.Maps.MInf):
        /// the fuel balance and losses (RSLT_PO, RSLU_PO, whose parameters RZZPD_PO opens), the
        /// sensor against booked fuel by day (RDZPD_PO) and the work of vehicles (RECP_PO, whose
        /// chart stands in RdzpdPoTable.cs).
        /// </summary>
        static partial void CreateMapForm(string uniqName, ref Form form)
        {
            switch (uniqName)
            {
                case "RSLT_PO": form = new RsltPoForm(); break;
                case "RSLU_PO": form = new RsluPoForm(); break;
                case "RZZPD_PO": form = new RzzpdPoForm(); break;
                case "RDZPD_PO": form = new RdzpdPoForm(); break;
                case "RECP_PO": form = new RecpPoForm(); break;
            }
        }
    }
}
