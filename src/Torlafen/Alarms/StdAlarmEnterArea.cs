/*
 * Holds the settings of an area-entry alarm, which targets either a single area or an area tag,
 * plus a measurement count. ParamsToString turns the ids into names through the area or area-tag
 * cache. ParamsToXml and ParamsFromXml store and restore area_id, area_tag_id and meas_cnt after
 * the base options. CheckData accepts every combination, so an id of 0 counts as a valid choice
 * here.
 */
using System;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using System.Xml.Serialization;
using System.Xml;
using System.Windows.Forms;

namespace Torlafen.Alarms
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    public class StdAlarmEnterArea : StandardAlarm
    {
        int mIdArea = 0;
        int mIdAreaTag = 0;
        int mMeasCnt = 1;

        public StdAlarmEnterArea()
            : base(EStandardAlarms.EnterArea)
        {

        }

        public override string ParamsToString()
        {
            // The tag template is used only when no area is set and a tag is. For example, area 0
            // with tag 5 shows the tag name, and area 3 with tag 5 shows the name of area 3. With
            // both ids at 0, the area template is shown with the all-records text.
            if ((mIdArea == 0) && (mIdAreaTag != 0))
                return string.Format(LangTools.LC.Localizer["AlarmMod.FormatEnterAreaTag"],
                    AreaTagName(mIdAreaTag));
            else
                return string.Format(LangTools.LC.Localizer["AlarmMod.FormatEnterArea"],
                    AreaName(mIdArea));
        }

        public int IdArea
        {
            get { return mIdArea; }
            set { mIdArea = value; }
        }

        public int IdAreaTag
        {
            get { return mIdAreaTag; }
            set { mIdAreaTag = value; }
        }

        public int MeasCnt
        {
            get { return mMeasCnt; }
            set { mMeasCnt = value; }
        }

        public override string ParamsToXml()
        {
            XmlDocument doc = new XmlDocument();
            XmlNode root = doc.CreateNode(XmlNodeType.Element, "Params", null);
            StoreBaseOptions(root);

            CreateNode(root, "area_id", mIdArea.ToString(), EAlarmParamType.Int);
            CreateNode(root, "area_tag_id", mIdAreaTag.ToString(), EAlarmParamType.Int);
            CreateNode(root, "meas_cnt", mMeasCnt.ToString(), EAlarmParamType.Int);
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
                        if (node.Attributes["Key"].Value == "area_id")
                            IdArea = Convert.ToInt32(node.Attributes["Value"].Value);
                        else if (node.Attributes["Key"].Value == "area_tag_id")
                            IdAreaTag = Convert.ToInt32(node.Attributes["Value"].Value);
                        else if (node.Attributes["Key"].Value == "meas_cnt")
                            mMeasCnt = Convert.ToInt32(node.Attributes["Value"].Value);
                    }
                }
            }
            return true;
        }

        public override bool CheckData()
        {
            return true;
        }

        public override void Copy(Alarms src)
        {
            base.Copy(src);
            // src must be a StdAlarmEnterArea, because the cast result is used directly.
            StdAlarmEnterArea curr = src as StdAlarmEnterArea;
            mIdAreaTag = curr.IdAreaTag;
            mIdArea = curr.IdArea;
            mMeasCnt = curr.MeasCnt;
        }

        /// <summary>
        /// An id of 0 or below means all areas and returns the localized all-records text. Any
        /// other id is looked up in the area cache, and a missing cache or an unknown id returns an
        /// empty string.
        /// </summary>
        private string AreaName(int idArea)
        {
            if (idArea <= 0)
                return LangTools.LC.Localizer["Common.AllRecords"];
            AreaCache tbl = AGS.CacheMgr.GetCache(CardFiles.Area,
               FentaTo.CacheRefreshType.ByTimer) as AreaCache;
            if (tbl == null)
                return "";
            AreaObj obj = tbl.TryGetItem(idArea);
            if (obj == null)
                return "";
            else
                return obj.Name;
        }

        /// <summary>
        /// Area tags use the same lookup: an id of 0 or below returns the all-records text. A
        /// missing cache or an unknown tag id returns an empty string.
        /// </summary>
        private string AreaTagName(int idAreaTag)
        {
            if (idAreaTag <= 0)
                return LangTools.LC.Localizer["Common.AllRecords"];
            AreaTagsCache tbl = AGS.CacheMgr.GetCache(CardFiles.AreaTags,
               FentaTo.CacheRefreshType.ByTimer) as AreaTagsCache;
            if (tbl == null)
                return "";
            AreaTagsObj obj = tbl.TryGetItem(idAreaTag);
            if (obj == null)
                return "";
            else
                return obj.Name;
        }

    }
}
