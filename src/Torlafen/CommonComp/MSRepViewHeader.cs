/*
 * Holds the header values a report shows and turns them into ReportParameter lists whose names
 * must match parameters declared in the RDLC templates. The constructor calls FillMembers, which
 * seeds the logo and company lines from the current user's header configuration. It also seeds the
 * generation time, user name, localized labels and application version, and puts placeholders into
 * the report-specific fields. Callers then overwrite properties and add to the exposed
 * HiddenColumns, ColumnsNames and OtherParams collections before the export and viewer code read
 * them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using Torlafen.LangTools;
using System.Linq;
using Torlafen.Kernel;


namespace Torlafen.CommonComp
{
	/// <summary>
	/// Header for Microsoft ReportView report.
	/// Parameter names are used in RDLC template.
	/// </summary>
	public class MSRepViewHeader
	{
		#region Members

		protected Image mImageLogo;
		protected string mFirmLine1;
		protected string mFirmLine2;
		protected string mFirmLine3;
		protected string mRepParamsLine1;
		protected string mRepParamsLine2;
		/// <summary>
		/// FillMembers sets this again, so the initializer value is replaced during construction.
		/// </summary>
		protected DateTime mRepGenDateTime = DateTime.Now;
		protected string mRepGenDateTimeLabel;
		protected string mRepGenUser;
		protected string mRepGenUserLabel;
		protected string mGaltavanAplVer;
		protected string mRepSymbol;
		protected string mRepSymbolLabel;
		protected DateTime mRepStart;
		protected DateTime mRepStop;
		protected string mRepPeriodLabel;
		protected string mRepTitle;
        protected string mRepSumLabel;
		protected bool mLandscape;
		/// <summary>
		/// Indices of template columns to remove; the export code passes a copy of this list to the
		/// template rewrite.
		/// </summary>
		protected List<int> mHiddenColumns = new List<int>();
		/// <summary>
		/// Column captions, sent in order as ExtraParam0, ExtraParam1 and so on in table view.
		/// </summary>
		protected List<string> mColumnsNames = new List<string>();
		/// <summary>
		/// Extra parameters sent under their own key names whenever the view-type overload of
		/// GetParamList is used.
		/// </summary>
		protected Dictionary<string, string> mOtherParams = new Dictionary<string,string>();
        /// <summary>
        /// Null means no FuelRound parameter is sent at all.
        /// </summary>
        protected int? mFuelRound;

		#endregion

		/// <summary>
		/// Init members.
		/// </summary>
		public MSRepViewHeader()
		{
			// Runs FillMembers, so building a header needs AGS.Glob.User and LC.Localizer to be
			// available.
			FillMembers();
		}

        public override string ToString()
        {
            return "mImageLogo   " + mImageLogo.ToString() + "\r\n" +
                   "mFirmLine1   " + mFirmLine1.ToString() + "\r\n" +
                   "mFirmLine2   " + mFirmLine2.ToString() + "\r\n" +
                   "mFirmLine3   " + mFirmLine3.ToString() + "\r\n" +
                   "mRepParamsLi " + mRepParamsLine1.ToString() + "\r\n" +
                   "mRepParamsLi " + mRepParamsLine2.ToString() + "\r\n" +
                   "mRepGenDateT " + mRepGenDateTime.ToString() + "\r\n" +
                   "mRepGenUser  " + mRepGenUser.ToString() + "\r\n" +
                   "mGaltavanAplVe" + mGaltavanAplVer.ToString() + "\r\n" +
                   "mRepSymbol   " + mRepSymbol.ToString() + "\r\n" +
                   "mRepStart    " + mRepStart.ToString() + "\r\n" +
                   "mRepStop     " + mRepStop.ToString() + "\r\n" +
                   "mRepTitle    " + mRepTitle.ToString();
        }

		/// <summary>
		/// Builds the seventeen standard parameters, plus FuelRound when it has a value. The false
		/// argument keeps each parameter out of the viewer's prompt area. Dates are sent as
		/// DateTime.ToString() text, so their format follows the current culture.
		/// </summary>
		public List<ReportParameter> GetParamList()
		{
			List<ReportParameter> list = new List<ReportParameter>();

			list.Add(new ReportParameter("FirmLine1", mFirmLine1, false));
			list.Add(new ReportParameter("FirmLine2", mFirmLine2, false));
			list.Add(new ReportParameter("FirmLine3", mFirmLine3, false));
			list.Add(new ReportParameter("RepParamsLine1", mRepParamsLine1 , false));
			list.Add(new ReportParameter("RepParamsLine2", mRepParamsLine2 , false));
			
			list.Add(new ReportParameter("RepGenDateTime", mRepGenDateTime.ToString(), false));
			list.Add(new ReportParameter("RepGenDateTimeLabel", mRepGenDateTimeLabel, false));
			list.Add(new ReportParameter("RepGenUser", mRepGenUser, false));
			list.Add(new ReportParameter("RepGenUserLabel", mRepGenUserLabel, false));
			list.Add(new ReportParameter("GaltavanAplVer", mGaltavanAplVer, false));
			list.Add(new ReportParameter("RepSymbol", mRepSymbol, false));
			list.Add(new ReportParameter("RepStart", mRepStart.ToString(), false));
			list.Add(new ReportParameter("RepStop", mRepStop.ToString(), false));
            list.Add(new ReportParameter("RepPeriodLabel", mRepPeriodLabel, false));
			list.Add(new ReportParameter("RepTitle", mRepTitle, false));
			list.Add(new ReportParameter("RepSumLabel", mRepSumLabel, false));
            list.Add(new ReportParameter("RepSymbolLabel", mRepSymbolLabel, false));
            if (this.mFuelRound.HasValue)
            {
                list.Add(new ReportParameter("FuelRound", this.mFuelRound.Value.ToString(), false));
            }
            

			return list;
		}

		/// <summary>
		/// For example, ColumnsNames {"Date", "Km"} in TableView adds ExtraParam0=Date and
		/// ExtraParam1=Km; other view types skip these but still get OtherParams.
		/// </summary>
		public List<ReportParameter> GetParamList(RVViewType viewType)
		{
			List<ReportParameter> list = GetParamList();

			if (viewType == RVViewType.TableView)
			{
				for (int i = 0; i < mColumnsNames.Count; i++)
				{
					list.Add(new ReportParameter(String.Format("ExtraParam{0}", i), mColumnsNames[i], false));
				}
			}

			// OtherParams come last, in dictionary enumeration order.
			foreach (KeyValuePair<string, string> kvp in mOtherParams)
			{
				list.Add(new ReportParameter(kvp.Key, kvp.Value, false));
			}

			return list;
		}

		public void FillMembers()
		{
			// Reads the current user's header configuration on each call, so calling FillMembers
			// again resets every field it sets, including the generation time.
			ReportHeaderConfig hdrConfig = AGS.Glob.User.GetUserHdrConfig();


			if (hdrConfig != null)
			{
				mImageLogo = hdrConfig.Logo;

				// The property reads the field just set, so a config without a logo gets a blank
				// 20x20 bitmap, just as a missing config does.
				if (ImageLogo == null)
				{
					mImageLogo = new Bitmap(20, 20);
				}

				// With a config, an empty line becomes a single space; without one, the lines stay
				// empty strings.
				mFirmLine1 = hdrConfig.FormatedLine1.Length > 0 ? hdrConfig.FormatedLine1 : " ";
				mFirmLine2 = hdrConfig.FormatedLine2.Length > 0 ? hdrConfig.FormatedLine2 : " ";
				mFirmLine3 = hdrConfig.FormatedLine3.Length > 0 ? hdrConfig.FormatedLine3 : " ";
			}
			else
			{
				mImageLogo = new Bitmap(20, 20);
				mFirmLine1 = "";
				mFirmLine2 = "";
				mFirmLine3 = "";
			}

			mRepGenDateTime = DateTime.Now;
			mRepGenDateTimeLabel = LC.Localizer["StdReports.RepGenDateTimeLabel"];

			// An empty name and last name give " ", of length 1, so Login is used; name "A" with
			// an empty last name gives "A ", of length 2, which is kept.
			string tmp = AGS.Glob.User.Name + " " + AGS.Glob.User.LastName;
			if (tmp.Length < 2)//length > 1
			{
				tmp = AGS.Glob.User.Login;
			}
			mRepGenUser = tmp;

			mRepGenUserLabel = LC.Localizer["StdReports.RepGenUser"];

			mGaltavanAplVer = Application.ProductVersion;

			// The period starts and stops at the generation time until the caller sets RepStart
			// and RepStop.
			mRepStart = mRepGenDateTime;
			mRepStop = mRepGenDateTime;
			mRepPeriodLabel = LC.Localizer["StdReports.RepPeriodLabel"] + ": ";

			// The report-specific fields start as a single space for the caller to overwrite.
			mRepTitle = " ";
			mRepParamsLine1 = " ";
			mRepParamsLine2 = " ";

			mRepSymbol = " ";
			mRepSymbolLabel = LC.Localizer["StdReports.RepSymbolLabel"] + ": ";
			mRepSumLabel = LC.Localizer["StdReports.RepSumLabel"];
		}

		#region Public Properties

		public Image ImageLogo
		{
			get { return mImageLogo; }
			set { mImageLogo = value; }
		}

		public string FirmLine1
		{
			get { return mFirmLine1; }
			set { mFirmLine1 = value; }
		}

		public string FirmLine2
		{
			get { return mFirmLine2; }
			set { mFirmLine2 = value; }
		}

		public string FirmLine3
		{
			get { return mFirmLine3; }
			set { mFirmLine3 = value; }
		}

		public string RepParamsLine1
		{
			get { return mRepParamsLine1; }
			set { mRepParamsLine1 = value; }
		}

		public string RepParamsLine2
		{
			get { return mRepParamsLine2; }
			set { mRepParamsLine2 = value; }
		}

		public DateTime RepGenDateTime
		{
			get { return mRepGenDateTime; }
			set { mRepGenDateTime = value; }
		}

		public string RepGenDateTimeLabel
		{
			get { return mRepGenDateTimeLabel; }
			set { mRepGenDateTimeLabel = value; }
		}

		public string RepGenUserLabel
		{
			get { return mRepGenUserLabel; }
			set { mRepGenUserLabel = value; }
		}

		public string RepGenUser
		{
			get { return mRepGenUser; }
			set { mRepGenUser = value; }
		}

		public string GaltavanAplVer
		{
			get { return mGaltavanAplVer; }
			set { mGaltavanAplVer = value; }
		}

		public string RepSymbol
		{
			get { return mRepSymbol; }
			set { mRepSymbol = value; }
		}

		public string RepSymbolLabel
		{
			get { return mRepSymbolLabel; }
			set { mRepSymbolLabel = value; }
		}

		public DateTime RepStart
		{
			get { return mRepStart; }
			set { mRepStart = value; }
		}

		public DateTime RepStop
		{
			get { return mRepStop; }
			set { mRepStop = value; }
		}

		public string RepPeriodLabel
		{
			get { return mRepPeriodLabel; }
			set { mRepPeriodLabel = value; }
		}

		public string RepTitle
		{
			get { return mRepTitle; }
			set { mRepTitle = value; }
		}

        public string RepSumLabel
        {
            get
            {
                return mRepSumLabel;
            }
            set
            {
                mRepSumLabel = value;
            }
        }

		public bool Landscape
		{
			get { return mLandscape; }
			set { mLandscape = value; }
		}

        public int? FuelRound
        {
            get { return mFuelRound; }
            set { mFuelRound = value; }
        }

		/// <summary>
		/// Returns the live list, so callers add hidden column indices to it directly; it has no
		/// setter.
		/// </summary>
		public List<int> HiddenColumns
		{
			get { return mHiddenColumns; }
		}

		public bool HasHiddenColumns
		{
			get
			{
				// True once any index is in the list, the same test the export code makes with
				// Count > 0.
				return HiddenColumns.Any();
			}
		}

		/// <summary>
		/// Also the live list; its order decides which caption becomes which ExtraParam number.
		/// </summary>
		public List<string> ColumnsNames
		{
			get { return mColumnsNames; }
		}

		public Dictionary<string, string> OtherParams
		{
			get { return mOtherParams; }
		}

		#endregion




    }
}
