/*
 * Builds a report of work events (routes) for one measure object in a period, keeping only the
 * routes that overlap selected alarms. ReadData loads the routes into the private TmpTable and the
 * alarms into EntryTable, each through its own query and transaction. Recalculate then matches
 * alarms to each route by time overlap, using one of two logics. It writes the kept routes to
 * ResultTable, then fills start and stop place descriptions from the maps module, when that is
 * loaded, and from areas. ReadData must run first, because Recalculate reads both loaded tables
 * and mParam.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Torlafen.DataTypes;
using Torlafen.DBTools;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.MapInterface;
using Torlafen.Reports;
using FentaTo.Log;
using System.Text;
using System.Windows.Forms;

namespace Torlafen.Alarms
{
	/// <summary>
	/// Report data set that joins routes and alarms. ResultTable gets one row per route that has at
	/// least one counted alarm.
	/// </summary>
	public class RastPoDataSet : ReportDataSet
	{
		/// <summary>
		/// Totals for one route: how many alarms overlapped it and their summed overlap time.
		/// </summary>
		private class AlarmSumm
		{
			public int AlarmsCount;
			public TimeSpan AlarmsTime = TimeSpan.Zero;
		}

		private RastPoParamsObj mParam;
		/// <summary>
		/// Holds the route rows read by ReadData. It is added to the same DataSet as the inherited
		/// tables.
		/// </summary>
		private System.Data.DataTable mTmpTable;

		public RastPoDataSet() : base()
		{
			AddColumn(ResultTable, "StartTime", System.Type.GetType("System.DateTime"));
			AddColumn(ResultTable, "StopTime", System.Type.GetType("System.DateTime"));
			AddColumn(ResultTable, "LocStartHtml", System.Type.GetType("System.String"));
			AddColumn(ResultTable, "LocStopHtml", System.Type.GetType("System.String"));
			AddColumn(ResultTable, "LatitudeStart", System.Type.GetType("System.Double"));
			AddColumn(ResultTable, "LongitudeStart", System.Type.GetType("System.Double"));
			AddColumn(ResultTable, "LatitudeStop", System.Type.GetType("System.Double"));
			AddColumn(ResultTable, "LongitudeStop", System.Type.GetType("System.Double"));
			AddColumn(ResultTable, "LocStart", System.Type.GetType("System.String"));
			AddColumn(ResultTable, "LocStop", System.Type.GetType("System.String"));
			AddColumn(ResultTable, "Distance", System.Type.GetType("System.Double"));
			AddColumn(ResultTable, "RouteTime", System.Type.GetType("System.Int32"));
			AddColumn(ResultTable, "AlarmTime", System.Type.GetType("System.Int32"));
			AddColumn(ResultTable, "AlarmCount", System.Type.GetType("System.Int32"));
			AddColumn(ResultTable, "LocDiffStart", System.Type.GetType("System.Int32"));
			AddColumn(ResultTable, "LocDiffStop", System.Type.GetType("System.Int32"));

			mTmpTable = new System.Data.DataTable();
			((System.ComponentModel.ISupportInitialize)(mTmpTable)).BeginInit();
			mTmpTable.TableName = "TmpTable";
			this.DataSet.Tables.AddRange(new System.Data.DataTable[] { mTmpTable });
			((System.ComponentModel.ISupportInitialize)(mTmpTable)).EndInit();
		}

		public override IReportParameters Parameters
		{
			get
			{
				return mParam;
			}
			set
			{
				// The value is cast to RastPoParamsObj, so passing another parameter type throws
				// InvalidCastException; a new object built from it is stored.
				mParam = new RastPoParamsObj((RastPoParamsObj)value);
			}
		}

		public override bool ReadData()
		{
			string alNum = "";//Содержит в себе список условий которые указали в Фильтре
			if (mParam.Alarms != null && mParam.Alarms.Count > 0)
			{
				StringBuilder sb = new StringBuilder();

				foreach (AlarmTypeObj obj in mParam.Alarms)
				{
					// Joins the selected alarm type indexes with commas and then trims the last
					// comma; for example, indexes 3 and 7 give "3,7".
					sb.AppendFormat("{0},", obj.Index);
				}
				alNum = sb.ToString().TrimEnd(new char[] { ',' });
			}

			SqlStmt st = null;

			// -1 marks that nothing was read yet; after both queries it holds the route count plus
			// the alarm count.
			RowsFetched = -1;
			try
			{
				st = new SqlStmt(AGS.SqlConn);
				st.InitQuery();
				st.Append("   SELECT ei.idEvent AS IdEvent, ei.start AS RouteStart, ei.stop AS RouteStop, ei.distance AS Distance, DATEDIFF(second, ei.start, ei.stop) AS RouteTime, ");
				st.Append("          el.latitudeStart AS LatitudeStart, el.longitudeStart AS LongitudeStart, ");
				st.Append("          el.latitudeStop AS LatitudeStop, el.longitudeStop AS LongitudeStop, ");
				// Seconds by which the stored location time precedes the route start, and below,
				// by which it follows the route stop; NULL when there is no location time.
				st.Append("         (CASE WHEN (el.locationStartTime IS NOT NULL) THEN (DATEDIFF(second, el.locationStartTime, ei.start)) ELSE NULL END) AS LocStartTime, ");
				st.Append("         (CASE WHEN (el.locationStopTime  IS NOT NULL) THEN (DATEDIFF(second, ei.stop, el.locationStopTime))   ELSE NULL END) AS LocStopTime ");
				st.Append("     FROM EventConditions eic, Events ei ");
				st.Append("     LEFT OUTER JOIN EventsLocation el ON (el.idEvent = ei.idEvent) ");
				st.Append("    WHERE eic.idAggregateValue = @idWorkAgg ");
				st.Append("      AND ei.idEventCOndition = eic.idEventCondition ");
				st.Append("      AND ei.idMeasureObject = @idMeasureObject ");
				// Overlap test: keeps routes that start before the period ends and stop after it
				// begins, including routes that cross its edges.
				st.Append("      AND ei.start < @stop  ");
				st.Append("      AND ei.stop > @start ");
				st.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
				st.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
				st.AddParameter("@idMeasureObject", SqlDbType.Int, mParam.MOID);
				st.AddParameter("@idWorkAgg", SqlDbType.Int, (int)EAggregateValues.WORK);
				st.PrepareQueryAndBeginTransaction();

				mTmpTable.Load(st.Execute());
				RowsFetched = mTmpTable.Rows.Count;
				st.Close();
				st.Commit();

				st = new SqlStmt(AGS.SqlConn);
				st.InitQuery();
				st.Append("SELECT a.idAlarm, d.idAlarmType, a.StartTime, a.StopTime, a.DetectTime, ");
				st.Append("       RTRIM(t.name) AS AlarmName, t.typeGroup ");
				st.Append("  FROM Alarms a ");
				st.Append("  JOIN AlarmDefinitions d ON (a.idAlarmDef = d.idAlarmDef) ");
				st.Append("  JOIN AlarmTypes t ON (d.idAlarmType = t.idAlarmType) ");
				st.Append(" WHERE a.idMeasureObject = @idMeasureObject ");
				st.Append("   AND a.StopTime IS NOT NULL ");
				// The indexes are inserted as text, not as a parameter; with no alarms selected
				// the list holds only NULL, which matches no row.
				st.AppendFormat(" AND d.idAlarmType IN ({0}) ", alNum.Length > 0 ? alNum : "NULL");
				st.Append("   AND a.StartTime < @stop ");
				st.Append("   AND a.StopTime > @start ");
				// Alarms are ordered by start time; both summing methods go through all rows
				// regardless of order.
				st.Append(" ORDER BY a.StartTime ");
				st.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
				st.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
				st.AddParameter("@idMeasureObject", SqlDbType.Int, mParam.MOID);
				st.PrepareQueryAndBeginTransaction();

				EntryTable.Load(st.Execute());
				RowsFetched += EntryTable.Rows.Count;
				st.Close();
				st.Commit();
			}
			catch (System.Data.SqlClient.SqlException ae)
			{
				if (st != null)
					st.Close();
				// If the rollback itself throws, that error is logged and shown instead of the
				// original SQL error, and the method still returns false.
				try
				{
					if (st != null)
						st.Rollback();
				}
				catch (Exception e_s)
				{
					Logs.Log(Logs.LogLevel.Error, e_s);
					TorlafenMessageBox.Show(e_s.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
					return false;
				}

				Logs.Log(Logs.LogLevel.Error, ae);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ae.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				return false;
			}
			finally
			{
				// Closing here runs on every path, including after the Close calls above.
				if (st != null)
					st.Close();
			}

			// After both loads succeed, the result depends on the base class.
			return base.ReadData();
		}

		public override bool Recalculate()
		{
			this.UseResultTable = true;
			List<PositionPoint> points = new List<PositionPoint>();

			foreach (DataRow tmpRow in mTmpTable.Rows)
			{
				DateTime rs = (DateTime)tmpRow["RouteStart"];
				DateTime re = (DateTime)tmpRow["RouteStop"];
				AlarmSumm alarmsSumm = null;

				// Conjunction counts a route only when its overlapping alarms cover exactly the
				// selected set of types; any other logic counts every overlapping alarm.
				if (mParam.EventLogic == EEventLogic.Conjunction)
				{
					alarmsSumm = GetForConjuction(rs, re);
				}
				else
				{
					alarmsSumm = GetForAlternative(rs, re);
				}

				// Routes with no counted alarm are left out of the result.
				if (alarmsSumm.AlarmsCount != 0)
				{
					DataRow row = ResultTable.NewRow();

					row["StartTime"] = tmpRow["RouteStart"];
					row["StopTime"] = tmpRow["RouteStop"];
					row["LocStartHtml"] = "";
					row["LocStopHtml"] = "";
					row["LatitudeStart"] = tmpRow["LatitudeStart"];
					row["LongitudeStart"] = tmpRow["LongitudeStart"];
					row["LatitudeStop"] = tmpRow["LatitudeStop"];
					row["LongitudeStop"] = tmpRow["LongitudeStop"];
					row["LocStart"] = "";
					row["LocStop"] = "";
					row["Distance"] = tmpRow["Distance"];
					row["RouteTime"] = tmpRow["RouteTime"];
					row["LocDiffStart"] = tmpRow["LocStartTime"];
					row["LocDiffStop"] = tmpRow["LocStopTime"];
					row["AlarmTime"] = (int)alarmsSumm.AlarmsTime.TotalSeconds;
					row["AlarmCount"] = alarmsSumm.AlarmsCount;
					// 361 lies outside both coordinate ranges, so a missing (DBNull) coordinate
					// fails CorectCoordinate and adds no point.
					double slat = 361;
					double slon = 361;
					double elat = 361;
					double elon = 361;
					if (!DBNull.Value.Equals(row["LatitudeStart"]))
						slat = (double)row["LatitudeStart"];
					if (!DBNull.Value.Equals(row["LongitudeStart"]))
						slon = (double)row["LongitudeStart"];
					if (!DBNull.Value.Equals(row["LatitudeStop"]))
						elat = (double)row["LatitudeStop"];
					if (!DBNull.Value.Equals(row["LongitudeStop"]))
						elon = (double)row["LongitudeStop"];
					// Points are added in result-row order, start before stop, and only for valid
					// coordinates; the second loop relies on this order to pair each row with its
					// points.
					if (CorectCoordinate(slon, slat))
						points.Add(new PositionPoint(slon, slat));
					if (CorectCoordinate(elon, elat))
						points.Add(new PositionPoint(elon, elat));
					ResultTable.Rows.Add(row);
				}
			}

			if (AGS.IsMapsModuleLoaded && points.Count > 0)
			{
				AlarmMapDS mp = new AlarmMapDS(Maps.MInf.ModInfo.GetMapDataSource());
				// Each returned description is matched by position to the points list; if fewer
				// are returned, the remaining points get a null description.
				List<PointDescription> descs = mp.Degeocode(points);
				int j = 0;

				foreach (DataRow row in ResultTable.Rows)
				{
					double slat = 361;
					double slon = 361;
					double elat = 361;
					double elon = 361;
					if (!DBNull.Value.Equals(row["LatitudeStart"]))
						slat = (double)row["LatitudeStart"];
					if (!DBNull.Value.Equals(row["LongitudeStart"]))
						slon = (double)row["LongitudeStart"];
					if (!DBNull.Value.Equals(row["LatitudeStop"]))
						elat = (double)row["LatitudeStop"];
					if (!DBNull.Value.Equals(row["LongitudeStop"]))
						elon = (double)row["LongitudeStop"];

					// Location delay in seconds; 0 when the query gave NULL.
					int delayStart = row["LocDiffStart"] != DBNull.Value ? (int)row["LocDiffStart"] : 0;
					int delayStop = row["LocDiffStop"] != DBNull.Value ? (int)row["LocDiffStop"] : 0;

					if (CorectCoordinate(slon, slat))
					{
						PointDescription desc = null;
						if (j < descs.Count)
							desc = descs[j];
						// j advances only for valid coordinates, repeating the first loop's
						// checks, so it stays in step with the points list.
						row["LocStartHtml"] = AGS.GetDegeolocalizeHtml(desc, delayStart, points[j]);
						row["LocStart"] = AGS.GetDegeolocalizeText(desc, delayStart, points[j]);
						j++;
					}
					if (CorectCoordinate(elon, elat))
					{
						PointDescription desc = null;
						if (j < descs.Count)
							desc = descs[j];
						row["LocStopHtml"] = AGS.GetDegeolocalizeHtml(desc, delayStop, points[j]);
						row["LocStop"] = AGS.GetDegeolocalizeText(desc, delayStop, points[j]);
						j++;
					}
				}
			}
			// Area names are appended after the place text, so a failed area query makes the whole
			// recalculation report false.
			if (!GetAreas())
				return false;
			return true;
		}

		/// <summary>
		/// Sums every alarm that overlaps the route. The totals are kept only if the distinct types
		/// seen match the selection; otherwise zero is returned and the route is dropped.
		/// </summary>
		private AlarmSumm GetForConjuction(DateTime start, DateTime stop)
		{
			AlarmSumm result = new AlarmSumm();
			int a = 0;
			TimeSpan t = TimeSpan.Zero;
			List<int> alTypes = new List<int>();

			foreach (DataRow row in EntryTable.Rows)
			{
				DateTime alStart = (DateTime)row["StartTime"];
				DateTime alStop = (DateTime)row["StopTime"];

				// Both ends count as touching: an alarm ending exactly at route start is counted,
				// with zero duration.
				if (alStop < start || alStart > stop)
					continue;

				int alType = (int)row["idAlarmType"];
				if (!alTypes.Contains(alType))
					alTypes.Add(alType);
				
				// Clips the alarm to the route. For a route 10:00–10:30 and an alarm 09:50–10:10,
				// the kept span is 10:00–10:10, which is 600 seconds.
				alStart = (alStart < start) ? start : alStart;
				alStop = (alStop > stop) ? stop : alStop;
				
				a++;
				t += alStop - alStart;
			}
			if (CheckAlarms(alTypes, mParam.Alarms))
			{
				result.AlarmsTime = t;
				result.AlarmsCount = a;
			}
			return result;
		}

		/// <summary>
		/// Treats the lists as sets: the sizes must match and every selected index must be present.
		/// With distinct seen types, this means exactly the selected types occurred.
		/// </summary>
		private bool CheckAlarms(List<int> aTypes, List<AlarmTypeObj> list)
		{
			if (aTypes.Count != list.Count)
				return false;
			foreach (AlarmTypeObj aType in list)
			{
				if (!aTypes.Contains(aType.Index))
					return false;
			}
			return true;
		}

		/// <summary>
		/// Counts and sums the clipped duration of every alarm that overlaps the route, with the
		/// same clipping as in GetForConjuction.
		/// </summary>
		private AlarmSumm GetForAlternative(DateTime start, DateTime stop)
		{
			AlarmSumm result = new AlarmSumm();
			foreach (DataRow row in EntryTable.Rows)
			{
				DateTime alStart = (DateTime)row["StartTime"];
				DateTime alStop = (DateTime)row["StopTime"];

				if (alStop < start || alStart > stop)
					continue;

				alStart = (alStart < start) ? start : alStart;
				alStop = (alStop > stop) ? stop : alStop;
				result.AlarmsCount++;
				result.AlarmsTime += alStop - alStart;
			}
			return result;
		}

		/// <summary>
		/// Valid when longitude is within ±180 and latitude within ±90, both inclusive.
		/// </summary>
		private bool CorectCoordinate(double lon, double lat)
		{
			if (Math.Abs(lon) > 180)
				return false;
			if (Math.Abs(lat) > 90)
				return false;
			return true;
		}

		/// <summary>
		/// For each result row, looks up the areas that the object was inside at the route's start
		/// time and at its stop time, and appends their names to the place columns. Returns false
		/// on an SQL error.
		/// </summary>
		private bool GetAreas()
		{
			SqlStmt st = null;

			try
			{
				st = new SqlStmt(AGS.SqlConn);
				st.InitQuery();
				st.Append("SELECT RTRIM(a.name) ");
				st.Append("  FROM Events ei ");
				st.Append("  JOIN EventConditions eic ON (ei.idEventCondition = eic.idEventCondition) ");
				st.Append("  JOIN EventsAreas ea ON (ea.idEvent = ei.idEvent) ");
				st.Append("  JOIN Areas a ON (ea.idArea = a.idArea) ");
				st.Append(" WHERE ei.start < @myDateTime ");
				st.Append("   AND ei.stop > @myDateTime ");
				st.Append("   AND ei.idMeasureObject = @idMeasureObject ");
				st.Append("   AND eic.idAggregateValue = @idAreaAgg ");
				st.Append("   AND ea.flag = 1 ");
				// The query is prepared once with the time left unset; it is then run twice per
				// row with a new time value.
				st.AddParameter("@myDateTime", SqlDbType.DateTime);
				st.AddParameter("@idMeasureObject", SqlDbType.Int, mParam.MOID);
				st.AddParameter("@idAreaAgg", SqlDbType.Int, (int)EAggregateValues.IN_AREA);
				st.PrepareQuery();
				string txt = "";
				string txt2 = "";
				foreach (DataRow row in ResultTable.Rows)
				{
					if (!DBNull.Value.Equals(row["StartTime"]))
					{
						st.SetValue("@myDateTime", row["StartTime"]);
						st.Execute();
						txt = ""; txt2 = "";
						int i = 0;
						while (st.Read())
						{
							if (i == 0)
							{
								txt += GMarkupLabel.Normalize(st.GetString(0, ""));
								// The plain text starts the area list on a new line and joins
								// names with "; ", for example "\nDepot; Yard".
								txt2 += "\n";
								txt2 += GMarkupLabel.Normalize(st.GetString(0, ""));
							}
							else
							{
								txt += "; ";
								txt += GMarkupLabel.Normalize(st.GetString(0, ""));
								txt2 += "; ";
								txt2 += GMarkupLabel.Normalize(st.GetString(0, ""));
							}
							i++;
						}
						// The reader must be closed before the prepared statement runs again for
						// the next time value.
						st.CloseReader();
						if (i > 0)
						{
							// In the HTML column, names are shown in bold blue on a new line only
							// if at least one area was found; otherwise an empty string is
							// appended.
							txt = string.Format("<br/><font color='#0078af'><b>{0}</b></font>", txt);
						}
						row["LocStartHtml"] = row["LocStartHtml"] + txt;
						row["LocStart"] = row["LocStart"] + txt2;
					}
					if (!DBNull.Value.Equals(row["StopTime"]))
					{
						st.SetValue("@myDateTime", row["StopTime"]);
						st.Execute();
						txt = ""; txt2 = "";
						int i = 0;
						while (st.Read())
						{
							if (i == 0)
							{
								txt += GMarkupLabel.Normalize(st.GetString(0, ""));
								txt2 += "\n";
								txt2 += GMarkupLabel.Normalize(st.GetString(0, ""));
							}
							else
							{
								txt += "; ";
								txt += GMarkupLabel.Normalize(st.GetString(0, ""));
								txt2 += "; ";
								txt2 += GMarkupLabel.Normalize(st.GetString(0, ""));
							}
							i++;
						}
						st.CloseReader();
						if (i > 0)
						{
							txt = string.Format("<br/><font color='#0078af'><b>{0}</b></font>", txt);
						}
						row["LocStopHtml"] = row["LocStopHtml"] + txt;
						row["LocStop"] = row["LocStop"] + txt2;
					}
				}
				st.Close();
			}
			catch (System.Data.SqlClient.SqlException ae)
			{
				Logs.Log(Logs.LogLevel.Error, ae);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ae.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				return false;
			}
			finally
			{
				if (st != null)
					st.Close();
			}
			return true;
		}
	}
}
