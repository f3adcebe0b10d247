/*
 * Holds the inputs for one report run: a date range, a vehicle name and two numeric identifiers.
 * The copy constructor duplicates every field, and the table view casts its parameters to this
 * type and reads DateStart, DateStop and VehicleName from it.
 */
using System;
using System.Windows.Forms;

using Torlafen.Kernel;

namespace Torlafen.Reports
{
	public class RszdaPoParamsObj : IReportParameters
	{
		private DateTime mDateStart;
		private DateTime mDateStop;
		private string mRapName;

		private int mMOID;
		private int mAggregationID;

		private string mVehicleName;

		public RszdaPoParamsObj()
		{
			mDateStart = DateTime.Now;
			mDateStop = DateTime.Now;
			mVehicleName = "";
			// MOID starts at -1 and AggregationID at 0. RapName is left null by this constructor,
			// while VehicleName starts as an empty string.
			mMOID = -1;
			mAggregationID = 0;
		}

		/// <summary>
		/// Copies the fields one by one, so a null argument throws NullReferenceException.
		/// </summary>
		public RszdaPoParamsObj(RszdaPoParamsObj obj)
		{
			this.mDateStart = obj.mDateStart;
			this.mDateStop = obj.mDateStop;
			this.mRapName = obj.mRapName;
			this.mVehicleName = obj.mVehicleName;
			this.mMOID = obj.mMOID;
			this.mAggregationID = obj.mAggregationID;
		}



		public System.DateTime DateStart
		{
			get { return mDateStart; }
			set { mDateStart = value; }
		}

		public System.DateTime DateStop
		{
			get { return mDateStop; }
			set { mDateStop = value; }
		}

		public string RapName
		{
			get { return mRapName; }
			set { mRapName = value; }
		}

		public string Serialize()
		{
			return "";
		}

		public ReportMainParameter GetMainParameter()
		{
			return null;
		}

		public void Deserialize(string xml) { }

		public int MOID
		{
			get { return mMOID; }
			set { mMOID = value; }
		}

		public int AggregationID
		{
			get { return mAggregationID; }
			set { mAggregationID = value; }
		}

		public string VehicleName
		{
			get { return mVehicleName; }
			set { mVehicleName = value; }
		}
	}

}
