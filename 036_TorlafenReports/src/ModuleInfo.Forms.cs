using System.Windows.Forms;

namespace Torlafen.Reports
{
    public partial class ModuleInfo
    {
        static partial void CreateForm(string uniqName, ref Form form)
        {
            switch (uniqName)
            {
                // Windows that do not build yet (see the kept-out list), to add here when they do:
                //   RZZP_PO: RzzpPoParams/RzzpPoTable need BaseVehicleEx.IsVehicleAnElectricOne (016) and BrwsTableDs.SetDefaultSortColumn (015).
                //   RZZIP_PO: RzzipPoParams and RzzipPoTable are not written yet.
                //   ROK_OO: RokOoParams and RokOoTable are not written yet; RokOoDataSet names Event.Kind ids that stand nowhere.
                //   ROK_SO: RokSoParams is not written yet; EMessages.FormWithParam stands nowhere.
                //   ROK_SP: RokSpParams is not written yet; EAggregateValues.Stay (the stop aggregation) is unknown.
                //   RZTZ_PO: RztzPoForm uses RztuPolItemRow of the RZTU_POL family, not written yet.
                //   ECO_PO: EcoPoDataSet and EcoPoItemRow are not written yet.
                //   SPEED_PP: SpeedPPDataSet, SpeedPPParams and SpeedTmp are not written yet.
                //   ROK_POO: RokPooDataSet/Table/Params need AreaVisit, RokPooItem(Row), TypeComparer and CheckTreeMode members.
                //   RMPK_PO: RmpkPoParams, RmpkPoParamsObj, RmpkPoItemRow and RoadCardDetails are not written yet.
                //   Eco_Heavy: EcoHeavyRow and EcoHeavyParamsObj are not written yet.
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
            }
        }
    }
}
