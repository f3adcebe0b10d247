/*
 * Grades one fuel level change from the statistics that the filter passes stored in its public
 * ChangeLinesVal fields. CheckChange reads SpeedFilter, BorderValFilter and LinesFilter, so all
 * three must be set before it is called. It also stores the grade and the disturbance ratios so
 * the read-only properties can report them later.
 */
using System;
using Torlafen.FuelAgregationDefs;

namespace Torlafen.ASAgregation
{
  internal class ChangeDescription
  {
    private float mSDLinesRate;
    private float mSDAllLinesRate;
    private AcceptFuelChange mAccepted;
    private bool mBest;
    public ChangeLinesVal AllLines;
    public ChangeLinesVal SpeedFilter;
    public ChangeLinesVal BorderFilter;
    public ChangeLinesVal BorderValFilter;
    public ChangeLinesVal MoveFilter;
    public ChangeLinesVal LinesFilter;
    public ChangeDescription()
    {
      AllLines = null;
      SpeedFilter = null;
      BorderFilter = null;
      BorderValFilter = null;
      LinesFilter = null;
      MoveFilter = null;
      mSDLinesRate = 0;
      mSDAllLinesRate = 0;
      mAccepted = AcceptFuelChange.acfc0;
      mBest = false;
    }
    /// <summary>
    /// Grades from acfc0 (rejected) to acfc4. The lines rate and the speed disturbance must pass
    /// first. Then a value error within ValueError gives acfc4 or acfc3, and a value error within
    /// MaxValueError together with a lines rate of at least ValueErrorALR gives acfc2 or acfc1. In
    /// each pair, the higher grade needs LinesFilter time coverage of at least TimeAccuracy.
    /// </summary>
    public AcceptFuelChange CheckChange(float changeVal, GradeParams gradeParams)
    {
      float acceptedLinesRate = AcceptedLinesRate;
      float valAccuracy = ValAccuracy;
      // Example: the largest line rejected for speed is -4 and the change is 40, so the ratio is
      // -0.1. That value is compared against SpeedDisturbed.
      mSDLinesRate = SpeedFilter.MaxDiscardValue / changeVal;
      mSDAllLinesRate = SpeedFilter.DiscardValue / changeVal;
      if (acceptedLinesRate >= gradeParams.AcceptLinesRate &&
        mSDLinesRate <= gradeParams.SpeedDisturbed)
      {
        float valError = gradeParams.ValueError;
        if (valAccuracy <= valError)
        {
          if (LinesFilter.TimeAcc >= gradeParams.TimeAccuracy)
          {
            mAccepted = AcceptFuelChange.acfc4;
            return mAccepted;
          }
          else
          {
            mAccepted = AcceptFuelChange.acfc3;
            return mAccepted;
          }
        }
        else if (valAccuracy <= gradeParams.MaxValueError && acceptedLinesRate >= gradeParams.ValueErrorALR)
        {
          if (LinesFilter.TimeAcc >= gradeParams.TimeAccuracy)
          {
            mAccepted = AcceptFuelChange.acfc2;
            return mAccepted;
          }
          else
          {
            mAccepted = AcceptFuelChange.acfc1;
            return mAccepted;
          }
        }
      }
      mAccepted = AcceptFuelChange.acfc0;
      return mAccepted;
    }
    /// <summary>
    /// Share of the value that survived the border-value filter and is still kept after line
    /// filtering. Example: 38 / 40 = 0.95. A zero border value yields 0, which fails any positive
    /// AcceptLinesRate.
    /// </summary>
    public float AcceptedLinesRate
    {
      get
      {
        if (BorderValFilter.ChangeVal != 0)
          return Math.Abs(LinesFilter.ChangeVal / BorderValFilter.ChangeVal); else return 0;
      }
    }
    public AcceptFuelChange Accepted { get { return mAccepted; } }
    public bool Best { get { return mBest; } set { mBest = value; } }
    public float SDLinesRate { get { return mSDLinesRate; } }
    public float SDAllLinesRate { get { return mSDAllLinesRate; } }
    /// <summary>
    /// Distance of the kept value ratio from 1. Example: ValueAcc 0.9 and ValueAcc 1.1 both give
    /// 0.1.
    /// </summary>
    public float ValAccuracy { get { return Math.Abs(1 - LinesFilter.ValueAcc); } }
    public float ChangeValue { get { return LinesFilter.ChangeVal; } }
    public float TimeAccuracy { get { return LinesFilter.TimeAcc; } }
    public bool AvgValue { get { return LinesFilter.AvgValue; } }
    public DateTime? StartTime { get { return LinesFilter.Start; } }
    public DateTime? StopTime { get { return LinesFilter.Stop; } }
  }
}
