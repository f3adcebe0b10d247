/*
 * Collects the RPT_POL settings from a panel holding a vehicle tree, a tag list with an
 * all-vehicles switch and a week-day picker, below the base panel's date range. Reading Parameters
 * runs CheckData, which validates the choices, shows a warning on the first problem and copies the
 * values into the one RptPolParamsObj the panel keeps. Writing Parameters goes the other way and
 * pushes a stored object back into the controls through SetContent. InitContent must run once
 * before use, since it loads the tree and tag list and sets the defaults.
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
   /// <summary>
   /// Parameter panel of RPT_POL: the vehicles (checked in the tree, filtered by their tags) and
   /// the days of the week whose routes are counted.
   /// </summary>
   public class RptPolParams : ReportParams, ILocalizable, IFormInitialize {
      #region Components

      private BevelLine BevelLUnit;
      private BevelLine BevelTags;
      private BevelLine BevelDays;
      private CheckBox CheckAllTags;
      private TagListView TagListView;
      private FilteredVehiclesTreeView VehiclesTree;
      private WeekDaysCanv WeekDays;
      #endregion
      /// <summary>
      /// The same instance is filled and returned on every valid read of Parameters, so callers
      /// share it and a later read overwrites earlier values.
      /// </summary>
      RptPolParamsObj mReportParams = new RptPolParamsObj();

      public RptPolParams() {
         InitializeComponent();
         Localize();
      }

      public void Localize() {
         if (LC.Localizer != null) {
            BevelLUnit.Text = LC.Localizer["StdReports.RepBevelLUnit"];
            BevelTags.Text = LC.Localizer["StdReports.RepBevelTags"];
            CheckAllTags.Text = LC.Localizer["StdReports.RepCheckAllTags"];
            BevelDays.Text = LC.Localizer["RoutePlan.BevelWeekDays"];
         }
      }

      public override bool InitContent() {
         VehiclesTree.Initialize();
         TagListView.FillVehicleTags(null);
         // Default dates are looked up under the RPT_POL report key.
         SetDefaultDates("RPT_POL", Kernel.EReportDefDates.Month, EPeriods.Custom);
         // One flag per day of the week, all turned on.
         WeekDays.Days = new bool[] { true, true, true, true, true, true, true };
         // Starts with all vehicles, which also disables the tag list through the CheckedChanged
         // handler.
         CheckAllTags.Checked = true;
         return true;
      }

      private bool CheckData() {
         // Parameters may have been set to null through the setter, so a fresh object is made
         // here.
         if (mReportParams == null)
            mReportParams = new RptPolParamsObj();
         // Dates and the tag choice are written before any check, so a rejected read still leaves
         // them changed in mReportParams.
         mReportParams.DateStart = DtRange.StartUTC;
         mReportParams.DateStop = DtRange.StopUTC;
         mReportParams.AllCars = CheckAllTags.Checked;
         mReportParams.TagsList = TagListView.CheckedItemsLst();
         var ids = VehiclesTree.GetCheckedObjectsIDs();
         // At least one vehicle must be checked, whatever the tag choice.
         if (ids == null || !ids.Any()) {
            TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedMO"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, Kernel.MessageBoxIconA.Warning);
            return false;
         }
         mReportParams.MOList = ids.ToList();
         // With the all-vehicles switch off, at least one tag must be checked. With it on, the tag
         // list is not checked here.
         if (!mReportParams.AllCars && mReportParams.TagsList.Count == 0) {
            TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedCarTag"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, Kernel.MessageBoxIconA.Warning);
            return false;
         }
         // WeekDaysCanv says itself when no day is checked.
         if (!WeekDays.CheckData())
            return false;
         // Days and tag names are stored only after every check has passed.
         mReportParams.Days = WeekDays.Days;
         mReportParams.TagsNames = TagListView.CheckedTags2();
         return true;
      }

      public override void SetContent(Torlafen.Kernel.IReportParameters par) {
         if (par == null)
            return;
         // The base call runs first, and the fields below apply only when the object is an
         // RptPolParamsObj.
         base.SetContent(par);
         RptPolParamsObj p = par as RptPolParamsObj;
         if (p == null)
            return;
         // When no list is stored, the tree keeps its current checks.
         if (p.MOList != null)
            VehiclesTree.CheckObjects(p.MOList);
         // A change of value fires CheckAllTags_CheckedChanged, which enables or disables the tag
         // list to match.
         CheckAllTags.Checked = p.AllCars;
         // Unchecking everything first means only the stored tags end up checked.
         TagListView.UnCheckAll();
         TagListView.CheckItems(p.TagsList.ToArray());
         if (p.Days != null)
            WeekDays.Days = p.Days;
      }

      [Browsable(false)]
      public override Torlafen.Kernel.IReportParameters Parameters {
         get {
            // In the designer no checks run, so no message box can appear there.
            if (DesignMode)
               return null;
            // A null return means the input was rejected (a message has been shown).
            if (CheckData())
               return mReportParams;
            else
               return null;
         }
         set {
            // A value of another type throws InvalidCastException here. Null is stored, and
            // SetContent then returns without touching the controls.
            mReportParams = (RptPolParamsObj)value;
            SetContent(value);
         }
      }

      private void CheckAllTags_CheckedChanged(object sender, EventArgs e) {
         // The tag list only matters when a subset of vehicles is chosen.
         TagListView.Enabled = !CheckAllTags.Checked;
      }

      /// <summary>
      /// Child components are disposed before the base class disposes the panel itself.
      /// </summary>
      protected override void Dispose(bool disposing) {
         if (disposing) {
            if (components != null) {
               components.Dispose();
            }
         }
         base.Dispose(disposing);
      }

      #region Component Designer generated code

      private System.ComponentModel.IContainer components;

      private void InitializeComponent() {
         this.components = new System.ComponentModel.Container();
         this.BevelLUnit = new Torlafen.Kernel.BevelLine();
         this.BevelTags = new Torlafen.Kernel.BevelLine();
         this.BevelDays = new Torlafen.Kernel.BevelLine();
         this.CheckAllTags = new System.Windows.Forms.CheckBox();
         this.TagListView = new Torlafen.CommonComp.TagListView();
         this.VehiclesTree = new Torlafen.CommonComp.TreeControls.FilteredVehiclesTreeView();
         this.WeekDays = new Torlafen.CommonComp.WeekDaysCanv();
         this.BackPanelDt.SuspendLayout();
         this.BackPanel.SuspendLayout();
         this.SuspendLayout();
         // 
         // BackPanelDt
         // 
         this.BackPanelDt.Size = new System.Drawing.Size(345, 130);
         // 
         // BackPanel
         // 
         this.BackPanel.Controls.Add(this.BevelDays);
         this.BackPanel.Controls.Add(this.WeekDays);
         this.BackPanel.Controls.Add(this.BevelTags);
         this.BackPanel.Controls.Add(this.CheckAllTags);
         this.BackPanel.Controls.Add(this.TagListView);
         this.BackPanel.Controls.Add(this.VehiclesTree);
         this.BackPanel.Controls.Add(this.BevelLUnit);
         this.BackPanel.Size = new System.Drawing.Size(345, 575);
         // 
         // DtRangeCanv
         // 
         this.DtRangeCanv.Size = new System.Drawing.Size(345, 108);
         // 
         // BevelLUnit
         // 
         this.BevelLUnit.Angle = 90;
         this.BevelLUnit.BackColor = System.Drawing.Color.Transparent;
         this.BevelLUnit.Dock = System.Windows.Forms.DockStyle.Top;
         this.BevelLUnit.ForeColor = System.Drawing.Color.DarkBlue;
         this.BevelLUnit.Location = new System.Drawing.Point(0, 0);
         this.BevelLUnit.Name = "BevelLUnit";
         this.BevelLUnit.Size = new System.Drawing.Size(345, 18);
         this.BevelLUnit.TabIndex = 0;
         // 
         // VehiclesTree
         // 
         this.VehiclesTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
         this.VehiclesTree.Location = new System.Drawing.Point(2, 22);
         this.VehiclesTree.Name = "VehiclesTree";
         this.VehiclesTree.Size = new System.Drawing.Size(340, 261);
         this.VehiclesTree.TabIndex = 1;
         // 
         // BevelTags
         // 
         this.BevelTags.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
         this.BevelTags.Angle = 90;
         this.BevelTags.BackColor = System.Drawing.Color.Transparent;
         this.BevelTags.ForeColor = System.Drawing.Color.DarkBlue;
         this.BevelTags.Location = new System.Drawing.Point(7, 289);
         this.BevelTags.Name = "BevelTags";
         this.BevelTags.Size = new System.Drawing.Size(335, 21);
         this.BevelTags.TabIndex = 2;
         // 
         // CheckAllTags
         // 
         this.CheckAllTags.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
         this.CheckAllTags.AutoSize = true;
         this.CheckAllTags.Location = new System.Drawing.Point(18, 314);
         this.CheckAllTags.Name = "CheckAllTags";
         this.CheckAllTags.TabIndex = 3;
         this.CheckAllTags.UseVisualStyleBackColor = true;
         this.CheckAllTags.CheckedChanged += new System.EventHandler(this.CheckAllTags_CheckedChanged);
         // 
         // TagListView
         // 
         this.TagListView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
         this.TagListView.Location = new System.Drawing.Point(1, 337);
         this.TagListView.Name = "TagListView";
         this.TagListView.Size = new System.Drawing.Size(343, 148);
         this.TagListView.TabIndex = 4;
         this.TagListView.TopLabelVisible = false;
         // 
         // BevelDays
         // 
         this.BevelDays.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
         this.BevelDays.Angle = 90;
         this.BevelDays.BackColor = System.Drawing.Color.Transparent;
         this.BevelDays.ForeColor = System.Drawing.Color.DarkBlue;
         this.BevelDays.Location = new System.Drawing.Point(7, 491);
         this.BevelDays.Name = "BevelDays";
         this.BevelDays.Size = new System.Drawing.Size(335, 21);
         this.BevelDays.TabIndex = 5;
         // 
         // WeekDays
         // 
         this.WeekDays.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
         this.WeekDays.Location = new System.Drawing.Point(7, 516);
         this.WeekDays.Name = "WeekDays";
         this.WeekDays.TabIndex = 6;
         // 
         // RptPolParams
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.ClientSize = new System.Drawing.Size(345, 683);
         this.Name = "RptPolParams";
         this.BackPanelDt.ResumeLayout(false);
         this.BackPanel.ResumeLayout(false);
         this.BackPanel.PerformLayout();
         this.ResumeLayout(false);
      }
      #endregion
   }
}
