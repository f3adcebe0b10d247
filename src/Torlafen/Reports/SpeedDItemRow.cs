/*
 * Holds one row of the speed report: either a totals row built up from routes by AddOneToSum, or a
 * separator or info row with only its types set. Display text is resolved on demand: GetRowName,
 * GetCol2Value and GetColOrgUnit look up worker, vehicle and unit names in the shared caches by
 * IdWo and IdMo. GetOSLAvgSpeed derives the over-limit average from the summed totals. Which name
 * goes in which column depends on RepType and RowType.
 */
using System;
using System.Linq;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using FentaTo;

namespace Torlafen.Reports
{
  using CardFiles = Torlafen.DataTypes.CardFiles;
  class SpeedDItemRow : IComparable
  {
    /// <summary>
    /// Vehicle id; a negative value yields an empty vehicle name and org unit.
    /// </summary>
    public int IdMo;
    /// <summary>
    /// Worker id; null or negative yields an empty worker name and org unit.
    /// </summary>
    public int? IdWo;
    public int? WorkTime;
    public double? RoutesLen;
    public double? SpeedLimit;
    public int? OSLimitCnt;
    public int? OSLTime;
    public double? OSLLen;
    public double? MaxSpeed;
    public int? NoBulidAreaCnt;
    public int? BulidAreaCnt;
    public double? NoBulidAreaLen;
    public double? BulidAreaLen;
    /// <summary>
    /// Stays Undefined unless set; GetRowName returns an empty string for Undefined.
    /// </summary>
    public ERowType RowType = ERowType.Undefined;
    public SpeedPPRepType RepType;
    
    public string GetRowName()
    {
      // Info rows name the breakdown that follows, so their label depends on RepType.
      if (RowType == ERowType.InfoCol)
      {
        if (RepType == SpeedPPRepType.Vehicles) return "Rozbicie na kierowców";
        else if (RepType == SpeedPPRepType.Workers) return "Rozbicie na pojazdy";
        else return "";
      }
      else if (RowType == ERowType.EmptyRow) return "";
      else if (RepType == SpeedPPRepType.Vehicles)
      {
        if (RowType == ERowType.MeasObj) return GetMoName();
        else if (RowType == ERowType.Sum) return GetMoName();
      }
      else if (RepType == SpeedPPRepType.Workers)
      {
        if (RowType == ERowType.WorkDetail) return GetWoName();
        else if (RowType == ERowType.Sum) return GetWoName();
      }
      return "";
    }

    public string GetCol2Value()
    {
      // The second column shows the other side: the worker for vehicle reports, the vehicle for
      // worker reports.
      if (RepType == SpeedPPRepType.Vehicles)
      {
        return GetWoName();
      }
      else if (RepType == SpeedPPRepType.Workers)
      {
        return GetMoName();
      }
      return "";
    }
    
    public string GetColOrgUnit()
    {
      int idOrgUnit = -1;
      if (RepType == SpeedPPRepType.Workers)
      {
        WorkerCacheObj wObj = GetWorkerCacheObj();
        if (wObj == null) return "";
        idOrgUnit = wObj.IdOwner;
      }
      else if (RepType == SpeedPPRepType.Vehicles)
      {
        MeasureObjectObj mObj = GetMeasureObjectObj();
        if (mObj == null) return "";
        idOrgUnit = mObj.IdOwner;
      }
      // Owner ids of zero or below are treated as having no unit.
      if (idOrgUnit > 0)
      {
        OrgUnitObj oObj = GetOrgUnitObj(idOrgUnit);
        if (oObj == null) return "";
        return String.Format("{0}", oObj.Name);
      }
      return "";
    }
    
    public string GetMoName()
    {
      MeasureObjectObj mObj = GetMeasureObjectObj();
      if (mObj == null) return "";
      return String.Format("{0}", mObj.Name.Trim());
    }
    
    public string GetWoName()
    {
      WorkerCacheObj wObj = GetWorkerCacheObj();
      if (wObj == null) return "";
      // Shown as last name then first name, each trimmed.
      return String.Format("{0} {1}", wObj.LastName.Trim(), wObj.Name.Trim());
    }
    
    public string GetOSLAvgSpeedStr()
    {
      double? oslAvgSpeed = GetOSLAvgSpeed();
      if (!oslAvgSpeed.HasValue) return "";
      return String.Format("{0:F1}", oslAvgSpeed);
    }
    
    /// <summary>
    /// Example: OSLLen 2.5 and OSLTime 120 give 2.5*3600/120 = 75. Null when either value is
    /// missing, when time is zero, or when the result is below SpeedLimit.
    /// </summary>
    public double? GetOSLAvgSpeed()
    {
      if (!OSLLen.HasValue) return null;
      if (!OSLTime.HasValue) return null;
      if (OSLTime.Value == 0) return null;
      double avgSpeed = OSLLen.Value * 60 * 60/ (OSLTime.Value);
      if (SpeedLimit.HasValue)
      {
        if (SpeedLimit > avgSpeed) return null;
      }
      return avgSpeed;
    }
    
    /* pobiera dane kierowcy/operatora dla podanego wiersza*/
    private WorkerCacheObj GetWorkerCacheObj()
    {
      if (!IdWo.HasValue) return null;
      // Asks for a refreshed cache first and falls back to the plain cache if it is empty; an
      // IndexOutOfRangeException on lookup triggers one retry against the plain cache.
      WorkersCache cache = AGS.CacheMgr.GetCache(CardFiles.Workers, CacheRefreshType.Refresh) as WorkersCache;
      if (cache == null) return null;
      if (cache.Items.Count == 0)
        cache = AGS.CacheMgr.GetCache(CardFiles.Workers) as WorkersCache;
      WorkerCacheObj wObj = null;
      try
      {
        if (!IdWo.HasValue) return null;
        if (IdWo.Value < 0)
        {
          return null;
        }
        wObj = cache.GetItem(IdWo.Value);
      }
      catch (IndexOutOfRangeException ex)
      {
        cache = AGS.CacheMgr.GetCache(CardFiles.Workers) as WorkersCache;
        wObj = cache.GetItem(IdWo.Value);
      }
      return wObj;
    }
    
    private MeasureObjectObj GetMeasureObjectObj()
    {
      // Same lookup pattern as GetWorkerCacheObj, keyed by IdMo.
      MeasureObjectsCache cache = AGS.CacheMgr.GetCache(CardFiles.MeasureObjects, CacheRefreshType.Refresh) as MeasureObjectsCache;
      if (cache == null) return null;
      if (cache.Items.Count == 0)
        cache = AGS.CacheMgr.GetCache(CardFiles.MeasureObjects) as MeasureObjectsCache;
      MeasureObjectObj mObj = null;
      try
      {
        if (IdMo < 0)
        {
          return null;
        }
        mObj = cache.GetItem(IdMo);
      }
      catch (IndexOutOfRangeException ex)
      {
        cache = AGS.CacheMgr.GetCache(CardFiles.MeasureObjects) as MeasureObjectsCache;
        mObj = cache.GetItem(IdMo);
      }
      return mObj;
    }
    
    private OrgUnitObj GetOrgUnitObj(int id)
    {
      // Same lookup pattern for org units, without a negative-id check.
      OrgUnitCache cache = AGS.CacheMgr.GetCache(CardFiles.OrgUnits, CacheRefreshType.Refresh) as OrgUnitCache;
      if (cache == null) return null;
      if (cache.Items.Count == 0)
        cache = AGS.CacheMgr.GetCache(CardFiles.OrgUnits) as OrgUnitCache;
      OrgUnitObj oObj = null;
      try
      {
        oObj = cache.GetItem(id);
      }
      catch (IndexOutOfRangeException ex)
      {
        cache = AGS.CacheMgr.GetCache(CardFiles.OrgUnits) as OrgUnitCache;
        oObj = cache.GetItem(id);
      }
      return oObj;
    }

    /* tworzy taki sam obiekt*/
    public SpeedDItemRow Copy()
    {
      // All fields are value types, so the copy shares no state with the original.
      SpeedDItemRow row = new SpeedDItemRow();
      row.IdMo           = IdMo         ;
      row.IdWo           = IdWo         ;
      row.WorkTime       = WorkTime     ;
      row.RoutesLen      = RoutesLen    ;
      row.SpeedLimit     = SpeedLimit   ;
      row.OSLimitCnt     = OSLimitCnt   ;
      row.OSLTime        = OSLTime      ;
      row.OSLLen         = OSLLen       ;
      row.MaxSpeed       = MaxSpeed     ;
      row.NoBulidAreaCnt = NoBulidAreaCnt;
      row.BulidAreaCnt   = BulidAreaCnt ;
      row.NoBulidAreaLen = NoBulidAreaLen;
      row.BulidAreaLen   = BulidAreaLen ;
      row.RowType        = RowType      ;
      row.RepType        = RepType      ;
      return row;
    }
    
    /// <summary>
    /// Folds one route into this row's totals. SpeedLimit and MaxSpeed keep the highest value seen;
    /// WorkTime and RoutesLen always add; the other counters stay null until some route supplies a
    /// value.
    /// </summary>
    public void AddOneToSum(SpeedTmp it)
    {
      if (SpeedLimit.HasValue && it.CarSpeedLimit.HasValue)
      {
        if (SpeedLimit.Value < it.CarSpeedLimit.Value) SpeedLimit = it.CarSpeedLimit.Value;
      }
      else if (!SpeedLimit.HasValue && it.CarSpeedLimit.HasValue)
      {
        SpeedLimit = it.CarSpeedLimit.Value;
      }
      int workTime = WorkTime.HasValue ? WorkTime.Value : 0;
      WorkTime = workTime + it.RouteTime;

      double routesLen = RoutesLen.HasValue ? RoutesLen.Value : 0;
      RoutesLen = routesLen + it.RoutesLen;

      int? tmpPrzekroczSpeedLimit = OSLimitCnt.HasValue ? OSLimitCnt.Value : 0;
      // Example: null plus 3 gives 3, and a later route with no value leaves 3.
      if (it.OSLimitCnt.HasValue) OSLimitCnt = tmpPrzekroczSpeedLimit + it.OSLimitCnt.Value;

      int tmpOSLTime = OSLTime.HasValue ? OSLTime.Value : 0;
      if (it.OSLTime.HasValue) OSLTime = tmpOSLTime + it.OSLTime.Value;

      double tmpOSLLen = OSLLen.HasValue ? OSLLen.Value : 0;
      if (it.OSLLen.HasValue) OSLLen = tmpOSLLen + it.OSLLen.Value;

      // A first MaxSpeed is taken only when it is above 0, so a route with 0 leaves it null.
      if (MaxSpeed.HasValue) { if (it.MaxSpeed > MaxSpeed.Value) MaxSpeed = it.MaxSpeed; }
      else if (it.MaxSpeed > 0) MaxSpeed = it.MaxSpeed;

      int? tmpNoBulidAreaCnt = NoBulidAreaCnt.HasValue ? NoBulidAreaCnt.Value : 0;
      if (it.NoBulidAreaCnt.HasValue) NoBulidAreaCnt = tmpNoBulidAreaCnt + it.NoBulidAreaCnt.Value;

      int tmpBulidAreaCnt = BulidAreaCnt.HasValue ? BulidAreaCnt.Value : 0;
      if (it.BulidAreaCnt.HasValue) BulidAreaCnt = tmpBulidAreaCnt + it.BulidAreaCnt.Value;

      double tmpNoBulidAreaLen = NoBulidAreaLen.HasValue ? NoBulidAreaLen.Value : 0;
      if (it.NoBulidAreaLen.HasValue) NoBulidAreaLen = tmpNoBulidAreaLen + it.NoBulidAreaLen.Value;

      double tmpBulidAreaLen = BulidAreaLen.HasValue ? BulidAreaLen.Value : 0;
      if (it.BulidAreaLen.HasValue) BulidAreaLen = tmpBulidAreaLen + it.BulidAreaLen.Value;
    }

    public int CompareTo(object obj) 
    { 
      // Sorts by worker name whatever RepType is; an object of another type makes the cast throw.
      SpeedDItemRow r = (SpeedDItemRow)obj;
      return GetWoName().CompareTo(r.GetWoName()); 
    } 
    
  }
   
}
