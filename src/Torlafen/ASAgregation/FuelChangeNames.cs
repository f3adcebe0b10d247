/*
 * Plain data holders for the change analysis. FuelLevelInfo describes one stable level span, and
 * ChangeLinesVal accumulates one filter pass's totals. The constructor starts every ChangeLinesVal
 * at zero and null, so filters can add to it directly.
 */
using System;

namespace Torlafen.ASAgregation
{
  internal class FuelLevelInfo
  {
    public int LevelID;
    public DateTime Start;
    public DateTime Stop;
    public float Average;
    public int PointCount;
    public double Delta;
  }
  internal class ChangeLinesVal
  {
    public DateTime? Start;
    public DateTime? Stop;
    public TimeSpan ChangeTime;
    public float ChangeVal;
    public int LinesCnt;
    public float ValueAcc;
    public float TimeAcc;
    public float MaxDiscardValue;
    public float DiscardValue;
    public bool AvgValue;
    public ChangeLinesVal()
    {
      Start = null;
      Stop = null;
      ChangeVal = 0;
      LinesCnt = 0;
      ValueAcc = 0;
      TimeAcc = 0;
      ChangeTime = new TimeSpan(0);
      MaxDiscardValue = 0;
      DiscardValue = 0;
      AvgValue = false;
    }
  }
}
