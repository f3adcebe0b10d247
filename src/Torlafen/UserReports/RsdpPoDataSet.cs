/*
 * Builds a per-day table of driving distance, time and fuel for one measure object, split into
 * business and private parts. ReadData loads two event sets from ViewEvents into WorkTable and
 * BizTable. Recalculate then walks the requested range one local day at a time. It clips each
 * day's events to that day and credits business time and distance from where work events overlap
 * business events. Fuel per interval comes from one shared SQL command that Recalculate prepares
 * when the object has fuel data. ReadData has to run before Recalculate, or every day comes out
 * empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using Torlafen.Kernel;
using Torlafen.DBTools;
using Torlafen.Reports;
using System.Data;
using System.Windows.Forms;

namespace Torlafen.UserReports
{
    public class RsdpPoDataSet : ReportDataSet
    {
        /// <summary>
        /// Rows loaded with the fixed aggregate id, used as all driving events of the object; each
        /// row has start, stop and a distance rounded to one decimal.
        /// </summary>
        private DataTable mWorkTable;
        /// <summary>
        /// Rows loaded with the aggregate id from the parameters; these business intervals are
        /// matched against the work events.
        /// </summary>
        private DataTable mBizTable;
        private RsdpPoParamsObj mParam;

        /// <summary>
        /// Set up by InitSqlCommand; while it is null, GetFuelUsage returns 0 for every call.
        /// </summary>
        private SqlCommand mFuelCmd;

        #region konstruktor
        public RsdpPoDataSet() : base()
        {
            AddColumn(ResultTable, "Day", Type.GetType("System.DateTime"));
            AddColumn(ResultTable, "Distance", Type.GetType("System.Double"));
            AddColumn(ResultTable, "Time", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "DistanceBusines", Type.GetType("System.Double"));
            AddColumn(ResultTable, "TimeBusines", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "DistancePriv", Type.GetType("System.Double"));
            AddColumn(ResultTable, "TimePriv", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "FuelUsedBusines", Type.GetType("System.Double"));
            AddColumn(ResultTable, "FuelUsedPriv", Type.GetType("System.Double"));

            // Both tables are added to the base DataSet with no columns; DataTable.Load in
            // ReadData builds the columns from the query results.
            mWorkTable = new DataTable();
            mWorkTable.BeginInit();
            mWorkTable.TableName = "WorkTable";
            DataSet.Tables.Add(mWorkTable);
            mWorkTable.EndInit();

            mBizTable = new DataTable();
            mBizTable.BeginInit();
            mBizTable.TableName = "BizTable";
            DataSet.Tables.Add(mBizTable);
            mBizTable.EndInit();
        }

        #endregion

        #region Properties
        public override IReportParameters Parameters
        {
            get
            {
                return mParam;
            }
            set
            {
                // Keeps a copy built by the RsdpPoParamsObj copy constructor, so later changes to
                // the assigned object do not reach this report.
                mParam = new RsdpPoParamsObj((RsdpPoParamsObj)value);
            }
        }
        #endregion


        public override bool Recalculate()
        {
            // The fuel command is prepared only when AGS.HasFuel returns a positive count;
            // otherwise, unless an earlier call created it, every fuel figure is 0.
            bool hasFuelUsage = AGS.HasFuel(mParam.MOID) > 0;
            if (hasFuelUsage)
                InitSqlCommand();

            List<EventObj> work = new List<EventObj>();
            List<EventObj> biz = new List<EventObj>();
            
            DateTime start, stop;
            // The first slice runs from the local start to the end of that day, or to the local
            // stop if that comes first; start 14:00 on day 1 and stop 09:00 on day 3 gives 14:00
            // to the end of day 1.
            DateTime loo = mParam.DateStart.ToLocalTime();
            DateTime soo = mParam.DateStop.ToLocalTime();
            if (soo > DateUtilities.GetEndOfDay(loo))
                soo = DateUtilities.GetEndOfDay(loo);
            // Each pass handles one local day and adds one row, even for a day without events; the
            // loop ends once the next day's start reaches the local stop.
            for (start = loo, stop = soo; start < mParam.DateStop.ToLocalTime(); ) 
            {
                DataRow row = ResultTable.NewRow();

                row["Day"] = start.Date;
                // The day bounds go back to universal time, the form in which the parameters are
                // passed to the queries.
                DateTime t1 = start.ToUniversalTime();
                DateTime t2 = stop.ToUniversalTime();

                // The lists are reused for every day, so they are emptied before each refill.
                work.Clear();
                biz.Clear();

                FillList(work, t1, t2, mWorkTable);
                // On a day without work events only the Day column is set, and the other columns
                // stay DBNull.
                if (work.Count > 0)
                {
                    FillList(biz, t1, t2, mBizTable);

                    // Without business events the whole day counts as private, and fuel for the
                    // full day slice is private fuel.
                    if (biz.Count == 0)
                    { //no biz
                        double sum = 0;
                        long tsum = 0;
                        foreach (EventObj obj in work)
                        {
                            sum += obj.Distance;
                            tsum += (long)obj.Time.TotalSeconds;
                        }
                        row["Distance"] = sum;
                        row["Time"] = tsum;
                        row["DistancePriv"] = sum;
                        row["TimePriv"] = tsum;
                        row["FuelUsedBusines"] = 0.0;
                        row["FuelUsedPriv"] = (double)GetFuelUsage(mParam.MOID, t1, t2);
                    }
                    else
                    {
                        double dist = 0;
                        long time = 0;
                        double distBiz = 0;
                        long timeBiz = 0;
                        double fuelBiz = 0.0;
                        if (hasFuelUsage)
                        {
                            // Business fuel is the sum of fuel over each business event after
                            // FillList has clipped it to the day.
                            foreach (EventObj obj2 in biz)
                                fuelBiz += GetFuelUsage(mParam.MOID, obj2.Start, obj2.Stop);
                            float f2 = GetFuelUsage(mParam.MOID, t1, t2);
                        }
                        foreach (EventObj obj in work)
                        {
                            dist += obj.Distance;
                            time += (long)obj.Time.TotalSeconds;
                            // The business share is prorated per overlap; work 10:00-11:00 with 30
                            // km against business 10:30-12:00 gives TimeDiff 1800 s and DistDiff
                            // 1800 * 30 / 3600 = 15 km.
                            foreach (EventObj obj2 in biz)
                            {
                                if (obj.IsOverlaped(obj2))
                                {
                                    distBiz += obj2.DistDiff(obj);
                                    timeBiz += (long)obj2.TimeDiff(obj).TotalSeconds;
                                }
                            }
                        }

                        // When business time equals all work time, the full distance is business,
                        // and otherwise business distance is capped at the total, so private
                        // distance never goes negative.
                        if (time == timeBiz) distBiz = dist;
                        else if (distBiz > dist) distBiz = dist;

                        row["Distance"] = dist;
                        row["Time"] = time;
                        // Business columns are written only when business distance is above zero;
                        // with zero distance they stay DBNull even if business time was found.
                        if (distBiz > 0)
                        {
                            row["DistanceBusines"] = distBiz;
                            row["TimeBusines"] = timeBiz;
                            row["FuelUsedBusines"] = fuelBiz;
                        }
                        // Private columns are filled only when business distance falls short of
                        // the total; private fuel is the day's fuel minus the summed business
                        // fuel.
                        if (dist != distBiz)
                        {
                            row["DistancePriv"] = dist - distBiz;
                            row["TimePriv"] = time - timeBiz;
                            row["FuelUsedPriv"] = GetFuelUsage(mParam.MOID, t1, t2) - fuelBiz;
                        }
                    }
                }

                // Moves to the next local day: start goes to its midnight and stop to its end, and
                // then stop is clipped to the requested local stop.
                start = DateUtilities.GetStartOfDay(start.AddDays(1));
                stop = DateUtilities.GetEndOfDay(stop.AddDays(1));

                if (stop > mParam.DateStop.ToLocalTime())
                    stop = mParam.DateStop.ToLocalTime();

                ResultTable.Rows.Add(row);
            }

            UseResultTable = true;
            return base.Recalculate();
        }

        #region SqlCommand
        /// <summary>
        /// Builds one parameterised command that is reused for every fuel query; the parameters are
        /// added as start, stop and object id, and GetFuelUsage sets them by index in that order.
        /// </summary>
        private void InitSqlCommand()
        {
            SqlConnection conn = AGS.SqlConn;
            mFuelCmd = conn.CreateCommand();
            mFuelCmd.CommandType = CommandType.Text;
            // The SELECT negates the function's fuelUsage value; GetFuelUsage keeps only results
            // above zero.
            mFuelCmd.CommandText = " SELECT -fu.fuelUsage FROM fuelUsage(NULL, @idMeasureObject, @start, @stop, 0) fu ";
            mFuelCmd.Parameters.Add("@start", SqlDbType.DateTime);
            mFuelCmd.Parameters.Add("@stop", SqlDbType.DateTime);
            mFuelCmd.Parameters.Add("@idMeasureObject", SqlDbType.Int);
        }

        /// <summary>
        /// Passes through only a positive float result; no command, a null or non-float result, a
        /// value not above zero and a logged SqlException all give 0.
        /// </summary>
        private float GetFuelUsage(int idMO, DateTime start, DateTime stop)
        {
            if (mFuelCmd == null)
                return 0f;
            float res = -1f;
            try
            {
                mFuelCmd.Parameters[0].Value = start;
                mFuelCmd.Parameters[1].Value = stop;
                mFuelCmd.Parameters[2].Value = idMO;
                object obj = mFuelCmd.ExecuteScalar();
                if (obj != null && obj is float)
                {
                    res = (float)obj;
                    if (res > 0)
                        return res;
                }
            }
            catch (SqlException ex)
            {
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, ex);
            }
            return 0f;
        }
        #endregion

        /// <summary>
        /// Adds to list each row of table whose interval overlaps the window t1 to t2, clipped to
        /// that window, with a NULL distance counted as 0.
        /// </summary>
        private void FillList(List<EventObj> list, DateTime t1, DateTime t2, DataTable table)
        {
            foreach (DataRow row in table.Rows)
            {
                DateTime start = (DateTime)row["start"];
                DateTime stop = (DateTime)row["stop"];
                if (start >= t2 || stop <= t1) continue;

                double distance = DBNull.Value.Equals(row["distance"]) ? 0 : (double)row["distance"];
				EventObj obj = new EventObj(start, stop, distance);
				obj.Trim(t1, t2);
                list.Add(obj);
            }
        }

        /// <summary>
        /// Loads both event sets for the requested range with the same query shape, which differ
        /// only in aggregate id. On a SqlException it logs the error, shows it, leaves RowsFetched
        /// at -1 and returns false.
        /// </summary>
        public override bool ReadData()
        {
            SqlStmt Stmt = null;
            RowsFetched = -1;
            try
            {
                Stmt = new SqlStmt(AGS.SqlConn);
                Stmt.InitQuery();
                Stmt.Append("   SELECT ei.start, ei.stop, ROUND(ei.distance,1) AS distance");
                Stmt.Append("     FROM ViewEvents ei  ");
                Stmt.Append("    WHERE ei.idAggregateValue = @idAgregWork  ");
                Stmt.Append("      AND ei.idMeasureObject = @idMeasureObj  ");
                // An event is kept if it starts before the range ends and stops after it begins,
                // so events crossing the edges are loaded and are clipped per day later.
                Stmt.Append("      AND ei.start < @stop  ");
                Stmt.Append("      AND ei.stop > @start ");
                Stmt.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
                Stmt.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
                Stmt.AddParameter("@idMeasureObj", SqlDbType.Int, mParam.MOID);
                Stmt.AddParameter("@idAgregWork", SqlDbType.Int, 1);
                Stmt.PrepareQuery();
                mWorkTable.Load(Stmt.Execute(CommandBehavior.Default));
                Stmt.Reset(); 

                Stmt = new SqlStmt(AGS.SqlConn);
                Stmt.InitQuery();
                Stmt.Append("   SELECT ei.start, ei.stop, ROUND(ei.distance,1) AS distance ");
                Stmt.Append("     FROM ViewEvents ei  ");
                Stmt.Append("    WHERE ei.idAggregateValue = @idAgregBiz  ");
                Stmt.Append("      AND ei.idMeasureObject = @idMeasureObj  ");
                Stmt.Append("      AND ei.start < @stop  ");
                Stmt.Append("      AND ei.stop > @start ");
                Stmt.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
                Stmt.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
                Stmt.AddParameter("@idMeasureObj", SqlDbType.Int, mParam.MOID);
                // The business query takes its aggregate id from the parameters, while the work
                // query above uses a fixed one.
                Stmt.AddParameter("@idAgregBiz", SqlDbType.Int, mParam.Aggreg);
                Stmt.PrepareQuery();
                mBizTable.Load(Stmt.Execute(CommandBehavior.Default));
                // RowsFetched counts the rows of both tables together.
                RowsFetched = mWorkTable.Rows.Count + mBizTable.Rows.Count;

                Stmt.Close();
            }
            catch (SqlException ex)
            {
                if (Stmt != null) Stmt.Close();
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(Torlafen.LangTools.LC.Localizer["Messages.DbReadError"] + ex.Message,
                    Torlafen.LangTools.LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK,
                    MessageBoxIconA.Error);
                return false;
            }
            finally
            {
                if (Stmt != null) Stmt.Close();
            }

            return base.ReadData();
        }
    }

    /// <summary>
    /// A time interval with a distance; Time is kept equal to Stop - Start, and Distance follows it
    /// proportionally whenever Trim shortens the interval.
    /// </summary>
    internal class EventObj
	{
		public DateTime Start;
		public DateTime Stop;
		public TimeSpan Time;
		public double Distance;

		public EventObj(DateTime start, DateTime stop, double distance)
		{
			Start = start;
			Stop = stop;
			Distance = distance;
			Time = Stop - Start;
		}

		/// <summary>
		/// Length of the overlap with obj: the earlier stop minus the later start; it is negative
		/// for disjoint intervals, so Recalculate calls IsOverlaped first.
		/// </summary>
		public TimeSpan TimeDiff(EventObj obj)
		{
			DateTime st1 = Stop < obj.Stop ? Stop : obj.Stop;
			DateTime st2 = Start > obj.Start ? Start : obj.Start;
			return st1 - st2;
		}
		/// <summary>
		/// The part of obj's distance inside the overlap, by time: overlap seconds times
		/// obj.Distance divided by obj's length; a zero-length obj gives 0.
		/// </summary>
		public double DistDiff(EventObj obj)
		{
			TimeSpan ts = TimeDiff(obj);
			double a = ts.TotalSeconds;
			double b = obj.Time.TotalSeconds;
			if (b == 0) return 0;
			return a * obj.Distance / b;
		}

		/// <summary>
		/// The comparisons are strict, so intervals that only touch at an end do not overlap.
		/// </summary>
		public bool IsOverlaped(EventObj obj)
		{
			return Start < obj.Stop && Stop > obj.Start;
		}

		/// <summary>
		/// Clips the interval to t1..t2 and scales Distance by new length over old; 08:00-10:00
		/// with 40 km trimmed to end at 09:00 gives 40 * 3600 / 7200 = 20 km.
		/// </summary>
		public void Trim(DateTime t1, DateTime t2)
		{
			Start = Start < t1 ? t1 : Start;
			Stop = Stop > t2 ? t2 : Stop;
			TimeSpan ts = Stop - Start;
			if (ts != Time)
			{
				Distance = Distance * ts.TotalSeconds / Time.TotalSeconds;
				Time = ts;
			}
		}
	}
}
