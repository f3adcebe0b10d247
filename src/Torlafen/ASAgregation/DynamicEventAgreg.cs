/*
 * Support types for building events from measurement streams. EventObj holds one event between a
 * first and a last point. It collects values into a maximum and an average, tracks the top speed,
 * and sums distance through a DistanceAgreg fed either by a running counter or by successive
 * coordinates. Callers set six separate end flags, and the event is Ready only when all six are
 * true and a last point exists. EventCondition tests a number, a flag or a position against a sign
 * and a threshold or area, and stores the outcome in State. BinaryMerge holds at most two
 * ValueBinary intervals, joining continuous ones and dropping ones no longer than a minimum before
 * releasing them.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using FentaTo;
using Torlafen.SrvTools;

namespace Torlafen.ASAgregation
{
    /// <summary>
    /// One end of an event. Time and Value describe the point itself, and each optional reading
    /// that has a time field can be filled in apart from Time.
    /// </summary>
    class EventPoint
    {
        public DateTime Time;
        public int ParamId = 0;
        public float? Fuel = null;
        public DateTime? FuelTime = null;
        public float? FuelUsage = null;
        public DateTime? FuelUsageTime = null;
        public double? Latitude = null;
        public double? Longitude = null;
        public DateTime? LocationTime = null;
        public decimal Value = 0;
        public int? AreaId = null;
        public float? Temperature = null;
        public DateTime? TempTime = null;

        public EventPoint()
        {
        }
    }

    class DistanceAgreg
    {
        /*      |
         *      |   ### d1            ## d2
         *      |  #   #             #  #
         *      | #     #           #    #
         *      |#       ############      #
         *      |<------------------------>t
         *      |start               end
         *      |                     |
         * 
         *      Dist = (d1 - start) + (end - d2)
         */
        // DistStart updated when event start (first not null can value)
        // DistLast updated when each can value arrived
        // Distance updated when event end. If CANEnd - this (last) value from DistLast,
        //      otherwise - last locations processed.
        public float DistStart = 0;
        public float DistLast = 0;
        /// <summary>
        /// Time of the previous distance sample, set by both AgregDistance overloads; the time
        /// elapsed since it is the divisor for the speed checks.
        /// </summary>
        public DateTime LastDistance;
        public float? Distance = null;
        /// <summary>
        /// Previous coordinates for the location overload; they stay null while only counter
        /// samples have arrived.
        /// </summary>
        public double? LastLongitude = null, LastLatitude = null;

        public DistanceAgreg()
        {
        }
    }

    /// <summary>
    /// Accumulates one event. AddPoint fixes the start and end, the Agreg methods feed samples in
    /// any order, and the end flags plus the try counters are plain state for the caller.
    /// </summary>
    class EventObj
    {
        private EventPoint mFirstPoint = null;
        private EventPoint mLastPoint = null;
        private DistanceAgreg mDistAgreg = null;
        private float? mMaxSpeed = null;
        private decimal? mMaxValue = null;
        /// <summary>
        /// Running sum of all values, not an average; AvgValue divides it by mValueCnt.
        /// </summary>
        private decimal mAvgValue = 0;
        private DateTime? mLastMaxSpeed = null;
        /// <summary>
        /// These end flags are only changed from outside; Ready needs six of them, and mCutted is
        /// not one of the six.
        /// </summary>
        private bool mSpeedEnd = false;
        private bool mLocationEnd = false;
        private bool mFuelEnd = false;
        private bool mFuelUsageEnd = false;
        private bool mCutted = false;
        private bool mDistEnd = false;
        private bool mTempEnd = false;
        private int mDistanceTryCnt = 0;
        private int mLocationTryCnt = 0;
        private int mMaxSpeedTryCnt = 0;
        private int mFuelTryCnt = 0;

        private int mValueCnt = 0;
        private int mEventID = 0;
        /// <summary>
        /// Degrees-to-radians factor (pi / 180).
        /// </summary>
        private const double Rad = 0.017453292519943295;
        /// <summary>
        /// Kilometres per degree of great-circle arc, which turns the angle between two positions
        /// into a distance.
        /// </summary>
        private const double KmPerDegree = 111.12;

        public EventObj()
        {
        }

        /// <summary>
        /// Keeps the largest value and a running sum plus count. For example, values 10, 30 and 20
        /// give MaxValue 30 and AvgValue 60 / 3 = 20.
        /// </summary>
        public void AgregValue(decimal value)
        {
            if (mMaxValue == null || value > mMaxValue)
                mMaxValue = value;

            mAvgValue += value;
            mValueCnt++;
        }

        /// <summary>
        /// Counter-based distance. The first sample sets both DistStart and DistLast to the
        /// reading. Later, a jump is read as a counter break when its implied rate exceeds 250
        /// units per hour. The segment run so far (DistLast − DistStart) is then added to Distance,
        /// and counting restarts from the new reading.
        /// </summary>
        public void AgregDistance(DateTime dt, float dist, bool isCan)
        {
            if (mDistAgreg == null)
            {
                // Init Distance Sync
                mDistAgreg = new DistanceAgreg();
                mDistAgreg.DistStart = dist;
                mDistAgreg.DistLast = dist;
            }
            else
            {
                // For CAN readings, only increases are accepted. Smaller or equal readings leave
                // DistStart and DistLast unchanged, though LastDistance still moves to dt.
                if (isCan)
                {
                    if (dist > mDistAgreg.DistLast)
                    {
                        double speed = (dist - mDistAgreg.DistLast) / (dt - mDistAgreg.LastDistance).TotalHours;
                        // A break needs both a jump over 5 and a rate over 250. Example: DistStart
                        // 100, DistLast 120, then 500 ten minutes later gives a rate of 380 /
                        // (1/6) = 2280, so Distance gains 20 and DistStart becomes 500. If dt
                        // equals the previous time, the rate is infinite, so only the size test
                        // decides.
                        if (dist - mDistAgreg.DistLast > 5.0 && speed > 250.0)
                        {
                            if (mDistAgreg.Distance != null)
                                mDistAgreg.Distance += (mDistAgreg.DistLast - mDistAgreg.DistStart);
                            else
                                mDistAgreg.Distance = mDistAgreg.DistLast - mDistAgreg.DistStart;
                            mDistAgreg.DistStart = dist;
                        }
                        mDistAgreg.DistLast = dist;
                    }
                }
                else
                {
                    // For non-CAN readings, a drop below the last value counts as a counter reset.
                    // The open segment is added to Distance, and the new reading becomes the
                    // start.
                    if (mDistAgreg.DistLast > dist)
                    {
                        // Restore Sync                        
                        if (mDistAgreg.Distance != null)
                            mDistAgreg.Distance += (mDistAgreg.DistLast - mDistAgreg.DistStart);
                        else
                            mDistAgreg.Distance = mDistAgreg.DistLast - mDistAgreg.DistStart;
                        mDistAgreg.DistStart = dist;
                    }
                    else
                    {
                        // With zero elapsed time, an unchanged reading gives 0/0 = NaN, which
                        // fails the test. A larger reading gives infinity, which passes and starts
                        // a new segment.
                        double speed = (dist - mDistAgreg.DistLast) / (dt - mDistAgreg.LastDistance).TotalHours;
                        if (speed > 250.0)
                        {
                            if (mDistAgreg.Distance != null)
                                mDistAgreg.Distance += (mDistAgreg.DistLast - mDistAgreg.DistStart);
                            else
                                mDistAgreg.Distance = mDistAgreg.DistLast - mDistAgreg.DistStart;
                            mDistAgreg.DistStart = dist;
                        }
                    }
                    // The non-CAN path always moves DistLast, even after a reset or a break.
                    mDistAgreg.DistLast = dist;
                }
            }
            mDistAgreg.LastDistance = dt;
        }

        /// <summary>
        /// Coordinate-based distance. Each accepted step's great-circle length in km is added to
        /// DistLast. DistStart is never touched here, so when DistanceEnd closes the event the
        /// total is DistLast minus whatever DistStart held.
        /// </summary>
        public void AgregDistance(DateTime dt, double latitude, double longitude)
        {
            if (mDistAgreg == null)
            {
                mDistAgreg = new DistanceAgreg();
                mDistAgreg.LastLatitude = latitude;
                mDistAgreg.LastLongitude = longitude;
            }
            else
            {
                // The aggregator may have been created by the counter overload without
                // coordinates. In that case this sample only sets the starting position and time.
                if (!mDistAgreg.LastLatitude.HasValue && !mDistAgreg.LastLongitude.HasValue)
                {
                    mDistAgreg.LastLatitude = latitude;
                    mDistAgreg.LastLongitude = longitude;
                    mDistAgreg.LastDistance = dt;
                    return;
                }

                double f, lat;                
                lat = mDistAgreg.LastLatitude.Value * Rad;
                f = latitude * Rad;
                double g = (mDistAgreg.LastLongitude.Value - longitude) * Rad;

                // Spherical law of cosines. o is the cosine of the central angle, and Acos gives
                // that angle in radians, which is converted to degrees and then km. Example: 0.01°
                // of latitude apart at the same longitude is about 1.11 km, and one minute apart
                // that is about 67 km/h, so the step is kept.
                double o = (Math.Sin(lat) * Math.Sin(f) + Math.Cos(lat) * Math.Cos(f) * Math.Cos(g));
                double dist = Math.Acos(o) * (180 / Math.PI) * KmPerDegree;

                double speed = (dt - mDistAgreg.LastDistance).TotalHours;

                // Zero or negative elapsed time is forced to 301 so that the step is rejected.
                if (speed > 0)
                    speed = dist / speed;
                else
                    speed = 301;

                // NaN arises when rounding pushes o just past ±1. Both NaN and rates of 300 km/h
                // or more are skipped. The position still moves on, so the next step is measured
                // from the rejected point.
                if (!Double.IsNaN(dist) && speed < 300)
                {
                    mDistAgreg.DistLast += (float)Math.Abs(dist);
                }
                mDistAgreg.LastLatitude = latitude;
                mDistAgreg.LastLongitude = longitude;
            }
            mDistAgreg.LastDistance = dt;
        }

        /// <summary>
        /// mLastMaxSpeed records the time of the latest speed sample, not the time the maximum was
        /// reached.
        /// </summary>
        public void AgregMaxSpeed(DateTime dt, float speed)
        {
            if (mMaxSpeed == null || speed > mMaxSpeed.Value)
                mMaxSpeed = speed;
            mLastMaxSpeed = dt;
        }

        /// <summary>
        /// The first call creates the start point and the second creates the end point. Any further
        /// call throws ArgumentException. The returned point lets the caller fill in its other
        /// readings.
        /// </summary>
        public EventPoint AddPoint(DateTime dt, decimal value)
        {
            if (mFirstPoint == null)
            {
                mFirstPoint = new EventPoint();
                mFirstPoint.Time = dt;
                mFirstPoint.Value = value;

                return mFirstPoint;
            }
            if (mLastPoint == null)
            {
                mLastPoint = new EventPoint();
                mLastPoint.Time = dt;
                mLastPoint.Value = value;

                return mLastPoint;
            }

            throw new ArgumentException("Event alredy setup.");
        }

        /// <summary>
        /// Same order as the value overload, but the point stores coordinates and a Value of 0.
        /// </summary>
        public EventPoint AddPoint(DateTime dt, double latitude, double longitude)
        {
            if (mFirstPoint == null)
            {
                mFirstPoint = new EventPoint();
                mFirstPoint.Time = dt;
                mFirstPoint.Value = 0;
                mFirstPoint.Latitude = latitude;
                mFirstPoint.Longitude = longitude;

                return mFirstPoint;
            }
            if (mLastPoint == null)
            {
                mLastPoint = new EventPoint();
                mLastPoint.Time = dt;
                mLastPoint.Value = 0;
                mLastPoint.Latitude = latitude;
                mLastPoint.Longitude = longitude;

                return mLastPoint;
            }

            throw new ArgumentException("Event alredy setup.");
        }

        public int EventID
        {
            get { return mEventID; }
            set { mEventID = value; }
        }

        public float? MaxSpeed
        {
            get { return mMaxSpeed; }
        }

        /// <summary>
        /// Null until an open segment has been added to Distance, either by a counter break or
        /// reset, or by setting DistanceEnd to true.
        /// </summary>
        public float? Distance
        {
            get {
                float? dist = null;
                if (mDistAgreg != null)
                    dist = mDistAgreg.Distance;
                return dist;
            }
        }

        /// <summary>
        /// Returns 0 rather than null when no value was aggregated.
        /// </summary>
        public decimal MaxValue
        {
            get { 
                if (mMaxValue != null) return mMaxValue.Value;
                else return 0;
            }
        }

        /// <summary>
        /// Returns 0 when no value was aggregated, which avoids dividing by zero.
        /// </summary>
        public decimal AvgValue
        {
            get {
                if (mValueCnt > 0)
                    return mAvgValue / (decimal)mValueCnt;
                else
                    return 0;
            }
        }

        public bool HaveStart
        {
            get { return mFirstPoint != null; }
        }

        public EventPoint FirstPoint
        {
            get { return mFirstPoint; }
        }

        public EventPoint LastPoint
        {
            get { return mLastPoint; }
        }

        public bool DistanceEnd
        {
            get { return mDistEnd; }
            set
            {
                // The open segment is added only when the flag goes from false to true, so setting
                // true again does not add it twice. With no samples at all, Distance stays null.
                if (value && !mDistEnd)
                {
                    if (mDistAgreg != null)
                    {
                        if (mDistAgreg.Distance != null)
                            mDistAgreg.Distance += (mDistAgreg.DistLast - mDistAgreg.DistStart);
                        else
                            mDistAgreg.Distance = mDistAgreg.DistLast - mDistAgreg.DistStart;
                    }
                }
                mDistEnd = value; 
            }
        }

        public bool MaxSpeedEnd
        {
            get { return mSpeedEnd; }
            set { mSpeedEnd = value; }
        }

        public bool LocationEnd
        {
            get { return mLocationEnd; }
            set { mLocationEnd = value; }
        }

        public bool FuelEnd
        {
            get { return mFuelEnd; }
            set { mFuelEnd = value; }
        }

        public bool TempEnd
        {
            get { return mTempEnd; }
            set { mTempEnd = value; }
        }

        public bool FuelUsageEnd
        {
            get { return mFuelUsageEnd; }
            set { mFuelUsageEnd = value; }
        }

        public DateTime? LastMaxSpeed
        {
            get { return mLastMaxSpeed; }
        }

        /// <summary>
        /// Null until the first distance sample creates the aggregator.
        /// </summary>
        public DateTime? LastDistance
        {
            get {
                DateTime? dt = null;
                if (mDistAgreg != null)
                    dt = mDistAgreg.LastDistance;
                return dt;
            }
        }

        public bool Ready
        {
            // A start point alone is not enough; the end point must be set as well.
            get { return ((mLocationEnd && mSpeedEnd && mDistEnd && mFuelEnd && mTempEnd && mFuelUsageEnd) && mLastPoint != null); }
        }

        public bool Cutted
        {
            get { return mCutted; }
            set { mCutted = value; }
        }

        public int LocationTryCnt
        {
            get { return mLocationTryCnt; }
            set { mLocationTryCnt = value; }
        }

        public int FuelTryCnt
        {
            get { return mFuelTryCnt; }
            set { mFuelTryCnt = value; }
        }

        public int MaxSpeedTryCnt
        {
            get { return mMaxSpeedTryCnt; }
            set { mMaxSpeedTryCnt = value; }
        }

        public int DistanceTryCnt
        {
            get { return mDistanceTryCnt; }
            set { mDistanceTryCnt = value; }
        }
    }

    /// <summary>
    /// A condition with a comparison sign and threshold. Each CheckCondition overload both returns
    /// its result and stores it in State, except the location overload in In mode.
    /// </summary>
    class EventCondition
    {
        public int ConditionID = 0;
        public DataTypes.BoolSign Sign = DataTypes.BoolSign.EQ;
        public bool State = false;
        public decimal Value = 0;
        public CacheAreas Areas = null;
        

        public EventCondition()
        {
        }

        public bool CheckCondition(decimal val)
        {
            State = Compare(val, Value);
            return State;
        }

        public bool CheckCondition(float val)
        {
            // The threshold is converted to float, so the comparison runs in float precision.
            State = Compare(val, Decimal.ToSingle(Value));
            return State;
        }

        public bool CheckCondition(int val)
        {
            // Decimal.ToInt32 truncates the threshold toward zero and throws OverflowException out
            // of int range. For example, Value 2.7 with GREATER makes 3 pass.
            State = Compare(val, Decimal.ToInt32(Value));
            return State;
        }

        /// <summary>
        /// true maps to 1 and false to 0. Any sign other than EQ is treated as not-equal.
        /// </summary>
        public bool CheckCondition(bool val)
        {
            decimal value = val == true ? 1 : 0;
            if (Sign == DataTypes.BoolSign.EQ)
                State = (value == Value);
            else
                State = (value != Value);
            return State;
        }

        /// <summary>
        /// In In mode, it returns the indexes of active areas that contain the point and leaves
        /// State unchanged. For any other sign, it returns null and sets State to true when the
        /// point lies outside. A Value of 0 means every area in Areas; otherwise Value is the
        /// single area id.
        /// </summary>
        public List<int> CheckCondition(double lat, double lon)
        {
            List<int> ret = null;

            if (Sign == DataTypes.BoolSign.In)
                ret = new List<int>();

            if (Value != 0)
            {
                // Check by single area...
                ClientArea area = Areas.GetItem(Convert.ToInt32(Value));
                // A missing or archived area ends the check early, leaving State as it was. The
                // return is an empty list in In mode and null otherwise.
                if (area == null || area.Archived) return ret;
                bool result;
                switch (area.AreaType)
                {
                    case Torlafen.DataTypes.AreaTypes.Circle:
                        result = AreaTester.InCircleArea(area, lat, lon);
                        break;
                    case Torlafen.DataTypes.AreaTypes.Polygon:
                        result = AreaTester.InPolygonArea(area, lat, lon);
                        break;
                    case Torlafen.DataTypes.AreaTypes.Line:
                        result = AreaTester.InLineArea(area, lat, lon);
                        break;
                    default:
                        // An unknown area type never counts as a match in In mode. For other signs
                        // it counts as inside, which makes State false.
                        result = (Sign == DataTypes.BoolSign.In) ? false : true;
                        break;
                }
                if (Sign == DataTypes.BoolSign.In)
                {
                    if (result)
                        ret.Add(area.Index);
                }
                else
                {
                    State = !result;
                }
            }
            else
            {
                // Check all active areas...
                foreach (ClientArea area in Areas.Items)
                {
                    if (area.Archived)
                        continue;

                    bool result;
                    switch (area.AreaType)
                    {
                        case Torlafen.DataTypes.AreaTypes.Circle:
                            result = AreaTester.InCircleArea(area, lat, lon);
                            break;
                        case Torlafen.DataTypes.AreaTypes.Polygon:
                            result = AreaTester.InPolygonArea(area, lat, lon);
                            break;
                        case Torlafen.DataTypes.AreaTypes.Line:
                            result = AreaTester.InLineArea(area, lat, lon);
                            break;
                        default:
                            result = (Sign == DataTypes.BoolSign.In) ? false : true;
                            break;
                    }
                    if (Sign == DataTypes.BoolSign.In)
                    {
                        if (result)
                            ret.Add(area.Index);

                    }
                    else
                    {
                        // The loop stops at the first active area that contains the point, so
                        // State ends true only if every active area was passed. With no active
                        // areas, State is not touched.
                        State = !result;
                        if (!State)
                            break;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// The three Compare overloads differ only in type. A sign outside the six relational ones,
        /// such as In, yields false.
        /// </summary>
        private bool Compare(decimal valA, decimal valB)
        {
            switch (Sign)
            {
                case DataTypes.BoolSign.LESS:
                    return valA < valB;
                case DataTypes.BoolSign.LEQ:
                    return valA <= valB;
                case DataTypes.BoolSign.GREATER:
                    return valA > valB;
                case DataTypes.BoolSign.GEQ:
                    return valA >= valB;
                case DataTypes.BoolSign.EQ:
                    return valA == valB;
                case DataTypes.BoolSign.NEQ:
                    return valA != valB;
            }
            return false;
        }

        private bool Compare(float valA, float valB)
        {
            switch (Sign)
            {
                case DataTypes.BoolSign.LESS:
                    return valA < valB;
                case DataTypes.BoolSign.LEQ:
                    return valA <= valB;
                case DataTypes.BoolSign.GREATER:
                    return valA > valB;
                case DataTypes.BoolSign.GEQ:
                    return valA >= valB;
                case DataTypes.BoolSign.EQ:
                    return valA == valB;
                case DataTypes.BoolSign.NEQ:
                    return valA != valB;
            }
            return false;
        }

        private bool Compare(int valA, int valB)
        {
            switch (Sign)
            {
                case DataTypes.BoolSign.LESS:
                    return valA < valB;
                case DataTypes.BoolSign.LEQ:
                    return valA <= valB;
                case DataTypes.BoolSign.GREATER:
                    return valA > valB;
                case DataTypes.BoolSign.GEQ:
                    return valA >= valB;
                case DataTypes.BoolSign.EQ:
                    return valA == valB;
                case DataTypes.BoolSign.NEQ:
                    return valA != valB;
            }
            return false;
        }
    }

    /// <summary>
    /// mMinTime is the length an interval must exceed to be kept or released; shorter ones are
    /// absorbed or dropped.
    /// </summary>
    class BinaryMerge
    {
        TimeSpan mMinTime;
        List<ValueBinary> mValues = new List<ValueBinary>();

        public BinaryMerge(int minTime)
        {
            mMinTime = TimeSpan.FromSeconds(minTime); 
        }

        /// <summary>
        /// Algoritm: Process events buffer with max count 2: n-1 and n.
        /// We got new n+1 event.
        /// On each event we check next condition:
        /// I: If event n is process and event n and n+1 is continuity, we merge it as one event.
        /// and else one of events n, n-1 or n+1 will be removed
        /// </summary>
        /// <param name="val">Event to add.</param>
        /// <returns>Event waipted to process.</returns>
        public ValueBinary Merge(ValueBinary val, ref bool merged)
        {
            merged = false;
            switch (mValues.Count)
            {
                // The first interval is only buffered; nothing is released until a later call
                // decides its fate.
                case 0:
                    // Add first event...
                    mValues.Add(val);
                    return null;

                case 1:
                    ValueBinary ev = mValues[0];

                    // An interval continuous with the buffered one extends it in place, and the
                    // new object itself is not kept.
                    if (ev.IsContinuity(val))
                    {
                        ev.Stop = val.Stop;
                        return null;
                    }

                    TimeSpan dur = val.Stop - val.Start;
                    // A long new interval replaces the buffered one. The old interval is released
                    // only if it was long too; a short one is dropped without a log.
                    if (dur > mMinTime)
                    {
                        // relace current event...
                        mValues.RemoveAt(0);
                        mValues.Add(val);

                        dur = ev.Stop - ev.Start;
                        if (dur > mMinTime) // process previous event
                            return ev;
                        return null;
                    }
                    
                    // Second event is short - wait for next...
                    mValues.Add(val);
                    return null;

                // The buffer now holds n-1 at index 0 and n at index 1.
                case 2:
                    ev = mValues[1];

                    if (ev.IsContinuity(val))
                    {
                        ev.Stop = val.Stop;
                        dur = ev.Stop - ev.Start;
                        // If extending n makes it long, n-1 is released when it is long and
                        // dropped with a warning when short. In both cases n remains buffered
                        // alone.
                        if(dur > mMinTime)
                        {
                            dur = mValues[0].Stop - mValues[0].Start;
                            if (dur > mMinTime) // process long event
                            {
                                ev = mValues[0];
                                mValues.RemoveAt(0);
                                return ev;
                            }

                            // remove previous...
                            mValues.RemoveAt(0);
                            LogMgr.Log(LogMgr.LogLevel.Warning, "EvtAgregation: Short event removed."); 
                        }
                        return null;
                    }
                    
                    // When n fills the gap between n-1 and the new interval exactly, n is folded
                    // into n-1, which is marked Merged. A new interval with the same state as n-1
                    // is folded in too.
                    if (mValues[0].Stop == ev.Start && ev.Stop == val.Start)
                    {
                        // remove short event (n)
                        mValues.RemoveAt(1);
                        mValues[0].Stop = ev.Stop;
                        mValues[0].Merged = true;
                        merged = true;

                        if(mValues[0].State == val.State)
                        {
                            mValues[0].Stop = val.Stop;
                            mValues[0].MergedStart = val.Start;
                            return null;
                        }
                        // With one interval left, the recursive call handles val through the
                        // one-interval branch.
                        return Merge(val, ref merged);
                    }

                    // Remove n-1 ... n       
                    
                    ev = mValues[0];
                    mValues.Clear();

                    dur = val.Stop - val.Start;
                    if (dur > mMinTime)
                        mValues.Add(val);

                    return ev;
            }
            // Each branch above leaves at most two intervals, so this is reached only if the list
            // holds more than two.
            throw new Exception("EventAgregation: Merge algoritm fail.");
        }

        public int Count
        {
            get { return mValues.Count; }
        }
    }

    /// <summary>
    /// A synchronisation reading and a counter reading, each with its own optional time, plus the
    /// NewSynch flag; there is no logic here.
    /// </summary>
    class CounterState
    {
        public DateTime? SynchTime = null;
        public int SynchValue = 0;

        public DateTime? CounterTime = null;
        public double CounterValue = 0;
        public bool NewSynch = false;

        public CounterState()
        {
        }
    }
}
