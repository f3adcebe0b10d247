/*
 * Holds the settings of an alarm driven by scheduled tasks: the task type to watch, where 0 means
 * all types, and how many days ahead to inform. The day count is kept in days in memory but
 * written to XML in seconds. ParamsFromXml converts it back, so both methods must use the same
 * 86400 factor. ParamsToString shows the day count together with the task type name taken from the
 * task-type cache.
 */
using System;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using System.Xml.Serialization;
using System.Xml;
using System.Windows.Forms;

namespace Torlafen.Alarms
{
    public class StdAlarmFromSchedule : StandardAlarm
    {
        int mTaskType = 0;
        int mInformBefore = 1; // в днях

        public StdAlarmFromSchedule()
            : base(EStandardAlarms.EventSchedule)
        {

        }

        public int InformBefore
        {
            get { return mInformBefore; }
            set { mInformBefore = value; }
        }

        public int TaskType
        {
            get { return mTaskType; }
            set { mTaskType = value; }
        }

        public override string ParamsToString()
        {
            return string.Format(LangTools.LC.Localizer["AlarmMod.FormatScheduleAlarm"],
                InformBefore, TaskName(TaskType));
        }

        public override string TimeOptionsToString()
        {
            return "";
        }

        public override void Copy(Alarms src)
        {
            base.Copy(src);
            // src must be a StdAlarmFromSchedule, because the cast result is used directly.
            StdAlarmFromSchedule curr = src as StdAlarmFromSchedule;
            mTaskType = curr.TaskType;
            mInformBefore = curr.InformBefore;
        }

        /// <summary>
        /// Type 0 returns the localized all text. Any other type is looked up in the task-type
        /// cache, and a missing cache or an unknown id returns an empty string.
        /// </summary>
        private string TaskName(int taskType)
        {
            if (taskType == 0)
                return LangTools.LC.Localizer["Common.All"];
            TaskTypeCache tbl = AGS.CacheMgr.GetCache(DataTypes.CardFiles.TaskType,
               FentaTo.CacheRefreshType.ByTimer) as TaskTypeCache;
            if (tbl == null)
                return "";
            TaskTypeObj obj = tbl.TryGetItem((int)taskType);
            if (obj == null)
                return "";
            else
                return obj.Name;
        }

        public override string ParamsToXml()
        {
            XmlDocument doc = new XmlDocument();
            XmlNode root = doc.CreateNode(XmlNodeType.Element, "Params", null);
            StoreBaseOptions(root);

            // Days are turned into seconds, so 3 days is written as 259200. The product must fit
            // in an int, which limits the stored value to 24855 days.
            CreateNode(root, "inform_before", (mInformBefore * 86400).ToString(),
                EAlarmParamType.Int);
            CreateNode(root, "task_type_id", mTaskType.ToString(),
                EAlarmParamType.Int);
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
                        if (node.Attributes["Key"].Value == "inform_before")
                        {
                            // The value is divided as an integer, so fractions are dropped. A
                            // stored 90000 comes back as 1 day, and anything below 86400 comes
                            // back as 0.
                            mInformBefore = Convert.ToInt32(node.Attributes["Value"].Value);
                            mInformBefore /= 86400; // из секунд переводим в дни
                        }
                        if (node.Attributes["Key"].Value == "task_type_id")
                            mTaskType = Convert.ToInt32(node.Attributes["Value"].Value);
                    }
                }
            }
            return true;
        }

    }
}
