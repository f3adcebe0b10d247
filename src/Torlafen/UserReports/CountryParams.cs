/*
 * Edits the parameters for a report that runs either for vehicles or for workers. The two radio
 * buttons decide which explorer-bar groups are visible and which checkbox texts are shown. Reading
 * Parameters runs CheckData, which copies the dates, tree selections, tags and report types into
 * the shared mReportParams and validates them, returning null on the first missing choice. Setting
 * Parameters stores the object and pushes it back into the controls through SetContent.
 * InitContent prepares the trees, tag lists, colours and default dates.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.CommonComp;
using System.Linq;
using DevComponents.DotNetBar;

namespace Torlafen.UserReports
{
	public partial class CountryParams : Torlafen.Reports.ReportParams, Torlafen.LangTools.ILocalizable, Torlafen.Plugins.IFormInitialize
	{
        /// <summary>
        /// Raised with true when worker mode is selected and false for vehicle mode. Both radio
        /// buttons share one handler, so a single switch can raise it twice.
        /// </summary>
        public event VisibleColumsTachoDelegate OnShowHideColumnsTacho;

        /// <summary>
        /// The Parameters getter returns this same instance, so a later CheckData call overwrites
        /// fields on an object a caller may already hold.
        /// </summary>
        CountryParamsObj mReportParams = new CountryParamsObj();

        public CountryParams()
		{
			InitializeComponent();
			// Must follow InitializeComponent because it replaces the designer's checkbox texts;
			// only the vehicle texts are set, which matches the vehicle radio button being checked
			// by default.
			Localize();
			DoubleBuffered = true;
		}

        /// <summary>
        /// When no localizer is loaded, the designer texts stay as they are.
        /// </summary>
        public void Localize()
		{
            if (Torlafen.LangTools.LC.Localizer != null)
			{
                ChBSummaryType.Text = Torlafen.LangTools.LC.Localizer["UserReports.CountryRepChBSummaryTypeCars"];
                ChBDetailsType.Text = Torlafen.LangTools.LC.Localizer["UserReports.CountryRepChBDetailsTypeCars"];
			}
		}

        /// <summary>
        /// Always returns true. Both trees and both tag controls are initialized, whichever mode is
        /// active, so switching modes later needs no further setup. Default dates are the current
        /// month with a monthly period.
        /// </summary>
        public override bool InitContent()
        {
            InitColors();
            AGS.CacheMgr.RefreshCache(Torlafen.DataTypes.CardFiles.cmPrivatePerson);
            MOTree.Initialize();
            WorkersTree.Initialize();
            Tags.InitControl();
            TagsProfessions.InitControl();

            SetDefaultDates("Country", EReportDefDates.rdCurrentMonth, Torlafen.Reports.EPeriods.prMonth);
            return true;
        }

		/// <summary>
		/// Both checked-ID lists are stored whatever the mode, but only the list for the active
		/// mode is validated. Fields assigned before a failing check stay on mReportParams.
		/// Example: vehicle mode with 3 vehicles checked, "all" unticked and no tag selected shows
		/// the car-tag warning and returns false.
		/// </summary>
		bool CheckData()
        {
			if (mReportParams == null)
				mReportParams = new CountryParamsObj();

			mReportParams.DateStart = DtRange.StartUTC;
			mReportParams.DateStop = DtRange.StopUTC;
            mReportParams.RepModeIsCars = RadioButtonRaportCars.Checked;
            mReportParams.MOList = MOTree.GetCheckedObjectsIDs().ToList();
            mReportParams.WorkersList = WorkersTree.GetCheckedObjectsIDs().ToList();
            if (mReportParams.RepModeIsCars)
            {
                if (mReportParams.MOList == null)
			{
                    TorlafenMessageBox.Show(Torlafen.LangTools.LC.Localizer["StdReports.NotSelectedMO"],
                            Torlafen.LangTools.LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
			}
                if (mReportParams.MOList.Count < 1)
			{
                    TorlafenMessageBox.Show(Torlafen.LangTools.LC.Localizer["StdReports.NotSelectedMO"],
                            Torlafen.LangTools.LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
			}

                // Tag settings are copied only in vehicle mode, so in worker mode these fields
                // keep whatever values they held before.
                mReportParams.AllCars = Tags.CheckedAll;
                mReportParams.Sum = Tags.TagsSumm;
                mReportParams.TagsList = Tags.SelectedTagsList;
                mReportParams.TagsNames = Tags.SelectedTagsNames;

                if (!mReportParams.AllCars
                    && mReportParams.TagsList.Count == 0)
                {
                    TorlafenMessageBox.Show(Torlafen.LangTools.LC.Localizer["StdReports.NotSelectedCarTag"],
                            Torlafen.LangTools.LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                    return false;
                }
            
            }
            else
            {
                if (mReportParams.WorkersList == null)
                {
                    TorlafenMessageBox.Show(Torlafen.LangTools.LC.Localizer["StdReports.NotSelectedWorkers"],
                            Torlafen.LangTools.LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                    return false;
                }
                if (mReportParams.WorkersList.Count < 1)
                {
                    TorlafenMessageBox.Show(Torlafen.LangTools.LC.Localizer["StdReports.NotSelectedWorkers"],
                            Torlafen.LangTools.LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                    return false;
                }

                // Profession tag settings go into the nested WorkersTreeParamsObj and are copied
                // only in worker mode.
                mReportParams.WorkersTreeParamsObj.AllWorkers = TagsProfessions.CheckedAll;
                mReportParams.WorkersTreeParamsObj.ProfList = TagsProfessions.SelectedTagsList;
                mReportParams.WorkersTreeParamsObj.ProfNames = TagsProfessions.SelectedTagsNames;

                if (!mReportParams.WorkersTreeParamsObj.AllWorkers
                    && mReportParams.WorkersTreeParamsObj.ProfList.Count == 0)
                {
                    TorlafenMessageBox.Show(Torlafen.LangTools.LC.Localizer["StdReports.NotSelectedAppointment"],
                            Torlafen.LangTools.LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                    return false;
                }
            }

            // At least one of the details and summary outputs must be ticked; ticking both is
            // allowed.
            if(!ChBDetailsType.Checked 
                && !ChBSummaryType.Checked)
            {
                TorlafenMessageBox.Show(Torlafen.LangTools.LC.Localizer["StdReports.NotSelectedLPGReportType"],
                            Torlafen.LangTools.LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }

            mReportParams.DetailsRep = ChBDetailsType.Checked;
            mReportParams.SummaryRep = ChBSummaryType.Checked;

			return true;
		}

		/// <summary>
		/// A null argument is ignored. Setting the radio buttons fires RaportType_CheckedChanged,
		/// which also updates group visibility. Only the active mode's selections are restored, and
		/// Sum maps to TagsSumm while its inverse maps to TagsInter.
		/// </summary>
		public override void SetContent(IReportParameters par)
		{
			if (par == null)
				return;

            
			base.SetContent(par);
            // The argument must be a CountryParamsObj; any other type yields null here and the
            // next line throws.
            CountryParamsObj rp = par as CountryParamsObj;
            
            RadioButtonRaportCars.Checked = rp.RepModeIsCars;
            RadioButtonRaportWorkers.Checked = !rp.RepModeIsCars;
            if (rp.RepModeIsCars)
            {
                Tags.CheckedAll = rp.AllCars;
                Tags.TagsSumm = rp.Sum ? true : false;
                Tags.TagsInter = rp.Sum ? false : true;
                MOTree.CheckObjects(rp.MOList);
            }
            else
            {
                TagsProfessions.CheckedAll = rp.WorkersTreeParamsObj.AllWorkers;
                WorkersTree.CheckObjects(rp.WorkersList);
            }

		}

		/// <summary>
		/// Returns null in design mode or when validation fails, so a null result means the report
		/// should not run.
		/// </summary>
		[Browsable(false)]
		public override IReportParameters Parameters
		{
			get
			{
				if (!base.DesignMode)
				{
					if (CheckData())
					{
						return mReportParams;
					}
					else
						return null;
				}
				else
					return null;
			}
			set
			{
                // A direct cast, so a value of another type throws. A null value is stored, and
                // CheckData later recreates the object.
                mReportParams = (CountryParamsObj)value;
                SetContent(value);
			}
		}

        private void ShowHideTachoColumns(bool show)
        {
            if (OnShowHideColumnsTacho != null)
                OnShowHideColumnsTacho(show);
        }

        /// <summary>
        /// Works as an accordion: the group that stays expanded after a click collapses every other
        /// group, matched by Name. If the click collapsed the group, nothing else changes.
        /// </summary>
        private void explorerBarGroupItem_Click(object sender, EventArgs e)
        {
            ExplorerBarGroupItem element = sender as ExplorerBarGroupItem;
            if (element == null)
                return;
            if (!element.Expanded)
                return;

            foreach (ExplorerBarGroupItem item in explorerBar1.Groups)
                if (item.Name.Equals(element.Name))
                    item.Expanded = true;
                else
                    item.Expanded = false;
        }
       
        /// <summary>
        /// Replaces the designer's green colour scheme at run time. The background takes
        /// BackPanelDt's colours, and the expand-button colours are copied from the title colours
        /// only after those are set, so the two match.
        /// </summary>
        private void InitColors()
        {
            explorerBar1.ThemeAware = false;
            explorerBar1.BackStyle.BackColor = BackPanelDt.Style.BackColor1.Color;
            explorerBar1.BackStyle.BackColor2 = BackPanelDt.Style.BackColor2.Color;

            foreach (ExplorerBarGroupItem item in explorerBar1.Groups)
            {
                item.TitleStyle.TextColor = Color.Black;
                item.TitleHotStyle.TextColor = Color.Brown;

                item.TitleStyle.BackColor = SystemColors.ActiveBorder;
                item.TitleStyle.BackColor2 = SystemColors.ActiveBorder;
                item.TitleHotStyle.BackColor = SystemColors.ActiveCaption;
                item.TitleHotStyle.BackColor2 = SystemColors.ActiveCaption;

                item.ExpandBackColor = item.TitleStyle.BackColor2;
                item.ExpandHotBackColor = item.TitleStyle.BackColor;
                item.ExpandHotForeColor = item.TitleStyle.TextColor;
            }
        }

        /// <summary>
        /// Handles both radio buttons and reads only the vehicle button, so the result does not
        /// depend on the sender. Worker mode asks for the tacho columns to be shown.
        /// </summary>
        private void RaportType_CheckedChanged(object sender, EventArgs e)
        {
            bool showcar = RadioButtonRaportCars.Checked;

            ShowHideTachoColumns(!showcar);

            if(showcar){
                explorerBarGroupItemCars.Visible = true;
                explorerBarGroupItemWorkers.Visible = false;
                explorerBarGroupItemCarsTags.Visible = true;
                explorerBarGroupItemProfessionTags.Visible = false;

                ChBSummaryType.Text = Torlafen.LangTools.LC.Localizer["UserReports.CountryRepChBSummaryTypeCars"];
                ChBDetailsType.Text = Torlafen.LangTools.LC.Localizer["UserReports.CountryRepChBDetailsTypeCars"];
            }else{
                explorerBarGroupItemCars.Visible = false;
                explorerBarGroupItemWorkers.Visible = true;
                explorerBarGroupItemCarsTags.Visible = false;
                explorerBarGroupItemProfessionTags.Visible = true;

                ChBSummaryType.Text = Torlafen.LangTools.LC.Localizer["UserReports.CountryRepChBSummaryTypeWorkers"];
                ChBDetailsType.Text = Torlafen.LangTools.LC.Localizer["UserReports.CountryRepChBDetailsTypeWorkers"];
            }
    
            // Makes the bar repaint and lay out its groups again after their visibility has
            // changed.
            explorerBar1.Refresh();
        }

	}
}
