/*
 * Holds task data: TaskEventObj is a plain record of one task event, and TaskType is an editable
 * view of a task type for a property grid. The TaskType constructor that takes a TaskTypeObj
 * converts its second-based RemindBefore and Period into whole days. The attributes set the grid's
 * labels and categories and hide the id.
 */
using System;
using Torlafen.DataTypes;
using System.Windows.Forms;
using Torlafen.Kernel;

namespace Torlafen.Alarms
{
    public class TaskEventObj
    {
        public int IdTaskEvent;
        public int IdMeasureObject;
        public DateTime? StartTime;
        public DateTime? StopTime;
        public DateTime ExpireTime;
        public int IdTaskType;
        public string Info;
        public string Name;
        public ETaskEventState State;
        public int IdUser;
        public int RemindBefore;
        public Int64 Period;
        public AlarmMsgType MsgType;
    }

    public class TaskType
    {
        /// <summary>
        /// Divisor used to turn stored seconds into days.
        /// </summary>
        public const int SEC_IN_DAY = 86400;// 24h*60min*60sec

        int mIdTaskType;
        string mName = "Nowy typ zadania";
        /// <summary>
        /// Defaults for a new type: a reminder 5 days ahead and a 365-day period.
        /// </summary>
        int mRemindBefore = 5;
        Int64 mPeriod = 365;

        public TaskType()
        { }

        public TaskType(TaskTypeObj tto)
        {
            mIdTaskType = tto.Index;
            mName = tto.Name;
            // Integer division drops part days. For example, 90000 seconds gives 1 day, and
            // anything below 86400 gives 0.
            mRemindBefore = tto.RemindBefore / SEC_IN_DAY;
            if (tto.Period.HasValue)
            {
                mPeriod = tto.Period.Value/SEC_IN_DAY;
            }
            else
            {
                // A stored null period is shown as 0 days.
                mPeriod = 0;    
            }
        }

        [System.ComponentModel.Description("Nazwa typu zadania")]
        [System.ComponentModel.Category("Podstawowe")]
        [System.ComponentModel.DisplayName("Nazwa")]
        public string Name
        {
            get { return mName; }
            set { mName = value; }
        }

        
        [System.ComponentModel.Description("Okres powtarzania w dniach")]
        [System.ComponentModel.Category("Podstawowe")]
        [System.ComponentModel.DisplayName("Okres")]
        public Int64 Period
        {
            get { return mPeriod; }
            set { mPeriod = value; }
        }

        [System.ComponentModel.Description("Wyślij przypomnienie przed X dni przed terminem")]
        [System.ComponentModel.Category("Podstawowe")]
        [System.ComponentModel.DisplayName("Przypomnienie")]
        public int RemindBefore
        {
            get { return mRemindBefore; }
            set { mRemindBefore = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public int IdTaskType
        {
            get
            {
                return mIdTaskType;
            }
            set
            {
                mIdTaskType = value;
            }
        }

        /// <summary>
        /// The base version changes nothing and reports success.
        /// </summary>
        public virtual bool SetDefaults()
        { return true; }
    }
}
