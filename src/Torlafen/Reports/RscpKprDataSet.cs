/*
 * Builds one worker's report rows from the routes they drove in the selected period. It first gets
 * the vehicle cache, then asks BradeZa for the vehicles the worker drove between DateStart and
 * DateStop. For each vehicle it loads the routes with drivers and keeps only routes whose driver
 * is this worker. Each kept route becomes one row holding its time, its engine time, its
 * effectiveness ratio and its fuel figures. The shared connection is unlocked in finally, an
 * SqlException is reported and returns false, and otherwise the result comes from base.ReadData.
 */
using System;
using System.Linq;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using BradeZa;
using BradeZa.VehicleEvent;
using BradeZa.Worker;
using static Torlafen.Kernel.AGS;
using FentaTo.Log;
using Torlafen.LangTools;
using Torlafen.CommonComp;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Torlafen.Reports
{
    public class RscpKprDataSet: ReportDataSet
    {
        /// <summary>
        /// Private copy of the parameters, made by the Parameters setter.
        /// </summary>
        private RscpKprParamsObj mParam;

        public RscpKprDataSet()
        {
          // Column order and types define the ResultTable schema that the table view reads.
          AddColumn(ResultTable, "Vehicle", Type.GetType("System.String"));
          AddColumn(ResultTable, "WrkStart", Type.GetType("System.DateTime"));
          AddColumn(ResultTable, "WrkStop", Type.GetType("System.DateTime"));
          AddColumn(ResultTable, "WorkTime", Type.GetType("System.Int32"));
          AddColumn(ResultTable, "EngineTime", Type.GetType("System.Int32"));
          AddColumn(ResultTable, "EffectTime", Type.GetType("System.Double"));
          AddColumn(ResultTable, "FuelUsage", Type.GetType("System.Double"));
          AddColumn(ResultTable, "FUsagePH", Type.GetType("System.Double"));
        }//RscpKprDataSet
     
        public override IReportParameters Parameters
        {
            get{ return mParam;   }
            // Copies through the copy constructor, so later edits to the panel's object do not
            // change a report already built. The value must be an RscpKprParamsObj; another type
            // fails the cast, and null throws inside the copy constructor.
            set { mParam = new RscpKprParamsObj((RscpKprParamsObj)value);   }
        }//Parameters

        MethodMeasurement TimeReport = new MethodMeasurement();        
        public override bool ReadData()
        {
            TimeReport.StartMeasure("RscpKpr.ReadData");
            // Vehicle names come from this cache; without it the read stops before any database
            // work.
            MeasureObjectsCache VehCache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.VEHICLES) as MeasureObjectsCache;
            if (VehCache == null) return false;
            UseResultTable = true;
            // Reset on each read, because it is both the progress value and the row count.
            RowsFetched = 0;
            SqlConnection SqlConnection = null;
            try
            { 
                SqlConnection = AGS.SqlConn;
                var raportInformation = BradeZa.BradeZa.CreateInstance(SqlConnection).GetWorker(mParam.WorkerID).GetVehiclesWasDriving(mParam.DateStart, mParam.DateStop);
 
                foreach (IVehicleWasDriving vwd in raportInformation)
                {
                    var veh = VehCache.GetItem(vwd.Vehicle.VehicleId);
                    var Events = vwd.Vehicle.GetRoutes(mParam.DateStart, mParam.DateStop, EventLoadDetails.LoadDrivers);
                    if (Events.Any()) 
                    { 
                        // The span from the earliest start to the latest stop covers all routes,
                        // so effective work is fetched once per vehicle and not once per route.
                        var dateS = Events.Min(x => x.StartTime);
                        var dateE = Events.Max(x => x.StopTime);

                        var worktime = vwd.Vehicle.GetEffectiveWork(dateS, dateE);
                        foreach (var route in Events)
                        {
                            // Routes with no driver are skipped, as are routes driven by another
                            // worker.
                            if (route.Driver != null)
                            {
                                if (route.Driver.IdWorker == mParam.WorkerID)
                                {
                                    var row = ResultTable.NewRow(); 
                                    row["Vehicle"] = veh.Name;
                                    row["WrkStart"] = route.StartTime;
                                    row["WrkStop"] = route.StopTime;
                                    row["WorkTime"] = (int)route.EventTime.TotalSeconds;
                                    

                                    int sum = 0;

                                    DateTime StartTime;
                                    DateTime StopTime;

                                    // Strict comparisons keep only intervals that truly overlap
                                    // the route; an interval that only touches the route's start
                                    // or stop is excluded.
                                    var workList = worktime.Where(x => x.StartTime < route.StopTime && x.StopTime > route.StartTime);

                                    foreach (var work in workList.ToList())
                                    {
                                        // Clips each interval to the route. For a route from 10:00
                                        // to 11:00 and work from 9:50 to 10:20 and from 10:40 to
                                        // 11:10, this gives 1200 s plus 1200 s, so EngineTime is
                                        // 2400.
                                        StartTime = work.StartTime < route.StartTime ? route.StartTime : work.StartTime;
                                        StopTime = work.StopTime > route.StopTime ? route.StopTime : work.StopTime;

                                        sum += (int) (StopTime - StartTime).TotalSeconds; 
                                    }
                                    row["EngineTime"] = sum;
                                    // Ratio of engine time to route time; in the example, 2400 /
                                    // 3600 gives about 0.667.
                                    row["EffectTime"] = (double)sum / route.EventTime.TotalSeconds;
                                    // A missing fuel reading counts as 0 litres.
                                    row["FuelUsage"] = route.FuelUsageLitres ?? 0;

                                    // Litres per hour: EventTime in seconds divided by 3600 gives
                                    // hours, so 12 L over 3600 s gives 12. Reading the cell back
                                    // as double works because the column type is Double.
                                    row["FUsagePH"] = (double)row["FuelUsage"] / (route.EventTime.TotalSeconds / 3600);

                                    ResultTable.Rows.Add(row);
                                    RowsFetched++;
                                }
                            }
                        }
                    }
                    // Reports progress once per vehicle, using the running row count.
                    Tick(RowsFetched);
                }

                TimeReport.StopMeasure("RscpKpr.ReadData");
            }
            catch (SqlException sqlExc)
            {
                // -1 marks a failed read for callers that check RowsFetched.
                RowsFetched = -1;
                Logs.Log(Logs.LogLevel.Error, sqlExc);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + sqlExc.Message,
                                    LC.Localizer["Messages.SqlError"],
                                    MessageBoxButtons.OK, MessageBoxIconA.Error); 
	            return false;
            }//catch(SqlException)
            finally {
                // The connection is unlocked on every path, including after an error, because it
                // comes from the shared pool behind AGS.SqlConn.
                if (SqlConnection!=null)
                    AGS.SqlConnMgr.Unlock(SqlConnection);                
            }//finally
            TimeReport.Report();

            return base.ReadData();
        }//ReadData
    }//class RscpKprDataSet
}
