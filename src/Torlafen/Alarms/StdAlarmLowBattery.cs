/*
 * Holds the settings of a low-battery alarm, whose only value of its own is a minimum voltage. It
 * appears in the summary and is written as min_voltage with one decimal place after the base
 * options. On load it is parsed back after the same separator swap used by the other real-valued
 * alarms.
 */
using System;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using System.Xml.Serialization;
using System.Xml;
using System.Windows.Forms;

namespace Torlafen.Alarms
{
    public class StdAlarmLowBattery : StandardAlarm
    {
        double mMinVoltage = 8;

        public StdAlarmLowBattery()
            : base(EStandardAlarms.LowBatery)
        {

        }

        public override string ParamsToString()
        {
            return string.Format(LangTools.LC.Localizer["AlarmMod.FormatLowBattery"],
                mMinVoltage);
        }

        public double MinVoltage
        {
            get { return mMinVoltage; }
            set { mMinVoltage = value; }
        }

        public override string ParamsToXml()
        {
            XmlDocument doc = new XmlDocument();
            XmlNode root = doc.CreateNode(XmlNodeType.Element, "Params", null);
            StoreBaseOptions(root);

            // F1 rounds to one decimal place, so the value survives a save and load only to that
            // precision. For example, 11.83 is saved as 11.8, written with the culture's
            // separator.
            CreateNode(root, "min_voltage", mMinVoltage.ToString("F1"),
                EAlarmParamType.Real);
            doc.AppendChild(root);
            return doc.OuterXml;
        }

        public override bool ParamsFromXml(string xml)
        {
            double val;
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
                        if (node.Attributes["Key"].Value == "min_voltage")
                        {
                            // A '.' is replaced with ',' before parsing with AGS.Nfi, so text
                            // saved under a point or a comma culture reaches the parser in the
                            // same form.
                            val = Convert.ToDouble(node.Attributes["Value"].Value.Replace('.',','), AGS.Nfi);
                            mMinVoltage = val;
                        }
                    }
                }
            }
            return true;
        }

        public override void Copy(Alarms src)
        {
            base.Copy(src);
            // src must be a StdAlarmLowBattery, because the cast result is used directly.
            StdAlarmLowBattery curr = src as StdAlarmLowBattery;
            mMinVoltage = curr.MinVoltage;
        }

        public override string TimeOptionsToString()
        {
            return "";
        }
    }
}
