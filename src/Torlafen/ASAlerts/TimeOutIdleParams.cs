/*
 * Tracks engine idling from measurement messages, keeping the alert state in fields inherited from
 * AlertParams. SetParams reads max_time from XML, and IdleEngineSpeed must be positive, or Check
 * returns false for everything. Check is called once per message in time order. It remembers when
 * the current idle run began and opens the alert once the run lasts longer than the limit. Reset
 * forgets that start.
 */
using System;
using Torlafen.SrvTools;
using Torlafen.DataTypes;

namespace Torlafen.ASAlerts
{
  /// <summary>
  /// Opens an alert when the engine runs at idle (engine speed above 0 and at or below the
  /// vehicle's IdleEngineSpeed, taken by AlertDefinition.RefreshData) for longer than max_time
  /// minutes, and closes it when the engine leaves idle.
  /// </summary>
  class TimeOutIdleParams : AlertParams
  {
    #region Fields
    int mMaxTime = 0;
    int mIdleEngineSpeed = 0;
    /// <summary>
    /// Time of the first idle reading of the current run; null while the engine is not idling.
    /// </summary>
    DateTime? mIdleStart = null;
    #endregion

    #region Constructors
    public TimeOutIdleParams()
    {
    }
    #endregion

    #region Public methods
    public override bool Check(AlertMessage msg)
    {
      // Without an idle speed or a time limit the rule is disabled.
      if (mIdleEngineSpeed <= 0 || mMaxTime <= 0)
        return false;
      if (msg.Type != AlertMessageTypes.MOParams)
        return false;
      MeasureParamsMessage par = (MeasureParamsMessage)msg;
      ParamValueBase vRpm = null;
      Location vLoc = null;
      foreach (ParamValueBase pVal in par.Values)
      {
        // Both plain and CAN engine speed are accepted; if a message holds several, the last one
        // in the list is used.
        if ((pVal.Type == ParamTypes.RPM || pVal.Type == ParamTypes.CAN_RPM) && (pVal is DoubleValue || pVal is LongValue))
          vRpm = pVal;
        if (pVal.Type == ParamTypes.Location) vLoc = ((LocationValue)pVal).Value;
      }
      // Without an engine speed, or outside TestTime, the idle run is left as it is and the result
      // only reports whether an alert is open.
      if (vRpm == null || !TestTime(par.Time))
        return (mAlertStart != null);

      double rpm = vRpm is DoubleValue ? ((DoubleValue)vRpm).Value : Convert.ToDouble(((LongValue)vRpm).Value);
      if (rpm > 0 && rpm <= mIdleEngineSpeed)
      {
        if (mIdleStart == null)
          mIdleStart = par.Time;
        // Example with max_time 10 and idling from 12:00: at 12:10 the elapsed 10 minutes are not
        // above the limit, so the result is false. At 12:11 the alert opens, and every later idle
        // reading returns true.
        if ((par.Time - mIdleStart.Value).TotalMinutes > mMaxTime)
        {
          if (mAlertStart == null)
          {
            mAlertStart = par.Time;
            ParamState lPar = new ParamState();
            lPar.IdParameter = vRpm.IdParameter;
            // The recorded value is dated at the start of the idle run, not at the moment the
            // alert opened.
            lPar.Time = mIdleStart.Value;
            lPar.Value = Convert.ToDecimal(rpm);
            mValues.Add(lPar);
            if (vLoc != null && vLoc.Correct)
              mStartLoc = new Location(vLoc);
          }
          return true;
        }
        return false;
      }
      if (mAlertStart != null && vLoc != null && vLoc.Correct)
        mStopLoc = new Location(vLoc);
      // An engine speed of 0, or one above the idle speed, ends the run. The stop time is set even
      // when no alert is open.
      mAlertStop = par.Time;
      mIdleStart = null;
      return false;
    }

    public override void SetParams(string par)
    {
      base.SetParams(par);
      System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
      doc.XmlResolver = null;
      doc.LoadXml(par);
      System.Xml.XmlNode parsNode = doc["Params"];
      foreach (System.Xml.XmlNode parNode in parsNode.ChildNodes)
      {
        if (parNode.Name != "Param" || parNode.Attributes["Key"] == null)
          continue;
        // Only the max_time key is read, and other keys are skipped. A non-numeric value makes
        // Convert.ToInt32 throw.
        if (parNode.Attributes["Key"].Value == "max_time")
          mMaxTime = Convert.ToInt32(parNode.Attributes["Value"].Value);
      }
    }

    public override void Reset()
    {
      base.Reset();
      mIdleStart = null;
    }
    #endregion

    public int IdleEngineSpeed
    {
      get { return mIdleEngineSpeed; }
      set { mIdleEngineSpeed = value; }
    }
  }
}
