/*
 * Raises an alert when the main voltage stays at or below min_voltage for two consecutive
 * readings; SetParams sets only the level, so the count stays at 2. The first low reading marks
 * the run start. When the count is reached, the alert opens and a ParamState dated at that start
 * is added to mValues. A reading above the level closes the alert and clears the run.
 */
using System;
using Torlafen.SrvTools;
using Torlafen.DataTypes;

namespace Torlafen.ASAlerts
{
  class LowBatteryParams : AlertParams
  {
    #region Fields
    int mMeasCnt = 2;
    int mCnt = 0;
    DateTime? mMinVolStart = null;
    double mMinVoltage = 0;
    /// <summary>
    /// Integer threshold; 0, the value until SetParams reads min_voltage, turns the alert off.
    /// </summary>
    int mVoltageLevel = 0;
    #endregion

    #region Constructors
    public LowBatteryParams()
    {
    }
    #endregion

    #region Public methods
    public override bool Check(AlertMessage msg)
    {
      if (mVoltageLevel == 0)
        return false;
      if (msg.Type != AlertMessageTypes.MOParams)
        return false;
      MeasureParamsMessage par = (MeasureParamsMessage)msg;
      DoubleValue vVoltage = null;
      Location vLoc = null;
      foreach (ParamValueBase pVal in par.Values)
      {
        if (pVal.Type == ParamTypes.MainVoltage)
        {
          // A message with more than one main-voltage value is ignored entirely, without touching
          // the run or the alert.
          if (vVoltage != null) return false;
          vVoltage = (DoubleValue)pVal;
        }
        if (pVal.Type == ParamTypes.Location) vLoc = ((LocationValue)pVal).Value;
      }
      if (vVoltage != null)
      {
        // A double compared with an integer level: with level 11, a reading of 11.0 counts as low
        // but 11.2 does not.
        if (vVoltage.Value <= mVoltageLevel)
        {
          mCnt++;
          if (mMinVolStart == null) mMinVolStart = par.Time;
          if (mMinVoltage < vVoltage.Value) mMinVoltage = vVoltage.Value;
          if(mCnt >= mMeasCnt)
          {
            if (mAlertStart == null)
            {
              mAlertStart = par.Time;
              ParamState lPar = new ParamState();
              lPar.IdParameter = vVoltage.IdParameter;
              lPar.Time = mMinVolStart.Value;
              lPar.Value = Convert.ToDecimal(mMinVoltage);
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
          mAlertStop = par.Time;
          mCnt = 0;
          mMinVolStart = null;
          mMinVoltage = 0;
        }
        return false;
      }

      // Without a voltage value, the state is kept.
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

        if (parNode.Attributes["Key"].Value == "min_voltage")
        {
          val = Convert.ToInt32(parNode.Attributes["Value"].Value);
          mVoltageLevel = val;
        }
      }
    }

    public override void Reset()
    {
      base.Reset();
      mCnt = 0;
      mMinVolStart = null;
      mMinVoltage = 0;
    }
    #endregion
  }
}
