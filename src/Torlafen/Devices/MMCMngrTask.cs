/*
 * Holds the mutable record of one MMC manager task: its type and name, optional start and stop
 * times, progress, status and an untyped data slot. EndTask stamps StopTime and sets the final
 * description and status. One overload leaves Progress as it was. ViewIndex starts at -1.
 */
using System;

namespace Torlafen.Devices
{
    /// <summary>
    /// State of one task. Status is not set in the constructor, so it starts as Waiting, the
    /// first enum value.
    /// </summary>
    class MMCMngrTask
    {

        public MMCMngrTask(MMCMngrTaskType type, string name)
        {
            TaskType = type;
            TaskName = name;
            ReadingActivity = MMCMngrReadTaskActivity.Reading;
        }

        public MMCMngrTaskType TaskType;
        public string TaskName;
        public DateTime? StartTime;
        public DateTime? StopTime;
        public string Description = "";
        public object TaskData;
        public int ViewIndex = -1;
        public int Progress;
        public MMCMngrTaskStatus Status;
        public MMCMngrReadTaskActivity ReadingActivity;

        /// <summary>
        /// StartTime is left untouched here.
        /// </summary>
        public void EndTask(string desc, MMCMngrTaskStatus status, int progress)
        {
            Description = desc;
            StopTime = DateTime.Now;
            Status = status;
            Progress = progress;
        }

        /// <summary>
        /// Same as the other overload but keeps the current Progress.
        /// </summary>
        public void EndTask(string desc, MMCMngrTaskStatus status)
        {
            Description = desc;
            StopTime = DateTime.Now;
            Status = status;
        }

    }
}
