/*
 * Loads per-unit event statistics from SQL Server and reshapes them for charting. For each measure
 * object owned by the chosen unit, ReadData queries the total event time inside the report period
 * and the number of events into EntryTable. Recalculate then copies each row into ChartTable,
 * converting seconds to hours. Parameters must be set before ReadData.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.DBTools;
using FentaTo.Log;

namespace Torlafen.Reports
{
    public class RfPsPoDataSet : ReportDataSet
    {

        #region variables
        private RfPsPoParamsObj mParam;

        #endregion
        // Konstruktor
        #region Konstruktory
        public RfPsPoDataSet()
        {
            // ChartTable columns match the value members used by the RfPsPoChart series, and both
            // numeric columns are Single.
            AddColumn(ChartTable, "MoName", Type.GetType("System.String"));
            AddColumn(ChartTable, "EventTime", Type.GetType("System.Single"));
            AddColumn(ChartTable, "EventCnt", Type.GetType("System.Single"));
        }
        #endregion

        #region Override Properties
        public override IReportParameters Parameters
        {
            get { return mParam; }
            // Stores a new RfPsPoParamsObj built from the given value rather than the caller's
            // instance; any other parameter type throws InvalidCastException.
            set { mParam = new RfPsPoParamsObj((RfPsPoParamsObj)value); }
        }
        #endregion

        #region Interface methods
        public override bool ReadData()
        {
            SqlStmt stmt = null;
            // -1 marks that no rows were loaded, and it stays that way if the query fails.
            RowsFetched = -1;

            try
            {
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.InitQuery();

                // Each event's start and stop are clipped to the report range before DATEDIFF, so
                // only the part inside the period counts. For a range of 08:00–10:00, an event
                // from 07:30 to 08:30 adds 1800 seconds.
                stmt.Append("SELECT SUM( DATEDIFF(second, (CASE WHEN ei.start < @start THEN @start ELSE ei.start END),  ");
                stmt.Append("        (CASE WHEN ei.stop > @stop THEN @stop ELSE ei.stop END))) AS EventTime, ");
                stmt.Append("       COUNT(ei.idEvent) AS EventCnt, ");
                stmt.Append("        me.idMeasureObject, me.name AS MoName");
                stmt.Append("    FROM Events ei ");
                stmt.Append("    JOIN MeasureObjects me ON ei.idMeasureObject = me.idMeasureObject ");
                stmt.Append("   WHERE me.idOwner = @idOwner ");
                // Keeps only events that overlap the range; an event that touches it only at an
                // endpoint is excluded.
                stmt.Append("     AND ei.start < @stop ");
                stmt.Append("     AND ei.stop > @start ");
                stmt.Append("GROUP BY me.idMeasureObject, me.name; ");
                
                stmt.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
                stmt.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
                stmt.AddParameter("@idOwner", SqlDbType.Int, mParam.UnitId);
                
                stmt.PrepareQuery();
                
                this.EntryTable.Load(stmt.Execute());
                
                RowsFetched = this.EntryTable.Rows.Count;
                stmt.Close();
            }
            catch (SqlException e)
            {
                // An SQL error is logged and shown to the user, and ReadData returns false. Other
                // exception types are not caught here, and the finally block closes the statement
                // on every path.
                if (stmt != null)
                    stmt.Close();
                Logs.Log(Logs.LogLevel.Error, e);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            finally
            {
                if (stmt != null) stmt.Close();
            }

            return base.ReadData();
        }
        public override bool Recalculate()
        {
            // Rows are appended to whatever ChartTable already holds.
            foreach (DataRow row in this.EntryTable.Rows)
            {
                DataRow chartRow = this.ChartTable.NewRow();
                chartRow["MoName"] = row["MoName"];
                chartRow["EventCnt"] = row["EventCnt"];
                // EventTime arrives as whole seconds and is stored as hours; for example, 5400
                // seconds becomes 1.5.
                chartRow["EventTime"] = (float)(((int)row["EventTime"]) / 3600.0);
                ChartTable.Rows.Add(chartRow);
            }
            return true;
        }
        #endregion
    }
}
