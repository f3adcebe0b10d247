/*
 * Tracks how one planned route run is carried out inside a plan window, building up driven
 * distance, gaps between segments and area visits as segment and area events are fed in.
 * AddSegment and CheckArea update the counters, pass timings on to the matching RoutePlannerPoint
 * objects and set the changed flag. Ready reports completion, and CreateSummary turns the gathered
 * state into a RouteSummary.
 */
using System;
using System.Collections.Generic;
using Torlafen.SrvTools;

namespace Torlafen.ASAgregation
{
    internal class RoutePlannerExecution
    {
        private int mIdExecution = 0;
        private DateTime mPlanStart;
        private DateTime mPlanStop;
        private DateTime? mStart = null;
        private DateTime? mStop = null;
        private DateTime? mLastSegment = null;

        private int mStops = 0;
        private int mStopsTime = 0;
        private float mRouteLen = 0;

        private bool mChanged = false;
        private bool mReadyFlag = false;

        private List<RoutePlannerPoint> mPoints = new List<RoutePlannerPoint>();

        public RoutePlannerExecution(DateTime planStart, DateTime planStop)
        {
            mPlanStart = planStart;
            mPlanStop = planStop;
        }

        /// <summary>
        /// Attaches the itinerary to the first point with a matching IdPoint. If no point matches,
        /// the itinerary is discarded without notice.
        /// </summary>
        public void AddItinerary(int idPoint, RoutePlannerItinerary it)
        {
            foreach (RoutePlannerPoint p in mPoints)
                if (p.IdPoint == idPoint)
                {
                    p.Itinerary.Add(it);
                    break;
                }
        }

        public void CheckArea(DateTime start, DateTime stop, int idArea)
        {
            // An area interval counts if it overlaps the plan window at all. Only intervals lying
            // wholly before or after the window are skipped.
            if (start > mPlanStop || stop < mPlanStart)
                return;
            foreach (RoutePlannerPoint p in mPoints)
            {
                if (p.IdArea != idArea)
                    continue;

                p.AddArea(start, stop);
                // mStart keeps the start of the first matching interval, while mStop takes the
                // stop of each later one. Both change only when some point has this area.
                if (!mStart.HasValue)
                    mStart = start;
                mStop = stop;
                mChanged = true;
            }
        }

        public void AddSegment(DateTime start, DateTime stop, float distance)
        {
            // A segment that starts after the plan stop ends the run. The gap from the previous
            // segment's end up to the plan stop counts as a final stop, and no distance is added.
            if (start > mPlanStop)
            {
                if (mLastSegment.HasValue)
                {
                    mStops++;
                    mStopsTime += (int)(mPlanStop - mLastSegment.Value).TotalSeconds;
                }
                mLastSegment = stop;
                mChanged = true;
                return;
            }
            // Segments ending at or before the plan start are ignored and leave mLastSegment
            // unset, so stop counting begins with the first segment inside the window.
            if (stop <= mPlanStart)
                return;
            // The distance of a segment crossing a window edge is scaled by the share of its time
            // inside the window. For example, a 10:00–10:10 segment of 6 with plan stop 10:05
            // gives 6 × 300 / 600 = 3. A segment crossing both edges is trimmed only at the stop
            // edge.
            if (start < mPlanStop && stop > mPlanStop)
                distance = (float)(distance * (mPlanStop - start).TotalSeconds / (stop - start).TotalSeconds);
            else
                if (start < mPlanStart && stop > mPlanStart)
                    distance = (float)(distance * (stop - mPlanStart).TotalSeconds / (stop - start).TotalSeconds);
            
            mRouteLen += distance;
            // Each gap between consecutive segments counts as one stop. For example, a previous
            // end of 10:10 and a next start of 10:14 add one stop and 240 seconds.
            if (mLastSegment.HasValue)
            {
                mStops++;
                mStopsTime += (int)(start - mLastSegment.Value).TotalSeconds;
            }
            foreach (RoutePlannerPoint p in mPoints)
            {
                p.AddSegment(start, stop);
            }
            mLastSegment = stop;
            mChanged = true;
        }

        public void SetEnd()
        {
            mReadyFlag = true;
            mChanged = true;
        }

        /// <summary>
        /// Returns true after SetEnd, or once the last recorded segment ends at or after the plan
        /// stop. Before any segment is recorded, it returns false.
        /// </summary>
        public bool Ready()
        {
            if (mReadyFlag)
                return true;
            if (!mLastSegment.HasValue)
                return false;
            if (mLastSegment.Value < mPlanStop)
                return false;
            return true;
        }

        public RouteSummary CreateSummary()
        {
            RouteSummary rs = new RouteSummary();
            rs.IdRoutePlannerExecution = mIdExecution;
            // When no area was matched, the summary falls back to the planned start, and RouteStop
            // stays null.
            if (mStart.HasValue)
                rs.RouteStart = mStart;
            else
                rs.RouteStart = mPlanStart;
            rs.RouteStop = mStop;
            rs.RoutePoints = mPoints.Count;

            // A point counts as visited at most once: the break stops the count at its first
            // visited itinerary.
            foreach (RoutePlannerPoint p in mPoints)
                foreach (RoutePlannerItinerary it in p.Itinerary)
                    if (it.Visited)
                    {
                        rs.PointsVisited++;
                        break;
                    }
            return rs;
        }

        public int IdExecution
        {
            get { return mIdExecution; }
            set { mIdExecution = value; }
        }

        public DateTime PlanStart
        {
            get { return mPlanStart; }
        }

        public DateTime PlanStop
        {
            get { return mPlanStop; }
        }

        public DateTime? Start
        {
            get { return mStart; }
            set { mStart = value; }
        }

        public DateTime? Stop
        {
            get { return mStop; }
            set { mStop = value; }
        }

        public DateTime? LastSegment
        {
            get { return mLastSegment; }
        }

        public int Stops
        {
            get { return mStops; }
            set { mStops = value; }
        }

        public int StopsTime
        {
            get { return mStopsTime; }
            set { mStopsTime = value; }
        }

        public float RouteLen
        {
            get { return mRouteLen; }
            set { mRouteLen = value; }
        }

        public bool Changed
        {
            get { return mChanged; }
            set { mChanged = value; }
        }

        public List<RoutePlannerPoint> Points
        {
            get { return mPoints; }
            set { mPoints = value; }
        }
    }
}
