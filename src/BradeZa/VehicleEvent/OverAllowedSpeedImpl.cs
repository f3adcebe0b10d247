/*
 * Nullable counts and lengths of over-speed episodes, split into the NoBulidArea and InBulidArea
 * properties and set within this assembly.
 */
namespace BradeZa.VehicleEvent
{
    internal class OverAllowedSpeedImpl : IOverAllowedSpeed
    {
        #region IOverAllowedSpeed Members

        public int? NoBulidAreaAmount { get; internal set; }

        public int? InBulidAreaAmount { get; internal set; }

        public double? NoBulidAreaLength { get; internal set; }

        public double? InBulidAreaLength { get; internal set; }

   
        #endregion
    }
}
