/*
 * Collects the report's date range, checked vehicles, aggregation choice and tag filter in a
 * WinForms panel, and hands them out as one RecpPoParamsObj. InitContent must run first to fill
 * the vehicle tree, the tag list and the aggregation combo. After that, the Parameters getter
 * validates the controls through CheckData and returns the shared object or null, while the setter
 * restores the controls through SetContent. CBAllTags_CheckedChanged keeps the tag list and the
 * sum/intersection buttons enabled only while the all-tags box is unchecked.
 */
namespace Torlafen.Reports
{
  using System;
  using System.Linq;
  using System.Windows.Forms;
  using System.ComponentModel;
  using Torlafen.CommonComp;
  using Torlafen.CommonComp.TreeControls;
  using Torlafen.DataTypes;
  using Torlafen.Kernel;
  using Torlafen.LangTools;
  using Torlafen.Plugins;
  using DevComponents.DotNetBar;


  /// <summary>
  /// Parameter panel for the report. It copies the chosen date range, vehicles, aggregation
  /// parameter and tags into one RecpPoParamsObj that is reused between runs.
  /// </summary>
  public class RecpPoParams : ReportParams, ILocalizable, IFormInitialize
  {
    private IContainer components;
    private BevelLine BevelLUnit;
    private BevelLine BevelAggregParam;
    private TagListView TagListView;
    private ComboAggregationValues ComboAggreg;
    private BevelLine BevelTags;
    private CheckBox CheckAllTags;
    private BevelLine BevelAgreg;
    private RadioButton RBSum;
    private RadioButton RBInter;
    private FilteredVehiclesTreeView VehiclesTree;
    protected SuperTooltip Tooltips;

    /// <summary>
    /// The getter hands out this same instance after each successful check, so a caller that kept
    /// an earlier result sees its fields change on the next validation.
    /// </summary>
    private RecpPoParamsObj mReportParams = new RecpPoParamsObj();

    public RecpPoParams()
    {
      InitializeComponent();
      // Runs after InitializeComponent because it writes to the controls created there; with no
      // localizer, the placeholder texts from InitializeComponent stay.
      Localize();
    }

    public void Localize()
    {
      if (LC.Localizer != null)
      {
        BevelLUnit.Text = LC.Localizer["StdReports.RepBevelVehicles"];
        BevelAggregParam.Text = LC.Localizer["StdReports.RepBevelAgParam"];
        BevelTags.Text = LC.Localizer["StdReports.RepBevelTags"];
        CheckAllTags.Text = LC.Localizer["StdReports.RepCheckAllTags"];

        Tooltips.SetSuperTooltip(RBSum, new SuperTooltipInfo(LC.Localizer["UserReports.RBSumTitle2"], "",
          LC.Localizer["StdReports.RBSumHint"], null, null, eTooltipColor.Silver));
        Tooltips.SetSuperTooltip(RBInter, new SuperTooltipInfo(LC.Localizer["UserReports.RBInterTitle2"], "",
          LC.Localizer["StdReports.RBInterHint"], null, null, eTooltipColor.Silver));

        RBSum.Text = LC.Localizer["StdReports.RBSum2"];
        RBInter.Text = LC.Localizer["StdReports.RBInter2"];
      }
    }

    #region IReportSetting Members

    public override bool InitContent()
    {
      VehiclesTree.Initialize();
      TagListView.FillVehicleTags(null);
      SetDefaultDates("RECP_PO");
      ComboAggreg.RefreshUserDef();
      // Set after the tag list is filled. The change raises CBAllTags_CheckedChanged, which
      // disables the tag list and the sum/intersection buttons.
      CheckAllTags.Checked = true;
      
      return true;
    }

    /// <summary>
    /// Returns false after showing a warning when no vehicle is checked, or when "all" is off and
    /// no tag is checked. Otherwise it overwrites the fields of the same object on every call.
    /// </summary>
    bool CheckData()
    {
      if (mReportParams == null)
      {
        mReportParams = new RecpPoParamsObj();
      }

      mReportParams.DateStart = DtRange.StartUTC;
      mReportParams.DateStop = DtRange.StopUTC;
      // The dates are written before this check, so a rejected call still leaves the new range in
      // the shared object while the other fields keep their previous values.
      mReportParams.VehicleIds = VehiclesTree.GetCheckedObjectsIDs();
      if (mReportParams.VehicleIds == null || !mReportParams.VehicleIds.Any())
      {
        TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedMO"],
          LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
        return false;
      }
      // Stored even while the buttons are disabled. It keeps its last value when all tags are
      // used.
      mReportParams.Sum = RBSum.Checked;
      mReportParams.AllCars = CheckAllTags.Checked;
      // SelectedID is nullable like Aggreg and starts as null in InitializeComponent, so having no
      // chosen item gives a null aggregation.
      mReportParams.Aggreg = ComboAggreg.SelectedID;
      // Read even when all tags are used, so TagsList holds whatever is checked in the disabled
      // list; the tag check below applies only when AllCars is false.
      mReportParams.TagsList = TagListView.CheckedItemsLst();
      if (!mReportParams.AllCars && mReportParams.TagsList.Count == 0)
      {
        TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedCarTag"],
          LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
        return false;
      }
      // Reached only after both checks pass, so names are never gathered for a rejected selection.
      mReportParams.TagsNames = TagListView.CheckedTags2();
      return true;
    }

    public override void SetContent(IReportParameters par)
    {
      if (par == null)
        return;
      base.SetContent(par);
      // base.SetContent runs for any non-null parameters, but the controls are restored only for a
      // RecpPoParamsObj; any other type returns silently after the base call.
      RecpPoParamsObj obj = par as RecpPoParamsObj;
      if (obj == null)
        return;

      VehiclesTree.CheckObjects(obj.VehicleIds);
      ComboAggreg.SelectedID = obj.Aggreg;
      RBSum.Checked = obj.Sum;
      // Both buttons are set, so the restored mode holds whatever the previous state was.
      RBInter.Checked = !obj.Sum;

      // CheckedChanged fires only when the value changes, so the enabled state of the tag list
      // stays in step with the checkbox.
      CheckAllTags.Checked = obj.AllCars;
      // Cleared first so tags from the previous selection do not stay checked next to the restored
      // ones.
      TagListView.UnCheckAll();
      // TagsList must not be null here, since ToArray is called on it directly.
      TagListView.CheckItems(obj.TagsList.ToArray());
    }

    [Browsable(false)]
    public override IReportParameters Parameters
    {
      get
      {
        // At design time the controls are not initialized and a message box must not appear, so no
        // validation runs.
        if (!DesignMode)
        {
          if (CheckData())
            return mReportParams;
          else
            return null;
        }
        return null;
      }
      set
      {
        // A value of another type throws InvalidCastException. Null is accepted, and CheckData
        // then creates a fresh object.
        mReportParams = (RecpPoParamsObj)value;
        // The controls are filled from the object just stored, which CheckData will later
        // overwrite in place.
        SetContent(value);
      }
    }

    #endregion

    // ***
    // *** Action handlers ***
    // ***

    private void CBAllTags_CheckedChanged(object sender, EventArgs e)
    {
      // With all tags selected, the tag list and the sum/intersection mode do not apply.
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

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the layout: the vehicle tree at the top, then the aggregation combo, the all-tags box
    /// above the tag list, and the sum and intersection buttons anchored to the bottom. RBSum
    /// starts checked, so Sum is true until the user changes it. The checkbox handler is wired
    /// here, before InitContent sets the box.
    /// </summary>
    private void InitializeComponent()
    {
      BevelLUnit = new BevelLine();
      BevelAggregParam = new BevelLine();
      BevelTags = new BevelLine();
      ComboAggreg = new ComboAggregationValues();
      TagListView = new TagListView();
      CheckAllTags = new CheckBox();
      BevelAgreg = new BevelLine();
      RBSum = new RadioButton();
      RBInter = new RadioButton();
      VehiclesTree = new FilteredVehiclesTreeView();
      Tooltips = new SuperTooltip();
      BackPanelDt.SuspendLayout();
      BackPanel.SuspendLayout();
      SuspendLayout();
      // 
      // BackPanelDt
      // 
      BackPanelDt.Size = new System.Drawing.Size(345, 130);
      BackPanelDt.Style.Alignment = System.Drawing.StringAlignment.Center;
      BackPanelDt.Style.BackColor1.ColorSchemePart = eColorSchemePart.PanelBackground;
      BackPanelDt.Style.BackColor2.ColorSchemePart = eColorSchemePart.PanelBackground;
      BackPanelDt.Style.BorderColor.ColorSchemePart = eColorSchemePart.PanelBorder;
      BackPanelDt.Style.ForeColor.ColorSchemePart = eColorSchemePart.PanelText;
      BackPanelDt.Style.GradientAngle = 90;
      // 
      // BackPanel
      // 
      BackPanel.Controls.Add(VehiclesTree);
      BackPanel.Controls.Add(RBSum);
      BackPanel.Controls.Add(RBInter);
      BackPanel.Controls.Add(CheckAllTags);
      BackPanel.Controls.Add(ComboAggreg);
      BackPanel.Controls.Add(BevelTags);
      BackPanel.Controls.Add(BevelAggregParam);
      BackPanel.Controls.Add(BevelLUnit);
      BackPanel.Controls.Add(TagListView);
      BackPanel.Size = new System.Drawing.Size(345, 667);
      BackPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
      BackPanel.Style.BackColor1.ColorSchemePart = eColorSchemePart.PanelBackground;
      BackPanel.Style.BackColor2.ColorSchemePart = eColorSchemePart.PanelBackground;
      BackPanel.Style.BorderColor.ColorSchemePart = eColorSchemePart.PanelBorder;
      BackPanel.Style.ForeColor.ColorSchemePart = eColorSchemePart.PanelText;
      BackPanel.Style.GradientAngle = 90;
      // 
      // DtRangeCanv
      // 
      DtRangeCanv.Size = new System.Drawing.Size(345, 130);
      // 
      // BevelLUnit
      // 
      BevelLUnit.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      BevelLUnit.Angle = 90;
      BevelLUnit.BackColor = System.Drawing.Color.Transparent;
      BevelLUnit.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular,
        System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      BevelLUnit.ForeColor = System.Drawing.Color.DarkBlue;
      BevelLUnit.Location = new System.Drawing.Point(3, 0);
      BevelLUnit.Name = "BevelLUnit";
      BevelLUnit.Size = new System.Drawing.Size(339, 18);
      BevelLUnit.TabIndex = 48;
      BevelLUnit.Text = "---Pojazdy";
      // 
      // BevelAggregParam
      // 
      BevelAggregParam.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      BevelAggregParam.Angle = 90;
      BevelAggregParam.BackColor = System.Drawing.Color.Transparent;
      BevelAggregParam.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular,
        System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      BevelAggregParam.ForeColor = System.Drawing.Color.DarkBlue;
      BevelAggregParam.Location = new System.Drawing.Point(-6, 438);
      BevelAggregParam.Name = "BevelAggregParam";
      BevelAggregParam.Size = new System.Drawing.Size(345, 18);
      BevelAggregParam.TabIndex = 55;
      BevelAggregParam.Text = "---Parametr agregujący";
      // 
      // BevelTags
      // 
      BevelTags.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      BevelTags.Angle = 90;
      BevelTags.BackColor = System.Drawing.Color.Transparent;
      BevelTags.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular,
        System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      BevelTags.ForeColor = System.Drawing.Color.DarkBlue;
      BevelTags.Location = new System.Drawing.Point(0, 488);
      BevelTags.Name = "BevelTags";
      BevelTags.Size = new System.Drawing.Size(339, 18);
      BevelTags.TabIndex = 56;
      BevelTags.Text = "---Tagi pojazdów";
      // 
      // ComboAggreg
      // 
      ComboAggreg.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      ComboAggreg.DisplayMember = "Text";
      ComboAggreg.DrawMode = DrawMode.OwnerDrawFixed;
      ComboAggreg.DropDownHeight = 150;
      ComboAggreg.DropDownStyle = ComboBoxStyle.DropDownList;
      ComboAggreg.FlatStyle = FlatStyle.Flat;
      ComboAggreg.FormattingEnabled = true;
      ComboAggreg.IntegralHeight = false;
      ComboAggreg.ItemHeight = 14;
      ComboAggreg.Location = new System.Drawing.Point(0, 462);
      ComboAggreg.MaxDropDownItems = 25;
      ComboAggreg.Name = "ComboAggreg";
      ComboAggreg.SelectedID = null;
      ComboAggreg.Size = new System.Drawing.Size(339, 20);
      ComboAggreg.Sorted = true;
      ComboAggreg.TabIndex = 57;
      // 
      // TagListView
      // 
      TagListView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      TagListView.Location = new System.Drawing.Point(3, 535);
      TagListView.Name = "TagListView";
      TagListView.Size = new System.Drawing.Size(339, 108);
      TagListView.TabIndex = 58;
      TagListView.TopLabelVisible = false;
      // 
      // CheckAllTags
      // 
      CheckAllTags.AutoSize = true;
      CheckAllTags.Location = new System.Drawing.Point(3, 512);
      CheckAllTags.Name = "CheckAllTags";
      CheckAllTags.Size = new System.Drawing.Size(122, 17);
      CheckAllTags.TabIndex = 59;
      CheckAllTags.Text = "---Wszystkie pojazdy";
      CheckAllTags.UseVisualStyleBackColor = true;
      CheckAllTags.CheckedChanged += new EventHandler(CBAllTags_CheckedChanged);
      // 
      // BevelAgreg
      // 
      BevelAgreg.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      BevelAgreg.Angle = 90;
      BevelAgreg.BackColor = System.Drawing.Color.Transparent;
      BevelAgreg.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular,
        System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      BevelAgreg.ForeColor = System.Drawing.Color.DarkBlue;
      BevelAgreg.Location = new System.Drawing.Point(-3, 69);
      BevelAgreg.Name = "BevelAgreg";
      BevelAgreg.Size = new System.Drawing.Size(345, 18);
      BevelAgreg.TabIndex = 55;
      BevelAgreg.Text = "__Parametr agregujący";
      // 
      // RBSum
      // 
      RBSum.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      RBSum.AutoSize = true;
      RBSum.Checked = true;
      RBSum.Location = new System.Drawing.Point(12, 647);
      RBSum.Name = "RBSum";
      RBSum.Size = new System.Drawing.Size(93, 17);
      RBSum.TabIndex = 76;
      RBSum.TabStop = true;
      RBSum.Text = "---Suma tagów";
      RBSum.UseVisualStyleBackColor = true;
      // 
      // RBInter
      // 
      RBInter.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      RBInter.AutoSize = true;
      RBInter.Location = new System.Drawing.Point(111, 647);
      RBInter.Name = "RBInter";
      RBInter.Size = new System.Drawing.Size(105, 17);
      RBInter.TabIndex = 75;
      RBInter.Text = "---Część wspólna";
      RBInter.UseVisualStyleBackColor = true;
      // 
      // VehiclesTree
      // 
      VehiclesTree.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      VehiclesTree.DefaultChecked = true;
      VehiclesTree.GroupsFilterWatermarkText = "";
      VehiclesTree.Location = new System.Drawing.Point(2, 20);
      VehiclesTree.Name = "VehiclesTree";
      VehiclesTree.ObjectsFilterWatermarkText = "";
      VehiclesTree.ShowArchived = false;
      VehiclesTree.ShowArchivedLocalizeText = "ShowArchived";
      VehiclesTree.Size = new System.Drawing.Size(340, 412);
      VehiclesTree.TabIndex = 77;
      VehiclesTree.UserCanDisplayArchivedItems = true;
      // 
      // Tooltips
      // 
      Tooltips.HoverDelayMultiplier = 1;
      Tooltips.IgnoreFormActiveState = true;
      Tooltips.LicenseKey = "<DOTNETBAR-LICENSE-KEY>";
      Tooltips.MinimumTooltipSize = new System.Drawing.Size(180, 24);
      // 
      // RecpPoParams
      // 
      AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      AutoScaleMode = AutoScaleMode.Font;
      ClientSize = new System.Drawing.Size(345, 797);
      Name = "RecpPoParams";
      Text = "RecpPoParams";
      BackPanelDt.ResumeLayout(false);
      BackPanel.ResumeLayout(false);
      BackPanel.PerformLayout();
      ResumeLayout(false);
    }
  }
}
