/*
 * Cuts fuel-level readings into runs that only rise or only fall, and hosts the service module
 * that starts the aggregation blocks and passes messages to them. FuelLine collects FuelMeasure
 * points for as long as each new point keeps the set direction and stays under a rate limit. When
 * a point breaks the run, the finished run comes out as a FuelLineInfo, which offers range-overlap
 * tests and rate figures. Agregation reads its Config values in Start and builds one SQL
 * connection string that every enabled block shares. It then routes incoming messages to whichever
 * blocks exist, sends device connection info from time to time and publishes thread health as
 * State values.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading;
using Torlafen.SrvTools;
using Torlafen.CliSrvComm;
using Torlafen.DataTypes;
using Torlafen.FuelAgregationDefs;
using Torlafen.Utils;

namespace Torlafen.ASAgregation
{
    /// <summary>
    /// Aggregation object key that extends the base key with an integer Index, so two keys match
    /// only when both the base name and the index are the same.
    /// </summary>
    class FuelObjIndex : AgregObjIndex
    {
        public int Index;

        public FuelObjIndex(string baseName)
            : base(baseName) { Index = 0; }

        public override bool Equals(object obj)
        {
            // Equality needs both the base name and the index to match; objects of another type,
            // or null, compare unequal.
            FuelObjIndex other = obj as FuelObjIndex;
            return other != null && BaseName == other.BaseName && Index == other.Index;
        }

        /// <summary>
        /// The hash comes from the base key alone, so Index adds nothing to it. Keys that differ
        /// only by index share a hash but still compare unequal, which keeps Equals and GetHashCode
        /// consistent.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    /// <summary>
    /// Builds one run of fuel measures at a time. A run ends when a new point goes against mDirect,
    /// changes faster than mMaxSpeed allows, or (in move-test mode) is flagged as moving. The
    /// finished run is returned from AddMeasure, or from GetLast once input ends.
    /// </summary>
    class FuelLine
    {
        /// <summary>
        /// Points of the current run in arrival order. StartStamp, StopStamp, StartVal and StopVal
        /// index into this list, so they may only be read while it is non-empty.
        /// </summary>
        private List<FuelMeasure> mMeasures;
        float mMaxSpeed;
        float mDirect;
        /// <summary>
        /// Smallest number of points a run needs to be returned. The constructor clamps it to at
        /// least 2, so pointCnt 0 or 1 becomes 2.
        /// </summary>
        int mMinCnt;
        /// <summary>
        /// Counts moving points that were kept in no-move mode. It becomes PointsWidthMove and is
        /// reset whenever a run is closed.
        /// </summary>
        int mMoveCnt;
        bool mMoveTest;

        public FuelLine(int pointCnt)
        {
            mDirect = 0;
            // A run needs at least two points so that Start and Stop differ and Speed has a time
            // span to work with.
            mMinCnt = pointCnt >= 2 ? pointCnt : 2;
            mMaxSpeed = 0;
            mMoveCnt = 0;
            mMoveTest = true;
            mMeasures = new List<FuelMeasure>();
        }

        /// <summary>
        /// Returns null while the run continues. When the new point closes the previous run, it
        /// returns that run, or null if the run had too few points. Either way the new point is
        /// handled afterwards and can start the next run.
        /// </summary>
        public FuelLineInfo AddMeasure(FuelMeasure m)
        {
            if (mMoveTest == false)
                return AddMeasureNoMove(m);
            else
                return AddMeasureWidthMove(m);
        }

        /// <summary>
        /// Closes the current run. If it has at least mMinCnt points, the list is handed to the
        /// returned FuelLineInfo and replaced with a new one, so the caller owns the points. A
        /// shorter run is discarded and null is returned. Both paths reset mMoveCnt.
        /// </summary>
        public FuelLineInfo GetLast()
        {
            if (mMeasures.Count >= mMinCnt)
            {
                FuelLineInfo li = new FuelLineInfo();
                li.Start = StartStamp;
                li.StartLevel = StartVal;
                li.Stop = StopStamp;
                li.StopLevel = StopVal;
                li.PointsWidthMove = mMoveCnt;
                li.Measures = mMeasures;
                mMoveCnt = 0;

                mMeasures = new List<FuelMeasure>();
                return li;
            }
            else
            {
                mMoveCnt = 0;
                mMeasures.Clear();
                return null;
            }
        }

        /// <summary>
        /// The sign of direct picks rising (positive) or falling (negative) runs. While it is 0,
        /// every second point makes d * mDirect equal 0 and ends the run, so no run ever gets past
        /// one point. It must therefore be set before measures are fed.
        /// </summary>
        public void SetDirection(float direct)
        {
            mDirect = direct;
        }

        /// <summary>
        /// Reads maxSpeed as a change per minute, turns it into a change per second and widens it
        /// by half. For example, 120 gives 120 / 60 * 1.5 = 3.0 per second. While this stays 0, any
        /// nonzero change ends the run.
        /// </summary>
        public void SetMaxSpeed(int maxSpeed)
        {
            mMaxSpeed = (float)((double)maxSpeed / 60 * 1.5);
        }

        /// <summary>
        /// Move-test mode: a moving point always ends the run and is never stored, so the next run
        /// starts at the next still point.
        /// </summary>
        private FuelLineInfo AddMeasureWidthMove(FuelMeasure m)
        {
            FuelLineInfo li = null;
            if(mMeasures.Count > 0)
            {
                // d is the change from the last stored point. For example, with mDirect -1,
                // StopVal 50, Fuel 48, 10 s elapsed and mMaxSpeed 0.15, the sign test passes (2 >
                // 0), but |d| = 2 exceeds 0.15 * 10 = 1.5, so the run is closed.
                float d = m.Fuel - StopVal;
                // A zero change also ends the run, because d * mDirect <= 0 counts a flat step as
                // a break.
                if (d * mDirect <= 0 || m.Move ||
                    Math.Abs(d) > mMaxSpeed * (m.Stamp - StopStamp).TotalSeconds)
                {
                    li = GetLast();
                }
            }

            if(m.Move == false)
                mMeasures.Add(m);

            return li;
        }

        /// <summary>
        /// No-move mode: moving points stay in the run and are only counted. Runs therefore break
        /// only on direction or rate, and the share of moving points is reported later through
        /// MovePercent.
        /// </summary>
        private FuelLineInfo AddMeasureNoMove(FuelMeasure m)
        {
            FuelLineInfo li = null;
            if (mMeasures.Count > 0)
            {
                float d = m.Fuel - StopVal;
                if (d * mDirect <= 0 ||
                    Math.Abs(d) > mMaxSpeed * (m.Stamp - StopStamp).TotalSeconds)
                {
                    li = GetLast();
                }
            }

            // The point is counted after any GetLast call, so it belongs to the run it starts or
            // extends, not to the one just returned.
            if (m.Move == true)
                mMoveCnt++;
            mMeasures.Add(m);
            return li;
        }

        #region Properties
        DateTime StartStamp { get { return mMeasures[0].Stamp; } }
        DateTime StopStamp { get { return mMeasures[mMeasures.Count - 1].Stamp; } }
        float StartVal { get { return mMeasures[0].Fuel; } }
        float StopVal { get { return mMeasures[mMeasures.Count - 1].Fuel; } }

        /// <summary>
        /// Chooses which AddMeasure path is used. It can be switched between points, and the next
        /// AddMeasure call then follows the new path.
        /// </summary>
        public bool MoveTest
        {
            get { return mMoveTest; }
            set { mMoveTest = value; }
        }
        #endregion
    }

    /// <summary>
    /// One finished run from FuelLine: its first and last stamps and levels, the points it was
    /// built from, and how many of them were moving.
    /// </summary>
    class FuelLineInfo
    {
        public DateTime Start;
        public DateTime Stop;
        public float StartLevel;
        public float StopLevel;
        public List<FuelMeasure> Measures;
        /// <summary>
        /// Starts as FuelLineFilter.Normal, and nothing in this class changes it.
        /// </summary>
        public FuelLineFilter Filters;
        public int PointsWidthMove;

        public FuelLineInfo()
        {
            StartLevel = 0;
            StopLevel = 0;
            PointsWidthMove = 0;
            Measures = null;
            Filters = FuelLineFilter.Normal;
        }

        /// <summary>
        /// Tells whether this run overlaps the level range from start to stop. start &gt; stop
        /// describes a falling range, checked against a run whose StartLevel lies above its
        /// StopLevel. Otherwise the range is rising. A run that only touches an end of the range
        /// does not count. For example, range 10..50 and rising run 40..60 overlap, since 60 &gt;
        /// 10 and 40 &lt; 50.
        /// </summary>
        public bool InRange(float start, float stop, bool checkBorders, float borderRange)
        {
            float shared;
            if (start > stop)
            {
                if (StopLevel >= start)
                    return false;
                else if (StartLevel <= stop)
                    return false;

                // With checkBorders, the shared part must also make up at least borderRange of the
                // run's own length. For a flat run the length is 0, and float division then gives
                // infinity or NaN. Neither compares below borderRange, so such a run passes.
                if (checkBorders)
                {
                    shared = Part.SharedPart(stop, start, StopLevel, StartLevel);
                    if (shared / (StartLevel - StopLevel) < borderRange)
                        return false;
                }
                return true;
            }
            else
            {
                if (StopLevel <= start)
                    return false;
                else if (StartLevel >= stop)
                    return false;

                if (checkBorders)
                {
                    shared = Part.SharedPart(start, stop, StartLevel, StopLevel);
                    if (shared / (StopLevel - StartLevel) < borderRange)
                        return false;
                }
                return true;
            }
        }

        #region Properties
        /// <summary>
        /// Change per minute over the run, negative for falling runs. For example, a drop of 10
        /// over 300 s gives -10 / 300 * 60 = -2. Equal Start and Stop give infinity or NaN instead
        /// of an exception.
        /// </summary>
        public float Speed
        {
            get
            {
                TimeSpan span = Stop - Start;
                return (float)(ChangeVal / span.TotalSeconds * 60);
            }
        }

        public float ChangeVal
        {
            get { return StopLevel - StartLevel; }
        }

        /// <summary>
        /// A fraction from 0 to 1, not a percentage: 5 moving points out of 20 give 0.25. It reads
        /// Measures, which GetLast fills in.
        /// </summary>
        public float MovePercent
        {
            get
            {
                if (Measures.Count > 0)
                    return (float)PointsWidthMove / Measures.Count;
                else
                    return 0;
            }
        }
        #endregion
    }

    /// <summary>
    /// Service module that owns the event, fuel, RFID, route and dynamic aggregation blocks plus
    /// the device on/off tracker. Each block is built in Start only if its Config switch is on.
    /// Fields of disabled blocks stay null, and every method checks for null before use.
    /// </summary>
    public class Agregation : ModuleBase
    {
        public Agregation(IMsgManager msgManager)
        {
            mMsgManager = msgManager;
            mEventAgreg = null;
            mFuelAgreg = null;
            mRFIDAgreg = null;

            // The numbers passed as first arguments are the ids under which these State and Config
            // entries are registered. State entries are outputs, set from RecalculateStates.
            EventThreadWorking = new State<bool>(10000, "Is event thread working", false, this);
            FuelThreadWorking = new State<bool>(10001, "Is fuel thread working", false, this);
            RFIDThreadWorking = new State<bool>(10002, "Is RFID thread working", false, this);
            EventObjectsCount = new State<int>(10003, "Agregating event objects count", 0, this);
            FuelObjectsCount = new State<int>(10004, "Agregating fuel objects count", 0, this);
            RFIDObjectsCount = new State<int>(10005, "Agregating RFID objects count", 0, this);
            RouteThreadWorking = new State<bool>(10006, "Is Route thread working", false, this);

            LogDir = new Config<string>(02000, "SrvAddr", "Log", this);
            SrvAddr = new Config<string>(04000, "SrvAddr", "127.0.0.1\\GALTAVAN", this);
            ConnLogin = new Config<string>(04001, "ConnLogin", "galtavansrv", this);
            ConnPass = new Config<string>(04002, "ConnPass", "", this);

            EventBlockOn = new Config<bool>(10000, "EventBlockOn", false, this);
            FuelBlockOn = new Config<bool>(10001, "FuelBlockOn", false, this);
            RFIDBlockOn = new Config<bool>(10002, "RFIDBlockOn", false, this);
            EventDelay = new Config<int>(10003, "EventDelay", 500, this);
            FuelDelay = new Config<int>(10004, "FuelDelay", 2000, this);
            RFIDDelay = new Config<int>(10005, "RFIDDelay", 50000, this);
            EventPointsCnt = new Config<int>(10006, "EventPointsCnt", 500, this);
            FuelPointsCnt = new Config<int>(10007, "FuelPointsCnt", 1000, this);
            RouteBlockOn = new Config<bool>(10008, "RouteBlockOn", false, this);
            RouteDelay = new Config<int>(10009, "RouteDelay", 500, this);
            PriorityDB = new Config<string>(10010, "PriorityDB", "", this);
            DynamicBlockOn = new Config<bool>(10011, "DynamicBlockOn", false, this);
            DynamicDelay = new Config<int>(10012, "DynamicDelay", 2000, this);
            DynamicStart = new Config<DateTime>(10013, "DynamicStart", DateTime.MinValue, this);
            UseProxy = new Config<bool>(10014, "UseProxy", false, this);
            UseDefaultProxy = new Config<bool>(10015, "UseDefaultProxy", false, this);
            Proxy = new Config<string>(10016, "Proxy", "", this);
            ByPassLocal = new Config<bool>(10017, "ByPassLocal", false, this);
            DefaultCredential = new Config<bool>(10018, "DefaultCredential", false, this);
            StatisticOn = new Config<bool>(10019, "StatisticOn", false, this);
        }

        public override ModuleType GetModuleType()
        {
            return ModuleType.Agregation;
        }

        /// <summary>
        /// Configures and starts every enabled block, then calls base.Start. On an exception, or
        /// when the licence check fails in the dynamic block, the method returns early and
        /// base.Start is never called, although blocks built before that point have already run
        /// Init.
        /// </summary>
        public override void Start()
        {
            try
            {
                char[] seps = { ',' };
                // Database names are upper-cased and split on commas with empty entries dropped.
                // For example, "a,,b" gives ["A", "B"]. The same array is then copied into the
                // PriorityDB list of each block that takes one.
                string str = PriorityDB.Value.ToUpper();
                mPriorityDB = str.Split(seps, StringSplitOptions.RemoveEmptyEntries);

                SqlConnectionStringBuilder sb = new SqlConnectionStringBuilder();
                sb.DataSource = SrvAddr.Value;
                sb.InitialCatalog = "master";
                sb.UserID = ConnLogin.Value;
                // The stored password is decrypted before it goes into the connection string.
                // Every block gets the same string, pointed at the master catalog.
                sb.Password = FentaTo.PsswdSupport.Decrypt(ConnPass.Value);

                IMsgManager msgManager = mMsgManager;

                #region OnOff module
                mDevOnOff = new DeviceOnOff(msgManager, sb.ConnectionString);
                // A failed OnOff init is only logged. The remaining blocks still start, and device
                // reporting stays idle because WorkLoop checks Initialized.
                if (!mDevOnOff.InitModule())
                {
                    LogMgr.Log(LogMgr.LogLevel.FatalError, "Fail to init OnOff module");
                }
                #endregion

                #region FUEL & EVENT block
                if (FuelBlockOn.Value)
                {
                    mFuelAgreg = new FuelAgreg(msgManager, sb.ConnectionString);
                    // The block's sleep time and its ObjectDelay both take the same delay value.
                    mFuelAgreg.SetSleepTimeMS(FuelDelay.Value);
                    mFuelAgreg.ObjectDelay = FuelDelay.Value;
                    mFuelAgreg.PointsCnt = FuelPointsCnt.Value;
                    mFuelAgreg.PriorityDB.AddRange(mPriorityDB);

                    if (StatisticOn.Value) mFuelAgreg.StartStats(LogDir.Value, "FuelAgg");
                    
                    mFuelAgreg.Init();
                }

                if (EventBlockOn.Value)
                {
                    mEventAgreg = new EventAgreg(msgManager, sb.ConnectionString);
                    mEventAgreg.SetSleepTimeMS(EventDelay.Value);
                    mEventAgreg.ObjectDelay = EventDelay.Value;
                    mEventAgreg.PointsCnt = EventPointsCnt.Value;
                    mEventAgreg.PriorityDB.AddRange(mPriorityDB);

                    if (StatisticOn.Value) mEventAgreg.StartStats(LogDir.Value, "EventAgg");

                    mEventAgreg.Init();
                }
                #endregion

                #region ROUTE block
                if (RouteBlockOn.Value)
                {
                    mRouteAggreg = new RouteAggregation(msgManager, sb.ConnectionString);
                    mRouteAggreg.SetSleepTimeMS(RouteDelay.Value);
                    mRouteAggreg.ObjectDelay = RouteDelay.Value;
                    mRouteAggreg.PriorityDB.AddRange(mPriorityDB);

                    if (StatisticOn.Value) mRouteAggreg.StartStats(LogDir.Value, "RouteAgg");
                    
                    mRouteAggreg.Init();
                    msgManager = null;
                }
                #endregion

                #region RFID block
                if (RFIDBlockOn.Value)
                {
                    mRFIDAgreg = new RFIDAgregation(msgManager, sb.ConnectionString);
                    mRFIDAgreg.SetSleepTimeMS(RFIDDelay.Value);
                    mRFIDAgreg.ObjectDelay = RFIDDelay.Value;

                    if (StatisticOn.Value) mRFIDAgreg.StartStats(LogDir.Value, "RFIDAgg");

                    mRFIDAgreg.Init();
                    msgManager = null;
                }
                #endregion

                #region Dynamic block
                if (DynamicBlockOn.Value)
                {
                    LicenseKey lic = new LicenseKey(LogBridge.GetLogObject());
                    string licPath = System.AppDomain.CurrentDomain.BaseDirectory + @"\Licence.alk";
                    // Without a loaded and verified licence file, the dynamic block is not created
                    // and Start returns at this point.
                    if (!lic.LoadAndVeryfi(licPath, PublicKey.PublicKey.PubKey))
                        return;

                    mMapConn = new MapConnectionMngr(LogBridge.GetLogObject(), lic.DocumentRootXML, "http://maps.vendor.example", 3082);
                    mMapConn.UseProxy = UseProxy.Value;
                    mMapConn.DefaultProxy = UseDefaultProxy.Value;
                    mMapConn.Proxy = Proxy.Value;
                    mMapConn.ByPassLocal = ByPassLocal.Value;
                    mMapConn.DefCredentials = DefaultCredential.Value;

                    mDynamicAggreg = new DynamicAgreg(msgManager, sb.ConnectionString);
                    mDynamicAggreg.SetSleepTimeMS(DynamicDelay.Value);
                    mDynamicAggreg.ObjectDelay = DynamicDelay.Value;
                    mDynamicAggreg.MapConnection = mMapConn;
                    mDynamicAggreg.StartTime = DynamicStart.Value;

                    if (StatisticOn.Value) mDynamicAggreg.StartStats(LogDir.Value, "DynamicAgg");

                    mDynamicAggreg.Init();
                    msgManager = null;
                }
                #endregion
            }
            catch (Exception ex)
            {
                LogMgr.Log(LogMgr.LogLevel.Error, ex);
                return;
            }

            base.Start();
        }

        /// <summary>
        /// base.Stop runs first, and then each existing block is disposed and its field set to
        /// null. Calling Stop again, or calling other methods afterwards, finds nulls and does
        /// nothing to the blocks.
        /// </summary>
        public override void Stop()
        {
            base.Stop();

            if (mEventAgreg != null)
            {
                mEventAgreg.Dispose();
                mEventAgreg = null;
            }

            if (mFuelAgreg != null)
            {
                mFuelAgreg.Dispose();
                mFuelAgreg = null;
            }

            if (mRFIDAgreg != null)
            {
                mRFIDAgreg.Dispose();
                mRFIDAgreg = null;
            }

            if (mRouteAggreg != null)
            {
                mRouteAggreg.Dispose();
                mRouteAggreg = null;
            }

            if (mDynamicAggreg != null)
            {
                mDynamicAggreg.Dispose();
                mDynamicAggreg = null;
            }

            if (mMapConn != null)
            {
                mMapConn.Close();
                mMapConn = null;
            }

            if (mDevOnOff != null)
            {
                mDevOnOff.Clear();
                mDevOnOff = null;
            }
        }

        /// <summary>
        /// Passes the objects-loaded notice to the fuel, event, RFID and dynamic blocks, if they
        /// exist.
        /// </summary>
        public void ObjectsLoaded()
        {
            if (mFuelAgreg != null)
                mFuelAgreg.ObjectsLoaded();

            if (mEventAgreg != null)
                mEventAgreg.ObjectsLoaded();

            if (mRFIDAgreg != null)
                mRFIDAgreg.ObjectsLoaded();

            if (mDynamicAggreg != null)
                mDynamicAggreg.ObjectsLoaded();
        }

        /// <summary>
        /// A block counts as working only if its thread is in the Runing state and its check time
        /// is less than 5 s old. A stalled loop therefore reads false even while it is marked
        /// running. Disabled blocks read false and count 0.
        /// </summary>
        protected override void RecalculateStates()
        {
            if (mEventAgreg != null && mEventAgreg.ThreadState == Threads.ThreadBase.LoopState.Runing
                && DateTime.Now - mEventAgreg.ThreadCheckTime < TimeSpan.FromSeconds(5))
                EventThreadWorking.Value = true;
            else
                EventThreadWorking.Value = false;

            if (mFuelAgreg != null && mFuelAgreg.ThreadState == Threads.ThreadBase.LoopState.Runing
                && DateTime.Now - mFuelAgreg.ThreadCheckTime < TimeSpan.FromSeconds(5))
                FuelThreadWorking.Value = true;
            else
                FuelThreadWorking.Value = false;

            if (mRFIDAgreg != null && mRFIDAgreg.ThreadState == Threads.ThreadBase.LoopState.Runing
                && DateTime.Now - mRFIDAgreg.ThreadCheckTime < TimeSpan.FromSeconds(5))
                RFIDThreadWorking.Value = true;
            else
                RFIDThreadWorking.Value = false;

            if (mRouteAggreg != null && mRouteAggreg.ThreadState == Threads.ThreadBase.LoopState.Runing
                && DateTime.Now - mRouteAggreg.ThreadCheckTime < TimeSpan.FromSeconds(5))
                RouteThreadWorking.Value = true;
            else
                RouteThreadWorking.Value = false;

            EventObjectsCount.Value = mEventAgreg != null ? mEventAgreg.ObjectsCount : 0;
            FuelObjectsCount.Value = mFuelAgreg != null ? mFuelAgreg.ObjectsCount : 0;
            RFIDObjectsCount.Value = mRFIDAgreg != null ? mRFIDAgreg.ObjectsCount : 0;
        }

        /// <summary>
        /// Every 5 minutes it sends device connection info, if the OnOff module initialized. The
        /// timer is reset whether or not anything was sent. Because mLastDevCheck starts at
        /// construction time, the first send comes at least 5 minutes after the module is created.
        /// </summary>
        protected override void  WorkLoop()
        {
            if ((DateTime.Now - mLastDevCheck).TotalMinutes > 5)
            {
                if (mDevOnOff != null && mDevOnOff.Initialized)
                {
                    mDevOnOff.SendDeviceConnInfo();
                }

                mLastDevCheck = DateTime.Now;
            }

            base.WorkLoop();
            // Waits 50 ms between loop passes.
            System.Threading.Thread.Sleep(50);
        }

        /// <summary>
        /// Message parameters are read by position and cast directly. A sender that puts a
        /// different type or order in ParamList causes an InvalidCastException here.
        /// </summary>
        protected override void DoNextMsg(ModuleBase.MsgBox msgBox)
        {
            switch (msgBox.Msg)
            {
                case Msg.ParamsChanged:
                    NewParams((string)(msgBox.ParamList[0]),
                        (List<MOParamsDataChangeMsgPacket.ParamData>)(msgBox.ParamList[1]),
                        (DateTime)msgBox.ParamList[2]);
                    break;

                case Msg.RecalculateAggreg:
                    RecalculateAggregations((string)(msgBox.ParamList[0]),
                        (int)(msgBox.ParamList[1]),
                        (DateTime)(msgBox.ParamList[2]),
                        (int)(msgBox.ParamList[3]));
                    break;

                case Msg.RecalculateAggregDedicated:
                    {
                        RecalculateAggregDedicated((AggregationModules)(msgBox.ParamList[0]),
                            (string)(msgBox.ParamList[1]),
                            (int)(msgBox.ParamList[2]),
                            (DateTime)(msgBox.ParamList[3]),
                            (int)(msgBox.ParamList[4]));
                        break;
                    }
                case Msg.GetAggregStatus:
                    GetAggregationStatus((ModuleType)(msgBox.ParamList[0]), 
                        msgBox.ParamList[1],
                        (string)(msgBox.ParamList[2]));
                    break;

                case Msg.CardFilesChange:
                    CardFileChange((MsgCardFileChangeObj)msgBox.ParamList[0]);
                    break;

                case Msg.AreaAggTime:
                    AreaAggTime((AreaAggTime)msgBox.ParamList[0]);
                    break;

                case Msg.MSG_WorkReportr:
                    // A work-report frame is passed on only after the OnOff module has
                    // initialized. Otherwise it is dropped.
                    if (mDevOnOff.Initialized)
                        mDevOnOff.SetNewFrame(
                            (string)msgBox.ParamList[0],
                            (int)msgBox.ParamList[1],
                            (DateTime)msgBox.ParamList[2],
                            (DateTime)msgBox.ParamList[3]);
                    break;
            }
        }

        /// <summary>
        /// Only deletions of fuel or event aggregation records are acted on. Any other change type,
        /// or a card type whose block is off, is ignored.
        /// </summary>
        private void CardFileChange(MsgCardFileChangeObj msgObj)
        {
            if (msgObj.CardType == DataTypes.CardFiles.FuelAggregations && mFuelAgreg != null)
            {
                if (msgObj.CardModType == DataTypes.ModTypes.Delete)
                    mFuelAgreg.DeleteAggregation(msgObj.BaseName, msgObj.RecordID);
            }
            else if (msgObj.CardType == DataTypes.CardFiles.EventAggregations && mEventAgreg != null)
            {
                if (msgObj.CardModType == DataTypes.ModTypes.Delete)
                    mEventAgreg.DeleteAggregation(msgObj.BaseName, msgObj.RecordID);
            }
        }

        /// <summary>
        /// One request recalculates both the fuel and the event block for the same parameter, start
        /// time and user.
        /// </summary>
        private void RecalculateAggregations(string baseName, int idParameter, DateTime from, int idDBUser)
        {
            LogMgr.Log(LogMgr.LogLevel.Debug, "Agregation: Start recalculating for parameter = {0} from {1}.",
                idParameter, from);

            if (mFuelAgreg != null)
                mFuelAgreg.Recalculate(baseName, idParameter, from, idDBUser);

            if (mEventAgreg != null)
                mEventAgreg.Recalculate(baseName, idParameter, from, idDBUser);
        }

        /// <summary>
        /// Recalculates a single aggregation by id in either the event or the fuel block. Any other
        /// module value is logged as a warning, and a disabled block is logged at debug level.
        /// </summary>
        private void RecalculateAggregDedicated(AggregationModules module, string baseName, int aggId, DateTime from, int idDBUser)
        {
            if(module == AggregationModules.Event)
            {
                if (mEventAgreg != null)
                {
                    LogMgr.Log(LogMgr.LogLevel.Debug, "Agregation: Start recalculating for {0}: {1} from {2}.",
                        module, aggId, from);

                    mEventAgreg.RecalculateByID(baseName, aggId, from, idDBUser);
                }
                else
                {
                    LogMgr.Log(LogMgr.LogLevel.Debug, "Agregation: Module {0} is off.", module);
                }
            }
            else if(module == AggregationModules.Fuel)
            {
                if (mFuelAgreg != null)
                {
                    LogMgr.Log(LogMgr.LogLevel.Debug, "Agregation: Start recalculating for {0}: {1} from {2}.",
                        module, aggId, from);

                    mFuelAgreg.RecalculateByID(baseName, aggId, from, idDBUser);
                }
                else
                {
                    LogMgr.Log(LogMgr.LogLevel.Debug, "Agregation: Module {0} is off.", module);
                }
            }
            else
            {
                LogMgr.Log(LogMgr.LogLevel.Warning,
                    "Agregation: Type of aggregation [{0}] to recalculate is not acceptable.", module);
            }
        }

        /// <summary>
        /// Gathers status from the fuel and event blocks into one list and always sends it to the
        /// requesting module type, even when empty. param goes back unchanged, so the requester can
        /// match the reply to its request.
        /// </summary>
        private void GetAggregationStatus(ModuleType type, object param, string dbName)
        {
            List<AggregObjSatus> all = new List<AggregObjSatus>();

            if (mFuelAgreg != null)
                mFuelAgreg.GetStatus(ref all, dbName);

            if (mEventAgreg != null)
                mEventAgreg.GetStatus(ref all, dbName);

            mMsgManager.SendToModuleType(type, Msg.AggregStatusList, all, param);
        }

        /// <summary>
        /// Area aggregation progress is passed to the route block only.
        /// </summary>
        private void AreaAggTime(AreaAggTime progress)
        {
            if (mRouteAggreg != null)
                mRouteAggreg.SetAreaAggProgress(progress);
        }

        /// <summary>
        /// Each changed parameter goes to the event block separately, with the same base name and
        /// time.
        /// </summary>
        private void NewParams(string baseName, List<MOParamsDataChangeMsgPacket.ParamData> list, DateTime time)
        {
            if (mEventAgreg != null)
            {
                foreach (var pd in list)
                {
                    mEventAgreg.SetParams(baseName, time, pd);
                }
            }
        }

        #region members
        private EventAgreg mEventAgreg;
        private FuelAgreg mFuelAgreg;
        private RFIDAgregation mRFIDAgreg;
        private RouteAggregation mRouteAggreg;
        private DynamicAgreg mDynamicAggreg;
        private IMsgManager mMsgManager;
        /// <summary>
        /// Set when the module is constructed, so the first device report in WorkLoop waits the
        /// full 5 minutes.
        /// </summary>
        private DateTime mLastDevCheck = DateTime.Now;
        private DeviceOnOff mDevOnOff;
        private MapConnectionMngr mMapConn;
        /// <summary>
        /// Upper-cased database names taken from the PriorityDB config in Start.
        /// </summary>
        private string[] mPriorityDB;

        State<bool> EventThreadWorking;
        State<bool> FuelThreadWorking;
        State<bool> RFIDThreadWorking;
        State<bool> RouteThreadWorking;
        State<int> EventObjectsCount;
        State<int> FuelObjectsCount;
        State<int> RFIDObjectsCount;
        Config<string> LogDir;
        Config<string> SrvAddr;
        Config<string> ConnLogin;
        Config<string> ConnPass;
        Config<bool> EventBlockOn;
        Config<bool> FuelBlockOn;
        Config<bool> RFIDBlockOn;
        Config<bool> RouteBlockOn;
        Config<bool> DynamicBlockOn;
        Config<int> EventDelay;
        Config<int> DynamicDelay;
        Config<int> FuelDelay;
        Config<int> RFIDDelay;
        Config<int> RouteDelay;
        Config<int> EventPointsCnt;
        Config<int> FuelPointsCnt;
        Config<string> PriorityDB;
        Config<DateTime> DynamicStart;
        Config<bool> UseProxy;
        Config<bool> UseDefaultProxy;
        Config<string> Proxy;
        Config<bool> ByPassLocal;
        Config<bool> DefaultCredential;
        Config<bool> StatisticOn;
        #endregion
    }
}
