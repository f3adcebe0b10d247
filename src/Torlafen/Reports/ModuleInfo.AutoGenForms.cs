using System.Windows.Forms;

namespace Torlafen.Reports
{
    public partial class ModuleInfo
    {
        /// <summary>
        /// The report windows that schedule a mailed report through FormAutoGenParams (its recipients
        /// are picked in the CommonComp workers filter).
        /// </summary>
        static partial void CreateAutoGenForm(string uniqName, ref Form form)
        {
            switch (uniqName)
            {
                case "RSCP_KPO": form = new RscpKpoForm(); break;
                case "FUELALL_POL": form = new FuelAllPolForm(); break;
                case "RZMP_PO": form = new RzmpPoForm(); break;
            }
        }
    }
}
