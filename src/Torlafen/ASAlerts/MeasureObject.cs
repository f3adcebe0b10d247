/*
 * Holds the alerting setup of one measured object: its parameters, alert definitions, recipients,
 * notifications and scheduled tasks. It turns incoming messages and the clock into alerts,
 * notifications and reminder messages. CreateAlert passes a message to each alert definition and
 * stamps the object's id and names on each alert produced. CreateNontification hands out fired
 * notifications and removes them from the list, and CreateMessages builds one reminder per due
 * task. The lists are filled through get-or-create lookups and the exposed list properties, and
 * pruned by mark-and-remove pairs that drop entries still flagged when Remove* runs.
 */
using System;
using System.Collections.Generic;
using Torlafen.DataService;
using Torlafen.DataTypes;
using Torlafen.SrvTools;
using Torlafen.SMS;


namespace Torlafen.ASAlerts
{
    internal class MeasureObject
    {
        int mIdMO = 0;
        int mIdOwner = 0;
        int mIdDevice = 0;
        string mMOName = "";
        string mOwnerName = "";
        string mMOGlobalId = "";
        string mDeviceNo = "";


        List<Parameter> mParameters = new List<Parameter>();
        List<AlertDefinition> mAlertsDef = new List<AlertDefinition>();
        List<AlertRecipient> mRecipients = new List<AlertRecipient>();
        List<Notification> mNotifications = new List<Notification>();
        List<Task> mTasks = new List<Task>();
        List<ParamSubtype> mSubtypes = new List<ParamSubtype>();



        short mMaxSpeed = 0;

        int mIdleEngineSpeed = 0;
        int mMaxEngineSpeed = 0;
        EFuelCalc mCalcType = default(EFuelCalc);
        float mExcessLimit = 0.0f;

        Dictionary<int, int> mLastDistanceAlerts = new Dictionary<int, int>();
        Dictionary<int, int> mLastWorkTimeAlerts = new Dictionary<int, int>();

        public MeasureObject()
        {

        }

        /// <summary>
        /// Returns null when there are no definitions, but an empty list when definitions exist and
        /// none match, so callers must handle both.
        /// </summary>
        public List<Alert> CreateAlert(AlertMessage msg)
        {

            if (
                mAlertsDef.Count == 0
                )
                return null;


            List<Alert> res = new List<Alert>();


            foreach (AlertDefinition ad in mAlertsDef)
            {
                Alert a = ad.CreateAlert(msg);

                if (a != null)
                {
                    // AlertDefinition.CreateAlert always sets State to New, so every alert from it
                    // gets this object's id and names here.
                    if (a.State == AlertFlag.New)
                        SetData(a);

                    res.Add(a);
                }
            }

            return res;
        }


        /// <summary>
        /// Returns null with no tasks, otherwise a possibly empty list; RemindGenerated is checked
        /// first and set after the message is built, so each task reminds at most once.
        /// </summary>
        public List<SheduleMessage> CreateMessages()
        {
            if (
                mTasks.Count == 0
                )
                return null;

            // RemindTime is compared against this UTC instant, so it must be stored as UTC to fire
            // on time.
            DateTime now = DateTime.Now.ToUniversalTime();
            List<SheduleMessage> lst = new List<SheduleMessage>();




            foreach (Task tsk in mTasks)
            {
                if (tsk.RemindGenerated)
                    continue;

                // A null RemindTime makes this lifted comparison false, so such a task is not held
                // back by time.
                if (tsk.RemindTime > now)
                    continue;

                // A null email skips the task even for SMS-only delivery; an empty email passes
                // here but adds no email recipient below.
                if (tsk.UserEmail == null)
                    continue;

                SheduleMessage msg = new SheduleMessage();
                msg.Name = tsk.Name;
                msg.MOName = mMOName;
                msg.OwnerName = mOwnerName;
                msg.Start = tsk.ExpireTime;

                // MsgType is a flag set: EMAIL and SMS may both be on, giving both recipients;
                // with neither, the message is still produced with no recipients.
                if ((tsk.MsgType & TaskMessageTypes.EMAIL) == TaskMessageTypes.EMAIL)
                {
                    if (!string.IsNullOrEmpty(tsk.UserEmail))
                        msg.EmailRecipients.Add(tsk.UserEmail);
                }
                if ((tsk.MsgType & TaskMessageTypes.SMS) == TaskMessageTypes.SMS)
                {
                    if (!string.IsNullOrEmpty(tsk.UserPhone))
                        msg.PhoneRecipients.Add(tsk.UserPhone);
                }


                // Details names the task's responsible user.
                msg.Details = string.Format("Osoba odpowiedzialna: {0}\r\n", tsk.UserName);

                lst.Add(msg);
                tsk.RemindGenerated = true;
            }




            return lst;
        }

        /// <summary>
        /// Only MOParams messages are checked, and they are cast to MeasureParamsMessage below.
        /// </summary>
        public List<Notification> CreateNontification(AlertMessage msg)
        {
            if (msg.Type != AlertMessageTypes.MOParams)
                return null;

            if (mNotifications.Count == 0)
                return null;

            List<Notification> lst = new List<Notification>();



            for (int i = 0; i < mNotifications.Count; i++)
            {
                Notification n = mNotifications[i];

                // A notification whose ProcessMsg result is anything but Off is handed out and
                // removed; i-- keeps the index on the element that shifted into slot i. Example:
                // removing at i=2 from four items moves item 3 to slot 2, which the next pass
                // reads.
                if (n.ProcessMsg((MeasureParamsMessage)msg) != NoticeState.Off)
                {
                    n.Vehicle = mMOName;
                    lst.Add(n);
                    mNotifications.RemoveAt(i);
                    i--;
                }
            }

            return lst;
        }



        private void SetData(Alert a)
        {
            a.IdMeasureObject = mIdMO;
            a.MOName = mMOName;
            a.OwnerName = mOwnerName;
        }

        /// <summary>
        /// Get-or-create: an unknown id adds a new Notification with that id to the list, so this
        /// never returns null.
        /// </summary>
        public Notification GetNotification(int idNotifi)
        {
            foreach (Notification n in mNotifications)
            {
                if (n.ID == idNotifi)
                    return n;
            }

            Notification ntf = new Notification();
            ntf.ID = idNotifi;

            mNotifications.Add(ntf);
            return ntf;
        }

        /// <summary>
        /// Unlike GetNotification and GetTask, returns null for an unknown id and adds nothing.
        /// </summary>
        public AlertDefinition GetAlertDefinition(int idAlertDef)
        {
            foreach (AlertDefinition ad in mAlertsDef)
            {
                if (ad.IdAlarmDef == idAlertDef)
                    return ad;
            }

            return null;
        }

        public void MarkAlerts()
        {
            foreach (AlertDefinition ad in mAlertsDef)
                ad.Marker = true;
        }
        /// <summary>
        /// Walks by index with i-- after each RemoveAt so no entry is skipped; right after
        /// MarkAlerts, with no marker cleared in between, this empties the list.
        /// </summary>
        public void RemoveAlerts()
        {
            for (int i = 0; i < mAlertsDef.Count; i++)
            {
                AlertDefinition ad = mAlertsDef[i];
                if (ad.Marker == true)
                {
                    mAlertsDef.RemoveAt(i);
                    i--;
                }
            }
        }
        public void MarkNotifications()
        {
            foreach (Notification n in mNotifications)
                n.Marker = true;
        }
        /// <summary>
        /// Same index walk as RemoveAlerts, applied to notifications.
        /// </summary>
        public void RemoveNotifications()
        {
            for (int i = 0; i < mNotifications.Count; i++)
            {
                Notification n = mNotifications[i];
                if (n.Marker == true)
                {
                    mNotifications.RemoveAt(i);
                    i--;
                }
            }
        }
        /// <summary>
        /// Removes only the first notification with that id, then stops.
        /// </summary>
        public void DelNotice(int idNotifi)
        {
            for (int i = 0; i < mNotifications.Count; i++)
            {
                Notification n = mNotifications[i];
                if (n.ID == idNotifi)
                {
                    mNotifications.RemoveAt(i);
                    return;
                }
            }

        }

        /// <summary>
        /// True as soon as any value in list matches a known parameter on both IdParameter and
        /// type; an empty list or no parameters gives false.
        /// </summary>
        public bool HaveParameter(List<ParamValueBase> list)
        {
            foreach (ParamValueBase pm in list)
            {
                foreach (Parameter p in mParameters)
                {
                    if (
                        (p.IdParameter == pm.IdParameter)
                        && (p.ParamType == pm.Type)
                        )
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Get-or-create by IdTaskEvent, like GetNotification, so this never returns null.
        /// </summary>
        public Task GetTask(int idTask)
        {
            foreach (Task tsk in mTasks)
            {
                if (tsk.IdTaskEvent == idTask)
                    return tsk;
            }

            Task ct = new Task();
            ct.IdTaskEvent = idTask;

            mTasks.Add(ct);
            return ct;
        }

        /// <summary>
        /// Drops tasks whose StopTime has passed in UTC and every task not in STARTED state; a null
        /// StopTime alone never removes a task.
        /// </summary>
        public void ClearTasks()
        {
            DateTime utcNow = DateTime.Now.ToUniversalTime();

            for (int i = 0; i < mTasks.Count; i++)
            {
                if (
                    (mTasks[i].StopTime.HasValue && (mTasks[i].StopTime.Value < utcNow))
                    || (mTasks[i].State != ETaskEventState.STARTED)
                    )
                {
                    mTasks.RemoveAt(i);
                    i--;
                }
            }
        }

        /// <summary>
        /// Returns the id of the first parameter of that type, or 0 when none has it, so callers
        /// read 0 as absent.
        /// </summary>
        public int GetParameterId(ParamTypes type)
        {
            foreach (Parameter par in mParameters)
            {
                if (par.ParamType == type)
                    return par.IdParameter;
            }

            return 0;
        }

        #region Properties
        public int IdMO
        {
            get { return mIdMO; }
            set { mIdMO = value; }
        }

        public int IdOwner
        {
            get { return mIdOwner; }
            set { mIdOwner = value; }
        }
        public int IdDevice
        {
            get { return mIdDevice; }
            set { mIdDevice = value; }
        }


        public string Name
        {
            get { return mMOName; }
            set { mMOName = value; }
        }

        public string OwnerName
        {
            get { return mOwnerName; }
            set { mOwnerName = value; }
        }

        public string GlobalId
        {
            get { return mMOGlobalId; }
            set { mMOGlobalId = value; }
        }
        public string DeviceNo
        {
            get { return mDeviceNo; }
            set { mDeviceNo = value; }
        }



        public short MaxSpeed
        {
            get { return mMaxSpeed; }
            set { mMaxSpeed = value; }
        }

        public int IdleEngineSpeed
        {
            get { return mIdleEngineSpeed; }
            set { mIdleEngineSpeed = value; }
        }
        public int MaxEngineSpeed
        {
            get { return mMaxEngineSpeed; }
            set { mMaxEngineSpeed = value; }
        }

        public EFuelCalc CalcType
        {
            get { return mCalcType; }
            set { mCalcType = value; }
        }

        public float ExcessLimit
        {
            get { return mExcessLimit; }
            set { mExcessLimit = value; }
        }

        public List<Parameter> Parameters
        {
            get { return mParameters; }
        }

        public List<AlertDefinition> AlertsDef
        {
            get { return mAlertsDef; }
        }

        public List<AlertRecipient> Recipients
        {
            get { return mRecipients; }
        }

        public List<Task> Tasks
        {
            get { return mTasks; }
        }

        public Dictionary<int, int> LastDistanceAlerts
        {
            get { return mLastDistanceAlerts; }
        }

        public Dictionary<int, int> LastWorkTimeAlerts
        {
            get { return mLastWorkTimeAlerts; }
        }

        public List<Notification> Notifications
        {
            get { return mNotifications; }
        }

        public List<ParamSubtype> Subtypes
        {
            get { return mSubtypes; }
        }
        #endregion
    }
}
