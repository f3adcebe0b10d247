/*
 * Holds the report's settings: the UTC date range, the worker ID and a display name. A new object
 * starts at the current time with worker -1, which RscpKprParams treats as no selection. The copy
 * constructor copies every field so that RscpKprDataSet keeps its own snapshot. Serialize returns
 * an empty string, GetMainParameter returns null, and Deserialize leaves the object unchanged.
 */
using System;
using Torlafen.Kernel;

namespace Torlafen.Reports
{
    public class RscpKprParamsObj:IReportParameters
    {
        private DateTime mDateStart;
        private DateTime mDateStop;
        private int mWorkerID;
        private string mWorkerName;
       
        public RscpKprParamsObj()
        {
            mDateStart = DateTime.Now;
            mDateStop = DateTime.Now;
            mWorkerName = "";
            mWorkerID = -1;
        }//RscpKprParamsObj
        
        /// <summary>
        /// Copies each field; a null argument throws.
        /// </summary>
        public RscpKprParamsObj(RscpKprParamsObj obj)
        {
            mDateStart = obj.mDateStart;
            mDateStop = obj.mDateStop;
            mWorkerName = obj.mWorkerName;
            mWorkerID = obj.mWorkerID;
        }//RscpKprParamsObj

        public DateTime DateStart
        {
            set { mDateStart = value; }
            get { return mDateStart; }
        }
        public DateTime DateStop
        {
            set { mDateStop = value; }
            get { return mDateStop; }
        }        
           
        public String Serialize()
        {
            return "";
        }//Serialize

        public ReportMainParameter GetMainParameter()
        {
            return null;
        }//get GetMainParameter

        public void Deserialize(string xml)
        {
        }//Deserialize

        public int WorkerID
        {
            get { return mWorkerID; }
            set { mWorkerID = value; }
        }

        public string WorkerName
        {
            get { return mWorkerName; }
            set { mWorkerName = value; }
        }
    }//RscpKprParamsObj
}
