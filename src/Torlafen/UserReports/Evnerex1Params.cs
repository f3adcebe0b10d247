/*
 * Parameter panel for the per-vehicle report. Picking an organisational unit in the tree refills
 * the vehicle list, and a toggle button switches to a text search over the whole list. Reading
 * Parameters runs CheckData, which copies the UTC date range and the selected vehicle into one
 * cached parameter object and returns it, or returns null after a warning when no vehicle is
 * chosen. Setting Parameters stores the given object and restores the unit and vehicle through
 * SetContent. InitContent must run before use, to load the unit tree and the saved dates.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using Torlafen.CommonComp;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Reports;
using System.Windows.Forms;
using Torlafen.Plugins;
using Torlafen.ResData;
using FentaTo.Log;
using Torlafen.DataTypes;
using FentaTo;

namespace Torlafen.UserReports
{
  //---------------------------------------------------------------------------
  public class Evnerex1Params : ReportParams, ILocalizable, IFormInitialize
    {
    private System.ComponentModel.IContainer components;
    private MObjectList ObjectList;
    private ComboTreeUnits CBTreeUnits;
    private BevelLine BevelLCar;
    private DevComponents.DotNetBar.Controls.TextBoxX TBFind;
    /// <summary>
    /// Toggle button (AutoCheckOnClick) whose Checked state chooses between filtering by unit and
    /// free-text search.
    /// </summary>
    private DevComponents.DotNetBar.ButtonX BFind;
    /// <summary>
    /// Holds the last values checked; replaced by the Parameters setter.
    /// </summary>
    Evnerex1ParamsObj             mReportParams = new Evnerex1ParamsObj();
    //-------------------------------------------------------------------------
    public Evnerex1Params()
      {
      InitializeComponent();
      // Localize runs after InitializeComponent because it writes to BevelLCar and BFind, which
      // are still null before that call.
      Localize();
      }

    private void CBTreeUnits_SelectionChanged(object sender, DevComponents.AdvTree.AdvTreeNodeEventArgs e)
      {
      var id = CBTreeUnits.SelectedUnitId;

      // The vehicle list follows the chosen organisational unit.
      FillLViewVehicle(id);
      }


    //-------------------------------------------------------------------------
    private void FillLViewVehicle(int unit)
      {
      ObjectList.RefreshList(unit, MOTypes.None);
      }


    //-------------------------------------------------------------------------
    public void Localize()
      {
      // Without a localizer, the designer texts stay in place.
      if (LC.Localizer != null)
        {
        this.BevelLCar.Text = LC.Localizer["StdReports.RepBevelLCar"];
        this.BFind.Tooltip = LC.Localizer["StdReports.FindCarsSwitch"];
        }
      }
    //-------------------------------------------------------------------------
    public override bool InitContent()
      {
      CBTreeUnits.RefreshTree();
      // Symbol "Evnerex1" must match the one the form passes in OnNewReport so both use the same
      // saved dates.
      SetDefaultDates("Evnerex1");
      BFind.Image = Torlafen.ResData.Properties.Resources.Zoom16;
      return true;
      }
    //-------------------------------------------------------------------------
    private bool CheckData()
      {
      // The setter may store null, so a fresh object is made before filling.
      if (mReportParams == null) mReportParams = new Evnerex1ParamsObj();
      // Dates are taken in UTC; the data set converts them to local time when it builds its day
      // rows.
      mReportParams.DateStart = this.DtRange.StartUTC;
      mReportParams.DateStop  = this.DtRange.StopUTC;
      mReportParams.MOID      = ObjectList.SelectedVehicle;
      mReportParams.VehicleName = ObjectList.SelectedMOName;

      // A negative id means no vehicle is selected; the report then gets no parameters.
      if (mReportParams.MOID < 0)
        {
        TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedMO"]
                           ,LC.Localizer["Messages.Warning"]
                           ,MessageBoxButtons.OK
                           ,MessageBoxIconA.Warning
                           );
        // The fields filled above stay in mReportParams, but the getter returns null for this
        // call.
        return false;
        }

      return true;
      }
    //-------------------------------------------------------------------------
    public override void SetContent(IReportParameters par)
      {
      // Null leaves the dates and the vehicle selection unchanged.
      if (par == null) return;
      base.SetContent(par);

      // If the cache or the vehicle is missing, the unit and vehicle selection stay unchanged.
      var units = AGS.CacheMgr.GetCache(DataTypes.CardFiles.MeasureObjects) as MeasureObjectsCache;
      if (units == null) return;
      // Throws InvalidCastException when par is not an Evnerex1ParamsObj.
      var mo = units.GetItem(((Evnerex1ParamsObj)par).MOID);
      if (mo == null) return;

      // The unit is set first so its vehicle list is loaded before the vehicle is selected in it.
      CBTreeUnits.SelectedUnitId = mo.IdOwner;
      ObjectList.SelectedVehicle = ((Evnerex1ParamsObj)par).MOID;
      }

    //-------------------------------------------------------------------------
    [Browsable(false)]
    public override IReportParameters Parameters 
      { 
      get 
        { 
        // Returns null in the designer and when validation fails, which also shows a warning each
        // time it is read.
        if (!DesignMode) 
          {
          // Returns the one cached object, not a new one, and each read overwrites its fields from
          // the controls.
          if (CheckData()) return mReportParams;
          else return null;
          }
        else return null;
        } 
      // Null is stored and SetContent then returns at once; any other type throws on the cast
      // before SetContent runs.
      set { mReportParams = (Evnerex1ParamsObj)value; SetContent(value); }
      }

    private void BFind_Click(object sender, EventArgs e)
      {
      var bt = sender as DevComponents.DotNetBar.ButtonX;
      // Only a ButtonX sender is handled; anything else does nothing.
      if (bt == null) return;
      // Checked means search mode: the unit tree is hidden and the whole list (unit -1) is
      // filtered by text.
      if (bt.Checked)
        {
        //Szukanie wybranego
        TBFind.Text = "";
        CBTreeUnits.Visible = false;
        TBFind.Visible      = true;
        // Focus goes to the search box so that typing starts filtering at once.
        TBFind.Focus();
        FillLViewVehicle(-1);
        }
      else
        {
        CBTreeUnits.Focus();
        TBFind.Visible = false;
        CBTreeUnits.Visible = true;

        // The selection is remembered because refilling the list for the unit clears it.
        int vehicle = -1;
        // With no vehicle selected, vehicle stays -1 and nothing is reselected after the refill.
        if (ObjectList.SelectedMOData !=null)
          {
          vehicle = ObjectList.SelectedVehicle;
          // Moves the tree to the vehicle's owner unit so the vehicle found by search is still
          // listed.
          CBTreeUnits.SelectedUnitId = ObjectList.SelectedMOOwnerID; 
          }

        var units = CBTreeUnits.SelectedUnitId;
        FillLViewVehicle(units);

        // Example: vehicle 17 found by search moves the tree to its owner unit, the list is
        // refilled for that unit, and 17 is selected again.
        if (vehicle > -1 ) ObjectList.SelectedVehicle = vehicle;
        }


      }

    private void TBFind_TextChanged(object sender, EventArgs e)
      {
      // Filter text is lower-cased before being passed on.
      ObjectList.Filter(TBFind.Text.ToLower());
      }

    //-------------------------------------------------------------------------
    protected override void Dispose(bool disposing)
      {
      // The container owns CBTreeUnits, which was created with it in InitializeComponent.
      if (disposing && (components != null))
        {
        components.Dispose();
        }
      base.Dispose(disposing);
      }

    #region Windows Form Designer generated code

    //-------------------------------------------------------------------------
    private void InitializeComponent()
      {
      this.components = new System.ComponentModel.Container();
      this.ObjectList = new Torlafen.CommonComp.MObjectList();
      this.CBTreeUnits = new Torlafen.CommonComp.ComboTreeUnits(this.components);
      this.BevelLCar = new Torlafen.Kernel.BevelLine();
      this.TBFind = new DevComponents.DotNetBar.Controls.TextBoxX();
      this.BFind = new DevComponents.DotNetBar.ButtonX();
      this.BackPanelDt.SuspendLayout();
      this.BackPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.ObjectList)).BeginInit();
      this.SuspendLayout();
      // 
      // BackPanelDt
      // 
      this.BackPanelDt.Size = new System.Drawing.Size(348, 130);
      this.BackPanelDt.Style.Alignment = System.Drawing.StringAlignment.Center;
      this.BackPanelDt.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
      this.BackPanelDt.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
      this.BackPanelDt.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
      this.BackPanelDt.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
      this.BackPanelDt.Style.GradientAngle = 90;
      // 
      // BackPanel
      // 
      this.BackPanel.Controls.Add(this.TBFind);
      this.BackPanel.Controls.Add(this.BFind);
      this.BackPanel.Controls.Add(this.ObjectList);
      this.BackPanel.Controls.Add(this.CBTreeUnits);
      this.BackPanel.Controls.Add(this.BevelLCar);
      this.BackPanel.Size = new System.Drawing.Size(348, 535);
      this.BackPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
      this.BackPanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
      this.BackPanel.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
      this.BackPanel.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
      this.BackPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
      this.BackPanel.Style.GradientAngle = 90;
      // 
      // DtRangeCanv
      // 
      this.DtRangeCanv.Size = new System.Drawing.Size(348, 108);
      // 
      // ObjectList
      // 
      this.ObjectList.AlternatingRowColor = System.Drawing.Color.FromArgb(244, 244, 244);
      this.ObjectList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.ObjectList.EnableWordWrap = true;
      this.ObjectList.FullRowSelect = true;
      this.ObjectList.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.ObjectList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
      this.ObjectList.Location = new System.Drawing.Point(3, 60);
      this.ObjectList.Name = "ObjectList";
      this.ObjectList.NoItemsText = "";
      this.ObjectList.SelectedVehicle = -1;
      this.ObjectList.ShowArchived = false;
      this.ObjectList.ShowCarerMO = true;
      this.ObjectList.Size = new System.Drawing.Size(342, 467);
      this.ObjectList.TabIndex = 50;
      this.ObjectList.Text = "mObjectList1";
      this.ObjectList.UnfocusedSelectionBackColor = System.Drawing.SystemColors.Highlight;
      this.ObjectList.UnfocusedSelectionForeColor = System.Drawing.SystemColors.HighlightText;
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
      this.CBTreeUnits.Location = new System.Drawing.Point(32, 31);
      this.CBTreeUnits.Name = "CBTreeUnits";
      this.CBTreeUnits.SelectedUnit = null;
      this.CBTreeUnits.SelectedUnitId = -1;
      this.CBTreeUnits.Size = new System.Drawing.Size(313, 23);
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
      this.BevelLCar.Location = new System.Drawing.Point(3, 7);
      this.BevelLCar.Name = "BevelLCar";
      this.BevelLCar.Size = new System.Drawing.Size(342, 18);
      this.BevelLCar.TabIndex = 48;
      this.BevelLCar.Text = "Pojazd";
      // 
      // TBFind
      // 
      this.TBFind.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.TBFind.Border.Class = "TextBoxBorder";
      this.TBFind.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.TBFind.Location = new System.Drawing.Point(32, 32);
      this.TBFind.Name = "TBFind";
      this.TBFind.Size = new System.Drawing.Size(312, 20);
      this.TBFind.TabIndex = 58;
      this.TBFind.Visible = false;
      this.TBFind.WatermarkBehavior = DevComponents.DotNetBar.eWatermarkBehavior.HideNonEmpty;
      this.TBFind.WatermarkText = "Szukaj pojazdu";
      this.TBFind.TextChanged += new System.EventHandler(this.TBFind_TextChanged);
      // 
      // BFind
      // 
      this.BFind.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
      this.BFind.AutoCheckOnClick = true;
      this.BFind.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
      this.BFind.FocusCuesEnabled = false;
      this.BFind.Location = new System.Drawing.Point(4, 30);
      this.BFind.Name = "BFind";
      this.BFind.Size = new System.Drawing.Size(22, 22);
      this.BFind.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
      this.BFind.TabIndex = 57;
      this.BFind.Tooltip = "---Przełacznik\r\n  Filtrowanie po jednostkach lub wyszukiwanie.";
      this.BFind.Click += new System.EventHandler(this.BFind_Click);
      // 
      // Evnerex1Params
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(348, 643);
      this.Name = "Evnerex1Params";
      this.Text = "Evnerex1Params";
      this.BackPanelDt.ResumeLayout(false);
      this.BackPanel.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.ObjectList)).EndInit();
      this.ResumeLayout(false);
      }
    #endregion

    }//class Evnerex1Params: ReportParams
  }//namespace
