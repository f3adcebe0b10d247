/*
 * Stores device data packets in their databases and recalculates single parameters from archived
 * frames. Each ConnDataQueue pairs a FIFO of DBDataPacket with its own lazily opened
 * SqlConnection, and DatabaseMgr creates one per database. DataThread workers keep asking
 * DatabaseMgr for the next queue, take one packet from it and pass that packet, with the queue's
 * connection, to DatabaseMgr.StoreSqlData. ParamReprocessThread runs a three-step exchange driven
 * by messages. It asks all modules for a configuration clone, then on receiving the clone asks
 * DataArchiving for the frames, and when frames arrive it runs them through the clone and stores
 * only the requested parameter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using System.Threading;
using Torlafen.SrvTools;
using Torlafen.DataTypes;
using Torlafen.CliSrvComm;
using Torlafen.SharedObj;
using Torlafen.Threads;
using PsswdSupport = FentaTo.PsswdSupport;
using DelegateLoopFunction = FentaTo.Threads.DelegateLoopFunction;

namespace Torlafen.ASDatabaseMgr
{
    /// <summary>
    /// A device allowed by the licence's device list (serial number and device type).
    /// </summary>
    internal class KnownDev
    {
        /// <summary>
        /// Compared with a device's parsed serial in DatabaseMgr.IsKnownDevice. An entry matches
        /// only when both SerialNo and Type match.
        /// </summary>
        public UInt64 SerialNo;
        public DeviceType Type;
    }

    /// <summary>
    /// The packets waiting to be stored in one database, with that database's own connection.
    /// </summary>
    internal class ConnDataQueue : IDisposable
    {
        /// <summary>
        /// Every access goes through lock(mQueue), because the queue is filled by
        /// DatabaseMgr.AddDataToQueue and emptied by several DataThreads.
        /// </summary>
        private readonly Queue<DBDataPacket> mQueue = new Queue<DBDataPacket>();
        /// <summary>
        /// Created without a connection string. GetConnection builds the string and opens it on
        /// first use, and again whenever the state is not Open.
        /// </summary>
        private readonly SqlConnection mConn = new SqlConnection();
        /// <summary>
        /// mPass is kept as given and passed through PsswdSupport.Decrypt each time the connection
        /// is opened.
        /// </summary>
        private readonly string mSrvAddr, mLogin, mPass, mDBName;

        public ConnDataQueue(string srvAddr, string login, string pass, string dbName)
        {
            mSrvAddr = srvAddr;
            mLogin = login;
            mPass = pass;
            mDBName = dbName;
        }

        public void AddToQueue(DBDataPacket dataPacket)
        {
            lock (mQueue)
                mQueue.Enqueue(dataPacket);
            // DataQueueCount is one total across all queues, while each queue has its own lock, so
            // the shared counter is changed with Interlocked rather than under mQueue.
            Interlocked.Increment(ref DatabaseMgr.DataQueueCount);
        }

        public DBDataPacket GetFromQueue()
        {
            lock (mQueue)
            {
                // An empty queue gives null instead of letting Dequeue throw. The counter is
                // lowered only when a packet is actually removed, so it stays equal to the number
                // of queued packets.
                if (mQueue.Count == 0)
                    return null;
                Interlocked.Decrement(ref DatabaseMgr.DataQueueCount);
                return mQueue.Dequeue();
            }
        }

        /// <summary>
        /// Puts a packet that could not be stored back at the end of the queue.
        /// </summary>
        public void ReturnToQueue(DBDataPacket dataPacket)
        {
            // Going through AddToQueue raises DataQueueCount again, which balances the decrement
            // made when GetFromQueue took the packet.
            AddToQueue(dataPacket);
        }

        public int QueueCount()
        {
            lock (mQueue)
                return mQueue.Count;
        }

        /// <summary>
        /// Opened lazily like DatabaseMgr's own connections; null when it can't be opened.
        /// </summary>
        public SqlConnection GetConnection()
        {
            // Locking mConn stops two callers from building and opening the connection at the same
            // time. The lock covers only the open, not later use of the returned connection.
            lock (mConn)
            {
                // Any state other than Open leads to rebuilding the connection string and calling
                // Open again.
                if (mConn.State != ConnectionState.Open)
                {
                    try
                    {
                        SqlConnectionStringBuilder connStr = new SqlConnectionStringBuilder();
                        connStr.DataSource = mSrvAddr;
                        connStr.InitialCatalog = mDBName;
                        connStr.UserID = mLogin;
                        connStr.Password = PsswdSupport.Decrypt(mPass);
                        mConn.ConnectionString = connStr.ConnectionString;
                        mConn.Open();
                    }
                    catch (Exception ex)
                    {
                        LogMgr.Log(LogMgr.LogLevel.FatalError, ex);
                        // The failure is logged and reported as null. DataThread then puts the
                        // packet back and sleeps 1 s, and ParamReprocessThread skips its store.
                        return null;
                    }
                }
                return mConn;
            }
        }

        public void Dispose()
        {
            // Only the connection is closed. Packets still in mQueue stay there.
            mConn.Close();
        }
    }

    /// <summary>
    /// Stores queued packets: takes the next queue from DatabaseMgr (round robin, or the most
    /// loaded one) and stores its first packet through that queue's connection.
    /// </summary>
    internal class DataThread
    {
        private readonly DatabaseMgr mDBMgr;
        /// <summary>
        /// True for the single thread that serves DatabaseMgr's most-loaded queue instead of taking
        /// a round-robin turn.
        /// </summary>
        private readonly bool mMostLoaded;
        private readonly ThreadBase mThread = new ThreadBase();

        public DataThread(DatabaseMgr dbMgr, bool mostLoadedQueue)
        {
            mDBMgr = dbMgr;
            mMostLoaded = mostLoadedQueue;
            mThread.SetLogingObject(LogBridge.GetLogObject());
            // Loop handles at most one packet per call.
            mThread.AddLoopFunction(new DelegateLoopFunction(Loop));
            mThread.Name = mostLoadedQueue ? "DB_DATA_ML" : "DB_DATA";
        }

        public void Start()
        {
            mThread.Init();
        }

        public void Stop()
        {
            mThread.Break();
        }

        private void Loop()
        {
            // Null when no queue exists yet, and for the most-loaded thread until the first full
            // round-robin pass has ended.
            ConnDataQueue cdq = mDBMgr.GetNextConnData(mMostLoaded);
            DBDataPacket dp = null;
            // One thread at a time takes a queue's packets and stores them over its one connection,
            // in the order they were queued.
            if (cdq != null)
                lock (cdq)
                {
                    // Holding cdq means a round-robin thread and the most-loaded thread that land
                    // on the same queue cannot both take packets from it at once.
                    dp = cdq.GetFromQueue();
                    if (dp != null)
                    {
                        SqlConnection conn = cdq.GetConnection();
                        if (conn == null)
                        {
                            // The packet goes back to the tail, behind any packets queued after
                            // it. The 1 s sleep stops a server that cannot be reached from being
                            // retried in a tight loop.
                            cdq.ReturnToQueue(dp);
                            Thread.Sleep(1000);
                            return;
                        }
                        // StoreSqlData runs while cdq is still locked, so any other thread that
                        // picks this queue waits until the store has finished.
                        mDBMgr.StoreSqlData(dp, conn);
                    }
                }
            // The 10 ms sleep happens only when no packet was taken, so busy queues are drained
            // without pause.
            if (dp == null)
                Thread.Sleep(10);
        }
    }

    /// <summary>
    /// One parameter of one device to be recalculated over a time range (Msg.PARAM_RECALC).
    /// </summary>
    internal class ParamReprocessSettings
    {
        public string DBName;
        public DeviceType DevType;
        /// <summary>
        /// SN is the number matched against the clone's serial in AddCfgClone. SNString is the text
        /// put into the archive request filter.
        /// </summary>
        public long SN;
        public string SNString;
        /// <summary>
        /// Compared with ParamData.IDinDB. Values of every other parameter are dropped before
        /// storing.
        /// </summary>
        public int ParamID;
        public DateTime TimeBegin;
        public DateTime TimeEnd;
    }

    /// <summary>
    /// Recalculates parameters from archived frames: asks the device modules for a copy of the
    /// device's configuration, asks DataArchiving for the frames of the range, runs them through
    /// the copy and stores the requested parameter's values.
    /// </summary>
    internal class ParamReprocessThread
    {
        private readonly DatabaseMgr mDBMgr;
        private readonly IMsgManager mMsgManager;
        /// <summary>
        /// A queue object used here only for its connection to master. Nothing is enqueued into it.
        /// </summary>
        private readonly ConnDataQueue mConn;
        private readonly ThreadBase mThread = new ThreadBase();
        /// <summary>
        /// The lock on mQueue also guards mSourceData, mCurrent and mCfg, which the message
        /// handlers AddCfgClone and AddSourceData share with Loop.
        /// </summary>
        private readonly Queue<ParamReprocessSettings> mQueue = new Queue<ParamReprocessSettings>();
        /// <summary>
        /// Frame batches in the order DataArchiving delivered them.
        /// </summary>
        private readonly Queue<FrameCollection> mSourceData = new Queue<FrameCollection>();
        /// <summary>
        /// The request in progress. Null means idle, and Loop then starts the next queued request.
        /// </summary>
        private ParamReprocessSettings mCurrent;
        /// <summary>
        /// The configuration clone for mCurrent. It stays null until AddCfgClone accepts one.
        /// </summary>
        private DeviceCfg mCfg;

        public ParamReprocessThread(DatabaseMgr dbMgr, IMsgManager msgManager, ConnDataQueue conn)
        {
            mDBMgr = dbMgr;
            mMsgManager = msgManager;
            mConn = conn;
            mThread.SetLogingObject(LogBridge.GetLogObject());
            mThread.AddLoopFunction(new DelegateLoopFunction(Loop));
            mThread.SetSleepTimeMS(100);
            mThread.Name = "PARAM_REPROCESS";
        }

        public void Start()
        {
            mThread.Init();
        }

        public void Stop()
        {
            mThread.Break();
            mConn.Dispose();
        }

        public void AddToReprocessQueue(ParamReprocessSettings settings)
        {
            lock (mQueue)
                mQueue.Enqueue(settings);
        }

        public void AddCfgClone(DeviceCfg cfg, ulong sn, string dbName)
        {
            lock (mQueue)
            {
                // A clone is accepted only while a request is waiting for one and both the serial
                // and the database name match. Database names compare without regard to case.
                // Replies for other requests, and any second reply for the same request, are
                // ignored.
                if (mCurrent == null || mCfg != null || (ulong)mCurrent.SN != sn
                    || !string.Equals(mCurrent.DBName, dbName, StringComparison.OrdinalIgnoreCase))
                    return;
                mCfg = cfg;
                DevDataFilter filter = new DevDataFilter();
                filter.FilterType = DevDataFilter.FilterBy.BY_DATE;
                filter.DevType = mCurrent.DevType;
                filter.SerialNo = mCurrent.SNString;
                filter.RangeFrom = mCurrent.TimeBegin;
                filter.RangeTo = mCurrent.TimeEnd;
                filter.BeginTime = DateTime.Now;
                // This thread is passed as the sender object. DatabaseMgr.DoNextMsg forwards
                // DATA_RECEIVED replies here only when that object is its ParRepThread.
                mMsgManager.SendToModuleType(ModuleType.DataArchiving, Msg.REQ_DEVDATA, ModuleType.DatabaseMgr, this, filter);
            }
        }

        public void AddSourceData(FrameCollection frames, DevDataFilter filter)
        {
            // Batches are taken one per Loop call, oldest first.
            lock (mQueue)
                mSourceData.Enqueue(frames);
        }

        private void Loop()
        {
            FrameCollection frames = null;
            ParamReprocessSettings current;
            DeviceCfg cfg;
            lock (mQueue)
            {
                // Step one: with no request in progress, the next request is taken and all modules
                // are asked for a clone. The method returns and waits for AddCfgClone.
                if (mCurrent == null)
                {
                    if (mQueue.Count == 0)
                        return;
                    mCurrent = mQueue.Dequeue();
                    mCfg = null;
                    mMsgManager.SendToAllModules(ModuleType.DatabaseMgr, Msg.MSG_GetCfgClone, (ulong)mCurrent.SN, mCurrent.DBName);
                    return;
                }
                if (mSourceData.Count > 0)
                    frames = mSourceData.Dequeue();
                // current and cfg are copied under the lock so the processing below runs without
                // holding it.
                current = mCurrent;
                cfg = mCfg;
            }
            // Nothing is processed until both a frame batch and the clone are present.
            if (frames == null || cfg == null)
                return;

            frames.Sort();
            // One packet collects the results of the whole batch. STORE makes StoreSqlData write
            // the values and notify the aggregation and alert modules.
            DBDataPacket dp = new DBDataPacket(cfg, 0);
            dp.AcType = DBDataPacket.ActionType.STORE;
            foreach (IFrame frame in frames)
            {
                object record = GetRecord(frame);
                if (record == null)
                    continue;
                ParamDataPacket pdp = cfg.ProcessData(record);
                if (pdp == null)
                    continue;
                // Example: with ParamID 7, a frame that yields IDs 5, 7 and 9 keeps only 7. A
                // frame left with no values adds nothing to the packet.
                pdp.SDList.RemoveAll(pd => pd.IDinDB != current.ParamID);
                if (pdp.SDList.Count > 0)
                    dp.PDPList.Add(pdp);
            }
            SqlConnection conn = mConn.GetConnection();
            // StoreData applies its usual time check here as well. A value at or before the
            // parameter's cached last time is not written.
            if (conn != null && dp.PDPList.Count > 0)
                mDBMgr.StoreSqlData(dp, conn);
            LogMgr.Log(LogMgr.LogLevel.Warning, "Recalc done: {0},{1},{2}: {3} frames", current.DBName, current.SN, current.ParamID, frames.Count);
            // Clearing mCurrent ends the request after one batch. The next Loop call starts the
            // next queued request.
            lock (mQueue)
                mCurrent = null;
        }

        /// <summary>
        /// The parsed record a device frame holds (its Record member), as DeviceCfg.ProcessData takes it.
        /// </summary>
        private static object GetRecord(IFrame frame)
        {
            // A frame that fails to parse gives null, and Loop skips it.
            if (!frame.Parse())
                return null;
            // Record is looked up by reflection on the frame's runtime type, first as a public
            // field and then as a public property. If neither exists, the frame is skipped.
            FieldInfo fi = frame.GetType().GetField("Record");
            if (fi != null)
                return fi.GetValue(frame);
            PropertyInfo pi = frame.GetType().GetProperty("Record");
            return pi == null ? null : pi.GetValue(frame, null);
        }
    }
}
