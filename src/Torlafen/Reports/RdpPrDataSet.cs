/*
 * Builds a table with one row per local calendar day for one worker: start and stop times, route
 * and work seconds, fuel, distance and number of vehicles. ReadData must run first. For each
 * vehicle the worker drove, it keeps only the routes with that worker as driver and loads the
 * vehicle's work and effective-work events over the span of those routes. Recalculate then assigns
 * each route to the day its start falls in. It sums the work time of that route's vehicle, clipped
 * to the route, and adds a row even for days without routes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using FentaTo;
using FentaTo.Log;
using BradeZa.VehicleEvent;

namespace Torlafen.Reports
{
	public class RdpPrDataSet : ReportDataSet
	{
		private RdpPrParamsObj mParam;

		/// <summary>
		/// Routes of every vehicle driven by the selected worker, whose driver is that worker;
		/// Recalculate groups them by day.
		/// </summary>
		private List<IVehicleEvent> WorkerRoutes = new List<IVehicleEvent>(128);
		/// <summary>
		/// Work events of those vehicles, matched back to routes in Recalculate by IdVehicle and
		/// time overlap.
		/// </summary>
		private List<IVehicleEvent> WorkerWork = new List<IVehicleEvent>(128);
		private List<IVehicleEvent> WorkerEffWork = new List<IVehicleEvent>(128);

		MethodMeasurement TimeReport = new MethodMeasurement();

		/// <summary>
		/// The Int32 time columns written by Recalculate hold seconds.
		/// </summary>
		public RdpPrDataSet() {
			AddColumn(ResultTable, "WrkDay", Type.GetType("System.DateTime"));
			AddColumn(ResultTable, "StartTime", Type.GetType("System.DateTime"));
			AddColumn(ResultTable, "StopTime", Type.GetType("System.DateTime"));
			AddColumn(ResultTable, "WorkerTime", Type.GetType("System.Int32"));
			AddColumn(ResultTable, "RouteTime", Type.GetType("System.Int32"));
			AddColumn(ResultTable, "WorkTimeMO", Type.GetType("System.Int32"));
			AddColumn(ResultTable, "EffectTime", Type.GetType("System.Int32"));
			AddColumn(ResultTable, "EffectWork", Type.GetType("System.Double"));
			AddColumn(ResultTable, "MOCnt", Type.GetType("System.Int32"));
			AddColumn(ResultTable, "FuelUsage", Type.GetType("System.Double"));
			AddColumn(ResultTable, "Distance", Type.GetType("System.Double"));

			AddColumn(ResultTable, "StartTimeLocalStr", Type.GetType("System.String"));
			AddColumn(ResultTable, "StopTimeLocalStr", Type.GetType("System.String"));
		}


		public override IReportParameters Parameters {
			get {
				return mParam;
			}
			set {
				// The cast throws InvalidCastException for any parameters object that is not an
				// RdpPrParamsObj.
				mParam = new RdpPrParamsObj((RdpPrParamsObj)value);
			}
		}

		public override bool Recalculate() {
			TimeReport.StartMeasure("RdpPr.Recalculate");

			// Both bounds are truncated to local dates and the loop is inclusive, so start on the
			// 3rd and stop on the 5th give three rows.
			var startDate = mParam.DateStart.ToLocalTime().Date;
			var stopDate = mParam.DateStop.ToLocalTime().Date;
			
			while (startDate <= stopDate) {
				var row = ResultTable.NewRow();
				row["WrkDay"] = startDate;
				row["StartTime"] = DBNull.Value;
				row["StopTime"] = DBNull.Value;
				row["StartTimeLocalStr"] = "";
				row["StopTimeLocalStr"] = "";
				var startDay = DateUtilities.GetStartOfDayUTC(startDate);
				var stopDay = DateUtilities.GetEndOfDayUTC(startDate);

				// A route belongs to the day its StartTime falls in, even if it ends after
				// midnight; the query is deferred and re-run by each Any, Min, Max, Sum and
				// foreach below.
				var routes = WorkerRoutes.Where(x => x.StartTime >= startDay && x.StartTime < stopDay);
				if (routes.Any()) {
					row["StartTime"] = routes.Min(x => x.StartTime);
					row["StopTime"] = routes.Max(x => x.StopTime);
					row["StartTimeLocalStr"] = ((DateTime)row["StartTime"]).ToLocalTime().ToString("MM-dd HH:mm:ss");
					row["StopTimeLocalStr"] = ((DateTime)row["StopTime"]).ToLocalTime().ToString("MM-dd HH:mm:ss");
					// WorkerTime spans the first start to the last stop including gaps, while
					// RouteTime sums only route lengths: routes 08:00–10:00 and 12:00–13:00 give
					// 18000 and 10800.
					row["WorkerTime"] = (int) ((DateTime) row["StopTime"] - (DateTime) row["StartTime"]).TotalSeconds;
					row["Distance"] = routes.Sum(x=>x.Distance);
					row["FuelUsage"] = routes.Sum(x => x.FuelUsageLitres);
					// Counts distinct vehicles the worker drove that day.
					row["MOCnt"] = routes.Select(x => x.IdVehicle).Distinct().Count();
					int mwork = 0;
					int ework = 0;
					int rtime = 0;

					foreach (var route in routes) {
						rtime += (int)(route.StopTime - route.StartTime).TotalSeconds;

						// An event overlaps when it starts before the route ends and ends after it
						// starts; it is then clipped to the route, so route 08:00–10:00 with event
						// 07:30–08:45 adds 2700 seconds.
						var effectWorks = WorkerEffWork.Where(x => x.IdVehicle == route.IdVehicle && x.StartTime < route.StopTime && x.StopTime > route.StartTime).ToList();
						foreach (var effectWork in effectWorks) {
							DateTime start, stop;
							start = effectWork.StartTime < route.StartTime ? route.StartTime : effectWork.StartTime;
							stop = effectWork.StopTime > route.StopTime ? route.StopTime : effectWork.StopTime;
							ework += (int)(stop - start).TotalSeconds;
						}

						var works = WorkerWork.Where(x => x.IdVehicle == route.IdVehicle && x.StartTime < route.StopTime && x.StopTime > route.StartTime);
						foreach (var work in works) {
							DateTime start, stop;
							start = work.StartTime < route.StartTime ? route.StartTime : work.StartTime;
							stop = work.StopTime > route.StopTime ? route.StopTime : work.StopTime;
							mwork += (int)(stop - start).TotalSeconds;
						}
					}
					row["RouteTime"] = rtime;
					row["WorkTimeMO"] = mwork;
					row["EffectTime"] = ework;
					// With rtime 0 the double division yields NaN or infinity rather than
					// throwing.
					row["EffectWork"] = (double)ework / (double)rtime;

				}
				ResultTable.Rows.Add(row);
				startDate = startDate.AddDays(1);

				// One count per day row; ReadData resets it to 0.
				RowsFetched++;
			}
			TimeReport.StopMeasure("RdpPr.Recalculate");
			UseResultTable = true;
			TimeReport.Report();
			return true;
		}

		public override bool ReadData() {
			// Clearing keeps a repeated read from adding to the previous run's events.
			WorkerRoutes.Clear();
			WorkerWork.Clear();
			WorkerEffWork.Clear();
			RowsFetched = 0;
			SqlConnection Conn = null;
			try {
				TimeReport.StartMeasure("RdpPr.ReadData");
				// The connection is handed back to SqlConnMgr in finally, on success or error.
				Conn = AGS.SqlConn;

				foreach (var item in BradeZa.BradeZa.CreateInstance(Conn).GetWorker(mParam.WorkerID).GetVehiclesWasDriving(mParam.DateStart, mParam.DateStop))
				{
					var allRoutes = item.Vehicle.GetRoutes(mParam.DateStart, mParam.DateStop, EventLoadDetails.RoutesBasic);
					// Routes with no driver or another driver are dropped.
					var routes = allRoutes.Where(x => x.Driver != null && x.Driver.IdWorker == mParam.WorkerID);
					if (routes.Any())
					{
						// Work events are requested only between this worker's first route start
						// and last route stop on this vehicle.
						var minTime = routes.Min(x => x.StartTime);
						var maxTime = routes.Max(x => x.StopTime);

						var works = item.Vehicle.GetWork(minTime, maxTime);
						var effectWorks = item.Vehicle.GetEffectiveWork(minTime, maxTime);

						WorkerRoutes.AddRange(routes);
						WorkerWork.AddRange(works);
						WorkerEffWork.AddRange(effectWorks);
					}
				}
				TimeReport.StopMeasure("RdpPr.ReadData");
			}
			catch (SqlException e) {
				// On a SQL error the row count becomes -1, a message box is shown and false is
				// returned; events already added stay in the lists, and other exception types pass
				// through after finally.
				RowsFetched = -1;
				Logs.Log(Logs.LogLevel.Error, e);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				return false;
			}
			finally {
				if (Conn != null) AGS.SqlConnMgr.Unlock(Conn);
			}
			return base.ReadData();
		}
	}
}
