using System.Collections.Generic;
using Torlafen.Kernel;
using Torlafen.LangTools;

namespace Torlafen.CardFiles
{
    /// <summary>
    /// Caption of each kind of a report's main parameter (vehicles, workers, org units), as the
    /// column header of the report's object list shows it.
    /// </summary>
    public static class MainParamTypeDict
    {
        public static Dictionary<ERepMainParamType, string> Dict
        {
            get
            {
                return new Dictionary<ERepMainParamType, string>
                {
                    { ERepMainParamType.Car, LC.Localizer["StdReports.Vehicle"] },
                    { ERepMainParamType.Worker, LC.Localizer["StdReports.Worker"] },
                    { ERepMainParamType.OrgUnits, LC.Localizer["StdReports.OrgUnits"] },
                };
            }
        }
    }
}
