/*
 * Collects the SHIFTDET settings: the date range from the base panel, the checked vehicles from a
 * filtered tree, and two report-type check boxes. InitContent must run after construction. It
 * recolours the explorer bar, refreshes the vehicles cache, fills the tree and sets the default
 * dates. Reading Parameters runs CheckData, which copies the controls into the one
 * ShiftDetParamsObj held in mReportParams and warns the user about missing input. Setting
 * Parameters stores the given object and writes its values back into the controls through
 * SetContent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Utils;
using LF=Torlafen.LangTools.LC;


namespace Torlafen.Reports
{
	/// <summary>
	/// Settings panel for the shift report. The Parameters getter validates the controls and hands
	/// out the same ShiftDetParamsObj instance on every call.
	/// </summary>
	public class ShiftDetParams:ReportParams, ILocalizable,Torlafen.Plugins.IFormInitialize 
	{
		private System.ComponentModel.IContainer components;
		private Torlafen.CommonComp.TreeControls.FilteredVehiclesTreeView MOTree;
        private DevComponents.DotNetBar.ExplorerBar explorerBar1;
        private DevComponents.DotNetBar.ExplorerBarGroupItem explorerBarGroupItem2;
        private DevComponents.DotNetBar.ExplorerBarGroupItem explorerBarGroupItem1;
        private DevComponents.DotNetBar.ControlContainerItem controlContainerItem1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox CheckSummary;
        private System.Windows.Forms.CheckBox CheckDetails;
        private DevComponents.DotNetBar.ControlContainerItem controlContainerItem6;
        private System.Windows.Forms.CheckBox CheckFuelLost1;
        /// <summary>
        /// Every successful Parameters read returns this same instance. A caller that keeps the
        /// reference therefore sees the values written by later reads.
        /// </summary>
        private Torlafen.Reports.ShiftDetParamsObj mReportParams = new ShiftDetParamsObj();

		public ShiftDetParams()
		{
            this.InitializeComponent();
            // Must follow InitializeComponent, because Localize writes to the check boxes created
            // there. Without a localizer, the designer texts stay.
            this.Localize();
            this.DoubleBuffered = true;
		}
		public void Localize()
		{
			if(LF.Localizer == null)
			{
				return;
			}
            this.CheckSummary.Text = LF.Localizer["StdReports.LabelSummaryReportType"];
            this.CheckDetails.Text = LF.Localizer["StdReports.LabelDetailsReportType"];
        }

		//IReport Members
		public override bool InitContent()
		{
            this.InitColors();
            // The cache is refreshed first, so MOTree.Initialize runs after the vehicle list has
            // been reloaded.
            AGS.CacheMgr.RefreshCache(Torlafen.DataTypes.CardFiles.Vehicles);
			this.MOTree.Initialize();

            // Uses the same "SHIFTDET" symbol that ShiftDetForm passes to SetDefaultDates for each
            // new report.
            this.SetDefaultDates("SHIFTDET",EReportDefDates.CurWeek,EPeriods.FullMonth);

            return true;
        }
		/// <summary>
		/// Dates and the vehicle list are copied into mReportParams before any check, so they are
		/// updated even when this returns false.
		/// </summary>
		private bool CheckData()
		{
			// Only reached after the Parameters setter has stored null.
			if(this.mReportParams == null)
			{
				mReportParams = new ShiftDetParamsObj();
			}
			// The range control's UTC values are stored, so both dates in the parameters are in
			// UTC.
			mReportParams.DateStart = DtRange.StartUTC;
			mReportParams.DateStop = DtRange.StopUTC;
            // Takes a snapshot of the currently checked vehicle IDs. Later changes in the tree do
            // not alter it.
            mReportParams.MOList = this.MOTree.GetCheckedObjectsIDs().ToList();
            // With zero checked vehicles this returns false, but mReportParams.MOList already
            // holds the empty selection.
            if (this.mReportParams.MOList.Count < 1)
            {
                TorlafenMessageBox.Show(
                        LF.Localizer["StdReports.NotSelectedMO"],
                        LF.Localizer["Messages.Warning"],
                        System.Windows.Forms.MessageBoxButtons.OK,
						Kernel.MessageBoxIconA.Warning
                    );
                return false;
            }
            // At least one report type must be chosen, or the report would have nothing to show.
            if (!CheckSummary.Checked && !CheckDetails.Checked)
            {
                TorlafenMessageBox.Show(
                        LF.Localizer["StdReports.NotSelectedReportType"],
                        LF.Localizer["Messages.Warning"],
                        System.Windows.Forms.MessageBoxButtons.OK,
                        Kernel.MessageBoxIconA.Warning
                    );
                return false;
            }
            // Written only after both checks pass. On failure these keep their previous values.
            mReportParams.Summary = CheckSummary.Checked;
            mReportParams.Details = CheckDetails.Checked;

			return true;
		}

        public override void SetContent(IReportParameters par)
		{
			// A null argument leaves the controls as they are.
			if(par == null)
			{
				return;
			}
            // The base handling runs first. Then the fields that belong to this report are
            // applied.
            base.SetContent(par);
            // The caller must pass a ShiftDetParamsObj. With any other type param is null and the
            // next line throws.
            ShiftDetParamsObj param = par as ShiftDetParamsObj;
            this.CheckSummary.Checked = param.Summary;
            this.CheckDetails.Checked = param.Details;
            // Checks the tree nodes whose IDs are in MOList. This is the reverse of the snapshot
            // that CheckData takes.
            this.MOTree.CheckObjects(param.MOList);
		}
		[System.ComponentModel.Browsable(false)]
		public override IReportParameters Parameters
		{
			get
			{
				// Returns early so the designer never runs the validation and its message boxes.
				if(DesignMode)
				{
					return null;
				}

				// Null tells the caller the input is invalid. The user has already been warned.
				if(!CheckData())
				{
					return null;
				}

                return mReportParams;
			}
			set
			{
                // Keeps the passed instance itself. Any other type throws InvalidCastException.
                // Null gets through, and CheckData later creates a fresh object.
                this.mReportParams = (ShiftDetParamsObj)value;
                // SetContent returns at once for null, so a null value leaves the controls in
                // their current state.
                SetContent(value);
			}
		}

        /// <summary>
        /// Both groups use this handler so that only one group is open at a time.
        /// </summary>
        private void explorerBarGroupItem1_Click(object sender, EventArgs e)
        {
            DevComponents.DotNetBar.ExplorerBarGroupItem item = sender as DevComponents.DotNetBar.ExplorerBarGroupItem;
            if (item == null)
                return;

            // A click that collapses a group leaves the others unchanged.
            if (!item.Expanded)
                return;

            // Example: expanding group 2 while group 1 is open collapses group 1 and keeps group 2
            // expanded.
            foreach (DevComponents.DotNetBar.ExplorerBarGroupItem lItem in this.explorerBar1.Groups)
            {
                // Groups are matched by Name, so each group needs a unique name.
                if (!lItem.Name.Equals(item.Name))
                    lItem.Expanded = false;
                else
                    lItem.Expanded = true;
            }
        }

        /// <summary>
        /// Runs from InitContent, after construction. ThemeAware is off so the theme does not
        /// replace these colours.
        /// </summary>
        private void InitColors()
        {
            this.explorerBar1.ThemeAware = false;
            // The bar takes both gradient colours from the date panel's resolved style, so the two
            // areas match.
            this.explorerBar1.BackStyle.BackColor = this.BackPanelDt.Style.BackColor1.Color;
            this.explorerBar1.BackStyle.BackColor2 = this.BackPanelDt.Style.BackColor2.Color;
            foreach (DevComponents.DotNetBar.ExplorerBarGroupItem lItem in this.explorerBar1.Groups)
            {
                lItem.TitleStyle.TextColor = System.Drawing.Color.Black;
                lItem.TitleHotStyle.TextColor = System.Drawing.Color.Brown;
                lItem.TitleStyle.BackColor = System.Drawing.SystemColors.ActiveBorder;
                lItem.TitleStyle.BackColor2 = System.Drawing.SystemColors.ActiveBorder;
                lItem.TitleHotStyle.BackColor = System.Drawing.SystemColors.ActiveCaption;
                lItem.TitleHotStyle.BackColor2 = System.Drawing.SystemColors.ActiveCaption;
                // The expand button colours follow the title back colour (ActiveBorder) in both
                // states. The hot fore colour follows the black title text.
                lItem.ExpandBackColor = lItem.TitleStyle.BackColor2;
                lItem.ExpandHotBackColor = lItem.TitleStyle.BackColor;
                lItem.ExpandHotForeColor = lItem.TitleStyle.TextColor;
            }
        }
		
        protected override void Dispose(bool disposing)
        {
            // components is disposed only when disposing and not null. base.Dispose handles the
            // child controls.
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The tree sits in the first explorer group, and the panel with both check boxes in the
        /// second. Both check boxes start checked, so an untouched panel passes the report-type
        /// check. Both groups are wired to the same click handler.
        /// </summary>
        private void InitializeComponent()
		{
            this.MOTree = new Torlafen.CommonComp.TreeControls.FilteredVehiclesTreeView();
            this.explorerBar1 = new DevComponents.DotNetBar.ExplorerBar();
            this.panel1 = new System.Windows.Forms.Panel();
            this.CheckSummary = new System.Windows.Forms.CheckBox();
            this.CheckDetails = new System.Windows.Forms.CheckBox();
            this.explorerBarGroupItem1 = new DevComponents.DotNetBar.ExplorerBarGroupItem();
            this.controlContainerItem1 = new DevComponents.DotNetBar.ControlContainerItem();
            this.explorerBarGroupItem2 = new DevComponents.DotNetBar.ExplorerBarGroupItem();
            this.controlContainerItem6 = new DevComponents.DotNetBar.ControlContainerItem();
            this.CheckFuelLost1 = new System.Windows.Forms.CheckBox();
            this.BackPanelDt.SuspendLayout();
            this.BackPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.explorerBar1)).BeginInit();
            this.explorerBar1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // BackPanelDt
            // 
            this.BackPanelDt.Size = new System.Drawing.Size(380, 130);
            this.BackPanelDt.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.BackPanelDt.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanelDt.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanelDt.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.BackPanelDt.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.BackPanelDt.Style.GradientAngle = 90;
            // 
            // BackPanel
            // 
            this.BackPanel.Controls.Add(this.explorerBar1);
            this.BackPanel.Size = new System.Drawing.Size(380, 593);
            this.BackPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.BackPanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanel.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanel.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.BackPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.BackPanel.Style.GradientAngle = 90;
            // 
            // DtRangeCanv
            // 
            this.DtRangeCanv.PeriodCombo = EPeriods.FullWeek;
            this.DtRangeCanv.ShowTime = false;
            this.DtRangeCanv.Size = new System.Drawing.Size(380, 130);
            // 
            // MOTree
            // 
            this.MOTree.DefaultChecked = true;
            this.MOTree.GroupsFilterWatermarkText = "";
            this.MOTree.Location = new System.Drawing.Point(10, 29);
            this.MOTree.Name = "MOTree";
            this.MOTree.ObjectsFilterWatermarkText = "";
            this.MOTree.ShowArchived = false;
            this.MOTree.ShowArchivedLocalizeText = "ShowArchived";
            this.MOTree.Size = new System.Drawing.Size(360, 400);
            this.MOTree.TabIndex = 49;
            this.MOTree.UserCanDisplayArchivedItems = true;
            // 
            // explorerBar1
            // 
            this.explorerBar1.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
            this.explorerBar1.AnimationEnabled = false;
            this.explorerBar1.AnimationTime = 1000;
            this.explorerBar1.BackColor = System.Drawing.SystemColors.Control;
            this.explorerBar1.BackStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ExplorerBarBackground2;
            this.explorerBar1.BackStyle.BackColorGradientAngle = 90;
            this.explorerBar1.BackStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ExplorerBarBackground;
            this.explorerBar1.BackStyle.Class = "";
            this.explorerBar1.BackStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.explorerBar1.Controls.Add(this.MOTree);
            this.explorerBar1.Controls.Add(this.panel1);
            this.explorerBar1.Cursor = System.Windows.Forms.Cursors.Default;
            this.explorerBar1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.explorerBar1.GroupImages = null;
            this.explorerBar1.Groups.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.explorerBarGroupItem1,
            this.explorerBarGroupItem2});
            this.explorerBar1.GroupSpacing = 5;
            this.explorerBar1.Images = null;
            this.explorerBar1.Location = new System.Drawing.Point(0, 0);
            this.explorerBar1.Name = "explorerBar1";
            this.explorerBar1.Size = new System.Drawing.Size(380, 593);
            this.explorerBar1.StockStyle = DevComponents.DotNetBar.eExplorerBarStockStyle.BlueSpecial;
            this.explorerBar1.TabIndex = 0;
            this.explorerBar1.Text = "explorerBar1";
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.CheckSummary);
            this.panel1.Controls.Add(this.CheckDetails);
            this.panel1.Location = new System.Drawing.Point(10, 462);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(360, 45);
            this.panel1.TabIndex = 2;
            // 
            // CheckSummary
            // 
            this.CheckSummary.AutoSize = true;
            this.CheckSummary.Checked = true;
            this.CheckSummary.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CheckSummary.Location = new System.Drawing.Point(3, 5);
            this.CheckSummary.Name = "CheckSummary";
            this.CheckSummary.Size = new System.Drawing.Size(98, 17);
            this.CheckSummary.TabIndex = 5;
            this.CheckSummary.Text = "Podsumowanie";
            this.CheckSummary.UseVisualStyleBackColor = true;
            // 
            // CheckDetails
            // 
            this.CheckDetails.AutoSize = true;
            this.CheckDetails.Checked = true;
            this.CheckDetails.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CheckDetails.Location = new System.Drawing.Point(3, 24);
            this.CheckDetails.Name = "CheckDetails";
            this.CheckDetails.Size = new System.Drawing.Size(76, 17);
            this.CheckDetails.TabIndex = 4;
            this.CheckDetails.Text = "Szczegóły";
            this.CheckDetails.UseVisualStyleBackColor = true;
            // 
            // explorerBarGroupItem1
            // 
            this.explorerBarGroupItem1.BackStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(236)))));
            this.explorerBarGroupItem1.BackStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.explorerBarGroupItem1.BackStyle.BorderBottomWidth = 1;
            this.explorerBarGroupItem1.BackStyle.BorderColor = System.Drawing.Color.White;
            this.explorerBarGroupItem1.BackStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.explorerBarGroupItem1.BackStyle.BorderLeftWidth = 1;
            this.explorerBarGroupItem1.BackStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.explorerBarGroupItem1.BackStyle.BorderRightWidth = 1;
            this.explorerBarGroupItem1.BackStyle.Class = "";
            this.explorerBarGroupItem1.BackStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.explorerBarGroupItem1.Cursor = System.Windows.Forms.Cursors.Default;
            this.explorerBarGroupItem1.ExpandBackColor = System.Drawing.Color.FromArgb(129, 163, 79);
            this.explorerBarGroupItem1.ExpandBorderColor = System.Drawing.Color.FromArgb(191, 205, 156);
            this.explorerBarGroupItem1.Expanded = true;
            this.explorerBarGroupItem1.ExpandForeColor = System.Drawing.Color.White;
            this.explorerBarGroupItem1.ExpandHotBackColor = System.Drawing.Color.FromArgb(130, 164, 80);
            this.explorerBarGroupItem1.ExpandHotBorderColor = System.Drawing.Color.FromArgb(182, 202, 139);
            this.explorerBarGroupItem1.ExpandHotForeColor = System.Drawing.Color.FromArgb(221, 237, 190);
            this.explorerBarGroupItem1.Name = "explorerBarGroupItem1";
            this.explorerBarGroupItem1.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.controlContainerItem1});
            this.explorerBarGroupItem1.Text = "Pojazdy";
            this.explorerBarGroupItem1.TitleHotStyle.BackColor = System.Drawing.Color.FromArgb(119, 140, 64);
            this.explorerBarGroupItem1.TitleHotStyle.BackColor2 = System.Drawing.Color.FromArgb(150, 168, 103);
            this.explorerBarGroupItem1.TitleHotStyle.Class = "";
            this.explorerBarGroupItem1.TitleHotStyle.CornerDiameter = 3;
            this.explorerBarGroupItem1.TitleHotStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.explorerBarGroupItem1.TitleHotStyle.CornerTypeTopLeft = DevComponents.DotNetBar.eCornerType.Rounded;
            this.explorerBarGroupItem1.TitleHotStyle.CornerTypeTopRight = DevComponents.DotNetBar.eCornerType.Rounded;
            this.explorerBarGroupItem1.TitleHotStyle.TextColor = System.Drawing.Color.FromArgb(224, 231, 184);
            this.explorerBarGroupItem1.TitleStyle.BackColor = System.Drawing.Color.FromArgb(119, 140, 64);
            this.explorerBarGroupItem1.TitleStyle.BackColor2 = System.Drawing.Color.FromArgb(150, 168, 103);
            this.explorerBarGroupItem1.TitleStyle.Class = "";
            this.explorerBarGroupItem1.TitleStyle.CornerDiameter = 3;
            this.explorerBarGroupItem1.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.explorerBarGroupItem1.TitleStyle.CornerTypeTopLeft = DevComponents.DotNetBar.eCornerType.Rounded;
            this.explorerBarGroupItem1.TitleStyle.CornerTypeTopRight = DevComponents.DotNetBar.eCornerType.Rounded;
            this.explorerBarGroupItem1.TitleStyle.TextColor = System.Drawing.Color.White;
            this.explorerBarGroupItem1.XPSpecialGroup = true;
            this.explorerBarGroupItem1.Click += new System.EventHandler(this.explorerBarGroupItem1_Click);
            // 
            // controlContainerItem1
            // 
            this.controlContainerItem1.AllowItemResize = true;
            this.controlContainerItem1.Control = this.MOTree;
            this.controlContainerItem1.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
            this.controlContainerItem1.Name = "controlContainerItem1";
            this.controlContainerItem1.Stretch = true;
            // 
            // explorerBarGroupItem2
            // 
            this.explorerBarGroupItem2.BackStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(236)))));
            this.explorerBarGroupItem2.BackStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.explorerBarGroupItem2.BackStyle.BorderBottomWidth = 1;
            this.explorerBarGroupItem2.BackStyle.BorderColor = System.Drawing.Color.White;
            this.explorerBarGroupItem2.BackStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.explorerBarGroupItem2.BackStyle.BorderLeftWidth = 1;
            this.explorerBarGroupItem2.BackStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.explorerBarGroupItem2.BackStyle.BorderRightWidth = 1;
            this.explorerBarGroupItem2.BackStyle.Class = "";
            this.explorerBarGroupItem2.BackStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.explorerBarGroupItem2.Cursor = System.Windows.Forms.Cursors.Default;
            this.explorerBarGroupItem2.ExpandBackColor = System.Drawing.Color.FromArgb(129, 163, 79);
            this.explorerBarGroupItem2.ExpandBorderColor = System.Drawing.Color.FromArgb(191, 205, 156);
            this.explorerBarGroupItem2.Expanded = true;
            this.explorerBarGroupItem2.ExpandForeColor = System.Drawing.Color.White;
            this.explorerBarGroupItem2.ExpandHotBackColor = System.Drawing.Color.FromArgb(130, 164, 80);
            this.explorerBarGroupItem2.ExpandHotBorderColor = System.Drawing.Color.FromArgb(182, 202, 139);
            this.explorerBarGroupItem2.ExpandHotForeColor = System.Drawing.Color.FromArgb(221, 237, 190);
            this.explorerBarGroupItem2.Name = "explorerBarGroupItem2";
            this.explorerBarGroupItem2.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.controlContainerItem6});
            this.explorerBarGroupItem2.Text = "Rodzaj raportu";
            this.explorerBarGroupItem2.TitleHotStyle.BackColor = System.Drawing.Color.FromArgb(119, 140, 64);
            this.explorerBarGroupItem2.TitleHotStyle.BackColor2 = System.Drawing.Color.FromArgb(150, 168, 103);
            this.explorerBarGroupItem2.TitleHotStyle.Class = "";
            this.explorerBarGroupItem2.TitleHotStyle.CornerDiameter = 3;
            this.explorerBarGroupItem2.TitleHotStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.explorerBarGroupItem2.TitleHotStyle.CornerTypeTopLeft = DevComponents.DotNetBar.eCornerType.Rounded;
            this.explorerBarGroupItem2.TitleHotStyle.CornerTypeTopRight = DevComponents.DotNetBar.eCornerType.Rounded;
            this.explorerBarGroupItem2.TitleHotStyle.TextColor = System.Drawing.Color.FromArgb(224, 231, 184);
            this.explorerBarGroupItem2.TitleStyle.BackColor = System.Drawing.Color.FromArgb(119, 140, 64);
            this.explorerBarGroupItem2.TitleStyle.BackColor2 = System.Drawing.Color.FromArgb(150, 168, 103);
            this.explorerBarGroupItem2.TitleStyle.Class = "";
            this.explorerBarGroupItem2.TitleStyle.CornerDiameter = 3;
            this.explorerBarGroupItem2.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.explorerBarGroupItem2.TitleStyle.CornerTypeTopLeft = DevComponents.DotNetBar.eCornerType.Rounded;
            this.explorerBarGroupItem2.TitleStyle.CornerTypeTopRight = DevComponents.DotNetBar.eCornerType.Rounded;
            this.explorerBarGroupItem2.TitleStyle.TextColor = System.Drawing.Color.White;
            this.explorerBarGroupItem2.XPSpecialGroup = true;
            this.explorerBarGroupItem2.Click += new System.EventHandler(this.explorerBarGroupItem1_Click);
            // 
            // controlContainerItem6
            // 
            this.controlContainerItem6.AllowItemResize = true;
            this.controlContainerItem6.Control = this.panel1;
            this.controlContainerItem6.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
            this.controlContainerItem6.Name = "controlContainerItem6";
            // 
            // CheckFuelLost1
            // 
            this.CheckFuelLost1.AutoSize = true;
            this.CheckFuelLost1.Checked = true;
            this.CheckFuelLost1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CheckFuelLost1.Location = new System.Drawing.Point(3, 5);
            this.CheckFuelLost1.Name = "CheckFuelLost1";
            this.CheckFuelLost1.Size = new System.Drawing.Size(98, 17);
            this.CheckFuelLost1.TabIndex = 5;
            this.CheckFuelLost1.Text = "Podsumowanie";
            this.CheckFuelLost1.UseVisualStyleBackColor = true;
            // 
            // ShiftDetParams
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(380, 723);
            this.Name = "ShiftDetParams";
            this.Text = "RztuPolParams";
            this.BackPanelDt.ResumeLayout(false);
            this.BackPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.explorerBar1)).EndInit();
            this.explorerBar1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }
	}
}
