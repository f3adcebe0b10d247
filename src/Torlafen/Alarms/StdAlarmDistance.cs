/*
 * Holds the settings of a distance alarm: a description, a starting value and a period.
 * ParamsToString fills the localized distance template with these three values. ParamsToXml stores
 * them under desc, start_from and period after the base options, and ParamsFromXml reads the same
 * keys back. Copy takes all three from another instance after the base part has been copied.
 */
using System;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using System.Xml.Serialization;
using System.Xml;
using System.Windows.Forms;

namespace Torlafen.Alarms
{
    public class StdAlarmDistance : StandardAlarm
    {
        int mStartFrom = 0;
        string mDesc = "";
        int mPeriod = 10000;

        public StdAlarmDistance()
            : base(EStandardAlarms.Distance)
        {

        }

        public override string ParamsToString()
        {
            return string.Format(LangTools.LC.Localizer["AlarmMod.FormatDistance"],
                mDesc, mStartFrom, mPeriod);
        }

        public string Desc
        {
            get { return mDesc; }
            set { mDesc = value; }
        }

        public int StartFrom
        {
            get { return mStartFrom; }
            set { mStartFrom = value; }
        }

        public int Period
        {
            get { return mPeriod; }
            set { mPeriod = value; }
        }

        public override string ParamsToXml()
        {
            XmlDocument doc = new XmlDocument();
            XmlNode root = doc.CreateNode(XmlNodeType.Element, "Params", null);
            StoreBaseOptions(root);

            // These key names must match the ones ParamsFromXml compares against. A key renamed on
            // only one side would be skipped on load, and the old value would stay.
            CreateNode(root, "desc",mDesc,EAlarmParamType.Text);
            CreateNode(root, "start_from",mStartFrom.ToString(),EAlarmParamType.Int);
            CreateNode(root, "period",mPeriod.ToString(),EAlarmParamType.Int);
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
                        // Each key is tested with its own if rather than else-if. A node carries a
                        // single key, so at most one branch runs. Absent keys keep their current
                        // values, and non-numeric text makes Convert throw.
                        if (node.Attributes["Key"].Value == "desc")
                            mDesc = node.Attributes["Value"].Value;
                        if (node.Attributes["Key"].Value == "start_from")
                            mStartFrom = Convert.ToInt32(node.Attributes["Value"].Value);
                        if (node.Attributes["Key"].Value == "period")
                            mPeriod = Convert.ToInt32(node.Attributes["Value"].Value);
                    }
                }
            }
            return true;
        }

        public override void Copy(Alarms src)
        {
            base.Copy(src);
            // src must be a StdAlarmDistance, because the cast result is used directly.
            StdAlarmDistance curr = src as StdAlarmDistance;
            mPeriod = curr.Period;
            mStartFrom = curr.StartFrom;
            mDesc = curr.Desc;
        }

        /// <summary>
        /// This alarm shows no time-options text.
        /// </summary>
        public override string TimeOptionsToString()
        {
            return "";
        }

    }
}
