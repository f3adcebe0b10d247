/*
 * Builds a per-day trip summary for one measured object over a date range, with the breaks between
 * trips and optional fuel figures. ReadData must run first: it loads trip events with their start
 * and stop coordinates into EntryTable, ordered by start time, and the GPS samples inside each
 * trip into RouteTable. Recalculate then fills BreaksTable, folds the trips overlapping each local
 * calendar day into one ResultTable row, and swaps the coordinate text for reverse-geocoded
 * descriptions when the maps module is loaded. It adds fuel usage per row when the object has a
 * fuel-usage parameter. Database errors are logged, shown in a message box and returned as false.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using FentaTo.Log;
using Torlafen.DBTools;
using Torlafen.Kernel;
using Torlafen.Reports;
using Torlafen.MapInterface;
using Torlafen.MapControl;
using Torlafen.LangTools;
using Torlafen.Utils;

namespace Torlafen.UserReports
{
	public class RdPoDataSet : ReportDataSet
	{
		/// <summary>
		/// Used in place of a null coordinate column; 361 lies outside every latitude and longitude
		/// range, so such a point never passes as a real position.
		/// </summary>
		private const double NoPosition = 361d;
		/// <summary>
		/// Private copy made by the Parameters setter; it supplies the date range, the object id
		/// and the minimum trip distance.
		/// </summary>
		private RdPoParamsObj mParam;
		/// <summary>
		/// Read only by GetArea, which expects the columns start, stop, name and idArea.
		/// </summary>
		private DataTable mTmpTable;
		/// <summary>
		/// GPS samples of every trip in EntryTable, appended by ReadData, each row tagged with its
		/// trip's IdEvent.
		/// </summary>
		private DataTable mRouteTable;
		/// <summary>
		/// One row per trip with its times, start coordinates and the seconds until the next trip
		/// starts.
		/// </summary>
		private DataTable mBreaksTable;
		public RdPoDataSet()
			: base()
		{
			mTmpTable = new DataTable();
			mRouteTable = new DataTable();
			mBreaksTable = new DataTable();
			((System.ComponentModel.ISupportInitialize)(mTmpTable)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(mRouteTable)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(mBreaksTable)).BeginInit();
			mTmpTable.TableName = "TmpTable";
			mRouteTable.TableName = "RouteTable";
			mBreaksTable.TableName = "mBreaksTable";
			DataSet.Tables.AddRange(new DataTable[] { mTmpTable, mRouteTable, mBreaksTable });
			((System.ComponentModel.ISupportInitialize)(mTmpTable)).EndInit();
			((System.ComponentModel.ISupportInitialize)(mRouteTable)).EndInit();
			((System.ComponentModel.ISupportInitialize)(mBreaksTable)).EndInit();

			// ResultTable holds one row per local day: RouteStart, the start coordinates and
			// RouteStartTimeDif come from the day's first trip, the stop fields and NextRouteStart
			// from its last, and Distance, RouteTime, StopTime and MaxSpeed are totals or maxima
			// over the day.
			AddColumn(ResultTable, "Day", Type.GetType("System.String"));
			AddColumn(ResultTable, "idMeasureObject", Type.GetType("System.Int32"));
			AddColumn(ResultTable, "idEvent", Type.GetType("System.Int32"));
			AddColumn(ResultTable, "RouteStart", Type.GetType("System.DateTime"));
			AddColumn(ResultTable, "RouteStop", Type.GetType("System.DateTime"));
			AddColumn(ResultTable, "NextRouteStart", Type.GetType("System.DateTime"));
			AddColumn(ResultTable, "RouteStartPozHtml", Type.GetType("System.String"));
			AddColumn(ResultTable, "RouteStopPozHtml", Type.GetType("System.String"));
			AddColumn(ResultTable, "Distance", Type.GetType("System.Double"));
			AddColumn(ResultTable, "RouteTime", Type.GetType("System.Int32"));
			AddColumn(ResultTable, "AvgSpeed", Type.GetType("System.Double"));
			AddColumn(ResultTable, "MaxSpeed", Type.GetType("System.Double"));
			AddColumn(ResultTable, "LatitudeStart", Type.GetType("System.Double"));
			AddColumn(ResultTable, "LongitudeStart", Type.GetType("System.Double"));
			AddColumn(ResultTable, "LatitudeStop", Type.GetType("System.Double"));
			AddColumn(ResultTable, "LongitudeStop", Type.GetType("System.Double"));
			AddColumn(ResultTable, "RouteStartPoz", Type.GetType("System.String"));
			AddColumn(ResultTable, "RouteStopPoz", Type.GetType("System.String"));
			AddColumn(ResultTable, "RouteStartTimeDif", Type.GetType("System.Int32"));
			AddColumn(ResultTable, "RouteStopTimeDif", Type.GetType("System.Int32"));
			
			AddColumn(ResultTable, "StopTime", Type.GetType("System.Int32"));
			AddColumn(ResultTable, "Series", Type.GetType("System.Int32"));
			// DayTime is the UTC form of the day's local start; FUsage and FUsageKM stay null
			// unless GetFuel fills them.
			AddColumn(ResultTable, "DayTime", Type.GetType("System.DateTime"));
			AddColumn(ResultTable, "FUsage", Type.GetType("System.Double"));
			AddColumn(ResultTable, "FUsageKM", Type.GetType("System.Double"));

			AddColumn(mBreaksTable, "RouteStart", Type.GetType("System.DateTime"));
			AddColumn(mBreaksTable, "RouteStop", Type.GetType("System.DateTime"));
			AddColumn(mBreaksTable, "LatitudeStart", Type.GetType("System.Double"));
			AddColumn(mBreaksTable, "LongitudeStart", Type.GetType("System.Double"));
			AddColumn(mBreaksTable, "StopTime", Type.GetType("System.Int32"));
		}
		public override IReportParameters Parameters
		{
			get { return mParam; }
			// Stores a copy made by the RdPoParamsObj copy constructor, so later changes to the
			// caller's object do not reach this report; a value of another parameters type throws
			// InvalidCastException on the cast.
			set { mParam = new RdPoParamsObj((RdPoParamsObj)value); }
		}
		public DataTable RouteTable
		{
			get { return mRouteTable; }
		}
		public DataTable BreaksTable
		{
			get { return mBreaksTable; }
		}
		/// <summary>
		/// Appends one break row per EntryTable row without clearing earlier rows, relying on
		/// EntryTable being ordered by RouteStart as ReadData loads it.
		/// </summary>
		public void FillBreaksTable()
		{
			DataRow nrow = null;
			DataRow r;
			int len = EntryTable.Rows.Count;
			for (int i = 0; i < len; i++)
			{
				nrow = mBreaksTable.NewRow();
				r = EntryTable.Rows[i];
				nrow["RouteStart"] = r["RouteStart"];
				nrow["RouteStop"] = r["RouteStop"];
				nrow["LatitudeStart"] = r["LatitudeStart"];
				nrow["LongitudeStart"] = r["LongitudeStart"];
				// The last trip has no successor, so its StopTime stays null. Example: a stop at
				// 10:00 followed by a start at 10:25 gives 1500.
				if (i < len - 1)
				{
					TimeSpan td = (DateTime)EntryTable.Rows[i + 1]["RouteStart"] - (DateTime)r["RouteStop"];
					nrow["StopTime"] = td.TotalSeconds;
				}
				mBreaksTable.Rows.Add(nrow);
			}
		}
		public override bool Recalculate()
		{
			FillBreaksTable();
			List<PositionPoint> pointList = new List<PositionPoint>();
			UseResultTable = true;
			DataRow r, pr;
			int len = EntryTable.Rows.Count;
			bool addedRow = false;
			double latitude = -1;
			double longitude = -1;
			double latitudestop = -1;
			double longitudestop = -1;
			// Days are cut in local time, and the first window runs from DateStart to the end of
			// that local day or to DateStop if sooner. Example: 14:00 on day one to 09:00 on day
			// three gives three windows and so three rows.
			DateTime startTs = mParam.DateStart.ToLocalTime();
			DateTime stopTs = mParam.DateStop.ToLocalTime();
			if (stopTs > DateUtilities.GetEndOfDay(startTs))
				stopTs = DateUtilities.GetEndOfDay(startTs);
			DataRow newRow = null;
			// Each pass adds exactly one ResultTable row, even for a day with no trips; such a row
			// has zero totals and null times and coordinates.
			while (startTs < mParam.DateStop.ToLocalTime())
			{
				RecalcData rd = new RecalcData();
				newRow = ResultTable.NewRow();
				newRow["day"] = startTs.ToString("dddd");
				newRow["DayTime"] = startTs.ToUniversalTime();
				// Stop position of the day's last trip with valid stop coordinates, or (0,0) when
				// there is none.
				PositionPoint lastPozition = new PositionPoint(0, 0);
				for (int i = 0; i < len; i++)
				{
					r = EntryTable.Rows[i];
					DateTime routeStop = ((DateTime)r["RouteStop"]).ToLocalTime();
					DateTime routeStart = ((DateTime)r["RouteStart"]).ToLocalTime();
					// Trips are ordered by start, so one ending before the window is skipped and
					// the first one starting after it ends the scan; a trip crossing midnight
					// overlaps both windows and is counted in both days.
					if (routeStop < startTs)
						continue;
					if (routeStart > stopTs)
						break;
					
					newRow["idMeasureObject"] = r["idMeasureObject"];
					newRow["IdEvent"] = r["IdEvent"];
					// Only the first overlapping trip sets RouteStart and the start position,
					// while every trip overwrites RouteStop, NextRouteStart and the stop position,
					// so the last one wins.
					if (rd.Cnt == 0)
						newRow["RouteStart"] = r["RouteStart"];
					newRow["RouteStop"] = r["RouteStop"];
					// StopTime sums the gap from each trip's stop to the next entry's start, even
					// when that entry falls in a later day. Example: stops at 08:00 and 12:00
					// followed by starts at 08:30 and 13:00 add 1800 + 3600 = 5400 seconds.
					if (i < len - 1)
					{
						pr = EntryTable.Rows[i + 1];
						newRow["NextRouteStart"] = pr["RouteStart"];
						TimeSpan td = (DateTime)pr["RouteStart"] - (DateTime)r["RouteStop"];
						rd.StopTime += (int)td.TotalSeconds;
					}
					else
					{
						newRow["NextRouteStart"] = r["RouteStop"];
					}
					if (rd.Cnt == 0)
					{
						newRow["LatitudeStart"] = r["LatitudeStart"];
						newRow["LongitudeStart"] = r["LongitudeStart"];
						newRow["RouteStartTimeDif"] = r["LocStartTime"];
						if (!DBNull.Value.Equals(r["LatitudeStart"]))
							latitude = (double)r["LatitudeStart"];
						else
							latitude = NoPosition;
						if (!DBNull.Value.Equals(r["LongitudeStart"]))
							longitude = (double)r["LongitudeStart"];
						else
							longitude = NoPosition;
						// A valid start point of the day is queued once in pointList and is
						// followed after the day's loop by its last stop point; the geocoding loop
						// below relies on this start-then-stop pairing.
						if (LonLat.CorectCoordinate(longitude, latitude))
						{
							PositionPoint positionStart = new PositionPoint(longitude, latitude);
							pointList.Add(positionStart);
							addedRow = true;
							newRow["RouteStartPozHtml"] = positionStart.ToString("{X}3 {k} - {x}3 {K}");
							newRow["RouteStartPoz"] = positionStart.ToString("{X}3 {k} - {x}3 {K}");
						}
					}
					newRow["LatitudeStop"] = r["LatitudeStop"];
					newRow["LongitudeStop"] = r["LongitudeStop"];
					newRow["RouteStopTimeDif"] = r["LocStopTime"];
					if (!DBNull.Value.Equals(r["LatitudeStop"]))
						latitudestop = (double)r["LatitudeStop"];
					else
						latitudestop = NoPosition;
					if (!DBNull.Value.Equals(r["LongitudeStop"]))
						longitudestop = (double)r["LongitudeStop"];
					else
						longitudestop = NoPosition;
					if (LonLat.CorectCoordinate(longitudestop, latitudestop))
					{
						lastPozition = new PositionPoint(longitudestop, latitudestop);
						newRow["RouteStopPozHtml"] = lastPozition.ToString("{X}3 {k} - {x}3 {K}");
						newRow["RouteStopPoz"] = lastPozition.ToString("{X}3 {k} - {x}3 {K}");
					}
					if (!DBNull.Value.Equals(r["Distance"]))
					{
						double dist = (double)r["Distance"];
						rd.Dist += dist;
					}
					if (!DBNull.Value.Equals(r["RouteTime"]))
						rd.RouteTime += (int)r["RouteTime"];
					if (!DBNull.Value.Equals(r["MaxSpeed"]))
					{
						float ms = (float)r["MaxSpeed"];
						if (ms > rd.MaxSpeed)
							rd.MaxSpeed = ms;
					}
					rd.Cnt++;
				}
				// The stop point is queued only when a start point was, even if lastPozition is
				// still (0,0) because no stop coordinate was valid.
				if (addedRow)
					pointList.Add(lastPozition);
				lastPozition = new PositionPoint(0, 0);
				addedRow = false;
				newRow["Distance"] = rd.Dist;
				newRow["RouteTime"] = rd.RouteTime;
				newRow["MaxSpeed"] = rd.MaxSpeed;
				newRow["StopTime"] = rd.StopTime;
				// Distance per hour from seconds: 90 distance units over 5400 s gives 90 * 3600 /
				// 5400 = 60. Days with no route time keep AvgSpeed null.
				if (rd.RouteTime != 0)
					newRow["AvgSpeed"] = rd.Dist * 3600 / rd.RouteTime;
				ResultTable.Rows.Add(newRow);
				// The next window starts at the following local midnight and ends at the end of
				// that day, capped at DateStop.
				startTs = DateUtilities.GetStartOfDay(startTs.AddDays(1));
				stopTs = DateUtilities.GetEndOfDay(stopTs.AddDays(1));
				if (stopTs > mParam.DateStop.ToLocalTime())
					stopTs = mParam.DateStop.ToLocalTime();
			}
			Console.WriteLine("count: {0}", pointList.Count);
			// All queued points are geocoded in one batch call; k walks pointsDescription in the
			// same start/stop order the points were queued, and a null or short list leaves desc
			// null for the formatting helpers.
			if (AGS.IsMapsModuleLoaded)
			{
				UserRepsMapDS ds = new UserRepsMapDS(Maps.MInf.ModInfo.GetMapDataSource());
				List<PointDescription> pointsDescription = ds.Degeocode(pointList);
				int k = 0;
				foreach (DataRow route in ResultTable.Rows)
				{
					if (!DBNull.Value.Equals(route["LatitudeStart"]))
						latitude = (double)route["LatitudeStart"];
					else
						latitude = NoPosition;
					if (!DBNull.Value.Equals(route["LongitudeStart"]))
						longitude = (double)route["LongitudeStart"];
					else
						longitude = NoPosition;
					if (!DBNull.Value.Equals(route["LatitudeStop"]))
						latitudestop = (double)route["LatitudeStop"];
					else
						latitudestop = NoPosition;
					if (!DBNull.Value.Equals(route["LongitudeStop"]))
						longitudestop = (double)route["LongitudeStop"];
					else
						longitudestop = NoPosition;
					// Seconds between the trip times and the nearest location fix, taken from
					// ReadData's LocStartTime and LocStopTime; 0 when null.
					int RouteStartTimeDif = 0;
					int RouteStopTimeDif = 0;
					if (!DBNull.Value.Equals(route["RouteStartTimeDif"]))
						RouteStartTimeDif = (int)route["RouteStartTimeDif"];
					if (!DBNull.Value.Equals(route["RouteStopTimeDif"]))
						RouteStopTimeDif = (int)route["RouteStopTimeDif"];
					LonLat locStart = new LonLat(longitude, latitude);
					LonLat locStop = new LonLat(longitudestop, latitudestop);
					// A row with an invalid start position queued no points, so k is not advanced
					// for it; with a nonzero distance it gets a fixed no-GPS label instead.
					if (LonLat.CorectCoordinate(longitude, latitude))
					{
						if (pointsDescription != null)
						{
							PointDescription desc = null;
							if (k < pointsDescription.Count)
								desc = pointsDescription[k];
							route["RouteStartPozHtml"] = AGS.GetDegeolocalizeHtml(desc, RouteStartTimeDif, (PositionPoint)locStart);
							route["RouteStartPoz"] = AGS.GetDegeolocalizeText(desc, RouteStartTimeDif, (PositionPoint)locStart);
						}
						k++;
					}
					else if ((double)route["Distance"] > 0)
					{
						route["RouteStartPozHtml"] = "Brak GPS";
						route["RouteStartPoz"] = "Brak GPS";
					}
					if (LonLat.CorectCoordinate(longitudestop, latitudestop))
					{
						if (pointsDescription != null)
						{
							PointDescription desc = null;
							// The stop description sits at the index after the start one only when
							// the start was queued; otherwise desc stays null and only the
							// coordinates and time offset are passed.
							if (LonLat.CorectCoordinate(longitude, latitude) && k < pointsDescription.Count)
								desc = pointsDescription[k];
							route["RouteStopPozHtml"] = AGS.GetDegeolocalizeHtml(desc, RouteStopTimeDif, (PositionPoint)locStop);
							route["RouteStopPoz"] = AGS.GetDegeolocalizeText(desc, RouteStopTimeDif, (PositionPoint)locStop);
						}
					}
					else if ((double)route["Distance"] > 0)
					{
						route["RouteStopPozHtml"] = "Brak GPS";
						route["RouteStopPoz"] = "Brak GPS";
					}
					// A stop point was queued exactly when the start point was.
					if (LonLat.CorectCoordinate(longitude, latitude))
						k++;
				}
			}
			// Fuel figures are added only when the object has at least one fuel-usage parameter. A
			// failed fuel query fails the whole recalculation, while an SQL error in HasFuel
			// counts as no parameter.
			if (HasFuel(mParam.MOID) > 0)
				if (!GetFuel())
					return false;
			return true;
		}
		/// <summary>
		/// Counts the Parameters rows of the fuel-usage type for the given object; returns 0 on an
		/// SQL error after logging and showing it.
		/// </summary>
		public int HasFuel(int idMO)
		{
			SqlStmt stmt = null;
			int count = 0;
			try
			{
				stmt = new SqlStmt(AGS.SqlConn);
				stmt.InitQuery();
				stmt.Append(" SELECT COUNT(*) FROM Parameters p                           ");
				stmt.Append(" WHERE p.idMeasureObject = @idMeasureObject                  ");
				stmt.Append(" AND p.idParamType = @paramType                              ");
				stmt.AddParameter("@idMeasureObject", SqlDbType.Int, idMO);
				stmt.AddParameter("@paramType", SqlDbType.Int, DataTypes.ParamTypes.FuelUsage);
				stmt.PrepareQuery();
				stmt.Execute();
				if (stmt.Read())
				{
					count = stmt.GetSqlInt32(0).Value;
				}
				stmt.Close();
			}
			catch (SqlException ex)
			{
				if (stmt != null)
					stmt.Close();
				Logs.Log(Logs.LogLevel.Error, ex);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message,
					LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				return 0;
			}
			finally
			{
				if (stmt != null)
					stmt.Close();
			}
			return count;
		}
		/// <summary>
		/// Runs one prepared query per ResultTable row whose Distance exceeds the configured limit,
		/// leaving shorter rows without fuel data.
		/// </summary>
		private bool GetFuel()
		{
			SqlStmt stmt = null;
			double fu = 0;
			double fuSum = 0;
			// Limit read from configuration, 10 when the key is absent.
			int minDistanceLimit = AGS.Config.GetValue("/Reports/RSLOT_PO/FuelDistance", 10);
			try
			{
				stmt = new SqlStmt(AGS.SqlConn);
				stmt.InitQuery();
				stmt.Append(" SELECT -fu.fuelUsage                                                    ");
				stmt.Append(" FROM fuelUsage(NULL, @idMeasureObject, @start, @stop, 0) fu             ");
				stmt.AddParameter("@start", SqlDbType.DateTime);
				stmt.AddParameter("@stop", SqlDbType.DateTime);
				stmt.AddParameter("@idMeasureObject", SqlDbType.Int, mParam.MOID);
				stmt.PrepareQuery();
				int rowCount = ResultTable.Rows.Count;
				for (int i = 0; i < rowCount; i++)
				{
					DataRow r = ResultTable.Rows[i];
					if (!DBNull.Value.Equals(r["RouteStart"]) &&
						!DBNull.Value.Equals(r["RouteStop"]) &&
						!DBNull.Value.Equals(r["Distance"]))
					{
						fu = (double)r["Distance"];
						fuSum += fu;
						if (fu > minDistanceLimit)
						{
							// The query window widens to whole local days, from midnight of the
							// route's start day to 23:59:59 of its stop day, both converted to
							// UTC.
							DateTime routeStart = (DateTime)r["RouteStart"];
							DateTime routeEnd = (DateTime)r["RouteStop"];
							DateTime routeStartLT = routeStart.ToLocalTime();
							DateTime RouteBeginLocal = new DateTime(routeStartLT.Year, routeStartLT.Month, routeStartLT.Day, 0, 0, 0);
							DateTime RouteBegin = RouteBeginLocal.ToUniversalTime();
							DateTime routeEndLT = routeEnd.ToLocalTime();
							DateTime RouteEndLocal = new DateTime(routeEndLT.Year, routeEndLT.Month, routeEndLT.Day, 23, 59, 59);
							DateTime RouteEnd = RouteEndLocal.ToUniversalTime();
							stmt.SetValue("@start", RouteBegin);
							stmt.SetValue("@stop", RouteEnd);
							// The previous reader is closed before the same prepared statement
							// runs again with the new dates.
							stmt.CloseReader();
							stmt.Execute();
							if (stmt.Read())
							{
								// The query selects the negated fuelUsage value; FUsageKM is that
								// amount per 100 distance units, so 20 over 250 gives 8, and it is
								// stored only when positive.
								double tmpfu = stmt.GetDouble(0);
								double fuelUsageKM = fu > 0 ? tmpfu * 100/ fu : 0;
								if( fuelUsageKM > 0)
									r["FUsageKM"] = fuelUsageKM;
								r["FUsage"] = tmpfu;
							}
						}
					}
				}
				stmt.Close();
			}
			catch (SqlException ex)
			{
				if (stmt != null)
					stmt.Close();
				Logs.Log(Logs.LogLevel.Error, ex);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message,
					LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				return false;
			}
			finally
			{
				if (stmt != null)
					stmt.Close();
			}
			return true;
		}
		private class RecalcData
		{
			public double Dist;
			public double MaxSpeed;
			public int RouteTime;
			public int StopTime;
			public int Cnt;
		}
		/// <summary>
		/// Among mTmpTable rows whose start-stop interval contains breakDate, takes the first, then
		/// switches to a different area only when its interval started closer to breakDate. Returns
		/// false when the table is empty or no interval contains the date, leaving idArea and
		/// areaName unchanged.
		/// </summary>
		private bool GetArea(DateTime breakDate, ref int idArea, ref string areaName)
		{
			if (mTmpTable.Rows.Count <= 0)
				return false;
			int cntInside = 0;
			TimeSpan ts;
			TimeSpan tsMin = TimeSpan.MinValue;
			foreach (DataRow r in mTmpTable.Rows)
			{
				if ((DateTime)r["start"] <= breakDate && (DateTime)r["stop"] >= breakDate)
				{
					cntInside++;
					ts = breakDate - (DateTime)r["start"];
					if (cntInside == 1)
					{
						areaName = (string)r["name"];
						idArea = (int)r["idArea"];
						tsMin = ts;
						continue;
					}
					else
					{
						if (idArea != (int)r["idArea"] && ts < tsMin)
						{
							areaName = (string)r["name"];
							idArea = (int)r["idArea"];
							tsMin = ts;
						}
					}
				}
			}
			return cntInside != 0;
		}
		/// <summary>
		/// Loads the object's trips that overlap the parameter range, filtered to Distance &gt; Len
		/// / 1000 when Len is positive (Len 500 gives 0.5), then the GPS samples inside each trip.
		/// </summary>
		public override bool ReadData()
		{
			SqlStmt stmt = null;
			// Stays -1 if a query fails before anything is loaded.
			RowsFetched = -1;
			try
			{
				stmt = new SqlStmt(AGS.SqlConn);
				stmt.InitQuery();
				stmt.Append(" WITH TRouters AS ( ");
				stmt.Append("   SELECT ei.idMeasureObject, ei.idEvent AS IdEvent, ei.start AS RouteStart, ei.stop AS RouteStop, ");
				stmt.Append("          ROUND(ei.distance,1) AS Distance, DATEDIFF(second, ei.start, ei.stop) AS RouteTime, ");
				stmt.Append("         (CASE WHEN (ei.start < ei.stop AND ei.distance IS NOT NULL) THEN ROUND(ei.distance,1) * 3600.0 / (DATEDIFF(second, ei.start, ei.stop)) ELSE NULL END) AS AvgSpeed, ");
				stmt.Append("          ei.maxSpeed AS MaxSpeed, ");
				stmt.Append("          el.latitudeStart AS LatitudeStart, el.longitudeStart AS LongitudeStart, ");
				stmt.Append("          el.latitudeStop AS LatitudeStop, el.longitudeStop AS LongitudeStop, ");
				// LocStartTime is seconds from the location fix to the trip start, LocStopTime
				// seconds from the trip stop to its fix; both are null without a fix.
				stmt.Append("         (CASE WHEN (el.locationStartTime IS NOT NULL) THEN (DATEDIFF(second, el.locationStartTime, ei.start)) ELSE NULL END) AS LocStartTime, ");
				stmt.Append("         (CASE WHEN (el.locationStopTime  IS NOT NULL) THEN (DATEDIFF(second, ei.stop, el.locationStopTime))   ELSE NULL END)AS LocStopTime ");
				stmt.Append("     FROM EventConditions eic, Events ei ");
				stmt.Append("     LEFT OUTER JOIN EventsLocation el ON  (el.idEvent = ei.idEvent) ");
				stmt.Append("    WHERE eic.idAggregateValue = @idWorkAgg  ");
				stmt.Append("      AND ei.idEventCOndition = eic.idEventCondition ");
				stmt.Append("      AND ei.idMeasureObject = @idMO ");
				stmt.Append("      AND ei.start < @stop ");
				stmt.Append("      AND ei.stop > @start ");
				stmt.Append(" ) ");
				stmt.Append("   SELECT r.idMeasureObject, r.IdEvent, r.RouteStart, r.RouteStop, r.Distance, r.RouteTime, r.AvgSpeed, r.MaxSpeed, ");
				stmt.Append("          r.LatitudeStart, r.LongitudeStart, r.LatitudeStop, r.LongitudeStop, r.LocStartTime, r.LocStopTime ");
				stmt.Append("     FROM TRouters r ");
				if (mParam.Len > 0)
				{
					stmt.Append("     WHERE r.Distance > @Distance ");
				}
				stmt.Append(" ORDER BY r.idMeasureObject, r.RouteStart ");
				stmt.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
				stmt.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
				stmt.AddParameter("@idWorkAgg", SqlDbType.Int, 1);
				stmt.AddParameter("@idMO", SqlDbType.Int, mParam.MOID);
				if (mParam.Len > 0)
					stmt.AddParameter("@Distance", SqlDbType.Float, mParam.Len / 1000d);
				stmt.PrepareQuery();
				EntryTable.Load(stmt.Execute());
				RowsFetched = EntryTable.Rows.Count;
				stmt.Close();
				stmt = new SqlStmt(AGS.SqlConn);
				// One statement is reused for every trip; @idEvent is echoed into each sample row
				// so RouteTable rows can be matched to their trip.
				stmt.Query = " SELECT idMeasureObject, time, latitude, longitude, @idEvent as IdEvent FROM ValuesGPS WHERE idMeasureObject = @idMO AND time <= @stop AND time >= @start ORDER BY time;";
				stmt.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
				stmt.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
				stmt.AddParameter("@idMO", SqlDbType.Int, mParam.MOID);
				stmt.AddParameter("@idEvent", SqlDbType.Int);
				foreach (DataRow r in EntryTable.Rows)
				{
					stmt.SetValue("@start", (DateTime)r["RouteStart"]);
					stmt.SetValue("@stop", (DateTime)r["RouteStop"]);
					stmt.SetValue("@idEvent", (int)r["IdEvent"]);
					stmt.SetValue("@idMO", (int)r["idMeasureObject"]);
					mRouteTable.Load(stmt.Execute());
				}
				// Counts trip rows plus all GPS sample rows.
				RowsFetched += mRouteTable.Rows.Count;
				stmt.Close();
			}
			catch (SqlException ex)
			{
				if (stmt != null)
					stmt.Close();
				Logs.Log(Logs.LogLevel.Error, ex);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message,
					LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				return false;
			}
			finally
			{
				if (stmt != null)
					stmt.Close();
			}
			// The base read runs only after both loads succeed.
			return base.ReadData();
		}
	}
}
