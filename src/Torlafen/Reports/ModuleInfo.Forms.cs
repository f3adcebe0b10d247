/*
 * Maps a report's unique name to a newly built window for that report, handing it back through the
 * ref parameter of the partial method CreateForm of ModuleInfo. Every matching call creates a
 * fresh form instance. A name that matches no case leaves the caller's reference exactly as it was
 * passed in.
 */
using System.Windows.Forms;

namespace Torlafen.Reports
{
    public partial class ModuleInfo
    {
        /// <summary>
        /// The form is returned through the ref parameter because a partial method of this kind
        /// must return void. The parameter is left untouched when no case matches.
        /// </summary>
        static partial void CreateForm(string uniqName, ref Form form)
        {
            // The string switch compares ordinally and is case-sensitive. A key must therefore
            // arrive exactly as written; for example, "ECO_HEAVY" would not select the "Eco_Heavy"
            // case.
            switch (uniqName)
            {
                case "RSCP_KPR": form = new RscpKprForm(); break;
                case "RZCP_PO": form = new RzcpPoForm(); break;
                case "RZCP_PO_JO": form = new RzcpPoJoForm(); break;
                case "RZCP_PR": form = new RzcpPrForm(); break;
                case "RZZPD_JO": form = new RzzpdJoForm(); break;
                case "RDP_PR": form = new RdpPrForm(); break;
                case "RZMP_PR": form = new RzmpPrForm(); break;
                case "RZZDA_PO": form = new RzzdaPoForm(); break;
                case "RSZDA_PO": form = new RszdaPoForm(); break;
                case "RFOCAC_PO": form = new RfOcAcPoForm(); break;
                case "RFPS_PO": form = new RfPsPoForm(); break;
                case "RCPP_PO": form = new RcppPoForm(); break;
                case "RTR_PR": form = new RtrPrForm(); break;
                case "LPG_POL": form = new LpgPolForm(); break;
                case "LPG_FL": form = new LpgFlForm(); break;
                case "SAFE_PO": form = new SafePoForm(); break;
                case "SAFE_WO": form = new SafeWoForm(); break;
                case "ECO_WO": form = new EcoWoForm(); break;
                case "RCO2_PO": form = new Rco2PoForm(); break;
                case "ROK_OO": form = new RokOoForm(); break;
                case "ROK_SO": form = new RokSoForm(); break;
                case "ROK_SP": form = new RokSpForm(); break;
                case "RZTZ_PO": form = new RztzPoForm(); break;
                case "SPEED_PP": form = new SpeedPPForm(); break;
                case "SPEED_D": form = new SpeedDForm(); break;
                case "RMPK_PO": form = new RmpkPoForm(); break;
                case "RZZIP_PO": form = new RzzipPoForm(); break;
                case "RZZP_PO": form = new RzzpPoForm(); break;
                // RZZP_JO has no entry in ERegisteredForms yet: its window opens once a FormInfo names it.
                case "RZZP_JO": form = new RzzpJoForm(); break;
                case "SHIFTDET": form = new ShiftDetForm(); break;
                case "ECO_PO": form = new EcoPoForm(); break;
                case "ROK_POO": form = new RokPooForm(); break;
                // This is the only key in mixed case, and the only form taken from the nested
                // Eco_Heavy namespace.
                case "Eco_Heavy": form = new Eco_Heavy.EcoHeavyForm(); break;
            }
        }
    }
}
