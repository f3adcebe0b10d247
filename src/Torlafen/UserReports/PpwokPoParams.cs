/*
 * Collects the settings for a report on vehicles inside a circular area: a date range, vehicles
 * checked in a tree, a centre and radius in kilometres, and either all vehicles or a tag subset
 * combined by union or intersection. The form fills the area boxes from SetAreaParametersFromMap,
 * and restores saved settings through the Parameters setter, which stores the object and calls
 * SetContent. Reading Parameters runs CheckData, which copies the controls into one shared
 * PpwokPoParamsObj and returns it, or null on the first failed check. PpwokPoParamsObj carries the
 * values, and GetVehiclesIDsFilteredByTags hands the chosen vehicle ids to the tag filter of its
 * base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Reports;

namespace Torlafen.UserReports
{
    /// <summary>
    /// DtRange, BackPanel, BackPanelDt and DtRangeCanv are not declared here, so they come from
    /// ReportParams. InitializeComponent adds this form's own controls to BackPanel.
    /// </summary>
    public class PpwokPoParams : ReportParams, ILocalizable, IFormInitialize
    {
        private System.ComponentModel.IContainer components = null;

        private Torlafen.Kernel.BevelLine BevelLUnit;
        private Torlafen.CommonComp.TreeControls.FilteredVehiclesTreeView VehiclesTree;
        private System.Windows.Forms.CheckBox CheckAllTags;
        private Torlafen.Kernel.BevelLine BevelTags;
        private Torlafen.CommonComp.TagListView TagListView;
        private System.Windows.Forms.RadioButton RBSum;
        private System.Windows.Forms.RadioButton RBInter;
        protected DevComponents.DotNetBar.SuperTooltip Tooltips;
        private System.Windows.Forms.TextBox TBLat;
        private System.Windows.Forms.Label LabelLat;
        private System.Windows.Forms.TextBox TBLon;
        private System.Windows.Forms.Label LabelLon;
        private Torlafen.Kernel.BevelLine BevelLArea;
        private System.Windows.Forms.TextBox TBRadius;
        private System.Windows.Forms.Label LabelRadius;
        private System.Windows.Forms.Label label1;
        private Torlafen.Kernel.BevelLine bevelLine1;

        /// <summary>
        /// Created eagerly, so CheckData normally fills this existing object. The Parameters setter
        /// can replace it with a caller's object or with null.
        /// </summary>
        private PpwokPoParamsObj mReportParams = new PpwokPoParamsObj();

        public PpwokPoParams()
        {
            InitializeComponent();
            // Localize must run after InitializeComponent, because it writes into controls that
            // InitializeComponent creates. It overwrites the designer's placeholder texts.
            Localize();
        }
        public void Localize()
        {
            BevelLUnit.Text = LC.Localizer["StdReports.RepBevelVehicles"];
            BevelTags.Text = LC.Localizer["StdReports.RepBevelTags"];
            CheckAllTags.Text = LC.Localizer["StdReports.RepCheckAllTags"];
            BevelLArea.Text = LC.Localizer["StdReports.BevelLArea"];
            LabelLon.Text = LC.Localizer["StdReports.LabelLon"];
            LabelLat.Text = LC.Localizer["StdReports.LabelLat"];
            LabelRadius.Text = LC.Localizer["TrackAreas.LabelRadial"];
            label1.Text = LC.Localizer["GpsReports.LabelKm"];

            Tooltips.SetSuperTooltip(RBSum, new DevComponents.DotNetBar.SuperTooltipInfo(LC.Localizer["UserReports.RBSumTitle2"],
                    "", LC.Localizer["StdReports.RBSumHint"], null, null, DevComponents.DotNetBar.eTooltipColor.Lemon));
            Tooltips.SetSuperTooltip(RBInter, new DevComponents.DotNetBar.SuperTooltipInfo(LC.Localizer["UserReports.RBInterTitle2"],
                     "", LC.Localizer["StdReports.RBInterHint"], null, null, DevComponents.DotNetBar.eTooltipColor.Lemon));
            RBSum.Text = LC.Localizer["StdReports.RBSum2"];
            RBInter.Text = LC.Localizer["StdReports.RBInter2"];
        }
        /// <summary>
        /// Checking CheckAllTags after InitializeComponent fires CheckAllTags_CheckedChanged. That
        /// disables the tag list and both radio buttons, so the form opens with no tag filtering.
        /// </summary>
        public override bool InitContent()
        {
            VehiclesTree.Initialize();
            // The cast selects the string[] overload of FillVehicleTags for the null argument.
            TagListView.FillVehicleTags((string[])null);
            SetDefaultDates("PPWOK_PO");
            CheckAllTags.Checked = true;
            return true;
        }

        public void SetAreaParametersFromMap(Torlafen.MapControl.LonLat ll, double radius)
        {
            // Longitude and latitude are written unrounded with the current culture, unlike the
            // radius below.
            TBLon.Text = ll.Longitude.ToString();
            TBLat.Text = ll.Latitude.ToString();
            // The radius is shown to three decimals, so 1.23456 km appears as 1.235. CheckData
            // parses the rounded text, not the exact map value.
            TBRadius.Text = Math.Round(radius, 3).ToString();
        }

        /// <summary>
        /// Validation order is vehicles, then area, then tags. The first failure shows one warning
        /// and returns false, leaving the fields filled before it already written into
        /// mReportParams.
        /// </summary>
        private bool CheckData()
        {
            if (mReportParams == null)
            {
                mReportParams = new PpwokPoParamsObj();
            }
            // The dates are taken from the inherited range control in UTC before any check runs,
            // so they are stored even when validation later fails.
            mReportParams.DateStart = DtRange.StartUTC;
            mReportParams.DateStop = DtRange.StopUTC;

            // An empty selection and a null result are treated the same and both stop validation
            // here.
            mReportParams.VehicleIds = VehiclesTree.GetCheckedObjectsIDs();

            if (mReportParams.VehicleIds == null || !mReportParams.VehicleIds.Any())
            {
                TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedMO"],
                    LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }

            double lon;
            // The longitude, latitude and radius boxes are disabled in the designer, so their text
            // only comes from SetAreaParametersFromMap or SetContent. Both write with the current
            // culture, and TryParse reads with the current culture, so the values round-trip.
            bool coords1 = double.TryParse(TBLon.Text.Trim(), out lon);
            double lat;
            bool coords2 = double.TryParse(TBLat.Text.Trim(), out lat);
            double r;
            bool coords3 = double.TryParse(TBRadius.Text.Trim(), out r);
            // All three values must parse; an empty box fails TryParse. A parsed radius of zero or
            // a negative one is not rejected here.
            if (!coords1 || !coords2 || !coords3)
            {
                TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedArea"],
                    LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }
            // The centre and radius are written only after all three values parse, so a failed
            // parse leaves the previous area in mReportParams.
            mReportParams.Center = new MapControl.LonLat(lon, lat);
            mReportParams.Radius = r;

            // Both values are stored even while all vehicles are selected. The disabled radio
            // buttons keep their Checked state, so Sum still reflects the last choice.
            mReportParams.Sum = RBSum.Checked;
            mReportParams.AllCars = CheckAllTags.Checked;

            // The tag list is read in every case, but it only blocks validation when AllCars is
            // false.
            mReportParams.TagsList = TagListView.CheckedItemsLst();

            // Tags only matter when "all vehicles" is unchecked. An empty tag list is then
            // rejected, because neither a union nor an intersection of no tags selects anything.
            if (mReportParams.AllCars == false && mReportParams.TagsList.Count == 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedCarTag"],
                    LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }
            // Tag names are stored only after the empty-list check passes.
            mReportParams.TagsNames = TagListView.CheckedTags2();
            return true;
        }
        /// <summary>
        /// SetContent restores vehicles, tag mode, the all-vehicles flag and the area. Setting both
        /// radio buttons explicitly keeps them consistent even if the event order between them
        /// differs.
        /// </summary>
        public override void SetContent(IReportParameters par)
        {
            if (par == null)
                return;
            // The base class restores its share, such as the date range, before the type check. A
            // parameters object of another type therefore still sets the dates but nothing else.
            base.SetContent(par);
            PpwokPoParamsObj obj = par as PpwokPoParamsObj;
            if (obj == null)
                return;
            VehiclesTree.CheckObjects(obj.VehicleIds);
            RBSum.Checked = obj.Sum;
            RBInter.Checked = !obj.Sum;
            // This fires CheckAllTags_CheckedChanged only when the value actually changes, which
            // keeps the tag list and radio buttons enabled or disabled to match.
            CheckAllTags.Checked = obj.AllCars;
            TBLon.Text = obj.Center.Longitude.ToString();
            TBLat.Text = obj.Center.Latitude.ToString();
            // The radius is written unrounded here, so a saved 1.23456 is shown in full, whereas
            // SetAreaParametersFromMap would show 1.235.
            TBRadius.Text = obj.Radius.ToString();
        }
        [System.ComponentModel.Browsable(false)]
        public override IReportParameters Parameters
        {
            // This returns the same mReportParams instance on every successful read, refreshed in
            // place by CheckData. It returns null when validation fails or in the designer.
            get
            {
                if (!DesignMode)
                {
                    if (CheckData())
                    {
                        return this.mReportParams;
                    }
                    else
                        return null;
                }
                else
                    return null;
            }
            set
            {

                // A null value is accepted: SetContent then returns early and CheckData builds a
                // fresh object on the next read. A non-null value of any other type throws
                // InvalidCastException here.
                this.mReportParams = (PpwokPoParamsObj)value;
                // The field is assigned before SetContent, so the restored object is also the one
                // CheckData refreshes on the next read.
                SetContent(value);
            }
        }

        /// <summary>
        /// The union/intersection choice and the tag list only apply to a tag subset, so they are
        /// disabled while all vehicles are selected.
        /// </summary>
        private void CheckAllTags_CheckedChanged(object sender, EventArgs e)
        {
            // Handles the designer-wired CheckedChanged event. It runs on user clicks and on the
            // assignments in InitContent and SetContent.
            if(CheckAllTags.Checked == true)
            {
                TagListView.Enabled = false;
                RBSum.Enabled = false;
                RBInter.Enabled = false;
                return;
            }
            TagListView.Enabled = true;
            RBSum.Enabled = true;
            RBInter.Enabled = true;
        }

        /// <summary>
        /// Releases the components container, which holds the tooltip component, then lets the base
        /// class dispose the controls.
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
        /// Designer layout. RBSum starts checked, so union is the default mode, and the three area
        /// text boxes start disabled, so only code fills them. Layout is suspended on the inherited
        /// panels while controls are added, then resumed.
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
            this.BevelLArea = new Torlafen.Kernel.BevelLine();
            this.LabelLon = new System.Windows.Forms.Label();
            this.TBLon = new System.Windows.Forms.TextBox();
            this.LabelLat = new System.Windows.Forms.Label();
            this.TBLat = new System.Windows.Forms.TextBox();
            this.LabelRadius = new System.Windows.Forms.Label();
            this.TBRadius = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.bevelLine1 = new Torlafen.Kernel.BevelLine();
            this.BackPanelDt.SuspendLayout();
            this.BackPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // BackPanelDt
            // 
            this.BackPanelDt.Size = new System.Drawing.Size(309, 130);
            this.BackPanelDt.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.BackPanelDt.Style.BackColor1.ColorSchemePart =
                DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanelDt.Style.BackColor2.ColorSchemePart =
                DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanelDt.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.BackPanelDt.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.BackPanelDt.Style.GradientAngle = 90;
            // 
            // BackPanel
            // 
            this.BackPanel.Controls.Add(this.TBRadius);
            this.BackPanel.Controls.Add(this.TBLat);
            this.BackPanel.Controls.Add(this.label1);
            this.BackPanel.Controls.Add(this.LabelRadius);
            this.BackPanel.Controls.Add(this.LabelLat);
            this.BackPanel.Controls.Add(this.TBLon);
            this.BackPanel.Controls.Add(this.LabelLon);
            this.BackPanel.Controls.Add(this.RBSum);
            this.BackPanel.Controls.Add(this.RBInter);
            this.BackPanel.Controls.Add(this.BevelLArea);
            this.BackPanel.Controls.Add(this.BevelTags);
            this.BackPanel.Controls.Add(this.CheckAllTags);
            this.BackPanel.Controls.Add(this.TagListView);
            this.BackPanel.Controls.Add(this.BevelLUnit);
            this.BackPanel.Controls.Add(this.VehiclesTree);
            this.BackPanel.Size = new System.Drawing.Size(309, 535);
            this.BackPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.BackPanel.Style.BackColor1.ColorSchemePart =
                DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanel.Style.BackColor2.ColorSchemePart =
                DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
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
            this.BevelLUnit.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BevelLUnit.ForeColor = System.Drawing.Color.DarkBlue;
            this.BevelLUnit.Location = new System.Drawing.Point(0, 0);
            this.BevelLUnit.Name = "BevelLUnit";
            this.BevelLUnit.Size = new System.Drawing.Size(309, 20);
            this.BevelLUnit.TabIndex = 48;
            this.BevelLUnit.Text = "Jedn. org.";
            // 
            // VehiclesTree
            // 
            this.VehiclesTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top
                                                                               | System.Windows.Forms.AnchorStyles.Bottom)
                                                                              | System.Windows.Forms.AnchorStyles.Left)
                                                                             | System.Windows.Forms.AnchorStyles.Right)));
            this.VehiclesTree.Location = new System.Drawing.Point(3, 25);
            this.VehiclesTree.Name = "TreeUnits";
            this.VehiclesTree.Size = new System.Drawing.Size(302, 248);
            this.VehiclesTree.TabIndex = 53;
            // 
            // CheckAllTags
            // 
            this.CheckAllTags.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom
                                                                               | System.Windows.Forms.AnchorStyles.Left)
                                                                              | System.Windows.Forms.AnchorStyles.Right)));
            this.CheckAllTags.AutoSize = true;
            this.CheckAllTags.Location = new System.Drawing.Point(9, 375);
            this.CheckAllTags.Name = "CheckAllTags";
            this.CheckAllTags.Size = new System.Drawing.Size(122, 17);
            this.CheckAllTags.TabIndex = 62;
            this.CheckAllTags.Text = "---Wszystkie pojazdy";
            this.CheckAllTags.UseVisualStyleBackColor = true;
            this.CheckAllTags.CheckedChanged += new System.EventHandler(this.CheckAllTags_CheckedChanged);
            // 
            // BevelTags
            // 
            this.BevelTags.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom
                                                                            | System.Windows.Forms.AnchorStyles.Left)
                                                                           | System.Windows.Forms.AnchorStyles.Right)));
            this.BevelTags.Angle = 90;
            this.BevelTags.BackColor = System.Drawing.Color.Transparent;
            this.BevelTags.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BevelTags.ForeColor = System.Drawing.Color.DarkBlue;
            this.BevelTags.Location = new System.Drawing.Point(3, 352);
            this.BevelTags.Name = "BevelTags";
            this.BevelTags.Size = new System.Drawing.Size(299, 21);
            this.BevelTags.TabIndex = 60;
            this.BevelTags.Text = "---Tagi pojazdów";
            // 
            // TagListView
            // 
            this.TagListView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom
                                                                              | System.Windows.Forms.AnchorStyles.Left)
                                                                             | System.Windows.Forms.AnchorStyles.Right)));
            this.TagListView.Location = new System.Drawing.Point(3, 398);
            this.TagListView.Name = "TagListView";
            this.TagListView.Size = new System.Drawing.Size(302, 108);
            this.TagListView.TabIndex = 61;
            this.TagListView.TopLabelVisible = false;
            // 
            // RBSum
            // 
            this.RBSum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom
                                                                      | System.Windows.Forms.AnchorStyles.Left)));
            this.RBSum.AutoSize = true;
            this.RBSum.Checked = true;
            this.RBSum.Location = new System.Drawing.Point(12, 511);
            this.RBSum.Name = "RBSum";
            this.RBSum.Size = new System.Drawing.Size(93, 17);
            this.RBSum.TabIndex = 64;
            this.RBSum.TabStop = true;
            this.RBSum.Text = "---Suma tagów";
            this.RBSum.UseVisualStyleBackColor = true;
            // 
            // RBInter
            // 
            this.RBInter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom
                                                                        | System.Windows.Forms.AnchorStyles.Left)));
            this.RBInter.AutoSize = true;
            this.RBInter.Location = new System.Drawing.Point(111, 511);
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
            this.Tooltips.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.Tooltips.MinimumTooltipSize = new System.Drawing.Size(180, 24);
            // 
            // BevelLArea
            // 
            this.BevelLArea.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom
                                                                            | System.Windows.Forms.AnchorStyles.Left)
                                                                           | System.Windows.Forms.AnchorStyles.Right)));
            this.BevelLArea.Angle = 90;
            this.BevelLArea.BackColor = System.Drawing.Color.Transparent;
            this.BevelLArea.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BevelLArea.ForeColor = System.Drawing.Color.DarkBlue;
            this.BevelLArea.Location = new System.Drawing.Point(3, 279);
            this.BevelLArea.Name = "BevelLArea";
            this.BevelLArea.Size = new System.Drawing.Size(299, 21);
            this.BevelLArea.TabIndex = 60;
            this.BevelLArea.Text = "Obszar";
            // 
            // LabelLon
            // 
            this.LabelLon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom
                                                                         | System.Windows.Forms.AnchorStyles.Left)));
            this.LabelLon.AutoSize = true;
            this.LabelLon.Location = new System.Drawing.Point(8, 303);
            this.LabelLon.Name = "LabelLon";
            this.LabelLon.Size = new System.Drawing.Size(48, 13);
            this.LabelLon.TabIndex = 65;
            this.LabelLon.Text = "Długość";
            // 
            // TBLon
            // 
            this.TBLon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom
                                                                      | System.Windows.Forms.AnchorStyles.Left)));
            this.TBLon.Enabled = false;
            this.TBLon.Location = new System.Drawing.Point(59, 300);
            this.TBLon.Name = "TBLon";
            this.TBLon.Size = new System.Drawing.Size(86, 20);
            this.TBLon.TabIndex = 66;
            // 
            // LabelLat
            // 
            this.LabelLat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom
                                                                         | System.Windows.Forms.AnchorStyles.Left)));
            this.LabelLat.AutoSize = true;
            this.LabelLat.Location = new System.Drawing.Point(1, 328);
            this.LabelLat.Name = "LabelLat";
            this.LabelLat.Size = new System.Drawing.Size(57, 13);
            this.LabelLat.TabIndex = 65;
            this.LabelLat.Text = "Szerokość";
            // 
            // TBLat
            // 
            this.TBLat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom
                                                                      | System.Windows.Forms.AnchorStyles.Left)));
            this.TBLat.Enabled = false;
            this.TBLat.Location = new System.Drawing.Point(59, 325);
            this.TBLat.Name = "TBLat";
            this.TBLat.Size = new System.Drawing.Size(86, 20);
            this.TBLat.TabIndex = 66;
            // 
            // LabelRadius
            // 
            this.LabelRadius.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom
                                                                            | System.Windows.Forms.AnchorStyles.Left)));
            this.LabelRadius.AutoSize = true;
            this.LabelRadius.Location = new System.Drawing.Point(151, 303);
            this.LabelRadius.Name = "LabelRadius";
            this.LabelRadius.Size = new System.Drawing.Size(45, 13);
            this.LabelRadius.TabIndex = 65;
            this.LabelRadius.Text = "Promień";
            // 
            // TBRadius
            // 
            this.TBRadius.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom
                                                                         | System.Windows.Forms.AnchorStyles.Left)));
            this.TBRadius.Enabled = false;
            this.TBRadius.Location = new System.Drawing.Point(197, 300);
            this.TBRadius.Name = "TBRadius";
            this.TBRadius.Size = new System.Drawing.Size(43, 20);
            this.TBRadius.TabIndex = 66;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom
                                                                       | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(246, 303);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(21, 13);
            this.label1.TabIndex = 65;
            this.label1.Text = "km";
            // 
            // bevelLine1
            // 
            this.bevelLine1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom
                                                                             | System.Windows.Forms.AnchorStyles.Left)
                                                                            | System.Windows.Forms.AnchorStyles.Right)));
            this.bevelLine1.Angle = 90;
            this.bevelLine1.BackColor = System.Drawing.Color.Transparent;
            this.bevelLine1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.bevelLine1.ForeColor = System.Drawing.Color.DarkBlue;
            this.bevelLine1.Location = new System.Drawing.Point(3, 279);
            this.bevelLine1.Name = "bevelLine1";
            this.bevelLine1.Size = new System.Drawing.Size(299, 21);
            this.bevelLine1.TabIndex = 60;
            this.bevelLine1.Text = "Obszar";
            // 
            // PpwokPoParams
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(309, 643);
            this.Name = "PpwokPoParams";
            this.Text = "PpwokPoParams";
            this.BackPanelDt.ResumeLayout(false);
            this.BackPanel.ResumeLayout(false);
            this.BackPanel.PerformLayout();
            this.ResumeLayout(false);

        }
    }
    /// <summary>
    /// Plain value holder for this report. The form writes it in CheckData and reads it in
    /// SetContent.
    /// </summary>
    public class PpwokPoParamsObj : Torlafen.Kernel.TTParamsObj, Torlafen.Kernel.IReportParameters
    {
        private DateTime mDateStart;
        private DateTime mDateStop;
        private string mRapName;
        private MapControl.LonLat mCenter;
        private double mRadius;
        /// <summary>
        /// Starts as an empty string rather than null. Nothing in this form assigns it.
        /// </summary>
        private string mCenterAddr = "";

        /// <summary>
        /// Assigned the form's checked vehicle ids. After the copy constructor it is the same
        /// sequence as in the source.
        /// </summary>
        public IEnumerable<int> VehicleIds { get; set; }
        /// <summary>
        /// True when the union radio button was chosen, false for intersection.
        /// </summary>
        public bool Sum { get; set; }

        public PpwokPoParamsObj()
        {
            mDateStart = DateTime.Now;
            mDateStop = DateTime.Now;
            mCenter = new MapControl.LonLat(21, 51);
            // A zero radius is a valid starting value. CheckData does not reject it either.
            mRadius = 0;
            // An empty sequence rather than null lets GetVehiclesIDsFilteredByTags call ToList
            // without a null check.
            VehicleIds = Enumerable.Empty<int>();
        }
        /// <summary>
        /// Fields are assigned from obj as they are, so VehicleIds refers to the same sequence as
        /// in obj.
        /// </summary>
        public PpwokPoParamsObj(PpwokPoParamsObj obj) : base((Torlafen.Kernel.TTParamsObj)obj)
        {
            // Only the fields of this class listed here are copied. The base constructor handles
            // the base state, and mCenterAddr keeps its empty default.
            mDateStart = obj.mDateStart;
            mDateStop = obj.mDateStop;
            mRapName = obj.mRapName;
            mCenter = obj.mCenter;
            mRadius = obj.mRadius;
            VehicleIds = obj.VehicleIds;
            Sum = obj.Sum;
        }

        public List<int> GetVehiclesIDsFilteredByTags()
        {
            // VehicleIds is materialised once, so the list and its string form passed to the base
            // filter describe the same ids.
            var vehiclesIds = VehicleIds.ToList();
            // The base method receives the same ids both as a list and as the string that
            // AGS.IntListToStr builds from them. It returns the result of filtering them by tags.
            return base.GetLstMOsFromCarTags(vehiclesIds, AGS.IntListToStr(vehiclesIds));
        }

        #region IReportParameters Members

        public DateTime DateStart
        {
            get { return this.mDateStart; }
            set { this.mDateStart = value; }
        }

        public DateTime DateStop
        {
            get { return this.mDateStop; }
            set { this.mDateStop = value; }
        }

        public String RapName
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
        public void Deserialize(string xml)
        {
        }

        /// <summary>
        /// Centre of the search circle. CheckData builds it from the longitude and latitude boxes.
        /// </summary>
        public MapControl.LonLat Center
        {
            get { return mCenter; }
            set { mCenter = value; }
        }
        /// <summary>
        /// Radius of the circle in kilometres, the unit shown next to the radius box on the form.
        /// </summary>
        public double Radius
        {
            get { return mRadius; }
            set { mRadius = value; }
        }
        public string CenterAddr
        {
            get { return mCenterAddr; }
            set { mCenterAddr = value; }
        }
        #endregion
    }
}
