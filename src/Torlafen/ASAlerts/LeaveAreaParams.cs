using System;
using Torlafen.SrvTools;
using Torlafen.DataTypes;
using System.Xml;
using FentaTo;

namespace Torlafen.ASAlerts
{
    /// <summary>
    /// Holds one leave event's start time and place; Ready marks that the vehicle has left the
    /// area.
    /// </summary>
    class AreaAlert
    {
        public DateTime Start;
        public Location StartLoc = null;

        // выход из области состоялся
        public bool Ready = false;
    }

    /// <summary>
    /// Выход из области
    /// </summary>
    class LeaveAreaParams : AlertParams
    {
        #region Variables
        // число измерений вне области, которые перед тревогой должны быть найдены
        private int mMeasCnt = 1;

        // число АБСОЛЮТНЫХ значений вне области, которые перед тревогой должны быть найдены
        private int mCnt = 0;

        // только вышел
        private bool mIn = true;

        // id области
        private int mIdArea = 0;

        // расчитан только on enter, еще не было on leave
        private bool mActive = false;

        // области, на вхождение в которые надо пересматривать
        private ClientArea mArea = null;

        // кэш областей для установки списка областей
        private CacheAreas mCache = null;
        #endregion

        #region CTR
        public LeaveAreaParams(CacheAreas ac)
        {
            mCache = ac;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Raises an alert after meas_cnt consecutive timely positions outside the area, held until
        /// meas_cnt positions back inside; the vehicle must first be seen inside.
        /// </summary>
        public override bool Check(AlertMessage msg)
        {
            // если область нет смысла проверять
            if (mArea == null)
                return false;

            if (msg.Type != AlertMessageTypes.MOParams)
                return false;

            MeasureParamsMessage mpm = (MeasureParamsMessage)msg;

            Location l = null;
            // ищем значения местоположения
            foreach (var m in mpm.Values)
                if (m.Type == ParamTypes.Location)
                {
                    l = ((LocationValue)m).Value;
                    break;
                }
            // Bad, missing or over six hours old positions keep the current alert state.
            if (l == null ||
                l.Correct == false ||
                mpm.Time < DateTime.Now.AddHours(-6))
                return mAlertStart.HasValue;

            if (!AreaTester.InArea(mArea, l.Latitude, l.Longitude))
            {
                // еще не были внутри области
                if (!mActive)
                    return false;

                // передали сообщение о выходе,
                // but still waiting for the enter alert - all is OK
                if (mAlertStart.HasValue)
                    return true;

                // мы вышли из зоны
                if (mIn)
                {
                    mCnt = 0;
                    mIn = false;
                }

                // для offline проверяем
                DateTime tm = mpm.Time;
                if (!TestTime(tm))
                    return false;

                mCnt++;
                if (mCnt >= mMeasCnt)
                {
                    ParamState ps = new ParamState();
                    ps.Time = mpm.Time;
                    ps.Value = Convert.ToDecimal(mArea.Index);
                    mValues.Add(ps);

                    Location loc = new Location();
                    loc.Latitude = l.Latitude;
                    loc.Longitude = l.Longitude;

                    if (loc.Correct)
                        mStartLoc = loc;

                    mAlertStart = mpm.Time;
                    mCnt = 0;

                    return true;
                }
                else
                    return false;
            }
            else
            {
                // были вне зоны, но вошли
                // alert "on leave" was already transferred
                if (mAlertStart.HasValue)
                {
                    // While alerting, inside positions count toward the stop; fewer than meas_cnt
                    // keep the alert true.
                    if (!mIn)
                    {
                        mCnt = 0;
                        mIn = true;
                    }

                    mCnt++;
                    if (mCnt >= mMeasCnt)
                    {
                        mAlertStop = mpm.Time;

                        Location loc = new Location();
                        loc.Latitude = l.Latitude;
                        loc.Longitude = l.Longitude;

                        if (loc.Correct)
                            mStopLoc = loc;

                        mCnt = 0;

                        return false;
                    }
                    else
                        // we are still under alert
                        return true;
                }
                else
                {
                    // First inside sighting arms the rule and clears any partial count.
                    mActive = true;
                    mCnt = 0;
                    return false;
                }
            }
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

                if (Param.Attributes["Key"].Value == "area_id")
                {
                    mIdArea = Convert.ToInt32(Param.Attributes["Value"].Value);
                }
                else if (Param.Attributes["Key"].Value == "meas_cnt")
                {
                    mMeasCnt = Convert.ToInt32(Param.Attributes["Value"].Value);
                }
            }

            // An unknown area_id leaves mArea null, which disables Check; AreaName then throws.
            mArea = (ClientArea)mCache.TryGetItem(mIdArea);
        }

        public override void Reset()
        {
            base.Reset();
            mCnt = 0;
        }
        #endregion

        #region Properties
        public string AreaName
        {
            get
            {
                return mArea.Name;
            }
        }
        #endregion
    }
}
