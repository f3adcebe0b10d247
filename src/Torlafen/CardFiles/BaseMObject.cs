using System.Data.SqlTypes;
using Torlafen.Kernel;

namespace Torlafen.CardFiles
{
    /// <summary>
    /// Measure-object (vehicle) lookups used by the vehicle card file.
    /// </summary>
    internal static class BaseMObject
    {
        /// <summary>
        /// Device bound to the measure object, or Null when the vehicle has none.
        /// </summary>
        public static SqlInt32 GetDevice(int idMeasureObject)
        {
            DeviceCache devCache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.Device, FentaTo.CacheRefreshType.Deferred_IfNotLoaded) as DeviceCache;
            if (devCache == null)
                return SqlInt32.Null;
            foreach (DeviceCacheObj device in devCache.Items)
                if (device.IdMeasureObject == idMeasureObject)
                    return device.Index;
            return SqlInt32.Null;
        }
    }
}
