/*
 * Builds a per-vehicle summary of driving and fuel over a date range, reading from SQL Server and
 * reshaping the result into a chart table and a result table. The Parameters setter stores a copy
 * of the RztpPoParamsObj. ReadData takes that copy's vehicle IDs, runs one prepared query per ID
 * and appends every returned row to EntryTable. Recalculate then turns each EntryTable row into
 * one chart row (name and route length) and one result row, where missing or negative fuel values
 * become zero. Parameters must be set before ReadData, and ReadData must run before Recalculate.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Torlafen.DBTools;
using Torlafen.Kernel;
using  Torlafen.Reports;
using FentaTo.Log;
using System.Windows.Forms;
using LC = Torlafen.LangTools.LC;

namespace Torlafen.GpsReports
{
    public class RztpPoDataSet:ReportDataSet
    {
        private RztpPoParamsObj mParam;

        public RztpPoDataSet()
        {
            AddColumn(ChartTable, "MoName", Type.GetType("System.String"));
            AddColumn(ChartTable, "RouteLen", Type.GetType("System.Double"));

            AddColumn(ResultTable, "OwnerName", Type.GetType("System.String"));
            AddColumn(ResultTable, "IdMeasureObject", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "MoName", Type.GetType("System.String"));
            AddColumn(ResultTable, "OdometerStart", Type.GetType("System.Double"));
            AddColumn(ResultTable, "OdometerStop", Type.GetType("System.Double"));
            AddColumn(ResultTable, "RouteLen", Type.GetType("System.Double"));
            AddColumn(ResultTable, "RouteTime", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "RoutesCnt", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "AvgSpeed", Type.GetType("System.Double"));
            AddColumn(ResultTable, "MaxSpeed", Type.GetType("System.Double"));
            AddColumn(ResultTable, "UsedFuel", Type.GetType("System.Double"));
            AddColumn(ResultTable, "AvgUsedFuel", Type.GetType("System.Double"));
        }

        /// <summary>
        /// The setter copies the value through the RztpPoParamsObj copy constructor, which gives
        /// the copy its own MOList. Later edits to the caller's object therefore do not reach this
        /// data set. A value of any other type fails the cast and throws InvalidCastException.
        /// </summary>
        public override IReportParameters Parameters { get { return mParam; } set { mParam = new RztpPoParamsObj((RztpPoParamsObj)value); } }

        /// <summary>
        /// Pobranie danych wejściowych
        /// </summary>
        public override bool ReadData()
        {
            RowsFetched = 0;

            List<int> mosId;
            // A null result or an empty list makes ReadData return false before any connection or
            // query is made.
            mosId = mParam.GetLstMOsFromCarTags(mParam.MOList, AGS.IntListToStr(mParam.MOList));
            if (mosId == null)
            {
                return false;
            }
            if (mosId.Count == 0)
                return false;

            // The statement is declared outside the try so that both the catch and the finally can
            // reach it and close it.
            var stmt = (SqlStmt)null;

            try
            {
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.InitQuery();
                stmt.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
                stmt.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
                // This restricts the joined events to event conditions whose aggregate value id
                // equals this fixed 1.
                stmt.AddParameter("@idWorkAgg", SqlDbType.Int, 1);
                // @idmo is declared here without a value and is filled in for each vehicle inside
                // the loop below.
                stmt.AddParameter("@idmo", SqlDbType.Int);

                stmt.Append(" WITH base AS ( ");
                // Each event's distance is rounded to one decimal before summing, and durations
                // are summed in seconds. An event is selected when it overlaps the range (Start <
                // @stop and Stop > @start), so an event from 09:50 to 10:10 with @start at 10:00
                // counts with its full distance and duration.
                stmt.Append(" SELECT mo.idMeasureObject, SUM(ROUND(ev.distance,1)) AS RouteLen, SUM(DATEDIFF(second, ev.start, ev.stop)) AS RouteTime, ");
                stmt.Append("        MAX(MaxSpeed) AS MaxSpeed, COUNT(ev.idEventCondition) as RoutesCnt, ");
                stmt.Append(" (SELECT dbo.GetOdometerNoSynch(@idmo, @start)) as OdometerStart, ");
                stmt.Append(" (SELECT dbo.GetOdometerNoSynch(@idmo, @stop)) as OdometerStop ");
                
                stmt.Append("   FROM MeasureObjects mo ");
                stmt.Append("   JOIN Events ev ON ev.idMeasureObject = mo.idMeasureObject ");
                stmt.Append("   JOIN EventConditions ec ON (ec.idEventCondition = ev.idEventCondition AND ec.idAggregateValue = @idWorkAgg) ");
                stmt.Append("  WHERE mo.idMeasureObject = @idmo ");
                stmt.Append("    AND ev.Start < @stop ");
                stmt.Append("    AND ev.Stop > @start ");
                stmt.Append("  GROUP BY mo.idMeasureObject ),");
                stmt.Append(" Fuel AS ( ");
                stmt.Append("  SELECT fu.idMeasureObject, -fuelUsage AS UsedFuel FROM ");
                stmt.Append("         fuelUsage(NULL, @idmo, @start, @stop, 0) fu )");
                // The final select joins base to MeasureObjects with an inner join, so a vehicle
                // with no matching events produces no row. Fuel is a left join, so a vehicle
                // without fuel data still appears, with UsedFuel NULL.
                stmt.Append(" SELECT b.idMeasureObject, RTRIM(mo.Name) AS MoName, b.OdometerStart, b.OdometerStop, b.RouteLen, b.RouteTime, b.RoutesCnt, f.UsedFuel, ");
                // AvgSpeed is route length per hour: RouteLen 120 with RouteTime 7200 s gives 120
                // * 3600 / 7200 = 60. A RouteTime of 0 yields NULL instead of a division error.
                stmt.Append("        b.MaxSpeed, (CASE WHEN b.RouteTime <> 0 THEN b.RouteLen * 3600.0 / (b.RouteTime) ELSE NULL END) AS AvgSpeed, ");
                // AvgUsedFuel is fuel per 100 distance units: UsedFuel 30 over RouteLen 400 gives
                // 7.5. A RouteLen of 0 yields NULL.
                stmt.Append("        (CASE WHEN b.RouteLen <> 0 THEN f.UsedFuel * 100.0 / b.RouteLen ELSE NULL END) AS AvgUsedFuel  ");
                stmt.Append("   from MeasureObjects mo, base b ");
                stmt.Append("   LEFT OUTER JOIN Fuel f ON (f.idMeasureObject = b.idMeasureObject) ");
                stmt.Append("  where b.idMeasureObject = mo.idMeasureObject; ");
                // The query is prepared once and then reused for every vehicle, with only @idmo
                // changing.
                stmt.PrepareQuery();

                foreach (var id in mosId)
                {
                    stmt.SetValue("@idmo", id);
                    // The previous reader is closed before the next execute so that the statement
                    // can run again.
                    stmt.CloseReader();
                    // DataTable.Load appends to EntryTable, so rows from all vehicles accumulate
                    // in one table.
                    EntryTable.Load(stmt.Execute(CommandBehavior.Default));
                }
                stmt.Close();
            }
            catch (SqlException e)
            {
                // On a database error the error is logged, shown to the user, and ReadData returns
                // false, so the base ReadData is not reached.
                if (stmt != null)
                    stmt.Close();
                Logs.Log(Logs.LogLevel.Error, e);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            finally
            {
                if (stmt != null)
                    stmt.Close();
            }
            return base.ReadData();
        }

        /// <summary>
        /// Wykonuje wyliczenia na podstawie danych wejściowych
        /// </summary>
        public override bool Recalculate()
        {
            // UseResultTable is set so that the report uses ResultTable rather than the raw entry
            // rows.
            UseResultTable = true;
            foreach (DataRow row in EntryTable.Rows)
            {
                // RowsFetched was reset in ReadData and here counts the entry rows processed.
                RowsFetched++;

                DataRow chart = ChartTable.NewRow();
                chart["MoName"] = row["MoName"];
                chart["RouteLen"] = row["RouteLen"];
                ChartTable.Rows.Add(chart);

                DataRow result = ResultTable.NewRow();
                result["IdMeasureObject"] = row["IdMeasureObject"];
                result["MoName"] = row["MoName"];
                result["RouteLen"] = row["RouteLen"];
                result["RouteTime"] = row["RouteTime"];
                result["RoutesCnt"] = row["RoutesCnt"];
                result["AvgSpeed"] = row["AvgSpeed"];
                result["MaxSpeed"] = row["MaxSpeed"];
                result["OdometerStart"] = row["OdometerStart"];
                result["OdometerStop"] = row["OdometerStop"];

                // if no such data -> should be = 0, but sql returns NULL
                float fuel;
                // Both fuel columns can come back as DBNull, from the left join or from a zero
                // divisor, and each DBNull is mapped to 0.
                if(!DBNull.Value.Equals(row["UsedFuel"]))
                    fuel = (float)row["UsedFuel"];
                else fuel = 0;

                double avgFuel;
                if (!DBNull.Value.Equals(row["AvgUsedFuel"]))
                    avgFuel = (double)row["AvgUsedFuel"];
                else avgFuel = 0;

                // Negative results are clamped, so a UsedFuel of -2.5 is stored as 0. The same
                // applies to AvgUsedFuel.
                if (fuel < 0)
                    fuel = 0;
                if (avgFuel < 0)
                    avgFuel = 0;

                result["UsedFuel"] = fuel;
                result["AvgUsedFuel"] = avgFuel;
                // The owner name is looked up separately for each row from that row's
                // measure-object id.
                result["OwnerName"] = ReportHelper.GetOwnerName((int)row["IdMeasureObject"]);
                ResultTable.Rows.Add(result);
            }
            return true;
        }
    }
}
