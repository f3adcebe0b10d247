/*
 * Raises the crash alert while the Crash flag in parameter messages is true. The first true
 * reading stores the start time and a correct location, and a false reading stores the stop time
 * and location. A message without the flag leaves the state unchanged.
 */
using System;
using Torlafen.SrvTools;
using Torlafen.DataTypes;

namespace Torlafen.ASAlerts
{
  class CrashParams : AlertParams
  {
    #region Constructors
    public CrashParams()
    {
    }
    #endregion

    #region Public methods
    public override bool Check(AlertMessage msg)
    {
      if (msg.Type != AlertMessageTypes.MOParams)
        return false;
      MeasureParamsMessage par = (MeasureParamsMessage)msg;
      BinaryValue vCrash = null;
      Location vLoc = null;
      foreach (ParamValueBase pVal in par.Values)
      {
        if (pVal.Type == ParamTypes.Crash)
          vCrash = (BinaryValue)pVal;
        if (pVal.Type == ParamTypes.Location)
          vLoc = ((LocationValue)pVal).Value;
      }
      if (vCrash != null)
      {
        if (vCrash.Value)
        {
          // Only the first true reading of a run sets the start.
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
        if (mAlertStart != null && vLoc != null && vLoc.Correct)
        {
          mStopLoc = new Location(vLoc);
        }
        mAlertStop = par.Time;
        return false;
      }

      // No Crash flag, so report whether an alert is running.
      return (mAlertStart != null);
    }

    public override void SetParams(string par)
    {
      base.SetParams(par);
    }

    public override void Reset()
    {
      base.Reset();
    }
    #endregion
  }
}
