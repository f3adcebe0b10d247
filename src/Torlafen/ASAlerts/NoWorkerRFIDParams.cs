/*
 * Raises an alert when the Working flag is true while the RFID value is 0 for longer than max_time
 * minutes. mWorkStart marks the first such reading, and each later one compares the elapsed time
 * with the limit. Any other combination, or a time TestTime rejects, closes the alert and clears
 * mWorkStart, so the next run measures from its own start.
 */
using System;
using Torlafen.SrvTools;
using Torlafen.DataTypes;

namespace Torlafen.ASAlerts
{
  class NoWorkerRFIDParams : AlertParams
  {
    #region Fields
    DateTime? mWorkStart = null;
    /// <summary>
    /// Minutes allowed; with the default 0, any matching reading later than the run start raises
    /// the alert.
    /// </summary>
    int mMaxTime = 0;
    #endregion

    #region Constructors
    public NoWorkerRFIDParams()
    {
    }
    #endregion

    #region Public methods
    public override bool Check(AlertMessage msg)
    {
      if (msg.Type != AlertMessageTypes.MOParams)
        return false;
      MeasureParamsMessage par = (MeasureParamsMessage)msg;
      LongValue vRFID = null;
      BinaryValue vWork = null;
      Location vLoc = null;
      foreach (ParamValueBase pVal in par.Values)
      {
        if (pVal.Type == ParamTypes.RFID) vRFID = (LongValue)pVal;
        if (pVal.Type == ParamTypes.Working) vWork = (BinaryValue)pVal;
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
        mWorkStart = null;
        return false;
      }
      if (vRFID != null && vWork != null)
      {
        if (vRFID.Value == 0 && vWork.Value)
        {
          if (mWorkStart == null) mWorkStart = par.Time;
          // Strictly greater: with max_time 5 and a run starting at 10:00, a reading at 10:05
          // returns false and one at 10:06 returns true.
          if ((par.Time - mWorkStart.Value).TotalMinutes > mMaxTime)
          {
            if (mAlertStart == null)
            {
              mAlertStart = par.Time;
              if(vLoc != null && vLoc.Correct)
              {
                mStartLoc = new Location(vLoc);
              }
            }
            return true;
          }
          return false;
        }
        if (mAlertStart != null && vLoc != null && vLoc.Correct)
        {
          mStopLoc = new Location(vLoc);
        }
        mAlertStop = par.Time;
        mWorkStart = null;
        return false;
      }

      // Messages lacking RFID or Working keep the current state.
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

        if (parNode.Attributes["Key"].Value == "max_time")
        {
          val = Convert.ToInt32(parNode.Attributes["Value"].Value);
          mMaxTime = val;
        }
      }
    }

    public override void Reset()
    {
      base.Reset();
      mWorkStart = null;
    }
    #endregion
  }
}
