/*
 * Builds a refuelling report per vehicle that sets fuel-level changes seen by the tank sensor
 * beside fuel purchases recorded as vehicle expenses. ReadData sets the order: the shift lists
 * come first, then the sensor changes grouped per vehicle and aggregation value. The purchases are
 * attached to those groups, and the last event before the period is stored in each group's First.
 * Drivers, counters and between-tank figures are added next, then locations. FillMainList flattens
 * everything into rows and RecalcPrintTable copies them into ResultTable. Every step reads and
 * writes the shared mResultData list, so the steps must run in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

using FentaTo.Log;

using Torlafen.Kernel;
using static Torlafen.Kernel.AGS;
using Torlafen.DBTools;
using Torlafen.Utils;
using Torlafen.MapControl;
using Torlafen.MapInterface;
using Torlafen.DataTypes;
using Torlafen.LangTools;
using Torlafen.Organizer;
using Torlafen.UserReports;
using static Torlafen.Maps.MInf;

using BradeZa.Vehicle;
using BradeZaWebApi.Application.Shared.VehicleExpenses;

namespace Torlafen.Reports
{
  // ======================================================================
  //  ОТЧЕТ: РЗТУ, ПОЛ
  // ----------------------------------------------------------------------
  public class RztuPolDataSet : ReportDataSet
  {
    /// <summary>
    /// Working copy of the report options, set through Parameters; every query and filter below
    /// reads it.
    /// </summary>
    private RztuPolParamsObj mParam;
    /// <summary>
    /// One entry per vehicle and aggregation-value pair, in the order LoadFuelChanges met them;
    /// LoadFuelExpenses can append more entries. Every later step walks this list and fills in the
    /// items.
    /// </summary>
    private List<MOFuelChanges> mResultData = new List<MOFuelChanges>();
    /// <summary>
    /// Shift periods per vehicle id, filled at the start of ReadData and used to tag or filter
    /// events by shift.
    /// </summary>
    private Dictionary<int, List<ShiftData>> mShiftLstDict = new Dictionary<int, List<ShiftData>>();
    /// <summary>
    /// Flattened report rows built by FillMainList from mResultData; RecalcPrintTable turns them
    /// into the DataTable.
    /// </summary>
    private List<RztuPolItemRow> mMainList = new List<RztuPolItemRow>();

    // ----------------------------------------------------------------------
    //  конструктор: инициализируем таблицу с результатами
    // ----------------------------------------------------------------------
    public RztuPolDataSet()
      : base()
    {
      // Column names here must match the keys RecalcPrintTable writes, or that assignment throws.
      AddColumn(ResultTable, "Counter", Type.GetType("System.String"));     
      AddColumn(ResultTable, "WorkerName", Type.GetType("System.String"));  
      AddColumn(ResultTable, "FuelStart", Type.GetType("System.Double"));   
      AddColumn(ResultTable, "FuelStop", Type.GetType("System.Double"));    
      AddColumn(ResultTable, "FuelTank", Type.GetType("System.Double"));    
      AddColumn(ResultTable, "FuelTankFleet", Type.GetType("System.Double"));
      AddColumn(ResultTable, "FuelTankDiff", Type.GetType("System.Double")); 
      AddColumn(ResultTable, "FuelDown", Type.GetType("System.Double")); 
      AddColumn(ResultTable, "FuelUsedBT", Type.GetType("System.Double")); 
      AddColumn(ResultTable, "RoutesLenBT", Type.GetType("System.Double"));
      AddColumn(ResultTable, "WorkTimeBT", Type.GetType("System.String"));  
      AddColumn(ResultTable, "FleetFuelUsedBT", Type.GetType("System.Double"));
      AddColumn(ResultTable, "FuelUsageAvgH", Type.GetType("System.Double"));
      AddColumn(ResultTable, "FuelUsageAvg100Km", Type.GetType("System.Double"));
      AddColumn(ResultTable, "FuelUsageFleetAvgH", Type.GetType("System.Double"));
      AddColumn(ResultTable, "FuelUsageFleetAvg100Km", Type.GetType("System.Double")); 
      
      AddColumn(ResultTable, "RowType", Type.GetType("System.Int32")); 
      AddColumn(ResultTable, "ShiftName", Type.GetType("System.String")); 
      AddColumn(ResultTable, "RowName", Type.GetType("System.String")); 
      AddColumn(ResultTable, "TankLocalize", Type.GetType("System.String")); 
      AddColumn(ResultTable, "FuelTankFleetSum", Type.GetType("System.Double")); 
      AddColumn(ResultTable, "RoutesLenFleetBT", Type.GetType("System.Double")); 

      AddColumn(ResultTable, "FuelUsageFleetAvg100KmVer2", Type.GetType("System.Double"));
    }

    // ----------------------------------------------------------------------
    internal List<RztuPolItemRow> MainList
    {
      // Valid only after FillMainList has run; before that it is empty.
      get { return mMainList; }
    }

    // ----------------------------------------------------------------------
    public override IReportParameters Parameters
    {
      get { return mParam; }
      // The incoming value must be a RztuPolParamsObj or the cast throws; a new object is built
      // from it and kept, rather than the caller's instance.
      set { mParam = new RztuPolParamsObj((RztuPolParamsObj)value); }
    }

    // ----------------------------------------------------------------------
    //  читаем данные
    // ----------------------------------------------------------------------
    public override bool ReadData()
    {
      // Reset the counters and collections so that repeated calls do not mix results from earlier
      // runs.
      this.RowsFetched = 0;
      mResultData.Clear();
      mShiftLstDict.Clear();

      // Refresh the vehicle card cache before the vehicle list is filtered by tags.
      AGS.CacheMgr.RefreshCache(DataTypes.CardFiles.Vehicles);
      // Получаем список выбранных машин
      List<int> moLst = mParam.GetMOListFiltrByTags();
      // A null list is treated as failure, while an empty list (checked below) is a valid empty
      // report.
      if (moLst == null)
        return false;

      // The chosen options are saved to configuration before the empty check, so they are kept
      // even when no vehicle matches.
      AGS.Config.PutValue("/Reports/RZTU_POL/Tanks", mParam.Tanks);
      AGS.Config.PutValue("/Reports/RZTU_POL/Losses", mParam.Losses);
      AGS.Config.PutValue("/Reports/RZTU_POL/MainTank", mParam.MainTank);
      AGS.Config.PutValue("/Reports/RZTU_POL/OtherTank", mParam.OtherTank);

      if (moLst.Count == 0)
        return true;

      //Get Shifts
      ShiftCalculator sc = new ShiftCalculator();
      // Shifts are computed for the whole period and all selected vehicles at once;
      // LoadFuelChanges drops rows for vehicles with no entry here.
      mShiftLstDict = sc.GetShiftForVehicles(mParam.DateStart, mParam.DateStop, mParam.ShiftNo, moLst);

      // Each step below returns false on a database error and stops the build; the steps already
      // run leave their partial data in mResultData.
      if (!LoadFuelChanges(moLst))
        return false;

      if (!GetFirstFuelChanges())
        return false;

      // Purchase records are loaded when losses and tanks are both on or both off, or when losses
      // are off. The case Losses on with Tanks off, which shows only drops, skips them.
      if (mParam.Losses == mParam.Tanks || mParam.Losses == false)
      {
        if (!LoadFuelExpenses(moLst))
          return false;

        if (!GetFirstFuelExpenses())
          return false;
      }

      // Drivers must be resolved after the purchases are attached, because items that only have a
      // purchase are matched by purchase time.
      if (!GetWorkers())
        return false;

      if (!GetCounters())
        return false;

      // Between-tank time, fuel and distance are computed only in the by-shifts mode with no
      // single shift chosen (ShiftNo 0).
      if (mParam.ByShifts && mParam.ShiftNo == 0)
      {
        DataBetweenTanks();
        if (mParam.Losses == mParam.Tanks || mParam.Losses == false)
        {
          FleetFUBetweenTanks();
        }
      }
      
      // Location runs before GetAreas, because GetAreas appends area names to the location text
      // set here.
      GetTankLocation();
      if (AGS.Config.GetValue("/Reports/RSLOT_PO/ShowAreas", false))
        GetAreas();
      FillMainList();

      // The base call runs only after the main list is complete.
      return base.ReadData();
    }

    // ----------------------------------------------------------------------
    private bool GetCounters()
    {
      SqlConnection conn = null;
      try
      {
        conn = AGS.SqlConn;
        BradeZa.BradeZa.CreateInstance(conn);

        foreach (MOFuelChanges mo in mResultData)
        {
          // pPrev holds the counter at the previous refuelling. The first item of a group measures
          // from the group's First event when there is one.
          double pPrev = 0;
          if (mo.First != null)
          {
            // GetOdometer prefers engine hours and falls back to the odometer, and it returns -1
            // when neither exists. That makes pPrev non-positive and suppresses LenBT for the next
            // item.
            pPrev = GetOdometer(mo.First.IdMeasureObject, mo.First.TankTime, mo.First);
          }
          foreach (RztuPolItem it in mo.Items)
          {
            it.Counter = GetOdometer(it.IdMeasureObject, it.TankTime, it);
            // Example: pPrev 1200 and Counter 1350 give LenBT 150. With pPrev 0 or -1, LenBT stays
            // unset.
            if (pPrev > 0)
            {
              it.LenBT = it.Counter - pPrev;
            }
            // pPrev advances even when the current counter is -1, so the next item gets no LenBT
            // either.
            pPrev = it.Counter;
          }
        }
      }
      catch (SqlException e)
      {
        Logs.Log(Logs.LogLevel.Error, e);
        return false;
      }
      finally
      {
        if (conn != null)
          SqlConnMgr.Unlock(conn);
        // Also frees the cached vehicle and its own connection, which GetOdometer locked.
        ReleaseVehicle();
      }
      return true;
    }

    // ----------------------------------------------------------------------
    //  запрос: первый пункт => Перезаправки без аномалий и расходов
    // ----------------------------------------------------------------------
    private bool LoadFuelChanges(List<int> idMos)
    {
      SqlStmt ss = null;
      SqlConnection conn = AGS.SqlConn;

      try
      {
        ss = new SqlStmt(conn);
        ss.InitQuery();
        // Reads every accepted sensor refuelling or drop in the period. Column positions 0 to 13
        // are relied on by the reads in the loop below.
        ss.Append("SELECT fc.idMeasureObject, fg.idAggregationValue, fc.idFuelAgregation, fc.idFuelChange, fb.start, fb.stop, ROUND(fb.changeVal, 1), "); //7
        ss.Append("       fc.accepted, fc.latitude, fc.longitude, ");
        ss.Append("       flSt.average AS levelStart, flEnd.average AS levelStop, ");
        ss.Append("       p.idParameter, RTRIM(p.name) AS ParamName ");
        ss.Append("  FROM FuelChangeDesc fb ");
        ss.Append("  JOIN FuelChanges fc ON (fc.idFuelChange = fb.idFuelChange AND fc.accepted > 0) ");
        ss.Append("  JOIN FuelLevels flSt ON (flSt.idFuelLevel = fc.idFuelLevelStart) ");
        ss.Append("  JOIN FuelLevels flEnd ON (flEnd.idFuelLevel = fc.idFuelLevelStop)  ");
        ss.Append("  JOIN FuelAgregation fg ON (fg.idFuelAgregation = fc.idFuelAgregation) ");
        ss.Append("  JOIN Parameters p ON (p.idParameter = fg.idParameter) ");
        ss.Append(" WHERE fb.best = 1 ");
        ss.Append("   AND fb.Start >= @start ");
        ss.Append("   AND fb.Start < @stop ");
        // When the Tanks and Losses flags differ, only one sign of change is kept: rises if Tanks
        // is on, drops otherwise. When they are equal, both signs are kept.
        if (mParam.Losses != mParam.Tanks)
        {
          if (mParam.Tanks == true)
          {
            ss.Append("   AND fb.changeVal > 0 ");
          }
          else
          {
            ss.Append("   AND fb.changeVal < 0 ");
          }
        }
        // Exactly one of MainTank and OtherTank selects aggregation value 1 or excludes it. Both
        // on or both off adds no filter, and @idAgg is then not declared.
        if (mParam.MainTank == true && mParam.OtherTank == false)
        {
          ss.Append("   AND fg.idAggregationValue = @idAgg ");
        }
        else if (mParam.MainTank == false && mParam.OtherTank == true)
        {
          ss.Append("   AND fg.idAggregationValue != @idAgg ");
        }
        // The vehicle ids are placed into the SQL text as a list produced by GetIdsMOStr; they are
        // not passed as parameters.
        ss.AppendFormat(" AND fc.idMeasureObject IN ({0}) ", mParam.GetIdsMOStr(idMos));
        // This sort order is required: the grouping below starts a new group whenever the vehicle
        // or the aggregation value changes from the previous row.
        ss.Append(" ORDER BY fc.idMeasureObject, fg.idAggregationValue, fb.start ");
        ss.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
        ss.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
        if (mParam.MainTank != mParam.OtherTank)
        {
          ss.AddParameter("@idAgg", SqlDbType.Int, 1);
        }
        ss.PrepareQuery();

        ss.Execute();

        MOFuelChanges tmpMO = null;
        ShiftData shift = null;
        // Example of grouping: rows (5,1),(5,1),(5,2),(7,1) give three groups. Items with the same
        // pair that were not adjacent would start a separate group.
        while (ss.Read())
        {
          DateTime tt = ss.GetDateTime(4);
          int mo = ss.GetInt32(0);
          List<ShiftData> shiftLst;
          // Rows of a vehicle with no shift list are skipped entirely, because all the handling
          // sits inside this branch.
          if (mShiftLstDict.TryGetValue(mo, out shiftLst))
          {
            bool found = false;
            shift = null;
            foreach (ShiftData sd in shiftLst)
            {
              // The shift is found by the change start time, with both ends of the shift included.
              // The shift is kept on the item even when no filtering applies.
              if (tt >= sd.Start && tt <= sd.Stop)
              {
                found = true;
                shift = sd;
                break;
              }
            }
            // With a single shift chosen, events outside every shift of the vehicle are dropped.
            if (mParam.ByShifts && mParam.ShiftNo != 0)
            {
              if (!found)
              {
                continue;
              }
            }
            else if (!mParam.ByShifts && mParam.FromHour != mParam.ToHour)
            {
              // Without shifts, a day-of-week and time-of-day window applies when FromHour differs
              // from ToHour. Days is indexed by DayOfWeek, with Sunday at 0, on local time.
              DateTime localTime = ss.GetDateTime(4).ToLocalTime();
              if (!mParam.Days[(int)localTime.DayOfWeek])
              {
                continue;
              }
              // FromHour and ToHour are compared with seconds since local midnight, so they hold
              // seconds.
              int timeInSeconds = (int)localTime.TimeOfDay.TotalSeconds;
              // For a normal window the bounds are inclusive. When From is greater than To, the
              // window wraps midnight: From 79200, To 21600 keeps 10800 but drops 43200.
              if (mParam.FromHour < mParam.ToHour)
              {
                if (timeInSeconds < mParam.FromHour)
                  continue;
                if (timeInSeconds > mParam.ToHour)
                  continue;
              }
              else if (timeInSeconds < mParam.FromHour && timeInSeconds > mParam.ToHour)
              {
                continue;
              }
            }

            RztuPolItem item = new RztuPolItem();
            item.Shift = shift;
            item.IdMeasureObject = ss.GetInt32(0);

            item.IdAggregation = ss.GetInt32(1);
            item.FuelChange = new FuelChangeItem();
            item.FuelChange.IdFuelAgg = ss.GetInt32(2);
            item.FuelChange.IdFuelChange = ss.GetInt32(3);
            item.FuelChange.ChangeStart = ss.GetDateTime(4);
            item.FuelChange.ChangeStop = ss.GetDateTime(5);
            item.FuelChange.Value = ss.GetDouble(6);
            item.FuelChange.Accepted = ss.GetInt8(7) > 0;
            if (!ss.IsNull(8))
              item.FuelChange.Latitude = ss.GetDouble(8);
            if (!ss.IsNull(9))
              item.FuelChange.Longitude = ss.GetDouble(9);
            item.FuelChange.LevelStart = ss.GetDouble(10);
            item.FuelChange.LevelStop = ss.GetDouble(11);
            item.FuelChange.IdParameter = ss.GetInt32(12);
            item.FuelChange.ParamName = ss.GetString(13);
            item.RowType = ERowType.Item;

            // A new group starts only when the vehicle or aggregation value changes from the
            // previous kept row, and this relies on the ORDER BY.
            if (tmpMO == null || tmpMO.Summary.IdMeasureObject != item.IdMeasureObject || tmpMO.Summary.IdAggregation != item.IdAggregation)
            {
              tmpMO = new MOFuelChanges();
              tmpMO.Summary.IdAggregation = item.IdAggregation;
              tmpMO.Summary.IdMeasureObject = item.IdMeasureObject;
              tmpMO.Summary.RowType = ERowType.Summary;
              mResultData.Add(tmpMO);
            }
            tmpMO.Items.Add(item);

            // RowsFetched counts only the rows that pass the filters.
            this.RowsFetched++;
          }
        }

        ss.Close();
      }
      catch (SqlException e)
      {
        ss.Close();
        Logs.Log(Logs.LogLevel.Error, e);
        return false;
      }
      finally
      {
        if (ss != null)
          ss.Close();
        SqlConnMgr.Unlock(conn);
      }
      return true;
    }

    // ----------------------------------------------------------------------
    //  запрос: первый пункт => Перезаправки без аномалий и расходов
    // ----------------------------------------------------------------------
    private bool GetFirstFuelChanges()
    {
      SqlStmt ss = null;
      SqlConnection conn = AGS.SqlConn;

      try
      {
        ss = new SqlStmt(conn);
        ss.InitQuery();
        // Same columns as LoadFuelChanges, but it picks the latest accepted refuelling before the
        // period for one vehicle and aggregation value.
        ss.Append("SELECT TOP 1 fc.idMeasureObject, fg.idAggregationValue, fc.idFuelAgregation, fc.idFuelChange, fb.start, fb.stop, ROUND(fb.changeVal, 1), "); //7
        ss.Append("       fc.accepted, fc.latitude, fc.longitude, ");
        ss.Append("       flSt.average AS levelStart, flEnd.average AS levelStop, ");
        ss.Append("       p.idParameter, RTRIM(p.name) AS ParamName ");
        ss.Append("  FROM FuelChangeDesc fb ");
        ss.Append("  JOIN FuelChanges fc ON (fc.idFuelChange = fb.idFuelChange AND fc.accepted > 0) ");
        ss.Append("  JOIN FuelLevels flSt ON (flSt.idFuelLevel = fc.idFuelLevelStart) ");
        ss.Append("  JOIN FuelLevels flEnd ON (flEnd.idFuelLevel = fc.idFuelLevelStop)  ");
        ss.Append("  JOIN FuelAgregation fg ON (fg.idFuelAgregation = fc.idFuelAgregation) ");
        ss.Append("  JOIN Parameters p ON (p.idParameter = fg.idParameter) ");
        ss.Append(" WHERE fb.best = 1 ");
        // Only rises (changeVal > 0) strictly before DateStart qualify, whatever the Tanks and
        // Losses options are.
        ss.Append("   AND fb.Start < @start ");
        ss.Append("   AND fb.changeVal > 0 ");
        ss.Append("   AND fc.idMeasureObject = @idMo ");
        ss.Append("   AND fg.idAggregationValue = @idAgg ");
        ss.Append(" ORDER BY fb.start DESC ");
        ss.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
        ss.AddParameter("@idAgg", SqlDbType.Int);
        ss.AddParameter("@idMo", SqlDbType.Int);

        // The statement is prepared once; only @idMo and @idAgg are changed for each group.
        ss.PrepareQuery();

        foreach (MOFuelChanges mo in mResultData)
        {
          ss.SetValue("@idMo", mo.Summary.IdMeasureObject);
          ss.SetValue("@idAgg", mo.Summary.IdAggregation);
          ss.Execute();

          if (ss.Read())
          {
            RztuPolItem item = new RztuPolItem();
            item.IdMeasureObject = ss.GetInt32(0);
            item.IdAggregation = ss.GetInt32(1);
            item.FuelChange = new FuelChangeItem();
            item.FuelChange.IdFuelAgg = ss.GetInt32(2);
            item.FuelChange.IdFuelChange = ss.GetInt32(3);
            item.FuelChange.ChangeStart = ss.GetDateTime(4);
            item.FuelChange.ChangeStop = ss.GetDateTime(5);
            item.FuelChange.Value = ss.GetDouble(6);
            item.FuelChange.Accepted = ss.GetInt8(7) > 0;
            if (!ss.IsNull(8))
              item.FuelChange.Latitude = ss.GetDouble(8);
            if (!ss.IsNull(9))
              item.FuelChange.Longitude = ss.GetDouble(9);
            item.FuelChange.LevelStart = ss.GetDouble(10);
            item.FuelChange.LevelStop = ss.GetDouble(11);
            item.FuelChange.IdParameter = ss.GetInt32(12);
            item.FuelChange.ParamName = ss.GetString(13);
            item.RowType = ERowType.Item;

            // The result goes to First, not into Items, so it serves as the starting point for
            // between-tank figures but is not listed as a row.
            mo.First = item;
            this.RowsFetched++;
          }

          // The reader must be closed before the next Execute on the same statement.
          ss.CloseReader();
        }

        ss.Close();
      }
      catch (SqlException e)
      {
        ss.Close();
        Logs.Log(Logs.LogLevel.Error, e);
        return false;
      }
      finally
      {
        if (ss != null)
          ss.Close();
        SqlConnMgr.Unlock(conn);
      }
      return true;
    }

    // ----------------------------------------------------------------------
    //  расход ТС между заправками
    // ----------------------------------------------------------------------
    private void FleetFUBetweenTanks()
    {
      // For each purchase marked Full that follows an earlier full purchase, the litres of this
      // purchase are taken as fuel used since that one. The distance is the counter difference
      // between the two purchase times.
      foreach (MOFuelChanges mo in this.mResultData)
      {
        RztuPolItem prevIt = null;
        int k = 0;
        foreach (RztuPolItem it in mo.Items)
        {
          k++;
          // If the group's First purchase was full, the first item becomes its own predecessor.
          // The equal tank times then send it to the branch that measures from First's purchase
          // time.
          if (k == 1 && mo.First != null)
          {
            if(mo.First.FuelFleet != null && mo.First.FuelFleet.Full)
              prevIt = it;
          }
          // Items whose purchase is missing or not full are skipped, and the previous full one
          // stays as the reference.
          if (prevIt != null && it.FuelFleet != null && it.FuelFleet.Full)
          {
            it.UsedFuelFleetBT = it.FuelFleet.Value;
            // Example: a full purchase at odometer 10000 and the next full one of 45 L at 10600
            // give UsedFuelFleetBT 45 and LenFleetBT 600.
            if (prevIt.FuelFleet != null && prevIt.FuelFleet.TankTime != it.FuelFleet.TankTime)
            {
              it.LenFleetBT = GetLenFleetBT(prevIt.FuelFleet.TankTime, it.FuelFleet.TankTime, it.IdMeasureObject);
            }
            else if(mo.First != null && mo.First.FuelFleet != null)
            {
              it.LenFleetBT = GetLenFleetBT(mo.First.FuelFleet.TankTime, it.FuelFleet.TankTime, it.IdMeasureObject);
            }
            prevIt = it;
          }
          // prevIt moves to every full purchase, including the first one, which had no predecessor
          // to measure from.
          if (it.FuelFleet != null && it.FuelFleet.Full)
          {
            prevIt = it;
          }
        }
      }
      // GetOdometer may have cached a vehicle and locked its connection; this frees both.
      ReleaseVehicle();
    }

    /// <summary>
    /// Distance as the absolute difference of two counter readings. A zero difference returns null,
    /// so that rates per 100 km are not computed against it.
    /// </summary>
    private double? GetLenFleetBT(DateTime start, DateTime stop, int idmo)
    {
      double? res = null;
      double d1 = GetOdometer(idmo, start);
      double d2 = Math.Abs(GetOdometer(idmo, stop) - d1);
      if (d2 > 0)
      {
        res = d2;
      }
      return res;  
    }

    // ----------------------------------------------------------------------
    //  вычисление одометра
    // ----------------------------------------------------------------------
    private IVehicle Vehicle = null;
    private SqlConnection VehicleConn = null;

    /// <summary>
    /// Returns engine hours when the vehicle has them, else the odometer, else -1. When an item is
    /// passed, its CounterType records which counter was used.
    /// </summary>
    private double GetOdometer(int idVehicle, DateTime dt, RztuPolItem item = null)
    {
      // Only the last vehicle is cached, so lookups grouped by vehicle reuse it and alternating
      // vehicles reload it each time. The cached vehicle reads its counters through its
      // connection, which is unlocked when another vehicle replaces it or by ReleaseVehicle.
      if (Vehicle == null || Vehicle.VehicleId != idVehicle)
      {
        ReleaseVehicle();
        VehicleConn = AGS.SqlConn;
        BradeZa.IBradeZa bradeza = BradeZa.BradeZa.CreateInstance(VehicleConn);
        Vehicle = bradeza.GetVehicle(idVehicle);
      }
      // Engine hours take priority over the odometer for the same vehicle and time.
      double? res = Vehicle.GetMotoHours(dt);
      if (res.HasValue)
      {
        if (item != null)
          item.CounterType = CounterTypes.MoHours;
      }
      else
      {
        if (item != null)
          item.CounterType = CounterTypes.Odometr;
        res = Vehicle.GetOdometer(dt);
      }
      if (!res.HasValue)
        return -1;
      return res.Value;
    }

    /// <summary>
    /// Must be called after a run of GetOdometer calls to unlock the vehicle connection. Clearing
    /// Vehicle forces the next lookup to reload.
    /// </summary>
    private void ReleaseVehicle()
    {
      if (VehicleConn != null)
        SqlConnMgr.Unlock(VehicleConn);
      VehicleConn = null;
      Vehicle = null;
    }

    // ----------------------------------------------------------------------
    //  время и расход топлива между баками
    // ----------------------------------------------------------------------
    private bool DataBetweenTanks()
    {
      // For each interval between tanks, sums the seconds spent in work events (aggregate 1)
      // clipped to the interval, and the fuel used in it. Results go to TimeBT (seconds) and
      // UsedFuelBT.
      SqlStmt ss = null;
      SqlConnection conn = AGS.SqlConn;

      try
      {
        ss = new SqlStmt(conn);
        ss.InitQuery();
        ss.AddParameter("@start", SqlDbType.DateTime);
        ss.AddParameter("@stop", SqlDbType.DateTime);
        ss.AddParameter("@idWorkAgg", SqlDbType.Int, 1);
        ss.AddParameter("@idmo", SqlDbType.Int);

        ss.Append("   WITH base AS ( ");
        ss.Append("   SELECT mo.idMeasureObject, ");
        // Events are clipped to the interval: an event from 09:50 to 10:40 with an interval from
        // 10:00 to 12:00 counts 2400 seconds.
        ss.Append("    SUM(DATEDIFF(second, (CASE WHEN ev.start < @start THEN @start ELSE ev.start END), ");
        ss.Append("     (CASE WHEN ev.stop > @stop THEN @stop ELSE ev.stop END))) AS RouteTime ");
        ss.Append("     FROM MeasureObjects mo  ");
        ss.Append("     JOIN Events ev ON ev.idMeasureObject = mo.idMeasureObject ");
        ss.Append("     JOIN EventConditions ec ON (ec.idEventCondition = ev.idEventCondition AND ec.idAggregateValue = @idWorkAgg) ");
        ss.Append("    WHERE mo.idMeasureObject = @idmo ");
        ss.Append("      AND ev.start < @stop ");
        ss.Append("      AND ev.stop > @start  ");
        ss.Append("    GROUP BY mo.idMeasureObject ), ");

        // fuelUsage returns consumption as a negative value, and it is negated here so that fuel
        // used is positive.
        ss.Append("   Fuel AS ( ");
        ss.Append("    SELECT fu.idMeasureObject, -fuelUsage AS UsedFuel FROM ");
        ss.Append("           fuelUsage(NULL, @idmo, @start, @stop, 0) fu ) ");

        // No row is returned when the vehicle had no work events in the interval, since base is
        // then empty. The item keeps its earlier values in that case. With no fuel row,
        // UsedFuelFleet is null through the left join.
        ss.Append("   SELECT b.idMeasureObject, b.RouteTime, f.UsedFuel ");
        ss.Append("     from MeasureObjects mo, base b ");
        ss.Append("     LEFT OUTER JOIN Fuel f ON (f.idMeasureObject = b.idMeasureObject)  ");
        ss.Append("    where b.idMeasureObject = mo.idMeasureObject; ");

        ss.PrepareQuery();
        foreach (MOFuelChanges obj in this.mResultData)
        {
          RztuPolItem prevIt = null;

          int k =0;
          foreach (RztuPolItem it in obj.Items)
          {
            // Drop events neither receive figures nor move the interval start; k counts only the
            // other items.
            if (it.FuelChange != null && it.FuelChange.Value < 0){
              continue;
            }
            k++;
            DateTime? dt1=null;
            DateTime? dt2=null;
            // The first counted item measures from the group's First event. Later ones measure
            // from the previous counted item.
            if (k == 1)
            {
              if (obj.First != null)
              {
                dt1 = obj.First.FirstTankTime;
              }              
            }
            else
            {
              dt1 = prevIt.FirstTankTime;
            }
            dt2 = it.SecondTankTime;
            
            // Without both ends the item gets no figures, but it still becomes the start of the
            // next interval.
            if (!dt1.HasValue || !dt2.HasValue)
            {
              prevIt = it;
              continue;
            }
            ss.SetValue("@idMo", obj.Summary.IdMeasureObject);
            ss.SetValue("@start", dt1.Value);
            ss.SetValue("@stop", dt2.Value);
            ss.Execute();
            if (ss.Read())
            {
              // TimeBT is in seconds, which FillMainList relies on when it converts fuel per
              // second into fuel per hour.
              it.TimeBT = ss.IsNull(1) ? (int?)null : ss.GetSqlInt32(1).Value;
              it.UsedFuelBT = ss.IsNull(2) ? (double?)null : ss.GetDouble(2);
            }

            prevIt = it;
            ss.CloseReader();
          }
          ss.CloseReader();
        }
        ss.Close();
      }
      catch (SqlException e)
      {
        ss.Close();
        Logs.Log(Logs.LogLevel.Error, e);
        return false;
      }
      finally
      {
        if (ss != null)
          ss.Close();
        SqlConnMgr.Unlock(conn);
      }
      return true;
    }

    // ----------------------------------------------------------------------
    // ----------------------------------------------------------------------
    private bool LoadFuelExpenses(List<int> moList)
    {
      SqlStmt ss = null;
      SqlConnection conn = AGS.SqlConn;

      try
      {
        ss = new SqlStmt(conn);
        ss.InitQuery();
        // Reads fuel purchases recorded as vehicle expenses, with both ends of the period
        // inclusive. The worker name comes from the joined person and is null when none matches.
        ss.Append("SELECT ve.idExpense, ve.idVehicle, ve.date, ROUND(ve.value, 1) as value, ve.idWorker, ve.info, (RTRIM(p.name) + ' ' + RTRIM(p.lastName)) as WrkName ");
        ss.Append("  FROM FMVehicleExpenses ve ");
        ss.Append(" LEFT JOIN Persons p ON (ve.idWorker = p.idUser) ");
        ss.Append(" WHERE ve.date >= @start ");
        ss.Append("   AND ve.date <= @stop ");
        ss.AppendFormat("   AND ve.idVehicle IN ({0}) ", mParam.GetIdsMOStr(moList));
        // Only positive amounts of the fuel expense type are taken.
        ss.Append("   and ve.value > 0 ");
        ss.Append("   AND ve.idEType = @eType ");
        ss.Append(" ORDER BY ve.date ");
        ss.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
        ss.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
        ss.AddParameter("@eType", SqlDbType.Int, (int)FMExpenseTypes.Fuel);

        ss.PrepareQuery();

        ss.Execute();
        while (ss.Read())
        {
          int idMo = ss.GetInt32(1);
          // The same shift and time-of-day filters as in LoadFuelChanges, applied to the expense
          // date. A vehicle with no shift list is dropped only in the single-shift mode.
          if (mParam.ByShifts && mParam.ShiftNo != 0)
          {
            DateTime dateTime = ss.GetDateTime(2);
            List<ShiftData> shiftLst;
            if (!mShiftLstDict.TryGetValue(idMo, out shiftLst))
            {
              continue;
            }
            bool found = false;
            foreach (ShiftData sd in shiftLst)
            {
              if (dateTime >= sd.Start && dateTime <= sd.Stop)
              {
                found = true;
                break;
              }
            }
            if (!found)
            {
              continue;
            }
          }
          else if (!mParam.ByShifts && mParam.FromHour != mParam.ToHour)
          {
            DateTime localTime = ss.GetDateTime(2).ToLocalTime();
            if (!mParam.Days[(int)localTime.DayOfWeek])
            {
              continue;
            }
            int timeInSeconds = (int)localTime.TimeOfDay.TotalSeconds;
            if (mParam.FromHour < mParam.ToHour)
            {
              if (timeInSeconds < mParam.FromHour)
                continue;
              if (timeInSeconds > mParam.ToHour)
                continue;
            }
            else if (timeInSeconds < mParam.FromHour && timeInSeconds > mParam.ToHour)
            {
              continue;
            }
          }

          FuelFleetTank t = new FuelFleetTank();
          t.IdVehicleExpense = ss.GetInt32(0);
          t.TankTime = ss.GetDateTime(2);
          t.Value = ss.GetDouble(3);
          if (!ss.IsNull(4))
            t.IdWorker = ss.GetInt32(4);
          if (!ss.IsNull(5))
            t.XmlParams = ss.GetString(5);
          if (!ss.IsNull(6))
            t.WorkerName = ss.GetString(6);


          // A purchase is paired with the first sensor item of that vehicle's aggregation-1 group
          // that is still unpaired. The item must be a rise or zero change, on the same local
          // calendar day.
          bool found2 = false;
          MOFuelChanges obj = null;
          foreach (MOFuelChanges mo in this.mResultData)
          {
            // Only the first group with aggregation value 1 for the vehicle is searched.
            if (mo.Summary.IdMeasureObject == idMo && mo.Summary.IdAggregation == 1)
            {
              obj = mo;
              foreach (RztuPolItem it in mo.Items)
              {
                if (it.FuelFleet == null)
                  if (it.FuelChange.ChangeStart.ToLocalTime().Date == t.TankTime.ToLocalTime().Date && it.FuelChange.Value >= 0)
                  {
                    it.FuelFleet = t;
                    found2 = true;
                    break;
                  }
              }
              break;
            }
          }
          // Unpaired purchases become items of their own, and the vehicle's aggregation-1 group is
          // created if it does not exist yet.
          if (!found2) // заправка была, а расхода нет.
          {
            if (obj == null)
            {
              obj = new MOFuelChanges();
              obj.Summary.IdAggregation = 1;
              obj.Summary.IdMeasureObject = idMo;
              obj.Summary.RowType = ERowType.Summary;
              mResultData.Add(obj);
            }

            RztuPolItem item = new RztuPolItem();
            item.IdMeasureObject = ss.GetInt32(1);
            item.IdAggregation = 1;
            item.FuelFleet = t;
            item.RowType = ERowType.Item;

            int i = 0;
            // The new item goes before the first sensor item that started after the purchase time.
            // Items without a sensor change are passed over, and if none started later it is
            // appended.
            for (; i < obj.Items.Count; i++)
            {
              RztuPolItem it = obj.Items[i];
              if (it.FuelChange == null)
                continue;
              if (it.FuelChange.ChangeStart > t.TankTime)
              {
                break;
              }
            }
            if (i == obj.Items.Count)
              obj.Items.Add(item);
            else
              obj.Items.Insert(i, item);
          }
          this.RowsFetched++;
        }
        // The per-counter sums need all purchases attached first, so they run once after the read
        // loop.
        RecalcFuelTankFleetSum();
        ss.Close();
      }
      catch (SqlException e)
      {
        ss.Close();
        Logs.Log(Logs.LogLevel.Error, e);
        return false;
      }
      finally
      {
        if (ss != null)
          ss.Close();
        SqlConnMgr.Unlock(conn);
      }
      return true;
    }

    // ----------------------------------------------------------------------
    //  перерасчет суммарных расходов бака
    // ----------------------------------------------------------------------
    private void RecalcFuelTankFleetSum()
    {
      // For each aggregation-1 group, purchases with the same counter value are merged into the
      // first of them. Each purchase also gets the counter distance since the previous one.
      if (this.mResultData == null)
        return;
      foreach (MOFuelChanges caritem in this.mResultData)
      {
        if (caritem.Items != null && caritem.Items.Count > 0 && caritem.Summary.IdAggregation == 1 /*Бак*/)
        {
          RztuPolItem prev = null;
          // The starting counter comes from the latest expense record before the first item's
          // time, read through GetPrevCounter.
          double? prevcounter = GetPrevCounter(caritem.Items[0].IdMeasureObject, caritem.Items[0].FuelFleet != null ? caritem.Items[0].FuelFleet.TankTime : caritem.Items[0].TankTime);
          foreach (RztuPolItem item in caritem.Items)
          {
            if (item.FuelFleet != null)
            {
              bool goNext = true;
              // Example: purchases of 40 L and 20 L both recorded at counter 12000 give the first
              // item TankFleetSum 60. The second item gets no TankFleetSum of its own.
              if (prev != null && prev.FuelFleet != null)
              {
                if (prev.FuelFleet.TankFleetCounter != null)
                {
                  if (item.FuelFleet.TankFleetCounter != null)
                  {
                    if (prev.FuelFleet.TankFleetCounter == item.FuelFleet.TankFleetCounter)
                    {
                      // A merged total of exactly 0 is stored as null.
                      double sum = (prev.TankFleetSum.HasValue ? prev.TankFleetSum.Value : 0) + item.FuelFleet.Value;
                      prev.UsedFuelFleetBT = prev.TankFleetSum = sum != 0 ? sum : (double?)null;
                      goNext = false;
                    }
                  }
                }
              }
              if (goNext)
              {
                // A purchase with a new or missing counter starts its own sum, and later purchases
                // at the same counter are added to it.
                item.UsedFuelFleetBT = item.TankFleetSum = item.FuelFleet.Value;
                prev = item;
              }
              // Example: prevcounter 11800 and a purchase at 12000 give LenFleetBTSum 200. A
              // repeat at 12000 gives 0, which is stored as null.
              if (prevcounter != null)
              {
                if (item.FuelFleet.TankFleetCounter != null)
                {
                  // Purchases without a counter value leave prevcounter unchanged, so the next
                  // counted purchase measures from the last known one.
                  double d = item.FuelFleet.TankFleetCounter.Value - prevcounter.Value;
                  item.LenFleetBTSum = d != 0 ? d : (double?)null;
                  prevcounter = item.FuelFleet.TankFleetCounter;
                }
              }
              else
              {
                prevcounter = item.FuelFleet.TankFleetCounter;
              }
            }
          }
        }
      }
    }

    // ----------------------------------------------------------------------
    private double? GetPrevCounter(int idMO, DateTime dt)
    {
      // Reads the info field of the latest expense of any type for the vehicle before dt and
      // returns the counter parsed from it. A database error gives null.
      SqlStmt ss = null;
      SqlConnection conn = AGS.SqlConn;
      try
      {
        ss = new SqlStmt(conn);
        ss.InitQuery();
        ss.AddParameter("@idMO", SqlDbType.Int, idMO);
        ss.AddParameter("@time", SqlDbType.DateTime, dt);
        ss.Append(" SELECT TOP 1 info ");
        ss.Append(" FROM FMVehicleExpenses ");
        ss.Append(" WHERE date < @time AND idVehicle = @idMO ");
        ss.Append(" ORDER BY date DESC  ");
        ss.PrepareQuery();
        ss.Execute();
        string info = "";
        if (ss.Read())
        {
          info = ss.IsNull(0) ? "" : ss.GetString(0);
        }
        // The counter is taken from the info field through FuelFleetTank's XmlParams parsing.
        FuelFleetTank t = new FuelFleetTank() { XmlParams = info };
        return t.TankFleetCounter;
      }
      catch (SqlException)
      {
        return null;
      }
      finally
      {
        if (ss != null)
          ss.Close();
        SqlConnMgr.Unlock(conn);
      }
    }
    // ----------------------------------------------------------------------
    //  если нет первого пункта о предыдущей заправки ТС
    // ----------------------------------------------------------------------
    private bool GetFirstFuelExpenses()
    {
      // For each group, attaches the latest positive fuel purchase before the period to First.
      // First is created when GetFirstFuelChanges found no earlier sensor event.
      SqlStmt ss = null;
      SqlConnection conn = AGS.SqlConn;

      try
      {
        ss = new SqlStmt(conn);
        ss.InitQuery();
        ss.Append("SELECT TOP 1 ve.idExpense, ve.date, ROUND(ve.value, 1) as value, ve.idWorker");
        ss.Append("  FROM FMVehicleExpenses ve ");
        ss.Append(" WHERE ve.date < @start ");
        ss.Append("   AND ve.idVehicle = @idMo ");
        ss.Append("   and ve.value > 0 ");
        ss.Append("   AND ve.idEType = @eType ");
        ss.Append(" ORDER BY ve.date DESC ");
        ss.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
        ss.AddParameter("@eType", SqlDbType.Int, (int)FMExpenseTypes.Fuel);
        ss.AddParameter("@idMo", SqlDbType.Int);

        ss.PrepareQuery();

        foreach (MOFuelChanges mo in this.mResultData)
        {

          ss.SetValue("@idMo", mo.Summary.IdMeasureObject);
          ss.Execute();
          // TOP 1 means this loop runs at most once for each group.
          while (ss.Read())
          {
            // A First that already holds a sensor event keeps it and gets the purchase added, so
            // both starting points sit on one item.
            RztuPolItem item = mo.First;
            if (item == null)
            {
              item = new RztuPolItem();
              item.IdMeasureObject = mo.Summary.IdMeasureObject;
              item.IdAggregation = 1;
              mo.First = item;
            }

            item.FuelFleet = new FuelFleetTank();
            item.FuelFleet.IdVehicleExpense = ss.GetInt32(0);
            item.FuelFleet.TankTime = ss.GetDateTime(1);
            item.FuelFleet.Value = ss.GetDouble(2);
            if (!ss.IsNull(3))
              item.IdWorker = ss.GetInt32(3);

            this.RowsFetched++;
          }
          ss.CloseReader();
        }

        ss.Close();
      }
      catch (SqlException e)
      {
        ss.Close();
        Logs.Log(Logs.LogLevel.Error, e);
        return false;
      }
      finally
      {
        if (ss != null)
          ss.Close();
        SqlConnMgr.Unlock(conn);
      }
      return true;
    }

    // ----------------------------------------------------------------------
    // ----------------------------------------------------------------------
    private bool GetWorkers()
    {
      // Fills in drivers for items that have no worker yet, from the vehicle's driver assignments
      // over the report period.
      SqlConnection conn = null;
      try
      {
        conn = AGS.SqlConn;
        BradeZa.IBradeZa cars = BradeZa.BradeZa.CreateInstance(conn);

        foreach (MOFuelChanges mo in this.mResultData)
        {
          // Drivers are read once per group; the count is added to RowsFetched.
          var wrks = cars.GetVehicle(mo.Summary.IdMeasureObject).GetVehicleDrivers(mParam.DateStart, mParam.DateStop);
          this.RowsFetched += wrks.Count();
          foreach (RztuPolItem item in mo.Items)
          {
            if (!item.IdWorker.HasValue)
            {
              IVehicleDriver wrk = null;
              if (item.FuelChange != null)
              {
                // Sensor events match a driver whose assignment overlaps the change widened by 5
                // minutes each side, for example 10:00 to 10:10 matches assignments touching 09:55
                // to 10:15.
                wrk = wrks.FirstOrDefault(x => x.Start < item.FuelChange.ChangeStop.AddMinutes(+5) && x.Stop > item.FuelChange.ChangeStart.AddMinutes(-5));
              }
              else if (item.FuelFleet != null)
              {
                // Purchase-only items need an assignment that started at or before the purchase
                // time and ends after it.
                wrk = wrks.FirstOrDefault(x => x.Start <= item.FuelFleet.TankTime && x.Stop > item.FuelFleet.TankTime);
              }
              if (wrk != null)
              {
                // An assignment without a worker id leaves the item without a driver.
                if (wrk.IdWorker.HasValue)
                {
                  item.IdWorker = wrk.IdWorker;
                  item.WorkerName = wrk.GetDescription();
                  item.DriverSourceType = wrk.AssignMethod;
                }
              }
            }
          }
        }
      }
      catch (SqlException e)
      {
        Logs.Log(Logs.LogLevel.Error, e);
        return false;
      }
      finally
      {
        if (conn != null)
          SqlConnMgr.Unlock(conn);
      }
      return true;
    }

    // ----------------------------------------------------------------------
    public override bool Recalculate()
    {
      // Rebuilds only the DataTable from the existing main list, without any database access.
      this.RecalcPrintTable();
      this.UseResultTable = true;
      return true;
    }

    // ----------------------------------------------------------------------
    private void GetTankLocation()
    {
      // Without a map source, or in offline mode, no location text is set.
      IMapDataService src = Maps.MInf.ModInfo.GetMapDataSource();
      if (src == null || src.OffLineMode)
        return;
      List<PositionPoint> coords = new List<PositionPoint>();
      foreach (MOFuelChanges mfc in this.mResultData)
      {
        foreach (RztuPolItem item in mfc.Items)
        {
          bool fill = false;
          // Items lacking sensor coordinates use a purchase's position instead. Items with neither
          // are skipped in both passes.
          if (item.FuelChange == null) fill = true;
          else
          {
            if (item.FuelChange.Latitude == null) fill = true;
            if (item.FuelChange.Longitude == null) fill = true;
          }
          // 361, 361 is the default pair, and CorectCoordinate decides below whether a pair is
          // used.
          LonLat ll = new LonLat(361, 361);
          if (fill)
          {
            if (item.FuelFleet == null)
              continue;
            // The looked-up position is stored on the purchase so that the second pass and
            // FillMainList can reuse it without another query.
            ll = GetLocation(item.TankTime, item.IdMeasureObject);
            item.FuelFleet.Longitude = (double?)ll.Longitude;
            item.FuelFleet.Latitude = (double?)ll.Latitude;
          }
          else
          {
            ll = new LonLat(item.FuelChange.Longitude.Value, item.FuelChange.Latitude.Value);
          }
          // Only valid pairs are collected, so coords holds exactly one point per item that the
          // second pass will also accept.
          if (LonLat.CorectCoordinate(ll.Longitude, ll.Latitude))
          {
            PositionPoint pp = new PositionPoint(ll.Longitude, ll.Latitude);
            coords.Add(pp);
          }
        }
      }
      if (coords.Count > 0)
      {
        // All points are reverse geocoded in one batch, and the results are expected in the same
        // order.
        List<PointDescription> pdlst = src.Degeocode(coords, null);
        if (pdlst == null)
          return;
        // A count mismatch would pair descriptions with the wrong items, so no text is set at all.
        if (pdlst.Count != coords.Count)
        {
          Logs.Log(Logs.LogLevel.Warning, "Degeocode fail.");
          return;
        }
        // idx advances only on items that pass the same checks as the first pass, which keeps it
        // in step with coords and pdlst.
        int idx = 0;
        foreach (MOFuelChanges mfc in this.mResultData)
        {
          foreach (RztuPolItem item in mfc.Items)
          {
            bool fill = false;
            if (item.FuelChange == null) fill = true;
            else
            {
              if (item.FuelChange.Latitude == null) fill = true;
              if (item.FuelChange.Longitude == null) fill = true;
            }

            LonLat ll = new LonLat(361, 361);
            if (fill)
            {
              // A null check on the purchase coordinates is needed here because GetLocation
              // assigns them as nullable values.
              if (item.FuelFleet == null ||
                !item.FuelFleet.Longitude.HasValue || !item.FuelFleet.Latitude.HasValue)
                continue;
              ll = new LonLat(item.FuelFleet.Longitude.Value, item.FuelFleet.Latitude.Value);
            }
            else
            {
              ll = new LonLat(item.FuelChange.Longitude.Value, item.FuelChange.Latitude.Value);
            }

            if (!LonLat.CorectCoordinate(ll.Longitude, ll.Latitude))
              continue;
            {
              // Both the HTML and the plain text forms are kept, and GetMOAreas appends to each.
              PointDescription point = pdlst[idx];
              PositionPoint pp = coords[idx];
              item.TankLocalizeHtml = AGS.GetDegeolocalizeHtml(point, 0, pp);
              item.TankLocalize = AGS.GetDegeolocalizeText(point, 0, pp);
              idx++;
            }
          }
        }
      }
    }

    // ----------------------------------------------------------------------
    private LonLat GetLocation(DateTime t, int idmo)
    {
      // Without a GPS point, or on an error, the default 361, 361 pair is returned.
      LonLat ll = new LonLat(361, 361);
      SqlStmt ss = null;
      SqlConnection conn = AGS.SqlConn;
      try
      {
        ss = new SqlStmt(conn);
        // Takes the latest GPS fix in the 15 minutes up to t, accepting only positive coordinates
        // below 361.
        ss.Query = " SELECT TOP 1 latitude, longitude FROM ValuesGPS WHERE IdMeasureObject = @idMeasureObject AND time >= @start AND time <= @stop AND latitude < 361  AND latitude > 0 AND longitude < 361 AND longitude > 0 ORDER BY time DESC;";
        ss.AddParameter("@start", SqlDbType.DateTime, t.AddMinutes(-15));
        ss.AddParameter("@stop", SqlDbType.DateTime, t);
        ss.AddParameter("@idMeasureObject", SqlDbType.Int, idmo);
        ss.Execute();
        if (ss.Read())
        {
          ll.Latitude = ss.GetDouble(0, 361);
          ll.Longitude = ss.GetDouble(1, 361);
        }
        ss.Close();
      }
      catch (SqlException e)
      {
        Logs.Log(Logs.LogLevel.Error, e);
        // Besides logging, the error is shown to the user in a message box, and the default pair
        // is returned.
        TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
        return ll;
      }
      finally
      {
        if (ss != null)
          ss.Close();
        SqlConnMgr.Unlock(conn);
      }
      return ll;
    }

    // ----------------------------------------------------------------------
    private void GetAreas()
    {
      foreach (MOFuelChanges item in mResultData)
      {
        GetMOAreas(item);
      }
    }
    /// <summary>
    /// Appends the names of the areas a vehicle was in at each item's tank time to that item's
    /// location text.
    /// </summary>
    private bool GetMOAreas(MOFuelChanges car)
    {
      SqlStmt ss = null;
      SqlConnection conn = AGS.SqlConn;

      try
      {
        ss = new SqlStmt(conn);
        ss.InitQuery();
        // Reads area-entry events for the vehicle that overlap the report period, in start order.
        ss.Append("SELECT ei.start, ei.stop, RTRIM(a.name) ");
        ss.Append("  FROM Events ei JOIN EventConditions eic ON ei.idEventCondition = eic.idEventCondition ");
        ss.Append("  JOIN EventsAreas ea ON ea.idEvent = ei.idEvent ");
        ss.Append("  JOIN Areas a ON ea.idArea = a.idArea ");
        ss.Append(" WHERE ei.start < @stop ");
        ss.Append("   AND ei.stop > @start ");
        ss.Append("   AND eic.idAggregateValue = @idAreaAgg ");
        ss.Append("   AND ea.flag = 1 ");
        ss.Append("   AND ei.idMeasureObject = @idMeasureObject ");
        ss.Append(" ORDER BY ei.start ");
        ss.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
        ss.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
        ss.AddParameter("@idMeasureObject", SqlDbType.Int, car.Summary.IdMeasureObject);
        ss.AddParameter("@idAreaAgg", SqlDbType.Int, (int)EAggregateValues.IN_AREA);

        ss.PrepareQuery();

        ss.Execute();

        while (ss.Read())
        {
          DateTime start = ss.GetDateTime(0);
          DateTime stop = ss.GetDateTime(1);
          string area = GMarkupLabel.Normalize(ss.GetString(2, ""));
          foreach (RztuPolItem item in car.Items)
          {
            // An item gets an area when its tank time falls within the event, from its start
            // inclusive to its stop exclusive; several overlapping areas are all listed.
            if (item.TankTime >= start && item.TankTime < stop)
            {
              item.ClientAreas.AppendFormat("{0}; ", area);
            }
          }
        }
        ss.Close();

        // Area names are added after the geocoded text; a blank line in HTML or a newline in plain
        // text separates them.
        foreach (RztuPolItem item in car.Items)
        {
          if (item.ClientAreas.Length > 0)
          {
            item.TankLocalizeHtml += string.Format("<br/><font color='#0078af'><b>{0}</b></font>", item.ClientAreas);
            item.TankLocalize += string.Format("\n{0}", item.ClientAreas);
          }

        }
      }
      catch (SqlException e)
      {
        Logs.Log(Logs.LogLevel.Error, e);
        TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
        return false;
      }
      finally
      {
        if (ss != null)
          ss.Close();
        SqlConnMgr.Unlock(conn);
      }

      return true;
    }

    /// <summary>
    /// Each group produces a header row, a first-data row, one row per Item, and a per-group total.
    /// Copies of the totals plus a grand total are then inserted at the front.
    /// </summary>
    public void FillMainList()
    {
      mMainList.Clear();

      // The switch is read once, and each row gets it to decide whether the driver's assignment
      // method is shown.
      bool ShowDriverSourceType = AGS.Config.GetValue("/Reports/ShowDriverSourceType", false);

      List<RztuPolItemRow> summaryRows = new List<RztuPolItemRow>();
      RztuPolItemRow totalRow = new RztuPolItemRow();
      foreach (MOFuelChanges moItem in mResultData)
      {
        RztuPolItemRow miRow = new RztuPolItemRow();
        miRow.RowType = ERowType.MeasObjHeader;
        mMainList.Add(miRow);

        // The first-data row carries only the vehicle id, from First when it exists and from the
        // group otherwise.
        RztuPolItemRow firstRow = new RztuPolItemRow();
        firstRow.RowType = ERowType.FirstDataRow;
        if (moItem.First != null)
        {
          firstRow.IdMo = moItem.First.IdMeasureObject;
        }
        else
        {
          firstRow.IdMo = moItem.Summary.IdMeasureObject;
        }

        mMainList.Add(firstRow);

        // Each item row is added to this total through AddOneToSum.
        RztuPolItemRow TotalOfObjectRow = new RztuPolItemRow();
        foreach (RztuPolItem it in moItem.Items)
        {
          if (it.RowType == ERowType.Item)
          {
            RztuPolItemRow r = new RztuPolItemRow();

            r.RowType = it.RowType;
            r.IdMo = it.IdMeasureObject;
            r.Counter = it.Counter;
            r.CounterType = it.CounterType;
            // Time is the sensor change start, or else the purchase time, converted to local time.
            r.TankTime = it.FuelChange != null ? it.FuelChange.ChangeStart.ToLocalTime() : (DateTime?)null;
            if (!r.TankTime.HasValue)
              r.TankTime = it.FuelFleet != null ? it.FuelFleet.TankTime.ToLocalTime() : (DateTime?)null;
            // A worker recorded on the purchase takes precedence over the driver found by
            // GetWorkers; the source type is only set in the latter case.
            if (it.FuelFleet != null && it.FuelFleet.IdWorker.HasValue)
            {
              r.IdWorker = it.FuelFleet.IdWorker;
              r.WorkerName = it.FuelFleet.WorkerName;
            }
            else
            {
              r.WorkerName = it.WorkerName;
              r.IdWorker = it.IdWorker;
              r.DriverSourceType = it.DriverSourceType;
            }
            r.ShowDriverSourceType = ShowDriverSourceType;
            // Items that only have a purchase get their shift here, through FindShift, from the
            // purchase time.
            r.Shift = it.Shift;
            if(r.Shift == null)
            {
              r.Shift = FindShift(it);
            }


            r.FuelStart = it.FuelChange != null ? (double?)it.FuelChange.LevelStart : (double?)null;
            r.FuelStop = it.FuelChange != null ? (double?)it.FuelChange.LevelStop : (double?)null;
            // The sensor change is split by sign: rises go to FuelTank and drops go to FuelDown.
            double? fuelChangeValue = it.FuelChange != null ? (double?)it.FuelChange.Value : (double?)null;
            if (fuelChangeValue.HasValue)
            {
              r.FuelTank = fuelChangeValue.Value < 0 ? (double?)null : fuelChangeValue;
              r.FuelDown = fuelChangeValue.Value < 0 ? fuelChangeValue : (double?)null;
            }
            else
            {
              r.FuelTank = r.FuelDown = null;
            }
            // FuelTankDiff is sensor rise minus purchased litres, with a missing side taken as 0.
            // For example, 48.5 and 50 give -1.5, and null only when both are missing.
            r.FuelTankFleet = it.FuelFleet != null ? (double?)it.FuelFleet.Value : (double?)null;
            double rg1 = r.FuelTank.HasValue ? r.FuelTank.Value : 0;
            double rg2 = r.FuelTankFleet.HasValue ? r.FuelTankFleet.Value : 0;
            if (!r.FuelTank.HasValue && !r.FuelTankFleet.HasValue)
            {
              r.FuelTankDiff = null;
            }
            else
            {
              r.FuelTankDiff = rg1 - rg2;
            }
            r.FuelUsedBT = it.UsedFuelBT;
            r.RoutesLenBT = it.LenBT;
            r.RoutesLenFleetBT = it.LenFleetBT;
            r.WorkTimeBT = it.TimeBT;
            r.FleetFuelUsedBT = it.UsedFuelFleetBT;
            // Sensor coordinates are used first; the purchase position set by GetTankLocation is
            // used if they are missing or invalid.
            if (it.FuelChange != null && it.FuelChange.Latitude.HasValue && it.FuelChange.Longitude.HasValue)
            {
              r.LL = new LonLat(it.FuelChange.Longitude.Value, it.FuelChange.Latitude.Value);
            }
            if (r.LL == null)
            {
              r.LL = new LonLat(361, 361);
            }
            if (!LonLat.CorectCoordinate(r.LL.Longitude, r.LL.Latitude))
            {
              if (it.FuelFleet != null)
              {
                if (it.FuelFleet.Longitude.HasValue && it.FuelFleet.Latitude.HasValue)
                {
                  r.LL = new LonLat(it.FuelFleet.Longitude.Value, it.FuelFleet.Latitude.Value);
                }
              }
            }
            r.RoutesLenFleetBTSum = it.LenFleetBTSum;
            r.TankFleetSum = it.TankFleetSum;
            // Ver2 rate: merged purchase total per 100 counter units. For example, 60 L over 750
            // gives 8.
            if (r.RoutesLenFleetBTSum.HasValue && r.RoutesLenFleetBTSum.Value != 0)
            {
              r.FuelUsageFleetAvg100KmVer2 = (r.TankFleetSum.HasValue ? r.TankFleetSum.Value : 0) * 100 / r.RoutesLenFleetBTSum.Value;
            }
            if (!r.FuelUsedBT.HasValue)
            {
              r.FuelUsageAvg100Km = r.FuelUsageAvgH = null;
            }
            else
            {
              if (r.RoutesLenBT.HasValue && r.RoutesLenBT.Value != 0)
              {
                // Sensor fuel per 100 counter units between tanks: 12 L over 150 gives 8.
                r.FuelUsageAvg100Km = r.FuelUsedBT.Value * 100 / r.RoutesLenBT.Value;
              }
              if (r.WorkTimeBT.HasValue && r.WorkTimeBT.Value != 0)
              {
                // WorkTimeBT is in seconds, so 30 L over 7200 s gives 15 L per hour.
                r.FuelUsageAvgH = r.FuelUsedBT.Value / r.WorkTimeBT.Value * 60 * 60;
              }
            }
            if (!r.FleetFuelUsedBT.HasValue)
            {
              r.FuelUsageFleetAvg100Km = r.FuelUsageFleetAvgH = null;
            }
            else
            {
              if (r.RoutesLenBT.HasValue && r.RoutesLenBT.Value != 0)
              {
                // The purchase-based rates use the sensor-derived distance and work time, not
                // LenFleetBT.
                r.FuelUsageFleetAvg100Km = r.FleetFuelUsedBT.Value * 100 / r.RoutesLenBT.Value;
              }
              if (r.WorkTimeBT.HasValue && r.WorkTimeBT.Value != 0)
              {
                r.FuelUsageFleetAvgH = r.FleetFuelUsedBT.Value / r.WorkTimeBT.Value * 60 * 60;
              }
            }
            r.TankLocalize = it.TankLocalize;
            r.TankLocalizeHtml = it.TankLocalizeHtml;
            mMainList.Add(r);
            TotalOfObjectRow.AddOneToSum(r);
          }
        }
        // The group total follows the group's item rows; a copy marked Total also goes to the
        // summary block.
        mMainList.Add(TotalOfObjectRow);
        RztuPolItemRow summaryRow = TotalOfObjectRow.Copy();
        summaryRow.RowType = ERowType.Total;
        totalRow.AddOneToSum(summaryRow);
        summaryRows.Add(summaryRow);
      }

      // The grand total comes after the per-group summaries, and all of them are inserted at the
      // start of the list in that order.
      summaryRows.Add(totalRow);
      int k = 0;
      foreach (RztuPolItemRow r in summaryRows)
      {
        mMainList.Insert(k++, r);
      }
    }

    /// <summary>
    /// Finds the shift containing the purchase time, with both ends inclusive. Items without a
    /// purchase, or vehicles with no shift list, get null.
    /// </summary>
    private ShiftData FindShift(RztuPolItem it)
    {
      ShiftData res = null;
      if (it.FuelFleet != null)
      {
        DateTime dt = it.FuelFleet.TankTime;
        int idMo = it.IdMeasureObject;
        List<ShiftData> shiftLst;
        if (!mShiftLstDict.TryGetValue(idMo, out shiftLst))
        {
          return null;
        }
        foreach (ShiftData sd in shiftLst)
        {
          if (dt >= sd.Start && dt <= sd.Stop)
          {
            res = sd;
            break;
          }
        }
      }
      return res;
    }

    /// <summary>
    /// ResultTable is cleared and refilled from mMainList, one row each; null numbers are written
    /// as DBNull.
    /// </summary>
    public void RecalcPrintTable()
    {
      ResultTable.Clear();
      foreach (RztuPolItemRow r in mMainList)
      {
        DataRow row = ResultTable.NewRow();
        row["RowName"] = r.RowName;
        row["ShiftName"] = r.ShiftName;
        row["Counter"] = r.CounterWithType;
        row["WorkerName"] = r.Workers;
        row["FuelStart"] = r.FuelStart.HasValue ? r.FuelStart : (object)DBNull.Value;
        row["FuelStop"] = r.FuelStop.HasValue ? r.FuelStop : (object)DBNull.Value;
        row["FuelTank"] = r.FuelTank.HasValue ? r.FuelTank : (object)DBNull.Value;
        row["FuelTankFleet"] = r.FuelTankFleet.HasValue ? r.FuelTankFleet : (object)DBNull.Value;
        row["FuelTankDiff"] = r.FuelTankDiff.HasValue ? r.FuelTankDiff : (object)DBNull.Value;
        row["FuelDown"] = r.FuelDown.HasValue ? r.FuelDown : (object)DBNull.Value;
        row["FuelUsedBT"] = r.FuelUsedBT.HasValue ? r.FuelUsedBT : (object)DBNull.Value;
        row["RoutesLenBT"] = r.RoutesLenBT.HasValue ? r.RoutesLenBT : (object)DBNull.Value;
        // Work time is written as formatted text, or an empty string when unknown, matching the
        // String type of its column.
        row["WorkTimeBT"] = r.WorkTimeBT.HasValue ? AGS.TimeSpanFormat(r.WorkTimeBT.Value, true, false) : "";
        row["FleetFuelUsedBT"] = r.FleetFuelUsedBT.HasValue ? r.FleetFuelUsedBT : (object)DBNull.Value;
        row["FuelUsageAvgH"] = r.FuelUsageAvgH.HasValue ? r.FuelUsageAvgH : (object)DBNull.Value;
        row["FuelUsageAvg100Km"] = r.FuelUsageAvg100Km.HasValue ? r.FuelUsageAvg100Km : (object)DBNull.Value;
        row["FuelUsageFleetAvgH"] = r.FuelUsageFleetAvgH.HasValue ? r.FuelUsageFleetAvgH : (object)DBNull.Value;
        row["FuelUsageFleetAvg100Km"] = r.FuelUsageFleetAvg100Km.HasValue ? r.FuelUsageFleetAvg100Km : (object)DBNull.Value;
        row["RowType"] = (int)r.RowType;
        row["TankLocalize"] = r.TankLocalize;
        row["FuelTankFleetSum"] = r.TankFleetSum.HasValue ? r.TankFleetSum.Value : (object)DBNull.Value;
        row["RoutesLenFleetBT"] = r.RoutesLenFleetBTSum.HasValue ? r.RoutesLenFleetBTSum.Value : (object)DBNull.Value;
        // RoutesLenFleetBT is filled from the summed counter distance, not from the per-item
        // LenFleetBT.
        row["FuelUsageFleetAvg100KmVer2"] = r.FuelUsageFleetAvg100KmVer2.HasValue ? r.FuelUsageFleetAvg100KmVer2.Value : (object)DBNull.Value;

        ResultTable.Rows.Add(row);
      }
    }
  }
}
