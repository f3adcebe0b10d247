/*
 * Builds the settings panel for one report: a vehicle tree, a tag list with an all-vehicles switch
 * and a union/intersection choice, placed beside the base date range. The constructor creates and
 * localizes the controls, and InitContent fills them with data. Reading Parameters runs CheckData,
 * which copies the control state into the single mReportParams object and validates it. Writing
 * Parameters goes the other way: it stores the object and restores the controls through
 * SetContent. CheckAllTags_CheckedChanged keeps the tag controls usable only while tag filtering
 * is on.
 */
namespace Torlafen.Reports
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using Torlafen.LangTools;
    using Torlafen.Plugins;

    /// <summary>
    /// Settings panel for the report. Reading Parameters validates the controls and returns either
    /// the filled parameter object or null.
    /// </summary>
    public class RzzdaPoParams : ReportParams, ILocalizable, IFormInitialize
    {
        private IContainer? components;
        private Torlafen.Kernel.BevelLine? BevelLUnit;
        private System.Windows.Forms.RadioButton? RBSum;
        private System.Windows.Forms.RadioButton? RBInter;
        private Torlafen.Kernel.BevelLine? BevelTags;
        private System.Windows.Forms.CheckBox? CheckAllTags;
        private Torlafen.CommonComp.TagListView? TagListView;
        /// <summary>
        /// CheckData takes VehicleIds from this tree's checked objects, and SetContent checks the
        /// stored ids back into it.
        /// </summary>
        private Torlafen.CommonComp.TreeControls.FilteredVehiclesTreeView? VehiclesTree;
        /// <summary>
        /// Localize attaches tooltips to both radio buttons, but only when a localizer exists.
        /// </summary>
        protected DevComponents.DotNetBar.SuperTooltip? Tooltips;

        /// <summary>
        /// CheckData overwrites this on every read of Parameters. The Parameters setter replaces it
        /// entirely, possibly with null.
        /// </summary>
        private RzzdaPoParamsObj mReportParams = new RzzdaPoParamsObj();

        /// <summary>
        /// The order matters: Localize writes to controls that InitializeComponent creates, so
        /// running it first would dereference null fields.
        /// </summary>
        public RzzdaPoParams()
        {
            this.InitializeComponent();

            this.Localize();
        }

        public void Localize()
        {
            // Without a localizer, every control keeps the text that InitializeComponent gave it.
            if (LC.Localizer != null)
            {
                this.BevelLUnit.Text = LC.Localizer["StdReports.RepBevelVehicles"];
                this.Tooltips.SetSuperTooltip(this.RBSum, new DevComponents.DotNetBar.SuperTooltipInfo(LC.Localizer["UserReports.RBSumTitle2"], "", LC.Localizer["StdReports.RBSumHint"], null, null, DevComponents.DotNetBar.eTooltipColor.Silver));
                this.Tooltips.SetSuperTooltip(this.RBInter, new DevComponents.DotNetBar.SuperTooltipInfo(LC.Localizer["UserReports.RBInterTitle2"], "", LC.Localizer["StdReports.RBInterHint"], null, null, DevComponents.DotNetBar.eTooltipColor.Silver));
                this.BevelTags.Text = LC.Localizer["StdReports.RepBevelTags"];
                this.CheckAllTags.Text = LC.Localizer["StdReports.RepCheckAllTags"];
                this.BevelLUnit.Text = LC.Localizer["StdReports.RepBevelLUnit"];

                this.RBSum.Text = LC.Localizer["StdReports.RBSum2"];
                this.RBInter.Text = LC.Localizer["StdReports.RBInter2"];
            }
        }

        /// <summary>
        /// This fills the vehicle tree and tag list and sets the default dates under the key
        /// "RZZDA_PO". It always reports success.
        /// </summary>
        public override bool InitContent()
        {
            this.VehiclesTree.Initialize();
            this.TagListView.FillVehicleTags(null);

            this.SetDefaultDates("RZZDA_PO");
            // The designer leaves this box unchecked, so setting it here raises CheckedChanged.
            // That disables the tag list and the union/intersection choice.
            this.CheckAllTags.Checked = true;
            return true;
        }

        /// <summary>
        /// Copies the control state into mReportParams. Returns false after a warning when no
        /// vehicle is checked (null and empty are treated alike), or when tag filtering is on with
        /// no tag checked.
        /// </summary>
        private bool CheckData()
        {
            // The Parameters setter can store null, so the object is recreated here.
            if (this.mReportParams == null)
                this.mReportParams = new RzzdaPoParamsObj();

            // The fields are copied before validation. A rejected read therefore still leaves new
            // dates, ids and tags in mReportParams, while TagsNames keeps its value from the last
            // accepted read.
            this.mReportParams.DateStart = this.DtRange.StartUTC;
            this.mReportParams.DateStop = this.DtRange.StopUTC;
            // true means union of tags, false means intersection. This only matters when AllCars
            // is false, because the radio buttons are disabled otherwise.
            this.mReportParams.Sum = this.RBSum.Checked;
            
            this.mReportParams.AllCars = this.CheckAllTags.Checked;
            this.mReportParams.TagsList = this.TagListView.CheckedItemsLst();

            // Both checks below show their warning and stop at the first failure. For example,
            // with no vehicle checked and no tag checked, only the vehicle warning appears.
            this.mReportParams.VehicleIds = VehiclesTree.GetCheckedObjectsIDs();

            if (this.mReportParams.VehicleIds == null || !this.mReportParams.VehicleIds.Any())
            {
                Kernel.TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedMO"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, Kernel.MessageBoxIconA.Warning);
                return false;
            }

            // With AllCars checked, an empty tag list is accepted.
            if (!this.mReportParams.AllCars && this.mReportParams.TagsList.Count == 0)
            {
                Kernel.TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedCarTag"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, Kernel.MessageBoxIconA.Warning);
                return false;
            }
            // zapamiętanie tagów w dwóch formatach - znaczniki(order) + nazwy
            this.mReportParams.TagsNames = this.TagListView.CheckedTags2();

            return true;
        }

        /// <summary>
        /// Restores the controls from saved parameters. Null returns before the base call. Any
        /// other type returns after the base call and leaves vehicles and tags untouched.
        /// </summary>
        public override void SetContent(Kernel.IReportParameters? par)
        {
            if (par == null)
                return;

            // The base call runs before the type check, so it also restores its own settings for a
            // value of another type.
            base.SetContent(par);

            var prms = par as RzzdaPoParamsObj;
            if (prms == null)
                return;

            this.VehiclesTree.CheckObjects(prms.VehicleIds);
            // Both radio buttons are set explicitly, so exactly one of them ends up checked
            // whatever the stored value is.
            this.RBSum.Checked = prms.Sum;
            this.RBInter.Checked = !prms.Sum;

            // This can raise CheckedChanged, which re-enables or disables the tag controls to
            // match.
            this.CheckAllTags.Checked = prms.AllCars;
            // Unchecking first leaves only the stored tags checked.
            this.TagListView.UnCheckAll();
            this.TagListView.CheckItems(prms.TagsList.ToArray());
        }

        /// <summary>
        /// Every read runs CheckData and can show a warning box. A null result means the input was
        /// rejected.
        /// </summary>
        [Browsable(false)]
        public override Torlafen.Kernel.IReportParameters? Parameters
        {
            // Each successful read returns the same mReportParams instance. A later read
            // overwrites the fields of an object returned earlier.
            get
            {
                // Design-time reads return null without touching the controls or showing a
                // message.
                if (DesignMode)
                    return null;

                if (this.CheckData())
                    return this.mReportParams;

                return null;
            }
            set
            {
                // A value of any other type throws InvalidCastException here.
                this.mReportParams = (RzzdaPoParamsObj)value!;
                // SetContent returns at once for null, so assigning null clears mReportParams and
                // leaves the controls as they were.
                this.SetContent(value);
            }
        }

        /// <summary>
        /// "All vehicles" means no tag filtering, so the tag list and the union/intersection choice
        /// are disabled while it is checked.
        /// </summary>
        private void CheckAllTags_CheckedChanged(object? sender, EventArgs e)
        {
            // The three controls are always enabled together, and their state is the opposite of
            // the box's.
            if (this.CheckAllTags.Checked)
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

        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on explicit disposal, when disposing is true.
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended on the form and both base panels while controls are added and sized,
        /// and resumed at the end. The CheckedChanged handler is wired here, so it runs for every
        /// later change to CheckAllTags. RBSum starts checked, so union is the default.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.BevelLUnit = new Torlafen.Kernel.BevelLine();
            this.RBSum = new System.Windows.Forms.RadioButton();
            this.RBInter = new System.Windows.Forms.RadioButton();
            this.BevelTags = new Torlafen.Kernel.BevelLine();
            this.CheckAllTags = new System.Windows.Forms.CheckBox();
            this.TagListView = new Torlafen.CommonComp.TagListView();
            this.VehiclesTree = new Torlafen.CommonComp.TreeControls.FilteredVehiclesTreeView();
            this.Tooltips = new DevComponents.DotNetBar.SuperTooltip();
            this.BackPanelDt.SuspendLayout();
            this.BackPanel.SuspendLayout();
            this.SuspendLayout();
            // BackPanelDt
            this.BackPanelDt.Size = new System.Drawing.Size(345, 130);
            this.BackPanelDt.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.BackPanelDt.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanelDt.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanelDt.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.BackPanelDt.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.BackPanelDt.Style.GradientAngle = 90;
            // BackPanel
            this.BackPanel.Controls.Add(this.RBSum);
            this.BackPanel.Controls.Add(this.RBInter);
            this.BackPanel.Controls.Add(this.BevelTags);
            this.BackPanel.Controls.Add(this.CheckAllTags);
            this.BackPanel.Controls.Add(this.TagListView);
            this.BackPanel.Controls.Add(this.VehiclesTree);
            this.BackPanel.Controls.Add(this.BevelLUnit);
            this.BackPanel.Size = new System.Drawing.Size(345, 535);
            this.BackPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.BackPanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanel.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanel.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.BackPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.BackPanel.Style.GradientAngle = 90;
            // DtRangeCanv
            this.DtRangeCanv.Size = new System.Drawing.Size(345, 108);
            // BevelLUnit
            this.BevelLUnit.Angle = 90;
            this.BevelLUnit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.BevelLUnit.BackColor = System.Drawing.Color.Transparent;
            this.BevelLUnit.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BevelLUnit.ForeColor = System.Drawing.Color.DarkBlue;
            this.BevelLUnit.Location = new System.Drawing.Point(3, 0);
            this.BevelLUnit.Name = "BevelLUnit";
            this.BevelLUnit.Size = new System.Drawing.Size(339, 18);
            this.BevelLUnit.TabIndex = 48;
            this.BevelLUnit.Text = "Jedn. org.";
            // RBSum
            this.RBSum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.RBSum.AutoSize = true;
            this.RBSum.Checked = true;
            this.RBSum.Location = new System.Drawing.Point(15, 508);
            this.RBSum.Name = "RBSum";
            this.RBSum.Size = new System.Drawing.Size(93, 17);
            this.RBSum.TabIndex = 86;
            this.RBSum.TabStop = true;
            this.RBSum.Text = "---Suma tagów";
            this.RBSum.UseVisualStyleBackColor = true;
            // RBInter
            this.RBInter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.RBInter.AutoSize = true;
            this.RBInter.Location = new System.Drawing.Point(114, 508);
            this.RBInter.Name = "RBInter";
            this.RBInter.Size = new System.Drawing.Size(96, 17);
            this.RBInter.TabIndex = 85;
            this.RBInter.Text = "Część wspólna";
            this.RBInter.UseVisualStyleBackColor = true;
            // BevelTags
            this.BevelTags.Angle = 90;
            this.BevelTags.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.BevelTags.BackColor = System.Drawing.Color.Transparent;
            this.BevelTags.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BevelTags.ForeColor = System.Drawing.Color.DarkBlue;
            this.BevelTags.Location = new System.Drawing.Point(2, 305);
            this.BevelTags.Name = "BevelTags";
            this.BevelTags.Size = new System.Drawing.Size(335, 21);
            this.BevelTags.TabIndex = 82;
            this.BevelTags.Text = "---Tagi pojazdów";
            // CheckAllTags
            this.CheckAllTags.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.CheckAllTags.AutoSize = true;
            this.CheckAllTags.Location = new System.Drawing.Point(15, 333);
            this.CheckAllTags.Name = "CheckAllTags";
            this.CheckAllTags.Size = new System.Drawing.Size(122, 17);
            this.CheckAllTags.TabIndex = 84;
            this.CheckAllTags.Text = "---Wszystkie pojazdy";
            this.CheckAllTags.UseVisualStyleBackColor = true;
            this.CheckAllTags.CheckedChanged += new System.EventHandler(this.CheckAllTags_CheckedChanged);
            // TagListView
            this.TagListView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.TagListView.Location = new System.Drawing.Point(2, 356);
            this.TagListView.Name = "TagListView";
            this.TagListView.Size = new System.Drawing.Size(343, 148);
            this.TagListView.TabIndex = 83;
            this.TagListView.TopLabelVisible = false;
            // VehiclesTree
            this.VehiclesTree.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))));
            this.VehiclesTree.Location = new System.Drawing.Point(-1, 20);
            this.VehiclesTree.Name = "TreeUnits";
            this.VehiclesTree.Size = new System.Drawing.Size(345, 279);
            this.VehiclesTree.TabIndex = 81;
            // Tooltips
            this.Tooltips.HoverDelayMultiplier = 1;
            this.Tooltips.IgnoreFormActiveState = true;
            this.Tooltips.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.Tooltips.MinimumTooltipSize = new System.Drawing.Size(180, 24);
            // RzzdaPoParams
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(345, 643);
            this.Name = "RzzdaPoParams";
            this.Text = "RzzdaPoParams";
            this.BackPanelDt.ResumeLayout(false);
            this.BackPanel.ResumeLayout(false);
            this.BackPanel.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
