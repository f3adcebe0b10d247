/*
 * Builds the RST_ZZ_PO result in two steps. ReadData loads three tables for the vehicle and
 * period: the work routes clipped to the period into EntryTable, the occurrences of the chosen
 * events into eventsTable and, when an area is chosen, its visits into areasTable. Recalculate
 * then walks the routes and keeps those that overlap an area visit and meet the chosen events. For
 * each kept route it writes one ResultTable row with positions, duration, distance, average speed,
 * area name and event names, relying on the tables ReadData filled and the same parameters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Windows.Forms;
using Torlafen.LangTools;
using Torlafen.Kernel;
using Torlafen.DBTools;
using Torlafen.Reports;
using Torlafen.DataTypes;
using Torlafen.MapInterface;

namespace Torlafen.GpsReports
{
    /// <summary>
    /// Data set of the RST_ZZ_PO report: the work routes of one vehicle in the period, each with
    /// the chosen events that happened during it (combined by the chosen logic) and, when an area
    /// is chosen, only the routes that touch that area (as RztZzPoDataSet reads routes, events and
    /// zone visits).
    /// </summary>
    public class RstZzPoDataSet : ReportDataSet
    {
        private RstZzPoParamsObj parameters;
        public override IReportParameters Parameters
        {
            get { return parameters; }
            // A copy, so later edits in the parameter panel do not reach a built report.
            set { parameters = new RstZzPoParamsObj((RstZzPoParamsObj)value); }
        }

        /// <summary>
        /// Loaded by ReadData and read only by Recalculate; added to the data set beside EntryTable
        /// and ResultTable.
        /// </summary>
        private readonly DataTable eventsTable;
        private readonly DataTable areasTable;

        public RstZzPoDataSet()
        {
            eventsTable = new DataTable("EvtTable");
            areasTable = new DataTable("AreaTable");
            DataSet.Tables.AddRange(new DataTable[] { eventsTable, areasTable });

            // The result columns Recalculate fills, one row per kept route; RouteTime holds whole
            // seconds.
            AddColumn(ResultTable, "IdEvent", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "StartTime", Type.GetType("System.DateTime"));
            AddColumn(ResultTable, "StopTime", Type.GetType("System.DateTime"));
            AddColumn(ResultTable, "LocStartHtml", Type.GetType("System.String"));
            AddColumn(ResultTable, "LocStopHtml", Type.GetType("System.String"));
            AddColumn(ResultTable, "RouteLen", Type.GetType("System.Double"));
            AddColumn(ResultTable, "RouteTime", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "AvgSpeed", Type.GetType("System.Double"));
            AddColumn(ResultTable, "AreaName", Type.GetType("System.String"));
            AddColumn(ResultTable, "Events", Type.GetType("System.String"));
        }

        public override bool ReadData()
        {
            // Every table is cleared, so a report read again holds no rows of the run before.
            EntryTable.Clear();
            eventsTable.Clear();
            areasTable.Clear();
            SqlStmt stmt = null;
            try
            {
                // Work routes (aggregate value 1) of the vehicle, clipped to the report range.
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.InitQuery();
                // Routes that cross a period edge are clipped. For example, a route from 07:30 to
                // 09:15 in a period starting at 08:00 gives RouteStart 08:00, so durations cover
                // only the part inside the period.
                stmt.Append("SELECT ei.idEvent AS IdEvent, (CASE WHEN ei.start < @start THEN @start ELSE ei.start END) AS RouteStart, ");
                stmt.Append("       (CASE WHEN ei.stop > @stop THEN @stop ELSE ei.stop END) AS RouteStop, ROUND(ei.distance,1) AS Distance, ");
                stmt.Append("       el.latitudeStart AS LatitudeStart, el.longitudeStart AS LongitudeStart, ");
                stmt.Append("       el.latitudeStop AS LatitudeStop, el.longitudeStop AS LongitudeStop ");
                stmt.Append("  FROM EventConditions eic ");
                stmt.Append("       INNER JOIN Events ei ON ei.idEventCOndition = eic.idEventCondition ");
                // The LEFT JOIN keeps routes that have no location row; their coordinates are
                // null, and PositionText shows empty text for them.
                stmt.Append("       LEFT JOIN EventsLocation el ON el.idEvent = ei.idEvent ");
                stmt.Append(" WHERE eic.idAggregateValue = @idWorkAgg ");
                stmt.Append("   AND ei.idMeasureObject = @idMeasureObject ");
                // This test keeps every route that overlaps the period at all, including ones that
                // start before it or end after it.
                stmt.Append("   AND ei.start < @stop AND ei.stop > @start ");
                stmt.Append(" ORDER BY ei.start ");
                stmt.AddParameter("@start", SqlDbType.DateTime, parameters.DateStart);
                stmt.AddParameter("@stop", SqlDbType.DateTime, parameters.DateStop);
                stmt.AddParameter("@idWorkAgg", SqlDbType.Int, 1);
                stmt.AddParameter("@idMeasureObject", SqlDbType.Int, parameters.MOID);
                stmt.PrepareQuery();
                EntryTable.Load(stmt.Execute(CommandBehavior.Default));
                RowsFetched = EntryTable.Rows.Count;
                Tick(RowsFetched);
                stmt.Close();

                // The chosen events of the vehicle in the range.
                StringBuilder sb = new StringBuilder();
                // The chosen events' aggregate values are joined with commas. With no events
                // chosen the query is skipped and eventsTable stays empty.
                if (parameters.Events != null)
                    foreach (EventConditionObj eic in parameters.Events)
                        sb.AppendFormat("{0},", eic.IdAggregateValue);
                if (sb.Length > 0)
                {
                    // Drops the trailing comma, for example "3,7," becomes "3,7".
                    sb.Remove(sb.Length - 1, 1);
                    stmt = new SqlStmt(AGS.SqlConn);
                    stmt.InitQuery();
                    stmt.Append("SELECT ei.start, ei.stop, eic.idAggregateValue ");
                    stmt.Append("  FROM EventConditions eic ");
                    stmt.Append("       INNER JOIN Events ei ON ei.idEventCOndition = eic.idEventCondition ");
                    stmt.AppendFormat(" WHERE eic.idAggregateValue IN ({0}) ", sb.ToString());
                    stmt.Append("   AND ei.idMeasureObject = @idMeasureObject ");
                    stmt.Append("   AND ei.start < @stop AND ei.stop > @start ");
                    stmt.Append(" ORDER BY ei.start ");
                    stmt.AddParameter("@start", SqlDbType.DateTime, parameters.DateStart);
                    stmt.AddParameter("@stop", SqlDbType.DateTime, parameters.DateStop);
                    stmt.AddParameter("@idMeasureObject", SqlDbType.Int, parameters.MOID);
                    stmt.PrepareQuery();
                    eventsTable.Load(stmt.Execute(CommandBehavior.Default));
                    RowsFetched += eventsTable.Rows.Count;
                    stmt.Close();
                }

                // Zone visits (aggregate value 4, flag 1) of the chosen area.
                if (parameters.IdArea != -1)
                {
                    stmt = new SqlStmt(AGS.SqlConn);
                    stmt.InitQuery();
                    stmt.Append("SELECT ei.start, ei.stop, RTRIM(a.name) AS name ");
                    stmt.Append("  FROM Events ei JOIN EventConditions eic ON ei.idEventCOndition = eic.idEventCondition ");
                    stmt.Append("       JOIN EventsAreas ea ON ea.idEvent = ei.idEvent ");
                    stmt.Append("       JOIN Areas a ON ea.idArea = a.idArea ");
                    stmt.Append(" WHERE ei.start < @stop AND ei.stop > @start ");
                    stmt.Append("   AND eic.idAggregateValue = @idAreaAgg AND ea.flag = 1 ");
                    stmt.Append("   AND ea.idArea = @idArea AND ei.idMeasureObject = @idMeasureObject ");
                    stmt.AddParameter("@start", SqlDbType.DateTime, parameters.DateStart);
                    stmt.AddParameter("@stop", SqlDbType.DateTime, parameters.DateStop);
                    stmt.AddParameter("@idAreaAgg", SqlDbType.Int, 4);
                    stmt.AddParameter("@idArea", SqlDbType.Int, parameters.IdArea);
                    stmt.AddParameter("@idMeasureObject", SqlDbType.Int, parameters.MOID);
                    stmt.PrepareQuery();
                    areasTable.Load(stmt.Execute(CommandBehavior.Default));
                    // RowsFetched sums the rows of all three queries, while Tick was given only
                    // the route count.
                    RowsFetched += areasTable.Rows.Count;
                    stmt.Close();
                }
            }
            catch (SqlException e)
            {
                // A database error is logged and shown to the user, and the read fails without
                // calling the base read.
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.FatalError, e);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            finally
            {
                // Also reaches the last statement when a query throws part way.
                stmt?.Close();
            }
            // Only a complete read reaches the base class, whose result is returned.
            return base.ReadData();
        }

        public override bool Recalculate()
        {
            UseResultTable = true;
            // The table is rebuilt from scratch, so running this again gives the same rows, not
            // duplicates.
            ResultTable.Clear();
            // Position format from the configuration, with the second argument as the fallback.
            string format = AGS.Config.GetValue("/Main/Degeocode/CoordsFormat", "{X}5; {x}5");
            foreach (DataRow r in EntryTable.Rows)
            {
                DateTime start = (DateTime)r["RouteStart"];
                DateTime stop = (DateTime)r["RouteStop"];

                // With an area chosen, only routes that overlap a visit of it are kept.
                string areaName = "";
                if (parameters.IdArea != -1)
                {
                    bool inArea = false;
                    // Overlap is strict, so a visit that ends exactly at the route start does not
                    // count. A route from 10:00 to 11:00 is kept for a visit from 10:45 to 12:00.
                    foreach (DataRow a in areasTable.Rows)
                        if ((DateTime)a["start"] < stop && (DateTime)a["stop"] > start)
                        {
                            inArea = true;
                            break;
                        }
                    if (!inArea)
                        continue;
                    // Every kept route shows the chosen area's name from the parameters, not the
                    // name read from the database.
                    areaName = parameters.AreaName;
                }

                // The chosen events met during the route: any of them (alternative) or all of
                // them (conjunction).
                List<string> names = new List<string>();
                int found = 0;
                // The break counts each chosen event at most once per route, however often it
                // occurred, so found never exceeds the number of chosen events.
                foreach (EventConditionObj eic in parameters.Events)
                {
                    foreach (DataRow e in eventsTable.Rows)
                        if ((int)e["idAggregateValue"] == eic.IdAggregateValue
                            && (DateTime)e["start"] < stop && (DateTime)e["stop"] > start)
                        {
                            found++;
                            names.Add(eic.ToString());
                            break;
                        }
                }
                // A route that meets none of the chosen events is always dropped. Under
                // conjunction every event must be met: with three chosen and two found, the route
                // is dropped. Under any other logic one event is enough.
                if (found == 0 || (parameters.EventLogic == EEventLogic.Conjunction && found < parameters.Events.Count))
                    continue;

                DataRow row = ResultTable.NewRow();
                row["IdEvent"] = r["IdEvent"];
                row["StartTime"] = start;
                row["StopTime"] = stop;
                row["LocStartHtml"] = PositionText(r["LongitudeStart"], r["LatitudeStart"], format);
                row["LocStopHtml"] = PositionText(r["LongitudeStop"], r["LatitudeStop"], format);
                // Duration of the clipped route in whole seconds; fractions are cut off.
                int seconds = (int)(stop - start).TotalSeconds;
                row["RouteTime"] = seconds;
                row["RouteLen"] = r["Distance"];
                // Speed is distance per hour: 12.5 over 1800 seconds gives 12.5 × 3600 / 1800 =
                // 25.0. With no distance or a zero duration, AvgSpeed stays null, which also
                // avoids dividing by zero.
                if (r["Distance"] != DBNull.Value && seconds > 0)
                    row["AvgSpeed"] = Convert.ToDouble(r["Distance"]) * 3600.0 / seconds;
                row["AreaName"] = areaName;
                // Event names appear in the order of the chosen list, separated by commas.
                row["Events"] = string.Join(", ", names.ToArray());
                ResultTable.Rows.Add(row);
            }
            return true;
        }

        private static string PositionText(object lon, object lat, string format)
        {
            // Null coordinates, or ones AGS.IsCorectCoordinate rejects, give an empty position
            // text. Longitude comes first in both the check and the point.
            if (lon == DBNull.Value || lat == DBNull.Value || !AGS.IsCorectCoordinate((double)lon, (double)lat))
                return "";
            return new PositionPoint((double)lon, (double)lat).ToString(format);
        }
    }
}
