/*
 * Holds the settings for a worker report: a date range, a report name, a list of worker IDs and
 * two switches for daily and summary output. Serialize writes these into an XML "Params" document,
 * and Deserialize reads the same paths back. Each then passes the document to the base class for
 * its own parameters. The two switches are stored as one flag value: they are combined on write
 * and split again on read.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Torlafen.Kernel;
using Torlafen.Utils;
using Torlafen.MapInterface;
using System.Windows.Forms;

namespace Torlafen.Reports
{
    public class EcoWoParamsObj : WorkersTreeParamsObj, IReportParameters, IWorkersRepParams
    {
        /// <summary>
        /// Because this is a flags enum, Daily and Summary can be combined into 3, and Empty means
        /// no flag is set.
        /// </summary>
        [Flags]
        public enum EcoWoRepType
        {
            Empty = 0,
            Daily = 1,
            Summary = 2
        }

        DateTime mDateStart;
        DateTime mDateStop;
        String mRapName;
        bool mSummaryRep = true;
        bool mDailyRep = true;

        List<Int32> mWorkersList;
        EcoWoRepType mRepType;

        /// <summary>
        /// By default both dates are the current moment, no workers are chosen, and both kinds of
        /// report are on.
        /// </summary>
        public EcoWoParamsObj()
            : base()
        {
            mDateStart = DateTime.Now;
            mDateStop = DateTime.Now;
            mWorkersList = null;
            mRepType = EcoWoRepType.Empty;
            mSummaryRep = true;
            mDailyRep = true;
        }

        /// <summary>
        /// The worker list is copied into a new list, so changing the copy's list does not change
        /// the source; a null list stays null.
        /// </summary>
        public EcoWoParamsObj(EcoWoParamsObj obj)
            : base((WorkersTreeParamsObj)obj)
        {
            mDateStart = obj.mDateStart;
            mDateStop = obj.mDateStop;
            mRapName = obj.mRapName;
            if (obj.WorkersList != null)
                mWorkersList=new List<int>(obj.WorkersList);
            mRepType = obj.mRepType;
            mSummaryRep = obj.mSummaryRep;
            mDailyRep = obj.mDailyRep;
        }

        public DateTime DateStart
        {
            get { return mDateStart; }
            set { mDateStart = value; }
        }

        public DateTime DateStop
        {
            get { return mDateStop; }
            set { mDateStop = value; }
        }

        public String RapName
        {
            get { return mRapName; }
            set { mRapName = value; }
        }

        public String Serialize()
        {
            XMLDocSupport doc1 = new XMLDocSupport("Params");
            doc1.InitDocument();
            doc1.PutValuePL("/DateStart", mDateStart);
            doc1.PutValuePL("/DateStop", mDateStop);
            doc1.PutValue("/RapName", mRapName);
            doc1.PutValue("/MOIDs", GetIdsMOStr(mWorkersList));
            // mRepType is rebuilt from the switches on every call. For example, daily on and
            // summary off gives Daily (1); both off gives Empty (0).
            mRepType = (mDailyRep ? EcoWoRepType.Daily : EcoWoRepType.Empty) | (mSummaryRep ? EcoWoRepType.Summary : EcoWoRepType.Empty);
            doc1.PutValue("/RepType", (int)mRepType);

            base.SerializeTTParamsObj(doc1);
            return doc1.DocumentRootXML;
        }

        /// <summary>
        /// This always returns null, so callers must handle a missing main parameter.
        /// </summary>
        public ReportMainParameter GetMainParameter()
        {
            return null;
        }

        public void Deserialize(string xml)
        {
            XMLDocSupport doc1 = new XMLDocSupport("Params");
            doc1.LoadXML(xml);
            mDateStart = doc1.GetDateTime("/DateStart");
            mDateStop = doc1.GetDateTime("/DateStop");
            mRapName = doc1.GetString("/RapName");
            String moIds = doc1.GetString("/MOIDs");
            mWorkersList = GetMoListFromStr(moIds);
            mRepType = (EcoWoRepType)doc1.GetInt("/RepType");
            // A stored Empty turns both switches on, matching the constructor's defaults. For
            // example, a stored 2 gives daily off and summary on.
            mDailyRep = mRepType == EcoWoRepType.Empty || (mRepType & EcoWoRepType.Daily) != 0;
            mSummaryRep = mRepType == EcoWoRepType.Empty || (mRepType & EcoWoRepType.Summary) != 0;

            base.DeserializeTTParamsObj(doc1);
        }

        /// <summary>
        /// Entries are split on commas and empty entries are dropped, so "4,,7" gives [4, 7]. A
        /// string with no entries gives null rather than an empty list. Int32.Parse throws on any
        /// entry that is not a number.
        /// </summary>
        private List<Int32> GetMoListFromStr(String moIds)
        {
            String[] ss = moIds.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (ss.Length == 0) return null;
            List<Int32> lst = new List<int>();
            foreach (String s in ss)
            {
                lst.Add(Int32.Parse(s));
            }
            return lst;
        }

        public String GetIdsMOStr(List<Int32> lst)
        {
            return AGS.IntListToStr(lst);
        }

        /// <summary>
        /// The base method receives both the worker list and its string form built by GetIdsMOStr.
        /// </summary>
        public List<int> GetWorkersListFiltrByTags()
        {
            return GetLstWOsFromAppointments(mWorkersList, GetIdsMOStr(mWorkersList));
        }

        public List<Int32> WorkersList
        {
            get
            {
                return mWorkersList;
            }
            set
            {
                mWorkersList = value;
            }
        }

        public bool SummaryRep
        {
            get
            {
                return mSummaryRep;
            }
            set
            {
                mSummaryRep = value;
            }
        }

        public bool DailyRep
        {
            get
            {
                return mDailyRep;
            }
            set
            {
                mDailyRep = value;
            }
        }
    }
}
