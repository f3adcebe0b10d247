/*
 * Loads route, work and effective work times within the report period from SQL Server, for the
 * measure objects chosen in the report parameters, and converts them into hours for the chart.
 * Parameters keeps its own RzcpPoParamsObj built from the one it is given. ReadData turns that
 * object's vehicle ID list into a query filter, runs one statement with three common table
 * expressions, and loads the rows into EntryTable. Recalculate then walks EntryTable and appends
 * one row per measure object to ChartTable, whose column names the chart series bind to.
 */
using System;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using System.Timers;
using System.Collections.Generic;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.DBTools;
using FentaTo.Log;
using System.Data.SqlClient;

namespace Torlafen.Reports
{    /// <summary>
    /// RzcpPoDataSet
    /// </summary>
    public class RzcpPoDataSet : ReportDataSet
    {
        #region Private Members

        /// <summary>
        /// Report parameters set through Parameters. ReadData reads the period and vehicle IDs from
        /// them, so they must be set first.
        /// </summary>
        RzcpPoParamsObj mParam = null;
        #endregion Private Members

        #region Public Members

        /// <summary>
        /// Konštruktor
        /// </summary>
        public RzcpPoDataSet()
        {
            // Hour values are stored as Single, while the query returns whole seconds.
            AddColumn(ChartTable, "MoName", typeof(String));
            AddColumn(ChartTable, "RouteTime", typeof(Single));
            AddColumn(ChartTable, "BreakTime", typeof(Single));
            AddColumn(ChartTable, "WorkTime", typeof(Single));
            AddColumn(ChartTable, "EfectiveTime", typeof(Single));
        }

        #endregion Public Members

        #region IReportDataSet

        public override IReportParameters Parameters
        {
            get { return mParam as IReportParameters; }
            // Stores a new RzcpPoParamsObj made from the value, not the caller's reference. A
            // value of another parameter type fails the cast.
            set { mParam = new RzcpPoParamsObj((RzcpPoParamsObj)value); }
        }

        #endregion IReportDataSet

        #region IReportDataSet Members

        public override bool ReadData()
        {
            SqlStmt stmt = null;
            // The comma-separated ID string passes through ToIdList, so only numeric IDs reach the
            // IN lists that AppendFormat builds below.
            String idMoList = ToIdList(mParam.GetVehiclesIDCommaStringFilteredByTags());
            // With no IDs the filter becomes IN (NULL), which matches no row. The query then runs
            // and returns an empty set instead of failing on IN ().
            if (String.IsNullOrEmpty(idMoList)) idMoList = "NULL";
            try
            {
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.InitQuery();
                stmt.Append("WITH WorkMo AS ");
                stmt.Append("( ");
                // Each event's duration is clipped to the report period: an event from 07:00 to
                // 09:00 with @start at 08:00 counts 3600 seconds, not 7200.
                stmt.Append("  SELECT mo.idMeasureObject AS idMO, SUM(DATEDIFF(second, CASE WHEN ei.start > @start THEN ei.start ELSE @start END, ");
                stmt.Append("                CASE WHEN ei.stop < @stop THEN ei.stop ELSE @stop END)) AS Time ");
                stmt.Append("    FROM Events ei ");
                stmt.Append("    JOIN EventConditions ec ON (ec.idEventCondition = ei.idEventCondition AND ec.idAggregateValue = @idWorkMoAgg) ");
                stmt.Append("    JOIN MeasureObjects mo ON (mo.idMeasureObject = ei.idMeasureObject) ");
                stmt.AppendFormat("  WHERE mo.idMeasureObject IN ({0}) ", idMoList);
                // These two conditions keep every event that overlaps the period at all, including
                // events that start before it or end after it.
                stmt.Append("     AND ei.Start < @stop ");
                stmt.Append("     AND ei.Stop > @start ");
                stmt.Append("   GROUP BY mo.idMeasureObject ");
                stmt.Append("), ");
                // Same clipped sum as WorkMo, but for events whose condition has the @idWorkEffAgg
                // aggregate.
                stmt.Append(" WorkEff AS ");                                            
                stmt.Append("( ");
                stmt.Append("  SELECT mo.idMeasureObject AS idMO, SUM(DATEDIFF(second, CASE WHEN ei.start > @start THEN ei.start ELSE @start END, ");
                stmt.Append("                CASE WHEN ei.stop < @stop THEN ei.stop ELSE @stop END)) AS Time ");
                stmt.Append("    FROM Events ei ");
                stmt.Append("    JOIN EventConditions ec ON (ec.idEventCondition = ei.idEventCondition AND ec.idAggregateValue = @idWorkEffAgg) ");
                stmt.Append("    JOIN MeasureObjects mo ON (mo.idMeasureObject = ei.idMeasureObject) ");
                stmt.AppendFormat("  WHERE mo.idMeasureObject IN ({0}) ", idMoList);
                stmt.Append("     AND ei.Start < @stop ");
                stmt.Append("     AND ei.Stop > @start ");
                stmt.Append("   GROUP BY mo.idMeasureObject ");
                stmt.Append("), ");
                // Routes also sums event distances, each rounded to one decimal before summing.
                stmt.Append(" Routes AS ");
                stmt.Append("( ");
                stmt.Append("  SELECT mo.idMeasureObject AS idMO, SUM(DATEDIFF(second, CASE WHEN ei.start > @start THEN ei.start ELSE @start END, ");
                stmt.Append("                CASE WHEN ei.stop < @stop THEN ei.stop ELSE @stop END)) AS Time, ");
                stmt.Append("         SUM(ROUND(ei.Distance,1)) AS Distance ");
                stmt.Append("    FROM Events ei ");
                stmt.Append("    JOIN EventConditions ec ON (ec.idEventCondition = ei.idEventCondition AND ec.idAggregateValue = @idRouteAgg) ");
                stmt.Append("    JOIN MeasureObjects mo ON (mo.idMeasureObject = ei.idMeasureObject) ");
                stmt.AppendFormat("  WHERE mo.idMeasureObject IN ({0}) ", idMoList);
                stmt.Append("     AND ei.Start < @stop ");
                stmt.Append("     AND ei.Stop > @start ");
                stmt.Append("   GROUP BY mo.idMeasureObject ");
                stmt.Append(") ");
                stmt.Append(" SELECT mo.idMeasureObject AS idMO, RTRIM(mo.name) AS MoName, wmo.Time AS WorkTime, weff.Time AS WorkTimeEff, ");
                stmt.Append("        r.Time AS RouteTime, r.Distance AS Distance, ");
                // Break time is the period length minus route time: for a one-day period of 86400
                // seconds with 7200 seconds of routes, it is 79200 seconds.
                stmt.Append("        (DATEDIFF(second, @start, @stop) - r.Time) AS BreakTime, ");
                stmt.Append("        r.Time / CONVERT(float, DATEDIFF(second, @start, @stop)) as UseVal, ");
                // Divides effective time by work time, and yields NULL when work time is zero or
                // missing.
                stmt.Append("        CASE WHEN wmo.Time > 0 THEN weff.Time / CONVERT(float, wmo.Time) ELSE NULL END AS Effective ");
                stmt.Append("   FROM MeasureObjects mo ");
                // The inner join keeps only measure objects with at least one overlapping route
                // event. Work and effective times are left joined and come back NULL when absent.
                stmt.Append("   JOIN Routes r ON (r.idMO = mo.idMeasureObject) ");
                stmt.Append("   LEFT OUTER JOIN WorkEff weff ON (weff.idMO = mo.idMeasureObject) ");
                stmt.Append("   LEFT OUTER JOIN WorkMo wmo ON (wmo.idMO = mo.idMeasureObject) ");
                stmt.AppendFormat("  WHERE mo.idMeasureObject IN ({0}) ", idMoList);
                stmt.Append("  ORDER BY mo.name ");
                stmt.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
                stmt.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
                // The aggregate IDs are fixed: 2 selects events for WorkMo, 3 for WorkEff and 1
                // for Routes.
                stmt.AddParameter("@idWorkMoAgg", SqlDbType.Int, 2);
                stmt.AddParameter("@idWorkEffAgg", SqlDbType.Int, 3);
                stmt.AddParameter("@idRouteAgg", SqlDbType.Int, 1);
                stmt.PrepareQuery();
                // Load fills EntryTable from the reader, and RowsFetched records how many rows
                // arrived.
                EntryTable.Load(stmt.Execute());
                RowsFetched = EntryTable.Rows.Count;
                stmt.Close();
            }
            catch (SqlException sqlEx)
            {
                // On a SQL error the statement is closed, the error is logged and shown in a
                // message box, and false is returned, so the base ReadData does not run.
                if (stmt != null)
                    stmt.Close();
                Logs.Log(Logs.LogLevel.Error, sqlEx);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + sqlEx.Message, LC.Localizer["Messages.SqlError"],
                    MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            finally
            {
                if (stmt != null) stmt.Close();
            }
            // Base processing runs only after a successful load.
            return base.ReadData();
        }

        /// <summary>
        /// Splits on commas, trims each part and keeps only parts that parse as 64-bit integers,
        /// written back in invariant form: " 12, x,7" becomes "12,7". Null or empty input comes
        /// back unchanged. Input with no valid part yields an empty string, which ReadData turns
        /// into NULL.
        /// </summary>
        private static String ToIdList(String ids)
        {
            if (String.IsNullOrEmpty(ids))
                return ids;
            List<String> list = new List<String>();
            foreach (String part in ids.Split(','))
            {
                long id;
                if (Int64.TryParse(part.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out id))
                    list.Add(id.ToString(CultureInfo.InvariantCulture));
            }
            return String.Join(",", list.ToArray());
        }

        /// <summary>
        /// Appends one ChartTable row per EntryTable row, in the query's name order. It does not
        /// clear ChartTable first, so each call adds more rows.
        /// </summary>
        public override bool Recalculate()
        {
            foreach (DataRow dr in EntryTable.Rows)
            {
                DataRow row = ChartTable.NewRow();
                row["MoName"] = dr["MoName"];

                // Seconds are divided by 3600.0, so 5400 seconds becomes 1.5 hours. A NULL from
                // the query stays DBNull.Value in the chart table.
                if (dr["RouteTime"] != DBNull.Value)
                    row["RouteTime"] = (float)((Int32)dr["RouteTime"] / 3600.0);
                else
                    row["RouteTime"] = DBNull.Value;

                if (dr["WorkTime"] != DBNull.Value)
                    row["WorkTime"] = (float)((Int32)dr["WorkTime"] / 3600.0);
                else
                    row["WorkTime"] = DBNull.Value;

                if (dr["BreakTime"] != DBNull.Value)
                    row["BreakTime"] = (float)((Int32)dr["BreakTime"] / 3600.0);
                else
                    row["BreakTime"] = DBNull.Value;

                // WorkTimeEff comes from a left join and may be NULL; in that case its DBNull is
                // copied into EfectiveTime unchanged.
                if (!DBNull.Value.Equals(dr["WorkTimeEff"]))
                    row["EfectiveTime"] = (float)((Int32)dr["WorkTimeEff"] / 3600.0);
                else
                    row["EfectiveTime"] = dr["WorkTimeEff"];

                ChartTable.Rows.Add(row);
            }
            return true;
        }

        #endregion
    }
}
