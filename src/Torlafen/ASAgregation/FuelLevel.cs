/*
 * Detects stable fuel levels in a stream of measurements. Each measure first enters ShortAverage,
 * a fixed-size sliding window; once the window is full, the oldest measure drops out and is judged
 * against the window and against LongAverage, the segment of the current level. While measures
 * agree they extend the segment. When one departs far enough, or the segment must be closed,
 * GetLevel turns the segment into a FuelLevelInfo if it is long and steady enough, clears it and
 * may seed the next one. Until SetAccuracy runs, every tolerance is zero and no measure can enter
 * a segment.
 */
using System;
using System.Collections.Generic;

namespace Torlafen.ASAgregation
{
    class FuelLevel
    {
        public FuelLevel(int cnt)
        {
            mLongAvg  = new LongAverage();
            mShortAvg = new ShortAverage(cnt);
            mDiffs    =  new float[5];
        }

        /// <summary>
        /// Derives every tolerance from one accuracy value. The window variance limit is accuracy
        /// plus 0.05, and the fuel-distance limits grow in 0.1 steps with the number of whole 0.05
        /// units in accuracy. For accuracy 0.12, cnt is 2, so mDiffs becomes 0.3, 0.4, 0.5, 0.3,
        /// 0.8 and mShortAccuracy becomes 0.17.
        /// </summary>
        public void SetAccuracy(float accuracy)
        {
            mLongAccuracy = accuracy;
            mShortAccuracy = accuracy + 0.05f;

            int cnt = ((int)(accuracy/0.05f)); 
            
            mDiffs[0] = (cnt + 1) / 10f;
            mDiffs[1] = mDiffs[0] + 0.1f;
            mDiffs[2] = mDiffs[0] + 0.2f;
            mDiffs[3] = mDiffs[0];
            mDiffs[4] = mDiffs[0] + 0.5f;
        }

        /// <summary>
        /// Feeds one measure in and returns a finished level or null. Nothing is judged until the
        /// window holds more than its size. prev is the previously reported level, if any, and
        /// threshold is the shift from it that forces the current segment to close.
        /// </summary>
        public FuelLevelInfo AddMeasure(FuelMeasure m, float? prev, float threshold)
        {
            FuelMeasure? m2 = mShortAvg.Add(m);

            if (m2 != null)
            {
                // With no open segment, the measure leaving the window starts one only if it lies
                // near the window average and the window itself is steady.
                if (mLongAvg.Count == 0)
                {
                    if (Math.Abs(m2.Value.Fuel - mShortAvg.Average) < mDiffs[0])
                    {
                        if (mShortAvg.Delta < mShortAccuracy)
                            mLongAvg.Add(m2.Value);
                    }
                }
                else
                {
                    // The measure continues the segment when three things hold: the window average
                    // stays near the segment average, the measure is within the widest tolerance,
                    // and the window is steady.
                    if (Math.Abs(mLongAvg.Average - mShortAvg.Average) < mDiffs[1] &&
                        Math.Abs(m2.Value.Fuel - mLongAvg.Average) < mDiffs[4] &&
                        mShortAvg.Delta < mShortAccuracy)
                    {
                        // && binds tighter than ||, so this reads: the segment is longer than the
                        // window, and either it has moved more than threshold from prev or it
                        // spans over 8 hours. In that case the segment is closed and the current
                        // measure may seed the next one.
                        if (mLongAvg.Count > mShortAvg.MaxCount &&
                            (prev != null && 
                             Math.Abs(mLongAvg.Average - prev.Value) > threshold ||
                                           mLongAvg.Time.TotalHours > 8.0))
                            return GetLevel(m2);
                        mLongAvg.Add(m2.Value);
                    }
                    else
                    {
                        // A noisy window alone does not end the segment. A measure still close to
                        // the segment average extends it, under the same closing rule.
                        if (Math.Abs(m2.Value.Fuel - mLongAvg.Average) < mDiffs[2])
                        {
                            if (mLongAvg.Count > mShortAvg.MaxCount &&
                               (prev != null &&
                                Math.Abs(mLongAvg.Average - prev.Value) > threshold ||
                                         mLongAvg.Time.TotalHours > 8.0)) 
                            return GetLevel(m2);
                            mLongAvg.Add(m2.Value);
                        }
                        else
                        {
                            // this is measure end
                            return GetLevel(m2);
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Builds a result only when the segment holds more measures than the window and its
        /// bucketed variance is below mLongAccuracy; otherwise it returns null. In both cases the
        /// segment is cleared.
        /// </summary>
        public FuelLevelInfo GetLevel(FuelMeasure? toLong)
        {
            FuelLevelInfo lvl = null;

            double delta = mLongAvg.Delta;

            if ( mLongAvg.Count > mShortAvg.Count &&
                 delta < mLongAccuracy)
            {
                lvl         = new FuelLevelInfo();
                lvl.Average = mLongAvg.Average;
                lvl.Delta   = delta;
                lvl.Start   = mLongAvg.Start;
                lvl.Stop    = mLongAvg.Stop;
                lvl.PointCount = mLongAvg.Count;
            }

            // clear meaures
            mLongAvg.Clear();

            // The passed measure may open the next segment, under the same test used for an empty
            // segment in AddMeasure but with mDiffs[3].
            if (toLong != null)
            {
                if (Math.Abs(toLong.Value.Fuel - mShortAvg.Average) < mDiffs[3])
                {
                    if (mShortAvg.Delta < mShortAccuracy)
                        mLongAvg.Add(toLong.Value);
                }
            }

            return lvl;
        }

        LongAverage  mLongAvg;
        ShortAverage mShortAvg;
        float[]      mDiffs;
        float        mShortAccuracy;
        float        mLongAccuracy;
    }

    /// <summary>
    /// A fixed-size sliding window over the newest measures, keeping a running sum.
    /// </summary>
    class ShortAverage 
    {
        public ShortAverage(int cnt)
        {
            mMeasures = new List<FuelMeasure>(cnt+1);
            mSum      = 0;
            mMaxCount = cnt;
        }

        public FuelMeasure? Add(FuelMeasure m)
        {
            mSum += m.Fuel;
            mMeasures.Add(m);

            // When the window exceeds its size, the oldest measure is evicted and returned, so the
            // caller sees each measure only after cnt newer ones have arrived.
            if (mMeasures.Count > mMaxCount)
            {
                FuelMeasure m2 = mMeasures[0];
                mSum -= m2.Fuel;
                mMeasures.RemoveAt(0);
                return m2;
            }

            return null;
        }

        public void Clear()
        {
            mMeasures.Clear();
            mSum = 0;
        }

        public float Average
        {
            get
            {
                return (float)(mSum / mMeasures.Count);
            }
        }

        /// <summary>
        /// This is the mean squared deviation from the window average, that is, the variance rather
        /// than its square root.
        /// </summary>
        public double Delta
        {
            get
            {
                float delta = (float)(mSum / mMeasures.Count);
                double sum  = 0;
                foreach (FuelMeasure m in mMeasures)
                {
                    sum += Math.Pow(m.Fuel - delta, 2);
                }
                return sum / mMeasures.Count;
            }
        }

        public int Count
        {
            get
            {
                return mMeasures.Count;
            }
        }

        public int MaxCount
        {
            get
            {
                return mMaxCount;
            }
        }

        List <FuelMeasure> mMeasures;
        float              mSum;
        int                mMaxCount;
    }

    /// <summary>
    /// Accumulates the current level segment: an exact sum and count for the average, the first and
    /// last stamps, and a count for each 0.1 fuel bucket.
    /// </summary>
    class LongAverage 
    {
        public LongAverage()
        {
            mMeasCnt  = new Dictionary<int,int>();
            mSum      = 0;
            mCount    = 0;
        }

        public void Add(FuelMeasure m)
        {
            mSum += m.Fuel;
            mCount++;

            if (mStart == null) mStart = m.Stamp;
            mStop = m.Stamp;

            // Buckets truncate toward zero, so fuel 12.37 falls in level 123.
            int n, level = (int)(m.Fuel*10);

            if (mMeasCnt.TryGetValue(level, out n))
            {
                mMeasCnt[level] = n + 1;
            } 
            else
            {
                mMeasCnt.Add(level, 1);
            }
        }

        public void Clear()
        {
            mMeasCnt.Clear();
            mSum = 0;
            mCount = 0;
            mStart = null;
            mStop = null;
        }

        public int Count
        {
            get
            {
                return mCount;
            }
        }

        public float Average
        {
            get 
            {
                return (float)(mSum/(float)mCount);
            }
        }

        /// <summary>
        /// The variance uses bucket values instead of raw fuel, so 12.37 counts as 12.3 against the
        /// exact average.
        /// </summary>
        public double  Delta
        {
            get
            {
                float  delta = Average;
                double sum = 0;
                foreach(KeyValuePair<int,int> p in mMeasCnt)
                {
                    sum += Math.Pow(p.Key / 10.0 - delta, 2) * p.Value;
                }
                return sum / mCount;
            }
        }

        public DateTime Start
        {
            get
            {
                return mStart.Value;
            }
        }

        public DateTime Stop
        {
            get
            {
                return mStop.Value;
            }
        }

        /// <summary>
        /// The span is zero while the segment is empty.
        /// </summary>
        public TimeSpan Time
        {
            get
            {
                if (mStart != null && mStop != null)
                    return mStop.Value - mStart.Value;
                return TimeSpan.Zero;
            }
        }

        Dictionary<int,int> mMeasCnt;
        DateTime?           mStart;
        DateTime?           mStop;
        double              mSum;
        int                 mCount;
    }
}
