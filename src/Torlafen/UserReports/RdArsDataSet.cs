/*
 * Builds the result table for a per-vehicle daily work-time report. ReadData runs one prepared SQL
 * query once for each local day in the parameter range and gathers per-day totals into EntryTable.
 * Recalculate then walks those rows in order and copies each into ResultTable, adding derived
 * columns. Recalculate also inserts placeholder rows for days that have no data. It depends on
 * ReadData having loaded the days in ascending order.
 */
#region Using directives
using System;
using System.Data;
using System.Data.SqlClient;

using FentaTo.Log;

using Torlafen.DBTools;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Reports;

#endregion

namespace Torlafen.UserReports
{
	public class RdArsDataSet : ReportDataSet
	{
		private RdArsParamsObj mParam;

		/// <summary>
		/// Extends ResultTable with the report's own columns. Each Int32 column holds a count of
		/// seconds, and its DT_ twin holds the same value as a DateTime that Recalculate fills in.
		/// </summary>
		public RdArsDataSet() : base()
		{
			// additional columns
			AddColumn(ResultTable,"WeekNo",Type.GetType("System.String"));
			AddColumn(ResultTable,"WrkDay",Type.GetType("System.DateTime"));
			AddColumn(ResultTable,"StartTime",Type.GetType("System.DateTime"));
			AddColumn(ResultTable,"StopTime",Type.GetType("System.DateTime"));
			AddColumn(ResultTable,"WorkTime",Type.GetType("System.Int32"));
			AddColumn(ResultTable,"BreakTime",Type.GetType("System.Int32"));
			AddColumn(ResultTable,"BrTimeAll",Type.GetType("System.Int32"));
			AddColumn(ResultTable,"WrkTimeIgn",Type.GetType("System.Int32"));
			AddColumn(ResultTable,"WrkTimeR",Type.GetType("System.Int32"));
			AddColumn(ResultTable,"WrkTimeEffAgg",Type.GetType("System.Int32"));
			AddColumn(ResultTable,"DT_WorkTime",Type.GetType("System.DateTime"));
			AddColumn(ResultTable,"DT_BreakTime",Type.GetType("System.DateTime"));
			AddColumn(ResultTable,"DT_BrTimeAll",Type.GetType("System.DateTime"));
			AddColumn(ResultTable,"DT_WrkTimeIgn",Type.GetType("System.DateTime"));
			AddColumn(ResultTable,"DT_WrkTimeR",Type.GetType("System.DateTime"));
			AddColumn(ResultTable,"DT_WrkTimeEffAgg",Type.GetType("System.DateTime"));

			AddColumn(ResultTable,"EfWrkTimeRPercent",Type.GetType("System.Double"));
		}

		public override IReportParameters Parameters
		{
			get { return mParam; }
			// The cast throws InvalidCastException for any other parameter type. mParam holds a
			// new object built by RdArsParamsObj's constructor, not the caller's instance.
			set { mParam = new RdArsParamsObj((RdArsParamsObj)value); }
		}

		/// <summary>
		/// Moves EntryTable into ResultTable one row at a time. wrkDayP holds the previous work day
		/// so that missing days can be found.
		/// </summary>
		public override bool Recalculate()
		{
			DateTime wrkDayP = DateTime.MinValue;
			DateTime wrkDayA = DateTime.MinValue;
			int rowNo = 0;
			foreach (DataRow row in EntryTable.Rows)
			{
				if (rowNo++ == 0)
				{
					// The first row starts its comparison from the day before itself. This makes
					// dff equal 1, so no filler rows are added ahead of the first row.
					wrkDayP = (DateTime)row["WrkDay"];
					wrkDayP = wrkDayP.AddDays(-1);
				}
				wrkDayA = (DateTime)row["WrkDay"];
				// Only the date parts are compared, so different times of day cannot change the
				// day difference.
				DateTime wrkDayAC = new DateTime(wrkDayA.Year,wrkDayA.Month,wrkDayA.Day);
				DateTime wrkDayPC = new DateTime(wrkDayP.Year,wrkDayP.Month,wrkDayP.Day);
				TimeSpan days = wrkDayAC - wrkDayPC;
				int dff = days.Days;

				// This fills the gap with rows that hold only WrkDay and WeekNo. For example, if
				// the previous day is the 3rd and the current day is the 6th, then dff is 3 and
				// rows are added for the 4th and the 5th. A dff of 1 or less adds nothing.
				if ( dff > 1)
				{
					for (int i = 1; i < dff; i++)
					{
						DataRow nrow = ResultTable.NewRow();
						wrkDayP = wrkDayP.AddDays(1);
						nrow["WrkDay"] = wrkDayP;
						nrow["WeekNo"] = String.Format("Tydzień {0}",DateUtilities.GetWeekNumber(wrkDayP.ToLocalTime()));
						ResultTable.Rows.Add(nrow);
					}
				}

				// wrkDayP moves forward before the try block, so a row that fails below still
				// counts as the previous day for the next row.
				wrkDayP = wrkDayA;

				try
				{
					DataRow newRow = ResultTable.NewRow();
					newRow["WrkDay"] = row["WrkDay"];
					newRow["StartTime"]	= ((DateTime)row["StartTime"]).ToLocalTime();
					newRow["StopTime"] = ((DateTime)row["StopTime"]).ToLocalTime();

					newRow["WrkTimeIgn"] = row["WrkTimeIgn"];
					newRow["WrkTimeR"] = row["WrkTimeR"];
					newRow["WrkTimeEffAgg"] = row["WrkTimeEffAgg"];

					// The ratio is stored as a fraction, not scaled to 100. For example,
					// WrkTimeEffAgg 1800 and WrkTimeR 3600 give 0.5. When WrkTimeEffAgg is 0 or
					// null, the column stays null.
					if(!DBNull.Value.Equals(row["WrkTimeR"])&& !DBNull.Value.Equals(row["WrkTimeEffAgg"]))
					{
						double pc = 0;
						int allW = (int)row["WrkTimeR"];
						int effW = (int)row["WrkTimeEffAgg"];

						if (effW != 0)
						{
							pc = (double)effW/(double)allW;
							newRow["EfWrkTimeRPercent"] = pc;
						}
					}

					// obliczanie czasu przerw
					int wrkTimeIgn;
					if (!DBNull.Value.Equals(row["WrkTimeIgn"]))
					{
						wrkTimeIgn = (int)row["WrkTimeIgn"];
					}
					else
					{
						wrkTimeIgn = 0;
					}

					// obliczanie numeru tygodnia
					if (!DBNull.Value.Equals(row["WrkDay"]))
					{
						DateTime wrkDay = (DateTime)row["WrkDay"];
						newRow["WeekNo"] = String.Format("Tydzień {0}",DateUtilities.GetWeekNumber(wrkDay.ToLocalTime()));
					}
					
					// obliczanie czasu pracy
					if (!DBNull.Value.Equals(row["StartTime"]) && !DBNull.Value.Equals(row["StopTime"]))
					{
						DateTime start = (DateTime)row["StartTime"];
						TimeSpan period = (DateTime)row["StopTime"]-start;
						newRow["WorkTime"] = period.TotalSeconds;
						// For example, StartTime 08:00 and StopTime 16:00 give WorkTime 28800.
						// With WrkTimeIgn at 25200, BreakTime becomes 3600 and BrTimeAll becomes
						// 86400 − 25200 = 61200.
						newRow["BreakTime"] = period.TotalSeconds-wrkTimeIgn;
						newRow["BrTimeAll"] = 86400-wrkTimeIgn;
					}

					// obliczanie czasów w formacie daty
					DateTime epoch = new DateTime(1899,12,31,0,0,0);
					// These checks read newRow, not row, so a DT_ column is filled only when its
					// seconds column got a value above.
					if (!DBNull.Value.Equals(newRow["WorkTime"]))
					{
						newRow["DT_WorkTime"]	= epoch.AddSeconds((int)newRow["WorkTime"]);
					}
					if (!DBNull.Value.Equals(newRow["BreakTime"]))
					{
						newRow["DT_BreakTime"]	= epoch.AddSeconds((int)newRow["BreakTime"]);
					}
					if (!DBNull.Value.Equals(newRow["BrTimeAll"]))
					{
						newRow["DT_BrTimeAll"]	= epoch.AddSeconds((int)newRow["BrTimeAll"]);
					}
					if (!DBNull.Value.Equals(newRow["WrkTimeIgn"]))
					{
						newRow["DT_WrkTimeIgn"]	= epoch.AddSeconds((int)newRow["WrkTimeIgn"]);
					}
					if (!DBNull.Value.Equals(newRow["WrkTimeR"]))
					{
						newRow["DT_WrkTimeR"]	= epoch.AddSeconds((int)newRow["WrkTimeR"]);
					}
					if (!DBNull.Value.Equals(newRow["WrkTimeEffAgg"]))
					{
						newRow["DT_WrkTimeEffAgg"]	= epoch.AddSeconds((int)newRow["WrkTimeEffAgg"]);
					}
					ResultTable.Rows.Add(newRow);

				}
				catch (Exception ex)
				{
					// If a row throws, it is logged and left out of ResultTable, and the loop
					// moves on to the next row.
					Logs.Log(Logs.LogLevel.Error,ex);
				}
			}

			UseResultTable = true;

			return true;
		}

		/// <summary>
		/// Loads one summary row for each day on which the measure object has events of aggregate
		/// 1. Returns false after a SqlException and otherwise returns the base result.
		/// </summary>
		public override bool ReadData()
		{
			SqlStmt sql = null;
			RowsFetched = 0;
			try
			{
				sql = new SqlStmt(AGS.SqlConn);
				sql.InitQuery();

				// The three CTEs have the same shape and differ only in the aggregate id. Each one
				// clips events to the [@start, @stop] window, takes the earliest clipped start and
				// the latest clipped stop, and adds up the clipped durations plus one second for
				// each event.
				sql.Append("WITH TWork AS (  ");
				sql.Append("SELECT ei.idMeasureObject  AS idMO, Min((CASE WHEN ei.start < @start THEN @start ELSE ei.start END)) as StartTime, ");
				sql.Append("      Max((CASE WHEN ei.stop > @stop THEN @stop ELSE ei.stop END)) as StopTime, ");
				sql.Append("      SUM(DATEDIFF(second, (CASE WHEN ei.start < @start THEN @start ELSE ei.start END), ");
				sql.Append("     (CASE WHEN ei.stop > @stop THEN @stop ELSE ei.stop END))+1) AS WrkTimeIgn, @wrkDay AS WrkDay ");
				sql.Append(" FROM EventConditions eic, Events ei ");
				sql.Append("WHERE eic.idAggregateValue = @idWorkAgg ");
				sql.Append("  AND ei.idEventCondition = eic.idEventCondition ");
				sql.Append("  AND ei.idMeasureObject = @idMO ");
				sql.Append("  AND ei.start < @stop AND ei.stop > @start ");
				sql.Append("GROUP BY ei.idMeasureObject ");
				sql.Append(" ),  ");
				sql.Append("TWorkObj AS ");
				sql.Append(" (  ");
				sql.Append("SELECT ei.idMeasureObject  AS idMO, Min((CASE WHEN ei.start < @start THEN @start ELSE ei.start END)) as StartTime, ");
				sql.Append("      Max((CASE WHEN ei.stop > @stop THEN @stop ELSE ei.stop END)) as StopTime, ");
				sql.Append("      SUM(DATEDIFF(second, (CASE WHEN ei.start < @start THEN @start ELSE ei.start END), ");
				sql.Append("     (CASE WHEN ei.stop > @stop THEN @stop ELSE ei.stop END))+1) AS WrkTimeR, @wrkDay AS WrkDay ");
				sql.Append(" FROM EventConditions eic, Events ei ");
				sql.Append("WHERE eic.idAggregateValue = @idWorkObjAgg ");
				sql.Append("  AND ei.idEventCondition = eic.idEventCondition ");
				sql.Append("  AND ei.idMeasureObject = @idMO ");
				sql.Append("  AND ei.start < @stop AND ei.stop > @start ");
				sql.Append("GROUP BY ei.idMeasureObject ");
				sql.Append(" ),  ");

				sql.Append("TWorkEff AS ");
				sql.Append(" (  ");
				sql.Append("SELECT ei.idMeasureObject  AS idMO, Min((CASE WHEN ei.start < @start THEN @start ELSE ei.start END)) as StartTime, ");
				sql.Append("      Max((CASE WHEN ei.stop > @stop THEN @stop ELSE ei.stop END)) as StopTime, ");
				sql.Append("      SUM(DATEDIFF(second, (CASE WHEN ei.start < @start THEN @start ELSE ei.start END), ");
				sql.Append("     (CASE WHEN ei.stop > @stop THEN @stop ELSE ei.stop END))+1) AS WrkTimeEffAgg, @wrkDay AS WrkDay ");
				sql.Append(" FROM EventConditions eic, Events ei ");
				sql.Append("WHERE eic.idAggregateValue = @idWorkEffAgg ");
				sql.Append("  AND ei.idEventCondition = eic.idEventCondition ");
				sql.Append("  AND ei.idMeasureObject = @idMO ");
				sql.Append("  AND ei.start < @stop AND ei.stop > @start ");
				sql.Append("GROUP BY ei.idMeasureObject ");
				sql.Append(" )  ");
				sql.Append("SELECT mo.idMeasureObject, w.StartTime, w.StopTime, w.WrkDay, w.WrkTimeIgn,wo.WrkTimeR, we.WrkTimeEffAgg ");
				sql.Append("FROM MeasureObjects mo ");
				// The inner join on TWork means a day without aggregate-1 events returns no row at
				// all. The two left joins allow WrkTimeR and WrkTimeEffAgg to be null.
				sql.Append(" JOIN TWork w ON (w.idMO = mo.idMeasureObject) ");
				sql.Append(" LEFT OUTER JOIN TWorkObj wo ON (wo.idMO = mo.idMeasureObject) ");
				sql.Append(" LEFT OUTER JOIN TWorkEff we ON (we.idMO = mo.idMeasureObject) ");
				sql.Append("WHERE mo.idMeasureObject = @idMO ");
				
				// @start, @stop and @wrkDay have no value yet. They are set for each day inside
				// the loop, after the statement has been prepared once.
				sql.AddParameter("@start",SqlDbType.DateTime);
				sql.AddParameter("@stop",SqlDbType.DateTime);
				sql.AddParameter("@wrkDay",SqlDbType.DateTime);
				sql.AddParameter("@idMO",SqlDbType.Int,mParam.MOID);
				sql.AddParameter("@idWorkAgg",SqlDbType.Int,1);
				sql.AddParameter("@idWorkObjAgg",SqlDbType.Int,2); // praca na obiekcie
				sql.AddParameter("@idWorkEffAgg",SqlDbType.Int,3); // praca efektywna
				sql.PrepareQuery();
				
				DateTime wrkDate = mParam.DateStart.ToLocalTime().Date;
				// The range includes both ends. For example, from the 1st to the 3rd gives 3 - 1 +
				// 1 = 3 queries.
				int days = (mParam.DateStop.ToLocalTime().Date - mParam.DateStart.ToLocalTime().Date).Days+1;
				for (int i = 0; i < days; i++)
				{
					sql.SetValue("@start",DateUtilities.GetStartOfDayUTC(wrkDate));
					sql.SetValue("@stop",DateUtilities.GetEndOfDayUTC(wrkDate));
					sql.SetValue("@wrkDay",wrkDate);
					// Each day's result is loaded into EntryTable, and Tick receives the running
					// total of rows.
					EntryTable.Load(sql.Execute());
					Tick(EntryTable.Rows.Count);

					wrkDate = wrkDate.AddDays(1);
				}
				RowsFetched = EntryTable.Rows.Count;
				sql.Close();
			}
			catch (SqlException ex)
			{
				if (sql != null)
					sql.Close();

				Logs.Log(Logs.LogLevel.Error,ex);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"]+ex.Message,LC.Localizer["Messages.SqlError"],
					System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIconA.Error);
				return false;
			}
			finally
			{
				if (sql != null)
					sql.Close();
			}
			return base.ReadData();
		}
	}
}
