/*
 * Holds the thresholds of a fuel-theft-on-stop alarm: a power filter, a wait time, a minimum count
 * of changed points, an alert cap and a minimum fuel drop. Only the minimum drop appears in the
 * summary text. ParamsToXml writes all five values after the base options, and ParamsFromXml reads
 * them back, swapping the separator in the two real values before parsing. Copy takes all five
 * from another instance.
 */
using System;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using System.Xml.Serialization;
using System.Xml;
using System.Windows.Forms;

namespace Torlafen.Alarms
{
    public class StdAlarmFuelTheftOnStop : StandardAlarm
    {
        double mPowerFilter = 0; // джоули/( секуд*метров^2)
        int mWaitTime = 5; // секунд
        int mMinPoints = 3; // количество "пошевелившихся". Если минус 1 - то все должны "пошевелиться"
        int mMaxAlerts = -1; // 0 - не проверять, -1 - бесконечно
        double mMinValue = 2; // литров/10мин

        public StdAlarmFuelTheftOnStop()
            : base(EStandardAlarms.FuelTheft)
        {

        }

        public override string ParamsToString()
        {
            return string.Format(LangTools.LC.Localizer["AlarmMod.FormatFuelTheftOnStop"],
                mMinValue);
        }

        public int WaitTime
        {
            get { return mWaitTime; }
            set { mWaitTime = value; }
        }

        public int MinPoints
        {
            get { return mMinPoints; }
            set { mMinPoints = value; }
        }

        public int MaxAlerts
        {
            get { return mMaxAlerts; }
            set { mMaxAlerts = value; }
        }

        public double MinValue
        {
            get { return mMinValue; }
            set { mMinValue = value; }
        }

        public double PowerFilter
        {
            get { return mPowerFilter; }
            set { mPowerFilter = value; }
        }

        /// <summary>
        /// The base options are written first, then this alarm's own keys.
        /// </summary>
        public override string ParamsToXml()
        {
            XmlDocument doc = new XmlDocument();
            XmlNode root = doc.CreateNode(XmlNodeType.Element, "Params", null);
            StoreBaseOptions(root);

            CreateNode(root, "wait_time", WaitTime.ToString(), EAlarmParamType.Int);
            CreateNode(root, "min_points", MinPoints.ToString(), EAlarmParamType.Int);
            // The key is spelled min_values, and ParamsFromXml looks for the same spelling. Both
            // real values are written with the current culture's ToString, so their decimal
            // separator depends on the machine that saved them.
            CreateNode(root, "min_values", MinValue.ToString(), EAlarmParamType.Real);
            CreateNode(root, "max_alerts", MaxAlerts.ToString(), EAlarmParamType.Int);
            CreateNode(root, "power_filter", PowerFilter.ToString(), EAlarmParamType.Real);
            doc.AppendChild(root);
            return doc.OuterXml;
        }

        /// <summary>
        /// Restores the base options, then this alarm's own keys.
        /// </summary>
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
                        // Unknown keys are ignored, and absent keys keep their current values.
                        // Non-numeric text makes Convert throw.
                        if (node.Attributes["Key"].Value == "wait_time")
                            WaitTime = Convert.ToInt32(node.Attributes["Value"].Value);
                        else if (node.Attributes["Key"].Value == "min_points")
                            MinPoints = Convert.ToInt32(node.Attributes["Value"].Value);
                        else if (node.Attributes["Key"].Value == "min_values")
                        {
                            // Any '.' is replaced with ',' before parsing with AGS.Nfi. This way
                            // text saved with either separator reaches the parser in the same
                            // form; for example, 2.5 is parsed as "2,5".
                            val = Convert.ToDouble(node.Attributes["Value"].Value.Replace('.',','), AGS.Nfi);
                            MinValue = val;
                        }
                        else if (node.Attributes["Key"].Value == "max_alerts")
                            MaxAlerts = Convert.ToInt32(node.Attributes["Value"].Value);
                        else if (node.Attributes["Key"].Value == "power_filter")
                        {
                            val = Convert.ToDouble(node.Attributes["Value"].Value.Replace('.', ','), AGS.Nfi);
                            PowerFilter = val;
                        }
                    }
                }
            }
            return true;
        }

        public override void Copy(Alarms src)
        {
            base.Copy(src);
            // src must be a StdAlarmFuelTheftOnStop, because the cast result is used directly.
            StdAlarmFuelTheftOnStop curr = src as StdAlarmFuelTheftOnStop;
            mMinValue = curr.MinValue;
            mWaitTime = curr.WaitTime;
            mMinPoints = curr.MinPoints;
            mMaxAlerts = curr.MaxAlerts;
            mPowerFilter = curr.PowerFilter;
        }
    }
}
