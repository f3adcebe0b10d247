/*
 * Nullable driving-style figures for an event: lengths above the 120 and 160 speed marks, an
 * acceleration intensity sum, and acceleration and deceleration sums with counts. Only this
 * assembly sets them.
 */
namespace BradeZa.VehicleEvent
{
    internal class EcoDrivingImpl : IEcoDriving
    {
        #region IEcoDriving Members

        public double? Over120SpeedLen { get; internal set; }

        public double? Over160SpeedLen { get; internal set; }

        public int? AccIntensitySum { get; internal set; }

        public int? AccelerateSum { get; internal set; }

        public int? AccelerateAmount { get; internal set; }

        public int? DecelerateySum { get; internal set; }

        public int? DecelerateAmount { get; internal set; }

        #endregion
    }
}
