/*
 * Raises an alert when the satellite count stays at or below min_sat for grace_period consecutive
 * readings. Check counts low readings in mCnt and remembers when the run began. Once the count is
 * reached, it opens the alert and adds to mValues a ParamState dated at the first low reading. A
 * reading above the level, or a time TestTime rejects, closes the alert and clears the counter and
 * run start.
 */
using System;
using Torlafen.SrvTools;
using Torlafen.DataTypes;

namespace Torlafen.ASAlerts
{
  class GPSSignalLostParams : AlertParams
  {
    #region Fields
    /// <summary>
    /// Readings needed before the alert starts; the default 2 means the second low reading in a row
    /// opens it.
    /// </summary>
    int mMeasCnt = 2;
    int mCnt = 0;
    DateTime? mMinSatStart = null;
    int mMinSat = 0;
    /// <summary>
    /// Set from min_sat; with the default 0, only readings of zero satellites count as low.
    /// </summary>
    int mMinSatLevel = 0;
    #endregion

    #region Constructors
    public GPSSignalLostParams()
    {
    }
    #endregion

    #region Public methods
    public override bool Check(AlertMessage msg)
    {
      if (msg.Type != AlertMessageTypes.MOParams)
        return false;
      MeasureParamsMessage par = (MeasureParamsMessage)msg;
      LongValue vSat = null;
      Location vLoc = null;
      foreach (ParamValueBase pVal in par.Values)
      {
        if (pVal.Type == ParamTypes.Satellite) vSat = (LongValue)pVal;
        if (pVal.Type == ParamTypes.Location) vLoc = ((LocationValue)pVal).Value;
      }
      DateTime sTime = par.Time;
      if (!TestTime(sTime))
      {
        if (mAlertStart != null && vLoc != null && vLoc.Correct)
        {
          mStopLoc = new Location(vLoc);
        }
        mAlertStop = sTime;
        mCnt = 0;
        mMinSatStart = null;
        mMinSat = 0;
        return false;
      }
      if (vSat != null)
      {
        if ((double)vSat.Value <= mMinSatLevel)
        {
          mCnt++;
          if (mMinSatStart == null) mMinSatStart = par.Time;
          if (mMinSat < vSat.Value) mMinSat = (int)vSat.Value;
          // With grace_period 3, low readings at t1, t2 and t3 return false, false and true, and
          // the alert starts at t3 with the stored value dated t1. Later low readings keep mCnt at
          // or above the limit, so they return true.
          if(mCnt >= mMeasCnt)
          {
            if (mAlertStart == null)
            {
              mAlertStart = par.Time;
              ParamState lPar = new ParamState();
              lPar.IdParameter = vSat.IdParameter;
              lPar.Time = mMinSatStart.Value;
              lPar.Value = Convert.ToDecimal(mMinSat);
              mValues.Add(lPar);
              if(vLoc != null && vLoc.Correct)
              {
                mStartLoc = new Location(vLoc);
              }
            }
            return true;
          }
        }
        else
        {
          if (mAlertStart != null && vLoc != null && vLoc.Correct)
          {
            mStopLoc = new Location(vLoc);
          }
          mAlertStop = sTime;
          mCnt = 0;
          mMinSatStart = null;
          mMinSat = 0;
        }
        return false;
      }

      // Messages without a satellite value keep the current state.
      return (mAlertStart != null);
    }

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

        if (parNode.Attributes["Key"].Value == "grace_period")
        {
          val = Convert.ToInt32(parNode.Attributes["Value"].Value);
          mMeasCnt = val;
        }
        else if (parNode.Attributes["Key"].Value == "min_sat")
        {
          val = Convert.ToInt32(parNode.Attributes["Value"].Value);
          mMinSatLevel = val;
        }
      }
    }

    public override void Reset()
    {
      base.Reset();
      mCnt = 0;
      mMinSatStart = null;
      mMinSat = 0;
    }
    #endregion
  }
}
