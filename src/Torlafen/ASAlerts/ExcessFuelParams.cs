/*
 * Raises an alert when a fuel usage report shows consumption above a limit. The rate is computed
 * per 100 units of distance for distance-based reports and per hour otherwise. The limit and
 * calculation type come from the constructor or the properties, and SetParams adds nothing beyond
 * the base class. Check accepts only recent FuelUsage messages of the matching calculation type,
 * stores the computed rate in mExcess, and sets mAlertStart to the report date.
 */
using System;
using Torlafen.SrvTools;

namespace Torlafen.ASAlerts
{
    class ExcessFuelParams : AlertParams
    {
        #region Variables
        private Torlafen.DataTypes.EFuelCalc mCalcType = Torlafen.DataTypes.EFuelCalc.None;
        private float mLimit = 0;
        private double mExcess = 0;
        #endregion

        #region CTR
        public ExcessFuelParams(float limit, Torlafen.DataTypes.EFuelCalc calc)
        {
            mLimit = limit;
            mCalcType = calc;
        }
        #endregion

        #region Methods
        public override bool Check(AlertMessage msg)
        {
            if (msg.Type != AlertMessageTypes.FuelUsage)
                return false;

            if (mLimit <= 0 || mCalcType == Torlafen.DataTypes.EFuelCalc.None)
                return false;

            FuelUsageMessage fuelMsg = (FuelUsageMessage)msg;
            FuelUsage fuel = fuelMsg.Data;

            // Reports dated more than two days before local now, reports with no usage, and
            // reports of another calculation type are ignored.
            if (fuel.Date < DateTime.Now.AddDays(-2))
                return false;

            if (fuel.Usage <= 0)
                return false;

            if (mCalcType != fuel.FuelCalc)
                return false;

            if (fuel.FuelCalc == Torlafen.DataTypes.EFuelCalc.Dist)
            {
                // Distances under 15 are skipped. Example: usage 12 over distance 150 gives
                // 12/150*100 = 8 per 100.
                if (fuel.Distance < 15)
                    return false;

                mExcess = fuel.Usage / fuel.Distance * 100;
            }
            else
            {
                // Time-based reports need at least 30 minutes. Example: usage 6 over 90 minutes
                // gives 6/1.5 = 4 per hour.
                if (fuel.Time.TotalMinutes < 30)
                    return false;

                mExcess = fuel.Usage / fuel.Time.TotalHours;
            }

            // A rate equal to the limit does not alert.
            if (mExcess <= mLimit)
                return false;

            mAlertStart = fuel.Date;

            return true;
        }

        public override void SetParams(String par)
        {
            base.SetParams(par);
        }

        public override void Reset()
        {
            base.Reset();

            mExcess = 0;
        }
        #endregion

        #region Properties

        public double Excess
        {
            get
            {
                return mExcess;
            }
        }

        public Torlafen.DataTypes.EFuelCalc CalcType
        {
            get
            {
                return mCalcType;
            }

            set
            {
                mCalcType = value;
            }
        }

        public float Limit
        {
            get
            {
                return mLimit;
            }

            set
            {
                mLimit = value;
            }
        }
        #endregion
    }
}
