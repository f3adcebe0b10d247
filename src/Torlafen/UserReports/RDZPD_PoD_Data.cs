/*
 * Builds a day-by-day report for one measured object that compares fuel increases recorded in
 * FuelChanges with distributor fuel records from FMVehicleExpenses. For each day it also shows
 * odometer values, distance, work time and average consumption since the previous fill day.
 * ReadData must run first: it loads the vehicle fills into EntryTable and the distributor records
 * into a temporary table, each with at most one extra record from before the start date.
 * Recalculate then turns those rows into ResultTable, pulling sync counters, route lengths, work
 * time and fuel usage from the database, and copies the per-day totals into ChartTable.
 * SyncCounterLst holds the odometer synchronisations, sorted by read time, that the nearest-sync
 * lookups search.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using Torlafen.DataTypes;
using Torlafen.DBTools;
using Torlafen.FleetMgr;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.MapControl;
using Torlafen.Reports;
using Torlafen.UserReports;
using FentaTo.Log;

namespace Torlafen.UserReports
{
  /// <summary>
  /// ResultTable gets one row per local calendar day that has at least one vehicle or distributor
  /// fill; any column the calculation does not set stays DBNull.
  /// </summary>
  public class RdzpdPoDDataSet : ReportDataSet
  {
    /// <summary>
    /// Distributor records (date, value) read from FMVehicleExpenses; vehicle fills go into the
    /// inherited EntryTable instead.
    /// </summary>
    DataTable mTmpTable;
    private RdzpdPoDParamsObj mParam;
    /// <summary>
    /// Set when either pre-start query returned a row; SetupResultTable then drops result rows
    /// dated outside DateStart..DateStop.
    /// </summary>
    private bool mFoundPrev;
    /// <summary>
    /// Reloaded for MOID on every recalculation and searched by read time in GetDates and
    /// GetCounterDistribValue.
    /// </summary>
    private SyncCounterLst mSyncCounterLst = new SyncCounterLst();   // Syncroniziration
    /// <summary>
    /// Loaded for the widened date range from GetDates and queried with GetLen between the
    /// first-fill starts of consecutive fill days.
    /// </summary>
    private RoutesLst mRoutesLst = new RoutesLst();                  // Lenght
    /// <summary>
    /// Loaded with SystemAgregation.Manual for the same range; GetTime gives the seconds of work
    /// between two fill starts.
    /// </summary>
    private RoutesLst mWorkLst = new RoutesLst();                    // Work

    /// <summary>
    /// ChartTable keeps the day as a formatted text label, while ResultTable keeps a DateTime, so
    /// SetupChartData converts between them.
    /// </summary>
    public RdzpdPoDDataSet()
    {
      AddColumn(ChartTable, "TankDay",      Type.GetType("System.String"));
      AddColumn(ChartTable, "FuelSum",      Type.GetType("System.Double"));
      AddColumn(ChartTable, "FuelSumD",     Type.GetType("System.Double"));

      AddColumn(ResultTable, "TankDay",     Type.GetType("System.DateTime"));
      AddColumn(ResultTable, "FuelSum",     Type.GetType("System.Double"));
      AddColumn(ResultTable, "FuelSumD",    Type.GetType("System.Double"));
      AddColumn(ResultTable, "Difference",  Type.GetType("System.Double"));
      AddColumn(ResultTable, "TankTime",    Type.GetType("System.Int32"));  // seconds
      AddColumn(ResultTable, "NumeratorGps",    Type.GetType("System.Double"));
      AddColumn(ResultTable, "NumeratorDistrib",Type.GetType("System.Double"));
      AddColumn(ResultTable, "NumeratorsDif",Type.GetType("System.Double"));
      AddColumn(ResultTable, "LenFromTank",     Type.GetType("System.Double"));
      AddColumn(ResultTable, "FuelUsage",       Type.GetType("System.Double"));

      AddColumn(ResultTable, "AvgUsedFuel",     typeof(double));
      AddColumn(ResultTable, "AvgUsedFuelDystr",typeof(double));
      AddColumn(ResultTable, "WTimeFromTank",   typeof(int));
      AddColumn(ResultTable, "AvgUsedFuelPH",   typeof(double));
      AddColumn(ResultTable, "AvgUsedFuelDystrPH",  typeof(double));

      AddColumn(ResultTable, "Longitude",       Type.GetType("System.Double"));
      AddColumn(ResultTable, "Latitude",        Type.GetType("System.Double"));
      AddColumn(ResultTable, "IdMeasureObject",  Type.GetType("System.Int32"));

      // The temporary table is added to the report DataSet so it lives beside the base tables;
      // BeginInit/EndInit bracket its setup.
      mTmpTable = new DataTable();
      ((System.ComponentModel.ISupportInitialize)(mTmpTable)).BeginInit();
      mTmpTable.TableName = "TmpTable";
      DataSet.Tables.Add(mTmpTable);
      ((System.ComponentModel.ISupportInitialize)(mTmpTable)).EndInit();
    }

    /// <summary>
    /// Настройки отчета
    /// </summary>
    public override IReportParameters Parameters
    {
      get
      {
        return mParam;
      }
      set
      {
        // The incoming value is cast to RdzpdPoDParamsObj and wrapped in a new instance built from
        // it; the getter returns that stored instance.
        mParam = new RdzpdPoDParamsObj((RdzpdPoDParamsObj)value);
      }
    }

    /// <summary>
    /// Each source is read twice into the same table: first a TOP 1 query for the newest positive
    /// record before DateStart, then every record in the range. The earlier record therefore comes
    /// first and can act as the previous fill for the first in-range day. A SqlException is logged
    /// and shown, and false is returned without calling the base; otherwise base.ReadData gives the
    /// result.
    /// </summary>
    public override bool ReadData()
    {
      SqlStmt lStmt = null;
      mFoundPrev = false;

      try
      {
        //               Бак по времени закачки
        #region Чтение записей FuelChanges та FuelChangeDesc
        lStmt = new SqlStmt(AGS.SqlConn);
        lStmt.InitQuery();
        lStmt.Append("SELECT TOP 1 b.start, b.stop, ROUND(b.changeVal, 1) as changeVal, a.latitude, a.longitude ");
        lStmt.Append("  FROM FuelChanges a ");
        lStmt.Append("  JOIN FuelChangeDesc b ON a.idFuelChange = b.idFuelChange AND b.best = 1 ");
        lStmt.Append("  JOIN FuelAgregation g ON (g.idFuelAgregation = a.idFuelAgregation) ");
        lStmt.Append(" WHERE a.accepted > 0 ");
        lStmt.Append("   and a.idMeasureObject = @idMeasureObj ");
        lStmt.Append("   and b.Start < @start ");
        lStmt.Append("   and b.changeVal > 0 ");
        lStmt.Append("   and g.idAggregationValue = @idAgg ");
        // Descending order with TOP 1 picks the newest fill before the start, not the oldest.
        lStmt.Append(" ORDER BY b.start DESC ");
        lStmt.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
        lStmt.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
        lStmt.AddParameter("@idMeasureObj", SqlDbType.Int, mParam.MOID);
        lStmt.AddParameter("@idAgg", SqlDbType.Int, 1);
        lStmt.PrepareQuery();
        EntryTable.Load(lStmt.Execute(CommandBehavior.Default));
        if (EntryTable.Rows.Count == 1) 
          mFoundPrev = true;
        lStmt.Close();

        lStmt = new SqlStmt(AGS.SqlConn);
        lStmt.InitQuery();
        lStmt.Append("SELECT b.start, b.stop, ROUND(b.changeVal, 1) as changeVal, a.latitude, a.longitude ");
        lStmt.Append("  FROM FuelChanges a ");
        lStmt.Append("  JOIN FuelChangeDesc b ON a.idFuelChange = b.idFuelChange AND b.best = 1 ");
        lStmt.Append("  JOIN FuelAgregation g ON (g.idFuelAgregation = a.idFuelAgregation) ");
        lStmt.Append(" WHERE a.accepted > 0 ");
        lStmt.Append("   and a.idMeasureObject = @idMeasureObj ");
        // The vehicle range is half-open (Start >= start and Start < stop).
        lStmt.Append("   and b.Start >= @start ");
        lStmt.Append("   and b.Start < @stop ");
        lStmt.Append("   and b.changeVal > 0 ");
        lStmt.Append("   and g.idAggregationValue = @idAgg ");
        lStmt.Append(" ORDER BY b.start ");
        lStmt.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
        lStmt.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
        lStmt.AddParameter("@idMeasureObj", SqlDbType.Int, mParam.MOID);
        lStmt.AddParameter("@idAgg", SqlDbType.Int, 1);
        lStmt.PrepareQuery();
        EntryTable.Load(lStmt.Execute(CommandBehavior.Default));
        // The count includes the pre-start row when one was found.
        RowsFetched = EntryTable.Rows.Count;
        lStmt.Close();
        #endregion Чтение записей FuelChanges та FuelChangeDesc

        //              Бак Распределителя
        #region Чтение записей FMVehicleExpenses
        lStmt = new SqlStmt(AGS.SqlConn);
        lStmt.InitQuery();
        lStmt.Append("SELECT TOP 1 ve.date, ROUND(ve.value, 1) as value ");
        lStmt.Append("  FROM FMVehicleExpenses ve ");
        lStmt.Append(" WHERE ve.date < @start ");
        lStmt.Append("   AND ve.idVehicle = @idMeasureObj ");
        lStmt.Append("   and ve.value > 0 ");
        lStmt.Append("   AND ve.idEType = @eType ");
        lStmt.Append(" ORDER BY ve.date DESC ");
        lStmt.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
        lStmt.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
        lStmt.AddParameter("@idMeasureObj", SqlDbType.Int, mParam.MOID);
        lStmt.AddParameter("@eType", SqlDbType.Int, 1);
        lStmt.PrepareQuery();
        mTmpTable.Load(lStmt.Execute(CommandBehavior.Default));
        if (mTmpTable.Rows.Count == 1)
          mFoundPrev = true;
        lStmt.Close();

        lStmt = new SqlStmt(AGS.SqlConn);
        lStmt.InitQuery();
        lStmt.Append("SELECT ve.date, ROUND(ve.value, 1) as value ");
        lStmt.Append("  FROM FMVehicleExpenses ve ");
        lStmt.Append(" WHERE ve.date >= @start ");
        // Unlike the vehicle query, the distributor range includes the stop instant.
        lStmt.Append("   AND ve.date <= @stop ");
        lStmt.Append("   AND ve.idVehicle = @idMeasureObj ");
        lStmt.Append("   and ve.value > 0 ");
        lStmt.Append("   AND ve.idEType = @eType ");
        lStmt.Append(" ORDER BY ve.date ");
        lStmt.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
        lStmt.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
        lStmt.AddParameter("@idMeasureObj", SqlDbType.Int, mParam.MOID);
        lStmt.AddParameter("@eType", SqlDbType.Int, 1);
        lStmt.PrepareQuery();
        mTmpTable.Load(lStmt.Execute(CommandBehavior.Default));
        // RowsFetched ends as the total row count of both tables.
        RowsFetched += mTmpTable.Rows.Count;
        lStmt.Close();
        #endregion Чтение записей FMVehicleExpenses
      }
      catch (SqlException ex)
      {
        if (lStmt != null)
          lStmt.Close();
        Logs.Log(Logs.LogLevel.Error, ex);
        TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message,
          LC.Localizer["Messages.SqlError"],
          MessageBoxButtons.OK,
          MessageBoxIconA.Error);
        return false;
      }
      finally
      {
        if(lStmt != null) lStmt.Close();
      }

      return base.ReadData();
    }

    #region Пересчет

    /// <summary>
    /// The order matters: the chart is built from the finished ResultTable, so days removed by the
    /// filter or the date trim do not appear in the chart either.
    /// </summary>
    public override bool Recalculate()
    {
      SetupResultTable();
      SetupChartData();
      UseResultTable = true;
      return true;
    }

    /// <summary>
    /// Walks day by day over the loaded data. For each day it combines the vehicle and distributor
    /// totals into one row and adds distance, fuel usage and averages measured from the previous
    /// fill day. Filtered days are dropped, and finally any pre-start days are trimmed away.
    /// </summary>
    private void SetupResultTable()
    {
      // Список синхр
      mSyncCounterLst.LoadList(mParam.MOID);
      DateTime lStart, lStop;
      // With no rows in either table, ResultTable is left as it is and no lists are loaded.
      if (!GetDates(out lStart, out lStop))
        return;

      // Список пробегов
      mRoutesLst.LoadList(mParam.MOID, lStart, lStop);
      // Список работы
      mWorkLst.LoadList(mParam.MOID, lStart, lStop, SystemAgregation.Manual);

      // The loop starts at the start of the day of the earliest loaded date and runs while the day
      // is before DateStop in local time.
      DateTime fromDate = lStart.GetStartOfDay();
      TankDaySummary prevVehicleTank = null;
      TankDaySummary prevDistrTank = null;
      
      while (fromDate < mParam.DateStop.ToLocalTime())
      {
        // An exception on one day is logged and only that day is lost; the loop still moves on to
        // the next day.
        try
        {
          TankDaySummary vehicleFuelTankTotal = GetVehicleTank(fromDate);
          TankDaySummary distrFuelTankTotal = GetDistrTank(fromDate);
        
          // Days with neither a vehicle nor a distributor fill produce no row.
          if (vehicleFuelTankTotal != null || distrFuelTankTotal != null)
          {
            DataRow newResultRow = ResultTable.NewRow();
            newResultRow["TankDay"] = fromDate.Date;

            if(vehicleFuelTankTotal != null)
            {
              newResultRow["IdMeasureObject"] = vehicleFuelTankTotal.IdMeasureObject;
              newResultRow["FuelSum"] = vehicleFuelTankTotal.FuelSum;
              // The summed duration of all of the day's fills, truncated to whole seconds.
              newResultRow["TankTime"] = (int)vehicleFuelTankTotal.TankTime.TotalSeconds;
              newResultRow["Longitude"] = vehicleFuelTankTotal.Lon;
              newResultRow["Latitude"] = vehicleFuelTankTotal.Lat;

              //          ПРОБЕГ 
              // Пробег из БД 
              newResultRow["NumeratorGps"] = AGS.GetOdometer(vehicleFuelTankTotal.IdMeasureObject, vehicleFuelTankTotal.FirstTankStart) ?? 0d;

              // Пробег из зап
              if(prevVehicleTank != null)
              {
                // Distance between the first fill start of the previous vehicle fill day and that
                // of this day.
                double len = mRoutesLst.GetLen(prevVehicleTank.FirstTankStart, vehicleFuelTankTotal.FirstTankStart);
                newResultRow["LenFromTank"] = len;
                // Топливо затраченное на Пробег
                double fu = GetFuel(prevVehicleTank.FirstTankStart + prevVehicleTank.TankTime, vehicleFuelTankTotal.FirstTankStart);
                newResultRow["FuelUsage"] = fu;
                // Средний расход на пробеге, л/100 км
                if (len != 0)
                  newResultRow["AvgUsedFuel"] = fu * 100 / len;
                // Время работы, с
                int wt = mWorkLst.GetTime(prevVehicleTank.FirstTankStart, vehicleFuelTankTotal.FirstTankStart);
                newResultRow["WTimeFromTank"] = wt;
                // Средний расход за час работы, л/у.ч.
                if (wt > 0)
                  newResultRow["AvgUsedFuelPH"] = fu / (wt / 3600.0);
                }
              // The previous tank is updated even if the filter below later drops this day's row.
              prevVehicleTank = vehicleFuelTankTotal;
            }
            else
            {
              // A day without vehicle fills gets zeros here, so the difference and the chart still
              // have a number.
              newResultRow["FuelSum"] = 0.0;
              newResultRow["TankTime"] = 0;
            }

            if (distrFuelTankTotal != null)
            {
              // This writes the same MOID as the vehicle branch, so the value does not depend on
              // which side is present.
              newResultRow["IdMeasureObject"] = distrFuelTankTotal.IdMeasureObject;
              newResultRow["FuelSumD"] = distrFuelTankTotal.FuelSum;

              //              ПРОБЕГ 
              // Распределитель
              double? _odo = GetCounterDistribValue(distrFuelTankTotal.FirstTankStart);
              if(_odo.HasValue)
                newResultRow["NumeratorDistrib"] = _odo.Value;

              // Пробег из зап
              if (prevDistrTank != null)
              {
                double len = 0;
                // The distance is reused from this row's vehicle calculation. It is computed from
                // the distributor fill starts only when no vehicle fills were loaded at all;
                // otherwise it stays 0 and no distributor average is written.
                if (newResultRow["LenFromTank"] != DBNull.Value)
                  len = (double)newResultRow["LenFromTank"];
                else if (EntryTable.Rows.Count == 0) // нет бака, читаем из БД
                {
                  len = mRoutesLst.GetLen(prevDistrTank.FirstTankStart, distrFuelTankTotal.FirstTankStart);
                  newResultRow["LenFromTank"] = len;
                }
                // Средний расход на пробеге, л/100 км
                if (len != 0)
                  newResultRow["AvgUsedFuelDystr"] = distrFuelTankTotal.FuelSum * 100 / len;

                // Время работы, с
                int wt = 0;
                // Work time follows the same rule as the distance: reuse the vehicle value,
                // otherwise compute it only when EntryTable is empty.
                if (newResultRow["WTimeFromTank"] != DBNull.Value)
                  wt = (int)newResultRow["WTimeFromTank"];
                else if (EntryTable.Rows.Count == 0) // нет бака, читаем из БД
                {
                  wt = mWorkLst.GetTime(prevDistrTank.FirstTankStart, distrFuelTankTotal.FirstTankStart);
                  newResultRow["WTimeFromTank"] = wt;
                }
                // Средний расход за час работы, л/у.ч.
                if (wt > 0)
                  newResultRow["AvgUsedFuelDystrPH"] = distrFuelTankTotal.FuelSum / (wt / 3600.0);
              }
              prevDistrTank = distrFuelTankTotal;
            }
            else
            {
              newResultRow["FuelSumD"] = 0.0;
            }

            #region Пост. расч
            // A DBNull side counts as zero; if both sides were DBNull, Difference would stay
            // DBNull.
            bool vIsNull = DBNull.Value.Equals(newResultRow["FuelSum"]);
            bool dIsNull = DBNull.Value.Equals(newResultRow["FuelSumD"]);
            if(vIsNull == false && dIsNull == false)
            {
              newResultRow["Difference"] = (double)newResultRow["FuelSum"] - (double)newResultRow["FuelSumD"];
            }
            if (vIsNull == true && dIsNull == false)
            {
              newResultRow["Difference"] = 0.0 - (double)newResultRow["FuelSumD"];
            }
            if (vIsNull == false && dIsNull == true)
            {
              newResultRow["Difference"] = (double)newResultRow["FuelSum"];
            }

            // The first flag tests NumeratorDistrib and the second NumeratorGps; the result is the
            // distributor reading minus the GPS odometer, with an absent side taken as zero.
            bool vNumIsNull = DBNull.Value.Equals(newResultRow["NumeratorDistrib"]);
            bool dNumIsNull = DBNull.Value.Equals(newResultRow["NumeratorGps"]);
            if (vNumIsNull == false && dNumIsNull == false)
            {
              newResultRow["NumeratorsDif"] = (double)newResultRow["NumeratorDistrib"] - (double)newResultRow["NumeratorGps"];
            }
            if (vNumIsNull == true && dNumIsNull == false)
            {
              newResultRow["NumeratorsDif"] = 0.0 - (double)newResultRow["NumeratorGps"];
            }
            if (vNumIsNull == false && dNumIsNull == true)
            {
              newResultRow["NumeratorsDif"] = (double)newResultRow["NumeratorDistrib"];
            }

            #endregion Пост. расч

            // With FiltrTankDif set to 5, a Difference of -3.2 has magnitude below 5 and the row
            // is dropped, while 6.0 is kept. The day must be advanced before continue, because
            // continue skips the increment at the end of the loop body.
            if (mParam.FiltrTankDif > 0)
            {
              double dif = (double)newResultRow["Difference"];
              if (mParam.FiltrTankDif > Math.Abs(dif))
              {
                fromDate = fromDate.AddDays(1).GetStartOfDay();
                continue; 
              }
            }

            ResultTable.Rows.Add(newResultRow);
          }
        }
        catch(Exception exc)
        {
          Logs.Log(Logs.LogLevel.Error, exc);
        }

        fromDate = fromDate.AddDays(1).GetStartOfDay();        
      }

      // Rows from before the start exist only to give the first in-range day a previous fill.
      // Iterating backwards keeps RemoveAt from shifting rows that have not been visited yet.
      if (mFoundPrev)
      {
        for (int i = ResultTable.Rows.Count - 1; i >= 0; i--)
        {
          DataRow row = ResultTable.Rows[i];
          if ((DateTime)row["TankDay"] > mParam.DateStop || (DateTime)row["TankDay"] < mParam.DateStart)
            ResultTable.Rows.RemoveAt(i);
        }
      }
    }

    /// <summary>
    /// Takes the sync closest in time to t and returns its counter when the sync is on the same
    /// calendar date or less than 10 hours away in either direction. For example, a fill at 23:00
    /// and a sync at 06:00 the next day are 7 hours apart, so the counter is returned; a gap of 12
    /// hours on different dates gives null.
    /// </summary>
    private double? GetCounterDistribValue(DateTime t)
    {
      double? val = 0.0d;
      BaseSyncCounter sync = mSyncCounterLst.NearestSynch(t);
      if (sync == null)
        return null;

      val = (double)sync.Counter.Value;
      if (t.Date == sync.ReadTime.Value.Date)
        return val;

      TimeSpan tsDif = t - sync.ReadTime.Value;
      if (Math.Abs(tsDif.TotalHours) < 10)
        return val;

      return null;
    }

    /// <summary>
    /// Returns false with MinValue dates when both tables are empty. Otherwise it spans the first
    /// to the last loaded record, preferring vehicle fills (start of the first row, stop of the
    /// last) over distributor dates, and widens the span toward nearby sync times.
    /// </summary>
    private bool GetDates(out DateTime start, out DateTime stop)
    {
      int rc = EntryTable.Rows.Count;
      int tmpc = mTmpTable.Rows.Count;
      if (rc == 0 && tmpc == 0)
      {
        start = stop = DateTime.MinValue;
        return false;
      }

      if (rc > 0)
      {
        DataRow rf = EntryTable.Rows[0];
        DataRow rl = EntryTable.Rows[rc - 1];
        start = (DateTime)rf["start"];
        stop = (DateTime)rl["stop"];
      }
      else
      {
        DataRow rf = mTmpTable.Rows[0];
        DataRow rl = mTmpTable.Rows[tmpc - 1];
        start = (DateTime)rf["date"];
        stop = (DateTime)rl["date"];
      }

      // For syncs at 10:00 on the 1st, 09:00 on the 5th and 12:00 on the 9th, a start at 08:00 on
      // the 6th maps to 09:00 on the 5th.
      DateTime mostSmaSync = mSyncCounterLst.NearestSmallerSynchTime(start);
      DateTime mostBigSync = mSyncCounterLst.NearestSmallerSynchTime(stop);

      // The start can only move earlier and the stop can only move later.
      start = start > mostSmaSync? mostSmaSync : start;
      stop = stop > mostBigSync ? stop : mostBigSync;

      return true;
    }

    /// <summary>
    /// Суммарные заправки распределителя за суточный отрезок времени
    /// </summary>
    private TankDaySummary GetDistrTank(DateTime t1)
    {
      TankDaySummary t = null;

      foreach (DataRow r in mTmpTable.Rows)
      {
        DateTime date = ((DateTime)r["date"]).ToLocalTime();

        if (t1.Date == date.Date)
        {
          if (t == null)
          {
            t = new TankDaySummary();
            t.IdMeasureObject = mParam.MOID;
            t.FuelSum = (double)r["value"];
            t.FirstTankStart = date.ToUniversalTime();
          }
          else
          {
            t.FuelSum += (double)r["value"];
          }
        }
      }

      return t;
    }

    /// <summary>
    /// Суммарные заправки машины за суточный отрезок времени
    /// </summary>
    private TankDaySummary GetVehicleTank(DateTime t1)
    {
      TankDaySummary t = null;      

      foreach (DataRow r in EntryTable.Rows)
      {
        DateTime start = ((DateTime)r["start"]).ToLocalTime();
        DateTime stop = ((DateTime)r["stop"]).ToLocalTime();

        if (t1.Date == start.Date)
        {
          if (t == null)
          {
            t = new TankDaySummary();
            t.IdMeasureObject = mParam.MOID;
            t.FuelSum = (double)r["changeVal"];
            t.TankTime = stop - start;
            if (!DBNull.Value.Equals(r["Longitude"]))
              t.Lon = (double)r["Longitude"];
            if (!DBNull.Value.Equals(r["Latitude"]))
              t.Lat = (double)r["Latitude"];
            t.FirstTankStart = start.ToUniversalTime();
          }
          else
          {
            t.FuelSum += (double)r["changeVal"];
            t.TankTime += stop - start;
            // Later fills supply coordinates only while the current pair fails
            // LonLat.CorectCoordinate.
            if (!LonLat.CorectCoordinate(t.Lon, t.Lat))
            {
              if (!DBNull.Value.Equals(r["Longitude"]))
                t.Lon = (double)r["Longitude"];
              if (!DBNull.Value.Equals(r["Latitude"]))
                t.Lat = (double)r["Latitude"];
            }
          }
        }

      }

      return t;
    }

    private void SetupChartData()
    {
      foreach(DataRow row in ResultTable.Rows)
      {
        DataRow chartRow = ChartTable.NewRow();
        DateTime day = (DateTime)row["TankDay"];
        // A label like "03-14 - Thu"; the day abbreviation follows the current culture.
        chartRow["TankDay"] = day.ToString("MM-dd - ddd");

        chartRow["FuelSum"] = row["FuelSum"];
        chartRow["FuelSumD"] = row["FuelSumD"];
        ChartTable.Rows.Add(chartRow);
      }

    }

    /// <summary>
    /// Returns the first row of the fuelUsage function for MOID between start and stop, with the
    /// sign negated. It returns 0 when no row comes back, and also after a SqlException has been
    /// logged and shown.
    /// </summary>
    private double GetFuel(DateTime start, DateTime stop)
    {
      double ret = 0;
      SqlStmt stmt = null;
      try
      {
        stmt = new SqlStmt(AGS.SqlConn);
        stmt.InitQuery();
        stmt.Append(" SELECT (-fu.fuelUsage) AS fuelUsage ");
        stmt.Append("   FROM fuelUsage(NULL, @fidMeasureObj, @fstart, @fstop, 0) fu ");
        stmt.AddParameter("@fstart", SqlDbType.DateTime, start);
        stmt.AddParameter("@fstop", SqlDbType.DateTime, stop);
        stmt.AddParameter("@fidMeasureObj", SqlDbType.Int, mParam.MOID);
        stmt.PrepareQuery();
        stmt.Execute();
        if(stmt.Read())
          ret = stmt.GetDouble(0);

        stmt.Close();

      }
      catch (SqlException ex)
      {
        if (stmt != null)
          stmt.Close();
        Logs.Log(Logs.LogLevel.Error, ex);
        TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message,
          LC.Localizer["Messages.SqlError"],
          MessageBoxButtons.OK,
          MessageBoxIconA.Error);
      }
      finally
      {
        if (stmt != null) stmt.Close();
      }

      return ret;
    }

    /// <summary>
    /// Adds a zero-volume vehicle fill whose start and stop are both 14 days before DateStart; its
    /// coordinates stay DBNull, which GetVehicleTank skips.
    /// </summary>
    private bool ReadMinNoTank()
    {
      DataRow minRow = EntryTable.NewRow();
      minRow["start"] = mParam.DateStart.AddDays(-14);
      minRow["stop"] = mParam.DateStart.AddDays(-14);
      minRow["changeVal"] = 0;
      EntryTable.Rows.Add(minRow);

      return true;
    }
    #endregion Пересчет
  }

  /// <summary>
  /// Синхронизации одометра
  /// </summary>
  public class SyncCounterLst : List<BaseSyncCounter>
  {
    /// <summary>
    /// Replaces the list with the object's syncs for counter type 1, ordered by readTime. The
    /// NearestSmaller lookups depend on that order. After a SqlException the rows already read stay
    /// in the list.
    /// </summary>
    public void LoadList(int idMO)
    {
      Clear();
      SqlStmt stmt = null;
      try
      {
        stmt = new SqlStmt(AGS.SqlConn);
        stmt.InitQuery();
        stmt.Append("SELECT idSyncCounter, readTime, counter, writeTime, idUser, idSyncType ");
        stmt.Append(" FROM FMSyncCounter ");
        stmt.Append("WHERE idMeasureObject = @idMeasureObject ");
        stmt.Append("  AND idCounterType = @counterType "); 
        stmt.Append("ORDER BY readTime ");
        stmt.AddParameter("@idMeasureObject", SqlDbType.Int, idMO);
        stmt.AddParameter("@counterType", SqlDbType.Int, 1);
        stmt.PrepareQuery();
        stmt.Execute();
        while (stmt.Read())
        {
          BaseSyncCounter sync = new BaseSyncCounter();
          sync.IdMeasureObject = idMO;
          stmt.GetInt32(0);
          sync.IdSyncCounter = stmt.GetSqlInt32(0);
          sync.ReadTime = stmt.GetSqlDateTime(1);
          sync.Counter = stmt.GetSqlInt32(2);
          sync.WriteTime = stmt.GetSqlDateTime(3);
          sync.IdUser = stmt.GetSqlInt32(4);
          sync.IdSyncType = stmt.GetSqlInt32(5);

          Add(sync);
        }

        stmt.Close();
      }
      catch (SqlException exSql)
      {
        if (stmt != null)
          stmt.Close();
        Logs.Log(Logs.LogLevel.Error, exSql);
        TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + exSql.Message,
          LC.Localizer["Messages.SqlError"],
          MessageBoxButtons.OK,
          MessageBoxIconA.Error);
      }
      finally
      {
        if (stmt != null) stmt.Close();
      }
    }

    /// <summary>
    /// Returns t when the list is empty. Otherwise it returns the read time just before the first
    /// sync later than t minus 8 hours. If the earliest sync is already later, it returns the
    /// earliest sync's time, and if no sync is later, it returns the last sync's time.
    /// </summary>
    public DateTime NearestSmallerSynchTime(DateTime t)
    {
      DateTime dm = t.AddHours(-8);
      DateTime dsync = t;
      if (Count == 0)
        return t;

      foreach (BaseSyncCounter sync in this)
      {
        if (dm < sync.ReadTime.Value && dsync != t)
        {
          return dsync;
        }

        dsync = sync.ReadTime.Value;
      }

      return dsync;
    }

    /// <summary>
    /// Read time with the smallest absolute distance to t; on a tie the earlier sync wins because
    /// the comparison is strict; returns t when the list is empty.
    /// </summary>
    public DateTime NearestSynchTime(DateTime t)
    {
      TimeSpan tsDif;
      DateTime dsync = t;
      double minDif = double.MaxValue;
      if (Count == 0)
        return t;

      foreach (BaseSyncCounter sync in this)
      {
        tsDif = t - sync.ReadTime.Value;
        double totalSec = Math.Abs(tsDif.TotalSeconds);
        if (minDif > totalSec)
        {
          minDif = totalSec;
          dsync = sync.ReadTime.Value;
        }
      }

      return dsync;
    }

    /// <summary>
    /// Same search as NearestSmallerSynchTime, but it returns the sync object and null for an empty
    /// list.
    /// </summary>
    public BaseSyncCounter NearestSmallerSynch(DateTime t)
    {
      DateTime dm = t.AddHours(-8);
      BaseSyncCounter sync = null;
      if (Count == 0)
        return sync;

      foreach (BaseSyncCounter key in this)
      {
        if (dm < key.ReadTime.Value && sync != null)
        {
          return sync;
        }

        sync = key;
      }

      return sync;
    }

    /// <summary>
    /// Sync with the smallest absolute distance to t, the earlier one on a tie; null for an empty
    /// list.
    /// </summary>
    public BaseSyncCounter NearestSynch(DateTime t)
    {
      TimeSpan tsDif;
      BaseSyncCounter sync = null;
      double minDif = double.MaxValue;
      if (Count == 0)
        return sync;

      foreach (BaseSyncCounter key in this)
      {
        tsDif = t - key.ReadTime.Value;
        double totalSec = Math.Abs(tsDif.TotalSeconds);
        if (minDif > totalSec)
        {
          minDif = totalSec;
          sync = key;
        }
      }

      return sync;
    }
  }
}
