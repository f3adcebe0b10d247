/*
 * Raises an alert for the first task in a shared list whose expiry time, moved earlier by
 * inform_before seconds, has passed in UTC and which has not yet alerted. SetParams reads
 * task_type_id, which limits the search to one task type when non-zero, and inform_before, which
 * is stored negated so that adding it moves the expiry earlier. Check runs only on Time messages,
 * marks the chosen task's AlertGenerated flag so it fires once, and exposes it through the Task
 * property.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Torlafen.ASAlerts
{
    class FromSheduleParams : AlertParams
    {
        private int mAlarmBefore = 0;       
        private int mIdTaskType = 0;

        private List<Task> mTasks = null;
        private Task mTask = null;

        public FromSheduleParams(List<Task> tasks)
        {
            mTasks = tasks;
        }

        public override bool Check(AlertMessage msg)
        {
            if (msg.Type != AlertMessageTypes.Time)
                return false;
        
            if (mTasks == null)
                return false;
       
            if (mIdTaskType == 0)
            {
                foreach (Task tsk in mTasks)
                {
                    // Example: expiry 12:00 UTC with inform_before 600 gives -600, so the task is
                    // due from 11:50 UTC onward.
                    if (tsk.ExpireTime.AddSeconds(mAlarmBefore) >
                        DateTime.Now.ToUniversalTime())
                        continue;

                    if (tsk.AlertGenerated)
                        continue;

                    mAlertStart = tsk.ExpireTime.AddSeconds(mAlarmBefore);
                    mTask = tsk;
                    // The flag is set on the shared task object, so later checks skip it. Only one
                    // task is returned per call, and further due tasks wait for later Time
                    // messages.
                    tsk.AlertGenerated = true;
                    return true;
                }
            }
            else
            {
                foreach (Task tsk in mTasks)
                {
                    if (tsk.IdTaskType != mIdTaskType)
                        continue;

                    if (tsk.ExpireTime.AddSeconds(mAlarmBefore) >
                        DateTime.Now.ToUniversalTime())
                        continue;

                    if (tsk.AlertGenerated)
                        continue;

                    mAlertStart = tsk.ExpireTime.AddSeconds(mAlarmBefore);
                    mTask = tsk;
                    tsk.AlertGenerated = true;
                    return true;
                }
            }

            return false;
        }

        public override void SetParams(String par)
        {
            base.SetParams(par);

            // The task type is reset on each call, so omitting task_type_id means all types.
            // mAlarmBefore keeps its previous value when inform_before is omitted.
            mIdTaskType = 0;

            XmlDocument dom = new XmlDocument();
            dom.XmlResolver = null;
            dom.LoadXml(par);
            XmlNode root = dom["Params"];

            foreach (XmlNode Param in root.ChildNodes)
            {
                if ((Param.Name != "Param") || (Param.Attributes["Key"] == null))
                    continue;

                if (Param.Attributes["Key"].Value == "task_type_id")
                {
                    mIdTaskType = Convert.ToInt32(Param.Attributes["Value"].Value);
                }
                else if (Param.Attributes["Key"].Value == "inform_before")
                {
                    mAlarmBefore = Convert.ToInt32(Param.Attributes["Value"].Value);
                    mAlarmBefore *= -1;
                }
            }
        }

        public Task Task
        {
            get
            {
                return mTask;
            }
        }

    }
}
