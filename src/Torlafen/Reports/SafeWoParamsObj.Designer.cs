using System;
using System.Collections.Generic;
using Torlafen.Kernel;
using Torlafen.Utils;

namespace Torlafen.Reports
{
    public class SafeWoParamsObj : WorkersTreeParamsObj, IReportParameters, IWorkersRepParams
    {
        #region fields
        private List<int> mWorkersList;
        private SafeWoRepType mRepType;
        private bool mSummaryRep = true;
        private bool mDailyRep = true;
        #endregion
       
        #region constructors
        public SafeWoParamsObj() : base()
        {
            mDateStart = DateTime.Now;
            mDateStop = DateTime.Now;
            mWorkersList = null;
            mRepType = SafeWoRepType.Empty;
            mSummaryRep = true;
            mDailyRep = true;

        }

        [Flags]
        public enum SafeWoRepType
        {
            Empty = 0, Daily = 1, Summary = 2
        };

        public SafeWoParamsObj(SafeWoParamsObj obj) : base(obj)
        {
            mDateStart = obj.mDateStart;
            mDateStop = obj.mDateStop;
            mRapName = obj.mRapName;
            mWorkersList = obj.mWorkersList == null ? null : new List<int>(obj.mWorkersList);
            mRepType = obj.mRepType;
            mSummaryRep = obj.mSummaryRep;
            mDailyRep = obj.mDailyRep;
        }
        #endregion

        #region properties

        public new DateTime DateStart
        {
            get { return mDateStart; }
            set { mDateStart = value; }
        }
        public new DateTime DateStop
        {
            get { return mDateStop; }
            set { mDateStop = value; }
        }

        private DateTime mDateStart;
        private DateTime mDateStop;
        private string mRapName;

        public string RapName
        {
            get { return mRapName; }
            set { mRapName = value; }
        }
        #endregion

        #region public methods
        public string Serialize()
        {
            var x = new XMLDocSupport("Params");
            x.InitDocument();
            x.PutValuePL("/DateStart", mDateStart);
            x.PutValuePL("/DateStop", mDateStop);
            x.PutValue("/RapName", mRapName);
            x.PutValue("/MOIDs", AGS.IntListToStr(mWorkersList));
            // RepType holds the SummaryRep and DailyRep choices as flags.
            mRepType = (mDailyRep ? SafeWoRepType.Daily : SafeWoRepType.Empty) | (mSummaryRep ? SafeWoRepType.Summary : SafeWoRepType.Empty);
            x.PutValue("/RepType", (int) mRepType);

            SerializeTTParamsObj(x);
            return x.DocumentRootXML;
        }

        public ReportMainParameter GetMainParameter()
        {
            return null;
        }

        public void Deserialize(string xml)
        {
            var x = new XMLDocSupport("Params");
            x.LoadXML(xml);
            mDateStart = x.GetDateTime("/DateStart");
            mDateStop = x.GetDateTime("/DateStop");
            mRapName = x.GetString("/RapName");         
            var tmpMOsIds = x.GetString("/MOIDs");
            mWorkersList = GetMoListFromStr(tmpMOsIds);
            mRepType = (SafeWoRepType) x.GetInt("/RepType");
            // An empty RepType (saved before it held the choice) gives both, as the defaults do.
            mDailyRep = mRepType == SafeWoRepType.Empty || (mRepType & SafeWoRepType.Daily) != 0;
            mSummaryRep = mRepType == SafeWoRepType.Empty || (mRepType & SafeWoRepType.Summary) != 0;
            DeserializeTTParamsObj(x);
        }

        private List<int> GetMoListFromStr(string moIds)
        {
            var str = moIds.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (str.Length == 0)
            {
                return null;
            }
            var res = new List<int>();
            foreach (var s in str)
            {
                res.Add(int.Parse(s));
            }
            return res;
        }
        public List<int> GetWorkersListFiltrByTags()
        {
            return base.GetLstWOsFromAppointments(mWorkersList, AGS.IntListToStr(mWorkersList));
        }
        #endregion

        #region report options
        public List<int> WorkersList
        {
            get { return mWorkersList; }
            set { mWorkersList = value; }
        }
      
        public bool SummaryRep
        {
            get { return mSummaryRep; }
            set { mSummaryRep = value; }
        }

        public bool DailyRep
        {
            get { return mDailyRep; }
            set { mDailyRep = value; }
        }
        #endregion

    }
}
