/*
 * Collects a date range, checked vehicles, a tag selection and a sum or intersection choice for
 * the fuel report, and hands them out as one RzzpdPoParamsObj. InitContent fills the vehicle tree
 * and tag list, applies default dates and then checks the all-vehicles box, whose CheckedChanged
 * handler switches the tag controls off. Reading Parameters runs CheckData, which copies the
 * controls into the single held object and returns it, or returns null after a warning. Setting
 * Parameters stores the object, and SetContent pushes its vehicles, mode, all-vehicles flag and
 * tags back into the controls.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Torlafen.CommonComp;
using Torlafen.CommonComp.TreeControls;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;

namespace Torlafen.Reports
{
    /// <summary>
    /// Parameter panel for the fuel report. It collects the date range, the vehicles and the
    /// vehicle tags, and hands them out through Parameters as an RzzpdPoParamsObj.
    /// </summary>
    public class RzzpdPoParams : ReportParams, ILocalizable, IFormInitialize
    {
        /// <summary>
        /// Container created in InitializeComponent and released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Torlafen.Kernel.BevelLine BevelLUnit;
        private Torlafen.CommonComp.TreeControls.FilteredVehiclesTreeView VehiclesTree;
        private Torlafen.Kernel.BevelLine BevelTags;
        private System.Windows.Forms.CheckBox CheckAllTags;
        private Torlafen.CommonComp.TagListView TagListView;
        private System.Windows.Forms.RadioButton RBSum;
        private System.Windows.Forms.RadioButton RBInter;
        protected DevComponents.DotNetBar.SuperTooltip Tooltips;
        /// <summary>
        /// A fresh object exists from construction. Only the Parameters setter can replace it or
        /// make it null.
        /// </summary>
        private RzzpdPoParamsObj mReportParams = new RzzpdPoParamsObj();

        public RzzpdPoParams()
        {
            InitializeComponent();
            // Localize runs after InitializeComponent because it writes into the controls created
            // there.
            Localize();
        }

        #region ILocalizable Members
        public void Localize()
        {
            // Without a localizer, the designer texts stay and no tooltips are attached.
            if (LC.Localizer != null)
            {
                this.BevelLUnit.Text = LC.Localizer["StdReports.RepBevelVehicles"];
                // Each radio button gets a gray tooltip with a title and a hint. The hint text is
                // shared with the standard report keys.
                Tooltips.SetSuperTooltip(RBSum, new DevComponents.DotNetBar.SuperTooltipInfo(LC.Localizer["UserReports.RBSumTitle2"], String.Empty, LC.Localizer["StdReports.RBSumHint"], null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
                Tooltips.SetSuperTooltip(RBInter, new DevComponents.DotNetBar.SuperTooltipInfo(LC.Localizer["UserReports.RBInterTitle2"], String.Empty, LC.Localizer["StdReports.RBInterHint"], null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
                this.BevelTags.Text = LC.Localizer["StdReports.RepBevelTags"];
                this.CheckAllTags.Text = LC.Localizer["StdReports.RepCheckAllTags"];
                this.RBSum.Text = LC.Localizer["StdReports.RBSum2"];
                this.RBInter.Text = LC.Localizer["StdReports.RBInter2"];
            }
        }
        #endregion

        #region ReportParams Members
        public override bool InitContent()
        {
            VehiclesTree.Initialize();
            // The tag list is filled before the all-vehicles box is checked below, so the list
            // already holds its items when it is disabled.
            TagListView.FillVehicleTags(null);

            SetDefaultDates("RZZPD_PO");

            // CheckAllTags starts unchecked from the designer, so this raises CheckedChanged and
            // disables the tag list and the two radio buttons.
            CheckAllTags.Checked = true;

            return true;
        }

        /// <summary>
        /// Copies the controls into mReportParams and validates them. It returns false after
        /// showing a warning if no vehicle is checked, or if not all vehicles are wanted and no tag
        /// is checked. The same object is reused on every call, so a caller holding an earlier
        /// result sees later changes.
        /// </summary>
        private bool CheckData()
        {
            if (mReportParams == null)
                mReportParams = new RzzpdPoParamsObj();
            // Dates are stored in UTC. The table converts them back with ToLocalTime.
            mReportParams.DateStart = DtRange.StartUTC;
            mReportParams.DateStop = DtRange.StopUTC;
            // RBSum and RBInter are paired radio buttons, so false here means RBInter is selected.
            mReportParams.Sum = this.RBSum.Checked;
			
            mReportParams.AllCars = CheckAllTags.Checked;
            // Tags are collected even when all vehicles are wanted, so SetContent can later
            // restore them.
            mReportParams.TagsList = TagListView.CheckedItemsLst();
            mReportParams.VehicleIds = VehiclesTree.GetCheckedObjectsIDs();
            // A null or empty vehicle selection is rejected.
            if (mReportParams.VehicleIds == null || !mReportParams.VehicleIds.Any())
            {
                TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedMO"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }

            // Tags are required only when the all-vehicles box is off.
            if (!mReportParams.AllCars && mReportParams.TagsList.Count == 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedCarTag"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }

            // Tag names are filled in only once validation has passed.
            mReportParams.TagsNames = TagListView.CheckedTags2();
            return true;
        }

        public override void SetContent(IReportParameters par)
        {
            // A null value is ignored. A value of another parameter type gets only the base
            // content applied.
            if (par == null)
                return;

            // The base content is applied before the type check below.
            base.SetContent(par);
            RzzpdPoParamsObj ptmp = par as RzzpdPoParamsObj;
            if (ptmp == null)
                return;

            // Vehicles are checked first. The tag state is restored afterwards.
            VehiclesTree.CheckObjects(ptmp.VehicleIds);
            RBSum.Checked = ptmp.Sum;
            // Both buttons are set explicitly, so the pair matches Sum whichever button was
            // checked before.
            RBInter.Checked = !ptmp.Sum;

            // This raises CheckedChanged when the value changes, so the enabled state of the tag
            // controls follows the restored value.
            CheckAllTags.Checked = ptmp.AllCars;
            // Clearing first keeps earlier checks from surviving alongside the restored tags.
            TagListView.UnCheckAll();
            // TagsList must not be null, or the conversion to an array throws.
            TagListView.CheckItems(ptmp.TagsList.ToArray());
        }

        /// <summary>
        /// Hidden from the property grid, so the designer does not list this validating getter.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public override IReportParameters Parameters
        {
            get
            {
                // In the designer, null is returned without validating, so no message box is
                // shown. Null is also returned when validation fails.
                if (!this.DesignMode)
                    if (CheckData())
                        return mReportParams;
                return null;
            }
            set
            {
                // A value of another type throws here. Null is accepted: SetContent ignores it,
                // and CheckData creates a fresh object later.
                mReportParams = (RzzpdPoParamsObj)value;
                // The value passed in is used here, not the field, so SetContent sees null or the
                // new object directly.
                SetContent(value);
            }
        }
        #endregion

        /// <summary>
        /// When all vehicles are chosen, the tag list and the sum or intersection choice do not
        /// apply, so they are disabled.
        /// </summary>
        private void CheckAllTags_CheckedChanged(object sender, EventArgs e)
        {
            // Wired in InitializeComponent. It runs for user clicks and for programmatic changes
            // from InitContent and SetContent.
            if (CheckAllTags.Checked)
            {
                this.TagListView.Enabled = false;
                this.RBSum.Enabled = false;
                this.RBInter.Enabled = false;
            }
            else
            {
                this.TagListView.Enabled = true;
                this.RBSum.Enabled = true;
                this.RBInter.Enabled = true;
            }
        }

        private void RzzpdPoParams_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Releases the designer container before the base form cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout: RBSum starts checked, so Sum is true until the user or SetContent
        /// changes it. CheckAllTags starts unchecked, and its CheckedChanged handler is attached
        /// here, so the first assignment in InitContent fires it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.BevelLUnit = new Torlafen.Kernel.BevelLine();
            this.VehiclesTree = new Torlafen.CommonComp.TreeControls.FilteredVehiclesTreeView();
            this.BevelTags = new Torlafen.Kernel.BevelLine();
            this.CheckAllTags = new System.Windows.Forms.CheckBox();
            this.TagListView = new Torlafen.CommonComp.TagListView();
            this.RBSum = new System.Windows.Forms.RadioButton();
            this.RBInter = new System.Windows.Forms.RadioButton();
            this.Tooltips = new DevComponents.DotNetBar.SuperTooltip();
            this.BackPanelDt.SuspendLayout();
            this.BackPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // BackPanelDt
            // 
            this.BackPanelDt.Size = new System.Drawing.Size(345, 130);
            this.BackPanelDt.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.BackPanelDt.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanelDt.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanelDt.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.BackPanelDt.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.BackPanelDt.Style.GradientAngle = 90;
            // 
            // BackPanel
            // 
            this.BackPanel.Controls.Add(this.RBSum);
            this.BackPanel.Controls.Add(this.RBInter);
            this.BackPanel.Controls.Add(this.BevelTags);
            this.BackPanel.Controls.Add(this.CheckAllTags);
            this.BackPanel.Controls.Add(this.TagListView);
            this.BackPanel.Controls.Add(this.VehiclesTree);
            this.BackPanel.Controls.Add(this.BevelLUnit);
            this.BackPanel.Size = new System.Drawing.Size(345, 479);
            this.BackPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.BackPanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanel.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanel.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.BackPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.BackPanel.Style.GradientAngle = 90;
            // 
            // DtRangeCanv
            // 
            this.DtRangeCanv.Size = new System.Drawing.Size(345, 108);
            // 
            // BevelLUnit
            // 
            this.BevelLUnit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BevelLUnit.Angle = 90;
            this.BevelLUnit.BackColor = System.Drawing.Color.Transparent;
            this.BevelLUnit.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BevelLUnit.ForeColor = System.Drawing.Color.DarkBlue;
            this.BevelLUnit.Location = new System.Drawing.Point(3, 0);
            this.BevelLUnit.Name = "BevelLUnit";
            this.BevelLUnit.Size = new System.Drawing.Size(339, 18);
            this.BevelLUnit.TabIndex = 48;
            this.BevelLUnit.Text = "Jedn. org.";
            // 
            // VehiclesTree
            // 
            this.VehiclesTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.VehiclesTree.Location = new System.Drawing.Point(2, 25);
            this.VehiclesTree.Name = "TreeUnits";
            this.VehiclesTree.Size = new System.Drawing.Size(340, 224);
            this.VehiclesTree.TabIndex = 67;
            // 
            // BevelTags
            // 
            this.BevelTags.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BevelTags.Angle = 90;
            this.BevelTags.BackColor = System.Drawing.Color.Transparent;
            this.BevelTags.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BevelTags.ForeColor = System.Drawing.Color.DarkBlue;
            this.BevelTags.Location = new System.Drawing.Point(5, 255);
            this.BevelTags.Name = "BevelTags";
            this.BevelTags.Size = new System.Drawing.Size(335, 21);
            this.BevelTags.TabIndex = 70;
            this.BevelTags.Text = "---Tagi pojazdów";
            // 
            // CheckAllTags
            // 
            this.CheckAllTags.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.CheckAllTags.AutoSize = true;
            this.CheckAllTags.Location = new System.Drawing.Point(18, 283);
            this.CheckAllTags.Name = "CheckAllTags";
            this.CheckAllTags.Size = new System.Drawing.Size(122, 17);
            this.CheckAllTags.TabIndex = 72;
            this.CheckAllTags.Text = "---Wszystkie pojazdy";
            this.CheckAllTags.UseVisualStyleBackColor = true;
            this.CheckAllTags.CheckedChanged += new System.EventHandler(this.CheckAllTags_CheckedChanged);
            // 
            // TagListView
            // 
            this.TagListView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TagListView.Location = new System.Drawing.Point(1, 306);
            this.TagListView.Name = "TagListView";
            this.TagListView.Size = new System.Drawing.Size(343, 148);
            this.TagListView.TabIndex = 71;
            this.TagListView.TopLabelVisible = false;
            // 
            // RBSum
            // 
            this.RBSum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.RBSum.AutoSize = true;
            this.RBSum.Checked = true;
            this.RBSum.Location = new System.Drawing.Point(18, 457);
            this.RBSum.Name = "RBSum";
            this.RBSum.Size = new System.Drawing.Size(93, 17);
            this.RBSum.TabIndex = 74;
            this.RBSum.TabStop = true;
            this.RBSum.Text = "---Suma tagów";
            this.RBSum.UseVisualStyleBackColor = true;
            // 
            // RBInter
            // 
            this.RBInter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.RBInter.AutoSize = true;
            this.RBInter.Location = new System.Drawing.Point(111, 457);
            this.RBInter.Name = "RBInter";
            this.RBInter.Size = new System.Drawing.Size(105, 17);
            this.RBInter.TabIndex = 73;
            this.RBInter.Text = "---Część wspólna";
            this.RBInter.UseVisualStyleBackColor = true;
            // 
            // Tooltips
            // 
            this.Tooltips.HoverDelayMultiplier = 1;
            this.Tooltips.IgnoreFormActiveState = true;
            this.Tooltips.LicenseKey = "<DOTNETBAR-LICENSE-KEY>";
            this.Tooltips.MinimumTooltipSize = new System.Drawing.Size(180, 24);
            // 
            // RzzpdPoParams
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(345, 587);
            this.Name = "RzzpdPoParams";
            this.Text = "RzzpdPoParams";
            this.Load += new System.EventHandler(this.RzzpdPoParams_Load);
            this.BackPanelDt.ResumeLayout(false);
            this.BackPanel.ResumeLayout(false);
            this.BackPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
