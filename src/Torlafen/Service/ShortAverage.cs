/*
 * Keeps a sliding window of at most cnt fuel points with a running sum, so the mean and variance
 * of the newest points can be read without summing again.
 */
using System;
using System.Collections.Generic;

namespace Torlafen.Service
{
	internal class ShortAverage
{
    private List<FuelPoint> mMeasures;
	private float		mSum;
	private int			mMaxCount;

	public ShortAverage(int cnt)
	{
        mMeasures = new List<FuelPoint>(cnt + 1);
		mSum = 0;
		mMaxCount = cnt;
	}

    /// <summary>
    /// Returns the evicted oldest point, or null while the window is not full. Example: with cnt 3,
    /// adding fuels 1, 2, 3 and 4 evicts 1, leaving a sum of 9 and an average of 3.
    /// </summary>
    public FuelPoint Add(FuelPoint m)
	{
        FuelPoint ret = null;

        mSum += m.Fuel;
        mMeasures.Add(m); // dodaj pomiar do listy

		if (mMeasures.Count > mMaxCount)
		{
            ret = mMeasures[0];     // zapamiętaj pierwszy pomiar z listy
            mSum -= ret.Fuel;
            mMeasures.RemoveAt(0); // wyrzuć pierwszy pomiar z listy
		}

		return ret;
	}

	public void Clear()
	{
        mMeasures.Clear();
		mSum = 0;
	}

	public float Average
	{
		// Gives NaN when the window is empty.
		get { return (float)(mSum / mMeasures.Count); }
	}

	/// <summary>
	/// Population variance: the mean squared deviation from Average, divided by Count.
	/// </summary>
	public double Delta
	{
		get
		{
            float m = (float)(mSum / mMeasures.Count);
			double delta = 0;

            foreach (FuelPoint f in mMeasures)
            {
                delta += Math.Pow(f.Fuel - m, 2);
            }

            return delta / mMeasures.Count;
		}
	}

	public int Count
	{
		get	{ return mMeasures.Count; }
	}

	public int MaxCount
	{
		get	{ return mMaxCount; }
	}
}
}
