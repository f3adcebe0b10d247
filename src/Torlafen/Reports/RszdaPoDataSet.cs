/*
 * Reads the events of one measure object that overlap a date range, clipped to that range, and
 * prepares text columns for display. ReadData runs a parameterised SQL query using the bounds and
 * object id from Parameters, optionally narrowed to one aggregation value, and loads the result
 * into EntryTable. Recalculate then replaces event names with area names where an area is linked
 * and formats start and stop times with a configurable pattern. Parameters must be set before
 * ReadData, and Recalculate works on the rows ReadData loaded.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

using FentaTo.Log;

using Torlafen.DBTools;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.DataTypes;

using TorlafenGps = Torlafen.Kernel.AGS;

namespace Torlafen.Reports
{
    /// <summary>
    /// MO event execution table
    /// </summary>
    public class RszdaPoDataSet : ReportDataSet
    {
        /// <summary>
        /// The report parameters held by this data set; assigned only through the Parameters
        /// setter.
        /// </summary>
        RszdaPoParamsObj mParam;

        /// <summary>
        /// Class constructor
        /// </summary>
        public RszdaPoDataSet()
        {
            // Extra text columns that Recalculate fills. They hold null until then.
            AddColumn(EntryTable, "StartTimeTxt", System.Type.GetType("System.String"));
            AddColumn(EntryTable, "StopTimeTxt", System.Type.GetType("System.String"));
        }

        /// <summary>
        /// Report parameters
        /// </summary>
        public override IReportParameters Parameters
        {
            get { return mParam; }
            // Stores a new object built from the given parameters. A value of another type fails
            // the cast.
            set { mParam = new RszdaPoParamsObj((RszdaPoParamsObj)value); }
        }

        /// <summary>
        /// Make additional date process
        /// </summary>
        /// <returns></returns>
        public override bool Recalculate()
        {
            foreach (DataRow row in EntryTable.Rows)
            {
                // When the event has a linked area, the area name replaces the aggregation name.
                if (row["AreaName"] != DBNull.Value)
                    row["EventName"] = row["AreaName"];

                // The format is read from configuration for each row, defaulting to yyyy-MM-dd
                // HH:mm:ss. A null time leaves its text column empty.
                string dateFormat = TorlafenGps.Config.GetValue("/Reports/RSZDA_PO/DateColumnFormat", "yyyy-MM-dd HH:mm:ss");
                if (row["StartTime"] != DBNull.Value)
                    row["StartTimeTxt"] = ((DateTime)row["StartTime"]).ToLocalTime().ToString(dateFormat);
                if (row["StopTime"] != DBNull.Value)
                    row["StopTimeTxt"] = ((DateTime)row["StopTime"]).ToLocalTime().ToString(dateFormat);
            }

            return base.Recalculate();

        }
        /// <summary>
        /// Read data from the Database
        /// </summary>
        /// <returns></returns>
        public override bool ReadData()
        {
            SqlStmt stmt = null;
            RowsFetched = -1;

            try
            {
                //sql build

                stmt = new SqlStmt(TorlafenGps.SqlConn);
                stmt.InitQuery();

                // Start and stop are clipped to the requested range, and EventTime is the clipped
                // length in seconds. Example: an event from 08:00 to 12:00 with a range of 10:00
                // to 18:00 gives StartTime 10:00 and EventTime 7200.
                stmt.Append(" SELECT (CASE WHEN ei.start < @start THEN @start ELSE ei.start END) AS StartTime, ");
                stmt.Append("        (CASE WHEN ei.stop > @stop THEN @stop ELSE ei.stop END) AS StopTime, ");
                stmt.Append("         DATEDIFF(second, (CASE WHEN ei.start < @start THEN @start ELSE ei.start END), ");
                stmt.Append("         (CASE WHEN ei.stop > @stop THEN @stop ELSE ei.stop END)) AS EventTime, ");
                stmt.Append("         av.name AS EventName, ei.idEvent, a.name as AreaName ");
                stmt.Append("     FROM Events ei ");
                stmt.Append("     JOIN EventConditions eic ON (eic.idEventCOndition = ei.idEventCondition) ");
                stmt.Append("     JOIN AggregationValues av ON (av.idAggregateValue = eic.idAggregateValue) ");
                // Only area links with flag 1 are joined. The outer joins keep events that have no
                // area, with AreaName null.
                stmt.Append("     LEFT OUTER JOIN EventsAreas ea ON (ea.idEvent = ei.idEvent AND ea.flag = 1) ");
                stmt.Append("     LEFT OUTER JOIN Areas a ON (a.idArea = ea.idArea) ");
                stmt.Append("    WHERE ei.idMeasureObject = @idMeasureObject ");
                // Selects every event that overlaps the range at all. An event ending exactly at
                // @start, or starting exactly at @stop, is excluded.
                stmt.Append("      AND ei.start < @stop ");
                stmt.Append("      AND ei.stop > @start ");

                // An AggregationID of zero or less returns all event types. The clause and its
                // parameter use the same test, so they must stay paired.
                if (mParam.AggregationID > 0)
                {
                    stmt.Append("AND eic.idAggregateValue = @idAggregateValue ");
                }

                stmt.Append(" ORDER BY StartTime  ");

                stmt.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
                stmt.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
                stmt.AddParameter("@idMeasureObject", SqlDbType.Int, mParam.MOID);
                if (mParam.AggregationID > 0)
                    stmt.AddParameter("@idAggregateValue", SqlDbType.Int, mParam.AggregationID);
                stmt.PrepareQuery();
                    EntryTable.Load(stmt.Execute(CommandBehavior.Default));

                // RowsFetched stays -1 if the query fails.
                RowsFetched = EntryTable.Rows.Count;
                stmt.Close();
                stmt = null;
            }
            catch (SqlException e)
            {
                // Only SqlException is handled: it is logged, shown to the user, and the method
                // returns false. Other exceptions propagate after the finally block closes the
                // statement.
                if (stmt != null)
                    stmt.Close();
                Logs.Log(Logs.LogLevel.Error, e);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message,
                                    LC.Localizer["Messages.SqlError"],
                                    MessageBoxButtons.OK,
                                    MessageBoxIconA.Error);
                return false;
            }
            finally
            {
                if (stmt != null)
                {
                    stmt.Close();
                    stmt = null;
                }
            }


            return base.ReadData();
        }

    }
}
