/*
 * Holds the settings of a region change alarm: whether entering or leaving triggers it, the
 * region's type and name, a measurement count, and a worker comparison mode with a worker id. The
 * fields move through ParamsToXml and ParamsFromXml as Key/Value Param nodes under a Params root,
 * and through Copy from another instance. ParamsToString turns them into display text but uses
 * only the direction, the region type and the name.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using Torlafen.LangTools;
using Torlafen.DataTypes;

namespace Torlafen.Alarms
{
	public class StdAlarmRegionChange : StandardAlarm
	{
		private ERFIDCompareType mCompareType;
		private int mIdWorker;
		private ERegionType mRegionType;
		private string mRegionName;
		private bool mEnter;
		/// <summary>
		/// Defaults to 2 and is serialized under the key grace_period, not under its own name.
		/// </summary>
		private int mMeasCnt = 2;

		public StdAlarmRegionChange() : base(EStandardAlarms.aRegionChange) { }

		public override string ParamsToString()
		{
			// Joins the direction label, the region type label, " - " and the name, so an entry
			// alarm on a city yields the enter label, the city label, then " - " and the name. The
			// result is passed to string.Format with no arguments.
			return string.Format((IsEnter ? LC.Localizer["AlarmMod.RegionEnter"] : LC.Localizer["AlarmMod.RegionLeave"]) + GetRegionName(mRegionType) + " - " + mRegionName);
		}

		private string GetRegionName(ERegionType rType)
		{
			switch (rType)
			{
				case ERegionType.Area: return LC.Localizer["Common.District"];
				case ERegionType.City: return LC.Localizer["Common.City"];
				case ERegionType.Community: return LC.Localizer["Common.Commune"];
				case ERegionType.Country: return LC.Localizer["Common.Country"];
				case ERegionType.County: return LC.Localizer["Common.County"];
				default: return "";
			}
		}

		public ERFIDCompareType CompareType { get { return mCompareType; } set { mCompareType = value; } }
		public int IdWorker { get { return mIdWorker; } set { mIdWorker = value; } }
		public ERegionType RegionType { get { return mRegionType; } set { mRegionType = value; } }
		/// <summary>
		/// IsEnter and Enter both read and write the same mEnter field.
		/// </summary>
		public bool IsEnter { get { return mEnter; } set { mEnter = value; } }
		public string RegionName { get { return mRegionName; } set { mRegionName = value; } }
		public int MeasCnt { get { return mMeasCnt; } set { mMeasCnt = value; } }
		public bool Enter { get { return mEnter; } set { mEnter = value; } }

		public override string ParamsToXml()
		{
			XmlDocument doc = new XmlDocument();
			XmlNode rootNode = doc.CreateNode(XmlNodeType.Element, "Params", null);
			StoreBaseOptions(rootNode);
			CreateNode(rootNode, "region_name", mRegionName, EAlarmParamType.Text);
			CreateNode(rootNode, "region_type", ((int)mRegionType).ToString("D"), EAlarmParamType.Int);
			CreateNode(rootNode, "grace_period", mMeasCnt.ToString(), EAlarmParamType.Int);
			CreateNode(rootNode, "compare_type", ((int)mCompareType).ToString("D"), EAlarmParamType.Int);
			CreateNode(rootNode, "id_worker", mIdWorker.ToString(), EAlarmParamType.Int);
			// bool.ToString writes True or False, which Convert.ToBoolean accepts when the value
			// is read back.
			CreateNode(rootNode, "enter", mEnter.ToString(), EAlarmParamType.Bit);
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
				if (node.Attributes["Key"].Value == "region_name")
					mRegionName = node.Attributes["Value"].Value;
				else
				if (node.Attributes["Key"].Value == "region_type")
					mRegionType = (ERegionType)Convert.ToInt32(node.Attributes["Value"].Value);
				else
				if (node.Attributes["Key"].Value == "grace_period")
					mMeasCnt = Convert.ToInt32(node.Attributes["Value"].Value);
				else
				if (node.Attributes["Key"].Value == "compare_type")
					mCompareType = (ERFIDCompareType)(byte)Convert.ToInt32(node.Attributes["Value"].Value);
				else
				if (node.Attributes["Key"].Value == "id_worker")
					mIdWorker = Convert.ToInt32(node.Attributes["Value"].Value);
				else
				if (node.Attributes["Key"].Value == "enter")
					mEnter = Convert.ToBoolean(node.Attributes["Value"].Value);
			}

			return true;
		}

		public override void Copy(Alarms src)
		{
			base.Copy(src);
			// src must be a StdAlarmRegionChange; otherwise sal is null and the first field read
			// throws.
			StdAlarmRegionChange sal = src as StdAlarmRegionChange;
			mRegionName = sal.RegionName;
			mRegionType = sal.RegionType;
			mIdWorker = sal.IdWorker;
			mCompareType = sal.CompareType;
			mMeasCnt = sal.MeasCnt;
			mEnter = sal.Enter;
		}

		public override string TimeOptionsToString()
		{
			return "";
		}
	}
}
