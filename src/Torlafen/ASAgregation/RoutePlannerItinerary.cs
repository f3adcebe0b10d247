/*
 * Tracks one planned visit window, from arrive to depart, and the idle seconds within it.
 * AddSegment ignores segments outside the window. For the first segment it adds the gap from
 * Arrive. For each later segment it adds the gap since the previous segment's stop. Example: with
 * segments starting 300 s after Arrive, running 300–1200 s and then 1800–2400 s, StopTime becomes
 * 300 + 600 = 900. The gap arithmetic assumes the segments come in time order.
 */
using System;

namespace Torlafen.ASAgregation
{
  class RoutePlannerItinerary
  {
    private int mNumber;
    private DateTime mArrive;
    private DateTime mDepart;
    private int mStopTime = 0;
    private bool mVisited = false;
    private bool mSaved = false;
    private bool mChanged = false;
    private DateTime? mLastSegment = null;
    public RoutePlannerItinerary(int num, DateTime arrive, DateTime depart)
    {
      mNumber = num;
      mArrive = arrive;
      mDepart = depart;
    }
    public void AddSegment(DateTime start, DateTime stop)
    {
      if (stop < mArrive || start > mDepart) return;
      if (mLastSegment != null)
      {
        mStopTime += (int)(start - mLastSegment.Value).TotalSeconds;
      }
      else
      {
        if (start > mArrive) mStopTime += (int)(start - mArrive).TotalSeconds;
      }
      mLastSegment = stop;
      mChanged = true;
    }
    public int Number { get { return mNumber; } }
    public DateTime Arrive { get { return mArrive; } }
    public DateTime Depart { get { return mDepart; } }
    public int StopTime { get { return mStopTime; } set { mStopTime = value; } }
    public bool Visited { get { return mVisited; } set { mVisited = value; } }
    public bool Saved { get { return mSaved; } set { mSaved = value; } }
    public bool Changed { get { return mChanged; } set { mChanged = value; } }
  }
}
