/*
 * Shows the fuel report as a grid and opens detailed per-vehicle reports from the selected row.
 * SetContent stores the report parameters, writes the period into the header and passes the data
 * set's main list to ShowResult. ShowResult rebuilds the grid row by row, choosing a Fill method
 * by each item's RowType and keeping the item in the row's Tag. InitContent binds the four
 * context-menu items to registered forms and sets the shift columns from configuration. A menu
 * click or double-click reads the selected row back through GetParameters, a header click sorts
 * whole rows with a row comparer, and cell painting trims borders for Empty and Info rows.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.Utils;
using Torlafen.LangTools;
using Torlafen.CommonComp;
using Torlafen.Plugins;
using DevComponents.DotNetBar;

namespace Torlafen.Reports
{
    /// <summary>
    /// Table view of the fuel report. Each grid row holds a FuelDataItem, and its RowType decides
    /// how the row is filled, styled and whether detailed reports can open from it.
    /// </summary>
    public class FuelAllPolTable : ReportContent, ILocalizable, IFormInitialize
    {
        /// <summary>
        /// Owns components created with a container, such as the context menu, so that Dispose can
        /// release them together.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Parameters from the last SetContent call. GetParameters copies their dates, and AllCars,
        /// into every detailed report's parameters, so they must be set before a detailed report is
        /// requested.
        /// </summary>
        private FuelAllPolParamsObj mParams;
        /// <summary>
        /// Header control docked above the grid. It is handed to the base through the Header
        /// property and shows the report period.
        /// </summary>
        private RepHeader FuelAllPolHead;

        /// <summary>
        /// Each grid row keeps in its Tag the FuelDataItem it was filled from. GetParameters and
        /// Grid_CellPainting read the item back from there.
        /// </summary>
        private DevComponents.DotNetBar.Controls.DataGridViewX Grid;
        private ContextMenuStrip contextMenuStrip1;
        /// <summary>
        /// Bound in InitContent to four detailed report forms. MIReport1 is the default, and
        /// Grid_CellDoubleClick also uses it.
        /// </summary>
        private ToolStripMenuItem MIReport1;
        private ToolStripMenuItem MIReport2;
        private ToolStripMenuItem MIReport3;
        private ToolStripMenuItem MIReport4;
        /// <summary>
        /// The Fill*Row methods address these columns by index, in this order, from 0 to 14.
        /// </summary>
        private DataGridViewTextBoxColumn ColumnCar;
        private DataGridViewTextBoxColumn ColumnShift;
        private DataGridViewTextBoxColumn ColumnWorkers;
        private DataGridViewTextBoxColumn ColFuelUsed;
        private DataGridViewTextBoxColumn ColFuelStart;
        private DataGridViewTextBoxColumn ColFuelStop;
        private DataGridViewTextBoxColumn ColFuelTank;
        private DataGridViewTextBoxColumn ColFuelTankFleet;
        private DataGridViewTextBoxColumn ColTankDiff;
        private DataGridViewTextBoxColumn ColFuelDown;
        private DataGridViewTextBoxColumn ColWorkTime;
        private DataGridViewTextBoxColumn ColFuelUsageAvgH;
        private DataGridViewTextBoxColumn ColRoutesLen;
        private DataGridViewTextBoxColumn ColFuelUsageAvg100Km;
        private DataGridViewTextBoxColumn ColFuelCombustionNorm;

        /// <summary>
        /// Data set supplied through ReportData. SetContent reads its MainList without a null
        /// check.
        /// </summary>
        private FuelAllPolDataSet mReportData;

        /// <summary>
        /// Standalone constructor. Unlike the hosted one, it leaves the header's label and body
        /// visible.
        /// </summary>
        public FuelAllPolTable()
        {
            InitializeComponent();
            // The header control exists only after InitializeComponent, so this assignment must
            // follow it.
            Header = FuelAllPolHead;

            // Localize replaces the designer's Polish texts only when a localizer is available.
            Localize();
        }

        /// <summary>
        /// The base receives the parent report and marks this content as a table.
        /// </summary>
        public FuelAllPolTable(FBaseDockReport parent)
            : base(parent, ContentType.Table)
        {
            InitializeComponent();
            Header = FuelAllPolHead;
            // When hosted in a parent report, the header's label and body are hidden.
            FuelAllPolHead.ShowLabelName(false);
            FuelAllPolHead.HideHeader();
            
            Localize();
        }

        /// <summary>
        /// When disposing managed resources, this releases the designer's component container first
        /// and then lets the base dispose the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Plain accessor with no validation. A new value shows in the grid only on the next
        /// SetContent call.
        /// </summary>
        public FuelAllPolDataSet ReportData
        {
            get { return mReportData; }
            set { mReportData = value; }
        }

        /// <summary>
        /// SetContent overwrites this value with the parameters it receives.
        /// </summary>
        public FuelAllPolParamsObj Params
        {
            get { return mParams; }
            set { mParams = value; }
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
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
            this.FuelAllPolHead = new Torlafen.Reports.RepHeader();
            this.Grid = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.ColumnCar = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnShift = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnWorkers = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColFuelUsed = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColFuelStart = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColFuelStop = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColFuelTank = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColFuelTankFleet = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColTankDiff = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColFuelDown = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColWorkTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColFuelUsageAvgH = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColRoutesLen = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColFuelUsageAvg100Km = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColFuelCombustionNorm = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MIReport1 = new System.Windows.Forms.ToolStripMenuItem();
            this.MIReport2 = new System.Windows.Forms.ToolStripMenuItem();
            this.MIReport3 = new System.Windows.Forms.ToolStripMenuItem();
            this.MIReport4 = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // FuelAllPolHead
            // 
            this.FuelAllPolHead.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.FuelAllPolHead.BackColor = System.Drawing.Color.White;
            this.FuelAllPolHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.FuelAllPolHead.Location = new System.Drawing.Point(0, 0);
            this.FuelAllPolHead.MainDescName = "Jednostka";
            this.FuelAllPolHead.MinimumSize = new System.Drawing.Size(596, 26);
            this.FuelAllPolHead.Name = "FuelAllPolHead";
            this.FuelAllPolHead.Size = new System.Drawing.Size(840, 26);
            this.FuelAllPolHead.TabIndex = 5;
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
            this.ColumnShift,
            this.ColumnWorkers,
            this.ColFuelUsed,
            this.ColFuelStart,
            this.ColFuelStop,
            this.ColFuelTank,
            this.ColFuelTankFleet,
            this.ColTankDiff,
            this.ColFuelDown,
            this.ColWorkTime,
            this.ColFuelUsageAvgH,
            this.ColRoutesLen,
            this.ColFuelUsageAvg100Km,
            this.ColFuelCombustionNorm});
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
            this.Grid.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(132)))), ((int)(((byte)(132)))));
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
            this.Grid.Size = new System.Drawing.Size(840, 500);
            this.Grid.TabIndex = 6;
            this.Grid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.Grid_CellDoubleClick);
            this.Grid.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.Grid_ColumnHeaderMouseClick);
            this.Grid.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.Grid_CellPainting);
            // 
            // ColumnCar
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.BottomLeft;
            this.ColumnCar.DefaultCellStyle = dataGridViewCellStyle5;
            this.ColumnCar.Frozen = true;
            this.ColumnCar.HeaderText = "Pojazd";
            this.ColumnCar.Name = "ColumnCar";
            this.ColumnCar.ReadOnly = true;
            this.ColumnCar.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColumnCar.Width = 120;
            // 
            // ColumnShift
            // 
            this.ColumnShift.Frozen = true;
            this.ColumnShift.HeaderText = "Zmiana";
            this.ColumnShift.Name = "ColumnShift";
            this.ColumnShift.ReadOnly = true;
            this.ColumnShift.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColumnShift.Width = 50;
            // 
            // ColumnWorkers
            // 
            this.ColumnWorkers.Frozen = true;
            this.ColumnWorkers.HeaderText = "Kierowca";
            this.ColumnWorkers.Name = "ColumnWorkers";
            this.ColumnWorkers.ReadOnly = true;
            this.ColumnWorkers.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColumnWorkers.Width = 80;
            // 
            // ColFuelUsed
            // 
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle6.Format = "F1";
            this.ColFuelUsed.DefaultCellStyle = dataGridViewCellStyle6;
            this.ColFuelUsed.HeaderText = "Zużyte paliwo [l]";
            this.ColFuelUsed.Name = "ColFuelUsed";
            this.ColFuelUsed.ReadOnly = true;
            this.ColFuelUsed.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColFuelUsed.Width = 65;
            // 
            // ColFuelStart
            // 
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle7.Format = "F1";
            this.ColFuelStart.DefaultCellStyle = dataGridViewCellStyle7;
            this.ColFuelStart.HeaderText = "Stan początkowy [l]";
            this.ColFuelStart.Name = "ColFuelStart";
            this.ColFuelStart.ReadOnly = true;
            this.ColFuelStart.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColFuelStart.Width = 65;
            // 
            // ColFuelStop
            // 
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle8.Format = "F1";
            this.ColFuelStop.DefaultCellStyle = dataGridViewCellStyle8;
            this.ColFuelStop.HeaderText = "Stan końcowy [l]";
            this.ColFuelStop.Name = "ColFuelStop";
            this.ColFuelStop.ReadOnly = true;
            this.ColFuelStop.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColFuelStop.Width = 65;
            // 
            // ColFuelTank
            // 
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle9.Format = "F1";
            this.ColFuelTank.DefaultCellStyle = dataGridViewCellStyle9;
            this.ColFuelTank.HeaderText = "Tankowania [l]";
            this.ColFuelTank.Name = "ColFuelTank";
            this.ColFuelTank.ReadOnly = true;
            this.ColFuelTank.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColFuelTank.Width = 70;
            // 
            // ColFuelTankFleet
            // 
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle10.Format = "F1";
            this.ColFuelTankFleet.DefaultCellStyle = dataGridViewCellStyle10;
            this.ColFuelTankFleet.HeaderText = "Tankowania karty flotowe";
            this.ColFuelTankFleet.Name = "ColFuelTankFleet";
            this.ColFuelTankFleet.ReadOnly = true;
            this.ColFuelTankFleet.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColFuelTankFleet.Width = 80;
            // 
            // ColTankDiff
            // 
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle11.Format = "F1";
            this.ColTankDiff.DefaultCellStyle = dataGridViewCellStyle11;
            this.ColTankDiff.HeaderText = "Różnica";
            this.ColTankDiff.Name = "ColTankDiff";
            this.ColTankDiff.ReadOnly = true;
            this.ColTankDiff.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColTankDiff.Width = 65;
            // 
            // ColFuelDown
            // 
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle12.Format = "F1";
            this.ColFuelDown.DefaultCellStyle = dataGridViewCellStyle12;
            this.ColFuelDown.HeaderText = "Ubytki";
            this.ColFuelDown.Name = "ColFuelDown";
            this.ColFuelDown.ReadOnly = true;
            this.ColFuelDown.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColFuelDown.Width = 65;
            // 
            // ColWorkTime
            // 
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ColWorkTime.DefaultCellStyle = dataGridViewCellStyle13;
            this.ColWorkTime.HeaderText = "Czas pracy wg. wybr. parametru";
            this.ColWorkTime.Name = "ColWorkTime";
            this.ColWorkTime.ReadOnly = true;
            this.ColWorkTime.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColWorkTime.Width = 65;
            // 
            // ColFuelUsageAvgH
            // 
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle14.Format = "F1";
            this.ColFuelUsageAvgH.DefaultCellStyle = dataGridViewCellStyle14;
            this.ColFuelUsageAvgH.HeaderText = "Średnie zużycie [l/h]";
            this.ColFuelUsageAvgH.Name = "ColFuelUsageAvgH";
            this.ColFuelUsageAvgH.ReadOnly = true;
            this.ColFuelUsageAvgH.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColFuelUsageAvgH.Width = 65;
            // 
            // ColRoutesLen
            // 
            dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle15.Format = "F1";
            this.ColRoutesLen.DefaultCellStyle = dataGridViewCellStyle15;
            this.ColRoutesLen.HeaderText = "Długość tras";
            this.ColRoutesLen.Name = "ColRoutesLen";
            this.ColRoutesLen.ReadOnly = true;
            this.ColRoutesLen.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColRoutesLen.Width = 65;
            // 
            // ColFuelUsageAvg100Km
            // 
            dataGridViewCellStyle16.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle16.Format = "F1";
            this.ColFuelUsageAvg100Km.DefaultCellStyle = dataGridViewCellStyle16;
            this.ColFuelUsageAvg100Km.HeaderText = "Średnie zużycie [l/100km]";
            this.ColFuelUsageAvg100Km.Name = "ColFuelUsageAvg100Km";
            this.ColFuelUsageAvg100Km.ReadOnly = true;
            this.ColFuelUsageAvg100Km.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColFuelUsageAvg100Km.Width = 65;
            // 
            // ColFuelCombustionNorm
            // 
            dataGridViewCellStyle17.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle17.Format = "F1";
            this.ColFuelCombustionNorm.DefaultCellStyle = dataGridViewCellStyle17;
            this.ColFuelCombustionNorm.HeaderText = "Norma spalania [l/100km]";
            this.ColFuelCombustionNorm.Name = "ColFuelCombustionNorm";
            this.ColFuelCombustionNorm.ReadOnly = true;
            this.ColFuelCombustionNorm.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColFuelCombustionNorm.Width = 65;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MIReport1,
            this.MIReport2,
            this.MIReport3,
            this.MIReport4});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(119, 92);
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
            // MIReport3
            // 
            this.MIReport3.Name = "MIReport3";
            this.MIReport3.Size = new System.Drawing.Size(118, 22);
            this.MIReport3.Text = "Raport 3";
            // 
            // MIReport4
            // 
            this.MIReport4.Name = "MIReport4";
            this.MIReport4.Size = new System.Drawing.Size(118, 22);
            this.MIReport4.Text = "Raport 4";
            // 
            // FuelAllPolTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(840, 526);
            this.Controls.Add(this.Grid);
            this.Controls.Add(this.FuelAllPolHead);
            this.DoubleBuffered = true;
            this.Name = "FuelAllPolTable";
            this.Text = "FuelAllPolTable";
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region ITorlafenControl Members

        /// <summary>
        /// Prepares the table before results are shown. It sets the title, resets the header, binds
        /// the menu items to their forms, applies the shift setting and gives the grid to the base
        /// as GridTable.
        /// </summary>
        public override bool InitContent()
        {
            Header = FuelAllPolHead;
            // The title comes from the localizer each time InitContent runs, so it follows the
            // current language.
            ReportTitle = LC.Localizer["StdReports.FUELALL_POL_Label"];
            // This resets the header before the menu and columns are set up again.
            ClearContent();

            // Columns[name] returns null when no column has that name, so this hook is only
            // attached if such a progress column is present in the grid.
            var prgCol = Grid.Columns["ColumnProgressBar"] as DevComponents.DotNetBar.Controls.DataGridViewProgressBarXColumn;
            if (prgCol != null)
            {
                prgCol.BeforeCellPaint += new EventHandler<DevComponents.DotNetBar.Controls.BeforeCellPaintEventArgs>(ProgressCol_BeforeCellPaint);
            }

            // Only the first item is marked default, matching the double-click handler, which
            // always invokes MIReport1.
            SetItemMenu(MIReport1, "RZTU_POL", true);
            // The remaining three reports open only from the context menu and are shown in a
            // regular font.
            SetItemMenu(MIReport2, "RSLU_PO", false);
            SetItemMenu(MIReport3, "RSCP_KPO", false);
            SetItemMenu(MIReport4, "RSLOT_PO", false);

            // When the setting is absent, the report runs without shifts.
            bool useShifts = AGS.Config.GetValue("/Reports/FuelAllPol/UseShifts", false);
            // For example, with UseShifts true the shift column is shown and both fuel-level
            // columns are hidden. With false it is the other way round.
            SetColumnShiftVisible(useShifts);

            Grid.InitiateExtension();
            GridTable = Grid;
            // Returns true in every case. Unregistered forms or an absent setting do not make
            // initialization fail.
            return true;
        }

        /// <summary>
        /// Shift mode and start/stop levels are mutually exclusive. Per-shift rows show the shift
        /// column and hide the start and end fuel levels.
        /// </summary>
        public void SetColumnShiftVisible(bool useShifts)
        {
            // Only visibility changes here. Cell values are still written to hidden columns by the
            // Fill*Row methods.
            ColumnShift.Visible = useShifts;
            ColFuelStart.Visible = !useShifts;
            ColFuelStop.Visible = !useShifts;
        }

        /// <summary>
        /// Binds a menu item to the form registered under the given name. The item takes the form's
        /// menu name and image, keeps the FormInfo in Tag for MenuItem_Click, and gets a bold or
        /// regular font.
        /// </summary>
        private void SetItemMenu(ToolStripItem item, string report, bool isDefault)
        {
            FormInfo info = AGS.GetFormByName(report);
            // If the form is not registered, the item keeps its designer text and gets no click
            // handler, so clicking it does nothing.
            if (info == null) return;

            item.Text = info.MenuItemName;
            item.Image = info.Image;
            item.Tag = info;
            item.Click += new System.EventHandler(this.MenuItem_Click);
            // Bold marks the default report, the one opened by a double-click.
            if (isDefault)
                item.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            else
                item.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
        }

        /// <summary>
        /// Opens the form stored in the sender's Tag, with parameters built for the selected row.
        /// The event arguments are never read, which lets Grid_CellDoubleClick call this with null.
        /// </summary>
        void MenuItem_Click(Object sender, EventArgs e)
        {
            // This stays -1 when nothing is selected, and GetParameters then falls back to the
            // base implementation.
            int row = -1;
            if (Grid.SelectedRows.Count > 0)
            {
                // MultiSelect is off in the designer, so at most one row is selected, and index 0
                // is that row.
                row = Grid.SelectedRows[0].Index;
            }

            // A double-click reaches this method with MIReport1 even when its form was not
            // registered. Its Tag is then null and nothing opens.
            FormInfo info = ((ToolStripItem)sender).Tag as FormInfo;

            if (info != null)
            {
                // Access is checked before the open request is sent, and a user without the
                // privilege only sees an error box.
                if (!AGS.Glob.User.HasAccessToForm(info))
                {
                    // The message texts come from the localizer, so the box follows the current
                    // language.
                    TorlafenMessageBox.Show(LC.Localizer["Common.NoPrivilages"],
                        LC.Localizer["Messages.Error"],
                        MessageBoxButtons.OK,
                        MessageBoxIconA.Error);

                    return;
                }

                // The open request carries the id of this report's form as the source and the
                // chosen form's id as the target. ParentForm must implement IFormPlugin, or the
                // cast throws.
                ParentReportForm.FormMessage(ParentReportForm,
                    new FormMessageArgs(0, EFormMessageType.Open,
                    ((IFormPlugin)ParentForm).Info.IdForm, info.IdForm, GetParameters(info.UniqName, row)));
            }
        }

        /// <summary>
        /// Programmatic mode stops a header click from sorting by cell value, so only the row
        /// comparer decides the order.
        /// </summary>
        public void SetProgrammaticSort()
        {
            // Applies programmatic sorting to every column in the grid. The designer already sets
            // this mode on all fifteen designer columns.
            foreach (DataGridViewColumn col in Grid.Columns)
            {
                col.SortMode = DataGridViewColumnSortMode.Programmatic;
            }
        }

        public void FilterData(string txt)
        {
        }

        void ProgressCol_BeforeCellPaint(object sender, DevComponents.DotNetBar.Controls.BeforeCellPaintEventArgs e)
        {
            // The sender is cast to the progress column, and its Text and ColorTable are set from
            // its Value.
            DevComponents.DotNetBar.Controls.DataGridViewProgressBarXColumn prgCol = sender as DevComponents.DotNetBar.Controls.DataGridViewProgressBarXColumn;

            if (prgCol != null)
            {
                // The progress value is read in tenths of a percent: a Value of 573 is shown as
                // "57.3 %".
                double prc = prgCol.Value / 10.0;
                prgCol.Text = prc.ToString("F1") + " %";
                // The normal color table is used whatever the value is.
                prgCol.ColorTable = DevComponents.DotNetBar.eProgressBarItemColor.Normal;
            }
        }

        /// <summary>
        /// Replaces the header caption and all fifteen column captions. The menu item texts are set
        /// separately, from form info, in SetItemMenu.
        /// </summary>
        public override void Localize()
        {
            // Without a localizer, the designer's header texts stay as they are.
            if (LC.Localizer != null)
            {
                FuelAllPolHead.MainDescName = LC.Localizer["StdReports.OrgUnitShort"];
                ColumnCar.HeaderText = LC.Localizer["UserReports.FuelAllColumnCar"];
                ColumnShift.HeaderText = LC.Localizer["UserReports.FuelAllColumnShift"];
                ColumnWorkers.HeaderText = LC.Localizer["UserReports.FuelAllColumnWorkers"];
                ColFuelUsed.HeaderText = LC.Localizer["UserReports.FuelAllColFuelUsed"];
                ColFuelStart.HeaderText = LC.Localizer["UserReports.FuelAllColFuelStart"];
                ColFuelStop.HeaderText = LC.Localizer["UserReports.FuelAllColFuelStop"];
                ColFuelTank.HeaderText = LC.Localizer["UserReports.FuelAllColFuelTank"];
                ColFuelTankFleet.HeaderText = LC.Localizer["UserReports.FuelAllColFuelTankFleet"];
                ColTankDiff.HeaderText = LC.Localizer["UserReports.FuelAllColTankDiff"];
                ColFuelDown.HeaderText = LC.Localizer["UserReports.FuelAllColFuelDown"];
                ColWorkTime.HeaderText = LC.Localizer["UserReports.FuelAllColWorkTime"];
                ColFuelUsageAvgH.HeaderText = LC.Localizer["UserReports.FuelAllColFuelUsageAvgH"];
                ColRoutesLen.HeaderText = LC.Localizer["UserReports.FuelAllColRoutesLen"];
                ColFuelUsageAvg100Km.HeaderText = LC.Localizer["UserReports.FuelAllColFuelUsageAvg100Km"];
                ColFuelCombustionNorm.HeaderText = LC.Localizer["UserReports.FuelAllColFuelCombustionNorm"];
            }
        }

        #endregion

        /// <summary>
        /// Resets only the header. Grid rows stay until the next ShowResult call clears them.
        /// </summary>
        public override void ClearContent()
        {
            FuelAllPolHead.ClearContent();
        }

        /// <summary>
        /// Shows a run's results. It stores the parameters, writes the period into the header, then
        /// rebuilds the grid from the report data.
        /// </summary>
        public override void SetContent(IReportParameters param)
        {
            // Any other parameter type throws InvalidCastException here.
            mParams = (FuelAllPolParamsObj)param;
            // The header shows local time. ToLocalTime treats a DateTime of Unspecified kind as
            // UTC.
            FuelAllPolHead.DateFrom = mParams.DateStart.ToLocalTime();
            FuelAllPolHead.DateTo = mParams.DateStop.ToLocalTime();

            // Blanking the main name stops the header from showing a name left over from an
            // earlier run.
            FuelAllPolHead.MainName = "";

            // ReportData must be assigned before SetContent is called, because its MainList is
            // read here.
            ShowResult(mReportData.MainList, "");
        }

        /// <summary>
        /// Adds rows in list order, one for each item whose RowType matches a case below. An item
        /// with any other RowType adds no row and is skipped.
        /// </summary>
        private void ShowResult(FuelAllPolData list, string filter)
        {
            Grid.PerformLayout();
            // The grid is rebuilt from scratch on every call. The list's order decides where
            // group, sum and info rows appear.
            Grid.Rows.Clear();

            foreach (FuelDataItem item in list)
            {
                // The RowType decides the styling and which cells are written. For example, an
                // Owner item gets a highlighted row with the driver and fuel-level cells blanked.
                switch (item.RowType)
                {
                    case ERowType.Data:
                        FillCarRow(item);
                        break;
                    case ERowType.Empty:
                        FillEmptyRow(item);
                        break;
                    case ERowType.Owner:
                        FillOwnerRow(item);
                        break;
                    case ERowType.Total:
                        FillSumRow(item);
                        break;
                    case ERowType.Info:
                        FillInfoRow(item);
                        break;
                }
            }

            Grid.ResumeLayout();

            // Changing SelectionMode to a different value clears the grid's selection, so
            // switching away and back drops any row selected during the refill while keeping
            // full-row selection.
            Grid.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
            Grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        }

        /// <summary>
        /// Data rows are the only rows in which all fifteen cells are written, including shift,
        /// driver and both fuel levels. They use an 8.25 pt font from the grid's font family, with
        /// no background override.
        /// </summary>
        private void FillCarRow(FuelDataItem item)
        {
            // Rows.Add returns the new row's index, and the cells below are addressed through that
            // index.
            int i = Grid.Rows.Add();

            DataGridViewRow row = Grid.Rows[i];
            DataGridViewCellStyle style1 = new DataGridViewCellStyle();

            float fontsSize = 8.25f;
            style1.Font = new Font(Grid.Font.FontFamily.Name, fontsSize);
            // The style is set at row level, so the columns' own formats and alignments, such as
            // F1 for fuel, still apply to the cells.
            row.DefaultCellStyle = style1;

            // Cell indices follow the designer column order, from 0 (vehicle) to 14 (norm).
            // Reordering the columns requires updating every Fill*Row method.
            Grid.Rows[i].Cells[0].Value = item.RowName;
            Grid.Rows[i].Cells[1].Value = item.ShiftName;
            Grid.Rows[i].Cells[2].Value = item.WorkersNames;
            Grid.Rows[i].Cells[3].Value = item.FuelUsed;
            Grid.Rows[i].Cells[4].Value = item.FuelStart;
            Grid.Rows[i].Cells[5].Value = item.FuelStop;
            Grid.Rows[i].Cells[6].Value = item.FuelTank;
            Grid.Rows[i].Cells[7].Value = item.FuelTankFleet;
            Grid.Rows[i].Cells[8].Value = item.FuelTankDiff;
            Grid.Rows[i].Cells[9].Value = item.FuelDown;
            // The cell shows the formatted duration, or empty text when WorkTime is null. Tag
            // keeps the raw nullable TimeSpan next to it.
            Grid.Rows[i].Cells[10].Value = item.WorkTime.HasValue ? AGS.TimeSpanFormat(item.WorkTime.Value, true) : "";
            Grid.Rows[i].Cells[10].Tag = item.WorkTime;
            Grid.Rows[i].Cells[11].Value = item.FuelUsageAvgH;
            Grid.Rows[i].Cells[12].Value = item.RoutesLen;
            Grid.Rows[i].Cells[13].Value = item.FuelUsageAvg100Km;
            Grid.Rows[i].Cells[14].Value = item.FuelCombustionNorm;

            // Painting and GetParameters read the item back from the row Tag.
            Grid.Rows[i].Tag = item;
        }

        private void FillEmptyRow(FuelDataItem item)
        {
            // The blank row uses the grid's default styles, and none of its cells are written.
            int i = Grid.Rows.Add();

            // Empty rows hold no values. The Tag alone lets painting recognise them and remove
            // their borders.
            Grid.Rows[i].Tag = item;
        }

        /// <summary>
        /// Group rows leave the driver and start/stop levels blank, and leave the norm cell unset.
        /// </summary>
        private void FillOwnerRow(FuelDataItem item)
        {
            // Group rows use the summary background color, with a red selection background set for
            // the whole row.
            int i = Grid.Rows.Add();

            DataGridViewRow row = Grid.Rows[i];
            DataGridViewCellStyle rowStyle = new DataGridViewCellStyle();
            rowStyle.BackColor = AGS.Const.SumRowReportTableColor;
            rowStyle.SelectionBackColor = Color.Red;

            float fontsSize = 8.25f;
            rowStyle.Font = new Font(Grid.Font.FontFamily.Name, fontsSize);
            row.DefaultCellStyle = rowStyle;

            // The first cell gets its own left alignment, which overrides the column's bottom-left
            // alignment from the designer.
            DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
            cellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            cellStyle.Format = "F2";
            row.Cells[0].Style = cellStyle;

            Grid.Rows[i].Cells[0].Value = item.RowName;
            Grid.Rows[i].Cells[1].Value = item.ShiftName;
            // Blank strings, not null, are written to the driver cell and both fuel-level cells.
            Grid.Rows[i].Cells[2].Value = "";
            Grid.Rows[i].Cells[3].Value = item.FuelUsed;
            Grid.Rows[i].Cells[4].Value = "";
            Grid.Rows[i].Cells[5].Value = "";
            Grid.Rows[i].Cells[6].Value = item.FuelTank;
            Grid.Rows[i].Cells[7].Value = item.FuelTankFleet;
            Grid.Rows[i].Cells[8].Value = item.FuelTankDiff;
            Grid.Rows[i].Cells[9].Value = item.FuelDown;
            Grid.Rows[i].Cells[10].Value = item.WorkTime.HasValue ? AGS.TimeSpanFormat(item.WorkTime.Value, true) : "";
            Grid.Rows[i].Cells[10].Tag = item.WorkTime;
            Grid.Rows[i].Cells[11].Value = item.FuelUsageAvgH;
            Grid.Rows[i].Cells[12].Value = item.RoutesLen;
            Grid.Rows[i].Cells[13].Value = item.FuelUsageAvg100Km;

            Grid.Rows[i].Tag = item;
        }

        /// <summary>
        /// Sum rows leave the shift and norm cells unset and are drawn in bold.
        /// </summary>
        private void FillSumRow(FuelDataItem item)
        {
            // Sum rows share the summary background with group rows but are drawn in the grid's
            // font in bold.
            int i = Grid.Rows.Add();

            DataGridViewRow row = Grid.Rows[i];
            DataGridViewCellStyle rowStyle = new DataGridViewCellStyle();
            rowStyle.BackColor = AGS.Const.SumRowReportTableColor;

            float fontsSize = 8.25f;
            rowStyle.Font = new Font(Grid.Font.FontFamily.Name, fontsSize);
            rowStyle.Font = new Font(Grid.Font, FontStyle.Bold);
            row.DefaultCellStyle = rowStyle;

            DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
            cellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            cellStyle.Format = "F2";
            // Here the red selection background is set only on the first cell, whereas group rows
            // set it on the whole row.
            cellStyle.SelectionBackColor = Color.Red;
            row.Cells[0].Style = cellStyle;

            // Cell 1 is never written, so the shift cell of a sum row stays empty even in shift
            // mode.
            Grid.Rows[i].Cells[0].Value = item.RowName;
            Grid.Rows[i].Cells[2].Value = "";
            Grid.Rows[i].Cells[3].Value = item.FuelUsed;
            Grid.Rows[i].Cells[4].Value = "";
            Grid.Rows[i].Cells[5].Value = "";
            Grid.Rows[i].Cells[6].Value = item.FuelTank;
            Grid.Rows[i].Cells[7].Value = item.FuelTankFleet;
            Grid.Rows[i].Cells[8].Value = item.FuelTankDiff;
            Grid.Rows[i].Cells[9].Value = item.FuelDown;
            Grid.Rows[i].Cells[10].Value = item.WorkTime.HasValue ? AGS.TimeSpanFormat(item.WorkTime.Value, true) : "";
            Grid.Rows[i].Cells[10].Tag = item.WorkTime;
            Grid.Rows[i].Cells[11].Value = item.FuelUsageAvgH;
            Grid.Rows[i].Cells[12].Value = item.RoutesLen;
            Grid.Rows[i].Cells[13].Value = item.FuelUsageAvg100Km;

            Grid.Rows[i].Tag = item;
        }

        /// <summary>
        /// Info rows carry only a name in the first column.
        /// </summary>
        private void FillInfoRow(FuelDataItem item)
        {
            // Info rows use the info background color and a 7 pt bold font from the grid's font
            // family.
            int i = Grid.Rows.Add();

            DataGridViewRow row = Grid.Rows[i];
            DataGridViewCellStyle style1 = new DataGridViewCellStyle();
            style1.BackColor = AGS.Const.InfoRowReportTableColor;
            style1.Font = new Font(Grid.Font.FontFamily.Name, 7f, FontStyle.Bold);
            row.DefaultCellStyle = style1;

            DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
            cellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            cellStyle.Format = "F2";
            row.Cells[0].Style = cellStyle;

            // Apart from the name, every cell is left unset.
            Grid.Rows[i].Cells[0].Value = item.RowName;
            Grid.Rows[i].Tag = item;
        }

        /// <summary>
        /// Builds the parameter object for a detailed report from one grid row. The symbol picks
        /// the object's type, and the period always comes from the last SetContent parameters. For
        /// example, a Data row with IdMo 15 and the symbol RSLU_PO yields MOID 15, the row's
        /// MoName, MainTank true and OtherTank false.
        /// </summary>
        public override IReportParameters GetParameters(string symbol, object index)
        {
            FuelDataItem item = null;
            // An index of -1 means no row was selected when the menu was used, so the base
            // parameters are returned. The index must be a boxed int, or the cast throws.
            if ((int)index == -1) return base.GetParameters(symbol, index);
            // The index is used directly in Rows, so any value other than -1 must fall within the
            // grid's row range.
            item = Grid.Rows[(int)index].Tag as FuelDataItem;
            // Only Data rows open a detailed report. Empty, Info, Owner and Sum rows, and rows
            // without a FuelDataItem tag, return null.
            if (item == null) return null;
            if (item.RowType != ERowType.Data) return null;

            
            // These symbols must match the form names registered in InitContent. A Data row is
            // expected to carry IdMo, because .Value throws when it is null.
            if (symbol == "RZTU_POL")
            {
                // This report takes a list of vehicle ids, so the list holds only this row's
                // vehicle.
                return new RztuPolParamsObj
                {
                    DateStart = mParams.DateStart,
                    DateStop = mParams.DateStop,
                    AllCars = mParams.AllCars,
                    MOList = new List<int>() { item.IdMo.Value }
                };
            }

            if (symbol == "RSLU_PO")
            {
                return new RsluPoParamsObj
                {
                    DateStart = mParams.DateStart,
                    DateStop = mParams.DateStop,
                    MOID = item.IdMo.Value,
                    VehicleName = item.MoName,
                    MainTank = true,
                    OtherTank = false
                };
            }

            if (symbol == "RSCP_KPO")
            {
                // AggValue is passed as the fixed value 2 for this report.
                return new RscpKpoParamsObj
                {
                    DateStart = mParams.DateStart,
                    DateStop = mParams.DateStop,
                    MOID = item.IdMo.Value,
                    VehicleName = item.MoName,
                    AggValue = 2
                };
            }

            if (symbol == "RSLOT_PO")
            {
                return new RslotPoParamsObj
                {
                    DateStart = mParams.DateStart,
                    DateStop = mParams.DateStop,
                    MOID = item.IdMo.Value,
                    VehicleName = item.MoName
                };
            }

            // A Data row with a symbol matching none of the four above gets the base parameters.
            return base.GetParameters(symbol, index);
        }

        private void Grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // This opens the default report (MIReport1) for the currently selected row, not for
            // the cell that was clicked.
            MenuItem_Click(MIReport1, null);
        }

        /// <summary>
        /// Sorts the grid by the clicked column. The direction is taken from that column's sort
        /// glyph, which is updated first.
        /// </summary>
        private void Grid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            Grid.AllowUserToAddRows = true;

            // e.ColumnIndex identifies the clicked header's column in Grid.Columns.
            DataGridViewColumn newColumn = Grid.Columns[e.ColumnIndex];

            // Clicking cycles the direction: a column with no glyph or a descending glyph becomes
            // ascending, and an ascending one becomes descending.
            switch (newColumn.HeaderCell.SortGlyphDirection)
            {
                case SortOrder.Descending:
                    {
                        newColumn.HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                        break;
                    }
                case SortOrder.Ascending:
                    {
                        newColumn.HeaderCell.SortGlyphDirection = SortOrder.Descending;
                        break;
                    }
                case SortOrder.None:
                    {
                        newColumn.HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                        break;
                    }
                default:
                    {
                        newColumn.HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                        break;
                    }
            }

            // Glyphs on every other column are cleared, so only the column that was last sorted
            // shows a direction.
            foreach (DataGridViewColumn col in Grid.Columns)
            {
                // Columns are compared by Name, so column names must be unique for exactly one
                // glyph to remain.
                if (!col.Name.Equals(newColumn.Name))
                    col.HeaderCell.SortGlyphDirection = SortOrder.None;
            }

            // The comparer receives the direction just set and the clicked column. It sorts whole
            // rows, and each row keeps its FuelDataItem in Tag.
            Grid.Sort(new RowComparerFuelAllPolTable(newColumn.HeaderCell.SortGlyphDirection, newColumn));
            Grid.AllowUserToAddRows = false;

        }

        /// <summary>
        /// Obsługa malowania komórek tabeli
        /// </summary>
        private void Grid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // RowIndex is -1 for header cells, which have no item to inspect.
            if ((e.RowIndex >= 0) && (e.RowIndex < Grid.Rows.Count))
            {
                // A row without a FuelDataItem in its Tag keeps its default borders.
                FuelDataItem item = Grid.Rows[e.RowIndex].Tag as FuelDataItem;
                if (item != null)
                {
                    // Removing the right border makes Empty and Info rows read as one continuous
                    // band across the columns.
                    if ((item.RowType == ERowType.Empty) || (item.RowType == ERowType.Info))
                    {
                        e.AdvancedBorderStyle.Right = System.Windows.Forms.DataGridViewAdvancedCellBorderStyle.None;
                    }

                    // Empty rows also lose their bottom border, so they appear as a gap between
                    // groups.
                    if (item.RowType == ERowType.Empty)
                    {
                        e.AdvancedBorderStyle.Bottom = System.Windows.Forms.DataGridViewAdvancedCellBorderStyle.None;

                    }
                }
            }
        }

    }
}
