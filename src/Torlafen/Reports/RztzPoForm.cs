/*
 * Builds a per-vehicle, per-shift driving report and the form that hosts it. ReadData loads work
 * events that overlap the chosen period and computes the shifts of each selected vehicle.
 * Recalculate then splits each event across the shifts it overlaps, sums distance, time and trip
 * count per vehicle and shift, and adds fuel figures when any vehicle has a fuel level parameter.
 * The result rows feed a table view. A row comparer sorts that grid, and MoJoItem is the
 * vehicle-and-owner key shared by the shift lookup.
 */
using System;
using System.Data;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.ComponentModel;

using DevComponents.DotNetBar;
using FentaTo.Log;

using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Organizer;
using Torlafen.DataTypes;
using Torlafen.Plugins;
using Torlafen.DBTools;
using FentaTo;

using System.Collections.Generic;
using System.Linq;

namespace Torlafen.Reports
{
  /// <summary>
  /// Report data: EntryTable holds the raw event rows from ReadData, and ResultTable receives one
  /// row per vehicle and shift from Recalculate.
  /// </summary>
  public class RztzPoDataSet: ReportDataSet
  {
    /// <summary>
    /// Accumulator for one vehicle in one shift. It is a class, so changing an instance fetched
    /// from mDataDict updates the stored entry without writing it back.
    /// </summary>
    public class RztzPoData
    {
      public int    Lp;
      public string MoName;
      public int    IdMO;
      public int    IdOwner;
      /// <summary>
      /// Sum of each event's distance, prorated by the share of the event's duration that falls
      /// inside the shift.
      /// </summary>
      public double RoutesLen;
      /// <summary>
      /// Seconds of event time inside the shift, each piece rounded to whole seconds.
      /// </summary>
      public int    RoutesTime;
      /// <summary>
      /// Number of event pieces; an event spanning two shifts counts once in each.
      /// </summary>
      public int    RoutesCnt;
      public double AvgSpeed;
      public double MaxSpeed;
      /// <summary>
      /// Filled only by GetFuel, after all events have been accumulated.
      /// </summary>
      public double UsedFuel;
      public double FuelTank;
      public bool   HasFuel;
      public int    Shift = 1;
      public string ShiftName = "";
    }
    
    private RztzPoParamsObj mParam;

    /// <summary>
    /// Keyed by vehicle id and shift number; filled by Calculate and read by GetFuel, SetFuelFlag
    /// and Recalculate.
    /// </summary>
    private Dictionary<MOShiftKey,RztzPoData> mDataDict = new Dictionary<MOShiftKey,RztzPoData>();
    /// <summary>
    /// Shift lists keyed by vehicle and owner; the owner id is stored in the IdJO field.
    /// </summary>
    private Dictionary<MoJoItem, List<ShiftData>> mShiftLstDict = new Dictionary<MoJoItem,List<ShiftData>>();
    private List<MoJoItem> mMoJoList = new List<MoJoItem>();

    /// <summary>
    /// Column names must match the names Recalculate writes. DataTable column lookup falls back to
    /// a case-insensitive match, so "idMO" and "idOwner" reach "IdMO" and "idOwner".
    /// </summary>
    public RztzPoDataSet()
    {
      // create reslut table columns here
      AddColumn(ResultTable, "Lp",           System.Type.GetType("System.Int32"));
      AddColumn(ResultTable, "MoName",       System.Type.GetType("System.String"));
      AddColumn(ResultTable, "Shift",        System.Type.GetType("System.Int32"));
      AddColumn(ResultTable, "ShiftName",    System.Type.GetType("System.String"));
      AddColumn(ResultTable, "Distance",     System.Type.GetType("System.Double"));
      AddColumn(ResultTable, "RoutesTime",   System.Type.GetType("System.Int32"));
      AddColumn(ResultTable, "RoutesCnt",    System.Type.GetType("System.Int32"));
      AddColumn(ResultTable, "AvSpeed",      System.Type.GetType("System.Double"));
      AddColumn(ResultTable, "MaxSpeed",     System.Type.GetType("System.Double"));
      AddColumn(ResultTable, "FUsagePH",     System.Type.GetType("System.Double"));
      AddColumn(ResultTable, "IdMO",         System.Type.GetType("System.Int32"));
      AddColumn(ResultTable, "idOwner",      System.Type.GetType("System.Int32"));
      AddColumn(ResultTable, "FUsage",       System.Type.GetType("System.Double"));
      AddColumn(ResultTable, "FTank",        System.Type.GetType("System.Double"));

      
    }

    public override IReportParameters Parameters
    {
      get
      {
        return mParam;
      }
      set
      {
        // Stores a copy made by the copy constructor, so later edits to the caller's object do not
        // reach the report. A value of another type fails the cast.
        mParam = new RztzPoParamsObj( (RztzPoParamsObj)value );
      }
    }

    /// <summary>
    /// Rebuilds the vehicle/owner pairs for the tag-filtered vehicles. If the measure-object cache
    /// is missing, the list stays empty and no shifts are computed later.
    /// </summary>
    private void CreateMoJoList() 
    {
      mMoJoList.Clear();

      var cache = Torlafen.Kernel.AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.MeasureObjects) as Torlafen.Kernel.MeasureObjectsCache;
      if(cache == null)
        return;

      foreach(int mo in mParam.GetVehiclesIdsFilteredByTags())
      {
        MeasureObjectObj o = cache.GetItem(mo);
        mMoJoList.Add(new MoJoItem(mo,o.IdOwner));
      }
    }
    /// <summary>
    /// Computes the shifts between DateStart and DateStop for each pair in mMoJoList, so
    /// CreateMoJoList must run first. Pairs for which the calculator returns null get no entry.
    /// </summary>
    public void CreateShiftLstDict()
    {
      ShiftCalculator calc = new ShiftCalculator();
      mShiftLstDict.Clear();
      List<ShiftData> shifts = null;
      foreach(MoJoItem item in mMoJoList)
      {
        shifts = calc.Calculate(mParam.DateStart, mParam.DateStop, item.IdJO,item.IdMO,false);
        if(shifts!=null)
        {
          // Dictionary.Add throws if the same vehicle/owner pair appears twice in the list.
          mShiftLstDict.Add(item ,shifts);
        }
      }
    }

    /// <summary>
    /// Loads every work event that overlaps the period for the selected vehicles into EntryTable.
    /// On an SQL error it logs, shows a message and returns false.
    /// </summary>
    public override bool ReadData()
    {
      CreateMoJoList();
      string mosList = Torlafen.Kernel.AGS.IntListToStr(mParam.GetVehiclesIdsFilteredByTags().ToList());
      
      // Shifts are built here rather than in Recalculate, so a recalculation reuses the shifts of
      // the last read.
      CreateShiftLstDict();
      var sqlConn = AGS.SqlConn;
      SqlStmt sqlstmt = null;
      
      // An empty id list would give "IN ()", which SQL Server rejects. "-1" keeps the statement
      // valid.
      if(mosList.Length==0)
        mosList = "-1";

      // Stays -1 unless the load completes.
      RowsFetched = -1;
      try
      {
        sqlstmt = new SqlStmt(sqlConn);
        sqlstmt.InitQuery();
        sqlstmt.Append(" SELECT mo.name AS MoName, mo.idMeasureObject AS idMO, ROUND(ei.distance,1) AS Distance,   ");
        sqlstmt.Append(" ei.start, ei.stop, DATEDIFF(second, ei.start, ei.stop) AS WorkTimeAll,           ");
        sqlstmt.Append(" ei.maxSpeed AS MaxSpeed, o.idOwner                                               ");
        sqlstmt.Append(" FROM EventConditions eic, Events ei, MeasureObjects mo, Owners o                 ");
        sqlstmt.Append(" WHERE eic.idAggregateValue = @idWorkAgg                                          ");
        sqlstmt.Append(" AND ei.idEventCOndition = eic.idEventCondition                                   ");
        sqlstmt.Append(" AND ei.idMeasureObject = mo.idMeasureObject                                      ");
        sqlstmt.Append(" AND  mo.idOwner = o.idOwner                                                      ");
        sqlstmt.Append(" AND mo.idMeasureObject IN (" + mosList + ") ");
        // Overlap test: with period 06:00–18:00, an event 05:00–07:00 is included whole. Clipping
        // to shifts happens later in RouteInShift.
        sqlstmt.Append(" AND ei.start < @stop AND ei.stop > @start                                        ");
        sqlstmt.Append(" ORDER BY mo.idMeasureObject, ei.start                                            ");

        sqlstmt.AddParameter("@start",  System.Data.SqlDbType.DateTime, mParam.DateStart);
        sqlstmt.AddParameter("@stop",   System.Data.SqlDbType.DateTime, mParam.DateStop);
        sqlstmt.AddParameter("@idWorkAgg",  System.Data.SqlDbType.Int,  1);
        
        sqlstmt.PrepareQuery();

        EntryTable.Load(sqlstmt.Execute());
        
        RowsFetched = EntryTable.Rows.Count;
        
        sqlstmt.Close();
      }
      catch (SqlException e)
      {
        sqlstmt.Close();

        Logs.Log(Logs.LogLevel.Error, e);
        TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message,
          LC.Localizer["Messages.SqlError"],

          MessageBoxButtons.OK, MessageBoxIconA.Error);
        return false;
      }
      finally
      {
        if(sqlstmt != null)
          sqlstmt.Close();
        // Runs on success and on failure, so the connection taken from AGS.SqlConn is always
        // handed back.
        AGS.SqlConnMgr.Unlock(sqlConn);
      }

      return base.ReadData();
    }

    /// <summary>
    /// Rebuilds the per-shift totals from EntryTable, then writes numbered rows to ResultTable,
    /// keeping only the chosen shift when ShiftNr is above zero.
    /// </summary>
    public override bool Recalculate()
    {
      mDataDict.Clear();

      if(EntryTable.Rows.Count==0)
        return true;

      foreach(DataRow r in EntryTable.Rows)
      {
        Calculate(r);
      }

      // Fuel is added only after every event row is accumulated, because GetFuel updates existing
      // entries only.
      if(HasFuel() > 0)
        GetFuel();

      var lp = 1;
      foreach(RztzPoData data in mDataDict.Values)
      {
        // Lp counts only the rows kept, so numbering stays continuous after filtering.
        if (mParam.ShiftNr>0 && mParam.ShiftNr != data.Shift) continue;
        var row = ResultTable.NewRow();
        row["Lp"]            = lp++;
        row["MoName"]        = data.MoName;
        row["idMO"]          = data.IdMO;
        row["idOwner"]       = data.IdOwner;
        row["Shift"]         = data.Shift;
        row["ShiftName"]     = data.ShiftName;
        row["Distance"]      = data.RoutesLen;
        row["RoutesTime"]    = data.RoutesTime;
        row["RoutesCnt"]     = data.RoutesCnt;
        // Distance per second scaled to per hour. For example, 20 over 3600 s gives 20.
        double avSpeed       = (data.RoutesTime!=0)?data.RoutesLen / data.RoutesTime * 3600:0;
        row["AvSpeed"]       = avSpeed;
        row["MaxSpeed"]      = data.MaxSpeed;
        // Fuel per 100 units of distance. For example, 6 used over 50 gives 12. Negative results
        // are shown as 0.
        var percent          = (data.RoutesLen!=0) ? data.UsedFuel/data.RoutesLen * 100 : 0;
        if(percent<0) percent =0;
        row["FUsagePH"]      = percent;
        row["FUsage"]        = data.UsedFuel;
        row["FTank"]         = data.FuelTank;
        ResultTable.Rows.Add(row);
      }

      UseResultTable = true;

      return true;
    }
    /// <summary>
    /// Splits one event row across its vehicle's shifts. Rows with a null vehicle or owner, or with
    /// no computed shifts, are skipped.
    /// </summary>
    private void Calculate(DataRow r)
    {
      int id_mo = 0;
      if(!DBNull.Value.Equals(r["idMO"]))
        id_mo = (int)r["idMO"];
      else
        return;

      int id_owner = 0;
      if(!DBNull.Value.Equals(r["idOwner"]))
        id_owner = (int)r["idOwner"];
      else
        return;


      List<ShiftData> shifts = null;
      var key = new MoJoItem(id_mo,id_owner);
      // The lookup key must equal the pair built in CreateMoJoList, so a vehicle whose event row
      // shows a different owner than the cache gets no shifts.
      if(!mShiftLstDict.TryGetValue(key,out shifts))
        return;

      if(shifts == null)
        return;

      if(shifts.Count==0)
        return;

      RztzPoData data;
      // Only shifts with a positive overlap count. Touching or disjoint shifts give zero or
      // negative seconds.
      for(int i = 0; i < shifts.Count; i++)
      {
        double len = RouteInShift(r,shifts[i]);
        if(len>0)
        {
          MOShiftKey dictKey = new MOShiftKey(id_mo,shifts[i].Number);
          if(!mDataDict.TryGetValue(dictKey, out data))
          {
            // The shift name is set only when the entry is created. Later rows for the same key
            // keep it.
            NewDictVal(dictKey, out data, r, len);
            data.ShiftName = shifts[i].Name;
            mDataDict.Add(dictKey, data);
          }
          else
          {
            ModDictVal(ref data, r, len);
            mDataDict[dictKey] = data;
          }
        }
      }
    }

    /// <summary>
    /// For each vehicle and each of its shifts, runs the fuelUsage function over the shift's
    /// interval and adds usage and tank values to the matching entry.
    /// </summary>
    private bool GetFuel()
    {
      SqlConnection sqlConn = AGS.SqlConn;    
      SqlStmt sqlstmt = null;
  
      try
      {
        sqlstmt = new SqlStmt(sqlConn);

        sqlstmt.InitQuery();
        // Usage is negated in SQL, so consumption comes back positive.
        sqlstmt.Append(" SELECT fu.idMeasureObject AS idMO, -fu.fuelUsage AS fuelUsage, fu.fuelTank AS fuelTank  ");
        sqlstmt.Append(" FROM fuelUsage(NULL, @idMO, @start, @stop, 0) fu ");
        sqlstmt.AddParameter("@start",  System.Data.SqlDbType.DateTime);
        sqlstmt.AddParameter("@stop",   System.Data.SqlDbType.DateTime);
        sqlstmt.AddParameter("@idMO",   System.Data.SqlDbType.Int);
        sqlstmt.PrepareQuery();

        foreach(MoJoItem key in mShiftLstDict.Keys)
        {
          sqlstmt.SetValue("@idMO", key.IdMO);
          List<ShiftData> lst = mShiftLstDict[key];
          for(int u = 0; u < lst.Count; u++)
          {
            sqlstmt.SetValue("@start", lst[u].Start);
            sqlstmt.SetValue("@stop", lst[u].Stop);

            sqlstmt.Execute();
            while(sqlstmt.Read())
            {
              MOShiftKey dKey = new MOShiftKey();
              dKey.IdMO = sqlstmt.GetInt32(0);
              dKey.Shift = lst[u].Number;
              RztzPoData data;
              // Results for a vehicle/shift with no route data are dropped.
              if(mDataDict.TryGetValue(dKey, out data))
              {
                data.UsedFuel += sqlstmt.GetDouble(1);
                data.FuelTank += sqlstmt.GetDouble(2);
              }
            }
            // The reader is closed before the statement is run again with the next shift's values.
            sqlstmt.CloseReader();
          }
        }
        sqlstmt.Close();
        
      }
      catch (SqlException e)
      {
        sqlstmt.Close();

        Logs.Log(Logs.LogLevel.Error, e);
        TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message,
          LC.Localizer["Messages.SqlError"],

          MessageBoxButtons.OK, MessageBoxIconA.Error);
        return false;
      }
      finally
      {
        if(sqlstmt != null)
          sqlstmt.Close();

        AGS.SqlConnMgr.Unlock(sqlConn);
      }
      return true;
    }
    
    /// <summary>
    /// Flags each report vehicle that has a fuel-level parameter and returns how many were found.
    /// It returns 0 after an SQL error, so fuel is then not read.
    /// </summary>
    private int HasFuel()
    {
      // The report's own vehicles, as ReadData reads them (the tags' vehicles alone give an empty list, and "IN ()", with all vehicles).
      string mosList = Torlafen.Kernel.AGS.IntListToStr(mParam.GetVehiclesIdsFilteredByTags().ToList());

      SqlConnection sqlConn = AGS.SqlConn;    
      SqlStmt sqlstmt = null;    
      int cnt = 0;
      try
      {
        sqlstmt = new SqlStmt(sqlConn);

        sqlstmt.InitQuery();
        sqlstmt.Append(" SELECT mo.idMeasureObject                                   ");
        sqlstmt.Append(" FROM Parameters p, MeasureObjects mo, Owners o              ");
        sqlstmt.Append(" WHERE p.idMeasureObject = mo.idMeasureObject                ");
        sqlstmt.Append(" AND p.idParamType = @paramType                              ");
        sqlstmt.Append(" AND mo.idOwner = o.idOwner                                  ");
        sqlstmt.Append(" AND mo.idMeasureObject IN (" + mosList + ") ");
        sqlstmt.AddParameter("@paramType",    System.Data.SqlDbType.Int, ParamTypes.PTFuelLevel);
        sqlstmt.PrepareQuery();

        sqlstmt.Execute();

        int idMO = 0;
        while(sqlstmt.Read())
        {
          idMO = sqlstmt.GetSqlInt32(0).Value;
          // A vehicle with several fuel-level parameters is counted and flagged once per row.
          SetFuelFlag(idMO);
          cnt++;
        }
        sqlstmt.Close();
        
      }
      catch (SqlException e)
      {
        sqlstmt.Close();

        Logs.Log(Logs.LogLevel.Error, e);
        TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message,
          LC.Localizer["Messages.SqlError"],

          MessageBoxButtons.OK, MessageBoxIconA.Error);
        return 0;
      }
      finally
      {
        if(sqlstmt != null)
          sqlstmt.Close();

        AGS.SqlConnMgr.Unlock(sqlConn);
      }
      
      return cnt;
    }
    /// <summary>
    /// Marks every shift entry of the given vehicle. Vehicles without entries are ignored.
    /// </summary>
    private void SetFuelFlag(int idMO)
    {
      RztzPoData data;
      var keys = mDataDict.Keys;
      foreach(MOShiftKey k in keys)
      {
        if(k.IdMO != idMO)
          continue;
        if(mDataDict.TryGetValue(k, out data))
          data.HasFuel = true;
      }
    }

    /// <summary>
    /// Seconds of the event inside the shift. Event 08:00–10:00 with shift 06:00–09:00 gives
    /// 08:00–09:00, which is 3600 s. No overlap gives zero or less.
    /// </summary>
    private double RouteInShift(DataRow row, ShiftData shift)
    {
      DateTime rStart = (DateTime)row["start"];
      DateTime rEnd   = (DateTime)row["stop"];

      DateTime start = rStart > shift.Start ? rStart : shift.Start;
      DateTime stop  = rEnd < shift.Stop ? rEnd : shift.Stop;
      TimeSpan ts = stop - start;
      return (ts.TotalSeconds);
    }
    /// <summary>
    /// Creates the entry for the first event piece of a vehicle/shift. Event 7200 s long, 3600 s in
    /// the shift, distance 40: ratio 0.5 gives RoutesLen 20 and RoutesTime 3600.
    /// </summary>
    private void NewDictVal(MOShiftKey key,out RztzPoData data, DataRow r, double ts)
    {
      data = new RztzPoData();

      string moName = (string)r["MoName"];
      data.MoName = moName.Trim();
      data.IdMO = (int)r["idMO"];
      data.IdOwner = (int)r["idOwner"];
      data.Shift = key.Shift;
      // Unboxing needs the exact stored type: DATEDIFF yields an int, and the distance must come
      // back as a double. A zero duration gives a ratio of 0.
      double workTimeAll = (int)r["WorkTimeAll"];
      double ratio = (workTimeAll!=0)?ts / workTimeAll:0;
      double distance;
      if(!DBNull.Value.Equals(r["Distance"]))
        distance = (double)r["Distance"];
      else
        distance = 0;

      data.RoutesLen = ratio * distance;
      data.RoutesTime = (int)Math.Round(ts,0);
      data.RoutesCnt = 1;

      // The max speed must arrive as a single-precision value for this unbox to succeed.
      if(!DBNull.Value.Equals(r["MaxSpeed"]))
        data.MaxSpeed = (float)r["MaxSpeed"];
      else
        data.MaxSpeed = 0;
      data.UsedFuel = 0;
    }

    /// <summary>
    /// Adds the next event piece to an existing entry using the same proration as NewDictVal, and
    /// keeps the highest max speed.
    /// </summary>
    private void ModDictVal(ref RztzPoData data, DataRow r, double ts)
    {
      double workTimeAll = (int)r["WorkTimeAll"];
      double ratio = (workTimeAll!=0)?ts / workTimeAll:0;
      double distance;
      if(!DBNull.Value.Equals(r["Distance"]))
        distance = (double)r["Distance"];
      else
        distance = 0;

      data.RoutesLen += ratio * distance;
      data.RoutesTime += (int)Math.Round(ts,0);
      data.RoutesCnt ++;
      double maxSpeed;
      if(!DBNull.Value.Equals(r["MaxSpeed"]))
        maxSpeed = (float)r["MaxSpeed"];
      else
        maxSpeed = 0;
      if(data.MaxSpeed < maxSpeed)
        data.MaxSpeed = maxSpeed;
      // Reset here is harmless, because fuel is added by GetFuel after all rows.
      data.UsedFuel = 0;
    }
  }
  /// <summary>
  /// The fields are static, so every instance shares the last column and direction set. Creating a
  /// comparer changes sorting for all of them.
  /// </summary>
  public class RowComparerRztuPolTable : System.Collections.IComparer
  {
    private static int sortOrderModifier = 1;
    private static int mColumnIndex = 0;
    private static DataGridViewColumn mCol = null;
    public RowComparerRztuPolTable(System.Windows.Forms.SortOrder sortOrder,DataGridViewColumn col)
    {
      mColumnIndex = col.Index;
      mCol = col;

      // SortOrder.None leaves the modifier at its previous value.
      if(sortOrder == System.Windows.Forms.SortOrder.Descending)
        sortOrderModifier = -1;
      else if(sortOrder == System.Windows.Forms.SortOrder.Ascending)
        sortOrderModifier = 1;
    }
    /// <summary>
    /// Only two Van rows, or two Shift rows of the same vehicle, are compared by value. Every other
    /// pair, including untagged, Summ, Low and Surf rows, keeps the current grid order.
    /// </summary>
    public int Compare(Object x, Object y)
    {
      int compareResult = 0;
      DataGridViewRow row1 = (DataGridViewRow)x;
      DataGridViewRow row2 = (DataGridViewRow)y;
      // Returning the current index order keeps the pair where it already is.
      int fallback = row1.Index.CompareTo(row2.Index);

      if(row1.Tag==null) return fallback;
      if(row2.Tag==null) return fallback;

      RztuPolItemRow xx = row1.Tag as RztuPolItemRow;
      RztuPolItemRow yy = row2.Tag as RztuPolItemRow;

      if(xx==null || yy==null) return fallback;

      if(xx.RowType==ERowType.Summ)    return fallback;
      if(yy.RowType==ERowType.Summ)    return fallback;
      if(xx.RowType==ERowType.Low)     return fallback;
      if(yy.RowType==ERowType.Low)     return fallback;
      if(xx.RowType==ERowType.Surf)    return fallback;
      if(yy.RowType==ERowType.Surf)    return fallback;

      // Car names sort as text. Equal names keep their order.
      if(mCol.Name.Trim().Equals("ColumnCar") && xx.RowType==ERowType.Van && yy.RowType==ERowType.Van)
      {
        string s1 = row1.Cells[mColumnIndex].Value.ToString();
        string s2 = row2.Cells[mColumnIndex].Value.ToString();
        compareResult = s1.CompareTo(s2);
        // Equal car names keep the current grid order.
        return compareResult == 0 ? fallback : compareResult * sortOrderModifier;
      }

      if((xx.RowType!=ERowType.Shift && xx.RowType!=ERowType.Van) || (yy.RowType!=ERowType.Shift && yy.RowType!=ERowType.Van))
        return fallback;

      if(xx.RowType!=yy.RowType)  return fallback;

      // Shift rows of different vehicles are never reordered, so shifts stay grouped under their
      // vehicle.
      if(xx.RowType==ERowType.Shift && yy.RowType==ERowType.Shift && xx.IdMo.Value!=yy.IdMo.Value) 
        return fallback;


      switch(mCol.Name)
      {
      case "ColWorkTime":
        {
          // A missing work time becomes int.MinValue, so it sorts first in ascending order.
          int xTime = (xx.WorkTimeBT.HasValue==false) ? (int.MinValue) : xx.WorkTimeBT.Value;
          int yTime = (yy.WorkTimeBT.HasValue==false) ? (int.MinValue) : yy.WorkTimeBT.Value;

          compareResult = xTime.CompareTo(yTime);
          break;
        }
      case "ColumnCar":
        {
          // Shift rows under the car column sort by TankTime, with a missing time treated as year
          // 1, and this result is not flipped by the sort direction.
          if(xx.RowType==ERowType.Shift)
          {
            DateTime workStart1 = (xx.TankTime==null) ? (new DateTime(1,1,1)) : xx.TankTime.Value;
            DateTime workStart2 = (yy.TankTime==null) ? (new DateTime(1,1,1)) : yy.TankTime.Value;
            compareResult = workStart1.CompareTo(workStart2);
            return compareResult;
          }
          else
            return (-1);
        }
      default:
        {
          try
          {
            // Cell values are unboxed as double, with null as the smallest value. If a cell holds
            // another type, the exception is swallowed and the pair compares equal.
            double rowValue1 = (row1.Cells[mColumnIndex].Value==null) ? (double.MinValue) : ((double)row1.Cells[mColumnIndex].Value);
            double rowValue2 = (row2.Cells[mColumnIndex].Value==null) ? (double.MinValue) : ((double)row2.Cells[mColumnIndex].Value);
            compareResult = rowValue1.CompareTo(rowValue2);
          }
          catch(System.Exception)
          {}
          break;
        }
      }
      return compareResult * sortOrderModifier;
    }
  }
  /// <summary>
  /// Hash key of a vehicle id and a second id. The dataset stores the owner id in IdJO.
  /// </summary>
  public class MoJoItem
  {
    public int IdMO;
    public int IdJO;
    public MoJoItem(){}
    public MoJoItem(int idMO,int idJO)
    {
      IdMO = idMO;
      IdJO = idJO;
    }

    public override bool Equals(object obj)
    {
      // A non-MoJoItem argument fails the cast and throws. A null one returns false.
      MoJoItem item = (MoJoItem)obj;
      if(item == null)
        return false;
      if(IdMO != item.IdMO)
        return false;
      if(IdJO != item.IdJO)
        return false;
      return true;
    }
    public override int GetHashCode()
    {
      // XOR makes (1,2) and (2,1) share a hash. Equals still tells them apart.
      return IdMO.GetHashCode()^IdJO.GetHashCode();
    }
  }
  


  /// <summary>
  /// Dockable report window that creates RztzPoDataSet reports and shows each one in a RztzPoTable
  /// tab.
  /// </summary>
  public class RztzPoForm: FBaseDockReport, ILocalizable, Torlafen.Plugins.IFormPlugin, Torlafen.Plugins.IFormInitialize
  {
    /// <summary>
    /// Static, so the plugin info is shared by all windows of this form.
    /// </summary>
    private static Torlafen.Plugins.FormInfo mFormInfo;

    private System.ComponentModel.IContainer components;

    /// <summary>
    /// The toolbar shows only the buttons listed in the mask. The auto-generation button is made
    /// visible and wired here.
    /// </summary>
    public RztzPoForm(): base("RZTZ_PO")
    {
      InitializeComponent();
      Localize();

      ButtonsMask = EToolbarItems.BItemNew | EToolbarItems.BItemTable |
        EToolbarItems.BItemPreview | EToolbarItems.BItemPrint |
        EToolbarItems.BItemDoc | EToolbarItems.BItemExcel |
        EToolbarItems.BItemGenerate | EToolbarItems.BItemCancel |
        EToolbarItems.BItemHelp | EToolbarItems.BItemPrintAll |
        EToolbarItems.BItemExportAll | EToolbarItems.BItemGenerateAll | 
        EToolbarItems.BItemMail | EToolbarItems.BItemCsv | EToolbarItems.BItmemXML1;

      BItemAutoGen.Visible = true;
      BItemAutoGen.Click += new System.EventHandler(BItemAutoGen_Click);
    }

    public override bool InitContent()
    {
      // create static parameters panel
      ParamPanel = new RztzPoParams();

      return base.InitContent();
    }

    public override void Localize()
    {
      base.Localize();

      if(LC.Localizer != null)
        Text = LC.Localizer["StdReports.RztzPoForm"];
    }

    #region IFormPlugin Members
    public Torlafen.Plugins.FormInfo Info
    {
      get {return mFormInfo;}
      set { mFormInfo = value;}
    }
    #endregion

    #region IFormResources Members
    public Icon FormIcon
    {
      get {return Icon;}
    }

    public Dictionary<Torlafen.Plugins.EFormImage, Image> FormImages
    {
      get {return null;}
    }
    #endregion
    /// <summary>
    /// Creates a report with a fresh dataset, registers it, makes it active and opens its table tab
    /// before applying default dates.
    /// </summary>
    protected override void OnNewReport(object sender, EventArgs e)
    {
      ReportElements newRep = new ReportElements();
      newRep.DataSet = new RztzPoDataSet();
      newRep.DataSet.Caption =Symbol;
      newRep.DataSet.Symbol = Symbol;
      newRep.DataSet.Title = null;    // set default value

      this.Reports.Add(newRep);
      // LastIndex is read after Add, so it includes the new report.
      newRep.Index = LastIndex;

      ActRepData = newRep;

      // create new document as well
      CreateNewDocument(newRep);

      ParamPanel.SetDefaultDates(newRep.DataSet.Symbol);
      ReportStatus.LabelCodeName.Text = newRep.DataSet.Symbol;

      base.OnNewReport(sender, e);
    }

    /// <summary>
    /// Returns a header with empty text. The report's parameters are not shown in it.
    /// </summary>
    protected override RepViewHeader FillActiveRepHead(ReportElements repData)
    {
      IReportParameters parms = repData.DataSet.Parameters;

      string head = string.Empty;
      RepViewHeader rhead = new RepViewHeader(repData, head, true);

      return rhead;
    }

    /// <summary>
    /// Table tabs are titled with the localized tab name plus the report index, for example "Table
    /// 2".
    /// </summary>
    protected override void CreateNewDocument(ReportElements rep)
    {
      RztzPoTable table = new RztzPoTable(this);
      table.Text = string.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
      table.ReportData = (RztzPoDataSet)rep.DataSet;
      table.InitContent();
      rep.TableView = table;
      table.Show(this.DocPanel);
    }

    protected override void CreateNewChart(ReportElements rep)
    {   
    }

    /// <summary>
    /// Passes the current parameters, serialized, to the auto-generation dialog. Nothing happens if
    /// the panel holds another parameter type.
    /// </summary>
    private void BItemAutoGen_Click(object sender, EventArgs e)
    {
      RztzPoParamsObj param = this.ParamPanel.Parameters as RztzPoParamsObj;
      if(param == null)
        return;

      var dlg = new FormAutoGenParams(param.Serialize(),Symbol);

      if(dlg.ShowDialog() == DialogResult.OK)
      {
        AutoRepParams.AddedRepMessageBox(dlg.AutoRepParams);
      }
    }

    /// <summary>
    /// Disposes designer components only when called from Dispose, then always lets the base class
    /// clean up.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if(components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

    /// <summary>
    /// Designer layout: sizes the status bar and document panel and loads the window icon from
    /// resources.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RztzPoForm));
      this.SuspendLayout();
      // 
      // ReportStatus
      // 
      this.ReportStatus.Size = new System.Drawing.Size(766, 25);
      // 
      // DocPanel
      // 
      this.DocPanel.Size = new System.Drawing.Size(766, 502);
      // 
      // RztzPoForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(766, 552);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Name = "RztzPoForm";
      this.Text = "RztzPoForm";
      this.ResumeLayout(false);

    }
  }
}
