using System;
using System.Collections.Generic;

using Torlafen.DBTools;
using Torlafen.Kernel;
using Torlafen.LangTools;

namespace Torlafen.Reports
{
	/// <summary>
	/// Parametry raportu RFPS_PO.
	/// </summary>
	public class RfPsPoParamsObj : IReportParameters
	{
		DateTime mDateStart;
		DateTime mDateStop;
		string mRapName;

		int mUnitId;
		string mOrgUnitName;

		/// <summary>
		/// Konstruktor
		/// </summary>
		public RfPsPoParamsObj()
		{
			// Both dates default to local time, while the panel fills them with UTC values. Unit
			// and tag ids start at -1.
			mDateStart = DateTime.Now;
			mDateStop = DateTime.Now;

			mOrgUnitName = "";
			mUnitId = -1;
		}

		/// <summary>
		/// Konstruktor
		/// </summary>
		public RfPsPoParamsObj(RfPsPoParamsObj obj)
		{
			// A null obj throws NullReferenceException.
			mDateStart = obj.mDateStart;
			mDateStop = obj.mDateStop;
			mRapName = obj.mRapName;

			this.mOrgUnitName = obj.mOrgUnitName;
			this.mUnitId = obj.mUnitId;
			this.mTagId = obj.TagId;

			// mAreas is already a fresh list from its field initializer. The ids are copied into
			// it, so later changes to either list do not reach the other.
			mAreas.Clear();
			mAreas.AddRange(obj.Areas);
		}


		/// <summary>
		/// Data i czas startu 
		/// </summary>
		public DateTime DateStart
		{
			get { return mDateStart; }
			set { mDateStart = value; }
		}

		/// <summary>
		/// Data i czas zakoñczenia
		/// </summary>
		public DateTime DateStop
		{
			get { return mDateStop; }
			set { mDateStop = value; }
		}


		/// <summary>
		/// Nazwa raportu
		/// </summary>
		public string RapName
		{
			get { return mRapName; }
			set { mRapName = value; }
		}


		#region Implement interface IReportParameters

		/// <summary>
		/// Serializacja
		/// </summary>
		/// <returns></returns>
		public string Serialize()
		{
			return "";
		}

		/// <summary>
		/// Zwraca obiekt, zawieraj¹cy dane wykorzystne na stronie g³ównej raportu:
		/// daty i czasy filtrowania danych w raporcie,
		/// nazwa pojazdu, nazwa w³aœciciela, nazwa za³ogi, nazwa w³aœciwieck jednostki organizacyjnej
		/// </summary>
		/// <returns></returns>
		public ReportMainParameter GetMainParameter()
		{
			return null;
		}

		/// <summary>
		/// Deserializacja
		/// </summary>
		/// <param name="xml"></param>
		public void Deserialize(string xml)
		{
		}
		#endregion

		/// <summary>
		/// Id jednostki organizacyjnej
		/// </summary>
		public int UnitId
		{
			get { return mUnitId; }
			set { mUnitId = value; }
		}


		/// <summary>
		/// Nazwa jednostki organizacyjnej
		/// </summary>
		public string OrgUnitName
		{
			get { return mOrgUnitName; }
			set { mOrgUnitName = value; }
		}

		/// <summary>
		/// The getter hands out the live list, so Clear or Add by a caller changes this object
		/// directly.
		/// </summary>
		List<int> mAreas = new List<int>();

		/// <summary>
		/// Wybrane do raportu obszary. Tablica identyfikatorów.
		/// </summary>
		public List<int> Areas
		{
			get { return mAreas; }
			set { mAreas = value; }
		}

		/// <summary>
		/// -1 is the starting value, also kept by the default constructor.
		/// </summary>
		int mTagId = -1;
		/// <summary>
		/// Wybrany tag.
		/// </summary>
		public int TagId
		{
			get { return mTagId; }
			set { mTagId = value; }
		}
	}
}
