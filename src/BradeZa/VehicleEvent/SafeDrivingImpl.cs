/*
 * Nullable counts for Over20, Over50, deceleration and AccelTurnAmount events, set only within
 * this assembly.
 */
namespace BradeZa.VehicleEvent
{
    internal class SafeDrivingImpl : ISafeDriving
    {
        #region ISafeDriving Members

        public int? Over20SpeedLimitAmount { get; internal set; }

        public int? Over50SpeedLimitAmount { get; internal set; }

        public int? DecelerationAmount { get; internal set; }

        public int? AccelTurnAmount { get; internal set; }

        #endregion
    }
}
