/*
 * Raises an alert each time a distance counter passes the next milestone of a configured period,
 * counted from a start value. SetParams reads desc, start_from and period from an XML Params block
 * and snaps the last alert value given to the constructor down to the milestone grid. Check takes
 * only DistanceCounter messages and records the reading as a ParamState in mValues. It also stores
 * a valid position and the reading time in the base class fields, then moves mLastAlert to the
 * milestone at or below the reading. A reading that does not exceed mLastAlert never alerts.
 */
using System;
using Torlafen.SrvTools;
using System.Xml;

namespace Torlafen.ASAlerts
{
    /// <summary>
    /// Алерт фиксирует проезд расстояния, указанного в настройках
    /// </summary>
    class DistanceParams : AlertParams
    {
        #region Variables
        // описание счетчика
        private string mDesc = "";

        // с какого значения начинается период
        private int mStartFrom = 0;

        // период - в км
        private int mPeriod = 0;

        // последний переданный сигнал
        private int mLastAlert = 0;

        private int mIdParameter = 0;
        #endregion

        #region CTR
        public DistanceParams(int lastAlert, int idParameter)
        {
            mLastAlert = lastAlert;
            mIdParameter = idParameter;
        }
        #endregion

        #region Methods
        public override bool Check(AlertMessage msg)
        {
            if (msg.Type != AlertMessageTypes.DistanceCounter)
                return false;

            // The cast is covered by the Type check above.
            DistanceCounterMessage dstMsg = (DistanceCounterMessage)msg;
            DistanceCounter dstCn = dstMsg.Data;

            // сообщения на случай возврата на предыдущее значение (после ремонта, например) 
            // не выдаются
            if (dstCn.Value > mLastAlert)
            {
                // Alerts once the reading has reached start_from and either no alert has yet been
                // given at or above start_from, or the reading is a full period past the last
                // milestone. Example: start 10, period 500, last 510: a reading of 900 fails and
                // 1010 passes.
                if (dstCn.Value >= mStartFrom && (mLastAlert < mStartFrom || (dstCn.Value >= mLastAlert + mPeriod)))
                {
                    ParamState ps = new ParamState();
                    if (mIdParameter != 0)
                        ps.IdParameter = mIdParameter;
                    ps.Time = dstCn.Time;
                    ps.Value = Convert.ToDecimal(dstCn.Value);
                    mValues.Add(ps);

                    if (dstCn.Latitude.HasValue && dstCn.Longitude.HasValue)
                    {
                        Location loc = new Location();
                        loc.Latitude = dstCn.Latitude.Value;
                        loc.Longitude = dstCn.Longitude.Value;

                        if (loc.Correct)
                            mStartLoc = loc;
                    }

                    mLastAlert = (int)dstCn.Value;
                    // With a zero period the raw reading is kept; SetParams
                    // does not enforce a positive period.
                    if (mPeriod != 0)
                    {
                        // Snaps the stored value down to the milestone grid. Example: start 10,
                        // period 500, reading 1234 gives (1234-10)/500 = 2 by integer division, so
                        // mLastAlert becomes 10 + 2*500 = 1010.
                        mLastAlert = (mLastAlert - mStartFrom) / mPeriod;
                        mLastAlert = mStartFrom + mLastAlert * mPeriod;
                    }

                    mAlertStart = dstCn.Time;

                    return true;
                }
            }
            return false;
        }

        public override void SetParams(String par)
        {
            base.SetParams(par);

            //<?xml version="1.0" encoding="utf-8"?>
            //<Params>
            //  <Param Key="desc" Value="расстояние 12" />
            //  <Param Key="start_from" Value="10" />
            //  <Param Key="period" Value="500" />
            //</Params>
            XmlDocument dom = new XmlDocument();
            // With no resolver the document does not fetch external resources while loading.
            dom.XmlResolver = null;
            dom.LoadXml(par);
            XmlNode root = dom["Params"];

            // Nodes other than Param and entries without a Key are skipped, and a repeated key
            // overwrites the earlier value.
            foreach (XmlNode Param in root.ChildNodes)
            {
                if ((Param.Name != "Param") || (Param.Attributes["Key"] == null))
                    continue;

                if (Param.Attributes["Key"].Value == "desc")
                {
                    mDesc = Param.Attributes["Value"].Value;
                }

                if (Param.Attributes["Key"].Value == "start_from")
                {
                    mStartFrom = Convert.ToInt32(Param.Attributes["Value"].Value);
                }

                if (Param.Attributes["Key"].Value == "period")
                {
                    mPeriod = Convert.ToInt32(Param.Attributes["Value"].Value);
                }
            }

            // Snapping runs only with a positive period and a non-negative start, and a last alert
            // of 0 is left as is. Example: last 700, start 10, period 500 gives (690)/500 = 1, so
            // the value becomes 510.
            if (mPeriod > 0 && mStartFrom >= 0)
            {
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
        /// Returns the milestone value after snapping, in the same form the constructor accepts.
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
