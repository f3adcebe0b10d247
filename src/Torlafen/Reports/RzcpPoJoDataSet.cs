/*
 * Loads per-unit time totals for a date window from SQL Server and reshapes them into chart rows.
 * The Parameters setter stores a private copy of the panel's parameters. ReadData builds a single
 * statement from that copy, loads the result into EntryTable and then defers to the base ReadData.
 * Recalculate turns each EntryTable row into a ChartTable row of OwnerName and WorkTime in hours.
 * The ChartTable columns created in the constructor are the names the chart series binds to.
 * Parameters, with a non-null OrgUnits, must be set before ReadData.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

using Torlafen.Kernel;
using Torlafen.DBTools;
using Torlafen.LangTools;

using FentaTo.Log;

namespace Torlafen.Reports
{
    public class RzcpPoJoDataSet : ReportDataSet
    {
        public RzcpPoJoDataSet() : base()
        {
            // Column names and types here must match the chart series' member names, and
            // Recalculate writes float values into the Single column.
            this.AddColumn(ChartTable, "OwnerName", System.Type.GetType("System.String"));
            this.AddColumn(ChartTable, "WorkTime", System.Type.GetType("System.Single"));
        }

        public override Torlafen.Kernel.IReportParameters Parameters
        {
            get
            {
                return mParam;
            }
            set
            {
                // Copies the object so later edits to the params panel's reused instance do not
                // change this report. The value must be a non-null RzcpPoJoParamsObj with non-null
                // OrgUnits, because the copy constructor reads both.
                mParam = new RzcpPoJoParamsObj((RzcpPoJoParamsObj)value);
            }
        }

        public override bool ReadData()
        {
            SqlStmt stmt = null;

            StringBuilder sOrgUnits = new StringBuilder();
            // Joins the unit ids into an SQL list; for example, {4, 7, 9} becomes "4,7,9". The
            // params panel refuses an empty selection, so at least one id reaches this loop.
            for (int n = 0; n < mParam.OrgUnits.Length ; n++)
            {
                if (n == mParam.OrgUnits.Length - 1)
                {
                    sOrgUnits.AppendFormat("{0}", mParam.OrgUnits[n]);
                }
                else sOrgUnits.AppendFormat("{0},", mParam.OrgUnits[n]);
            }

            try
            {
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.InitQuery();
                // Each of the three CTEs sums event durations per owning unit, clipped to the
                // window. For a 08:00–16:00 window, an event from 06:00 to 10:00 counts
                // 08:00–10:00, which is 7200 s. The Start < @stop and Stop > @start filter keeps
                // only events that overlap the window.
                stmt.Append("WITH WorkMo AS ");
                stmt.Append("( ");
                stmt.Append("  SELECT mo.idOwner AS idOwner, SUM(DATEDIFF(second, CASE WHEN ei.start > @start THEN ei.start ELSE @start END, ");
                stmt.Append("                CASE WHEN ei.stop < @stop THEN ei.stop ELSE @stop END)) AS Time ");
                stmt.Append("    FROM Events ei ");
                stmt.Append("    JOIN EventConditions ec ON (ec.idEventCondition = ei.idEventCondition AND ec.idAggregateValue = @idWorkMoAgg) ");
                stmt.Append("    JOIN MeasureObjects mo ON (mo.idMeasureObject = ei.idMeasureObject) ");
                stmt.AppendFormat("   WHERE mo.idOwner IN ({0}) ", sOrgUnits.ToString());
                stmt.Append("     AND ei.Start < @stop ");
                stmt.Append("     AND ei.Stop > @start ");
                stmt.Append("   GROUP BY mo.idOwner ");
                stmt.Append("), ");
                // Same query as WorkMo, but it filters EventConditions by a different aggregate
                // id, passed below.
                stmt.Append(" WorkEff AS ");
                stmt.Append("( ");
                stmt.Append("  SELECT mo.idOwner AS idOwner, SUM(DATEDIFF(second, CASE WHEN ei.start > @start THEN ei.start ELSE @start END, ");
                stmt.Append("                CASE WHEN ei.stop < @stop THEN ei.stop ELSE @stop END)) AS Time ");
                stmt.Append("    FROM Events ei ");
                stmt.Append("    JOIN EventConditions ec ON (ec.idEventCondition = ei.idEventCondition AND ec.idAggregateValue = @idWorkEffAgg) ");
                stmt.Append("    JOIN MeasureObjects mo ON (mo.idMeasureObject = ei.idMeasureObject) ");
                stmt.AppendFormat("   WHERE mo.idOwner IN ({0}) ", sOrgUnits.ToString());
                stmt.Append("     AND ei.Start < @stop ");
                stmt.Append("     AND ei.Stop > @start ");
                stmt.Append("   GROUP BY mo.idOwner ");
                stmt.Append("), ");
                // Same as above, with its own aggregate id, and it also sums distance rounded to
                // one decimal per event.
                stmt.Append(" Routes AS ");
                stmt.Append("( ");
                stmt.Append("  SELECT mo.idOwner AS idOwner, SUM(DATEDIFF(second, CASE WHEN ei.start > @start THEN ei.start ELSE @start END, ");
                stmt.Append("                CASE WHEN ei.stop < @stop THEN ei.stop ELSE @stop END)) AS Time, ");
                stmt.Append("         SUM(ROUND(ei.Distance,1)) AS Distance ");
                stmt.Append("    FROM Events ei ");
                stmt.Append("    JOIN EventConditions ec ON (ec.idEventCondition = ei.idEventCondition AND ec.idAggregateValue = @idRouteAgg) ");
                stmt.Append("    JOIN MeasureObjects mo ON (mo.idMeasureObject = ei.idMeasureObject) ");
                stmt.AppendFormat("   WHERE mo.idOwner IN ({0}) ", sOrgUnits.ToString());
                stmt.Append("     AND ei.Start < @stop ");
                stmt.Append("     AND ei.Stop > @start ");
                stmt.Append("   GROUP BY mo.idOwner ");
                stmt.Append(") ");
                // Starting from Owners and using LEFT JOINs gives every selected unit a row even
                // without events; its times are then NULL. EffectTime is WorkEff / WorkMo as a
                // float, and NULL when WorkMo is zero or missing. Rows are ordered by name, which
                // sets the bar order.
                stmt.Append(" SELECT o.idOwner, RTRIM(o.Name) AS OwnerName, wmo.Time AS WorkTimeMo, weff.Time AS WorkTimeEff, ");
                stmt.Append("        r.Time AS RouteTime, r.Distance AS Distance, ");
                stmt.Append("        CASE WHEN wmo.Time > 0 THEN weff.Time / CONVERT(float, wmo.Time) ELSE NULL END AS EffectTime ");
                stmt.Append("   FROM Owners o ");
                stmt.Append("   LEFT OUTER JOIN Routes r ON (r.idOwner = o.idOwner) ");
                stmt.Append("   LEFT OUTER JOIN WorkEff weff ON (weff.idOwner = o.idOwner) ");
                stmt.Append("   LEFT OUTER JOIN WorkMo wmo ON (wmo.idOwner = o.idOwner) ");
                stmt.AppendFormat("   WHERE o.idOwner IN ({0}) ", sOrgUnits.ToString());
                stmt.Append("   ORDER BY o.Name ");

                stmt.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
                stmt.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
                stmt.AddParameter("@idWorkMoAgg", SqlDbType.Int, 2);
                stmt.AddParameter("@idWorkEffAgg", SqlDbType.Int, 3);
                stmt.AddParameter("@idRouteAgg", SqlDbType.Int, 1);


                stmt.PrepareQuery();

                // RowsFetched records how many unit rows came back.
                EntryTable.Load(stmt.Execute(System.Data.CommandBehavior.Default));
                RowsFetched = EntryTable.Rows.Count;
                stmt.Close();
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                //obsluga wyjatku
                if (stmt != null) stmt.Close();
                // On an SQL error, the error is logged and shown, and false is returned before
                // base.ReadData runs. Exceptions of other types propagate out of the method.
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(
                    LC.Localizer["Messages.DbReadError"] + ex.Message,
                    LC.Localizer["Messages.SqlError"],
                    MessageBoxButtons.OK,
                    MessageBoxIconA.Error);
                return false;

            }
            finally
            {
                if (stmt != null) stmt.Close();
            }
            // Reached only after a successful load, so the base class's result becomes this
            // method's result.
            return base.ReadData();
        }

        /// <summary>
        /// Only WorkTimeMo is charted. SUM over an int DATEDIFF comes back as int, so it is unboxed
        /// as int and divided into hours; for example, 27000 s gives 7.5. Units with no events get
        /// 0 instead of an empty point.
        /// </summary>
        public override bool Recalculate()
        {
            foreach (DataRow rowsrc in EntryTable.Rows)
            {
                DataRow row = ChartTable.NewRow();
                row["OwnerName"] = rowsrc["OwnerName"];
                if (rowsrc["WorkTimeMo"] != DBNull.Value) row["WorkTime"] = (float)((int)rowsrc["WorkTimeMo"] / 3600.0);
                else row["WorkTime"] = 0;
                ChartTable.Rows.Add(row);
            }
            return true;
        }

        private RzcpPoJoParamsObj mParam;
    }
}
