/*
 * Builds a vehicle activity report for one measure object and time window. ReadData saves the
 * chosen options to configuration, then loads routes from SQL Server and, depending on the
 * options, fuel, area, alarm and user-defined events, all into the single time-ordered list
 * mEvents. GetRoutes runs first: it appends routes in start order and puts a stop event between
 * each pair of consecutive routes. The later loaders merge their rows into that list by start time
 * through InsertEvent, using a moving cursor. GetGPSPoints attaches track points to routes and
 * copies them into alarm and other events. Recalculate then sends every correct location to the
 * map data source in one batch, writes the returned descriptions back in the same order, and calls
 * Prepare on each event.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Xml;
using System.Data.SqlClient;
using System.Windows.Forms;

using FentaTo.Log;
using LogLevel = FentaTo.Log.Logs.LogLevel;

using Torlafen.DataTypes;
using Torlafen.LangTools;
using Torlafen.MapInterface;
using FentaTo;
using Torlafen.DBTools;
using Torlafen.Kernel;
using Torlafen.Utils;
using Torlafen.Reports;
using static Torlafen.Maps.MInf;


namespace Torlafen.Analisys
{
	/// <summary>
	/// Report data set whose whole state is mEvents, mTmpTable and the route palette. Parameters
	/// must be set before ReadData, because every loader reads mParam. ReadData must run before
	/// Recalculate, because Recalculate only walks the events that ReadData collected.
	/// </summary>
	public class ApPoDataSet : ReportDataSet
	{
		#region Constructors

		/// <summary>
		/// Adds six string columns to ResultTable and registers mTmpTable in the DataSet under the
		/// name TmpTable. GetAlertsEvents later fills mTmpTable with alarm parameter rows, and
		/// GetInfo reads them.
		/// </summary>
		public ApPoDataSet()
		{
			AddColumn(ResultTable, "EventName", Type.GetType("System.String"));
			AddColumn(ResultTable, "Start", Type.GetType("System.String"));
			AddColumn(ResultTable, "LocationStart", Type.GetType("System.String"));
			AddColumn(ResultTable, "Stop", Type.GetType("System.String"));
			AddColumn(ResultTable, "LocationStop", Type.GetType("System.String"));
			AddColumn(ResultTable, "Other", Type.GetType("System.String"));

			((System.ComponentModel.ISupportInitialize)(mTmpTable)).BeginInit();
			mTmpTable.TableName = "TmpTable";

			DataSet.Tables.AddRange(new DataTable[] { mTmpTable });
			((System.ComponentModel.ISupportInitialize)(mTmpTable)).EndInit();

			// The palette must exist before GetRoutes runs. GetColor takes the row number modulo
			// mColors.Count, so an empty list would throw DivideByZeroException.
			SetupColors();
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		/// Paratry raportu
		/// </summary>
		public override IReportParameters Parameters
		{
			get
			{
				return mParam;
			}
			set
			{
				// A value that is not an ApPoParamsObj makes the cast throw InvalidCastException.
				// The stored object is a new ApPoParamsObj built from the given one.
				mParam = new ApPoParamsObj((ApPoParamsObj)value);
			}
		}

		/// <summary>
		/// Lista zdarzeń pojazu
		/// </summary>
		internal List<VehicleEvent> Events
		{
			get
			{
				// Returns the live list, not a copy, so callers see every change made by ReadData
				// and Recalculate.
				return mEvents;
			}
		}

		#endregion Properties

		#region Methods

		public override bool ReadData()
		{
			// Clearing first stops a repeated ReadData call from piling new events on top of the
			// previous run's events.
			mEvents.Clear();

			// The options are written to configuration under /Reports/AP_PO before any query runs,
			// so they are stored even when a later loader fails.
			AGS.Config.PutValue("/Reports/AP_PO/RouteLen", mParam.Len);
			AGS.Config.PutValue("/Reports/AP_PO/WidthAreas", mParam.WithAreas);
			AGS.Config.PutValue("/Reports/AP_PO/WidthAlarms", mParam.WithAlarms);
			AGS.Config.PutValue("/Reports/AP_PO/WidthFuel", mParam.WithFuel);
			AGS.Config.PutValue("/Reports/AP_PO/VisitedAreas", mParam.VisitedAreas);
			AGS.Config.PutValue("/Reports/AP_PO/OtherEvents", mParam.OtherEvents);
			// pobieranie kursów (pobiera również coordy z kursów)
			if (!GetRoutes())
			{
				return false;
			}

			// The order of the loaders matters. GetRoutes appends routes and stops in order, and
			// each later loader inserts into that sorted list. The VisitedAreas filter in
			// GetAreasEvents looks for routes and stops already in mEvents.
			if (mParam.WithFuel)
			{
				// pobranie zdarzeń paliwa
				if (!GetFuelEvents())
				{
					return false;
				}
			}

			// pobranie zdarzeń z przejazdu przez obszary
			if (mParam.WithAreas)
			{
				// With VisitedAreas set, area stays are kept only if a stop or route end falls
				// inside them, so this step must follow GetRoutes.
				if (!GetAreasEvents())
				{
					return false;
				}
			}

			// pobranie zdarzeń alarmów
			if (mParam.WithAlarms)
			{
				// Of the loaders, only this one reports a SQL error by returning false, which ends
				// ReadData before the GPS points are read.
				if (!GetAlertsEvents())
				{
					return false;
				}
			}

			if (mParam.OtherEvents)
			{
				if (!GetOtherEvents())
				{
					return false;
				}
			}

			// Must come after the alarm and other-event loaders, because its second pass copies
			// route points into the AlarmEvent and OtherEvent items already in mEvents.
			if (!GetGPSPoints()) return false;

			// RowsFetched serves as the loaders' progress counter. A leftover -1 is set to 0
			// before control passes to the base class.
			if (RowsFetched == -1)
				RowsFetched = 0;

			UseResultTable = true;

			// The base ReadData result becomes this method's result once the result table has been
			// switched on.
			return base.ReadData();
		}

		/// <summary>
		/// Odczytuje kursy pojazdu
		/// </summary>
		/// <returns></returns>
		private bool GetRoutes()
		{
			// RowsFetched restarts at 0 because it numbers the routes (RouteNumber = RowsFetched +
			// 1) and picks their colors.
			SqlStmt stmt = null;
			RowsFetched = 0;

			try
			{
				stmt = new SqlStmt(AGS.SqlConn);
				stmt.InitQuery();
				// TRouters keeps events of work aggregate @idWorkAgg that overlap the window
				// (start < @stop and stop > @start), so a route crossing a window edge is returned
				// whole. AvgSpeed is distance * 3600 / seconds: 12 distance units over 1800 s give
				// 24 per hour. The CASE yields NULL for a null distance or a non-positive
				// duration, which avoids dividing by zero.
				stmt.Append(" WITH TRouters AS ( ");
				stmt.Append("   SELECT ei.idEvent AS IdEvent, ei.start AS RouteStart, ei.stop AS RouteStop, ");
				stmt.Append("          ei.distance AS Distance, DATEDIFF(second, ei.start, ei.stop) AS RouteTime, ");
				stmt.Append("         (CASE WHEN (ei.start < ei.stop AND ei.distance IS NOT NULL) THEN ei.distance * 3600.0 / (DATEDIFF(second, ei.start, ei.stop)) ELSE NULL END) AS AvgSpeed, ");
				stmt.Append("          ei.maxSpeed AS MaxSpeed, ");
				stmt.Append("          el.latitudeStart AS LatitudeStart, el.longitudeStart AS LongitudeStart, ");
				stmt.Append("          el.latitudeStop AS LatitudeStop, el.longitudeStop AS LongitudeStop, ");
				stmt.Append("          el.locationStartTime AS LocStartTime, ");
				stmt.Append("          el.locationStopTime AS LocStopTime, ");
				stmt.Append("          en.note AS Note ");
				stmt.Append("     FROM EventConditions eic, Events ei ");
				stmt.Append("     LEFT OUTER JOIN EventsLocation el ON  (el.idEvent = ei.idEvent) ");
				stmt.Append("     LEFT OUTER JOIN EventsNote en ON  (en.idEvent = ei.idEvent) ");
				stmt.Append("    WHERE eic.idAggregateValue = @idWorkAgg  ");
				stmt.Append("      AND ei.idEventCOndition = eic.idEventCondition ");
				stmt.Append("      AND ei.idMeasureObject = @idMeasureObject ");
				stmt.Append("      AND ei.start < @stop ");
				stmt.Append("      AND ei.stop > @start ");
				stmt.Append(" ), ");
				// TWorkers holds the RFID card sessions of workers on this object, clipped to the
				// window. A session from 07:00 to 15:00 with a window of 08:00–12:00 becomes
				// 08:00–12:00.
				stmt.Append(" TWorkers AS ( ");
				stmt.Append("   SELECT (RTRIM(ps.name) + ' '+ RTRIM(ps.lastname)) AS WrkName, ");
				stmt.Append("          (CASE WHEN r.startTime < @start THEN @start ELSE r.startTime END) AS StartTime,  ");
				stmt.Append("          (CASE WHEN r.stopTime > @stop THEN @stop ELSE r.stopTime END) AS StopTime ");
				stmt.Append("     FROM ValuesRFID r, Parameters p, Workers w, Persons ps ");
				stmt.Append("    WHERE p.idParameter = r.idParameter ");
				stmt.Append("      AND w.idUser = r.idObject AND r.idTable = @idTable ");
				stmt.Append("      AND ps.idUser = w.idUser ");
				stmt.Append("      AND p.idMeasureObject = @idMeasureObject ");
				stmt.Append("      AND r.startTime < @stop ");
				stmt.Append("      AND r.stopTime > @start ");
				stmt.Append(" ) ");
				stmt.Append("   SELECT r.IdEvent, r.RouteStart, r.RouteStop, r.Distance, r.RouteTime, r.AvgSpeed, r.MaxSpeed, ");
				stmt.Append("          r.LatitudeStart, r.LongitudeStart, r.LatitudeStop, r.LongitudeStop, r.LocStartTime, r.LocStopTime, ");
				// Picks a worker whose clipped session overlaps the route. If several sessions
				// overlap, only one name is returned.
				stmt.Append("          (SELECT TOP 1 w.WrkName FROM TWorkers w WHERE w.StartTime < r.RouteStop AND w.StopTime > r.RouteStart) AS WrkName, ");
				stmt.Append("          r.Note ");
				stmt.Append("     FROM TRouters r ");

				// The distance filter is strict and is added only when Len > 0. It must stay
				// paired with the @Distance parameter added below; otherwise the query and its
				// parameters no longer match.
				if (mParam.Len > 0)
					stmt.Append("     WHERE r.Distance > @Distance ");

				stmt.Append(" ORDER BY r.RouteStart ");
				
				stmt.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
				stmt.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
				stmt.AddParameter("@idMeasureObject", SqlDbType.Int, mParam.MOID);
				stmt.AddParameter("@idWorkAgg", SqlDbType.Int, 1);
				stmt.AddParameter("@idTable", SqlDbType.SmallInt, (short)6); // Workers

				// Len is divided by 1000 before the comparison. For example, Len = 500 filters on
				// Distance > 0.5.
				if (mParam.Len > 0)
					stmt.AddParameter("@Distance", SqlDbType.Float, mParam.Len / 1000d);

				stmt.PrepareQuery();
				stmt.Execute();

				// Holds the previous route so that the stop between it and the current route can
				// be built.
				RouteEvent prevRoute = null;
				while (stmt.Read())
				{
					RouteEvent ev = new RouteEvent();
					ev.RouteNumber = RowsFetched + 1;
					ev.Start = stmt.GetDateTime(1);
					ev.Stop = stmt.GetDateTime(2);

					if (!stmt.IsNull(3))
						ev.RouteLen = stmt.GetFloat(3);
					// AvgSpeed is read only when MaxSpeed is present, and it is capped at
					// MaxSpeed: a computed 95 with a maximum of 90 is stored as 90. If MaxSpeed is
					// NULL, AvgSpeed stays unset.
					if (!stmt.IsNull(6))
					{
						ev.MaxSpeed = stmt.GetFloat(6);
						if (!stmt.IsNull(5))
						{
							ev.AvgSpeed = stmt.GetFloat(5);
							if (ev.AvgSpeed > ev.MaxSpeed)
								ev.AvgSpeed = ev.MaxSpeed;
						}
					}
					// The start point is created only when its latitude is present. If no location
					// time was stored, its time falls back to the route start.
					if (!stmt.IsNull(7))
					{
						ev.LocStart = new LocPoint();
						ev.LocStart.Latitude = stmt.GetDouble(7);
						ev.LocStart.Longitude = stmt.GetDouble(8);

                        if (!stmt.IsNull(11))
                            ev.LocStart.Time = stmt.GetDateTime(11);
                        else
                            ev.LocStart.Time = ev.Start;
					}
					// The stop point works the same way, falling back to the route stop time.
					if (!stmt.IsNull(9))
					{
						ev.LocStop = new LocPoint();
						ev.LocStop.Latitude = stmt.GetDouble(9);
						ev.LocStop.Longitude = stmt.GetDouble(10);
                        
                        if (!stmt.IsNull(12))
                            ev.LocStop.Time = stmt.GetDateTime(12);
                        else
                            ev.LocStop.Time = ev.Stop;
					}

					// Every route after the first is preceded by a StopEvent covering the gap from
					// the previous route's stop to this route's start. No stop is made before the
					// first route or after the last.
					if (prevRoute != null)
					{
						prevRoute.NextRoute = ev.Start;

						StopEvent sev = new StopEvent();
						sev.Start = prevRoute.Stop;
						sev.Stop = ev.Start;

						// The stop takes the previous route's end point only if that point's time
						// equals the route's stop time exactly. Failing that, it takes this
						// route's start point if its time equals the route start. Otherwise the
						// stop has no location. A point whose time was filled in by the fallback
						// above always matches.
						if(prevRoute.LocStop != null || ev.LocStart != null)
                        { 
                            if(prevRoute.LocStop != null && prevRoute.LocStop.Time == prevRoute.Stop)
							{
								sev.Location = new LocPoint();
								sev.Location.Latitude = prevRoute.LocStop.Latitude;
								sev.Location.Longitude = prevRoute.LocStop.Longitude;
								sev.Location.Time = prevRoute.Stop;
							}
                            else if(ev.LocStart != null && ev.LocStart.Time == ev.Start)
                            {
                                sev.Location = new LocPoint();
                                sev.Location.Latitude = ev.LocStart.Latitude;
								sev.Location.Longitude = ev.LocStart.Longitude;
								sev.Location.Time = ev.Start;
                            }
						}

						mEvents.Add(sev);
					}

					// The color index is the zero-based route count, taken before the increment
					// that also reports progress through Tick.
					ev.RouteColor = GetColor(RowsFetched);
					mEvents.Add(ev);
					prevRoute = ev;
					Tick(++RowsFetched);
				}

				stmt.Close();
			}
			catch (SqlException ex)
			{
				if (stmt != null) stmt.Close();
				Logs.Log(LogLevel.Error, ex);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
			}
			finally
			{
				if (stmt != null) stmt.Close();
			}
			return true;
		}

		/// <summary>
		/// Zwraca kolor na podstawie numeru zdarzenia
		/// </summary>
		/// <param name="n">Numer wiersza</param>
		private Color GetColor(int n)
		{
			// Wraps the index around the palette. With the 32 colors built by SetupColors, route
			// index 40 gets color 40 % 32 = 8.
			if (n >= mColors.Count)
				n = n % mColors.Count;

			return mColors[n];
		}

		/// <summary>
		/// Uzupe³nia punkty dla poszczególnych zdarzeñ
		/// </summary>
		/// <returns></returns>
		private bool GetGPSPoints()
		{
			// A single statement is reused for every route, with only @start and @stop changed
			// each time. Points are returned in time order and included at both bounds.
			SqlStmt stmt = null;

			try
			{
				stmt = new SqlStmt(AGS.SqlConn);
				stmt.Query = " SELECT time, latitude, longitude, speed FROM ValuesGPS" +
							 " WHERE idMeasureObject = @idMeasureObject" +
							 " AND time <= @stop AND time >= @start" +
							 " AND latitude <> 361 AND longitude <> 361" +
							 " ORDER BY time;";
				stmt.AddParameter("@start", SqlDbType.DateTime);
				stmt.AddParameter("@stop", SqlDbType.DateTime);
				stmt.AddParameter("@idMeasureObject", SqlDbType.Int, mParam.MOID);

				// Only route events are queried. RowsFetched keeps counting up from the loaders'
				// total for progress reporting.
				foreach (VehicleEvent ev in mEvents)
				{
					if (ev.Type == EventType.Route)
					{
						List<LocPoint> list = ((RouteEvent)ev).RoutePoints;

						stmt.SetValue("@start", ev.Start);
						stmt.SetValue("@stop", ev.Stop);
						stmt.Execute();

						while (stmt.Read())
						{
							LocPoint lp = new LocPoint();
							lp.Time = stmt.GetDateTime(0);
							lp.Latitude = stmt.GetDouble(1);
							lp.Longitude = stmt.GetDouble(2);
							if (!stmt.IsNull(3))
								lp.Speed = stmt.GetFloat(3);

							list.Add(lp);
						}
						// The reader is closed after each route so the same statement can run
						// again for the next route.
						stmt.CloseReader();
						Tick(++RowsFetched);
					}
				}

				stmt.Close();

				// Second pass: each alarm and user-defined event gets references to all route
				// points whose time lies within its [Start, Stop]. The same LocPoint objects are
				// shared with the routes. The cost grows with events times route points.
				foreach (VehicleEvent ev in mEvents)
				{
					List<LocPoint> eventRoutePoints = null;

					if (ev.Type == EventType.Alarm)
						eventRoutePoints = ((AlarmEvent)ev).RoutePoints;
					else if (ev.Type == EventType.Event)
						eventRoutePoints = ((OtherEvent)ev).RoutePoints;

					if (eventRoutePoints != null)
					{
						foreach (VehicleEvent rev in mEvents)
						{
							if (rev.Type == EventType.Route)
							{
								foreach (LocPoint lp in ((RouteEvent)rev).RoutePoints)
								{
									if (lp.Time >= ev.Start && lp.Time <= ev.Stop)
										eventRoutePoints.Add(lp);
								}
							}
						}
					}
				}

			}
			catch (SqlException ex)
			{
				if (stmt != null) stmt.Close();
				Logs.Log(LogLevel.Error, ex);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
			}
			finally
			{
				if (stmt != null) stmt.Close();
			}
			return true;
		}

		/// <summary>
		/// Loads accepted fuel changes that have a best description and overlap the window. The
		/// rfid CTE attaches the name of a worker whose card session contains the change start,
		/// using [startTime, stopTime).
		/// </summary>
		private bool GetFuelEvents()
		{
			SqlStmt stmt = null;
			try
			{
				stmt = new SqlStmt(AGS.SqlConn);
				stmt.InitQuery();
				stmt.Append(" WITH rfid AS (  ");
				stmt.Append("  SELECT a.startTime, a.stopTime, (RTRIM(c.name)+ ' ' + RTRIM(c.lastName)) AS WrkName, b.IdMeasureObject  ");
				stmt.Append("    FROM ValuesRFID a  ");
				stmt.Append("    JOIN Parameters b ON b.idParameter = a.idParameter ");
				stmt.Append("    LEFT JOIN Persons c ON c.idUser = a.idObject ");
				stmt.Append("   WHERE a.startTime < @stop  ");
				stmt.Append("     and a.stopTime > @start  ");
				stmt.Append("     and a.idTable = @idTable ");
				stmt.Append("     and b.IdMeasureObject = @idMeasureObject ");
				stmt.Append(" ) ");
				stmt.Append(" SELECT a.idFuelChange, a.idFuelAgregation, b.start, b.stop, b.changeVal, ");
				stmt.Append("        a.latitude, a.longitude, ");
				stmt.Append("        c.average AS levelStart, d.average AS levelStop, i.WrkName ");
				stmt.Append("   FROM FuelChanges a ");
				stmt.Append("   JOIN FuelChangeDesc b ON a.idFuelChange = b.idFuelChange AND b.best = 1  ");
				stmt.Append("   JOIN FuelLevels c ON c.idFuelLevel = a.idFuelLevelStart  ");
				stmt.Append("   JOIN FuelLevels d ON d.idFuelLevel = a.idFuelLevelStop  ");
				stmt.Append("   JOIN MeasureObjects e ON e.idMeasureObject = a.idMeasureObject  ");
				stmt.Append("   LEFT JOIN rfid i ON (i.idMeasureObject = a.idMeasureObject AND b.start >= i.startTime AND b.start < i.stopTime) ");
				stmt.Append("  WHERE a.accepted > 0 ");
				stmt.Append("    and a.idMeasureObject = @idMeasureObject ");
				stmt.Append("    and b.Start < @stop ");
				stmt.Append("    and b.Stop > @start ");
				stmt.Append("  ORDER BY b.start ");
				stmt.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
				stmt.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
				stmt.AddParameter("@idMeasureObject", SqlDbType.Int, mParam.MOID);
				stmt.AddParameter("@idTable", SqlDbType.SmallInt, (short)6); // Workers
				stmt.PrepareQuery();
				stmt.Execute();
				// Rows come ordered by start, so each insert position is at or after the previous
				// one. Carrying tmpIndex across rows lets InsertEvent resume its scan there
				// instead of at the list head.
				int tmpIndex = 0;
				while (stmt.Read())
				{
					FuelEvent ev = null;
					float val = stmt.GetFloat(4);
					// The sign of the change picks the type: 35.2 gives a FuelTankEvent, while -4
					// or 0 give a FuelLostEvent.
					if (val > 0)
					{
						ev = new FuelTankEvent();
					}
					else
					{
						ev = new FuelLostEvent();
					}
					ev.Start = stmt.GetDateTime(2);
					ev.Stop = stmt.GetDateTime(3);
					ev.Value = val;
					if (!stmt.IsNull(5))
					{
						ev.Location = new LocPoint();
						ev.Location.Time = ev.Start;
						ev.Location.Latitude = stmt.GetDouble(5);
						ev.Location.Longitude = stmt.GetDouble(6);
					}
					ev.LevelStart = stmt.GetFloat(7);
					ev.LevelStop = stmt.GetFloat(8);

					if (!stmt.IsNull(9))
						ev.Worker = stmt.GetString(9);

					Tick(++RowsFetched);
					InsertEvent(ev, ref tmpIndex);
				}
				stmt.Close();
			}
			catch (SqlException ex)
			{
				if (stmt != null) stmt.Close();
				Logs.Log(LogLevel.Error, ex);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
			}
			finally
			{
				if (stmt != null) stmt.Close();
			}

			return true;
		}

		/// <summary>
		/// Builds enter and leave events for areas from stays flagged in EventsAreas. Rows are
		/// ordered by area, then start time, so the stays of one area arrive in sequence.
		/// </summary>
		private bool GetAreasEvents()
		{
			SqlStmt stmt = null;
			try
			{
				stmt = new SqlStmt(AGS.SqlConn);
				stmt.InitQuery();
				stmt.Append(" SELECT a.idArea, RTRIM(a.name), ei.start, ei.stop, ");
				stmt.Append("        el.latitudeStart AS LatitudeStart, el.longitudeStart AS LongitudeStart, ");
				stmt.Append("        el.latitudeStop AS LatitudeStop, el.longitudeStop AS LongitudeStop ");
				stmt.Append("   FROM Events ei ");
				stmt.Append("   JOIN EventConditions eic ON (eic.idEventCondition = ei.idEventCondition) ");
				stmt.Append("   JOIN EventsLocation el ON (el.idEvent = ei.idEvent) ");
				stmt.Append("   JOIN EventsAreas ea ON (ea.idEvent = ei.idEvent) ");
				stmt.Append("   JOIN Areas a ON ea.idArea = a.idArea ");
				stmt.Append("  WHERE ei.start < @stop ");
				stmt.Append("    AND ei.stop > @start ");
				stmt.Append("    AND eic.idAggregateValue = @idAreaAgg ");
				stmt.Append("    AND ea.flag = 1 ");
				stmt.Append("    AND ei.idMeasureObject = @idMeasureObject ");
				stmt.Append("  ORDER BY a.idArea, ei.start ");
				stmt.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
				stmt.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
				stmt.AddParameter("@idMeasureObject", SqlDbType.Int, mParam.MOID);
				stmt.AddParameter("@idAreaAgg", SqlDbType.Int, 4);
				stmt.PrepareQuery();
				stmt.Execute();

				// currentArea starts at 0, so the first kept row always takes the new-area branch.
				// prevLeaveEvent holds the leave event that has not been inserted yet.
				int tmpIndex = 0;
				int currentArea = 0;
				LeaveArea prevLeaveEvent = null;
				EnterArea prevEvent = null;
				while (stmt.Read())
				{
					EnterArea ev = new EnterArea();
					ev.AreaId = stmt.GetInt32(0);
					ev.AreaName = stmt.GetString(1);
					ev.Start = stmt.GetDateTime(2);
					ev.Stop = stmt.GetDateTime(3);
					if (!stmt.IsNull(4))
					{
						ev.Location = new LocPoint();
						ev.Location.Time = ev.Start;
						ev.Location.Latitude = stmt.GetDouble(4);
						ev.Location.Longitude = stmt.GetDouble(5);
					}

					// With VisitedAreas set, a stay with no stop or route end inside it is skipped
					// completely. A skipped stay does not touch the pending leave, so merging only
					// links stays that were kept.
					if (!mParam.VisitedAreas || HeaveStop(ev))
					{
						// When a new area begins, the previous area's pending leave is flushed.
						// The cursor is then reset to 0, because this area's times start over from
						// the earliest moments.
						if (currentArea != ev.AreaId)
						{
							if (prevLeaveEvent != null && prevLeaveEvent.Start < mParam.DateStop)
								InsertEvent(prevLeaveEvent, ref tmpIndex);
							
							tmpIndex = 0;

							// An enter is inserted only if it is strictly after the window start.
							// A stay already running at DateStart therefore shows no entry.
							if (ev.Start > mParam.DateStart)
								InsertEvent(ev, ref tmpIndex);
							
							prevEvent = ev;
						}
						else if (prevLeaveEvent.Start != ev.Start)
						{
							// A stay of the same area that is not contiguous with the previous
							// one: the pending leave is inserted first, then the new entry.
							if (prevLeaveEvent.Start < mParam.DateStop)
								InsertEvent(prevLeaveEvent, ref tmpIndex);
							
							if (ev.Start > mParam.DateStart)
								InsertEvent(ev, ref tmpIndex);
							
							prevEvent = ev;
						}
						else
						{
							// A stay that starts exactly when the previous one ended is merged
							// into it by extending the entry already in the list. For example,
							// 10:00–10:20 and 10:20–10:45 become one entry at 10:00 and one leave
							// at 10:45.
							prevEvent.Stop = ev.Stop;
						}
						// Each kept row replaces the pending leave with one at its own stop time,
						// using the stop coordinates when present.
						prevLeaveEvent = new LeaveArea();
						prevLeaveEvent.AreaId = ev.AreaId;
						prevLeaveEvent.AreaName = ev.AreaName;
						prevLeaveEvent.Start = ev.Stop;
						if (!stmt.IsNull(6))
						{
							prevLeaveEvent.Location = new LocPoint();
							prevLeaveEvent.Location.Time = ev.Stop;
							prevLeaveEvent.Location.Latitude = stmt.GetDouble(6);
							prevLeaveEvent.Location.Longitude = stmt.GetDouble(7);
						}
						currentArea = ev.AreaId;
					}
				}
				// Flushes the last pending leave. Like every leave, it is inserted only if it
				// falls before DateStop.
				if (prevLeaveEvent != null && prevLeaveEvent.Start < mParam.DateStop)
					InsertEvent(prevLeaveEvent, ref tmpIndex);
				
				stmt.Close();
			}
			catch (SqlException ex)
			{
				if (stmt != null) stmt.Close();
				Logs.Log(LogLevel.Error, ex);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
			}
			finally
			{
				if (stmt != null) stmt.Close();
			}

			return true;
		}

		/// <summary>
		/// Sprawdza czy obiekt zatrzyma³ siê w ci¹gu przebywania w obszarze
		/// </summary>
		/// <param name="ea">obszar</param>
		/// <returns>true - zatrzyma³ siê w obszarze</returns>
		private bool HeaveStop(EnterArea ea)
		{
			// Returns true when any stop starts within [ea.Start, ea.Stop] or any route ends
			// within it, bounds included. A route ending at 10:05 counts for a stay from 10:00 to
			// 10:30. This is only meaningful once GetRoutes has filled mEvents.
			foreach (VehicleEvent ev in mEvents)
			{
				if (ev.Type == EventType.Stop)
				{
					if (ev.Start >= ea.Start && ev.Start <= ea.Stop)
						return true;
				}
				else if (ev.Type == EventType.Route)
				{
					if (ev.Stop >= ea.Start && ev.Stop <= ea.Stop)
						return true;
				}
			}
			return false;
		}

		private bool GetAlertsEvents()
		{
			// mTmpTable is emptied so that GetInfo only sees parameter rows of the alarms loaded
			// in this run.
			mTmpTable.Clear();
			SqlStmt stmt = null;
			try
			{
				stmt = new SqlStmt(AGS.SqlConn);
				stmt.InitQuery();
				// Selects alarms whose start lies strictly inside the window and that either end
				// after the window start or are still open (StopTime NULL).
				stmt.Append("SELECT a.idAlarm, d.idAlarmType, a.StartTime, a.StopTime, a.DetectTime, ");
				stmt.Append("       l.latStart, l.lonStart, l.latStop, l.lonStop, RTRIM(t.name) AS AlarmName, ");
				stmt.Append("       d.params AS AlarmParams, t.typeGroup ");
				stmt.Append("  FROM Alarms a ");
				stmt.Append("  JOIN AlarmDefinitions d ON (d.idAlarmDef = a.idAlarmDef) ");
				stmt.Append("  JOIN AlarmTypes t ON (t.idAlarmType = d.idAlarmType) ");
				stmt.Append("  LEFT JOIN AlarmLocation l ON (l.idAlarm = a.idAlarm) ");
				stmt.Append(" WHERE a.idMeasureObject = @idMeasureObject ");
				stmt.Append("   AND (a.StartTime < @stop AND a.StartTime > @start) ");
				stmt.Append("   AND (a.StopTime > @start OR a.StopTime IS NULL) ");
				stmt.Append(" ORDER BY a.StartTime ");
				stmt.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
				stmt.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
				stmt.AddParameter("@idMeasureObject", SqlDbType.Int, mParam.MOID);

				stmt.PrepareQuery();
				stmt.Execute();
				// All alarms are read into a local list and the first statement is closed before
				// the parameter query runs for each alarm.
				List<AlarmEvent> list = new List<AlarmEvent>();
				while (stmt.Read())
				{
					AlarmEvent ev = new AlarmEvent();
					ev.AlarmId = stmt.GetInt32(0);
					if (!stmt.IsNull(1))
						ev.AlarmType = stmt.GetInt32(1);
					ev.Start = stmt.GetDateTime(2);
					// An open alarm keeps its default Stop, and that value also becomes the time
					// of any stop location.
					if (!stmt.IsNull(3))
						ev.Stop = stmt.GetDateTime(3);
					
					ev.DetectTime = stmt.GetDateTime(4);
					if (!stmt.IsNull(5))
					{
						ev.LocStart = new LocPoint();
						ev.LocStart.Time = ev.Start;
						ev.LocStart.Latitude = stmt.GetDouble(5);
						ev.LocStart.Longitude = stmt.GetDouble(6);
					}
					if (!stmt.IsNull(7))
					{
						ev.LocStop = new LocPoint();
						ev.LocStop.Time = ev.Stop;
						ev.LocStop.Latitude = stmt.GetDouble(7);
						ev.LocStop.Longitude = stmt.GetDouble(8);
					}
					
					ev.AlarmName = stmt.GetString(9);
					
					if (!stmt.IsNull(10))
						ev.Params = stmt.GetString(10);
					if (!stmt.IsNull(11))
						ev.TypeGroup = stmt.GetInt8(11);
					list.Add(ev);
				}
				stmt.Close();

				// One prepared statement is run once per alarm with only @idAlarm changed.
				stmt = new SqlStmt(AGS.SqlConn);
				stmt.InitQuery();
				stmt.Append(" SELECT a.idAlarm, a.idParameter, a.value, RTRIM(p.Name) AS Name, p.idParamType ");
				stmt.Append("   FROM AlarmParameters a ");
				stmt.Append("   LEFT OUTER JOIN Parameters p ON a.idParameter = p.idParameter ");
				stmt.Append("  WHERE a.idAlarm = @idAlarm ");
				stmt.AddParameter("@idAlarm", SqlDbType.Int);

				stmt.PrepareQuery();
				int tmpIndex = 0;
				foreach (AlarmEvent ev in list)
				{
					stmt.SetValue("@idAlarm", ev.AlarmId);
					// Load adds this alarm's parameter rows to mTmpTable, so the table builds up
					// the rows of every alarm. GetInfo picks out the rows by idAlarm, so the
					// description must be built after this load.
					mTmpTable.Load(stmt.Execute(CommandBehavior.Default));

					ev.Desc = GetInfo(ev.AlarmId, ev.AlarmType, ev.TypeGroup, ev.Params);
					InsertEvent(ev, ref tmpIndex);
				}
				stmt.Close();
			}
			catch (SqlException ex)
			{
				if (stmt != null) stmt.Close();
				Logs.Log(LogLevel.Error, ex);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
				return false;
			}
			finally
			{
				if (stmt != null) stmt.Close();
			}
			return true;
		}


		/// <summary>
		/// Loads events of user-defined aggregations that overlap the window. Rows are ordered by
		/// aggregation, then start time, and contiguous runs are merged as in GetAreasEvents.
		/// </summary>
		private bool GetOtherEvents()
		{
			SqlStmt stmt = null;
			try
			{
				stmt = new SqlStmt(AGS.SqlConn);
				stmt.InitQuery();
				stmt.Append(" SELECT eic.idAggregateValue, RTRIM(ag.name), ei.start, ei.stop, ");
				stmt.Append("        el.latitudeStart AS LatitudeStart, el.longitudeStart AS LongitudeStart, ");
				stmt.Append("        el.latitudeStop AS LatitudeStop, el.longitudeStop AS LongitudeStop ");
				stmt.Append("   FROM Events ei ");
				stmt.Append("   JOIN EventConditions eic ON (eic.idEventCondition = ei.idEventCondition) ");
				stmt.Append("   JOIN EventsLocation el ON (el.idEvent = ei.idEvent) ");
				stmt.Append("   JOIN AggregationValues ag ON (ag.idAggregateValue = eic.idAggregateValue) ");
				stmt.Append("  WHERE ei.start < @stop ");
				stmt.Append("    AND ei.stop > @start ");
				stmt.Append("    AND ei.idMeasureObject = @idMeasureObject ");
				stmt.Append("    AND ag.isUserDefined = 1 ");
				stmt.Append("  ORDER BY eic.idAggregateValue, ei.start ");

				stmt.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
				stmt.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
				stmt.AddParameter("@idMeasureObject", SqlDbType.Int, mParam.MOID);

				stmt.PrepareQuery();
				stmt.Execute();
				int tmpIndex = 0;
				int currentEvent = 0;
				OtherEvent prevEvent = null;
				while (stmt.Read())
				{
					OtherEvent ev = new OtherEvent();
					ev.EventId = stmt.GetInt32(0);
					ev.EventName = stmt.GetString(1);
					ev.Start = stmt.GetDateTime(2);
					ev.Stop = stmt.GetDateTime(3);
					if (!stmt.IsNull(4))
					{
						ev.LocStart = new LocPoint();
						ev.LocStart.Time = ev.Start;
						ev.LocStart.Latitude = stmt.GetDouble(4);
						ev.LocStart.Longitude = stmt.GetDouble(5);
					}
					if (!stmt.IsNull(6))
					{
						ev.LocStop = new LocPoint();
						ev.LocStop.Time = ev.Stop;
						ev.LocStop.Latitude = stmt.GetDouble(6);
						ev.LocStop.Longitude = stmt.GetDouble(7);
					}

					// The first event of an aggregation restarts the cursor at 0 and is kept if it
					// ends after the window start, so an event in progress at DateStart is listed.
					if (currentEvent != ev.EventId)
					{
						tmpIndex = 0;

						if (ev.Stop > mParam.DateStart)
							InsertEvent(ev, ref tmpIndex);
						
						prevEvent = ev;
					}
					else if (prevEvent.Stop != ev.Start)
					{
						// A later, non-contiguous event of the same aggregation is kept only if it
						// starts after the window start.
						if (ev.Start > mParam.DateStart)
							InsertEvent(ev, ref tmpIndex);
						
						prevEvent = ev;
					}
					else
					{
						// An event that starts exactly when the previous one ended extends that
						// event in place. For example, 08:00–08:30 and 08:30–09:00 become
						// 08:00–09:00.
						prevEvent.Stop = ev.Stop;
					}
					currentEvent = ev.EventId;
				}

				stmt.Close();
			}
			catch (SqlException ex)
			{
				if (stmt != null) stmt.Close();
				Logs.Log(LogLevel.Error, ex);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
			}
			finally
			{
				if (stmt != null) stmt.Close();
			}

			return true;
		}

		/// <summary>
		/// Zwraca info dla danego alarmu
		/// </summary>
		/// <param name="idAlarm">id Alarmu</param>
		/// <param name="alarmType">typ alarmu</param>
		/// <param name="typeGroup">grupa typu</param>
		private string GetInfo(int idAlarm, int alarmType, byte typeGroup, string alarmParams)
		{
			// In the first group, optional text from the XML parameters comes first. Each
			// parameter row of this alarm then adds "Name: value; " and the trailing separator is
			// trimmed. A row named A with value 3 and a row named B of an impulse type with value
			// 1 give "A: 3; B: Wł".
			if (typeGroup >= 2 || alarmType == 2 || alarmType == 3 || alarmType == 5 || alarmType == 7 || alarmType == 8 || alarmType == 10
				|| alarmType == 15 || alarmType == 17 || alarmType == 18 || alarmType == 19 || alarmType == 22)
			{
				StringBuilder strb = new StringBuilder();

				if (alarmType == 10 || alarmType == 18)
				{
					string desc = GetFromAlarmParams("desc", alarmParams);
					if (!string.IsNullOrEmpty(desc))
						strb.AppendFormat("{0}\n", desc);
				}

				if (alarmType == 22)
				{
					string max = GetFromAlarmParams("max_over", alarmParams);
					if (!string.IsNullOrEmpty(max))
						strb.AppendFormat("Próg: {0} km/h\n", max);
				}

				foreach (DataRow row in mTmpTable.Rows)
				{
					// The unboxing casts require idAlarm and idParamType to be int and value to be
					// decimal. Any other column type throws InvalidCastException.
					if (idAlarm == (int)row["idAlarm"])
					{
						if ((row["Name"] != DBNull.Value))
							strb.AppendFormat("{0}: {1}; ", row["Name"], FormatValue((decimal)row["value"], (ParamTypes)(int)row["idParamType"]));
						else
						{
							// A row with no matching Parameters entry is labelled only for types
							// 10, 18 and 22. For the other types it adds nothing.
							if (alarmType == 10)
								strb.AppendFormat("{0}: {1:F0}; ", LC.Localizer["AlarmMod.DistCounter"], (decimal)row["value"]);
							else if (alarmType == 18)
								strb.AppendFormat("{0}: {1:F0}; ", LC.Localizer["AlarmMod.MhCounter"], (decimal)row["value"]);
							else if (alarmType == 22)
								strb.AppendFormat("{0}: {1:F0}; ", LC.Localizer["AlarmMod.SpeedLimit"], (decimal)row["value"]);
						}
					}
				}
				return strb.ToString().TrimEnd(';', ' ');
			}
			else if (alarmType == 11 || alarmType == 9)
			{
				// For these types, the first parameter row of the alarm holds an area id.
				// Convert.ToInt32 rounds the decimal value, so 12.0 becomes 12. The id is looked
				// up in the area cache with CacheRefreshType.Never.
				foreach (DataRow row in mTmpTable.Rows)
				{
					if (idAlarm == (int)row["idAlarm"])
					{
						int tmpI = Convert.ToInt32((decimal)row["value"]);

						Torlafen.Kernel.AreaCache tmpCache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.Areas, CacheRefreshType.Never) as Torlafen.Kernel.AreaCache;
						if (tmpCache == null)
							return "";

						Torlafen.Kernel.AreaObj tmpArea = tmpCache.TryGetItem(tmpI);
						if (tmpArea == null)
							return "";

						return string.Format("Obszar: {0}", tmpArea.Name);
					}
				}
				return "";
			}
			else
			{
				return "";
			}
		}

		/// <summary>
		/// Parses the parameter XML and returns the Value of the first /Param node whose Key
		/// matches, or "" if none matches. Any exception is logged and also yields "". Since a node
		/// without a Key attribute throws, that ends the whole lookup.
		/// </summary>
		private string GetFromAlarmParams(string what, string from)
		{
			try
			{
				XMLDocSupport doc = new XMLDocSupport("Params");
				doc.LoadXML(from);

				foreach (XmlNode node in doc.SelectNodes("/Param"))
				{
					if (node.Attributes["Key"].Value == what)
						return node.Attributes["Value"].Value;
				}

				return "";
			}
			catch (Exception ex)
			{
				Logs.Log(LogLevel.Error, ex);
				return "";
			}
		}

		private string FormatValue(decimal val, ParamTypes pt)
		{
			// Counters are shown with one decimal: 1234.56 gives "1234.6" in the current culture's
			// format. Impulse types show Wł only for exactly 1 and Wył for anything else. All
			// other types are rounded to whole numbers: 7.6 gives "8".
			switch (pt)
			{
				case ParamTypes.DistanceCounter:
				case ParamTypes.TimeCounterSec:
				case ParamTypes.FuelCounter:
				case ParamTypes.FuelAvgCounter:
				case ParamTypes.FuelSinceStartCounter:
				case ParamTypes.ExtReader_TimeCounterSec:
				case ParamTypes.ExtReader_0_1h_TimeCounterSec:
				case ParamTypes.ExtReader_10h_TimeCounterSec:
				case ParamTypes.ExtReader_100h_TimeCounterSec:
				case ParamTypes.ExtReader_1000h_TimeCounterSec:
				case ParamTypes.ExtReader_DistanceCounter:
				case ParamTypes.ExtReader_DistanceCounter_Km:
				case ParamTypes.ExtReader_DistanceCounter_100Met:
				case ParamTypes.ExtReader_DistanceCounter_1000Met:
				case ParamTypes.ExtReader_DistanceCounter_10000Met:
					return val.ToString("F1");

				case ParamTypes.Impuls:
				case ParamTypes.ExtImpuls:
				case ParamTypes.WirelessImpuls:
				case ParamTypes.WirelessMultipleImpuls:
					if (val == 1)
						return "Wł";
					else
						return "Wył";

				default:
					return val.ToString("F0");
			}
		}

		/// <summary>
		/// Dodaje zdarzenie do tablicy asocjacyjnej zdarzeñ sortuj¹c je <b>wed³ug czasu</b>
		/// </summary>
		/// <returns></returns>
		private void InsertEvent(VehicleEvent ev, ref int n)
		{
			// Scans from the cursor n for the first event with Start >= ev.Start and inserts ev
			// before it, so ev comes ahead of events with an equal start, and n moves to that
			// index. For example, with starts 08:00, 09:00, 10:00 and n = 0, an event at 09:30
			// goes to index 2. A following 09:45 is scanned from index 2 and lands at index 3.
			// Calls that share a cursor must come in non-decreasing start order; if nothing later
			// is found, ev is appended and n stays as it was.
			for (int i = n; i < mEvents.Count; i++)
			{
				if (mEvents[i].Start >= ev.Start)
				{
					n = i;
					mEvents.Insert(i, ev);
					return;
				}
			}
			mEvents.Add(ev);
		}

		/// <summary>
		/// The first pass collects the correct locations in a fixed order, and the second pass
		/// hands out desc[i] in that same order. Both switches must keep identical cases,
		/// conditions and order, or descriptions shift onto the wrong points.
		/// </summary>
		public override bool Recalculate()
		{
			List<PositionPoint> list = new List<PositionPoint>();
			bool showCoords = AGS.Config.GetValue("/Reports/RSLOT_PO/ShowCoords", false);
			foreach (VehicleEvent ev in mEvents)
			{
				switch (ev.Type)
				{
					case EventType.Route:
						RouteEvent rev = ev as RouteEvent;
						if (rev.LocStart != null && rev.LocStart.IsCorrect)
							list.Add(rev.LocStart);
						if (rev.LocStop != null && rev.LocStop.IsCorrect)
							list.Add(rev.LocStop);
						break;
					case EventType.Stop:
						StopEvent sev = ev as StopEvent;
						if (sev.Location != null && sev.Location.IsCorrect)
							list.Add(sev.Location);
						break;
					case EventType.FuelTank:
					case EventType.FuelLost:
						FuelEvent fev = ev as FuelEvent;
						if (fev.Location != null && fev.Location.IsCorrect)
							list.Add(fev.Location);
						break;
					case EventType.Alarm:
						AlarmEvent aev = ev as AlarmEvent;
						if (aev.LocStart != null && aev.LocStart.IsCorrect)
							list.Add(aev.LocStart);
						if (aev.LocStop != null && aev.LocStop.IsCorrect)
							list.Add(aev.LocStop);
						break;
					case EventType.AreaEnter:
						EnterArea enter = ev as EnterArea;
						if (enter.Location != null && enter.Location.IsCorrect)
							list.Add(enter.Location);
						break;
					case EventType.AreaLeave:
						LeaveArea leave = ev as LeaveArea;
						if (leave.Location != null && leave.Location.IsCorrect)
							list.Add(leave.Location);
						break;
					case EventType.Event:
						OtherEvent oev = ev as OtherEvent;
						if (oev.LocStart != null && oev.LocStart.IsCorrect)
							list.Add(oev.LocStart);
						if (oev.LocStop != null && oev.LocStop.IsCorrect)
							list.Add(oev.LocStop);
						break;
				}
			}

			// Without the maps module or with no correct location, descriptions stay as they are,
			// but Prepare still runs for every event.
			if (AGS.IsMapsModuleLoaded && list.Count > 0)
			{
				List<PointDescription> desc = ((IMapDataService)ModInfo.GetMapDataSource()).Degeocode(list, null);
				if (desc != null)
				{
					int i = 0;
					foreach (VehicleEvent ev in mEvents)
					{
						switch (ev.Type)
						{
							case EventType.Route:
								RouteEvent rev = ev as RouteEvent;
								if (rev.LocStart != null && rev.LocStart.IsCorrect)
								{
									// If the returned list is shorter than the request, the
									// remaining points get a null description instead of an index
									// error.
									rev.LocStart.Description = i < desc.Count ? desc[i] : null;
									i++;
								}
								if (rev.LocStop != null && rev.LocStop.IsCorrect)
								{
									rev.LocStop.Description = i < desc.Count ? desc[i] : null;
									i++;
								}
								break;
							case EventType.Stop:
								StopEvent sev = ev as StopEvent;
								if (sev.Location != null && sev.Location.IsCorrect)
								{
									sev.Location.Description = i < desc.Count ? desc[i] : null;
									i++;
								}
								break;
							case EventType.FuelTank:
							case EventType.FuelLost:
								FuelEvent fev = ev as FuelEvent;
								if (fev.Location != null && fev.Location.IsCorrect)
								{
									fev.Location.Description = i < desc.Count ? desc[i] : null;
									i++;
								}
								break;
							case EventType.Alarm:
								AlarmEvent aev = ev as AlarmEvent;
								if (aev.LocStart != null && aev.LocStart.IsCorrect)
								{
									aev.LocStart.Description = i < desc.Count ? desc[i] : null;
									i++;
								}
								if (aev.LocStop != null && aev.LocStop.IsCorrect)
								{
									aev.LocStop.Description = i < desc.Count ? desc[i] : null;
									i++;
								}
								break;
							case EventType.AreaEnter:
								EnterArea enter = ev as EnterArea;
								if (enter.Location != null && enter.Location.IsCorrect)
								{
									enter.Location.Description = i < desc.Count ? desc[i] : null;
									i++;
								}
								break;
							case EventType.AreaLeave:
								LeaveArea leave = ev as LeaveArea;
								if (leave.Location != null && leave.Location.IsCorrect)
								{
									leave.Location.Description = i < desc.Count ? desc[i] : null;
									i++;
								}
								break;
							case EventType.Event:
								OtherEvent oev = ev as OtherEvent;
								if (oev.LocStart != null && oev.LocStart.IsCorrect)
								{
									oev.LocStart.Description = i < desc.Count ? desc[i] : null;
									i++;
								}
								if (oev.LocStop != null && oev.LocStop.IsCorrect)
								{
									oev.LocStop.Description = i < desc.Count ? desc[i] : null;
									i++;
								}
								break;
						}
					}
				}
			}
			// Prepare runs after the descriptions are written, so each event sees its final
			// location text.
			foreach (VehicleEvent ev in mEvents)
			{
				ev.Prepare();
			}
			return true;
		}
		#endregion Methods


		/// <summary>
		/// Builds 32 colors with intensity 127 + 32 * i, giving 127, 159, 191, 223 and 255. Red
		/// uses only the first three steps, yellow the first four, and gray runs from 63 to 191.
		/// Hues are interleaved by step, so consecutive routes change hue: red, green, blue, gray,
		/// yellow, magenta, cyan at 127, then the next step. A second call would append duplicates.
		/// </summary>
		private void SetupColors()
		{
			for (int i = 0; i < 5; ++i)
			{
				if (i < 3)
				{
					mColors.Add(Color.FromArgb(127 + i * 32, 0, 0));
				}

				mColors.Add(Color.FromArgb(0, 127 + i * 32, 0));
				mColors.Add(Color.FromArgb(0, 0, 127 + i * 32));
				mColors.Add(Color.FromArgb(63 + i * 32, 63 + i * 32, 63 + i * 32));
				if (i < 4)
					mColors.Add(Color.FromArgb(127 + i * 32, 127 + i * 32, 0));
				mColors.Add(Color.FromArgb(127 + i * 32, 0, 127 + i * 32));
				mColors.Add(Color.FromArgb(0, 127 + i * 32, 127 + i * 32));
			}
		}
		#region Private Members
		/// <summary>
		/// Set only through the Parameters setter, and read by every loader.
		/// </summary>
		private ApPoParamsObj mParam;
		private List<Color> mColors = new List<Color>();
		/// <summary>
		/// The single time-ordered event list shared by all loaders, HeaveStop, GetGPSPoints and
		/// Recalculate.
		/// </summary>
		private List<VehicleEvent> mEvents = new List<VehicleEvent>();

		/// <summary>
		/// Holds the parameter rows of every alarm loaded in the current run. GetInfo filters them
		/// by idAlarm.
		/// </summary>
		private DataTable mTmpTable = new DataTable();
		#endregion Private Members
	}
}
