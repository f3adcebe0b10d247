using System;
using System.Collections.Generic;
using Torlafen.Kernel;

namespace Torlafen.CommonComp
{
    /// <summary>Names of the CO2 report's fuel kinds (FuelTypesCo2), as FuelTypesDict names the fuel types.</summary>
    public class FuelTypesCo2Dict
    {
        private static Dictionary<FuelTypesCo2, string> mDict = null;
        public static Dictionary<FuelTypesCo2, string> Dict
        {
            get
            {
                if (mDict != null) return mDict;

                mDict = new Dictionary<FuelTypesCo2, string>();
                foreach (FuelTypesCo2 typ in Enum.GetValues(typeof(FuelTypesCo2)))
                {
                    // NieDotyczy (not applicable) shares 0 with Unknown and maps to an empty name.
                    if (!mDict.ContainsKey(typ))
                        mDict.Add(typ, typ == FuelTypesCo2.Unknown ? "" : typ.ToString());
                }
                return mDict;
            }
        }
    }
}
