/*
 * Holds the settings for a country report (date range, report name, selected MO and worker ID
 * lists, report type flags and display switches) and round-trips them through an XML document with
 * a "Params" root. Serialize writes this class's fields and then the base-class values.
 * Deserialize reads them back from the same paths and turns the comma-separated ID strings into
 * lists. The filtered getters pass the selected lists to helpers that narrow them by car tags or
 * by appointments. The copy constructor builds new list instances and a new worker-tree object
 * rather than sharing the source's.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Torlafen.Kernel;
using Torlafen.Utils;

namespace Torlafen.UserReports
{
    public class CountryParamsObj : TTParamsObj, IReportParameters
    {
        /// <summary>
        /// Values combine bitwise: Details | Summary gives 3, and Empty (0) means neither is
        /// chosen.
        /// </summary>
        [Flags]
        public enum CountryRepType
        {
            Empty = 0,
            Details = 1,
            Summary = 2
        }

        DateTime mDateStart;
        DateTime mDateStop;
        string mRapName;
        bool mSummaryRep = true;
        bool mDetailsRep = true;
        bool mRepModeIsCars = true;

        List<int> mMOList;
        List<int> mWorkersList;
        CountryRepType mRepType;
        WorkersTreeParamsObj mWorkersTreeParamsObj;

        public CountryParamsObj() : base()
        {
            mDateStart = DateTime.Now;
            mDateStop = DateTime.Now;

            // A null list stands for "nothing selected". Deserialize also yields null for an empty
            // ID string, so an empty selection comes back as null, not as an empty list.
            mMOList = null;
            mWorkersList = null;
            mRepType = CountryRepType.Empty;
            mSummaryRep = true;
            mDetailsRep = true;
            mRepModeIsCars = true;

            mWorkersTreeParamsObj = new WorkersTreeParamsObj();

        }

        /// <summary>
        /// Lists are copied only when the source has them, so a null list in the source stays null
        /// in the copy.
        /// </summary>
        public CountryParamsObj(CountryParamsObj obj) : base(obj)
        {
            mDateStart = obj.mDateStart;
            mDateStop = obj.mDateStop;
            mRapName = obj.mRapName;
            if (obj.mMOList != null)
            {
                mMOList = new List<int>(obj.mMOList);
            }
            if (obj.mWorkersList != null)
            {
                mWorkersList = new List<int>(obj.mWorkersList);
            }
            mRepType = obj.mRepType;
            mSummaryRep = obj.mSummaryRep;
            Sum = obj.Sum;
            mDetailsRep = obj.mDetailsRep;
            mRepModeIsCars = obj.RepModeIsCars;

            mWorkersTreeParamsObj = new WorkersTreeParamsObj(obj.mWorkersTreeParamsObj);

        }


		#region Свойства
		public DateTime DateStart {
		   get { return mDateStart; }
		   set { mDateStart = value;  }
		}
		public DateTime DateStop {
		   get { return mDateStop; }
		   set { mDateStop = value;  }
		}
		public string RapName {
			get { return mRapName; }
			set { mRapName = value;}
		}
		#endregion

		#region IReportParameters
		/// <summary>
		/// RepType is stored as its integer value, and the base-class values are appended after
		/// this class's own nodes.
		/// </summary>
		public string Serialize()
		{
			XMLDocSupport xDoc = new XMLDocSupport("Params");
			xDoc.InitDocument();
			xDoc.PutValuePL("/DateStart", mDateStart);
			xDoc.PutValuePL("/DateStop", mDateStop);
			xDoc.PutValue("/RapName", mRapName);
			xDoc.PutValue("/MOIDs", GetIdsMOStr(mMOList));
			xDoc.PutValue("/WOIDs", GetIdsMOStr(mWorkersList));
            xDoc.PutValue("/RepType", (int)mRepType);
            xDoc.PutValue("/RepModeIsCars", mRepModeIsCars);
			SerializeTTParamsObj(xDoc);
			return xDoc.DocumentRootXML;						
		}
		public ReportMainParameter GetMainParameter()
		{
			return null;
		}
		/// <summary>
		/// The paths must match those written by Serialize. A stored RepType of 3 is cast back to
		/// Details | Summary.
		/// </summary>
		public void Deserialize(string xml)
		{
			XMLDocSupport xDoc = new XMLDocSupport("Params");
			xDoc.LoadXML(xml);
			mDateStart = xDoc.GetDateTime("/DateStart");
			mDateStop = xDoc.GetDateTime("/DateStop");
			mRapName = xDoc.GetString("/RapName");
			string moIdsStr = xDoc.GetString("/MOIDs");
			mMOList = GetMoListFromStr(moIdsStr);
			string WOIdsStr = xDoc.GetString("/WOIDs");
			mWorkersList = GetMoListFromStr(WOIdsStr);
            mRepType = (CountryRepType)xDoc.GetInt("/RepType");
            mRepModeIsCars = xDoc.GetBool("/RepModeIsCars");
			DeserializeTTParamsObj(xDoc);			
		}
		#endregion

		/// <summary>
		/// Empty entries are dropped, so "5,,7" gives [5, 7] and "" or "," gives null. A
		/// non-numeric entry makes int.Parse throw a FormatException.
		/// </summary>
		private List<int> GetMoListFromStr(string moIds)
		{
            string[] mos = moIds.Split(new char[] { ',' },
           StringSplitOptions.RemoveEmptyEntries);
			if (mos.Length == 0)
			{
				return null;
			}
			List<int> list = new List<int>();
			foreach (string strMoId in mos)
			{
				list.Add(int.Parse(strMoId));
			}
			return list;
		}

		public string GetIdsMOStr(List<int> lst)
		{
			return AGS.IntListToStr(lst);
		}

        /// <summary>
        /// The base-class helper receives the selection both as a list and in its string form.
        /// </summary>
        public List<int> GetMOListFiltrByTags()
        {
            return GetLstMOsFromCarTags(mMOList, GetIdsMOStr(mMOList));
        }

        /// <summary>
        /// Runs the same tag filtering as GetMOListFiltrByTags, but returns the result as a
        /// comma-joined string through AGS.IntListToStr.
        /// </summary>
        public string GetMOListFiltrByTagsStr()
        {
            return AGS.IntListToStr(GetLstMOsFromCarTags(mMOList, GetIdsMOStr(mMOList)));
        }

        /// <summary>
        /// Filtering of workers is delegated to the worker-tree object, which receives the selected
        /// IDs both as a list and as a string.
        /// </summary>
        public List<int> GetWorkersListFiltrByTags()
        {
            return mWorkersTreeParamsObj.GetLstWOsFromAppointments(mWorkersList, GetIdsMOStr(mWorkersList));
        }

        #region Свойства
        public bool RepModeIsCars
        {
            get { return mRepModeIsCars; }
            set { mRepModeIsCars = value; }
        }

        public List<int> MOList
        {
            get { return mMOList; }
            set { mMOList = value; }
        }

        public List<int> WorkersList
        {
            get { return mWorkersList; }
            set { mWorkersList = value; }
        }

        /// <summary>
        /// Copied by the copy constructor but not written by Serialize.
        /// </summary>
        public bool Sum { get; set; }

        public bool SummaryRep
        {
            get { return mSummaryRep; }
            set { mSummaryRep = value; }
        }
        public bool DetailsRep
        {
            get { return mDetailsRep; }
            set { mDetailsRep = value; }
        }

        public WorkersTreeParamsObj WorkersTreeParamsObj
        {
            get { return mWorkersTreeParamsObj; }
            set { mWorkersTreeParamsObj = value; }
        }
        #endregion
    }
}
