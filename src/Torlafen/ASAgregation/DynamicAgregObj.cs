/*
 * Works through the finished trips of one measure object, oldest first, and stores driving
 * statistics for one trip per Agregate call through the addDynamicStat procedure. On the first
 * call it finds the latest stop among trips that already have stats and uses it as a lower bound
 * on trip start. It then queues every unsaved trip with a distance of at least 1. For the queue
 * head it loads parameter ids, speed samples with optional coordinates and engine speed samples.
 * Speeds of 60 and above get a limit from map reverse lookups, and RouteStatistics turns the
 * samples into figures for the procedure. mStats, the mNewRoutes queue and the cached SQL strings
 * carry state between calls, so MaxSpeed, MaxEngSpeed, MapConnection and StartTime should be set
 * before the first Agregate.
 */
namespace Torlafen.ASAgregation
{
    using Torlafen.CliSrvComm;
    using Torlafen.DataTypes;
    using Torlafen.MapInterface;
    using Torlafen.SrvTools;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Data.SqlTypes;
    using System.Text;
    using System.Threading;

    /// <summary>
    /// Computes driving statistics for finished trips of one measure object and saves them through
    /// addDynamicStat, one route per Agregate call.
    /// </summary>
    class DynamicAgregObj : AgregMeasObj
    {
        /// <summary>
        /// Lower bound used only when no trip of this object has saved stats yet. It is read once,
        /// when mLastRoute is first filled, so changing it later has no effect in the shown code.
        /// </summary>
        private DateTime mStartTime = DateTime.MinValue;

        /// <summary>
        /// Configured thresholds, copied into every new RouteStatistics and sent to the procedure;
        /// a null MaxEngSpeed also turns off engine speed reading.
        /// </summary>
        private int? mMaxSpeed = null;
        private int? mMaxEngSpeed = null;
        /// <summary>
        /// Parameter ids found by GetParams, with 0 meaning the object has no such parameter; a
        /// speed id of 0 skips speed reading entirely.
        /// </summary>
        private int mIdSpeed = 0;
        private int mIdEngSpeed = 0;
        /// <summary>
        /// Unlike the other two ids, this one is not reset per route; keeping the previous value
        /// lets GetParams notice a changed location parameter.
        /// </summary>
        private int mIdLocation = 0;

        /// <summary>
        /// Route being worked on; an IdRoute of 0 marks "no route", which AnalizeRoute and
        /// SaveRouteStats treat as nothing to do.
        /// </summary>
        private RouteStatistics mStats = null;

        /// <summary>
        /// Cached SQL text; an empty string means the query is built on its next use.
        /// </summary>
        private String mRouteQuery = "";
        private String mParamsQuery = "";
        private String mSpeedQuery = "";
        private String mEngSpeedQuery = "";

        /// <summary>
        /// Map access used for speed limits; if it is still null when a fast point is found, the
        /// exception is caught in GetSpeedLimits and the route stays queued.
        /// </summary>
        private MapConnectionMngr mMapConn = null;

        /// <summary>
        /// Map layers queried to find city and road type for each speed point.
        /// </summary>
        private List<String> mLayers = new List<String>() { "Area3", "Cities", "Roads" };

        /// <summary>
        /// Queue of routes still to analyse; the head is removed only after its stats are saved.
        /// </summary>
        private List<RouteStatistics> mNewRoutes = new List<RouteStatistics>();

        /// <summary>
        /// MinValue means the start point has not been read yet; once set, nothing in the shown
        /// code moves it again.
        /// </summary>
        private DateTime mLastRoute = DateTime.MinValue;

        /// <summary>
        /// The base gets a fresh index whose Index is 0; every query embeds idx.Index when it is
        /// built.
        /// </summary>
        public DynamicAgregObj( String dbName ) : base(dbName, new DynamicAgregObjIndex(dbName) ) {
        }

        /// <summary>
        /// Steps run in order; any failure returns false and leaves the current route queued for
        /// the next call.
        /// </summary>
        public override bool Agregate()
        {
            // Catches anything the steps throw outside their own handlers, logs it and reports
            // failure.
            try {
                // The start point is read once; later routes are found from the same mLastRoute.
                if (mLastRoute == DateTime.MinValue) {
                    if (!GetLastRoute())
                        return false;
                }

                // With an empty queue and no unsaved route this still returns true, leaving
                // IdRoute 0, so the call ends with true after doing no work.
                if (!GetRouteToAnalize())
                    return false;

                if (!AnalizeRoute())
                    return false;

                if (!SaveRouteStats())
                    return false;
            } catch(Exception ex) {
                LogMgr.Log(LogMgr.LogLevel.Error, ex);
                return false;
            }
            return true;
        }

        public override bool UsingParameter(int idParameter)
        {
            // This object ties itself to no parameter, so every id gives false.
            return false;
        }

        public override bool HaveID(int idAggreg)
        {
            // No aggregate id is reported as belonging to this object.
            return false;
        }

        /// <summary>
        /// No data is held here to release.
        /// </summary>
        public override void FreeData(DateTime from, int idDBUser)
        {
        }

        public override AggregObjSatus GetStatus()
        {
            // No status is produced; callers get null.
            return null;
        }

        bool GetLastRoute()
        {
            bool res = true;
            SqlDataReader dr = null;
            try {
                SqlCommand cmd = mConnection.CreateCommand();
                // MAX over no rows still returns one row holding NULL, which the IsDBNull check
                // turns into StartTime.
                cmd.CommandText = GetLastPointQuery();
                // Two minutes, since the aggregate scans all events of the object.
                cmd.CommandTimeout = 120;
                dr = cmd.ExecuteReader();
                if (dr.Read()) {
                    // With no routes saved yet, analysis starts from StartTime.
                    if (!dr.IsDBNull(0))
                        mLastRoute = dr.GetDateTime(0);
                    else
                        mLastRoute = mStartTime;
                } else {
                    mLastRoute = mStartTime;
                }
                dr.Close();

                // Nulled so the finally block does not close the reader a second time.
                dr = null;
            } catch (Exception ex) {
                LogMgr.Log(LogMgr.LogLevel.Error, ex);
                // mLastRoute stays MinValue, so the next Agregate repeats this lookup.
                res = false;
            } finally {
                if (dr != null)
                    dr.Close();
            }
            return res;
        }

        bool GetRouteToAnalize()
        {
            bool res = true;
            // Unfinished routes are retried before querying for new ones.
            if (mNewRoutes.Count > 0) {
                // Only id, start and stop are copied into a fresh object. Samples or limits added
                // by an earlier failed attempt on the same route are therefore dropped before the
                // retry.
                RouteStatistics queued = mNewRoutes[0];
                ClearRoute();
                mStats.IdRoute = queued.IdRoute;
                mStats.Start = queued.Start;
                mStats.Stop = queued.Stop;
                return res;
            }

            SqlDataReader dr = null;
            try {
                // Reset so mStats has IdRoute 0 when no new route is found, which makes analysis
                // and saving no-ops.
                ClearRoute();
                SqlCommand cmd = mConnection.CreateCommand();
                cmd.CommandText = GetRouteQuery();
                // Because mLastRoute is not advanced, each query returns every unsaved route since
                // that point. The NOT IN clause removes saved ones, and the queue is refilled only
                // when empty, so no route is queued twice.
                cmd.Parameters.Add("@start", SqlDbType.DateTime).Value = mLastRoute;
                cmd.CommandTimeout = 120;
                dr = cmd.ExecuteReader();
                while (dr.Read()) {
                    RouteStatistics stats = new RouteStatistics();
                    stats.MaxEngSpeed = mMaxEngSpeed;
                    stats.MaxSpeed = mMaxSpeed;
                    // Column order follows the SELECT in GetRouteQuery: id, start, stop.
                    stats.IdRoute = dr.GetInt32(0);
                    stats.Start = dr.GetDateTime(1);
                    stats.Stop = dr.GetDateTime(2);
                    mNewRoutes.Add(stats);
                }
                dr.Close();

                dr = null;
                // On a first attempt mStats is the queue head object itself; a later retry works
                // on a copy made from it.
                if (mNewRoutes.Count > 0)
                    mStats = mNewRoutes[0];
            } catch (Exception ex) {
                LogMgr.Log(LogMgr.LogLevel.Error, ex);
                DynamicAgregObjIndex idx = (DynamicAgregObjIndex)Index;
                // The measure object id is logged to identify which object's route query failed.
                LogMgr.Log(LogMgr.LogLevel.Information, "Error on {0} - ID = {1}", mBaseName, idx.Index);
                res = false;
            } finally {
                if (dr != null)
                    dr.Close();
            }
            return res;
        }

        void ClearRoute()
        {
            mStats = new RouteStatistics();
            mStats.MaxEngSpeed = mMaxEngSpeed;
            mStats.MaxSpeed = mMaxSpeed;
        }

        /// <summary>
        /// Returns false at the first failing step, leaving the route queued for the next call.
        /// </summary>
        bool AnalizeRoute()
        {
            // IdRoute 0 means nothing to analyse.
            if (mStats.IdRoute == 0)
                return true;

            // Must run first: it sets the parameter ids and may reset the cached speed query that
            // the next reads depend on.
            if (!GetParams())
                return false;

            if (!GetSpeed())
                return false;

            if (!GetEngineSpeed())
                return false;

            // Needs the speed samples loaded by GetSpeed, and must finish before AnalizeSpeed uses
            // the limits.
            if (!GetSpeedLimits())
                return false;

            mStats.AnalizeSpeed();
            mStats.AnalizeEngSpeed();

            return true;
        }

        bool GetSpeed()
        {
            // Without a speed parameter no samples are added, so the speed limit loop later has
            // nothing to visit.
            if (mIdSpeed == 0)
                return true;

            bool res = true;
            SqlDataReader dr = null;
            try {
                SqlCommand cmd = mConnection.CreateCommand();
                cmd.CommandText = GetSpeedQuery();
                // Both bounds are inclusive in the query, so samples at exactly start or stop are
                // kept.
                cmd.Parameters.Add("@start", SqlDbType.DateTime).Value = mStats.Start;
                cmd.Parameters.Add("@stop", SqlDbType.DateTime).Value = mStats.Stop;
                dr = cmd.ExecuteReader();
                while (dr.Read()) {
                    DateTime time = dr.GetDateTime(0);
                    // SqlDataReader.GetFloat reads a SQL real column; other column types raise
                    // InvalidCastException, which ends here as false.
                    float val = dr.GetFloat(1);
                    double lon = dr.GetDouble(2);
                    double lat = dr.GetDouble(3);
                    mStats.AddSpeed(time, val, lon, lat);
                }

                dr.Close();

                dr = null;
            } catch (Exception ex) {
                LogMgr.Log(LogMgr.LogLevel.Error, ex);
                res = false;
            } finally {
                if (dr != null)
                    dr.Close();
            }
            return res;
        }

        bool GetEngineSpeed()
        {
            // Engine speed is read only when a rotation parameter exists and a maximum is
            // configured.
            if (mIdEngSpeed == 0 || !mMaxEngSpeed.HasValue)
                return true;

            bool res = true;
            SqlDataReader dr = null;
            try {
                SqlCommand cmd = mConnection.CreateCommand();
                cmd.CommandText = GetEngSpeedQuery();
                cmd.Parameters.Add("@start", SqlDbType.DateTime).Value = mStats.Start;
                cmd.Parameters.Add("@stop", SqlDbType.DateTime).Value = mStats.Stop;
                dr = cmd.ExecuteReader();
                while (dr.Read()) {
                    DateTime time = dr.GetDateTime(0);
                    float val = dr.GetFloat(1);
                    mStats.AddEngSpeed(time, val);
                }

                dr.Close();

                dr = null;
            } catch (Exception ex) {
                LogMgr.Log(LogMgr.LogLevel.Error, ex);
                res = false;
            } finally {
                if (dr != null)
                    dr.Close();
            }
            return res;
        }

        bool GetSpeedLimits()
        {
            bool res = true;
            try {
                // A connection is taken from the manager on every route analysed.
                IMapDataSource map = mMapConn.GetConnection();
                // One PositionPoint is reused, with its coordinates overwritten for each lookup.
                PositionPoint pos = new PositionPoint();
                foreach (ValueSpeed val in mStats.SpeedValues) {
                    // Limits are looked up only for speeds of 60 and above to limit map calls.
                    if (val.Value < 60.0F)
                        continue;
                    // Points without a location carry 361 from the speed query and are skipped.
                    if (val.Latitude > 90 || val.Longitude > 180)
                        continue;

                    pos.Latitude = val.Latitude;
                    pos.Longitude = val.Longitude;
                    // Only the three layers in mLayers are asked for; the result's Cities, Streets
                    // and Roads lists drive the branches below.
                    PointDescriptionDet det = map.DegeocodeAtPoint( pos, mLayers);
                    // A failed lookup aborts the route so it is retried later.
                    if (det == null)
                        return false;

                    // Example: a city hit of length 0 with a street and a Street-type road gives
                    // 30. A city hit with nonzero length and a Highway road gives 140. A point
                    // with neither city nor road keeps whatever Limit it already had.
                    if (det.Cities.Count > 0) {
                        NamedPoint np = det.Cities[0];
                        // A city hit with zero length is treated as being inside a built-up area.
                        if (np.Lenght == 0) {
                            // Inside a built-up area, a road found without a street still counts
                            // as built-up. With neither a street nor a road, Limit is left
                            // unchanged.
                            if (det.Streets.Count > 0) {
                                if (det.Roads.Count > 0) {
                                    RoadPoint rp1 = det.Roads[0];
                                    val.Limit = GetSpeedLimit(rp1.Type, true);
                                } else {
                                    // A street inside a built-up area with no road type gets 50.
                                    val.Limit = 50;
                                }
                            } else if (det.Roads.Count > 0) {
                                RoadPoint rp2 = det.Roads[0];
                                val.Limit = GetSpeedLimit(rp2.Type, true);
                            }
                        } else if (det.Roads.Count > 0) {
                            RoadPoint rp1 = det.Roads[0];
                            val.Limit = GetSpeedLimit(rp1.Type, false);
                        }
                    } else if (det.Roads.Count > 0) {
                        RoadPoint rp1 = det.Roads[0];
                        val.Limit = GetSpeedLimit(rp1.Type, false);
                    }
                    // Short pause between map lookups to pace requests to the map source.
                    Thread.Sleep(10);
                }
            } catch (Exception ex) {
                LogMgr.Log(LogMgr.LogLevel.Error, ex);
                res = false;
            }
            return res;
        }

        /// <summary>
        /// Maps road type to a limit in km/h; only a few types depend on built-up area, and unknown
        /// types default to 50.
        /// </summary>
        float GetSpeedLimit(RoadType roadType, bool inBUA)
        {
            // Example: NationalRoad gives 50 when inBUA is true and 90 when false; Highway gives
            // 140 either way.
            switch (roadType) {
                case RoadType.Highway:
                    return 140;
                case RoadType.Speedway:
                    return 120;
                case RoadType.NationalRoad:
                case RoadType.RegionalRoad:
                case RoadType.Unknown:
                    return inBUA ? 50 : 90;
                case RoadType.LocalRoad:
                case RoadType.MainStreet:
                    return 50;
                case RoadType.Street:
                    return 30;
            }
            // Road types not listed above fall through to 50.
            return 50;
        }

        bool GetParams()
        {
            bool res = true;
            // Ids reset so a parameter removed since the last route is not reused.
            mIdSpeed = 0;
            mIdEngSpeed = 0;
            SqlDataReader dr = null;
            try {
                SqlCommand cmd = mConnection.CreateCommand();
                cmd.CommandText = GetParamsQuery();
                // If the object has no parameters at all, every id stays 0, so speed and engine
                // reads are skipped and the route is saved with whatever RouteStatistics holds.
                dr = cmd.ExecuteReader();
                while (dr.Read()) {
                    int idParam = dr.GetInt32(0);
                    // Parameter types other than these three are ignored.
                    switch ((ParamTypes)dr.GetInt32(1)) {
                        case ParamTypes.Speed:
                            mIdSpeed = idParam;
                            break;
                        case ParamTypes.Rotation:
                            mIdEngSpeed = idParam;
                            break;
                        case ParamTypes.Location:
                            // A changed location parameter invalidates the cached speed query,
                            // which embeds its id.
                            if (idParam != mIdLocation)
                                mSpeedQuery = "";
                            // If an object has several location parameters, the last row read
                            // wins.
                            mIdLocation = idParam;
                            break;
                    }
                }

                dr.Close();

                dr = null;
            } catch (Exception ex) {
                LogMgr.Log(LogMgr.LogLevel.Error, ex);
                res = false;
            } finally {
                if (dr != null)
                    dr.Close();
            }
            return res;
        }

        bool SaveRouteStats()
        {
            if (mStats.IdRoute == 0)
                return true;

            bool res = true;

            try {
                SqlCommand cmd = mConnection.CreateCommand();
                // Sending the parameters by name, one per statistic, means a null group is sent as
                // explicit SQL NULLs rather than left out.
                cmd.CommandType = CommandType.StoredProcedure;
                // The procedure is called in the object's own database.
                cmd.CommandText = "[" + mBaseName + "].[dbo].addDynamicStat";

                cmd.Parameters.Add("@idEvent", SqlDbType.Int).Value = mStats.IdRoute;
                // The configured thresholds are stored with the results so each saved row records
                // the limits it was judged against.
                if (mStats.MaxSpeed != null)
                    cmd.Parameters.Add("@maxSpeed", SqlDbType.Int).Value = mStats.MaxSpeed.Value;
                else
                    cmd.Parameters.Add("@maxSpeed", SqlDbType.Int).Value = SqlInt32.Null;

                if (mStats.MaxEngSpeed != null)
                    cmd.Parameters.Add("@maxEngSpeed", SqlDbType.Int).Value = mStats.MaxEngSpeed.Value;
                else
                    cmd.Parameters.Add("@maxEngSpeed", SqlDbType.Int).Value = SqlInt32.Null;

                // Each statistic group that RouteStatistics left null is sent as a full set of
                // NULLs for its columns.
                if (mStats.OverSpeed != null) {
                    cmd.Parameters.Add("@overSpeedCnt", SqlDbType.Int).Value = mStats.OverSpeed.Count;
                    cmd.Parameters.Add("@overSpeedTime", SqlDbType.Int).Value = mStats.OverSpeed.Time;
                    cmd.Parameters.Add("@overSpeedAvg", SqlDbType.Real).Value = mStats.OverSpeed.Average;
                } else {
                    cmd.Parameters.Add("@overSpeedCnt", SqlDbType.Int).Value = SqlInt32.Null;
                    cmd.Parameters.Add("@overSpeedTime", SqlDbType.Int).Value = SqlInt32.Null;
                    cmd.Parameters.Add("@overSpeedAvg", SqlDbType.Real).Value = SqlSingle.Null;
                }

                if (mStats.LimitSpeed != null) {
                    cmd.Parameters.Add("@speedLimitCnt", SqlDbType.Int).Value = mStats.LimitSpeed.Count;
                    cmd.Parameters.Add("@speedLimitTime", SqlDbType.Int).Value = mStats.LimitSpeed.Time;
                    cmd.Parameters.Add("@speedLimitAvg", SqlDbType.Real).Value = mStats.LimitSpeed.Average;
                    cmd.Parameters.Add("@speedLimitMax", SqlDbType.Real).Value = mStats.LimitSpeed.MaxValue;
                } else {
                    cmd.Parameters.Add("@speedLimitCnt", SqlDbType.Int).Value = SqlInt32.Null;
                    cmd.Parameters.Add("@speedLimitTime", SqlDbType.Int).Value = SqlInt32.Null;
                    cmd.Parameters.Add("@speedLimitAvg", SqlDbType.Real).Value = SqlSingle.Null;
                    cmd.Parameters.Add("@speedLimitMax", SqlDbType.Real).Value = SqlSingle.Null;
                }

                if (mStats.OverEngSpeed != null) {
                    cmd.Parameters.Add("@overEngineCnt", SqlDbType.Int).Value = mStats.OverEngSpeed.Count;
                    cmd.Parameters.Add("@overEngineTime", SqlDbType.Int).Value = mStats.OverEngSpeed.Time;
                    cmd.Parameters.Add("@overEngineAvg", SqlDbType.Real).Value = mStats.OverEngSpeed.Average;
                    cmd.Parameters.Add("@overEngineMax", SqlDbType.Real).Value = mStats.OverEngSpeed.MaxValue;
                } else {
                    cmd.Parameters.Add("@overEngineCnt", SqlDbType.Int).Value = SqlInt32.Null;
                    cmd.Parameters.Add("@overEngineTime", SqlDbType.Int).Value = SqlInt32.Null;
                    cmd.Parameters.Add("@overEngineAvg", SqlDbType.Real).Value = SqlSingle.Null;
                    cmd.Parameters.Add("@overEngineMax", SqlDbType.Real).Value = SqlSingle.Null;
                }

                // A zero count means no acceleration events, so the average and maximum are sent
                // as NULL instead of as numbers.
                if (mStats.Accelerations.AccCount > 0) {
                    cmd.Parameters.Add("@deltaVAccAvg", SqlDbType.Real).Value = mStats.Accelerations.AccAverage;
                    cmd.Parameters.Add("@deltaVAccMax", SqlDbType.Real).Value = mStats.Accelerations.AccMax;
                } else {
                    cmd.Parameters.Add("@deltaVAccAvg", SqlDbType.Real).Value = SqlSingle.Null;
                    cmd.Parameters.Add("@deltaVAccMax", SqlDbType.Real).Value = SqlSingle.Null;
                }

                if (mStats.Accelerations.BreakCount > 0) {
                    cmd.Parameters.Add("@deltaVBreakAvg", SqlDbType.Real).Value = mStats.Accelerations.BreakAverage;
                    cmd.Parameters.Add("@deltaVBreakMax", SqlDbType.Real).Value = mStats.Accelerations.BreakMax;
                } else {
                    cmd.Parameters.Add("@deltaVBreakAvg", SqlDbType.Real).Value = SqlSingle.Null;
                    cmd.Parameters.Add("@deltaVBreakMax", SqlDbType.Real).Value = SqlSingle.Null;
                }

                // The route is removed from the queue only after this returns; a throw here leaves
                // it at the head.
                cmd.ExecuteNonQuery();

                // The route is dequeued only after a successful save, so failures retry the same
                // route.
                ClearRoute();
                // Removes the head, which the next GetRouteToAnalize would otherwise pick up
                // again.
                if (mNewRoutes.Count > 0)
                    mNewRoutes.RemoveAt(0);
            } catch (Exception ex) {
                LogMgr.Log(LogMgr.LogLevel.Error, ex);
                // The route stays queued, so the next Agregate rebuilds mStats from it and
                // analyses it again.
                res = false;
            }

            return res;
        }

        String GetLastPointQuery()
        {
            StringBuilder cmd = new StringBuilder();
            DynamicAgregObjIndex idx = (DynamicAgregObjIndex)Index;
            // Latest stop of any route that already has stats; null when none exist.
            cmd.Append("SELECT MAX(ev.stop) ");
            // Comma join; the WHERE clause below limits it to events that have a DynamicStats row.
            cmd.AppendFormat( "FROM [{0}].[dbo].Events ev, [{0}].[dbo].DynamicStats ds ", mBaseName );
            cmd.Append(" WHERE ds.idEvent = ev.idEvent ");
            // The measure object id is written into the SQL text as a literal, not passed as a
            // parameter.
            cmd.AppendFormat(" AND ev.idMeasureObject = {0} ", idx.Index );
            return cmd.ToString();
        }
        
        /// <summary>
        /// Cached after the first call; the measure object id and base name are fixed per object.
        /// </summary>
        String GetRouteQuery() {
            if ( mRouteQuery != "" )
                return mRouteQuery;

            DynamicAgregObjIndex idx = (DynamicAgregObjIndex)Index;   
            StringBuilder cmd = new StringBuilder();
            cmd.Append("SELECT ev.idEvent, ev.start, ev.stop ");
            cmd.AppendFormat("FROM [{0}].[dbo].Events ev, [{0}].[dbo].EventConditions evc ", mBaseName);
            cmd.Append(" WHERE evc.idEventCondition = ev.idEventCondition ");
            // Only events whose condition has aggregate value 1 are taken as routes here.
            cmd.AppendFormat(" AND evc.idAggregateValue = {0} ", 1);
            cmd.AppendFormat(" AND ev.idMeasureObject = {0} ", idx.Index);
            // Only routes with distance of at least 1 and not yet in DynamicStats are returned,
            // oldest first.
            cmd.Append("   AND ev.distance >= 1 ");
            cmd.Append("   AND ev.start >= @start ");
            // Routes already saved are excluded, so a route is stored at most once by this query's
            // results.
            cmd.AppendFormat(" AND ev.idEvent NOT IN (SELECT idEvent FROM [{0}].[dbo].DynamicStats) ", mBaseName);
            cmd.Append(" ORDER BY ev.start ");

            mRouteQuery = cmd.ToString();
            return mRouteQuery;
        }

        String GetParamsQuery() {
            if (mParamsQuery != "")
                return mParamsQuery;

            DynamicAgregObjIndex idx = (DynamicAgregObjIndex)Index;
            // Built from the base name and measure object id, both of which are read only here.
            mParamsQuery = String.Format( "SELECT idParameter, idParamType FROM [{0}].[dbo].Parameters WHERE idMeasureObject = {1}", mBaseName, idx.Index);
            return mParamsQuery;
        }

        /// <summary>
        /// Cached across routes; reset only when the location parameter changes, not when the speed
        /// parameter does.
        /// </summary>
        String GetSpeedQuery() {
            if (mSpeedQuery != "")
                return mSpeedQuery;

            // A location parameter id of 0 means no location data, so the second form is built.
            if (mIdLocation != 0) {
                StringBuilder cmd = new StringBuilder();
                cmd.Append("SELECT v.time, v.value, l.longitude, l.latitude ");
                cmd.AppendFormat("  FROM [{0}].[dbo].ValuesSpeed v ", mBaseName);
                // Inner join on equal timestamps: speed samples with no location row at the same
                // time are not returned.
                cmd.AppendFormat("  JOIN [{0}].[dbo].ValuesLocation l ON (l.idParameter = {1} AND l.time = v.time) ", mBaseName, mIdLocation);
                // mIdSpeed is written into the text when the query is built and is not refreshed
                // while the cache holds.
                cmd.AppendFormat(" WHERE v.idParameter = {0}", mIdSpeed);
                cmd.Append("   AND v.time >= @start AND v.time <= @stop ");
                cmd.Append(" ORDER BY v.time ");
                mSpeedQuery = cmd.ToString();
            } else {
                // Without location, 361 is returned for both coordinates as an out-of-range
                // marker.
                mSpeedQuery = String.Format("SELECT time, value, 361, 361 FROM [{0}].[dbo].ValuesSpeed WHERE idParameter = {1} AND time >= @start AND time <= @stop " +
                                            "   ORDER BY time ", mBaseName, mIdSpeed);
            }

            return mSpeedQuery;
        }

        String GetEngSpeedQuery() {
            if (mEngSpeedQuery != "")
                return mEngSpeedQuery;

            // mIdEngSpeed is fixed in the text at first build; nothing in the shown code clears
            // this cache.
            mEngSpeedQuery = String.Format( "SELECT time, value FROM [{0}].[dbo].ValuesRotation WHERE idParameter = {1} AND time >= @start AND time <= @stop " +
                                            "ORDER BY time ", mBaseName, mIdEngSpeed );
            return mEngSpeedQuery;
        }

        #region PROPERTIES
        /// <summary>
        /// A new value reaches a route only when the next RouteStatistics is created, by ClearRoute
        /// or by the route query.
        /// </summary>
        public int? MaxSpeed{
            get { return mMaxSpeed; }
            set { mMaxSpeed = value; }
        }

        /// <summary>
        /// While null, GetEngineSpeed reads no engine samples at all.
        /// </summary>
        public int? MaxEngSpeed {
            get { return mMaxEngSpeed; }
            set { mMaxEngSpeed = value; }
        }

        /// <summary>
        /// Read by GetSpeedLimits for every route with speeds of 60 and above.
        /// </summary>
        public MapConnectionMngr MapConnection {
            get { return mMapConn; }
            set { mMapConn = value; }
        }

        /// <summary>
        /// Used only until the first successful GetLastRoute.
        /// </summary>
        public DateTime StartTime {
            get {
                return mStartTime;
            }
            set {
                mStartTime = value;
            }
        }

        #endregion
    }
}
