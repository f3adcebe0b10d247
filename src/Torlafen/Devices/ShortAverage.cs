/*
 * Keeps a sliding window of the latest readings with a running sum and gives their mean and
 * variance. Adding to a full window pushes out the oldest reading and returns it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Torlafen.Devices {
  class ShortAverage {
    List<FuelMeasure> mMeasures;
    float mSum;
    int mMaxCount;

    //------------------------------[ инициализация ]------------------
    public ShortAverage(int cnt) {
      mMeasures = new List<FuelMeasure>(cnt);
      mSum = 0;
      mMaxCount = cnt;
    }
    //------------------------------[ добавление замера ]--------------
    public FuelMeasure Add(FuelMeasure m) {
      mSum += m.Fuel;
      mMeasures.Add(m);
      // Example with cnt 2: adding a, b and then c returns a and leaves b and c in the window.
      // Until the window is full, Add returns null.
      if (mMeasures.Count > mMaxCount) {
        FuelMeasure result = mMeasures[0];
        // The sum is adjusted rather than recomputed, so it always matches the readings still
        // held.
        mSum = (float)(mSum - result.Fuel);
        mMeasures.RemoveAt(0);
        return(result);
      }
      return(null);
    }

   //-------------------[ структура после сброса ]--------
    public void Clear() {
      mMeasures.Clear();
      mSum = 0;
    }

    //--------------------------[ среднее значение ]--------------
    public float Average {
      get {
        // An empty window gives 0/0, which is NaN.
        return((float)(mSum / mMeasures.Count));
      }
    }

    //---------------------[ отклонение ]----------------------
    public double Delta {
      get {
        float avg = (float)(mSum / mMeasures.Count);
        double sum = 0;
        foreach (FuelMeasure m in mMeasures)
          sum += Math.Pow(m.Fuel - avg, 2);
        // This is the population variance (it divides by the count), not a standard deviation.
        return(sum/mMeasures.Count);
      }
    }
    //--------------------------[ число элементов ]---------
    public int Count {
      get {
        return(mMeasures.Count);
      }
    }
  }
}
