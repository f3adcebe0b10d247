/*
 * Tracks how planned routes of one measured object in one database are actually driven, as a step
 * machine that Agregate moves forward by one step per call. The steps are: load schedules,
 * executions, points and stored itineraries; insert executions not yet in the database; match area
 * events and movement segments against them; write back changed executions and itineraries; then
 * send summaries for finished executions and drop them. mRoutes keeps the schedules across calls,
 * and mLastPoint marks how far events have been consumed, so each cycle resumes where the last one
 * stopped. Each step that reaches the database opens its own transaction, and a failed step is
 * repeated on the next call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Text;
using Torlafen.CliSrvComm;
using Torlafen.DataTypes;
using Torlafen.SrvTools;

namespace Torlafen.ASAgregation
{
    internal class RouteAggregObj : AgregMeasObj
    {
        /// <summary>
        /// Step that the next Agregate call runs; it only moves on when the current step succeeds.
        /// </summary>
        private Tasks mActTask = Tasks.GetData;
        /// <summary>
        /// How far area events and movement segments have been consumed; null until loaded from
        /// stored itineraries or taken from a schedule start.
        /// </summary>
        private DateTime? mLastPoint = null;
        /// <summary>
        /// Schedules kept between cycles, so GetSchedule can match rows read later to schedules
        /// already in memory.
        /// </summary>
        private List<RoutePlannerSchedule> mRoutes = new List<RoutePlannerSchedule>();
        /// <summary>
        /// Becomes true after the first successful itinerary load and then stays true, so stored
        /// itineraries are read from the database at most once per object.
        /// </summary>
        private bool mItineraryLoaded = false;
        /// <summary>
        /// Query text caches; an empty string means the text has not been built yet.
        /// </summary>
        private string mLastPointQuery = "";
        private string mRoutesQuery = "";
        private string mRoutePointsQuery = "";
        private string mRouteItineraryQuery = "";
        private string mAreasQuery = "";
        private string mSegmentQuery = "";
        /// <summary>
        /// Receiver of route summaries; when null, finished executions are dropped without any
        /// message.
        /// </summary>
        private IMsgManager mMsgManager = null;
        /// <summary>
        /// Progress reported through SetAreaAggProgress; AnalizeAreas uses it to move mLastPoint
        /// forward when no new area events are found.
        /// </summary>
        private DateTime? mAggProgress = null;
        /// <summary>
        /// Starts at the construction time, so CanAggregate turns true as soon as the clock moves
        /// past it.
        /// </summary>
        private DateTime mNextTest = DateTime.Now;

        /// <summary>
        /// The index starts with IdMO and IdParameter at 0; the queries read both values from it.
        /// </summary>
        public RouteAggregObj(string dbName)
            : base(dbName, new RouteObjIndex(dbName))
        {
        }

        /// <summary>
        /// Runs one step and returns false if that step failed or threw. On failure mActTask keeps
        /// its value, so the next call retries the same step instead of skipping ahead.
        /// </summary>
        public override bool Agregate()
        {
            try
            {
                switch (mActTask)
                {
                    case Tasks.GetData:
                        // With no schedules loaded the machine stays on GetData and waits four
                        // hours; for example a run at 08:00 that finds nothing makes CanAggregate
                        // false until just after 12:00.
                        if (!GetData())
                            return false;
                        if (mRoutes.Count > 0)
                            mActTask = Tasks.SaveNewExecution;
                        else
                            mNextTest = DateTime.Now.AddHours(4);
                        break;
                    case Tasks.SaveNewExecution:
                        if (!SaveNewExecutions())
                            return false;
                        mActTask = Tasks.Analize;
                        break;
                    case Tasks.Analize:
                        if (!Analize())
                            return false;
                        mActTask = Tasks.SaveItinerary;
                        break;
                    case Tasks.SaveItinerary:
                        if (!SaveItinerary())
                            return false;
                        mActTask = Tasks.FreeData;
                        break;
                    case Tasks.FreeData:
                        // After the free step the cycle starts again from GetData, which re-reads
                        // schedules and reuses those still held in mRoutes.
                        FreeRoutes();
                        mActTask = Tasks.GetData;
                        break;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged rather than passed on, and the step is left unchanged for
                // a retry.
                LogMgr.Log(LogMgr.LogLevel.Error, ex);
                return false;
            }
            return true;
        }

        public override bool UsingParameter(int idParameter)
        {
            // The object uses a parameter when it matches the IdParameter stored in its route
            // index.
            RouteObjIndex index = (RouteObjIndex)Index;
            return index.IdParameter == idParameter;
        }

        public override bool HaveID(int idAggreg)
        {
            RouteObjIndex index = (RouteObjIndex)Index;
            return index.IdParameter == idAggreg;
        }

        public override void FreeData(DateTime from, int idDBUser)
        {
        }

        public override AggregObjSatus GetStatus()
        {
            throw new Exception("Status is not available");
        }

        /// <summary>
        /// Lets the caller skip this object until the wait set after an empty load has passed.
        /// </summary>
        public override bool CanAggregate()
        {
            return mNextTest < DateTime.Now;
        }

        /// <summary>
        /// Stored only; AnalizeAreas reads it on its next run.
        /// </summary>
        public void SetAreaAggProgress(DateTime aggProgress)
        {
            mAggProgress = aggProgress;
        }

        private string QuotedBaseName
        {
            // Doubles every closing bracket so the name can sit inside [ ] in T-SQL; for example
            // a]b becomes a]]b. A null name passes through as null.
            get { return mBaseName == null ? mBaseName : mBaseName.Replace("]", "]]"); }
        }

        /// <summary>
        /// Loads schedules and their data inside one transaction, which is committed only if every
        /// load succeeds.
        /// </summary>
        private bool GetData()
        {
            SqlTransaction trans = null;
            try
            {
                trans = mConnection.BeginTrans();
                // The last point is read from the database only while it is unknown; once set, it
                // is carried forward in memory.
                if (!mLastPoint.HasValue)
                    mLastPoint = GetLastPoint(trans);
                if (!GetRoutes(trans))
                {
                    trans.Rollback();
                    trans = null;
                    return false;
                }
                // With no stored itinerary to start from, analysis begins at the start of the
                // first schedule in the list, but only if that start is already in the past in
                // UTC.
                if (!mLastPoint.HasValue && mRoutes.Count > 0)
                {
                    if (mRoutes[0].Start < DateTime.Now.ToUniversalTime())
                        mLastPoint = mRoutes[0].Start;
                }
                trans.Commit();
                trans = null;
            }
            catch (Exception ex)
            {
                LogMgr.Log(LogMgr.LogLevel.Error, ex);
                if (trans != null)
                    trans.Rollback();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads one row per schedule and execution pair, builds or updates schedules from it, then
        /// creates new executions and loads route points. Every step here must succeed before the
        /// next one runs.
        /// </summary>
        private bool GetRoutes(SqlTransaction trans)
        {
            bool result = true;
            SqlDataReader reader = null;
            try
            {
                SqlCommand cmd = mConnection.CreateCommand(trans);
                cmd.CommandText = GetRoutesQuery();
                // Only schedules that started before the current UTC time are returned.
                cmd.Parameters.Add("@actDate", SqlDbType.DateTime).Value = DateTime.Now.ToUniversalTime();
                reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    int idSchedule = reader.GetInt32(0);
                    DateTime start = reader.GetDateTime(2);
                    DateTime stop = reader.GetDateTime(3);
                    // Schedules whose stop time is not after their start time are skipped
                    // completely.
                    if (stop <= start)
                        continue;

                    // A schedule that GetSchedule has just created still has IdSchedule 0, so its
                    // fields are filled in from the first row that mentions it; later rows for the
                    // same schedule add only executions.
                    RoutePlannerSchedule schedule = GetSchedule(idSchedule);
                    if (schedule.IdSchedule == 0)
                    {
                        schedule.IdSchedule = idSchedule;
                        schedule.IdRoute = reader.GetInt32(1);
                        schedule.Start = start;
                        schedule.Stop = stop;
                        schedule.Name = reader.GetString(4);
                    }
                    // A null execution id comes from the outer join and means the schedule has no
                    // unfinished execution stored.
                    if (!reader.IsDBNull(5))
                    {
                        int idExecution = reader.GetInt32(5);
                        RoutePlannerExecution execution = schedule.AddExecution(idExecution);
                        if (!reader.IsDBNull(6))
                            execution.Start = reader.GetDateTime(6);
                        if (!reader.IsDBNull(7))
                            execution.Stop = reader.GetDateTime(7);
                    }
                }
            }
            catch (Exception ex)
            {
                LogMgr.Log(LogMgr.LogLevel.Error, ex);
                result = false;
            }
            finally
            {
                // The reader has to be closed before the same connection runs the next command.
                if (reader != null)
                    reader.Close();
            }

            if (!result)
                return false;
            // Runs only after all rows are read, so each schedule already holds its stored
            // executions when CreateNewExecution is called on it.
            CreateExecutions();
            return GetRoutePoints(trans);
        }

        /// <summary>
        /// Finds a schedule by id, or appends an empty one to mRoutes and returns it; a miss
        /// therefore always grows the list.
        /// </summary>
        private RoutePlannerSchedule GetSchedule(int idSchedule)
        {
            foreach (RoutePlannerSchedule schedule in mRoutes)
            {
                if (schedule.IdSchedule == idSchedule)
                    return schedule;
            }
            RoutePlannerSchedule newSchedule = new RoutePlannerSchedule();
            mRoutes.Add(newSchedule);
            return newSchedule;
        }

        private void CreateExecutions()
        {
            foreach (RoutePlannerSchedule schedule in mRoutes)
                schedule.CreateNewExecution();
        }

        /// <summary>
        /// Loads the points of each schedule that has none yet, so points are read once per
        /// schedule while it stays in mRoutes.
        /// </summary>
        private bool GetRoutePoints(SqlTransaction trans)
        {
            bool result = true;
            SqlDataReader reader = null;
            try
            {
                SqlCommand cmd = mConnection.CreateCommand(trans);
                cmd.CommandText = GetRoutePointsQuery();
                // One command is reused for every route, and only its parameter value changes
                // between runs.
                cmd.Parameters.Add("@idRoute", SqlDbType.Int);
                foreach (RoutePlannerSchedule schedule in mRoutes)
                {
                    if (schedule.HavePoints())
                        continue;

                    cmd.Parameters[0].Value = schedule.IdRoute;
                    reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        RoutePlannerPoint point = new RoutePlannerPoint();
                        point.IdPoint = reader.GetInt32(0);
                        point.IdArea = reader.GetInt32(1);
                        point.VisitOption = (VisitAreaConditions)reader.GetInt32(2);
                        schedule.AddPoint(point);
                    }
                    // SqlClient allows only one open reader per connection by default, so each
                    // reader is closed before the next ExecuteReader.
                    reader.Close();
                    reader = null;
                }
            }
            catch (Exception ex)
            {
                LogMgr.Log(LogMgr.LogLevel.Error, ex);
                result = false;
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }

            // Stored itineraries are loaded only after points exist, and only until one load
            // succeeds.
            if (result && !mItineraryLoaded)
                return GetItineraries(trans);
            return result;
        }

        /// <summary>
        /// Loads the stored itinerary rows of every execution that already has a database id. A
        /// failure leaves mItineraryLoaded false, so the load is tried again on the next cycle.
        /// </summary>
        private bool GetItineraries(SqlTransaction trans)
        {
            bool result = true;
            SqlDataReader reader = null;
            try
            {
                SqlCommand cmd = mConnection.CreateCommand(trans);
                cmd.CommandText = GetRouteItineraryQuery();
                cmd.Parameters.Add("@idExecution", SqlDbType.Int);
                foreach (RoutePlannerSchedule schedule in mRoutes)
                {
                    foreach (RoutePlannerExecution execution in schedule.Executions)
                    {
                        // An id of 0 marks an execution that is not yet in the database and so has
                        // no stored rows.
                        if (execution.IdExecution == 0)
                            continue;

                        cmd.Parameters[0].Value = execution.IdExecution;
                        reader = cmd.ExecuteReader();
                        while (reader.Read())
                        {
                            int idPoint = reader.GetInt32(0);
                            int number = reader.GetInt32(1);
                            DateTime arrive = reader.GetDateTime(2);
                            DateTime depart = reader.GetDateTime(3);
                            RoutePlannerItinerary itinerary = new RoutePlannerItinerary(number, arrive, depart);
                            // Rows are loaded as already saved with their stored visited flag, so
                            // only later changes are written back. The stop time starts at zero:
                            // GetSummary counts the execution's segments again from its start.
                            itinerary.StopTime = 0;
                            itinerary.Visited = reader.GetBoolean(5);
                            itinerary.Saved = true;
                            execution.AddItinerary(idPoint, itinerary);
                        }
                        reader.Close();
                        reader = null;
                    }
                }
            }
            catch (Exception ex)
            {
                LogMgr.Log(LogMgr.LogLevel.Error, ex);
                result = false;
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
            mItineraryLoaded = result;
            return result;
        }

        /// <summary>
        /// Returns the latest stored depart time over every itinerary of this measured object, or
        /// null when there are none. A NULL MAX comes back as DBNull and fails the DateTime test.
        /// </summary>
        private DateTime? GetLastPoint(SqlTransaction trans)
        {
            SqlCommand cmd = mConnection.CreateCommand(trans);
            cmd.CommandText = GetLastPointQuery();
            object value = cmd.ExecuteScalar();
            if (value is DateTime)
                return (DateTime)value;
            return null;
        }

        /// <summary>
        /// Matches new area events against the schedules and then reads movement segments, both in
        /// one transaction. Routes are ended only after a successful commit.
        /// </summary>
        private bool Analize()
        {
            // There is nothing to analyse when no schedule is loaded and no start point is known.
            if (mRoutes.Count == 0 && !mLastPoint.HasValue)
                return true;

            SqlTransaction trans = null;
            try
            {
                trans = mConnection.BeginTrans();
                if (!AnalizeAreas(trans))
                {
                    trans.Rollback();
                    trans = null;
                    return false;
                }
                if (!GetSummary(trans))
                {
                    trans.Rollback();
                    trans = null;
                    return false;
                }
                trans.Commit();
                trans = null;
                SetEndRoutes();
            }
            catch (Exception ex)
            {
                LogMgr.Log(LogMgr.LogLevel.Error, ex);
                if (trans != null)
                    trans.Rollback();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sends every new area event to every schedule and moves mLastPoint to the stop of the
        /// last row read.
        /// </summary>
        private bool AnalizeAreas(SqlTransaction trans)
        {
            bool result = true;
            SqlDataReader reader = null;
            try
            {
                SqlCommand cmd = mConnection.CreateCommand(trans);
                cmd.CommandText = GetAreasQuery();
                // The parameter is added only when a last point exists, in step with the condition
                // GetAreasQuery adds under the same test.
                if (mLastPoint.HasValue)
                    cmd.Parameters.Add("@lastPoint", SqlDbType.DateTime).Value = mLastPoint.Value;
                int count = 0;
                reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    DateTime start = reader.GetDateTime(0);
                    DateTime stop = reader.GetDateTime(1);
                    int idArea = reader.GetInt32(2);
                    foreach (RoutePlannerSchedule schedule in mRoutes)
                        schedule.CheckArea(start, stop, idArea);
                    // Rows come ordered by start, so after the loop mLastPoint holds the stop of
                    // the latest-starting event in this batch of at most 20.
                    mLastPoint = stop;
                    count++;
                }
                // With no new events, reported progress can still move the point forward; for
                // example a last point of 10:00 and progress of 10:30 give 10:30.
                if (count == 0)
                {
                    if (mAggProgress.HasValue && mAggProgress.Value > mLastPoint.Value)
                        mLastPoint = mAggProgress.Value;
                }
            }
            catch (Exception ex)
            {
                LogMgr.Log(LogMgr.LogLevel.Error, ex);
                result = false;
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
            return result;
        }

        /// <summary>
        /// Feeds each unfinished execution the movement segments between where it last stopped and
        /// mLastPoint, so distances and stops are counted only up to the point already analysed for
        /// areas.
        /// </summary>
        private bool GetSummary(SqlTransaction trans)
        {
            bool result = true;
            if (mRoutes.Count == 0 || !mLastPoint.HasValue)
                return result;

            SqlDataReader reader = null;
            try
            {
                SqlCommand cmd = mConnection.CreateCommand(trans);
                cmd.CommandText = GetSegmentQuery();
                cmd.Parameters.Add("@start", SqlDbType.DateTime);
                cmd.Parameters.Add("@stop", SqlDbType.DateTime);
                foreach (RoutePlannerSchedule schedule in mRoutes)
                {
                    foreach (RoutePlannerExecution execution in schedule.Executions)
                    {
                        // Finished executions take no more segments.
                        if (execution.Ready())
                            continue;

                        // Continues after the last segment already counted, or starts at the
                        // planned start when none has been counted yet.
                        DateTime from = execution.LastSegment.HasValue ? execution.LastSegment.Value : execution.PlanStart;
                        // An execution whose window starts after the analysed point has nothing to
                        // read yet.
                        if (mLastPoint.Value < from)
                            continue;
                        DateTime to = mLastPoint.Value;
                        cmd.Parameters[0].Value = from;
                        cmd.Parameters[1].Value = to;
                        // The query returns every segment that overlaps the window, that is one
                        // starting no later than its end and stopping after its start.
                        reader = cmd.ExecuteReader();
                        while (reader.Read())
                        {
                            DateTime segStart = reader.GetDateTime(0);
                            DateTime segStop = reader.GetDateTime(1);
                            float distance = 0f;
                            if (!reader.IsDBNull(2))
                                distance = reader.GetFloat(2);
                            // A segment that ends after the analysed point is left for a later
                            // cycle; rows are ordered by start, so reading stops there.
                            if (segStop > mLastPoint.Value)
                                break;
                            execution.AddSegment(segStart, segStop, distance);
                            // Once the execution reports itself ready, its remaining segments are
                            // not read.
                            if (execution.Ready())
                                break;
                        }
                        reader.Close();
                        reader = null;
                    }
                }
            }
            catch (Exception ex)
            {
                LogMgr.Log(LogMgr.LogLevel.Error, ex);
                result = false;
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
            return result;
        }

        /// <summary>
        /// Ends executions whose planned stop is well behind the analysed data, even though they
        /// never became ready on their own.
        /// </summary>
        private void SetEndRoutes()
        {
            DateTime now = DateTime.Now.ToUniversalTime();
            foreach (RoutePlannerSchedule schedule in mRoutes)
            {
                foreach (RoutePlannerExecution execution in schedule.Executions)
                {
                    // Executions that are already finished or still have unsaved changes are
                    // skipped, as are those planned to stop in the future.
                    if (execution.Ready() || execution.Changed || execution.PlanStop > now)
                        continue;
                    // The planned stop must lie more than a day before mLastPoint; for example a
                    // stop at 08:00 with mLastPoint at 09:00 the next day qualifies, but a last
                    // point at 07:00 the next day does not.
                    if (mLastPoint.HasValue && execution.PlanStop < mLastPoint.Value.AddDays(-1))
                        execution.SetEnd();
                }
            }
        }

        /// <summary>
        /// Inserts every execution that has no database id, all in one transaction. If anything
        /// fails, the ids already handed out are set back to 0 because the rollback removes those
        /// rows, so the next retry inserts them again.
        /// </summary>
        private bool SaveNewExecutions()
        {
            if (mRoutes.Count == 0)
                return true;

            SqlTransaction trans = null;
            // Records the executions given ids in this transaction, so they can be reset after a
            // rollback.
            List<RoutePlannerExecution> added = new List<RoutePlannerExecution>();
            try
            {
                trans = mConnection.BeginTrans();
                foreach (RoutePlannerSchedule schedule in mRoutes)
                {
                    foreach (RoutePlannerExecution execution in schedule.Executions)
                    {
                        if (execution.IdExecution == 0)
                        {
                            if (!SaveNewExecution(schedule.IdSchedule, execution, trans))
                            {
                                trans.Rollback();
                                trans = null;
                                foreach (RoutePlannerExecution ae in added)
                                    ae.IdExecution = 0;
                                return false;
                            }
                            added.Add(execution);
                        }
                    }
                }
                trans.Commit();
                trans = null;
            }
            catch (Exception ex)
            {
                LogMgr.Log(LogMgr.LogLevel.Error, ex);
                if (trans != null)
                {
                    trans.Rollback();
                    foreach (RoutePlannerExecution ae in added)
                        ae.IdExecution = 0;
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Inserts one execution through a stored procedure and stores the id that the procedure
        /// returns on the execution. A new execution is always written as not ready.
        /// </summary>
        private bool SaveNewExecution(int idSchedule, RoutePlannerExecution re, SqlTransaction trans)
        {
            try
            {
                SqlCommand cmd = mConnection.CreateCommand(trans);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "[" + QuotedBaseName + "].[dbo].addRouteExecution";
                // The new row id comes back as the procedure's return value.
                cmd.Parameters.Add("@idRoutePlannerExecution", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                cmd.Parameters.Add("@idRoutePlannersSchedule", SqlDbType.Int).Value = idSchedule;
                // Missing times are sent as SQL NULL.
                if (re.Start.HasValue)
                    cmd.Parameters.Add("@startTime", SqlDbType.DateTime).Value = re.Start.Value;
                else
                    cmd.Parameters.Add("@startTime", SqlDbType.DateTime).Value = SqlDateTime.Null;
                if (re.Stop.HasValue)
                    cmd.Parameters.Add("@stopTime", SqlDbType.DateTime).Value = re.Stop.Value;
                else
                    cmd.Parameters.Add("@stopTime", SqlDbType.DateTime).Value = SqlDateTime.Null;
                cmd.Parameters.Add("@stops", SqlDbType.Int).Value = re.Stops;
                cmd.Parameters.Add("@stopsTime", SqlDbType.Int).Value = re.StopsTime;
                cmd.Parameters.Add("routeLen", SqlDbType.Real).Value = re.RouteLen;
                cmd.Parameters.Add("ready", SqlDbType.Bit).Value = false;
                cmd.ExecuteNonQuery();
                re.IdExecution = (int)cmd.Parameters[0].Value;
            }
            catch (Exception ex)
            {
                LogMgr.Log(LogMgr.LogLevel.Error, ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes every changed execution and its itineraries in one transaction. The changed and
        /// saved flags are cleared only after the commit, so a rollback leaves them in place for a
        /// retry.
        /// </summary>
        private bool SaveItinerary()
        {
            // Avoids opening a transaction when no execution has changed.
            if (!IsAnythingToSave())
                return true;

            SqlTransaction trans = null;
            try
            {
                trans = mConnection.BeginTrans();
                foreach (RoutePlannerSchedule schedule in mRoutes)
                {
                    foreach (RoutePlannerExecution execution in schedule.Executions)
                    {
                        if (execution.Changed)
                        {
                            if (!SaveExecution(execution, trans))
                            {
                                trans.Rollback();
                                trans = null;
                                return false;
                            }
                        }
                    }
                }
                trans.Commit();
                trans = null;
                foreach (RoutePlannerSchedule schedule in mRoutes)
                {
                    foreach (RoutePlannerExecution execution in schedule.Executions)
                    {
                        if (execution.Changed)
                            MarkSaved(execution);
                    }
                }
            }
            catch (Exception ex)
            {
                LogMgr.Log(LogMgr.LogLevel.Error, ex);
                if (trans != null)
                    trans.Rollback();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Updates the execution row, then inserts itineraries that are not yet saved and updates
        /// saved ones that have changed. Unchanged saved rows are not sent.
        /// </summary>
        private bool SaveExecution(RoutePlannerExecution re, SqlTransaction trans)
        {
            try
            {
                // The ready flag written here comes from the execution's current state, unlike the
                // fixed false used on insert.
                SqlCommand modExecution = mConnection.CreateCommand(trans);
                modExecution.CommandType = CommandType.StoredProcedure;
                modExecution.CommandText = "[" + QuotedBaseName + "].[dbo].modRouteExecution";
                modExecution.Parameters.Add("@idRoutePlannerExecution", SqlDbType.Int).Value = re.IdExecution;
                if (re.Start.HasValue)
                    modExecution.Parameters.Add("@startTime", SqlDbType.DateTime).Value = re.Start.Value;
                else
                    modExecution.Parameters.Add("@startTime", SqlDbType.DateTime).Value = SqlDateTime.Null;
                if (re.Stop.HasValue)
                    modExecution.Parameters.Add("@stopTime", SqlDbType.DateTime).Value = re.Stop.Value;
                else
                    modExecution.Parameters.Add("@stopTime", SqlDbType.DateTime).Value = SqlDateTime.Null;
                modExecution.Parameters.Add("@stops", SqlDbType.Int).Value = re.Stops;
                modExecution.Parameters.Add("@stopsTime", SqlDbType.Int).Value = re.StopsTime;
                modExecution.Parameters.Add("routeLen", SqlDbType.Real).Value = re.RouteLen;
                modExecution.Parameters.Add("ready", SqlDbType.Bit).Value = re.Ready();
                modExecution.ExecuteNonQuery();

                // The insert and update commands are built once with typed parameters; only their
                // values are set for each itinerary row.
                SqlCommand addItinerary = mConnection.CreateCommand(trans);
                addItinerary.CommandType = CommandType.StoredProcedure;
                addItinerary.CommandText = "[" + QuotedBaseName + "].[dbo].addRouteItinerary";
                addItinerary.Parameters.Add("@idRoutePlannerExecution", SqlDbType.Int).Value = re.IdExecution;
                addItinerary.Parameters.Add("@idRoutePlannerPoint", SqlDbType.Int);
                addItinerary.Parameters.Add("@itineraryNo", SqlDbType.Int);
                addItinerary.Parameters.Add("@arriveTime", SqlDbType.DateTime);
                addItinerary.Parameters.Add("@departTime", SqlDbType.DateTime);
                addItinerary.Parameters.Add("@stopTime", SqlDbType.Int);
                addItinerary.Parameters.Add("@visited", SqlDbType.Bit);

                SqlCommand modItinerary = mConnection.CreateCommand(trans);
                modItinerary.CommandType = CommandType.StoredProcedure;
                modItinerary.CommandText = "[" + QuotedBaseName + "].[dbo].modRouteItinerary";
                modItinerary.Parameters.Add("@idRoutePlannerExecution", SqlDbType.Int).Value = re.IdExecution;
                modItinerary.Parameters.Add("@idRoutePlannerPoint", SqlDbType.Int);
                modItinerary.Parameters.Add("@itineraryNo", SqlDbType.Int);
                modItinerary.Parameters.Add("@stopTime", SqlDbType.Int);
                modItinerary.Parameters.Add("@visited", SqlDbType.Bit);

                // Points are visited in their in-memory order, and each point's itinerary entries
                // one by one.
                foreach (RoutePlannerPoint point in re.Points)
                {
                    foreach (RoutePlannerItinerary itinerary in point.Itinerary)
                    {
                        if (!itinerary.Saved)
                        {
                            addItinerary.Parameters["@idRoutePlannerPoint"].Value = point.IdPoint;
                            addItinerary.Parameters["@itineraryNo"].Value = itinerary.Number;
                            addItinerary.Parameters["@arriveTime"].Value = itinerary.Arrive;
                            addItinerary.Parameters["@departTime"].Value = itinerary.Depart;
                            addItinerary.Parameters["@stopTime"].Value = itinerary.StopTime;
                            addItinerary.Parameters["@visited"].Value = itinerary.Visited;
                            addItinerary.ExecuteNonQuery();
                            // The flags are set by the caller once the transaction commits.
                        }
                        else if (itinerary.Changed)
                        {
                            modItinerary.Parameters["@idRoutePlannerPoint"].Value = point.IdPoint;
                            modItinerary.Parameters["@itineraryNo"].Value = itinerary.Number;
                            modItinerary.Parameters["@stopTime"].Value = itinerary.StopTime;
                            modItinerary.Parameters["@visited"].Value = itinerary.Visited;
                            modItinerary.ExecuteNonQuery();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogMgr.Log(LogMgr.LogLevel.Error, ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Runs only after the commit, so the in-memory flags match what the database now holds.
        /// </summary>
        private void MarkSaved(RoutePlannerExecution re)
        {
            foreach (RoutePlannerPoint point in re.Points)
            {
                foreach (RoutePlannerItinerary itinerary in point.Itinerary)
                {
                    itinerary.Saved = true;
                    itinerary.Changed = false;
                }
            }
            // Cleared only when every itinerary row has been committed.
            re.Changed = false;
        }

        /// <summary>
        /// True as soon as any execution in any schedule has unsaved changes.
        /// </summary>
        private bool IsAnythingToSave()
        {
            foreach (RoutePlannerSchedule schedule in mRoutes)
            {
                foreach (RoutePlannerExecution execution in schedule.Executions)
                {
                    if (execution.Changed)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Sends summaries for finished executions and drops them, then drops schedules that have
        /// no executions left and ended before mLastPoint. Other schedules stay in mRoutes for the
        /// next cycle.
        /// </summary>
        private void FreeRoutes()
        {
            for (int i = 0; i < mRoutes.Count; i++)
            {
                RoutePlannerSchedule schedule = mRoutes[i];
                for (int j = 0; j < schedule.Executions.Count; j++)
                {
                    RoutePlannerExecution execution = schedule.Executions[j];
                    if (execution.Ready())
                    {
                        // The summary is sent before removal; when there is no message manager
                        // nothing is sent but the execution is still removed.
                        SendSummary(schedule, execution);
                        schedule.Executions.RemoveAt(j);
                        // Steps the index back so the element moved into position j is not
                        // skipped.
                        j--;
                    }
                }
                // Without a last point no schedule is dropped.
                if (mLastPoint.HasValue)
                {
                    if (schedule.Executions.Count == 0 && schedule.Stop < mLastPoint.Value)
                    {
                        mRoutes.RemoveAt(i);
                        i--;
                    }
                }
            }
        }

        /// <summary>
        /// Fills the execution's summary with database, measured object, schedule id and route
        /// name, then sends it to the alerts modules.
        /// </summary>
        private void SendSummary(RoutePlannerSchedule rs, RoutePlannerExecution re)
        {
            if (mMsgManager == null)
                return;
            RouteSummary summary = re.CreateSummary();
            summary.DBName = mBaseName;
            summary.IdMO = ((RouteObjIndex)mIndex).IdMO;
            summary.IdRoutePlannerShedule = rs.IdSchedule;
            summary.RouteName = rs.Name;
            mMsgManager.SendToModuleType(ModuleType.Alerts, Msg.RouteSummary, new object[] { summary });
        }

        /// <summary>
        /// Each query is built on first use and then cached, so values read from the index at that
        /// time stay fixed in the text; names are bracket-quoted and the ids are formatted as
        /// integers.
        /// </summary>
        private string GetLastPointQuery()
        {
            if (mLastPointQuery != "")
                return mLastPointQuery;

            RouteObjIndex index = (RouteObjIndex)Index;
            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT MAX(rpi.departTime) ");
            sb.AppendFormat("  FROM [{0}].[dbo].RoutePlannerItinerary rpi, ", QuotedBaseName);
            sb.AppendFormat("       [{0}].[dbo].RoutePlannerExecutions rpe, ", QuotedBaseName);
            sb.AppendFormat("       [{0}].[dbo].RoutePlannersSchedule rps ", QuotedBaseName);
            sb.AppendFormat(" WHERE rps.idMO = {0} ", index.IdMO);
            sb.Append("   AND rpe.idRoutePlannersSchedule =  rps.idRoutePlannersSchedule ");
            sb.Append("   AND rpi.idRoutePlannerExecution =  rpe.idRoutePlannerExecution ");
            mLastPointQuery = sb.ToString();
            return mLastPointQuery;
        }

        private string GetRoutesQuery()
        {
            if (mRoutesQuery != "")
                return mRoutesQuery;

            RouteObjIndex index = (RouteObjIndex)Index;
            StringBuilder sb = new StringBuilder();
            // The outer join returns one row for each execution of a schedule, or a single row
            // with null execution columns when a schedule has none.
            sb.Append("SELECT rps.idRoutePlannersSchedule, rps.idRoutePlanner, rps.startTime, rps.stopTime, RTRIM(rp.Name), rpe.idRoutePlannerExecution, rpe.startTime, rpe.stopTime, rpe.stops, rpe.stopsTime, rpe.routeLen ");
            sb.AppendFormat("  FROM [{0}].[dbo].RoutePlanners rp ", QuotedBaseName);
            sb.AppendFormat("  JOIN [{0}].[dbo].RoutePlannersSchedule rps ON (rps.idRoutePlanner = rp.idRoutePlanner) ", QuotedBaseName);
            sb.AppendFormat("  LEFT OUTER JOIN [{0}].[dbo].RoutePlannerExecutions rpe ON (rpe.idRoutePlannersSchedule = rps.idRoutePlannersSchedule) ", QuotedBaseName);
            sb.AppendFormat(" WHERE rps.idMO = {0} ", index.IdMO);
            sb.Append("   AND rp.archive = 0 ");
            sb.Append("   AND rps.startTime < @actDate ");
            // Only executions that are not ready, or the null rows from the outer join, are kept,
            // so finished executions are not loaded again.
            sb.Append("   AND (rpe.ready IS NULL OR rpe.ready = 0) ");
            // Ordering by schedule start makes new schedules enter mRoutes in start order.
            sb.Append(" ORDER BY rps.startTime ");
            mRoutesQuery = sb.ToString();
            return mRoutesQuery;
        }

        private string GetRoutePointsQuery()
        {
            if (mRoutePointsQuery != "")
                return mRoutePointsQuery;

            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT rpp.idRoutePlannerPoint, rpp.idArea, rpp.idVisitCondition ");
            sb.AppendFormat("  FROM [{0}].[dbo].RoutePlannerPoints rpp ", QuotedBaseName);
            sb.Append(" WHERE rpp.idRoutePlanner = @idRoute ");
            // Points come back in route order, and AddPoint receives them in that order.
            sb.Append(" ORDER BY rpp.pointOrder ");
            mRoutePointsQuery = sb.ToString();
            return mRoutePointsQuery;
        }

        private string GetRouteItineraryQuery()
        {
            if (mRouteItineraryQuery != "")
                return mRouteItineraryQuery;

            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT rpi.idRoutePlannerPoint, rpi.itineraryNo, rpi.arriveTime, rpi.departTime, rpi.stopTime, rpi.visited ");
            sb.AppendFormat("  FROM [{0}].[dbo].RoutePlannerItinerary rpi ", QuotedBaseName);
            sb.Append(" WHERE rpi.idRoutePlannerExecution = @idExecution ");
            // Rows are grouped by point and, within each point, ordered by itinerary number.
            sb.Append(" ORDER BY rpi.idRoutePlannerPoint, rpi.itineraryNo ");
            mRouteItineraryQuery = sb.ToString();
            return mRouteItineraryQuery;
        }

        private string GetAreasQuery()
        {
            if (mAreasQuery != "")
                return mAreasQuery;

            RouteObjIndex index = (RouteObjIndex)Index;
            StringBuilder sb = new StringBuilder();
            // TOP 20 limits each analysis run to twenty area events, so a large backlog is worked
            // through over several cycles.
            sb.Append("SELECT TOP 20 e.start, e.stop, ea.idArea ");
            sb.AppendFormat("  FROM [{0}].[dbo].EventConditions ec, ", QuotedBaseName);
            sb.AppendFormat("       [{0}].[dbo].Events e, ", QuotedBaseName);
            sb.AppendFormat("       [{0}].[dbo].EventsAreas ea ", QuotedBaseName);
            sb.AppendFormat(" WHERE ec.idParameter = {0} ", index.IdParameter);
            sb.AppendFormat("   AND ec.idAggregateValue = {0} ", 4);
            sb.AppendFormat("   AND ec.idSign = {0} ", 6);
            sb.Append("   AND ec.value = 0 ");
            sb.Append("   AND e.idEventCondition = ec.idEventCondition ");
            // The lower bound on the event stop is present only when a last point was known when
            // this text was built.
            if (mLastPoint.HasValue)
                sb.Append("   AND e.stop > @lastPoint");
            sb.Append("   AND ea.idEvent = e.idEvent ");
            sb.Append("   AND ea.flag = 0 ");
            sb.Append(" ORDER BY e.start ");
            mAreasQuery = sb.ToString();
            return mAreasQuery;
        }

        private string GetSegmentQuery()
        {
            if (mSegmentQuery != "")
                return mSegmentQuery;

            RouteObjIndex index = (RouteObjIndex)Index;
            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT e.start, e.stop, e.distance ");
            sb.AppendFormat("  FROM [{0}].[dbo].Parameters p, ", QuotedBaseName);
            sb.AppendFormat("       [{0}].[dbo].EventConditions ec, ", QuotedBaseName);
            sb.AppendFormat("       [{0}].[dbo].Events e ", QuotedBaseName);
            sb.AppendFormat(" WHERE p.idMeasureObject = {0} ", index.IdMO);
            sb.Append("   AND ec.idParameter = p.idParameter ");
            sb.AppendFormat("   AND ec.idAggregateValue = {0} ", 1);
            sb.Append("   AND e.idEventCondition = ec.idEventCondition ");
            // Together with the next condition, this selects events that overlap the window from
            // @start to @stop.
            sb.Append("   AND e.start <= @stop ");
            sb.Append("   AND e.stop > @start ");
            sb.Append(" ORDER BY e.start ");
            mSegmentQuery = sb.ToString();
            return mSegmentQuery;
        }

        /// <summary>
        /// Must be set for summaries to be sent; while it is null, finished executions are dropped
        /// silently.
        /// </summary>
        public IMsgManager MsgManager
        {
            get { return mMsgManager; }
            set { mMsgManager = value; }
        }

        /// <summary>
        /// Time after which CanAggregate returns true again.
        /// </summary>
        public DateTime NextTest
        {
            get { return mNextTest; }
        }

        /// <summary>
        /// Steps of one cycle in the order Agregate runs them; after FreeData the cycle starts
        /// again at GetData.
        /// </summary>
        private enum Tasks
        {
            GetData = 0,
            SaveNewExecution = 1,
            Analize = 2,
            SaveItinerary = 3,
            FreeData = 4,
        }
    }
}
