/*
 * Groups the driving statistics of one event. IDynamicStatistic holds the speed-limit totals and
 * is built from two IOverAllowedSpeed instances, Over20 and Over50, plus the ISafeDriving and
 * IEcoDriving counters. Every value is nullable, so a missing statistic reads as null rather than
 * zero.
 */
namespace BradeZa.VehicleEvent
{
    public interface IOverAllowedSpeed
    {
        int? NoBulidAreaAmount { get; }
        int? InBulidAreaAmount { get; }
        double? NoBulidAreaLength { get; }
        double? InBulidAreaLength { get; }
    }

    public interface ISafeDriving
    {
        int? Over20SpeedLimitAmount { get; }
        int? Over50SpeedLimitAmount { get; }
        int? DecelerationAmount { get; }
        int? AccelTurnAmount { get; }
    }

    public interface IEcoDriving
    {
        double? Over120SpeedLen { get; }
        double? Over160SpeedLen { get; }
        int? AccIntensitySum { get; }
        int? AccelerateSum { get; }
        int? AccelerateAmount { get; }
        int? DecelerateySum { get; }
        int? DecelerateAmount { get; }
    }
    public interface IDynamicStatistic
    {                                      
        int?    SpeedLimit { get; }
        int?    OverSpeedLimitAmount { get; }
        int?    OverSpeedLimitTime { get; }
        double? OverSpeedLimitLength { get; }
        double? OverSpeedLimitAvgSpeed { get; }
        /// <summary>
        /// Over20 and Over50 share one type, so each reports the same four figures, split into the
        /// NoBulidArea and InBulidArea pair.
        /// </summary>
        IOverAllowedSpeed Over20 { get; }
        IOverAllowedSpeed Over50 { get; }
        ISafeDriving      SafeDriving { get; }
        IEcoDriving       EcoDriving { get; }
    }
}
