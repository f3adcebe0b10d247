/*
 * Builds a report of planned route visits for one measure object over a date range, comparing
 * planned, declared and observed arrival, departure and stop times per route point. ReadData fills
 * the shared mRoutes list in stages: ReadRoutePlanners loads schedules with their points and
 * recorded itineraries, ReadContractorData attaches contractor events and delivery documents
 * (creating unplanned points where needed), and ReadAreasCE derives in-area itineraries and stops
 * from area and moving events. Recalculate later flattens mRoutes into one ResultTable row per
 * point without touching the database. Each stage returns false on a SqlException after logging
 * and showing a message, which stops the remaining stages.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows.Forms;
using FentaTo.Log;
using Torlafen.Kernel;
using Torlafen.DBTools;
using Torlafen.LangTools;
using Torlafen.Reports;
using Torlafen.DataTypes;

namespace Torlafen.RoutePlanning
{
	public class RsrpPoDataSet : ReportDataSet
	{
		public RsrpPoDataSet()
		{
			// Column names here are the keys Recalculate writes into, so renaming a column means
			// changing both places.
			AddColumn(ResultTable, "Name", Type.GetType("System.String"));
			AddColumn(ResultTable, "City", Type.GetType("System.String"));
			AddColumn(ResultTable, "PlanVisitTime", Type.GetType("System.DateTime"));
			AddColumn(ResultTable, "DeclareArriveTime", Type.GetType("System.DateTime"));
			AddColumn(ResultTable, "DeclareDepartTime", Type.GetType("System.DateTime"));
			AddColumn(ResultTable, "ArriveTime", Type.GetType("System.DateTime"));
			AddColumn(ResultTable, "DepartTime", Type.GetType("System.DateTime"));
			AddColumn(ResultTable, "StopTime", Type.GetType("System.Int32"));
			AddColumn(ResultTable, "Value", Type.GetType("System.Double"));
			AddColumn(ResultTable, "idArea", Type.GetType("System.Int32"));
			AddColumn(ResultTable, "OtherInfo", Type.GetType("System.String"));
			AddColumn(ResultTable, "idRoutePlannerPoint", Type.GetType("System.Int32"));
			AddColumn(ResultTable, "ItemsSumPrivibex", Type.GetType("System.String"));
		}

		private RsrpPoParamsObj mParam;
		public override IReportParameters Parameters
		{
			get { return mParam; }
			// The value is cast to RsrpPoParamsObj and wrapped in a new instance built from it;
			// passing any other IReportParameters type throws InvalidCastException.
			set { mParam = new RsrpPoParamsObj((RsrpPoParamsObj)value); }
		}

		/// <summary>
		/// Schedules loaded by ReadData in start-time order; every later read step adds points,
		/// itineraries, events and documents to these same objects, and Recalculate only reads
		/// them.
		/// </summary>
		private List<RoutePlannerShedule> mRoutes = new List<RoutePlannerShedule>();
		/// <summary>
		/// Cleared and refilled on each Recalculate, then written as text to the last result row.
		/// </summary>
		private PrivibexItemsCount mPrivibexItemsCount = new PrivibexItemsCount();

		public override bool ReadData()
		{
			// Resetting here keeps a repeated ReadData from duplicating schedules; RowsFetched
			// then accumulates across all stages for the Tick progress calls.
			RowsFetched = 0;
			mRoutes.Clear();
			ResultTable.Rows.Clear();

			//словарь с предельной длиной значение Тесла-предметов 
			if (!PrivibexItemsCount.LoadDictionary())
				return false;

			//получить данные о маршрутах (РП), посещениях, исполнениях маршрутов, стоянках (итерациях)
			if (!ReadRoutePlanners())
				return false;

			//получить данные о событиях оборудования в магазине во время посещений в маршруте
			if (!ReadContractorData())
				return false;

			//получить данные о нахождении в магазине на протяжении маршрута
			if (!ReadAreasCE())
				return false;

			// Reached only when every stage succeeded. The order matters: ReadContractorData and
			// ReadAreasCE look up and extend the points that ReadRoutePlanners created.
			return base.ReadData();
		}

		/// <summary>
		/// Runs three prepared queries: schedules in the half-open range [DateStart, DateStop),
		/// then each schedule's planned points, then the recorded itineraries attached to those
		/// points.
		/// </summary>
		private bool ReadRoutePlanners()
		{
			SqlStmt stmt = null;
			try
			{
				stmt = new SqlStmt(AGS.SqlConn);
				stmt.InitQuery();
				stmt.Append(" SELECT rps.idRoutePlannersSchedule, rps.idRoutePlanner, rps.startTime, rps.stopTime ");
				stmt.Append("   FROM RoutePlannersSchedule rps ");
				stmt.Append("  WHERE rps.idMO =  @idMeasureObject ");
				stmt.Append("    AND rps.startTime >= @start ");
				stmt.Append("    AND rps.startTime < @stop ");
				stmt.Append("  ORDER BY rps.startTime ");
				stmt.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
				stmt.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
				stmt.AddParameter("@idMeasureObject", SqlDbType.Int, mParam.MOID);
				stmt.PrepareQuery();
				stmt.Execute();

				while (stmt.Read())
				{
					RoutePlannerShedule rp = new RoutePlannerShedule();
					rp.IdRoutePlannerShedule = stmt.GetInt32(0);
					rp.IdRoutePlanner = stmt.GetInt32(1);
					rp.StartTime = stmt.GetDateTime(2);
					rp.StopTime = stmt.GetDateTime(3);
					mRoutes.Add(rp);
					RowsFetched++;
				}
				stmt.Close();
				Tick(RowsFetched);

				// Points come from the schedule's route planner joined to contractors through the
				// point's area, ordered by pointOrder; each returned row becomes its own point
				// object.
				stmt = new SqlStmt(AGS.SqlConn);
				stmt.InitQuery();
				stmt.Append("SELECT rp.idRoutePlannerPoint, rp.startTime, rp.idArea, c.idContractor, RTRIM(c.nameP1), RTRIM(c.nameP2), RTRIM(c.city) ");
				stmt.Append("  FROM RoutePlannerPoints rp ");
				stmt.Append("  JOIN RelContractors rc ON (rc.idArea = rp.idArea) ");
				stmt.Append("  JOIN Contractors c ON (c.idContractor = rc.idContractor) ");
				stmt.Append(" WHERE rp.idRoutePlanner = @idRoute ");
				stmt.Append(" ORDER BY rp.pointOrder ");
				stmt.AddParameter("@idRoute", SqlDbType.Int);
				stmt.PrepareQuery();
				foreach(RoutePlannerShedule rps in mRoutes)
				{
					stmt.SetValue(0, rps.IdRoutePlanner);
					stmt.Execute();
					while(stmt.Read())
					{
						RoutePlannerPoint rpp = new RoutePlannerPoint();
						rpp.IdRoutePlannerPoint = stmt.GetInt32(0);
						// The stored start time is a seconds offset from the schedule start: a
						// schedule at 08:00 with offset 5400 gives a planned time of 09:30. When
						// it is null, PlanedTime is left unset.
						if(!stmt.IsNull(1))
							rpp.PlanedTime = rps.StartTime.AddSeconds(stmt.GetInt32(1));
						rpp.IdArea = stmt.GetInt32(2);
						rpp.Contractor.IdContractor = stmt.GetInt32(3);
						rpp.Contractor.ContrName  = stmt.GetString(4, "");
						rpp.Contractor.ContrShortName  = stmt.GetString(5, "");
						rpp.Contractor.ContrCity  = stmt.GetString(6, "");
						rps.Points.Add(rpp);
						RowsFetched++;
					}
					stmt.CloseReader();
				}
				stmt.Close();
				Tick(RowsFetched);

				stmt = new SqlStmt(AGS.SqlConn);
				stmt.InitQuery();
				stmt.Append("SELECT rpi.idRoutePlannerExecution, rpi.idRoutePlannerPoint, rpi.itineraryNo, rpi.arriveTime, rpi.departTime, rpi.stopTime ");
				stmt.Append("  FROM RoutePlannerExecutions rpe ");
				stmt.Append("  JOIN RoutePlannerItinerary rpi ON (rpi.idRoutePlannerExecution = rpe.idRoutePlannerExecution) ");
				stmt.Append(" WHERE rpe.idRoutePlannersSchedule = @idSchedule ");
				stmt.Append("   AND rpi.arriveTime >= @start ");
				stmt.Append("   AND rpi.arriveTime < @stop ");
				stmt.Append(" ORDER BY rpi.idRoutePlannerPoint, rpi.itineraryNo ");
				stmt.AddParameter("@idSchedule", SqlDbType.Int);
				stmt.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
				stmt.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
				stmt.PrepareQuery();
				foreach (RoutePlannerShedule rps in mRoutes)
				{
					stmt.SetValue(0, rps.IdRoutePlannerShedule);
					stmt.Execute();
					RoutePlannerPoint point = null;
					while (stmt.Read())
					{
						// Rows are ordered by point id, so the cached point is reused until the id
						// changes, and GetPoint runs once per point rather than once per row.
						int id = stmt.GetInt32(1);
						if (point == null || point.IdRoutePlannerPoint != id)
							point = rps.GetPoint(id);
						RoutePlannerItinerary plst = new RoutePlannerItinerary();
						plst.IdRoutePlannerExecution = stmt.GetInt32(0);
						plst.ItineraryNo = stmt.GetInt32(2);
						// Missing arrival and departure become DateTime.MinValue and MaxValue, and
						// a missing stop time becomes 0.
						plst.ArriveTime = stmt.GetDateTime(3, DateTime.MinValue);
						plst.DepartTime = stmt.GetDateTime(4, DateTime.MaxValue);
						plst.StopTime = stmt.GetInt32(5, 0);
						if(point != null)
							point.Itinerary.Add(plst);
						// Rows whose point id is not among the schedule's points are still counted
						// here but are not stored.
						RowsFetched++;
					}
					stmt.CloseReader();
				}
				stmt.Close();
				Tick(RowsFetched);
			}
			catch (SqlException ex)
			{
				// Only SqlException is handled here; any other exception passes through the
				// finally block to the caller.
				if (stmt != null)
					stmt.Close();
				Logs.Log(Logs.LogLevel.Error, ex);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + ex.Message,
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

		/// <summary>
		/// Loads contractor events for each schedule and attaches each one to a planned point or to
		/// a newly created unplanned point, then loads delivery documents for every point.
		/// </summary>
		private bool ReadContractorData()
		{
			SqlStmt stmt = null;
			try
			{
				stmt = new SqlStmt(AGS.SqlConn);
				stmt.InitQuery();
				stmt.Append("SELECT ce.idContractorEvent, ce.idRoutePlannerPoint, ce.start, ce.stop, RTRIM(ce.description), ");
				stmt.Append("       rc.idArea, c.idContractor, RTRIM(c.nameP1), RTRIM(c.nameP2), RTRIM(c.city) ");
				stmt.Append("  FROM ContractorEvents ce ");
				stmt.Append("  JOIN Contractors c ON (c.idContractor = ce.idContractor) ");
				// The join restricts contractor areas to the retail type; its idArea is used only
				// when a new unplanned point has to be created.
				stmt.Append("  JOIN RelContractors rc ON (rc.idContractor = c.idContractor AND rc.idContrAreaType = @areaType) ");
				stmt.Append(" WHERE ce.idRoutePlannersSchedule = @idSchedule ");
				stmt.Append("   AND ce.start >= @start ");
				stmt.Append("   AND ce.start < @stop ");
				stmt.Append(" ORDER BY ce.idRoutePlannerPoint, ce.start ");
				stmt.AddParameter("@idSchedule", SqlDbType.Int);
				stmt.AddParameter("@areaType", SqlDbType.Int, (int)ContractorAreaTypes.Retail);
				stmt.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
				stmt.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);

				stmt.PrepareQuery();
				foreach (RoutePlannerShedule rps in mRoutes)
				{
					stmt.SetValue(0, rps.IdRoutePlannerShedule);
					stmt.Execute();
					RoutePlannerPoint point = null;
					while (stmt.Read())
					{
						// A null point reference is read as 0, meaning the event was not tied to a
						// planned point.
						int idPoint = stmt.GetInt32(1, 0);
						if (idPoint != 0)
							if (point == null || point.IdRoutePlannerPoint != idPoint)
								point = rps.GetPoint(idPoint);
						DateTime start = stmt.GetDateTime(2);
						DateTime stop = stmt.GetDateTime(3);
						// An event without a point id keeps the previous row's point only if the
						// contractor and both declared times match exactly. For example, two
						// events for the same contractor both running 10:00–10:20 land on one
						// point, while a third at 10:30 triggers a new lookup.
						int idCantractor = stmt.GetInt32(6);
						if (idPoint == 0 && point != null)
							if (point.Contractor.IdContractor != idCantractor
								|| point.DeclareStart == null || point.DeclareStart.Value != start
								|| point.DeclareStop == null || point.DeclareStop.Value != stop)
								point = null;

						// The fallback lookup uses the contractor and the event interval. If
						// nothing matches, a point with id -1 is built from the event row and
						// appended to the schedule, so later events can match it.
						if (point == null)
						{
							point = rps.GetPoint(idCantractor, start, stop);
							if (point == null)
							{
								point = new RoutePlannerPoint();
								// An id of -1 marks an unplanned point. The document query relies
								// on this, because a @idPoint value of 0 or less selects documents
								// whose point is null.
								point.IdRoutePlannerPoint = -1;
								point.IdArea = stmt.GetInt32(5);
								point.Contractor.IdContractor = idCantractor;
								point.Contractor.ContrName = stmt.GetString(7, "");
								point.Contractor.ContrShortName = stmt.GetString(8, "");
								point.Contractor.ContrCity = stmt.GetString(9, "");
								rps.Points.Add(point);
							}
						}
						// Each event overwrites the declared times, so the point keeps the times
						// of its last event in start order; the match check above compares against
						// these values.
						point.DeclareStart = start;
						point.DeclareStop = stop;

						ContractorEvent ce = new ContractorEvent();
						ce.IdContractorEvent = stmt.GetInt32(0);
						ce.Start = start;
						ce.Stop = stop;
						ce.Description = stmt.GetString(4, "");
						point.Contractor.Events.Add(ce);
						RowsFetched++;
					}
					stmt.CloseReader();
				}
				stmt.Close();
				Tick(RowsFetched);

				//загрузка документов
				stmt = new SqlStmt(AGS.SqlConn);
				stmt.InitQuery();
				// Documents are matched per point by contractor, document date and point id; this
				// loop runs over every point, including the unplanned ones.
				stmt.Append("SELECT idDeliveryDocument, idOrderType, value, number ");
				stmt.Append("  FROM DeliveryDocuments ");
				stmt.Append(" WHERE idContractor = @idContractor ");
				stmt.Append("   AND date = @docDate ");
				stmt.Append("   AND (idRoutePlannerPoint = @idPoint OR (idRoutePlannerPoint IS NULL AND @idPoint <= 0))");
				stmt.AddParameter("@idContractor", SqlDbType.Int);
				stmt.AddParameter("@docDate", SqlDbType.DateTime);
				stmt.AddParameter("@idPoint", SqlDbType.Int);
				stmt.PrepareQuery();
				foreach (RoutePlannerShedule rps in mRoutes)
					foreach(RoutePlannerPoint point in rps.Points)
					{
						stmt.SetValue(0, point.Contractor.IdContractor);
						// The document date is the UTC instant of local midnight on the schedule's
						// day. For example, at UTC+3 a start of 22:30 UTC becomes 01:30 local on
						// the next day, so the date becomes next-day 00:00 local, which is 21:00
						// UTC on the original day.
						stmt.SetValue(1, rps.StartTime.ToLocalTime().Date.ToUniversalTime());
						stmt.SetValue(2, point.IdRoutePlannerPoint);
						stmt.Execute();
						while (stmt.Read())
						{
							DeliveryDocument doc = new DeliveryDocument();
							doc.IdDocument = stmt.GetInt32(0);
							if(!stmt.IsNull(1))
								doc.Type = (OrderDocTypes)stmt.GetInt32(1);
							doc.Value = stmt.GetDouble(2, 0);
							doc.Number = stmt.GetString(3, "");
							point.Contractor.Documents.Add(doc);
						}
						stmt.CloseReader();
					}
				stmt.Close();
				// Documents are not added to RowsFetched, so this Tick reports the same count as
				// the previous one.
				Tick(RowsFetched);
			}
			catch (SqlException ex)
			{
				if (stmt != null)
					stmt.Close();
				Logs.Log(Logs.LogLevel.Error, ex);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + ex.Message,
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

		/// <summary>
		/// For each point's area, turns in-area intervals into itineraries and fills in their
		/// stops, where a stop is a gap between overlapping moving intervals.
		/// </summary>
		private bool ReadAreasCE()
		{
			SqlStmt stmt = null;
			try
			{
				stmt = new SqlStmt(AGS.SqlConn);
				stmt.InitQuery();
				// Both CTEs clip event intervals to the report range. TArea holds the intervals
				// when the object was in the given area, and TRoute holds the intervals when it
				// was moving.
				stmt.Append("WITH TArea AS ( ");
				stmt.Append(" SELECT ");
				stmt.Append("        (CASE WHEN ev.start < @start THEN @start ELSE ev.start END) AS Start, ");
				stmt.Append("        (CASE WHEN ev.stop > @stop THEN @stop ELSE ev.stop END) AS Stop ");
				stmt.Append("   FROM Events ev ");
				stmt.Append("   JOIN EventConditions ec ON (ec.idEventCondition = ev.idEventCOndition AND ec.idAggregateValue = @idAreaAgg) ");
				stmt.Append("   JOIN EventsAreas ea ON (ev.idEvent = ea.idEvent) ");
				stmt.Append("  WHERE ev.idMeasureObject = @idMeasureObject ");
				stmt.Append("    AND ev.start < @stop ");
				stmt.Append("    AND ev.stop > @start ");
				stmt.Append("    AND ea.idArea = @idArea ");
				stmt.Append("    AND ea.flag = 1 ");
				stmt.Append("), ");
				stmt.Append("TRoute AS ( ");
				stmt.Append(" SELECT ");
				stmt.Append("        (CASE WHEN ev.start < @start THEN @start ELSE ev.start END) AS Start, ");
				stmt.Append("        (CASE WHEN ev.stop > @stop THEN @stop ELSE ev.stop END) AS Stop ");
				stmt.Append("   FROM Events ev ");
				stmt.Append("   JOIN EventConditions ec ON (ec.idEventCondition = ev.idEventCOndition AND ec.idAggregateValue = @idRouteAgg) ");
				stmt.Append("  WHERE ev.idMeasureObject = @idMeasureObject ");
				stmt.Append("    AND ev.start < @stop ");
				stmt.Append("    AND ev.stop > @start ");
				stmt.Append(") ");
				stmt.Append(" SELECT ta.Start, ta.Stop, tr.Start, tr.Stop ");
				stmt.Append("   FROM TArea ta ");
				// The left join yields one row for each overlapping pair, including intervals that
				// only touch. An area interval with no moving overlap yields a single row with
				// null route columns, and such an interval gets no stops.
				stmt.Append("   LEFT OUTER JOIN TRoute tr ON (tr.start <= ta.stop AND tr.stop >= ta.start) ");
				stmt.Append("  ORDER BY ta.Start, tr.Start ");
				stmt.AddParameter("@idArea", SqlDbType.Int);
				stmt.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
				stmt.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
				stmt.AddParameter("@idMeasureObject", SqlDbType.Int, mParam.MOID);
				stmt.AddParameter("@idAreaAgg", SqlDbType.Int, (int)EAggregateValues.IN_AREA);
				stmt.AddParameter("@idRouteAgg", SqlDbType.Int, (int)EAggregateValues.Moving);

				stmt.PrepareQuery();
				 
				foreach (RoutePlannerShedule rps in mRoutes)
					foreach(RoutePlannerPoint point in rps.Points)
					{
						// The rows depend only on the area and the report range, not on the
						// schedule, so points that share an area get the same area intervals.
						stmt.SetValue(0, point.IdArea);
						stmt.Execute();
						// s is the start of the current moving interval and d is the stop of the
						// previous one; the gap from d to s is treated as a stop.
						RoutePlannerItinerary itin = null;
						DateTime? s = null;
						DateTime? d = null;
						DateTime? curStart = null;
						DateTime? curStop = null;
						while(stmt.Read())
						{
							RowsFetched++;
							DateTime start1 = stmt.GetDateTime(0);
							DateTime stop1 = stmt.GetDateTime(1);
							// A new area interval begins when its start or its stop differs from
							// the current area interval; rows repeat one area interval
							// once per overlapping route event, ordered by area start.
							if (itin != null && (curStart != start1 || curStop != stop1))
							{
								// When an area interval ends, a newly built itinerary (execution
								// id 0) is marked -1 and added to the point. An itinerary matched
								// from recorded data is already in the point's list and is not
								// added again.
								if(itin.IdRoutePlannerExecution == 0)	//если посещений не было, то сохранить только непустые стоянки
								{
									itin.IdRoutePlannerExecution = -1;
									point.Itinerary.Add(itin);
								}
								itin = null;
								s = null;
								d = null;
							}
							if (itin == null)
							{
								curStart = start1;
								curStop = stop1;
								// If a recorded itinerary with the same arrive and depart times
								// exists, it is reused, so it only gains derived stops.
								itin = point.GetItinerary(start1, stop1);
								if (itin == null)
								{
									itin = new RoutePlannerItinerary();
									itin.ArriveTime = start1;
									itin.DepartTime = stop1;
									s = null;
									d = null;
								}
							}

							if(!stmt.IsNull(2))
								s = stmt.GetDateTime(2);
							else
								s = null;

							// Example: area 10:00–11:00 with moving intervals 09:50–10:05 and
							// 10:40–11:10. The second row finds d=10:05 and s=10:40, which adds a
							// 10:05–10:40 stop worth 2100 seconds.
							if (d != null && s != null)
							{
								// StopTime is accumulated only for itineraries built here (id 0 or
								// less); recorded itineraries keep the stop time read from the
								// database.
								if (itin.IdRoutePlannerExecution <= 0)
									itin.StopTime += (int)(s.Value - d.Value).TotalSeconds;
								itin.Stops.Add(new RouteStop(d.Value, s.Value));
							}
							else if (s != null && s.Value > itin.ArriveTime)
							{
								// The first moving interval starts after arrival, so the object
								// stood still from arrival until that start. For moving
								// 10:20–10:30 in area 10:00–11:00, this adds 10:00–10:20.
								if (itin.IdRoutePlannerExecution <= 0)
									itin.StopTime += (int)(s.Value - itin.ArriveTime).TotalSeconds;
								itin.Stops.Add(new RouteStop(itin.ArriveTime, s.Value));
							}

							if (!stmt.IsNull(3))
								d = stmt.GetDateTime(3);
							else
								d = null;
						}
						if (itin != null)
						{
							// The last moving interval ends before departure, so the object stood
							// still until departure. Continuing the 10:20–10:30 example, this adds
							// 10:30–11:00, for a total StopTime of 3000 seconds.
							if (d != null && s != null && d.Value > s.Value && d.Value < itin.DepartTime)
							{
								if (itin.IdRoutePlannerExecution <= 0)
									itin.StopTime += (int)(itin.DepartTime - d.Value).TotalSeconds;
								itin.Stops.Add(new RouteStop(d.Value, itin.DepartTime));
							}
							// This flushes the final area interval, which has no following row to
							// trigger the flush inside the loop.
							if (itin.IdRoutePlannerExecution == 0)
							{
								itin.IdRoutePlannerExecution = -1;
								point.Itinerary.Add(itin);
							}
						}
						stmt.CloseReader();
						Tick(RowsFetched);
					}
				stmt.Close();
			}
			catch (SqlException ex)
			{
				if (stmt != null)
					stmt.Close();
				Logs.Log(Logs.LogLevel.Error, ex);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + ex.Message,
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

		/// <summary>
		/// Builds one row per point; Privibex item totals appear only on the final row, and nothing is
		/// written when there are no points.
		/// </summary>
		public override bool Recalculate()
		{
			// Works only on mRoutes, so ReadData must have run first; RowsFetched is recounted
			// here as the number of output rows.
			RowsFetched = 0;
			ResultTable.Rows.Clear();
			DataRow lastRow = null;
			mPrivibexItemsCount.Clear();
			foreach (RoutePlannerShedule rps in mRoutes)
				foreach (RoutePlannerPoint point in rps.Points)
				{
					// Everything written to the row comes from this summary, not from the point's
					// raw lists.
					PointSummData ps = point.GetSummary();
					mPrivibexItemsCount.Add(ps.PrivibexSumCnt);

					DataRow row = ResultTable.NewRow();
					row["Name"] = ps.Name;
					row["City"] = ps.City;
					// Times are converted with ToLocalTime for display; a missing value is written
					// as DBNull so the typed column stays empty.
					if (ps.PlanedTime != null)
						row["PlanVisitTime"] = ps.PlanedTime.Value.ToLocalTime();
					else
						row["PlanVisitTime"] = DBNull.Value;
					if (ps.DeclareStart != null)
						row["DeclareArriveTime"] = ps.DeclareStart.Value.ToLocalTime();
					else
						row["DeclareArriveTime"] = DBNull.Value;
					if (ps.DeclareStart != null)
						row["DeclareArriveTime"] = ps.DeclareStart.Value.ToLocalTime();
					else
						row["DeclareArriveTime"] = DBNull.Value;
					if (ps.DeclareStop != null)
						row["DeclareDepartTime"] = ps.DeclareStop.Value.ToLocalTime();
					else
						row["DeclareDepartTime"] = DBNull.Value;
					if (ps.ArriveTime != null)
						row["ArriveTime"] = ps.ArriveTime.Value.ToLocalTime();
					else
						row["ArriveTime"] = DBNull.Value;
					if (ps.DepartTime != null)
						row["DepartTime"] = ps.DepartTime.Value.ToLocalTime();
					else
						row["DepartTime"] = DBNull.Value;
					if (ps.StopTime != null)
						row["StopTime"] = ps.StopTime.Value;
					else
						row["StopTime"] = DBNull.Value;
					row["Value"] = ps.Value;
					row["OtherInfo"] = ps.Description;
					row["idRoutePlannerPoint"] = ps.IdRoutePlannerPoint;
					row["idArea"] = ps.IdArea;
					ResultTable.Rows.Add(row);
					RowsFetched++;
					lastRow = row;
				}
			if (lastRow != null)
				lastRow["ItemsSumPrivibex"] = mPrivibexItemsCount.ToString();
			// Tells the report base class to use ResultTable as its output.
			UseResultTable = true;
			return true;
		}
	}

	/// <summary>
	/// One contractor event read in ReadContractorData; Start and Stop are also copied to the
	/// owning point's declared times.
	/// </summary>
	internal class ContractorEvent
	{
		public int IdContractorEvent;
		public DateTime Start;
		public DateTime Stop;
		public string Description;
	}

	/// <summary>
	/// A delivery document attached to a point's contractor; Type keeps DocIn when the database
	/// value is null.
	/// </summary>
	internal class DeliveryDocument
	{
		public int IdDocument;
		public double Value;
		public string Number = "";
		public OrderDocTypes Type = OrderDocTypes.DocIn;
	}

	/// <summary>
	/// Contractor details held by a route point; both lists are created up front so the read steps
	/// can add to them directly.
	/// </summary>
	internal class ContractorData
	{
		public int IdContractor;
		public string ContrName;
		public string ContrShortName;
		public string ContrCity;
		public List<DeliveryDocument> Documents = new List<DeliveryDocument>();
		public List<ContractorEvent> Events = new List<ContractorEvent>();
	}

	//события в магазине
	public class RouteStop
	{
		/// <summary>
		/// The interval when the object stood still inside an area, between moving intervals or at
		/// the edges of the area interval.
		/// </summary>
		public DateTime Start;
		public DateTime Stop;

		public RouteStop(DateTime start, DateTime stop)
		{
			Start = start;
			Stop = stop;
		}
	}

	//визиты ТН
	internal class RoutePlannerItinerary
	{
		/// <summary>
		/// Values greater than 0 come from a recorded execution. A value of 0 marks an itinerary
		/// just built in ReadAreasCE that has not yet been added, and -1 marks one that was built
		/// and added there.
		/// </summary>
		public int IdRoutePlannerExecution;
		public int ItineraryNo;
		public DateTime ArriveTime;
		public DateTime DepartTime;
		/// <summary>
		/// Read from the database for recorded itineraries; for derived itineraries, the summed
		/// length of the gaps in seconds.
		/// </summary>
		public int StopTime;
		public List<RouteStop> Stops = new List<RouteStop>();
	}
}
