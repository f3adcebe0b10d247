/*
 * Holds the settings of a high-speed alarm, whose only value of its own is a grace period. That
 * value is shown in the summary, stored under grace_period after the base options, read back from
 * that key and copied from another instance. The time-options text is empty.
 */
using System;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using System.Xml.Serialization;
using System.Xml;
using System.Windows.Forms;

namespace Torlafen.Alarms
{
    public class StdAlarmHighSpeed : StandardAlarm
    {
        int mGracePeriod = 2; // в минутах

        public StdAlarmHighSpeed()
            : base(EStandardAlarms.HighSpeed)
        {

        }

        public override string ParamsToString()
        {
            return string.Format(LangTools.LC.Localizer["AlarmMod.FormatHighSpeed"],
                GracePeriod);
        }

        public int GracePeriod
        {
            get { return mGracePeriod; }
            set { mGracePeriod = value; }
        }

        public override void Copy(Alarms src)
        {
            base.Copy(src);
            // src must be a StdAlarmHighSpeed, because the cast result is used directly.
            StdAlarmHighSpeed curr = src as StdAlarmHighSpeed;
            mGracePeriod = curr.GracePeriod;
        }

        public override string ParamsToXml()
        {
            XmlDocument doc = new XmlDocument();
            XmlNode root = doc.CreateNode(XmlNodeType.Element, "Params", null);
            StoreBaseOptions(root);

            CreateNode(root, "grace_period", GracePeriod.ToString(),
                EAlarmParamType.Int);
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
                        // Any other key is ignored, and if grace_period is absent the current
                        // value stays.
                        if (node.Attributes["Key"].Value == "grace_period")
                            GracePeriod = Convert.ToInt32(node.Attributes["Value"].Value);
                    }
                }
            }
            return true;
        }

        public override string TimeOptionsToString()
        {
            return "";
        }

    }
}
