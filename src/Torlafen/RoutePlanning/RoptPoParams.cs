/*
 * Builds the route report's parameter panel. It collects a date range, the vehicles checked in a
 * tree, a vehicle tag selection and a sum or intersection choice into one RoptPoParamsObj.
 * InitContent must run first: it fills the vehicle tree and tag list and sets the default month
 * range. Reading Parameters runs CheckData, which copies the controls into the shared object and
 * returns it, or shows a warning and returns null. Writing Parameters or calling SetContent pushes
 * a saved object back into the controls, and the all-vehicles checkbox handler locks the tag
 * controls to match.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using Torlafen.CommonComp;
using Torlafen.Kernel;
using Torlafen.Reports;
using DevComponents.DotNetBar;
using Torlafen.LangTools;
using Torlafen.CommonComp.TreeControls;
using Torlafen.Plugins;

namespace Torlafen.RoutePlanning {
   public class RoptPoParams : ReportParams, ILocalizable, IFormInitialize {
      #region Components

        private BevelLine BevelLArea;
        private BevelLine BevelLUnit;
        private RadioButton RBSum;
        private RadioButton RBInter;
        private BevelLine BevelTags;
        private CheckBox CheckAllTags;
        private TagListView TagListView;
        private FilteredVehiclesTreeView VehiclesTree;
        protected DevComponents.DotNetBar.SuperTooltip Tooltips;
        Kernel.AreaTags mAreaTags;
      #endregion
      /// <summary>
      /// The same object is filled and returned on every successful read of Parameters unless the
      /// setter replaces it, so a caller that kept an earlier result sees it change on the next
      /// read.
      /// </summary>
      RoptPoParamsObj mReportParams = new RoptPoParamsObj();

      public RoptPoParams() {
         InitializeComponent();
         Localize();           
        }
        
    public void Localize() {
        if (LC.Localizer != null) {
            BevelLUnit.Text = LC.Localizer["StdReports.RepBevelVehicles"];
            Tooltips.SetSuperTooltip(RBSum, new SuperTooltipInfo(LC.Localizer["UserReports.RBSumTitle2"], "", LC.Localizer["StdReports.RBSumHint"], null, null, DevComponents.DotNetBar.eTooltipColor.Gray));
            Tooltips.SetSuperTooltip(RBInter, new SuperTooltipInfo(LC.Localizer["UserReports.RBInterTitle2"], "", LC.Localizer["StdReports.RBInterHint"], null, null, DevComponents.DotNetBar.eTooltipColor.Gray));

                BevelTags.Text = LC.Localizer["StdReports.RepBevelTags"];
                CheckAllTags.Text = LC.Localizer["StdReports.RepCheckAllTags"];
                // This overwrites the vehicles caption assigned at the top of the method, so the
                // RepBevelLUnit text is the one shown.
                BevelLUnit.Text         = LC.Localizer["StdReports.RepBevelLUnit"];
                RBSum.Text              = LC.Localizer["StdReports.RBSum2"];
                RBInter.Text            = LC.Localizer["StdReports.RBInter2"];
        }
      }
    // update
      public override bool InitContent() {
          VehiclesTree.Initialize();
      
          TagListView.FillVehicleTags(null);
         // Uses the same report key and month default that the owning form reapplies for each new
         // report.
         SetDefaultDates("ROPT_PO", Kernel.EReportDefDates.Month, EPeriods.Custom);
         mAreaTags = new AreaTags();
         // Starts with all vehicles, which also disables the tag controls through the
         // CheckedChanged handler.
         CheckAllTags.Checked = true;
         return true;
      }


      //check data
      private bool CheckData() {
         // Recreated if a null was assigned through the Parameters setter.
         if (mReportParams == null)
            mReportParams = new RoptPoParamsObj();
         // Every field below is overwritten before any check runs, so a rejected call still
         // changes the dates, mode, all-vehicles flag, tags and vehicles of the shared object.
         mReportParams.DateStart = DtRange.StartUTC;
         mReportParams.DateStop = DtRange.StopUTC;
         // Only RBSum is read, because RBInter is treated as its opposite; SetContent relies on
         // this when it sets RBInter to the negation of Sum.
         mReportParams.Sum = RBSum.Checked;
         mReportParams.AllCars = CheckAllTags.Checked;
         mReportParams.TagsList = TagListView.CheckedItemsLst();

            mReportParams.VehicleIds = VehiclesTree.GetCheckedObjectsIDs();
         // Checked vehicles are read fresh on every call; a null or empty result stops the report
         // before the tag check runs.
         if (mReportParams.VehicleIds == null || !mReportParams.VehicleIds.Any()) {
             TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedMO"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, Kernel.MessageBoxIconA.Warning);
             return false;
         }
         // With all vehicles chosen the tag list is ignored, so an empty tag selection is only
         // rejected when the all-vehicles box is cleared.
         if (!mReportParams.AllCars && mReportParams.TagsList.Count == 0) {
            TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedCarTag"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, Kernel.MessageBoxIconA.Warning);
            return false;
         }
         // Tag names are filled only after both checks pass, so a rejected call leaves the names
         // from the previous successful call in place.
         mReportParams.TagsNames = TagListView.CheckedTags2();
         return true;
      }
      // set parameters
      public override void SetContent(Torlafen.Kernel.IReportParameters par) {
         if (par == null)
            return;
         // The base class receives any non-null parameter object, even one that is not a
         // RoptPoParamsObj, and this method then returns before touching the vehicle and tag
         // controls.
         base.SetContent(par);
         RoptPoParamsObj p = par as RoptPoParamsObj;
         if (p == null)
            return;
            // Restores the checked vehicles, so the next CheckData reads the same set back from
            // the tree.
            VehiclesTree.CheckObjects(p.VehicleIds);
         // Setting this raises CheckedChanged, which enables or disables the tag list and
         // sum/intersection choice to match the restored state.
         CheckAllTags.Checked = p.AllCars;
         RBSum.Checked = p.Sum;
         RBInter.Checked = !p.Sum;
         // Clearing first keeps tags from an earlier report from staying checked alongside the
         // restored ones.
         TagListView.UnCheckAll();
         // Tags are restored even when AllCars is set, so they reappear checked if the
         // all-vehicles box is later cleared.
         TagListView.CheckItems(p.TagsList.ToArray());
      }        
      // parameters
      [Browsable(false)]
      public override Torlafen.Kernel.IReportParameters Parameters {
         get {
            // The designer reads properties at design time, when the trees and tag list are not
            // initialized, so no validation runs there.
            if (DesignMode)
               return null;
            // Each read of Parameters re-reads the controls and may show a warning box; a null
            // return means the input was rejected, not that no report exists.
            if (CheckData())
               return mReportParams;
            else
               return null;
         }
         set {
            // The cast throws for any parameter object other than RoptPoParamsObj; null is stored
            // and then ignored by SetContent.
            mReportParams = (RoptPoParamsObj)value;
            SetContent(value);
         }
      }
      private void CheckAllTags_CheckedChanged(object sender, EventArgs e) {
         // Tag filtering and the sum/intersection mode only matter when a subset of tags is
         // chosen, so they are locked while all vehicles are selected.
         if (CheckAllTags.Checked) {
            TagListView.Enabled = false;
            RBSum.Enabled = false;
            RBInter.Enabled = false;

         } else {
            TagListView.Enabled = true;
            RBSum.Enabled = true;
            RBInter.Enabled = true;
         }
      }

      private void RoptPoParams_Load(object sender, EventArgs e) {

      }

      protected override void Dispose(bool disposing) {
         if (disposing) {
            if (components != null) {
               components.Dispose();
            }
         }
         base.Dispose(disposing);
      }

      #region Kod wygenerowany przez Projektanta składników

      private System.ComponentModel.IContainer components;

      private void InitializeComponent() {
         this.components = new System.ComponentModel.Container();
         this.BevelLArea = new Torlafen.Kernel.BevelLine();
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
         this.BackPanel.Size = new System.Drawing.Size(345, 535);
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
         // BevelLArea
         // 
         this.BevelLArea.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
         this.BevelLArea.Angle = 90;
         this.BevelLArea.BackColor = System.Drawing.Color.Transparent;
         this.BevelLArea.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
         this.BevelLArea.ForeColor = System.Drawing.Color.DarkBlue;
         this.BevelLArea.Location = new System.Drawing.Point(0, 439);
         this.BevelLArea.Name = "BevelLArea";
         this.BevelLArea.Size = new System.Drawing.Size(339, 15);
         this.BevelLArea.TabIndex = 48;
         this.BevelLArea.Text = "---Planowana Trasa";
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
         this.BevelLUnit.Size = new System.Drawing.Size(345, 18);
         this.BevelLUnit.TabIndex = 50;
         this.BevelLUnit.Text = "Jedn. org.";
         // 
         // RBSum
         // 
         this.RBSum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
         this.RBSum.AutoSize = true;
         this.RBSum.Checked = true;
         this.RBSum.Location = new System.Drawing.Point(18, 511);
         this.RBSum.Name = "RBSum";
         this.RBSum.Size = new System.Drawing.Size(93, 17);
         this.RBSum.TabIndex = 81;
         this.RBSum.TabStop = true;
         this.RBSum.Text = "---Suma tagów";
         this.RBSum.UseVisualStyleBackColor = true;
         // 
         // RBInter
         // 
         this.RBInter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
         this.RBInter.AutoSize = true;
         this.RBInter.Location = new System.Drawing.Point(117, 511);
         this.RBInter.Name = "RBInter";
         this.RBInter.Size = new System.Drawing.Size(105, 17);
         this.RBInter.TabIndex = 80;
         this.RBInter.Text = "---Część wspólna";
         this.RBInter.UseVisualStyleBackColor = true;
         // 
         // BevelTags
         // 
         this.BevelTags.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
         this.BevelTags.Angle = 90;
         this.BevelTags.BackColor = System.Drawing.Color.Transparent;
         this.BevelTags.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
         this.BevelTags.ForeColor = System.Drawing.Color.DarkBlue;
         this.BevelTags.Location = new System.Drawing.Point(7, 309);
         this.BevelTags.Name = "BevelTags";
         this.BevelTags.Size = new System.Drawing.Size(335, 21);
         this.BevelTags.TabIndex = 77;
         this.BevelTags.Text = "---Tagi pojazdów";
         // 
         // CheckAllTags
         // 
         this.CheckAllTags.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
         this.CheckAllTags.AutoSize = true;
         this.CheckAllTags.Location = new System.Drawing.Point(18, 334);
         this.CheckAllTags.Name = "CheckAllTags";
         this.CheckAllTags.Size = new System.Drawing.Size(122, 17);
         this.CheckAllTags.TabIndex = 79;
         this.CheckAllTags.Text = "---Wszystkie pojazdy";
         this.CheckAllTags.UseVisualStyleBackColor = true;
         this.CheckAllTags.CheckedChanged += new System.EventHandler(this.CheckAllTags_CheckedChanged);
         // 
         // TagListView
         // 
         this.TagListView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
         this.TagListView.Location = new System.Drawing.Point(1, 357);
         this.TagListView.Name = "TagListView";
         this.TagListView.Size = new System.Drawing.Size(343, 148);
         this.TagListView.TabIndex = 78;
         this.TagListView.TopLabelVisible = false;
         // 
         // VehiclesTree
         // 
         this.VehiclesTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
         this.VehiclesTree.Location = new System.Drawing.Point(2, 22);
         this.VehiclesTree.Name = "TreeUnits";
         this.VehiclesTree.Size = new System.Drawing.Size(340, 261);
         this.VehiclesTree.TabIndex = 76;
         // 
         // Tooltips
         // 
         this.Tooltips.HoverDelayMultiplier = 1;
         this.Tooltips.IgnoreFormActiveState = true;
         this.Tooltips.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
         this.Tooltips.MinimumTooltipSize = new System.Drawing.Size(180, 24);
         // 
         // RoptPoParams
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.ClientSize = new System.Drawing.Size(345, 643);
         this.Name = "RoptPoParams";
         this.Text = "RoptPoParams";
         this.Load += new System.EventHandler(this.RoptPoParams_Load);
         this.BackPanelDt.ResumeLayout(false);
         this.BackPanel.ResumeLayout(false);
         this.BackPanel.PerformLayout();
         this.ResumeLayout(false);

      }
      #endregion

   }

}
