/*
 * Collects the RZZPMT_PO report settings from a vehicle tree, the inherited date range, a tag list
 * and a sum or intersection choice. InitContent fills the tree and tag list, sets default dates
 * and ends with "all" checked, which disables the tag controls. Reading Parameters runs CheckData,
 * which copies the control state into one RzzpmtPoParamsObj and validates it. Setting Parameters
 * stores the object and pushes its values back into the controls through SetContent.
 * RzzpmtPoParamsObj carries the values, and GetVehiclesIdsFilteredByTags passes its vehicle IDs to
 * the inherited tag filter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.CommonComp;
using Torlafen.Kernel;
using Torlafen.Reports;
using System.Collections;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.CommonComp.TreeControls;
using System.Linq;

namespace Torlafen.UserReports
{
    /// <summary>
    /// Parameter panel: vehicle tree, date range, tag list and the sum or intersection mode for
    /// tags.
    /// </summary>
    public class RzzpmtPoParams : ReportParams, ILocalizable, IFormInitialize
    {
        #region Variables
        private System.ComponentModel.IContainer components;
        private Torlafen.Kernel.BevelLine BevelLUnit;
        private Torlafen.CommonComp.TreeControls.FilteredVehiclesTreeView VehiclesTree;
        private System.Windows.Forms.CheckBox CheckAllTags;
        private Torlafen.Kernel.BevelLine BevelTags;
        /// <summary>
        /// Supplies both the checked tag list and the tag names that CheckData stores.
        /// </summary>
        private Torlafen.CommonComp.TagListView TagListView;
        private System.Windows.Forms.RadioButton RBSum;
        private System.Windows.Forms.RadioButton RBInter;
        protected DevComponents.DotNetBar.SuperTooltip Tooltips;
        /// <summary>
        /// The same instance is filled and returned by every valid Parameters read, so a caller
        /// that keeps the returned object sees later reads overwrite it.
        /// </summary>
        RzzpmtPoParamsObj mReportParams = new RzzpmtPoParamsObj();
        #endregion Variables

        public RzzpmtPoParams()
        {
            InitializeComponent();
            // Runs after InitializeComponent so the localized texts replace the designer
            // placeholder captions.
            Localize();
        }

        public void Localize()
        {
            // Each radio button gets a tooltip with a localized title and hint and an empty middle
            // text.
            Tooltips.SetSuperTooltip(RBSum, new DevComponents.DotNetBar.SuperTooltipInfo(LC.Localizer["UserReports.RBSumTitle2"], string.Empty, LC.Localizer["StdReports.RBSumHint"], null, null, DevComponents.DotNetBar.eTooltipColor.Lemon));
            Tooltips.SetSuperTooltip(RBInter, new DevComponents.DotNetBar.SuperTooltipInfo(LC.Localizer["UserReports.RBInterTitle2"], string.Empty, LC.Localizer["StdReports.RBInterHint"], null, null, DevComponents.DotNetBar.eTooltipColor.Lemon));
            BevelLUnit.Text = LC.Localizer["StdReports.RepBevelVehicles"];
            BevelTags.Text = LC.Localizer["StdReports.RepBevelTags"];
            CheckAllTags.Text = LC.Localizer["StdReports.RepCheckAllTags"];
            RBSum.Text = LC.Localizer["StdReports.RBSum2"];
            RBInter.Text = LC.Localizer["StdReports.RBInter2"];
        }

        public override bool InitContent()
        {
            VehiclesTree.Initialize();
            // Null argument loads tags without tying them to a vehicle.
            TagListView.FillVehicleTags(null);            
            SetDefaultDates("RZZPMT_PO");
            // Checking "all" afterwards fires CheckedChanged and disables the tag list and mode
            // buttons.
            CheckAllTags.Checked = true;
            // Always reports success.
            return true;
        }

        /// <summary>
        /// Copies the UI state into mReportParams and shows a warning, returning false, when the
        /// selection is incomplete.
        /// </summary>
        private bool CheckData()
        {
			// Needed after the Parameters setter has stored null. The next read then starts from a
			// fresh object.
			if (mReportParams == null) mReportParams = new RzzpmtPoParamsObj();
            // Both dates are taken in UTC from the inherited DtRange control.
            mReportParams.DateStart = DtRange.StartUTC;
            mReportParams.DateStop = DtRange.StopUTC;
            mReportParams.Sum = RBSum.Checked;
            mReportParams.AllCars = CheckAllTags.Checked;
            // The tag list is stored even when "all" is checked. In that case the second check
            // below does not look at it.
            mReportParams.TagsList = TagListView.CheckedItemsLst();
            // Only the vehicle IDs checked in the tree are kept. The tag mode does not change this
            // list.
            mReportParams.VehicleIds = VehiclesTree.GetCheckedObjectsIDs();
            // At least one vehicle is required; a null or empty ID set stops the report.
            if (mReportParams.VehicleIds == null || !mReportParams.VehicleIds.Any())
            {
                TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedMO"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }
            // Tags are needed only when "all" is unchecked; with "all" checked an empty tag list
            // passes.
            if (!mReportParams.AllCars && mReportParams.TagsList.Count == 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedCarTag"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }
            // Names are read only after validation passes; the report header shows them.
            mReportParams.TagsNames = TagListView.CheckedTags2();
            return true;
        }

        public override void SetContent(IReportParameters par)
        {
            // A null parameter object leaves the panel unchanged.
            if (par == null) return;
            // A direct cast, so parameters of another type throw InvalidCastException.
            RzzpmtPoParamsObj obj = (RzzpmtPoParamsObj)par;
            // Runs after the cast, so a parameter object of the wrong type throws before the base
            // class applies any value.
            base.SetContent(par);
            VehiclesTree.CheckObjects(obj.VehicleIds);
            // Changing this value fires CheckAllTags_CheckedChanged, which sets the enabled state
            // of the tag list and mode buttons to match.
            CheckAllTags.Checked = obj.AllCars;
            // Both radio buttons are set explicitly so either mode is restored whatever was
            // checked before.
            RBSum.Checked = obj.Sum ? true : false;
            RBInter.Checked = !obj.Sum;
        }

        /// <summary>
        /// Hidden from the designer property grid, so the grid does not call the validating getter.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public override IReportParameters Parameters
        {
            get
            {
                // The getter validates and may show message boxes, so reading it has side effects;
                // in the designer it always yields null.
                if (!DesignMode)
                {
                    // Null tells the caller the selection is invalid and no report should be
                    // built.
                    if (CheckData()) return mReportParams;
                    else return null;
                }
                return null;
            }
            // Stores the given object with a direct cast. For example, assigning null stores null,
            // SetContent then returns early, and the next CheckData replaces it with a new object.
            set { 
				// Stores the object itself, so later CheckData calls write into that instance.
				mReportParams = (RzzpmtPoParamsObj)value;
                SetContent(value);		
			}
        }

        /// <summary>
        /// With all tags checked the tag list and sum or intersection choice do not apply, so they
        /// are disabled.
        /// </summary>
        private void CheckAllTags_CheckedChanged(object sender, EventArgs e)
        {
            // The enabled state always mirrors the checkbox. The checked tags themselves are left
            // untouched.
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

        /// <summary>
        /// Disposes the designer component container, which holds Tooltips, before the base class
        /// cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout for the panel. RBSum starts checked, so sum mode is the default until
        /// SetContent changes it, and the CheckAllTags handler is wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.BevelLUnit = new Torlafen.Kernel.BevelLine();
            this.VehiclesTree = new Torlafen.CommonComp.TreeControls.FilteredVehiclesTreeView();
            this.CheckAllTags = new System.Windows.Forms.CheckBox();
            this.BevelTags = new Torlafen.Kernel.BevelLine();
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
            this.BackPanelDt.Size = new System.Drawing.Size(309, 130);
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
            this.BackPanel.Controls.Add(this.BevelLUnit);
            this.BackPanel.Controls.Add(this.VehiclesTree);
            this.BackPanel.Size = new System.Drawing.Size(309, 535);
            this.BackPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.BackPanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanel.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanel.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.BackPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.BackPanel.Style.GradientAngle = 90;
            // 
            // DtRangeCanv
            // 
            this.DtRangeCanv.Size = new System.Drawing.Size(309, 108);
            // 
            // BevelLUnit
            // 
            this.BevelLUnit.Angle = 90;
            this.BevelLUnit.BackColor = System.Drawing.Color.Transparent;
            this.BevelLUnit.Dock = System.Windows.Forms.DockStyle.Top;
            this.BevelLUnit.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BevelLUnit.ForeColor = System.Drawing.Color.DarkBlue;
            this.BevelLUnit.Location = new System.Drawing.Point(0, 0);
            this.BevelLUnit.Name = "BevelLUnit";
            this.BevelLUnit.Size = new System.Drawing.Size(309, 20);
            this.BevelLUnit.TabIndex = 48;
            this.BevelLUnit.Text = "Jedn. org.";
            // 
            // VehiclesTree
            // 
            this.VehiclesTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.VehiclesTree.Location = new System.Drawing.Point(3, 25);
            this.VehiclesTree.Name = "TreeUnits";
            this.VehiclesTree.Size = new System.Drawing.Size(302, 279);
            this.VehiclesTree.TabIndex = 53;
            // 
            // CheckAllTags
            // 
            this.CheckAllTags.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.CheckAllTags.AutoSize = true;
            this.CheckAllTags.Location = new System.Drawing.Point(9, 341);
            this.CheckAllTags.Name = "CheckAllTags";
            this.CheckAllTags.Size = new System.Drawing.Size(122, 17);
            this.CheckAllTags.TabIndex = 62;
            this.CheckAllTags.Text = "---Wszystkie pojazdy";
            this.CheckAllTags.UseVisualStyleBackColor = true;
            this.CheckAllTags.CheckedChanged += new System.EventHandler(this.CheckAllTags_CheckedChanged);
            // 
            // BevelTags
            // 
            this.BevelTags.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BevelTags.Angle = 90;
            this.BevelTags.BackColor = System.Drawing.Color.Transparent;
            this.BevelTags.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BevelTags.ForeColor = System.Drawing.Color.DarkBlue;
            this.BevelTags.Location = new System.Drawing.Point(3, 318);
            this.BevelTags.Name = "BevelTags";
            this.BevelTags.Size = new System.Drawing.Size(299, 21);
            this.BevelTags.TabIndex = 60;
            this.BevelTags.Text = "---Tagi pojazdów";
            // 
            // TagListView
            // 
            this.TagListView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TagListView.Location = new System.Drawing.Point(3, 363);
            this.TagListView.Name = "TagListView";
            this.TagListView.Size = new System.Drawing.Size(302, 140);
            this.TagListView.TabIndex = 61;
            this.TagListView.TopLabelVisible = false;
            // 
            // RBSum
            // 
            this.RBSum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.RBSum.AutoSize = true;
            this.RBSum.Checked = true;
            this.RBSum.Location = new System.Drawing.Point(12, 506);
            this.RBSum.Name = "RBSum";
            this.RBSum.Size = new System.Drawing.Size(93, 17);
            this.RBSum.TabIndex = 64;
            this.RBSum.TabStop = true;
            this.RBSum.Text = "---Suma tagów";
            this.RBSum.UseVisualStyleBackColor = true;
            // 
            // RBInter
            // 
            this.RBInter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.RBInter.AutoSize = true;
            this.RBInter.Location = new System.Drawing.Point(145, 506);
            this.RBInter.Name = "RBInter";
            this.RBInter.Size = new System.Drawing.Size(105, 17);
            this.RBInter.TabIndex = 63;
            this.RBInter.Text = "---Część wspólna";
            this.RBInter.UseVisualStyleBackColor = true;
            // 
            // Tooltips
            // 
            this.Tooltips.HoverDelayMultiplier = 1;
            this.Tooltips.IgnoreFormActiveState = true;
            this.Tooltips.LicenseKey = "LICENSE_KEY_PLACEHOLDER";
            this.Tooltips.MinimumTooltipSize = new System.Drawing.Size(180, 24);
            // 
            // RzzpmtPoParams
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(309, 643);
            this.Name = "RzzpmtPoParams";
            this.Text = "RzzpmtPoParams";
            this.BackPanelDt.ResumeLayout(false);
            this.BackPanel.ResumeLayout(false);
            this.BackPanel.PerformLayout();
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// Report parameters: UTC date range, vehicle IDs, and the tag settings inherited from
    /// TTParamsObj.
    /// </summary>
    public class RzzpmtPoParamsObj : TTParamsObj, IReportParameters
    {
        #region Variables
        /// <summary>
        /// The dates live in these fields and are exposed through DateStart and DateStop.
        /// </summary>
        DateTime mDateStart;
        DateTime mDateStop;
        /// <summary>
        /// Nothing in the panel sets this name. It is only copied by the copy constructor.
        /// </summary>
        string mRapName;
        #endregion Variables

        #region Properties
        public IEnumerable<int> VehicleIds { get; set; }
        public bool Sum { get; set; }

        public RzzpmtPoParamsObj()
        {
            // Both dates start at the current local time until CheckData overwrites them with UTC
            // values from the panel.
            mDateStart = DateTime.Now;
            mDateStop = DateTime.Now;
            // Starts empty rather than null so LINQ calls on VehicleIds do not fail.
            VehicleIds = Enumerable.Empty<int>();
        }

        public RzzpmtPoParamsObj(RzzpmtPoParamsObj obj)
            : base(obj)
        {
            // Copies the private fields directly. The inherited tag settings are handled by
            // base(obj).
            mDateStart = obj.mDateStart;
            mDateStop = obj.mDateStop;
            mRapName = obj.mRapName;
            // The sequence is shared with the source object, not copied.
            VehicleIds = obj.VehicleIds;
            // Copies the sum or intersection mode, so a copy keeps the same tag combination rule.
            Sum = obj.Sum;
        }

        public DateTime DateStart
        {
            get { return mDateStart; }
            set { mDateStart = value; }
        }

        public DateTime DateStop
        {
            get { return mDateStop; }
            set { mDateStop = value; }
        }

        public string RapName
        {
            get { return mRapName; }
            set { mRapName = value; }
        }
        #endregion Properties

        #region Methods
        /// <summary>
        /// Serialization returns an empty string and Deserialize ignores its input, so these
        /// parameters cannot be restored from text.
        /// </summary>
        public string Serialize()
        {
            return "";
        }

        public ReportMainParameter GetMainParameter()
        {
            // Returns no main parameter, so callers must accept null here.
            return null;
        }

        /// <summary>
        /// Ignores its input, so an object filled from text keeps its constructor defaults.
        /// </summary>
        public void Deserialize(string xml)
        {
        }

        /// <summary>
        /// Materializes the IDs once so the list and its string form passed to the tag filter
        /// match.
        /// </summary>
        public IEnumerable<int> GetVehiclesIdsFilteredByTags()
        {
            List<int> MoIds = this.VehicleIds.ToList();
            // The result comes from the inherited GetLstMOsFromCarTags, which receives the list
            // and its string form built from the same materialized IDs.
            return GetLstMOsFromCarTags(MoIds, AGS.IntListToStr(MoIds));
        }
        #endregion Methods
    }


}
