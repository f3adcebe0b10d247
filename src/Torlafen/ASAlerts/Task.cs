/*
 * Holds one scheduled task event of a measured object as MeasureObject uses it. GetTask creates it
 * by IdTaskEvent, and CreateMessages reads its reminder time, recipients and delivery flags and
 * then sets RemindGenerated. ClearTasks drops it by StopTime and State.
 */
using Torlafen.DataService;
using System;
using Torlafen.DataTypes;

namespace Torlafen.ASAlerts
{
    internal class Task
    {
        private int mIdTaskEvent = 0;
        private int mIdOwner = 0;
        private int mIdUser = 0;
        private int mIdParameter = 0;

        /// <summary>
        /// Stays null until set; while null, CreateMessages skips the task entirely.
        /// </summary>
        private string mUserEmail = null;
        /// <summary>
        /// Exposed as UserPhone; read only when MsgType includes SMS.
        /// </summary>
        private string mMobile = null;
        private string mUserName = null;
        private string mName = null;

        /// <summary>
        /// Copied into the reminder's Start.
        /// </summary>
        private DateTime mExpireTime = DateTime.MinValue;
        /// <summary>
        /// Null means no stop time, so ClearTasks removes the task only on State.
        /// </summary>
        private DateTime? mStopTime = null;
        /// <summary>
        /// Null means CreateMessages does not wait on time for this task; a set value must be UTC.
        /// </summary>
        private DateTime? mRemindTime = null;
        /// <summary>
        /// Starts at the TaskDBHelper constant; ClearTasks removes any task whose State is not
        /// STARTED.
        /// </summary>
        private ETaskEventState mState = TaskDBHelper.LATEST_SHEDULE_TASK_STATE;
        /// <summary>
        /// Flag set of EMAIL and SMS; NONE still yields a reminder, but with no recipients.
        /// </summary>
        private TaskMessageTypes mMsgType = TaskMessageTypes.NONE;
        /// <summary>
        /// Once true, CreateMessages skips the task, so a reminder goes out at most once per Task
        /// instance.
        /// </summary>
        private bool mRemindGenerated = false;
        private bool mAlertGenerated = false;
        private int mIdTaskType = 0;
        private bool mMarker = false;

        public Task()
        {

        }

        #region property
        public int IdTaskEvent
        {
            get { return mIdTaskEvent; }
            set { mIdTaskEvent = value; }
        }

        public int IdOwner
        {
            get { return mIdOwner; }
            set { mIdOwner = value; }
        }

        public int IdUser
        {
            get { return mIdUser; }
            set { mIdUser = value; }
        }

        public int IdParameter
        {
            get { return mIdParameter; }
            set { mIdParameter = value; }
        }

        public string UserEmail
        {
            get { return mUserEmail; }
            set { mUserEmail = value; }
        }

        public string UserPhone
        {
            get { return mMobile; }
            set { mMobile = value; }
        }


        public string UserName
        {
            get { return mUserName; }
            set { mUserName = value; }
        }
        public string Name
        {
            get { return mName; }
            set { mName = value; }
        }

        public DateTime ExpireTime
        {
            get { return mExpireTime; }
            set { mExpireTime = value; }
        }
        public DateTime? StopTime
        {
            get { return mStopTime; }
            set { mStopTime = value; }
        }
        public DateTime? RemindTime
        {
            get { return mRemindTime; }
            set { mRemindTime = value; }
        }

        public ETaskEventState State
        {
            get { return mState; }
            set { mState = value; }
        }

        public TaskMessageTypes MsgType
        {
            get { return mMsgType; }
            set { mMsgType = value; }
        }
        public bool RemindGenerated
        {
            get { return mRemindGenerated; }
            set { mRemindGenerated = value; }
        }

        /// <summary>Set once the Time alert of this task was raised (FromSheduleParams).</summary>
        public bool AlertGenerated
        {
            get { return mAlertGenerated; }
            set { mAlertGenerated = value; }
        }

        public int IdTaskType
        {
            get { return mIdTaskType; }
            set { mIdTaskType = value; }
        }

        public bool Marker
        {
            get { return mMarker; }
            set { mMarker = value; }
        }
        #endregion
    }
}
