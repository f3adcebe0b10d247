/*
 * Holds one setting for a maximum driving time alarm, default 360, and moves it through XML,
 * display text and Copy. The XML stores the value multiplied by 60, and reading divides by 60.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using Torlafen.LangTools;
using Torlafen.DataTypes;



namespace Torlafen.Alarms
{
    public class StdAlarmTooLongDrive : StandardAlarm
    {
        private int mMaxDriveTime = 360;

        public StdAlarmTooLongDrive()
            : base(EStandardAlarms.aMaxDrive)
        {
        }

        public override string ParamsToString()
        {
            return string.Format(LC.Localizer["AlarmMod.FormatTooLongDrive"], MaxDriveTime);
        }

        public int MaxDriveTime { get { return mMaxDriveTime; } set { mMaxDriveTime = value; } }

        public override void Copy(Alarms src)
        {
            base.Copy(src);
            // src must be a StdAlarmTooLongDrive; otherwise sal is null and the next line throws.
            StdAlarmTooLongDrive sal = src as StdAlarmTooLongDrive;
            mMaxDriveTime = sal.MaxDriveTime;
        }

        public override string ParamsToXml()
        {
            XmlDocument doc = new XmlDocument();
            XmlNode rootNode = doc.CreateNode(XmlNodeType.Element, "Params", null);
            StoreBaseOptions(rootNode);
            // The default 360 is written as 21600.
            CreateNode(rootNode, "max_drive_time", (MaxDriveTime * 60).ToString(), EAlarmParamType.Int);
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
                if (node.Attributes["Key"].Value == "max_drive_time")
                    MaxDriveTime = Convert.ToInt32(node.Attributes["Value"].Value) / 60;
            }

            return true;
        }

        /// <summary>
        /// Replaces the inherited time options text with an empty string.
        /// </summary>
        public override string TimeOptionsToString()
        {
            return "";
        }



    }
}
