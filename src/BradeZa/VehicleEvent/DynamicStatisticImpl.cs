/*
 * Groups an event's speed-limit figures with four sub-statistic objects that other assembly code
 * fills through internal setters.
 */
namespace BradeZa.VehicleEvent
{
    internal class DynamicStatisticImpl : IDynamicStatistic
    {
        /// <summary>
        /// The four sub-objects are created with the instance and never replaced, so their getters
        /// never return null even when no values were set.
        /// </summary>
        private OverAllowedSpeedImpl _Over20 = new OverAllowedSpeedImpl();
        private OverAllowedSpeedImpl _Over50 = new OverAllowedSpeedImpl();
        private SafeDrivingImpl _Safe = new SafeDrivingImpl();
        private EcoDrivingImpl _Eco = new EcoDrivingImpl();
        #region IDynamicStatistic Members

        /// <summary>
        /// These nullable figures stay null unless assembly code assigns them.
        /// </summary>
        public int? SpeedLimit { get; internal set; }

        public int? OverSpeedLimitAmount { get; internal set; }

        public int? OverSpeedLimitTime { get; internal set; }

        public double? OverSpeedLimitLength { get; internal set; }

        public double? OverSpeedLimitAvgSpeed { get; internal set; }

        #endregion

        #region IDynamicStatistic Members

        public IOverAllowedSpeed Over20
        {
            get { return this._Over20; }
        }

        public IOverAllowedSpeed Over50
        {
            get { return this._Over50; }
        }

        public ISafeDriving SafeDriving
        {
            get { return this._Safe; }
        }

        public IEcoDriving EcoDriving
        {
            get { return this._Eco; }
        }

        #endregion
    }
}
