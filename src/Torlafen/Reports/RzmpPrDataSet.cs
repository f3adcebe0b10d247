/*
 * Builds a report of one worker's driving, with one row per shift in which they drove. ReadData
 * computes the shifts for the period. For each vehicle the worker drove, it loads the routes
 * driven by that worker, together with the vehicle's work and effective-work intervals across
 * those routes' span. Recalculate then clips every interval to the shift and to the route, and
 * sums times, distance and fuel into ResultTable. ReadData must run before Recalculate, because
 * ShiftList and the three event lists are filled only there.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Torlafen.Kernel;

using FentaTo.Log;
using System.Data.SqlClient;
using Torlafen.LangTools;
using System.Windows.Forms;
using BradeZa.Worker;
using BradeZa.VehicleEvent;
using Torlafen.Organizer;
using BradeZa;

namespace Torlafen.Reports {
	
	public class RzmpPrDataSet: ReportDataSet {
		#region Public Properties

		public override IReportParameters Parameters {
			get { return this.mParam; }
			// Stores a new RzmpPrParamsObj built from the value rather than the value itself; a
			// value of any other type throws at the cast.
			set { this.mParam = new RzmpPrParamsObj((RzmpPrParamsObj) value); }
		}

		public RzmpPrDataSet() {
			AddColumn(ResultTable, "WrkDay", Type.GetType("System.DateTime"));
			AddColumn(ResultTable, "ShiftStart", Type.GetType("System.DateTime"));
			AddColumn(ResultTable, "ShiftStop", Type.GetType("System.DateTime"));
			AddColumn(ResultTable, "Shift", Type.GetType("System.Int32"));
			AddColumn(ResultTable, "ShiftName", Type.GetType("System.String"));
			AddColumn(ResultTable, "StartTime", Type.GetType("System.DateTime"));
			AddColumn(ResultTable, "StopTime", Type.GetType("System.DateTime"));
			AddColumn(ResultTable, "RouteTime", Type.GetType("System.Int32"));
			AddColumn(ResultTable, "Distance", Type.GetType("System.Double"));
			AddColumn(ResultTable, "WorkerTime", Type.GetType("System.Int32"));
			AddColumn(ResultTable, "WorkTimeMO", Type.GetType("System.Int32"));
			AddColumn(ResultTable, "EffectTime", Type.GetType("System.Int32"));
			AddColumn(ResultTable, "EffectWork", Type.GetType("System.Double"));
			AddColumn(ResultTable, "MOCnt", Type.GetType("System.Int32"));
			AddColumn(ResultTable, "FuelUsage", Type.GetType("System.Double"));
		}

		#endregion

		#region Nonpublic Methods

		private RzmpPrParamsObj mParam;
		private List<ShiftData> ShiftList;
		/// <summary>
		/// These are filled by ReadData and cleared at its start, so a second read never keeps
		/// events from an earlier period.
		/// </summary>
		private List<IVehicleEvent> WorkerRoutes = new List<IVehicleEvent>(128);
		private List<IVehicleEvent> WorkerWork = new List<IVehicleEvent>(128);
		private List<IVehicleEvent> WorkerEffWork = new List<IVehicleEvent>(128);
		private MethodMeasurement TimeReport=new MethodMeasurement();
		public override bool Recalculate() {
			TimeReport.StartMeasure("RzmpPr.Recalculate");
			
			foreach (ShiftData shift in ShiftList) {
				// The overlap test is strict, so a route that only touches a shift boundary is not
				// counted. The query is deferred, and each later Min, Max, foreach and Select runs
				// the filter over WorkerRoutes again.
				IEnumerable<IVehicleEvent> routesInShift = WorkerRoutes.Where(x => (x.StartTime < shift.Stop && x.StopTime > shift.Start));
				if (routesInShift.Any()) {
					DataRow row = ResultTable.NewRow();
					row["WrkDay"] = shift.Start.Date;
					row["ShiftStart"] = shift.Start;
					row["ShiftStop"] = shift.Stop;
					row["Shift"] = shift.Number;
					row["ShiftName"] = shift.Name;
					var routes = routesInShift;
					// The first route start and last route stop are clamped to the shift. For a
					// shift from 06:00 to 14:00 with routes 05:30–07:00 and 13:00–15:00, StartTime
					// is 06:00, StopTime is 14:00 and WorkerTime is 28800 s.
					row["StartTime"] = routes.Min(x => x.StartTime);
					if ((DateTime)row["StartTime"] < shift.Start)
						row["StartTime"] = shift.Start;
					row["StopTime"] = routes.Max(x => x.StopTime);
					if ((DateTime)row["StopTime"] > shift.Stop)
						row["StopTime"] = shift.Stop;
					row["WorkerTime"] = (int)((DateTime)row["StopTime"] - (DateTime)row["StartTime"]).TotalSeconds;
					var routeTime = 0;
					var workTimeMO = 0;
					var effectTime = 0;
					double dist = 0d;
					double fU = 0d;
					foreach (var route in routes) {
						DateTime routeStart = route.StartTime < shift.Start ? shift.Start : route.StartTime;
						DateTime routeStop = route.StopTime > shift.Stop ? shift.Stop : route.StopTime;
						// Only the part of each route inside the shift counts; in the example
						// above that is 3600 + 3600 = 7200 s.
						routeTime += (int)(routeStop - routeStart).TotalSeconds;
						if (route.Distance != null) dist += route.EstimatedDistance(shift.Start,shift.Stop).Value;
						if (route.FuelUsageLitres != null) {
							// Fuel is prorated by the share of the route that lies inside the
							// shift. For example, 10 L over 13:00–15:00 counts 3600/7200 × 10 = 5
							// L for a shift ending at 14:00.
							fU += ((routeStop - routeStart).TotalSeconds / (route.StopTime - route.StartTime).TotalSeconds) * route.FuelUsageLitres.Value;
						}
						// Effective work is counted only on the route's own vehicle and only
						// inside the route's clipped window.
						foreach (var ew in WorkerEffWork.Where(x => x.IdVehicle == route.IdVehicle && x.StartTime < routeStop && x.StopTime > routeStart).ToList()) {
							DateTime ewStart = ew.StartTime < routeStart ? routeStart : ew.StartTime;
							DateTime ewEnd = ew.StopTime > routeStop ? routeStop : ew.StopTime;
							effectTime += (int)(ewEnd - ewStart).TotalSeconds;
						}
						foreach (var work in WorkerWork.Where(x => x.IdVehicle == route.IdVehicle && x.StartTime < routeStop && x.StopTime > routeStart)) {
							DateTime moStart = work.StartTime < routeStart ? routeStart : work.StartTime;
							DateTime moEnd = work.StopTime > routeStop ? routeStop : work.StopTime;
							workTimeMO += (int)(moEnd - moStart).TotalSeconds;
						}

					}
					row["RouteTime"] = routeTime;
					row["Distance"] = dist;
					row["WorkTimeMO"] = workTimeMO;
					row["EffectTime"] = effectTime;
					row["FuelUsage"] = fU;
					row["MOCnt"] = routes.Select(x => x.IdVehicle).Distinct().Count();
					// EffectWork stays DBNull when routeTime is zero, so there is no division by
					// zero.
					if (routeTime > 0) row["EffectWork"] = (double)effectTime / routeTime;
					
					ResultTable.Rows.Add(row);
					RowsFetched++;
				}
			}
			TimeReport.StopMeasure("RzmpPr.Recalculate");
			UseResultTable = true;
			TimeReport.Report();
			return true;
		}

		public override bool ReadData() {
			WorkerRoutes.Clear();
			WorkerWork.Clear();
			WorkerEffWork.Clear();
			RowsFetched = 0;
			SqlConnection conn=null;
			try {
				TimeReport.StartMeasure("RzmpPr.ReadData");
				ShiftCalculator calc = new ShiftCalculator();
				// A null ShiftList means no shift schedule is defined for the owner; the method
				// shows an error and reports failure.
				ShiftList = calc.Calculate(mParam.DateStart, mParam.DateStop, mParam.IdOwner, null);
				if (ShiftList == null) {
					Logs.Log(Logs.LogLevel.FatalError, "No shiftwork defined");
					TorlafenMessageBox.Show(LC.Localizer["Messages.NoShiftworkDefined"], LC.Localizer["Messages.Error"],
						MessageBoxButtons.OK, MessageBoxIconA.Error);
					return false;
				}
				conn = AGS.SqlConn;
				var worker = BradeZa.BradeZa.CreateInstance(conn).GetWorker(mParam.WorkerID);
				var wasDriving = worker.GetVehiclesWasDriving(mParam.DateStart, mParam.DateStop);
				foreach ( var vwd in wasDriving) {
					var routes = vwd.Vehicle.GetRoutes(mParam.DateStart, mParam.DateStop, EventLoadDetails.FuelUsage | EventLoadDetails.DriverInfo | EventLoadDetails.EstDistance);
					// A vehicle can be shared, so only routes whose driver is this worker are
					// kept.
					routes = routes.Where(x => x.Driver != null && x.Driver.IdWorker == mParam.WorkerID);
					if (routes.Any()) {
						DateTime sd = routes.Min(x => x.StartTime);
						DateTime ed = routes.Max(x => x.StopTime);
						// Work intervals are loaded only over the span of this worker's routes;
						// Recalculate narrows them further per route.
						var moDur = vwd.Vehicle.GetWork(sd, ed);
						var effWork = vwd.Vehicle.GetEffectiveWork(sd, ed);
						WorkerRoutes.AddRange(routes);
						WorkerWork.AddRange(moDur);
						WorkerEffWork.AddRange(effWork);
					}
				}
				TimeReport.StopMeasure("RzmpPr.ReadData");
			} catch (SqlException ex) {
				// Only SqlException is caught here. RowsFetched -1 marks the failed read, and the
				// finally block still unlocks the connection.
				RowsFetched = -1;
				Logs.Log(Logs.LogLevel.FatalError, ex);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message,
					LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				return false;
			}finally {
				if (conn != null)
					AGS.SqlConnMgr.Unlock(conn);
			}
			
			return base.ReadData();
		}

		#endregion
	}
}
