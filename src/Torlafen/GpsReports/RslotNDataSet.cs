/*
 * Builds the rows of a trailer route report from SQL Server data. ReadData loads the intervals
 * recorded for the selected trailer that overlap the report range. For each interval it fetches
 * the overlapping events of that interval's measure object, clips each event to the interval,
 * prorates the distance to the kept time and drops routes shorter than the configured length. Two
 * further passes fill missing start and stop positions from GPS fixes inside the route.
 * Recalculate then turns the stored coordinates into formatted or reverse-geocoded position text,
 * and GetAreas, when enabled in configuration, appends area names to that text.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Collections.Generic;
using System.Windows.Forms;

using Torlafen.DBTools;
using Torlafen.LangTools;
using Torlafen.Kernel;
using Torlafen.Plugins;
using Torlafen.Utils;

using Torlafen.Reports;
using Torlafen.MapInterface;
using Torlafen.MapControl;
using Torlafen.Maps;
using static Torlafen.Maps.MInf;

using FentaTo.Log;

namespace Torlafen.GpsReports
{
    /// <summary>
    /// Parameters must be set before ReadData runs, because ReadData reads the trailer id, dates
    /// and minimum length from mParam.
    /// </summary>
    public class RslotNDataSet : ReportDataSet
    {
        private RslotNParamsObj mParam;

        /// <summary>
        /// Defines the ResultTable schema. RouteTime, StopTime and both TimeDif columns hold whole
        /// seconds. The Poz columns are filled by Recalculate. Latitude and longitude columns may
        /// hold DBNull or 361 when no position is known.
        /// </summary>
        public RslotNDataSet()
        {
            AddColumn(ResultTable, "IdEvent", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "IDMO", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "MoName", Type.GetType("System.String"));

            AddColumn(ResultTable, "RouteStart", Type.GetType("System.DateTime"));
            AddColumn(ResultTable, "RouteStop", Type.GetType("System.DateTime"));
            AddColumn(ResultTable, "NextRouteStart", Type.GetType("System.DateTime"));
            AddColumn(ResultTable, "RouteStartPozHtml", Type.GetType("System.String"));
            AddColumn(ResultTable, "RouteStopPozHtml", Type.GetType("System.String"));
            AddColumn(ResultTable, "Distance", Type.GetType("System.Double"));
            AddColumn(ResultTable, "RouteTime", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "StopTime", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "AvgSpeed", Type.GetType("System.Double"));
            AddColumn(ResultTable, "MaxSpeed", Type.GetType("System.Double"));

            AddColumn(ResultTable, "LatitudeStart", Type.GetType("System.Double"));
            AddColumn(ResultTable, "LongitudeStart", Type.GetType("System.Double"));
            AddColumn(ResultTable, "LatitudeStop", Type.GetType("System.Double"));
            AddColumn(ResultTable, "LongitudeStop", Type.GetType("System.Double"));

            AddColumn(ResultTable, "RouteStartPoz", Type.GetType("System.String"));
            AddColumn(ResultTable, "RouteStopPoz", Type.GetType("System.String"));

            AddColumn(ResultTable, "RouteStartTimeDif", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "RouteStopTimeDif", Type.GetType("System.Int32"));
        }

        /// <summary>
        /// The setter casts the incoming value to RslotNParamsObj, so any other type throws
        /// InvalidCastException. It stores a new instance built from that value, not the caller's
        /// object.
        /// </summary>
        public override IReportParameters Parameters
        {
            get
            {
                return mParam;
            }
            set
            {
                mParam = new RslotNParamsObj((RslotNParamsObj)value);
            }
        }

        public override bool ReadData()
        {
            // Stores the minimum route length under the report's configuration path before any
            // query runs.
            AGS.Config.PutValue<double>("/Reports/RSLOT_PO/RouteLen", mParam.Len);

            SqlStmt s = null;
            // RowsFetched stays -1 if the first query fails; after it succeeds it holds the number
            // of loaded intervals, not the number of result rows.
            RowsFetched = -1;
            try
            {
                s = new SqlStmt(AGS.SqlConn);

                s.InitQuery();
                // Loads the intervals of the trailer that overlap the report range. The strict
                // start < stop and stop > start test leaves out intervals that only touch an edge
                // of the range. Ordering by start makes each interval's events arrive
                // chronologically.
                s.Append(" SELECT mo.idMeasureObject AS MOID, mo.name AS MoName, lv.startTime AS Start, lv.stopTime AS Stop ");
                s.Append("   FROM ValuesRFID lv ");
                s.Append("   JOIN Parameters p ON (p.idParameter = lv.idParameter) ");
                s.Append("   JOIN MeasureObjects mo ON (mo.idMeasureObject = p.idMeasureObject) ");
                s.Append("  WHERE lv.idObject = @idObject ");
                s.Append("    AND lv.idTable = @idTable ");
                s.Append("    AND lv.startTime < @stop ");
                s.Append("    AND lv.stopTime > @start ");
                s.Append("  ORDER BY lv.startTime ");

                s.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
                s.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
                s.AddParameter("@idObject", SqlDbType.Int, mParam.TrailerID);
                s.AddParameter("@idTable", SqlDbType.SmallInt, (ushort)69);

                s.PrepareQuery();

                EntryTable.Load(s.Execute());
                RowsFetched = EntryTable.Rows.Count;
                s.Close();

                // The event query is prepared once with unset parameters and re-run for each
                // interval. SetValue indexes 0, 1 and 2 follow the AddParameter order @start,
                // @stop, @idMeasureObject.
                s = new SqlStmt(AGS.SqlConn);
                s.InitQuery();
                // Reader columns by index: 0 IdEvent, 1 start, 2 stop, 3 Distance, 4 RouteTime, 5
                // AvgSpeed, 6 MaxSpeed, 7 to 10 start and stop latitude and longitude, 11 and 12
                // the location times. The read loop below depends on this order.
                s.Append("   SELECT ei.idEvent AS IdEvent, ei.start AS RouteStart, ei.stop AS RouteStop, ei.distance AS Distance, DATEDIFF(second, ei.start, ei.stop) AS RouteTime, ");
                // The CASE yields NULL for events whose start is not before their stop, or whose
                // distance is missing, so DATEDIFF is never used as a zero divisor. The speed is
                // distance per hour.
                s.Append("         (CASE WHEN (ei.start < ei.stop AND ei.distance IS NOT NULL) THEN ei.distance * 3600.0 / (DATEDIFF(second, ei.start, ei.stop)) ELSE NULL END) AS AvgSpeed, ");
                s.Append("          ei.maxSpeed AS MaxSpeed, ");
                s.Append("          el.latitudeStart AS LatitudeStart, el.longitudeStart AS LongitudeStart, ");
                s.Append("          el.latitudeStop AS LatitudeStop, el.longitudeStop AS LongitudeStop, ");
                s.Append("          el.locationStartTime AS LocStartTime, ");
                s.Append("          el.locationStopTime AS LocStopTime ");
                s.Append("     FROM EventConditions eic, Events ei ");
                // The outer join keeps events that have no location row; those read as null in
                // columns 7 to 12.
                s.Append("     LEFT OUTER JOIN EventsLocation el ON (el.idEvent = ei.idEvent) ");
                s.Append("    WHERE eic.idAggregateValue = @idWorkAgg ");
                s.Append("      AND ei.idEventCOndition = eic.idEventCondition ");
                s.Append("      AND ei.idMeasureObject = @idMeasureObject ");
                s.Append("      AND ei.start < @stop ");
                s.Append("      AND ei.stop > @start ");
                s.Append("    ORDER BY ei.start ");
                s.AddParameter("@start", SqlDbType.DateTime);
                s.AddParameter("@stop", SqlDbType.DateTime);
                s.AddParameter("@idMeasureObject", SqlDbType.Int);
                s.AddParameter("@idWorkAgg", SqlDbType.Int, 1);
                s.PrepareQuery();

                // Holds the last row added to ResultTable, so that the next event read can fill in
                // its pause length and next start.
                DataRow lastRow = null;

                foreach (DataRow r in EntryTable.Rows)
                {
                    // Each interval's own start, stop and measure object become the event
                    // parameters, so events are searched inside the interval rather than the whole
                    // report range.
                    s.SetValue(0, (DateTime)r["Start"]);
                    s.SetValue(1, (DateTime)r["Stop"]);
                    s.SetValue(2, (int)r["MOID"]);
                    s.Execute();
                    while (s.Read())
                    {
                        DataRow nrow = ResultTable.NewRow();
  
                        nrow["IdEvent"] = s.GetInt32(0);
                        // IDMO and MoName come from the interval row, not from the event.
                        nrow["IDMO"] = r["MOID"];
                        nrow["MoName"] = r["MoName"];

                        DateTime eventStart = s.GetDateTime(1);
                        DateTime eventStop = s.GetDateTime(2);

                        // bottomEventLimit is set when the event start lies after the interval
                        // start, and topEventLimit when the event stop lies before the interval
                        // stop. Both set means the event is kept unclipped.
                        bool bottomEventLimit = false;
                        bool topEventLimit = false;

                        // The event starts inside the interval, so the route begins at the event
                        // start and the event's start location applies. A null coordinate is
                        // written as 361, which the GPS pass below does not treat as missing, so
                        // such rows are not looked up later.
                        if (((DateTime)r["Start"]) < eventStart)
                        {
                            nrow["RouteStart"] = eventStart;
                            if (!s.IsNull(7))
                            {
                                nrow["LatitudeStart"] = s.GetDouble(7);
                            }
                            else
                            {
                                nrow["LatitudeStart"] = 361;
                            }
                            if (!s.IsNull(8))
                            {
                                nrow["LongitudeStart"] = s.GetDouble(8);
                            }
                            else
                            {
                                nrow["LongitudeStart"] = 361;
                            }
                            if (!s.IsNull(11))
                            {
                                DateTime posTime = s.GetDateTime(11);
                                // Seconds from the route start to the location fix: event start
                                // 10:00:00 and a fix at 10:00:20 give 20.
                                nrow["RouteStartTimeDif"] = (int)(posTime - eventStart).TotalSeconds;
                            }
                            else
                            {
                                nrow["RouteStartTimeDif"] = DBNull.Value;
                            }

                            bottomEventLimit = true;
                        }
                        else
                        {
                            // The event began before the interval, so the route is clipped to the
                            // interval start. The event's start location is used only when it was
                            // taken at or after that start; otherwise all three start fields stay
                            // DBNull for the GPS pass.
                            nrow["RouteStart"] = (DateTime)r["Start"];

                            if (!s.IsNull(11))
                            {
                                DateTime posTime = s.GetDateTime(11);
                                if (posTime >= (DateTime)r["Start"])
                                {
                                    nrow["LatitudeStart"] = s.GetDouble(7);
                                    nrow["LongitudeStart"] = s.GetDouble(8);
                                    nrow["RouteStartTimeDif"] = (int)(posTime - (DateTime)r["Start"]).TotalSeconds;
                                }
                                else
                                {
                                    nrow["RouteStartTimeDif"] = DBNull.Value;
                                    nrow["LatitudeStart"] = DBNull.Value;
                                    nrow["LongitudeStart"] = DBNull.Value;
                                }
                            }
                            else
                            {
                                nrow["RouteStartTimeDif"] = DBNull.Value;
                                nrow["LatitudeStart"] = DBNull.Value;
                                nrow["LongitudeStart"] = DBNull.Value;
                            }
                        }
                        // Mirrors the start logic. If the event stops inside the interval, its
                        // stop location applies and RouteStopTimeDif counts seconds from the fix
                        // to the event stop, so a fix before the stop gives a positive value.
                        if (((DateTime)r["Stop"]) > eventStop)
                        {
                            nrow["RouteStop"] = eventStop;

                            if (!s.IsNull(9))
                            {
                                nrow["LatitudeStop"] = s.GetDouble(9);
                            }
                            else
                            {
                                nrow["LatitudeStop"] = 361;
                            }
                            if (!s.IsNull(10))
                            {
                                nrow["LongitudeStop"] = s.GetDouble(10);
                            }
                            else
                            {
                                nrow["LongitudeStop"] = 361;
                            }

                            if (!s.IsNull(12))
                            {
                                DateTime posTime = s.GetDateTime(12);
                                nrow["RouteStopTimeDif"] = (int)(eventStop - posTime).TotalSeconds;
                            }
                            else
                            {
                                nrow["RouteStopTimeDif"] = DBNull.Value;
                            }

                            topEventLimit = true;
                        }
                        else
                        {
                            // Clipped at the interval stop. The event's stop location is kept only
                            // when it was taken at or before that stop; otherwise the stop fields
                            // are left DBNull for the GPS pass.
                            nrow["RouteStop"] = (DateTime)r["Stop"];
                            if (!s.IsNull(12))
                            {
                                DateTime posTime = s.GetDateTime(12);
                                if (posTime <= (DateTime)r["Stop"])
                                {
                                    nrow["LatitudeStop"] = s.GetDouble(9);
                                    nrow["LongitudeStop"] = s.GetDouble(10);
                                    nrow["RouteStopTimeDif"] = (int)((DateTime)r["Stop"] - posTime).TotalSeconds;
                                }
                                else
                                {
                                    nrow["RouteStopTimeDif"] = DBNull.Value;
                                    nrow["LatitudeStop"] = DBNull.Value;
                                    nrow["LongitudeStop"] = DBNull.Value;
                                }
                            }
                            else
                            {
                                nrow["RouteStopTimeDif"] = DBNull.Value;
                                nrow["LatitudeStop"] = DBNull.Value;
                                nrow["LongitudeStop"] = DBNull.Value;
                            }
                        }

                        // An unclipped event takes distance, duration and both speeds straight
                        // from the query.
                        if (bottomEventLimit && topEventLimit)
                        {
                            nrow["Distance"] = s.GetDouble(3, 0);
                            nrow["RouteTime"] = s.GetInt32(4, 0);
                            nrow["AvgSpeed"] = s.GetDouble(5, 0);
                            nrow["MaxSpeed"] = s.GetDouble(6, 0);
                        }
                        else
                        {
                            // A clipped event's distance is prorated by the share of the event
                            // time that is kept. Example: an event from 10:00 to 11:00 with
                            // distance 30 and an interval from 10:30 to 12:00 give RouteStart
                            // 10:30, RouteStop 11:00, RouteTime 1800, Distance 30 * 1800 / 3600 =
                            // 15 and AvgSpeed 15 * 3600 / 1800 = 30.
                            float dist = s.GetFloat(3);
                            nrow["RouteTime"] = (int)(((DateTime)nrow["RouteStop"]) - ((DateTime)nrow["RouteStart"])).TotalSeconds;
                            nrow["Distance"] = dist * ((int)nrow["RouteTime"] / (eventStop - eventStart).TotalSeconds);
                            if (((int)nrow["RouteTime"]) > 0)
                            {
                                // The average speed uses the scaled Distance column over the
                                // clipped time.
                                nrow["AvgSpeed"] = ((double)nrow["Distance"] * 3600) / (int)nrow["RouteTime"];
                            }
                            else
                            {
                                // A clipped time of zero or less gets speed 0 instead of a
                                // division.
                                nrow["AvgSpeed"] = 0;
                            }
                            nrow["MaxSpeed"] = s.GetDouble(6, 0);
                        }

                        // Position text starts as DBNull; Recalculate and GetAreas fill it later.
                        nrow["RouteStartPozHtml"] = DBNull.Value;
                        nrow["RouteStopPozHtml"] = DBNull.Value;

                        nrow["RouteStartPoz"] = DBNull.Value;
                        nrow["RouteStopPoz"] = DBNull.Value;
                        
                        
                        // Both values are provisional: NextRouteStart equals the row's own stop
                        // until a following event overwrites it.
                        nrow["StopTime"] = DBNull.Value;
                        nrow["NextRouteStart"] = (DateTime)nrow["RouteStop"];

                        // When another event is read, the previously kept row receives the pause
                        // in seconds between its stop and this event's start. For example, a stop
                        // at 11:00 and a next start at 11:15 give StopTime 900.
                        if (lastRow != null)
                        {
                            lastRow["StopTime"] = (int)(((DateTime)nrow["RouteStart"]) - ((DateTime)lastRow["RouteStop"])).TotalSeconds;
                            lastRow["NextRouteStart"] = nrow["RouteStart"];
                        }

                        // Only routes whose distance is at least mParam.Len are kept, and only
                        // kept rows can become lastRow.
                        if (((double)mParam.Len <= (double)nrow["Distance"]))
                        {
                            ResultTable.Rows.Add(nrow);
                            lastRow = nrow;
                        }
                    }
                    // The reader is closed before the next interval re-executes the same
                    // statement.
                    s.CloseReader();
                }
                s.Close();




                // Fills missing start positions with the earliest GPS fix in [RouteStart,
                // RouteStop). Fixes whose latitude or longitude is 361 or more are skipped.
                s = new SqlStmt(AGS.SqlConn);
                s.Query = " SELECT TOP 1 time, latitude, longitude " +
                          " FROM ValuesGPS" +
                          " WHERE idMeasureObject = @idMo" +
                          " AND time >= @start" +
                          " AND time < @stop" +
                          " AND latitude < 361" +
                          " AND longitude < 361" +
                          " ORDER BY time;";

                s.AddParameter("@start", SqlDbType.DateTime);
                s.AddParameter("@stop", SqlDbType.DateTime);
                s.AddParameter("@idMo", SqlDbType.Int);

                foreach (DataRow row in ResultTable.Rows)
                {
                    // Only rows whose start time difference and both start coordinates are all
                    // DBNull are queried. When no fix exists, they stay DBNull.
                    if (row["RouteStartTimeDif"] == DBNull.Value
                        && row["LatitudeStart"] == DBNull.Value
                        && row["LongitudeStart"] == DBNull.Value)
                    {
                        s.SetValue(0, (DateTime)row["RouteStart"]);
                        s.SetValue(1, (DateTime)row["RouteStop"]);
                        s.SetValue(2, (int)row["IDMO"]);
                        s.Execute();
                        if (s.Read())
                        {
                            DateTime posTime = s.GetDateTime(0);
                            row["LatitudeStart"] = s.GetDouble(1);
                            row["LongitudeStart"] = s.GetDouble(2);
                            // Seconds from the route start to the first fix, measured within the
                            // clipped route window.
                            row["RouteStartTimeDif"] = (int)(posTime - (DateTime)row["RouteStart"]).TotalSeconds;
                        }
                        s.CloseReader();
                    }

                }
                s.Close();


                // Stop counterpart of the pass above: it takes the latest fix in (RouteStart,
                // RouteStop], using a descending order so that TOP 1 returns the last fix.
                s = new SqlStmt(AGS.SqlConn);
                s.Query = " SELECT TOP 1 time, latitude, longitude " +
                          " FROM ValuesGPS" +
                          " WHERE idMeasureObject = @idMo" +
                          " AND time > @start"+
                          " AND time <= @stop"+
                          " AND latitude < 361" +
                          " AND longitude < 361" + 
                          " ORDER BY time DESC;";

                s.AddParameter("@start", SqlDbType.DateTime);
                s.AddParameter("@stop", SqlDbType.DateTime);
                s.AddParameter("@idMo", SqlDbType.Int);

                foreach (DataRow row in ResultTable.Rows)
                {
                    if (row["RouteStopTimeDif"] == DBNull.Value
                        && row["LatitudeStop"] == DBNull.Value
                        && row["LongitudeStop"] == DBNull.Value)
                    {
                        s.SetValue(0, (DateTime)row["RouteStart"]);
                        s.SetValue(1, (DateTime)row["RouteStop"]);
                        s.SetValue(2, (int)row["IDMO"]);
                        s.Execute();
                        if (s.Read())
                        {
                            DateTime posTime = s.GetDateTime(0);
                            row["LatitudeStop"] = s.GetDouble(1);
                            row["LongitudeStop"] = s.GetDouble(2);
                            // Seconds from the chosen fix to the route stop, so the value is zero
                            // or positive.
                            row["RouteStopTimeDif"] = (int)((DateTime)row["RouteStop"] - posTime).TotalSeconds;
                        }
                        s.CloseReader();
                    }

                }
                s.Close();
            }
            catch (SqlException e)
            {
                // Only SqlException is handled here. The statement is closed, the error logged and
                // shown, and false returned. Rows already added to ResultTable remain there.
                if (s != null)
                    s.Close();
                Logs.Log(Logs.LogLevel.Error, e);
                Kernel.TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            finally
            {
                if (s != null) s.Close();
            }

            // On success, the base class decides the final result.
            return base.ReadData();
        }

        /// <summary>
        /// Runs after ReadData. The first loop formats valid coordinates and collects them as
        /// points in row order, start before stop. The geocoding loop then consumes the results in
        /// that same order.
        /// </summary>
        public override bool Recalculate()
        {
            List<PositionPoint> points = new List<PositionPoint>();
            base.UseResultTable = true;

            // The coordinate format is read from configuration, with a default used when the
            // setting is absent.
            string format = Torlafen.Kernel.AGS.Config.GetValue("/Main/Degeocode/CoordsFormat", "{X}5; {x}5");

            foreach (DataRow r in ResultTable.Rows)
            {
                // DBNull coordinates become 361, so a missing value and a 361 written by ReadData
                // reach CorectCoordinate as the same value.
                double lat1;
                if (!System.DBNull.Value.Equals(r["LatitudeStart"]))
                {
                    lat1 = (double)r["LatitudeStart"];
                }
                else
                {
                    lat1 = 361d;
                }

                double lon1;
                if (!System.DBNull.Value.Equals(r["LongitudeStart"]))
                {
                    lon1 = (double)r["LongitudeStart"];
                }
                else
                {
                    lon1 = 361d;
                }

                double lat2;
                if (!System.DBNull.Value.Equals(r["LatitudeStop"]))
                {
                    lat2 = (double)r["LatitudeStop"];
                }
                else
                {
                    lat2 = 361d;
                }

                double lon2;
                if (!System.DBNull.Value.Equals(r["LongitudeStop"]))
                {
                    lon2 = (double)r["LongitudeStop"];
                }
                else
                {
                    lon2 = 361d;
                }
                
                
                // Only coordinates accepted by CorectCoordinate are collected and formatted.
                // Rejected ones leave the text columns unchanged here.
                if (LonLat.CorectCoordinate(lon1, lat1))
                {
                    PositionPoint point = new PositionPoint(lon1, lat1);
                    points.Add(point);
                    r["RouteStartPozHtml"] = point.ToString(format);
                    r["RouteStartPoz"] = point.ToString(format);
                }
                if (LonLat.CorectCoordinate(lon2, lat2))
                {
                    PositionPoint point = new PositionPoint(lon2, lat2);
                    points.Add(point);
                    r["RouteStopPozHtml"] = point.ToString(format);
                    r["RouteStopPoz"] = point.ToString(format);
                }
            }

            // With the maps module loaded, all collected points are reverse-geocoded in one call
            // and the text columns are rewritten.
            if (AGS.IsMapsModuleLoaded)
            {
                GpsRepsMapDS mds = new GpsRepsMapDS(Torlafen.Maps.MInf.ModInfo.GetMapDataSource());
                List<PointDescription> lpd = mds.Degeocode(points);
                // i walks lpd in step with points. It advances only for coordinates that pass
                // CorectCoordinate, so both loops must apply the same test in the same
                // start-then-stop order, or descriptions land on the wrong rows.
                int i = 0;
                foreach (DataRow r in ResultTable.Rows)
                {
                    double lat1;
                    if (!System.DBNull.Value.Equals(r["LatitudeStart"]))
                    {
                        lat1 = (double)r["LatitudeStart"];
                    }
                    else
                    {
                        lat1 = 361d;
                    }

                    double lon1;
                    if (!System.DBNull.Value.Equals(r["LongitudeStart"]))
                    {
                        lon1 = (double)r["LongitudeStart"];
                    }
                    else
                    {
                        lon1 = 361d;
                    }

                    double lat2;
                    if (!System.DBNull.Value.Equals(r["LatitudeStop"]))
                    {
                        lat2 = (double)r["LatitudeStop"];
                    }
                    else
                    {
                        lat2 = 361d;
                    }

                    double lon2;
                    if (!System.DBNull.Value.Equals(r["LongitudeStop"]))
                    {
                        lon2 = (double)r["LongitudeStop"];
                    }
                    else
                    {
                        lon2 = 361d;
                    }

                    // The stored time differences are handed to the text helpers; a missing
                    // difference is passed as 0.
                    int start = 0;
                    int stop = 0;
                    if (!System.DBNull.Value.Equals(r["RouteStartTimeDif"]))
                    {
                        start = (int)r["RouteStartTimeDif"];
                    }
                    if (!System.DBNull.Value.Equals(r["RouteStopTimeDif"]))
                    {
                        stop = (int)r["RouteStopTimeDif"];
                    }
                    LonLat lonlat1 = new LonLat(lon1, lat1);
                    LonLat lonlat2 = new LonLat(lon2, lat2);
                    if (LonLat.CorectCoordinate(lon1, lat1))
                    {
                        // When lpd is null, the formatted text from the first loop is kept. When
                        // lpd has fewer entries than points, a null description is passed for the
                        // surplus entries.
                        if (lpd != null)
                        {
                            PointDescription pd = null;
                            if (i < lpd.Count)
                            {
                                pd = lpd[i];
                            }
                            r["RouteStartPozHtml"] = Torlafen.Kernel.AGS.GetDegeolocalizeHtml(pd, start, (PositionPoint)lonlat1);
                            r["RouteStartPoz"] = Torlafen.Kernel.AGS.GetDegeolocalizeText(pd, start, (PositionPoint)lonlat1);
                        }
                        i++;
                    }
                    else
                    {
                        // Coordinates rejected by CorectCoordinate get a fixed label in both text
                        // columns.
                        r["RouteStartPozHtml"] = "Brak GPS";
                        r["RouteStartPoz"] = "Brak GPS";
                    }
                    if (LonLat.CorectCoordinate(lon2, lat2))
                    {
                        if (lpd != null)
                        {
                            PointDescription pd = null;
                            if (i < lpd.Count)
                            {
                                pd = lpd[i];
                            }
                            r["RouteStopPozHtml"] = Torlafen.Kernel.AGS.GetDegeolocalizeHtml(pd, stop, (PositionPoint)lonlat2);
                            r["RouteStopPoz"] = Torlafen.Kernel.AGS.GetDegeolocalizeText(pd, stop, (PositionPoint)lonlat2);
                        }
                        i++;
                    }
                    else
                    {
                        r["RouteStopPozHtml"] = "Brak GPS";
                        r["RouteStopPoz"] = "Brak GPS";
                    }

                }
            }

            // Area names are appended only when the report's ShowAreas setting is true.
            if (AGS.Config.GetValue<bool>("/Reports/RSLOT_PO/ShowAreas", false))
            {
                GetAreas();
            }

            return true;
        }

        /// <summary>
        /// For each row, appends the names of areas linked to events of the same measure object
        /// that span the route start, and separately the route stop, to that point's position text.
        /// One statement is prepared inside a transaction and re-executed for every time point,
        /// with parameters set by name.
        /// </summary>
        bool GetAreas()
        {
            SqlStmt s = null;
            try
            {
                s = new SqlStmt(AGS.SqlConn);
                s.InitQuery();
                s.Append("   SELECT RTRIM(a.name)                                                                                        ");
                s.Append("    FROM Events ei JOIN EventConditions eic ON ei.idEventCondition = eic.idEventCondition                      ");
                s.Append("    JOIN EventsAreas ea ON ea.idEvent = ei.idEvent                                                             ");
                s.Append("    JOIN Areas a ON ea.idArea = a.idArea                                                                       ");
                // The comparisons are strict, so an event that starts or stops exactly at the
                // given moment does not match.
                s.Append("    WHERE ei.start < @myDateTime                                                                               ");
                s.Append("    AND ei.stop > @myDateTime                                                                                  ");
                s.Append("    AND eic.idAggregateValue = @idAreaAgg                                                                      ");
                s.Append("    AND ea.flag = 1                                                                                            ");
                s.Append("    AND ei.idMeasureObject = @idMeasureObject                                                                  ");
                s.AddParameter("@myDateTime", SqlDbType.DateTime);
                s.AddParameter("@idMeasureObject", SqlDbType.Int);
                s.AddParameter("@idAreaAgg", SqlDbType.Int, 4);

                s.PrepareQueryAndBeginTransaction();

                string at;
                string ap;

                foreach (DataRow r in ResultTable.Rows)
                {
                    if (!System.DBNull.Value.Equals(r["RouteStart"]))
                    {
                        s.SetValue("@idMeasureObject", (int)r["IDMO"]);
                        s.SetValue("@myDateTime", r["RouteStart"]);
                        // The previous reader is closed before each re-execution of the shared
                        // statement.
                        s.CloseReader();
                        s.Execute();

                        // Example: areas A and B give the HTML suffix <b><br/><font
                        // color='#0078af'>A; B</font></b> and the text suffix of a newline
                        // followed by A; B. With no areas both suffixes are empty.
                        at = "";
                        ap = "";
                        int i = 0;
                        while (s.Read())
                        {
                            if (i == 0)
                            {
                                at += "<br/>";
                                at += "<font color='#0078af'>";
                                // Each name is passed through GMarkupLabel.Normalize, in the plain
                                // text as well as the HTML.
                                at += GMarkupLabel.Normalize(s.GetString(0, ""));
                                ap += "\n";
                                ap += GMarkupLabel.Normalize(s.GetString(0, ""));
                            }
                            else
                            {
                                at += "; ";
                                at += GMarkupLabel.Normalize(s.GetString(0, ""));
                                ap += "; ";
                                ap += GMarkupLabel.Normalize(s.GetString(0, ""));
                            }
                            i++;
                        }

                        if (i > 0)
                        {
                            at = "<b>"+at+"</font></b>";
                        }
                        // Appending to a DBNull column yields just the suffix, because string
                        // concatenation turns DBNull into empty text.
                        r["RouteStartPozHtml"] = r["RouteStartPozHtml"]+at;
                        r["RouteStartPoz"] = r["RouteStartPoz"] + ap;
                    }

                    if (!System.DBNull.Value.Equals(r["RouteStop"]))
                    {
                        s.SetValue("@idMeasureObject", (int)r["IDMO"]);
                        s.SetValue("@myDateTime", r["RouteStop"]);
                        s.CloseReader();
                        s.Execute();

                        at = "";
                        ap = "";
                        int i = 0;
                        while (s.Read())
                        {
                            if (i == 0)
                            {
                                at += "<br/>";
                                at += "<font color='#0078af'>";
                                at += GMarkupLabel.Normalize(s.GetString(0, ""));
                                ap += "\n";
                                ap += GMarkupLabel.Normalize(s.GetString(0, ""));
                            }
                            else
                            {
                                at += "; ";
                                at += GMarkupLabel.Normalize(s.GetString(0, ""));
                                ap += "; ";
                                ap += GMarkupLabel.Normalize(s.GetString(0, ""));
                            }
                            i++;
                        }
                        if (i > 0)
                        {
                            at = "<b>" + at + "</font></b>";
                        }
                        r["RouteStopPozHtml"] = r["RouteStopPozHtml"]+at;
                        r["RouteStopPoz"] = r["RouteStopPoz"] + ap;
                    }

                }
                s.Close();

                s.Commit();

                return true;
            }
            catch (SqlException e)
            {
                // On SqlException the statement is closed and the transaction rolled back. If the
                // rollback itself throws, that error is logged and shown instead of the original
                // one.
                if (s != null)
                    s.Close();
                try
                {
                    if (s != null)
                        s.Rollback();
                }
                catch (Exception er)
                {
                    Logs.Log(Logs.LogLevel.Error, er);
                    Kernel.TorlafenMessageBox.Show(er.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                    return false;
                }

                Logs.Log(Logs.LogLevel.Error, e);
                Kernel.TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            finally
            {
                if (s != null) s.Close();
            }
        }

        private class LocationPoint : PositionPoint
        {
            public DateTime Time;

            public LocationPoint(double lon, double lat, DateTime time)
                : base(lon, lat)
            {
                Time = time;
            }
        }
    }
}
