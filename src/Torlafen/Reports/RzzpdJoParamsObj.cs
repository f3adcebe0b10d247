using System;
using Torlafen.Kernel;

namespace Torlafen.Reports
{
	/// <summary>
	/// Pārskats par patērētiem degvielas līdzekļiem parametri
	/// </summary>
	public class RzzpdJoParamsObj : IReportParameters
	{
        private DateTime mDateStart;
        private DateTime mDateStop;
		private string mRapName;
        private int[] mOrgUnits;
		private string mSelParams;

		/// <summary>
		/// konstruktors
		/// </summary>
		public RzzpdJoParamsObj()
		{
            // Defaults are local times; the parameter panel overwrites them with UTC values.
            mDateStart = DateTime.Now;
            mDateStop = DateTime.Now;
			// OrgUnits starts null, and the copy constructor needs it set.
			mOrgUnits = null;
			mSelParams = "";
		}

		/// <summary>
		/// konstruktors
		/// </summary>
		/// <param name="obj"></param>
		public RzzpdJoParamsObj(RzzpdJoParamsObj obj)
		{
            mDateStart = obj.mDateStart;
            mDateStop = obj.mDateStop;
            mRapName = obj.mRapName;
			// obj and its OrgUnits must not be null. The array is copied, so changes to the source
			// array do not reach this object.
			mOrgUnits = new int[obj.mOrgUnits.Length];
            Array.Copy(obj.mOrgUnits, mOrgUnits, obj.mOrgUnits.Length);
			mSelParams = obj.mSelParams;
		}

		/// <summary>
		/// datuma sākuma vērtība
		/// </summary>
		public DateTime DateStart
		{
			get
			{
				return mDateStart;
			}
			set
			{
				mDateStart = value;
			}
		}

		/// <summary>
		/// datuma beigu vērtība
		/// </summary>
		public DateTime DateStop
		{
			get
			{
				return mDateStop;
			}
			set
			{
				mDateStop = value;
			}
		}

		/// <summary>
		/// Ataskaitas nosaukums
		/// </summary>
		public string RapName
		{
			get
			{
				return mRapName;
			}
			set
			{
				mRapName = value;
			}
		}

		public string Serialize()
		{
			string xml = "";
			
			return xml;
		}

		public ReportMainParameter GetMainParameter()
		{
			return null;
		}

		public void Deserialize(string xml)
		{

		}

		public int[] OrgUnits
		{
			get
			{
				return mOrgUnits;
			}
			set
			{
				mOrgUnits = value;
			}
		}

		/// <summary>
		/// Names of the checked units, shown in the report headers.
		/// </summary>
		public string SelParams
		{
			get
			{
				return mSelParams;
			}
			set
			{
				mSelParams = value;
			}
		}
	}
}
