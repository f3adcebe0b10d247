/*
 * Finds events on one measure-object parameter by reading its stored samples from SQL Server in
 * batches, testing each sample against an EventCondition, and queueing closed events in mEvents
 * until they are saved. Agregate runs one cycle. GetData reads the resume point, reloads the
 * auxiliary parameter ids (GetParameters), and runs one of GetBinaryData, GetAnalogData or
 * GetLocationData. GetParamValues then fills each queued event's location, distance, speed, fuel
 * and temperature, all inside one transaction. SaveEvents writes ready events in their own
 * transactions and drives the distance and work-time counters and fuel-usage messages through
 * IMsgManager. mLastPoint, mCurrEvent, mCurrEvents and the lazily built query strings persist
 * across cycles, so an event still open at the end of a batch continues in the next call.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using Torlafen.DataTypes;
using Torlafen.SrvTools;
using FentaTo;
using Torlafen.CliSrvComm;

namespace Torlafen.ASAgregation {

    /// <summary>
    /// Works on mConnection and mBaseName inherited from AgregMeasObj. One instance handles exactly
    /// one event condition (mCondition.ConditionID) on one parameter of one measure object.
    /// </summary>
    class EventAgregObj : AgregMeasObj {
        private ParamTypes mParamType;                                      //typ parametru na którym liczone maj¹ byæ zdarzenia
        private SystemAgregation mAggregationType;                          //typ agregacji
        private int mParamID = 0;                                           //id parametru na którym liczone maj¹ byæ zdarzenia
        private int mMeasObjIndex = 0;                                      //id obiektu na którym liczone maj¹ byæ zdarzenia
        private EventCondition mCondition = new EventCondition();           //warunki jakie musi spe³niaæ parametr, aby wystapi³o zdarzenie
        private EventObj mCurrEvent = new EventObj();                       //liczone aktualnie zdarzenie
        private CacheAreas mAreas = null;                                   //obszary
        /// <summary>
        /// Used only by GetLocationData for an In-area condition, where several areas can be open
        /// at once; each entry's FirstPoint.AreaId names its area and at most one entry exists per
        /// area id.
        /// </summary>
        private List<EventObj> mCurrEvents = new List<EventObj>();          //aktualnie liczone zdarzenia na obszarze
        private List<EventObj> mEvents = new List<EventObj>();              //wykryte zdarzenia do wys³ania
        private List<EventObj> mToFuelUsage = new List<EventObj>();         //zdarzenia, na podstawie których liczone bêdzie zu¿ycie paliwa
        /// <summary>
        /// Filled from saved events by GetAreaLastPoint and kept up to date by SkipMeasureForArea.
        /// Points not later than an area's entry do not open a new event for that area when the
        /// condition value is 0.
        /// </summary>
        private Dictionary<int, DateTime> mAreaLastPoint = new Dictionary<int, DateTime>(); //ostatnie punkty na obszarach (id obszaru, czas ostatniego punktu)
        private DateTime mStart = DateTime.MinValue;                        //od kiedy mo¿na sprawdzaæ zdarzenia                		
        private DateTime? mStop = null;                                     //do kiedy mo¿na sprawdzaæ zdarzenia 	
        /// <summary>
        /// Resume point. Every batch query asks only for rows after it, and each processed row
        /// moves it forward. It stays null until GetData first loads it from the database.
        /// </summary>
        private DateTime? mLastPoint = null;                                //ostatni sprawdzany punkt
        private CounterState mDistCnt = new CounterState();                 //licznik liczony od pierwszego zdarzenia	            
        private CounterState mWorkTimeCnt = new CounterState();             //licznik godzin pracy
        private int mPointsCnt = 500;                                       //ile pobieraæ za jednym razem wierszy z bazy danych
        private bool mIsBinary = false;                                     //czy obiekt dotyczy sygna³ów binarnych
        private bool mAgregEnd = false;                                     //czy agregacja zakoñczona
        private int mMinTime = 5;                                           //minimalny czas po³¹czenia binarnych zdarzeñ
        private decimal? mLastAnalogVal = null;                             //poprzednia wartoœæ analogowa (do koñczenia zdarzenia, gdy koniec danych)
        private double mLastLatitude = 0;                                   //poprzednie po³o¿enie (do koñczenia zdarzenia, gdy koniec danych)
        private double mLastLongitude = 0;                                  //poprzednie po³o¿enie (do koñczenia zdarzenia, gdy koniec danych)	
        private double mMinDistance = 0.1;                                  //minimalna odleg³oœæ (w km) pomiêdzy dwoma pomiarami, przy której uznaje siê, ¿e wystêpuje ruch 
        /// <summary>
        /// Besides marking what is already saved, it is the lower bound AddParamValue uses to prune
        /// the live-value buffer. It starts equal to the loaded mLastPoint.
        /// </summary>
        private DateTime? mSavedEventStop;                                  //Ostani koniec zdarzenia w bazie danych
        private ParametersInfo mOtherParams = new ParametersInfo();         //dodatkowe informacje o parametrach

        #region Query fields

        /// <summary>
        /// Each query field caches SQL built on first use by the matching Get...Query method; an
        /// empty string means it still needs to be built. Whoever changes an id or batch size
        /// embedded in a query must reset the matching field to "".
        /// </summary>
        private string mLastPointQuery = "";
        private string mAreaLastPointQuery = "";
        private string mAnalogQuery = "";
        private string mBinaryQuery = "";
        private string mParamsQuery = "";
        private string mDistanceQuery = "";
        private string mSpeedQuery = "";
        private string mLocationQuery = "";
        private string mLocationPrevQuery = "";
        private string mLocationNextQuery = "";
        private string mFuelQuery = "";
        private string mFuelPrevQuery = "";
        private string mFuelNextQuery = "";
        private string mFuelUsageQuery = "";
        private string mFuelUsagePrevQuery = "";
        private string mFuelUsageNextQuery = "";
        private string mAreaPointQuery = "";
        private string mAreaTagQuery = "";
        private string mCntSynchQuery = "";
        private string mCountDistanceQuery = "";
        private string mTempQuery = "";
        private string mTempPrevQuery = "";
        private string mTempNextQuery = "";
        /// <summary>
        /// Counts events written in the current Agregate call; it is reset at the start of each
        /// call and reported as AggCount by GetStatus.
        /// </summary>
        private int mEventSaved = 0;
        private int mEventsDiscard = 0;
        private int mEventMerged = 0;
        /// <summary>
        /// Created on the first Agregate call with mMinTime and kept for the object's lifetime, so
        /// any intervals it holds carry over between batches of GetBinaryData.
        /// </summary>
        private BinaryMerge mMerg = null;
        private IMsgManager mMsgManager = null;
        /// <summary>
        /// Static, so every instance in the process that works on the same database name shares one
        /// CacheAreas object and its refreshed area list.
        /// </summary>
        private static Dictionary<string, CacheAreas> mAreasColl = new Dictionary<string, CacheAreas>();

        /// <summary>
        /// Earliest time at which CanAggregate allows the next read when nothing else forces one.
        /// The data readers push it forward after each batch.
        /// </summary>
        private DateTime mNextTest = DateTime.Now;
        /// <summary>
        /// Added to DateTime.Now with AddMinutes when a batch comes back short. It grows by 10 for
        /// each consecutive short batch and is reset to 150 after a full one.
        /// </summary>
        private int mWaitPeriod = 150;                                      //opóŸnienie pobrania danych w sekundach

        /// <summary>
        /// Last discrete sample received through SetParam for this parameter; kept only so the next
        /// sample can be compared against it.
        /// </summary>
        private MOParamsDataChangeMsgPacket.ParamData mLastParamValue = null;
        /// <summary>
        /// Time of the last observed state flip; CanAggregate compares it with mLastPoint to
        /// trigger an early read for binary parameters.
        /// </summary>
        private DateTime? mLastParamChange = null;
        /// <summary>
        /// Keyed by parameter id, each list is in arrival order. The Get...FromBuff methods search
        /// it before querying the database for a value at an exact event time.
        /// </summary>
        private Dictionary<int, List<ParamValueBase>> mValues = new Dictionary<int, List<ParamValueBase>>(); // Wartoœci parametrów, które dosz³y od ostatniego odczytu
        /// <summary>
        /// Sum of the time spent opening readers in the nearest-value and counter queries. Agregate
        /// resets it at the start of each call, and DBExecuteTime exposes it.
        /// </summary>
        private TimeSpan mDBExecuteTime = TimeSpan.Zero;

        #endregion

        /// <summary>
        /// Passes a new EventObjIndex built for the same database name to the base class. All other
        /// setup happens through the properties.
        /// </summary>
        public EventAgregObj(string dbName) : base(dbName, new EventObjIndex(dbName)) { }

        /// <summary>
        /// Runs one cycle: read and enrich data, persist ready events, then flush at most one
        /// pending fuel-usage message. A failed read skips saving entirely, and a failed save skips
        /// the flush. Any exception is logged and reported as false. Returning true lets the caller
        /// schedule another cycle; events still open or not ready stay in memory for it.
        /// </summary>
        public override bool Agregate() {
            try {
                this.mDBExecuteTime = TimeSpan.Zero;
                mEventSaved = 0;
                if (mMerg == null) mMerg = new BinaryMerge(mMinTime);
                if (GetData()) {
                    if (!SaveEvents()) return false;
                    // A null argument selects the flush branch of SendExessFuel, which sends at
                    // most the oldest queued fuel-usage candidate.
                    SendExessFuel(null);
                }
                else return false;
            } 
            catch (Exception ex) {
                LogMgr.Log(LogMgr.LogLevel.Error, ex);
                return false;
            }
            // AgregateEnd is true only once mAgregEnd is set and every queued event has been
            // saved, so the condition is switched off only after nothing is left to write.
            if(AgregateEnd) TurnOffAgregation();
            return true;
        }

        /// <summary>
        /// Tells the caller whether a change to a parameter can affect this object: the main
        /// parameter, any auxiliary id learned by GetParameters, or any speed id. Until
        /// GetParameters has run, only mParamID matches because the auxiliary ids are still unset.
        /// </summary>
        public override bool UsingParameter(int idParameter) {
            if (idParameter == mParamID) return true;
            else if (mOtherParams.DistanceID.HasValue && mOtherParams.DistanceID.Value == idParameter) return true;
            else if (mOtherParams.FuelID.HasValue && mOtherParams.FuelID.Value == idParameter) return true;
            else if (mOtherParams.FuelUsageID.HasValue && mOtherParams.FuelUsageID.Value == idParameter) return true;
            else if (mOtherParams.IgnitionID.HasValue && mOtherParams.IgnitionID.Value == idParameter) return true;
            else if (mOtherParams.LocationID.HasValue && mOtherParams.LocationID.Value == idParameter) return true;
            else if (mOtherParams.MoveID.HasValue && mOtherParams.MoveID.Value == idParameter) return true;
            else if (mOtherParams.VoltageID.HasValue && mOtherParams.VoltageID.Value == idParameter) return true;
            else if (mOtherParams.TemperatureID.HasValue && mOtherParams.TemperatureID.Value == idParameter) return true;
            foreach (int id in mOtherParams.Speeds) 
                if (id == idParameter) return true;
            return false;
        }

        /// <summary>
        /// Matches on the event condition id, which is also the key under which events are saved
        /// and removed.
        /// </summary>
        public override bool HaveID(int idAggreg) {
            return mCondition.ConditionID == idAggreg;
        }

        /// <summary>
        /// Deletes this condition's stored events from the given time through the removeEvents
        /// procedure. Errors are logged and swallowed, so the caller gets no failure signal.
        /// In-memory state such as mLastPoint is not touched here.
        /// </summary>
        public override void FreeData(DateTime from, int idDBUser) {
            try {
                SqlCommand cmd = mConnection.CreateCommand();
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.CommandText = "[" + mBaseName + "].[dbo].removeEvents";
                cmd.Parameters.Add("@idEventCondition", System.Data.SqlDbType.Int).Value = this.mCondition.ConditionID;
                cmd.Parameters.Add("@delFrom", System.Data.SqlDbType.DateTime).Value = from;
                cmd.ExecuteNonQuery();
            } 
            catch (Exception ex) {
				LogMgr.Log(LogMgr.LogLevel.Error, ex);
			}
        }

        /// <summary>
        /// Builds a snapshot for monitoring. Missing nullable times appear as DateTime.MinValue
        /// through GetValueOrDefault, and Off reflects AgregateEnd, not the database flag.
        /// </summary>
        public override AggregObjSatus GetStatus() {
            AggregObjSatus status = new AggregObjSatus();
            status.BaseName = BaseName;   
            status.AggCount = mEventSaved;
			status.AggregID = mCondition.ConditionID;
			status.AggregType = AggregationModules.Event;
            status.LastRecordTime = mLastPoint.GetValueOrDefault();
            status.IdMeasureObject = mMeasObjIndex;
			status.IdParameter = mParamID;  
            status.StartTime = mStart;
            status.StopTime = mStop.GetValueOrDefault();
            status.Off = AgregateEnd;
            return status;
        }

        /// <summary>
        /// Only the analog, binary, distance and speed queries embed TOP mPointsCnt, so only those
        /// four caches are cleared. For example, changing from 500 to 1000 makes the next
        /// GetAnalogQuery rebuild with TOP 1000. Setting the same value keeps every cache.
        /// </summary>
        public void SetPointsCnt(int points) {
            if (mPointsCnt != points) {
                mPointsCnt = points;
                mAnalogQuery = "";
                mBinaryQuery = "";
                mDistanceQuery = "";
                mSpeedQuery = "";
            }            
        }

        /// <summary>
        /// Pending events always force a cycle so they get saved or enriched. A binary parameter
        /// also reads at once before its first read, or when SetParam saw a state flip newer than
        /// the last processed point. Otherwise the cycle waits for mNextTest. For example, a flip
        /// at 10:05 after mLastPoint 10:00 returns true even if mNextTest is hours away.
        /// </summary>
        public override bool CanAggregate() {
            if (mEvents.Count > 0) return true;
            else if (mIsBinary) {
                if (!this.mLastPoint.HasValue) return true;
                else if (mLastParamChange.HasValue && mLastParamChange.Value > mLastPoint.Value) return true;
                else return DateTime.Now > mNextTest;
            }
            else return DateTime.Now > mNextTest;
        }

        /// <summary>
        /// Discrete samples matter only for this object's own binary parameter and only record
        /// state changes. Samples of any other parameter go to the value buffer. Non-discrete
        /// samples of the main parameter itself are ignored, because GetAnalogData reads those from
        /// the database.
        /// </summary>
        public override void SetParam(DateTime time, MOParamsDataChangeMsgPacket.ParamData pd) {
            if (pd.GetParamType() == ParamTypes.Discrete) {                
                if (mParamID != pd.GetParamID()) return;
                if (!mIsBinary) return;
                if (mLastParamValue != null) {
                    // Only a flip of the boolean state updates the change time, so a stream of
                    // identical states does not keep forcing early reads.
                    if ((bool)mLastParamValue.GetParam(0) != (bool)pd.GetParam(0)) {
                        mLastParamValue = pd;
                        mLastParamChange = time;
                    }
                }
                else {
                    mLastParamValue = pd;
                    mLastParamChange = time;
                }
            }
            else if (mParamID != pd.GetParamID()) {
                this.AddParamValue(time, pd);                    
            }
        }

        /// <summary>
        /// Buffers fuel, fuel-usage and temperature samples as doubles and valid locations as
        /// coordinates under their parameter id. Every other type is dropped. The buffer lets
        /// GetParamValues fill event ends without a query when a sample at exactly the event time
        /// arrived live.
        /// </summary>
        private void AddParamValue(DateTime time, MOParamsDataChangeMsgPacket.ParamData pd) {
            ParamValueBase pv = null;
            switch (pd.GetParamType()) {
                case ParamTypes.Fuel:
                case ParamTypes.FuelUsage:
                case ParamTypes.Temperature:
                    {
                        pv = new DoubleValue();
                        ((DoubleValue)pv).Value = (double)pd.GetParam(0);
                        break;
                    }
                case ParamTypes.Location: {
                        // The location payload is read as a two-element double array whose
                        // elements go into the Location constructor in that order.
                        double[] arr = (double[])pd.GetParam(0);
                        Location loc = new Location(arr[0], arr[1]);
                        // Locations whose Correct flag is false are dropped before anything is
                        // created, so the buffer never holds an invalid position.
                        if (!loc.Correct) return;
                        pv = new LocationValue();
                        ((LocationValue)pv).Value = loc;
                        break;
                    }
                default: return;
            }

            int id = pd.GetParamID();
            List<ParamValueBase> values;
            if (!mValues.TryGetValue(id, out values)) {
                values = new List<ParamValueBase>();
                mValues.Add(id, values);
            }
            
            pv.Type = pd.GetParamType();
            pv.Time = time;

            values.Add(pv);

            // Trims from the head only, relying on arrival order being time order. It stops at the
            // first entry that is both not earlier than the last saved event stop and not older
            // than 1.5 days. For example, at 12:00 on a given day the age cutoff is 00:00 of the
            // previous day.
            while (values.Count > 0) {
                if ((mSavedEventStop != null && values[0].Time < mSavedEventStop.Value) || values[0].Time < DateTime.Now.AddDays(-1.5))
                    values.RemoveAt(0);
                else
                    break;
            }
        }

        /// <summary>
        /// Calls cutEventAgg with midnight of dt's date converted by ToUniversalTime, so for
        /// example any time on a given day becomes that day's start in UTC. Errors are only logged.
        /// </summary>
        public void CutAggregation(DateTime dt) {
            try {
                SqlCommand cmd = mConnection.CreateCommand();
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.CommandText = "[" + mBaseName + "].[dbo].cutEventAgg";
                cmd.Parameters.Add("@newStart", System.Data.SqlDbType.DateTime).Value = dt.Date.ToUniversalTime();
                cmd.ExecuteNonQuery();
            } 
            catch(Exception e) {
				LogMgr.Log(LogMgr.LogLevel.Error, e);
			}
        }

        /// <summary>
        /// Sets the stored off flag for this condition so the condition is marked finished in the
        /// database. The condition id is an int formatted straight into the statement. A failure is
        /// logged and does not change the result of Agregate.
        /// </summary>
        private void TurnOffAgregation() 
        {
            try {
                SqlCommand cmd = mConnection.CreateCommand();
                cmd.CommandText = String.Format("UPDATE [{0}].[dbo].EventConditions SET offFlag = 1 WHERE idEventCondition = {1}", mBaseName, mCondition.ConditionID);
                cmd.ExecuteNonQuery();
            } catch (Exception e) {
                LogMgr.Log(LogMgr.LogLevel.Error, e);
            }
        }

        /// <summary>
        /// Saves queued events in order and stops at the first one that is not Ready. A later event
        /// is therefore never written before an earlier one, and mSavedEventStop only moves
        /// forward. A failed save returns false and leaves that event and the ones after it queued
        /// for the next cycle.
        /// </summary>
        private bool SaveEvents() {
            for (int i = 0; i < mEvents.Count; i++) {
                EventObj evt = mEvents[i];                        
                if (!evt.Ready) {                    
                    break;
                }                
                if (!this.SaveEvent(evt)) return false;
                mEventSaved++;
                // Only distance and time aggregations keep running counters, so other types skip
                // the counter refresh and its synchronisation query.
                if (this.mAggregationType == SystemAgregation.Distance
                    || this.mAggregationType == SystemAgregation.Time) {
                    this.RefreshCounter(evt);
                }
                // Removing the entry and stepping i back keeps the loop at index 0, so each pass
                // handles the current head of the queue.
                mEvents.RemoveAt(i);
                i--;
                // Advancing this lets AddParamValue drop buffered values older than anything still
                // waiting to be saved.
                mSavedEventStop = evt.LastPoint.Time;
            }
            return true;
        }

        /// <summary>
        /// Writes the event row and its optional detail rows in one transaction, so an event is
        /// either stored whole or not at all. The new id comes back through the procedure's return
        /// value. A side table is written only when the matching value exists at either end. On
        /// commit st is nulled so the finally block does not roll back; any exception leaves st set
        /// and triggers the rollback.
        /// </summary>
        private bool SaveEvent(EventObj evt) {
            bool retVal = true;
            SqlTransaction st = null;
            try {
                st = mConnection.BeginTrans();
                // --- zapisywanie zdarzenia do tabeli Events ---
                SqlCommand cmd = mConnection.CreateCommand(st);
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.CommandText = "[" + mBaseName + "].[dbo].addEvent";
                // Added first so it sits at index 0, where the returned event id is read after
                // execution.
                cmd.Parameters.Add("@idEvent", System.Data.SqlDbType.Int).Direction = System.Data.ParameterDirection.ReturnValue;
                cmd.Parameters.Add("@idMeasureObject", System.Data.SqlDbType.Int).Value = mMeasObjIndex;
                cmd.Parameters.Add("@idEventCondition", System.Data.SqlDbType.Int).Value = mCondition.ConditionID;
                cmd.Parameters.Add("@start", System.Data.SqlDbType.DateTime).Value = evt.FirstPoint.Time;
                cmd.Parameters.Add("@stop", System.Data.SqlDbType.DateTime).Value = evt.LastPoint.Time;
                // Nullable values without a value are sent as SqlSingle.Null so the column stores
                // NULL rather than a default number.
                if(evt.MaxSpeed.HasValue) cmd.Parameters.Add("@maxSpeed", System.Data.SqlDbType.Real).Value = evt.MaxSpeed.Value;
                else cmd.Parameters.Add("@maxSpeed", System.Data.SqlDbType.Real).Value = System.Data.SqlTypes.SqlSingle.Null;
                if(evt.Distance.HasValue) cmd.Parameters.Add("@distance", System.Data.SqlDbType.Real).Value = evt.Distance.Value;
                else cmd.Parameters.Add("@distance", System.Data.SqlDbType.Real).Value = System.Data.SqlTypes.SqlSingle.Null;                
                cmd.Parameters.Add("@maxValue", System.Data.SqlDbType.Decimal).Value = evt.MaxValue;
                cmd.Parameters.Add("@avgValue", System.Data.SqlDbType.Decimal).Value = evt.AvgValue;  
                cmd.ExecuteNonQuery();
                evt.EventID = (int)cmd.Parameters[0].Value;       
                // --- zapisywane zdarzenia do tabeli Location ---
                if ((evt.FirstPoint.Latitude.HasValue && evt.FirstPoint.Longitude.HasValue)
                    || (evt.LastPoint.Latitude.HasValue && evt.LastPoint.Longitude.HasValue)) {
                    AddLocation(evt, st);
                }
		        // --- zapisywane zdarzenia do tabeli Fuel ---
                if (evt.FirstPoint.Fuel.HasValue || evt.LastPoint.Fuel.HasValue) {
                    AddFuel(evt, st);
                }
                // --- zapisywane zdarzenia do tabeli FuelUsage ---
                if (evt.FirstPoint.FuelUsage.HasValue || evt.LastPoint.FuelUsage.HasValue) {
                    AddFuelUsage(evt, st);
                }
                // --- zapisywane zdarzenia do tabeli Temperature ---
                if (evt.FirstPoint.Temperature.HasValue || evt.LastPoint.Temperature.HasValue) { 
                    AddTemperature(evt, st);
                }
                // --- zapisywane zdarzenia do tabeli Areas ---
                if (evt.FirstPoint.AreaId.HasValue || evt.LastPoint.AreaId.HasValue) {
                    AddAreas(evt, st);
                }
                
                st.Commit();
                st = null;
            } 
            catch (Exception ex) {
                LogMgr.Log(LogMgr.LogLevel.Error, ex);
                retVal = false;
            } 
            finally {
                if (st != null) st.Rollback();
            }
            // The excess-fuel check runs only after a successful commit, so a rolled-back event
            // never enters the fuel-usage queue.
            if (retVal) {
                //wysy³anie informacji o nadu¿yciu paliwa
                SendExessFuel(evt);
            }
            return retVal;
        }
        
        /// <summary>
        /// Inserts one EventsLocation row for the saved event, each end carrying coordinates plus
        /// time or all NULLs. LocationTime is filled only by GetNearestLocation, so coordinates
        /// matched at the exact event time are stored with a NULL time.
        /// </summary>
        private void AddLocation(EventObj evt, SqlTransaction trans) {
            SqlCommand cmd = mConnection.CreateCommand(trans);
            cmd.CommandText = "INSERT INTO [" + mBaseName + "].[dbo].EventsLocation(idEvent, latitudeStart, longitudeStart, locationStartTime, latitudeStop, longitudeStop, locationStopTime)" +
                              "VALUES(@idEvent, @latitudeStart, @longitudeStart, @locationStartTime, @latitudeStop, @longitudeStop, @locationStopTime)";
            cmd.Parameters.Add("@idEvent", System.Data.SqlDbType.Int).Value = evt.EventID;
            if (evt.FirstPoint.Latitude.HasValue && evt.FirstPoint.Longitude.HasValue) {
                cmd.Parameters.Add("@latitudeStart", System.Data.SqlDbType.Float).Value = evt.FirstPoint.Latitude.Value;
                cmd.Parameters.Add("@longitudeStart", System.Data.SqlDbType.Float).Value = evt.FirstPoint.Longitude.Value;
                if (evt.FirstPoint.LocationTime.HasValue) cmd.Parameters.Add("@locationStartTime", System.Data.SqlDbType.DateTime).Value = evt.FirstPoint.LocationTime.Value;
                else cmd.Parameters.Add("@locationStartTime", System.Data.SqlDbType.DateTime).Value = System.Data.SqlTypes.SqlDateTime.Null;
            } else {
                cmd.Parameters.Add("@latitudeStart", System.Data.SqlDbType.Float).Value = System.Data.SqlTypes.SqlDouble.Null;
                cmd.Parameters.Add("@longitudeStart", System.Data.SqlDbType.Float).Value = System.Data.SqlTypes.SqlDouble.Null;
                cmd.Parameters.Add("@locationStartTime", System.Data.SqlDbType.DateTime).Value = System.Data.SqlTypes.SqlDateTime.Null;
            }            
            if (evt.LastPoint.Latitude.HasValue && evt.LastPoint.Longitude.HasValue) {
                cmd.Parameters.Add("@latitudeStop", System.Data.SqlDbType.Float).Value = evt.LastPoint.Latitude.Value;
                cmd.Parameters.Add("@longitudeStop", System.Data.SqlDbType.Float).Value = evt.LastPoint.Longitude.Value;
                if (evt.LastPoint.LocationTime.HasValue) cmd.Parameters.Add("@locationStopTime", System.Data.SqlDbType.DateTime).Value = evt.LastPoint.LocationTime.Value;
                else cmd.Parameters.Add("@locationStopTime", System.Data.SqlDbType.DateTime).Value = System.Data.SqlTypes.SqlDateTime.Null;
            } else {
                cmd.Parameters.Add("@latitudeStop", System.Data.SqlDbType.Float).Value = System.Data.SqlTypes.SqlDouble.Null;
                cmd.Parameters.Add("@longitudeStop", System.Data.SqlDbType.Float).Value = System.Data.SqlTypes.SqlDouble.Null;
                cmd.Parameters.Add("@locationStopTime", System.Data.SqlDbType.DateTime).Value = System.Data.SqlTypes.SqlDateTime.Null;
            }
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Inserts one EventsParameters row for the fuel parameter, start and stop each with value
        /// and time or NULLs. FuelTime is set only by GetNearestFuel, so values taken at the exact
        /// event time keep a NULL time. FuelID must be set here, or reading FuelID.Value throws and
        /// SaveEvent rolls the whole event back.
        /// </summary>
        private void AddFuel(EventObj evt, SqlTransaction trans) {
            SqlCommand cmd = mConnection.CreateCommand(trans);
            cmd.CommandText = "INSERT INTO [" + mBaseName + "].[dbo].EventsParameters (idEvent, idParameter, valueStart, valueStartTime, valueStop, valueStopTime)" +
                              "VALUES(@idEvent, @idParameter, @valueStart, @valueStartTime, @valueStop, @valueStopTime)";
            cmd.Parameters.Add("@idEvent", System.Data.SqlDbType.Int).Value = evt.EventID;
            cmd.Parameters.Add("@idParameter", System.Data.SqlDbType.Int).Value = mOtherParams.FuelID.Value;

            if (evt.FirstPoint.Fuel.HasValue) {
                cmd.Parameters.Add("@valueStart", System.Data.SqlDbType.Float).Value = evt.FirstPoint.Fuel.Value;
                if (evt.FirstPoint.FuelTime.HasValue) cmd.Parameters.Add("@valueStartTime", System.Data.SqlDbType.DateTime).Value = evt.FirstPoint.FuelTime.Value;
                else cmd.Parameters.Add("@valueStartTime", System.Data.SqlDbType.DateTime).Value = System.Data.SqlTypes.SqlDateTime.Null;
            }
            else {
                cmd.Parameters.Add("@valueStart", System.Data.SqlDbType.Float).Value = System.Data.SqlTypes.SqlDouble.Null;
                cmd.Parameters.Add("@valueStartTime", System.Data.SqlDbType.DateTime).Value = System.Data.SqlTypes.SqlDateTime.Null;
            }
            if (evt.LastPoint.Fuel.HasValue) {
                cmd.Parameters.Add("@valueStop", System.Data.SqlDbType.Float).Value = evt.LastPoint.Fuel.Value;
                if (evt.LastPoint.FuelTime.HasValue) cmd.Parameters.Add("@valueStopTime", System.Data.SqlDbType.DateTime).Value = evt.LastPoint.FuelTime.Value;
                else cmd.Parameters.Add("@valueStopTime", System.Data.SqlDbType.DateTime).Value = System.Data.SqlTypes.SqlDateTime.Null;
            }
            else {
                cmd.Parameters.Add("@valueStop", System.Data.SqlDbType.Float).Value = System.Data.SqlTypes.SqlDouble.Null;
                cmd.Parameters.Add("@valueStopTime", System.Data.SqlDbType.DateTime).Value = System.Data.SqlTypes.SqlDateTime.Null;
            }
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Same row shape as AddFuel, keyed by FuelUsageID, using the fuel-usage values and their
        /// nearest-lookup times; FuelUsageID must have a value or the save rolls back.
        /// </summary>
        private void AddFuelUsage(EventObj evt, SqlTransaction trans) {
            SqlCommand cmd = mConnection.CreateCommand(trans);
            cmd.CommandText = "INSERT INTO [" + mBaseName + "].[dbo].EventsParameters(idEvent, idParameter, valueStart, valueStartTime, valueStop, valueStopTime)" +
                              "VALUES(@idEvent, @idParameter, @valueStart, @valueStartTime, @valueStop, @valueStopTime)";
            cmd.Parameters.Add("@idEvent", System.Data.SqlDbType.Int).Value = evt.EventID;
            cmd.Parameters.Add("@idParameter", System.Data.SqlDbType.Int).Value = mOtherParams.FuelUsageID.Value;

            if (evt.FirstPoint.FuelUsage.HasValue) {
                cmd.Parameters.Add("@valueStart", System.Data.SqlDbType.Float).Value = evt.FirstPoint.FuelUsage.Value;
                if (evt.FirstPoint.FuelUsageTime.HasValue) cmd.Parameters.Add("@valueStartTime", System.Data.SqlDbType.DateTime).Value = evt.FirstPoint.FuelUsageTime.Value;
                else cmd.Parameters.Add("@valueStartTime", System.Data.SqlDbType.DateTime).Value = System.Data.SqlTypes.SqlDateTime.Null;
            }
            else {
                cmd.Parameters.Add("@valueStart", System.Data.SqlDbType.Float).Value = System.Data.SqlTypes.SqlDouble.Null;
                cmd.Parameters.Add("@valueStartTime", System.Data.SqlDbType.DateTime).Value = System.Data.SqlTypes.SqlDateTime.Null;
            }
            if (evt.LastPoint.FuelUsage.HasValue) {
                cmd.Parameters.Add("@valueStop", System.Data.SqlDbType.Float).Value = evt.LastPoint.FuelUsage.Value;
                if (evt.LastPoint.FuelUsageTime.HasValue) cmd.Parameters.Add("@valueStopTime", System.Data.SqlDbType.DateTime).Value = evt.LastPoint.FuelUsageTime.Value;
                else cmd.Parameters.Add("@valueStopTime", System.Data.SqlDbType.DateTime).Value = System.Data.SqlTypes.SqlDateTime.Null;
            }
            else {
                cmd.Parameters.Add("@valueStop", System.Data.SqlDbType.Float).Value = System.Data.SqlTypes.SqlDouble.Null;
                cmd.Parameters.Add("@valueStopTime", System.Data.SqlDbType.DateTime).Value = System.Data.SqlTypes.SqlDateTime.Null;
            }
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Same row shape as AddFuel, keyed by TemperatureID and using TempTime, which only
        /// GetNearestTemp sets; TemperatureID must be set for the insert to succeed.
        /// </summary>
        private void AddTemperature(EventObj evt, SqlTransaction trans) {
            SqlCommand cmd = mConnection.CreateCommand(trans);
            cmd.CommandText = "INSERT INTO [" + mBaseName + "].[dbo].EventsParameters (idEvent, idParameter, valueStart, valueStartTime, valueStop, valueStopTime)" +
                              "VALUES(@idEvent, @idParameter, @valueStart, @valueStartTime, @valueStop, @valueStopTime)";
            cmd.Parameters.Add("@idEvent", System.Data.SqlDbType.Int).Value = evt.EventID;
            cmd.Parameters.Add("@idParameter", System.Data.SqlDbType.Int).Value = mOtherParams.TemperatureID.Value;

            if (evt.FirstPoint.Temperature.HasValue) {
                cmd.Parameters.Add("@valueStart", System.Data.SqlDbType.Float).Value = evt.FirstPoint.Temperature.Value;
                if (evt.FirstPoint.TempTime.HasValue) cmd.Parameters.Add("@valueStartTime", System.Data.SqlDbType.DateTime).Value = evt.FirstPoint.TempTime.Value;
                else cmd.Parameters.Add("@valueStartTime", System.Data.SqlDbType.DateTime).Value = System.Data.SqlTypes.SqlDateTime.Null;
            }
            else {
                cmd.Parameters.Add("@valueStart", System.Data.SqlDbType.Float).Value = System.Data.SqlTypes.SqlDouble.Null;
                cmd.Parameters.Add("@valueStartTime", System.Data.SqlDbType.DateTime).Value = System.Data.SqlTypes.SqlDateTime.Null;
            }
            if (evt.LastPoint.Temperature.HasValue) {
                cmd.Parameters.Add("@valueStop", System.Data.SqlDbType.Float).Value = evt.LastPoint.Temperature.Value;
                if (evt.LastPoint.TempTime.HasValue) cmd.Parameters.Add("@valueStopTime", System.Data.SqlDbType.DateTime).Value = evt.LastPoint.TempTime.Value;
                else cmd.Parameters.Add("@valueStopTime", System.Data.SqlDbType.DateTime).Value = System.Data.SqlTypes.SqlDateTime.Null;
            }
            else {
                cmd.Parameters.Add("@valueStop", System.Data.SqlDbType.Float).Value = System.Data.SqlTypes.SqlDouble.Null;
                cmd.Parameters.Add("@valueStopTime", System.Data.SqlDbType.DateTime).Value = System.Data.SqlTypes.SqlDateTime.Null;
            }
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Reuses one command and executes it up to twice: flag 1 with the start area, then flag 0
        /// with the stop area. For example, an event that starts and ends with area 7 writes (7, 1)
        /// and (7, 0). GetAreaLastPointQuery reads back only the flag 1 rows.
        /// </summary>
        private void AddAreas(EventObj evt, SqlTransaction trans) {
            SqlCommand cmd = mConnection.CreateCommand(trans);
            cmd.CommandType = System.Data.CommandType.StoredProcedure;
            cmd.CommandText = "[" + mBaseName + "].[dbo].addEventArea";
            cmd.Parameters.Add("@idEvent", System.Data.SqlDbType.Int).Value = evt.EventID;
            cmd.Parameters.Add("@flag", System.Data.SqlDbType.SmallInt).Value = 0;
            cmd.Parameters.Add("@idArea", System.Data.SqlDbType.Int).Value = 0;
            if (evt.FirstPoint.AreaId.HasValue) {
                cmd.Parameters["@flag"].Value = 1;
                cmd.Parameters["@idArea"].Value = evt.FirstPoint.AreaId.Value;
                cmd.ExecuteNonQuery();
            }
            if (evt.LastPoint.AreaId.HasValue) {
                cmd.Parameters["@flag"].Value = 0;
                cmd.Parameters["@idArea"].Value = evt.LastPoint.AreaId.Value;
                cmd.ExecuteNonQuery();
            }
        }


        /// <summary>
        /// Loads the next batch and enriches queued events. Location conditions first need the area
        /// cache: it is created or shared per database and refreshed, and with no areas the read is
        /// postponed two hours and reported as success. RefreshAreas commits its own transaction
        /// before this one opens. Every later step runs in one transaction, and any failing step
        /// rolls back and returns false.
        /// </summary>
        private bool GetData() {
            SqlTransaction st = null;
            try {
                if (mParamType == ParamTypes.Location) {
                    if (mAreas == null) {
                        if (!mAreasColl.TryGetValue(mBaseName, out mAreas)) {
                            mAreas = new CacheAreas(
                                mConnection.GetConnection(),
                                this.GetAreaSelString(),
                                this.GetAreaRefString());
                            mAreasColl.Add(mBaseName, mAreas);
                        }
                        // Areas are handed to the condition only when this instance first picks up
                        // the cache; the shared object itself is refreshed in place afterwards.
                        mCondition.Areas = mAreas;
                    }
                    if (!RefreshAreas()) {
                        return false;
                    }
                    if (mAreas.Items.Count == 0) {
                        mNextTest = DateTime.Now.AddHours(2);
                        return true;
                    }
                }
                st = mConnection.BeginTrans();
                // Loaded only on the first cycle; afterwards mLastPoint is advanced in memory by
                // the readers. A missing value or one before mStart becomes mStart, so reading
                // never starts before the configured start. mSavedEventStop starts at the same
                // point.
                if (!mLastPoint.HasValue) {
                    mLastPoint = GetLastPoint(st);
                    if (!mLastPoint.HasValue || mLastPoint.Value < mStart) mLastPoint = mStart;
                    this.mSavedEventStop = mLastPoint;
                }

                // --- ruchomy zbiór informacji o parametrach pomocniczych (o ile istniej¹) ---
                if (!GetParameters(st)) {
                    st.Rollback();
                    return false;
                }


                // --- parametry binarne ---
                if (mIsBinary) {
                    if (!GetBinaryData(st)) {
                        st.Rollback();
                        return false;
                    }
                }
                else {
                    // --- parametry analogowe ---
                    if (mParamType != ParamTypes.Location) {
                        if (!GetAnalogData(st)) {
                            st.Rollback();
                            return false;
                        }
                    }
                    else {
                        if (!GetLocationData(st)) {
                            st.Rollback();
                            return false;
                        }
                    }
                }

                // --- dodatkowe wartoœci charakteryzuj¹ce zdarzenie ---
                if (!GetParamValues(st)) {
                    st.Rollback();
                    return false;
                }

                st.Commit();
                st = null;
            } 
            catch(Exception e) {
                LogMgr.Log(LogMgr.LogLevel.Error, e);
                if (st != null) st.Rollback();
                return false;
            }
            return true;
        }

        /// <summary>
        /// For an In-area condition with value 0 the resume point comes from per-area history. Any
        /// other condition resumes at the latest stop among its saved events. MAX over no rows
        /// returns DBNull, which fails the DateTime test and gives null. An area failure throws so
        /// GetData rolls back.
        /// </summary>
        private DateTime? GetLastPoint(SqlTransaction trans) {
            if (this.mParamType == ParamTypes.Location 
                && this.mCondition.Sign == BoolSign.In 
                && this.mCondition.Value == 0) {
                DateTime? time;
                if(!this.GetAreaLastPoint(trans, out time)) throw new Exception("Can't get last point for area agregation");
                return time;
            } else {
                SqlCommand cmd = mConnection.CreateCommand(trans);
                cmd.CommandText = this.GetLastPointQuery();
                object obj = cmd.ExecuteScalar();
                if (obj != null && obj is DateTime) {
                    return (DateTime)obj;
                }
                else return null;
            }
        }

        /// <summary>
        /// Records each area's latest saved event stop, taken from start-area rows, and returns the
        /// earliest of them, but not earlier than two days before the latest. With no rows it
        /// returns mStart. For example, areas A at day 5 10:00 and B at day 1 08:00 give day 3
        /// 10:00. Points for A between day 3 and day 5 are then not reopened, because
        /// SkipMeasureForArea finds A's later entry.
        /// </summary>
        private bool GetAreaLastPoint(SqlTransaction trans, out DateTime? lastPoint) {
            lastPoint = null;
            bool retVal = true;
            DateTime maxTime = DateTime.MinValue;
            SqlDataReader dr = null;
            try {
                SqlCommand cmd = mConnection.CreateCommand(trans);
                cmd.CommandText = this.GetAreaLastPointQuery();
                dr = cmd.ExecuteReader();
                while (dr.Read()) {
                    int idArea = dr.GetInt32(0);
                    DateTime time = dr.GetDateTime(1);
                    mAreaLastPoint.Add(idArea, time);
                    if (lastPoint == null || lastPoint.Value > time) lastPoint = time;
                    if (maxTime < time) maxTime = time;
                }
                dr.Close();
                dr = null;
                // maxTime stays at DateTime.MinValue only when no row was read, which is the case
                // that falls back to mStart.
                DateTime lastPoint2 = (maxTime == DateTime.MinValue ? mStart : maxTime.AddDays(-2));
                if (lastPoint == null || lastPoint.Value < lastPoint2) lastPoint = lastPoint2;
            } 
            catch(Exception e) {
                LogMgr.Log(LogMgr.LogLevel.Error, e);
                retVal = false;
            } 
            finally {
                if (dr != null) dr.Close();
            }
            return retVal;
        }

        /// <summary>
        /// Reads up to mPointsCnt samples after mLastPoint in time order. Each sample is turned
        /// into a decimal and tested, optionally together with ignition. The test opens, extends or
        /// closes mCurrEvent, and a closed event moves to mEvents. An open event stays in
        /// mCurrEvent for the next batch. An unknown type or a sample earlier than the resume point
        /// aborts with false.
        /// </summary>
        private bool GetAnalogData(SqlTransaction trans) {
            bool retVal = true;
            if (mAgregEnd) return retVal;
            SqlDataReader dr = null;            
            DateTime time;
            decimal value = 0;
            DateTime? minTime = null;
            int cnt = 0;
            try {
                //definiowanie zapytania
                bool ignRead = (mAggregationType == SystemAgregation.Time || mAggregationType == SystemAgregation.Motohours);
                ignRead = ignRead && mOtherParams.IgnitionID.HasValue;
                // For distance aggregation on speed, a false condition must last three minutes
                // before the event closes, so short dips do not split a trip.
                bool moveRead = (mAggregationType == SystemAgregation.Distance && mParamType == ParamTypes.Speed);

                SqlCommand cmd = mConnection.CreateCommand(trans);
                cmd.CommandText = GetAnalogQuery(ignRead);
                // The parameter is bound only when GetAnalogQuery appends the matching @lastPoint
                // clause, which happens under the same condition.
                if (mLastPoint != null) cmd.Parameters.Add("@lastPoint", System.Data.SqlDbType.DateTime).Value = mLastPoint.Value;
                dr = cmd.ExecuteReader();
                while (dr.Read()) {
                    cnt++;
                    time = dr.GetDateTime(0);
                    // The query asks for later rows only, so an earlier row is treated as a data
                    // error. Returning false makes GetData roll back and leaves mLastPoint
                    // unchanged.
                    if (mLastPoint != null && time < mLastPoint.Value) {
                        LogMgr.Log(LogMgr.LogLevel.Warning, "Get previus point {0} for base {1} and condition {2}", time, mBaseName, mCondition.ConditionID);
                        retVal = false;
                        break;
                    }
                    // A sample past the configured stop ends processing. An open event is closed
                    // at the previous sample using its saved time and value. Its end flags are set
                    // so GetParamValues does not look those values up, and mAgregEnd blocks
                    // further reads.
                    if (mStop != null && time > mStop.Value) {
                        if (mCurrEvent.HaveStart) {
                            mCurrEvent.AddPoint(mLastPoint.Value, mLastAnalogVal.Value);
                            if (mParamType == ParamTypes.Speed && mOtherParams.Speeds.Count == 1) mCurrEvent.MaxSpeedEnd = true;
                            if (mParamType == ParamTypes.Fuel) mCurrEvent.FuelEnd = true;
                            if (mParamType == ParamTypes.FuelUsage) mCurrEvent.FuelUsageEnd = true;
                            if (mParamType == ParamTypes.Temperature) mCurrEvent.TempEnd = true;
                            mEvents.Add(mCurrEvent);
                            mCurrEvent = new EventObj();
                        }
                        mAgregEnd = true;
                        break;
                    }
                    // Parameter types stored as floats are converted to decimal, and satellite
                    // count and GSM level are read as 16-bit integers. Any other type sets retVal
                    // false and aborts the batch.
                    switch (mParamType) {
                        case ParamTypes.Fuel:
                        case ParamTypes.Speed:
                        case ParamTypes.Rotation:
                        case ParamTypes.Temperature:
                        case ParamTypes.Voltage:
                        case ParamTypes.Analog:
                        case ParamTypes.Pressure:
                        case ParamTypes.Humidity:
                        case ParamTypes.ElectricCurrent:
                        case ParamTypes.HDOP:
                        case ParamTypes.Flags:
                        case ParamTypes.FuelUsage: {
                                value = Convert.ToDecimal(dr.GetFloat(1));
                                break;
                            }
                        case ParamTypes.VisibleSatelites:
                        case ParamTypes.GSMLevel: {
                                value = Convert.ToDecimal(dr.GetInt16(1));
                                break;
                            }
                        default: {
                                retVal = false;
                                break;
                            }
                    }
                    if (!retVal) {
                        break;
                    }
                    // mCondition.State is read straight after, so CheckCondition is relied on to
                    // update it for this value.
                    mCondition.CheckCondition(value);
                    if (ignRead) {
                        // A sample with no covering ignition interval is skipped entirely. The
                        // continue also skips the update of mLastPoint and mLastAnalogVal at the
                        // end of the loop.
                        if(dr.IsDBNull(2)) {
                            continue;
                        }
                        // The event condition holds only when the value condition is met and
                        // ignition is on at that moment.
                        mCondition.State = mCondition.State && dr.GetBoolean(2);
                    }
                    //Check current condition
                    if (!mCurrEvent.HaveStart) {                        
                        if (this.mCondition.State) {
                            mCurrEvent.AddPoint(time, value);   
                            mCurrEvent.AgregValue(value);                         
                            if (mParamType == ParamTypes.Speed && mOtherParams.Speeds.Count == 1) mCurrEvent.AgregMaxSpeed(time, decimal.ToSingle(value));
                            if (mParamType == ParamTypes.Fuel) mCurrEvent.FirstPoint.Fuel = decimal.ToSingle(value);
                            if (mParamType == ParamTypes.FuelUsage) mCurrEvent.FirstPoint.FuelUsage = decimal.ToSingle(value);
                            if (mParamType == ParamTypes.Temperature) mCurrEvent.FirstPoint.Temperature = decimal.ToSingle(value);
                            minTime = null;
                        }
                    } else {
                        // A false sample normally closes the event, except in the speed grace
                        // window handled just below.
                        if (!mCondition.State) {
                            if (moveRead) {
                                // minTime holds the first false sample of the current run and is
                                // cleared whenever the condition is true again. For example, with
                                // minTime at 10:00 a false sample at 10:02 is folded into the
                                // event, and one at 10:03 (3.0 minutes) closes it.
                                if (minTime == null) minTime = time;
                                if((time - minTime.Value).TotalMinutes < 3) {
                                    mCurrEvent.AgregValue(value);
                                    if (mParamType == ParamTypes.Speed && mOtherParams.Speeds.Count == 1) mCurrEvent.AgregMaxSpeed(time, decimal.ToSingle(value));
                                }
                                else {
                                    // The event closes at the previous sample when that sample
                                    // lies after the start; otherwise the start was the previous
                                    // sample and the event closes at the current one. For example,
                                    // start 10:00, previous 10:05, current false at 10:06 closes
                                    // at 10:05.
                                    if (mLastPoint.Value > mCurrEvent.FirstPoint.Time) {
                                        mCurrEvent.AddPoint(mLastPoint.Value, mLastAnalogVal.Value);
                                        if (mParamType == ParamTypes.Speed && mOtherParams.Speeds.Count == 1) mCurrEvent.MaxSpeedEnd = true;
                                    } else {
                                        mCurrEvent.AddPoint(time, value);
                                        if (mParamType == ParamTypes.Speed && mOtherParams.Speeds.Count == 1) {
                                            mCurrEvent.AgregMaxSpeed(time, decimal.ToSingle(value));
                                            mCurrEvent.MaxSpeedEnd = true;
                                        }
                                    }                                    
                                }
                            } else {
                                // Without the grace window, the event closes on the first false
                                // sample, at the previous sample when possible. The end flags for
                                // the main parameter's own type are set because its values came
                                // from this loop.
                                if (mLastPoint.Value > mCurrEvent.FirstPoint.Time) {
                                    mCurrEvent.AddPoint(mLastPoint.Value, mLastAnalogVal.Value);
                                    if (mParamType == ParamTypes.Speed && mOtherParams.Speeds.Count == 1) mCurrEvent.MaxSpeedEnd = true;
                                    if (mParamType == ParamTypes.Fuel) mCurrEvent.FuelEnd = true;
                                    if (mParamType == ParamTypes.FuelUsage) mCurrEvent.FuelUsageEnd = true;
                                    if (mParamType == ParamTypes.Temperature) mCurrEvent.TempEnd = true;
                                } else {
                                    // The event started on the previous sample, so it closes here
                                    // with the current value. For fuel, fuel usage and temperature
                                    // that value is also stored as the end reading.
                                    mCurrEvent.AddPoint(time, value);
                                    if (mParamType == ParamTypes.Speed && mOtherParams.Speeds.Count == 1) {
                                        mCurrEvent.AgregMaxSpeed(time, decimal.ToSingle(value));
                                        mCurrEvent.MaxSpeedEnd = true;
                                    }
                                    if (mParamType == ParamTypes.Fuel) {
                                        mCurrEvent.LastPoint.Fuel = decimal.ToSingle(value);
                                        mCurrEvent.FuelEnd = true;
                                    }
                                    if (mParamType == ParamTypes.FuelUsage) {
                                        mCurrEvent.LastPoint.FuelUsage = decimal.ToSingle(value);
                                        mCurrEvent.FuelUsageEnd = true;
                                    }
                                    if (mParamType == ParamTypes.Temperature) {
                                        mCurrEvent.LastPoint.Temperature = decimal.ToSingle(value);
                                        mCurrEvent.TempEnd = true;
                                    }
                                }
                            }
                        } else {
                            // Condition still true: the value joins the event's aggregates and any
                            // pending grace window is cancelled.
                            mCurrEvent.AgregValue(value);
                            if (mParamType == ParamTypes.Speed && mOtherParams.Speeds.Count == 1) mCurrEvent.AgregMaxSpeed(time, decimal.ToSingle(value));
                            minTime = null;
                        }
                    }
                    // A non-null LastPoint marks the event as closed; it is queued and replaced
                    // with an empty one so the next true sample starts a new event.
                    if (mCurrEvent.LastPoint != null) {
                        this.mEvents.Add(this.mCurrEvent);
                        this.mCurrEvent = new EventObj();
                        minTime = null;
                    }
                    // Updated only for samples that reached this point. These become the fallback
                    // close point for the stop-time and grace-window paths.
                    mLastPoint = time;
                    mLastAnalogVal = value;
                }
                // A short batch means the data is caught up, so the next read is pushed further
                // out: mWaitPeriod 150 becomes 160 and the next test is 160 minutes ahead. A full
                // batch resets it to 150 and checks again in 10 minutes.
                if (cnt < mPointsCnt) {                    
                    this.mWaitPeriod += 10;
                    this.mNextTest = DateTime.Now.AddMinutes(this.mWaitPeriod);
                }else {
                    this.mWaitPeriod = 150;
                    this.mNextTest = DateTime.Now.AddMinutes(10);
                }
            } 
            catch(Exception ex) {
				LogMgr.Log(LogMgr.LogLevel.Error, ex);
                retVal = false;
            } 
            finally {
                if (dr != null) dr.Close();
            }
            return retVal;
        }

        /// <summary>
        /// Handles location conditions. In tracks one open event per area the point lies in, using
        /// mCurrEvents. Nin tracks a single event in mCurrEvent from mCondition.State. When the
        /// measure object has no distance parameter, distance is accumulated from the fixes inline,
        /// and each closed event is marked finished for distance.
        /// </summary>
        private bool GetLocationData(SqlTransaction trans) {

            bool retVal = true;
            if (mAgregEnd) return retVal;
            // Only In and Nin are valid for location; any other sign is logged and fails the cycle
            // before any query runs.
            if (mCondition.Sign != BoolSign.In && mCondition.Sign != BoolSign.Nin) {
                LogMgr.Log(LogMgr.LogLevel.Error, "EventAgregation: Wrong condition parameters for location agregate");
                return false;
            }
            SqlDataReader dr = null;            
            double latitude = 0;
            double longitude = 0;
            List<int> toRemoveArea = new List<int>();
            int cnt = 0;
            try {
                SqlCommand cmd = mConnection.CreateCommand(trans);
                // With a location main parameter, the analog query selects time, latitude and
                // longitude and drops rows with coordinates above 360.
                cmd.CommandText = GetAnalogQuery(false);
                if (mLastPoint != null) cmd.Parameters.Add("@lastPoint", System.Data.SqlDbType.DateTime).Value = mLastPoint.Value;
                dr = cmd.ExecuteReader();
                while (dr.Read()) {
                    cnt++;
                    DateTime time = dr.GetDateTime(0);
                    if (mLastPoint != null && time < mLastPoint.Value) {
                        LogMgr.Log(LogMgr.LogLevel.Warning, "Get previus point {0} for base {1} and condition {2}", time, mBaseName, mCondition.ConditionID);
                        retVal = false;
                        break;
                    }
                    // Past the stop time, every open area event and the single event are closed at
                    // the last processed fix, and mCurrEvents is emptied. mAgregEnd then ends all
                    // further reading.
                    if (mStop != null && time > mStop.Value) {
                        foreach (EventObj evt in mCurrEvents) {
                            if (evt.HaveStart) {
                                // When a distance parameter exists, distance is left for
                                // GetDistance, so DistanceEnd is not set here.
                                if (!this.mOtherParams.DistanceID.HasValue) {
                                    evt.AgregDistance(mLastPoint.Value, mLastLatitude, mLastLongitude);
                                    evt.DistanceEnd = true;
                                }

                                evt.AddPoint(mLastPoint.Value, mLastLatitude, mLastLongitude);
                                evt.LocationEnd = true;
                                mEvents.Add(evt);
                            }
                        }                     
                        mCurrEvents.Clear();

                        if (mCurrEvent.HaveStart) {
                            if (!this.mOtherParams.DistanceID.HasValue) {
                                mCurrEvent.AgregDistance(mLastPoint.Value, mLastLatitude, mLastLongitude);
                                mCurrEvent.DistanceEnd = true;
                            }

                            mCurrEvent.AddPoint(mLastPoint.Value, mLastLatitude, mLastLongitude);
                            mCurrEvent.LocationEnd = true;
                            mEvents.Add(mCurrEvent);
                            mCurrEvent = new EventObj();
                        }
                        
                        mAgregEnd = true;
                        break;
                    }
                    latitude = dr.GetDouble(1);
                    longitude = dr.GetDouble(2);
                    //sprawdzanie warunków
                    List<int> ids = this.mCondition.CheckCondition(latitude, longitude);
                    // First pass: an open area event ends when its area is no longer in ids or it
                    // has been open more than 86400 seconds. For example, an event started at
                    // 08:00 and a point at 08:00:01 the next day gives 86401 s and closes it. The
                    // second pass then reopens that area at the same point, so long stays split
                    // into events of at most a day.
                    if (mCondition.Sign == BoolSign.In) {
                        toRemoveArea.Clear();                        
                        for(int i=0; i<mCurrEvents.Count; i++){
                            EventObj evt = mCurrEvents[i];
                            bool added = false;
                            foreach (int id in ids) {
                                if (id == evt.FirstPoint.AreaId.Value) {
                                    if ((time - evt.FirstPoint.Time).TotalSeconds > 86400) {
                                        added = false;
                                        toRemoveArea.Add(id);
                                    } else added = true;
                                    break;
                                }
                            }
                            if (added) {
                                if (!this.mOtherParams.DistanceID.HasValue) evt.AgregDistance(time, latitude, longitude);
                            }
                            else {
                                if (!this.mOtherParams.DistanceID.HasValue) {
                                    evt.AgregDistance(time, latitude, longitude);
                                    evt.DistanceEnd = true;
                                }

                                // The closing point is the first fix outside the area, or the fix
                                // that crossed the one-day limit. It carries the starting area id
                                // so AddAreas writes the matching leave row.
                                EventPoint point = evt.AddPoint(time, latitude, longitude);
                                point.AreaId = evt.FirstPoint.AreaId;
                                evt.LocationEnd = true;

                                mEvents.Add(evt);
                                mCurrEvents.RemoveAt(i);
                                i--;
                            }
                        }
                        // Second pass: any area in ids without an open event gets a new event
                        // starting at this fix and tagged with that area. For condition value 0,
                        // points not later than the area's recorded last point are skipped.
                        foreach(int id in ids) {
                            // SkipMeasureForArea also stamps the area with this time when it does
                            // not skip, so the stamp advances for every accepted point inside the
                            // area.
                            if (this.mCondition.Value == 0 && this.SkipMeasureForArea(id, time)) continue;
                            bool found = false;
                            foreach (EventObj evt in mCurrEvents) {
                                if (id == evt.FirstPoint.AreaId) {
                                    found = true;
                                    break;
                                }
                            }
                            if (!found) {
                                EventObj evt = new EventObj();

                                EventPoint point = evt.AddPoint(time, latitude, longitude);
                                point.AreaId = id;

                                if (!this.mOtherParams.DistanceID.HasValue) evt.AgregDistance(time, latitude, longitude);

                                this.mCurrEvents.Add(evt);
                            }
                        }
                    } else if (mCondition.Sign == BoolSign.Nin) {                        
                        // Nin uses the single mCurrEvent. A non-zero condition value is written as
                        // the area id on the start and stop points so AddAreas records it.
                        if (!mCurrEvent.HaveStart) {
                            if (this.mCondition.State) {
                                if (!this.mOtherParams.DistanceID.HasValue) mCurrEvent.AgregDistance(time, latitude, longitude);

                                EventPoint point = mCurrEvent.AddPoint(time, latitude, longitude);
                                if (this.mCondition.Value != 0) point.AreaId = Convert.ToInt32(this.mCondition.Value);
                            }
                        } else {
                            if (!this.mCondition.State) {
                                if (!this.mOtherParams.DistanceID.HasValue) {
                                    mCurrEvent.AgregDistance(time, latitude, longitude);
                                    mCurrEvent.DistanceEnd = true;
                                }

                                EventPoint point = mCurrEvent.AddPoint(time, latitude, longitude);
                                if (this.mCondition.Value != 0) point.AreaId = Convert.ToInt32(this.mCondition.Value);
                                mCurrEvent.LocationEnd = true;
                            } else {
                                if (!this.mOtherParams.DistanceID.HasValue) {
                                    mCurrEvent.AgregDistance(time, latitude, longitude);
                                }
                            }
                        }
                        // Closed Nin event: queue it and start fresh, like the analog path.
                        if (mCurrEvent.LastPoint != null) {
                            this.mEvents.Add(this.mCurrEvent);
                            this.mCurrEvent = new EventObj();
                        }
                    }
                    mLastPoint = time;
                    mLastLatitude = latitude;
                    mLastLongitude = longitude;
                }
                // Scheduling follows the analog rule but checks again after 5 minutes on a full
                // batch. It is skipped once the stop time is reached.
                if (!mAgregEnd) {
                    if (cnt < mPointsCnt) {
                        this.mWaitPeriod += 10;
                        this.mNextTest = DateTime.Now.AddMinutes(this.mWaitPeriod);
                    } else {
                        this.mWaitPeriod = 150;
                        this.mNextTest = DateTime.Now.AddMinutes(5);
                    }
                }

                // When nothing is open or queued, every point up to mLastPoint is settled. The
                // time is announced to aggregation modules as an AreaAggTime message.
                if (this.mMsgManager != null 
                    && this.mLastPoint != null 
                    && this.mEvents.Count == 0 
                    && !this.mCurrEvent.HaveStart 
                    && this.mCurrEvents.Count == 0) {

                    AreaAggTime aagt = new AreaAggTime();
                    aagt.DBName = this.mBaseName;
                    aagt.IdParameter = this.mParamID;
                    aagt.Time = this.mLastPoint.Value;
                    this.mMsgManager.SendToModuleType(ModuleType.Agregation, Msg.AreaAggTime, aagt);
                }
            } catch(Exception ex) {
                LogMgr.Log(LogMgr.LogLevel.Error, ex);
                retVal = false;
            } finally {
                if (dr != null) dr.Close();
            }
            return retVal;
        }

        /// <summary>
        /// Returns true when the point is not later than the time recorded for the area, otherwise
        /// records the point's time. For example, with 10:00 recorded, 09:59 is skipped and 10:01
        /// is accepted and becomes the new record.
        /// </summary>
        private bool SkipMeasureForArea(int idArea, DateTime time) {            
            DateTime lastCheck;
            if (this.mAreaLastPoint.TryGetValue(idArea, out lastCheck)) {
                if (lastCheck >= time) return true;
                else {
                    this.mAreaLastPoint[idArea] = time;
                    return false;
                }
            } else {
                this.mAreaLastPoint.Add(idArea, time);
                return false;
            }
        }

        /// <summary>
        /// Refreshes the shared area cache from its change log, then reloads polygon points for
        /// areas marked changed that are not archived. Changed is cleared after each reload so
        /// later cycles skip the area. Cache exceptions log their inner exception. Any failure
        /// returns false, which makes GetData stop before reading samples.
        /// </summary>
        private bool RefreshAreas() {
            bool retVal = true;
            SqlDataReader dr = null;
            SqlTransaction trans = null;
            try {
                mAreas.SetConnection(mConnection.GetConnection());
                mAreas.Refresh(CacheRefreshType.Logs);
                trans = mConnection.BeginTrans();
                SqlCommand cmd = mConnection.CreateCommand(trans);
                cmd.CommandText = this.GetAreaPointQuery();
                // One command serves every area; only the @idArea value is rebound per loop pass.
                cmd.Parameters.Add("@idArea", System.Data.SqlDbType.Int).Value = 0;

                foreach (ClientArea area in mAreas.Items) {
                    if (!area.Changed || area.Archived) continue;
                    area.Points.Clear();
                    cmd.Parameters["@idArea"].Value = area.Index;
                    // Points are replaced wholesale and added in idPoint order, each with lon read
                    // into Longitude and lat into Latitude.
                    dr = cmd.ExecuteReader();
                    AreaPoint point;
                    while (dr.Read()) {
                        point = new AreaPoint();
                        point.Longitude = dr.GetDouble(0);
                        point.Latitude = dr.GetDouble(1);
                        area.Points.Add(point);
                    }
                    // The reader is closed before the next area because SqlClient allows one open
                    // reader per connection by default.
                    dr.Close();
                    dr = null;

                    area.Changed = false;
                }

                trans.Commit();
                trans = null;
            } 
            catch (CacheInitException ciex) {
                LogMgr.Log(LogMgr.LogLevel.Error, ciex.InnerException);
                retVal = false;
            } 
            catch (CacheRefreshException crex) {
                LogMgr.Log(LogMgr.LogLevel.Error, crex.InnerException);
                retVal = false;
            } 
            catch(Exception ex) {
                LogMgr.Log(LogMgr.LogLevel.Error, ex);
                retVal = false;
            } 
            finally {
                if (dr != null) dr.Close();
                if (trans != null) trans.Rollback();
            }
            return retVal;
        }

        /// <summary>
        /// Reads binary intervals (start, stop, state) whose stop is after mLastPoint, in start
        /// order, and passes each through mMerg. Merge may hand back a finished interval in
        /// lastVal, or null while it holds the data. Every finished interval that meets the
        /// condition becomes one complete event with start and stop points, so binary events never
        /// stay open in mCurrEvent.
        /// </summary>
        private bool GetBinaryData(SqlTransaction trans) {

            bool retVal = true;
            if (mAgregEnd) return retVal;

            SqlDataReader dr = null;
            
            try {
                SqlCommand cmd = mConnection.CreateCommand(trans);
                cmd.CommandText = this.GetBinaryQuery();
                if (this.mLastPoint != null) {                    
                    cmd.Parameters.Add("@lastPoint", System.Data.SqlDbType.DateTime).Value = mLastPoint.Value;
                }

                bool merged = false;
                ValueBinary lastVal = null;
                dr = cmd.ExecuteReader();
                while (dr.Read()) {
                    ValueBinary vb = new ValueBinary();
                    vb.Start = dr.GetDateTime(0);
                    vb.Stop = dr.GetDateTime(1);
                    vb.State = dr.GetBoolean(2);
                    lastVal = this.mMerg.Merge(vb, ref merged);
                    if (merged) this.mEventMerged++;
                    //sprawdzanie warunków
                    if (lastVal != null && mCondition.CheckCondition(lastVal.State)) {                        
                        // The start is clamped to mStart and such an event is marked Cutted. For
                        // example, an interval 07:00–09:00 with mStart 08:00 is saved as
                        // 08:00–09:00.
                        if (lastVal.Start > mStart) {
                            mCurrEvent.AddPoint(lastVal.Start, Convert.ToDecimal(vb.State));
                            mCurrEvent.AgregValue(Convert.ToDecimal(lastVal.State));
                        }
                        else {
                            mCurrEvent.AddPoint(mStart, Convert.ToDecimal(vb.State));
                            mCurrEvent.AgregValue(Convert.ToDecimal(lastVal.State));
                            mCurrEvent.Cutted = true;
                        }
                        // An interval reaching past mStop is cut at mStop and ends the aggregation
                        // after this row.
                        if (mStop != null && lastVal.Stop >= mStop.Value) {
                            mCurrEvent.AddPoint(mStop.Value, Convert.ToDecimal(vb.State));
                            mCurrEvent.Cutted = true;
                            mAgregEnd = true;
                        } else {
                            mCurrEvent.AddPoint(lastVal.Stop, Convert.ToDecimal(vb.State));
                        }
                        mEvents.Add(mCurrEvent);
                        mCurrEvent = new EventObj();
                    }
                    // The resume point follows the raw row, not the merged interval, so the next
                    // query continues after the last interval read while mMerg keeps whatever it
                    // still holds.
                    mLastPoint = vb.Stop;
                    // An interval starting at or after mStop ends aggregation even when it
                    // produced no event.
                    if (mStop != null && vb.Start >= mStop.Value) {
                        mAgregEnd = true;
                    }
                    if (mAgregEnd) {
                        break;
                    }
                }
            } 
            catch(Exception e) {
                LogMgr.Log(LogMgr.LogLevel.Error, e);
                retVal = false;
            } 
            finally {
                if (dr != null) dr.Close();
            }
            // The next read is scheduled whatever the outcome. When mMerg.Count is above 1 it
            // comes after 5 minutes, otherwise after 2 hours; CanAggregate can still trigger an
            // earlier read after a state flip reported through SetParam.
            if (mMerg.Count > 1) this.mNextTest = DateTime.Now.AddMinutes(5);
            else this.mNextTest = DateTime.Now.AddHours(2);
            return retVal;
        }

        /// <summary>
        /// For each queued event and each auxiliary value, the value is looked up when the measure
        /// object has that parameter, the event does not yet have it, and the main parameter does
        /// not already provide it. When the parameter is absent the matching End flag is set at
        /// once. Any failed lookup returns false, which rolls back the whole GetData transaction.
        /// SaveEvents stops at the first event that is not Ready.
        /// </summary>
        private bool GetParamValues(SqlTransaction trans) {
            if (this.mEvents.Count == 0) return true;
            foreach (EventObj evt in mEvents) {
                if (this.mOtherParams.LocationID.HasValue) {
                    // Events from a location condition already carry their coordinates from
                    // GetLocationData.
                    if (!evt.LocationEnd && mParamType != ParamTypes.Location) {
                        if (!this.GetLocation(evt, trans)) return false;
                    }
                } else evt.LocationEnd = true;
                // Distance can come from a distance counter or from GPS fixes. For a location
                // condition it is looked up only when a counter exists, since GPS distance was
                // accumulated inline.
                if (this.mOtherParams.DistanceID.HasValue || this.mOtherParams.LocationID.HasValue) {
                    if (!evt.DistanceEnd
                        && (mParamType != ParamTypes.Location 
                            || (this.mOtherParams.DistanceID.HasValue && mParamType == ParamTypes.Location)) ) {
                        if (!this.GetDistance(evt, trans)) return false;
                    }
                } else evt.DistanceEnd = true;
                if (this.mOtherParams.Speeds.Count > 0) {
                    // With the speed main parameter and a single speed id, the maximum was tracked
                    // inline; with several speed ids it is queried across all of them.
                    if (!evt.MaxSpeedEnd && (mParamType != ParamTypes.Speed || (mParamType == ParamTypes.Speed && this.mOtherParams.Speeds.Count > 1))) {
                        if (!this.GetMaxSpeed(evt, trans)) return false;
                    }
                } else evt.MaxSpeedEnd = true;
                if (this.mOtherParams.FuelID.HasValue) {
                    if (!evt.FuelEnd && mParamType != ParamTypes.Fuel) {
                        if (!this.GetFuel(evt, trans)) return false;
                    }
                } else evt.FuelEnd = true;
                if (this.mOtherParams.FuelUsageID.HasValue) {
                    if (!evt.FuelUsageEnd && mParamType != ParamTypes.FuelUsage) {
                        if (!this.GetFuelUsage(evt, trans)) return false;
                    }
                } else evt.FuelUsageEnd = true;
                if (this.mOtherParams.TemperatureID.HasValue) {
                    if (!evt.TempEnd && mParamType != ParamTypes.Temperature) {
                        if (!this.GetTemperature(evt, trans)) return false;
                    }
                } else evt.TempEnd = true;
            }
            return true;
        }

        /// <summary>
        /// Reloads every parameter of the measure object and records one id per auxiliary type. A
        /// changed id clears the cached queries that embed the old one. Only SqlException is caught
        /// here; any other exception reaches GetData's handler.
        /// </summary>
        private bool GetParameters(SqlTransaction trans) {
            bool retVal = true;
            SqlDataReader dr = null;
            try {
                SqlCommand cmd = mConnection.CreateCommand(trans);
                cmd.CommandText = this.GetParamsQuery();
                int numSpeed = 0;
                SensorTypes sensorType = SensorTypes.GPS;
                dr = cmd.ExecuteReader();
                while (dr.Read()) {
                    int id = dr.GetInt32(0);
                    ParamTypes pt = (ParamTypes)dr.GetInt32(1);
                    // A NULL sensor type counts as GPS; only the distance entry uses it, to set
                    // IsCAN.
                    if (!dr.IsDBNull(2)) sensorType = (SensorTypes)dr.GetInt32(2);                    
                    else sensorType = SensorTypes.GPS;
                    switch (pt) {
                        case ParamTypes.FuelUsage: {
                                if (this.mOtherParams.FuelUsageID != null && this.mOtherParams.FuelUsageID.Value != id) {
                                    this.mFuelUsageQuery = "";
                                    this.mFuelUsageNextQuery = "";
                                    this.mFuelUsagePrevQuery = "";
                                }
                                this.mOtherParams.FuelUsageID = id;
                                break;
                            }
                        case ParamTypes.Distance: {
                                if (this.mOtherParams.DistanceID != null && this.mOtherParams.DistanceID.Value != id) this.mDistanceQuery = "";
                                this.mOtherParams.DistanceID = id;
                                // IsCAN is passed to AgregDistance with every counter reading.
                                this.mOtherParams.IsCAN = (sensorType == SensorTypes.CAN);
                                break;
                            }
                        case ParamTypes.Discrete: {
                                // The ignition id is embedded in the analog query's join, so a new
                                // ignition id forces that query to be rebuilt.
                                if (this.mOtherParams.IgnitionID != null && this.mOtherParams.IgnitionID.Value != id) this.mAnalogQuery = "";
                                this.mOtherParams.IgnitionID = id;
                                break;
                            }
                        case ParamTypes.Fuel: {
                                // numSpeed counts Fuel rows in this pass. FuelID is assigned only
                                // on the first one, and a Fuel row whose id differs from the
                                // stored FuelID clears the cached fuel queries and FuelID.
                                numSpeed++;
                                if (this.mOtherParams.FuelID != null && this.mOtherParams.FuelID.Value != id) {
                                    this.mFuelQuery = "";
                                    this.mFuelNextQuery = "";
                                    this.mFuelPrevQuery = "";
                                    this.mOtherParams.FuelID = null;
                                }
                                if (numSpeed == 1) this.mOtherParams.FuelID = id;
                                break;
                            }
                        case ParamTypes.Speed: {
                                // Speed ids are only added, never removed. A new id clears the
                                // speed query so its IN list is rebuilt.
                                if (!this.mOtherParams.Speeds.Contains(id)) {
                                    this.mSpeedQuery = "";
                                    this.mOtherParams.Speeds.Add(id);
                                }
                                break;
                            }
                        case ParamTypes.Location: {
                                if (this.mOtherParams.LocationID != null && this.mOtherParams.LocationID.Value != id) {
                                    this.mLocationQuery = "";
                                    this.mLocationNextQuery = "";
                                    this.mLocationPrevQuery = "";
                                }
                                this.mOtherParams.LocationID = id;
                                break;
                            }
                        case ParamTypes.Temperature: {
                                if (this.mOtherParams.TemperatureID != null && this.mOtherParams.TemperatureID.Value != id) {
                                    this.mTempQuery = "";
                                    this.mTempNextQuery = "";
                                    this.mTempPrevQuery = "";
                                }
                                this.mOtherParams.TemperatureID = id;
                                break;
                            }
                    }
                }
            }
            catch (SqlException ex) {
                LogMgr.Log(LogMgr.LogLevel.Error, ex);
                retVal = false;
            }
            finally {
                if (dr != null) dr.Close();
            }
            return retVal;
        }

        /// <summary>
        /// Accumulates distance for one event between its last accumulated time (or start) and its
        /// stop, at most mPointsCnt rows per call. It uses counter readings when a distance
        /// parameter exists, otherwise GPS fixes. Rows before LastDistance are ignored so a
        /// repeated range is not counted twice. The event is finished once LastDistance reaches the
        /// event's stop time.
        /// </summary>
        private bool GetDistance(EventObj evt, SqlTransaction trans) {
            bool retVal = true;
            SqlDataReader dr = null;
			try {
                bool byGPS;
                int tmpCnt = 0;
                //czy obliczaæ odleg³oœæ na podstawie licznika czy GPS
                byGPS = !mOtherParams.DistanceID.HasValue;
                // After two empty counter attempts the code switches to GPS when a location
                // parameter exists, clearing the shared cached query so it is rebuilt for fixes.
                // Without one, distance is given up.
                if (mOtherParams.DistanceID.HasValue && evt.DistanceTryCnt >= 2) {
                    if (mOtherParams.LocationID.HasValue) {
                        mDistanceQuery = "";
                        byGPS = true;
                    }
                    else {
                        evt.DistanceEnd = true;
                        return true;
                    }
                }
                SqlCommand cmd = mConnection.CreateCommand(trans);
                cmd.CommandText = this.GetDistanceQuery(byGPS);
                if (evt.LastDistance != null) cmd.Parameters.Add("@czasStart", System.Data.SqlDbType.DateTime).Value = evt.LastDistance.Value;
                else cmd.Parameters.Add("@czasStart", System.Data.SqlDbType.DateTime).Value = evt.FirstPoint.Time;
                cmd.Parameters.Add("@czasStop", System.Data.SqlDbType.DateTime).Value = evt.LastPoint.Time;
                dr = cmd.ExecuteReader();
                DateTime time;
                while (dr.Read()) {
                    time = dr.GetDateTime(0);
                    if (mOtherParams.DistanceID.HasValue && !byGPS) {
                        float distVal = dr.GetFloat(1);
                        if (evt.LastDistance == null || evt.LastDistance.Value <= time) evt.AgregDistance(time, distVal, mOtherParams.IsCAN);                                
                    }
                    else if (mOtherParams.LocationID.HasValue) {
                        double latitude = dr.GetDouble(1);
                        double longitude = dr.GetDouble(2);
                        if (evt.LastDistance == null || evt.LastDistance.Value <= time) evt.AgregDistance(time, latitude, longitude);
                    }
                    tmpCnt++;
                }
                if (evt.LastDistance != null && evt.LastDistance.Value == evt.LastPoint.Time) {
                    evt.DistanceEnd = true;
                } else {
                    // Only an empty read counts as a failed try, and four end the lookup. For
                    // example, counter tries 0 and 1 come back empty, tries 2 and 3 fall back to
                    // GPS, and if those are empty too the count reaches 4.
                    if (tmpCnt == 0) {
                        evt.DistanceTryCnt++;
                        if (evt.DistanceTryCnt >= 4) evt.DistanceEnd = true;
                    }
                }
                // The GPS query was cached in the same field, so it is cleared again to let the
                // next counter-based call rebuild the counter query.
                if(byGPS && mOtherParams.DistanceID.HasValue) mDistanceQuery = "";
            } catch (Exception e) {
                LogMgr.Log(LogMgr.LogLevel.Error, e);
                retVal = false;
            } finally {
                if (dr != null) dr.Close();
            }
            return retVal;
        }

        /// <summary>
        /// Same incremental pattern as GetDistance over all speed parameters: readings between the
        /// last checked time (or start) and the stop are fed to AgregMaxSpeed. It is finished when
        /// LastMaxSpeed reaches the stop or after two empty reads.
        /// </summary>
        private bool GetMaxSpeed(EventObj evt, SqlTransaction trans) {
            bool retVal = true;
            SqlDataReader dr = null;
            try {
                int tmpCnt = 0;
                SqlCommand cmd = mConnection.CreateCommand(trans);
                cmd.CommandText = this.GetSpeedQuery();
                if (evt.LastMaxSpeed != null) cmd.Parameters.Add("@czasStart", System.Data.SqlDbType.DateTime).Value = evt.LastMaxSpeed.Value;
                else cmd.Parameters.Add("@czasStart", System.Data.SqlDbType.DateTime).Value = evt.FirstPoint.Time;
                cmd.Parameters.Add("@czasStop", System.Data.SqlDbType.DateTime).Value = evt.LastPoint.Time;
                dr = cmd.ExecuteReader();
                DateTime time;
                float val;
                while (dr.Read()) {
                    time = dr.GetDateTime(0);
                    val = dr.GetFloat(1);
                    evt.AgregMaxSpeed(time, val);
                    tmpCnt++;
                }
                if (evt.LastMaxSpeed != null && evt.LastMaxSpeed.Value == evt.LastPoint.Time) {
                    evt.MaxSpeedEnd = true;
                } else {
                    if (tmpCnt == 0) {
                        evt.MaxSpeedTryCnt++;
                        if (evt.MaxSpeedTryCnt >= 2) evt.MaxSpeedEnd = true;
                    }
                }
            } catch (Exception e) {
                LogMgr.Log(LogMgr.LogLevel.Error, e);
                retVal = false;
            } finally {
                if (dr != null) dr.Close();
            }
            return retVal;
        }

        /// <summary>
        /// Looks for coordinates at exactly the event's start and stop times, first in the live
        /// buffer, then in the database. After two attempts without both ends it takes the nearest
        /// fixes inside the event and marks location finished whatever that finds.
        /// </summary>
        private bool GetLocation(EventObj evt, SqlTransaction trans) {
            bool retVal = true;
            if (GetLocFromBuff(evt)) return retVal;
            SqlDataReader dr = null;
            try {
                
                SqlCommand cmd = mConnection.CreateCommand(trans);
                cmd.CommandText = this.GetLocationQuery();
                cmd.Parameters.Add("@czasStart", System.Data.SqlDbType.DateTime).Value = evt.FirstPoint.Time;
                cmd.Parameters.Add("@czasStop", System.Data.SqlDbType.DateTime).Value = evt.LastPoint.Time;
                dr = cmd.ExecuteReader();
                while(dr.Read()) {
                    DateTime time = dr.GetDateTime(0);
                    if (time == evt.FirstPoint.Time) {
                        evt.FirstPoint.Latitude = dr.GetDouble(1);
                        evt.FirstPoint.Longitude = dr.GetDouble(2);
                    }
                    if (time == evt.LastPoint.Time) {
                        evt.LastPoint.Latitude = dr.GetDouble(1);
                        evt.LastPoint.Longitude = dr.GetDouble(2);
                    }
                }
                // Latitude alone decides whether an end was found, since both coordinates are
                // always set together.
                if (evt.FirstPoint.Latitude != null && evt.LastPoint.Latitude != null) evt.LocationEnd = true;
                else {
                    evt.LocationTryCnt++;
                    if (evt.LocationTryCnt >= 2) {
                        // The reader must be closed first because GetNearestLocation opens new
                        // readers on the same connection.
                        dr.Close();
                        dr = null;
                        retVal = GetNearestLocation(evt, trans);
                        evt.LocationEnd = true;
                    }
                }
            } 
            catch(Exception e) {
                LogMgr.Log(LogMgr.LogLevel.Error, e);
                retVal = false;
            } 
            finally {
                if (dr != null) dr.Close();
            }
            return retVal;
        }

        /// <summary>
        /// Scans buffered fixes of the location parameter for exact start and stop times and
        /// returns true as soon as both are set. Ends matched before a false return stay on the
        /// event.
        /// </summary>
        private bool GetLocFromBuff(EventObj evt) {
            List<ParamValueBase> values;
            // LocationID.Value is safe to read here because GetParamValues calls GetLocation only
            // when LocationID has a value.
            if (!mValues.TryGetValue(mOtherParams.LocationID.Value, out values)) return false;
            foreach(ParamValueBase pv in values)
            {
                if (pv.Time == evt.FirstPoint.Time) 
                {
                    LocationValue lv = pv as LocationValue;
                    evt.FirstPoint.Latitude = lv.Value.Latitude;
                    evt.FirstPoint.Longitude = lv.Value.Longitude;
                }
                if (pv.Time == evt.LastPoint.Time)
                {
                    LocationValue lv = pv as LocationValue;
                    evt.LastPoint.Latitude = lv.Value.Latitude;
                    evt.LastPoint.Longitude = lv.Value.Longitude;
                }
                if (evt.FirstPoint.Latitude != null && evt.LastPoint.Latitude != null)
                {
                    evt.LocationEnd = true;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Fills only the missing ends: the first fix after the start for the start point, and the
        /// last fix before the stop for the stop point, both strictly inside the event. For
        /// example, an event 10:00–10:30 with fixes at 10:02 and 10:27 gets those two fixes and
        /// their times. With no fix inside, the end stays empty.
        /// </summary>
        private bool GetNearestLocation(EventObj evt, SqlTransaction trans) {
            bool retVal = true;
            SqlDataReader dr = null;
            try {
                if (evt.FirstPoint.Latitude == null) {
                    SqlCommand cmd = mConnection.CreateCommand(trans);
                    cmd.CommandText = this.GetNearLocationQuery(true);
                    cmd.Parameters.Add("@start", System.Data.SqlDbType.DateTime).Value = evt.FirstPoint.Time;
                    cmd.Parameters.Add("@stop", System.Data.SqlDbType.DateTime).Value = evt.LastPoint.Time;
                    // Only the time spent opening the reader is added to mDBExecuteTime.
                    DateTime dtt = DateTime.Now;
                    dr = cmd.ExecuteReader();                    
                    DateTime dt = DateTime.Now;
                    mDBExecuteTime += (dt - dtt);
                    if (dr.Read()) {
                        evt.FirstPoint.LocationTime = dr.GetDateTime(0);
                        evt.FirstPoint.Latitude = dr.GetDouble(1);
                        evt.FirstPoint.Longitude = dr.GetDouble(2);                        
                    }
                    dr.Close();
                    dr = null;
                }
                if (evt.LastPoint.Latitude == null) {
                    SqlCommand cmd = mConnection.CreateCommand(trans);
                    cmd.CommandText = this.GetNearLocationQuery(false);
                    cmd.Parameters.Add("@start", System.Data.SqlDbType.DateTime).Value = evt.FirstPoint.Time;
                    cmd.Parameters.Add("@stop", System.Data.SqlDbType.DateTime).Value = evt.LastPoint.Time;
                    DateTime dtt = DateTime.Now;
                    dr = cmd.ExecuteReader();                    
                    DateTime dt = DateTime.Now;
                    mDBExecuteTime += (dt - dtt);
                    if (dr.Read()) {
                        evt.LastPoint.LocationTime = dr.GetDateTime(0);
                        evt.LastPoint.Latitude = dr.GetDouble(1);
                        evt.LastPoint.Longitude = dr.GetDouble(2);
                    }
                    dr.Close();
                    dr = null;
                }
            } 
            catch(Exception e) {
                LogMgr.Log(LogMgr.LogLevel.Error, e);
                retVal = false;
            } 
            finally {
                if (dr != null) dr.Close();
            }
            return retVal;
        }
        
        /// <summary>
        /// Tries the buffer, then exact start and stop readings, then the nearest readings. Unlike
        /// location there is no retry count: after the nearest lookup succeeds the fuel value
        /// counts as finished even when an end is still empty.
        /// </summary>
        private bool GetFuel(EventObj evt, SqlTransaction trans) {
            bool retVal = true;
            if (GetFuelFromBuff(evt)) return retVal;
            SqlDataReader dr = null;
            try {
                SqlCommand cmd = mConnection.CreateCommand(trans);
                cmd.CommandText = this.GetFuelQuery();
                cmd.Parameters.Add("@czasStart", System.Data.SqlDbType.DateTime).Value = evt.FirstPoint.Time;
                cmd.Parameters.Add("@czasStop", System.Data.SqlDbType.DateTime).Value = evt.LastPoint.Time;
                dr = cmd.ExecuteReader();
                while (dr.Read()) {
                    DateTime time = dr.GetDateTime(0);
                    if (time == evt.FirstPoint.Time) evt.FirstPoint.Fuel = dr.GetFloat(1);
                    if (time == evt.LastPoint.Time) evt.LastPoint.Fuel = dr.GetFloat(1);
                }
                dr.Close();
                dr = null;
                if (evt.FirstPoint.Fuel != null && evt.LastPoint.Fuel != null) evt.FuelEnd = true;
                else {
                    retVal = GetNearestFuel(evt, trans);
                    if (retVal) evt.FuelEnd = true;
                }
            } catch (Exception e) {
                LogMgr.Log(LogMgr.LogLevel.Error, e);
                retVal = false;
            } finally {
                if (dr != null) dr.Close();
            }
            return retVal;
        }

        /// <summary>
        /// Same buffer scan as GetLocFromBuff, for the fuel parameter's buffered values cast to
        /// float.
        /// </summary>
        private bool GetFuelFromBuff(EventObj evt) {
            List<ParamValueBase> values;
            if (!mValues.TryGetValue(mOtherParams.FuelID.Value, out values)) return false;
            foreach (ParamValueBase pv in values) {
                if (pv.Time == evt.FirstPoint.Time) {
                    DoubleValue dv = pv as DoubleValue;
                    evt.FirstPoint.Fuel = (float)dv.Value;
                }
                if (pv.Time == evt.LastPoint.Time) {
                    DoubleValue dv = pv as DoubleValue;
                    evt.LastPoint.Fuel = (float)dv.Value;
                }
                if (evt.FirstPoint.Fuel != null && evt.LastPoint.Fuel != null) {
                    evt.FuelEnd = true;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Nearest readings are not limited to the event: the start takes the next reading after
        /// the start time, the end the previous one before the stop time. For example, readings at
        /// 09:55, 10:05, 10:25 and 10:40 for an event 10:00–10:30 give 10:05 and 10:25.
        /// </summary>
        private bool GetNearestFuel(EventObj evt, SqlTransaction trans) {
            bool retVal = true;
            SqlDataReader dr = null;
            try {
                if (evt.FirstPoint.Fuel == null) {
                    SqlCommand cmd = mConnection.CreateCommand(trans);
                    cmd.CommandText = this.GetNearFuelQuery(true);
                    cmd.Parameters.Add("@czas", System.Data.SqlDbType.DateTime).Value = evt.FirstPoint.Time;
                    DateTime dtt = DateTime.Now;
                    dr = cmd.ExecuteReader();                    
                    DateTime dt = DateTime.Now;
                    mDBExecuteTime += (dt - dtt);
                    if (dr.Read()) {
                        evt.FirstPoint.FuelTime = dr.GetDateTime(0);
                        evt.FirstPoint.Fuel = dr.GetFloat(1);
                    }
                    dr.Close();
                    dr = null;
                }
                if (evt.LastPoint.Fuel == null) {
                    SqlCommand cmd = mConnection.CreateCommand(trans);
                    cmd.CommandText = this.GetNearFuelQuery(false);
                    cmd.Parameters.Add("@czas", System.Data.SqlDbType.DateTime).Value = evt.LastPoint.Time;
                    DateTime dtt = DateTime.Now;
                    dr = cmd.ExecuteReader();                    
                    DateTime dt = DateTime.Now;
                    mDBExecuteTime += (dt - dtt);
                    if (dr.Read()) {
                        evt.LastPoint.FuelTime = dr.GetDateTime(0);
                        evt.LastPoint.Fuel = dr.GetFloat(1);
                    }
                    dr.Close();
                    dr = null;
                }
            } catch (Exception e) {
                LogMgr.Log(LogMgr.LogLevel.Error, e);
                retVal = false;
            } finally {
                if (dr != null) dr.Close();
            }
            return retVal;
        }

        /// <summary>
        /// Same three-step lookup as GetFuel, on ValuesTemperature for TemperatureID, finishing
        /// TempEnd once the nearest lookup succeeds.
        /// </summary>
        private bool GetTemperature(EventObj evt, SqlTransaction trans) {
            bool retVal = true;
            if (GetTempFromBuff(evt)) return retVal;
            SqlDataReader dr = null;
            try {
                SqlCommand cmd = mConnection.CreateCommand(trans);
                cmd.CommandText = this.GetTempQuery();
                cmd.Parameters.Add("@czasStart", System.Data.SqlDbType.DateTime).Value = evt.FirstPoint.Time;
                cmd.Parameters.Add("@czasStop", System.Data.SqlDbType.DateTime).Value = evt.LastPoint.Time;
                dr = cmd.ExecuteReader();
                while (dr.Read()) {
                    DateTime time = dr.GetDateTime(0);
                    if (time == evt.FirstPoint.Time) evt.FirstPoint.Temperature = dr.GetFloat(1);
                    if (time == evt.LastPoint.Time) evt.LastPoint.Temperature = dr.GetFloat(1);
                }
                dr.Close();
                dr = null;
                if (evt.FirstPoint.Temperature != null && evt.LastPoint.Temperature != null) evt.TempEnd = true;
                else {
                    retVal = GetNearestTemp(evt, trans);
                    if (retVal) evt.TempEnd = true;
                }

            } catch (Exception e) {
                LogMgr.Log(LogMgr.LogLevel.Error, e);
                retVal = false;
            } finally {
                if (dr != null) dr.Close();
            }
            return retVal;
        }

        /// <summary>
        /// Same buffer scan as GetFuelFromBuff, keyed by TemperatureID.
        /// </summary>
        private bool GetTempFromBuff(EventObj evt) {
            List<ParamValueBase> values;
            if (!mValues.TryGetValue(mOtherParams.TemperatureID.Value, out values)) return false;
            foreach (ParamValueBase pv in values) {
                if (pv.Time == evt.FirstPoint.Time) {
                    DoubleValue dv = pv as DoubleValue;
                    evt.FirstPoint.Temperature = (float)dv.Value;
                }
                if (pv.Time == evt.LastPoint.Time) {
                    DoubleValue dv = pv as DoubleValue;
                    evt.LastPoint.Temperature = (float)dv.Value;
                }
                if (evt.FirstPoint.Temperature != null && evt.LastPoint.Temperature != null) {
                    evt.TempEnd = true;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same nearest rule as GetNearestFuel, on ValuesTemperature, setting TempTime for the ends
        /// it fills.
        /// </summary>
        private bool GetNearestTemp(EventObj evt, SqlTransaction trans) {
            bool retVal = true;
            SqlDataReader dr = null;
            try {
                if (evt.FirstPoint.Temperature == null) {
                    SqlCommand cmd = mConnection.CreateCommand(trans);
                    cmd.CommandText = this.GetNearTempQuery(true);
                    cmd.Parameters.Add("@czas", System.Data.SqlDbType.DateTime).Value = evt.FirstPoint.Time;
                    DateTime dtt = DateTime.Now;
                    dr = cmd.ExecuteReader();                    
                    DateTime dt = DateTime.Now;
                    mDBExecuteTime += (dt - dtt);
                    if (dr.Read()) {
                        evt.FirstPoint.TempTime = dr.GetDateTime(0);
                        evt.FirstPoint.Temperature = dr.GetFloat(1);
                    }
                    dr.Close();
                    dr = null;
                }
                if (evt.LastPoint.Temperature == null) {
                    SqlCommand cmd = mConnection.CreateCommand(trans);
                    cmd.CommandText = this.GetNearTempQuery(false);                    
                    cmd.Parameters.Add("@czas", System.Data.SqlDbType.DateTime).Value = evt.LastPoint.Time;
                    DateTime dtt = DateTime.Now;
                    dr = cmd.ExecuteReader();
                    DateTime dt = DateTime.Now;
                    mDBExecuteTime += (dt - dtt);
                    if (dr.Read()) {
                        evt.LastPoint.TempTime = dr.GetDateTime(0);
                        evt.LastPoint.Temperature = dr.GetFloat(1);
                    }
                    dr.Close();
                    dr = null;
                }
            } catch (Exception e) {
                LogMgr.Log(LogMgr.LogLevel.Error, e);
                retVal = false;
            } finally {
                if (dr != null) dr.Close();
            }
            return retVal;
        }

        /// <summary>
        /// Same three-step lookup as GetFuel for FuelUsageID; its queries read the ValuesFuel
        /// table.
        /// </summary>
        private bool GetFuelUsage(EventObj evt, SqlTransaction trans) {
            bool retVal = true;
            if (GetFUsageFromBuff(evt)) return retVal;
            SqlDataReader dr = null;
            try {
                SqlCommand cmd = mConnection.CreateCommand(trans);
                cmd.CommandText = this.GetFuelUsageQuery();
                cmd.Parameters.Add("@czasStart", System.Data.SqlDbType.DateTime).Value = evt.FirstPoint.Time;
                cmd.Parameters.Add("@czasStop", System.Data.SqlDbType.DateTime).Value = evt.LastPoint.Time;
                dr = cmd.ExecuteReader();
                while (dr.Read()) {
                    DateTime time = dr.GetDateTime(0);
                    if (time == evt.FirstPoint.Time) evt.FirstPoint.FuelUsage = dr.GetFloat(1);
                    if (time == evt.LastPoint.Time) evt.LastPoint.FuelUsage = dr.GetFloat(1);
                }
                dr.Close();
                dr = null;
                if (evt.FirstPoint.FuelUsage != null && evt.LastPoint.FuelUsage != null) evt.FuelUsageEnd = true;
                else {
                    retVal = GetNearestFuelUsage(evt, trans);
                    if (retVal) evt.FuelUsageEnd = true;
                }
            } catch (Exception e) {
                LogMgr.Log(LogMgr.LogLevel.Error, e);
                retVal = false;
            } finally {
                if (dr != null) dr.Close();
            }
            return retVal;
        }

        /// <summary>
        /// Same buffer scan as GetFuelFromBuff, keyed by FuelUsageID.
        /// </summary>
        private bool GetFUsageFromBuff(EventObj evt) {
            List<ParamValueBase> values;
            if (!mValues.TryGetValue(mOtherParams.FuelUsageID.Value, out values)) return false;
            foreach (ParamValueBase pv in values) {
                if (pv.Time == evt.FirstPoint.Time) {
                    DoubleValue dv = pv as DoubleValue;
                    evt.FirstPoint.FuelUsage = (float)dv.Value;
                }
                if (pv.Time == evt.LastPoint.Time) {
                    DoubleValue dv = pv as DoubleValue;
                    evt.LastPoint.FuelUsage = (float)dv.Value;
                }
                if (evt.FirstPoint.FuelUsage != null && evt.LastPoint.FuelUsage != null) {
                    evt.FuelUsageEnd = true;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same nearest rule as GetNearestFuel, filling FuelUsage and FuelUsageTime for missing
        /// ends.
        /// </summary>
        private bool GetNearestFuelUsage(EventObj evt, SqlTransaction trans) {
            bool retVal = true;
            SqlDataReader dr = null;
            try {
                if (evt.FirstPoint.FuelUsage == null) {
                    SqlCommand cmd = mConnection.CreateCommand(trans);
                    cmd.CommandText = this.GetNearFuelUsageQuery(true);
                    cmd.Parameters.Add("@czas", System.Data.SqlDbType.DateTime).Value = evt.FirstPoint.Time;
                    DateTime dtt = DateTime.Now;
                    dr = cmd.ExecuteReader();
                    DateTime dt = DateTime.Now;
                    mDBExecuteTime += (dt - dtt);
                    if (dr.Read()) {
                        evt.FirstPoint.FuelUsageTime = dr.GetDateTime(0);
                        evt.FirstPoint.FuelUsage = dr.GetFloat(1);
                    }
                    dr.Close();
                    dr = null;
                }
                if (evt.LastPoint.FuelUsage == null) {
                    SqlCommand cmd = mConnection.CreateCommand(trans);
                    cmd.CommandText = this.GetNearFuelUsageQuery(false);
                    cmd.Parameters.Add("@czas", System.Data.SqlDbType.DateTime).Value = evt.LastPoint.Time;
                    DateTime dtt = DateTime.Now;
                    dr = cmd.ExecuteReader();
                    DateTime dt = DateTime.Now;
                    mDBExecuteTime += (dt - dtt);
                    if (dr.Read()) {
                        evt.LastPoint.FuelUsageTime = dr.GetDateTime(0);
                        evt.LastPoint.FuelUsage = dr.GetFloat(1);
                    }
                    dr.Close();
                    dr = null;
                }
            } catch (Exception e) {
                LogMgr.Log(LogMgr.LogLevel.Error, e);
                retVal = false;
            } finally {
                if (dr != null) dr.Close();
            }
            return retVal;
        }

        /// <summary>
        /// Has two modes. With an event it only queues candidates: distance events of 15 or more,
        /// or time events of at least 30 minutes. With null it removes the oldest candidate, works
        /// out its fuel usage and sends an alert when usage is above 1. Without a fuel or
        /// fuel-usage parameter, or without a message manager, nothing happens.
        /// </summary>
        private void SendExessFuel(EventObj evt) {
            if(!this.mOtherParams.FuelID.HasValue && !this.mOtherParams.FuelUsageID.HasValue) return;
            if(this.mMsgManager == null) return;
            if (evt != null) {
                if (mAggregationType == SystemAgregation.Distance) {
                    if (evt.Distance == null || evt.Distance.Value < 15) return;
                }
                else if (mAggregationType == SystemAgregation.Time) {
                    if ((evt.LastPoint.Time - evt.FirstPoint.Time).TotalMinutes < 30) return;
                }
                else return;
                this.mToFuelUsage.Add(evt);
            }
            else {
                if(this.mToFuelUsage.Count == 0) return;
                EventObj first = this.mToFuelUsage[0];
                if (!this.mOtherParams.FuelUsageID.HasValue) {
                    // Without a fuel-usage counter, usage comes from stored fuel data, so the
                    // candidate waits until 30 minutes after its end, measured from current UTC.
                    // For example, an event ending at 10:45 is held at 11:10 and processed at
                    // 11:16.
                    if ((DateTime.Now.ToUniversalTime() - first.LastPoint.Time).TotalMinutes < 30) return;
                }
                // Removed before the usage is worked out, so a candidate at or below the threshold
                // is dropped rather than retried.
                this.mToFuelUsage.RemoveAt(0);
                float usage = GetFuelUsage(first);
                if (usage <= 1) return;
                FuelUsage msg = new FuelUsage();
                msg.DBName = this.mBaseName;
                if (first.Distance.HasValue) msg.Distance = first.Distance.Value;
                msg.FuelCalc = (this.mAggregationType == SystemAgregation.Distance ? EFuelCalc.Distance : EFuelCalc.Time);
                msg.IdMO = this.mMeasObjIndex;
                msg.Time = first.LastPoint.Time - first.FirstPoint.Time;
                msg.Usage = usage;
                msg.Date = first.FirstPoint.Time;
                this.mMsgManager.SendToModuleType(ModuleType.Alerts, Msg.FuelUsage, msg);
            }
        }

        /// <summary>
        /// Prefers the fuel-usage counter difference when both ends have readings; for example,
        /// 1200.5 minus 1180.0 gives 20.5. Otherwise it takes the negated first row of the database
        /// fuelUsage function over the event widened by 5 minutes each side. A NULL result or an
        /// error gives 0, which is below the send threshold.
        /// </summary>
        private float GetFuelUsage(EventObj evt) {
            float retVal = 0;
            if (this.mOtherParams.FuelUsageID.HasValue && evt.FirstPoint.FuelUsage != null && evt.LastPoint.FuelUsage != null) {
                retVal = (float)(evt.LastPoint.FuelUsage.Value - evt.FirstPoint.FuelUsage.Value);
                return retVal;
            }
            SqlDataReader dr = null;
            try {
                SqlCommand cmd = mConnection.CreateCommand();
                cmd.CommandText = "SELECT TOP 1 -fu.fuelUsage FROM [" + mBaseName + "].[dbo].fuelUsage(NULL, @idMo, @start, @stop, 0) fu";
                cmd.Parameters.Add("@idMo", System.Data.SqlDbType.Int).Value = this.mMeasObjIndex;
				cmd.Parameters.Add("@start", System.Data.SqlDbType.DateTime).Value = evt.FirstPoint.Time.AddMinutes(-5);
				cmd.Parameters.Add("@stop", System.Data.SqlDbType.DateTime).Value = evt.LastPoint.Time.AddMinutes(5);
                dr = cmd.ExecuteReader();
                if (dr.Read()) {
                    if(!dr.IsDBNull(0)) retVal = dr.GetFloat(0);
                }
            } catch (Exception e) {
                LogMgr.Log(LogMgr.LogLevel.Error, e);
                retVal = 0;
            } finally {
                if (dr != null) dr.Close();
            }
            return retVal;
        }
        
        /// <summary>
        /// Updates the running counter after an event is saved and announces it. When the stored
        /// synchronisation row changed, the counter is recomputed from the database; otherwise the
        /// event is added on top. For example, a counter at 1000 plus an event of 12.5 becomes
        /// 1012.5. Events ending before the counter time are ignored so none is counted twice.
        /// </summary>
        private void RefreshCounter(EventObj evt) {
            if (!this.GetCntSynch()) return;            

            if (mAggregationType == SystemAgregation.Distance) {
                if (evt.LastPoint.Time < mDistCnt.SynchTime) return;
                if (mDistCnt.NewSynch) {
                    if (!CountDistance()) return;
                }
                else {
                    // A null CounterTime makes the lifted comparison false, so the first event
                    // after a synchronisation is counted.
                    if (evt.LastPoint.Time < mDistCnt.CounterTime) return;
                    mDistCnt.CounterTime = evt.LastPoint.Time;
                    if (evt.Distance.HasValue) mDistCnt.CounterValue += evt.Distance.Value;
                }
                if (this.mMsgManager != null && mDistCnt.CounterTime != null) {
                    DistanceCounter cnt = new DistanceCounter();
                    cnt.DBName = this.mBaseName;
                    cnt.IdMO = this.mMeasObjIndex;
                    cnt.Time = mDistCnt.CounterTime.Value;
                    cnt.Value = mDistCnt.CounterValue;
                    if(evt.LastPoint.Latitude.HasValue && evt.LastPoint.Longitude.HasValue) {
                        cnt.Latitude = evt.LastPoint.Latitude.Value;
                        cnt.Longitude = evt.LastPoint.Longitude.Value;
                    }
                    this.mMsgManager.SendToModuleType(ModuleType.Alerts, Msg.DistanceChange, cnt);
                }
            }
            else if (mAggregationType == SystemAgregation.Time) {
                // The synchronisation time check here applies only when a recount is due; the
                // incremental branch checks against CounterTime only.
                if (mWorkTimeCnt.NewSynch) {
                    if (evt.LastPoint.Time < mWorkTimeCnt.SynchTime) return;
                    if (!CountWorkTime()) return;
                }
                else {
                    if (evt.LastPoint.Time < mWorkTimeCnt.CounterTime) return;
                    mWorkTimeCnt.CounterTime = evt.LastPoint.Time;
                    // Work time grows by the event's length in hours; for example, 10:00–11:30
                    // adds 1.5.
                    mWorkTimeCnt.CounterValue += (evt.LastPoint.Time - evt.FirstPoint.Time).TotalHours;
                }
                if (this.mMsgManager != null && mWorkTimeCnt.CounterTime != null) {
                    WorkTime cnt = new WorkTime();
                    cnt.DBName = this.mBaseName;
                    cnt.IdMO = this.mMeasObjIndex;
                    cnt.Time = mWorkTimeCnt.CounterTime.Value;
                    cnt.Value = mWorkTimeCnt.CounterValue;
                    cnt.IdAgg = (int)mAggregationType;
                    if (evt.LastPoint.Latitude.HasValue && evt.LastPoint.Longitude.HasValue) {
                        cnt.Latitude = evt.LastPoint.Latitude.Value;
                        cnt.Longitude = evt.LastPoint.Longitude.Value;
                    }
                    this.mMsgManager.SendToModuleType(ModuleType.Alerts, Msg.WorkTimeChange, cnt);
                }
            }
        }

        /// <summary>
        /// Reads the newest stored counter row for this measure object, type 1 for distance and
        /// type 2 for time. A different time or value from the one held marks the counter for
        /// recount. With no row, SynchTmp's defaults are compared instead. For example, a held (t1,
        /// 1000) and a read (t2, 1050) sets NewSynch.
        /// </summary>
        private bool GetCntSynch() {
            bool retVal = true;
            SqlDataReader dr = null;
            try {   
                SqlCommand cmd = mConnection.CreateCommand();
                cmd.CommandText = this.GetCntSynchQuery();
                
                if (mAggregationType == SystemAgregation.Distance) {                    
                    cmd.Parameters.Add("@idMo", System.Data.SqlDbType.Int).Value = this.mMeasObjIndex;
                    cmd.Parameters.Add("@cntType", System.Data.SqlDbType.Int).Value = 1;
                    SynchTmp tmp = new SynchTmp();
                    DateTime dtt = DateTime.Now;
                    dr = cmd.ExecuteReader();
                    DateTime dt = DateTime.Now;
                    mDBExecuteTime += (dt - dtt);
                    if (dr.Read()) {
                        tmp.cntVal = dr.GetInt32(0);
                        tmp.dt = dr.GetDateTime(1);
                    }
                    dr.Close();
                    dr = null;                    
                    if (mDistCnt.SynchTime == null || mDistCnt.SynchTime.Value != tmp.dt || mDistCnt.SynchValue != tmp.cntVal) {
                        mDistCnt.SynchTime = tmp.dt;
                        mDistCnt.SynchValue = tmp.cntVal;
                        mDistCnt.NewSynch = true;
                    }                                     
                }
                else if (mAggregationType == SystemAgregation.Time) {
                   SynchTmp tmp = new SynchTmp();
                    cmd.Parameters.Add("@idMo", System.Data.SqlDbType.Int).Value = this.mMeasObjIndex;
                    cmd.Parameters.Add("@cntType", System.Data.SqlDbType.Int).Value = 2;
                    DateTime dtt = DateTime.Now;
                    dr = cmd.ExecuteReader();
                    DateTime dt = DateTime.Now;
                    mDBExecuteTime += (dt - dtt);
                    if (dr.Read()) {
                        tmp.cntVal = dr.GetInt32(0);
                        tmp.dt = dr.GetDateTime(1);
                    }
                    dr.Close();
                    dr = null;                    
                    if (mWorkTimeCnt.SynchTime == null || mWorkTimeCnt.SynchTime.Value != tmp.dt || mWorkTimeCnt.SynchValue != tmp.cntVal) {
                        mWorkTimeCnt.SynchTime = tmp.dt;
                        mWorkTimeCnt.SynchValue = tmp.cntVal;
                        mWorkTimeCnt.NewSynch = true;
                    }
                }
            }
            catch (Exception e) {
                LogMgr.Log(LogMgr.LogLevel.Error, e);
                retVal = false;
            }
            finally {
                if (dr != null) dr.Close();
            }
            return retVal;
        }

        /// <summary>
        /// Recomputes the distance counter as the synchronised value plus the distances of saved
        /// events of this aggregation type ending after the synchronisation time. An event
        /// straddling that time is prorated. For example, 09:00–11:00 with 30 and a sync at 10:00
        /// gives 3600/7200 of 30, so 15. NewSynch is cleared only when the recount succeeds.
        /// </summary>
        private bool CountDistance() {
            bool retVal = true;
            SqlDataReader dr = null;
            try {
                SqlCommand cnt = mConnection.CreateCommand();
                cnt.CommandText = this.GetCountDistanceQuery();
                cnt.CommandTimeout = 60;
                cnt.Parameters.Add("@idMo", System.Data.SqlDbType.Int).Value = this.mMeasObjIndex;
                cnt.Parameters.Add("@from", System.Data.SqlDbType.DateTime).Value = mDistCnt.SynchTime.Value;
                mDistCnt.CounterValue = mDistCnt.SynchValue;
                DateTime dtt = DateTime.Now;
                dr = cnt.ExecuteReader();
                DateTime dt = DateTime.Now;
                mDBExecuteTime += (dt - dtt);
                while (dr.Read()) {
                    if (dr.IsDBNull(2)) continue;
                    DateTime start = dr.GetDateTime(0);
                    DateTime stop = dr.GetDateTime(1);
                    double distance = dr.GetFloat(2);
                    if (start < mDistCnt.SynchTime.Value) {
                        double totalTime = (stop - start).TotalSeconds;
                        double evtTime = (stop - mDistCnt.SynchTime.Value).TotalSeconds;
                        // A zero-length straddling event contributes nothing, which also avoids
                        // dividing by zero.
                        if (totalTime != 0) distance *= evtTime / totalTime;
                        else distance = 0;
                    }
                    mDistCnt.CounterValue += distance;
                    mDistCnt.CounterTime = stop;
                }
                dr.Close();
                dr = null;
                mDistCnt.NewSynch = false;
            }
            catch (Exception e) {
                LogMgr.Log(LogMgr.LogLevel.Error, e);
                retVal = false;
            }
            finally {
                if (dr != null) dr.Close();
            }
            return retVal;
        }

        /// <summary>
        /// Same recount as CountDistance for work time, reusing the events query (built with
        /// mAggregationType) and adding hours. A straddling event counts from the synchronisation
        /// time; for example, 09:30–11:00 with a sync at 10:00 adds 1.0. Rows with a NULL distance
        /// column are skipped.
        /// </summary>
        private bool CountWorkTime() {
            bool retVal = true;
            SqlDataReader dr = null;
            try {
                SqlCommand cnt = mConnection.CreateCommand();
                cnt.CommandText = this.GetCountDistanceQuery();
                cnt.CommandTimeout = 60;
                cnt.Parameters.Add("@idMo", System.Data.SqlDbType.Int).Value = this.mMeasObjIndex;
                cnt.Parameters.Add("@from", System.Data.SqlDbType.DateTime).Value = mWorkTimeCnt.SynchTime.Value;
                mWorkTimeCnt.CounterValue = mWorkTimeCnt.SynchValue;
                DateTime dtt = DateTime.Now;
                dr = cnt.ExecuteReader();
                DateTime dt = DateTime.Now;
                mDBExecuteTime += (dt - dtt);
                while (dr.Read()) {
                    if (dr.IsDBNull(2)) continue;
                    DateTime start = dr.GetDateTime(0);
                    DateTime stop = dr.GetDateTime(1);
                    
                    double valTime = (stop - start).TotalHours;
                    if (start < mWorkTimeCnt.SynchTime.Value) valTime = (stop - mWorkTimeCnt.SynchTime.Value).TotalHours;
                    mWorkTimeCnt.CounterValue += valTime;
                    mWorkTimeCnt.CounterTime = stop;
                }
                dr.Close();
                dr = null;
                mWorkTimeCnt.NewSynch = false;
            }
            catch (Exception e) {
                LogMgr.Log(LogMgr.LogLevel.Error, e);
                retVal = false;
            }
            finally {
                if (dr != null) dr.Close();
            }
            return retVal;
        }

        #region Building queries

            /// <summary>
            /// The condition id is embedded at build time and the string stays cached for the
            /// object's lifetime.
            /// </summary>
            private string GetLastPointQuery() {
                if (this.mLastPointQuery != "") return this.mLastPointQuery;
                this.mLastPointQuery = string.Format(
                    @"SELECT MAX(ev.stop) FROM [{0}].[dbo].Events ev WHERE ev.idEventCondition = {1}",
                    this.mBaseName, this.mCondition.ConditionID);
                return this.mLastPointQuery;
            }

            /// <summary>
            /// Takes the latest stop per area from start-area rows (flag 1) of this condition's
            /// events; it feeds GetAreaLastPoint.
            /// </summary>
            private string GetAreaLastPointQuery() {
                if (this.mAreaLastPointQuery != "") return this.mAreaLastPointQuery;
                StringBuilder sb = new StringBuilder();
                sb.Append("SELECT ea.idArea, MAX(ev.stop) ");
                sb.AppendFormat("  FROM [{0}].[dbo].Events ev, ", this.mBaseName);
                sb.AppendFormat("       [{0}].[dbo].EventsAreas ea ", this.mBaseName);
                sb.Append(" WHERE ea.idEvent = ev.idEvent ");
                sb.AppendFormat("   AND ev.idEventCondition = {0} ", this.mCondition.ConditionID);
                sb.Append("   AND ea.flag = 1 ");
                sb.Append(" GROUP BY ea.idArea ");
                this.mAreaLastPointQuery = sb.ToString();
                return this.mAreaLastPointQuery;
            }

            /// <summary>
            /// Lists all parameters of the measure object with type and sensor type. The outer
            /// joins keep parameters without a sensor, which then show NULL sensor type.
            /// </summary>
            private string GetParamsQuery() {
                if (this.mParamsQuery != "") return this.mParamsQuery;
                this.mParamsQuery = string.Format(
                    @"SELECT p.idParameter, p.idParamType, st.globalID
                        FROM [{0}].[dbo].Parameters p
                        LEFT OUTER JOIN [{0}].[dbo].Sensors s
                          ON (s.idSensor = p.idSensor)
                        LEFT OUTER JOIN [{0}].[dbo].SensorTypes st
                          ON (st.idSensorType = s.idSensorType)
                       WHERE p.idMeasureObject = {1}",
                    this.mBaseName, this.mMeasObjIndex);
                return this.mParamsQuery;
            }
        
            private string GetAnalogQuery(bool ignFilter) {
                if (this.mAnalogQuery == "") {
                    this.mAnalogQuery = this.BuildAnalogQuery(ignFilter);
                    if (this.mParamType == ParamTypes.Location) mAnalogQuery += " AND v.latitude <= 360 AND v.longitude <= 360";
                }
                if (mLastPoint != null) return mAnalogQuery + " AND v.time > @lastPoint ORDER BY v.time";
                else return mAnalogQuery + " ORDER BY v.time";
            }

            /// <summary>
            /// Selects intervals ending after the resume point, so one still open at mLastPoint is
            /// read again in full. Any type other than the four binary ones throws.
            /// </summary>
            private string GetBinaryQuery() {
                if (this.mBinaryQuery == "") {
                    string pTable;
                    switch (this.mParamType) {
                        case ParamTypes.Discrete:
                        case ParamTypes.Hardware:
                        case ParamTypes.SingleDiscrete:
                        case ParamTypes.Power:
                            pTable = "ValuesBinary";
                            break;
                        default: throw new ArgumentException(string.Format("Unknown binary ParamType = {0} parameter.", mParamType));
                    }
                    this.mBinaryQuery = string.Format(
                        @"SELECT TOP {0} startTime, stopTime, value FROM [{1}].[dbo].{2}
                            WHERE idParameter = {3}",
                        this.mPointsCnt, this.mBaseName, pTable, this.mParamID);
                }
                if (mLastPoint != null) return mBinaryQuery + " AND stopTime > @lastPoint ORDER BY startTime";
                else return mBinaryQuery + " ORDER BY startTime";
            }

            /// <summary>
            /// Caches whichever source was built first. GetDistance clears the field when it
            /// switches between counter and GPS. With neither id set the field stays empty, but
            /// GetDistance is reached only when one of them exists.
            /// </summary>
            private string GetDistanceQuery(bool byGPS) {
                if (this.mDistanceQuery == "") {
                    if (this.mOtherParams.DistanceID != null && !byGPS) {
                        this.mDistanceQuery = string.Format(
                            @"SELECT TOP {2} time, value FROM [{0}].[dbo].ValuesDistance
                               WHERE idParameter = {1}
                                 AND time > @czasStart AND time <= @czasStop
                               ORDER BY time",
                            this.mBaseName, this.mOtherParams.DistanceID.Value, this.mPointsCnt);
                    } 
                    else if(this.mOtherParams.LocationID != null) {
                        this.mDistanceQuery = string.Format(
                            @"SELECT TOP {2} time, latitude, longitude FROM [{0}].[dbo].ValuesLocation
                               WHERE idParameter = {1}
                                 AND time > @czasStart AND time <= @czasStop AND latitude <= 360 AND longitude <= 360
                               ORDER BY time",
                            this.mBaseName, this.mOtherParams.LocationID.Value, this.mPointsCnt);
                    }
                }
                return this.mDistanceQuery;
            }

            /// <summary>
            /// Builds a comma-separated IN list of every known speed id; for example, ids 3 and 8
            /// give "IN (3, 8)".
            /// </summary>
            private string GetSpeedQuery() {
                if (this.mSpeedQuery == "") {
                    string idParams = "";
                    foreach (int param in this.mOtherParams.Speeds) {
                        if (idParams.Length == 0) idParams += param.ToString();
                        else idParams += String.Format(", {0}", param);
                    }
                    this.mSpeedQuery = string.Format(
                        @"SELECT TOP {2} time, value FROM [{0}].[dbo].ValuesSpeed
                          WHERE idParameter IN ({1})
                            AND (time > @czasStart AND time <= @czasStop) 
                          ORDER BY time",
                        this.mBaseName, idParams, this.mPointsCnt);
                }
                return this.mSpeedQuery;
            }

            /// <summary>
            /// Returns fixes at exactly the event's start and stop times, so a fix one second off
            /// is not matched.
            /// </summary>
            private string GetLocationQuery() {
                if (this.mLocationQuery == "") {
                    this.mLocationQuery = string.Format(
                        @"SELECT time, latitude, longitude FROM [{0}].[dbo].ValuesLocation
                           WHERE idParameter = {1}
                             AND (time = @czasStart OR time = @czasStop) 
                             AND latitude < 360 AND longitude <> 360
                           ORDER BY time",
                        this.mBaseName, this.mOtherParams.LocationID.Value);
                }
                return this.mLocationQuery;
            }

            /// <summary>
            /// fromFut true returns the earliest fix strictly inside the window, used for the start
            /// point; false returns the latest, used for the stop point.
            /// </summary>
            private string GetNearLocationQuery(bool fromFut) {
                if (fromFut) {
                    if (this.mLocationNextQuery == "") {
                        this.mLocationNextQuery = string.Format(
                            @"SELECT TOP 1 time, latitude, longitude FROM [{0}].[dbo].ValuesLocation
                               WHERE idParameter = {1}
                                 AND time > @start AND time < @stop AND latitude < 360 AND longitude < 360
                               ORDER BY time",
                            this.mBaseName, this.mOtherParams.LocationID.Value);
                    }
                    return this.mLocationNextQuery;
                } else {
                    if (this.mLocationPrevQuery == "") {
                        this.mLocationPrevQuery = string.Format(
                            @"SELECT TOP 1 time, latitude, longitude FROM [{0}].[dbo].ValuesLocation
                               WHERE idParameter = {1}
                                 AND time > @start AND time < @stop AND latitude < 360 AND longitude < 360
                               ORDER BY time DESC",
                            this.mBaseName, this.mOtherParams.LocationID.Value);
                    }
                    return this.mLocationPrevQuery;
                }
            }
        
            /// <summary>
            /// Fetches readings at exactly the two event times; no coordinate filter is needed for
            /// fuel.
            /// </summary>
            private string GetFuelQuery() {
                if (this.mFuelQuery == "") {
                    this.mFuelQuery = string.Format(
                        @"SELECT time, value FROM [{0}].[dbo].ValuesFuel
                           WHERE idParameter = {1} 
                             AND (time = @czasStart OR time = @czasStop)",
                        this.mBaseName, this.mOtherParams.FuelID.Value);
                }
                return this.mFuelQuery;
            }

            private string GetNearFuelQuery(bool fromFut) {
                if (fromFut) {
                    if (this.mFuelNextQuery == "") {
                        this.mFuelNextQuery = string.Format(
                            @"SELECT TOP 1 time, value FROM [{0}].[dbo].ValuesFuel
                               WHERE idParameter = {1} 
                                 AND time > @czas ORDER BY time",
                            this.mBaseName, this.mOtherParams.FuelID.Value);
                    }
                    return this.mFuelNextQuery;
                } else {
                    if (this.mFuelPrevQuery == "") {
                        this.mFuelPrevQuery = string.Format(
                            @"SELECT TOP 1 time, value FROM [{0}].[dbo].ValuesFuel
                               WHERE idParameter = {1} 
                                 AND time < @czas ORDER BY time DESC",
                            this.mBaseName, this.mOtherParams.FuelID.Value);
                    }
                    return this.mFuelPrevQuery;
                }
            }

            /// <summary>
            /// Exact-time temperature readings, cached like GetFuelQuery.
            /// </summary>
            private string GetTempQuery() {
                if (this.mTempQuery == "") {
                    this.mTempQuery = string.Format(
                        @"SELECT time, value FROM [{0}].[dbo].ValuesTemperature 
                           WHERE idParameter = {1} 
                             AND (time = @czasStart OR time = @czasStop)",
                        this.mBaseName, this.mOtherParams.TemperatureID.Value);
                }
                return this.mTempQuery;
            }

            private string GetNearTempQuery(bool fromFut) {
                if (fromFut) {
                    if (this.mTempNextQuery == "") {
                        this.mTempNextQuery = string.Format(
                            @"SELECT TOP 1 time, value FROM [{0}].[dbo].ValuesTemperature 
                               WHERE idParameter = {1} 
                                 AND time > @czas ORDER BY time",
                            this.mBaseName, this.mOtherParams.TemperatureID.Value);
                    }
                    return this.mTempNextQuery;
                } else {
                    if (this.mTempPrevQuery == "") {
                        this.mTempPrevQuery = string.Format(
                            @"SELECT TOP 1 time, value FROM [{0}].[dbo].ValuesTemperature 
                               WHERE idParameter = {1} 
                                 AND time < @czas ORDER BY time DESC",
                            this.mBaseName, this.mOtherParams.TemperatureID.Value);
                    }
                    return this.mTempPrevQuery;
                }
            }

            /// <summary>
            /// Exact-time readings for the fuel-usage parameter, taken from the ValuesFuel table.
            /// </summary>
            private string GetFuelUsageQuery() {
                if (this.mFuelUsageQuery == "") {
                    this.mFuelUsageQuery = string.Format(
                        @"SELECT time, value FROM [{0}].[dbo].ValuesFuel
                           WHERE idParameter = {1}
                             AND (time = @czasStart OR time = @czasStop)",
                        this.mBaseName, this.mOtherParams.FuelUsageID.Value);
                }
                return this.mFuelUsageQuery;
            }

            /// <summary>
            /// Next or previous fuel-usage reading from ValuesFuel, chosen by fromFut.
            /// </summary>
            private string GetNearFuelUsageQuery(bool fromFut) {
                if (fromFut) {
                    if (this.mFuelUsageNextQuery == "") {
                        this.mFuelUsageNextQuery = string.Format(
                            @"SELECT TOP 1 time, value FROM [{0}].[dbo].ValuesFuel
                               WHERE idParameter = {1}
                                 AND time > @czas ORDER BY time",
                            this.mBaseName, this.mOtherParams.FuelUsageID.Value);
                    }
                    return this.mFuelUsageNextQuery;
                } else {
                    if (this.mFuelUsagePrevQuery == "") {
                        this.mFuelUsagePrevQuery = string.Format(
                            @"SELECT TOP 1 time, value FROM [{0}].[dbo].ValuesFuel
                               WHERE idParameter = {1}
                                 AND time < @czas ORDER BY time DESC",
                            this.mBaseName, this.mOtherParams.FuelUsageID.Value);
                    }
                    return this.mFuelUsagePrevQuery;
                }
            }

            /// <summary>
            /// Picks the values table from the parameter type and returns the query without
            /// ordering, which GetAnalogQuery adds. With ignFilter a third column holds the
            /// ignition state of the interval covering the sample, using a half-open [start, stop)
            /// test. For example, a sample at exactly 10:30 is not covered by an interval ending at
            /// 10:30.
            /// </summary>
            private string BuildAnalogQuery(bool ignFilter) {
                string cols = "SELECT TOP " + this.mPointsCnt.ToString() + " v.time, v.value ";
                string from = "";
                string where = " WHERE v.idParameter = " + this.mParamID.ToString();
                switch (this.mParamType) {
                    case ParamTypes.Fuel:
                    case ParamTypes.FuelUsage: from = "FROM [" + mBaseName + "].[dbo].ValuesFuel v"; break;
                    case ParamTypes.Speed: from = "FROM [" + mBaseName + "].[dbo].ValuesSpeed v"; break;
                    case ParamTypes.Rotation: from = "FROM [" + mBaseName + "].[dbo].ValuesRotation v"; break;
                    case ParamTypes.Temperature: from = "FROM [" + mBaseName + "].[dbo].ValuesTemperature v"; break;
                    case ParamTypes.Voltage: from = "FROM [" + mBaseName + "].[dbo].ValuesVoltage v"; break;
                    case ParamTypes.Location: cols = "SELECT TOP " + this.mPointsCnt.ToString() + " v.time, v.latitude, v.longitude "; from = "FROM [" + mBaseName + "].[dbo].ValuesLocation v"; break;
                    case ParamTypes.Analog:
                    case ParamTypes.Flags: from = "FROM [" + mBaseName + "].[dbo].ValuesAnalog v"; break;
                    case ParamTypes.Pressure: from = "FROM [" + mBaseName + "].[dbo].ValuesPressure v"; break;
                    case ParamTypes.Humidity: from = "FROM [" + mBaseName + "].[dbo].ValuesHumidity v"; break;
                    case ParamTypes.ElectricCurrent: from = "FROM [" + mBaseName + "].[dbo].ValuesElectricCurrent v"; break;
                    case ParamTypes.GSMLevel: from = "FROM [" + mBaseName + "].[dbo].ValuesGSMLevel v"; break;
                    case ParamTypes.VisibleSatelites: from = "FROM [" + mBaseName + "].[dbo].ValuesVisibleSatelites v"; break;
                    default: throw new ArgumentException(string.Format("Unknown analog ParamType = {0} parameter.", mParamType));
                }

                if (ignFilter) {
                    cols += ", vb.value ";
                    from += string.Format(
                        " LEFT OUTER JOIN [{0}].[dbo].ValuesBinary vb ON (vb.idParameter = {1} AND v.time >= vb.startTime AND v.time < vb.stopTime) ", 
                        this.mBaseName, this.mOtherParams.IgnitionID.Value);
                }

                return cols + from + where;
            }

            /// <summary>
            /// Polygon points of one area in idPoint order, with longitude first.
            /// </summary>
            private string GetAreaPointQuery() {
                if (this.mAreaPointQuery == "") {
                    this.mAreaPointQuery = string.Format(
                        "SELECT lon, lat FROM [{0}].[dbo].AreaPoints WHERE idArea = @idArea ORDER BY idPoint",
                        this.mBaseName);
                }
                return this.mAreaPointQuery;
            }

            private string GetAreaTagQuery() {
                if (this.mAreaTagQuery == "") {
                    this.mAreaTagQuery = string.Format(
                        "SELECT idAreaTag FROM [{0}].[dbo].RelTagsAreas WHERE idArea = @idArea ORDER BY idAreaTag",
                        this.mBaseName);
                }
                return this.mAreaTagQuery;
            }

            private string GetAreaRefString() {
                return string.Format(
                    @"SELECT DISTINCT t.idArea, l.operation, t.idAreaType, t.tolerance, archived, RTRIM(name) 
                        FROM [{0}].[dbo].Logs l, [{0}].[dbo].Areas t
                        WHERE t.idArea = l.idRec 
                          AND l.idTable = @cacheID
                          AND l.date >= @refTime 
                          AND l.operation IN (1, 2)
                        UNION
                      SELECT l2.idRec, l2.operation, null, null, null, null 
                        FROM [{0}].[dbo].Logs l2
                        WHERE l2.idTable = @cacheID 
                          AND l2.date >= @refTime 
                          AND l2.operation = 3",
                    this.mBaseName);
            }
        
            /// <summary>
            /// Full load of every area for CacheAreas, with a NULL operation column so the shape
            /// matches the change query.
            /// </summary>
            private string GetAreaSelString() {
                return string.Format(
                    "SELECT idArea, null, idAreaType, tolerance, archived, RTRIM(name) FROM [{0}].[dbo].Areas",
                    this.mBaseName);
            }

            /// <summary>
            /// Newest counter row for a measure object and counter type, both bound as parameters
            /// so one cached string serves distance and time.
            /// </summary>
            private string GetCntSynchQuery() {
                if (this.mCntSynchQuery == "") {
                    StringBuilder sb = new StringBuilder();
                    sb.Append("SELECT TOP 1 counter, readTime ");
                    sb.AppendFormat("  FROM [{0}].[dbo].FMSyncCounter ", this.mBaseName);
                    sb.Append(" WHERE idMeasureObject = @idMo ");
                    sb.Append("   AND idCounterType = @cntType ");
                    sb.Append(" ORDER BY readTime DESC ");
                    this.mCntSynchQuery = sb.ToString();
                }
                return this.mCntSynchQuery;
            }

            private string GetCountDistanceQuery() {
                if (this.mCountDistanceQuery == "") {
                    StringBuilder sb = new StringBuilder();
                    sb.Append("SELECT e.start, e.stop, e.distance ");
                    sb.AppendFormat("  FROM [{0}].[dbo].Events e ", this.mBaseName);
                    sb.AppendFormat(
                        "  JOIN [{0}].[dbo].EventConditions ec " +
                        "ON (ec.idEventCondition = e.idEventCondition AND idAggregateValue = {1}) ",
                        this.mBaseName, (int)mAggregationType);
                    sb.Append(" WHERE e.idMeasureObject = @idMo ");
                    sb.Append("   AND e.stop > @from ");
                    sb.Append(" ORDER BY e.start ");
                    this.mCountDistanceQuery = sb.ToString();
                }
                return this.mCountDistanceQuery;
            }
        
        #endregion

        #region Properties

        public int EventSaved {
            get { return this.mEventSaved; }
        }

        public int EventsDiscard {
            get { return this.mEventsDiscard; }
        }

        public int EventMerged {
            get { return this.mEventMerged; }
        }

        /// <summary>
        /// The cached query strings embed this id when built and are not cleared by this setter.
        /// </summary>
        public int ParameterID {
            get {
                return mParamID;
            }
            set {
                mParamID = value;
            }
        }

        public ParamTypes ParamType {
            get {
                return mParamType;
            }
            // Setting the type also decides mIsBinary, which routes GetData to GetBinaryData and
            // changes how CanAggregate and SetParam behave.
            set {
                mParamType = value;
                mIsBinary =  (mParamType == ParamTypes.Discrete ||
                              mParamType == ParamTypes.Hardware ||
                              mParamType == ParamTypes.SingleDiscrete ||
                              mParamType == ParamTypes.Power); 
            }
        }

        public EventCondition Condition {
            get {
                return this.mCondition;
            }
            set {
                this.mCondition = value;
            }
        }

        public SystemAgregation AggregationType {
            get { return this.mAggregationType; }
            set { this.mAggregationType = value; }
        }

        public int MeasObjIndex {
            get {
                return mMeasObjIndex;
            }
            set {
                mMeasObjIndex = value;
            }
        }

        public DateTime Start {
            get { return this.mStart; }
            set { this.mStart = value; }
        }

        public DateTime? Stop {
            get { return this.mStop; }
            set { this.mStop = value; }
        }

        public double MinDistance {
            get { return mMinDistance; }
            set { this.mMinDistance = value; }
        }

        /// <summary>
        /// Finished only when reading has reached mStop and every queued event has been saved.
        /// </summary>
        public bool AgregateEnd {
            get { return this.mAgregEnd && this.mEvents.Count == 0; }
        }

        public int PointsCnt {
            get { return this.mPointsCnt; }
        }

        public IMsgManager MsgManager {
            get { return this.mMsgManager; }
            set { this.mMsgManager = value; }
        }

        public TimeSpan DBExecuteTime {
            get { return this.mDBExecuteTime; }
        }
        #endregion

        #region Private classes

        /// <summary>
        /// Fallback values used by GetCntSynch when no counter row exists: counter 0 at the
        /// year-2000 date converted by ToUniversalTime.
        /// </summary>
        private class SynchTmp {
            public DateTime dt = new DateTime(2000, 1, 1).ToUniversalTime();
            public int cntVal = 0;
        }

        #endregion
    }
}
