/*
 * Builds the planned-route execution report table for one vehicle over a date range. ReadData
 * loads one BasePlanRoute per route execution into mMORoutes. Recalculate then turns each route
 * into a ResultTable row, running a second query per route through GetRoutValues for point visits,
 * stop times and order counts. It also stores each route's visit points in the parameter object's
 * DictRpps. ReadData has to run before Recalculate, because Recalculate only reads the list that
 * ReadData fills.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;

using Torlafen.LangTools;
using Torlafen.Kernel;
using Torlafen.DBTools;
using Torlafen.Reports;
using Torlafen.Maps;
using Torlafen.MapInterface;
using FentaTo.Log;

using System.Windows.Forms;
using WebApiLibrary;
using System.Data.SqlClient;


namespace Torlafen.RoutePlanning
{
	/// <summary>
	/// Dataset for planned route execution report
	/// </summary>
	public class RrtPoDataSet : ReportDataSet
	{
		/// <summary>
		/// The parameter object that the Parameters setter builds; ReadData takes the dates and
		/// vehicle id from it, and Recalculate writes DictRpps into it.
		/// </summary>
		private RrtPoParamsObj mParam;

		/// <summary>
		/// One entry per route execution row read by ReadData; cleared at the start of each read,
		/// so a failed read leaves it empty or partly filled.
		/// </summary>
		private List<BasePlanRoute> mMORoutes = new List<BasePlanRoute>(); 

		/// <summary>
		/// Constructor
		/// </summary>
		public RrtPoDataSet()
		{			
			// Every column that Recalculate fills is declared here with its type; a value written
			// under a name that is not declared here makes the DataRow indexer throw.
			AddColumn(ResultTable, "RouteDateStart", Type.GetType("System.DateTime"));
			AddColumn(ResultTable, "RouteDateStop", Type.GetType("System.DateTime"));
			AddColumn(ResultTable, "RouteName", Type.GetType("System.String"));
			AddColumn(ResultTable, "idRoutePlanner", Type.GetType("System.Int32"));
			AddColumn(ResultTable, "defaultBreakTime", Type.GetType("System.Int32"));
			AddColumn(ResultTable, "idRoutePlannerSchedule", Type.GetType("System.Int32"));
			AddColumn(ResultTable, "idMeasureObject", Type.GetType("System.Int32"));
			AddColumn(ResultTable, "PointsCnt", Type.GetType("System.Int32"));
			AddColumn(ResultTable, "Visited", Type.GetType("System.Int32"));
			AddColumn(ResultTable, "NotVisited", Type.GetType("System.Int32"));
			AddColumn(ResultTable, "AvgTime", Type.GetType("System.Int32"));
			AddColumn(ResultTable, "MinTime", Type.GetType("System.Int32"));
			AddColumn(ResultTable, "MaxTime", Type.GetType("System.Int32"));
			AddColumn(ResultTable, "SumValue", Type.GetType("System.Double"));
			AddColumn(ResultTable, "PlanDistance", Type.GetType("System.Double"));
			AddColumn(ResultTable, "RealDistance", Type.GetType("System.Double"));
			AddColumn(ResultTable, "DiffDistance", Type.GetType("System.Double"));
			AddColumn(ResultTable, "DiffPercent", Type.GetType("System.Double"));
			AddColumn(ResultTable, "LastPointTime", Type.GetType("System.DateTime"));
			AddColumn(ResultTable, "FirstPointTime", Type.GetType("System.DateTime"));
			AddColumn(ResultTable, "OrdersCnt", Type.GetType("System.Int32"));
			AddColumn(ResultTable, "OrdersTelCnt", Type.GetType("System.Int32"));
		}

		/// <summary>
		/// Fixing report parameters
		/// </summary>
		public override Torlafen.Kernel.IReportParameters Parameters
		{
			set
			{
				// The explicit cast throws InvalidCastException if the parameters are any other
				// IReportParameters type; the getter returns this newly built object, not the one
				// passed in.
				mParam = new RrtPoParamsObj((RrtPoParamsObj) value);
			}
			get
			{
				return mParam;
			}
		}

		/// <summary>
		/// Reading database to get the routes of the selected vehicle and keep them for the table
		/// </summary>
		public override bool ReadData()
		{
			SqlStmt smt = null;
			
			// Clearing first keeps routes from a previous read out of the next Recalculate.
			mMORoutes.Clear();

			try
			{
				smt = new SqlStmt(AGS.SqlConn);

				//Читаем маршруты для выбранного мобильного объекта
				smt.InitQuery();
				// Columns are read back by position (0 to 9), so the order of this select list
				// must match the Get calls below; the aliases play no part in which field receives
				// which value.
				smt.Append(" SELECT rp.idRoutePlanner, rp.name, rps.startTime, rps.stopTime, rps.defaultBreakTime, rps.idRoutePlannersSchedule, ROUND(rpe.routeLen, 1),  ");
				//поиск максимального растояния в таблице RoutePlannerPoints
				smt.Append(" (SELECT MAX(ROUND(rpp.segmentLen, 1)) FROM RoutePlannerPoints rpp WHERE rpp.idRoutePlanner = rps.idRoutePlanner) AS PlanDistance, ");
				//поиск минимального времени прибытия в точку фактического маршрута
				smt.Append(" (SELECT MIN(rpi.arriveTime) FROM RoutePlannerItinerary rpi, RoutePlannerPoints rpp WHERE rpi.idRoutePlannerExecution = rpe.idRoutePlannerExecution AND rpp.idRoutePlannerPoint = rpi.idRoutePlannerPoint AND rpi.stopTime > 0 AND (rpp.skip is NULL OR rpp.skip = 0)) AS LastPointTime, ");
				//поиск максимального времени выезда из точки фактического маршрута
				smt.Append(" (SELECT MAX(rpi.departTime) FROM RoutePlannerItinerary rpi, RoutePlannerPoints rpp WHERE rpi.idRoutePlannerExecution = rpe.idRoutePlannerExecution AND rpp.idRoutePlannerPoint = rpi.idRoutePlannerPoint AND rpi.stopTime > 0 AND (rpp.skip is NULL OR rpp.skip = 0)) AS FirstPointTime ");
				// The inner join with RoutePlannerExecutions drops schedules that have no
				// execution, and a schedule with several executions yields several rows.
				smt.Append(" FROM RoutePlanners rp, RoutePlannersSchedule rps, MeasureObjects mo, RoutePlannerExecutions  rpe ");
				smt.Append(" WHERE rp.idRoutePlanner = rps.idRoutePlanner  AND rps.idMO = mo.idMeasureObject AND mo.idMeasureObject = @idMO   ");
				// The range is inclusive at the start and exclusive at the stop, and it is applied
				// to the schedule's start time only.
				smt.Append(" AND  rps.startTime >= @start  AND rps.startTime < @stop  ");
				smt.Append(" AND rps.idRoutePlannersSchedule = rpe.idRoutePlannersSchedule ");
				smt.Append(" ORDER BY rp.idRoutePlanner  ");						
			
				smt.AddParameter("@start", System.Data.SqlDbType.DateTime, mParam.DateStart);
				smt.AddParameter("@stop", System.Data.SqlDbType.DateTime, mParam.DateStop);
				smt.AddParameter("@idMO", System.Data.SqlDbType.Int, mParam.MOID);			

				smt.PrepareQueryAndBeginTransaction();
			    smt.Execute();

				int rowsFetchedCount = 0;
				while (smt.Read())
				{
					rowsFetchedCount++;
					BasePlanRoute PlanRoute = new BasePlanRoute();
					PlanRoute.IdRoutePlanner = smt.GetSqlInt32(0);
					PlanRoute.IdMO = mParam.MOID;
					PlanRoute.Name = smt.GetString(1, "");
					PlanRoute.StartTime = smt.GetSqlDateTime(2);
					PlanRoute.StopTime = smt.GetSqlDateTime(3);
					PlanRoute.DefaultBreakTime = smt.GetInt32(4, 0);
					PlanRoute.IdRoutePlannersSchedule = smt.GetSqlInt32(5);
					// Column 6 is the rounded routeLen of the execution and is stored without unit
					// conversion; PlanDistance (column 7) instead falls back to 0 when null.
					PlanRoute.RealDistance = new System.Data.SqlTypes.SqlSingle((float) smt.GetSqlDouble(6).Value);
					if (!smt.IsNull(7)) PlanRoute.PlanDistance = new System.Data.SqlTypes.SqlSingle((float)smt.GetSqlDouble(7).Value);
					else PlanRoute.PlanDistance = new System.Data.SqlTypes.SqlSingle(0);
					// Position 8 is the earliest arrival and position 9 the latest departure at
					// points that are not skipped and have a positive stop time.
					PlanRoute.FirstArriveTime = smt.GetSqlDateTime(8);
					PlanRoute.LastDepartTime = smt.GetSqlDateTime(9);
					mMORoutes.Add(PlanRoute);
				}
				RowsFetched = rowsFetchedCount;
				smt.Close();

				smt.Commit();
			}
			catch (SqlException e)
			{
				// The statement is closed before the rollback. If the rollback itself throws, that
				// exception's message is shown and the original SQL error is neither logged nor
				// shown.
				if (smt != null)
					smt.Close();
				try
				{
					if (smt != null)
						smt.Rollback();
				}
				catch (Exception ex)
				{                 
                    Logs.Log(Logs.LogLevel.Information, ex);
					TorlafenMessageBox.Show(ex.Message, LC.Localizer["Messages.SqlError"]); return false;
				}
                Logs.Log(Logs.LogLevel.Information, e);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message, LC.Localizer["Messages.SqlError"]);		
				return false;
			}
			finally
			{
				// Also runs on success and on exceptions other than SqlException, which propagate
				// to the caller after the statement is closed.
				if (smt != null) smt.Close(); 
			}
			// On success the result is whatever the base class's ReadData returns.
			return base.ReadData();
		}		

		/// <summary>
		/// Recalculate the table values
		/// </summary>
		public override bool Recalculate()
		{
			if (mMORoutes == null) return false; 

			// The table is rebuilt from scratch, one row per entry in mMORoutes, in the query's
			// order by idRoutePlanner.
			ResultTable.Rows.Clear();
			foreach (BasePlanRoute route in mMORoutes)
			{
				DataRow r = ResultTable.NewRow();
				// Start and stop are written as stored, while the point times further down are
				// converted with ToLocalTime.
				r["RouteDateStart"] = route.StartTime.Value;
				r["RouteDateStop"] = route.StopTime.Value;
                r["RouteName"] = route.Name.Trim();
				r["idRoutePlanner"] = route.IdRoutePlanner.Value;
				r["defaultBreakTime"] = route.DefaultBreakTime.Value;
				r["idRoutePlannerSchedule"] = route.IdRoutePlannersSchedule.Value;

                float currRouteDiff = 0.0f;
                float currRoutePercent = 0.0f;

				// The plan distance is divided by 1000 and rounded to one decimal for display,
				// e.g. 12345 becomes 12.3; the difference and percentage below use the unrounded
				// 12.345.
				r["PlanDistance"] = route.PlanDistance.IsNull == true ? 0 : System.Math.Round((double)(route.PlanDistance.Value / 1000), 1);
				r["RealDistance"] = route.RealDistance.Value;
                // Worked example: plan 12345 and real 14.0 give a difference of 14.0 - 12.345 =
                // 1.655 and a percentage of 1.655 * 100 / 12.345, about 13.4.
                r["DiffDistance"] = currRouteDiff = CalcDiffDistance(route);
                // A null or zero plan distance leaves the percentage at 0 rather than dividing by
                // zero.
                if ((!route.PlanDistance.IsNull) && (route.PlanDistance.Value != 0))
                {
                    currRoutePercent = (currRouteDiff * 100) / (route.PlanDistance.Value / 1000);
                }
				r["DiffPercent"] = currRoutePercent;
                // Null times leave the cell as DBNull.
                if (!route.FirstArriveTime.IsNull) r["FirstPointTime"] = route.FirstArriveTime.Value.ToLocalTime();
                if (!route.LastDepartTime.IsNull) r["LastPointTime"] = route.LastDepartTime.Value.ToLocalTime();
				r["idMeasureObject"] = mParam.MOID;
				RepValues sumValues = GetRoutValues(route.IdRoutePlanner.Value);
				// A null result means GetRoutValues hit an SQL error. Rows added so far stay in
				// the table, and UseResultTable is not set.
				if (sumValues == null) return false;

				//Точки для карты
				if (!route.IdRoutePlanner.IsNull)
					if (sumValues.VisitPoints != null && sumValues.VisitPoints.Count > 0)
						mParam.DictRpps[route.IdRoutePlanner.Value] = sumValues.VisitPoints;


				// PointsCnt equals Visited plus NotVisited, because every distinct point
				// increments exactly one of the two.
				r["PointsCnt"] = sumValues.AllCnt;
				r["Visited"] = sumValues.VisitCnt;
				r["NotVisited"] = sumValues.NoVisitCnt;
				r["AvgTime"] = sumValues.AvgTime;
				r["MinTime"] = sumValues.MinTime;
				r["MaxTime"] = sumValues.MaxTime;
				r["SumValue"] = sumValues.SumValue;
				r["OrdersCnt"] = sumValues.OrdersCnt;
				r["OrdersTelCnt"] = sumValues.OrdersTelCnt;
				ResultTable.Rows.Add(r);
			}
			// Set only after every route has produced a row.
			UseResultTable = true;
			return true;
		}

        //Считаем разницу расстояний
        private float CalcDiffDistance(BasePlanRoute pr)
        {
            // Returns the real distance minus the plan distance divided by 1000, treating either
            // null as 0; e.g. plan 8000 and real 7.5 give -0.5.
            float planD = 0;
            float realD = 0;

            if (pr.PlanDistance.IsNull == true)
            {
                planD = 0.0f;
            }
            else
            {
                planD = pr.PlanDistance.Value / 1000;
            }

            if (pr.RealDistance.IsNull == true)
            {
                realD = 0.0f;
            }
            else
            {
                realD = pr.RealDistance.Value;
            }

            return realD - planD;
        }
		
		/// <summary>
		/// Get MO Route info
		/// </summary>
		private RepValues GetRoutValues(int idRouePlan)
		{
			SqlStmt smt = null;
			RepValues allVal = new RepValues();
			
			try
			{
				smt = new SqlStmt(AGS.SqlConn);
				smt.InitQuery();
				// Returns one row per non-skipped point of the route, grouped and ordered by
				// point, with the point's stop-time aggregates, its document value sum and its
				// order counts.
				smt.Append(" SELECT rpp.idRoutePlanner, rpp.idRoutePlannerPoint, (SELECT SUM(dd.value) FROM DeliveryDocuments dd WHERE dd.idRoutePlannerPoint = rpp.idrouteplannerpoint), ");
				smt.Append(" SUM(it.stopTime) as ResidenceTime, ");
				smt.Append(" MIN(it.ArriveTime) as ArriveTime, ");
				smt.Append(" MAX(it.departTime) as DepartTime, ");
				smt.Append(" MAX(CAST (it.visited AS int)) as Visited, ");
				smt.Append(" MIN(it.stopTime) as MinStopTime, ");
				smt.Append(" MAX(it.stopTime) as MaxStopTime, ");
				smt.Append(" AVG(it.stopTime) as AvgStopTime, ");
                smt.Append(" (SELECT COUNT(*) FROM DeliveryDocuments dd WHERE dd.idRoutePlannerPoint = rpp.idrouteplannerpoint) AS OrdersCnt, ");
                smt.Append(" (SELECT COUNT(*) FROM DeliveryDocuments dd WHERE dd.idOrderType = 2 AND dd.idRoutePlannerPoint = rpp.idrouteplannerpoint) AS TelCnt ");
				smt.Append(" FROM RoutePlannerPoints  rpp ");
				smt.Append(" LEFT OUTER JOIN  DeliveryDocuments dd ON rpp.idRoutePlannerPoint = dd.idRoutePlannerPoint ");
				smt.Append(" LEFT OUTER JOIN  RoutePlannerItinerary it  ON rpp.idRoutePlannerPoint = it.idRoutePlannerPoint ");
				smt.Append(" WHERE rpp.idRoutePlanner = @idRp ");
				smt.Append(" AND (rpp.skip is null OR rpp.skip = 0 ) ");

				smt.Append(" GROUP BY rpp.idRoutePlanner, rpp.idRoutePlannerPoint ");
				smt.Append(" ORDER BY rpp.idRoutePlanner, rpp.idRoutePlannerPoint ");

				// Each call opens and commits its own transaction, so Recalculate runs one query
				// per route.
				smt.AddParameter("@idRp", System.Data.SqlDbType.Int, idRouePlan);
				
				smt.PrepareQueryAndBeginTransaction();
				smt.Execute();
				//currPoint ид текущей точки
				//ePoint следующая точка
				//minTime минимальное время стоянки в точке
				//maxTime максимальное время стоянки в точке
				int currPoint = -1;
				// The loop relies on the ORDER BY keeping a point's rows together, so each
				// distinct point is counted once, on its first row.
				int ePoint = -1;
				// Int32.MaxValue marks "no stop time seen yet"; if no point has a positive minimum
				// stop, MinTime falls back to 0 below.
				int minTime = Int32.MaxValue;
				int maxTime = 0;
				int avgTimeCnt = 0;
				
				while (smt.Read())
				{
					ePoint = smt.GetInt32(1);
					//Новая точка
					if (ePoint != currPoint)
					{
						currPoint = ePoint;
						allVal.AllCnt++;

						// Visited is the maximum of the itinerary visited flags, so a point counts
						// as visited if any of its itinerary rows is flagged. A point with no
						// itinerary rows reads as 0 and is counted as not visited.
						if (smt.GetInt32(6, 0) > 0) allVal.VisitCnt++;
						else allVal.NoVisitCnt++;

						// Stop times of 0 or null are ignored for the minimum, maximum and
						// average.
						int minStopTime = smt.GetInt32(7, 0);
						if (minStopTime > 0 && minStopTime < minTime) minTime = minStopTime;

						int maxStopTime = smt.GetInt32(8, 0);
						if (maxStopTime > 0 && maxStopTime > maxTime) maxTime = maxStopTime;

						// The per-point averages are summed here and divided later by the number
						// of points with a positive average; e.g. averages 120, 0 and 300 give 420
						// / 2 = 210.
						int avgStopTime = smt.GetInt32(9, 0);
						if (avgStopTime > 0)
						{
							allVal.AvgTime += avgStopTime;
							avgTimeCnt++;
						}
					}

					// Runs for every row, not only the first row of a point, and passes the
					// point's visit flag to RepValues; this is what fills VisitPoints for the map.
					int visited = smt.GetInt32(6, 0);
					allVal.AddVisitState(ePoint, visited);

					// A point with no documents yields null for the value sum, which is counted as
					// 0.
					double value = (double) (smt.IsNull(2) ? 0 : smt.GetDecimal(2));
					allVal.SumValue += value;

					// These counts come from correlated subqueries per point, so they are added
					// once per point row.
					int ordersCnt =smt.GetInt32(10, 0);
					int telCnt = smt.GetInt32(11, 0);
					allVal.OrdersCnt += ordersCnt;
					allVal.OrdersTelCnt += telCnt;
				}

				//Минимальное/Максимальное  время в точке
				allVal.MinTime = minTime < Int32.MaxValue ? minTime : 0;
				allVal.MaxTime = maxTime;

				//среднее время в точке
				if (avgTimeCnt != 0) allVal.AvgTime = (allVal.AvgTime / avgTimeCnt);
				else allVal.AvgTime = 0;

				smt.Close();

				// The commit follows the close; on failure the catch below rolls back and returns
				// null, which makes Recalculate stop.
				smt.Commit();
			}
			catch (SqlException e)
			{
				if (smt != null)
					smt.Close();
				try
				{
					if (smt != null)
						smt.Rollback();
				}
				catch (Exception ex)
				{
                    Logs.Log(Logs.LogLevel.Information, ex);
					TorlafenMessageBox.Show(ex.Message, LC.Localizer["Messages.SqlError"]); return null;
				}
                Logs.Log(Logs.LogLevel.Information, e);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message, LC.Localizer["Messages.SqlError"]); return null;
			}
			finally
			{
				if (smt != null) smt.Close();
			}
			return allVal;
		}
	}
}
