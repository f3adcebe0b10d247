/*
 * Registers the application's data caches on one connection and wraps the base manager's lookups
 * by CardFiles type. Whenever a lookup throws, it rebuilds the shared cache connection, logs the
 * error and returns null. SaveCaches and LoadCaches write the area cache to a file and read it
 * back, in a folder specific to the server and database. They run only when local data is enabled
 * in the configuration and an enabled item with the Areas id exists. CacheReconnect replaces
 * AGS.CacheConn when that connection is not open and hands the new connection to the base manager.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using Torlafen.DataTypes;
using FentaTo;
using Torlafen.Utils;

using FentaTo.Log;

namespace Torlafen.Kernel
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    public class SpecCacheMngr : CacheMngr
    {
        /// <summary>
        /// Each cache is built with the same connection and registered with the base manager.
        /// </summary>
        public SpecCacheMngr(SqlConnection conn)
        {
            AddCache(new AppointmentsCache(conn));
            AddCache(new OrgUnitCache(conn));
            AddCache(new TradeMarksCache(conn));
            AddCache(new VehicleTypeCache(conn));
            AddCache(new VehicleModelsCache(conn));
            AddCache(new WorkersCache(conn));
            AddCache(new UserCache(conn));
            AddCache(new CountriesCache(conn));
            AddCache(new RegionsCache(conn));
            AddCache(new SensorTypeCache(conn));
            AddCache(new ParamUnitsCache(conn));
            AddCache(new ParametersCache(conn));
            AddCache(new OwnersLogoCache(conn));
            AddCache(new AggregationValuesCache(conn));
            AddCache(new MeasureObjectsCache(conn));
            AddCache(new DayCalendarCache(conn));
            AddCache(new ScheduleTaskCache(conn));
            AddCache(new ScheduleDataCache(conn));
            AddCache(new DeviceCache(conn));
            AddCache(new AreaTagsCache(conn));
            AddCache(new AreaCache(conn));
            AddCache(new VehicleEquipmentCache(conn));
            AddCache(new EventConditionsCache(conn));
            AddCache(new AlarmTypeCache(conn));
            AddCache(new TaskTypeCache(conn));
            AddCache(new TrailersCache(conn));
            AddCache(new ParamSubtypesCache(conn));
            AddCache(new FuelAggregationCache(conn));
            AddCache(new ExpenseTagsCache(conn));
            AddCache(new FMPropertyDocsCache(conn));
            AddCache(new DictVehicleOwnerCache(conn));
            AddCache(new DictVehicleGroupCache(conn));
            AddCache(new DictVehicleSubTypeCache(conn));
            AddCache(new DictCarBodyCache(conn));
            AddCache(new DictDriveTypeCache(conn));
            AddCache(new DictEuroNormCache(conn));
            AddCache(new DictRentFromCache(conn));
            AddCache(new DictRentToCache(conn));
            AddCache(new DictMPKCache(conn));
            AddCache(new DictRouteTargetCache(conn));
            AddCache(new DictAditionalDevicesCache(conn));
            AddCache(new DictFKAccountCache(conn));
            AddCache(new DictEnvironmentalProtectionCache(conn));
            AddCache(new DictVehicleSubSubTypeCache(conn));
            AddCache(new DictTachoCompanyCardsCache(conn));
            AddCache(new RfidTypesCache(conn));
        }

        /// <summary>
        /// Any exception from the base lookup triggers a reconnect and is logged. The call is not
        /// retried, so callers get null and must treat it as a failure.
        /// </summary>
        public ICache GetCache(CardFiles type)
        {
            try
            {
                return GetCache((int)type);
            }
            catch (System.Exception ex)
            {
                CacheReconnect();
                Logs.Log(Logs.LogLevel.Error, ex);
            }
            return null;
        }
        /// <summary>
        /// Same as the single-argument lookup, but passes the requested refresh mode through to the
        /// base manager.
        /// </summary>
        public ICache GetCache(CardFiles type, CacheRefreshType refresh)
        {
            try
            {
                return GetCache((int)type, refresh);
            }
            catch (System.Exception ex)
            {
                CacheReconnect();
                Logs.Log(Logs.LogLevel.Error, ex);
            }
            return null;
        }

        /// <summary>
        /// Calls the base lookup with its default refresh handling and discards the result. Errors
        /// are handled the same way as in GetCache.
        /// </summary>
        public void RefreshCache(CardFiles type)
        {
            try
            {
                GetCache((int)type);
            }
            catch (System.Exception ex)
            {
                CacheReconnect();
                Logs.Log(Logs.LogLevel.Error, ex);
            }
        }

        public void SaveCaches()
        {
            try
            {
                // The master switch defaults to false, so a missing setting disables saving.
                if (!AGS.Config.GetValue("/Main/LocalData/Allow", false)) return;
                // The server address and database name are part of the folder path, so caches for
                // different databases do not share a file.
                string path = AGS.ApplicationDataPath + @"\CacheData\" + AGS.DatabaseServerAddress + @"\" + AGS.CurrentDBName;
                if (!System.IO.Directory.Exists(path)) System.IO.Directory.CreateDirectory(path);
                XMLDocSupport x;
                foreach (System.Xml.XmlNode nn in AGS.Config.SelectNodes("/Main/LocalData/Items/Item"))
                {
                    x = new XMLDocSupport("Item");
                    x.LoadXML(nn.OuterXml);
                    // Only an item that is enabled and carries the Areas id acts. If several such
                    // items exist, the file is written once for each of them.
                    if (x.GetValue("/Allow", false) && x.GetValue("/ID", 0) == (int)CardFiles.Areas)
                    {
                        // The as cast gives null when the lookup failed or returned another cache
                        // type, and then nothing is written.
                        AreaCache cache = GetCache(CardFiles.Areas, CacheRefreshType.None) as AreaCache;
                        if (cache != null) cache.SaveToFile(path + @"\AreaCache.dat");
                    }
                }
            }
            catch (Exception ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
            }
        }
        public void LoadCaches()
        {
            try
            {
                // Unlike SaveCaches, this does not create the folder.
                if (!AGS.Config.GetValue("/Main/LocalData/Allow", false)) return;
                string path = AGS.ApplicationDataPath + @"\CacheData\" + AGS.DatabaseServerAddress + @"\" + AGS.CurrentDBName;

                XMLDocSupport x;
                foreach (System.Xml.XmlNode nn in AGS.Config.SelectNodes("/Main/LocalData/Items/Item"))
                {
                    x = new XMLDocSupport("Item");
                    x.LoadXML(nn.OuterXml);
                    if (x.GetValue("/Allow", false) && x.GetValue("/ID", 0) == (int)CardFiles.Areas)
                    {
                        AreaCache cache = GetCache(CardFiles.Areas, CacheRefreshType.None) as AreaCache;
                        if (cache != null) cache.LoadFromFile(path + @"\AreaCache.dat");
                    }
                }
            }
            catch (Exception ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
            }
        }

        private void CacheReconnect()
        {
            try
            {
                // A connection that exists but is not open is closed and dropped. An open
                // connection is kept, so this step changes nothing in that case.
                if (AGS.CacheConn != null && AGS.CacheConn.State != ConnectionState.Open)
                {
                    AGS.CacheConn.Close();
                    AGS.CacheConn = null;
                }
                if (AGS.CacheConn == null)
                {
                    // The base manager receives the new connection only when one was obtained.
                    // Otherwise AGS.CacheConn stays null, and the next failing lookup tries again.
                    AGS.CacheConn = AGS.SqlConnMgr.GetCacheConnection();
                    if (AGS.CacheConn != null) SetConnection(AGS.CacheConn);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and never rethrown, because this method runs inside the
                // callers' catch blocks.
                Logs.Log(Logs.LogLevel.Error, ex);
            }
        }
    }
}
