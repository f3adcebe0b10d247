/*
 * Computes per-route driving statistics from timed speed and engine-speed samples. A caller sets
 * the route limits, adds samples in time order through AddSpeed and AddEngSpeed, then calls
 * AnalizeSpeed and AnalizeEngSpeed. Each analysis scans the samples and groups consecutive samples
 * above a threshold into one ActualLimit episode. When an episode ends, it is folded into a
 * LimitStats total: episode count, seconds spent over the threshold, largest excess and average
 * excess. AnalizeSpeed also passes every speed sample to the shared Acceleration object, which
 * measures sharp speed rises and drops between neighbouring samples.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using Torlafen.DataTypes;
using Torlafen.SrvTools;
using Torlafen.CliSrvComm;

namespace Torlafen.ASAgregation
{
	class RouteStatistics
	{
		/// <summary>
		/// Route identity and time window; the analysis methods never read these, so they are only
		/// carried for callers.
		/// </summary>
		int mIdRoute = 0;
		DateTime mStart = DateTime.MinValue;
		DateTime mStop = DateTime.MaxValue;

		/// <summary>
		/// Optional route-wide ceilings; while null, the matching "over" statistics are not
		/// computed.
		/// </summary>
		int? mMaxSpeed = null;
		int? mMaxEngSpeed = null;

		List<ValueSpeed> mSpeed = new List<ValueSpeed>();
		List<ValueSpeed> mEngSpeed = new List<ValueSpeed>();

		/// <summary>
		/// Results of the analyses; each stays null until its analysis creates it, so callers must
		/// check for null.
		/// </summary>
		LimitStats mOverSpeed = null;
		LimitStats mLimitSpeed = null;
		LimitStats mOverEngSpeed = null;

		Acceleration mAcc = new Acceleration();

		public RouteStatistics()
		{
		}

		public void AddSpeed(DateTime dt, float v, double lon, double lat)
		{
			mSpeed.Add(new ValueSpeed(dt, v, lon, lat));
		}
		public void AddEngSpeed(DateTime dt, float v)
		{
			mEngSpeed.Add(new ValueSpeed(dt, v));
		}

		/// <summary>
		/// Runs two episode scans in one pass: excess over the route's MaxSpeed (only if set) and
		/// excess over each sample's own Limit. A scan in progress is closed at the first sample
		/// that is not above its threshold and at the end of the list. Results are added to the
		/// existing stats, so calling this twice counts the same samples twice.
		/// </summary>
		public void AnalizeSpeed()
		{
			// Created up front so every episode can be added without a null check; mLimitSpeed is
			// instead created lazily and stays null if no sample ever exceeds its limit.
			if (mMaxSpeed != null) mOverSpeed = new LimitStats();
			ActualLimit alOverSpeed = null, alLimitSpeed = null;
			foreach (ValueSpeed sv in mSpeed)
			{
				// over maxSpeed of route
				if (mMaxSpeed != null)
				{
					if (sv.Value > mMaxSpeed)
					{
						if (alOverSpeed == null) alOverSpeed = new ActualLimit();
						alOverSpeed.AddValue(sv.Time, sv.Value - (int)mMaxSpeed);
					}
					else
					{
						if (alOverSpeed != null)
						{
							// If the sample that ends the episode came within 122 s of the last
							// over-limit sample, the episode is stretched to it. Example: samples
							// over the limit at 10:00:00 and 10:00:30, next sample under it at
							// 10:01:00 gives a gap of 30 s, so Stop becomes 10:01:00 and Time is
							// 60 s; at 10:05:00 the gap is 270 s, Stop stays 10:00:30 and Time is
							// 30 s.
							if ((sv.Time - (DateTime)alOverSpeed.Stop).TotalSeconds < 2 * 60 + 2) alOverSpeed.Stop = sv.Time;
							mOverSpeed.AddAverage(alOverSpeed.ValueSumm, alOverSpeed.AverageCount);
							mOverSpeed.Count++;
							mOverSpeed.Time += alOverSpeed.Time;
							if (mOverSpeed.MaxValue < alOverSpeed.MaxValue) mOverSpeed.MaxValue = alOverSpeed.MaxValue;
							alOverSpeed = null;
						}
					}
				}
				// over limit
				if (sv.Value > sv.Limit)
				{
					if (alLimitSpeed == null) alLimitSpeed = new ActualLimit();
					alLimitSpeed.AddValue(sv.Time, sv.Value - sv.Limit);
				}
				else
				{
					if (alLimitSpeed != null)
					{
						if (mLimitSpeed == null) mLimitSpeed = new LimitStats();
						if ((sv.Time - (DateTime)alLimitSpeed.Stop).TotalSeconds < 2 * 60 + 2) alLimitSpeed.Stop = sv.Time;
						mLimitSpeed.AddAverage(alLimitSpeed.ValueSumm, alLimitSpeed.AverageCount);
						mLimitSpeed.Count++;
						mLimitSpeed.Time += alLimitSpeed.Time;
						if (mLimitSpeed.MaxValue < alLimitSpeed.MaxValue) mLimitSpeed.MaxValue = alLimitSpeed.MaxValue;
						alLimitSpeed = null;
					}
				}
				// acceleration
				mAcc.CalcAcc(sv);
			}
			// An episode still open after the last sample is closed without the 122 s extension,
			// because no later sample exists.
			if (alOverSpeed != null)
			{
				mOverSpeed.AddAverage(alOverSpeed.ValueSumm, alOverSpeed.AverageCount);
				mOverSpeed.Count++;
				mOverSpeed.Time += alOverSpeed.Time;
				if (mOverSpeed.MaxValue < alOverSpeed.MaxValue) mOverSpeed.MaxValue = alOverSpeed.MaxValue;
				alOverSpeed = null;
			}
			if (alLimitSpeed != null)
			{
				if (mLimitSpeed == null) mLimitSpeed = new LimitStats();
				mLimitSpeed.AddAverage(alLimitSpeed.ValueSumm, alLimitSpeed.AverageCount);
				mLimitSpeed.Count++;
				mLimitSpeed.Time += alLimitSpeed.Time;
				if (mLimitSpeed.MaxValue < alLimitSpeed.MaxValue) mLimitSpeed.MaxValue = alLimitSpeed.MaxValue;
				alLimitSpeed = null;
			}
		}

		/// <summary>
		/// Same episode logic as the MaxSpeed scan in AnalizeSpeed, applied to engine-speed
		/// samples; with no MaxEngSpeed it returns at once and OverEngSpeed stays null.
		/// </summary>
		public void AnalizeEngSpeed()
		{
			if (mMaxEngSpeed == null) return;
			mOverEngSpeed = new LimitStats();
			ActualLimit alOverEngSpeed = null;
			foreach (ValueSpeed sv in mEngSpeed)
			{
				// over max engine speed of route
				if (sv.Value > mMaxEngSpeed)
				{
					if (alOverEngSpeed == null) alOverEngSpeed = new ActualLimit();
					alOverEngSpeed.AddValue(sv.Time, sv.Value - (int)mMaxEngSpeed);
				}
				else
				{
					if (alOverEngSpeed != null)
					{
						if ((sv.Time - (DateTime)alOverEngSpeed.Stop).TotalSeconds < 2 * 60 + 2) alOverEngSpeed.Stop = sv.Time;
						mOverEngSpeed.AddAverage(alOverEngSpeed.ValueSumm, alOverEngSpeed.AverageCount);
						mOverEngSpeed.Count++;
						mOverEngSpeed.Time += alOverEngSpeed.Time;
						if (mOverEngSpeed.MaxValue < alOverEngSpeed.MaxValue) mOverEngSpeed.MaxValue = alOverEngSpeed.MaxValue;
						alOverEngSpeed = null;
					}
				}
			}
			if (alOverEngSpeed != null)
			{
				mOverEngSpeed.AddAverage(alOverEngSpeed.ValueSumm, alOverEngSpeed.AverageCount);
				mOverEngSpeed.Count++;
				mOverEngSpeed.Time += alOverEngSpeed.Time;
				if (mOverEngSpeed.MaxValue < alOverEngSpeed.MaxValue) mOverEngSpeed.MaxValue = alOverEngSpeed.MaxValue;
				alOverEngSpeed = null;
			}
		}


		public int IdRoute { get { return mIdRoute; } set { mIdRoute = value; } }
		public DateTime Start { get { return mStart; } set { mStart = value; } }
		public DateTime Stop { get { return mStop; } set { mStop = value; } }
		public int? MaxSpeed { get { return mMaxSpeed; } set { mMaxSpeed = value; } }
		public int? MaxEngSpeed { get { return mMaxEngSpeed; } set { mMaxEngSpeed = value; } }

		public LimitStats OverSpeed { get { return mOverSpeed; } }
		public LimitStats LimitSpeed { get { return mLimitSpeed; } }
		public LimitStats OverEngSpeed { get { return mOverEngSpeed; } }

		public Acceleration Accelerations { get { return mAcc; } }
		public List<ValueSpeed> SpeedValues { get { return mSpeed; } }
	}

	/// <summary>
	/// Running totals over closed episodes; Time is in whole seconds and MaxValue is the largest
	/// excess seen.
	/// </summary>
	class LimitStats
	{
		public int Count = 0;
		public int Time = 0;
		public float MaxValue = 0;
		float mSumm = 0;
		int mAvgCnt = 0;
		public LimitStats()
		{
		}

		/// <summary>
		/// The sum and count are kept separately so Average weights every sample equally, not every
		/// episode. Example: episodes with excesses (4, 6) and (10) average to 20/3, not 7.5.
		/// </summary>
		public void AddAverage(float sum, int cnt)
		{
			mSumm += sum;
			mAvgCnt += cnt;
		}

		public float Average
		{
			get { return mAvgCnt > 0 ? mSumm / mAvgCnt : 0; }
		}
	}

	/// <summary>
	/// One episode of consecutive samples above a threshold; values stored are the excess over the
	/// threshold, not the raw speed.
	/// </summary>
	class ActualLimit
	{
		float mSumm = 0;
		int mAvgCnt = 0;
		float mMaxValue = 0;
		DateTime? mStart = null;
		DateTime? mStop = null;

		public ActualLimit()
		{
		}

		public void AddValue(DateTime dt, float v)
		{
			// Start is fixed by the first sample; Stop moves to each later one.
			if (mStart == null) mStart = dt;
			mSumm += v;
			mAvgCnt++;
			mStop = dt;
			if (mMaxValue < v) mMaxValue = v;
		}

		public float ValueSumm { get { return mSumm; } }
		public int AverageCount { get { return mAvgCnt; } }
		/// <summary>
		/// Whole seconds from the first to the last sample, truncated; a one-sample episode gives
		/// 0. Reading it before any AddValue fails on the null start and stop.
		/// </summary>
		public int Time { get { return (int)((DateTime)mStop - (DateTime)mStart).TotalSeconds; } }
		public float MaxValue { get { return mMaxValue; } }
		public DateTime? Stop { get { return mStop; } set { mStop = value; } }
	}
	class ValueSpeed
	{
		public DateTime Time;
		public float Value;
		/// <summary>
		/// Threshold used by the per-sample limit scan in AnalizeSpeed unless a caller changes it.
		/// </summary>
		public float Limit = 50;
		public double Latitude = 361;
		public double Longitude = 361;

		public ValueSpeed()
		{
		}

		public ValueSpeed(DateTime dt, float v)
		{
			Time = dt;
			Value = v;
		}
		public ValueSpeed(DateTime dt, float v, double lon, double lat)
		{
			Time = dt;
			Value = v;
			Longitude = lon;
			Latitude = lat;
		}
	}

	/// <summary>
	/// Counts sharp speed rises and drops between consecutive samples and keeps their average and
	/// extreme values. Braking values are negative, so BreakMax is the most negative one and stays
	/// 0 until a drop is recorded.
	/// </summary>
	class Acceleration
	{
		float mAccSumm = 0;
		float mAccMax = 0;
		int mAccCnt = 0;

		float mBreakSumm = 0;
		float mBreakMax = 0;
		int mBreakCnt = 0;

		ValueSpeed mPrev = null;

		public Acceleration()
		{
		}

		/// <summary>
		/// The previous sample is replaced on every call, even when the change is zero or too small
		/// to count, so each comparison uses immediate neighbours.
		/// </summary>
		public void CalcAcc(ValueSpeed v)
		{
			if (mPrev != null)
			{
				if (v.Value - mPrev.Value > 0)
				{
					CalcAcc(mPrev, v);
				}
				else if (v.Value - mPrev.Value < 0)
				{
					CalcBreak(mPrev, v);
				}
				mPrev = v;
			}
			else
			{
				mPrev = v;
			}
		}

		void CalcAcc(ValueSpeed v1, ValueSpeed v2)
		{
			// Counts only rises of more than 20 within 45 s. The 1000/3600 factor turns km/h into
			// m/s. Example: 30 to 60 in 10 s gives 30 × 1000 / 3600 / 10 ≈ 0.83 m/s².
			if (v2.Value - v1.Value > 20 && (v2.Time - v1.Time).TotalSeconds <= 45)
			{
				float acc = (float)((v2.Value - v1.Value) * 1000f / 3600f / (v2.Time - v1.Time).TotalSeconds);
				mAccCnt++;
				mAccSumm += acc;
				if (acc > mAccMax) mAccMax = acc;
			}
		}
		void CalcBreak(ValueSpeed v1, ValueSpeed v2)
		{
			// Mirror of the rise check. A drop from 60 to 30 in 10 s gives about -0.83, and the
			// smaller value wins as the maximum.
			if (v2.Value - v1.Value < -20 && (v2.Time - v1.Time).TotalSeconds <= 45)
			{
				float acc = (float)((v2.Value - v1.Value) * 1000f / 3600f / (v2.Time - v1.Time).TotalSeconds);
				mBreakCnt++;
				mBreakSumm += acc;
				if (acc < mBreakMax) mBreakMax = acc;
			}
		}

		public float AccMax { get { return mAccMax; } }
		public float BreakMax { get { return mBreakMax; } }
		public float AccAverage { get { return mAccCnt > 0 ? mAccSumm / mAccCnt : 0; } }
		public float BreakAverage { get { return mBreakCnt > 0 ? mBreakSumm / mBreakCnt : 0; } }
		public int AccCount { get { return mAccCnt; } }
		public int BreakCount { get { return mBreakCnt; } }
	}
}
