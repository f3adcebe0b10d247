/*
 * Holds the towing standard alarm's settings: three integer thresholds with defaults 2, 100 and 5.
 * ParamsToXml writes them after the base options as keyed Param nodes, ParamsFromXml reads them
 * back by the same keys, and Copy transfers them after the base copy.
 */
using Torlafen.DataTypes;
using Torlafen.LangTools;
using System;
using System.Xml;

namespace Torlafen.Alarms
{
    /// <summary>
    /// Буксировка автомобиля(идентификатор тревоги: 0x000D)
    /// </summary>
    public class StdAlarmAutoTowing : StandardAlarm
    {
        int mMinKm = 2;
        int mMinSegment = 100;
        int mMinSatelites = 5;

        public StdAlarmAutoTowing()
            : base(EStandardAlarms.Towing)
        {
        }

        public override string ParamsToString()
        {
            // Only MinKm and MinSegment are formatted; MinSatelites is left out of the summary.
            return string.Format(LC.Localizer["AlarmMod.FormatAutoTowing"], mMinKm, mMinSegment);
        }

        /// <summary>
        /// Минимальное расстояние(в метрах) между исходным местоположением объекта
        /// и текущим, при котором будет выдана тревога.
        /// </summary>
        public int MinKm
        {
            get { return mMinKm; }
            set { mMinKm = value; }
        }
        /// <summary>
        /// Минимальное расстояние(в метрах) между двумя местоположениями.
        /// </summary>
        public int MinSegment
        {
            get { return mMinSegment; }
            set { mMinSegment = value; }
        }
        /// <summary>
        /// Минимальное кол-во видимых объекту спутников.
        /// </summary>
        public int MinSatelites
        {
            get { return mMinSatelites; }
            set { mMinSatelites = value; }
        }

        public override string ParamsToXml()
        {
            XmlDocument xmlDoc = new XmlDocument();
            XmlNode root = xmlDoc.CreateNode(XmlNodeType.Element, "Params", null);
            StoreBaseOptions(root);
            CreateNode(root, "min_km", mMinKm.ToString(), EAlarmParamType.Int);
            CreateNode(root, "min_segment", mMinSegment.ToString(), EAlarmParamType.Int);
            // The key spelling min_satelites must match the one ParamsFromXml compares against, or
            // saved values will not load.
            CreateNode(root, "min_satelites", mMinSatelites.ToString(), EAlarmParamType.Int);
            xmlDoc.AppendChild(root);
            return xmlDoc.OuterXml;
        }
        public override bool ParamsFromXml(string xml)
        {
            // Empty input or a missing data root returns false before any change. Unknown keys are
            // ignored, and missing keys keep their current values.
            if (xml == "")
                return false;
            var dataNode = GetDataRoot(xml);
            if (dataNode == null)
                return false;
            LoadBaseOptions(dataNode);
            foreach (XmlNode node in dataNode.ChildNodes)
            {
                if (node.Name == "Param" && node.Attributes["Key"] != null)
                {
                    if (node.Attributes["Key"].Value == "min_km")
                    {
                        // A recognized key with no Value attribute throws NullReferenceException,
                        // and non-numeric text throws FormatException.
                        mMinKm = Convert.ToInt32(node.Attributes["Value"].Value);
                    }
                    else if (node.Attributes["Key"].Value == "min_segment")
                    {
                        mMinSegment = Convert.ToInt32(node.Attributes["Value"].Value);
                    }
                    else if (node.Attributes["Key"].Value == "min_satelites")
                    {
                        mMinSatelites = Convert.ToInt32(node.Attributes["Value"].Value);
                    }
                }
            }
            return true;
        }
        public override void Copy(Alarms src)
        {
            base.Copy(src);
            // src must be a StdAlarmAutoTowing; otherwise the as cast gives null and the property
            // reads throw after the base settings were already copied.
            StdAlarmAutoTowing tmp = src as StdAlarmAutoTowing;
            mMinKm = tmp.MinKm;
            mMinSegment = tmp.MinSegment;
            mMinSatelites = tmp.MinSatelites;
        }
    }
}
