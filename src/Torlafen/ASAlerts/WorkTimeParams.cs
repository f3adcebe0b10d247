/*
 * Turns engine-hour readings into alerts. The constructor takes the last alerted value, SetParams
 * reads desc, start_from and period from Params XML and aligns that value to a period boundary,
 * and Check then fires once per period crossed and moves the boundary forward. Until SetParams
 * runs the period is 0, so any rise above the last alert fires.
 */
using System;
using Torlafen.SrvTools;
using System.Xml;

namespace Torlafen.ASAlerts
{
    /// <summary>
    /// Raises an alert each time the engine hour counter, in minutes, crosses the next multiple of
    /// period above start_from.
    /// </summary>
    class WorkTimeParams : AlertParams
    {
        #region Variables
        // описание счетчика
        private string mDesc = "";

        // с какого значения начинается период
        private int mStartFrom = 0;

        // период - в минутах
        private int mPeriod = 0;

        // последний переданный сигнал
        private int mLastAlert = 0;
        #endregion

        #region CTR
        /// <summary>
        /// lastAlert is kept raw here; SetParams snaps it, so SetParams must follow construction.
        /// </summary>
        public WorkTimeParams(int lastAlert)
        {
            mLastAlert = lastAlert;
        }
        #endregion

        #region Methods
        public override bool Check(AlertMessage msg)
        {
            if (msg.Type != AlertMessageTypes.WorkTime)
                return false;

            // The cast holds because the type was checked just above.
            WorkTimeMessage wrkMsg = (WorkTimeMessage)msg;
            WorkTime wrkTm = wrkMsg.Data;

            // Только моточасы
            if (wrkTm.IdAgg != 2)
                return false;

            // сообщения на случай возврата на предыдущее значение (после ремонта, например) 
            // не выдаются
            if (wrkTm.Value > mLastAlert)
            {
                // Below start_from nothing fires. The first alert comes once start_from is
                // reached; after that a full period beyond the snapped last alert is needed.
                // Example: start_from 100, period 600, last alert 700: 1250 is ignored and 1300
                // fires.
                if (wrkTm.Value >= mStartFrom && (mLastAlert < mStartFrom || (wrkTm.Value >= mLastAlert + mPeriod)))
                {
                    ParamState ps = new ParamState();
                    // The alert value is the raw counter reading in minutes, not the snapped
                    // boundary.
                    ps.Time = wrkTm.Time;
                    ps.Value = Convert.ToDecimal(wrkTm.Value);
                    mValues.Add(ps);

                    if (wrkTm.Latitude.HasValue && wrkTm.Longitude.HasValue)
                    {
                        Location loc = new Location();
                        loc.Latitude = wrkTm.Latitude.Value;
                        loc.Longitude = wrkTm.Longitude.Value;

                        if (loc.Correct)
                            mStartLoc = loc;
                    }

                    // Snapped to the period boundary: start_from 0, period 600, value 1350 gives
                    // 1350 / 600 = 1, so 600; the next alert needs 1200.
                    mLastAlert = (int)wrkTm.Value;
                    // A zero or negative period keeps the raw reading, so every later increase
                    // fires again.
                    if (mPeriod > 0)
                    {
                        mLastAlert = (mLastAlert - mStartFrom) / mPeriod;
                        mLastAlert = mStartFrom + mLastAlert * mPeriod;
                    }

                    // Only the start time is set; each crossing is a separate one-off alert with
                    // no stop.
                    mAlertStart = wrkTm.Time;

                    return true;
                }
            }
            return false;
        }

        public override void SetParams(String par)
        {
            base.SetParams(par);

            XmlDocument dom = new XmlDocument();
            dom.XmlResolver = null;
            dom.LoadXml(par);
            XmlNode root = dom["Params"];

            foreach (XmlNode Param in root.ChildNodes)
            {
                if ((Param.Name != "Param") || (Param.Attributes["Key"] == null))
                    continue;

                // Keys are matched exactly and unknown keys are skipped; a repeated key keeps its
                // last value.
                if (Param.Attributes["Key"].Value == "desc")
                {
                    mDesc = Param.Attributes["Value"].Value;
                }
                else if (Param.Attributes["Key"].Value == "start_from")
                {
                    mStartFrom = Convert.ToInt32(Param.Attributes["Value"].Value);
                }
                else if (Param.Attributes["Key"].Value == "period")
                {
                    mPeriod = Convert.ToInt32(Param.Attributes["Value"].Value);
                }
            }

            // The stored last alert is aligned to the same boundaries after a restart.
            if (mPeriod > 0 && mStartFrom >= 0)
            {
                // A stored value of zero or below is left as is, so the first alert waits for
                // start_from.
                if (mLastAlert > 0)
                {
                    mLastAlert = (mLastAlert - mStartFrom) / mPeriod;
                    mLastAlert = mStartFrom + mLastAlert * mPeriod;
                }
            }
        }
        #endregion

        #region Properties
        public string Description
        {
            get
            {
                return mDesc;
            }
        }

        /// <summary>
        /// Holds the snapped boundary, the same form the constructor's lastAlert argument takes.
        /// </summary>
        public int LastAlert
        {
            get
            {
                return mLastAlert;
            }
        }
        #endregion
    }
}
