/*
 * Holds the date range, report name and chosen user for one report run, with a copy constructor
 * for duplicating a set.
 */
using System;

using Torlafen.Kernel;

namespace Torlafen.Reports
{
	/// <summary>
	/// Summary description for RuraSzUParamsObj.
	/// </summary>
	public class RuraSzUParamsObj : IReportParameters
	{
		private DateTime mDateStart;
		private DateTime mDateStop;
		private string mRapName;
		/// <summary>
		/// Stays -1, with an empty name, until CheckData on the parameters form stores the selected
		/// user.
		/// </summary>
		private int mIdDBUser = -1;
		private string mUserName = "";

		/// <summary>
		/// Tworzy nowy obiekt parametrów.
		/// </summary>
		public RuraSzUParamsObj()
		{
			// Current local time is only a starting value; the parameters form replaces both dates
			// with UTC values.
			mDateStart = DateTime.Now;
			mDateStop = DateTime.Now;
			mIdDBUser = -1;
			mUserName = "";
		}

		/// <summary>
		/// Copies every field. obj must not be null, since its fields are read directly.
		/// </summary>
		public RuraSzUParamsObj(RuraSzUParamsObj obj)
		{
			this.mDateStart	= obj.mDateStart;
			this.mDateStop	= obj.mDateStop;
			this.mRapName = obj.mRapName;
			this.mIdDBUser	= obj.mIdDBUser;
			this.mUserName = obj.mUserName;
		}

		#region IResultParams Members

		/// <summary>
		/// Data pocz¹tkowa w UTC.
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
		/// Data koñcowa w UTC.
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
			return "";
		}

		public ReportMainParameter GetMainParameter()
		{
			return null;
		}

		public void Deserialize(string xml)
		{
		}

		#endregion



		public int IdDBUser
		{
			get
			{
				return mIdDBUser;
			}
			set
			{
				mIdDBUser = value;
			}
		}
		public string UserName
		{
			get
			{
				return mUserName;
			}
			set
			{
				mUserName = value;
			}
		}
	}
}
