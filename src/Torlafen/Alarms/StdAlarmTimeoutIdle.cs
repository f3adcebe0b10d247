/*
 * Holds the settings of an idle alarm, a grace period (default 2) and a maximum idle value
 * (default 30), and moves them through XML, display text and Copy. The maximum is multiplied by 60
 * when written and divided by 60 when read, so the XML holds the scaled value while the property
 * keeps the unscaled one.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using Torlafen.LangTools;
using Torlafen.DataTypes;


namespace Torlafen.Alarms
{
    /// <summary>
    /// Class representing alarm for idle motor
    /// </summary>
    public class StdAlarmTimeoutIdle : StandardAlarm
    {
        private int mMaxIdleWork = 30;
        private int mGracePeriod = 2;

        public StdAlarmTimeoutIdle() : base(EStandardAlarms.aTimeoutIdle) { }

        public override string ParamsToString()
        {
            // The grace period is the first format argument and the maximum the second, the
            // reverse of their order in the XML.
            return string.Format(LC.Localizer["AlarmMod.FormatTimeoutIdle"], GracePeriod, MaxIdleWork);
        }

        public int GracePeriod { get { return mGracePeriod; } set { mGracePeriod = value; } }
        public int MaxIdleWork { get { return mMaxIdleWork; } set { mMaxIdleWork = value; } }

        public override void Copy(Alarms src)
        {
            base.Copy(src);
            // src must be a StdAlarmTimeoutIdle, or sal is null and the next line throws.
            StdAlarmTimeoutIdle sal = src as StdAlarmTimeoutIdle;
            mGracePeriod = sal.GracePeriod;
            mMaxIdleWork = sal.MaxIdleWork;
        }

        public override string ParamsToXml()
        {
            XmlDocument doc = new XmlDocument();
            XmlNode rootNode = doc.CreateNode(XmlNodeType.Element, "Params", null);
            StoreBaseOptions(rootNode);
            // For example, the default 30 is written as 1800.
            CreateNode(rootNode, "max_idle_work", (MaxIdleWork * 60).ToString(), EAlarmParamType.Int);
            CreateNode(rootNode, "grace_period", GracePeriod.ToString(), EAlarmParamType.Int);
            doc.AppendChild(rootNode);
            return doc.OuterXml;
        }

        public override bool ParamsFromXml(string xml)
        {
            if (xml == "") return false;
            XmlNode rootNode = GetDataRoot(xml);
            if (rootNode == null) return false;


            LoadBaseOptions(rootNode);

            foreach (XmlNode node in rootNode.ChildNodes)
            {
                if (node.Name != "Param") continue;
                if (node.Attributes["Key"] == null) continue;
                if (node.Attributes["Key"].Value == "grace_period")
                    GracePeriod = Convert.ToInt32(node.Attributes["Value"].Value);
                // This check is not chained with else, but one key cannot match both names, so the
                // result is the same. Integer division truncates, so a stored 1830 reads back as
                // 30.
                if (node.Attributes["Key"].Value == "max_idle_work")
                    MaxIdleWork = Convert.ToInt32(node.Attributes["Value"].Value) / 60;
            }

            return true;
        }

        public override string TimeOptionsToString()
        {
            return "";
        }
    }
}
