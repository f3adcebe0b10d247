/*
 * Builds a per-vehicle work-time report. ReadData runs one parameterized SQL query for each
 * vehicle that passes the tag filter and collects the raw rows in EntryTable. Recalculate then
 * turns those rows into ChartTable rows, with durations given in hours. Parameters must be set
 * before ReadData, and Recalculate reads what ReadData loaded, so the calls go in that order.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Torlafen.DBTools;
using Torlafen.Kernel;
using Torlafen.LangTools;
using FentaTo.Log;
using Torlafen.Organizer;

namespace Torlafen.Reports
{

    public class RecpPoDataSet : ReportDataSet
    {
        /// <summary>
        /// This holds the copy made by the Parameters setter. ReadData reads the dates, the tag
        /// filter and Aggreg from it, so it must be set before ReadData runs.
        /// </summary>
        private RecpPoParamsObj mParam;

        /// <summary>
        /// The chart schema is fixed here: the name plus three float columns that Recalculate fills
        /// in hours. The query's RouteTime and Effective columns have no chart column.
        /// </summary>
        public RecpPoDataSet()
        {
            AddColumn(ChartTable, "MoName", System.Type.GetType("System.String"));
            AddColumn(ChartTable, "WorkTime", System.Type.GetType("System.Single"));
            AddColumn(ChartTable, "WorkTimeEff", System.Type.GetType("System.Single"));
            AddColumn(ChartTable, "WorkTimeParam", System.Type.GetType("System.Single"));
        }

        public override IReportParameters Parameters
        {
            get { return mParam; }
            // This keeps a new object built by the RecpPoParamsObj copy constructor, not the
            // caller's reference. Any other IReportParameters type fails the cast with
            // InvalidCastException.
            set { mParam = new RecpPoParamsObj((RecpPoParamsObj)value); }
        }

        public override bool ReadData()
        {
            IEnumerable<int> filteredVeh = mParam.GetVehiclesIdsFilteredByTags();
            // If no vehicles remain after tag filtering, there is nothing to query, so the method
            // returns false before any statement is created.
            if (filteredVeh == null || !filteredVeh.Any())
                return false;
            SqlStmt sqlStmt = null;
            try
            {
                sqlStmt = new SqlStmt(AGS.SqlConn);
                sqlStmt.InitQuery();
                // Each of the four CTEs selects events whose condition maps to one aggregate id.
                // It keeps events that overlap the window (start before @stop and stop after
                // @start) and clips them to it. For example, an event from 08:00 to 10:00 with
                // @start at 09:00 becomes 09:00–10:00, which sums to 3600 seconds.
                sqlStmt.Append(" WITH TWork AS ( ");
                sqlStmt.Append("   SELECT (CASE WHEN ei.start < @start THEN @start ELSE ei.start END) AS WrkStart, ");
                sqlStmt.Append("          (CASE WHEN ei.stop > @stop THEN @stop ELSE ei.stop END) AS WrkStop ");
                sqlStmt.Append("     FROM Events ei, EventConditions eic ");
                sqlStmt.Append("    WHERE eic.idAggregateValue = @idWorkAgg ");
                sqlStmt.Append("      AND ei.idEventCOndition = eic.idEventCondition ");
                sqlStmt.Append("      AND ei.idMeasureObject = @idMeasureObject ");
                sqlStmt.Append("      AND ei.start < @stop ");
                sqlStmt.Append("      AND ei.stop > @start ");
                sqlStmt.Append(" ), TWorkEff AS ");
                sqlStmt.Append(" ( ");
                sqlStmt.Append("   SELECT (CASE WHEN ei.start < @start THEN @start ELSE ei.start END) AS WrkStart, ");
                sqlStmt.Append("          (CASE WHEN ei.stop > @stop THEN @stop ELSE ei.stop END) AS WrkStop ");
                sqlStmt.Append("     FROM Events ei, EventConditions eic ");
                sqlStmt.Append("    WHERE eic.idAggregateValue = @idWorkEffAgg ");
                sqlStmt.Append("      AND ei.idEventCOndition = eic.idEventCondition ");
                sqlStmt.Append("      AND ei.idMeasureObject = @idMeasureObject ");
                sqlStmt.Append("      AND ei.start < @stop ");
                sqlStmt.Append("      AND ei.stop > @start ");
                sqlStmt.Append(" ), TWorkParam AS ");
                sqlStmt.Append(" ( ");
                sqlStmt.Append("   SELECT (CASE WHEN ei.start < @start THEN @start ELSE ei.start END) AS WrkStart, ");
                sqlStmt.Append("          (CASE WHEN ei.stop > @stop THEN @stop ELSE ei.stop END) AS WrkStop ");
                sqlStmt.Append("     FROM Events ei, EventConditions eic ");
                sqlStmt.Append("    WHERE eic.idAggregateValue = @idWorkParamAgg ");
                sqlStmt.Append("      AND ei.idEventCOndition = eic.idEventCondition ");
                sqlStmt.Append("      AND ei.idMeasureObject = @idMeasureObject ");
                sqlStmt.Append("      AND ei.start < @stop ");
                sqlStmt.Append("      AND ei.stop > @start ");
                sqlStmt.Append(" ), TRouteTime AS ");
                sqlStmt.Append(" ( ");
                sqlStmt.Append("   SELECT (CASE WHEN ei.start < @start THEN @start ELSE ei.start END) AS WrkStart, ");
                sqlStmt.Append("          (CASE WHEN ei.stop > @stop THEN @stop ELSE ei.stop END) AS WrkStop ");
                sqlStmt.Append("     FROM Events ei, EventConditions eic ");
                sqlStmt.Append("    WHERE eic.idAggregateValue = @idRouteAgg ");
                sqlStmt.Append("      AND ei.idEventCOndition = eic.idEventCondition ");
                sqlStmt.Append("      AND ei.idMeasureObject = @idMeasureObject ");
                sqlStmt.Append("      AND ei.start < @stop ");
                sqlStmt.Append("      AND ei.stop > @start ");
                sqlStmt.Append(" ), Res AS ");
                sqlStmt.Append(" ( ");
                // Each scalar subquery sums the clipped durations in seconds. A category with no
                // events sums to NULL, not zero.
                sqlStmt.Append(" SELECT mo.Name AS MoName, mo.idMeasureObject, ");
                sqlStmt.Append("        (SELECT SUM(DATEDIFF(second, w.WrkStart, w.WrkStop)) FROM TWork w) AS WorkTime, ");
                sqlStmt.Append("        (SELECT SUM(DATEDIFF(second, we.WrkStart, we.WrkStop)) FROM TWorkEff we) AS WorkTimeEff, ");
                sqlStmt.Append("        (SELECT SUM(DATEDIFF(second, wp.WrkStart, wp.WrkStop)) FROM TWorkParam wp) AS WorkTimeParam, ");
                sqlStmt.Append("        (SELECT SUM(DATEDIFF(second, rt.WrkStart, rt.WrkStop)) FROM TRouteTime rt) AS RouteTime ");
                sqlStmt.Append("   FROM MeasureObjects mo ");
                sqlStmt.Append("  WHERE mo.idMeasureObject = @idMeasureObject ");
                sqlStmt.Append(" ) ");
                sqlStmt.Append(" SELECT MoName, idMeasureObject, ");
                // NULLIF turns a zero WorkTime into NULL, so Effective is NULL instead of raising
                // a divide-by-zero error. Otherwise 1800 effective seconds over 3600 work seconds
                // gives 0.5.
                sqlStmt.Append("        WorkTime, WorkTimeEff, WorkTimeParam, RouteTime, WorkTimeEff / CONVERT(float, NULLIF(WorkTime, 0)) AS Effective ");
                sqlStmt.Append("   FROM Res ");
                // A vehicle with no events in any of the four categories returns no row, so it is
                // left out of the report rather than shown with empty values.
                sqlStmt.Append("  WHERE RouteTime IS NOT NULL ");
                sqlStmt.Append("     OR WorkTimeEff IS NOT NULL ");
                sqlStmt.Append("     OR WorkTimeParam IS NOT NULL ");
                sqlStmt.Append("     OR WorkTime IS NOT NULL ");
                sqlStmt.PrepareQuery();
                sqlStmt.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
                sqlStmt.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
                sqlStmt.AddParameter("@idRouteAgg", SqlDbType.Int, 1);
                sqlStmt.AddParameter("@idWorkAgg", SqlDbType.Int, 2);
                sqlStmt.AddParameter("@idWorkEffAgg", SqlDbType.Int, 3);
                // When Aggreg is null the parameter is SQL NULL. An equality test with NULL never
                // matches, so TWorkParam is empty and WorkTimeParam comes back NULL for every
                // vehicle.
                if (mParam.Aggreg != null)
                    sqlStmt.AddParameter("@idWorkParamAgg", SqlDbType.Int, mParam.Aggreg.Value);
                else
                    sqlStmt.AddParameter("@idWorkParamAgg", SqlDbType.Int, DBNull.Value);
                // This parameter is declared once without a value and reset on each pass of the
                // loop, so the same prepared statement runs once per vehicle.
                sqlStmt.AddParameter("@idMeasureObject", SqlDbType.Int);
                foreach (int veh in filteredVeh)
                {
                    sqlStmt.SetValue("@idMeasureObject", veh);
                    // Load adds each vehicle's result to EntryTable, so rows from earlier vehicles
                    // stay in the table across the loop.
                    EntryTable.Load(sqlStmt.Execute(CommandBehavior.Default));
                }
                RowsFetched = EntryTable.Rows.Count;
                sqlStmt.Close();
            }
            catch (SqlException ex)
            {
                if (sqlStmt != null)
                    sqlStmt.Close();
                // Only SqlException is handled here: it is logged and shown to the user, and the
                // method returns false without calling base.ReadData. The finally block still
                // runs.
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message,
                    LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            finally
            {
                if (sqlStmt != null)
                    sqlStmt.Close();
            }

            return base.ReadData();
        }

        /// <summary>
        /// This appends one ChartTable row per EntryTable row, on top of whatever ChartTable
        /// already holds.
        /// </summary>
        public override bool Recalculate()
        {
            foreach (DataRow srcRow in EntryTable.Rows)
            {
                DataRow dataRow = ChartTable.NewRow();
                dataRow["MoName"] = srcRow["MoName"];
                // A SUM of DATEDIFF seconds arrives as int, so it is unboxed as int and divided by
                // 3600d; for example, 5400 seconds becomes 1.5 hours. A NULL sum is copied through
                // unchanged, so the chart gets no value rather than zero.
                if (!DBNull.Value.Equals(srcRow["WorkTime"]) && srcRow["WorkTime"] != null)
                    dataRow["WorkTime"] = ((int)srcRow["WorkTime"]) / 3600d;
                else
                    dataRow["WorkTime"] = srcRow["WorkTime"];

                if (!DBNull.Value.Equals(srcRow["WorkTimeEff"]) && srcRow["WorkTimeEff"] != null)
                    dataRow["WorkTimeEff"] = ((int)srcRow["WorkTimeEff"]) / 3600d;
                else
                    dataRow["WorkTimeEff"] = srcRow["WorkTimeEff"];

                if (!DBNull.Value.Equals(srcRow["WorkTimeParam"]) && srcRow["WorkTimeParam"] != null)
                    dataRow["WorkTimeParam"] = ((int)srcRow["WorkTimeParam"]) / 3600d;
                else
                    dataRow["WorkTimeParam"] = srcRow["WorkTimeParam"];
                ChartTable.Rows.Add(dataRow);
            }
            return true;
        }
    }
}
