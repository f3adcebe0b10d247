/*
 * Holds the RPT_POL choices and converts them to XML and back. Serialize writes the dates, name,
 * vehicle IDs and day flags under a Params root, followed by the base class fields. Deserialize
 * reads the same paths in the same order. The copy constructor gives an independent copy, and
 * GetMOListFiltrByTagsStr narrows the vehicle list through the base class tag filter.
 */
using System;
using System.Collections.Generic;

using Torlafen.Kernel;
using Torlafen.Utils;

namespace Torlafen.RoutePlanning
{
    /// <summary>
    /// Parameters of the RPT_POL report (planned routes against executed routes): the period, the
    /// chosen vehicles (filtered by their tags) and the days of the week taken into account.
    /// </summary>
    public class RptPolParamsObj : TTParamsObj, IReportParameters
    {
        private DateTime mDateStart;
        private DateTime mDateStop;
        private string mRapName;
        private List<int> mMOList;
        private bool[] mDays;

        public RptPolParamsObj()
        {
            // Defaults come from the RPT_POL entry and are kept in UTC, like the DtRange values
            // the panel writes.
            mDateStart = AGS.Reports.DefaultStart("RPT_POL").ToUniversalTime();
            mDateStop = AGS.Reports.DefaultStop("RPT_POL").ToUniversalTime();
            mMOList = null;
            // Indexed by DayOfWeek; every day counts until the panel says otherwise.
            mDays = new bool[] { true, true, true, true, true, true, true };
        }

        public RptPolParamsObj(RptPolParamsObj obj)
            : base(obj)
        {
            mDateStart = obj.mDateStart;
            mDateStop = obj.mDateStop;
            mRapName = obj.mRapName;
            // Lists and arrays are copied, so changing the copy's vehicles or days leaves the
            // source untouched. Strings are immutable and can be shared.
            mMOList = obj.mMOList != null ? new List<int>(obj.mMOList) : null;
            mDays = obj.mDays != null ? (bool[])obj.mDays.Clone() : null;
        }

        public DateTime DateStart { get { return mDateStart; } set { mDateStart = value; } }
        public DateTime DateStop { get { return mDateStop; } set { mDateStop = value; } }
        public string RapName { get { return mRapName; } set { mRapName = value; } }

        #region IReportParameters Members
        public string Serialize()
        {
            XMLDocSupport xdks = new XMLDocSupport("Params");
            xdks.InitDocument();
            xdks.PutValuePL("/DateStart", mDateStart);
            xdks.PutValuePL("/DateStop", mDateStop);
            xdks.PutValue("/RapName", mRapName);
            xdks.PutValue("/MOIDs", AGS.IntListToStr(mMOList));
            xdks.PutValue("/Days", AGS.BoolTabToStr(mDays));
            // Base fields go last, and Deserialize reads them last too.
            base.SerializeTTParamsObj(xdks);
            return xdks.DocumentRootXML;
        }

        public ReportMainParameter GetMainParameter()
        {
            // This report has no main parameter, so this always returns null.
            return null;
        }

        public void Deserialize(string xml)
        {
            XMLDocSupport xds = new XMLDocSupport("Params");
            xds.LoadXML(xml);
            mDateStart = Convert.ToDateTime(xds.GetDateTime("/DateStart"));
            mDateStop = Convert.ToDateTime(xds.GetDateTime("/DateStop"));
            mRapName = xds.GetString("/RapName");
            // After loading, the list is never null: an empty MOIDs string gives an empty list,
            // whereas a new object starts with a null list.
            mMOList = new List<int>();
            // Empty entries are dropped, so "3,,7," gives [3, 7]. An entry that is not a whole
            // number makes Int32.Parse throw FormatException.
            foreach (string id in xds.GetString("/MOIDs").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                mMOList.Add(Int32.Parse(id));
            mDays = AGS.BoolTabFromStr(xds.GetString("/Days"));
            base.DeserializeTTParamsObj(xds);
        }
        #endregion

        /// <summary>
        /// The chosen vehicles, filtered by their tags, as a comma string for an IN list.
        /// </summary>
        public string GetMOListFiltrByTagsStr()
        {
            // The chosen list is passed both as is and in its string form, and the filtered list
            // that comes back is turned into a string again.
            return AGS.IntListToStr(base.GetLstMOsFromCarTags(mMOList, AGS.IntListToStr(mMOList)));
        }

        public List<int> MOList { get { return mMOList; } set { mMOList = value; } }
        public bool[] Days { get { return mDays; } set { mDays = value; } }
    }
}
