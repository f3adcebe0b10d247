/*
 * Builds a per-shift report for one measure object from its routes, work intervals and
 * effective-work intervals. ReadData must run first. It computes the shift list for the period,
 * fills EntryTable with routes and fills two private tables with work and effective-work
 * intervals, all sorted by start time. Recalculate clips every interval to each shift it overlaps
 * and sums the overlaps into one RzmpPoData per shift, kept in mDataDict under a key built from
 * the shift's dates and number. It then adds fuel figures from a database function to existing
 * entries and turns each entry into one ResultTable row, optionally limited to one shift number.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;

using Torlafen.DBTools;
using Torlafen.Kernel;
using Torlafen.LangTools;
using BradeZa.Vehicle;
using BradeZa.VehicleEvent;
using Torlafen.Organizer;
using FentaTo.Log;


namespace Torlafen.Reports
{
    public class RzmpPoDataSet : ReportDataSet
    {
        /// <summary>
        /// Parameters for the run; the Parameters setter always stores a new object built from the
        /// assigned value, so later edits to the caller's object do not reach it.
        /// </summary>
        private RzmpPoParamsObj mParam;

        
        /// <summary>
        /// Shifts returned by ShiftCalculator in ReadData; null until ReadData succeeds, and
        /// Recalculate returns false while it is null.
        /// </summary>
        private List<ShiftData> mShiftsLst;
        /// <summary>
        /// One aggregate per shift, created by Calculate or CalculateWork and completed by GetFuel;
        /// because of RzmpPoKey equality, shifts with the same start date, stop date and number
        /// share one entry.
        /// </summary>
        private Dictionary<RzmpPoKey, RzmpPoData> mDataDict = new Dictionary<RzmpPoKey, RzmpPoData>();

        // WorkTable je za evidenciju rada (START,STOP) za MO u periodu
        private DataTable mWorkEffAggTable;
        /// <summary>
        /// Holds work intervals whose overlap with each shift is summed into ObjTime, while
        /// mWorkEffAggTable feeds EffectiveTime the same way.
        /// </summary>
        private DataTable mWorkObjAggTable;


        /// <summary>
        /// Defines the schema: ResultTable gets one row per shift with time columns in seconds,
        /// EntryTable gets one row per route, and the two interval tables are created here and
        /// added to DataSet next to the report tables.
        /// </summary>
        public RzmpPoDataSet()
        {
            AddColumn(ResultTable, "WrkDay", Type.GetType("System.DateTime"));
            AddColumn(ResultTable, "Shift", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "ShiftName", Type.GetType("System.String"));
            AddColumn(ResultTable, "StartTime", Type.GetType("System.DateTime"));
            AddColumn(ResultTable, "StopTime", Type.GetType("System.DateTime"));
            AddColumn(ResultTable, "WorkTimeByRoutes", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "Distance", Type.GetType("System.Double"));
            AddColumn(ResultTable, "AvSpeed", Type.GetType("System.Double"));
            AddColumn(ResultTable, "WorkTime", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "WorkTimeMO", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "EffectTime", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "BreaksTime", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "EffectWork", Type.GetType("System.Double"));

            AddColumn(ResultTable, "FuelStart", Type.GetType("System.Double"));
            AddColumn(ResultTable, "FuelStop", Type.GetType("System.Double"));
            AddColumn(ResultTable, "FuelUsage", Type.GetType("System.Double"));
            AddColumn(ResultTable, "FuelTank", Type.GetType("System.Double"));
            AddColumn(ResultTable, "FUsagePH", Type.GetType("System.Double"));
            AddColumn(ResultTable, "FUsageKM", Type.GetType("System.Double"));

            // Filled by SetupRouteDataTable; WorkTimeAll is the route's full duration in seconds
            // and is the divisor when a route's length is split between shifts.
            AddColumn(EntryTable, "StartRoutes", Type.GetType("System.DateTime"));
            AddColumn(EntryTable, "StopRoutes", Type.GetType("System.DateTime"));
            AddColumn(EntryTable, "WorkTimeAll", Type.GetType("System.Int32"));
            AddColumn(EntryTable, "RoutesLen", Type.GetType("System.Double"));


            mWorkEffAggTable = new DataTable();
            ((System.ComponentModel.ISupportInitialize)(mWorkEffAggTable)).BeginInit();
            mWorkEffAggTable.TableName = "WorkEffAggTable";

            AddColumn(mWorkEffAggTable, "start", Type.GetType("System.DateTime"));
            AddColumn(mWorkEffAggTable, "stop", Type.GetType("System.DateTime"));

            DataSet.Tables.Add(mWorkEffAggTable);
            ((System.ComponentModel.ISupportInitialize)(mWorkEffAggTable)).EndInit();


            mWorkObjAggTable = new DataTable();
            ((System.ComponentModel.ISupportInitialize)(mWorkObjAggTable)).BeginInit();
            mWorkObjAggTable.TableName = "WorkObjAggTable";

            AddColumn(mWorkObjAggTable, "start", Type.GetType("System.DateTime"));
            AddColumn(mWorkObjAggTable, "stop", Type.GetType("System.DateTime"));

            DataSet.Tables.Add(mWorkObjAggTable);
            ((System.ComponentModel.ISupportInitialize)(mWorkObjAggTable)).EndInit();
        }

        public override IReportParameters Parameters
        {
            get
            {
                return mParam;
            }
            set
            {
                // The cast throws when the value is not a RzmpPoParamsObj.
                mParam = new RzmpPoParamsObj((RzmpPoParamsObj)value);
            }
        }

        public override bool Recalculate()
        {
            // Emptied at the start of each run so that sums from an earlier Recalculate are not
            // added to again.
            mDataDict.Clear();

            if (mShiftsLst == null)
            {
                return false;
            }

            int numShifts = mShiftsLst.Count;
            int numRoutes = EntryTable.Rows.Count;
            DataRow r;

            // Each shift scans the routes from the first one. ReadData sorts routes by StartTime,
            // so once Calculate reports a route starting after the shift's end, every later route
            // does too, and the inner loop stops.
            for (int i = 0; i < numShifts; i++)
            {
                for (int j = 0; j < numRoutes; j++)
                {
                    r = EntryTable.Rows[j];
                    if (Calculate(r, mShiftsLst[i]))
                    {
                        break;
                    }
                }
            }

            // Runs after the route pass so that work and effective seconds land in the same entry
            // as the shift's route data; a shift with work but no route gets an entry whose route
            // fields are zero.
            LoadWorkObjAgg();
            LoadWorkEffAgg();

            // Fuel is fetched only when HasFuel returns a positive value; otherwise the fuel
            // columns stay unset.
            if (AGS.HasFuel(mParam.MOID) > 0)
            {
                GetFuel();
            }

            foreach (RzmpPoData data in mDataDict.Values)
            {
                // A ShiftNr of zero or less keeps every shift, and a positive value keeps only
                // entries with that number.
                if (mParam.ShiftNr > 0 && mParam.ShiftNr != data.Shift.Number)
                {
                    continue;
                }

                DataRow row = ResultTable.NewRow();


                row["WrkDay"] = data.StartRoutes.ToLocalTime();
                row["Shift"] = data.Shift.Number;
                row["ShiftName"] = data.Shift.Name;
                row["StartTime"] = data.StartRoutes;
                row["StopTime"] = data.StopRoutes;

                // Span from the first clipped route start to the last clipped route stop; it is
                // zero for entries created only from work intervals, whose start and stop both
                // equal the shift start.
                TimeSpan tmp = data.StopRoutes - data.StartRoutes;
                row["WorkTimeByRoutes"] = tmp.TotalSeconds;

                row["Distance"] = data.RoutesLen;
                // Example: 15 distance units over 1800 route seconds gives 15 / 1800 * 3600 = 30
                // per hour; zero route time gives 0 instead of a division by zero.
                double av = data.RoutesTime != 0 ? (data.RoutesLen / (double)data.RoutesTime * 3600) : 0;
                row["AvSpeed"] = av;

                row["WorkTime"] = data.RoutesTime;
                // Shift length minus time spent on routes: an 8-hour shift with 1800 route seconds
                // gives 28800 - 1800 = 27000.
                tmp = data.Shift.Stop - data.Shift.Start;
                row["BreaksTime"] = tmp.TotalSeconds - data.RoutesTime;

                // Zero sums are left unset instead of being written as 0, and the optional columns
                // below follow the same rule.
                if (data.ObjTime != 0)
                {
                    row["WorkTimeMO"] = data.ObjTime;
                }

                if (data.EffectiveTime != 0)
                {
                    row["EffectTime"] = data.EffectiveTime;
                }


                // Share of object work time that was effective: 5400 effective seconds over 7200
                // gives 0.75; stays 0 when ObjTime is 0.
                double ef = 0;
                if (data.ObjTime != 0)
                {
                    ef = data.EffectiveTime / (double)data.ObjTime;
                }

                if (ef != 0)
                {
                    row["EffectWork"] = ef;
                }

                if (data.FuelStart != 0)
                {
                    row["FuelStart"] = data.FuelStart;
                }

                if (data.FuelStop != 0)
                {
                    row["FuelStop"] = data.FuelStop;
                }

                if (data.FuelUsage != 0)
                {
                    row["FuelUsage"] = data.FuelUsage;
                }

                if (data.FuelTank != 0)
                {
                    row["FuelTank"] = data.FuelTank;
                }

                // Fuel per hour of route time: a usage of 6 over 1800 seconds gives 3600 * 6 /
                // 1800 = 12.
                if (data.RoutesTime > 0 && data.FuelUsage != 0)
                {
                    row["FUsagePH"] = (3600 * data.FuelUsage) / data.RoutesTime;
                }

                // Fuel per 100 distance units: a usage of 6 over 30 gives 100 * 6 / 30 = 20.
                if (data.RoutesLen > 0 && data.FuelUsage != 0)
                {
                    row["FUsageKM"] = (100 * data.FuelUsage) / data.RoutesLen;
                }

                ResultTable.Rows.Add(row);
            }

            UseResultTable = true;
            return base.Recalculate();
        }


        public override bool ReadData()
        {
            // ShiftCalculator needs the owning vehicle id as well as the measure object id, so the
            // owner is looked up in the cached measure-object register first.
            ShiftCalculator sc = new ShiftCalculator();
            var measureObjs = AGS.CacheMgr.GetCache(DataTypes.CardFiles.MeasureObjRegs) as MeasureObjectsCache;
            if (measureObjs == null)
            {
                return false;
            }

            int vehicleId = measureObjs.GetItem(mParam.MOID).IdOwner;
            mShiftsLst = sc.Calculate(mParam.DateStart, mParam.DateStop, vehicleId, mParam.MOID, false);
            if (mShiftsLst == null)
            {
                Logs.Log(Logs.LogLevel.Error, "No shiftwork defined");
                TorlafenMessageBox.Show(LC.Localizer["Messages.NoShiftworkDefined"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }

            // Stays -1 if an SQL error occurs before the routes are loaded; on success it ends as
            // the total of route, work and effective-work rows.
            RowsFetched = -1;
            SqlConnection sqlConn = null;

            try
            {
                // The connection comes from AGS and is handed back through SqlConnMgr.Unlock in
                // the finally block, whatever the outcome.
                sqlConn = AGS.SqlConn;

                var car = BradeZa.BradeZa.CreateInstance(sqlConn);
                var vehicle = car.GetVehicle(mParam.MOID);

                // Fetch and process routes 
                var routes = vehicle.GetRoutes(mParam.DateStart, mParam.DateStop, EventLoadDetails.Statistics).OrderBy(x => x.StartTime);
                // Rows are added in StartTime order, and the early exit in Recalculate depends on
                // that order.
                SetupRouteDataTable(EntryTable, routes);
                RowsFetched = EntryTable.Rows.Count;

                // Fetch and process work intervals
                var workIntervals = vehicle.GetWork(mParam.DateStart, mParam.DateStop, EventLoadDetails.Statistics).OrderBy(x => x.StartTime);
                // Work intervals are sorted the same way, which the early exit in LoadWorkObjAgg
                // relies on.
                SetupWorkDataTable(mWorkObjAggTable, workIntervals);
                RowsFetched += mWorkObjAggTable.Rows.Count;

                // Fetch and process efective work intervals
                var efectiveWork = vehicle.GetEffectiveWork(mParam.DateStart, mParam.DateStop, EventLoadDetails.Statistics).OrderBy(x => x.StartTime);
                SetupWorkDataTable(mWorkEffAggTable, efectiveWork);
                RowsFetched += mWorkEffAggTable.Rows.Count;
            }
            catch (SqlException ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            finally
            {
                if (sqlConn != null)
                {
                    AGS.SqlConnMgr.Unlock(sqlConn);
                }
            }

            return base.ReadData();
        }



        /// <summary>
        /// Copies each route into a row; a missing distance becomes DBNull, which NewDictVal and
        /// ModDictVal read as length 0.
        /// </summary>
        private void SetupRouteDataTable(DataTable table, IEnumerable<IVehicleEvent> routes)
        {
            foreach (var route in routes)
            {
                var row = table.NewRow();
                row["StartRoutes"] = route.StartTime;
                row["StopRoutes"] = route.StopTime;

                double? distance = route.Distance;
                if (distance.HasValue)
                {
                    row["RoutesLen"] = distance.Value;
                }
                else
                {
                    row["RoutesLen"] = DBNull.Value;
                }

                // The int cast drops fractions of a second.
                row["WorkTimeAll"] = (int)route.EventTime.TotalSeconds;

                table.Rows.Add(row);
            }
        }

        /// <summary>
        /// Copies only start and stop of each event; it fills both the work table and the
        /// effective-work table.
        /// </summary>
        private void SetupWorkDataTable(DataTable table, IEnumerable<IVehicleEvent> events)
        {
            foreach (var evnt in events)
            {
                var row = table.NewRow();
                row["start"] = evnt.StartTime;
                row["stop"] = evnt.StopTime;

                table.Rows.Add(row);
            }
        }

        /// <summary>
        /// Adds, per shift, the overlap of each work interval to ObjTime, with the same early exit
        /// as the route loop because the intervals are sorted by start.
        /// </summary>
        private void LoadWorkObjAgg()
        {
            int numShifts = mShiftsLst.Count;
            int numWorks = mWorkObjAggTable.Rows.Count;
            DataRow row;

            DateTime start, stop;

            for (int i = 0; i < numShifts; i++)
            {
                for (int j = 0; j < numWorks; j++)
                {
                    row = mWorkObjAggTable.Rows[j];

                    start = (DateTime)row["start"];
                    stop = (DateTime)row["stop"];

                    if (CalculateWork(start, stop, mShiftsLst[i], false))
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Same loop as LoadWorkObjAgg, but over effective-work intervals, so the overlaps are
        /// summed into EffectiveTime.
        /// </summary>
        private void LoadWorkEffAgg()
        {
            int numShifts = mShiftsLst.Count;
            int numWorks = mWorkEffAggTable.Rows.Count;
            DataRow row;

            DateTime start, stop;

            for (int i = 0; i < numShifts; i++)
            {
                for (int j = 0; j < numWorks; j++)
                {
                    row = mWorkEffAggTable.Rows[j];

                    start = (DateTime)row["start"];
                    stop = (DateTime)row["stop"];

                    if (CalculateWork(start, stop, mShiftsLst[i], true))
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// An overlap of zero or less means the interval misses the shift, and nothing is recorded.
        /// ef chooses EffectiveTime over ObjTime. Returns true when the interval starts after the
        /// shift ends, so the caller can stop scanning.
        /// </summary>
        private bool CalculateWork(DateTime rStart, DateTime rStop, ShiftData shift, bool ef)
        {
            RzmpPoData data;

            double ts = RouteInShift(rStart, rStop, shift);
            if (ts > 0)
            {
                RzmpPoKey key = new RzmpPoKey(shift);
                if (!mDataDict.TryGetValue(key, out data))
                {
                    NewDictValWork(key, out data, ts, ef);
                    mDataDict.Add(key, data);
                }
                else
                {
                    ModDictValWork(ref data, ts, ef);
                    mDataDict[key] = data;
                }
            }

            if (rStart > shift.Stop)
            {
                return true;
            }

            return false;

        }

        /// <summary>
        /// Route variant: overlapping seconds and prorated length are added for the shift, and true
        /// is returned when the route starts after the shift ends. Example: a route from 07:50 to
        /// 08:30 and a shift from 08:00 to 16:00 overlap for 1800 seconds.
        /// </summary>
        private bool Calculate(DataRow r, ShiftData shift)
        {
            RzmpPoData data;

            double ts = RouteInShift(r, shift);
            if (ts > 0)
            {
                RzmpPoKey key = new RzmpPoKey(shift);
                if (!mDataDict.TryGetValue(key, out data))
                {
                    NewDictVal(key, out data, r, ts);
                    mDataDict.Add(key, data);
                }
                else
                {
                    ModDictVal(ref data, r, ts);
                    mDataDict[key] = data;
                }
            }

            if ((DateTime)r["StartRoutes"] > shift.Stop)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Overlap runs from the later of the two starts to the earlier of the two stops. Disjoint
        /// ranges give zero or less: a route from 17:00 to 18:00 against a shift ending at 16:00
        /// gives -3600.
        /// </summary>
        private double RouteInShift(DataRow row, ShiftData shift)
        {
            DateTime rStart = (DateTime)row["StartRoutes"];
            DateTime rStop = (DateTime)row["StopRoutes"];

            DateTime start = (rStart > shift.Start) ? rStart : shift.Start;
            DateTime stop = (rStop < shift.Stop) ? rStop : shift.Stop;

            TimeSpan ts = stop - start;

            return ts.TotalSeconds;
        }

        /// <summary>
        /// Same overlap rule, applied to raw start and stop times.
        /// </summary>
        private double RouteInShift(DateTime rStart, DateTime rStop, ShiftData shift)
        {
            DateTime start = (rStart > shift.Start) ? rStart : shift.Start;
            DateTime stop = (rStop < shift.Stop) ? rStop : shift.Stop;

            TimeSpan ts = stop - start;

            return ts.TotalSeconds;
        }

        /// <summary>
        /// First route for a shift: start and stop are the route clipped to the shift, and length
        /// is prorated by the share of the route's duration inside the shift. Example: a
        /// 3600-second route of length 30 with 1800 seconds in the shift adds 1800 / 3600 * 30 =
        /// 15. A zero WorkTimeAll gives factor 0 and length 0.
        /// </summary>
        private void NewDictVal(RzmpPoKey key, out RzmpPoData data, DataRow r, double ts)
        {
            DateTime rStart = (DateTime)r["StartRoutes"];
            DateTime rStop = (DateTime)r["StopRoutes"];
            DateTime start = (rStart > key.Shift.Start) ? rStart : key.Shift.Start;
            DateTime stop = (rStop < key.Shift.Stop) ? rStop : key.Shift.Stop;

            data = new RzmpPoData();
            data.Shift = new ShiftData(key.Shift);
            data.StartRoutes = start;
            data.StopRoutes = stop;

            double wt = (int)r["WorkTimeAll"];
            double k = wt != 0 ? ts / wt : 0;
            double len = !System.DBNull.Value.Equals(r["RoutesLen"]) ? (double)r["RoutesLen"] : 0;
            data.RoutesLen = k * len;
            // Seconds are rounded per route, so the totals add up rounded values.
            data.RoutesTime = (int)Math.Round(ts, 0);

        }

        /// <summary>
        /// Entry created by a work interval when the shift has no route: start and stop both equal
        /// the shift start, so its route span and route time are zero.
        /// </summary>
        private void NewDictValWork(RzmpPoKey key, out RzmpPoData data, double ts, bool ef)
        {
            data = new RzmpPoData();
            data.Shift = new ShiftData(key.Shift);
            data.StartRoutes = key.Shift.Start;
            data.StopRoutes = key.Shift.Start;

            if (ef)
            {
                data.EffectiveTime = (int)Math.Round(ts, 0);
            }
            else
            {
                data.ObjTime = (int)Math.Round(ts, 0);
            }

        }


        /// <summary>
        /// Adds to the entry in place; because RzmpPoData is a class, the object stored in the
        /// dictionary is the one that changes.
        /// </summary>
        private void ModDictValWork(ref RzmpPoData data, double ts, bool ef)
        {
            if (ef)
            {
                data.EffectiveTime += (int)Math.Round(ts, 0);
            }
            else
            {
                data.ObjTime += (int)Math.Round(ts, 0);
            }
        }

        /// <summary>
        /// Later routes add prorated length and rounded seconds as in NewDictVal. StopRoutes moves
        /// forward to the route's stop but never past the shift's stop, and StartRoutes keeps the
        /// first route's clipped start.
        /// </summary>
        private void ModDictVal(ref RzmpPoData data, DataRow r, double ts)
        {
            double wt = (int)r["WorkTimeAll"];
            double k = wt != 0 ? ts / wt : 0;
            double len = !System.DBNull.Value.Equals(r["RoutesLen"]) ? (double)r["RoutesLen"] : 0;

            data.RoutesLen += k * len;
            data.RoutesTime += (int)Math.Round(ts, 0);

            DateTime stop = (DateTime)r["StopRoutes"];

            if (stop > data.StopRoutes)
            {
                data.StopRoutes = stop;
            }

            if (stop > data.Shift.Stop)
            {
                data.StopRoutes = data.Shift.Stop;
            }
        }

        /// <summary>
        /// A single prepared query runs once per shift with that shift's start and stop. The first
        /// row, if there is one, fills the four fuel fields of that shift's existing entry, and
        /// shifts with no entry get no fuel data. The SELECT negates the usage column. Fields set
        /// on data change the dictionary entry directly because RzmpPoData is a class.
        /// </summary>
        private bool GetFuel()
        {
            SqlStmt db = null;
            try
            {
                db = new SqlStmt(AGS.SqlConn);
                db.InitQuery();

                db.Append(" SELECT fu.fuelStart, fu.fuelStop, -fu.fuelUsage, fu.fuelTank            ");
                db.Append(" FROM fuelUsage(NULL, @idMeasureObject, @start, @stop, 0) fu             ");

                db.AddParameter("@start", SqlDbType.DateTime);
                db.AddParameter("@stop", SqlDbType.DateTime);
                db.AddParameter("@idMeasureObject", SqlDbType.Int, mParam.MOID);

                db.PrepareQuery();

                RzmpPoData data;

                for (int i = 0; i < mShiftsLst.Count; i++)
                {
                    db.SetValue("@start", mShiftsLst[i].Start);
                    db.SetValue("@stop", mShiftsLst[i].Stop);

                    // Closes the previous shift's reader before the same statement is executed
                    // again.
                    db.CloseReader();
                    db.Execute();

                    if (db.Read())
                    {
                        RzmpPoKey key = new RzmpPoKey(mShiftsLst[i]);
                        if (mDataDict.TryGetValue(key, out data))
                        {
                            data.FuelStart = db.GetDouble(0);
                            data.FuelStop = db.GetDouble(1);
                            data.FuelUsage = db.GetDouble(2);
                            data.FuelTank = db.GetDouble(3);
                        }
                    }
                }

                db.Close();
            }
            catch (SqlException ex)
            {
                if (db != null)
                    db.Close();

                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);

                return false;
            }
            finally
            {
                if (db != null)
                {
                    db.Close();
                }
            }

            return true;
        }


        /// <summary>
        /// Dictionary key for per-shift aggregates; it holds its own copy of the shift.
        /// </summary>
        public class RzmpPoKey
        {
            public ShiftData Shift;

            public RzmpPoKey()
            {

            }

            public RzmpPoKey(ShiftData shift)
            {
                Shift = new ShiftData(shift);
            }

            /// <summary>
            /// Two keys are equal when their shifts share start date, stop date and number. Times
            /// of day are ignored, so two shifts numbered 1 that start and end on the same days map
            /// to one entry.
            /// </summary>
            public override bool Equals(object obj)
            {
                var work = (RzmpPoKey)obj;
                if (work == null)
                {
                    return false;
                }

                if (this.Shift.Start.Date != work.Shift.Start.Date)
                {
                    return false;
                }
                if (this.Shift.Stop.Date != work.Shift.Stop.Date)
                {
                    return false;
                }
                if (this.Shift.Number != work.Shift.Number)
                {
                    return false;
                }

                return true;
            }

            public override int GetHashCode()
            {
                // Combines the same three values that Equals compares, so equal keys always
                // produce equal hashes.
                return Shift.Start.Date.GetHashCode() ^ Shift.Stop.Date.GetHashCode() ^ Shift.Number.GetHashCode();
            }
        }

        /// <summary>
        /// Per-shift aggregate: times are in seconds, RoutesLen is in route distance units, and
        /// StartRoutes and StopRoutes are the clipped first start and last stop.
        /// </summary>
        public class RzmpPoData
        {
            public ShiftData Shift;

            public DateTime StartRoutes;
            public DateTime StopRoutes;
            public double RoutesLen;
            public int RoutesTime;
            public int ObjTime;
            public int EffectiveTime;

            public double FuelStart;
            public double FuelStop;
            public double FuelTank;
            public double FuelUsage;
        }
    }
}
