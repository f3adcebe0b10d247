/*
 * Represents one vehicle event as a time span with optional distance, speed, fuel, location and
 * driver data. Its derived values come from those fields: duration, capped average speed, fuel per
 * 100 distance units and location time offsets. EstimatedDistance prorates the distance over the
 * part of a query window that overlaps the event, using CommonTime for that overlap. Position
 * points are appended through AddPositionPoint and exposed in the order they were added.
 */
using System;
using System.Collections.Generic;
using Torlafen.MapInterface;
using BradeZa.Vehicle;

namespace BradeZa.VehicleEvent
{
    internal class VehicleEventImpl : IVehicleEvent
    {
        /// <summary>
        /// Grows only through AddPositionPoint. PositionPoints returns this same list, not a copy.
        /// </summary>
        private List<VehiclePositionPoint> EventPositionPointsValue = new List<VehiclePositionPoint>();

        #region IVehicleEvent Members

        /// <summary>
        /// Read through Vehicle, so this throws NullReferenceException while Vehicle is unset.
        /// </summary>
        public int IdVehicle
        {
            get
            {
                return this.Vehicle.VehicleId;
            }
        }

        public IVehicle Vehicle { get; internal set; }

        public int IdEvent { get; internal set; }

        public DateTime StartTime { get; internal set; }

        public DateTime StopTime { get; internal set; }

        public double? Distance { get; internal set; }

        public double? MaxSpeed { get; internal set; }

        /// <summary>
        /// Negative if StopTime is earlier than StartTime.
        /// </summary>
        public TimeSpan EventTime
        {
            get { return this.StopTime - this.StartTime; }
        }

        /// <summary>
        /// Gets the average speed on the event
        /// </summary>
        public double? AvgSpeed
        {
            get
            {
                // Needs a distance, a max speed and a positive duration; otherwise the result is
                // null. The value distance per hour is capped at MaxSpeed: 30 units over 30
                // minutes gives 60, which becomes 50 if MaxSpeed is 50.
                if (this.Distance.HasValue && this.MaxSpeed.HasValue && this.EventTime.TotalHours > 0)
                {
                    double a = this.Distance.Value / this.EventTime.TotalHours;

                    return a > this.MaxSpeed.GetValueOrDefault() && this.MaxSpeed.HasValue ? this.MaxSpeed : (double?)a;
                }

                return null;
            }
        }

        public DateTime? StartLocationTime { get; internal set; }

        public DateTime? StopLocationTime { get; internal set; }

        public PositionPoint StartLocation { get; internal set; }

        public PositionPoint StopLocation { get; internal set; }

        public string Note { get; internal set; }

        public double? EndEventOdometer { get; internal set; }

        public double? FuelUsageLitres { get; internal set; }

        public double? FuelUsageAverage
        {
            get
            {
                // Litres per 100 distance units, for example 6 litres over 120 gives 5. A missing
                // or zero distance gives null, which also avoids dividing by zero.
                if (this.FuelUsageLitres.HasValue && this.Distance.HasValue && this.Distance.Value > 0)
                    return this.FuelUsageLitres.Value * 100.0 / this.Distance.Value;

                return null;
            }
        }

        public IVehicleDriver Driver { get; internal set; }

        public TimeSpan StartLocationDiffTime
        {
            // Positive when the first location fix came after the event start; zero when there is
            // no location time.
            get { return this.StartLocationTime.HasValue ? this.StartLocationTime.Value - this.StartTime : TimeSpan.Zero; }
        }

        public TimeSpan StopLocationDiffTime
        {
            // Positive when the last location fix came before the event stop; zero when there is
            // no location time.
            get { return this.StopLocationTime.HasValue ? this.StopTime - this.StopLocationTime.Value : TimeSpan.Zero; }
        }

        public IDynamicStatistic DynamicStatistic { get; internal set; }
        #endregion

        public IEnumerable<VehiclePositionPoint> PositionPoints 
        { 
            get { return this.EventPositionPointsValue; } 
        }

        public double? EstimatedDistance(DateTime fromTime, DateTime toTime)
        {
            // A missing distance, or a window that covers the whole event, returns Distance
            // unchanged, which may be null.
            if (!this.Distance.HasValue || (fromTime <= this.StartTime && toTime >= this.StopTime))
                return this.Distance;

            if (this.EventTime > TimeSpan.Zero)
            {
                TimeSpan est = this.CommonTime(fromTime, toTime);

                // Prorates by the share of the event inside the window. For example, distance 40,
                // an event of 60 minutes and an overlap of 15 minutes give 10. A zero-length event
                // skips this and returns 0.
                double estDistance = this.Distance.Value * (est.TotalSeconds / this.EventTime.TotalSeconds);

                return estDistance;
            }
            return 0;
        }

        /// <summary>
        /// Returns the length of the overlap between the window and the event, and throws when
        /// toTime is before fromTime. Windows that only touch the event's edges give zero. Example:
        /// an event from 10:00 to 11:00 and a window from 10:30 to 12:00 give 30 minutes.
        /// </summary>
        public TimeSpan CommonTime(DateTime fromTime, DateTime toTime)
        {
            if (toTime < fromTime)
                throw new ArgumentException("Date 'fromTime' must be greaten or equal 'toTime'");

            if (toTime <= this.StartTime)
                return TimeSpan.Zero;

            if (fromTime >= this.StopTime)
                return TimeSpan.Zero;

            // Both ends are clamped to the event bounds, so the difference never extends past the
            // event.
            DateTime sf = (fromTime < this.StartTime) ? this.StartTime : fromTime;
            DateTime sl = (toTime > this.StopTime) ? this.StopTime : toTime;

            return sl - sf;
        }

        /// <summary>
        /// Points are kept in call order; nothing here sorts them or removes duplicates.
        /// </summary>
        internal void AddPositionPoint(VehiclePositionPoint point)
        {
            this.EventPositionPointsValue.Add(point);
        }
    }

}
