/*
 * Loads, for each selected measurement object, the total event duration and the number of events
 * within a date range, then turns durations into hours for the chart. Run the steps in order: set
 * Parameters, then ReadData fills EntryTable from SQL Server, then Recalculate copies EntryTable
 * rows into ChartTable, which RzzdaPoChart binds by the column names added in the constructor.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Torlafen.DBTools;
using Torlafen.Kernel;
using Torlafen.LangTools;
using FentaTo.Log;

namespace Torlafen.Reports {
	public class RzzdaPoDataSet : ReportDataSet {
		RzzdaPoParamsObj mParam;

		public RzzdaPoDataSet() {
            AddColumn(ChartTable, "MoName", Type.GetType("System.String"));
            AddColumn(ChartTable, "EventTime", Type.GetType("System.Single"));
            AddColumn(ChartTable, "EventCnt", Type.GetType("System.Single"));
		}

		#region public properties
		public override IReportParameters Parameters {
			set {
				// Stores a new object built from the given parameters, not the caller's instance.
				// A parameter object of any other type makes the cast throw.
				mParam = new RzzdaPoParamsObj((RzzdaPoParamsObj)value);
			}
			get { return mParam; }
		}
		#endregion

		/// <summary>
		/// Reads data from the database with defined parameters.
		/// </summary>
		public override bool ReadData() {
			string objects = mParam.GetVehiclesIDCommaStringFilteredByTags();

			// keep only numeric identifiers
			var ids = new System.Collections.Generic.List<string>();
			// Parts that do not parse as integers are dropped. For example, "12, 7,x" becomes
			// "12,7".
			foreach (string part in (objects ?? string.Empty).Split(',')) {
				int id;
				if (int.TryParse(part.Trim(), out id))
					ids.Add(id.ToString(System.Globalization.CultureInfo.InvariantCulture));
			}
			// With no valid ids the clause becomes IN (NULL), which keeps the SQL valid and
			// returns no rows.
			objects = ids.Count > 0 ? string.Join(",", ids) : "NULL";

			SqlStmt sel = null;
			// Stays -1 when the query fails.
			RowsFetched = -1;

			try {
				sel = new SqlStmt(AGS.SqlConn);
				
				sel.InitQuery();
				
				// Each event is clipped to the range before its seconds are summed. For example,
				// an event from 08:00 to 12:00 with a range of 10:00 to 11:00 adds 3600 seconds.
				sel.Append("SELECT SUM( DATEDIFF(second, (CASE WHEN ei.start < @start THEN @start ELSE ei.start END),  ");
				sel.Append("        (CASE WHEN ei.stop > @stop THEN @stop ELSE ei.stop END))) AS EventTime, ");
				sel.Append("       COUNT(ei.idEvent) AS EventCnt, ");
				sel.Append("        me.idMeasureObject, me.name AS MoName");
				sel.Append("    FROM Events ei ");
				sel.Append("    JOIN MeasureObjects me ON ei.idMeasureObject = me.idMeasureObject ");
				sel.AppendFormat("  WHERE me.idMeasureObject IN ({0}) ", objects);
				// Strict comparisons keep only events that overlap the range, so events that
				// merely touch a range boundary are excluded.
				sel.Append("     AND ei.start < @stop ");
				sel.Append("     AND ei.stop > @start ");
				sel.Append("GROUP BY me.idMeasureObject, me.name; ");

                sel.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
                sel.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
				    
				sel.PrepareQuery();
				EntryTable.Load(sel.Execute(CommandBehavior.Default));
				RowsFetched = EntryTable.Rows.Count;
				sel.Close();
			}
            catch (SqlException e)
            {
				if (sel != null)
					sel.Close();
				// On SQL errors the exception is logged and shown to the user, and false is
				// returned.
				Logs.Log(Logs.LogLevel.Error, e);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message,
					LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
			finally {
				if (sel != null) sel.Close();
			}
			return base.ReadData();
		}

		/// <summary>
		/// Does calculations on data. Prepares data to be displayed.
		/// </summary>
		public override bool Recalculate() {
			foreach (DataRow row_in in EntryTable.Rows) {
                var chart_row = ChartTable.NewRow();
                chart_row["MoName"] = row_in["MoName"];
                chart_row["EventCnt"] = row_in["EventCnt"];
                // Converts summed seconds to hours, for example 5400 becomes 1.5. The cast expects
                // the database to return an int.
                chart_row["EventTime"] = (float)((int)row_in["EventTime"] / 3600.0);
                    
                ChartTable.Rows.Add(chart_row);
			}
			return true;
		}
	}
}
