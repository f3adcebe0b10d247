/*
 * Holds the settings of a GPS-signal-lost alarm: a minimum satellite count and a grace period. The
 * summary shows the satellite count first and the grace period second. ParamsToXml writes them as
 * grace_period and min_sat after the base options, ParamsFromXml reads the same keys, and Copy
 * takes both from another instance.
 */
using System;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using System.Xml.Serialization;
using System.Xml;
using System.Windows.Forms;

namespace Torlafen.Alarms
{
    public class StdAlarmGPSSignalLost : StandardAlarm
    {
        int mGracePeriod = 2; // в минутах
        int mMinSat = 4;

        public StdAlarmGPSSignalLost()
            : base(EStandardAlarms.GPSSignalLost)
        {

        }

        public override string ParamsToString()
        {
            return string.Format(LangTools.LC.Localizer["AlarmMod.FormatGPSSignalLost"],
                MinStatelites,GracePeriod);
        }

        public int GracePeriod
        {
            get { return mGracePeriod; }
            set { mGracePeriod = value; }
        }

        public int MinStatelites
        {
            get { return mMinSat; }
            set { mMinSat = value; }
        }

        public override string ParamsToXml()
        {
            XmlDocument doc = new XmlDocument();
            XmlNode root = doc.CreateNode(XmlNodeType.Element, "Params", null);
            StoreBaseOptions(root);
            CreateNode(root, "grace_period", GracePeriod.ToString(),
                EAlarmParamType.Int);
            CreateNode(root, "min_sat", MinStatelites.ToString(),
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
                        // The two keys are tested independently, but a node carries a single key,
                        // so at most one branch matches. Absent keys keep their current values,
                        // and non-numeric text makes Convert throw.
                        if (node.Attributes["Key"].Value == "grace_period")
                            GracePeriod = Convert.ToInt32(node.Attributes["Value"].Value);
                        if (node.Attributes["Key"].Value == "min_sat")
                            MinStatelites = Convert.ToInt32(node.Attributes["Value"].Value);
                    }
                }
            }
            return true;
        }

        public override void Copy(Alarms src)
        {
            base.Copy(src);
            // src must be a StdAlarmGPSSignalLost, because the cast result is used directly.
            StdAlarmGPSSignalLost curr = src as StdAlarmGPSSignalLost;
            mMinSat = curr.MinStatelites;
            mGracePeriod = curr.GracePeriod;
        }
    }
}
