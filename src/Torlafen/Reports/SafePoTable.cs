/*
 * Shows a per-vehicle safety rating report in a grid that the user can read, sort, export and
 * drill into. The designer code builds a 14-column grid with its column headers hidden, a header
 * control and a context menu, and InitContent adds an off-screen export grid with matching
 * columns. SetContent takes the parameters and report data, and ShowResult then adds one styled
 * grid row per SafePoItemRow, chosen by its RowType, before the rows are copied to the export
 * grid. Every grid row keeps its SafePoItemRow in Tag, and menu actions, double-click, border and
 * title painting, and sorting all read it back from there. Clicking a Header2 row sorts the grid,
 * the export copy and the report's MainList together, and a day row can open a linked report for
 * that day and vehicle.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Torlafen.Reports;
using Torlafen.Kernel;
using Torlafen.Plugins;
using Torlafen.LangTools;
using Torlafen.CommonComp;

namespace Torlafen.Reports
{
    /// <summary>
    /// Report content for the base report framework. The parameterless constructor leaves the
    /// header fully visible, while the constructor taking a parent report form passes
    /// ContentType.Table to the base and also hides the header and its label name.
    /// </summary>
    public class SafePoTable : ReportContent, ILocalizable, IFormInitialize
    {
        /// <summary>
        /// Owns contextMenuStrip1, which is created with this container and is therefore disposed
        /// through it in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Set by SetContent from the report parameters and exposed through Params. The header
        /// dates are read from it.
        /// </summary>
        private SafePoParamsObj mParams;
        /// <summary>
        /// Header control docked at the top of the content. It is handed to the base Header
        /// property in both constructors and again in InitContent.
        /// </summary>
        private RepHeader SafePoHead;
        /// <summary>
        /// Visible grid. Cell positions 0 to 13 are hard-coded in every Fill method, in
        /// Grid_CellPainting and in Grid_Paint, so they must match the column order given to
        /// Grid.Columns.AddRange.
        /// </summary>
        private DevComponents.DotNetBar.Controls.DataGridViewX Grid;

        /// <summary>
        /// Used when the content is created without a parent report form. The base default
        /// constructor runs and the header stays visible.
        /// </summary>
        public SafePoTable()
        {
            InitializeComponent();
            // SafePoHead exists only after InitializeComponent, so Header is assigned afterwards.
            Header = SafePoHead;
            // Localize runs last because it overwrites the MainDescName set in
            // InitializeComponent.
            Localize();
        }

        /// <summary>
        /// Used when a parent report form hosts this content as a table.
        /// </summary>
        public SafePoTable(FBaseDockReport parent)
            : base(parent, ContentType.Table)
        {
            InitializeComponent();
            Header = SafePoHead;
            // Both header calls act on the control created by InitializeComponent, so they have to
            // come after it.
            SafePoHead.ShowLabelName(false);
            SafePoHead.HideHeader();
            Localize();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Standard dispose pattern: the component container is released only on an explicit
            // Dispose, not when called with disposing false.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base class releases its own resources in both cases.
            base.Dispose(disposing);
        }

        #region Declarations
        /// <summary>
        /// Export copy of the grid. It is created at the end of InitializeComponent, is never added
        /// to Controls, gets its columns in InitContent and becomes the base GridTable there.
        /// </summary>
        private DevComponents.DotNetBar.Controls.DataGridViewX GridCSV;
        /// <summary>
        /// Attached to Grid as its context menu. Its Opening handler enables or disables MIRep1 for
        /// the current selection.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        /// <summary>
        /// Report data supplied by the caller through ReportData. SetContent reads MainList from
        /// it, and a header click re-sorts that list and rebuilds the print table, so it must be
        /// set before either happens.
        /// </summary>
        private SafePoDataSet mReportData;
        public SafePoDataSet ReportData
        {
            get { return mReportData; }
            set { mReportData = value; }
        }
        /// <summary>
        /// Same field that SetContent overwrites with the cast report parameters.
        /// </summary>
        public SafePoParamsObj Params
        {
            get { return mParams; }
            set { mParams = value; }
        }

        #endregion Declarations

        /// <summary>
        /// MIRep1 is the item wired to a linked report in InitContent. MIRep2 and MIRep3 are hidden
        /// in InitializeComponent and never pass through SetItemMenu, so their Tag stays null.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem MIRep1;
        private System.Windows.Forms.ToolStripMenuItem MIRep2;
        private System.Windows.Forms.ToolStripMenuItem MIRep3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn7;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn8;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn9;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn10;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn11;
        /// <summary>
        /// Grid column order fixed in InitializeComponent: 0 vehicle name, 1 minimum rating, 2
        /// rating progress bar, 3 to 7 route statistics, then three rating/count pairs at 8+9,
        /// 10+11 and 12+13.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnCars;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColMinRating;
        /// <summary>
        /// Progress-bar column. Its cells are progress cells whose caption and value are set by the
        /// Fill methods, and InitContent hooks its BeforeCellPaint to choose the bar colour.
        /// </summary>
        private DevComponents.DotNetBar.Controls.DataGridViewProgressBarXColumn ColProgressRating;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColRoutesLen;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColRoutesCount;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColAvgSpeed;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColAvgRouteLen;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColMaxSpeed;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColTurnsRating;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColTurnsCnt;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColBrakingRating;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColBrakingCnt;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColSpeedLimitRaiting;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColSpeedLimitCnt;
        
        /// <summary>
        /// Builds the controls, styles and event wiring. The grid's column header bar is hidden
        /// (ColumnHeadersVisible = false), so the titles shown to the user come from Header1,
        /// Header2 and MoHeader rows that ShowResult adds. The menu item texts set here are
        /// placeholders that SetItemMenu replaces when the linked form is found.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle31 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle32 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle39 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle25 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle27 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle28 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle29 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle30 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle40 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle41 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle42 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle43 = new System.Windows.Forms.DataGridViewCellStyle();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MIRep1 = new System.Windows.Forms.ToolStripMenuItem();
            this.MIRep2 = new System.Windows.Forms.ToolStripMenuItem();
            this.MIRep3 = new System.Windows.Forms.ToolStripMenuItem();
            this.Grid = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.ColumnCars = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColMinRating = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColProgressRating = new DevComponents.DotNetBar.Controls.DataGridViewProgressBarXColumn();
            this.ColRoutesLen = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColRoutesCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColAvgSpeed = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColAvgRouteLen = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColMaxSpeed = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColTurnsRating = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColTurnsCnt = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColBrakingRating = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColBrakingCnt = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColSpeedLimitRaiting = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColSpeedLimitCnt = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SafePoHead = new Torlafen.Reports.RepHeader();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn8 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn9 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn10 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn11 = new System.Windows.Forms.DataGridViewTextBoxColumn();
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
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // MIRep1
            // 
            this.MIRep1.Name = "MIRep1";
            this.MIRep1.Size = new System.Drawing.Size(152, 22);
            this.MIRep1.Text = "Rep1";
            // 
            // MIRep2
            // 
            this.MIRep2.Name = "MIRep2";
            this.MIRep2.Size = new System.Drawing.Size(152, 22);
            this.MIRep2.Text = "Rep2";
            this.MIRep2.Visible = false;
            // 
            // MIRep3
            // 
            this.MIRep3.Name = "MIRep3";
            this.MIRep3.Size = new System.Drawing.Size(152, 22);
            this.MIRep3.Text = "Rep3";
            this.MIRep3.Visible = false;
            // 
            // Grid
            // 
            this.Grid.AllowUserToAddRows = false;
            this.Grid.AllowUserToDeleteRows = false;
            this.Grid.AllowUserToResizeColumns = false;
            this.Grid.AllowUserToResizeRows = false;
            this.Grid.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle7.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle7.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.Color.Green;
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.Grid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle7;
            this.Grid.ColumnHeadersHeight = 60;
            this.Grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.Grid.ColumnHeadersVisible = false;
            this.Grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnCars,
            this.ColMinRating,
            this.ColProgressRating,
            this.ColRoutesLen,
            this.ColRoutesCount,
            this.ColAvgSpeed,
            this.ColAvgRouteLen,
            this.ColMaxSpeed,
            this.ColTurnsRating,
            this.ColTurnsCnt,
            this.ColBrakingRating,
            this.ColBrakingCnt,
            this.ColSpeedLimitRaiting,
            this.ColSpeedLimitCnt});
            this.Grid.ContextMenuStrip = this.contextMenuStrip1;
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle11.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle11.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle11.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle11.SelectionBackColor = System.Drawing.Color.Green;
            dataGridViewCellStyle11.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle11.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.Grid.DefaultCellStyle = dataGridViewCellStyle11;
            this.Grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Grid.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(198)))), ((int)(((byte)(218)))), ((int)(((byte)(234)))));
            this.Grid.HighlightSelectedColumnHeaders = false;
            this.Grid.Location = new System.Drawing.Point(0, 26);
            this.Grid.MultiSelect = false;
            this.Grid.Name = "Grid";
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle12.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle12.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle12.SelectionBackColor = System.Drawing.Color.Green;
            dataGridViewCellStyle12.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle12.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.Grid.RowHeadersDefaultCellStyle = dataGridViewCellStyle12;
            this.Grid.RowHeadersVisible = false;
            dataGridViewCellStyle13.SelectionBackColor = System.Drawing.Color.Green;
            this.Grid.RowsDefaultCellStyle = dataGridViewCellStyle13;
            this.Grid.RowTemplate.Height = 36;
            this.Grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.Grid.ShowCellToolTips = false;
            this.Grid.ShowEditingIcon = false;
            this.Grid.ShowRowErrors = false;
            this.Grid.Size = new System.Drawing.Size(1301, 288);
            this.Grid.TabIndex = 6;
            this.Grid.Scroll += new System.Windows.Forms.ScrollEventHandler(this.Grid_Scroll);
            this.Grid.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.Grid_CellMouseClick);
            this.Grid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.Grid_CellDoubleClick);
            this.Grid.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.Grid_ColumnHeaderMouseClick);
            this.Grid.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.Grid_RowPostPaint);
            this.Grid.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Grid_MouseUp);
            this.Grid.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.Grid_CellPainting);
            this.Grid.Paint += new System.Windows.Forms.PaintEventHandler(this.Grid_Paint);
            // 
            // ColumnCars
            // 
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.ColumnCars.DefaultCellStyle = dataGridViewCellStyle14;
            this.ColumnCars.Frozen = true;
            this.ColumnCars.HeaderText = "Pojazdy";
            this.ColumnCars.Name = "ColumnCars";
            this.ColumnCars.ReadOnly = true;
            this.ColumnCars.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColumnCars.Width = 150;
            // 
            // ColMinRating
            // 
            dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ColMinRating.DefaultCellStyle = dataGridViewCellStyle15;
            this.ColMinRating.HeaderText = "Minimalna ocena";
            this.ColMinRating.Name = "ColMinRating";
            this.ColMinRating.ReadOnly = true;
            this.ColMinRating.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColMinRating.Width = 80;
            // 
            // ColProgressRating
            // 
            dataGridViewCellStyle16.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ColProgressRating.DefaultCellStyle = dataGridViewCellStyle16;
            this.ColProgressRating.HeaderText = "OCENA [pkt]";
            this.ColProgressRating.Name = "ColProgressRating";
            this.ColProgressRating.ReadOnly = true;
            this.ColProgressRating.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ColProgressRating.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.ColProgressRating.Text = null;
            this.ColProgressRating.Width = 150;
            // 
            // ColRoutesLen
            // 
            dataGridViewCellStyle17.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ColRoutesLen.DefaultCellStyle = dataGridViewCellStyle17;
            this.ColRoutesLen.HeaderText = "Długość tras [km]";
            this.ColRoutesLen.Name = "ColRoutesLen";
            this.ColRoutesLen.ReadOnly = true;
            this.ColRoutesLen.Width = 70;
            // 
            // ColRoutesCount
            // 
            dataGridViewCellStyle18.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ColRoutesCount.DefaultCellStyle = dataGridViewCellStyle18;
            this.ColRoutesCount.HeaderText = "Ilość tras";
            this.ColRoutesCount.Name = "ColRoutesCount";
            this.ColRoutesCount.ReadOnly = true;
            this.ColRoutesCount.Width = 70;
            // 
            // ColAvgSpeed
            // 
            dataGridViewCellStyle19.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ColAvgSpeed.DefaultCellStyle = dataGridViewCellStyle19;
            this.ColAvgSpeed.HeaderText = "Średnia prędkość";
            this.ColAvgSpeed.Name = "ColAvgSpeed";
            this.ColAvgSpeed.ReadOnly = true;
            this.ColAvgSpeed.Width = 70;
            // 
            // ColAvgRouteLen
            // 
            dataGridViewCellStyle20.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ColAvgRouteLen.DefaultCellStyle = dataGridViewCellStyle20;
            this.ColAvgRouteLen.HeaderText = "Średnia długość trasy";
            this.ColAvgRouteLen.Name = "ColAvgRouteLen";
            this.ColAvgRouteLen.ReadOnly = true;
            // 
            // ColMaxSpeed
            // 
            dataGridViewCellStyle21.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ColMaxSpeed.DefaultCellStyle = dataGridViewCellStyle21;
            this.ColMaxSpeed.HeaderText = "Maksymalna prędkość";
            this.ColMaxSpeed.Name = "ColMaxSpeed";
            this.ColMaxSpeed.ReadOnly = true;
            // 
            // ColTurnsRating
            // 
            dataGridViewCellStyle22.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ColTurnsRating.DefaultCellStyle = dataGridViewCellStyle22;
            this.ColTurnsRating.HeaderText = "Z ocena";
            this.ColTurnsRating.Name = "ColTurnsRating";
            this.ColTurnsRating.ReadOnly = true;
            this.ColTurnsRating.Width = 70;
            // 
            // ColTurnsCnt
            // 
            dataGridViewCellStyle31.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ColTurnsCnt.DefaultCellStyle = dataGridViewCellStyle31;
            this.ColTurnsCnt.HeaderText = "Z ilość";
            this.ColTurnsCnt.Name = "ColTurnsCnt";
            this.ColTurnsCnt.ReadOnly = true;
            this.ColTurnsCnt.Width = 70;
            // 
            // ColBrakingRating
            // 
            dataGridViewCellStyle32.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ColBrakingRating.DefaultCellStyle = dataGridViewCellStyle32;
            this.ColBrakingRating.HeaderText = "H ocena";
            this.ColBrakingRating.Name = "ColBrakingRating";
            this.ColBrakingRating.ReadOnly = true;
            this.ColBrakingRating.Width = 70;
            // 
            // ColBrakingCnt
            // 
            this.ColBrakingCnt.HeaderText = "H ilość";
            this.ColBrakingCnt.Name = "ColBrakingCnt";
            this.ColBrakingCnt.ReadOnly = true;
            this.ColBrakingCnt.Width = 70;
            // 
            // ColSpeedLimitRaiting
            // 
            this.ColSpeedLimitRaiting.HeaderText = "PP ocena";
            this.ColSpeedLimitRaiting.Name = "ColSpeedLimitRaiting";
            this.ColSpeedLimitRaiting.ReadOnly = true;
            this.ColSpeedLimitRaiting.Width = 70;
            // 
            // ColSpeedLimitCnt
            // 
            this.ColSpeedLimitCnt.HeaderText = "PP ilość";
            this.ColSpeedLimitCnt.Name = "ColSpeedLimitCnt";
            this.ColSpeedLimitCnt.ReadOnly = true;
            this.ColSpeedLimitCnt.Width = 70;
            // 
            // SafePoHead
            // 
            this.SafePoHead.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.SafePoHead.BackColor = System.Drawing.Color.White;
            this.SafePoHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.SafePoHead.Location = new System.Drawing.Point(0, 0);
            this.SafePoHead.MainDescName = "Jednostka";
            this.SafePoHead.MinimumSize = new System.Drawing.Size(596, 25);
            this.SafePoHead.Name = "SafePoHead";
            this.SafePoHead.Size = new System.Drawing.Size(1301, 26);
            this.SafePoHead.TabIndex = 5;
            // 
            // dataGridViewTextBoxColumn1
            // 
            dataGridViewCellStyle39.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle39;
            this.dataGridViewTextBoxColumn1.Frozen = true;
            this.dataGridViewTextBoxColumn1.HeaderText = "Pojazd";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.dataGridViewTextBoxColumn1.Width = 80;
            // 
            // dataGridViewTextBoxColumn2
            // 
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.dataGridViewTextBoxColumn2.DefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridViewTextBoxColumn2.HeaderText = "Odległość między tankowaniami LPG [km]";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.dataGridViewTextBoxColumn2.Width = 80;
            // 
            // dataGridViewTextBoxColumn3
            // 
            dataGridViewCellStyle25.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.dataGridViewTextBoxColumn3.DefaultCellStyle = dataGridViewCellStyle25;
            this.dataGridViewTextBoxColumn3.HeaderText = "Tankowania LPG karty flotowe [l]";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.Width = 80;
            // 
            // dataGridViewTextBoxColumn4
            // 
            dataGridViewCellStyle27.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.dataGridViewTextBoxColumn4.DefaultCellStyle = dataGridViewCellStyle27;
            this.dataGridViewTextBoxColumn4.HeaderText = "Średnie zużycie LPG karty flotowe [l/100km]";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            this.dataGridViewTextBoxColumn4.Width = 80;
            // 
            // dataGridViewTextBoxColumn5
            // 
            dataGridViewCellStyle28.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.dataGridViewTextBoxColumn5.DefaultCellStyle = dataGridViewCellStyle28;
            this.dataGridViewTextBoxColumn5.HeaderText = "Zużyte paliwo PB z wtryskiwaczy [l]";
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.ReadOnly = true;
            this.dataGridViewTextBoxColumn5.Width = 80;
            // 
            // dataGridViewTextBoxColumn6
            // 
            dataGridViewCellStyle29.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.dataGridViewTextBoxColumn6.DefaultCellStyle = dataGridViewCellStyle29;
            this.dataGridViewTextBoxColumn6.HeaderText = "Średnie zużycie benzyny PB [l/100km]";
            this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
            this.dataGridViewTextBoxColumn6.ReadOnly = true;
            this.dataGridViewTextBoxColumn6.Width = 80;
            // 
            // dataGridViewTextBoxColumn7
            // 
            dataGridViewCellStyle30.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.dataGridViewTextBoxColumn7.DefaultCellStyle = dataGridViewCellStyle30;
            this.dataGridViewTextBoxColumn7.HeaderText = "Tankowania karty flotowe PB [l]";
            this.dataGridViewTextBoxColumn7.Name = "dataGridViewTextBoxColumn7";
            this.dataGridViewTextBoxColumn7.ReadOnly = true;
            this.dataGridViewTextBoxColumn7.Width = 80;
            // 
            // dataGridViewTextBoxColumn8
            // 
            dataGridViewCellStyle40.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.dataGridViewTextBoxColumn8.DefaultCellStyle = dataGridViewCellStyle40;
            this.dataGridViewTextBoxColumn8.HeaderText = "Średnie zużycie gazo-benzyny [l/100km]";
            this.dataGridViewTextBoxColumn8.Name = "dataGridViewTextBoxColumn8";
            this.dataGridViewTextBoxColumn8.ReadOnly = true;
            this.dataGridViewTextBoxColumn8.Width = 80;
            // 
            // dataGridViewTextBoxColumn9
            // 
            dataGridViewCellStyle41.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.dataGridViewTextBoxColumn9.DefaultCellStyle = dataGridViewCellStyle41;
            this.dataGridViewTextBoxColumn9.HeaderText = "Koszty zakupu PB [zł]";
            this.dataGridViewTextBoxColumn9.Name = "dataGridViewTextBoxColumn9";
            this.dataGridViewTextBoxColumn9.ReadOnly = true;
            this.dataGridViewTextBoxColumn9.Width = 80;
            // 
            // dataGridViewTextBoxColumn10
            // 
            dataGridViewCellStyle42.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.dataGridViewTextBoxColumn10.DefaultCellStyle = dataGridViewCellStyle42;
            this.dataGridViewTextBoxColumn10.HeaderText = "Koszty zakupu LPG [zł]";
            this.dataGridViewTextBoxColumn10.Name = "dataGridViewTextBoxColumn10";
            this.dataGridViewTextBoxColumn10.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn11
            // 
            dataGridViewCellStyle43.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.dataGridViewTextBoxColumn11.DefaultCellStyle = dataGridViewCellStyle43;
            this.dataGridViewTextBoxColumn11.HeaderText = "Koszt przejechania 1km [zł/km]";
            this.dataGridViewTextBoxColumn11.Name = "dataGridViewTextBoxColumn11";
            this.dataGridViewTextBoxColumn11.ReadOnly = true;
            // 
            // SafePoTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1301, 314);
            this.Controls.Add(this.Grid);
            this.Controls.Add(this.SafePoHead);
            this.DoubleBuffered = true;
            this.Name = "SafePoTable";
            this.Text = "SafePoTable";
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
            this.ResumeLayout(false);
            this.GridCSV = new DevComponents.DotNetBar.Controls.DataGridViewX();
        }

        /// <summary>
        /// Prepares the content for use: re-assigns the header, sets the title, clears the header,
        /// wires progress colouring, sorting and the menu, and builds the export grid's columns. It
        /// always returns true.
        /// </summary>
        public override bool InitContent()
        {
            Header = SafePoHead;
            // SetReportTitle reads LC.Localizer without a null check, unlike Localize.
            SetReportTitle();
            // Clears only the header's content. Grid rows are left as they are, since ShowResult
            // clears them itself.
            ClearContent();

            // Looked up by the Name "ColProgressRating" set in InitializeComponent. If the column
            // is renamed or is not a progress column, the as-cast yields null and no colouring
            // handler is attached.
            DevComponents.DotNetBar.Controls.DataGridViewProgressBarXColumn progressColumn = Grid.Columns["ColProgressRating"] as DevComponents.DotNetBar.Controls.DataGridViewProgressBarXColumn;
            if (progressColumn != null)
            {
                // InitContent is meant to run once per instance. Each call subscribes this handler
                // again and appends another full set of GridCSV columns.
                progressColumn.BeforeCellPaint += new EventHandler<DevComponents.DotNetBar.Controls.BeforeCellPaintEventArgs>(ProgressCol_BeforeCellPaint);
            }
            // Runs after the columns exist, so every column, including the progress column,
            // switches to programmatic sorting.
            SetProgrammaticSort();
            // Links MIRep1 to the form registered as "RSLOT_PO" and marks it bold as the default
            // action. GetParameters checks for the same symbol when building the parameters.
            SetItemMenu(MIRep1, "RSLOT_PO", true);
            foreach (DataGridViewColumn col in Grid.Columns)
            {
                // Columns are created by name in Grid order with no header text. RefreshGridCsv
                // relies on index i meaning the same column in both grids.
                GridCSV.Columns.Add(col.Name, null);
            }
            GridCSV.InitiateExtension();
            // The base class is handed the export copy, not the visible grid.
            GridTable = GridCSV;
            // The return value carries no failure case, since every step above either succeeds or
            // throws.
            return true;
        }

        /// <summary>
        /// Binds a menu item to a registered report form. The form's menu name and image replace
        /// the item's text and image, a Click handler is attached, and the final Tag is an ExtraTag
        /// that pairs the FormInfo with the special parameters.
        /// </summary>
        private void SetItemMenu(ToolStripItem item, string report, bool isDefault, string itemText, object special)
        {
            FormInfo finfo = AGS.GetFormByName(report);
            // When the form is not registered, the item keeps its designer text and gets no Tag or
            // handler, so clicking it does nothing.
            if (finfo == null)
                return;
            // The form's own menu name replaces the placeholder, so the placeholder text from the
            // designer is not shown once the form is found.
            item.Text = finfo.MenuItemName;
            item.Image = finfo.Image;
            item.Tag = finfo;
            // Call once per item: each call adds another Click handler, and the report would open
            // once per handler.
            item.Click += new System.EventHandler(this.MenuItem_Click);
            // itemText must not be null, since Length is read. The short overload passes an empty
            // string.
            if (itemText.Length > 0)
                item.Text += itemText;
            // Replaces the FormInfo tag set just above. MenuItem_Click casts Tag to ExtraTag and
            // reads FormInfo and SpecialParams back from it.
            ExtraTag tag = new ExtraTag(finfo, special);
            item.Tag = tag;
            // The bold font marks the item that Grid_CellDoubleClick also triggers.
            if (isDefault)
                item.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            else
                item.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
        }

        /// <summary>
        /// Shorthand with no text suffix and no special parameters.
        /// </summary>
        private void SetItemMenu(ToolStripItem item, string report, bool isDefault)
        {
            this.SetItemMenu(item, report, isDefault, "", null);
        }

        /// <summary>
        /// Opens the linked report for the selected row. It takes the selected row index, or -1
        /// when none is selected, unpacks the item's ExtraTag, builds parameters through
        /// GetParameters, checks the user's access to the target form, and then sends a NewFormA
        /// message to the parent report form.
        /// </summary>
        private void MenuItem_Click(object sender, EventArgs e)
        {
            // With FullRowSelect and MultiSelect false, at most one row is selected, so only
            // SelectedRows[0] matters.
            int ind = -1;
            if (Grid.SelectedRows.Count > 0)
                ind = Grid.SelectedRows[0].Index;
            // Grid_CellDoubleClick passes MIRep1 as the sender and a null EventArgs. The EventArgs
            // are never read, so both paths behave the same.
            ToolStripItem item = sender as ToolStripItem;
            if (item == null)
                return;
            if (item.Tag == null)
                return;
            // The cast holds because SetItemMenu replaces the FormInfo tag with an ExtraTag. Items
            // never passed to SetItemMenu (MIRep2, MIRep3) keep a null Tag and return above.
            ExtraTag tag = (ExtraTag)item.Tag;
            FormInfo finfo = tag.FormInfo;
            if (finfo != null)
            {
                // Parameters are built before the access check. A non-day selection ends
                // silently here, without the privilege message.
                object par = GetParameters(finfo.UniqName, ind, tag.SpecialParams);
                if (par == null)
                    return;

                //Sprawdź uprawnienia do formatki
                if (!AGS.Glob.User.HasAccessToForm(finfo))
                {
                    TorlafenMessageBox.Show(LC.Localizer["Common.NoPrivilages"], LC.Localizer["Messages.Error"],
                        MessageBoxButtons.OK, MessageBoxIconA.Stop);
                    return;
                }
                // The message carries the current form's IdForm as the source and the target
                // form's IdForm plus the built parameters. ParentForm must implement IFormPlugin,
                // because the direct cast throws otherwise.
                this.ParentReportForm.FormMessage(this.ParentReportForm, new FormMessageArgs(0, EFormMessageType.NewFormA, ((IFormPlugin)base.ParentForm).Info.IdForm, finfo.IdForm, par));
            }
        }

        /// <summary>
        /// Public, and called from InitContent once the columns exist. It has to run before any
        /// user sorting.
        /// </summary>
        public void SetProgrammaticSort()
        {
            foreach (DataGridViewColumn col in Grid.Columns)
            {
                // Programmatic mode keeps the grid from sorting by itself on a header click,
                // overriding Automatic on ColProgressRating. Sorting happens only in
                // Grid_ColumnHeaderMouseClick, which also keeps the export copy and MainList in
                // step.
                col.SortMode = DataGridViewColumnSortMode.Programmatic;
            }
        }

        /// <summary>
        /// Called at the end of both constructors, after InitializeComponent has set the header's
        /// default text.
        /// </summary>
        public override void Localize()
        {
            if (LC.Localizer != null)
            {
                // Without a localizer, the designer text stays in place.
                SafePoHead.MainDescName = LC.Localizer["StdReports.OrgUnitShort"];
            }
        }

        /// <summary>
        /// Clears only the header. The grid rows are rebuilt by ShowResult on the next SetContent.
        /// </summary>
        public override void ClearContent()
        {
            SafePoHead.ClearContent();
        }

        /// <summary>
        /// Loads a new result into the view. The order is parameters, then header dates, then grid
        /// rows, then export copy, then title.
        /// </summary>
        public override void SetContent(IReportParameters param)
        {
            // The cast throws if param is not a SafePoParamsObj.
            mParams = (SafePoParamsObj)param;

            // The parameters hold UTC times and the header shows local times.
            SafePoHead.DateFrom = mParams.DateStart.ToLocalTime();
            SafePoHead.DateTo = mParams.DateStop.ToLocalTime();
            // The header name is emptied, so only the date range and the unit label remain in it.
            SafePoHead.MainName = "";

            // mReportData must be assigned before this call. RefreshGridCsv runs after ShowResult
            // because it copies the rows just built.
            ShowResult(mReportData.MainList, "");
            RefreshGridCsv();
            // Refreshed again so the title reflects the current localizer after new content
            // arrives.
            SetReportTitle();
        }

        /// <summary>
        /// Pokazanie wyniku
        /// </summary>
        /// <param name="list"></param>
        /// <param name="filter"></param>
        private void ShowResult(List<SafePoItemRow> list, string filter)
        {
            // Lays out the grid before its rows are replaced.
            Grid.PerformLayout();
            // Each call starts from an empty grid, so the rows always mirror the list just passed.
            // A null list throws in the foreach below.
            Grid.Rows.Clear();

            foreach (SafePoItemRow p in list)
            {
                // Each Fill method adds exactly one grid row and stores the item in its Tag.
                // Unknown row types add nothing, so the grid can have fewer rows than the list,
                // and a grid row index is not always a list index.
                switch (p.RowType)
                {
                    // Day rows go through FillDataRow, which falls back to a name-only row when
                    // there are no routes.
                    case ERowType.Row:
                        FillDataRow(p);
                        break;
                    // Vehicle rows use the same cell layout as day rows but skip the zero-route
                    // fallback, so all cells are filled even when RoutesCount is 0 or null.
                    case ERowType.MoRow:
                        FillCarRow(p);
                        break;
                    // Spacer row with no values. Grid_CellPainting also removes its vertical
                    // borders.
                    case ERowType.Line:
                        FillEmptyRow(p);
                        break;
                    // Total row: black bold text instead of the green rating styles.
                    case ERowType.Sum:
                        FillSumRow(p);
                        break;
                    // Repeats the column titles inside the grid in a darker header style.
                    case ERowType.MoHeader:
                        FillInfoRow(p);
                        break;
                    // The top header rows are frozen so they stay in view while scrolling.
                    case ERowType.Header1:
                        FillHeader1Row(p);
                        break;
                    case ERowType.Header2:
                        FillHeader2Row(p);
                        break;

                    default:
                        break;
                }
            }
            Grid.ResumeLayout();

            // The mode must end as FullRowSelect. In RowHeaderSelect, clicking a cell does not
            // select its row, and SelectedRows, which the menu and double-click read, would stay
            // empty.
            Grid.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
            Grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        }

        /// <summary>
        /// Copies the visible rows into the export grid. It returns without touching GridCSV when
        /// Grid is empty or GridCSV has no columns yet (InitContent has not run), so in those cases
        /// GridCSV keeps whatever rows it already had.
        /// </summary>
        private void RefreshGridCsv()
        {
            ////Grid -> Grid_Csv
            //refresh csv grid
            if (Grid == null)
                return;
            if (Grid.Rows.Count <= 0)
                return;
            if (GridCSV == null)
                return;
            if (GridCSV.Columns.Count <= 0)
                return;
            //Clean first
            GridCSV.Rows.Clear();
            foreach (DataGridViewRow row in Grid.Rows)
            {
                // Values are copied cell by cell by index below. GridCSV therefore needs the same
                // column order as Grid, which InitContent builds by adding one GridCSV column per
                // Grid column. The Tag is copied so each exported row keeps its SafePoItemRow.
                int newIndex = GridCSV.Rows.Add(row.Clone());
                DataGridViewRow rowCsv = GridCSV.Rows[newIndex];
                rowCsv.Tag = row.Tag;
                // The loop runs over the Grid row's cell count, so GridCSV needs at least as many
                // columns as Grid. InitContent guarantees this by adding one per Grid column.
                for (int i = 0; i < row.Cells.Count; i++)
                {
                    rowCsv.Cells[i].Value = row.Cells[i].Value;
                }
            }
            // Grid always has at least one row here (checked above), so removing index 0 leaves
            // the export copy one row shorter than the screen. The first on-screen row never
            // reaches the export.
            GridCSV.Rows.RemoveAt(0);
        }

        /// <summary>
        /// Every style method returns a new DataGridViewCellStyle on each call, so a caller can
        /// change the returned object (as FillHeader2Row does) without affecting other cells. This
        /// one is the 12 pt bold green style used for ratings in day and vehicle rows.
        /// </summary>
        private DataGridViewCellStyle GreenStyle(bool left)
        {
            DataGridViewCellStyle style = new DataGridViewCellStyle();
            style.Font = new Font(Grid.Font.FontFamily.Name, 12F, FontStyle.Bold);
            if (left)
                style.Alignment = DataGridViewContentAlignment.MiddleLeft;
            else
                style.Alignment = DataGridViewContentAlignment.MiddleRight;
            // Format applies only to numeric cell values. The Fill methods store already formatted
            // strings, so those texts are shown as given.
            style.Format = "F0";
            style.Padding = new Padding(1, 1, 1, 1);
            style.ForeColor = Color.FromArgb(0, 174, 79);
            return style;
        }

        /// <summary>
        /// Regular grey style for the per-100 km counts in day and vehicle rows.
        /// </summary>
        private DataGridViewCellStyle GreeyStyle()
        {
            return GreeyStyle(false);
        }

        /// <summary>
        /// Bold selects 9.75 pt bold grey, used by the total row. Otherwise the result is 8.25 pt
        /// regular silver.
        /// </summary>
        private DataGridViewCellStyle GreeyStyle(bool bold)
        {
            DataGridViewCellStyle style = new DataGridViewCellStyle();
            if (bold)
            {
                style.Font = new Font(Grid.Font.FontFamily.Name, 9.75F, FontStyle.Bold);
                style.ForeColor = Color.FromArgb(160, 160, 160);
            }
            else
            {
                style.Font = new Font(Grid.Font.FontFamily.Name, 8.25F);
                style.ForeColor = Color.Silver;
            }
            style.Alignment = DataGridViewContentAlignment.MiddleLeft;
            style.Format = "F0";
            style.Padding = new Padding(1, 1, 1, 1);
            return style;
        }

        /// <summary>
        /// Progress cell style. Its right padding of 18 is also reused as the progress bar's
        /// MarginLeft in the Fill methods, so the bar and caption stay aligned.
        /// </summary>
        private DataGridViewCellStyle ProgressStyle()
        {
            return new DataGridViewCellStyle()
            {
                Alignment = DataGridViewContentAlignment.MiddleCenter,
                Font = new Font(Grid.Font.FontFamily.Name, 9.0F),
                ForeColor = Color.FromArgb(96, 96, 96),
                Format = "F2",
                Padding = new Padding(0, 7, 18, 7)
            };
        }

        /// <summary>
        /// Style for the progress cell in header rows. The padding of 50 on every side leaves no
        /// room for a bar, so only the caption shows.
        /// </summary>
        private DataGridViewCellStyle ProgressHeaderStyle()
        {
            return new DataGridViewCellStyle()
            {
                Alignment = DataGridViewContentAlignment.MiddleLeft,
                Font = new Font(Grid.Font.FontFamily.Name, 9.0F, FontStyle.Bold),
                ForeColor = Color.Black,
                WrapMode = DataGridViewTriState.True,
                Format = "F0",
                Padding = new Padding(50, 50, 50, 50),
            };
        }

        /// <summary>
        /// Dark grey, bottom-left, wrapping style for the per-100 km captions under each rating
        /// heading.
        /// </summary>
        private DataGridViewCellStyle LightHeaderStyle()
        {
            return new DataGridViewCellStyle()
            {
                Alignment = DataGridViewContentAlignment.BottomLeft,
                Font = new Font(Grid.Font.FontFamily.Name, 9.0F),
                ForeColor = Color.DarkGray,
                WrapMode = DataGridViewTriState.True,
                Format = "F0",
                Padding = new Padding(1, 1, 1, 1),
            };
        }

        /// <summary>
        /// Row default for day and vehicle rows. Cell styles set afterwards override it per cell.
        /// </summary>
        private DataGridViewCellStyle DefaultStyle()
        {
            return new DataGridViewCellStyle()
            {
                Font = new Font(Grid.Font.FontFamily.Name, 9.0F),
                Alignment = DataGridViewContentAlignment.MiddleLeft,
                Format = "F0",
                Padding = new Padding(1, 1, 1, 1),
                ForeColor = Color.Black
            };
        }

        /// <summary>
        /// 12 pt bold black. Left is used as the total row's default, and right for its three
        /// rating cells.
        /// </summary>
        private DataGridViewCellStyle DefaultSumStyle(bool left)
        {
            DataGridViewCellStyle style = new DataGridViewCellStyle();
            style.Font = new Font(Grid.Font.FontFamily.Name, 12F, FontStyle.Bold);
            if (left)
                style.Alignment = DataGridViewContentAlignment.MiddleLeft;
            else
                style.Alignment = DataGridViewContentAlignment.MiddleRight;
            style.Format = "F0";
            style.Padding = new Padding(1, 1, 1, 1);
            style.ForeColor = Color.Black;
            return style;
        }

        /// <summary>
        /// Left-aligned variant used as the default style of MoHeader rows.
        /// </summary>
        private DataGridViewCellStyle HeadStyle()
        {
            return HeadStyle(DataGridViewContentAlignment.MiddleLeft);
        }

        /// <summary>
        /// Bold header style on the shared report total-row background colour from AGS.Const. The
        /// alignment lets rating headings sit at the bottom right.
        /// </summary>
        private DataGridViewCellStyle HeadStyle(DataGridViewContentAlignment aligment)
        {
            return new DataGridViewCellStyle()
            {
                Font = new Font(Grid.Font.FontFamily.Name, 9.0F, FontStyle.Bold),
                Alignment = aligment,
                Format = "F0",
                Padding = new Padding(1, 1, 1, 1),
                ForeColor = Color.Black,
                BackColor = AGS.Const.SumRowReportTableColor,
                WrapMode = DataGridViewTriState.True
            };
        }
        /// <summary>
        /// Gives the same style values as HeadStyle with the given alignment. Grid_Paint also reads
        /// its font and colour when drawing the group titles.
        /// </summary>
        private DataGridViewCellStyle Header1Style(DataGridViewContentAlignment aligment)
        {
            return new DataGridViewCellStyle()
            {
                Font = new Font(Grid.Font.FontFamily.Name, 9.0F, FontStyle.Bold),
                Alignment = aligment,
                Format = "F0",
                Padding = new Padding(1, 1, 1, 1),
                ForeColor = Color.Black,
                BackColor = AGS.Const.SumRowReportTableColor,
                WrapMode = DataGridViewTriState.True
            };
        }
        /// <summary>
        /// Like Header1Style but on a fixed near-white background, used for the Header2 row and its
        /// rating headings.
        /// </summary>
        private DataGridViewCellStyle Header2Style(DataGridViewContentAlignment aligment)
        {
            return new DataGridViewCellStyle()
            {
                Font = new Font(Grid.Font.FontFamily.Name, 9.0F, FontStyle.Bold),
                Alignment = aligment,
                Format = "F0",
                Padding = new Padding(1, 1, 1, 1),
                ForeColor = Color.Black,
                BackColor = Color.FromArgb(251, 252, 253),
                WrapMode = DataGridViewTriState.True
            };
        }


        /// <summary>
        /// Fills a day row with all fourteen cells and stores the item in Tag.
        /// </summary>
        private void FillDataRow(SafePoItemRow item)
        {
            // Rows with no routes, whether null or 0, show only the name. The rating and
            // statistics cells stay blank.
            if ((item.RoutesCount.HasValue && item.RoutesCount.Value == 0) || (!item.RoutesCount.HasValue))
            {
                FillDataRowEmpty(item);
                return;
            }
            // Rows.Add() returns the index of the new empty row, which is then filled through that
            // index.
            int ind = Grid.Rows.Add();
            DataGridViewRow row = Grid.Rows[ind];
            row.DefaultCellStyle = DefaultStyle();
            row.Height = 36;
            row.Cells[0].Value = item.RowName;
            row.Cells[1].Style = GreenStyle(true);
            // MinRating is shown through ToString with no format, unlike the other numbers, which
            // use F0 or F1.
            row.Cells[1].Value = item.MinRating.HasValue ? item.MinRating.Value.ToString() : "";
            row.Cells[2].Style = ProgressStyle();
            // Math.Round uses round-half-to-even by default, so 72.5 shows as "72" and 73.5 as
            // "74". The same string is used as cell value and progress caption.
            string s = item.Rating.HasValue ? Math.Round(item.Rating.Value, 0).ToString() : "";
            row.Cells[2].Value = s;
            // Column 2 is the progress-bar column, so its cell is a progress cell. If it were not,
            // the as-cast would give null and only the plain value would be set.
            DevComponents.DotNetBar.Controls.DataGridViewProgressBarXCell cell = (row.Cells[2] as DevComponents.DotNetBar.Controls.DataGridViewProgressBarXCell);
            if (cell != null)
            {
                cell.ShowCaption = true;
                cell.Caption = s;
                // The bar margin follows the right padding of ProgressStyle (18), so changing that
                // padding moves the bar with it.
                cell.MarginLeft = ProgressStyle().Padding.Right;
                cell.MarginDown = 3;
                cell.Value = cell.Caption;
            }
            // Cells hold formatted strings, not numbers. F0 shows whole units and F1 one decimal,
            // so 3.14 per 100 km shows as "3.1". A missing value becomes an empty string.
            row.Cells[3].Value = item.RoutesLen.HasValue ? String.Format("{0:F0}", item.RoutesLen.Value) : "";
            row.Cells[4].Value = item.RoutesCount.HasValue ? item.RoutesCount.Value.ToString() : "";
            row.Cells[5].Value = item.AvgSpeed.HasValue ? String.Format("{0:F0}", item.AvgSpeed.Value) : "";
            row.Cells[6].Value = item.AvgRouteLen.HasValue ? String.Format("{0:F0}", item.AvgRouteLen.Value) : "";
            row.Cells[7].Value = item.MaxSpeed.HasValue ? String.Format("{0:F0}", item.MaxSpeed.Value) : "";
            row.Cells[8].Style = GreenStyle(false);
            row.Cells[8].Value = item.TurnsRating.HasValue ? String.Format("{0:F0}", item.TurnsRating.Value) : "";
            row.Cells[9].Style = GreeyStyle();
            row.Cells[9].Value = item.TurnsCnt100km.HasValue ? String.Format("{0:F1}", item.TurnsCnt100km.Value) : "";
            row.Cells[10].Style = GreenStyle(false);
            row.Cells[10].Value = item.BrakingRating.HasValue ? String.Format("{0:F0}", item.BrakingRating.Value) : "";
            row.Cells[11].Style = GreeyStyle();
            row.Cells[11].Value = item.BrakingCnt100km.HasValue ? String.Format("{0:F1}", item.BrakingCnt100km.Value) : "";
            row.Cells[12].Style = GreenStyle(false);
            row.Cells[12].Value = item.SpeedLimitRaiting.HasValue ? String.Format("{0:F0}", item.SpeedLimitRaiting.Value) : "";
            row.Cells[13].Style = GreeyStyle();
            row.Cells[13].Value = item.SpeedLimitCnt100km.HasValue ? String.Format("{0:F1}", item.SpeedLimitCnt100km.Value) : "";
            // The Tag is what GetParameters, the context menu, click handling, border painting and
            // Grid_Paint use to find this row's data and type.
            Grid.Rows[ind].Tag = item;
        }

        /// <summary>
        /// Day row without routes: it shows only the name. The progress cell gets the 50-pixel
        /// padding so no bar is drawn, and no caption is set.
        /// </summary>
        private void FillDataRowEmpty(SafePoItemRow item)
        {
            int ind = Grid.Rows.Add();
            DataGridViewRow row = Grid.Rows[ind];
            row.DefaultCellStyle = DefaultStyle();
            row.Height = 36;
            row.Cells[0].Value = item.RowName;
            DataGridViewCellStyle s = new DataGridViewCellStyle();
            s.Alignment = DataGridViewContentAlignment.MiddleLeft;
            s.Format = "F2";
            s.Padding = new Padding(50, 50, 50, 50);
            row.Cells[2].Style = s;
            Grid.Rows[ind].Tag = item;
        }

        /// <summary>
        /// Vehicle summary row. The cells match FillDataRow, without the check for zero or missing
        /// routes.
        /// </summary>
        private void FillCarRow(SafePoItemRow item)
        {
            int ind = Grid.Rows.Add();
            DataGridViewRow row = Grid.Rows[ind];
            row.DefaultCellStyle = DefaultStyle();
            row.Height = 36;
            row.Cells[0].Value = item.RowName;
            row.Cells[1].Style = GreenStyle(true);
            row.Cells[1].Value = item.MinRating.HasValue ? item.MinRating.Value.ToString() : "";
            row.Cells[2].Style = ProgressStyle();
            string s = item.Rating.HasValue ? Math.Round(item.Rating.Value, 0).ToString() : "";
            row.Cells[2].Value = s;
            DevComponents.DotNetBar.Controls.DataGridViewProgressBarXCell cell = (row.Cells[2] as DevComponents.DotNetBar.Controls.DataGridViewProgressBarXCell);
            if (cell != null)
            {
                cell.ShowCaption = true;
                cell.Caption = s;
                cell.MarginLeft = ProgressStyle().Padding.Right;
                cell.MarginDown = 3;
                cell.Value = cell.Caption;
            }
            row.Cells[3].Value = item.RoutesLen.HasValue ? String.Format("{0:F0}", item.RoutesLen.Value) : "";
            row.Cells[4].Value = item.RoutesCount.HasValue ? item.RoutesCount.Value.ToString() : "";
            row.Cells[5].Value = item.AvgSpeed.HasValue ? String.Format("{0:F0}", item.AvgSpeed.Value) : "";
            row.Cells[6].Value = item.AvgRouteLen.HasValue ? String.Format("{0:F0}", item.AvgRouteLen.Value) : "";
            row.Cells[7].Value = item.MaxSpeed.HasValue ? String.Format("{0:F0}", item.MaxSpeed.Value) : "";
            row.Cells[8].Style = GreenStyle(false);
            row.Cells[8].Value = item.TurnsRating.HasValue ? String.Format("{0:F0}", item.TurnsRating.Value) : "";
            row.Cells[9].Style = GreeyStyle();
            row.Cells[9].Value = item.TurnsCnt100km.HasValue ? String.Format("{0:F1}", item.TurnsCnt100km.Value) : "";
            row.Cells[10].Style = GreenStyle(false);
            row.Cells[10].Value = item.BrakingRating.HasValue ? String.Format("{0:F0}", item.BrakingRating.Value) : "";
            row.Cells[11].Style = GreeyStyle();
            row.Cells[11].Value = item.BrakingCnt100km.HasValue ? String.Format("{0:F1}", item.BrakingCnt100km.Value) : "";
            row.Cells[12].Style = GreenStyle(false);
            row.Cells[12].Value = item.SpeedLimitRaiting.HasValue ? String.Format("{0:F0}", item.SpeedLimitRaiting.Value) : "";
            row.Cells[13].Style = GreeyStyle();
            row.Cells[13].Value = item.SpeedLimitCnt100km.HasValue ? String.Format("{0:F1}", item.SpeedLimitCnt100km.Value) : "";
            Grid.Rows[ind].Tag = item;
        }

        /// <summary>
        /// Total row. Cell 0 uses the row's 12 pt bold black default, while the minimum rating and
        /// progress cells keep the green and progress styles used by the other rows.
        /// </summary>
        private void FillSumRow(SafePoItemRow item)
        {
            int ind = Grid.Rows.Add();
            DataGridViewRow row = Grid.Rows[ind];
            row.DefaultCellStyle = DefaultSumStyle(true);
            row.Height = 36;
            row.Cells[0].Value = item.RowName;
            row.Cells[1].Style = GreenStyle(true);
            row.Cells[1].Value = item.MinRating.HasValue ? item.MinRating.Value.ToString() : "";
            row.Cells[2].Style = ProgressStyle();
            string s = item.Rating.HasValue ? Math.Round(item.Rating.Value, 0).ToString() : "";
            row.Cells[2].Value = s;
            DevComponents.DotNetBar.Controls.DataGridViewProgressBarXCell cell = (row.Cells[2] as DevComponents.DotNetBar.Controls.DataGridViewProgressBarXCell);
            if (cell != null)
            {
                cell.ShowCaption = true;
                cell.Caption = s;
                cell.MarginLeft = ProgressStyle().Padding.Right;
                cell.MarginDown = 3;
                cell.Value = cell.Caption;
            }
            row.Cells[3].Value = item.RoutesLen.HasValue ? String.Format("{0:F0}", item.RoutesLen.Value) : "";
            row.Cells[4].Value = item.RoutesCount.HasValue ? item.RoutesCount.Value.ToString() : "";
            row.Cells[5].Value = item.AvgSpeed.HasValue ? String.Format("{0:F0}", item.AvgSpeed.Value) : "";
            row.Cells[6].Value = item.AvgRouteLen.HasValue ? String.Format("{0:F0}", item.AvgRouteLen.Value) : "";
            row.Cells[7].Value = item.MaxSpeed.HasValue ? String.Format("{0:F0}", item.MaxSpeed.Value) : "";
            // In the sum row the three ratings use black bold text instead of green, and the
            // per-100 km counts use the bold grey style.
            row.Cells[8].Style = DefaultSumStyle(false);
            row.Cells[8].Value = item.TurnsRating.HasValue ? String.Format("{0:F0}", item.TurnsRating.Value) : "";
            row.Cells[9].Style = GreeyStyle(true);
            row.Cells[9].Value = item.TurnsCnt100km.HasValue ? String.Format("{0:F1}", item.TurnsCnt100km.Value) : "";
            row.Cells[10].Style = DefaultSumStyle(false);
            row.Cells[10].Value = item.BrakingRating.HasValue ? String.Format("{0:F0}", item.BrakingRating.Value) : "";
            row.Cells[11].Style = GreeyStyle(true);
            row.Cells[11].Value = item.BrakingCnt100km.HasValue ? String.Format("{0:F1}", item.BrakingCnt100km.Value) : "";
            row.Cells[12].Style = DefaultSumStyle(false);
            row.Cells[12].Value = item.SpeedLimitRaiting.HasValue ? String.Format("{0:F0}", item.SpeedLimitRaiting.Value) : "";
            row.Cells[13].Style = GreeyStyle(true);
            row.Cells[13].Value = item.SpeedLimitCnt100km.HasValue ? String.Format("{0:F1}", item.SpeedLimitCnt100km.Value) : "";
            Grid.Rows[ind].Tag = item;
        }

        /// <summary>
        /// Column title row for a vehicle group. The texts are fixed in code, and each rating
        /// heading is bottom-right aligned above its bottom-left per-100 km caption to read as one
        /// two-cell title.
        /// </summary>
        private void FillInfoRow(SafePoItemRow item)
        {
            int ind = Grid.Rows.Add();
            DataGridViewRow row = Grid.Rows[ind];
            row.DefaultCellStyle = HeadStyle();
            // This row repeats the column titles inside the grid, because the real column headers
            // are hidden.
            row.Height = 40;
            row.Cells[0].Value = item.RowName;
            row.Cells[1].Value = "Minimalna ocena";
            row.Cells[2].Style = ProgressHeaderStyle();
            row.Cells[2].Value = "";
            DevComponents.DotNetBar.Controls.DataGridViewProgressBarXCell cell2 = (row.Cells[2] as DevComponents.DotNetBar.Controls.DataGridViewProgressBarXCell);
            if (cell2 != null)
            {
                cell2.ShowCaption = true;
                string s = "OCENA [pkt]";
                cell2.Caption = s;
                cell2.MarginLeft = 2;
                cell2.MarginDown = 0;
                cell2.Value = cell2.Caption;
            }
            row.Cells[3].Value = "Długość tras [km]";
            row.Cells[4].Value = "Ilość tras";
            row.Cells[5].Value = "Średnia prędkość";
            row.Cells[6].Value = "Średnia długość trasy";
            row.Cells[7].Value = "Maksymalna prędkość";
            row.Cells[8].Style = HeadStyle(DataGridViewContentAlignment.BottomRight);
            row.Cells[8].Value = "OCENA";
            row.Cells[9].Style = LightHeaderStyle();
            row.Cells[9].Value = "sytuacji na [100 km]";
            row.Cells[10].Style = HeadStyle(DataGridViewContentAlignment.BottomRight);
            row.Cells[10].Value = "OCENA";
            row.Cells[11].Style = LightHeaderStyle();
            row.Cells[11].Value = "sytuacji na [100 km]";
            row.Cells[12].Style = HeadStyle(DataGridViewContentAlignment.BottomRight);
            row.Cells[12].Value = "OCENA";
            row.Cells[13].Style = LightHeaderStyle();
            row.Cells[13].Value = "sytuacji na [100 km]";
            Grid.Rows[ind].Tag = item;
        }

        /// <summary>
        /// Spacer row with no values. It keeps the row template height of 36, and its progress cell
        /// gets the padded style so no bar appears.
        /// </summary>
        private void FillEmptyRow(SafePoItemRow item)
        {
            int ind = Grid.Rows.Add();
            DataGridViewRow row = Grid.Rows[ind];
            DataGridViewCellStyle s = new DataGridViewCellStyle();
            s.Alignment = DataGridViewContentAlignment.MiddleLeft;
            s.Format = "F2";
            s.Padding = new Padding(50, 50, 50, 50);
            row.Cells[2].Style = s;
            Grid.Rows[ind].Tag = item;
        }

        /// <summary>
        /// Top title row, 70 pixels high. Cell 0 shows the item's name and cell 3 a group title,
        /// while Grid_Paint draws the titles over columns 8 to 13.
        /// </summary>
        private void FillHeader1Row(SafePoItemRow item)
        {
            int ind = Grid.Rows.Add();
            DataGridViewRow row = Grid.Rows[ind];
            // Setting Frozen on a row also freezes every row above it. Header rows must therefore
            // come first in MainList, or the data rows above them would freeze too.
            row.Frozen = true;
            row.DefaultCellStyle = Header1Style(DataGridViewContentAlignment.MiddleCenter);
            row.Height = 70;
            row.Cells[0].Value = item.RowName;
            row.Cells[1].Value = "";
            row.Cells[2].Style = ProgressHeaderStyle();
            row.Cells[2].Value = "";
            DevComponents.DotNetBar.Controls.DataGridViewProgressBarXCell cell2 = (row.Cells[2] as DevComponents.DotNetBar.Controls.DataGridViewProgressBarXCell);
            if (cell2 != null)
            {
                cell2.ShowCaption = true;
                string s = "";
                cell2.Caption = s;
                cell2.MarginLeft = 2;
                cell2.MarginDown = 0;
                cell2.Value = cell2.Caption;
            }
            // Only the statistics group title is stored in cells. The three safety group titles
            // are painted by Grid_Paint.
            row.Cells[3].Value = "Statystyki";
            row.Cells[4].Value = "";
            row.Cells[5].Value = "";
            row.Cells[6].Value = "";
            row.Cells[7].Value = "";
            row.Cells[8].Value = "";
            row.Cells[9].Value = "";
            row.Cells[10].Value = "";
            row.Cells[11].Value = "";
            row.Cells[12].Value = "";
            row.Cells[13].Value = "";
            Grid.Rows[ind].Tag = item;
        }

        /// <summary>
        /// Frozen title row that carries the column captions and acts as the sort header through
        /// Grid_CellMouseClick.
        /// </summary>
        private void FillHeader2Row(SafePoItemRow item)
        {
            int ind = Grid.Rows.Add();
            DataGridViewRow row = Grid.Rows[ind];
            row.Frozen = true;
            row.DefaultCellStyle = Header2Style(DataGridViewContentAlignment.MiddleLeft);
            row.Height = 40;
            row.Cells[0].Value = item.RowName;
            row.Cells[1].Value = "Minimalna ocena";
            row.Cells[2].Style = ProgressHeaderStyle();
            // This changes only the style object just created for this cell, giving the progress
            // cell the same background as the rest of the Header2 row.
            row.Cells[2].Style.BackColor = Color.FromArgb(251, 252, 253);
            row.Cells[2].Value = "";
            DevComponents.DotNetBar.Controls.DataGridViewProgressBarXCell cell2 = (row.Cells[2] as DevComponents.DotNetBar.Controls.DataGridViewProgressBarXCell);
            if (cell2 != null)
            {
                cell2.ShowCaption = true;
                string s = "OCENA [pkt]";
                cell2.Caption = s;
                cell2.MarginLeft = 2;
                cell2.MarginDown = 0;
                cell2.Value = cell2.Caption;
            }
            row.Cells[3].Value = "Długość tras [km]";
            row.Cells[4].Value = "Ilość tras";
            row.Cells[5].Value = "Średnia prędkość";
            row.Cells[6].Value = "Średnia długość trasy";
            row.Cells[7].Value = "Maksymalna prędkość";
            row.Cells[8].Style = Header2Style(DataGridViewContentAlignment.BottomRight);
            row.Cells[8].Value = "OCENA";
            row.Cells[9].Style = LightHeaderStyle();
            row.Cells[9].Value = "sytuacji na [100 km]";
            row.Cells[10].Style = Header2Style(DataGridViewContentAlignment.BottomRight);
            row.Cells[10].Value = "OCENA";
            row.Cells[11].Style = LightHeaderStyle();
            row.Cells[11].Value = "sytuacji na [100 km]";
            row.Cells[12].Style = Header2Style(DataGridViewContentAlignment.BottomRight);
            row.Cells[12].Value = "OCENA";
            row.Cells[13].Style = LightHeaderStyle();
            row.Cells[13].Value = "sytuacji na [100 km]";
            Grid.Rows[ind].Tag = item;
        }

        /// <summary>
        /// Builds the parameters for a linked report from the grid row at index. Only the
        /// "RSLOT_PO" symbol is handled, and other symbols return null.
        /// </summary>
        public object GetParameters(string symbol, object index, object special)
        {

            // index must be a boxed int; any other type makes the unboxing cast throw. -1 means no
            // row is selected and defers to the base class.
            if ((int)index == -1)
            {
                return base.GetParameters(symbol, index);
            }
            // An index outside the grid's rows throws. A row whose Tag is not a SafePoItemRow
            // gives null.
            SafePoItemRow row = (Grid.Rows[(int)index].Tag as SafePoItemRow);
            if (row == null)
                return null;
            if (symbol == "RSLOT_PO")
            {
                // Only day rows produce parameters. For any other row type the caller gets
                // null and MenuItem_Click returns without opening a form.
                if (row == null || row.RowType != ERowType.Row)
                    return null;
                RslotPoParamsObj par = new RslotPoParamsObj();
                // The range covers the whole local day of row.Day, from 00:00:00 to 23:59:59,
                // converted to UTC. In a zone at UTC+2 that is 22:00:00 of the previous day to
                // 21:59:59 UTC.
                par.DateStart = row.Day.Date.ToUniversalTime();
                par.DateStop = row.Day.Date.AddDays(1).AddSeconds(-1).ToUniversalTime();
                // The linked report is narrowed to this row's vehicle id and name as well as its
                // day.
                par.MOID = row.IdMo;
                par.VehicleName = row.MoName;
                return par;
            }
            return null;
        }

        /// <summary>
        /// Any cell, including header and spacer rows, triggers this. MenuItem_Click then filters
        /// the row through GetParameters.
        /// </summary>
        private void Grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Double-click on any cell acts like choosing the first menu item. It opens a report
            // only when the selected row is a day row and MIRep1 was set up by SetItemMenu.
            this.MenuItem_Click(MIRep1, null);
        }

        /// <summary>
        /// Sorts by the clicked column and keeps every view of the data in one order. With the
        /// column headers hidden, this is reached through Grid_CellMouseClick on the Header2 row,
        /// which passes that cell's column index.
        /// </summary>
        private void Grid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            Grid.AllowUserToAddRows = true;
            // e.ColumnIndex is the grid column index of the clicked cell, so the comparers receive
            // the same index as the column clicked on screen.
            DataGridViewColumn col =  Grid.Columns[e.ColumnIndex];
            // Clicking cycles None to Ascending to Descending to Ascending. After the first click
            // a column never returns to None. All other columns are then cleared, so at most one
            // column shows a sort glyph.
            SortOrder so = col.HeaderCell.SortGlyphDirection;
            switch (so)
            {
                case SortOrder.None:
                    col.HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                    break;
                case SortOrder.Ascending:
                    col.HeaderCell.SortGlyphDirection = SortOrder.Descending;
                    break;
                case SortOrder.Descending:
                    col.HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                    break;
                default:
                    col.HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                    break;
            }
            foreach (DataGridViewColumn c in Grid.Columns)
            {
                if (!c.Name.Equals(col.Name))
                    c.HeaderCell.SortGlyphDirection = SortOrder.None;
            }
            // The visible grid, the export copy and MainList are all sorted with the same column
            // and direction, so screen, export and print show rows in one order. RecalcPrintTable
            // runs last because it works from the already sorted MainList.
            Grid.Sort(new RowComparerSafePoTable(col.HeaderCell.SortGlyphDirection, col));
            this.GridCSV.Sort(new RowComparerSafePoTable(col.HeaderCell.SortGlyphDirection, col));
            Grid.AllowUserToAddRows = false;
            // SafePoItemRowComparer receives the grid column index. The column order in the
            // designer must match the indexing that comparer uses.
            mReportData.MainList.Sort(new SafePoItemRowComparer(e.ColumnIndex, col.HeaderCell.SortGlyphDirection));
            mReportData.RecalcPrintTable();
        }

        /// <summary>
        /// Routes clicks on the Header2 row to sorting. Other rows need no click handling here,
        /// since selection and double-click are handled elsewhere.
        /// </summary>
        private void Grid_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            SafePoItemRow row = (Grid.Rows[e.RowIndex].Tag as SafePoItemRow);
            // Column headers are hidden (ColumnHeadersVisible = false). The Header2 row carries
            // the column titles, so a click on it is treated as a header click on the same column.
            if (row != null && row.RowType == ERowType.Header2)
            {
                Grid_ColumnHeaderMouseClick(sender, e);
            }
        }

        /// <summary>
        /// Only removes vertical borders. e.Handled is never set, so the grid still paints each
        /// cell itself.
        /// </summary>
        private void Grid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            
            // Negative row indexes belong to header cells, which are skipped.
            if(e.RowIndex >= 0 && e.RowIndex < Grid.Rows.Count)
            {
                // && binds tighter than ||, so this reads as columns 0 to 6, or 8, 10 or 12.
                // Columns 7, 9, 11 and 13 keep their vertical borders, so each rating/count pair
                // appears as one block.
                if (e.ColumnIndex >= 0 && e.ColumnIndex < 7 || e.ColumnIndex == 8 || e.ColumnIndex == 10 || e.ColumnIndex == 12)
                {
                    e.AdvancedBorderStyle.Right = DataGridViewAdvancedCellBorderStyle.None;
                    e.AdvancedBorderStyle.Left = DataGridViewAdvancedCellBorderStyle.None;
                }
                SafePoItemRow row = (Grid.Rows[e.RowIndex].Tag as SafePoItemRow);
                if (row != null)
                {
                    switch (row.RowType)
                    {
                        // Spacer rows lose their vertical borders in every column.
                        case ERowType.Line:
                            e.AdvancedBorderStyle.Right = DataGridViewAdvancedCellBorderStyle.None;
                            e.AdvancedBorderStyle.Left = DataGridViewAdvancedCellBorderStyle.None;
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Draws the three safety group titles on top of the grid after it has painted. Each title
        /// is centred across its rating/count column pair in the first Header1 row.
        /// </summary>
        private void Grid_Paint(object sender, PaintEventArgs e)
        {
            DevComponents.DotNetBar.Controls.DataGridViewX grid = sender as DevComponents.DotNetBar.Controls.DataGridViewX;
            DataGridView gridV = grid;
            // Uses the same font and colour as the Header1 row cells, so the painted titles match
            // the cell text.
            DataGridViewCellStyle h1Style = Header1Style(DataGridViewContentAlignment.MiddleCenter);
            // Only the first Header1 row is handled because of the break below. The group titles
            // are drawn over the grid after painting, spanning each pair of columns (8+9, 10+11,
            // 12+13). That is why the Header1 cells in those columns are left empty.
            foreach (DataGridViewRow row in gridV.Rows)
            {
                SafePoItemRow item = row.Tag as SafePoItemRow;
                if (item != null)
                {
                    if (item.RowType == ERowType.Header1)
                    {
                        StringFormat format = new StringFormat();
                        format.Alignment = StringAlignment.Center;
                        format.LineAlignment = StringAlignment.Center;

                        DataGridViewColumn colt1 = grid.Columns[8];
                        DataGridViewColumn colt2 = grid.Columns[9];
                        // GetCellDisplayRectangle with false asks for the displayed part of the
                        // cell only.
                        Rectangle headrow12 = grid.GetCellDisplayRectangle(8, row.Index, false);
                        Rectangle headrow13 = grid.GetCellDisplayRectangle(9, row.Index, false);
                        // GetCellDisplayRectangle returns an empty rectangle for cells not on
                        // screen. A title is drawn only while the left cell of its pair has
                        // positive X and Y. Once that cell scrolls out of view, the title is not
                        // drawn even if the right cell is still visible.
                        if (headrow12.Width != 0 || headrow13.Width != 0)
                        {
                            // The rectangle is widened only after this check, so a pair whose left
                            // cell is partly scrolled off is clipped to what the grid reports.
                            if (headrow12.X > 0 && headrow12.Y > 0)
                            {
                                // The width is widened to both columns so the text centres across
                                // the pair, not just the first cell.
                                headrow12.Width = colt1.Width + colt2.Width;
                                e.Graphics.DrawString("Ostre zakręty ", h1Style.Font, new SolidBrush(h1Style.ForeColor), headrow12, format);
                            }
                        }
                        DataGridViewColumn colh1 = grid.Columns[10];
                        DataGridViewColumn colh2 = grid.Columns[11];
                        Rectangle headrow14 = grid.GetCellDisplayRectangle(10, row.Index, false);
                        Rectangle headrow15 = grid.GetCellDisplayRectangle(11, row.Index, false);
                        if (headrow14.Width != 0 || headrow15.Width != 0)
                        {
                            if (headrow14.X > 0 && headrow14.Y > 0)
                            {
                                headrow14.Width = colh1.Width + colh2.Width;
                                e.Graphics.DrawString("Nagłe hamowania", h1Style.Font, new SolidBrush(h1Style.ForeColor), headrow14, format);
                            }
                        }
                        DataGridViewColumn colp1 = grid.Columns[12];
                        DataGridViewColumn colp2 = grid.Columns[13];
                        Rectangle headrow16 = grid.GetCellDisplayRectangle(12, row.Index, false);
                        Rectangle headrow17 = grid.GetCellDisplayRectangle(13, row.Index, false);
                        if (headrow16.Width != 0 || headrow17.Width != 0)
                        {
                            if (headrow16.X > 0 && headrow16.Y > 0)
                            {
                                headrow16.Width = colp1.Width + colp2.Width;
                                e.Graphics.DrawString("Przekroczenie dozwolonej prędkości powyżej 50 km/h", h1Style.Font, new SolidBrush(h1Style.ForeColor), headrow16, format);
                            }
                        }
                        // Stops after the first Header1 row. Any later Header1 row gets no painted
                        // group titles.
                        break; 
                    }
                }
            }

        }

        /// <summary>
        /// Chooses the bar colour set before a progress cell is drawn, based on the column's
        /// current Value. A sender that is not a progress column is ignored.
        /// </summary>
        private void ProgressCol_BeforeCellPaint(object sender, DevComponents.DotNetBar.Controls.BeforeCellPaintEventArgs e)
        {
            DevComponents.DotNetBar.Controls.DataGridViewProgressBarXColumn col = sender as DevComponents.DotNetBar.Controls.DataGridViewProgressBarXColumn;
            if (col != null)
            {
                // The checks run in ascending order and each later one overrides the earlier.
                // Below 0 the bar is Normal, 0 to 69 is Paused, 70 to 79 is Error, and 80 and
                // above is Normal again. For example, 65 gives Paused, 75 gives Error and 85 gives
                // Normal. Reordering the ifs changes the bands.
                col.ColorTable = DevComponents.DotNetBar.eProgressBarItemColor.Normal;
                int val = col.Value;
                if (val >= 0)
                    col.ColorTable = DevComponents.DotNetBar.eProgressBarItemColor.Paused; //Yellow
                if (val >= 70)
                    col.ColorTable = DevComponents.DotNetBar.eProgressBarItemColor.Error; //Red
                if (val >= 80)
                    col.ColorTable = DevComponents.DotNetBar.eProgressBarItemColor.Normal;
            }
        }

        private void Grid_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
        }

        private void Grid_Scroll(object sender, ScrollEventArgs e)
        {
        }

        /// <summary>
        /// Grid_Paint draws only over the current surface, so a full refresh repaints the grid and
        /// then the titles again.
        /// </summary>
        private void Grid_MouseUp(object sender, MouseEventArgs e)
        {
            // A full repaint also reruns Grid_Paint, so the painted group titles are redrawn after
            // mouse actions.
            Grid.Refresh();
        }

        /// <summary>
        /// Runs each time the grid's context menu is about to open. e.Cancel is never set, so the
        /// menu always opens, with MIRep1 possibly disabled.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // MIRep1 is enabled only when the selected row is a day row. If the selected row
            // carries no SafePoItemRow, the method returns early and the item keeps its previous
            // Enabled state.
            bool empty = this.Grid.Rows.Count == 0;

            // An empty grid counts as having no usable selection, so MIRep1 is disabled.
            if (!empty)
            {
                if (Grid.SelectedRows.Count <= 0)
                {
                    empty = true;
                }
                else
                {
                    SafePoItemRow item = Grid.SelectedRows[0].Tag as SafePoItemRow;
                    if (item == null)
                        return;
                    if (item.RowType != ERowType.Row)
                        empty = true;
                }
            }

            Boolean enab = !empty;
            // Only MIRep1 is updated here. The hidden MIRep2 and MIRep3 are left as they are.
            MIRep1.Enabled = enab;
        }


        /// <summary>
        /// Sets the base ReportTitle to the localized report label. The "{0}" format passes the
        /// label through unchanged.
        /// </summary>
        private void SetReportTitle()
        {
            ReportTitle = String.Format("{0}", LC.Localizer["StdReports.SAFE_PO_Label"]);
        }
    }
}
