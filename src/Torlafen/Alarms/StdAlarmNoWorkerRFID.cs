/*
 * Holds the limits of an alarm for moving without a driver's RFID: a time in minutes and a
 * distance in meters. ParamsToString describes only one of the two and prefers the time. The XML
 * methods store and restore both values under max_time and max_distance after the base options,
 * and Copy takes both from another instance.
 */
using System;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using System.Xml.Serialization;
using System.Xml;
using System.Windows.Forms;

namespace Torlafen.Alarms
{
    public class StdAlarmNoWorkerRFID : StandardAlarm
    {
        int mMaxDistance = 0; // в метрах - если больше 0, то нельзя ехать больше этого расстояния без водителя
        int mMaxTime = 5; // в минутах - если больше 0, то нельзя без водителя двигаться с выключенным мотором долее этого времени

        public StdAlarmNoWorkerRFID()
            : base(EStandardAlarms.NoRFID)
        {

        }

        public override string ParamsToString()
        {
            // The time is shown whenever it is above 0. Otherwise the distance is shown in
            // kilometers, so 2500 m becomes 2.5. When both values are 0, the distance text is
            // shown with 0.
            if (mMaxTime > 0)
                return string.Format(LangTools.LC.Localizer["AlarmMod.FormatNoWorkerRFIID"],
                    mMaxTime);
            else
                return string.Format(LangTools.LC.Localizer["AlarmMod.FormatNoWorkerDistRFIID"],
                    mMaxDistance/1000.0);
        }

        public int MaxTime
        {
            get { return mMaxTime; }
            set { mMaxTime = value; }
        }

        public int MaxDistance
        {
            get { return mMaxDistance; }
            set { mMaxDistance = value; }
        }

        public override string ParamsToXml()
        {
            XmlDocument doc = new XmlDocument();
            XmlNode root = doc.CreateNode(XmlNodeType.Element, "Params", null);
            StoreBaseOptions(root);

            CreateNode(root, "max_time", mMaxTime.ToString(),
                EAlarmParamType.Int);
            CreateNode(root, "max_distance", mMaxDistance.ToString(),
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
                        // Unknown keys are skipped, and absent keys keep their current values.
                        // Non-numeric text makes Convert throw.
                        if (node.Attributes["Key"].Value == "max_time")
                            mMaxTime = Convert.ToInt32(node.Attributes["Value"].Value);
                        else if (node.Attributes["Key"].Value == "max_distance")
                            mMaxDistance = Convert.ToInt32(node.Attributes["Value"].Value);
                    }
                }
            }
            return true;
        }

        public override void Copy(Alarms src)
        {
            base.Copy(src);
            StdAlarmNoWorkerRFID curr = src as StdAlarmNoWorkerRFID;
            mMaxTime = curr.MaxTime;
            // src must be a StdAlarmNoWorkerRFID, because the cast result is used directly.
            // Reading its private field is allowed because it is the same class.
            mMaxDistance = curr.mMaxDistance;
        }
    }
}
