/*
 * Builds one summary row per local day for a single vehicle from its route, effective work, work
 * and fuel data. Parameters must be set first; ReadData then loads each kind of event into its own
 * table (routes and effective work only in the agAll aggregation) and runs a fuel query day by day
 * into mFuelTable. Recalculate walks the report range day by day, clips every stored interval to
 * that day to get times, breaks and prorated distance, and fills ResultTable. A second pass over
 * the finished rows carries fuel levels from one day to the next and folds any jump between them
 * into that day's usage.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using Torlafen.DataTypes;
using Torlafen.DBTools;
using Torlafen.Kernel;
using Torlafen.LangTools;

namespace Torlafen.Reports
{

  public class RscpKpoDataSet : ReportDataSet
  {
    /// <summary>
    /// Holds intervals from GetEffectiveWork; the daily work time of these rows becomes EngineTime.
    /// </summary>
    private DataTable mTmpTable;
    /// <summary>
    /// Holds intervals from GetWork; their daily work time becomes WorkTimeMo.
    /// </summary>
    private DataTable mWorkMoTable;
    /// <summary>
    /// No columns are declared here; the first DataTable.Load creates them from the fuel query's
    /// result set, so the column names are the query aliases.
    /// </summary>
    private DataTable mFuelTable;

    private RscpKpoParamsObj mParam;

    public RscpKpoDataSet() : base()
    {
      AddColumn(ResultTable, "WrkDay", typeof (DateTime));

      AddColumn(ResultTable, "StartTime", typeof (DateTime));
      AddColumn(ResultTable, "StopTime", typeof(DateTime));
      AddColumn(ResultTable, "StartTimeStr", typeof(string));
      AddColumn(ResultTable, "StopTimeStr", typeof(string));
      // Time columns hold whole seconds. WorkTime is the span from the first start to the last
      // stop of the day, while RouteTime sums only the route intervals.
      AddColumn(ResultTable, "WorkTime", typeof (int));
      AddColumn(ResultTable, "RouteTime", typeof(int));
      AddColumn(ResultTable, "Distance", typeof (double));

      AddColumn(ResultTable, "WorkTimeMo", typeof(int));
      AddColumn(ResultTable, "EngineTime", typeof(int));
      AddColumn(ResultTable, "IdleTime", typeof(int));
      AddColumn(ResultTable, "BreakTime", typeof(int));
      AddColumn(ResultTable, "BreakCnt", typeof(int));
      AddColumn(ResultTable, "EffectTime", typeof(double));

      AddColumn(ResultTable, "FuelStart", typeof(double));
      AddColumn(ResultTable, "FuelStop", typeof(double));
      AddColumn(ResultTable, "FuelUsage", typeof(double));
      AddColumn(ResultTable, "FuelTank", typeof(double));
      AddColumn(ResultTable, "FUsagePH", typeof(double));
      AddColumn(ResultTable, "FUsageKM", typeof(double));


      AddColumn(EntryTable, "WrkStart", typeof(DateTime));
      AddColumn(EntryTable, "WrkStop", typeof(DateTime));
      AddColumn(EntryTable, "Distance", typeof(double));

      mTmpTable = new DataTable();
      mTmpTable.BeginInit();
      AddColumn(mTmpTable, "WrkStart", typeof(DateTime));
      AddColumn(mTmpTable, "WrkStop", typeof(DateTime));
      AddColumn(mTmpTable, "Distance", typeof(double));
      mTmpTable.TableName = "TmpTable";
      DataSet.Tables.Add(mTmpTable);
      mTmpTable.EndInit();

      mWorkMoTable = new DataTable();
      mWorkMoTable.BeginInit();
      AddColumn(mWorkMoTable, "WrkStart", typeof(DateTime));
      AddColumn(mWorkMoTable, "WrkStop", typeof(DateTime));
      AddColumn(mWorkMoTable, "Distance", typeof(double));
      mWorkMoTable.TableName = "WorkMoTable";
      DataSet.Tables.Add(mWorkMoTable);
      mWorkMoTable.EndInit();

      mFuelTable = new DataTable();
      mFuelTable.BeginInit();
      mFuelTable.TableName = "FuelTable";
      DataSet.Tables.Add(mFuelTable);
      mFuelTable.EndInit();
    }

    #region object properites

    /// <summary>
    /// The setter stores a copy made through the RscpKpoParamsObj copy constructor; the cast throws
    /// for any other parameter type.
    /// </summary>
    public override IReportParameters Parameters
    {
      get { return mParam;}

      set 
      {
        mParam = new RscpKpoParamsObj((RscpKpoParamsObj)value);
      }
    }

    #endregion

    public override bool Recalculate()
    {
      System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
      sw.Start();

      DateTime t1;

      UseResultTable = true;
      // Only the first day starts at the local DateStart time; each later day starts at midnight.
      // A range running from day 1 at 14:00 to day 3 at 09:00 gives rows for day 1 (from 14:00),
      // day 2 and day 3.
      for (t1 = ((DateTime) mParam.DateStart).ToLocalTime(); t1 < ((DateTime)mParam.DateStop).ToLocalTime(); t1 = DateUtilities.GetStartOfDay(t1.AddDays(1)))
      {
        // If anything fails for one day, the error is logged and that day gets no row, and the
        // loop goes on to the next day.
        try
        {
          WorkDaySummary workDaySummary = GetWorkSummary(t1, EntryTable);
          WorkDaySummary tmpSummary = GetWorkSummary(t1, mTmpTable);
          WorkDaySummary workMoSummary = GetWorkSummary(t1, mWorkMoTable);
          FuelUsageSummary fuelUsageSummary = GetFuelUsageSummary(t1);

          DataRow row = ResultTable.NewRow();
          row["WrkDay"] = t1.Date;

          if (workDaySummary != null)
          {
            row["StartTime"] = workDaySummary.StartWork;
            row["StopTime"] = workDaySummary.StopWork;
            TimeSpan workTimeTs = workDaySummary.StopWork - workDaySummary.StartWork;
            row["WorkTime"] = (int)workTimeTs.TotalSeconds;
            row["RouteTime"] = (int)workDaySummary.WorkTime.TotalSeconds;
            row["Distance"] = workDaySummary.Distance;
            row["BreakTime"] = (int)workDaySummary.BreakTime.TotalSeconds;
            row["BreakCnt"] = workDaySummary.BreakCnt;
          }

          // EngineTime is always set to an integer, so the IdleTime subtraction below has a value
          // to work with.
          if (tmpSummary != null)
          {
            row["EngineTime"] = (int)tmpSummary.WorkTime.TotalSeconds;
          }
          else
          {
            row["EngineTime"] = 0;
          }

          if (workMoSummary != null)
          {
            row["WorkTimeMo"] = (int)workMoSummary.WorkTime.TotalSeconds;
            // EffectTime is engine time divided by work time, e.g. 3600 s over 5400 s gives about
            // 0.67; it stays DBNull when the work time is zero.
            if (tmpSummary != null && workMoSummary.WorkTime.TotalSeconds != 0)
              row["EffectTime"] = tmpSummary.WorkTime.TotalSeconds / workMoSummary.WorkTime.TotalSeconds;

            // EntryTable is filled only in agAll mode, so in any other mode start, stop and span
            // come from the work intervals, and RouteTime, Distance and the break columns stay
            // DBNull.
            if (workDaySummary == null && mParam.AggValue != (int)EAggregateValues.agAll)
            {
              row["StartTime"] = workMoSummary.StartWork;
              row["StopTime"] = workMoSummary.StopWork;
              TimeSpan workTimeTs = workMoSummary.StopWork - workMoSummary.StartWork;
              row["WorkTime"] = (int)workTimeTs.TotalSeconds;
            }
          }
          else
          {
            row["WorkTimeMo"] = 0;
            row["EffectTime"] = DBNull.Value;
          }
          // Both operands are set as ints on every path above; a negative result is possible if
          // engine time exceeds work time.
          row["IdleTime"] = (int)row["WorkTimeMo"] - (int)row["EngineTime"];
          if (fuelUsageSummary != null)
          {
            row["FuelStart"] = fuelUsageSummary.LevelStart;
            row["FuelStop"] = fuelUsageSummary.LevelStop;
            row["FuelUsage"] = fuelUsageSummary.FuelUsage;
            row["FuelTank"] = fuelUsageSummary.FuelTank;


            if (workMoSummary != null && workMoSummary.WorkTime.TotalSeconds != 0 && fuelUsageSummary.FuelUsage > 0)
            {
              // Fuel per hour of work time, e.g. usage 12 over 5400 s gives 12 / 1.5 = 8.0.
              row["FUsagePH"] = fuelUsageSummary.FuelUsage / ((double) workMoSummary.WorkTime.TotalSeconds / 3600.0);
            }
            if (workDaySummary != null && workDaySummary.Distance > 0 && fuelUsageSummary.FuelUsage > 0)
            {
              // Fuel per 100 distance units, e.g. usage 12 over a distance of 150 gives 8.0.
              row["FUsageKM"] = fuelUsageSummary.FuelUsage / workDaySummary.Distance * 100.0;
            }
          }
          // Formatted after the fallback above so the strings match whichever source filled
          // StartTime and StopTime.
          row["StartTimeStr"] = row["StartTime"] != DBNull.Value ? ((DateTime) row["StartTime"]).ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss") : "";
          row["StopTimeStr"] = row["StopTime"] != DBNull.Value ? ((DateTime)row["StopTime"]).ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss") : "";
          ResultTable.Rows.Add(row);
        }
        catch (Exception ex)
        {
          FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, ex);
        }
      }
      // Second pass, in row order: if the previous day's closing level and today's opening level
      // differ by at least 0.1, the difference is added to today's usage. Closing 50.0 followed by
      // opening 45.0 with usage 8 gives 13; closing 40.0 followed by opening 45.0 gives 3. Rates
      // are recomputed only when the result is positive, this time from WorkTime and Distance, and
      // a negative result leaves the usage as it was.
      double lastFuelStop = -1;
      foreach (DataRow row in ResultTable.Rows)
      {
        double currentFuelStart = -1;
        if (lastFuelStop >= 0 && row["FuelStart"] != DBNull.Value)
        {
          currentFuelStart = (double)row["FuelStart"];
          if (Math.Abs(Math.Round(lastFuelStop - currentFuelStart, 1)) >= 0.1)
          {
            double val = (double)row["FuelUsage"] + (lastFuelStop - currentFuelStart);
            if (val > 0)
            {
              if (row["WorkTime"] != DBNull.Value && ((int)row["WorkTime"]) > 0)
              {
                row["FUsagePH"] = val / ((int)row["WorkTime"] / 3600.0);
              }
              if (row["Distance"] != DBNull.Value && ((double)row["Distance"]) > 0)
              {
                row["FUsageKM"] = val / (double)row["Distance"] * 100.0;
              }
            }
            if (val >= 0)
              row["FuelUsage"] = val;
          }
        }
        // A day with no fuel data leaves lastFuelStop as it was, so the next comparison uses the
        // most recent known level.
        if (row["FuelStop"] != DBNull.Value)
        {
          lastFuelStop = (double)row["FuelStop"];
        }
        // Days with neither work time nor engine time show blanks instead of zeros in these three
        // columns.
        if ((int)row["WorkTimeMo"] == 0 && (int)row["EngineTime"] == 0)
        {
          row["WorkTimeMo"] = DBNull.Value;
          row["EngineTime"] = DBNull.Value;
          row["IdleTime"] = DBNull.Value;
        }
      }
      sw.Stop();
      Console.WriteLine(string.Format("Przeliczanie - time elapsed : {0:F2}", sw.Elapsed.TotalMilliseconds));

      return base.Recalculate();
    }

    /// <summary>
    /// Returns null when no row overlaps the day. Rows are stored in UTC and compared in local
    /// time; each interval is cut at t1 (the report start on the first day) and at the day's end,
    /// and gaps between consecutive overlapping intervals are added to BreakTime, which depends on
    /// the rows being ordered by start as ReadData loads them.
    /// </summary>
    private WorkDaySummary GetWorkSummary(DateTime t1, DataTable table)
    {
      WorkDaySummary summary = null;
      TimeSpan timeSpan;
      TimeSpan wholeTimeSpan;
      DateTime endOfDay = DateUtilities.GetEndOfDay(t1).AddSeconds(1);

      double routeDistance = 0.0;
      int breakCnt = 0;
      foreach (DataRow row in table.Rows)
      {
        DateTime workStart = ((DateTime)row["WrkStart"]).ToLocalTime();
        DateTime workStop = ((DateTime)row["WrkStop"]).ToLocalTime();
        if (!DBNull.Value.Equals(row["Distance"]))
          routeDistance = (double)row["Distance"];
        else
          routeDistance = 0.0;
        if (workStart < t1.Date.AddDays(1) && workStop > t1.Date)
        {
          wholeTimeSpan = workStop - workStart;
          workStart = t1 > workStart ? t1 : workStart;
          workStop = (t1.Date != workStop.Date) ? endOfDay : workStop;
          timeSpan = workStop - workStart;

          if (summary == null)
          {
            summary = new WorkDaySummary();
            summary.StartWork = workStart.ToUniversalTime();
            summary.WorkTime = TimeSpan.Zero;
            summary.BreakTime = TimeSpan.Zero;
          }
          else
          {
            summary.BreakTime += (workStart.ToUniversalTime() - summary.StopWork);
          }

          summary.StopWork = workStop.ToUniversalTime();
          summary.WorkTime += timeSpan;

          if (wholeTimeSpan.TotalSeconds != 0)
          {
            // Distance is prorated by the share of the interval inside the day: a route of 20
            // lasting 2 h with 30 min on this day adds 5.0. Zero-length intervals add neither
            // distance nor to the count.
            summary.Distance += Math.Round(routeDistance * (timeSpan.TotalSeconds / wholeTimeSpan.TotalSeconds), 1);
            breakCnt++;
          }
        }
      }
      if (summary != null)
        summary.BreakCnt = breakCnt - 1;
      return summary;
    }

    /// <summary>
    /// Takes the first fuel row whose local date equals the day's date. The values are read as
    /// float, and the three levels are rounded to one decimal while FuelTank is not.
    /// </summary>
    private FuelUsageSummary GetFuelUsageSummary(DateTime t1)
    {
      FuelUsageSummary summary = null;

      foreach (DataRow row in mFuelTable.Rows)
      {
        DateTime rowDate = ((DateTime)row["WrkDay"]).ToLocalTime();
        if (rowDate.Date == t1.Date)
        {
          summary = new FuelUsageSummary();
          summary.LevelStart = Math.Round((float)row["fuelStart"], 1);
          summary.LevelStop = Math.Round((float)row["fuelStop"], 1);
          summary.FuelUsage = Math.Round((float)row["fuelUsage"], 1);
          summary.FuelTank = (float)row["fuelTank"];
          break;
        }
      }

      return summary;
    }

    public override bool ReadData()
    {
      System.Data.SqlClient.SqlConnection sc = null;
      SqlStmt sqlStmt = null;
      // Starts at -1 before any counts are added.
      RowsFetched = -1;

      try
      {
        sc = AGS.SqlConn;
        BradeZa.Vehicle.IVehicle v = BradeZa.BradeZa.CreateInstance(sc).GetVehicle(mParam.MOID);
        System.Collections.Generic.IEnumerable<BradeZa.VehicleEvent.IVehicleEvent> events;
        if (mParam.AggValue == (int)EAggregateValues.agAll)
        {
          // Route and effective-work events are loaded only for the agAll aggregation; work events
          // are loaded in every mode.
          events = v.GetRoutes(mParam.DateStart, mParam.DateStop, BradeZa.VehicleEvent.EventLoadDetails.None).OrderBy(x => x.StartTime);

          SetupDataTable(EntryTable, events);

          RowsFetched = EntryTable.Rows.Count;

          Tick(RowsFetched);

          events = v.GetEffectiveWork(mParam.DateStart, mParam.DateStop, BradeZa.VehicleEvent.EventLoadDetails.None).OrderBy(x => x.StartTime);

          SetupDataTable(mTmpTable, events);

          RowsFetched += mTmpTable.Rows.Count;

          Tick(RowsFetched);

        }
        events = v.GetWork(mParam.DateStart, mParam.DateStop, BradeZa.VehicleEvent.EventLoadDetails.None).OrderBy(x => x.StartTime);

        SetupDataTable(mWorkMoTable, events);

        RowsFetched += mWorkMoTable.Rows.Count;

        Tick(RowsFetched);

        // The connection is released before the fuel query opens its own, and setting sc to null
        // keeps the finally block from releasing it a second time.
        AGS.SqlConnMgr.Unlock(sc);
        sc = null;
       
        sqlStmt = new SqlStmt(AGS.SqlConn);
        sqlStmt.InitQuery();
        // The query negates fuelUsage, and WrkDay echoes @start so GetFuelUsageSummary can match
        // each row to its day.
        sqlStmt.Append(" SELECT @start AS WrkDay, fu.fuelStart, fu.fuelStop, (fu.fuelUsage * -1) AS fuelUsage, fu.fuelTank " +
                       "   FROM fuelUsage2(NULL, @idMeasureObj, @start, @stop, 0, @idAgg) fu ");
        DateTime dT1 = mParam.DateStart.ToLocalTime();
        DateTime dT2 = mParam.DateStop.ToLocalTime();
        // The first window runs from the local start to the end of that day, or to DateStop when
        // that comes first.
        if (dT2 > DateUtilities.GetEndOfDay(dT1))
          dT2 = DateUtilities.GetEndOfDay(dT1);
        int id = mParam.AggValue;
        // The fuel function gets agDay in place of agAll; every other aggregation value is passed
        // through unchanged.
        if (id == (int)EAggregateValues.agAll)
          id = (int)EAggregateValues.agDay;
        sqlStmt.AddParameter("@start", SqlDbType.DateTime, dT1.ToUniversalTime());
        sqlStmt.AddParameter("@stop", SqlDbType.DateTime, dT2.ToUniversalTime());
        sqlStmt.AddParameter("@idMeasureObj", SqlDbType.Int, mParam.MOID);
        sqlStmt.AddParameter("@idAgg", SqlDbType.Int, id);
        sqlStmt.PrepareQuery();
        // The statement is prepared once and only its values change. For a range from day 1 at
        // 14:00 to day 3 at 09:00, the windows are day 1 from 14:00, all of day 2, and day 3 up to
        // 09:00.
        while (dT1 < mParam.DateStop.ToLocalTime())
        {
          sqlStmt.SetValue("@start", dT1.ToUniversalTime());
          sqlStmt.SetValue("@stop", dT2.ToUniversalTime());
          mFuelTable.Load(sqlStmt.Execute(CommandBehavior.SingleRow));

          dT1 = DateUtilities.GetStartOfDay(dT1.AddDays(1));
          dT2 = DateUtilities.GetEndOfDay(dT2.AddDays(1));
          if (dT2 > mParam.DateStop.ToLocalTime())
            dT2 = mParam.DateStop.ToLocalTime();
        }

        RowsFetched += mFuelTable.Rows.Count;
        sqlStmt.Close();
        sqlStmt = null;
      }
      catch (System.Data.SqlClient.SqlException e)
      {
        FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, e);
        TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message, LC.Localizer["Messages.SqlError"],
          MessageBoxButtons.OK, MessageBoxIconA.Error);
        return false;
      }
      finally
      {
        if (sc != null)
        {
          AGS.SqlConnMgr.Unlock(sc);
          sc = null;
        }
        if (sqlStmt != null)
          sqlStmt.Close();
      }
      return base.ReadData();
    }

    /// <summary>
    /// Each event is clipped to the report's DateStart/DateStop. Its distance is estimated over the
    /// whole report range, and DBNull is stored when no estimate is returned.
    /// </summary>
    private void SetupDataTable(DataTable table, IEnumerable<BradeZa.VehicleEvent.IVehicleEvent> routes)
    {
      foreach(BradeZa.VehicleEvent.IVehicleEvent evt in routes)
      {
        DataRow row = table.NewRow();
        row["WrkStart"] = evt.StartTime < mParam.DateStart ? mParam.DateStart : evt.StartTime;
        row["WrkStop"] = evt.StopTime > mParam.DateStop ? mParam.DateStop : evt.StopTime;
        var distance = evt.EstimatedDistance(mParam.DateStart, mParam.DateStop);
        if (distance != null)
          row["Distance"] = distance;
        else
          row["Distance"] = DBNull.Value;
        table.Rows.Add(row);
      }
    }
  }
}
