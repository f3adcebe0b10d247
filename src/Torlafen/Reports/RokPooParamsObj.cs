/*
 * Holds the settings for a RokPoo report: a date range, a name, a report type, id lists for
 * vehicles, workers, areas and tags, a tag dictionary and three display flags. Serialize writes
 * only the name, both dates, the vehicle and worker lists and the report type into an XML document
 * rooted at "Params", and Deserialize reads those same values back. The area and tag lists, the
 * tag dictionary and the flags therefore do not survive a round trip and keep whatever the
 * receiving object already held.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Torlafen.Kernel;
using Torlafen.Utils;

namespace Torlafen.Reports
{
    public class RokPooParamsObj : IReportParameters
    {
        /// <summary>
        /// Both dates start at the current local time and every list starts null. The defaults
        /// select all cars and show visited but not unvisited entries.
        /// </summary>
        public RokPooParamsObj()
        {
            mDateStart = DateTime.Now;
            mDateStop = DateTime.Now;
            mVehiclesList = null;
            mWorkersList = null;
            mReprotType = RokPooReportType.Vehicles;

            mAreaList = null;
            mTagsList = null;
            mTagsDict = null;
            mAllCars = true;

            mShowVisited = true;
            mShowNotVisited = false;
        }

        /// <summary>
        /// The copy gets its own vehicle and worker lists, so changing them leaves the source
        /// alone. The area list, tag list and tag dictionary are shared references, so edits to
        /// their contents show in both objects.
        /// </summary>
        public RokPooParamsObj(RokPooParamsObj obj)
        {
            mDateStart = obj.mDateStart;
            mDateStop = obj.mDateStop;
            mRapName = obj.mRapName;
            mVehiclesList = obj.mVehiclesList != null ? new List<int>(obj.mVehiclesList) : null;
            mWorkersList = obj.mWorkersList != null ? new List<int>(obj.mWorkersList) : null;

            mReprotType = obj.mReprotType;

            mAreaList = obj.mAreaList;
            mTagsList = obj.mTagsList;
            mTagsDict = obj.mTagsDict;
            mAllCars = obj.mAllCars;

            mShowVisited = obj.mShowVisited;
            mShowNotVisited = obj.mShowNotVisited;
         }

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

        public string RapName
        {
            set { mRapName = value; }
            get { return mRapName; }
        }

        /// <summary>
        /// The report type is stored as its underlying integer so that Deserialize can cast it
        /// back.
        /// </summary>
        public string Serialize()
        {
            XMLDocSupport docXml = new XMLDocSupport("Params");

            docXml.InitDocument();

            docXml.PutValue("/RapName",      mRapName);
            docXml.PutValuePL("/DateStart",   mDateStart);
            docXml.PutValuePL("/DateStop",    mDateStop);
            docXml.PutValue("/VehiclesList", AGS.IntListToStr(mVehiclesList));
            docXml.PutValue("/WorkersList",  AGS.IntListToStr(mWorkersList));
            docXml.PutValue("/ReportType",   (int) mReprotType);

            return docXml.DocumentRootXML;
        }

        /// <summary>
        /// No main parameter is offered for this report, so callers always receive null.
        /// </summary>
        public ReportMainParameter GetMainParameter()
        {
            return null;
        }

        /// <summary>
        /// An empty or missing vehicle or worker list string comes back as null, not as an empty
        /// list. Fields not read here keep their current values.
        /// </summary>
        public void Deserialize(string xml)
        {
            XMLDocSupport docXml = new XMLDocSupport("Params");

            docXml.LoadXML(xml);

            mDateStart = docXml.GetDateTime("/DateStart");
            mDateStop  = docXml.GetDateTime("/DateStop");
            mRapName   = docXml.GetString("/RapName");
            mReprotType = (RokPooReportType)(docXml.GetInt("/ReportType"));

            string strVTs = docXml.GetString("/VehiclesList");
            mVehiclesList = GetListFromStr(strVTs);

            string strWTs = docXml.GetString("/WorkersList");
            mWorkersList = GetListFromStr(strWTs);
        }

        /// <summary>
        /// Ids are split on commas with empty entries dropped, so "3,,7" yields [3, 7] and "" or
        /// "," yields null. The ids argument must not be null, and an entry that is not an integer
        /// makes int.Parse throw a FormatException. int.Parse accepts surrounding whitespace, so
        /// "3, 7" also parses.
        /// </summary>
        private List<int> GetListFromStr(string ids)
        {
            string[] strItems = ids.Split(new char[] {','}, StringSplitOptions.RemoveEmptyEntries);
            
            if (strItems == null || strItems.Length == 0)
                return null;

            List<int> lst = new List<int>();

            foreach (string item in strItems)
            {
                lst.Add(int.Parse(item));
            }

            return lst;
        }

        public List<int> VehiclesList
        {
            set { mVehiclesList = value; }
            get { return mVehiclesList; }
        }

        public List<int> WorkersList
        {
            set { mWorkersList = value; }
            get { return mWorkersList; }
        }

        public RokPooReportType ReportType
        {
            set { mReprotType = value; }
            get { return mReprotType; }
        }

        public List<int> AreaList
        {
            set { mAreaList = value; }
            get { return mAreaList; }
        }
        public bool AllCars
        {
            set { mAllCars = value; }
            get { return mAllCars; }
        }

        public List<int> TagsList
        {
            set { mTagsList = value; }
            get { return mTagsList; }
        }

        /// <summary>
        /// Uses the same list-to-string helper that Serialize applies to the vehicle and worker
        /// lists, but the tag list itself is never serialized.
        /// </summary>
        public string TagsListStr
        {
            get { return Kernel.AGS.IntListToStr(mTagsList); }
        }

        public Dictionary<int, List<int>> TagsDict
        {
            set { mTagsDict = value; }
            get { return mTagsDict; }
        }

        public bool ShowVisited
        {
            set { mShowVisited = value; }
            get { return mShowVisited; }
        }
        public bool ShowNotVisited
        {
            set { mShowNotVisited = value; }
            get { return mShowNotVisited; }
        }


        private bool mAllCars = true;

        private DateTime                mDateStart;
        private DateTime                mDateStop;
        private string                  mRapName;
        /// <summary>
        /// Int32 and int are the same type, so these lists match the List&lt;int&gt; properties.
        /// </summary>
        private List<Int32>             mVehiclesList;
        private List<Int32>             mWorkersList;
        private List<Int32>             mAreaList;
        private List<Int32>             mTagsList;
        private Dictionary<int, List<int>> mTagsDict;

        private bool mShowVisited;
        private bool mShowNotVisited;


        private RokPooReportType        mReprotType;
    }
}
