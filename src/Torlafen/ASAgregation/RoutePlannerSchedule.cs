/*
 * Holds a schedule's time window, route id and name, plus a list of executions that each get that
 * window. Executions appear either once automatically or on demand by id. Points and area checks
 * are passed to every execution in the list, so executions must exist before points are added.
 */
using System;
using System.Collections.Generic;

namespace Torlafen.ASAgregation
{
    class RoutePlannerSchedule
    {
        private DateTime mStart;
        private DateTime mStop;
        private int mIdSchedule = 0;
        private int mIdRoute = 0;
        private string mName = "";

        /// <summary>
        /// The setter swaps in the caller's list itself, so later additions land in that list.
        /// </summary>
        private List<RoutePlannerExecution> mExecutions = new List<RoutePlannerExecution>();
        public List<RoutePlannerExecution> Executions
        {
            get { return mExecutions; }
            set { mExecutions = value; }
        }

        public RoutePlannerSchedule()
        {
        }

        public void CreateNewExecution()
        {
            // Any existing execution, whatever its id, blocks automatic creation.
            if (mExecutions.Count > 0)
                return;
            // DateTime comparison ignores Kind, so this check only works if Start holds UTC; a
            // start an hour ahead of now skips creation.
            if (Start > DateTime.Now.ToUniversalTime())
                return;

            RoutePlannerExecution exec = new RoutePlannerExecution(mStart, mStop);
            mExecutions.Add(exec);
        }

        /// <summary>
        /// Returns the execution whose id matches, or appends a new one, so one id is never added
        /// twice through here.
        /// </summary>
        public RoutePlannerExecution AddExecution(int idExecution)
        {
            foreach (RoutePlannerExecution exec in mExecutions)
            {
                if (exec.IdExecution == idExecution)
                    return exec;
            }
            RoutePlannerExecution newExec = new RoutePlannerExecution(mStart, mStop);
            newExec.IdExecution = idExecution;
            mExecutions.Add(newExec);
            return newExec;
        }

        /// <summary>
        /// Returns false when the list is empty.
        /// </summary>
        public bool HavePoints()
        {
            foreach (RoutePlannerExecution exec in mExecutions)
            {
                if (exec.Points.Count > 0)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// With no executions the point is dropped; otherwise the same instance goes into every
        /// list.
        /// </summary>
        public void AddPoint(RoutePlannerPoint pt)
        {
            foreach (RoutePlannerExecution exec in mExecutions)
            {
                exec.Points.Add(pt);
            }
        }

        public void CheckArea(DateTime start, DateTime stop, int idArea)
        {
            foreach (RoutePlannerExecution exec in mExecutions)
            {
                exec.CheckArea(start, stop, idArea);
            }
        }

        public int IdSchedule 
        { 
            get { return mIdSchedule; }
            set { mIdSchedule = value; }
        }

        public int IdRoute 
        {
            get { return mIdRoute; }
            set { mIdRoute = value; }
        }
        public DateTime Start 
        {
            get { return mStart; }
            set { mStart = value; }
        }
        public DateTime Stop 
        {
            get { return mStop; }
            set { mStop = value; }
        }
        public string Name 
        {
            get { return mName; }
            set { mName = value; }
        }



    }
}
