/*
 * Holds the settings of a time-based service alarm: a first event date, a repeat period counted in
 * units of PeriodType, and an event name. The properties edit these four values. ParamsToString
 * turns them into a one-line summary. ParamsToXml stores them after the base options, and
 * ParamsFromXml restores them from the same four keys. Copy takes them from another instance of
 * this class after the base part has been copied.
 */
using System;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using System.Xml.Serialization;
using System.Xml;
using System.Windows.Forms;

namespace Torlafen.Alarms
{
    public class StdAlarmByTime : StandardAlarm
    {
        private string mEventName = "";
        /// <summary>
        /// Stays at DateTime.MaxValue until a date is set or loaded.
        /// </summary>
        private DateTime mFirstEvent = DateTime.MaxValue;
        private int mPeriod = 1;
        private EPeriodType mPeriodType = EPeriodType.Month;

        public StdAlarmByTime()
            : base(EStandardAlarms.Service)
        {

        }

        public override string ParamsToString()
        {
            // The event name is trimmed and put in front of the localized text. That text receives
            // the first date as yyyy-MM-dd, then the display name of the period type from
            // PeriodTypeDict, then the period count.
            return mEventName.Trim() + " " + string.Format(LangTools.LC.Localizer["AlarmMod.FormatByTime"],
                mFirstEvent.ToString("yyyy-MM-dd"), Torlafen.Kernel.PeriodTypeDict.Dict[mPeriodType], mPeriod);
        }

        public DateTime FirstEvent
        {
            get { return mFirstEvent; }
            set { mFirstEvent = value; }
        }

        public int Period
        {
            get { return mPeriod; }
            set { mPeriod = value; }
        }

        public EPeriodType PeriodType
        {
            get { return mPeriodType; }
            set { mPeriodType = value; }
        }

        public string EventName
        {
            get { return mEventName; }
            set { mEventName = value; }
        }

        public override string ParamsToXml()
        {
            XmlDocument doc = new XmlDocument();
            XmlNode root = doc.CreateNode(XmlNodeType.Element, "Params", null);
            StoreBaseOptions(root);

            CreateNode(root, "period", Period.ToString(), EAlarmParamType.Int);
            CreateNode(root, "period_type", ((int)PeriodType).ToString(), EAlarmParamType.Int);
            // The date is stored as its tick count, so the time of day is kept. ParamsFromXml
            // rebuilds it from those ticks with Kind set to Utc, whatever kind the value had when
            // it was written.
            CreateNode(root, "first_event", FirstEvent.Ticks.ToString(), EAlarmParamType.Text);
            CreateNode(root, "ev_name", EventName, EAlarmParamType.Text);

            doc.AppendChild(root);
            return doc.OuterXml;
        }

        public override bool ParamsFromXml(string xml)
        {
            if (xml == "")
                return false;
            XmlNode root = GetDataRoot(xml);
            if (root == null)
                return false;

            LoadBaseOptions(root);

            foreach (XmlNode node in root.ChildNodes)
            {
                if (node.Name == "Param")
                {
                    if (node.Attributes["Key"] != null)
                    {
                        // Unknown keys are skipped, and keys that are absent leave the current
                        // values in place. A non-numeric Value makes Convert throw instead of
                        // making the method return false.
                        if (node.Attributes["Key"].Value == "period")
                            Period = Convert.ToInt32(node.Attributes["Value"].Value);
                        else if (node.Attributes["Key"].Value == "period_type")
                            PeriodType = (EPeriodType)Convert.ToInt32(node.Attributes["Value"].Value);
                        else if (node.Attributes["Key"].Value == "first_event")
                            FirstEvent = new DateTime(Convert.ToInt64(node.Attributes["Value"].Value), DateTimeKind.Utc);
                        else if (node.Attributes["Key"].Value == "ev_name")
                            EventName = node.Attributes["Value"].Value;
                    }
                }
            }
            return true;
        }

        public override void Copy(Alarms src)
        {
            base.Copy(src);
            // src must be a StdAlarmByTime, because the cast result is used without a null check.
            StdAlarmByTime curr = src as StdAlarmByTime;
            mFirstEvent = curr.FirstEvent;
            mPeriod = curr.Period;
            mPeriodType = curr.PeriodType;
            mEventName = curr.EventName;
        }

    }
}
