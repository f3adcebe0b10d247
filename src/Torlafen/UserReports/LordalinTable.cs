/*
 * Shows a machine-usage report as a grid in which each RowData of the assigned LordalinDataSet
 * becomes one grid row, styled by its RowType, and lets the user open a follow-up report for a
 * selected data row. The order of calls matters: InitContent sets up the header, the
 * progress-column paint hook, programmatic sorting and the two context-menu items; ReportData must
 * be assigned before SetContent; and SetContent stores the parameters, fills the header dates and
 * rebuilds the rows through ShowResult. Every row that ShowResult adds keeps its RowData in Tag.
 * Painting, header-click sorting and the menu and double-click handlers all read the row back from
 * that Tag. A menu click turns the row's date and machine into RSLOT_PO or ASP_PO parameters and
 * sends an OpenForm message through the parent report form.
 */
namespace Torlafen.UserReports
{
  using System;
  using System.Collections.Generic;
  using System.Drawing;
  using System.Windows.Forms;

  using Torlafen.CommonComp;
  using Torlafen.DataTypes;
  using Torlafen.Kernel;
  using Torlafen.LangTools;
  using Torlafen.Plugins;
  using Torlafen.Reports;


  /// <summary>
  /// Report tab that shows the LordalinDataSet rows in a grid, one row per RowData, and opens the
  /// route or parameter report for a selected data row.
  /// </summary>
  public class LordalinTable : ReportContent, ILocalizable, IFormInitialize
  {
    /// <summary>
    /// Owns the context menu strip created with it, and is disposed in Dispose.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private RepHeader LordalinHead;
    /// <summary>
    /// Holds the parameters last passed to SetContent; the Params property reads and writes this
    /// same field.
    /// </summary>
    private Torlafen.Kernel.LordalinParamsObj mParams;
    private DevComponents.DotNetBar.Controls.DataGridViewX Grid;
    private ContextMenuStrip contextMenuStrip1;
    private ToolStripMenuItem MIReport1;
    private ToolStripMenuItem MIReport2;
    private DataGridViewTextBoxColumn ColCar;
    private DataGridViewTextBoxColumn ColMonth;
    private DataGridViewTextBoxColumn ColWeek;
    private DataGridViewTextBoxColumn ColDate;
    private DataGridViewTextBoxColumn ColDay;
    private DataGridViewTextBoxColumn ColStart;
    private DataGridViewTextBoxColumn ColStop;
    private DataGridViewTextBoxColumn ColOperatotTime;
    private DataGridViewTextBoxColumn ColEngineTime;
    private DataGridViewTextBoxColumn ColStopTime;
    private DataGridViewTextBoxColumn ColEffectiveTime;
    private DataGridViewTextBoxColumn ColIdleTime;
    private DataGridViewTextBoxColumn ColWorkEffective;
    private DataGridViewTextBoxColumn ColDayStopTime;
    private DevComponents.DotNetBar.Controls.DataGridViewProgressBarXColumn ColDayStopTimePercent;
    private DevComponents.DotNetBar.Controls.DataGridViewLabelXColumn ColLocalization;

    /// <summary>
    /// Data set whose MainList SetContent renders; it stays null until ReportData is assigned.
    /// </summary>
    private LordalinDataSet mReportData = null;

    /// <summary>
    /// Standalone use keeps the header visible with its unit label. Header is assigned after
    /// InitializeComponent because LordalinHead is only created there.
    /// </summary>
    public LordalinTable()
    {
      this.InitializeComponent();

      this.Header = this.LordalinHead;

      this.Localize();
    }

    /// <summary>
    /// Inside a report form the header is hidden and shows no unit label.
    /// </summary>
    public LordalinTable(Torlafen.Reports.FBaseDockReport parent)
      : base(parent, Torlafen.Reports.ContentType.ReportTab)
    {
      // Uses the same order as the parameterless constructor: controls are created first, then
      // Header is set, then the header is configured.
      this.InitializeComponent();

      this.Header = this.LordalinHead;

      this.LordalinHead.ShowLabelName(false);
      this.LordalinHead.HideHeader();

      this.Localize();
    }
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Assigning data does not refresh the grid; rows change only when SetContent runs ShowResult.
    /// </summary>
    public LordalinDataSet ReportData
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

    public LordalinParamsObj Params
    {
      get { return mParams; }
      set { mParams = value; }
    }

    /// <summary>
    /// Builds the grid with 16 columns whose AddRange order fixes the indices that SetRowCells,
    /// RowComparerLordalinTable.GetCol and Grid_CellPainting rely on. The percent column has
    /// Maximum 10000, so its cell value is the percentage times 100.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle16 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle17 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle18 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle19 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle20 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle21 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle22 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle23 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle24 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle25 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle26 = new System.Windows.Forms.DataGridViewCellStyle();
      this.Grid = new DevComponents.DotNetBar.Controls.DataGridViewX();
      this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.MIReport1 = new System.Windows.Forms.ToolStripMenuItem();
      this.MIReport2 = new System.Windows.Forms.ToolStripMenuItem();
      this.LordalinHead = new Torlafen.Reports.RepHeader();
      this.ColCar = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColMonth = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColWeek = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColDay = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColStart = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColStop = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColOperatotTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColEngineTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColStopTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColEffectiveTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColIdleTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColWorkEffective = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColDayStopTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColDayStopTimePercent = new DevComponents.DotNetBar.Controls.DataGridViewProgressBarXColumn();
      this.ColLocalization = new DevComponents.DotNetBar.Controls.DataGridViewLabelXColumn();
      ((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
      this.contextMenuStrip1.SuspendLayout();
      this.SuspendLayout();
      // 
      // Grid
      // 
      this.Grid.AllowUserToAddRows = false;
      this.Grid.AllowUserToDeleteRows = false;
      this.Grid.AllowUserToResizeRows = false;
      this.Grid.BackgroundColor = System.Drawing.Color.White;
      dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
      dataGridViewCellStyle8.BackColor = System.Drawing.SystemColors.Control;
      dataGridViewCellStyle8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      dataGridViewCellStyle8.ForeColor = System.Drawing.SystemColors.WindowText;
      dataGridViewCellStyle8.SelectionBackColor = System.Drawing.Color.Green;
      dataGridViewCellStyle8.SelectionForeColor = System.Drawing.Color.Black;
      dataGridViewCellStyle8.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
      this.Grid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle8;
      this.Grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.Grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColCar,
            this.ColMonth,
            this.ColWeek,
            this.ColDate,
            this.ColDay,
            this.ColStart,
            this.ColStop,
            this.ColOperatotTime,
            this.ColEngineTime,
            this.ColStopTime,
            this.ColEffectiveTime,
            this.ColIdleTime,
            this.ColWorkEffective,
            this.ColDayStopTime,
            this.ColDayStopTimePercent,
            this.ColLocalization});
      this.Grid.ContextMenuStrip = this.contextMenuStrip1;
      dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      dataGridViewCellStyle9.BackColor = System.Drawing.SystemColors.Window;
      dataGridViewCellStyle9.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      dataGridViewCellStyle9.ForeColor = System.Drawing.SystemColors.ControlText;
      dataGridViewCellStyle9.SelectionBackColor = System.Drawing.Color.Green;
      dataGridViewCellStyle9.SelectionForeColor = System.Drawing.SystemColors.ControlText;
      dataGridViewCellStyle9.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
      this.Grid.DefaultCellStyle = dataGridViewCellStyle9;
      this.Grid.Dock = System.Windows.Forms.DockStyle.Fill;
      this.Grid.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(215)))), ((int)(((byte)(229)))));
      this.Grid.HighlightSelectedColumnHeaders = false;
      this.Grid.Location = new System.Drawing.Point(0, 26);
      this.Grid.MultiSelect = false;
      this.Grid.Name = "Grid";
      dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      dataGridViewCellStyle10.BackColor = System.Drawing.SystemColors.Control;
      dataGridViewCellStyle10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      dataGridViewCellStyle10.ForeColor = System.Drawing.SystemColors.WindowText;
      dataGridViewCellStyle10.SelectionBackColor = System.Drawing.Color.Green;
      dataGridViewCellStyle10.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
      dataGridViewCellStyle10.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
      this.Grid.RowHeadersDefaultCellStyle = dataGridViewCellStyle10;
      this.Grid.RowHeadersVisible = false;
      dataGridViewCellStyle11.SelectionBackColor = System.Drawing.Color.Green;
      this.Grid.RowsDefaultCellStyle = dataGridViewCellStyle11;
      this.Grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
      this.Grid.ShowCellToolTips = false;
      this.Grid.ShowEditingIcon = false;
      this.Grid.ShowRowErrors = false;
      this.Grid.Size = new System.Drawing.Size(1108, 500);
      this.Grid.TabIndex = 6;
      this.Grid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.Grid_CellDoubleClick);
      this.Grid.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.Grid_CellPainting);
      this.Grid.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.Grid_ColumnHeaderMouseClick);
      // 
      // contextMenuStrip1
      // 
      this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MIReport1,
            this.MIReport2});
      this.contextMenuStrip1.Name = "contextMenuStrip1";
      this.contextMenuStrip1.Size = new System.Drawing.Size(119, 48);
      // 
      // MIReport1
      // 
      this.MIReport1.Name = "MIReport1";
      this.MIReport1.Size = new System.Drawing.Size(118, 22);
      this.MIReport1.Text = "Raport 1";
      // 
      // MIReport2
      // 
      this.MIReport2.Name = "MIReport2";
      this.MIReport2.Size = new System.Drawing.Size(118, 22);
      this.MIReport2.Text = "Raport 2";
      // 
      // LordalinHead
      // 
      this.LordalinHead.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.LordalinHead.BackColor = System.Drawing.Color.White;
      this.LordalinHead.Dock = System.Windows.Forms.DockStyle.Top;
      this.LordalinHead.Location = new System.Drawing.Point(0, 0);
      this.LordalinHead.MainDescName = "Jednostka";
      this.LordalinHead.MinimumSize = new System.Drawing.Size(596, 26);
      this.LordalinHead.Name = "LordalinHead";
      this.LordalinHead.ReportTitle = null;
      this.LordalinHead.Size = new System.Drawing.Size(1108, 26);
      this.LordalinHead.TabIndex = 5;
      // 
      // ColCar
      // 
      dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      this.ColCar.DefaultCellStyle = dataGridViewCellStyle12;
      this.ColCar.Frozen = true;
      this.ColCar.HeaderText = "Maszyna";
      this.ColCar.Name = "ColCar";
      this.ColCar.ReadOnly = true;
      this.ColCar.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
      this.ColCar.Width = 140;
      // 
      // ColMonth
      // 
      dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
      dataGridViewCellStyle13.NullValue = null;
      this.ColMonth.DefaultCellStyle = dataGridViewCellStyle13;
      this.ColMonth.HeaderText = "Miesiąc";
      this.ColMonth.Name = "ColMonth";
      this.ColMonth.ReadOnly = true;
      this.ColMonth.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
      // 
      // ColWeek
      // 
      dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
      dataGridViewCellStyle14.NullValue = null;
      this.ColWeek.DefaultCellStyle = dataGridViewCellStyle14;
      this.ColWeek.HeaderText = "Tydzień";
      this.ColWeek.Name = "ColWeek";
      this.ColWeek.ReadOnly = true;
      this.ColWeek.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
      this.ColWeek.Width = 70;
      // 
      // ColDate
      // 
      dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
      dataGridViewCellStyle15.Format = "d";
      dataGridViewCellStyle15.NullValue = null;
      this.ColDate.DefaultCellStyle = dataGridViewCellStyle15;
      this.ColDate.HeaderText = "Data";
      this.ColDate.Name = "ColDate";
      this.ColDate.ReadOnly = true;
      this.ColDate.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
      this.ColDate.Width = 70;
      // 
      // ColDay
      // 
      dataGridViewCellStyle16.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
      dataGridViewCellStyle16.NullValue = null;
      this.ColDay.DefaultCellStyle = dataGridViewCellStyle16;
      this.ColDay.HeaderText = "Dzień";
      this.ColDay.Name = "ColDay";
      this.ColDay.ReadOnly = true;
      this.ColDay.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
      this.ColDay.Width = 50;
      // 
      // ColStart
      // 
      dataGridViewCellStyle17.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
      dataGridViewCellStyle17.NullValue = null;
      this.ColStart.DefaultCellStyle = dataGridViewCellStyle17;
      this.ColStart.HeaderText = "START (początek pracy silnika w danym dniu)";
      this.ColStart.Name = "ColStart";
      this.ColStart.ReadOnly = true;
      this.ColStart.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
      // 
      // ColStop
      // 
      dataGridViewCellStyle18.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
      dataGridViewCellStyle18.NullValue = null;
      this.ColStop.DefaultCellStyle = dataGridViewCellStyle18;
      this.ColStop.HeaderText = "STOP (koniec pracy silnika w danym dniu)";
      this.ColStop.Name = "ColStop";
      this.ColStop.ReadOnly = true;
      this.ColStop.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
      // 
      // ColOperatotTime
      // 
      dataGridViewCellStyle19.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
      this.ColOperatotTime.DefaultCellStyle = dataGridViewCellStyle19;
      this.ColOperatotTime.HeaderText = "Czas pracy operatora";
      this.ColOperatotTime.Name = "ColOperatotTime";
      this.ColOperatotTime.ReadOnly = true;
      this.ColOperatotTime.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
      this.ColOperatotTime.Width = 60;
      // 
      // ColEngineTime
      // 
      dataGridViewCellStyle20.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
      this.ColEngineTime.DefaultCellStyle = dataGridViewCellStyle20;
      this.ColEngineTime.HeaderText = "Czas pracy silnika";
      this.ColEngineTime.Name = "ColEngineTime";
      this.ColEngineTime.ReadOnly = true;
      this.ColEngineTime.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
      this.ColEngineTime.Width = 60;
      // 
      // ColStopTime
      // 
      dataGridViewCellStyle21.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
      this.ColStopTime.DefaultCellStyle = dataGridViewCellStyle21;
      this.ColStopTime.HeaderText = "Czas postoju";
      this.ColStopTime.Name = "ColStopTime";
      this.ColStopTime.ReadOnly = true;
      this.ColStopTime.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
      this.ColStopTime.Width = 60;
      // 
      // ColEffectiveTime
      // 
      dataGridViewCellStyle22.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
      dataGridViewCellStyle22.NullValue = null;
      this.ColEffectiveTime.DefaultCellStyle = dataGridViewCellStyle22;
      this.ColEffectiveTime.HeaderText = "Efektywny czas pracy silnika";
      this.ColEffectiveTime.Name = "ColEffectiveTime";
      this.ColEffectiveTime.ReadOnly = true;
      this.ColEffectiveTime.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
      this.ColEffectiveTime.Width = 60;
      // 
      // ColIdleTime
      // 
      dataGridViewCellStyle23.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
      this.ColIdleTime.DefaultCellStyle = dataGridViewCellStyle23;
      this.ColIdleTime.HeaderText = "Czas biegu jałowego";
      this.ColIdleTime.Name = "ColIdleTime";
      this.ColIdleTime.ReadOnly = true;
      this.ColIdleTime.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
      this.ColIdleTime.Width = 60;
      // 
      // ColWorkEffective
      // 
      dataGridViewCellStyle24.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
      this.ColWorkEffective.DefaultCellStyle = dataGridViewCellStyle24;
      this.ColWorkEffective.HeaderText = "Efektywność pracy";
      this.ColWorkEffective.Name = "ColWorkEffective";
      this.ColWorkEffective.ReadOnly = true;
      this.ColWorkEffective.Width = 70;
      // 
      // ColDayStopTime
      // 
      dataGridViewCellStyle25.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
      this.ColDayStopTime.DefaultCellStyle = dataGridViewCellStyle25;
      this.ColDayStopTime.HeaderText = "Dzienny czas przestoju maszyny";
      this.ColDayStopTime.Name = "ColDayStopTime";
      this.ColDayStopTime.ReadOnly = true;
      this.ColDayStopTime.Width = 80;
      // 
      // ColDayStopTimePercent
      // 
      this.ColDayStopTimePercent.HeaderText = "Dzienny czas przestoju maszyny [%]";
      this.ColDayStopTimePercent.Maximum = 10000;
      this.ColDayStopTimePercent.Name = "ColDayStopTimePercent";
      this.ColDayStopTimePercent.ReadOnly = true;
      this.ColDayStopTimePercent.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
      this.ColDayStopTimePercent.Text = null;
      this.ColDayStopTimePercent.TextVisible = true;
      this.ColDayStopTimePercent.Width = 120;
      // 
      // ColLocalization
      // 
      this.ColLocalization.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
      dataGridViewCellStyle26.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
      this.ColLocalization.DefaultCellStyle = dataGridViewCellStyle26;
      this.ColLocalization.HeaderText = "Lokalizacja początku pracy";
      this.ColLocalization.Name = "ColLocalization";
      this.ColLocalization.ReadOnly = true;
      this.ColLocalization.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
      this.ColLocalization.TextLineAlignment = System.Drawing.StringAlignment.Near;
      this.ColLocalization.Width = 150;
      // 
      // LordalinTable
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(1108, 526);
      this.Controls.Add(this.Grid);
      this.Controls.Add(this.LordalinHead);
      this.DoubleBuffered = true;
      this.Name = "LordalinTable";
      this.Text = "LordalinTable";
      ((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
      this.contextMenuStrip1.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    public override bool InitContent()
    {
      Header = LordalinHead;
      // ClearContent runs after the header and title are set, so the header starts empty on each
      // init.
      ReportTitle = LC.Localizer["UserReports.LORDALIN_Label"];

      ClearContent();

      // The progress column is found by its designer name; the hook sets the bar text from each
      // row's own percentage just before the cell paints.
      DevComponents.DotNetBar.Controls.DataGridViewProgressBarXColumn col = (Grid.Columns["ColDayStopTimePercent"] as DevComponents.DotNetBar.Controls.DataGridViewProgressBarXColumn);
      if (col != null)
        col.BeforeCellPaint += ProgressCol_BeforeCellPaint;

      // This overrides the Automatic mode the designer sets on ColLocalization, so every header
      // click sorts only through Grid_ColumnHeaderMouseClick and RowComparerLordalinTable.
      SetProgrammaticSort();

      // MIReport1 is bound to RSLOT_PO and marked as default (bold), which is also what
      // double-click runs; MIReport2 is bound to ASP_PO.
      SetItemMenu(MIReport1, "RSLOT_PO", true);
      SetItemMenu(MIReport2, "ASP_PO", false);

      this.Grid.InitiateExtension();
      GridTable = Grid;

      return true;
    }

    /// <summary>
    /// ColWorkEffective and ColDayStopTime get no SortMode in the designer, so they start at the
    /// text-box column default (Automatic); this loop switches them as well.
    /// </summary>
    public void SetProgrammaticSort()
    {
      foreach (DataGridViewColumn col in Grid.Columns)
      {
        col.SortMode = DataGridViewColumnSortMode.Programmatic;
      }
    }

    /// <summary>
    /// Both constructors call this after InitializeComponent, so LordalinHead already exists here.
    /// </summary>
    public override void Localize()
    {
      // This is skipped when no localizer is loaded, and the designer text "Jednostka" stays.
      if (LC.Localizer != null)
      {
        LordalinHead.MainDescName = LC.Localizer["StdReports.OrgUnitShort"];
      }
    }

    /// <summary>
    /// Only the header is cleared; grid rows remain until ShowResult rebuilds them.
    /// </summary>
    public override void ClearContent()
    {
      this.LordalinHead.ClearContent();
    }

    public override void SetContent(IReportParameters param)
    {
      // The cast requires LordalinParamsObj. ReportData must be assigned before this call, because
      // MainList is read without a null check.
      this.mParams = (LordalinParamsObj)param;
      // The parameter dates are shown in local time, while GetParams converts a row's local day
      // back to UTC for the next report.
      this.LordalinHead.DateFrom = mParams.DateStart.ToLocalTime();
      this.LordalinHead.DateTo = mParams.DateStop.ToLocalTime();
      LordalinHead.MainName = "";

      ShowResult(mReportData.MainList);
    }

    /// <summary>
    /// Rows are added in list order. A RowType that matches no case adds no row.
    /// </summary>
    private void ShowResult(IEnumerable<LordalinDataSet.RowData> list)
    {
      this.Grid.PerformLayout();
      // Clearing first means a repeated SetContent replaces the rows instead of appending to them.
      this.Grid.Rows.Clear();

      foreach (LordalinDataSet.RowData item in list)
      {
        switch (item.RowType)
        {
          case ERowType.Data:
            FillDataRow(item);
            break;
          case ERowType.Summary:
            FillSumRow(item);
            break;
          case ERowType.Group:
            FillCarRow(item);
            break;
          case ERowType.Empty:
            FillEmptyRow(item);
            break;
          case ERowType.Info:
            FillInfoRow(item);
            break;
        }
      }
      this.Grid.ResumeLayout();

      // Switching SelectionMode away and back clears the selection the refill left behind, so no
      // row is preselected after a rebuild.
      Grid.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
      Grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
    }

    /// <summary>
    /// Data rows use the grid's font family at 8.25 pt in black, and their height follows LinesCnt;
    /// for example, 3 lines gives 40 px.
    /// </summary>
    private void FillDataRow(LordalinDataSet.RowData item)
    {
      int index = Grid.Rows.Add();
      DataGridViewRow r = Grid.Rows[index];

      DataGridViewCellStyle cs = new DataGridViewCellStyle();
      const float size = 8.25f;

      cs.Font = new System.Drawing.Font(Grid.Font.FontFamily.Name, size);
      cs.ForeColor = System.Drawing.Color.Black;

      r.DefaultCellStyle = cs;
      r.Height = GetRowHeight(item.LinesCnt);

      SetRowCells(r, item);
    }

    /// <summary>
    /// A group row is built from plain text-box cells for every column, so its progress and label
    /// columns hold no bar or label.
    /// </summary>
    private void FillCarRow(LordalinDataSet.RowData item)
    {
      DataGridViewRow row = new DataGridViewRow();
      foreach (DataGridViewColumn c in Grid.Columns)
      {
        row.Cells.Add(new DataGridViewTextBoxCell());
      }
      int index = Grid.Rows.Add(row);

      DataGridViewRow r = Grid.Rows[index];

      DataGridViewCellStyle cs = new DataGridViewCellStyle();
      const float size = 8.25f;

      cs.Font = new System.Drawing.Font(Grid.Font.FontFamily.Name, size);
      cs.BackColor = AGS.Const.InfoRowReportTableColor;

      r.DefaultCellStyle = cs;
      r.Height = GetRowHeight(item.LinesCnt);

      SetRowCells(r, item);
      r.Cells[0].Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
    }

    /// <summary>
    /// Sum rows use a bold copy of the grid font and a fixed 20 px height whatever LinesCnt holds.
    /// </summary>
    private void FillSumRow(LordalinDataSet.RowData item)
    {
      int index = Grid.Rows.Add();
      DataGridViewRow r = Grid.Rows[index];

      DataGridViewCellStyle cs = new DataGridViewCellStyle();

      cs.BackColor = AGS.Const.SumRowReportTableColor;
      cs.Font = new System.Drawing.Font(Grid.Font, FontStyle.Bold);

      r.DefaultCellStyle = cs;
      r.Height = 20;

      SetRowCells(r, item);
    }

    /// <summary>
    /// No height is set and SetRowCells is not called, so the row keeps the default height and
    /// cells 1 to 15 stay empty.
    /// </summary>
    private void FillInfoRow(LordalinDataSet.RowData item)
    {
      int index = Grid.Rows.Add();
      DataGridViewRow r = Grid.Rows[index];
      DataGridViewCellStyle cs = new DataGridViewCellStyle();

      cs.BackColor = AGS.Const.InfoRowReportTableColor;
      cs.Font = new System.Drawing.Font(Grid.Font.FontFamily.Name, 7, FontStyle.Bold);
      r.DefaultCellStyle = cs;

      // An info row fills only its first cell and keeps the whole RowData in Tag so later lookups
      // can find it.
      var val = new DataGridViewCellStyle();
      val.Alignment = DataGridViewContentAlignment.MiddleLeft;
      val.Format = "F2";
      val.SelectionBackColor = Color.Red;
      r.Cells[0].Style = val;
      r.Cells[0].Value = item.RowName;
      r.Tag = item;
    }

    /// <summary>
    /// The row gets no values and no style; only its Tag lets Grid_CellPainting recognise it and
    /// paint it as a separator.
    /// </summary>
    private void FillEmptyRow(LordalinDataSet.RowData item)
    {
      DataGridViewRow row = new DataGridViewRow();
      foreach (DataGridViewColumn c in Grid.Columns)
      {
        row.Cells.Add(new DataGridViewTextBoxCell());
      }
      int index = Grid.Rows.Add(row);

      Grid.Rows[index].Tag = item;
    }

    /// <summary>
    /// Shared by data, group and sum rows, so all three get the same cell layout and the same Tag.
    /// </summary>
    private void SetRowCells(DataGridViewRow r, LordalinDataSet.RowData item)
    {
      // Cell indices 0 to 13 are positional and must match the column order in
      // InitializeComponent. The last two cells are looked up by name.
      r.Cells[0].Value = item.RowName;
      // Rows without a date, such as group or sum rows, leave the month, week, date and day cells
      // empty.
      if (item.Date.HasValue)
      {
        System.DateTime d = item.Date.Value;
        // Gives the full month name in the current culture.
        r.Cells[1].Value = d.ToString("MMMM");
        r.Cells[2].Value = string.Format("Tydz. {0}", DateUtilities.GetWeekNumber(d));
        // The column's "d" Format applies only to DateTime values, so this preformatted string is
        // shown as it is.
        r.Cells[3].Value = d.ToString("yyyy-MM-dd");
        r.Cells[4].Value = DateTimeTools.ShortName(d.DayOfWeek);
      }

      r.Cells[5].Value = DateTimeTools.TimeSpanFormat(item.Start);
      r.Cells[6].Value = DateTimeTools.TimeSpanFormat(item.Stop);
      r.Cells[7].Value = DateTimeTools.TimeSpanFormat(item.OperationTime);
      r.Cells[8].Value = DateTimeTools.TimeSpanFormat(item.EngineTime);
      r.Cells[9].Value = DateTimeTools.TimeSpanFormat(item.StopTime);
      r.Cells[10].Value = DateTimeTools.TimeSpanFormat(item.EffectiveEngineTime);
      r.Cells[11].Value = DateTimeTools.TimeSpanFormat(item.IdleTime);

      // A null WorkEffective or DayStopTimePercent leaves the cell empty instead of showing zero.
      if (item.WorkEffective.HasValue)
        r.Cells[12].Value = item.WorkEffective.Value.ToString("F2") + "%";

      r.Cells[13].Value = DateTimeTools.TimeSpanFormat(item.DayStopTime);

      if (item.DayStopTimePercent.HasValue)
        r.Cells["ColDayStopTimePercent"].Value = (int)Math.Round(item.DayStopTimePercent.Value * 100);

      r.Cells["ColLocalization"].Value = item.FirstTimeEnginStartLocationHtml;
      // This Tag is what sorting, painting and the menu handlers read back.
      r.Tag = item;
    }

    /// <summary>
    /// Height grows by 10 px for each text line, from 20 for one line up to 60. Six lines stay at
    /// 60, and zero or more than six lines fall back to 20.
    /// </summary>
    private int GetRowHeight(int linesCnt)
    {
      switch (linesCnt)
      {
        case 1: return 20;
        case 2: return 30;
        case 3: return 40;
        case 4: return 50;
        case 5: return 60;
        case 6: return 60;
        default: return 20;
      }
    }

    /// <summary>
    /// Runs before each progress cell paints; the row is looked up by e.RowIndex and its Tag.
    /// </summary>
    private void ProgressCol_BeforeCellPaint(object sender, DevComponents.DotNetBar.Controls.BeforeCellPaintEventArgs e)
    {
      DevComponents.DotNetBar.Controls.DataGridViewProgressBarXColumn col = sender as DevComponents.DotNetBar.Controls.DataGridViewProgressBarXColumn;
      if (col == null) return;

      LordalinDataSet.RowData item = Grid.Rows[e.RowIndex].Tag as LordalinDataSet.RowData;
      if (item != null)
      {
        if (item.DayStopTimePercent.HasValue)
        {
          // Text is a column-level property, so it is set again from the row's own value just
          // before each cell paints.
          col.Text = item.DayStopTimePercent.Value.ToString("F2") + "%";
          col.ColorTable = DevComponents.DotNetBar.eProgressBarItemColor.Normal;
        }
        else
        {
          // Clearing the column text keeps a percentage left from a previously painted row from
          // appearing on a row that has none.
          col.Text = null;
        }
      }
    }

    /// <summary>
    /// Header clicks replace the grid's own sorting with RowComparerLordalinTable over whole rows.
    /// </summary>
    private void Grid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
    {
      Grid.AllowUserToAddRows = true;

      DataGridViewColumn newColumn = Grid.Columns[e.ColumnIndex];
      // A column with no glyph (None) or Descending switches to Ascending, so the first click on a
      // column always sorts ascending.
      newColumn.HeaderCell.SortGlyphDirection = newColumn.HeaderCell.SortGlyphDirection == SortOrder.Ascending ?
                                                SortOrder.Descending : SortOrder.Ascending;

      // Only the clicked column keeps a sort glyph.
      foreach (DataGridViewColumn col in Grid.Columns)
      {
        if (!col.Name.Equals(newColumn.Name))
          col.HeaderCell.SortGlyphDirection = SortOrder.None;
      }

      // Grid.Sort with an IComparer passes DataGridViewRow objects to the comparer, and it
      // reorders group, sum, empty and info rows together with data rows according to their
      // RowData.
      Grid.Sort(new RowComparerLordalinTable(newColumn.HeaderCell.SortGlyphDirection, newColumn.Index));

      Grid.AllowUserToAddRows = false;
    }

    /// <summary>
    /// Adapts the typed RowData comparer to the non-generic IComparer that DataGridView.Sort takes.
    /// </summary>
    public class RowComparerLordalinTable : System.Collections.IComparer
    {
      System.Collections.Generic.IComparer<LordalinDataSet.RowData> mCmpr;

      public RowComparerLordalinTable(SortOrder sortOrder, int col)
      {
        // The column index is mapped to ECol once, so an index outside 0 to 15 throws here, before
        // any rows are compared.
        this.mCmpr = new LordalinDataSet.ReportData.RowComparer(GetCol(col), sortOrder);
      }

      public int Compare(object x, object y)
      {
        DataGridViewRow cx = x as DataGridViewRow;
        DataGridViewRow cy = y as DataGridViewRow;

        // Rows that are not DataGridViewRow objects, or whose Tag is not RowData, sort after all
        // tagged rows in both directions.
        if (cx == null)
        {
          return cy == null ? 0 : 1;
        }

        if (cy == null)
        {
          return -1;
        }

        LordalinDataSet.RowData rx = cx.Tag as LordalinDataSet.RowData;
        LordalinDataSet.RowData ry = cy.Tag as LordalinDataSet.RowData;

        if (rx == null)
        {
          return ry == null ? 0 : 1;
        }

        if (ry == null)
        {
          return -1;
        }

        // The RowComparer result is negated, so the grid order is the reverse of what RowComparer
        // gives for the chosen sortOrder.
        return mCmpr.Compare(rx, ry) * -1;
      }

      /// <summary>
      /// The index-to-ECol mapping follows the column order passed to Columns.AddRange. Reordering
      /// or inserting columns requires updating this switch, and any index above 15 throws.
      /// </summary>
      LordalinDataSet.RowData.ECol GetCol(int indx)
      {
        switch (indx)
        {
          case 0: return LordalinDataSet.RowData.ECol.RowName;
          case 1: return LordalinDataSet.RowData.ECol.Month;
          case 2: return LordalinDataSet.RowData.ECol.Week;
          case 3: return LordalinDataSet.RowData.ECol.Date;
          case 4: return LordalinDataSet.RowData.ECol.Day;
          case 5: return LordalinDataSet.RowData.ECol.Start;
          case 6: return LordalinDataSet.RowData.ECol.Stop;
          case 7: return LordalinDataSet.RowData.ECol.OperatorTime;
          case 8: return LordalinDataSet.RowData.ECol.EngineTime;
          case 9: return LordalinDataSet.RowData.ECol.StopTime;
          case 10: return LordalinDataSet.RowData.ECol.EffectiveTime;
          case 11: return LordalinDataSet.RowData.ECol.IdleTime;
          case 12: return LordalinDataSet.RowData.ECol.WorkEffective;
          case 13: return LordalinDataSet.RowData.ECol.DayStopTime;
          case 14: return LordalinDataSet.RowData.ECol.DayStopTimePercent;
          case 15: return LordalinDataSet.RowData.ECol.Location;
          default: throw new ArgumentOutOfRangeException("Unknown enum");
        }
      }
    }

    /// <summary>
    /// Binds a menu item to the form registered under the report symbol; the same symbol later
    /// picks the parameter builder in GetParams.
    /// </summary>
    private void SetItemMenu(ToolStripItem item, string report, bool isDefault)
    {
      var frmInfo = AGS.GetFormByName(report);
      // If the form is not found, the item keeps its designer text and gets no Click handler or
      // Tag, so it does nothing.
      if (frmInfo == null)
        return;

      // The designer texts "Raport 1" and "Raport 2" are replaced by the form's own menu name and
      // image.
      item.Text = frmInfo.MenuItemName;
      item.Image = frmInfo.Image;
      item.Tag = frmInfo;
      item.Click += MenuItem_Click;
      if (isDefault)
      {
        // The default report, the one double-click opens, is shown in bold.
        item.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      }
      else
      {
        item.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      }
    }

    private void MenuItem_Click(object sender, EventArgs e)
    {
      // Nothing happens when no row is selected, when the selected row is not a Data row, or when
      // the clicked item has no FormInfo in Tag.
      LordalinDataSet.RowData row = null;
      if (Grid.SelectedRows.Count > 0)
      {
        row = Grid.SelectedRows[0].Tag as LordalinDataSet.RowData;
        // Only Data rows open a report. GetParams reads row.Date.Value and row.Group, which are
        // taken to be set on data rows.
        if ((row != null) && (row.RowType == ERowType.Data))
        {
          // Weź informację o bieżącym plugin-ie
          FormInfo finfo = ((ToolStripItem)sender).Tag as FormInfo;
          // When access is granted, ParentReportForm.FormMessage sends an OpenForm message from
          // this report's form id to the target form id, carrying the parameters GetParams builds;
          // ParentForm must implement IFormPlugin for that cast.
          if (finfo != null)
          {
            // Access is checked per target form at click time, not when the menu is built.
            if (!AGS.Glob.User.HasAccessToForm(finfo))
            {
              TorlafenMessageBox.Show(LC.Localizer["Common.NoPrivilages"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
              return;
            }

            // send message
            ParentReportForm.FormMessage(ParentReportForm, new FormMessageArgs(0, EFormMessageType.OpenForm, ((IFormPlugin)ParentForm).Info.IdForm, finfo.IdForm, GetParams(finfo.UniqName, row)));
          }
        }
      }
    }

    /// <summary>
    /// Dispatches on finfo.UniqName, which matches the symbols SetItemMenu used to look up the
    /// forms.
    /// </summary>
    private IReportParameters GetParams(string symbol, LordalinDataSet.RowData row)
    {
      switch (symbol)
      {
        case "RSLOT_PO": return GetParamsRSLOT_PO(row);
        case "ASP_PO": return GetParamsASP_PO(row);
        // An unknown report symbol yields null parameters for the opened form.
        default: return null;
      }
    }

    private RslotPoParamsObj GetParamsRSLOT_PO(LordalinDataSet.RowData row)
    {
      RslotPoParamsObj par = new RslotPoParamsObj();

      // The range covers the row's local calendar day, from midnight to the next midnight,
      // converted to UTC. For example, at UTC+1 a row dated 5 March gives 4 March 23:00 to 5 March
      // 23:00 UTC.
      par.DateStart = row.Date.Value.Date.ToUniversalTime();
      par.DateStop = row.Date.Value.Date.AddDays(1).ToUniversalTime();
      // The machine id and name come from the row's Group, not from the report parameters.
      par.MOID = row.Group.IdMo;
      par.VehicleName = row.Group.MoName;
      // Len falls back to 0 when the configuration entry is missing.
      par.Len = AGS.Config.GetValue("/Reports/RSLOT_PO/RouteLen", 0);

      return par;
    }

    /// <summary>
    /// Uses the same local-day-to-UTC range as GetParamsRSLOT_PO, but also passes the machine's
    /// extended parameter list.
    /// </summary>
    private AspPoParamsObj GetParamsASP_PO(LordalinDataSet.RowData row)
    {
      AspPoParamsObj par = new AspPoParamsObj();

      par.DateStart = row.Date.Value.Date.ToUniversalTime();
      par.DateStop = row.Date.Value.Date.AddDays(1).ToUniversalTime();
      par.ParamList = GetParamsExt(row.Group.IdMo);
      // A zero count is set before InitializeParamsLst builds the list from ParamList.
      par.ParamsValuesCnt = 0;
      par.MOID = row.Group.IdMo;
      par.VehicleName = row.Group.MoName;
      par.InitializeParamsLst();

      return par;
    }

    /// <summary>
    /// Lista parametrów rozszerzonych
    /// </summary>
    /// <returns></returns>
    private List<ParameterObjExt> GetParamsExt(int idMo)
    {
      // Builds one ParameterObjExt for each matching entry of the parameters cache, in cache
      // order.
      List<ParameterObjExt> paramsExt = new List<ParameterObjExt>();

      // If the cache is missing, an empty list is returned and the report opens with no
      // parameters.
      ParametersCache parCache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.Params) as ParametersCache;
      if (parCache == null)
        return paramsExt;

      foreach (ParameterObj item in parCache.Items)
      {
        // Archived parameters and those of other machines are skipped. Only the four listed types
        // are passed on.
        if (item.IsArchived || item.IdMObject != idMo)
          continue;

        switch (item.ParamType)
        {
          case ParamTypes.FInt:
          case ParamTypes.CStr:
          case ParamTypes.FFlt:
          case ParamTypes.CLst:
            // For example, a machine with two FInt parameters, one archived CStr parameter and one
            // parameter of another type yields a list of two.
            paramsExt.Add(new ParameterObjExt(item));
            break;
        }
      }

      return paramsExt;
    }

    /// <summary>
    /// MIReport1 is passed as the sender, so its Tag decides the target; if SetItemMenu found no
    /// RSLOT_PO form, that Tag is null and double-click does nothing.
    /// </summary>
    private void Grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
    {
      if (e.RowIndex >= 0)
      {
        // Double-click runs the first menu item (RSLOT_PO) for the selected row. Clicks on the
        // header row (index -1) are ignored.
        MenuItem_Click(MIReport1, null);
      }
    }

    /// <summary>
    /// Rows are painted by RowType, read from the RowData in Tag; rows without RowData keep the
    /// default painting.
    /// </summary>
    private void Grid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
    {
      // Header cells and indices outside the row range are ignored.
      if ((e.RowIndex < 0) || (e.RowIndex >= Grid.Rows.Count))
        return;

      LordalinDataSet.RowData item = Grid.Rows[e.RowIndex].Tag as LordalinDataSet.RowData;
      if (item == null)
        return;

      switch (item.RowType)
      {
        // Data and sum rows keep the grid's default painting.
        case ERowType.Data:
        case ERowType.Summary:
          return;
        case ERowType.Group:
          // With false for the selection flag the selection colour is not painted, so a selected
          // group row keeps its own background.
          e.PaintBackground(e.CellBounds, false);

          // Group rows paint only the background in the percent and location columns, so those
          // cells appear blank.
          if ((e.ColumnIndex != ColDayStopTimePercent.Index) && (e.ColumnIndex != ColLocalization.Index))
          {
            e.PaintContent(e.CellBounds);
          }
          e.Handled = true;
          break;
        case ERowType.Empty:
          // Empty rows drop their right and bottom borders and paint only the background, which
          // shows them as an empty separator band.
          e.AdvancedBorderStyle.Right = DataGridViewAdvancedCellBorderStyle.None;
          e.AdvancedBorderStyle.Bottom = DataGridViewAdvancedCellBorderStyle.None;

          e.PaintBackground(e.CellBounds, false);
          e.Handled = true;
          break;
        case ERowType.Info:
          e.AdvancedBorderStyle.Right = DataGridViewAdvancedCellBorderStyle.None;
          // Info rows only lose their right border and keep the default painting because Handled
          // stays false, so their first-cell text can read across the row.
          break;
      }
    }
  }
}
