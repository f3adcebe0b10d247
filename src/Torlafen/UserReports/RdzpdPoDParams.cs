/*
 * A Windows Forms panel where the user picks a vehicle, a date range and a minimum refuelling
 * difference for a report, and which hands these on as an RdzpdPoDParamsObj. Picking a unit in the
 * tree refills the vehicle list for that unit. The search button swaps the tree for a text box
 * that filters vehicles across all units. Reading Parameters copies the controls into the held
 * object and rejects it when no vehicle is picked. Setting Parameters pushes a stored object back
 * into the controls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Torlafen.CommonComp;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Reports;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using Torlafen.Plugins;

namespace Torlafen.UserReports
{
	public class RdzpdPoDParams : ReportParams, ILocalizable, IFormInitialize
	{
    /// <summary>
    /// Container for designer components; CBTreeUnits is created with it, so Dispose releases it
    /// through this container.
    /// </summary>
    private System.ComponentModel.IContainer components;

    // referencja na obiekt przetrzymujący aktualne parametry raportu
    private RdzpdPoDParamsObj mReportParams = new RdzpdPoDParamsObj();

    private Torlafen.CommonComp.MObjectList ObjectList;
    private Torlafen.CommonComp.ComboTreeUnits CBTreeUnits;
    private Torlafen.Kernel.BevelLine BevelLCar;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label LabelFiltr1;
    private DevComponents.DotNetBar.Controls.TextBoxX TBFiltr1;
    private Torlafen.Kernel.BevelLine BevelFiltr1;
    private DevComponents.DotNetBar.Controls.TextBoxX TBFind;
    private DevComponents.DotNetBar.ButtonX BFind;

    public RdzpdPoDParams()
		{
      InitializeComponent();
      // Runs after InitializeComponent because it overwrites the designer's built-in Polish texts
      // on controls created there.
      Localize();
    }

    #region CBTreeUnits.SelectionChanged

    /// <summary>
    /// Every unit change reloads the vehicle list for that unit.
    /// </summary>
    private void CBTreeUnits_SelectionChanged(object sender, DevComponents.AdvTree.AdvTreeNodeEventArgs e)
    {
      int UnitID = CBTreeUnits.SelectedUnitId;
      FillLViewVehicle(UnitID);
    }
    
    #endregion

    private void FillLViewVehicle(int unit)
    {
      // MOTypes.Any lists every object type for the unit, and a unit of -1 is the search mode's
      // all-units case.
      ObjectList.RefreshList(unit,MOTypes.Any);
    }

    public int TankDif
    {
      get
      {
        int ret = 0;
        // A value that fails to parse resets the box to "0" and yields 0, so "abc" or an empty box
        // filters at 0 litres; MaxLength 6 keeps typed digits within int range.
        if (!Int32.TryParse(TBFiltr1.Text.Trim(), out ret))
        {
          TBFiltr1.Text = "0";
        }
        return ret;  
      }
    }

    #region Localize

    /// <summary>
    /// The 'new' modifier hides the base Localize; because the class lists ILocalizable again,
    /// interface calls map to this method.
    /// </summary>
    new public void Localize()
    {
      // Without a localizer the designer's Polish texts stay in place.
      if(LC.Localizer!=null)
      {
        BevelLCar.Text      = LC.Localizer["StdReports.RepBevelLCar"];
        BFind.Tooltip       = LC.Localizer["StdReports.FindCarsSwitch"];
      }
    }
		#endregion

    public override bool InitContent()
    {
      CBTreeUnits.RefreshTree();
      // The "RDZPD_POD" key is passed to the base class to pick this report's default date range.
      SetDefaultDates(@"RDZPD_POD");
      BFind.Image = Torlafen.ResData.Properties.Resources.Zoom16;
      return true;
    }

    #region CheckData

    private bool CheckData()
    {
      // Setting Parameters to null stores null here and then returns early in SetContent, so the
      // object is recreated before its fields are filled.
      if(mReportParams==null)
      {
        mReportParams = new RdzpdPoDParamsObj();
      }
      // The dates come from the base class range control as UTC values.
      mReportParams.DateStart = DtRange.StartUTC;
      mReportParams.DateStop = DtRange.StopUTC;
      mReportParams.MOID = ObjectList.SelectedVehicle;
      mReportParams.VehicleName = ObjectList.SelectedMOName;
      // Reading TankDif can rewrite the filter box to "0" as a side effect.
      mReportParams.FiltrTankDif = TankDif;

      // MOID is read from the list before the check, so mReportParams is filled even when no
      // vehicle is picked; callers only see it when this returns true.
      if (mReportParams.MOID < 0)
      {
        TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedMO"],LC.Localizer["Messages.Warning"],MessageBoxButtons.OK, MessageBoxIconA.Warning);
        return false;
      }
      return true;
    }

    #endregion // CheckData

    public override void SetContent(IReportParameters par)
    {
      // A null object leaves every control, including the base date range, unchanged.
      if(par == null)
        return;
      base.SetContent(par);

      MeasureObjectsCache moc = AGS.CacheMgr.GetCache(DataTypes.CardFiles.MeasureObject) as MeasureObjectsCache;
      // If there is no measure-object cache, or the vehicle is not found in it, only the base
      // content has been applied and the unit, vehicle and filter stay as they were.
      if(moc == null)
        return;
      // The cast assumes par is a RdzpdPoDParamsObj; any other IReportParameters type throws here.
      MeasureObjectObj cm = moc.GetItem(((RdzpdPoDParamsObj)par).MOID);
      if(cm == null)
        return;
      // Setting the unit first refills the list through SelectionChanged, so the vehicle can only
      // be selected after it.
      CBTreeUnits.SelectedUnitId = cm.IdOwner;
      ObjectList.SelectedVehicle = ((RdzpdPoDParamsObj)par).MOID;
      TBFiltr1.Text = ((RdzpdPoDParamsObj)par).FiltrTankDif.ToString();
    }

    #region Parameters

    // ustawienie parametrów wyjściowych raportu
    [Browsable(false)]
    public override IReportParameters Parameters
    {
      get
      {
        // In the designer no dialog may be shown, so CheckData is skipped and null is returned.
        if(!this.DesignMode)
        {
          if(CheckData())
            return mReportParams;
          else
          {
            return null;
          }
        }
        return null;
      }
      set 
      {
        // The passed object is kept as the live parameter object, so later CheckData calls
        // overwrite its fields.
        mReportParams = ((RdzpdPoDParamsObj)value);
        SetContent(value);
      }
    }

    #endregion // Parameters

    #region Filtry Wyszukiwania

    private void BFind_Click(object sender, System.EventArgs e)
    {
      // Only a ButtonX sender is handled, and its Checked state chooses between search mode and
      // tree mode.
      DevComponents.DotNetBar.ButtonX b = sender as DevComponents.DotNetBar.ButtonX;
      if(b==null)
        return;
      if(b.Checked)
      {
        this.TBFind.Text = "";
        this.CBTreeUnits.Visible = false;
        this.TBFind.Visible = true;
        this.TBFind.Focus();
        // -1 empties the unit filter so that the text search runs over vehicles of all units.
        FillLViewVehicle(-1);
      }
      else
      {
        this.CBTreeUnits.Focus();
        this.TBFind.Visible = false;
        this.CBTreeUnits.Visible = true;
        int s = -1;
        // The selection is remembered before the tree is restored, because refilling the list for
        // the unit clears it.
        if(ObjectList.SelectedMOData!=null)
        {
          s = ObjectList.SelectedVehicle;
          this.CBTreeUnits.SelectedUnitId = ObjectList.SelectedMOOwnerID;
        }
        // With no vehicle selected, s stays -1 and the list is refilled for whatever unit the tree
        // already shows.
        int UnitID = CBTreeUnits.SelectedUnitId;
        FillLViewVehicle(UnitID);
        if(s>-1)
          ObjectList.SelectedVehicle = s;
      }
    }

    private void TBFind_TextChanged(object sender, System.EventArgs e)
    {
      // The search text is lower-cased before it is passed to the list's Filter.
      ObjectList.Filter(TBFind.Text.ToLower());
    }

    #endregion

    private void OnObjectListDblClick(object sender, EventArgs e)
    {
      // Only a positive id starts the report directly.
      if(ObjectList.SelectedVehicle>0)
        GenerateReport();
    }

    #region Component Designer generated code
    
    /// <summary> 
		/// Clean up any resources being used.
		/// </summary>
    protected override void Dispose( bool disposing )
    {
      // Disposing the container also disposes the components registered with it, such as
      // CBTreeUnits.
      if( disposing && components != null )
        components.Dispose();
      base.Dispose( disposing );
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.ObjectList = new Torlafen.CommonComp.MObjectList();
      this.CBTreeUnits = new Torlafen.CommonComp.ComboTreeUnits(this.components);
      this.BevelLCar = new Torlafen.Kernel.BevelLine();
      this.label1 = new System.Windows.Forms.Label();
      this.LabelFiltr1 = new System.Windows.Forms.Label();
      this.TBFiltr1 = new DevComponents.DotNetBar.Controls.TextBoxX();
      this.BevelFiltr1 = new Torlafen.Kernel.BevelLine();
      this.TBFind = new DevComponents.DotNetBar.Controls.TextBoxX();
      this.BFind = new DevComponents.DotNetBar.ButtonX();
      this.BackPanelDt.SuspendLayout();
      this.BackPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.ObjectList)).BeginInit();
      this.SuspendLayout();
      // 
      // BackPanelDt
      // 
      this.BackPanelDt.Size = new System.Drawing.Size(345, 130);
      this.BackPanelDt.Style.Alignment = System.Drawing.StringAlignment.Center;
      this.BackPanelDt.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground;
      this.BackPanelDt.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground;
      this.BackPanelDt.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBorder;
      this.BackPanelDt.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedText;
      this.BackPanelDt.Style.GradientAngle = 90;
      // 
      // BackPanel
      // 
      this.BackPanel.Controls.Add(this.TBFind);
      this.BackPanel.Controls.Add(this.BFind);
      this.BackPanel.Controls.Add(this.TBFiltr1);
      this.BackPanel.Controls.Add(this.label1);
      this.BackPanel.Controls.Add(this.LabelFiltr1);
      this.BackPanel.Controls.Add(this.BevelFiltr1);
      this.BackPanel.Controls.Add(this.ObjectList);
      this.BackPanel.Controls.Add(this.CBTreeUnits);
      this.BackPanel.Controls.Add(this.BevelLCar);
      this.BackPanel.Size = new System.Drawing.Size(345, 513);
      this.BackPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
      this.BackPanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground;
      this.BackPanel.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground;
      this.BackPanel.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBorder;
      this.BackPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedText;
      this.BackPanel.Style.GradientAngle = 90;
      // 
      // DtRangeCanv
      // 
      this.DtRangeCanv.Size = new System.Drawing.Size(345, 130);
      // 
      // ObjectList
      // 
      this.ObjectList.AlternatingRowColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
      this.ObjectList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.ObjectList.EnableWordWrap = true;
      this.ObjectList.FullRowSelect = true;
      this.ObjectList.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.ObjectList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
      this.ObjectList.Location = new System.Drawing.Point(3, 53);
      this.ObjectList.Name = "ObjectList";
      this.ObjectList.NoItemsText = "";
      this.ObjectList.OnlyEPP = false;
      this.ObjectList.RedCarsList = null;
      this.ObjectList.RedMode = Torlafen.CommonComp.MObjectList.RedIconEnum.imUnknown;
      this.ObjectList.SelectedVehicle = -1;
      this.ObjectList.SelectionForeColor = System.Drawing.Color.Black;
      this.ObjectList.ShowArchived = false;
      this.ObjectList.ShowCarerMO = true;
      this.ObjectList.Size = new System.Drawing.Size(339, 383);
      this.ObjectList.TabIndex = 50;
      this.ObjectList.Text = "mObjectList1";
      this.ObjectList.UnfocusedSelectionBackColor = System.Drawing.SystemColors.Highlight;
      this.ObjectList.UnfocusedSelectionForeColor = System.Drawing.SystemColors.HighlightText;
      this.ObjectList.DoubleClick += new System.EventHandler(this.OnObjectListDblClick);
      // 
      // CBTreeUnits
      // 
      this.CBTreeUnits.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.CBTreeUnits.BackColor = System.Drawing.SystemColors.Window;
      this.CBTreeUnits.BackgroundStyle.Class = "TextBoxBorder";
      this.CBTreeUnits.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.CBTreeUnits.ButtonDropDown.Visible = true;
      this.CBTreeUnits.ImageIndex = 0;
      this.CBTreeUnits.LicenseKey = "YOUR-LICENSE-KEY";
      this.CBTreeUnits.Location = new System.Drawing.Point(32, 23);
      this.CBTreeUnits.Name = "CBTreeUnits";
      this.CBTreeUnits.SelectedUnit = null;
      this.CBTreeUnits.SelectedUnitId = -1;
      this.CBTreeUnits.Size = new System.Drawing.Size(310, 23);
      this.CBTreeUnits.TabIndex = 49;
      this.CBTreeUnits.SelectionChanged += new DevComponents.AdvTree.AdvTreeNodeEventHandler(this.CBTreeUnits_SelectionChanged);
      // 
      // BevelLCar
      // 
      this.BevelLCar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.BevelLCar.Angle = 90;
      this.BevelLCar.BackColor = System.Drawing.Color.Transparent;
      this.BevelLCar.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.BevelLCar.ForeColor = System.Drawing.Color.DarkBlue;
      this.BevelLCar.Location = new System.Drawing.Point(3, 0);
      this.BevelLCar.Name = "BevelLCar";
      this.BevelLCar.Size = new System.Drawing.Size(339, 18);
      this.BevelLCar.TabIndex = 48;
      this.BevelLCar.Text = "Pojazd";
      // 
      // label1
      // 
      this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(183, 472);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(31, 13);
      this.label1.TabIndex = 56;
      this.label1.Text = "litrów";
      // 
      // LabelFiltr1
      // 
      this.LabelFiltr1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.LabelFiltr1.Location = new System.Drawing.Point(22, 465);
      this.LabelFiltr1.Name = "LabelFiltr1";
      this.LabelFiltr1.Size = new System.Drawing.Size(139, 33);
      this.LabelFiltr1.TabIndex = 57;
      this.LabelFiltr1.Text = "Pokazuj tylko te z różnicą tankowań większą niż";
      // 
      // TBFiltr1
      // 
      this.TBFiltr1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.TBFiltr1.Border.Class = "TextBoxBorder";
      this.TBFiltr1.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.TBFiltr1.HideSelection = false;
      this.TBFiltr1.Location = new System.Drawing.Point(154, 468);
      this.TBFiltr1.MaxLength = 6;
      this.TBFiltr1.Name = "TBFiltr1";
      this.TBFiltr1.Size = new System.Drawing.Size(29, 20);
      this.TBFiltr1.TabIndex = 55;
      this.TBFiltr1.Text = "0";
      this.TBFiltr1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // BevelFiltr1
      // 
      this.BevelFiltr1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.BevelFiltr1.Angle = 90;
      this.BevelFiltr1.BackColor = System.Drawing.Color.Transparent;
      this.BevelFiltr1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.BevelFiltr1.ForeColor = System.Drawing.Color.DarkBlue;
      this.BevelFiltr1.Location = new System.Drawing.Point(12, 441);
      this.BevelFiltr1.Name = "BevelFiltr1";
      this.BevelFiltr1.Size = new System.Drawing.Size(320, 18);
      this.BevelFiltr1.TabIndex = 54;
      this.BevelFiltr1.Text = "Filtr różnic w tankowaniach";
      // 
      // TBFind
      // 
      this.TBFind.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.TBFind.Border.Class = "TextBoxBorder";
      this.TBFind.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.TBFind.Location = new System.Drawing.Point(32, 24);
      this.TBFind.Name = "TBFind";
      this.TBFind.Size = new System.Drawing.Size(309, 20);
      this.TBFind.TabIndex = 59;
      this.TBFind.Visible = false;
      this.TBFind.WatermarkBehavior = DevComponents.DotNetBar.eWatermarkBehavior.HideNonEmpty;
      this.TBFind.WatermarkText = "Szukaj pojazdu";
      this.TBFind.TextChanged += new System.EventHandler(this.TBFind_TextChanged);
      // 
      // BFind
      // 
      this.BFind.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
      this.BFind.AutoCheckOnClick = true;
      this.BFind.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
      this.BFind.FocusCuesEnabled = false;
      this.BFind.Location = new System.Drawing.Point(5, 23);
      this.BFind.Name = "BFind";
      this.BFind.Size = new System.Drawing.Size(22, 22);
      this.BFind.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
      this.BFind.TabIndex = 58;
      this.BFind.Tooltip = "---Przełacznik\r\n  Filtrowanie po jednostkach lub wyszukiwanie.";
      this.BFind.Click += new System.EventHandler(this.BFind_Click);
      // 
      // RdzpdPoDParams
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(345, 643);
      this.Name = "RdzpdPoDParams";
      this.Text = "RdzpdPoDParams";
      this.BackPanelDt.ResumeLayout(false);
      this.BackPanel.ResumeLayout(false);
      this.BackPanel.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.ObjectList)).EndInit();
      this.ResumeLayout(false);

    }
    #endregion
  }
}
