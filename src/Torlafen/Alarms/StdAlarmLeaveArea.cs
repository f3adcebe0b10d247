/*
 * Holds the settings of an area-leave alarm: one area id and a measurement count. It has no tag
 * option and needs a real area, because CheckData rejects ids of 0 or below with an error box.
 * ParamsToString names the area through the area cache. The XML methods store and restore area_id
 * and meas_cnt after the base options.
 */
using System;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using System.Xml.Serialization;
using System.Xml;
using System.Windows.Forms;

namespace Torlafen.Alarms
{
    public class StdAlarmLeaveArea : StandardAlarm
    {
        int mIdArea = 0;
        int mMeasCnt = 1;

        public StdAlarmLeaveArea()
            : base(EStandardAlarms.LeaveArea)
        {

        }

        public override string ParamsToString()
        {
            return string.Format(LangTools.LC.Localizer["AlarmMod.FormatLeaveArea"],
                AreaName(mIdArea));
        }

        public int IdArea
        {
            get { return mIdArea; }
            set { mIdArea = value; }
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
                        else if (node.Attributes["Key"].Value == "meas_cnt")
                            mMeasCnt = Convert.ToInt32(node.Attributes["Value"].Value);
                    }
                }
            }
            return true;
        }

        public override bool CheckData()
        {
            // An id of 0 or below means no area has been chosen. The user is shown an error, and
            // false is returned.
            if (mIdArea <= 0)
            {
                TorlafenMessageBox.Show(LangTools.LC.Localizer["AlarmMod.ErrNoAreaSelected"],
                    LangTools.LC.Localizer["Messages.Error"],
                    MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            return true;
        }

        public override void Copy(Alarms src)
        {
            base.Copy(src);
            // src must be a StdAlarmLeaveArea, because the cast result is used directly.
            StdAlarmLeaveArea curr = src as StdAlarmLeaveArea;
            mIdArea = curr.IdArea;
            mMeasCnt = curr.MeasCnt;
        }

        private string AreaName(int idArea)
        {
            // Only an id of 0 returns an empty name at once. A negative id still goes to the cache
            // lookup, and a missing cache or an unknown id also returns an empty string.
            if (idArea == 0)
                return "";
            AreaCache tbl = AGS.CacheMgr.GetCache(DataTypes.CardFiles.Area,
               FentaTo.CacheRefreshType.ByTimer) as AreaCache;
            if (tbl == null)
                return "";
            AreaObj obj = tbl.TryGetItem(idArea);
            if (obj == null)
                return "";
            else
                return obj.Name;
        }
    }
}
