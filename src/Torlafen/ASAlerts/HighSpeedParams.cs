/*
 * Turns a stream of measurement messages into an over-speed alert state, kept in fields inherited
 * from AlertParams. SetParams reads the run length from XML, and SpeedLevel must be positive or
 * Check never fires. Check is called once per message in time order and counts consecutive
 * over-speed readings. Reset clears that count along with the base state.
 */
using System;
using Torlafen.SrvTools;
using Torlafen.DataTypes;

namespace Torlafen.ASAlerts
{
  /// <summary>
  /// Opens an alert when the speed stays above the vehicle's maximum speed (SpeedLevel, taken from
  /// the vehicle by AlertDefinition.RefreshData) for meas_cnt messages in a row (one by default),
  /// and closes it at the first message at or below it.
  /// </summary>
  class HighSpeedParams : AlertParams
  {
    #region Fields
    /// <summary>
    /// Consecutive readings needed. A value of 0 or less behaves like 1, because mCnt reaches it on
    /// the first over-speed reading.
    /// </summary>
    int mMeasCnt = 1;
    int mCnt = 0;
    int mSpeedLevel = 0;
    #endregion

    #region Constructors
    public HighSpeedParams()
    {
    }
    #endregion

    #region Public methods
    public override bool Check(AlertMessage msg)
    {
      // With no maximum speed the rule is disabled.
      if (mSpeedLevel <= 0)
        return false;
      if (msg.Type != AlertMessageTypes.MOParams)
        return false;
      MeasureParamsMessage par = (MeasureParamsMessage)msg;
      ParamValueBase vSpeed = null;
      Location vLoc = null;
      foreach (ParamValueBase pVal in par.Values)
      {
        // If a message holds several speed or location values, the last of each in the list is
        // used.
        if (pVal.Type == ParamTypes.Speed && (pVal is DoubleValue || pVal is LongValue))
          vSpeed = pVal;
        if (pVal.Type == ParamTypes.Location) vLoc = ((LocationValue)pVal).Value;
      }
      // A message with no speed, or one outside TestTime, leaves the run count untouched and only
      // reports whether an alert is already open.
      if (vSpeed == null || !TestTime(par.Time))
        return (mAlertStart != null);

      double speed = vSpeed is DoubleValue ? ((DoubleValue)vSpeed).Value : Convert.ToDouble(((LongValue)vSpeed).Value);
      // Example with SpeedLevel 90 and meas_cnt 3: readings 95 and 100 return false, 97 opens the
      // alert at its time and returns true, and a later 85 resets the count and returns false.
      if (speed > mSpeedLevel)
      {
        mCnt++;
        if (mCnt >= mMeasCnt)
        {
          if (mAlertStart == null)
          {
            mAlertStart = par.Time;
            ParamState lPar = new ParamState();
            lPar.IdParameter = vSpeed.IdParameter;
            lPar.Time = par.Time;
            lPar.Value = Convert.ToDecimal(speed);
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
      // The stop time is written on every reading at or below the limit, even when no alert is
      // open; the stop location is written only while one is open.
      mAlertStop = par.Time;
      mCnt = 0;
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
        // Only the meas_cnt key is read and other keys are skipped. A non-numeric value makes
        // Convert.ToInt32 throw.
        if (parNode.Attributes["Key"].Value == "meas_cnt")
          mMeasCnt = Convert.ToInt32(parNode.Attributes["Value"].Value);
      }
    }

    public override void Reset()
    {
      base.Reset();
      mCnt = 0;
    }
    #endregion

    public int SpeedLevel
    {
      get { return mSpeedLevel; }
      set { mSpeedLevel = value; }
    }
  }
}
