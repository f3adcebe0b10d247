/*
 * Accumulates the readings of one plateau: a running sum and count for the mean, the first and
 * last timestamps, and a histogram of readings cut to tenths for the spread. Clear resets it for
 * the next plateau.
 */
using System;
using System.Collections.Generic;

namespace Torlafen.Devices {
  class LongAverage {
    Dictionary<int, int> mMeasCnt;
    double mSum;
    int mCount;
    DateTime? mStart, mStop;

    //---------------------[ инициализация ]---------------
    public LongAverage() {
      mMeasCnt = new Dictionary<int, int>();
      mSum = 0;
      mCount = 0;
    }

    //-------------------------[ добавление замера ]--------------
    public void Add(FuelMeasure m) {
      mSum += m.Fuel;
      mCount++;
      // Start comes from the first reading after construction or Clear; Stop follows the latest
      // reading.
      if (mStart == null)
        mStart = m.Stamp;
      mStop = m.Stamp;
      int record;
      // The int cast truncates to 0.1 steps: 12.37 and 12.31 both count under key 123.
      int key = (int)(m.Fuel * 10);
      if (mMeasCnt.TryGetValue(key, out record))
        mMeasCnt[key]++;
      else
        mMeasCnt.Add(key, 1);
    }

    //---------------[ очистить ]--------------
    public void Clear() {
      mMeasCnt.Clear();
      mSum = 0;
      mCount = 0;
      mStart = null;
      mStop = null;
    }

    //--------------------[ число значений ]------------
    public int Count {
      get {
        return(mCount);
      }
    }
    //---------------------[ среднее ]--------------
    public float Average {
      get {
        // With no readings this is 0/0, which gives NaN.
        return((float)(mSum / (float)mCount));
      }
    }

    //------------------------[ отклонение ]--------------------
    public double Delta {
      get {
        float avg = Average;
        double sum = 0;
        foreach (KeyValuePair<int, int> pair in mMeasCnt) {
          // The spread uses the truncated bucket values measured against the exact mean, weighted
          // by how many readings fell in each bucket.
          sum += Math.Pow((((double)pair.Key) / 10) - avg, 2) * pair.Value;
        }
        return(sum / mCount);
      }
    }

    //-------------------[ начало ]---------------
    public DateTime Start {
      get {
        // Start and Stop throw InvalidOperationException if no reading was added since the last
        // Clear.
        return(mStart.Value);
      }
    }

    //---------------[ конец ]-------------------
    public DateTime Stop {
      get {
        return(mStop.Value);
      }
    }
  }
}
