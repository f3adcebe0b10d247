/*
 * Detects movement while the Working flag is false. Check takes the Working and Location values
 * from each parameter message and passes them to IsTowing, which collects points and decides
 * whether they span a long enough path. The alert opens at the time of the first kept point. A
 * reading that ends towing, or a time TestTime rejects, closes the alert, stores the summed path
 * length in Distance and clears the point list, first-point time and break count, so the next run
 * starts fresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torlafen.SrvTools;
using Torlafen.DataTypes;

namespace Torlafen.ASAlerts
{
  class AutoTowingParams : AlertParams
  {
    #region Fields
    /// <summary>
    /// Kilometres from the first kept point to the latest one. A value of 0 or below, like a
    /// non-positive mMinSegment, makes Check reject every message.
    /// </summary>
    int mMinKm = 2;
    /// <summary>
    /// Metres; IsTowing divides it by 1000 to compare with PointDistance, so the default 100 means
    /// 0.1 km.
    /// </summary>
    int mMinSegment = 100;
    DateTime? mAutoTowingStart = null;
    double mDistance = 0;
    List<Location> mLocLst = new List<Location>();
    /// <summary>
    /// Time of the first point in mLocLst; Check copies it into mAutoTowingStart, so the alert
    /// starts where the path began, not at the message that proved it.
    /// </summary>
    DateTime? mFirstPt = null;
    int mBreakCnt = 0;
    #endregion

    #region Constructors
    public AutoTowingParams()
    {
    }
    #endregion

    #region Public methods
    public override bool Check(AlertMessage msg)
    {
      if (mMinSegment <= 0 || mMinKm <= 0)
        return false;
      if (msg.Type != AlertMessageTypes.MOParams)
        return false;
      MeasureParamsMessage par = (MeasureParamsMessage)msg;
      BinaryValue  vTowing = null;
      Location vLoc = null;
      foreach (ParamValueBase pVal in par.Values)
      {
        if (pVal.Type == ParamTypes.Working) vTowing = (BinaryValue)pVal;
        if (pVal.Type == ParamTypes.Location) vLoc = ((LocationValue)pVal).Value;
      }
      DateTime sTime = par.Time;
      // Outside the allowed time, the same closing steps run as when towing ends.
      if (!TestTime(sTime))
      {
        if (mAlertStart != null && vLoc != null && vLoc.Correct)
        {
          mStopLoc = new Location(vLoc);
        }
        mAlertStop = sTime;
        mAutoTowingStart = null;
        mDistance = GetTowingDistance();
        mLocLst.Clear();
        mFirstPt = null;
        mBreakCnt = 0;
        return false;
      }

      // Messages missing either value leave the state as it is.
      if (vTowing != null && vLoc != null)
      {
        if (!vTowing.Value)
        {
          if (IsTowing(vLoc, par.Time))
          {
            if (mAutoTowingStart == null)
              mAutoTowingStart = mFirstPt;
            if (mAlertStart == null)
            {
              mAlertStart = mAutoTowingStart;
              if (vLoc.Correct)
              {
                mStartLoc = new Location(vLoc);
              }
            }
            return true;
          }
          if (mAlertStart == null)
          {
            return false;
          }
        }

        // Reached when Working is true, or when IsTowing says no while an alert runs; both close
        // it.
        if (mAlertStart != null && vLoc != null && vLoc.Correct)
        {
          mStopLoc = new Location(vLoc);
        }
        mAlertStop = sTime;
        mAutoTowingStart = null;
        // Must run before the list is cleared below, or Distance would always be 0.
        mDistance = GetTowingDistance();
        mLocLst.Clear();
        mFirstPt = null;
        mBreakCnt = 0;
        return false;
      }
      return (mAlertStart != null);
    }

    /// <summary>
    /// The start point slides forward while the first segment is too short. Once long segments
    /// follow, it returns true when the first and last points are at least mMinKm apart. With the
    /// defaults, points 0.15 km apart pass the segment test, and after about 14 of them the span
    /// reaches 2 km.
    /// </summary>
    private bool IsTowing(Location loc, DateTime ptTime)
    {
      if (!loc.Correct)
        return (mAlertStart != null); // continuing if GPS is not correct at the moment

      mLocLst.Add(loc);
      if (mLocLst.Count == 1)
        mFirstPt = ptTime;

      if (mLocLst.Count < 2)
        return false;
      int cnt = mLocLst.Count - 1;
      double d = PointDistance(mLocLst[cnt - 1], mLocLst[cnt]);
      if (d >= (double)mMinSegment / 1000) // next point is correct
      {
        mBreakCnt = 0;
        if (mLocLst.Count >= 3)
        {
          // Straight line from the first point, not along the path.
          if (PointDistance(mLocLst[0], mLocLst[cnt]) >= mMinKm)
            return true;
        }
      }
      else
      {
        // With only two points, the first is dropped and the newest becomes the start, with its
        // time.
        if (mLocLst.Count == 2)
        {
          mLocLst.RemoveAt(0);
          mFirstPt = ptTime;
        }
        else if (d < 0.02) // segment length is 20 m
        {
          // Short segments stay in the list. Up to two in a row keep a running alert alive, and
          // the third closes it in Check. Segments between 20 m and mMinSegment return false at
          // once.
          mBreakCnt++;
          if (mBreakCnt <= 2)  // continuing
            return (mAlertStart != null);
        }
      }
      return false;
    }

    /// <summary>
    /// Sums consecutive segments, so it measures along the path; it returns 0 with fewer than two
    /// points.
    /// </summary>
    private double GetTowingDistance()
    {
      double res = 0;
      for (int i = 0; i < mLocLst.Count - 1; i++)
      {
        res += PointDistance(mLocLst[i], mLocLst[i + 1]);
      }
      return res;
    }

    /// <summary>
    /// Spherical law of cosines: the central angle is turned into degrees and multiplied by 111.12
    /// km per degree. Cosd is clamped because rounding can push it outside [-1, 1], where Math.Acos
    /// returns NaN.
    /// </summary>
    private double PointDistance(Location loc1, Location loc2)
    {
      const double D2R = 0.017453292519943295;
      double lat1 = loc1.Latitude * D2R;
      double lat2 = loc2.Latitude * D2R;
      double dLong = (loc1.Longitude - loc2.Longitude) * D2R;
      double Cosd = Math.Sin(lat1) * Math.Sin(lat2) + Math.Cos(lat1) * Math.Cos(lat2) * Math.Cos(dLong);
      if (Cosd > 1) Cosd = 1;
      if (Cosd < -1) Cosd = -1;
      double d = Math.Acos(Cosd);
      return d * 57.29577951308232 * 111.12;
    }

    /// <summary>
    /// Reads Param elements under a Params root and keeps only the min_km and min_segment keys. A
    /// non-integer Value makes Convert.ToInt32 throw.
    /// </summary>
    public override void SetParams(string par)
    {
      base.SetParams(par);
      int val;
      System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
      doc.XmlResolver = null;
      doc.LoadXml(par);
      System.Xml.XmlNode parsNode = doc["Params"];
      foreach (System.Xml.XmlNode parNode in parsNode.ChildNodes)
      {
        if (parNode.Name != "Param")
          continue;
        if (parNode.Attributes["Key"] == null)
          continue;

        if (parNode.Attributes["Key"].Value == "min_km")
        {
          val = Convert.ToInt32(parNode.Attributes["Value"].Value);
          mMinKm = val;
        }
        else if (parNode.Attributes["Key"].Value == "min_segment")
        {
          val = Convert.ToInt32(parNode.Attributes["Value"].Value);
          mMinSegment = val;
        }
      }
    }

    public override void Reset()
    {
      base.Reset();
      mAutoTowingStart = null;
      mDistance = 0;
      mLocLst.Clear();
      mFirstPt = null;
      mBreakCnt = 0;
    }
    #endregion

    #region Public properties
    public double Distance
    {
      get { return mDistance; }
    }
    #endregion
  }
}
