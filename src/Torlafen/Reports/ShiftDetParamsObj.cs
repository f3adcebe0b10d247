/*
 * Holds a set of report parameters (a date range, a report name, an integer list and two flags)
 * and turns them into an XML string and back through XMLDocSupport. Serialize writes each field
 * under a "Params" root and then adds the base class's values. Deserialize reads the same paths
 * and rebuilds the list from a comma-separated string. The copy constructor gives the copy its own
 * list.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Torlafen.Kernel;

namespace Torlafen.Reports
{
	public class ShiftDetParamsObj:TTParamsObj,IReportParameters
	{
		private DateTime mDateStart;
		private DateTime mDateStop;
		private string mRapName;
		private List<int> mMOList;
		private bool mSummary;
		private bool mDetails;

		public ShiftDetParamsObj():base()
		{
			// Both dates start at the current local time, so a new object has a zero-length range
			// until DateStart and DateStop are set; the list starts null and both flags start on.
			this.mDateStart = DateTime.Now;
			this.mDateStop = DateTime.Now;

			this.mMOList = null;
            this.mSummary = true;
            this.mDetails = true;
		}
		public ShiftDetParamsObj(ShiftDetParamsObj obj):base(obj)
		{
            this.mDateStart = obj.mDateStart;
            this.mDateStop = obj.mDateStop;
            this.mRapName = obj.mRapName;
            // A new list is built so that the copy and the source never share one list object; a
            // null list stays null.
            this.mMOList = obj.mMOList == null ? null : new List<int>(obj.mMOList);
            this.mSummary = obj.mSummary;
            this.mDetails = obj.mDetails;
		}

		public DateTime DateStart
		{
			get
			{
				return this.mDateStart;
			}
			set
			{
                this.mDateStart = value;
			}
		}
		public DateTime DateStop
		{
			get
			{
				return this.mDateStop;
			}
			set
			{
                this.mDateStop = value;
			}
		}
		public string RapName
		{
			get
			{
				return this.mRapName;
			}
			set
			{
                this.mRapName = value;
			}
		}
        #region IReportParameters Members

        /// <summary>
        /// Serializacja obiektu
        /// </summary>
        /// <returns>Wygenerowany XML</returns>
        public string Serialize()
        {
            Torlafen.Utils.XMLDocSupport DocXML = new Torlafen.Utils.XMLDocSupport("Params");
            DocXML.InitDocument();
            DocXML.PutValuePL("/DateStart", this.mDateStart);
            DocXML.PutValuePL("/DateStop", this.mDateStop);
            DocXML.PutValue("/RapName", this.mRapName);
            // The whole list is stored as a single string, and Deserialize reads it back by
            // splitting on commas.
            DocXML.PutValue("/MOIDs", this.GetIdsMOStr(this.mMOList));
            DocXML.PutValue("/Summary", this.mSummary);
            DocXML.PutValue("/Details", this.mDetails);
            // The base-class values are written after this class's own nodes into the same
            // document, and Deserialize reads them from that same document.
            this.SerializeTTParamsObj(DocXML);
            return DocXML.DocumentRootXML; 
        }
        public ReportMainParameter GetMainParameter()
        {
            return null;
        }
        /// <summary>
        /// Deserializacja obiektu
        /// </summary>
        /// <param name="xml">Zródło XML</param>
        public void Deserialize(string xml)
        {
            Torlafen.Utils.XMLDocSupport DocXML = new Torlafen.Utils.XMLDocSupport("Params");
            DocXML.LoadXML(xml);
            this.mDateStart = DocXML.GetDateTime("/DateStart");
            this.mDateStop = DocXML.GetDateTime("/DateStop");
            this.mRapName = DocXML.GetString("/RapName");

            string strMOIds = DocXML.GetString("/MOIDs");
            // An empty string gives null here, not an empty list, so an empty list that is saved
            // comes back as null.
            this.mMOList = GetMoListFromStr(strMOIds);
            this.mSummary = DocXML.GetBool("/Summary");
            this.mDetails = DocXML.GetBool("/Details");
            this.DeserializeTTParamsObj(DocXML);
        }

        private List<int> GetMoListFromStr(string moIds)
        {
            // Empty entries are dropped, so "3,,7" gives [3, 7], while "" or "," gives no entries
            // and the method returns null.
            string[] ia = moIds.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (ia.Length == 0)
            {
                return null;
            }
            List<int> lIds = new List<int>();
            foreach (string iS in ia)
            {
                // A non-numeric entry such as "a" makes int.Parse throw, which stops Deserialize
                // after the dates and name have already been overwritten.
                lIds.Add(int.Parse(iS));
            }
            return lIds;
        }
        public string GetIdsMOStr(List<int> lst)
        {
            return AGS.IntListToStr(lst);
        }

        #endregion

        /// <summary>
        /// The getter returns the stored list itself, so a caller who edits it changes this object,
        /// and so does a later Serialize.
        /// </summary>
        public List<int> MOList
        {
            get
            {
                return this.mMOList;
            }
            set
            {
                this.mMOList = value;
            }
        }
        public bool Summary
        {
            get
            {
                return this.mSummary;
            }
            set
            {
                this.mSummary = value;
            }
        }
        public bool Details
        {
            get
            {
                return this.mDetails;
            }
            set
            {
                this.mDetails = value;
            }
        }

    }
}
