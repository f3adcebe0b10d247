/*
 * Builds the parameter form for the report registered under the key RZCP_PO. The form offers a
 * vehicle tree, a tag list with an all-vehicles switch and a sum/intersection choice, alongside
 * the date range provided by ReportParams. The constructor builds the controls and applies
 * localized texts, and InitContent then loads the tree and tags and sets the default dates.
 * Reading Parameters runs CheckData, which copies the controls into the single RzcpPoParamsObj
 * held in mReportParams and yields null after a warning when a required selection is missing.
 * Assigning Parameters, or calling SetContent, pushes a stored object back into the controls.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using FentaTo;
using Torlafen.DataTypes;
using Torlafen.CommonComp;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using Torlafen.CommonComp.TreeControls;
using Torlafen.Plugins;

namespace Torlafen.Reports
{
    public partial class RzcpPoParams : Torlafen.Reports.ReportParams, ILocalizable, IFormInitialize
    {
        /// <summary>
        /// Created up front and reused. Every successful read of Parameters mutates and returns
        /// this same instance rather than a new one.
        /// </summary>
        RzcpPoParamsObj mReportParams = new RzcpPoParamsObj();

        public RzcpPoParams()
        {
            // Must run before Localize, since Localize writes to controls that only exist after
            // InitializeComponent.
            InitializeComponent();

            Localize();
        }

        public void Localize()
        {
            //указатель на локализатор
            if (LC.Localizer == null) 
            { 
                // With no localizer, the designer's placeholder texts (the ones prefixed with
                // "---") stay visible.
                return; 
            }

            BevelLUnit.Text = LC.Localizer["StdReports.RepBevelVehicles"];
            Tooltips.SetSuperTooltip(RBSum, new SuperTooltipInfo(LC.Localizer["UserReports.RBSumTitle2"],
                "",
                LC.Localizer["StdReports.RBSumHint"],
                null, null, DevComponents.DotNetBar.eTooltipColor.Silver));
            Tooltips.SetSuperTooltip(RBInter, new SuperTooltipInfo(LC.Localizer["UserReports.RBInterTitle2"],
                "",
                LC.Localizer["StdReports.RBInterHint"],
                null, null, DevComponents.DotNetBar.eTooltipColor.Silver));
            BevelTags.Text = LC.Localizer["StdReports.RepBevelTags"];
            CheckAllTags.Text = LC.Localizer["StdReports.RepCheckAllTags"];
            BevelLUnit.Text = LC.Localizer["StdReports.RepBevelLUnit"];

            RBSum.Text = LC.Localizer["StdReports.RBSum2"];
            RBInter.Text = LC.Localizer["StdReports.RBInter2"];
        }

        public override bool InitContent()
        {
            // Fills the vehicle tree and then all vehicle tags. Setting CheckAllTags to true
            // raises CheckAllTags_CheckedChanged, because the designer leaves it unchecked. That
            // handler disables the tag list and the sum/intersection choice.
            VehiclesTree.Initialize();
            TagListView.FillVehicleTags(null);

            SetDefaultDates("RZCP_PO");
            CheckAllTags.Checked = true;

            return true;
        }

        bool CheckData()
        {
            // A null here can come from assigning null to Parameters; a fresh object is created so
            // validation can proceed.
            if (mReportParams == null)
            {
                mReportParams = new RzcpPoParamsObj();
            }

            mReportParams.DateStart = DtRange.StartUTC;
            mReportParams.DateStop = DtRange.StopUTC;

            mReportParams.VehicleIds = VehiclesTree.GetCheckedObjectsIDs();
            // At least one vehicle is required. On failure, the dates assigned above stay on
            // mReportParams.
            if (mReportParams.VehicleIds == null || !mReportParams.VehicleIds.Any())
            {
                TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedMO"], 
                                    LC.Localizer["Messages.Warning"], 
                                    MessageBoxButtons.OK, 
                                    MessageBoxIconA.Exclamation); 
                return false;
            }

            mReportParams.Sum = RBSum.Checked;
            mReportParams.AllCars = CheckAllTags.Checked;
            mReportParams.TagsList = TagListView.CheckedItemsLst();
            // Tags are demanded only when "all vehicles" is off. With AllCars true, an empty tag
            // list passes.
            if (!mReportParams.AllCars && mReportParams.TagsList.Count == 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedCarTag"],
                                    LC.Localizer["Messages.Warning"],
                                    MessageBoxButtons.OK, 
                                    MessageBoxIconA.Exclamation); 
                return false;
            }
            // Tag names are filled only after both checks pass.
            mReportParams.TagsNames = TagListView.CheckedTags2();

            return true;
        }

        public override void SetContent(IReportParameters par)
        {
            // A null argument returns before base.SetContent, so the base form's fields keep their
            // values too.
            if (par == null)
            {
                return;
            }
            base.SetContent(par);

            RzcpPoParamsObj pp = par as RzcpPoParamsObj;
            // Objects of another parameter type still reach base.SetContent, but leave this form's
            // own controls untouched.
            if (pp == null)
            {
                return;
            }

            VehiclesTree.CheckObjects(pp.VehicleIds);
            RBSum.Checked = pp.Sum;
            // Both radio buttons are set explicitly, so the stored Sum flag wins regardless of the
            // current selection.
            RBInter.Checked = !pp.Sum;
            // Changing this value raises CheckAllTags_CheckedChanged, which enables or disables
            // the tag controls to match.
            CheckAllTags.Checked = pp.AllCars;
            // Clearing first keeps tags from an earlier selection from mixing with the stored
            // list.
            TagListView.UnCheckAll();
            TagListView.CheckItems(pp.TagsList.ToArray());
        }

        [System.ComponentModel.Browsable(false)]
        public override IReportParameters Parameters
        {
            get
            {
                // In the designer no validation or message box runs, and null is returned.
                if (!DesignMode)
                {
                    if (CheckData())
                    {
                        return mReportParams;
                    }
                    return null;
                }

                return null;
            }
            set
            {
                // The cast throws for any other non-null parameter type. A null value is stored,
                // SetContent then ignores it, and CheckData later recreates the object.
                mReportParams = (RzcpPoParamsObj)value;
                SetContent(value);
            }
        }

        private void CheckAllTags_CheckedChanged(object sender, EventArgs e)
        {
            // The tag list and the sum/intersection choice can be used only when "all vehicles" is
            // off. RBSum.Checked is still read by CheckData while the radio buttons are disabled.
            if (CheckAllTags.Checked)
            {
                TagListView.Enabled = false;
                RBSum.Enabled = false;
                RBInter.Enabled = false;
            }
            else
            {
                TagListView.Enabled = true;
                RBSum.Enabled = true;
                RBInter.Enabled = true;
            }
        }

        private void RzcpPoParams_Load(object sender, EventArgs e)
        {

        }
    }
}
