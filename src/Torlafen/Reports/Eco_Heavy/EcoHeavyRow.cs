/*
 * Holds one vehicle's or worker's figures for the heavy-vehicle eco report and turns them into
 * display text. Callers set the public fields, and each Formatted property derives its string when
 * read. Rating and every percentage divide by DrivingTime, so a zero or negative driving time
 * makes them 0. A null value prints as an empty string rather than as zero.
 */
using System;
using Torlafen.Kernel;

namespace Torlafen.Reports.Eco_Heavy
{
    /// <summary>
    /// One vehicle or worker of the Eco_Heavy report: route values (distance in km, driving time,
    /// fuel usage, speeds) and the idle and abuse times, each shown as a time or as a percentage of
    /// the driving time. Rating is the part of the driving time, in percent, free of engine
    /// over-revving, kick-down and clutch braking.
    /// </summary>
    public class EcoHeavyRow
    {
        public ERowType RowType = ERowType.Data;
        public int Ordinal;
        public string Name = "";
        public double Distance;
        public TimeSpan DrivingTime;
        public double AverageFuelUsage;
        public double AverageSpeed;
        public double? MaxSpeed;
        public TimeSpan? WorkTimeOnNeutral;
        public TimeSpan? DeviceWorkTimeOnNeutral;
        public TimeSpan? TimeOverMaxEngineRpm;
        public TimeSpan? KickDownTime;
        public TimeSpan? ClutchBrakingTime;
        public TimeSpan? CruiseControlTime;

        public double Rating
        {
            get
            {
                // Each null time adds 0. For example, 60 s over max rpm, 30 s of kick-down and no
                // clutch braking over 1 h of driving gives 1.67 + 0.83 = 2.5, so Rating is 97.5.
                double abuse = Percentage(TimeOverMaxEngineRpm) + Percentage(KickDownTime) + Percentage(ClutchBrakingTime);
                // The clamp at 0 matters when the three times together exceed the driving time,
                // because their sum then passes 100.
                return DrivingTime.TotalSeconds <= 0 ? 0 : Math.Max(0, 100 - abuse);
            }
        }

        public string FormattedRating { get { return Rating.ToString("F1"); } }
        public string FormattedDistance { get { return Distance.ToString("F1"); } }
        public string FormattedDrivingTime { get { return FormatTime(DrivingTime); } }
        public string FormattedAverageFuelUsage { get { return AverageFuelUsage.ToString("F2"); } }
        public string FormattedAverageSpeed { get { return AverageSpeed.ToString("F1"); } }
        public string FormattedMaxSpeed { get { return MaxSpeed.HasValue ? MaxSpeed.Value.ToString("F1") : ""; } }
        public string FormattedDeviceWorkTimeOnNeutral { get { return FormatTime(DeviceWorkTimeOnNeutral); } }
        public string FormattedWorkTimeOnNeutral { get { return FormatTime(WorkTimeOnNeutral); } }
        public string FormattedTimeOverMaxEngineRpm { get { return FormatTime(TimeOverMaxEngineRpm); } }
        public string FormattedKickDownTime { get { return FormatTime(KickDownTime); } }
        public string FormattedClutchBrakingTime { get { return FormatTime(ClutchBrakingTime); } }
        public string FormattedCruiseControlTime { get { return FormatTime(CruiseControlTime); } }
        public string FormattedWorkTimeOnNeutralPercentage { get { return FormatPercentage(WorkTimeOnNeutral); } }
        public string FormattedTimeOverMaxEngineRpmPercentage { get { return FormatPercentage(TimeOverMaxEngineRpm); } }
        public string FormattedKickDownTimePercentage { get { return FormatPercentage(KickDownTime); } }
        public string FormattedClutchBrakingTimePercentage { get { return FormatPercentage(ClutchBrakingTime); } }
        public string FormattedCruiseControlTimePercentage { get { return FormatPercentage(CruiseControlTime); } }

        /// <summary>The time in percent of the driving time; 0 without driving time or value.</summary>
        private double Percentage(TimeSpan? time)
        {
            if (!time.HasValue || DrivingTime.TotalSeconds <= 0)
                return 0;
            // The result has no cap, so it can pass 100, or go below 0 for a negative time.
            return time.Value.TotalSeconds * 100.0 / DrivingTime.TotalSeconds;
        }

        private string FormatPercentage(TimeSpan? time)
        {
            // Only null prints blank; a value with no driving time still prints as a 0 percentage.
            return time.HasValue ? Percentage(time).ToString("F1") + " %" : "";
        }

        private static string FormatTime(TimeSpan? time)
        {
            if (!time.HasValue)
                return "";
            TimeSpan t = time.Value;
            // Hours come from TotalHours and are not padded, so 1 day 2 h 3 min 4 s prints
            // 26:03:04. The sign is written once and the parts use absolute values, so -90 s
            // prints -0:01:30.
            return string.Format("{0}{1}:{2:00}:{3:00}", t < TimeSpan.Zero ? "-" : "", (int)Math.Abs(t.TotalHours), Math.Abs(t.Minutes), Math.Abs(t.Seconds));
        }
    }
}
