/*
 * Holds the settings of an over-speed alarm: the allowed excess (default 20), a measurement count
 * (default 2), and a worker comparison mode with a worker id. ParamsToXml writes all four as Param
 * nodes, ParamsFromXml reads them back by key, and Copy moves them from another instance.
 * ParamsToString shows only the excess and the count.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using Torlafen.LangTools;
using Torlafen.DataTypes;

namespace Torlafen.Alarms
{
	public class StdAlarmSpeedOverLimit : StandardAlarm
	{
		private ERFIDCompareType mCompareType;
		private int mIdWorker;
		private int mMaxOver = 20;
		/// <summary>
		/// Serialized under the key grace_period.
		/// </summary>
		private int mMeasCnt = 2;

		public StdAlarmSpeedOverLimit() : base(EStandardAlarms.aOverSpeed) { }

		public override string ParamsToString()
		{
			return string.Format(LC.Localizer["AlarmMod.FormatSpeedOverLimit"], mMaxOver, mMeasCnt);
		}

		public int MaxOver { get { return mMaxOver; } set { mMaxOver = value; } }
		public ERFIDCompareType CompareType { get { return mCompareType; } set { mCompareType = value; } }
		public int IdWorker { get { return mIdWorker; } set { mIdWorker = value; } }
		public int MeasCnt { get { return mMeasCnt; } set { mMeasCnt = value; } }

		public override string ParamsToXml()
		{
			XmlDocument doc = new XmlDocument();
			XmlNode rootNode = doc.CreateNode(XmlNodeType.Element, "Params", null);
			StoreBaseOptions(rootNode);
			CreateNode(rootNode, "max_over", mMaxOver.ToString(), EAlarmParamType.Int);
			CreateNode(rootNode, "grace_period", mMeasCnt.ToString(), EAlarmParamType.Int);
			CreateNode(rootNode, "compare_type", ((int)mCompareType).ToString("D"), EAlarmParamType.Int);
			CreateNode(rootNode, "id_worker", mIdWorker.ToString(), EAlarmParamType.Int);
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
				// Keys are matched exactly. Unknown keys are skipped and missing ones keep the
				// current values, so a document without max_over leaves 20 in place on a fresh
				// instance.
				if (node.Attributes["Key"].Value == "max_over")
					mMaxOver = Convert.ToInt32(node.Attributes["Value"].Value);
				else
				if (node.Attributes["Key"].Value == "grace_period")
					mMeasCnt = Convert.ToInt32(node.Attributes["Value"].Value);
				else
				if (node.Attributes["Key"].Value == "compare_type")
					mCompareType = (ERFIDCompareType)(byte)Convert.ToInt32(node.Attributes["Value"].Value);
				else
				if (node.Attributes["Key"].Value == "id_worker")
					mIdWorker = Convert.ToInt32(node.Attributes["Value"].Value);
			}

			return true;
		}

		public override void Copy(Alarms src)
		{
			base.Copy(src);
			// src must be a StdAlarmSpeedOverLimit; any other type leaves sal null and the next
			// line throws.
			StdAlarmSpeedOverLimit sal = src as StdAlarmSpeedOverLimit;
			mMaxOver = sal.MaxOver;
			mIdWorker = sal.IdWorker;
			mCompareType = sal.CompareType;
			mMeasCnt = sal.MeasCnt;
		}

		public override string TimeOptionsToString()
		{
			return "";
		}
	}
}
