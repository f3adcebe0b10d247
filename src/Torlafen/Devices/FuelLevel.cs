/*
 * Detects plateaus in a stream of fuel readings. Each reading enters a sliding ShortAverage
 * window. The reading pushed out of that window is judged against the short and long averages, and
 * either joins the running LongAverage plateau or ends it. A plateau is reported only if it
 * outlasted the window and its spread stays under the accuracy. SetAccuracy must come before
 * AddMeasure, since all thresholds are zero until then.
 */
using System;
using System.Linq;

namespace Torlafen.Devices {
  internal class FuelLevel {
    LongAverage mLongAvg;
    ShortAverage mShortAvg;
    float[] mDiffs;
    float mShortAccuracy;
    float mLongAccuracy;

    //----------[ инициализация ]-----------------
    public FuelLevel(int cnt) {
      mLongAvg = new LongAverage();
      mShortAvg = new ShortAverage(cnt);
      mDiffs = new float[5];
    }
    //----------[ точность ]-----------------
    public void SetAccuracy(float accuracy) {
      // Example: accuracy 2 gives thresholds 2, 2, 3, 2, 4 and a short-window limit of 2.5.
      mLongAccuracy = accuracy;
      mShortAccuracy = accuracy + 0.5F;
      mDiffs[0] = accuracy;
      mDiffs[1] = mDiffs[0];
      mDiffs[2] = mDiffs[0] + 1;
      mDiffs[3] = mDiffs[0];
      mDiffs[4] = mDiffs[0] + 2;
    }
    //----------[ добавить замер ]--------------
    public FuelLevelInfo AddMeasure(FuelMeasure m) {
      FuelMeasure toLong = mShortAvg.Add(m);
      if (toLong != null) {
        // A new plateau starts only from a reading that is close to a steady short window.
        if (mLongAvg.Count == 0) {
          if (Math.Abs(toLong.Fuel - mShortAvg.Average) < mDiffs[0] && mShortAvg.Delta < mShortAccuracy)
            mLongAvg.Add(toLong);
        }
        else if (Math.Abs(mLongAvg.Average - mShortAvg.Average) < mDiffs[1] && Math.Abs(toLong.Fuel - mLongAvg.Average) < mDiffs[4] && mShortAvg.Delta < mShortAccuracy)
          mLongAvg.Add(toLong);
        else if (Math.Abs(toLong.Fuel - mLongAvg.Average) < mDiffs[2])
          mLongAvg.Add(toLong);
        else
          return GetLevel(toLong);
      }
      return null;
    }

    //--------------[ получить уровень ]------------
    public FuelLevelInfo GetLevel(FuelMeasure toLong) {
      FuelLevelInfo info = null;
      double d = mLongAvg.Delta;
      // Requires more readings than the window holds and a variance (Delta is a mean squared
      // deviation) below the accuracy.
      if (mLongAvg.Count > mShortAvg.Count && d < mLongAccuracy) {
        info = new FuelLevelInfo();
        info.Average = mLongAvg.Average;
        info.Delta = d;
        info.Start = mLongAvg.Start;
        info.Stop = mLongAvg.Stop;
        // Stamp is the midpoint of the plateau: a Start of 10:00 and a Stop of 10:20 give 10:10.
        info.Stamp = mLongAvg.Start.AddSeconds((double)((mLongAvg.Stop - mLongAvg.Start).TotalSeconds / 2));
        info.PointCount = mLongAvg.Count;
      }
      mLongAvg.Clear();
      // The reading that broke the plateau may start the next one if it fits the current short
      // window.
      if (toLong != null && Math.Abs(toLong.Fuel - mShortAvg.Average) < mDiffs[3] && mShortAvg.Delta < mShortAccuracy)
        mLongAvg.Add(toLong);
      return(info);
    }
  }
}
