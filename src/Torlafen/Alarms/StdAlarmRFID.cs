/*
 * Holds the settings of an RFID alarm: a comparison mode and a worker id. ParamsToXml and
 * ParamsFromXml move them to and from a Params element whose Param children carry Key and Value
 * attributes. ParamsToString turns them into localized text, using the workers cache for the name,
 * and Copy takes them from another instance of the same type.
 */
using System;
using System.Xml;
using System.Windows.Forms;

using DevComponents.DotNetBar;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.DataTypes;


namespace Torlafen.Alarms
{
	public class StdAlarmRFID : StandardAlarm
	{
		private ERFIDCompareType mCompareType;
		private int mIdWorker;

		public StdAlarmRFID() : base(EStandardAlarms.aRfid) { }

		public override string ParamsToString()
		{
			return string.Format(LC.Localizer["AlarmMod.FormatRFID"], GetCompareName(mCompareType), GetWorkerName(mIdWorker));
		}

		private string GetWorkerName(int idWorker)
		{
			// Returns empty text when no worker is set (id 0), when the cache is missing or of
			// another type, or when the id is not in it; only a cache hit gives the worker's text.
			if (idWorker == 0) return "";
			WorkersCache wc = AGS.CacheMgr.GetCache(DataTypes.CardFiles.Worker,FentaTo.CacheRefreshType.EnsureComplete) as WorkersCache;
			if (wc == null) return "";
			WorkerCacheObj o = wc.TryGetItem(idWorker);
			if (o == null) return "";
			else
			return o.ToString();
		}

		private string GetCompareName(ERFIDCompareType cType)
		{
			switch (cType)
			{
				case ERFIDCompareType.AnyWorker: return LC.Localizer["AlarmMod.LabelAnyWorker"];
				case ERFIDCompareType.NoWorker: return LC.Localizer["AlarmMod.LabelNoWorker"];
				case ERFIDCompareType.CurrentWorker: return LC.Localizer["AlarmMod.LabelCurrentWorker"];
				case ERFIDCompareType.OtherWorker: return LC.Localizer["AlarmMod.LabelOtherWorker"];
				// Unlisted compare values display as empty text instead of failing.
				default: return "";
			}
		}

		public ERFIDCompareType CompareType { get { return mCompareType; } set { mCompareType = value; } }
		public int IdWorker { get { return mIdWorker; } set { mIdWorker = value; } }


		public override string ParamsToXml()
		{
			XmlDocument doc = new XmlDocument();
			XmlNode rootNode = doc.CreateNode(XmlNodeType.Element, "Params", null);
			StoreBaseOptions(rootNode);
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
				// The parsed number is narrowed to byte before the enum cast, so only its low
				// eight bits are kept. Unknown keys are skipped, and absent keys leave the current
				// fields as they are.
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
			// src must be a StdAlarmRFID; with any other type sal is null and the next line
			// throws.
			StdAlarmRFID sal = src as StdAlarmRFID;
			mIdWorker = sal.IdWorker;
			mCompareType = sal.CompareType;
		}
	}

}
