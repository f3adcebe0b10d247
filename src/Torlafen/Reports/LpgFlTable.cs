/*
 * Shows an LPG fleet fuel report as an eleven-column read-only grid, one row per prepared
 * LpgFlItemRow, under a date-range header. ReportData must be assigned before SetContent.
 * SetContent stores the parameters, fills the header dates and calls ShowResult, which hands each
 * row to a fill method chosen by its RowType and tags the grid row with its source item.
 * InitContent binds the three context-menu items to other report forms. Clicking a menu item or
 * double-clicking a row builds parameters for the chosen form from the selected row's tag in
 * GetParameters and asks the parent report form to open it. Column header clicks sort the rows
 * with RowComparerLpgFlTable.
 */
using Torlafen.Kernel;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Torlafen.Plugins;
using Torlafen.CommonComp;
using Torlafen.DataTypes;
using Torlafen.LangTools;
using DevComponents.DotNetBar.Controls;
using DevComponents.DotNetBar;

namespace Torlafen.Reports
{
  using CardFiles = Torlafen.DataTypes.CardFiles;
  /// <summary>
  /// Raport LPG Fleet tabelaryczny
  /// </summary>
  public class LpgFlTable : ReportContent, ILocalizable, IFormInitialize
  {
    //--- Private fields ---

    private System.ComponentModel.IContainer components;

    /// <summary>Parametry</summary>
    private LpgFlParamsObj mParams;
    /// <summary>Nagłówek</summary>
    private RepHeader LpgFlHead;
    /// <summary>
    /// Each grid row's Tag holds the LpgFlItemRow it was filled from; GetParameters and
    /// Grid_CellPainting read it back from there.
    /// </summary>
    private DataGridViewX Grid;
    private ContextMenuStrip contextMenuStrip1;
    private ToolStripMenuItem MIRep1;
    private ToolStripMenuItem MIRep2;
    private ToolStripMenuItem MIRep3;
    private DataGridViewTextBoxColumn ColumnCar;
    private DataGridViewTextBoxColumn ColTanksLPGLen;
    private DataGridViewTextBoxColumn ColTanksLPGFleet;
    private DataGridViewTextBoxColumn ColFuelAvgLPG;
    private DataGridViewTextBoxColumn ColFuelUsedPB;
    private DataGridViewTextBoxColumn ColFuelAvgPB;
    private DataGridViewTextBoxColumn ColTanksPBFleet;
    private DataGridViewTextBoxColumn ColFuelAvgLPG_PB;
    private DataGridViewTextBoxColumn ColCostPB;
    private DataGridViewTextBoxColumn ColCostLPG;
    private DataGridViewTextBoxColumn ColCost1km;


    /// <summary>Dane</summary>
    private LpgFlDataSet mReportData;

    //--- Construction ---
    public LpgFlTable():base()
    {
      InitializeComponent();
      // Localize runs after InitializeComponent because it overwrites LpgFlHead.MainDescName,
      // which the designer set to its default caption.
      Header = LpgFlHead;
      Localize();
    }
    /// <summary>Tworzy nowy obiekt raportu</summary>
    public LpgFlTable(FBaseDockReport parent)
      : base(parent,ContentType.Table)
    {
      InitializeComponent();
      Header = LpgFlHead;
      // When the table is hosted by a parent report window, the header's label name and the header
      // itself are hidden.
      LpgFlHead.ShowLabelName(false);
      LpgFlHead.HideHeader();
      Localize();
    }

    /// <summary>
    /// Zwolnienie zasobów
    /// </summary>
    /// <param name="disposing">Parametr uznawany za zarządzany.</param>
    protected override void Dispose(bool disposing)
    {
      // components holds only designer-created parts such as the context menu, so it is disposed
      // only on an explicit dispose.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    //--- Public properties ---
    public LpgFlDataSet ReportData
    {
      get
      {
        return mReportData;
      }
      set
      {
        mReportData = value;
      }
    }

    /// <summary>
    /// Also set by SetContent, which casts the incoming IReportParameters to this type.
    /// </summary>
    public LpgFlParamsObj Params
    {
      get
      {
        return mParams;
      }
      set
      {
        mParams = value;
      }
    }
    #region Windows Form Designer generated code
    /// <summary>
    /// Metoda wymagana do obsługi projektanta - nie należy modyfikować
    /// jej zawartości w edytorze kodu.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
      DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
      DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
      DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
      DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
      DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
      DataGridViewCellStyle dataGridViewCellStyle7 = new DataGridViewCellStyle();
      DataGridViewCellStyle dataGridViewCellStyle8 = new DataGridViewCellStyle();
      DataGridViewCellStyle dataGridViewCellStyle9 = new DataGridViewCellStyle();
      DataGridViewCellStyle dataGridViewCellStyle10 = new DataGridViewCellStyle();
      DataGridViewCellStyle dataGridViewCellStyle11 = new DataGridViewCellStyle();
      DataGridViewCellStyle dataGridViewCellStyle12 = new DataGridViewCellStyle();
      DataGridViewCellStyle dataGridViewCellStyle13 = new DataGridViewCellStyle();
      DataGridViewCellStyle dataGridViewCellStyle14 = new DataGridViewCellStyle();
      DataGridViewCellStyle dataGridViewCellStyle15 = new DataGridViewCellStyle();
      this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.MIRep1 = new System.Windows.Forms.ToolStripMenuItem();
      this.MIRep2 = new System.Windows.Forms.ToolStripMenuItem();
      this.MIRep3 = new System.Windows.Forms.ToolStripMenuItem();
      this.Grid = new DevComponents.DotNetBar.Controls.DataGridViewX();
      this.ColumnCar = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColTanksLPGLen = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColTanksLPGFleet = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColFuelAvgLPG = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColFuelUsedPB = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColFuelAvgPB = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColTanksPBFleet = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColFuelAvgLPG_PB = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColCostPB = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColCostLPG = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColCost1km = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.LpgFlHead = new Torlafen.Reports.RepHeader();
      this.contextMenuStrip1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
      this.SuspendLayout();
      // 
      // contextMenuStrip1
      // 
      this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MIRep1,
            this.MIRep2,
            this.MIRep3});
      this.contextMenuStrip1.Name = "contextMenuStrip1";
      this.contextMenuStrip1.Size = new System.Drawing.Size(153, 92);
      // 
      // MIRep1
      // 
      this.MIRep1.Name = "MIRep1";
      this.MIRep1.Size = new System.Drawing.Size(152, 22);
      this.MIRep1.Text = "Rep1";
      this.MIRep1.Click += new System.EventHandler(this.MIMap_Click);
      // 
      // MIRep2
      // 
      this.MIRep2.Name = "MIRep2";
      this.MIRep2.Size = new System.Drawing.Size(152, 22);
      this.MIRep2.Text = "Rep2";
      // 
      // MIRep3
      // 
      this.MIRep3.Name = "MIRep3";
      this.MIRep3.Size = new System.Drawing.Size(152, 22);
      this.MIRep3.Text = "Rep3";
      this.MIRep3.Click += new System.EventHandler(this.MIParams_Click);
      // 
      // Grid
      // 
      this.Grid.AllowUserToAddRows = false;
      this.Grid.AllowUserToDeleteRows = false;
      this.Grid.AllowUserToResizeRows = false;
      this.Grid.BackgroundColor = System.Drawing.Color.White;
      dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
      dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
      dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
      dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.Green;
      dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Black;
      dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
      this.Grid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
      this.Grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.Grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnCar,
            this.ColTanksLPGLen,
            this.ColTanksLPGFleet,
            this.ColFuelAvgLPG,
            this.ColFuelUsedPB,
            this.ColFuelAvgPB,
            this.ColTanksPBFleet,
            this.ColFuelAvgLPG_PB,
            this.ColCostPB,
            this.ColCostLPG,
            this.ColCost1km});
      this.Grid.ContextMenuStrip = this.contextMenuStrip1;
      dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
      dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
      dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.Green;
      dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.ControlText;
      dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
      this.Grid.DefaultCellStyle = dataGridViewCellStyle2;
      this.Grid.Dock = System.Windows.Forms.DockStyle.Fill;
      this.Grid.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(215)))), ((int)(((byte)(229)))));
      this.Grid.HighlightSelectedColumnHeaders = false;
      this.Grid.Location = new System.Drawing.Point(0, 26);
      this.Grid.MultiSelect = false;
      this.Grid.Name = "Grid";
      dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
      dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
      dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.Green;
      dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
      dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
      this.Grid.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
      this.Grid.RowHeadersVisible = false;
      dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.Green;
      this.Grid.RowsDefaultCellStyle = dataGridViewCellStyle4;
      this.Grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
      this.Grid.ShowCellToolTips = false;
      this.Grid.ShowEditingIcon = false;
      this.Grid.ShowRowErrors = false;
      this.Grid.Size = new System.Drawing.Size(1051, 500);
      this.Grid.TabIndex = 6;
      this.Grid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.Grid_CellDoubleClick);
      this.Grid.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.Grid_ColumnHeaderMouseClick);
      this.Grid.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.Grid_CellPainting);
      // 
      // ColumnCar
      // 
      dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      this.ColumnCar.DefaultCellStyle = dataGridViewCellStyle5;
      this.ColumnCar.Frozen = true;
      this.ColumnCar.HeaderText = "Pojazd";
      this.ColumnCar.Name = "ColumnCar";
      this.ColumnCar.ReadOnly = true;
      this.ColumnCar.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
      this.ColumnCar.Width = 80;
      // 
      // ColTanksLPGLen
      // 
      dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
      this.ColTanksLPGLen.DefaultCellStyle = dataGridViewCellStyle6;
      this.ColTanksLPGLen.HeaderText = "Odległość między tankowaniami LPG [km]";
      this.ColTanksLPGLen.Name = "ColTanksLPGLen";
      this.ColTanksLPGLen.ReadOnly = true;
      this.ColTanksLPGLen.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
      this.ColTanksLPGLen.Width = 80;
      // 
      // ColTanksLPGFleet
      // 
      dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
      this.ColTanksLPGFleet.DefaultCellStyle = dataGridViewCellStyle7;
      this.ColTanksLPGFleet.HeaderText = "Tankowania LPG karty flotowe [l]";
      this.ColTanksLPGFleet.Name = "ColTanksLPGFleet";
      this.ColTanksLPGFleet.ReadOnly = true;
      this.ColTanksLPGFleet.Width = 80;
      // 
      // ColFuelAvgLPG
      // 
      dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
      this.ColFuelAvgLPG.DefaultCellStyle = dataGridViewCellStyle8;
      this.ColFuelAvgLPG.HeaderText = "Średnie zużycie LPG karty flotowe [l/100km]";
      this.ColFuelAvgLPG.Name = "ColFuelAvgLPG";
      this.ColFuelAvgLPG.ReadOnly = true;
      this.ColFuelAvgLPG.Width = 80;
      // 
      // ColFuelUsedPB
      // 
      dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
      this.ColFuelUsedPB.DefaultCellStyle = dataGridViewCellStyle9;
      this.ColFuelUsedPB.HeaderText = "Zużyte paliwo PB z wtryskiwaczy [l]";
      this.ColFuelUsedPB.Name = "ColFuelUsedPB";
      this.ColFuelUsedPB.ReadOnly = true;
      this.ColFuelUsedPB.Width = 80;
      // 
      // ColFuelAvgPB
      // 
      dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
      this.ColFuelAvgPB.DefaultCellStyle = dataGridViewCellStyle10;
      this.ColFuelAvgPB.HeaderText = "Średnie zużycie benzyny PB [l/100km]";
      this.ColFuelAvgPB.Name = "ColFuelAvgPB";
      this.ColFuelAvgPB.ReadOnly = true;
      this.ColFuelAvgPB.Width = 80;
      // 
      // ColTanksPBFleet
      // 
      dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
      this.ColTanksPBFleet.DefaultCellStyle = dataGridViewCellStyle11;
      this.ColTanksPBFleet.HeaderText = "Tankowania karty flotowe PB [l]";
      this.ColTanksPBFleet.Name = "ColTanksPBFleet";
      this.ColTanksPBFleet.ReadOnly = true;
      this.ColTanksPBFleet.Width = 80;
      // 
      // ColFuelAvgLPG_PB
      // 
      dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
      this.ColFuelAvgLPG_PB.DefaultCellStyle = dataGridViewCellStyle12;
      this.ColFuelAvgLPG_PB.HeaderText = "Średnie zużycie gazo-benzyny [l/100km]";
      this.ColFuelAvgLPG_PB.Name = "ColFuelAvgLPG_PB";
      this.ColFuelAvgLPG_PB.ReadOnly = true;
      this.ColFuelAvgLPG_PB.Width = 80;
      // 
      // ColCostPB
      // 
      dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
      this.ColCostPB.DefaultCellStyle = dataGridViewCellStyle13;
      this.ColCostPB.HeaderText = "Koszty zakupu PB [zł]";
      this.ColCostPB.Name = "ColCostPB";
      this.ColCostPB.ReadOnly = true;
      this.ColCostPB.Width = 80;
      // 
      // ColCostLPG
      // 
      dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
      this.ColCostLPG.DefaultCellStyle = dataGridViewCellStyle14;
      this.ColCostLPG.HeaderText = "Koszty zakupu LPG [zł]";
      this.ColCostLPG.Name = "ColCostLPG";
      this.ColCostLPG.ReadOnly = true;
      // 
      // ColCost1km
      // 
      dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
      this.ColCost1km.DefaultCellStyle = dataGridViewCellStyle15;
      this.ColCost1km.HeaderText = "Koszt przejechania 1km [zł/km]";
      this.ColCost1km.Name = "ColCost1km";
      this.ColCost1km.ReadOnly = true;
      // 
      // LpgFlHead
      // 
      this.LpgFlHead.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.LpgFlHead.BackColor = System.Drawing.Color.White;
      this.LpgFlHead.Dock = System.Windows.Forms.DockStyle.Top;
      this.LpgFlHead.Location = new System.Drawing.Point(0, 0);
      this.LpgFlHead.MainDescName = "Jednostka";
      this.LpgFlHead.MinimumSize = new System.Drawing.Size(596, 25);
      this.LpgFlHead.Name = "LpgFlHead";
      this.LpgFlHead.Size = new System.Drawing.Size(1051, 26);
      this.LpgFlHead.TabIndex = 5;
      // 
      // LpgFlTable
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(1051, 526);
      this.Controls.Add(this.Grid);
      this.Controls.Add(this.LpgFlHead);
      this.DoubleBuffered = true;
      this.Name = "LpgFlTable";
      this.Text = "LpgFlTable";
      this.contextMenuStrip1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
      this.ResumeLayout(false);

    }
    #endregion

    //--- Public methods ---
    public override bool InitContent()
    {
      // Header is reassigned so the base class works with this report's header control whenever
      // content is re-initialised.
      Header = LpgFlHead;
      SetReportTitle();
      ClearContent();

      // The designer marks only the first two columns as programmatic; this loop extends that to
      // every column, so the grid never sorts on its own and Grid_ColumnHeaderMouseClick does all
      // sorting.
      SetProgrammaticSort();
      // MIRep1 is the default action and is shown in bold; Grid_CellDoubleClick also runs it.
      SetItemMenu(MIRep1, "RSLOT_PO", true);
      SetItemMenu(MIRep2, "RAS_PO", false);
      SetItemMenu(MIRep3, "ASP_PO", false);


      // GridTable lets the base report class reach the grid once the extension has been set up.
      Grid.InitiateExtension();
      GridTable = Grid;

      return true;
    }

    /// <summary>
    /// Metoda ustawia rekord menu
    /// </summary>
    /// <param name="item">Rekord menu</param>
    /// <param name="report">Symbol raportu</param>
    /// <param name="isDefault">Czy domyślny</param>
    private void SetItemMenu(ToolStripItem item, string report,bool isDefault,string itemText,object special)
    {
      // If no form is registered under the symbol, the item keeps its designer text and gets no
      // Tag and no click handler, so MenuItem_Click does nothing for it.
      FormInfo fi = AGS.GetFormByName(report);
      if (fi == null)
        return;
      item.Text = fi.MenuItemName;
      item.Image = fi.Image;
      item.Tag = fi;
      item.Click += new EventHandler(MenuItem_Click);
      // itemText is appended to the form's menu name; the short overload passes an empty string,
      // so nothing is added.
      if(itemText.Length>0)
      {
        item.Text += itemText;
      }
      // The final Tag is an ExtraTag holding the form info and the special parameters, which
      // MenuItem_Click casts back and passes to GetParameters.
      ExtraTag extraTag = new ExtraTag(fi,special);
      item.Tag = extraTag;
      if (isDefault)
        item.Font = new Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      else
        item.Font = new Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238))); ;
    }

    /// <summary>
    /// Metoda ustawiająca rekord menu
    /// </summary>
    private void SetItemMenu(ToolStripItem item, string report, bool isDefault)
    {
      SetItemMenu(item,report,isDefault,"",null);
    }

    /// <summary>
    /// Obsługa menu kontekstowego
    /// </summary>
    private void MenuItem_Click(object sender, EventArgs e)
    {
      // -1 means no row is selected; GetParameters then defers to the base class.
      int index = -1;
      if (Grid.SelectedRows.Count > 0)
        index = Grid.SelectedRows[0].Index;

      ToolStripItem menuParent = sender as ToolStripItem;
      if (menuParent == null)
        return;

      if (menuParent.Tag == null)
        return;

      ExtraTag info = (ExtraTag)menuParent.Tag;
      FormInfo fi = info.FormInfo;
      if (fi != null)
      {
        // A null result aborts before the access check, so rows that cannot supply parameters,
        // such as non-detail rows, never open anything.
        object param = GetParameters(fi.UniqName, index,info.SpecialParams);

        if (param == null)
          return;

        // The user's access to the target form is checked only after parameters have been built,
        // and a refusal shows a localized error and stops.
        if (!AGS.Glob.User.HasAccessToForm(fi))
        {
          TorlafenMessageBox.Show(LC.Localizer["Common.NoPrivilages"],
            LC.Localizer["Messages.Error"],
            MessageBoxButtons.OK, MessageBoxIconA.Error);
          return;
        }

        // The parent report form receives a WindowLowering message carrying this plugin's form id
        // as the source, the target form id and the built parameters.
        ParentReportForm.FormMessage(ParentReportForm,
            new FormMessageArgs(0, EFormMessageType.WindowLowering,
            ((IFormPlugin)ParentForm).Info.IdForm, fi.IdForm, param));
      }
    }

    private void MIMap_Click(object sender, EventArgs e)
    {
    }

    private void MIParams_Click(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Metoda ustawia programitczne sortowanie w gridzie
    /// </summary>
    public void SetProgrammaticSort()
    {
      foreach (DataGridViewColumn column in Grid.Columns)
      {
        column.SortMode = DataGridViewColumnSortMode.Programmatic;
      }
    }

    public void FilterData(string txt)
    {
      
    }

    /// <summary>Obsługa zdarzenia przed odświeżeniem komórki progress</summary>
    private void ProgressCol_BeforeCellPaint(object sender, BeforeCellPaintEventArgs e)
    {
      DataGridViewProgressBarXColumn col = sender as DataGridViewProgressBarXColumn;
      if (col != null)
      {
        // The stored value is in tenths of a percent: a Value of 523 is shown as "52.3 %".
        double val = (double)col.Value/10;
        col.Text = val.ToString("F1") + " %";

        col.ColorTable = eProgressBarItemColor.Normal;
      }
    }


    #region ILocalizable Members

    public override void Localize()
    {
      if (LC.Localizer != null)
      {
        // Only the header's main description caption is localized here; the column headers keep
        // the texts set by the designer.
        LpgFlHead.MainDescName = LC.Localizer["StdReports.OrgUnitShort"];
      }
    }
    #endregion


    #region IReportComponent Members

    public override void ClearContent()
    {
      LpgFlHead.ClearContent();
    }

    public override void SetContent(IReportParameters param)
    {
      // A parameters object of another type makes this cast throw InvalidCastException.
      mParams = (LpgFlParamsObj)param;
      // The parameter dates are kept in UTC and converted to local time for display.
      LpgFlHead.DateFrom = mParams.DateStart.ToLocalTime();
      LpgFlHead.DateTo = mParams.DateStop.ToLocalTime();
      LpgFlHead.MainName = "";
      // mReportData must already be set through ReportData; its MainList is rendered unfiltered.
      ShowResult(mReportData.MainList, "");
      // SetReportTitle runs after ShowResult, so the final title is the label plus SelParams,
      // replacing the dated title ShowResult built.
      SetReportTitle();
    }

    private void ShowResult(List<LpgFlItemRow> list, string filter)
    {
      // Title is label, then "od" start "do" stop, with both dates in local time formatted
      // day-month-year.
      string format = "{0}  od {1} do {2}";
      string totalTitle = LC.Localizer["StdReports.Lpg_Fl_Label"];
      string dtFrom = mParams.DateStart.ToLocalTime().ToString("dd-MM-yyyy");
      string dtTo = mParams.DateStop.ToLocalTime().ToString("dd-MM-yyyy");
      ReportTitle = string.Format(format, totalTitle, dtFrom, dtTo);

      Grid.PerformLayout();
      // All existing rows are removed before rebuilding, so calling SetContent again replaces the
      // table rather than appending to it.
      Grid.Rows.Clear();

      foreach (LpgFlItemRow item in list)
      {
        // Each RowType has its own fill method; an item whose type matches none of these cases
        // adds no grid row.
        switch (item.RowType)
        {
          case ERowType.Detail:
            FillDataRow(item);
            break;
          case ERowType.GroupHeader:
            FillCarRow(item);
            break;
          case ERowType.EmptyRow:
            FillEmptyRow(item);
            break;
          case ERowType.Summary:
            FillSumRow(item);
            break;
          case ERowType.Header:
            FillInfoRow(item);
            break;
        }
      }
      Grid.ResumeLayout();
      // The grid ends in FullRowSelect; the intermediate switch re-applies that mode after the
      // rows have been rebuilt.
      Grid.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
      Grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
    }

    /// <summary>
    /// Wiersz danych
    /// </summary>
    private void FillDataRow(LpgFlItemRow item)
    {
      int index = Grid.Rows.Add();
      DataGridViewRow row = Grid.Rows[index];
      DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
      Single fontSize = 8.25f;
      cellStyle.Font = new Font(Grid.Font.FontFamily.Name, fontSize);
      cellStyle.ForeColor = System.Drawing.Color.Black;
      row.DefaultCellStyle = cellStyle;
      // Cell indexes 0 to 10 follow the designer's column order from vehicle to cost per km. Null
      // values become empty cells; averages and costs use two decimals (a cost of 12.3 shows as
      // "12.30"), while distances and volumes use the default ToString.
      Grid.Rows[index].Cells[0].Value = item.RowName;
      Grid.Rows[index].Cells[1].Value = item.BetwTanksLen != null ? item.BetwTanksLen.Value.ToString() : "";
      Grid.Rows[index].Cells[2].Value = item.TankLPGValue != null ? item.TankLPGValue.Value.ToString() : "";
      Grid.Rows[index].Cells[3].Value = item.BetwAvgUsedLPG != null ? item.BetwAvgUsedLPG.Value.ToString("F2") : "";
      Grid.Rows[index].Cells[4].Value = item.BetwUsedPBInectors != null ? item.BetwUsedPBInectors.Value.ToString() : "";
      Grid.Rows[index].Cells[5].Value = item.BetwAvgUsedPBTanks != null ? item.BetwAvgUsedPBTanks.Value.ToString("F2") : "";
      Grid.Rows[index].Cells[6].Value = item.TankPBValue != null ? item.TankPBValue.Value.ToString() : "";
      Grid.Rows[index].Cells[7].Value = item.AvgPB_LPG != null ? item.AvgPB_LPG.Value.ToString("F2") : "";
      Grid.Rows[index].Cells[8].Value = item.CostPB != null ? item.CostPB.Value.ToString("F2") : "";
      Grid.Rows[index].Cells[9].Value = item.CostLPG != null ? item.CostLPG.Value.ToString("F2") : "";
      Grid.Rows[index].Cells[10].Value = item.Cost1km != null ? item.Cost1km.Value.ToString("F2") : "";
      

      // The Tag is how GetParameters finds the vehicle and tank time for this row.
      Grid.Rows[index].Tag = item;
    }
    /// <summary>
    /// Wiersz samochodu
    /// </summary>
    private void FillCarRow(LpgFlItemRow item)
    {
      int index = Grid.Rows.Add();
      DataGridViewRow row = Grid.Rows[index];
      DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
      Single fontSize = 8.25f;
      cellStyle.Font = new Font(Grid.Font.FontFamily.Name, fontSize);
      // Group header (vehicle) rows share the summary background colour but keep a regular font,
      // and have a fixed height of 20.
      cellStyle.BackColor = AGS.Const.SumRowReportTableColor;
      row.DefaultCellStyle = cellStyle;
      row.Height = 20;
      Grid.Rows[index].Cells[0].Value = item.RowName;
      Grid.Rows[index].Cells[1].Value = item.BetwTanksLen != null ? item.BetwTanksLen.Value.ToString() : "";
      Grid.Rows[index].Cells[2].Value = item.TankLPGValue != null ? item.TankLPGValue.Value.ToString() : "";
      Grid.Rows[index].Cells[3].Value = item.BetwAvgUsedLPG != null ? item.BetwAvgUsedLPG.Value.ToString("F2") : "";
      Grid.Rows[index].Cells[4].Value = item.BetwUsedPBInectors != null ? item.BetwUsedPBInectors.Value.ToString() : "";
      Grid.Rows[index].Cells[5].Value = item.BetwAvgUsedPBTanks != null ? item.BetwAvgUsedPBTanks.Value.ToString("F2") : "";
      Grid.Rows[index].Cells[6].Value = item.TankPBValue != null ? item.TankPBValue.Value.ToString() : "";
      Grid.Rows[index].Cells[7].Value = item.AvgPB_LPG != null ? item.AvgPB_LPG.Value.ToString("F2") : "";
      Grid.Rows[index].Cells[8].Value = item.CostPB != null ? item.CostPB.Value.ToString("F2") : "";
      Grid.Rows[index].Cells[9].Value = item.CostLPG != null ? item.CostLPG.Value.ToString("F2") : "";
      Grid.Rows[index].Cells[10].Value = item.Cost1km != null ? item.Cost1km.Value.ToString("F2") : "";

      Grid.Rows[index].Tag = item;
    }

    /// <summary>
    /// Wiersz sumowania
    /// </summary>
    private void FillSumRow(LpgFlItemRow item)
    {
      int index = Grid.Rows.Add();
      DataGridViewRow row = Grid.Rows[index];
      DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
      cellStyle.BackColor = AGS.Const.SumRowReportTableColor;
      // Summary rows differ from vehicle rows only by a bold version of the grid font.
      cellStyle.Font = new Font(Grid.Font, FontStyle.Bold);
      row.DefaultCellStyle = cellStyle;
      row.Height = 20;

      Grid.Rows[index].Cells[0].Value = item.RowName;
      Grid.Rows[index].Cells[1].Value = item.BetwTanksLen != null ? item.BetwTanksLen.Value.ToString() : "";
      Grid.Rows[index].Cells[2].Value = item.TankLPGValue != null ? item.TankLPGValue.Value.ToString() : "";
      Grid.Rows[index].Cells[3].Value = item.BetwAvgUsedLPG != null ? item.BetwAvgUsedLPG.Value.ToString("F2") : "";
      Grid.Rows[index].Cells[4].Value = item.BetwUsedPBInectors != null ? item.BetwUsedPBInectors.Value.ToString() : "";
      Grid.Rows[index].Cells[5].Value = item.BetwAvgUsedPBTanks != null ? item.BetwAvgUsedPBTanks.Value.ToString("F2") : "";
      Grid.Rows[index].Cells[6].Value = item.TankPBValue != null ? item.TankPBValue.Value.ToString() : "";
      Grid.Rows[index].Cells[7].Value = item.AvgPB_LPG != null ? item.AvgPB_LPG.Value.ToString("F2") : "";
      Grid.Rows[index].Cells[8].Value = item.CostPB != null ? item.CostPB.Value.ToString("F2") : "";
      Grid.Rows[index].Cells[9].Value = item.CostLPG != null ? item.CostLPG.Value.ToString("F2") : "";
      Grid.Rows[index].Cells[10].Value = item.Cost1km != null ? item.Cost1km.Value.ToString("F2") : "";

      Grid.Rows[index].Tag = item;
    }

    private int GetRowHeight(int linesCnt)
    {
      // Maps a line count to a row height in pixels: 1 gives 20 and each further line adds 10 up
      // to 60 at 5 lines. 6 also gives 60, and any other count, including 0 or negative values,
      // gives 20.
      switch (linesCnt)
      {
        case 1:
          return 20;
        case 2:
          return 30;
        case 3:
          return 40;
        case 4:
          return 50;
        case 5:
          return 60;
        case 6:
          return 60;
      }
      return 20;
    }

    /// <summary>
    /// Wiersz informacji
    /// </summary>
    private void FillInfoRow(LpgFlItemRow item)
    {
      int index = Grid.Rows.Add();
      DataGridViewRow row = Grid.Rows[index];
      DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
      cellStyle.BackColor = AGS.Const.InfoRowReportTableColor;
      // Info rows use a smaller bold font, size 7, and fill only the first cell with the row name.
      cellStyle.Font = new Font(Grid.Font.FontFamily.Name, 7,FontStyle.Bold);
      row.DefaultCellStyle = cellStyle;

      // The first cell gets its own style: left alignment, a two-decimal format and a red
      // selection background that overrides the grid's green.
      DataGridViewCellStyle sc = new DataGridViewCellStyle();
      sc.Alignment = DataGridViewContentAlignment.MiddleLeft;
      sc.Format = "F2";
      sc.SelectionBackColor = Color.Red;
      row.Cells[0].Style = sc;

      Grid.Rows[index].Cells[0].Value = item.RowName;

      Grid.Rows[index].Tag = item;
    }

    /// <summary>
    /// Wiersz pusty
    /// </summary>
    private void FillEmptyRow(LpgFlItemRow item)
    {
      // The row stays without values but is still tagged, so Grid_CellPainting can remove its
      // vertical borders.
      int index = Grid.Rows.Add();

      Grid.Rows[index].Tag = item;
    }    

    /// <summary>
    /// Zwraca parametry dla symboli raportu
    /// </summary>
    /// <param name="index">Index wiersza</param>
    /// <returns>Parametry raportu</returns>
    public object GetParameters(string symbol,object index,object special)
    {
      // index is passed as object and unboxed to int, so it must be a boxed int; -1 (no selection)
      // goes to the base implementation.
      if ((int)index == -1)
        return base.GetParameters(symbol, index);
      LpgFlItemRow lpgRow = Grid.Rows[(int)index].Tag as LpgFlItemRow;

      if (lpgRow == null)
        return null;

      // Each of the three report symbols is served only for Detail rows; any other row type or an
      // unknown symbol yields null, which stops MenuItem_Click.
      if (symbol == "RSLOT_PO")
      {
        if (lpgRow == null || lpgRow.RowType != ERowType.Detail)
          return null;

        RslotPoParamsObj param = new RslotPoParamsObj();
        // The range covers the whole day of the tank time: a tank at 14:30 gives 00:00:00 to
        // 23:59:59 of that day in local time, both converted to UTC.
        param.DateStart = lpgRow.TankTime.Date.ToUniversalTime();
        param.DateStop = lpgRow.TankTime.Date.AddDays(1).AddSeconds(-1).ToUniversalTime();
        param.MOID = lpgRow.IdMo;
        param.VehicleName = lpgRow.MoName;

        return param;
      }
      else if (symbol == "ASP_PO")
      {
        if (lpgRow == null || lpgRow.RowType != ERowType.Detail)
          return null;

        AspPoParamsObj param = new AspPoParamsObj();
        param.MOID = lpgRow.IdMo;
        param.VehicleName = lpgRow.MoName;
        param.DateStart = lpgRow.TankTime.Date.ToUniversalTime();
        param.DateStop = lpgRow.TankTime.Date.AddDays(1).AddSeconds(-1).ToUniversalTime();

        // A missing parameter cache makes the whole call return null, so the report is not opened.
        ParametersCache cache = AGS.CacheMgr.GetCache(CardFiles.Parameters) as ParametersCache;
        if (cache == null)
          return null;

        param.ParamList = new List<ParameterObjExt>();

        // For the row's vehicle, every counter and liquid level sensor is included, while binary
        // values are included only when their upper-cased name contains "LPG" or "PB".
        foreach (ParameterObj po in cache.Items)
        {
          if (po.IdMObject == param.MOID)
          {
            if ((po.ParamType == ParamTypes.Counter) ||(po.ParamType == ParamTypes.LiquidLevelSensor))
            {
              param.ParamList.Add(new ParameterObjExt(po));
            }
            if(po.ParamType == ParamTypes.BinaryValue)
            {
              if(po.Name.ToUpper().Contains("LPG") || po.Name.ToUpper().Contains("PB"))
                param.ParamList.Add(new ParameterObjExt(po));
            }
          }
        }
        // Called once the parameter list is complete.
        param.InitializeParamsLst();

        return param;
      }
      else if (symbol == "RAS_PO")
      {
        if (lpgRow == null || lpgRow.RowType != ERowType.Detail)
          return null;

        RasPoParamsObj param = new RasPoParamsObj();
        param.MOID = lpgRow.IdMo;
        param.VehicleName = lpgRow.MoName;
        param.DateStart = lpgRow.TankTime.Date.ToUniversalTime();
        param.DateStop = lpgRow.TankTime.Date.AddDays(1).AddSeconds(-1).ToUniversalTime();
        param.Alarms = new List<AlarmTypeObj>();

        AlarmTypeCache cache = AGS.CacheMgr.GetCache(CardFiles.AlarmTypes) as AlarmTypeCache;
        if (cache == null)
          return null;

        // Only alarm types whose upper-cased name contains "LPG" are selected; if none match, the
        // list stays empty but the parameters are still returned.
        foreach (AlarmTypeObj obj in cache.Items)
        {
          if(obj.Name.ToUpper().Contains("LPG"))
            param.Alarms.Add(obj);
        }

        return param;
      }
      return null;
    }
    #endregion

    private void Grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
    {
      // A double click on any cell runs the default MIRep1 action for the currently selected row,
      // with MIRep1 passed as the sender so its Tag is used.
      MenuItem_Click(MIRep1, null);
    }

    private void Grid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
    {
      // Adding rows is enabled only while the sort runs and is switched off again right after it.
      Grid.AllowUserToAddRows = true;
      var newColumn = Grid.Columns[e.ColumnIndex];
      var sortOrder = newColumn.HeaderCell.SortGlyphDirection;
      // sort the selected column
      switch (sortOrder)
      {
        // Repeated clicks on one column toggle between ascending and descending; a column not yet
        // sorted starts ascending.
        case SortOrder.None:
          newColumn.HeaderCell.SortGlyphDirection = SortOrder.Ascending;
          break;
        case SortOrder.Ascending:
          newColumn.HeaderCell.SortGlyphDirection = SortOrder.Descending;
          break;
        case SortOrder.Descending:
          newColumn.HeaderCell.SortGlyphDirection = SortOrder.Ascending;
          break;
        default:
          newColumn.HeaderCell.SortGlyphDirection = SortOrder.Ascending;
          break;
      }

      // Only the clicked column keeps a sort glyph, so the comparer and the display both reflect a
      // single sort column.
      foreach (DataGridViewColumn col in Grid.Columns)
      {
        if (!col.Name.Equals(newColumn.Name))
        {
          col.HeaderCell.SortGlyphDirection = SortOrder.None;
        }
      }


      Grid.Sort(new RowComparerLpgFlTable(newColumn.HeaderCell.SortGlyphDirection, newColumn));
      Grid.AllowUserToAddRows = false;
    }

    /// <summary>
    /// Zdarzenie wywoływane przed malowaniem komórki
    /// </summary>
    private void Grid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
    {
      // Cells of any column whose name contains "ColLocation" keep the default painting.
      if (Grid.Columns[e.ColumnIndex].Name.Contains("ColLocation"))
        {
          return;
        }
      // RowIndex is -1 for column header cells, so only data rows are examined.
      if (e.RowIndex >= 0 && e.RowIndex < Grid.Rows.Count)
      {
        LpgFlItemRow row = Grid.Rows[e.RowIndex].Tag as LpgFlItemRow;
        if (row != null)
        {
          // Header and empty rows lose their left and right cell borders, so each reads as one
          // continuous band across the grid.
          if (row.RowType == ERowType.Header)
          {
            e.AdvancedBorderStyle.Right = DataGridViewAdvancedCellBorderStyle.None;
            e.AdvancedBorderStyle.Left = DataGridViewAdvancedCellBorderStyle.None;
          }
          if (row.RowType == ERowType.EmptyRow)
          {
            e.AdvancedBorderStyle.Right = DataGridViewAdvancedCellBorderStyle.None;
            e.AdvancedBorderStyle.Left = DataGridViewAdvancedCellBorderStyle.None;
          }
        }
      }
    }

    private void SetReportTitle()
    {
      // Before SetContent has stored parameters, the title is the localized label followed by a
      // space only.
      ReportTitle = string.Format("{0} {1}", LC.Localizer["StdReports.Lpg_Fl_Label"],mParams!=null  ? mParams.SelParams : "");
    }
  }
}
