/*
 * Keeps an in-memory status model of measure objects and their parameters, built from card-file
 * caches and the database and kept current by events from the client connection. WorkLoop runs
 * each pass on WorkThread. It periodically rebuilds MOList and ParamList, initializes new
 * parameters, odometers, timers and eToll state, reverse-geocodes positions every 10 seconds, and
 * loads and refreshes routes. The connection event handlers push incoming values into the same
 * MOInfo and Parameter objects under StatusLocker. Code that also changes the collections or their
 * contents takes StatusInitLocker first and StatusLocker second. Every visible change sets
 * MapStatusNeedRefresh and/or TableStatusNeedRefresh. Initialization fetches the caches, calls
 * WorkThread.Init and subscribes the handlers, and Dispose unsubscribes them and disposes the
 * thread.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using Torlafen.ClientConn;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.Maps;
using Torlafen.MapInterface;
using static Torlafen.Maps.MInf;

using Shared.Communication3;

using FentaTo.Communication;
using FentaTo.Log;
using FentaTo.Threads;

namespace Torlafen.Status
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    public class StatusWorker
    {
        /// <summary>
        /// Keyed by measure object ID. Entries are added and removed only in RefreshMOAndParams,
        /// while both locks are held.
        /// </summary>
        public readonly Dictionary<int, MOInfo> MOList;
        /// <summary>
        /// Keyed by parameter ID. Each entry is also attached to its MOInfo through AddParameter,
        /// and the deletion step removes it from both places.
        /// </summary>
        public readonly Dictionary<int, Parameter> ParamList;
        /// <summary>
        /// Filled by SentgeoStatus.Initialize on the first MO refresh and then about every 60th
        /// refresh. InitSentGeo then copies it into the matching MOInfo entries.
        /// </summary>
        public readonly Dictionary<int, SentgeoStatus> SentgeoDict;
        /// <summary>
        /// Rebuilt from the database by InitializeETollStatus. Rows with a null vehicle ID land
        /// under key -1, and only the first row per vehicle is kept.
        /// </summary>
        public readonly Dictionary<int, ETollState> ETollDictionary;

        public delegate void CrashParamRefresh(MOInfo info);
        /// <summary>
        /// Raised from OnParamsDataChangeEvent for each crash sensor value whose MO is known.
        /// Subscribers run while both status locks are held.
        /// </summary>
        public event CrashParamRefresh OnCrashRefreshEvent;

        /// <summary>
        /// Where both locks are needed, StatusInitLocker is always taken before StatusLocker, so
        /// the acquisition order stays the same across the loop and the handlers.
        /// </summary>
        public static object StatusLocker = new object();
        public static object StatusInitLocker = new object();

        /// <summary>
        /// After construction, this class only ever sets these two flags to true.
        /// </summary>
        public bool MapStatusNeedRefresh;
        public bool TableStatusNeedRefresh;
        /// <summary>
        /// Static, so every instance shares it. Initialization sets it to true when the reloaded
        /// trailers cache holds at least one item.
        /// </summary>
        public static bool TrailersExists = false;

        private ThreadBase WorkThread;

        /// <summary>
        /// Together with MOPNeedRefresh, this paces RefreshMOAndParams in WorkLoop.
        /// </summary>
        private DateTime LastMOPRefresh;
        /// <summary>
        /// Starts true, so the first loop pass refreshes at once instead of waiting for the
        /// interval.
        /// </summary>
        private bool MOPNeedRefresh;

        /// <summary>
        /// Set when RefreshMOAndParams creates a new Parameter, and cleared at the start of
        /// InitializeParams.
        /// </summary>
        private bool ParamsNeedInitialize;
        /// <summary>
        /// Stays false until InitializeETollStatus reaches its end, so WorkLoop retries that load
        /// on every pass until then.
        /// </summary>
        private bool IsETollInitialized;
        /// <summary>
        /// Counts MO refreshes. WorkLoop reads it both for the Sentgeo reload cadence and for the
        /// one-time initialized packet.
        /// </summary>
        private int FirstMOListInitialize;
        /// <summary>
        /// Starts at MinValue, so the first eligible pass geocodes immediately.
        /// </summary>
        private DateTime LastDegeo;

        /// <summary>
        /// Created lazily by RefreshMOAndParams or GetDeGeo, and shared by every SimpleRoutePlan
        /// created here. GetDeGeo sets it to null on any exception so the next use builds a new
        /// one.
        /// </summary>
        private StatusMapDS MapDataSource;

        /// <summary>
        /// Used by GetDriver to turn driver IDs into names. It is assigned only in Initialization,
        /// so before that call GetDriver returns empty strings.
        /// </summary>
        private WorkersCache WoCache;

        /// <summary>
        /// Only prepares state and registers WorkLoop with WorkThread. Initialization must be
        /// called before the loop is initialized and before events are hooked.
        /// </summary>
        public StatusWorker()
        {
            MapStatusNeedRefresh = false;
            TableStatusNeedRefresh = false;

            LastMOPRefresh = DateTime.MinValue;
            MOPNeedRefresh = true;
            ParamsNeedInitialize = false;

            LastDegeo = DateTime.MinValue;

            MapDataSource = null;

            MOList = new Dictionary<int, MOInfo>();
            ParamList = new Dictionary<int, Parameter>();
            SentgeoDict = new Dictionary<int, SentgeoStatus>();
            ETollDictionary = new Dictionary<int, ETollState>();

            WorkThread = new ThreadBase();
            WorkThread.AddLoopFunction(WorkLoop);
        }

        public void Initialization()
        {
            // The workers cache is fetched only if it is not already loaded, then refreshed
            // explicitly so that GetDriver sees current names.
            WoCache = AGS.CacheMgr.GetCache(CardFiles.Workers, FentaTo.CacheRefreshType.OnlyIfNotExists) as WorkersCache;
            AGS.CacheMgr.RefreshCache(CardFiles.Workers);
            var cache = AGS.CacheMgr.GetCache(CardFiles.OwnerTrailers, FentaTo.CacheRefreshType.ReloadAlways) as TrailersCache;
            TrailersExists = cache != null && cache.Items.Count > 0;

            StatusValues.InitFromDB();

            WorkThread.Init();

            // Every handler below locks StatusLocker itself, because they can run alongside
            // WorkLoop.
            AGS.CliConn.MOParamsDataChangeEvent += OnParamsDataChangeEvent;
            AGS.CliConn.TachoDataEvent += CliConn_TachoDataEvent;
            AGS.CliConn.SentgeoStatusEvent += CliConn_SentgeoStatusEvent;
            AGS.CliConn.CardFilesChangeEvent += CliConn_CardFilesChangeEvent;
            AGS.CliConn.ETollStatusEvent += CliConn_ETollStatusEvent;
            AGS.CliConn.EnabledMOStatusView(true);

            // FIX PROBLEM WITH FUEL LEVEL SENSOR
            ParameterLocation.AllowWrap = true;
        }

        public void Dispose()
        {
            // The handlers are unhooked only while the connection object exists. The thread and
            // the route plan worker are disposed in either case.
            if (AGS.CliConn != null)
            {
                AGS.CliConn.MOParamsDataChangeEvent -= OnParamsDataChangeEvent;
                AGS.CliConn.TachoDataEvent -= CliConn_TachoDataEvent;
                AGS.CliConn.SentgeoStatusEvent -= CliConn_SentgeoStatusEvent;
                AGS.CliConn.CardFilesChangeEvent -= CliConn_CardFilesChangeEvent;
                AGS.CliConn.ETollStatusEvent -= CliConn_ETollStatusEvent;
            }

            WorkThread.Dispose();
            SimpleRoutePlan.WorkerDispose();
        }

        /// <summary>
        /// Registered as WorkThread's loop function. Each pass ends with a 100 ms sleep, and a pass
        /// blocked by BlockDegeoInStatus also sleeps 100 ms, before returning early.
        /// </summary>
        public void WorkLoop()
        {
            TimeSpan spanToLoad = TimeSpan.FromSeconds(30);
            // When there is no MOs yet (on server startup for example), we need to load it faster
            if (MOList.Count <= 0)
            {
                spanToLoad = TimeSpan.FromSeconds(1);
            }

            // For example, with MOs loaded and the last refresh 31 seconds ago, this branch runs.
            // With MOList empty, it runs once more than 1 second has passed.
            if (MOPNeedRefresh || DateTime.Now - LastMOPRefresh > spanToLoad)
            {
                LastMOPRefresh = DateTime.Now;
                MOPNeedRefresh = false;
                RefreshMOAndParams();
                FirstMOListInitialize += 1;

                // The counter reaches 1 on the first refresh and is then bumped to 2 by the
                // initialized-packet step below. After that, refresh n leaves it at n+1, so this
                // branch runs on refreshes 1, 60, 120 and so on.
                if (FirstMOListInitialize % 60 == 1)
                {
                    SentgeoStatus.Initialize(SentgeoDict);
                    InitSentGeo();
                }

                // Values for IDs that are not in ParamList are ignored, so applying the server's
                // parameter cache right after the refresh lets newly created parameters take their
                // values. It is nulled so it is applied only once.
                if (ClientConn2.ParamCacheFromServer != null)
                {
                    ProcessParamsDataCache(ClientConn2.ParamCacheFromServer);
                    ClientConn2.ParamCacheFromServer = null;
                }
            }
            // Runs on the same pass as the refresh that created the parameters.
            if (ParamsNeedInitialize)
                InitializeParams();
            if (!IsETollInitialized)
                InitializeETollStatus();

            // When blocked, the pass returns before LastDegeo is updated, so geocoding is retried
            // on the next pass. Route loading and refreshing, and the initialized packet, are
            // skipped for that pass.
            if (DateTime.Now - LastDegeo > TimeSpan.FromSeconds(10))
            {
                if (AGS.BlockDegeoInStatus)
                {
                    Thread.Sleep(100);
                    return;
                }

                LastDegeo = DateTime.Now;
                GetDeGeo();
            }

            // The packet is sent only after the first MO refresh, and only to servers at or above
            // this version. The increment moves the counter off 1 so the packet is not sent again.
            if (FirstMOListInitialize == 1)
            {
                if (AGS.CliConn.ServerVerssion >= 34209817)
                    AGS.CliConn.SendMsg(new MSG_ClientStatusObjectInitializedPacket());
                FirstMOListInitialize++;
            }
            // Each of these two methods takes StatusLocker on its own and walks every MO.
            LoadRotes();
            RefreshRoutes();

            Thread.Sleep(100);
        }

        /// <summary>
        /// Loads routes only for MOs that flag LoadRoutesNeeded.
        /// </summary>
        private void LoadRotes()
        {
            lock (StatusLocker)
            {
                foreach (MOInfo info in MOList.Values)
                {
                    if (info.LoadRoutesNeeded)
                        info.LoadRoutes();
                }
            }
        }

        private void RefreshRoutes()
        {
            lock (StatusLocker)
            {
                foreach (MOInfo info in MOList.Values)
                    info.RefreshRoutes();
            }
        }

        /// <summary>
        /// Entries whose vehicle ID is not in MOList are skipped, and the table flag is set for
        /// each copied entry.
        /// </summary>
        private void InitSentGeo()
        {
            lock (StatusLocker)
            {
                foreach (int idMO in SentgeoDict.Keys)
                {
                    MOInfo info;
                    if (MOList.TryGetValue(idMO, out info))
                    {
                        info.SentgeoStatus.SetData(SentgeoDict[idMO]);
                        TableStatusNeedRefresh = true;
                    }
                }
            }
        }

        /// <summary>
        /// Works in three phases, each with both locks held: sync the MOs from the measure object
        /// cache, update owner names, then sync the parameters. If a phase's cache is null, that
        /// phase and every later phase are skipped.
        /// </summary>
        private void RefreshMOAndParams()
        {
            AGS.CacheMgr.RefreshCache(CardFiles.OwnerTrailers);
            AGS.CacheMgr.RefreshCache(CardFiles.Workers);

            // Maps each MO ID to the first device found for it in cache order. Devices with a
            // negative MO ID are skipped, and later devices for the same MO are ignored.
            Dictionary<int, DeviceCacheObj> listDevByMO = new Dictionary<int, DeviceCacheObj>();
            DeviceCache deviceCache = AGS.CacheMgr.GetCache(CardFiles.Devices, FentaTo.CacheRefreshType.ReloadAlways) as DeviceCache;
            if (deviceCache != null)
            {
                foreach (DeviceCacheObj deviceCacheObj in deviceCache.Items)
                {
                    if (deviceCacheObj.IdMeasureObject >= 0)
                    {
                        if (listDevByMO.ContainsKey(deviceCacheObj.IdMeasureObject) == false)
                            listDevByMO.Add(deviceCacheObj.IdMeasureObject, deviceCacheObj);
                    }
                }
            }

            MeasureObjectsCache moCache = AGS.CacheMgr.GetCache(CardFiles.MeasureObjects, FentaTo.CacheRefreshType.ReloadAlways) as MeasureObjectsCache;
            FMPropertyDocsCache fmpropCache = AGS.CacheMgr.GetCache(CardFiles.FMPropertyDocs, FentaTo.CacheRefreshType.ReloadAlways) as FMPropertyDocsCache;

            if (moCache == null)
                return;

            // IDs are collected first and removed after enumeration, because a Dictionary cannot
            // be changed while it is being enumerated.
            List<int> moToDelete = new List<int>(20);
            lock (StatusInitLocker)
            {
                lock (StatusLocker)
                {
                    foreach (MOInfo mo in MOList.Values)
                    {
                        var moCacheObj = moCache.TryGetItem(mo.ID);
                        // An existing MO is kept only while it is still in the cache and the user
                        // either has access to its owner or is its carer.
                        if (moCacheObj == null || !(AGS.Glob.User.HasAccestToOwner(mo.IDOwner) || (moCacheObj.IdCarer == AGS.Glob.User.IdUser)))
                        {
                            moToDelete.Add(mo.ID);
                            MapStatusNeedRefresh = true;
                            TableStatusNeedRefresh = true;
                        }
                    }

                    foreach (MeasureObjectObj moCacheObj in moCache.Items)
                    {
                        int? driverFromFMProperty;
                        driverFromFMProperty = fmpropCache.GetWorkerFromPropertyDocForMO(moCacheObj.Index);
                        // The driver is chosen in this order: the worker from a property document,
                        // then IdDriver if it is positive, then IdCarer. For example, with no
                        // document, IdDriver 0 and IdCarer 7, the driver is 7.
                        int driverId = driverFromFMProperty.HasValue ? driverFromFMProperty.Value : (moCacheObj.IdDriver > 0) ? moCacheObj.IdDriver : moCacheObj.IdCarer;

                        MOInfo mo;
                        if (MOList.TryGetValue(moCacheObj.Index, out mo) == false)
                        {
                            // New MOs must not be archived and must pass the same access check as
                            // the removal test above.
                            if (!moCacheObj.IsArchived && (AGS.Glob.User.HasAccestToOwner(moCacheObj.IdOwner) || (moCacheObj.IdCarer == AGS.Glob.User.IdUser)))
                            {
                                mo = new MOInfo(moCacheObj.Index, moCacheObj.Name, moCacheObj.RefName, moCacheObj.IdOwner);
                                MOList.Add(moCacheObj.Index, mo);
                                mo.IDDriver = driverId;
                                mo.Driver = GetDriver(driverId);

                                // Route plans exist only when the maps module is loaded, and all
                                // of them share the one lazily created MapDataSource.
                                if (AGS.IsMapsModuleLoaded)
                                {
                                    if (MapDataSource == null)
                                        MapDataSource = new StatusMapDS(ModInfo.GetMapDataSource());
                                    mo.RoutePlan = new SimpleRoutePlan(MapDataSource);
                                }

                                MapStatusNeedRefresh = true;
                                TableStatusNeedRefresh = true;

                                DeviceCacheObj defObj;
                                if (listDevByMO.TryGetValue(mo.ID, out defObj))
                                {
                                    mo.IDDevice = defObj.Index;
                                    mo.DeviceSN = defObj.SerialNr;
                                    mo.NetworkType = defObj.NetworkType;
                                }
                            }
                        }
                        else
                        {
                            // A change of name, reference name, owner or chosen driver rewrites
                            // all four fields and resolves the driver name again.
                            if ((mo.Name != moCacheObj.Name || mo.RefName != moCacheObj.RefName || mo.IDOwner != moCacheObj.IdOwner) || mo.IDDriver != driverId)
                            {
                                mo.Name = moCacheObj.Name;
                                mo.RefName = moCacheObj.RefName;
                                mo.IDOwner = moCacheObj.IdOwner;
                                mo.IDDriver = driverId;
                                mo.Driver = GetDriver(driverId);

                                MapStatusNeedRefresh = true;
                                TableStatusNeedRefresh = true;
                            }
                            DeviceCacheObj defObj;
                            // Device fields are rewritten only when the device index changed. If
                            // the MO has no device in the cache, its previous device data stays.
                            if (listDevByMO.TryGetValue(mo.ID, out defObj) && (mo.IDDevice != defObj.Index))
                            {
                                mo.IDDevice = defObj.Index;
                                mo.DeviceSN = defObj.SerialNr;
                                mo.NetworkType = defObj.NetworkType;

                                MapStatusNeedRefresh = true;
                                TableStatusNeedRefresh = true;
                            }
                        }
                    }

                    // Parameters of removed MOs stay in ParamList until the parameter phase below
                    // finds their MO missing and deletes them.
                    foreach (int id in moToDelete)
                        MOList.Remove(id);
                }
            }

            // Update owner names
            OrgUnitCache ouCache = AGS.CacheMgr.GetCache(CardFiles.OrgUnits, FentaTo.CacheRefreshType.ReloadAlways) as OrgUnitCache;
            if (ouCache == null)
                return;
            lock (StatusInitLocker)
            {
                lock (StatusLocker)
                {
                    foreach (MOInfo mo in MOList.Values)
                    {
                        OrgUnitObj ouCacheObj = ouCache.TryGetItem(mo.IDOwner);
                        if (ouCacheObj != null)
                            mo.OwnerName = ouCacheObj.Name;
                        else
                            mo.Name = "!!!";
                    }
                }
            }

            // Remove parameters
            ParametersCache paramCache = AGS.CacheMgr.GetCache(CardFiles.Parameters, FentaTo.CacheRefreshType.ReloadAlways) as ParametersCache;
            if (paramCache == null)
                return;
            List<Parameter> param2Del = new List<Parameter>(20);
            lock (StatusInitLocker)
            {
                lock (StatusLocker)
                {
                    // Parameters that are no longer in the parameters cache are scheduled for
                    // deletion.
                    foreach (Parameter par in ParamList.Values)
                    {
                        if (paramCache.TryGetItem(par.ID) == null)
                        {
                            param2Del.Add(par);
                            MapStatusNeedRefresh = true;
                            TableStatusNeedRefresh = true;
                        }
                    }

                    foreach (ParameterObj param in paramCache.Items)
                    {
                        if (param.IsArchived)
                            continue;

                        Parameter statusPar;
                        // A Parameter object is created only when its MO is currently in MOList,
                        // and it waits for InitializeParams through ParamsNeedInitialize.
                        if (ParamList.TryGetValue(param.Index, out statusPar) == false)
                        {
                            if (MOList.ContainsKey(param.IdMObject) == false)
                                continue;

                            statusPar = Parameter.Create(param.Index, param.ParamType, param.Name, param.IdMObject, param.JmSymbol);
                            ParamList.Add(statusPar.ID, statusPar);
                            ParamsNeedInitialize = true;
                        }

                        MOInfo mo;
                        if (MOList.TryGetValue(statusPar.IDMeasureObject, out mo))
                        {
                            // The containment check keeps the parameter from being attached again
                            // on later refreshes.
                            if (mo.ParamList.ContainsKey(statusPar.ID) == false)
                            {
                                mo.AddParameter(statusPar);

                                MapStatusNeedRefresh = true;
                                TableStatusNeedRefresh = true;
                            }
                        }
                        else
                        {
                            // MO does not exists - delete param
                            param2Del.Add(statusPar);

                            MapStatusNeedRefresh = true;
                            TableStatusNeedRefresh = true;
                        }
                    }

                    // Each parameter is detached from its MO, if the MO is still present, and then
                    // dropped from ParamList.
                    foreach (Parameter par in param2Del)
                    {
                        MOInfo mo;
                        if (MOList.TryGetValue(par.IDMeasureObject, out mo))
                            mo.RemoveParameter(par);
                        ParamList.Remove(par.ID);
                    }
                }
            }
        }

        private string GetDriver(int idDriver)
        {
            // Returns an empty string for a non-positive ID, a missing cache or an unknown worker.
            // Otherwise it returns the first name and last name joined by a space.
            if (idDriver <= 0 || WoCache == null)
                return "";
            WorkerCacheObj worker = WoCache.TryGetItem(idDriver);
            if (worker == null)
                return "";
            return String.Format("{0} {1}", worker.Name, worker.LastName);
        }

        /// <summary>
        /// Holds StatusInitLocker only, and clears the flag before working, so parameters created
        /// during this run set it again for the next pass.
        /// </summary>
        private void InitializeParams()
        {
            lock (StatusInitLocker)
            {
                ParamsNeedInitialize = false;

                // First initialize all
                foreach (Parameter par in ParamList.Values)
                {
                    // When Initialize returns true, the change is shown on both views. A main
                    // fuel-level parameter also becomes its MO's main fuel through SetMainFuel.
                    if (par.Initialize())
                    {
                        MOInfo mo;
                        if (par.ParamType == ParamTypes.FuelLevelInMilliliters &&
                            ((ParameterFuel)par).Main && MOList.TryGetValue(par.IDMeasureObject, out mo))
                            mo.SetMainFuel(par);

                        MapStatusNeedRefresh = true;
                        TableStatusNeedRefresh = true;
                    }
                }

                // Then initialize Odometers and Timers
                SqlConnection conn = null;

                // Only odometers and work timers that are not yet initialized are loaded, using
                // the connection from AGS.SqlConn. The finally block returns the connection
                // through SqlConnMgr.Unlock.
                try
                {
                    conn = AGS.SqlConn;

                    foreach (MOInfo mo in MOList.Values)
                    {
                        if (mo.Odometer.Initialized == false)
                            mo.Odometer.InitOdometer(mo.ID, conn);
                        if (mo.WorkTimer.Initialized == false)
                            mo.WorkTimer.InitTimer(mo.ID, conn);
                    }
                }
                finally
                {
                    if (conn != null)
                        AGS.SqlConnMgr.Unlock(conn);
                }
            }
        }

        /// <summary>
        /// Geocoding runs only when the maps module is loaded. The data source call is made without
        /// holding the locks, and they are taken only to store the results.
        /// </summary>
        private void GetDeGeo()
        {
            if (!AGS.IsMapsModuleLoaded)
                return;

            if (MapDataSource == null)
                MapDataSource = new StatusMapDS(ModInfo.GetMapDataSource());

            try
            {
                // listP and listIDMO are filled together, so result i belongs to the MO at
                // listIDMO[i].
                List<PositionPoint> listP = new List<PositionPoint>(50);
                List<int> listIDMO = new List<int>(50);

                foreach (MOInfo mo in MOList.Values)
                {
                    PositionPoint pos = mo.GetPositionToDegeo();
                    if (pos != null)
                    {
                        listP.Add(pos);
                        listIDMO.Add(mo.ID);
                    }
                }

                // MOs for which GetPositionToDegeo returns null are not sent, and an empty batch
                // ends the call without touching the flags.
                if (listP.Count <= 0)
                    return;

                List<PointDescription> retList = MapDataSource.Degeocode(listP);

                lock (StatusInitLocker)
                {
                    lock (StatusLocker)
                    {
                        for (int i = 0; i < retList.Count; i++)
                            MOList[listIDMO[i]].SetPositionDegeo(retList[i]);
                    }
                    MapStatusNeedRefresh = true;
                    TableStatusNeedRefresh = true;
                }
            }
            catch (Exception)
            {
                // Any failure drops the data source, so the next call creates a new one from
                // ModInfo.
                MapDataSource = null;
            }
        }

        /// <summary>
        /// Value updates for parameter IDs that are not in ParamList are ignored. The time dt is
        /// applied to every value in the batch.
        /// </summary>
        private void OnParamsDataChangeEvent(List<MSG_ParamData> paramList, DateTime dt)
        {
            lock (StatusInitLocker)
            {
                lock (StatusLocker)
                {
                    foreach (MSG_ParamData data in paramList)
                    {
                        Parameter par;
                        if (ParamList.TryGetValue(data.S_ParamID, out par) == false)
                            par = null;

                        if (par != null)
                        {
                            par.SetValue(data.GetParam(), dt);

                            // Set odometer
                            if (par.ParamType == ParamTypes.Odometer || par.ParamType == ParamTypes.DistanceGPS)
                            {
                                MOInfo mo;
                                if (MOList.TryGetValue(par.IDMeasureObject, out mo) && mo.Odometer.Initialized)
                                {
                                    // If this parameter is the MO's odometer source, the odometer
                                    // is set to the value. Otherwise a GPS distance is added only
                                    // when the same batch reports DigitalInput0 true for that MO.
                                    // For example, a DistanceGPS value with no DigitalInput0 in
                                    // the batch adds nothing.
                                    if (mo.Odometer.IdParameter == par.ID)
                                        mo.Odometer.Set((double)data.GetParam(), dt);
                                    else if (par.ParamType == ParamTypes.DistanceGPS && IgnitionOn(par.IDMeasureObject, paramList))
                                        mo.Odometer.Add(data.S_DParam1, data.S_DParam2, dt);
                                }
                            }

                            // Set work timer
                            if (par.ParamType == ParamTypes.WorkTimer)
                            {
                                MOInfo mo;
                                // The work timer takes a value only from its own configured
                                // parameter, once the timer is initialized.
                                if (MOList.TryGetValue(par.IDMeasureObject, out mo) && mo.WorkTimer.Initialized && mo.WorkTimer.IdParameter == par.ID)
                                    mo.WorkTimer.Set((double)data.GetParam(), dt);
                            }

                            // Refresh crash params
                            MOInfo moInfo;
                            if (this.OnCrashRefreshEvent != null &&
                                par.ParamType == ParamTypes.CrashSensor &&
                                MOList.TryGetValue(par.IDMeasureObject, out moInfo))
                            {
                                this.OnCrashRefreshEvent(moInfo);
                            }
                        }
                    }

                    // Both flags are set after any batch, even when no parameter in it matched.
                    MapStatusNeedRefresh = true;
                    TableStatusNeedRefresh = true;
                }
            }
        }

        /// <summary>
        /// Tacho data changes only the table view, so only the table flag is set.
        /// </summary>
        private void CliConn_TachoDataEvent(MSG_TachoDataMsgPacket tachoPack)
        {
            lock (StatusLocker)
            {
                MOInfo mo;
                if (MOList.TryGetValue(tachoPack.S_IdMO, out mo))
                {
                    mo.SetTachoData(tachoPack);
                    TableStatusNeedRefresh = true;
                }
            }
        }

        private void CliConn_SentgeoStatusEvent(MsgList<MSG_SentGeoStatusNotification> sentgeoStatusList)
        {
            lock (StatusLocker)
            {
                foreach (MSG_SentGeoStatusNotification data in sentgeoStatusList)
                {
                    Logs.Log(Logs.LogLevel.Debug, "StatusWorker receive SentgeoStatus for vehicle {0}", data.S_VehicleId);
                    MOInfo mo;
                    if (MOList.TryGetValue(data.S_VehicleId, out mo))
                    {
                        mo.SetSentgeo(data);
                        TableStatusNeedRefresh = true;
                    }
                }
            }
        }

        /// <summary>
        /// Only the timestamp and last status are updated here. The enabled and registered flags
        /// come from InitializeETollStatus.
        /// </summary>
        private void CliConn_ETollStatusEvent(MSG_ETollStatusNotificationPack etollStatusPack)
        {
            lock (StatusLocker)
            {
                foreach (MSG_ETollStatusNotification data in etollStatusPack.S_Notifications)
                {
                    MOInfo mo;
                    if (MOList.TryGetValue(data.S_VehicleId, out mo))
                    {
                        Logs.Log(Logs.LogLevel.Debug, "StatusWorker received CliConn_ETollStatusEvent for vehicle {0}, status: {1}, timestamp: {2}",
                            data.S_VehicleId, data.Status, data.S_StatusTime);
                        mo.ETollState.Timestamp = data.S_StatusTime;
                        mo.ETollState.LastKnownStatus = data.Status;
                        TableStatusNeedRefresh = true;
                    }
                }
            }
        }

        /// <summary>
        /// Both reactions run for every card-file packet, and each one filters by card file ID and
        /// modification type.
        /// </summary>
        private void CliConn_CardFilesChangeEvent(MSG_CardFileMsgPacket cardFileData)
        {
            CardFilesAddVehicleReaction(cardFileData);
            CardFileSentGeoChangeReaction(cardFileData);
        }

        /// <summary>
        /// Adding or deleting a movable object triggers a full refresh on the event's thread, which
        /// takes both locks the same way the loop does.
        /// </summary>
        private void CardFilesAddVehicleReaction(MSG_CardFileMsgPacket cardFileData)
        {
            if (cardFileData.S_CardFileID == (int)CardFiles.MovableObjects)
            {
                if (cardFileData.S_ModyfiType == (int)ModTypes.Add ||
                    cardFileData.S_ModyfiType == (int)ModTypes.Delete)
                {
                    RefreshMOAndParams();
                    MapStatusNeedRefresh = true;
                    TableStatusNeedRefresh = true;
                }
            }
        }

        /// <summary>
        /// Only a modification of a movable object causes a database read. The MO is updated only
        /// when that read reports a changed activation.
        /// </summary>
        private void CardFileSentGeoChangeReaction(MSG_CardFileMsgPacket cardFileData)
        {
            int idVehicle = -1;
            bool isActive = false;
            DateTime? activationTime = null;
            bool hasStatusChanged = false;

            if (cardFileData.S_CardFileID == (int)CardFiles.MovableObjects &&
                cardFileData.S_ModyfiType == (int)ModTypes.Modified)
            {
                idVehicle = cardFileData.S_RecordID;
                hasStatusChanged = SentgeoStatus.GetSentgeoActivationFromDB(idVehicle, out isActive, out activationTime);
            }

            if (idVehicle < 0)
                return;

            if (!hasStatusChanged)
                return;

            lock (StatusLocker)
            {
                MOInfo mo;
                if (MOList.TryGetValue(idVehicle, out mo))
                {
                    mo.SetSentgeo(isActive, activationTime);
                    TableStatusNeedRefresh = true;
                }
            }
        }

        /// <summary>
        /// The first DigitalInput0 value for the MO in the same batch decides the result. If there
        /// is none, the result is false.
        /// </summary>
        private bool IgnitionOn(int idMo, List<MSG_ParamData> paramList)
        {
            foreach (MSG_ParamData data in paramList)
            {
                Parameter par;
                if (ParamList.TryGetValue(data.S_ParamID, out par) == false)
                    par = null;
                if (par != null && par.IDMeasureObject == idMo && par.ParamType == ParamTypes.DigitalInput0)
                    return data.S_BParam;
            }
            return false;
        }

        /// <summary>
        /// Unlike OnParamsDataChangeEvent, each value is applied with its own timestamp. Unknown
        /// parameter IDs are ignored.
        /// </summary>
        private void ProcessParamsDataCache(MsgList<MSG_TimeParamData> paramList)
        {
            lock (StatusInitLocker)
            {
                lock (StatusLocker)
                {
                    foreach (MSG_TimeParamData data in paramList)
                    {
                        Parameter par;
                        if (ParamList.TryGetValue(data.S_ParamID, out par) == false)
                            par = null;

                        if (par != null)
                            par.SetValue(data.GetParam(), data.S_Time);
                    }

                    MapStatusNeedRefresh = true;
                    TableStatusNeedRefresh = true;
                }
            }
        }

        /// <summary>
        /// The LEFT JOIN keeps vehicles that have no status row. Those vehicles get a null
        /// LastKnownStatus and a Timestamp of MinValue, and null flags read as false.
        /// </summary>
        private void InitializeETollStatus()
        {
            ETollDictionary.Clear();
            SqlConnection conn = null;
            try
            {
                conn = AGS.SqlConn;
                SqlCommand comm = conn.CreateCommand();
                comm.CommandType = System.Data.CommandType.Text;
                StringBuilder sqlQuery = new StringBuilder();
                sqlQuery.Append("SELECT mv.idMeasureObject, mv.RegisterEToll, mv.SendToEToll, etoll.status, etoll.dateReceived ");
                sqlQuery.Append("FROM MOVehicles mv LEFT JOIN eTollStatus etoll on mv.idMeasureObject = etoll.vehicleId");
                comm.CommandText = sqlQuery.ToString();
                using (System.Data.SqlClient.SqlDataReader reader = comm.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        int idMO = reader.IsDBNull(0) ? -1 : reader.GetInt32(0);
                        ETollState state = new ETollState();
                        state.ETollRegistered = !reader.IsDBNull(1) ? reader.GetBoolean(1) : false;
                        state.ETollEnabled = !reader.IsDBNull(2) ? reader.GetBoolean(2) : false;
                        state.LastKnownStatus = !reader.IsDBNull(3) ? (ETollStatus?)reader.GetInt32(3) : null;
                        state.Timestamp = !reader.IsDBNull(4) ? reader.GetDateTime(4) : DateTime.MinValue;
                        // If a vehicle has several status rows, only the first row returned is
                        // kept.
                        if (!ETollDictionary.ContainsKey(idMO))
                            ETollDictionary.Add(idMO, state);
                    }
                }
            }
            catch (Exception ex)
            {
                // After a logged error, the method still copies whatever rows were read and marks
                // eToll as initialized.
                Logs.Log(Logs.LogLevel.Error, ex);
            }
            finally
            {
                AGS.SqlConnMgr.Unlock(conn);
            }

            // Load enabled etoll in status window
            lock (StatusLocker)
            {
                // Only vehicles that are present in MOList receive the loaded state.
                foreach (int idMO in ETollDictionary.Keys)
                {
                    MOInfo mo;
                    if (MOList.TryGetValue(idMO, out mo) && ETollDictionary.ContainsKey(idMO))
                    {
                        mo.ETollState.ETollEnabled = ETollDictionary[idMO].ETollEnabled;
                        mo.ETollState.ETollRegistered = ETollDictionary[idMO].ETollRegistered;
                        mo.ETollState.LastKnownStatus = ETollDictionary[idMO].LastKnownStatus;
                        mo.ETollState.Timestamp = ETollDictionary[idMO].Timestamp;
                        TableStatusNeedRefresh = true;
                    }
                }
                IsETollInitialized = true;
            }
        }

    }
}
