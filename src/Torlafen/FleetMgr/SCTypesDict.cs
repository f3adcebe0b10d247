/*
 * Lazily builds and caches a lookup from each of three sync counter types to its localized display
 * text.
 */
using System.Collections.Generic;
using Torlafen.DataTypes;
using Torlafen.LangTools;


namespace Torlafen.FleetMgr
{
    public static class SCTypesDict
    {
        static Dictionary<SyncCounterTypes, string> mDict;

        public static Dictionary<SyncCounterTypes, string> Dict
        {
            get
            {
                if (mDict != null)
                {
                    return mDict;
                }
                // Built only on the first read and reused after that, so the texts reflect the
                // localizer as it stood at that first access.
                mDict = new Dictionary<SyncCounterTypes, string>();
                mDict.Add(SyncCounterTypes.scCommon, LC.Localizer["FleetMgr.SCTypeAutomatic"]);
                mDict.Add(SyncCounterTypes.scFromCard, LC.Localizer["FleetMgr.SCTypeCardImport"]);
                mDict.Add(SyncCounterTypes.scManual, LC.Localizer["FleetMgr.SCTypeManually"]);
                return mDict;
            }
        }
    }
}
