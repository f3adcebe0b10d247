/*
 * Holds the settings of a work time alarm: a description, a starting value and a period (default
 * 1000). The three values go to and from XML as Param nodes and across instances through Copy.
 * ParamsToString places them in the localized text in the order description, start, period.
 */
using System;
using System.Xml;
using System.Windows.Forms;

using Torlafen.LangTools;
using Torlafen.DataTypes;


namespace Torlafen.Alarms
{
	public class StdAlarmWorkTime : StandardAlarm
	{
		private int mStartFrom;
		/// <summary>
		/// Initialized to an empty string, so a fresh instance does not hold null here.
		/// </summary>
		private string mDesc = "";
		private int mPeriod = 1000;

		public StdAlarmWorkTime() : base(EStandardAlarms.aWorkTime) { }

		public override string ParamsToString()
		{
			return string.Format(LC.Localizer["AlarmMod.FormatWorkTime"], mDesc, mStartFrom, mPeriod);
		}

		public string Desc { get { return mDesc; } set { mDesc = value; } }
		public int StartFrom { get { return mStartFrom; } set { mStartFrom = value; } }
		public int Period { get { return mPeriod; } set { mPeriod = value; } }

		public override string ParamsToXml()
		{
			XmlDocument doc = new XmlDocument();
			XmlNode rootNode = doc.CreateNode(XmlNodeType.Element, "Params", null);
			StoreBaseOptions(rootNode);


			CreateNode(rootNode, "desc", mDesc, EAlarmParamType.Text);
			CreateNode(rootNode, "start_from", mStartFrom.ToString(), EAlarmParamType.Int);
			CreateNode(rootNode, "period", mPeriod.ToString(), EAlarmParamType.Int);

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
				// desc is taken as the text exactly as stored; start_from and period go through
				// Convert.ToInt32, which throws on non-numeric text.
				if (node.Attributes["Key"].Value == "desc")
					mDesc = node.Attributes["Value"].Value;
				else
				if (node.Attributes["Key"].Value == "start_from")
					mStartFrom = Convert.ToInt32(node.Attributes["Value"].Value);
				else
				if (node.Attributes["Key"].Value == "period")
					mPeriod = Convert.ToInt32(node.Attributes["Value"].Value);
			}

			return true;
		}

		public override void Copy(Alarms src)
		{
			base.Copy(src);
			// src must be a StdAlarmWorkTime; another type leaves sal null and the next line
			// throws.
			StdAlarmWorkTime sal = src as StdAlarmWorkTime;
			mPeriod = sal.Period;
			mStartFrom = sal.StartFrom;
			mDesc = sal.Desc;
		}

		public override string TimeOptionsToString()
		{
			return "";
		}
	}
}
