/*
 * Holds the settings of a device-off alarm: a time span in minutes. The span appears in the
 * summary and is saved only under the minutes key. It can be loaded either from minutes or from an
 * hours key, which is converted to minutes. The time-options text is empty.
 */
using System;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using System.Xml.Serialization;
using System.Xml;
using System.Windows.Forms;

namespace Torlafen.Alarms
{
    public class StdAlarmOffDevice : StandardAlarm
    {
        int mMinutes = 120;

        public StdAlarmOffDevice()
            : base(EStandardAlarms.OffDevice)
        {

        }

        public override string ParamsToString()
        {
            return string.Format(LangTools.LC.Localizer["AlarmMod.FormatOffDevice"],
                mMinutes);
        }

        public int Minutes
        {
            get { return mMinutes; }
            set { mMinutes = value; }
        }

        public override string ParamsToXml()
        {
            XmlDocument doc = new XmlDocument();
            XmlNode root = doc.CreateNode(XmlNodeType.Element, "Params", null);
            StoreBaseOptions(root);

            CreateNode(root, "minutes", mMinutes.ToString(), EAlarmParamType.Int);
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
                        // An hours value is multiplied by 60, so 2 becomes 120 minutes. If both
                        // keys are present, the node that comes later in the document sets the
                        // final value, because each node assigns on its own.
                        if (node.Attributes["Key"].Value == "hours")
                            mMinutes = Convert.ToInt32(node.Attributes["Value"].Value) * 60;
                        else if (node.Attributes["Key"].Value == "minutes")
                            mMinutes = Convert.ToInt32(node.Attributes["Value"].Value);
                    }
                }
            }
            return true;
        }

        public override void Copy(Alarms src)
        {
            base.Copy(src);
            // src must be a StdAlarmOffDevice, because the cast result is used directly.
            StdAlarmOffDevice curr = src as StdAlarmOffDevice;
            mMinutes = curr.Minutes;
        }

        public override string TimeOptionsToString()
        {
            return "";
        }
    }
}
