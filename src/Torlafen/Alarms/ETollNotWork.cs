/*
 * Holds the settings of the ETollNotWork standard alarm: a disconnection time limit, a satellite
 * count, a voltage level, an area tag id and an in-area flag. The constructor sets the defaults.
 * ParamsToXml writes each value as a keyed Param after the base options, and ParamsFromXml reads
 * them back by the same keys. Copy moves all five values after the base copy.
 */
using Torlafen.DataTypes;
using Torlafen.LangTools;
using Torlafen.Kernel;
using System;
using System.Xml;
using WFA = System.Windows.Forms;

namespace Torlafen.Alarms
{
    /// <summary>
    /// Платеж не работает id = 001A
    /// </summary>
    public class ETollNotWork : StandardAlarm
    {
        public int DisconnectionMaxTime { get; set; }
        public int MinSatellitesCountForLowSignal { get; set; }
        public int MinVoltageLevel { get; set; }
        public int AreaTagId { get; set; }
        public bool InArea { get; set; }

        public ETollNotWork()
            : base(EStandardAlarms.ETollNotWork)
        {
            // AreaTagId stays 0 and InArea stays false unless loaded or copied.
            DisconnectionMaxTime = 59;
            MinSatellitesCountForLowSignal = 5;
            MinVoltageLevel = 10;
            TimeDelay = 5;//Время задержки отправки сообщения тревоги
            NotifyOnAlertEnd = true;
        }

        public override string ParamsToString()
        {
            // AreaTagId and InArea are not part of the summary text.
            return string.Format(LC.Localizer["AlarmMod.FormatETollNotWork"], DisconnectionMaxTime, MinSatellitesCountForLowSignal, MinVoltageLevel, TimeDelay);
        }
        public override void Copy(Alarms src)
        {
            base.Copy(src);
            ETollNotWork tmp = src as ETollNotWork;
            // base.Copy has already run when a mismatched source throws, so this object's base
            // settings change even though its own five values do not.
            if (tmp == null)
                throw new Exception("Alarm type not match");
            DisconnectionMaxTime = tmp.DisconnectionMaxTime;
            MinSatellitesCountForLowSignal = tmp.MinSatellitesCountForLowSignal;
            MinVoltageLevel = tmp.MinVoltageLevel;
            AreaTagId = tmp.AreaTagId;
            InArea = tmp.InArea;
        }
        public override string ParamsToXml()
        {
            XmlDocument xmlDoc = new XmlDocument();
            XmlNode root = xmlDoc.CreateNode(XmlNodeType.Element, "Params", null);
            StoreBaseOptions(root);
            CreateNode(root, "disconnect_time", DisconnectionMaxTime.ToString(), EAlarmParamType.Int);
            CreateNode(root, "min_satellites", MinSatellitesCountForLowSignal.ToString(), EAlarmParamType.Int);
            CreateNode(root, "min_voltage", MinVoltageLevel.ToString(), EAlarmParamType.Int);
            CreateNode(root, "area_tag_id", AreaTagId.ToString(), EAlarmParamType.Int);
            // InArea is written as True or False, which Convert.ToBoolean reads back.
            CreateNode(root, "in_area", InArea.ToString(), EAlarmParamType.Bit);
            xmlDoc.AppendChild(root);
            return xmlDoc.OuterXml;
        }
        public override bool ParamsFromXml(string xml)
        {
            if (xml == "")
                return false;
            var dataNode = GetDataRoot(xml);
            if (dataNode == null)
                return false;
            LoadBaseOptions(dataNode);
            foreach (XmlNode node in dataNode.ChildNodes)
            {
                if (node.Name == "Param")
                {
                    // The null-conditional check skips Param nodes that have no attributes; a
                    // recognized Key without a Value attribute still throws. Unknown keys are
                    // ignored, and absent keys keep their current values.
                    if (node.Attributes?["Key"] != null)
                    {
                        if (node.Attributes["Key"].Value == "disconnect_time")
                        {
                            DisconnectionMaxTime = Convert.ToInt32(node.Attributes["Value"].Value);
                        }
                        else if (node.Attributes["Key"].Value == "min_satellites")
                        {
                            MinSatellitesCountForLowSignal = Convert.ToInt32(node.Attributes["Value"].Value);
                        }
                        else if (node.Attributes["Key"].Value == "min_voltage")
                        {
                            MinVoltageLevel = Convert.ToInt32(node.Attributes["Value"].Value);
                        }
                        else if (node.Attributes["Key"].Value == "area_tag_id")
                        {
                            AreaTagId = Convert.ToInt32(node.Attributes["Value"].Value);
                        }
                        else if (node.Attributes["Key"].Value == "in_area")
                        {
                            InArea = Convert.ToBoolean(node.Attributes["Value"].Value);
                        }
                    }
                }
            }
            // Returns true once the data root is found, whichever keys were present.
            return true;
        }
    }
}
