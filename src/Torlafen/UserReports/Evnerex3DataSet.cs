/*
 * Builds a report with one row per route point for one measure object and period, comparing
 * planned visit times, visits declared by contractors and actual presence in the point's area.
 * ReadData fills a tree held in mRoutes (schedule, then points, then itineraries, stops, events
 * and documents) through three readers. The readers must run in order, because each looks up
 * points loaded by the ones before. Any SQL error is logged and shown in a message box, and the
 * read stops with false. Recalculate then summarises each point through GetSummary and writes the
 * result, converted to local time, into ResultTable.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;

using Torlafen.Kernel;
using Torlafen.Reports;
using Torlafen.DBTools;
using Torlafen.LangTools;
using Torlafen.DataTypes;
using System.Windows.Forms;

namespace Torlafen.UserReports
{
    /// <summary>
    /// Keeps all read data in memory in mRoutes between ReadData and Recalculate. Recalculate reads
    /// nothing from the database and builds its rows only from what ReadData left there.
    /// </summary>
    public class Evnerex3DataSet : ReportDataSet
    {
        /// <summary>
        /// Copy made by the Parameters setter. Its MOID, DateStart and DateStop feed every query,
        /// so it must be set before ReadData, or the first query dereferences null.
        /// </summary>
        private Evnerex3ParamsObj mParam;
        /// <summary>
        /// Schedules in start-time order, as the first query returns them. Each later reader and
        /// Recalculate walk this list.
        /// </summary>
        private List<RoutePlannerShedule> mRoutes = new List<RoutePlannerShedule>();

        public Evnerex3DataSet()
        {
            // Column names here must match the keys Recalculate writes. StopTime holds whole
            // seconds, and idRoutePlannerPoint is -1 for visits added from contractor events
            // without a planned point.
            AddColumn(ResultTable, "Name", typeof(String));
            AddColumn(ResultTable, "City", typeof(String));
            AddColumn(ResultTable, "PlanVisitTime", typeof(DateTime));
            AddColumn(ResultTable, "DeclareArriveTime", typeof(DateTime));
            AddColumn(ResultTable, "DeclareDepartTime", typeof(DateTime));
            AddColumn(ResultTable, "ArriveTime", typeof(DateTime));
            AddColumn(ResultTable, "DepartTime", typeof(DateTime));
            AddColumn(ResultTable, "StopTime", typeof(Int32));
            AddColumn(ResultTable, "Value", typeof(Double));
            AddColumn(ResultTable, "idArea", typeof(Int32));
            AddColumn(ResultTable, "OtherInfo", typeof(String));
            AddColumn(ResultTable, "idRoutePlannerPoint", typeof(Int32));
        }

        /// <summary>
        /// The setter casts to Evnerex3ParamsObj, so any other parameter type throws
        /// InvalidCastException.
        /// </summary>
        public override Torlafen.Kernel.IReportParameters Parameters
        {
            // The parameters are copied, so later changes by the caller do not affect a running
            // read.
            set { mParam = new Evnerex3ParamsObj((Evnerex3ParamsObj)value); }
            get { return mParam; }
        }

        /// <summary>
        /// The order matters: points and itineraries must exist before events attach to them, and
        /// unplanned points added from events must exist before area events are read for every
        /// point.
        /// </summary>
        public override bool ReadData()
        {
            // RowsFetched is a running total across all three readers, and each Tick call receives
            // the total so far, not the count of the last query.
            RowsFetched = 0;
            // Clearing the routes keeps a repeated call from duplicating points.
            mRoutes.Clear();
            // Read route planer shedules from DB
            if (!ReadRoutePlanners())
                return false;
            // Read contractor Data
            if (!ReadContractorData())
                return false;
            // Read Areas
            if (!ReadAreasCE())
                return false;

            // Reached only when all three readers returned true.
            return base.ReadData();
        }

        /// <summary>
        /// Loads schedules, then each schedule's planned points, then stored itineraries for each
        /// schedule. Points need their schedule loaded first, because a planned time is an offset
        /// from the schedule start, and itineraries attach to points by id.
        /// </summary>
        private bool ReadRoutePlanners()
        {
            SqlStmt stmt = null;
            try
            {
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.InitQuery();
                // The period is half-open: a schedule starting exactly at DateStop is excluded,
                // and one starting exactly at DateStart is included.
                stmt.Append(" SELECT rps.idRoutePlannersSchedule, rps.idRoutePlanner, rps.startTime, rps.stopTime ")
                    .Append("   FROM RoutePlannersSchedule rps ")
                    .Append("  WHERE rps.idMO =  @idMeasureObject ")
                    .Append("    AND rps.startTime >= @start ")
                    .Append("    AND rps.startTime < @stop ")
                    .Append("  ORDER BY rps.startTime ");
                stmt.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
                stmt.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
                stmt.AddParameter("@idMeasureObject", SqlDbType.Int, mParam.MOID);
                stmt.PrepareQuery();
                stmt.Execute();
                // Each schedule starts with an empty Points list, which the next query fills.
                while (stmt.Read())
                {
                    RoutePlannerShedule r = new RoutePlannerShedule();
                    r.IdRoutePlannerShedule = stmt.GetInt32(0);
                    r.IdRoutePlanner = stmt.GetInt32(1);
                    r.StartTime = stmt.GetDateTime(2);
                    r.StopTime = stmt.GetDateTime(3);
                    mRoutes.Add(r);
                    RowsFetched++;
                }
                stmt.Close();
                Tick(RowsFetched);

                // Route Points
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.InitQuery();
                // Each point carries the contractor related to its area. The point's own startTime
                // column is an offset in seconds, not a clock time.
                stmt.Append("SELECT rp.idRoutePlannerPoint, rp.startTime, rp.idArea, c.idContractor, RTRIM(c.nameP1), RTRIM(c.nameP2), RTRIM(c.city) ")
                    .Append("  FROM RoutePlannerPoints rp ")
                    .Append("  JOIN RelContractors rc ON (rc.idArea = rp.idArea) ")
                    .Append("  JOIN Contractors c ON (c.idContractor = rc.idContractor) ")
                    .Append(" WHERE rp.idRoutePlanner = @idRoute ")
                    .Append(" ORDER BY rp.pointOrder ");
                // The statement is prepared once and re-executed per schedule with only the route
                // id changed.
                stmt.AddParameter("@idRoute", SqlDbType.Int);
                stmt.PrepareQuery();
                foreach (RoutePlannerShedule r in mRoutes)
                {
                    stmt.SetValue(0, r.IdRoutePlanner);
                    stmt.Execute();
                    while (stmt.Read())
                    {
                        RoutePlannerPoint rp = new RoutePlannerPoint();
                        rp.IdRoutePlannerPoint = stmt.GetInt32(0);
                        if (!stmt.IsNull(1))
                            rp.PlanedTime = r.StartTime.AddSeconds(stmt.GetInt32(1));
                        rp.IdArea = stmt.GetInt32(2);
                        rp.Contractor.IdContractor = stmt.GetInt32(3);
                        rp.Contractor.ContrName = stmt.GetString(4, "");
                        rp.Contractor.ContrShortName = stmt.GetString(5, "");
                        rp.Contractor.ContrCity = stmt.GetString(6, "");
                        r.Points.Add(rp);
                        RowsFetched++;
                    }
                    // CloseReader ends this result set but keeps the prepared statement for the
                    // next schedule. Close follows once after the loop.
                    stmt.CloseReader();
                }
                stmt.Close();
                Tick(RowsFetched);
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.InitQuery();
                // Itineraries come from stored executions of the schedule. They are limited by
                // arrival time to the report period and ordered by point, so the point cache below
                // works.
                stmt.Append("SELECT rpi.idRoutePlannerExecution, rpi.idRoutePlannerPoint, rpi.itineraryNo, rpi.arriveTime, rpi.departTime, rpi.stopTime ")
                    .Append("  FROM RoutePlannerExecutions rpe ")
                    .Append("  JOIN RoutePlannerItinerary rpi ON (rpi.idRoutePlannerExecution = rpe.idRoutePlannerExecution) ")
                    .Append(" WHERE rpe.idRoutePlannersSchedule = @idSchedule ")
                    .Append("   AND rpi.arriveTime >= @start ")
                    .Append("   AND rpi.arriveTime < @stop ")
                    .Append(" ORDER BY rpi.idRoutePlannerPoint, rpi.itineraryNo ");
                stmt.AddParameter("@idSchedule", SqlDbType.Int);
                stmt.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
                stmt.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
                stmt.PrepareQuery();
                // Executions are looked up by schedule id, not planner id, so each schedule run
                // gets only its own itineraries even when several runs share one planner.
                foreach (RoutePlannerShedule r in mRoutes)
                {
                    stmt.SetValue(0, r.IdRoutePlannerShedule);
                    stmt.Execute();
                    RoutePlannerPoint rp = null;
                    while (stmt.Read())
                    {
                        // Rows are ordered by point, so the point lookup runs only when the point
                        // id changes.
                        int idPoint = stmt.GetInt32(1);
                        if (rp == null || rp.IdRoutePlannerPoint != idPoint)
                            rp = r.GetPoint(idPoint);
                        // Rows for a point not loaded for this schedule are skipped; no point is
                        // created for them.
                        if (rp == null)
                            continue;
                        RoutePlannerItinerary ri = new RoutePlannerItinerary();
                        ri.IdRoutePlannerExecution = stmt.GetInt32(0);
                        ri.ItineraryNo = stmt.GetInt32(2);
                        // A missing arrival becomes MinValue and a missing departure becomes
                        // MaxValue, so an open itinerary overlaps any declared window.
                        ri.ArriveTime = stmt.GetDateTime(3, DateTime.MinValue);
                        ri.DepartTime = stmt.GetDateTime(4, DateTime.MaxValue);
                        // A null stop time reads as 0 seconds.
                        ri.StopTime = stmt.GetInt32(5, 0);
                        rp.Itinerary.Add(ri);
                        RowsFetched++;
                    }
                    stmt.CloseReader();
                }
                stmt.Close();
                Tick(RowsFetched);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                if (stmt != null)
                    stmt.Close();
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            finally
            {
                if (stmt != null)
                    stmt.Close();
            }
            return true;
        }

        /// <summary>
        /// Attaches contractor events to the points of each schedule, creating unplanned points
        /// where needed. It then loads delivery documents for every point, including those just
        /// created.
        /// </summary>
        private bool ReadContractorData()
        {
            SqlStmt stmt = null;
            try
            {
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.InitQuery();
                // Only the contractor's retail area link is joined. It supplies the area id used
                // when an unplanned point is created.
                stmt.Append("SELECT ce.idContractorEvent, ce.idRoutePlannerPoint, ce.start, ce.stop, RTRIM(ce.description), ")
                    .Append("       rc.idArea, c.idContractor, RTRIM(c.nameP1), RTRIM(c.nameP2), RTRIM(c.city) ")
                    .Append("  FROM ContractorEvents ce ")
                    .Append("  JOIN Contractors c ON (c.idContractor = ce.idContractor) ")
                    .Append("  JOIN RelContractors rc ON (rc.idContractor = c.idContractor AND rc.idContrAreaType = @areaType) ")
                    .Append(" WHERE ce.idRoutePlannersSchedule = @idSchedule ")
                    .Append("   AND ce.start >= @start ")
                    .Append("   AND ce.start < @stop ")
                    .Append(" ORDER BY ce.idRoutePlannerPoint, ce.start ");
                stmt.AddParameter("@idSchedule", SqlDbType.Int);
                stmt.AddParameter("@areaType", SqlDbType.Int, (Int32)RoutePlanning.ContractorAreaTypes.Retail);
                stmt.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
                stmt.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
                stmt.PrepareQuery();
                foreach (RoutePlannerShedule r in mRoutes)
                {
                    stmt.SetValue(0, r.IdRoutePlannerShedule);
                    stmt.Execute();
                    // cur carries the last matched point across the rows of one schedule and is
                    // reset for the next schedule.
                    RoutePlannerPoint cur = null;
                    while (stmt.Read())
                    {
                        // A null point id reads as 0, meaning the event was declared without a
                        // planned point.
                        Int32 idRP = stmt.GetInt32(1, 0);
                        // If the event names a point id that is not among the loaded points, cur
                        // becomes null, and the lookup by contractor and times below takes over.
                        if (idRP != 0)
                            if (cur == null || cur.IdRoutePlannerPoint != idRP)
                                cur = r.GetPoint(idRP);

                        // Start and stop are compared for exact equality when matching points, so
                        // rows with the same contractor and times select the same point.
                        DateTime start = stmt.GetDateTime(2);
                        DateTime stop = stmt.GetDateTime(3);
                        Int32 idContract = stmt.GetInt32(6);
                        // An event without a point stays on the previous point only if it matches
                        // the same contractor and the same declared start and stop. Otherwise it
                        // is looked up again by contractor and times.
                        if (idRP == 0 && cur != null)
                            // Event without Point
                            if (cur.Contractor.IdContractor != idContract ||
                                !cur.DeclareStart.HasValue || cur.DeclareStart.Value != start ||
                                !cur.DeclareStop.HasValue || cur.DeclareStop.Value != stop)
                                cur = null;

                        if (cur == null)
                        {
                            // An unplanned visit is matched by contractor and declared times. If
                            // none matches, a point with id -1 is created, so that visit appears
                            // as its own row.
                            cur = r.GetPoint(idContract, start, stop);
                            if (cur == null)
                            {
                                cur = new RoutePlannerPoint();
                                // An id of -1 never matches a stored point id. The document query
                                // then treats values of 0 or less as meaning documents with no
                                // point.
                                cur.IdRoutePlannerPoint = -1;
                                cur.IdArea = stmt.GetInt32(5);
                                cur.Contractor.IdContractor = idContract;
                                cur.Contractor.ContrName = stmt.GetString(7, "");
                                cur.Contractor.ContrShortName = stmt.GetString(8, "");
                                cur.Contractor.ContrCity = stmt.GetString(9, "");
                                r.Points.Add(cur);
                            }
                        }
                        // The last event read sets the declared times, and rows are ordered by
                        // start within each point.
                        cur.DeclareStart = start;
                        cur.DeclareStop = stop;
                        ContractorEvent ce = new ContractorEvent();
                        ce.IdContractorEvent = stmt.GetInt32(0);
                        ce.Start = start;
                        ce.Stop = stop;
                        ce.Description = stmt.GetString(4, "");
                        // Events are stored on the point's own contractor data, so each
                        // description later appears in that point's OtherInfo text.
                        cur.Contractor.Events.Add(ce);
                        RowsFetched++;
                    }
                    stmt.CloseReader();
                }
                stmt.Close();
                Tick(RowsFetched);
                // Read Documents
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.InitQuery();
                // Documents are matched by contractor, day and point. Unlike events, their rows
                // are not added to RowsFetched.
                stmt.Append("SELECT idDeliveryDocument, idOrderType, value ")
                    .Append("  FROM DeliveryDocuments ")
                    .Append(" WHERE idContractor = @idContractor ")
                    .Append("   AND date = @docDate ")
                    .Append("   AND (idRoutePlannerPoint = @idPoint OR (idRoutePlannerPoint IS NULL AND @idPoint <= 0))");
                stmt.AddParameter("@idContractor", SqlDbType.Int);
                stmt.AddParameter("@docDate", SqlDbType.DateTime);
                stmt.AddParameter("@idPoint", SqlDbType.Int);
                stmt.PrepareQuery();
                // Runs after all events are read, so unplanned points created above also get their
                // documents.
                foreach (RoutePlannerShedule r in mRoutes)
                {
                    foreach (RoutePlannerPoint rp in r.Points)
                    {
                        stmt.SetValue(0, rp.Contractor.IdContractor);
                        // Documents are dated by the local calendar day of the schedule start,
                        // converted back to UTC to match the stored date. For example, a start at
                        // 23:30 UTC in a UTC+2 zone belongs to the next local day.
                        stmt.SetValue(1, r.StartTime.ToLocalTime().Date.ToUniversalTime());
                        stmt.SetValue(2, rp.IdRoutePlannerPoint);
                        stmt.Execute();
                        while (stmt.Read())
                        {
                            DeliveryDocument d = new DeliveryDocument();
                            d.IdDocument = stmt.GetInt32(0);
                            // A null type keeps the Order default set by DeliveryDocument.
                            if (!stmt.IsNull(1))
                                d.Type = (OrderDocTypes)stmt.GetInt32(1);
                            // A null value reads as 0.0 and adds nothing to the summed Value.
                            d.Value = stmt.GetDouble(2, 0.0);
                            rp.Contractor.Documents.Add(d);
                        }
                        stmt.CloseReader();
                    }
                }
                stmt.Close();
                Tick(RowsFetched);
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                if (stmt != null)
                    stmt.Close();
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            finally
            {
                if (stmt != null)
                    stmt.Close();
            }
            return true;
        }

        /// <summary>
        /// For each point, reads visits to its area within the period, together with movement
        /// events overlapping each visit. Each visit becomes an itinerary, with stop intervals
        /// recorded on it. A point without any area visit keeps only the itineraries read from
        /// executions.
        /// </summary>
        private Boolean ReadAreasCE()
        {
            SqlStmt stmt = null;
            try
            {
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.InitQuery();
                // Area and route events are clipped to the report period, so all durations
                // computed from them stay within the start and stop parameters.
                stmt.Append("WITH TArea AS ( ")
                    .Append(" SELECT ")
                    .Append("        (CASE WHEN ev.start < @start THEN @start ELSE ev.start END) AS Start, ")
                    .Append("        (CASE WHEN ev.stop > @stop THEN @stop ELSE ev.stop END) AS Stop ")
                    .Append("   FROM Events ev ")
                    .Append("   JOIN EventConditions ec ON (ec.idEventCondition = ev.idEventCOndition AND ec.idAggregateValue = @idAreaAgg) ")
                    .Append("   JOIN EventsAreas ea ON (ev.idEvent = ea.idEvent) ")
                    .Append("  WHERE ev.idMeasureObject = @idMeasureObject ")
                    .Append("    AND ev.start < @stop ")
                    .Append("    AND ev.stop > @start ")
                    .Append("    AND ea.idArea = @idArea ")
                    .Append("    AND ea.flag = 1 ")
                    .Append("), ")
                    .Append("TRoute AS ( ")
                    .Append(" SELECT ")
                    .Append("        (CASE WHEN ev.start < @start THEN @start ELSE ev.start END) AS Start, ")
                    .Append("        (CASE WHEN ev.stop > @stop THEN @stop ELSE ev.stop END) AS Stop ")
                    .Append("   FROM Events ev ")
                    .Append("   JOIN EventConditions ec ON (ec.idEventCondition = ev.idEventCOndition AND ec.idAggregateValue = @idRouteAgg) ")
                    .Append("  WHERE ev.idMeasureObject = @idMeasureObject ")
                    .Append("    AND ev.start < @stop ")
                    .Append("    AND ev.stop > @start ")
                    .Append(") ")
                    .Append(" SELECT ta.Start, ta.Stop, tr.Start, tr.Stop ")
                    .Append("   FROM TArea ta ")
                    .Append("   LEFT OUTER JOIN TRoute tr ON (tr.start <= ta.stop AND tr.stop >= ta.start) ")
                    .Append("  ORDER BY ta.Start, tr.Start ");
                // The left outer join yields at least one row per visit even with no overlapping
                // movement, with null route columns in that case. Only area events for this area
                // and measure object with flag 1 count.
                stmt.AddParameter("@idArea", SqlDbType.Int);
                stmt.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
                stmt.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
                stmt.AddParameter("@idMeasureObject", SqlDbType.Int, mParam.MOID);
                // These aggregate values select which event conditions count as being in an area
                // and which count as moving.
                stmt.AddParameter("@idAreaAgg", SqlDbType.Int, (Int32)EAggregateValues.IN_AREA);
                stmt.AddParameter("@idRouteAgg", SqlDbType.Int, (Int32)EAggregateValues.Moving);
                stmt.PrepareQuery();
                foreach (RoutePlannerShedule r in mRoutes)
                {
                    foreach (RoutePlannerPoint p in r.Points)
                    {
                        // Only the area id changes between executions. Period, measure object and
                        // aggregate ids stay bound from above.
                        stmt.SetValue(0, p.IdArea);
                        stmt.Execute();
                        RoutePlannerItinerary cur = null;
                        // prevStop and curStop carry values from one row to the next. They are
                        // reset for each point, so nothing carries over between points.
                        DateTime? prevStop = null;
                        DateTime? curStop = null;
                        while (stmt.Read())
                        {
                            // Every row counts toward RowsFetched, including repeated rows of one
                            // visit.
                            RowsFetched++;
                            DateTime areaStart = stmt.GetDateTime(0);
                            DateTime areaStop = stmt.GetDateTime(1);
                            // Rows come ordered by area visit start, then route event start, so
                            // one area visit arrives as consecutive rows, one per overlapping
                            // route event. A change of visit closes the itinerary built so far.
                            if (cur != null)
                                // Add closed itinerary
                                if (cur.ArriveTime != areaStart || cur.DepartTime != areaStop)
                                {
                                    // A reused stored itinerary has a positive id, so closing it
                                    // adds nothing to the list. Only newly built ones still at 0
                                    // enter the point's list.
                                    if (cur.IdRoutePlannerExecution == 0)
                                    {
                                        // Setting -1 marks the itinerary as derived from area events
                                        // and keeps the end-of-loop step from adding it a second time.
                                        cur.IdRoutePlannerExecution = -1;
                                        p.Itinerary.Add(cur);
                                    }
                                    cur = null;
                                }
                             // Get itinerary and create if not exists
                            if (cur == null)
                            {
                                // Reuse an itinerary with exactly the same arrive and depart
                                // times, so area visits that match a stored execution extend that
                                // execution and do not duplicate it.
                                cur = p.GetItinerary(areaStart, areaStop);
                                // With no match, a new itinerary starts with id 0 and StopTime 0,
                                // and it is added when its visit closes.
                                if (cur == null)
                                {
                                    cur = new RoutePlannerItinerary();
                                    cur.ArriveTime = areaStart;
                                    cur.DepartTime = areaStop;
                                }
                                // Stop tracking starts fresh for a new itinerary, so gaps from
                                // the previous area visit are never carried over.
                                curStop = null;
                            }
                            // Column 2 holds the end of the route event overlapping this area
                            // visit. It becomes the start of any gap before the next movement
                            // begins.
                            if (!stmt.IsNull(2))
                                prevStop = stmt.GetDateTime(2);
                            else
                                prevStop = null;
                            // Calculate stops
                            // Between areas
                            if (curStop.HasValue && prevStop.HasValue)
                            {
                                // Stored executions keep their own stop time. Only derived
                                // itineraries (id 0 or -1) add up the gaps, but every itinerary
                                // still records the individual stops.
                                if (cur.IdRoutePlannerExecution <= 0)
                                    cur.StopTime += (Int32)(prevStop.Value - curStop.Value).TotalSeconds;
                                // Add other stops
                                cur.Stops.Add(new RouteStop(curStop.Value, prevStop.Value));
                            }
                            // At area start
                            else if (prevStop.HasValue && prevStop.Value > cur.ArriveTime)
                            {
                                if (cur.IdRoutePlannerExecution <= 0)
                                    cur.StopTime += (Int32)(prevStop.Value - cur.ArriveTime).TotalSeconds;
                                cur.Stops.Add(new RouteStop(cur.ArriveTime, prevStop.Value));
                            }
                            // Column 3 holds this row's route event start. It is kept as the end
                            // of the gap measured against the next row's route event.
                            if (!stmt.IsNull(3))
                                curStop = stmt.GetDateTime(3);
                            else
                                curStop = null;
                        }
                        // The last visit has no following row to close it, so it is finished here.
                        if (cur != null)
                        {
                            // At end by stop
                            if (curStop.HasValue && prevStop.HasValue && curStop > prevStop && curStop.Value < cur.DepartTime)
                            {
                                if (cur.IdRoutePlannerExecution <= 0)
                                    cur.StopTime += (Int32)(cur.DepartTime - curStop.Value).TotalSeconds;
                                cur.Stops.Add(new RouteStop(curStop.Value, cur.DepartTime));
                            }
                            // Add last itinerary
                            if (cur.IdRoutePlannerExecution == 0)
                            {
                                cur.IdRoutePlannerExecution = -1;
                                p.Itinerary.Add(cur);
                            }
                        }
                        stmt.CloseReader();
                        // Progress is reported once per point.
                        Tick(RowsFetched);
                    }
                }
                stmt.Close();
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                if (stmt != null)
                    stmt.Close();
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            finally
            {
                if (stmt != null)
                    stmt.Close();
            }
            return true;
        }

        /// <summary>
        /// Each point produces one row, including unplanned points with id -1. Times are converted
        /// from UTC to local time for display.
        /// </summary>
        public override Boolean Recalculate()
        {
            // The counter restarts, so progress now counts result rows, one per point.
            RowsFetched = 0;
            foreach (RoutePlannerShedule r in mRoutes)
            {
                foreach (RoutePlannerPoint p in r.Points)
                {
                    // GetSummary does all aggregation. This loop only maps its fields to columns
                    // and writes DBNull for absent values.
                    PointSummData d = p.GetSummary();
                    DataRow row = ResultTable.NewRow();
                    row["Name"] = d.Name;
                    row["City"] = d.City;
                    if (d.PlanedTime.HasValue)
                        row["PlanVisitTime"] = d.PlanedTime.Value.ToLocalTime();
                    else
                        row["PlanVisitTime"] = DBNull.Value;
                    if (d.DeclareStart.HasValue)
                        row["DeclareArriveTime"] = d.DeclareStart.Value.ToLocalTime();
                    else
                        row["DeclareArriveTime"] = DBNull.Value;
                    if (d.DeclareStart.HasValue)
                        row["DeclareArriveTime"] = d.DeclareStart.Value.ToLocalTime();
                    else
                        row["DeclareArriveTime"] = DBNull.Value;
                    if (d.DeclareStop.HasValue)
                        row["DeclareDepartTime"] = d.DeclareStop.Value.ToLocalTime();
                    else
                        row["DeclareDepartTime"] = DBNull.Value;
                    if (d.ArriveTime.HasValue)
                        row["ArriveTime"] = d.ArriveTime.Value.ToLocalTime();
                    else
                        row["ArriveTime"] = DBNull.Value;
                    if (d.DepartTime.HasValue)
                        row["DepartTime"] = d.DepartTime.Value.ToLocalTime();
                    else
                        row["DepartTime"] = DBNull.Value;
                    if (d.StopTime.HasValue)
                        row["StopTime"] = d.StopTime.Value;
                    else
                        row["StopTime"] = DBNull.Value;
                    // Value is the sum of the point's document values, and it is 0 when the point
                    // has none.
                    row["Value"] = d.Value;
                    row["OtherInfo"] = d.Description;
                    // Unplanned points show -1 here.
                    row["idRoutePlannerPoint"] = d.IdRoutePlannerPoint;
                    row["idArea"] = d.IdArea;
                    ResultTable.Rows.Add(row);
                    RowsFetched++;
                }
            }
            UseResultTable = true;
            return true;
        }

    }

    #region Data Classes
    /// <summary>
    /// One declared visit read from contractor events. Start and Stop are stored as read and
    /// compared exactly when points are matched.
    /// </summary>
    class ContractorEvent
    {
        public Int32 IdContractorEvent;
        public DateTime Start;
        public DateTime Stop;
        public String Description;
    }

    /// <summary>
    /// A document row for a contractor. Type stays Order when the stored type is null.
    /// </summary>
    class DeliveryDocument
    {
        public Int32 IdDocument;
        public Double Value;
        public OrderDocTypes Type = OrderDocTypes.Order;
    }

    /// <summary>
    /// Each point creates its own instance, so a contractor appearing on two points keeps separate
    /// event and document lists for each point.
    /// </summary>
    class ContractorData
    {
        public Int32 IdContractor;
        public String ContrName;
        public String ContrShortName;
        public String ContrCity;
        public List<DeliveryDocument> Documents = new List<DeliveryDocument>();
        public List<ContractorEvent> Events = new List<ContractorEvent>();
    }
    #endregion

    /// <summary>
    /// A stationary interval inside an itinerary. GetSummary counts its length in whole seconds
    /// when it overlaps the declared window.
    /// </summary>
    public class RouteStop
    {
        public DateTime Start;
        public DateTime Stop;

        public RouteStop(DateTime start, DateTime stop)
        {
            Start = start;
            Stop = stop;
        }
    }

    /// <summary>
    /// One visit to a point. IdRoutePlannerExecution is positive when read from a stored execution,
    /// 0 while being built from area events, and -1 once added. Open stored visits use MinValue and
    /// MaxValue as times.
    /// </summary>
    class RoutePlannerItinerary
    {
        public Int32 IdRoutePlannerExecution;
        public Int32 ItineraryNo;
        public DateTime ArriveTime;
        public DateTime DepartTime;
        /// <summary>
        /// Total stop seconds. For stored executions it comes from the database, and area events do
        /// not change it.
        /// </summary>
        public Int32 StopTime;
        public List<RouteStop> Stops = new List<RouteStop>();
    }

    /// <summary>
    /// Planned points carry their database id and a planned time. Points created from contractor
    /// events have id -1 and no planned time.
    /// </summary>
    class RoutePlannerPoint
    {
        public Int32 IdRoutePlannerPoint;
        public ContractorData Contractor = new ContractorData();
        public Int32 IdArea;
        public DateTime? PlanedTime;
        public DateTime? DeclareStart;
        public DateTime? DeclareStop;
        public List<RoutePlannerItinerary> Itinerary = new List<RoutePlannerItinerary>();
        /// <summary>
        /// Exact match on both times. Returns the first such itinerary, or null.
        /// </summary>
        public RoutePlannerItinerary GetItinerary(DateTime aStart, DateTime aStop)
        {
            foreach (var r in Itinerary)
                if (r.ArriveTime == aStart && r.DepartTime == aStop)
                    return r;
            return null;
        }
        /// <summary>
        /// Combines documents, events and itineraries into one report row. When both ends of the
        /// declared window are set, that window decides which itineraries and stops count.
        /// </summary>
        public PointSummData GetSummary()
        {
            PointSummData d = new PointSummData();
            d.Name = Contractor.ContrName;
            d.City = Contractor.ContrCity;
            d.PlanedTime = PlanedTime;
            d.IdArea = IdArea;
            d.IdRoutePlannerPoint = IdRoutePlannerPoint;
            d.DeclareStart = DeclareStart;
            d.DeclareStop = DeclareStop;

            // A non-order document type such as phone or e-mail overrides the plain order type,
            // and the last such document wins. Values of all documents are summed.
            OrderDocTypes docType = OrderDocTypes.Order;
            foreach (var doc in Contractor.Documents)
            {
                d.Value += doc.Value;
                if (doc.Type != OrderDocTypes.Order)
                    docType = doc.Type;
            }
            // The order-type note comes first, and event descriptions follow on separate lines.
            d.Description = OrderDocTypesDict.Dict[docType];
            foreach (var e in Contractor.Events)
                if (!String.IsNullOrEmpty(e.Description))
                {
                    if (!String.IsNullOrEmpty(d.Description))
                        d.Description += "\n";
                    d.Description += e.Description;
                }
            // With declared times, only itineraries overlapping the declared window count. Arrival
            // is taken as the earliest start and departure as the latest end among them.
            if (DeclareStart.HasValue && DeclareStop.HasValue)
                foreach (var i in Itinerary)
                {
                    // Overlap includes touching ends. Example: a window from 10:00 to 10:30 with
                    // itineraries 09:50 to 10:10, 10:20 to 11:00 and 12:00 to 12:30 gives arrival
                    // 09:50 and departure 11:00; the third is ignored.
                    if (i.ArriveTime <= DeclareStop.Value && i.DepartTime >= DeclareStart.Value) 
                    {
                        if (!d.ArriveTime.HasValue || d.ArriveTime > i.ArriveTime)
                            d.ArriveTime = i.ArriveTime;
                        if (!d.DepartTime.HasValue || d.DepartTime < i.DepartTime)
                            d.DepartTime = i.DepartTime;
                        // When individual stops are known, only stops overlapping the declared
                        // window are summed. Otherwise the itinerary's whole stop time is used.
                        if (i.Stops.Count > 0)
                        {
                            foreach (var s in i.Stops)
                            {
                                // A stop that only partly overlaps the window counts in full. A
                                // stop from 10:25 to 10:40, with the window ending at 10:30, adds
                                // 900 seconds.
                                if (s.Start <= DeclareStop.Value && s.Stop >= DeclareStart.Value)
                                {
                                    if (d.StopTime.HasValue)
                                        d.StopTime = d.StopTime.Value + (Int32)(s.Stop - s.Start).TotalSeconds;
                                    else
                                        d.StopTime = (Int32)(s.Stop - s.Start).TotalSeconds;
                                }
                            }
                        }
                        else
                        {
                            // StopTime becomes non-null here even when the itinerary's total is 0.
                            if (d.StopTime.HasValue)
                                d.StopTime = d.StopTime.Value + i.StopTime;
                            else
                                d.StopTime = i.StopTime;
                        }
                    }
                }
            // This falls back to all itineraries when there is no declared window or nothing
            // overlapped it. In the second case the stop time stays null and only arrival and
            // departure are filled.
            if (!DeclareStart.HasValue || !DeclareStop.HasValue || !d.ArriveTime.HasValue)
                foreach (var i in Itinerary)
                {
                    if (!d.ArriveTime.HasValue || d.ArriveTime > i.ArriveTime)
                        d.ArriveTime = i.ArriveTime;
                    if (!d.DepartTime.HasValue || d.DepartTime < i.DepartTime)
                        d.DepartTime = i.DepartTime;
                    // Stop time is summed over all itineraries only when there is no declared
                    // window.
                    if (!DeclareStart.HasValue || !DeclareStop.HasValue)
                        if (d.StopTime.HasValue)
                            d.StopTime = d.StopTime.Value + i.StopTime;
                        else
                            d.StopTime = i.StopTime;
                }
            return d;
        }
    }

    /// <summary>
    /// One run of one route planner. Its StartTime anchors the planned point times and the document
    /// date.
    /// </summary>
    class RoutePlannerShedule
    {
        public Int32 IdRoutePlannerShedule;
        public Int32 IdRoutePlanner;
        public DateTime StartTime;
        public DateTime StopTime;
        public List<RoutePlannerPoint> Points = new List<RoutePlannerPoint>();
        /// <summary>
        /// Linear search returning the first point with the given id, or null.
        /// </summary>
        public RoutePlannerPoint GetPoint(int idPt)
        {
            foreach (var r in Points)
                if (r.IdRoutePlannerPoint == idPt)
                    return r;
            return null;
        }
        /// <summary>
        /// Finds an already declared visit of the contractor with exactly the same start and stop.
        /// Points without both declared times never match.
        /// </summary>
        public RoutePlannerPoint GetPoint(int idContr, DateTime start, DateTime stop)
        {
            foreach (var r in Points)
                if (r.Contractor.IdContractor == idContr && r.DeclareStart.HasValue && r.DeclareStop.HasValue && r.DeclareStart.Value == start && r.DeclareStop.Value == stop)
                    return r;
            return null;
        }
    }

    /// <summary>
    /// Flat values of one report row. Null times and a null stop time become empty cells, and Name
    /// and City start empty.
    /// </summary>
    public class PointSummData
    {
        public Int32 IdRoutePlannerPoint;
        public String Name = "";
        public String City = "";
        public Int32 IdArea;
        public DateTime? PlanedTime;
        public DateTime? DeclareStart;
        public DateTime? DeclareStop;
        public DateTime? ArriveTime;
        public DateTime? DepartTime;
        public Int32? StopTime;
        public String Description = "";
        public Double Value;
    }

    /// <summary>
    /// Maps each document type to the note shown in OtherInfo.
    /// </summary>
    public static class OrderDocTypesDict
    {
        /// <summary>
        /// The dictionary is built lazily once and not under a lock. Texts are localized with the
        /// language active on first use.
        /// </summary>
        private static Dictionary<OrderDocTypes, String> mDict;
        /// <summary>
        /// Order maps to an empty string. A point with only plain orders therefore starts its
        /// OtherInfo empty, and GetSummary adds no leading line break before event descriptions.
        /// </summary>
        public static Dictionary<OrderDocTypes, String> Dict
        {
            get
            {
                if (mDict != null)
                    return mDict;
                mDict = new Dictionary<OrderDocTypes, string>();
                mDict.Add(OrderDocTypes.Order, "");
                mDict.Add(OrderDocTypes.Phone, LC.Localizer["RoutePlan.Telephone"]);
                mDict.Add(OrderDocTypes.Email, LC.Localizer["RoutePlan.Email"]);
                return mDict;
            }
        }
    }
}
