/*
 * Stores device parameter values in SQL Server databases on one server, loads device and sensor
 * configuration from them, and runs user and memory-card file procedures on behalf of other
 * modules. Start loads the licence device list, waits for the databases, fills the LastDataValues
 * cache from the LValues tables, and then starts the reprocess thread and eleven DataThreads.
 * AddDataToQueue queues incoming packets per database. The threads pull them through
 * GetNextConnData and call StoreSqlData, which uses the cache under LockerLastValues to drop stale
 * samples and to build INSERT/UPDATE text for each parameter type. Requests arrive as messages in
 * DoNextMsg, and stored values are forwarded to other modules by message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Torlafen.SrvTools;
using Torlafen.DataTypes;
using Torlafen.ASDevices;
using Torlafen.CliSrvComm;
using Torlafen.SharedObj;
using Torlafen.Utils;
using System.Xml;
using PsswdSupport = FentaTo.PsswdSupport;

namespace Torlafen.ASDatabaseMgr
{
    /// <summary>
    /// As IDBDevConfig it loads device and sensor configuration into dictionaries the caller owns.
    /// As IDBData it accepts packets for storage.
    /// </summary>
    public class DatabaseMgr : ModuleBase, IDBDevConfig, IDBData
    {
        /// <summary>
        /// CfgConn serves the database list, configuration reads and user procedures. DataConn
        /// serves the last-value load and the memory-card procedures. Both open on master, and
        /// every SQL statement names its database explicitly.
        /// </summary>
        private readonly SqlConnection CfgConn;
        private readonly SqlConnection DataConn;
        /// <summary>
        /// Keyed by SQL Server database_id and rebuilt by each GetDBList call.
        /// </summary>
        private readonly Dictionary<int, DBInfo> DBInfoList;
        /// <summary>
        /// ConnDataList finds a database's queue by ID. ConnDataListL holds the same queues in
        /// creation order, for indexing by the round-robin.
        /// </summary>
        private readonly Dictionary<int, ConnDataQueue> ConnDataList;
        private readonly List<ConnDataQueue> ConnDataListL;
        private readonly List<DataThread> DataThreadList;
        /// <summary>
        /// Keyed by (database ID, parameter ID). It holds the newest known sample of each parameter
        /// and is read and changed under LockerLastValues while the threads run.
        /// </summary>
        private readonly Dictionary<ByDBID, LastParamData> LastDataValues;
        private readonly Dictionary<ByDBID, bool> StatusParamIdList;
        private IMsgManager MsgManager;
        private ParamReprocessThread ParRepThread;
        private Config<string> SrvAddr;
        private Config<string> ConnLogin;
        private Config<string> ConnPass;
        /// <summary>
        /// LockerDevCfg serialises configuration loads and user procedures on CfgConn, LockerData
        /// serialises use of DataConn, LockerLastValues guards the cache, and LockerDataQueue
        /// guards the queue collections and the round-robin indexes.
        /// </summary>
        private object LockerDevCfg = new object();
        private object LockerData = new object();
        private object LockerLastValues = new object();
        private object LockerDataQueue = new object();
        private object LockerIDParams = new object();

        /// <summary>
        /// Position in ConnDataListL of the next queue to hand to a round-robin thread.
        /// </summary>
        private int LastDCQindex = 0;
        /// <summary>
        /// Index published at the end of each pass for the most-loaded thread. It is -1 until the
        /// first pass ends.
        /// </summary>
        private int MostLoadedConnIndex = -1;
        /// <summary>
        /// Largest queue count seen during the current pass, and the index where it was seen. Both
        /// reset when a pass ends.
        /// </summary>
        private int MLQueueCount = 0;
        private int MLConnTempIdx = -1;
        // licence information
        private List<KnownDev> mKnownDevices = new List<KnownDev>();
        /// <summary>
        /// When false, IsKnownDevice is never consulted and every device with a parsable serial is
        /// loaded.
        /// </summary>
        private bool mOnlyKnowns = false;
        /// <summary>
        /// Time of the last successful licence load. WorkLoop reloads the licence when more than an
        /// hour has passed since then.
        /// </summary>
        private DateTime mLastRefresh = DateTime.MinValue;
        
        /// <summary>
        /// Cached last sample for one parameter. For run tables, StartTime is the start of the open
        /// run and LastTime is the newest sample. For point tables both times are the same.
        /// </summary>
        private class LastParamData
        {
            public ParamData ParamData;
            public DateTime LastTime;
            public DateTime StartTime;
            
            /// <summary>
            /// Fixed at construction. It is the key the entry is stored under in LastDataValues.
            /// </summary>
            private readonly ByDBID DBIDKey;

            public LastParamData(int databaseID, int idInDB)
            {
                DBIDKey = new ByDBID(databaseID, idInDB);
            }
            
            public ByDBID GetDBIDKey()
            {
                return DBIDKey;
            }
        }

        /// <summary>
        /// Changed only with Interlocked by ConnDataQueue, since each queue has its own lock.
        /// </summary>
        internal static int DataQueueCount = 0;

        #region Public methods

        public DatabaseMgr(IMsgManager msgManager)
        {
            MsgManager = msgManager;
            CfgConn = new SqlConnection();
            DataConn = new SqlConnection();
            DBInfoList = new Dictionary<int, DBInfo>();
            ConnDataList = new Dictionary<int, ConnDataQueue>();
            ConnDataListL = new List<ConnDataQueue>();
            DataThreadList = new List<DataThread>();
            LastDataValues = new Dictionary<ByDBID, LastParamData>();
            StatusParamIdList = new Dictionary<ByDBID, bool>();

            // Server address, login and password come from module configuration. ConnPass holds
            // the text that is passed to PsswdSupport.Decrypt when a connection opens.
            SrvAddr = new Config<string>(4000u, "SrvAddr", "127.0.0.1\\GALTAVAN", this );
            ConnLogin = new Config<string>(4001u, "ConnLogin", "galtavansrv", this );
            ConnPass = new Config<string>(4002u, "ConnPass", "", this );
        }

        #endregion

        #region Overriden methods

        public override ModuleType GetModuleType()
        {
            return ModuleType.DatabaseMgr;
        }

        /// <summary>
        /// Order matters. The licence must load first so device filtering works. The databases must
        /// be reachable before the last values are cached. The cache must be filled before the
        /// threads start storing, or the time and run checks would see an empty cache.
        /// </summary>
        public override void Start()
        {
            LoadKnownDevices();
            WaitForSqlConnections();
            // Any failure here ends Start before any thread exists, so no packet can be stored
            // against an empty cache.
            if (!GetLastValuesFromDB())
                throw new Exception("GetLastValuesFromDB failed.");
            
            // The reprocess thread gets its own ConnDataQueue only for its connection. That queue
            // is not in ConnDataList, so the drain loop in Stop does not wait on it.
            ParRepThread = new ParamReprocessThread( this, MsgManager, new ConnDataQueue( SrvAddr.Value, ConnLogin.Value, ConnPass.Value, "master" ));
            ParRepThread.Start();

            // 10 threads serve queues in round-robin order, plus one extra thread pinned to the
            // most loaded queue.
            for (int i = 0; i < 10; i++)
            {
                // Round-robin workers. Each takes the next queue in turn, one packet per loop.
                DataThread dt = new DataThread(this, false);
                dt.Start();
                DataThreadList.Add(dt);
            }
            // The single most-loaded worker. It repeatedly serves the queue published by
            // GetNextConnData.
            DataThread dtl = new DataThread(this, true);
            dtl.Start();
            DataThreadList.Add(dtl);
            base.Start();
        }

        /// <summary>
        /// Stop waits, with no time limit, until every queue has drained before the worker threads
        /// are stopped. A queue that never empties blocks shutdown.
        /// </summary>
        public override void Stop()
        {
            base.Stop();
            
            int total = 0;
            // The total is only a snapshot for the log line. The threads keep draining while it is
            // taken.
            foreach (ConnDataQueue cdq in ConnDataList.Values)
                total += cdq.QueueCount();

            LogMgr.Log(LogMgr.LogLevel.Event, "Start releasing data queues. Total records: {0}", total);
            while (true)
            {
                bool empty = true;
                
                // A queue is polled every 100 ms. The loop ends only when one full check finds
                // every queue at zero.
                foreach (ConnDataQueue cdq in ConnDataList.Values)
                {
                    if (cdq.QueueCount() > 0)
                    {
                        empty = false;
                        break;
                    }
                }
                if (empty)
                    break;
                System.Threading.Thread.Sleep(100);
            }
            LogMgr.Log(LogMgr.LogLevel.Event, "Data queues released.");

            // Workers are stopped only after the drain, so every queued packet has been taken
            // before the connections close.
            foreach (DataThread dt in DataThreadList)
                dt.Stop();
            
            foreach (ConnDataQueue cdq in ConnDataList.Values)
                cdq.Dispose();
            
            DataThreadList.Clear();
            ConnDataList.Clear();
            ConnDataListL.Clear();
            if (CfgConn != null)
                CfgConn.Close();
            if (DataConn != null)
                DataConn.Close();
            // Stopping the reprocess thread also closes its master connection.
            ParRepThread.Stop();
        }
        #endregion Overriden methods

        #region Local methods

        #region System stuff

        /// <summary>
        /// The licence file must load and verify, otherwise this throws. When "Secure" is set, only
        /// devices listed by serial number and type are accepted. Otherwise the known list stays
        /// empty and is not checked.
        /// </summary>
        private void LoadKnownDevices()
        {
            LicenseKey key = new LicenseKey(LogBridge.GetLogObject());
            
            // The file is taken from the application's base directory and verified with the
            // built-in public key before any value is read.
            if (!key.LoadAndVeryfi(AppDomain.CurrentDomain.BaseDirectory + "\\Licence.alk", PublicKey.PublicKey.PubKey))
            {
                throw new Exception("Load license failed.");
            }

            // Set as soon as the licence verifies, so an exception while reading the items still
            // postpones the next WorkLoop reload by an hour.
            mLastRefresh = DateTime.Now;
            mOnlyKnowns = key.GetBool("/Data/DeviceSecurity/Secure");
            // Cleared on every successful load, so a device removed from the licence is no longer
            // accepted. With Secure off, the list stays empty.
            mKnownDevices.Clear();
            if (mOnlyKnowns)
            {
                XmlNodeList nl = key.SelectNodes("/Data/DeviceSecurity/Devices/Item");
                foreach (XmlNode xn in nl)
                {
                    // Each Item is loaded as its own small document, so "/SerialNo" and "/Type"
                    // are read relative to that item.
                    XMLDocSupport xd = new XMLDocSupport("Item");
                    xd.LoadXML(xn.OuterXml);

                    KnownDev kd = new KnownDev();
                    // Type is later compared as an integer in IsKnownDevice.
                    kd.SerialNo = (UInt64)xd.GetLong("/SerialNo");
                    kd.Type = (DeviceType)xd.GetInt("/Type");
                    mKnownDevices.Add(kd);
                }
            }
        }

        /// <summary>
        /// Rebuilds the last-value cache from the LValues* tables of every database. Any failed
        /// table aborts the whole load, and Start then throws.
        /// </summary>
        private bool GetLastValuesFromDB()
        {
            DateTime dtStart = DateTime.Now;
            // The cache is rebuilt from scratch. If a step fails, whatever was loaded before the
            // failure stays in the cache.
            LastDataValues.Clear();

            // Refreshing DBInfoList first means every database present right now is read.
            if (!GetDBList())
                return false;
            foreach (DBInfo dbInfo in DBInfoList.Values)
            {
                // Each call reads one table of one database. The first failure ends the load for
                // all databases.
                if (!GetLVFloat(dbInfo, ParamTypes.ANALOG_VOLTAGE)) return false;
                if (!GetLVFloat(dbInfo, ParamTypes.FUEL)) return false;
                if (!GetLVFloat(dbInfo, ParamTypes.MEASURED_FUEL)) return false;
                if (!GetLVFloat(dbInfo, ParamTypes.DISTANCE)) return false;
                if (!GetLVFloat(dbInfo, ParamTypes.TEMPERATURE)) return false;
                if (!GetLVFloat(dbInfo, ParamTypes.SPEED)) return false;
                if (!GetLVFloat(dbInfo, ParamTypes.PRESSURE)) return false;
                if (!GetLVFloat(dbInfo, ParamTypes.HUMIDITY)) return false;
                if (!GetLVFloat(dbInfo, ParamTypes.ELECTRIC_CURRENT)) return false;
                if (!GetLVFloat(dbInfo, ParamTypes.MOVE)) return false;
                if (!GetLVFloat(dbInfo, ParamTypes.DIRECTION)) return false;
                if (!GetLVFloat(dbInfo, ParamTypes.ROTATION)) return false;
                // Bool, long, smallint, location and RFID tables each have their own reader,
                // because their columns and value types differ.
                if (!GetLVBool(dbInfo, ParamTypes.BINARY)) return false;
                if (!GetLVLong(dbInfo, ParamTypes.LONG)) return false;
                if (!GetLVSmallint(dbInfo, ParamTypes.NR_SATELITES)) return false;
                if (!GetLVLocation(dbInfo, ParamTypes.LOCATION)) return false;
                if (!GetLVRFID(dbInfo, ParamTypes.RFID)) return false;
            }

            DateTime dtStop = DateTime.Now;

            TimeSpan elt = dtStop - dtStart;
            LogMgr.Log(LogMgr.LogLevel.Information, "DatabaseMngr: GetLastValuesFromDB time elapsed: {0}", elt.ToString());
            return true;
        }

        /// <summary>
        /// Reads one point table of float values into the cache. Any type outside the switch
        /// returns false, which GetLastValuesFromDB treats as a failed load.
        /// </summary>
        private bool GetLVFloat(DBInfo dbInfo, ParamTypes paramType)
        {
            string tableName = "";
            switch (paramType)
            {
                // FUEL and FUEL_CALCULATED share one table.
                case ParamTypes.FUEL:
                case ParamTypes.FUEL_CALCULATED:
                    tableName = "LValuesFuel";
                    break;
                case ParamTypes.ANALOG_VOLTAGE:
                    tableName = "LValuesVoltage";
                    break;
                case ParamTypes.MEASURED_FUEL:
                    tableName = "LValuesAnalog";
                    break;
                case ParamTypes.DISTANCE:
                    tableName = "LValuesDistance";
                    break;
                case ParamTypes.TEMPERATURE:
                    tableName = "LValuesTemperature";
                    break;
                case ParamTypes.SPEED:
                    tableName = "LValuesSpeed";
                    break;
                case ParamTypes.DIRECTION:
                    tableName = "LValuesDirection";
                    break;
                case ParamTypes.ELECTRIC_CURRENT:
                    tableName = "LValuesElectricCurrent";
                    break;
                case ParamTypes.ROTATION:
                    tableName = "LValuesRotation";
                    break;
                case ParamTypes.HUMIDITY:
                    tableName = "LValuesHumidity";
                    break;
                case ParamTypes.PRESSURE:
                    tableName = "LValuesPressure";
                    break;
                case ParamTypes.MOVE:
                    tableName = "LValuesMove";
                    break;
                default:
                    return false;
            }
            // LockerData keeps other users of DataConn, such as the memory-card procedures, off
            // the connection while this reader is open.
            lock (LockerData)
            {
                SqlConnection conn = GetDataConnection();
                if (conn == null)
                    return false;

                // Declared outside the try so the catch can close it.
                SqlDataReader sdr = null;
                try
                {
                    SqlCommand cmd = conn.CreateCommand();
                    // Every row of the table becomes one cache entry, keyed by its idParameter.
                    cmd.CommandText = ("select a.idParameter, a.[time], a.[value] " +
                                       "from [" + dbInfo.Name + "].[dbo].[" + tableName + "] a ");

                    sdr = cmd.ExecuteReader();
                    while (sdr.Read())
                    {
                        // Every float table is loaded as MEASURED_FUEL. Only the float value and
                        // the cached times are used afterwards.
                        ParamData pdata = ParamData.CreateParam(ParamTypes.MEASURED_FUEL, false, (double)sdr.GetSqlSingle(2).Value);
                        // The value column is read as a SQL real and widened to double.
                        pdata.IDinDB = sdr.GetSqlInt32(0).Value;

                        LastParamData last = new LastParamData(dbInfo.ID, pdata.IDinDB);
                        // Point tables have a single time, so StartTime and LastTime are equal.
                        last.LastTime = sdr.GetSqlDateTime(1).Value;
                        last.StartTime = last.LastTime;
                        last.ParamData = pdata;

                        // Add throws on a duplicate (database, parameter) key. That is caught
                        // below and fails the load.
                        LastDataValues.Add(last.GetDBIDKey(), last);
                    }
                    if (sdr != null)
                        sdr.Close();
                }
                catch (Exception ex)
                {
                    LogMgr.Log(LogMgr.LogLevel.FatalError, ex);
                    // The reader is closed on failure as well, so DataConn is free for the next
                    // caller.
                    if (sdr != null)
                        sdr.Close();
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Reads the binary run table. Every row becomes a cached BINARY parameter with its run's
        /// start and stop times.
        /// </summary>
        private bool GetLVBool(DBInfo dbInfo, ParamTypes paramType)
        {
            string tableName = "";
            switch( paramType )
            {
                case ParamTypes.BINARY:
                case ParamTypes.BOOL:
                case ParamTypes.DI_STATUS:
                case ParamTypes.DO_CONTROL:
                    tableName = "LValuesBinary";
                    break;
                default:
                    return false;
            }
            lock (LockerData)
            {
                SqlConnection conn = GetDataConnection();
                if (conn == null)
                    return false;

                SqlDataReader sdr = null;
                try
                {
                    SqlCommand cmd = conn.CreateCommand();
                    // Run tables keep startTime and stopTime. The cached StartTime must equal the
                    // stored startTime, because GetQueryBool finds the open run row by that value.
                    cmd.CommandText = ("select a.idParameter, a.[startTime], a.[stopTime], a.[value] " +
                                       "from [" + dbInfo.Name + "].[dbo].[" + tableName + "] a ");

                    sdr = cmd.ExecuteReader();
                    while (sdr.Read())
                    {
                        // Every bool-family type is cached as BINARY. GetQueryBool later casts the
                        // cached data to BoolParamData.
                        ParamData pdata = ParamData.CreateParam(ParamTypes.BINARY, false, sdr.GetSqlBoolean(3).Value);
                        pdata.IDinDB = sdr.GetSqlInt32(0).Value;

                        LastParamData last = new LastParamData(dbInfo.ID, pdata.IDinDB);
                        last.StartTime = sdr.GetSqlDateTime(1).Value;
                        // LastTime takes stopTime, the end of the open run, so StoreData drops
                        // samples at or before it.
                        last.LastTime = sdr.GetSqlDateTime(2).Value;
                        last.ParamData = pdata;
                        LastDataValues.Add(last.GetDBIDKey(), last);
                    }
                    if (sdr != null)
                        sdr.Close();
                }
                catch (Exception ex)
                {
                    LogMgr.Log(LogMgr.LogLevel.FatalError, ex);
                    if (sdr != null)
                        sdr.Close();
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Reads the LONG point table, whose bigint value maps to a LONG parameter.
        /// </summary>
        private bool GetLVLong(DBInfo dbInfo, ParamTypes paramType)
        {
            string tableName = "";
            switch( paramType )
            {
                case ParamTypes.LONG:
                    tableName = "LValuesDigital";
                    break;
                default:
                    return false;
            }
            lock (LockerData)
            {
                SqlConnection conn = GetDataConnection();
                if (conn == null)
                    return false;

                SqlDataReader sdr = null;
                try
                {
                    SqlCommand cmd = conn.CreateCommand();
                    cmd.CommandText = ("select a.idParameter, a.[time], a.[value] " +
                                       "from [" + dbInfo.Name + "].[dbo].[" + tableName + "] a ");

                    sdr = cmd.ExecuteReader();
                    while (sdr.Read())
                    {
                        ParamData pdata = ParamData.CreateParam(ParamTypes.LONG, false, sdr.GetSqlInt64(2).Value);
                        pdata.IDinDB = sdr.GetSqlInt32(0).Value;

                        LastParamData last = new LastParamData(dbInfo.ID, pdata.IDinDB);
                        // Point table, so both cached times are the row's single time.
                        last.LastTime = sdr.GetSqlDateTime(1).Value;
                        last.StartTime = last.LastTime;
                        last.ParamData = pdata;

                        LastDataValues.Add(last.GetDBIDKey(), last);
                    }
                    if (sdr != null)
                        sdr.Close();
                }
                catch (Exception ex)
                {
                    LogMgr.Log(LogMgr.LogLevel.FatalError, ex);
                    if (sdr != null)
                        sdr.Close();
                    return false;
                }
                return true;
            }
        }

        private bool GetLVInt(DBInfo dbInfo, ParamTypes paramType)
        {
            switch( paramType )
            {
                default:
                    return false;
            }
        }

        /// <summary>
        /// Reads the satellite-count point table.
        /// </summary>
        private bool GetLVSmallint(DBInfo dbInfo, ParamTypes paramType)
        {
            string tableName = "";
            switch( paramType )
            {
                case ParamTypes.NR_SATELITES:
                    tableName = "LValuesVisibleSatelites";
                    break;
                default:
                    return false;
            }
            
            lock (LockerData)
            {

                SqlConnection conn = GetDataConnection();
                if (conn == null)
                    return false;

                SqlDataReader sdr = null;
                try
                {
                    SqlCommand cmd = conn.CreateCommand();
                    cmd.CommandText = ("select a.idParameter, a.[time], a.[value] " +
                                       "from [" + dbInfo.Name + "].[dbo].[" + tableName + "] a ");

                    sdr = cmd.ExecuteReader();
                    while (sdr.Read())
                    {
                        // Smallint satellite counts are widened to long and held as LONG
                        // parameters.
                        ParamData pdata = ParamData.CreateParam(ParamTypes.LONG, false, (long)sdr.GetSqlInt16(2).Value);
                        pdata.IDinDB = sdr.GetSqlInt32(0).Value;

                        LastParamData last = new LastParamData(dbInfo.ID, pdata.IDinDB);
                        last.LastTime = sdr.GetSqlDateTime(1).Value;
                        last.StartTime = last.LastTime;
                        last.ParamData = pdata;

                        LastDataValues.Add(last.GetDBIDKey(), last);
                    }
                    if (sdr != null)
                        sdr.Close();
                }
                catch (Exception ex)
                {
                    LogMgr.Log(LogMgr.LogLevel.FatalError, ex);
                    if (sdr != null)
                        sdr.Close();
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Reads the location point table, with two float columns per row.
        /// </summary>
        private bool GetLVLocation(DBInfo dbInfo, ParamTypes paramType)
        {
            string tableName = "";
            switch( paramType )
            {
                case ParamTypes.LOCATION:
                    tableName = "LValuesLocation";
                    break;
                default:
                    return false;
            }
            lock (LockerData)
            {
                SqlConnection conn = GetDataConnection();
                if (conn == null)
                    return false;

                SqlDataReader sdr = null;
                LastParamData last = null;
                try
                {
                    SqlCommand cmd = conn.CreateCommand();
                    cmd.CommandText = ("select a.idParameter, a.[time], a.[latitude], a.[longitude] "
                                       + "from [" + dbInfo.Name + "].[dbo].[" + tableName + "] a ");

                    sdr = cmd.ExecuteReader();
                    while (sdr.Read())
                    {
                        // Latitude and longitude are read as SQL float into one LOCATION
                        // parameter.
                        ParamData pdata = ParamData.CreateParam(ParamTypes.LOCATION, false,
                                                            sdr.GetSqlDouble(2).Value, sdr.GetSqlDouble(3).Value);
                        pdata.IDinDB = sdr.GetSqlInt32(0).Value;

                        last = new LastParamData(dbInfo.ID, pdata.IDinDB);
                        last.LastTime = sdr.GetSqlDateTime(1).Value;
                        last.StartTime = last.LastTime;
                        last.ParamData = pdata;

                        LastDataValues.Add(last.GetDBIDKey(), last);
                    }
                    if (sdr != null)
                        sdr.Close();
                }
                catch (Exception ex)
                {
                    LogMgr.Log(LogMgr.LogLevel.FatalError, ex);
                    if (sdr != null)
                        sdr.Close();
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Reads the RFID run table. The value is bigint and runs have start and stop times, as for
        /// binary values.
        /// </summary>
        private bool GetLVRFID(DBInfo dbInfo, ParamTypes paramType)
        {
            string tableName = "";
            switch( paramType )
            {
                case ParamTypes.RFID:
                    tableName = "LValuesRFID";
                    break;
                default:
                    return false;
            }
            lock (LockerData)
            {
                SqlConnection conn = GetDataConnection();
                if (conn == null)
                    return false;

                SqlDataReader sdr = null;
                try
                {
                    SqlCommand cmd = conn.CreateCommand();
                    cmd.CommandText = ("select a.idParameter, a.[startTime], a.[stopTime], a.[value] " +
                                       "from [" + dbInfo.Name + "].[dbo].[" + tableName + "] a ");

                    sdr = cmd.ExecuteReader();
                    while (sdr.Read())
                    {
                        // RFID values are cached as RFID parameters holding a long.
                        ParamData pdata = ParamData.CreateParam(ParamTypes.RFID, false, sdr.GetSqlInt64(3).Value);
                        pdata.IDinDB = sdr.GetSqlInt32(0).Value;

                        LastParamData last = new LastParamData(dbInfo.ID, pdata.IDinDB);
                        // StartTime must match the row's startTime, because GetQueryLongRFID uses
                        // it to find the row to extend.
                        last.StartTime = sdr.GetSqlDateTime(1).Value;
                        last.LastTime = sdr.GetSqlDateTime(2).Value;
                        last.ParamData = pdata;

                        LastDataValues.Add(last.GetDBIDKey(), last);
                    }
                    if (sdr != null)
                        sdr.Close();
                }
                catch (Exception ex)
                {
                    LogMgr.Log(LogMgr.LogLevel.FatalError, ex);
                    if (sdr != null)
                        sdr.Close();
                    return false;
                }
                return true;
            }
        }

        protected override void DoNextMsg( MsgBox msgBox )
        {
            // Each case casts ParamList items by position, so a sender must use exactly these
            // positions and boxed types. A mismatch throws an invalid cast here.
            switch (msgBox.Msg)
            {
                // --- Proc 
                case Msg.ADD_USER:
                    // ParamList[1] is the user record. The procedure result is written into it
                    // (Status, DBErrorCode, ErrorString), and the same object is then passed on to
                    // the client message processor together with ParamList[0].
                    AddUser( (UserDbData) msgBox.ParamList[1]);
                    if (MsgManager != null)
                        MsgManager.SendToModuleType(ModuleType.ClientMsgProcessor, msgBox.Msg, msgBox.ParamList[0], msgBox.ParamList[1]);
                    break;
                case Msg.MOD_USER:
                    ModUser((UserDbData)msgBox.ParamList[1]);
                    if (MsgManager != null)
                        MsgManager.SendToModuleType(ModuleType.ClientMsgProcessor, msgBox.Msg, msgBox.ParamList[0], msgBox.ParamList[1]);
                    break;
                case Msg.DEL_USER:
                    DelUser((UserDbData)msgBox.ParamList[1]);
                    if (MsgManager != null)
                        MsgManager.SendToModuleType(ModuleType.ClientMsgProcessor, msgBox.Msg, msgBox.ParamList[0], msgBox.ParamList[1]);
                    break;
                case Msg.MMC_RCV_INCOMING:
                    // Positions are database name, sender login, file name and file size, in that
                    // order.
                    AddMMCInfo( (string)msgBox.ParamList[0], (string)msgBox.ParamList[1],
                                 (string)msgBox.ParamList[2], (long)msgBox.ParamList[3] );
                    break;
                case Msg.MOD_MMC_INFO:
                    // Eight positions, ending with the status. The status must arrive boxed as a
                    // short for the cast to succeed.
                    ModMMCInfo( (DBInfo)msgBox.ParamList[0], (string)msgBox.ParamList[1], (int)msgBox.ParamList[2],
                                (long)msgBox.ParamList[3], (DateTime)msgBox.ParamList[4], (int)msgBox.ParamList[5],
                                (int)msgBox.ParamList[6], (short)msgBox.ParamList[7] );
                    break;
                case Msg.DATA_RECEIVED:
                    // Data is passed on only when the message names this module's own reprocess
                    // thread as its source.
                    if( (object)ParRepThread == msgBox.ParamList[2] )
                        ParRepThread.AddSourceData( (FrameCollection)msgBox.ParamList[0], (DevDataFilter)msgBox.ParamList[1] );
                    // DATA_RECEIVED from other requesters is ignored by this module.
                    break;
                case Msg.PARAM_RECALC:
                    // Fields follow ParamList positions 0 to 5: database name, device type, serial
                    // text, parameter ID, begin time and end time.
                    ParamReprocessSettings pars = new ParamReprocessSettings();
                    pars.DBName = (string)msgBox.ParamList[0];
                    pars.DevType = (DeviceType)msgBox.ParamList[1];
                    // The type has to be set first because serial parsing depends on it.
                    pars.SN = (long)GetSNFromString((string)msgBox.ParamList[2], pars.DevType);
                    // The ulong serial is cast to long for SN. Serial text that does not parse
                    // gives 0.
                    pars.SNString = (string)msgBox.ParamList[2];
                    // For EOBD the serial string is rebuilt as a 6-digit number after "EONX", e.g.
                    // 42 gives "EONX000042".
                    if (pars.DevType == DeviceType.EOBD)
                        pars.SNString = String.Format("EONX{0:D6}", pars.SN);
                    // The parameter ID is compared with IDinDB to pick the values to store.
                    pars.ParamID = (int)msgBox.ParamList[3];
                    pars.TimeBegin = (DateTime)msgBox.ParamList[4];
                    pars.TimeEnd = (DateTime)msgBox.ParamList[5];

                    LogMgr.Log(LogMgr.LogLevel.Warning, "New recalc: {0},{1},{2},{3}-{4}", pars.DBName, pars.SN, pars.ParamID,
                               pars.TimeBegin, pars.TimeEnd);

                    // The request waits in the reprocess thread's queue. That thread then asks all
                    // modules for a configuration clone.
                    ParRepThread.AddToReprocessQueue(pars);
                    break;
                case Msg.PARAM_RECALC_CLONE:
                    // ParamList[0] is the serial and ParamList[1] the database name, both matched
                    // by AddCfgClone against the current request. The serial must arrive boxed as
                    // a ulong for the unboxing cast to succeed.
                    ParRepThread.AddCfgClone( (DeviceCfg)(msgBox.ParamList[2]), (ulong)(msgBox.ParamList[0]), (string)(msgBox.ParamList[1]));
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Creates a database user through the database's createDBUser procedure and writes the
        /// outcome back into usrData.
        /// </summary>
        private void AddUser(UserDbData usrData)
        {
            // Fetched outside the lock and not checked. If it is null, CreateCommand throws, and
            // the general catch below sets Status 4.
            SqlConnection connCfg = GetCfgConnection();
            SqlCommand cmd;

            // LockerDevCfg keeps user procedures and configuration reads from using CfgConn at the
            // same time.
            lock (LockerDevCfg)
            {
                try
                {
                    cmd = connCfg.CreateCommand();
                    cmd.CommandType = CommandType.StoredProcedure;
                    // The database name is bracketed before being used as the procedure's database
                    // prefix.
                    cmd.CommandText = QuoteIdentifier(usrData.BaseName) + ".[dbo].createDBUser";
                    // Added first because the result is read back positionally as Parameters[0].
                    cmd.Parameters.Add("@dbCode", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                    cmd.Parameters.Add("@login", SqlDbType.VarChar).Value = usrData.Login;
                    cmd.Parameters.Add("@userName", SqlDbType.VarChar).Value = usrData.UserName;
                    cmd.Parameters.Add("@password", SqlDbType.VarChar).Value = usrData.Password;
                    cmd.Parameters.Add("@rightLevel", SqlDbType.SmallInt).Value = (Int16)usrData.UserRights;
                    // Missing optional values are sent as SQL NULL.
                    cmd.Parameters.Add("@idUser", SqlDbType.Int).Value = (usrData.IdUser.HasValue == true ? usrData.IdUser.Value : System.Data.SqlTypes.SqlInt32.Null);
                    cmd.Parameters.Add("@dbName", SqlDbType.VarChar).Value = usrData.BaseName;
                    cmd.Parameters.Add("@grants", SqlDbType.Int).Value = (usrData.Grants.HasValue == true ? usrData.Grants.Value : System.Data.SqlTypes.SqlInt32.Null);
                    // Output parameter holding the new user's ID. It is read only when the
                    // procedure returns 0.
                    cmd.Parameters.Add("@idDbUser", SqlDbType.Int).Direction = ParameterDirection.Output;

                    cmd.Prepare();
                    cmd.ExecuteNonQuery();

                    // Parameter 0 is the return value. 0 means success. Status is 0 for success, 1
                    // for a procedure error code, 2 for a SqlException and 4 for any other
                    // exception.
                    usrData.DBErrorCode = (int)cmd.Parameters[0].Value;
                    if (usrData.DBErrorCode == 0)
                    {
                        usrData.IdDbUser = (int)cmd.Parameters["@idDbUser"].Value;
                        usrData.Status = 0;
                        LogMgr.Log(LogMgr.LogLevel.Event, "User created - Login: " + usrData.Login + "; Rights: " + usrData.UserRights);
                    }
                    else
                    {
                        usrData.Status = 1;
                        LogMgr.Log(LogMgr.LogLevel.Error, "User not created - Code: {0}; Login: {1}; Rights: {2}", usrData.DBErrorCode,
                            usrData.Login, usrData.UserRights);
                    }
                }
                catch (SqlException sqlEx)
                {
                    LogMgr.Log(LogMgr.LogLevel.FatalError, sqlEx);
                    usrData.Status = 2;
                    usrData.ErrorString = sqlEx.Message;
                }
                catch (Exception ex)
                {
                    LogMgr.Log(LogMgr.LogLevel.FatalError, ex);
                    usrData.Status = 4;
                    usrData.ErrorString = ex.Message;
                }
            }
        }

        /// <summary>
        /// Modifies a user through modDBUser, with the same result codes as AddUser.
        /// </summary>
        private void ModUser(UserDbData usrData)
        {
            SqlConnection connCfg = GetCfgConnection();
            SqlCommand cmd;

            lock (LockerDevCfg)
            {
                try
                {
                    cmd = connCfg.CreateCommand();
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandText = QuoteIdentifier(usrData.BaseName) + ".[dbo].modDBUser";
                    cmd.Parameters.Add("@dbCode", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                    cmd.Parameters.Add("@login", SqlDbType.VarChar).Value = usrData.Login;
                    cmd.Parameters.Add("@userName", SqlDbType.VarChar).Value = usrData.UserName;
                    // An empty password is sent as NULL.
                    cmd.Parameters.Add("@password", SqlDbType.VarChar).Value = (usrData.Password != "" ? (object)usrData.Password : System.Data.SqlTypes.SqlString.Null);
                    cmd.Parameters.Add("@rightLevel", SqlDbType.SmallInt).Value = (Int16)usrData.UserRights;
                    // Identifies the user by the database user ID, which createDBUser returns in
                    // AddUser.
                    cmd.Parameters.Add("@idDbUser", SqlDbType.Int).Value = usrData.IdDbUser;
                    cmd.Parameters.Add("@grants", SqlDbType.Int).Value = (usrData.Grants.HasValue == true ? usrData.Grants.Value : System.Data.SqlTypes.SqlInt32.Null);

                    cmd.Prepare();
                    cmd.ExecuteNonQuery();

                    // As in AddUser, 0 means success and any other code sets Status 1.
                    usrData.DBErrorCode = (int)cmd.Parameters[0].Value;
                    if (usrData.DBErrorCode == 0)
                    {
                        usrData.Status = 0;
                        LogMgr.Log(LogMgr.LogLevel.Event, "User modified - Login: " + usrData.Login + "; Rights: " + usrData.UserRights);
                    }
                    else
                    {
                        usrData.Status = 1;
                        LogMgr.Log(LogMgr.LogLevel.Error, "User not modified - Code: {0}; Login: {1}; Rights: {2}", usrData.DBErrorCode,
                            usrData.Login, usrData.UserRights);
                    }
                }
                catch (SqlException sqlEx)
                {
                    LogMgr.Log(LogMgr.LogLevel.FatalError, sqlEx);
                    usrData.Status = 2;
                    usrData.ErrorString = sqlEx.Message;
                }
                catch (Exception ex)
                {
                    LogMgr.Log(LogMgr.LogLevel.FatalError, ex);
                    usrData.Status = 4;
                    usrData.ErrorString = ex.Message;
                }
            }
        }

        /// <summary>
        /// Deletes a user through deleteDBUser. Only the database user ID is sent.
        /// </summary>
        private void DelUser(UserDbData usrData)
        {
            SqlConnection connCfg = GetCfgConnection();
            SqlCommand cmd;

            lock (LockerDevCfg)
            {
                try
                {
                    cmd = connCfg.CreateCommand();
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandText = QuoteIdentifier(usrData.BaseName) + ".[dbo].deleteDBUser";
                    cmd.Parameters.Add("@dbCode", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                    cmd.Parameters.Add("@idDbUser", SqlDbType.Int).Value = usrData.IdDbUser;

                    cmd.Prepare();
                    cmd.ExecuteNonQuery();

                    // As in AddUser, 0 means success and any other code sets Status 1.
                    usrData.DBErrorCode = (int)cmd.Parameters[0].Value;
                    if (usrData.DBErrorCode == 0)
                    {
                        usrData.Status = 0;
                        LogMgr.Log(LogMgr.LogLevel.Event, "User deleted - Base: " + usrData.BaseName + "; ID: " + usrData.IdDbUser.ToString() );
                    }
                    else
                    {
                        usrData.Status = 1;
                        LogMgr.Log(LogMgr.LogLevel.Error, "User not deleted - Code: {0}; Base: {1}; ID: {2}", usrData.DBErrorCode,
                            usrData.BaseName, usrData.IdDbUser.ToString());
                    }
                }
                catch (SqlException sqlEx)
                {
                    LogMgr.Log(LogMgr.LogLevel.FatalError, sqlEx);
                    usrData.Status = 2;
                    usrData.ErrorString = sqlEx.Message;
                }
                catch (Exception ex)
                {
                    LogMgr.Log(LogMgr.LogLevel.FatalError, ex);
                    usrData.Status = 4;
                    usrData.ErrorString = ex.Message;
                }
            }
        }

        private void AddMMCInfo( string dbName, string login, string fileName, long fileSize )
        {
            // Fetched outside any lock and not checked for null. A null connection makes
            // CreateCommand throw, and the failure is only logged.
            SqlConnection connData = GetDataConnection();
            try
            {
                SqlCommand cmd = connData.CreateCommand();
                cmd.CommandType = CommandType.StoredProcedure;
                // The database name is bracketed by QuoteIdentifier before it names the procedure.
                cmd.CommandText = QuoteIdentifier(dbName) + ".[dbo].addNewMMCFile";
                cmd.Parameters.Add("@id", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                cmd.Parameters.Add("@fileName", SqlDbType.VarChar).Value = fileName;
                cmd.Parameters.Add("@fileSize", SqlDbType.BigInt).Value = fileSize;
                cmd.Parameters.Add("@senderLogin", SqlDbType.VarChar).Value = login;
                // The receipt time is stored in UTC.
                cmd.Parameters.Add("@receivedTime", SqlDbType.DateTime).Value = DateTime.UtcNow;

                // The lock covers only preparing and running the command, which is when DataConn
                // is actually used.
                lock( LockerData )
                {
                    cmd.Prepare();
                    cmd.ExecuteNonQuery();
                }
            }
            catch (SqlException sqlEx)
            {
                LogMgr.Log(LogMgr.LogLevel.FatalError, sqlEx);
            }
            catch (Exception ex)
            {
                LogMgr.Log(LogMgr.LogLevel.FatalError, ex);
            }
        }

        private void ModMMCInfo( DBInfo dbInfo, string fileName, int idDevice, long procProgress, DateTime snapshotTime, int omittedRecCount,
                                int badRecCount, Int16 status )
        {
            // Same connection handling as AddMMCInfo: a failure is logged and nothing is returned
            // to the sender.
            SqlConnection connData = GetDataConnection();
            try
            {
                SqlCommand cmd = connData.CreateCommand();
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = QuoteIdentifier(dbInfo.Name) + ".[dbo].modMMCFile";
                // The file name is sent in upper case.
                cmd.Parameters.Add("@fileName", SqlDbType.VarChar).Value = fileName.ToUpper();
                cmd.Parameters.Add("@idDevice", SqlDbType.Int).Value = idDevice;
                cmd.Parameters.Add("@processingProgress", SqlDbType.BigInt).Value = procProgress;
                cmd.Parameters.Add("@lastSnapshotTime", SqlDbType.DateTime).Value = snapshotTime;
                cmd.Parameters.Add("@status", SqlDbType.SmallInt).Value = status;
                cmd.Parameters.Add("@firstOmittedRecCount", SqlDbType.Int ).Value = omittedRecCount;
                cmd.Parameters.Add("@badRecordCount", SqlDbType.Int).Value = badRecCount;

                // Serialised with the other DataConn users through LockerData.
                lock( LockerData )
                {
                    cmd.Prepare();
                    cmd.ExecuteNonQuery();
                }
            }
            catch (SqlException sqlEx)
            {
                LogMgr.Log(LogMgr.LogLevel.FatalError, sqlEx);
            }
            catch (Exception ex)
            {
                LogMgr.Log(LogMgr.LogLevel.FatalError, ex);
            }
        }

        /// <summary>
        /// Brackets the name and doubles any "]", so the name cannot close the identifier early.
        /// Null becomes "[]".
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            // Example: a]b gives [a]]b].
            return "[" + (name ?? "").Replace("]", "]]") + "]";
        }

        protected override void WorkLoop()
        {
            base.WorkLoop();

            // The licence is reloaded about once an hour. A failed reload is logged and the
            // previous device list stays in use.
            if ((DateTime.Now - this.mLastRefresh).TotalHours > 1)
            {
                try
                {
                    // LoadKnownDevices sets mLastRefresh only after the licence verifies. After a
                    // failed load this check passes again on the next WorkLoop call, so the reload
                    // is retried on every call until it succeeds.
                    this.LoadKnownDevices();
                }
                catch (Exception ex)
                {
                    LogMgr.Log(LogMgr.LogLevel.FatalError, ex);
                }
            }
        }
        #endregion

        #region Threading

        /// <summary>
        /// Hands out the per-database queues in round-robin order. During one pass it tracks the
        /// queue with the most records. At the end of the pass that index becomes
        /// MostLoadedConnIndex, which is served to the dedicated thread asking with mostLoadedQueue
        /// = true. That thread gets null until a full pass has completed.
        /// </summary>
        internal ConnDataQueue GetNextConnData( bool mostLoadedQueue )
        {
            ConnDataQueue cd;
            int qCnt;
            lock (LockerDataQueue)
            {
                // No queue exists until the first AddDataToQueue.
                if (ConnDataListL.Count <= 0)
                    return null;
                if (mostLoadedQueue)
                {
                    if (MostLoadedConnIndex < 0)
                        return null;
                    // The most-loaded thread keeps getting the same queue until a later pass
                    // publishes another index. That queue can be the one a round-robin thread is
                    // serving, and the lock on the queue in DataThread.Loop lets only one of them
                    // work on it at a time.
                    return ConnDataListL[ MostLoadedConnIndex ];
                }
                // The end of a pass: the most-loaded candidate found during it is published, and
                // tracking restarts.
                if (LastDCQindex >= ConnDataListL.Count)
                {
                    LastDCQindex = 0;
                    MostLoadedConnIndex = MLConnTempIdx;
                    MLConnTempIdx = -1;
                    MLQueueCount = 0;
                }
                cd = ConnDataListL[LastDCQindex];
                qCnt = cd.QueueCount();
                // Example: three queues holding 5, 12 and 3 records. A pass visits indexes 0, 1
                // and 2 and MLConnTempIdx ends at 1. The next call sees LastDCQindex 3, publishes
                // 1, resets and serves queue 0. Because the test is a strict greater-than, a tie
                // keeps the earlier index, and a pass over empty queues publishes -1.
                if( qCnt > MLQueueCount )
                {
                    MLQueueCount = qCnt;
                    MLConnTempIdx = LastDCQindex;
                }
                LastDCQindex++;
            }
            return cd;
        }

        internal void StoreSqlData(DBDataPacket dp, SqlConnection conn)
        {
            List<MOParamsDataChangeMsgPacket.ParamData> sentData;

            // Each ParamDataPacket is forwarded as one batch per time stamp. Only STORE packets go
            // to the location and SMS modules. The client dispatcher receives every packet, with a
            // flag saying whether it was stored.
            foreach (ParamDataPacket pdp in dp.PDPList)
            {
                // A bad packet is skipped entirely: it is not stored, not forwarded, and it does
                // not end the loop.
                if (pdp.BadPacket)
                    continue;
                // A fresh list per ParamDataPacket, since all its values share pdp.Time.
                sentData = new List<MOParamsDataChangeMsgPacket.ParamData>();
                foreach (ParamData pd in pdp.SDList)
                {
                    // In STORE mode each value must pass StoreData. Other action types skip the
                    // database and forward every value.
                    if ( dp.AcType == DBDataPacket.ActionType.STORE )
                    {
                        // A value that was not stored, because it was stale, not allowed or
                        // failed, is also left out of the forwarded batch.
                        if ( !StoreData( pd, pdp.Time, dp, conn ) )
                            continue;
                    }
                    MOParamsDataChangeMsgPacket.ParamData spd = new MOParamsDataChangeMsgPacket.ParamData();
                    // Every type except location is sent as one boxed value.
                    if( pd.GetParamType() != ParamTypes.LOCATION )
                        spd.SetParam(pd.IDinDB, pd.GetParamType(), GetParamValues( pd ));
                    else
                    {
                        // For location, GetParamValues returns a two-element array of latitude
                        // then longitude.
                        double[] vals = (double[])GetParamValues(pd);
                        spd.SetParam( pd.IDinDB, pd.GetParamType(), vals[0], vals[1] );
                    }
                    sentData.Add( spd );
                }
                // The batch is sent even when every value was dropped and the list is empty.
                if (dp.AcType == DBDataPacket.ActionType.STORE)
                {
                    MsgManager.SendToModuleType(ModuleType.Agregation, Msg.POST_NEWDATA, dp.FromDevice.DatabaseInfo.Name, sentData, pdp.Time);
                    MsgManager.SendToModuleType(ModuleType.Alerts, Msg.POST_NEWDATA, dp.FromDevice.DatabaseInfo.Name, sentData, pdp.Time);
                }
                MsgManager.SendToModuleType(ModuleType.ClientMsgProcessor, Msg.POST_NEWDATA, dp.FromDevice.DatabaseInfo.Name, sentData, pdp.Time, dp.AcType == DBDataPacket.ActionType.STORE);
                // Once a confirmation type has been set, only the first good packet is processed.
                // Otherwise every packet is processed and the result is marked
                // PARTIALLY_CONFIRMED.
                if (dp.StoredDataConfirmation != DBDataPacket.ConfirmationType.NOT_CONFIRMED)
                    break;
            }
            // The confirmation is only raised from NOT_CONFIRMED. A type the caller set beforehand
            // is left as it is.
            if (dp.StoredDataConfirmation == DBDataPacket.ConfirmationType.NOT_CONFIRMED)
                dp.StoredDataConfirmation = DBDataPacket.ConfirmationType.PARTIALLY_CONFIRMED;
        }

        private object GetParamValues(ParamData pd)
        {
            object retVal;
            // Boxes the typed value for the change packet. The case must match the concrete class,
            // so a BINARY parameter has to be a BoolParamData or the cast throws.
            switch (pd.GetParamType())
            {
                case ParamTypes.BINARY:
                case ParamTypes.BOOL:
                case ParamTypes.DI_STATUS:
                case ParamTypes.DO_CONTROL:
                    {
                        BoolParamData bpd = (BoolParamData)pd;
                        retVal = bpd.Value;
                        break;
                    }
                case ParamTypes.FUEL:
                case ParamTypes.SPEED:
                case ParamTypes.ROTATION:
                case ParamTypes.TEMPERATURE:
                case ParamTypes.ANALOG_VOLTAGE:
                case ParamTypes.MEASURED_FUEL:
                case ParamTypes.PRESSURE:
                case ParamTypes.HUMIDITY:
                case ParamTypes.ELECTRIC_CURRENT:
                case ParamTypes.DISTANCE:
                case ParamTypes.MOVE:
                case ParamTypes.DIRECTION:
                case ParamTypes.COUNTER:
                case ParamTypes.FUEL_CALCULATED:
                    {
                        FloatParamData fpd = (FloatParamData)pd;
                        retVal = fpd.Value;
                        break;
                    }
                case ParamTypes.LONG:
                case ParamTypes.NR_SATELITES:
                case ParamTypes.GSM_LEVEL:
                case ParamTypes.RFID:
                    {
                        LongParamData lpd = (LongParamData)pd;
                        retVal = lpd.Value;
                        break;
                    }
                case ParamTypes.LOCATION:
                    double[] vals = new double[2];
                    LocationParamData lopd = (LocationParamData)pd;
                    vals[0] = lopd.ValueLat;
                    vals[1] = lopd.ValueLon;
                    retVal = vals;
                    break;
                default:
                    // Types not listed give null, which the caller passes on as the value.
                    return null;
            }
            return retVal;
        }

        private bool StoreData(ParamData pd, DateTime time, DBDataPacket dp, SqlConnection conn)
        {

            LastParamData last;
            string query;
            // The duplicate check and query building share one lock because GetQuery* read and
            // change the LastDataValues cache. The SQL itself runs outside the lock.
            lock (LockerLastValues)
            {
                // A parameter with no cache entry skips the time check, and the GetQuery* builder
                // then creates its entry.
                if (LastDataValues.TryGetValue(new ByDBID(dp.FromDevice.DatabaseInfo.ID, pd.IDinDB), out last))
                {
                    // Samples at or before the cached last time are dropped, so each parameter
                    // only moves forward in time. Returning false here also keeps the sample out
                    // of the data forwarded in StoreSqlData.
                    if (time <= last.LastTime)
                        return false;
                }
                // For bool, float and RFID types the builder also updates the cache entry here,
                // before the SQL has run.
                query = GetSqlQuery(pd, time, dp);
            }
            // GetSqlQuery returns "-" when a value may not be changed, for example a UseLastValue
            // float with no cached value. Here that is a quiet skip, not an error.
            if( query == "-" )
            {// nepovolena zmena hodnoty parametru
                // The cache may already hold the new sample even though nothing is written.
                return false;
            }
            else if( query == "" )
            {//error
                // Logged with type, parameter ID and time, so an unmapped value can be traced.
                LogMgr.Log(LogMgr.LogLevel.Information, "GetSqlQuery 0: PT={0}; PID={1}; TIME: {2}", pd.GetParamType(), pd.IDinDB, time );
                return false;
            }


            // Runs on the connection of the queue the packet came from, outside any DatabaseMgr
            // lock. The text may hold an UPDATE and an INSERT, which ExecuteNonQuery sends as one
            // batch.
            SqlCommand comm = conn.CreateCommand();
            comm.CommandText = query;
            
            try
            {
                comm.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // Messages starting with "Viol" are logged at DEBUG level so that repeated
                // key-violation inserts do not flood the log. This assumes the message has at
                // least 4 characters, otherwise Substring throws.
                if (ex.Message.Substring(0, 4) == "Viol")
                {
                    LogMgr.Log(LogMgr.LogLevel.Debug, ex);
                }
                else
                {
                    LogMgr.Log(LogMgr.LogLevel.Information, ex);
                }

                // LastRecordTime still advances when the insert fails, so the device's progress
                // does not stall on a row the database rejects.
                if (dp.FromDevice.LastRecordTime < time)
                    dp.FromDevice.LastRecordTime = time;
                
                return false;
            }

            // LastRecordTime only moves forward, so a value with an older time in the same packet
            // cannot lower it.
            if (dp.FromDevice.LastRecordTime < time)
                dp.FromDevice.LastRecordTime = time;
            
            return true;
        }

        private string GetSqlQuery(ParamData pd, DateTime time, DBDataPacket dp)
        {
            DBInfo dbInfo = dp.FromDevice.DatabaseInfo;
            // Maps each type to its Values table and its query builder. The cast must match the
            // concrete ParamData class. COUNTER shares the Analog table with MEASURED_FUEL, and
            // FUEL_CALCULATED shares the Fuel table with FUEL.
            switch (pd.GetParamType())
            {
                case ParamTypes.BINARY:
                case ParamTypes.BOOL:
                case ParamTypes.DI_STATUS:
                case ParamTypes.DO_CONTROL:
                    return GetQueryBool((BoolParamData)pd, "ValuesBinary", time, dbInfo);
                case ParamTypes.ANALOG_VOLTAGE:
                    return GetQueryFloat((FloatParamData)pd, "ValuesVoltage", time, dbInfo);
                case ParamTypes.FUEL:
                case ParamTypes.FUEL_CALCULATED:
                    return GetQueryFloat((FloatParamData)pd, "ValuesFuel", time, dbInfo);
                case ParamTypes.MEASURED_FUEL:
                case ParamTypes.COUNTER:
                    return GetQueryFloat((FloatParamData)pd, "ValuesAnalog", time, dbInfo);
                case ParamTypes.DISTANCE:
                    return GetQueryFloat((FloatParamData)pd, "ValuesDistance", time, dbInfo);
                case ParamTypes.TEMPERATURE:
                    return GetQueryFloat((FloatParamData)pd, "ValuesTemperature", time, dbInfo);
                case ParamTypes.SPEED:
                    return GetQueryFloat((FloatParamData)pd, "ValuesSpeed", time, dbInfo);
                case ParamTypes.PRESSURE:
                    return GetQueryFloat((FloatParamData)pd, "ValuesPressure", time, dbInfo);
                case ParamTypes.HUMIDITY:
                    return GetQueryFloat((FloatParamData)pd, "ValuesHumidity", time, dbInfo);
                case ParamTypes.ELECTRIC_CURRENT:
                    return GetQueryFloat((FloatParamData)pd, "ValuesElectricCurrent", time, dbInfo);
                case ParamTypes.MOVE:
                    return GetQueryFloat((FloatParamData)pd, "ValuesMove", time, dbInfo);
                case ParamTypes.DIRECTION:
                    return GetQueryFloat((FloatParamData)pd, "ValuesDirection", time, dbInfo);
                case ParamTypes.ROTATION:
                    return GetQueryFloat((FloatParamData)pd, "ValuesRotation", time, dbInfo);
                case ParamTypes.LONG:
                    return GetQueryLong((LongParamData)pd, "ValuesDigital", time, dbInfo);
                case ParamTypes.NR_SATELITES:
                    return GetQueryLong((LongParamData)pd, "ValuesVisibleSatelites", time, dbInfo);
                case ParamTypes.GSM_LEVEL:
                    return GetQueryLong((LongParamData)pd, "ValuesGSMLevel", time, dbInfo);
                case ParamTypes.LOCATION:
                    return GetQueryLocation((LocationParamData)pd, time, dbInfo);
                case ParamTypes.RFID:
                    return GetQueryLongRFID((LongParamData)pd, "ValuesRFID", time, dbInfo);
                default:
                    // An unmapped type returns an empty string, which StoreData logs and skips.
                    return "";
            }
        }

        /// <summary>
        /// Builds the SQL for a bool sample and updates the cache entry to match what the SQL will
        /// leave in the table.
        /// </summary>
        private string GetQueryBool(BoolParamData pd, string tableName, DateTime time, DBInfo dbInfo)
        {
            LastParamData last;
            string cmd = "";

            // The time is formatted without milliseconds. The UPDATE matches runs by startTime at
            // this same second-level precision.
            string time_str = time.ToString("yyyy-MM-dd HH:mm:ss");
            // With a cached entry, the open run row is known by its exact startTime.
            if( LastDataValues.TryGetValue( new ByDBID(dbInfo.ID, pd.IDinDB), out last ) )
            {
                BoolParamData lastVal = (BoolParamData)last.ParamData;
                // Formatted like time_str, to the second, so the WHERE clause matches the
                // startTime written when the run was inserted.
                string lastTimeStr = last.StartTime.ToString("yyyy-MM-dd HH:mm:ss");
                // The previous run's stopTime is moved up to this sample only when the gap is
                // under 60 minutes. After a longer gap the old run keeps its own stopTime and a
                // new run starts at this sample.
                if( (time - last.LastTime) < TimeSpan.FromMinutes(60) )
                {
                    cmd += "UPDATE [" + dbInfo.Name + "].[dbo].[" + tableName + "] SET stopTime = '" + time_str
                        + "' where idParameter = " + pd.IDinDB.ToString() + " AND startTime = '" + lastTimeStr + "';\n";
                }
                // The cache takes the new value now. The comparison below still uses lastVal,
                // captured before this change.
                last.ParamData = pd;
                // Bool values are stored as runs of startTime/stopTime. The run is extended only
                // while the value is unchanged, it started less than 1 day ago, and the previous
                // sample is less than 60 minutes old. Otherwise a new run row is inserted.
                // Example: samples at 10:00 and 10:30 with the same value extend one run; a
                // same-value sample at 11:45 starts a new run.
                if (lastVal.Value == pd.Value && (time - last.StartTime) < TimeSpan.FromDays(1) && (time - last.LastTime) < TimeSpan.FromMinutes(60))
                {
                    // Example: a run started 10:00, last sample 10:30, and a same-value sample
                    // arrives at 10:50. The UPDATE moves stopTime to 10:50 and no INSERT follows.
                    last.LastTime = time;
                    return cmd;
                }
                // Example: a changed value at 10:50 after a 10:30 sample closes the old run at
                // 10:50 through the UPDATE above, then inserts a new run that starts and stops at
                // 10:50.
                last.LastTime = time;
                cmd += "INSERT INTO [" + dbInfo.Name + "].[dbo].[" + tableName + "](idParameter, startTime, stopTime, value) VALUES (" + pd.IDinDB.ToString() + ",'" + time_str + "','" + time_str + "'," + (pd.Value == true ? "1" : "0") + ");\n";
                // The new row becomes the open run that later samples extend.
                last.StartTime = time;
                return cmd;
            }
            // With no cached last value, the run to close is found in the database as the row with
            // the greatest startTime for this parameter. The cached path matches on the exact
            // startTime instead.
            last = new LastParamData(dbInfo.ID, pd.IDinDB);
            // The entry is added while the SQL is only being built, so the cache points at the new
            // run even if the statement later fails.
            LastDataValues.Add(last.GetDBIDKey(), last);
            cmd += "UPDATE [" + dbInfo.Name + "].[dbo].[" + tableName + "] SET stopTime = '" + time_str
                + "' where idParameter = " + pd.IDinDB.ToString() + " AND startTime = (SELECT MAX(startTime) FROM [" + dbInfo.Name + "].[dbo].[" + tableName + "] " + "WHERE idParameter = " + pd.IDinDB.ToString() + ");\n";
            last.LastTime = time;
            last.ParamData = pd;

            cmd += "INSERT INTO [" + dbInfo.Name + "].[dbo].[" + tableName + "](idParameter, startTime, stopTime, value) VALUES (" + pd.IDinDB.ToString() + ",'" + time_str + "','" + time_str + "'," + (pd.Value == true ? "1" : "0") + ");\n";
            last.StartTime = time;
            return cmd;
        }

        /// <summary>
        /// Builds the INSERT for a float point sample, keeping the cache's value and time in step
        /// unless UseLastValue is set.
        /// </summary>
        private string GetQueryFloat(FloatParamData pd, string tableName, DateTime time, DBInfo dbInfo)
        {
            string cmd;
            LastParamData last;

            if (!LastDataValues.TryGetValue(new ByDBID(dbInfo.ID, pd.IDinDB), out last))
                last = null;
            // With UseLastValue, the cached object replaces pd, and it is the value inserted at
            // the new time. last.LastTime is not updated in this branch.
            if (pd.UseLastValue)
            {
                // With no cached value there is nothing to repeat, so "-" tells StoreData to skip
                // quietly.
                if (last == null)
                    return "-";
                pd.Value = ((FloatParamData)last.ParamData).Value;
                pd = (FloatParamData)last.ParamData;
            }
            else
            {
                // A parameter's first sample creates its cache entry. StartTime stays at its
                // default, and point tables never read it.
                if (last == null)
                {
                    last = new LastParamData(dbInfo.ID, pd.IDinDB);
                    LastDataValues.Add(last.GetDBIDKey(), last);
                }
                last.LastTime = time;
                last.ParamData = pd;
            }

            // Seconds precision, as in the other builders. Any fraction of a second is dropped.
            string time_str = time.ToString("yyyy-MM-dd HH:mm:ss");

            // "f4" fixes four decimals, and the comma is replaced because a culture with a decimal
            // comma would otherwise break the SQL literal. Example: 12,5 becomes "12.5000".
            string val = pd.Value.ToString("f4");
            val = val.Replace(',', '.');
            cmd = "INSERT INTO [" + dbInfo.Name + "].[dbo].[" + tableName + "](idParameter, time, value) VALUES (" + pd.IDinDB.ToString() + ",'"
                + time_str + "'," + val + ");\n";
            return cmd;
        }

        /// <summary>
        /// Long values are plain inserts. This builder neither reads nor updates the cache, so
        /// StoreData's time check for these types compares only against an entry loaded at start,
        /// if one exists.
        /// </summary>
        private string GetQueryLong(LongParamData pd, string tableName, DateTime time, DBInfo dbInfo)
        {
            string cmd;
            string time_str = time.ToString("yyyy-MM-dd HH:mm:ss");
            cmd = "INSERT INTO [" + dbInfo.Name + "].[dbo].[" + tableName + "](idParameter, time, value) VALUES (" + pd.IDinDB.ToString() + ",'"
                + time_str + "'," + pd.Value.ToString() + ");\n";
            return cmd;
        }

        /// <summary>
        /// Location is also a plain insert that leaves the cache untouched.
        /// </summary>
        private string GetQueryLocation(LocationParamData pd, DateTime time, DBInfo dbInfo)
        {
            string cmd;
            string time_str = time.ToString("yyyy-MM-dd HH:mm:ss");
            string latitude, longitude;
            // Coordinates keep 8 decimals, with the same comma-to-dot step for the SQL literal.
            latitude = pd.ValueLat.ToString("f8");
            // Example: 48.1234567891 with "f8" gives 48.12345679.
            latitude = latitude.Replace(',', '.');
            longitude = pd.ValueLon.ToString("f8");
            longitude = longitude.Replace(',', '.');
            // The table name is fixed, because location has a single table.
            cmd = "INSERT INTO [" + dbInfo.Name + "].[dbo].[ValuesLocation](idParameter, time, latitude, longitude) VALUES ("
                + pd.IDinDB.ToString() + ",'" + time_str + "'," + latitude + "," + longitude + ");\n";
            return cmd;
        }

        /// <summary>
        /// Builds the SQL for an RFID sample, kept as runs of unchanged values like bool values but
        /// with no gap or age limit.
        /// </summary>
        private string GetQueryLongRFID(LongParamData pd, string tableName, DateTime time, DBInfo dbInfo)
        {
            LastParamData last;
            string cmd = "";

            string time_str = time.ToString("yyyy-MM-dd HH:mm:ss");
            if( LastDataValues.TryGetValue( new ByDBID(dbInfo.ID, pd.IDinDB), out last ) )
            {
                LongParamData lastVal = (LongParamData)last.ParamData;
                // UseLastValue swaps in the cached RFID value before the comparison below. The
                // same-value branch then only extends the current run's stopTime.
                if (((ParamData)pd).UseLastValue == true)
                {
                    // After this swap, pd is the cached object itself, so the comparison with
                    // lastVal below is always equal.
                    pd.Value = ((LongParamData)last.ParamData).Value;
                    pd = (LongParamData)last.ParamData;
                }
                string lastTimeStr = last.StartTime.ToString("yyyy-MM-dd HH:mm:ss");
                // If the value is unchanged, the open run is extended up to this sample. If it
                // changed, a new run row is inserted that starts and stops at this sample.
                if( lastVal.Value == pd.Value )
                {// Same value.
                    // Example: cached value 1234 with its run starting 08:00. A 1234 sample at
                    // 09:00 sets stopTime 09:00 on the 08:00 row.
                    cmd += "UPDATE [" + dbInfo.Name + "].[dbo].[" + tableName + "] SET stopTime = '" + time_str
                        + "' where idParameter = " + pd.IDinDB.ToString() + " AND startTime = '" + lastTimeStr + "';\n";
                    last.LastTime = time;
                    last.ParamData = pd;
                    return cmd;
                }
                else
                {// Different value.
                    cmd += "INSERT INTO [" + dbInfo.Name + "].[dbo].[" + tableName + "](idParameter, startTime, stopTime, value) VALUES (" + pd.IDinDB.ToString() + ",'" + time_str + "','" + time_str + "'," + pd.Value.ToString() + ");\n";
                    last.LastTime = time;
                    last.ParamData = pd;
                    last.StartTime = time;
                    return cmd;
                }
            }
            // The first sample with no cache entry is only inserted. No older run is closed,
            // unlike in GetQueryBool.
            last = new LastParamData(dbInfo.ID, pd.IDinDB);
            LastDataValues.Add(last.GetDBIDKey(), last);
            cmd += "INSERT INTO [" + dbInfo.Name + "].[dbo].[" + tableName + "](idParameter, startTime, stopTime, value) VALUES (" + pd.IDinDB.ToString() + ",'" + time_str + "','" + time_str + "'," + pd.Value.ToString() + ");\n";
            last.LastTime = time;
            last.ParamData = pd;
            last.StartTime = time;
            return cmd;
        }

        #endregion

        #region Devices/Sensors Config

        /// <summary>
        /// First waits up to 2 minutes, retrying every 5 s, for the database list. Then it waits up
        /// to another 2 minutes, retrying every 10 s, until every database answers a query on
        /// DatabaseVersion. After that the ID/name list is announced to the client manager.
        /// </summary>
        private void WaitForSqlConnections()
        {
            TimeSpan toSpan = TimeSpan.FromMinutes(2);
            DateTime start = DateTime.Now;

            // GetDBList fails while the server cannot be reached or queried.
            while (GetDBList() == false)
            {
                if ((DateTime.Now - start) > toSpan)
                    throw new Exception("DBConnection failed.");
                System.Threading.Thread.Sleep(5000);
            }

            // The timer restarts for this second phase, so the total wait can reach about four
            // minutes.
            start = DateTime.Now;

            while (true)
            {
                if ((DateTime.Now - start) > toSpan)
                    throw new Exception("DBConnection failed.");
                try
                {
                    SqlConnection conn = GetCfgConnection();
                    foreach (DBInfo dbInfo in DBInfoList.Values)
                    {
                        // A database that cannot answer throws, and the whole round of databases
                        // is retried after 10 s.
                        SqlCommand cmd = conn.CreateCommand();
                        cmd.CommandText = "select count(*) from [" + dbInfo.Name + "].[dbo].[DatabaseVersion]";
                        // Only whether the query succeeds counts. The count itself is ignored.
                        object res = cmd.ExecuteScalar();
                    }
                    break;
                }
                catch (Exception ex)
                {
                    LogMgr.Log(LogMgr.LogLevel.FatalError, ex);
                }
                System.Threading.Thread.Sleep(10000);
            }
            // Announce.
            Dictionary<int, DBInfo> dbsAll = new Dictionary<int, DBInfo>();
            // Only fresh ID/name copies are sent, not the DBInfo objects held here.
            foreach (KeyValuePair<int, DBInfo> kvp in DBInfoList)
                dbsAll.Add(kvp.Key, new DBInfo(kvp.Value.ID, kvp.Value.Name));
            
            // The client processor receives the full database list once every database has
            // answered.
            if (MsgManager != null)
                MsgManager.SendToModuleType(ModuleType.ClientMsgProcessor, Msg.REFRESH_AVAILDBS, dbsAll);
        }

        /// <summary>
        /// The connection is reopened lazily whenever it is not Open. It returns null on failure,
        /// so callers must check for null.
        /// </summary>
        private SqlConnection GetCfgConnection()
        {
            if (CfgConn.State != ConnectionState.Open)
            {
                try
                {
                    SqlConnectionStringBuilder connStr = new SqlConnectionStringBuilder();
                    connStr.DataSource = SrvAddr.Value;
                    // Opened on master. Every query names its own database explicitly.
                    connStr.InitialCatalog = "master";
                    connStr.UserID = this.ConnLogin.Value;
                    connStr.Password =  PsswdSupport.Decrypt(ConnPass.Value);

                    CfgConn.ConnectionString = connStr.ConnectionString;
                    CfgConn.Open();
                }
                catch (Exception ex)
                {
                    LogMgr.Log(LogMgr.LogLevel.FatalError, ex);
                    return null;
                }
            }
            return CfgConn;
        }

        /// <summary>
        /// The same lazy open as GetCfgConnection, on the separate DataConn, so data work and
        /// configuration work do not share one connection.
        /// </summary>
        private SqlConnection GetDataConnection()
        {
            if (DataConn.State != ConnectionState.Open)
            {
                try
                {
                    SqlConnectionStringBuilder connStr = new SqlConnectionStringBuilder();
                    connStr.DataSource = SrvAddr.Value;
                    connStr.InitialCatalog = "master";
                    connStr.UserID = this.ConnLogin.Value;
                    connStr.Password = PsswdSupport.Decrypt(ConnPass.Value);

                    DataConn.ConnectionString = connStr.ConnectionString;
                    DataConn.Open();
                }
                catch (Exception ex)
                {
                    LogMgr.Log(LogMgr.LogLevel.FatalError, ex);
                    return null;
                }
            }
            return DataConn;
        }

        #region IDBDevConfig Members

        /// <summary>
        /// Builds two indexes: by (database, device ID), and by serial number. A serial found in
        /// several databases keeps one entry per database, and a newer device from the same
        /// database replaces the older one.
        /// </summary>
        bool IDBDevConfig.GetDevicesConfig(ModuleType moduleType, Dictionary<ByDBID, DeviceCfg> devicesBDB, 
            Dictionary<ulong, List<DeviceCfg>> devicesBMSN)
        {
            lock (LockerDevCfg)
            {
                if (!GetDBList())
                    return false;

                if (!GetDevicesCfg(moduleType, devicesBDB))
                    return false;

                List<DeviceCfg> l;
                DeviceCfg dc = null;
                // devicesBMSN is rebuilt from scratch out of the freshly loaded devicesBDB.
                devicesBMSN.Clear();
                foreach (DeviceCfg dev in devicesBDB.Values)
                {
                    // GetSNKey groups devices that share a serial across databases.
                    if (!devicesBMSN.TryGetValue(dev.GetSNKey(), out l))
                    {
                        l = new List<DeviceCfg>();
                        l.Add(dev);
                        devicesBMSN.Add(dev.GetSNKey(), l);
                        LogMgr.Log(LogMgr.LogLevel.Information, "Adding device: SN={0}; ModType={1}; DB={2}",
                            dev.SerialNumber, moduleType.ToString(), dev.DatabaseInfo.Name);
                    }
                    else
                    {
                        // Within one serial's list, one device per database is kept. If none
                        // matches, Find gives null and Remove(null) removes nothing.
                        dc = l.Find(delegate(DeviceCfg dc2)
                                    {
                                        return (dc2.DatabaseInfo.ID == dev.DatabaseInfo.ID);
                                    }
                        );
                        l.Remove(dc);
                        l.Add(dev);
                        LogMgr.Log(LogMgr.LogLevel.Information, "Adding device [duplicate SN]: SN={0}; ModType={1}; DB={2}",
                            dev.SerialNumber, moduleType.ToString(), dev.DatabaseInfo.Name);
                    }
                }

                // Sensors are loaded for all devices after both indexes are built. toRemove is
                // null, so devices with no sensors stay listed.
                if (!GetSensorCCP(devicesBDB, null))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Reloads the sensors of one device and drops the device from both indexes only when it
        /// has no sensors and its Device row check fails.
        /// </summary>
        bool IDBDevConfig.GetDeviceConfig(ModuleType moduleType, DeviceCfg devCfg, Dictionary<ByDBID, DeviceCfg> devicesBDB, 
            Dictionary<ulong, List<DeviceCfg>> devicesBMSN)
        {
            lock (LockerDevCfg)
            {
                // filter single device
                Dictionary<ByDBID, DeviceCfg> sdevicesBDB = new Dictionary<ByDBID, DeviceCfg>();
                // A one-entry dictionary lets GetSensorCCP reload only this device.
                sdevicesBDB.Add(devCfg.GetDBIDKey(), devCfg);

                // Reloading sensors resets IsActive. A device that goes from inactive to active
                // gets its LastRecordTime cleared.
                bool oldIsActive = devCfg.IsActive;

                List<DeviceCfg> toRemove = new List<DeviceCfg>();
                if (!GetSensorCCP(sdevicesBDB, toRemove))
                    return false;
                // No sensor rows marks the device inactive. If its Device row is also gone, it is
                // removed from both indexes.
                if (toRemove.Count > 0)
                {
                    // no sensors
                    // device change to inactive
                    devCfg.IsActive = false;
                    // When the check returns true, the device stays in both indexes, marked
                    // inactive.
                    if (!DeviceExists(devCfg))
                    {
                        // device is deleted
                        devicesBDB.Remove(devCfg.GetDBIDKey());
                        List<DeviceCfg> l = null;
                        if (devicesBMSN.TryGetValue(devCfg.GetSNKey(), out l))
                        {
                            l.Remove(devCfg);
                        }
                    }
                }
                if ((oldIsActive == false) && (devCfg.IsActive == true))
                    devCfg.LastRecordTime = null;

            }
            return true;
        }

        /// <summary>
        /// Reloads the licence and the database list, then adds one device. It returns false if the
        /// database is unknown, the serial is 0, the device is not in the licence when the licence
        /// is enforced, or the sensor load fails.
        /// </summary>
        bool IDBDevConfig.AddDeviceConfig(ModuleType moduleType, int deviceID, string dbName, Dictionary<ByDBID, DeviceCfg> devicesBDB, 
            Dictionary<ulong, List<DeviceCfg>> devicesBMSN)
        {
            lock (LockerDevCfg)
            {
                try
                {
                    // A licence failure is logged, and the previous device list stays in use.
                    LoadKnownDevices();
                }
                catch (Exception ex)
                {
                    LogMgr.Log(LogMgr.LogLevel.FatalError, ex);
                }

                // Its result is not checked. The lookup below uses whatever DBInfoList holds.
                GetDBList();
                DBInfo dbInfo = null;
                foreach (DBInfo d in DBInfoList.Values)
                    if (d.Name == dbName)
                        dbInfo = d;
                if (dbInfo == null)
                    return false;

                // The serial starts at 0. GetDeviceCfg fills it from the Device row, and it stays
                // 0 if the row is missing, unreadable or cannot be parsed.
                DeviceCfg devCfg = new DeviceCfg(DeviceBase.GetDeviceType(moduleType), dbInfo, deviceID, 0);
                GetDeviceCfg(moduleType, devCfg);
                if (devCfg.SerialNumber == 0)
                    return false;

                if (this.mOnlyKnowns == true)
                {
                    if (this.IsKnownDevice((int)DeviceBase.GetDeviceType(moduleType), devCfg.SerialNumber) == false)
                    {
                        return false;
                    }
                }

                // filter single device
                Dictionary<ByDBID, DeviceCfg> sdevicesBDB = new Dictionary<ByDBID, DeviceCfg>();
                sdevicesBDB.Add(devCfg.GetDBIDKey(), devCfg);

                if (!GetSensorCCP(sdevicesBDB, null))
                    return false;

                // Cleared after the sensor load, which may have raised it from the cache, so a
                // newly added device starts with no last record time.
                devCfg.LastRecordTime = null;
                // Add throws if the (database, device ID) key is already present.
                devicesBDB.Add(devCfg.GetDBIDKey(), devCfg);

                // Same one-device-per-database rule for a shared serial as in GetDevicesConfig.
                List<DeviceCfg> l;
                if (!devicesBMSN.TryGetValue(devCfg.GetSNKey(), out l))
                {
                    l = new List<DeviceCfg>();
                    l.Add(devCfg);
                    devicesBMSN.Add(devCfg.GetSNKey(), l);
                    LogMgr.Log(LogMgr.LogLevel.Information, "Adding device: SN={0}; ModType={1}; DB={2}",
                        devCfg.SerialNumber, moduleType.ToString(), devCfg.DatabaseInfo.Name);
                }
                else
                {
                    DeviceCfg dc = l.Find(delegate(DeviceCfg dc2)
                                                                {
                                                                    return (dc2.DatabaseInfo.ID == devCfg.DatabaseInfo.ID);
                                                                }
                    );
                    l.Remove(dc);
                    l.Add(devCfg);
                    LogMgr.Log(LogMgr.LogLevel.Information, "Adding device [duplicate SN]: SN={0}; ModType={1}; DB={2}",
                        devCfg.SerialNumber, moduleType.ToString(), devCfg.DatabaseInfo.Name);
                }

            }
            return true;
        }

        /// <summary>
        /// Lists only databases whose names start with "Torlafen". Names are stored in upper case.
        /// The list is cleared only after the query succeeds.
        /// </summary>
        private bool GetDBList()
        {
            try
            {
                SqlConnection connCfg = GetCfgConnection();
                if (connCfg == null)
                    return false;
                SqlCommand cmd = connCfg.CreateCommand();
                // "use master" sets the connection's database, and the LIKE pattern limits the
                // list to the module's own databases.
                cmd.CommandText = "use master; select database_id, name from sys.databases where name like 'Torlafen%'";
                SqlDataReader sdr = cmd.ExecuteReader();
                this.DBInfoList.Clear();
                while (sdr.Read())
                {
                    int dbID = sdr.GetSqlInt32(0).Value;
                    string dbName = sdr.GetSqlString(1).Value.ToUpper();
                    this.DBInfoList.Add(dbID, new DBInfo(dbID, dbName));
                }
                sdr.Close();
            }
            catch (Exception ex)
            {
                LogMgr.Log(LogMgr.LogLevel.FatalError, ex);
                return false;
            }
            return true;
        }

        private ulong GetSNFromString(string sn, ModuleType moduleType)
        {
            // Example for the plain-number branch: " 1234 " gives 1234 after trimming, and "A12"
            // gives 0.
            if (moduleType == ModuleType.DevEyetekOff)
                return BaseMMCHeader.GetSerialNumber( sn );
            else if (moduleType == ModuleType.DevRPK)
                return BaseMMCHeader.GetSerialNumber( sn );
            else
            {
                ulong snum;
                if( !ulong.TryParse(sn.Trim(), out snum) )
                    snum = 0;
                return snum;
            }
        }

        /// <summary>
        /// EOBD2 and CAN_B serials are parsed from header-style strings. All other types must be
        /// plain numbers, and text that does not parse gives 0.
        /// </summary>
        private ulong GetSNFromString(string sn, DeviceType devType)
        {
            if (devType == DeviceType.EOBD2)
                return BaseMMCHeader.GetSerialNumber(sn);
            else if (devType == DeviceType.CAN_B)
                return BaseMMCHeader.GetSerialNumber(sn);
            else
            {
                ulong snum;
                if (!ulong.TryParse(sn.Trim(), out snum))
                    snum = 0;
                return snum;
            }
        }

        /// <summary>
        /// A failure in one database is logged and skipped. The method still returns true with the
        /// devices from the other databases.
        /// </summary>
        private bool GetDevicesCfg(ModuleType moduleType, Dictionary<ByDBID, DeviceCfg> devices)
        {
            SqlConnection connCfg = GetCfgConnection();
            if (connCfg == null)
                return false;

            SqlCommand cmd = connCfg.CreateCommand();
            // One command and one parameter are reused for every database. Only the text and the
            // parameter value change.
            SqlParameter par = cmd.Parameters.Add("@GType", SqlDbType.SmallInt);

            devices.Clear();
            foreach (DBInfo dbInfo in DBInfoList.Values)
            {
                cmd.CommandText = "select [idDevice], [serialNR], [globalTypeID] from [" + dbInfo.Name + "].[dbo].[Device] where globalTypeID = @GType ";
                // Only devices of this module's global type are read.
                par.Value = DeviceBase.GetDeviceGlobalID(moduleType);
                SqlDataReader sdr = null;

                try
                {

                    sdr = cmd.ExecuteReader();

                    while (sdr.Read())
                    {
                        int idDevice = sdr.GetSqlInt32(0).Value;
                        string serialNo = sdr.GetSqlString(1).Value;
                        int globalTypeID = sdr.GetSqlInt32(2).Value;

                        ulong snum = GetSNFromString(serialNo, moduleType);
                        // A serial of 0 means it could not be parsed, so the device is skipped.
                        if (snum == 0)
                            continue;
                        // With the licence enforced, the row's globalTypeID and parsed serial must
                        // both appear in the known list.
                        if (this.mOnlyKnowns == true)
                        {
                            if (!this.IsKnownDevice(globalTypeID, snum))
                            {
                                continue;
                            }
                        }
                        DeviceCfg dev = null;
                        dev = new DeviceCfg(DeviceBase.GetDeviceType(moduleType), dbInfo, idDevice, snum);
                        // Add throws on a duplicate (database, device ID) key. The catch below
                        // then ends the read of this database, and devices read before it stay.
                        if (dev != null)
                            devices.Add(dev.GetDBIDKey(), dev);
                    }
                }
                catch (Exception ex)
                {
                    LogMgr.Log(LogMgr.LogLevel.FatalError, ex);
                }
                finally
                {
                    if (sdr != null)
                        sdr.Close();
                }
            }
            return true;
        }

        private bool IsKnownDevice(int type, UInt64 isn)
        {
            // A linear search. Type and serial must match in the same entry.
            foreach (KnownDev kd in this.mKnownDevices)
            {
                if (((int)kd.Type == type) && (isn == kd.SerialNo))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Fills device.SerialNumber from its Device row when the serial parses to a non-zero
        /// value.
        /// </summary>
        private bool GetDeviceCfg(ModuleType moduleType, DeviceCfg device)
        {
            SqlConnection connCfg = GetCfgConnection();
            if (connCfg == null)
                return false;

            SqlCommand cmd = connCfg.CreateCommand();
            cmd.CommandText = "select [idDevice], [serialNR], [globalTypeID] from [" + device.DatabaseInfo.Name + "].[dbo].[Device] where idDevice = " + device.IDinDB;
            SqlDataReader sdr = null;

            try
            {
                sdr = cmd.ExecuteReader();
                // Only the first row is used. Nothing changes if there is no row.
                if (sdr.Read())
                {
                    int idDevice = sdr.GetSqlInt32(0).Value;
                    string serialNo = sdr.GetSqlString(1).Value;
                    int globalTypeID = sdr.GetSqlInt32(2).Value;
                    ulong snum = GetSNFromString(serialNo, moduleType);
                    if (snum != 0)
                    {
                        device.SerialNumber = snum;
                    }
                }
            }
            catch (Exception ex)
            {
                LogMgr.Log(LogMgr.LogLevel.FatalError, ex);
            }
            finally
            {
                if (sdr != null)
                    sdr.Close();
            }

            
            // Returns true even when the query failed. Callers check SerialNumber instead.
            return true;
        }

        /// <summary>
        /// For each device, loads every sensor row and sets IsActive from it. The device's
        /// LastRecordTime is raised to the newest cached parameter time. Devices with no rows are
        /// reported through toRemove when that list is given.
        /// </summary>
        private bool GetSensorCCP(Dictionary<ByDBID, DeviceCfg> devices, List<DeviceCfg> toRemove)
        {
            SqlConnection connCfg = GetCfgConnection();
            if (connCfg == null)
                return false;

            SqlCommand cmd = connCfg.CreateCommand();
            SqlParameter par = cmd.Parameters.Add("@DevId", SqlDbType.Int);

            foreach (DeviceCfg devCfg in devices.Values)
            {
                DBInfo dbInfo = devCfg.DatabaseInfo;
                // One row per sensor of the device, with its parameter and compound-sensor links
                // when they exist. The left joins give NULL for missing links, and those are read
                // as 0 below.
                cmd.CommandText = ("select b.[idSensor], a.[connInfo], b.[params], b.[calibration], d.[globalID], " +
                                     "e.[idParameter], e.[idParamType], f.[isActive], g.[idPrimarySensors], f.[isActivePhone], f.[phone] " +
                                    "from [" + dbInfo.Name + "].[dbo].[SensorDeviceR] a " +
                                    "inner join [" + dbInfo.Name + "].[dbo].[SensorsConfig] b " +
                                        "on a.idSensor = b.idSensor and a.idDevice = @DevId " +
                                    "inner join [" + dbInfo.Name + "].[dbo].[Sensors] c " +
                                        "on b.idSensor = c.idSensor " +
                                    "inner join [" + dbInfo.Name + "].[dbo].[SensorTypes] d " +
                                        "on c.idSensorType = d.idSensorType " +
                                    "inner join [" + dbInfo.Name + "].[dbo].[Device] f " +
                                        "on a.idDevice = f.idDevice " +
                                    "left outer join [" + dbInfo.Name + "].[dbo].[Parameters] e " +
                                        "on c.idSensor = e.idSensor " +
                                    "left outer join [" + dbInfo.Name + "].[dbo].[CompoundSensors] g " +
                                        "on c.idSensor = g.idSensor ");
                par.Value = devCfg.IDinDB;
                SqlDataReader sdr = null;

                bool oldIsActive = devCfg.IsActive;
                // Reset and then taken from the Device row's isActive on every row, so a device
                // with no rows ends inactive.
                devCfg.IsActive = false;

                int cnt = 0;
                try
                {
                    sdr = cmd.ExecuteReader();
                    
                    while (sdr.Read())
                    {
                        cnt++;
                        string connInfo = "";
                        string paramString = "";
                        string sensCalib = "";
                        int g_sensorType = sdr.GetSqlInt32(4).Value;
                        int paramType = 0;
                        int paramID = 0;
                        int primarySensID = 0;
                        int idSensor = sdr.GetSqlInt32(0).Value;
                        // NULL XML columns are passed on as empty strings.
                        if (!sdr.GetSqlXml(1).IsNull)
                            connInfo = sdr.GetSqlXml(1).Value;
                        if (!sdr.GetSqlXml(2).IsNull)
                            paramString = sdr.GetSqlXml(2).Value;
                        if (!sdr.GetSqlXml(3).IsNull)
                            sensCalib = sdr.GetSqlXml(3).Value;
                        if (!sdr.GetSqlInt32(5).IsNull)
                            paramID = sdr.GetSqlInt32(5).Value;
                        if (!sdr.GetSqlInt32(6).IsNull)
                            paramType = sdr.GetSqlInt32(6).Value;
                        devCfg.IsActive = sdr.GetSqlBoolean(7).Value;
                        if (!sdr.GetSqlInt32(8).IsNull)
                            primarySensID = sdr.GetSqlInt32(8).Value;

                        devCfg.AddSensor(idSensor, g_sensorType);
                        devCfg.SetSensorCCP(idSensor, connInfo, sensCalib, paramString, paramID, paramType);
                        // Global sensor type IDs from 2000 upward are registered as compound
                        // sensors, tied to their primary sensor.
                        if (g_sensorType >= 2000)
                            devCfg.AddCompoundSensor(idSensor, primarySensID);
                        // NULL phone columns leave the device's previous phone settings unchanged.
                        if( !sdr.GetSqlBoolean( 9 ).IsNull )
                            devCfg.IsPhoneActive = sdr.GetSqlBoolean( 9 ).Value;
                        if (!sdr.GetSqlString(10).IsNull)
                            devCfg.PhoneNr = sdr.GetSqlString(10).Value.Trim();

                        LastParamData last;
                        // The device's LastRecordTime becomes the newest cached LastTime among its
                        // parameters. For example, parameters last seen at 09:00 and 09:30 give
                        // 09:30.
                        lock (LockerLastValues)
                        {
                            if (!LastDataValues.TryGetValue(new ByDBID(devCfg.DatabaseInfo.ID, paramID), out last))
                                last = null;
                            if (last != null)
                            {
                                if( !devCfg.LastRecordTime.HasValue || devCfg.LastRecordTime.Value < last.LastTime )
                                    devCfg.LastRecordTime = last.LastTime;
                            }
                        }
                    }
                    if( cnt == 0 && toRemove != null ) // no config for device
                        toRemove.Add( devCfg );
                }
                catch (Exception ex)
                {
                    LogMgr.Log(LogMgr.LogLevel.FatalError, ex);
                }
                finally
                {
                    if (sdr != null)
                        sdr.Close();
                    // The sensor list is flushed even after a read error.
                    devCfg.FlushSensorList();
                }
            }
            // Returns true even when reads failed. Failures are only logged.
            return true;
        }

        private bool DeviceExists(DeviceCfg devCfg)
        {
            SqlConnection connCfg = GetCfgConnection();
            if (connCfg == null)
                return false;

            SqlCommand cmd = connCfg.CreateCommand();
            cmd.CommandText = "select count(*) from [" + devCfg.DatabaseInfo.Name + "].[dbo].[Device] where idDevice = " + devCfg.IDinDB;
            int i = 0;
            try
            {
                // count(*) returns an int, so the cast holds. If the query throws, i stays 0.
                i = (int)cmd.ExecuteScalar();
            }
            catch (Exception ex)
            {
                LogMgr.Log(LogMgr.LogLevel.FatalError, ex);
            }
            // Returns false both when the device is missing and when the query fails.
            return ( i > 0 );
        }
        #endregion IDBDevConfig Members

        #endregion Devices/Sensors Config

        #region IDBData Members

        /// <summary>
        /// Queues are created lazily, one per database ID, the first time data arrives for that
        /// database. They are added to both the dictionary and the round-robin list under the same
        /// lock so the two stay in step.
        /// </summary>
        public void AddDataToQueue(DBDataPacket dataPacket)
        {
            ConnDataQueue cq;
            lock (LockerDataQueue)
            {
                cq = null;
                if (!ConnDataList.TryGetValue(dataPacket.FromDevice.DatabaseInfo.ID, out cq))
                {
                    // The new queue's connection is not opened here. Its first use by a DataThread
                    // opens it.
                    cq = new ConnDataQueue( SrvAddr.Value, ConnLogin.Value, ConnPass.Value, dataPacket.FromDevice.DatabaseInfo.Name );
                    ConnDataList.Add(dataPacket.FromDevice.DatabaseInfo.ID, cq);
                    ConnDataListL.Add(cq);
                }
                // The packet is enqueued while LockerDataQueue is still held, so GetNextConnData
                // never sees a queue before its first packet.
                cq.AddToQueue(dataPacket);
            }
        }

        public int GetDataQueueCount()
        {
            // Read without a lock. The value is a snapshot of the Interlocked counter.
            return DataQueueCount;
        }

        #endregion
        #endregion
    }
}
