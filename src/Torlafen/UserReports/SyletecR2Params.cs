/*
 * Builds the parameter form for the SYLETEC_R2 report: a vehicle tree, a tag list with an
 * all-vehicles switch, and the RBSum and RBInter choice, added to the date range inherited from
 * ReportParams. InitContent fills the controls and applies default dates. Reading Parameters runs
 * CheckData, which copies the controls into the shared mReportParams object and returns it only if
 * validation passes. Assigning Parameters works the other way, restoring the controls through
 * SetContent. The CheckAllTags handler enables or disables the tag controls to match the check
 * box.
 */
#region << Using >>

using System;
using System.Linq;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.CommonComp;
using Torlafen.CommonComp.TreeControls;
using Torlafen.Plugins;
using DevComponents.DotNetBar;
using Torlafen.Reports;
#endregion

namespace Torlafen.UserReports
{
  public class SyletecR2Params : ReportParams, ILocalizable, IFormInitialize
  {
    #region << Components >>

    private System.ComponentModel.IContainer components;
    private BevelLine BevelLUnit;
    private RadioButton RBSum;
    private RadioButton RBInter;
    private BevelLine BevelTags;
    private CheckBox CheckAllTags;
    private TagListView TagListView;
    private FilteredVehiclesTreeView VehiclesTree;
    protected SuperTooltip Tooltips;
    #endregion

    #region << Fields >>

    /// <summary>
    /// One parameter object is reused for every read of Parameters, and CheckData fills it in
    /// place, so a reference returned earlier changes on the next read.
    /// </summary>
    private SyletecR2ParamsObj mReportParams = new SyletecR2ParamsObj();
    #endregion

    #region << Main >>

    /// <summary>
    /// Localize must follow InitializeComponent because it writes texts and tooltips onto the
    /// controls created there.
    /// </summary>
    public SyletecR2Params()
    {
      InitializeComponent();
      Localize();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    #endregion

    #region << Methods >>

    public void Localize()
    {
      // With no localizer, the texts set in InitializeComponent stay as they are.
      if (LC.Localizer == null) return;

      BevelLUnit.Text = LC.Localizer["StdReports.RepBevelVehicles"];
      Tooltips.SetSuperTooltip(RBSum, new SuperTooltipInfo(LC.Localizer["UserReports.RBSumTitle2"], "", LC.Localizer["StdReports.RBSumHint"], null, null,
       DevComponents.DotNetBar.eTooltipColor.Office2003));
      Tooltips.SetSuperTooltip(RBInter, new SuperTooltipInfo(LC.Localizer["UserReports.RBInterTitle2"], "", LC.Localizer["StdReports.RBInterHint"], null, null,
       DevComponents.DotNetBar.eTooltipColor.Office2003));
      BevelTags.Text = LC.Localizer["StdReports.RepBevelTags"];
      CheckAllTags.Text = LC.Localizer["StdReports.RepCheckAllTags"];

      RBSum.Text = LC.Localizer["StdReports.RBSum2"];
      RBInter.Text = LC.Localizer["StdReports.RBInter2"];
    }

    public override bool InitContent()
    {
      // The tree and tag list are filled before any checks are applied, so later calls to
      // CheckObjects and CheckItems have items to match.
      VehiclesTree.Initialize();
      TagListView.FillVehicleTags(null);
      // Yesterday to today is the fallback range; SetDefaultDates runs after it, so any stored
      // defaults for this report override it.
      DtRange.StartDateTime = DateTime.Today.AddDays(-1);
      DtRange.StopDateTime = DateTime.Today;
      SetDefaultDates("SYLETEC_R2");
      // Setting the check box also fires CheckedChanged, which disables the tag controls for the
      // initial state.
      CheckAllTags.Checked = true;

      return true;
    }

    /// <summary>
    /// Returns false after showing a warning, but fields written before the failing check stay in
    /// mReportParams; a missing vehicle selection still leaves the new dates and an empty
    /// VehicleIds.
    /// </summary>
    private Boolean CheckData()
    {
      // The field is replaced only when null, so an object handed in through the Parameters setter
      // is filled in place rather than swapped out.
      if (mReportParams == null) mReportParams = new SyletecR2ParamsObj();
      mReportParams.DateStart = DtRange.StartUTC;
      mReportParams.DateStop = DtRange.StopUTC;
      mReportParams.VehicleIds = VehiclesTree.GetCheckedObjectsIDs();

      // A null or empty vehicle selection stops the report here with a warning; dates alone are
      // never enough.
      if (mReportParams.VehicleIds == null || !mReportParams.VehicleIds.Any())
      {
        TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedMO"], LC.Localizer["Messages.Warning"],
                            MessageBoxButtons.OK, MessageBoxIconA.Warning);
        return false;
      }
      // Only RBSum is read, because the two radio buttons share BackPanel and so exclude each
      // other.
      mReportParams.Sum = RBSum.Checked;
      mReportParams.AllCars = CheckAllTags.Checked;
      mReportParams.TagsList = TagListView.CheckedItemsLst();
      // An empty tag list is rejected only when all vehicles is off; with all vehicles on, the tag
      // list is still stored but the union and intersection choice has no visible effect.
      if (!mReportParams.AllCars && mReportParams.TagsList.Count==0)
      {
        TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedCarTag"], LC.Localizer["Messages.Warning"],
                            MessageBoxButtons.OK, MessageBoxIconA.Warning);
        return false;
      }
      // Tag names are read only after validation passes, so a rejected form leaves them as they
      // were.
      mReportParams.TagsNames = TagListView.CheckedTags2();
      return true;
    }

    #region << IReportContent Members >>

    public override void SetContent(IReportParameters par)
    {
      if (par == null)
        return;
      // The base part is restored before the type check, so a parameter object of another type
      // still updates the inherited date range.
      base.SetContent(par);
      var p = par as SyletecR2ParamsObj;
      if (p == null)
        return;

      VehiclesTree.CheckObjects(p.VehicleIds);
      // When the value changes, this assignment fires CheckAllTags_CheckedChanged, which brings
      // the tag controls' enabled state in line with the restored setting.
      CheckAllTags.Checked = p.AllCars;
      RBSum.Checked = p.Sum;
      RBInter.Checked = !p.Sum;
      // Previous tag checks are cleared first so the restored list replaces, not adds to, the
      // current selection.
      TagListView.UnCheckAll();
      TagListView.CheckItems(p.TagsList.ToArray());
    }

    #endregion

    #endregion

    #region << Properties >>

    [System.ComponentModel.Browsable(false)]
    public override IReportParameters Parameters
    {
      get
      {
        // Every read of Parameters revalidates the form and may show a message box; callers get
        // null on failure or in the designer.
        if (!DesignMode)
          return CheckData() ? mReportParams : null;
        return null;

      }
      set
      {
        // The cast throws if a different parameter type is assigned; null passes the cast and
        // SetContent then returns early.
        mReportParams = (SyletecR2ParamsObj)value;
        SetContent(value);
      }
    }

    #endregion

    #region << Event handlers >>
    /// <summary>
    /// Runs on programmatic changes from InitContent and SetContent as well as on user clicks, but
    /// only when the checked state actually changes.
    /// </summary>
    private void CheckAllTags_CheckedChanged(object sender, EventArgs e)
    {
      // Checking all vehicles disables the tag list and both combine modes because tags only
      // narrow the selection when all vehicles is off.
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
    #endregion

    #region Component Designer generated code

    /// <summary>
    /// The vehicle tree is anchored on all four sides and the tag controls to the bottom, so extra
    /// form height goes to the tree.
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
      // RBSum
      // 
      this.RBSum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.RBSum.AutoSize = true;
      this.RBSum.Checked = true;
      this.RBSum.Location = new System.Drawing.Point(18, 512);
      this.RBSum.Name = "RBSum";
      this.RBSum.Size = new System.Drawing.Size(93, 17);
      this.RBSum.TabIndex = 80;
      this.RBSum.TabStop = true;
      this.RBSum.Text = "---Suma tagów";
      this.RBSum.UseVisualStyleBackColor = true;
      // 
      // RBInter
      // 
      this.RBInter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.RBInter.AutoSize = true;
      this.RBInter.Location = new System.Drawing.Point(111, 512);
      this.RBInter.Name = "RBInter";
      this.RBInter.Size = new System.Drawing.Size(105, 17);
      this.RBInter.TabIndex = 79;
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
      this.BevelTags.Location = new System.Drawing.Point(5, 290);
      this.BevelTags.Name = "BevelTags";
      this.BevelTags.Size = new System.Drawing.Size(335, 21);
      this.BevelTags.TabIndex = 76;
      this.BevelTags.Text = "---Tagi pojazdów";
      // 
      // CheckAllTags
      // 
      this.CheckAllTags.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.CheckAllTags.AutoSize = true;
      this.CheckAllTags.Location = new System.Drawing.Point(18, 318);
      this.CheckAllTags.Name = "CheckAllTags";
      this.CheckAllTags.Size = new System.Drawing.Size(122, 17);
      this.CheckAllTags.TabIndex = 78;
      this.CheckAllTags.Text = "---Wszystkie pojazdy";
      this.CheckAllTags.UseVisualStyleBackColor = true;
      this.CheckAllTags.CheckedChanged += new System.EventHandler(this.CheckAllTags_CheckedChanged);
      // 
      // TagListView
      // 
      this.TagListView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.TagListView.Location = new System.Drawing.Point(1, 341);
      this.TagListView.Name = "TagListView";
      this.TagListView.Size = new System.Drawing.Size(343, 165);
      this.TagListView.TabIndex = 77;
      this.TagListView.TopLabelVisible = false;
      // 
      // VehiclesTree
      // 
      this.VehiclesTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.VehiclesTree.Location = new System.Drawing.Point(2, 21);
      this.VehiclesTree.Name = "TreeUnits";
      this.VehiclesTree.Size = new System.Drawing.Size(340, 248);
      this.VehiclesTree.TabIndex = 75;
      // 
      // Tooltips
      // 
      this.Tooltips.HoverDelayMultiplier = 1;
      this.Tooltips.IgnoreFormActiveState = true;
      this.Tooltips.LicenseKey = "<license-key>";
      this.Tooltips.MinimumTooltipSize = new System.Drawing.Size(180, 24);
      // 
      // SyletecR2Params
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(345, 643);
      this.Name = "SyletecR2Params";
      this.Text = "SyletecR2Params";
      this.BackPanelDt.ResumeLayout(false);
      this.BackPanel.ResumeLayout(false);
      this.BackPanel.PerformLayout();
      this.ResumeLayout(false);

    }

    #endregion
  }
}
