/*
 * Tracks whether a moving object's position enters any of a set of areas taken from an area cache,
 * requiring meas_cnt measurements both to enter and to leave. SetParams parses area_id,
 * area_tag_id and meas_cnt and fills the area list with a single area by id, otherwise every area
 * carrying the tag, otherwise every cached area. Check reads the first location value of each
 * measurement message and returns true while the alert is open. The enter alert is armed only
 * after a measurement outside all areas, so starting inside an area does not alert. Entry fills
 * mValues, mStartLoc, mAlertStart and the area name, and leaving sets mAlertStop and mStopLoc.
 */
using System;
using System.Collections.Generic;
using Torlafen.SrvTools;
using Torlafen.DataTypes;
using System.Xml;
using FentaTo;

namespace Torlafen.ASAlerts
{
    /// <summary>
    /// Вход в область
    /// </summary>
    class EnterAreaParams : AlertParams
    {
        #region Variables
        // наименование области
        string mAreaName;

        // id области
        private int mIdArea = 0;

        // id тэга области
        private int mIdAreaTag = 0;

        // расчитан только on enter, еще не было on leave
        private bool mActive = false;

        // области, на вхождение в которые надо пересматривать
        private List<ClientArea> mAreas = new List<ClientArea>();

        // кэш областей для установки списка областей
        private CacheAreas mCache = null;

        // количество измерений, которые должны попадать в область
        private int mMeasCnt = 1;

        // количество измерений в области уже полученных
        private int mCnt = 0;

        // только вошел
        private bool mIn = true;
        #endregion

        #region CTR
        public EnterAreaParams(CacheAreas ac)
        {
            mCache = ac;
        }
        #endregion

        #region Methods
        public override bool Check(AlertMessage msg)
        {
            // если список пуст - в какую область входить
            if (mAreas.Count == 0)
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
            // A missing or invalid location, or a message older than six hours by the local clock,
            // changes no state and only reports whether an alert is currently open.
            if (l == null ||
                l.Correct == false ||
                mpm.Time < DateTime.Now.AddHours(-6))
                return mAlertStart.HasValue;

            ClientArea curArea = null;
            // Areas are tested in list order and the first containing area wins, so overlapping
            // areas report the earlier one.
            foreach (var a in mAreas)
                if (AreaTester.InArea(a, l.Latitude, l.Longitude))
                {
                    curArea = a;
                    break;
                }

            // где-то внутри областей
            if (curArea != null)
            {
                // еще не были вне областей
                if (!mActive)
                    return false;

                // передали сообщение о вхождении,
                // but still waiting for the leave alert - all is OK
                if (mAlertStart.HasValue)
                    return true;

                // мы вошли в зону
                if (mIn)
                {
                    // The first inside measurement after being outside restarts the count, so only
                    // inside readings since the last outside one count toward meas_cnt.
                    mCnt = 0;
                    mIn = false;
                }

                // для offline
                DateTime tm = mpm.Time;
                // A time rejected by the base TestTime neither counts nor alerts.
                if (!TestTime(tm))
                    return false;

                mCnt++;
                // Example: with meas_cnt 3 the first two inside readings return false and the
                // third records the area Index as the ParamState value and opens the alert. A
                // meas_cnt of 0 or less alerts on the first reading.
                if (mCnt >= mMeasCnt)
                {
                    ParamState ps = new ParamState();
                    ps.Time = mpm.Time;
                    ps.Value = Convert.ToDecimal(curArea.Index);
                    mValues.Add(ps);

                    Location loc = new Location();
                    loc.Latitude = l.Latitude;
                    loc.Longitude = l.Longitude;

                    if (loc.Correct)
                        mStartLoc = loc;

                    mAlertStart = mpm.Time;
                    mAreaName = curArea.Name;
                    mCnt = 0;

                    return true;
                }
                else
                    return false;
            }
            else
            {
                // были в зоне, но вышли
                // alert "on enter" was already transferred
                if (mAlertStart.HasValue)
                {
                    // Once the alert is open, the first outside reading restarts the count, so
                    // meas_cnt outside readings are needed to close it, and Check keeps returning
                    // true until then.
                    if (!mIn)
                    {
                        mCnt = 0;
                        mIn = true;
                    }

                    mCnt++;
                    if (mCnt >= mMeasCnt)
                    {
                        // Closing only sets mAlertStop and mStopLoc and returns false; mAlertStart
                        // is not cleared here.
                        mAlertStop = mpm.Time;

                        Location loc = new Location();
                        loc.Latitude = l.Latitude;
                        loc.Longitude = l.Longitude;

                        if (loc.Correct)
                            mStopLoc = loc;

                        return false;
                    }
                    else
                        // we are still under alert
                        return true;
                }
                else
                {
                    // not in area yet
                    mActive = true;
                    // Setting mIn makes the next inside reading restart the count.
                    mIn = true;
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
                else if (Param.Attributes["Key"].Value == "area_tag_id")
                {
                    mIdAreaTag = Convert.ToInt32(Param.Attributes["Value"].Value);
                }
                else if (Param.Attributes["Key"].Value == "meas_cnt")
                {
                    mMeasCnt = Convert.ToInt32(Param.Attributes["Value"].Value);
                }
            }

            // The list is rebuilt on every call, and area_id takes precedence over area_tag_id. An
            // area_id not found in the cache leaves the list empty, so Check then never alerts.
            mAreas.Clear();

            if (mIdArea > 0)
            {
                ClientArea area = (ClientArea)mCache.TryGetItem(mIdArea);
                if (area != null)
                    mAreas.Add(area);
            }
            else if (mIdAreaTag > 0)
            {
                foreach (ClientArea a in mCache.Items)
                    if (a.Tags.Contains(mIdAreaTag))
                        mAreas.Add(a);
            }
            else
            {
                foreach (ClientArea a in mCache.Items)
                    mAreas.Add(a);
            }
        }

        /// <summary>
        /// Also clears the measurement counter but leaves mIn and mActive unchanged.
        /// </summary>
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
                return mAreaName;
            }
        }
        #endregion
    }
}
