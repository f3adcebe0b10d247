/*
 * Holds one row of the SafeWo report and derives its scores from it. Event counts are normalized
 * per 100 km of route length, each normalized count becomes a 0–100 sub-rating measured against a
 * ceiling constant, and the three sub-ratings are blended by percentage weights into Rating.
 * RowType decides what the name and vehicle columns show and lets group description rows skip
 * scoring. AddOneToSum folds detail rows into a running summary row and recomputes the averages
 * after each addition. Copy produces a row with its own vehicle list. WorkerToCar and SafeWo1Tmp
 * are plain records of ids, times and per-route figures.
 */
using System;
using System.Collections.Generic;
using Torlafen.Kernel;
using System.Windows.Forms;

namespace Torlafen.Reports
{
  //---------------------------------------------------------------------------
  /// <summary>
  /// element raportu SafeWo
  /// </summary>
  public class SafeWoItemRow : IComparable
  {

    /// <summary>
    /// Ceilings in events per 100 km: a normalized count at or above its ceiling gives a sub-rating
    /// of 0.
    /// </summary>
    public const double Max_TurnsCnt100km = 20;
    public const double Max_BreakCnt100km = 20;
    public const double Max_SpeedCnt100km = 30;

    /// <summary>
    /// Percentage weights of the three sub-ratings in Rating; they add up to 100, so Rating stays
    /// within 0..100 when every sub-rating does.
    /// </summary>
    public const double Weight_Turns = 40;
    public const double Weight_Break = 40;
    public const double Weight_Speed = 20;

    /// <summary>
    /// identyfikator pracownika
    /// </summary>
    public int IdWo;

    /// <summary>
    /// wartosc dnia
    /// </summary>
    public DateTime Day;
    /// <summary>
    /// lista pojazdow przypisanych do tego pracownika
    /// </summary>
    public List<int> IdMoList = new List<int>();

    /// <summary>
    /// łączny czas trsy
    /// </summary>
    public int RoutesTime;

    /// <summary>
    /// Not derived here; AddOneToSum replaces it with the added row's value, or with 0 when that
    /// value is null.
    /// </summary>
    public double? MinRating;
    
    /// <summary>
    /// łączna długość tras
    /// </summary>
    public double? RoutesLen;

    /// <summary>
    /// łączna liczba tras
    /// </summary>
    public int? RoutesCount;

    /// <summary>
    /// average speed
    /// </summary>
    public double? AvgSpeed;

    /// <summary>
    /// average route length
    /// </summary>
    public double? AvgRouteLen;

    /// <summary>
    /// max speed
    /// </summary>
    public double? MaxSpeed;

    /// <summary>
    /// braking count
    /// </summary>
    public int? BrakingCnt;

    /// <summary>
    /// turns count
    /// </summary>
    public int? TurnsCnt;

    /// <summary>
    /// speed limit count
    /// </summary>
    public int? SpeedLimitCnt;

    /// <summary>
    /// Weighted blend of the sub-ratings. Example: 5 turns, 2 brakings and 0 speed-limit events
    /// over 50 km give 10, 4 and 0 per 100 km, sub-ratings 50, 80 and 100, so Rating is 20 + 32 +
    /// 20 = 72. A null or zero route length gives full sub-ratings and a Rating of 100.
    /// </summary>
    public double? Rating
    {
      get
      {
        // Group description rows carry no score.
        if (RowType == ERowType.ETotalGroupDescr)
          return null;
        double val1 = TurnsRating == null ? 0 : TurnsRating.Value * Weight_Turns/100;
        double val2 = BrakingRating == null ? 0 : BrakingRating.Value * Weight_Break / 100;
        double val3 = SpeedLimitRaiting == null ? 0 : SpeedLimitRaiting.Value * Weight_Speed / 100;
        return val1 + val2 + val3;
      }
    }

    /// <summary>
    /// Each sub-rating passes the per-100 km count of its event through ItemRaiting, using that
    /// event's ceiling.
    /// </summary>
    public double? TurnsRating
    {
      get
      {
        return ItemRaiting(TurnsCnt100km, Max_TurnsCnt100km);
      }
    }

    public double? BrakingRating
    {
      get
      {
        return ItemRaiting(BrakingCnt100km, Max_BreakCnt100km);
      }
    }

    public double? SpeedLimitRaiting
    {
      get
      {
        return ItemRaiting(SpeedLimitCnt100km, Max_SpeedCnt100km);
      }
    }

    /// <summary>
    /// typ elementu
    /// </summary>
    public ERowType RowType = ERowType.EShift;

    /// <summary>
    /// Text for the first column, chosen by row type: worker rows and captions show the cached
    /// worker name, daily rows show the day in local time, and unlisted types show an empty string.
    /// </summary>
    public string RowName
    {
      get
      {          
        if (RowType == ERowType.MoSummaryItemA)
          return WorkerName;
        if (RowType == ERowType.EHeader)
          return "";
        if (RowType == ERowType.MoWoSummaryItemSumma)
          return "Razem";
        if (RowType == ERowType.MoWoCaption)
          return WorkerName;
        if (RowType == ERowType.ETotalGroupDescr)
          return "";
        if (RowType == ERowType.ERaport)
          return "";
        if (RowType == ERowType.MoSummaryHeader)
          return "Pracownicy";
        if (RowType == ERowType.WoDailySummaryItem)
          return Day.ToLocalTime().ToString("yyy-MM-dd");
        return "";
      }
    }

    public string WorkerName
    {
      get
      {
        // Looked up in the kernel worker cache on every access, so sorting by this name repeats
        // the lookup for each comparison.
        return Torlafen.Kernel.AGS.GetWorkerNameFromCache(EWorkerNameFormat.CardLayout, IdWo);
      }
    }

    
    /// <summary>
    /// Text for the vehicle column: the vehicle count for worker summary rows and the full list
    /// with names for daily rows.
    /// </summary>
    public string RowCars
    {
      get
      {          
        if (RowType == ERowType.MoSummaryItemA)
          return IdMoList.Count.ToString();
        if (RowType == ERowType.EHeader)
          return "";
        if (RowType == ERowType.ETotalSum)
          return "";
        if (RowType == ERowType.ESum)
          return "";
        if (RowType == ERowType.ETotalGroupDescr)
          return "";
        if (RowType == ERowType.ERaport)
          return "";
        if (RowType == ERowType.MoSummaryHeader)
          return "Pojazdy";
        if (RowType == ERowType.WoDailySummaryItem)
          return CarsNames;
        return "";
      }
    }

    public string CarsNames
    {
      get
      {
        string nm = "";
        // Reads the measure-object cache without refresh first; if that cache is empty, it is
        // fetched again with the default refresh.
        MeasureObjectsCache mcache = AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.MeasureObjects, FentaTo.CacheRefreshType.None) as MeasureObjectsCache;
        if (mcache == null)
          return "";
        if (mcache.Items.Count == 0)
        {
          mcache = AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.MeasureObjects) as MeasureObjectsCache;
        }
        MeasureObjectObj mo = null;
        foreach (int id in IdMoList)
        {
          try
          {
            mo = mcache.GetItem(id);
          }
          catch (IndexOutOfRangeException)
          {
            // On a missing id the cache is fetched again and the same id is retried once; a second
            // failure is not caught here.
            mcache = AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.MeasureObjects) as MeasureObjectsCache;
            mo = mcache.GetItem(id);
          }
          nm += string.Format("{0},   ", mo.Name.Trim());
        }
        // Example: ids 3 and 7 named A and B give "(2)  A,   B,   ", keeping the trailing
        // separator.
        return string.Format("({0})  {1}", IdMoList.Count, nm);
      }
    }

    public double? TurnsCnt100km
    {
      get
      {
        return Count100km(TurnsCnt, RoutesLen, Max_TurnsCnt100km);
      }
    }

    public double? BrakingCnt100km
    {
      get
      {
        return Count100km(BrakingCnt, RoutesLen, Max_BreakCnt100km);
      }
    }

    public double? SpeedLimitCnt100km
    {
      get
      {
        return Count100km(SpeedLimitCnt, RoutesLen, Max_SpeedCnt100km);
      }
    }

    /// <summary>
    /// Events per 100 km of route. A null or zero length gives null, which ItemRaiting turns into a
    /// full score; a known length with a null count gives 0. Example: 3 events over 60 km give 300
    /// / 60 = 5.
    /// </summary>
    private double? Count100km(int? cnt, double? routeLen, double maxCnt)
    {
      if (routeLen == null)
        return null;
      if (routeLen.Value == 0)
        return null;
      if (cnt == null)
        return 0;
      double val100 = cnt.Value * 100;
      val100 /= routeLen.Value;
      return val100;
    }

    /// <summary>
    /// Maps a per-100 km count to 0..100 by clamping it to the ceiling and taking the remaining
    /// share. With a ceiling of 30, a count of 6 gives (30 - 6) * 100 / 30 = 80, and a count of 45
    /// is clamped to 30 and gives 0.
    /// </summary>
    private double? ItemRaiting(double? cnt100, double maxCnt100)
    {
      if (cnt100 == null)
        return 100;
      double val = cnt100.Value;
      if (val > maxCnt100)
        val = maxCnt100;
      double? dif = maxCnt100 - val;
      dif = dif * 100;
      dif = dif / maxCnt100;
      return dif;
    }

    /// <summary>
    /// Copies every stored field and builds a new vehicle list, so AddOneToSum calls on the copy
    /// leave the source list untouched; derived properties recompute from the copied values.
    /// </summary>
    public SafeWoItemRow Copy()
    {
      SafeWoItemRow wr = new SafeWoItemRow();
      wr.IdWo = IdWo;
      wr.Day = Day;
      wr.MinRating = MinRating;
      wr.RoutesLen = RoutesLen;
      wr.RoutesTime = RoutesTime;
      wr.RoutesCount = RoutesCount;
      wr.AvgSpeed = AvgSpeed;
      wr.AvgRouteLen = AvgRouteLen;
      wr.MaxSpeed = MaxSpeed;
      wr.TurnsCnt = TurnsCnt;
      wr.BrakingCnt = BrakingCnt;
      wr.SpeedLimitCnt = SpeedLimitCnt;
      wr.IdMoList = new List<int>(IdMoList);
      wr.RowType = RowType;      
      return wr;
    }

    /// <summary>
    /// Adds one detail row into this summary row. Times, lengths, route counts and event counts are
    /// summed with null taken as 0, MaxSpeed keeps the larger value, and vehicle ids are merged
    /// without duplicates. The row then becomes a MoWoSummaryItemSumma.
    /// </summary>
    public void AddOneToSum(SafeWoItemRow it)
    {
      IdWo = it.IdWo;
      RoutesTime += it.RoutesTime;
      // MinRating is replaced, not accumulated: after a series of calls it holds the value of the
      // last row added.
      double minrat = it.MinRating == null ? 0 : it.MinRating.Value;
      MinRating = minrat;
      double len1 = RoutesLen == null ? 0 : RoutesLen.Value;
      double len2 = it.RoutesLen == null ? 0 : it.RoutesLen.Value;
      RoutesLen = len1 + len2;

      int cnt1 = RoutesCount == null ? 0 : RoutesCount.Value;
      int cnt2 = it.RoutesCount == null ? 0 : it.RoutesCount.Value;
      RoutesCount = cnt1 + cnt2;

      // Averages are recomputed from the running totals on each call, and stay unchanged while
      // time, length or route count is still zero. Example: a length of 120 over a time of 7200
      // gives 120 * 3600 / 7200 = 60.
      if (RoutesTime > 0)
      {
        if (RoutesLen != null)
        {
          if (RoutesLen.Value > 0)
            AvgSpeed = (RoutesLen.Value * 3600) / RoutesTime;
        }
      }
      if (RoutesLen != null && RoutesCount != null && RoutesCount.Value > 0)
        AvgRouteLen = RoutesLen.Value / RoutesCount;

      double val1 = MaxSpeed == null ? 0 : MaxSpeed.Value;
      double val2 = it.MaxSpeed == null ? 0 : it.MaxSpeed.Value;
      MaxSpeed = val1 > val2 ? val1 : val2;

      int v1 = TurnsCnt == null ? 0 : TurnsCnt.Value;
      int v2 = it.TurnsCnt == null ? 0 : it.TurnsCnt.Value;
      TurnsCnt = v1 + v2;

      int v12 = BrakingCnt == null ? 0 : BrakingCnt.Value;
      int v22 = it.BrakingCnt == null ? 0 : it.BrakingCnt.Value;
      BrakingCnt = v12 + v22;

      int v13 = SpeedLimitCnt == null ? 0 : SpeedLimitCnt.Value;
      int v23 = it.SpeedLimitCnt == null ? 0 : it.SpeedLimitCnt.Value;
      SpeedLimitCnt = v13 + v23;

      foreach (int idMo in it.IdMoList)
      {
        if (!IdMoList.Contains(idMo))
          IdMoList.Add(idMo);
      }
      RowType = ERowType.MoWoSummaryItemSumma;
    }
    
    #region IComparable Members

    /// <summary>
    /// Orders rows only by the cached worker name.
    /// </summary>
    public int CompareTo(object obj)
    {
      SafeWoItemRow wir = (SafeWoItemRow)obj;
      return WorkerName.CompareTo(wir.WorkerName);
    }
    #endregion
  }

  /// <summary>
  /// Plain record pairing a worker id and a vehicle id with a start time and a stop time.
  /// </summary>
  class WorkerToCar 
  {
    public int IdMo;
    public int IdWo;
    public DateTime Start;
    public DateTime Stop;
  }

  /// <summary>
  /// Plain record of one route's figures for a vehicle and a worker.
  /// </summary>
  class SafeWo1Tmp
  {
    public int IdMo;
    public int IdWo;
    public DateTime RouteStart;
    public DateTime RouteStop;
    public double Distance;
    public int RouteTime;
    public double MaxSpeed;
    public int TurnsCnt;
    public int BrakingCnt;
    public int SpeedLimitCnt;

    public SafeWo1Tmp Copy()
    {
      // MemberwiseClone makes a shallow copy, but every field is a value type, so the copy shares
      // nothing with the source.
      return (SafeWo1Tmp)MemberwiseClone();
    }
  }

}
