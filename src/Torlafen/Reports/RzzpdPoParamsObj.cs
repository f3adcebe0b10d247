/*
 * A parameter object for this report. It holds the period, the vehicle ids, the header text and
 * the sum-or-intervals flag. The copy constructor copies each field, but the copy keeps a
 * reference to the same vehicle sequence. Two helpers turn the vehicle ids into a comma string,
 * and one of them first passes them through the inherited tag filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torlafen.DataTypes;
using Torlafen.Kernel;

namespace Torlafen.Reports
{
	public class RzzpdPoParamsObj : TTParamsObj, IReportParameters
	{
		public RzzpdPoParamsObj() 
		{
			// Both dates start at the current local time, so the period is zero-length until it is
			// set. VehicleIds starts empty rather than null.
			mDateStart = DateTime.Now;
			mDateStop = DateTime.Now;
			VehicleIds = Enumerable.Empty<Int32>();
		}

		public RzzpdPoParamsObj(RzzpdPoParamsObj obj)
			: base(obj)
		{
			SelParams = obj.SelParams;
			Sum = obj.Sum;
			mDateStart = obj.mDateStart;
			mDateStop = obj.mDateStop;
			mRapName = obj.mRapName;
			// The copy shares the same VehicleIds sequence instance.
			VehicleIds = obj.VehicleIds;
		}

        public string GetVehiclesIDCommaString()
        {
            // A null sequence gives an empty string rather than an exception.
            if (VehicleIds != null)
                return AGS.IntListToStr(VehicleIds.ToList());
            else
                return string.Empty;

        }

        public string GetVehiclesIDCommaStringFilteredByTags()
        {
            // Passes both the id list and its comma-string form to the inherited tag filter, then
            // joins the filtered ids back into a string.
            return AGS.IntListToStr(GetLstMOsFromCarTags(VehicleIds.ToList(), GetVehiclesIDCommaString()));
        } 

		public IEnumerable<int> VehicleIds { get; set; }

		#region class properties
		private DateTime mDateStart;
		public DateTime DateStart
		{
			get { return mDateStart; }
			set { mDateStart = value; }
		}

		private DateTime mDateStop;
		public DateTime DateStop
		{
			get { return mDateStop; }
			set { mDateStop = value; }
		}

		private string mRapName;
		public string RapName
		{
			get { return mRapName; }
			set { mRapName = value; }
		}
		#endregion

		#region IReportParameters
		public string Serialize()
		{
			return String.Empty;
		}

		public ReportMainParameter GetMainParameter()
		{
			return null;
		}

		public void Deserialize(string xml)
		{
			;
		}
		#endregion;

        /// <summary>Description of the chosen objects for the report header.</summary>
        public string SelParams { get; set; }

        /// <summary>true: one sum for the period; false: by intervals.</summary>
        public bool Sum { get; set; }
    }
}
