/*
 * Builds a safety-report table in a grid and keeps a hidden copy of it for export. SetContent
 * stores the parameters, shows the period dates in the header and walks the report data's main
 * list. Each item becomes a styled grid row chosen by its row type, and the row's Tag holds the
 * source item. RefreshGridCsv then copies the rows into a second grid, which InitContent gave
 * matching columns and set as the export table, so InitContent must run before SetContent. Column
 * sorting comes from clicks on the header-type row and also reorders the export grid and the data
 * list. Day rows can open a follow-up report through the context menu or a double-click.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;

using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.CommonComp;

using DevComponents.DotNetBar.Controls;

namespace Torlafen.Reports
{
    /// <summary>
    /// Raport na temat stanu bezpieczeństwa
    /// </summary>
    public class SafeWoTable : ReportContent, ILocalizable, IFormInitialize
    {
        /// <summary>
        /// Set only by the cast in SetContent. GetParameters reads its worker and profession
        /// settings, so a follow-up report can be opened only after SetContent has run.
        /// </summary>
        SafeWoParamsObj mParams;
        #region Comon.GridCols
        /// <summary>
        /// These indices follow the order in which InitializeComponent adds the columns to Grid.
        /// Every fill method, CellPainting's border ranges and Grid_Paint address cells by these
        /// numbers, so reordering the designer columns shifts all of them.
        /// </summary>
        private const int C_Workers = 0;
        private const int C_Cars = 1;
        private const int C_MinRating = 2;
        private const int C_ProgressRating = 3;
        private const int C_RoutesLen = 4;
        private const int C_RoutesCount = 5;
        private const int C_AvgSpeed = 6;
        private const int C_AvgRouteLen = 7;
        private const int C_MaxSpeed = 8;
        private const int C_TurnsRating = 9;
        private const int C_TurnsCnt  = 10;
        private const int C_BrakingRating = 11;
        private const int C_BrakingCnt = 12;
        private const int C_SpeedLimRaiting = 13;
        private const int C_SpeedLimCnt = 14;
        #endregion

        /// <summary>
        /// Sets the header and localizes, but unlike the parent-taking constructor it leaves the
        /// header's label name and header area visible.
        /// </summary>
        public SafeWoTable()
        {
            InitializeComponent();
            Header = SafeWoHead;
            Localize();
        }

        /// <summary>
        /// Used when the table is embedded in a parent dock report as table content. The header's
        /// label name and header area are hidden here.
        /// </summary>
        public SafeWoTable(FBaseDockReport parent)
            : base(parent, ContentType.Table)
        {
            InitializeComponent();

            Header = SafeWoHead;
            SafeWoHead.ShowLabelName(false);
            SafeWoHead.HideHeader();
            Localize();
        }

        /// <summary>
        /// The components container owns the context menu created in InitializeComponent, so
        /// disposing it here releases the menu before the base class disposes the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Must be set before SetContent, because ShowResult reads MainList. The column-header sort
        /// also reorders that list and calls RecalcPrintTable on it.
        /// </summary>
        private SafeWoDataSet mReportData;
        public SafeWoDataSet ReportData 
        {
            get { return mReportData; }
            set { mReportData = value; }
        }

        public  SafeWoParamsObj Params 
        {
            get { return mParams; }
            set { mParams = value; }
        }
  
        #region Grid`s Colmns and in Designer

        private RepHeader SafeWoHead;
        private DevComponents.DotNetBar.Controls.DataGridViewX Grid;
        /// <summary>
        /// Created at the end of InitializeComponent but never added to Controls. InitContent gives
        /// it columns, and RefreshGridCsv fills it with copies of Grid's rows for export.
        /// </summary>
        private DevComponents.DotNetBar.Controls.DataGridViewX GridCSV;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        /// <summary>
        /// Only this item is visible in the menu; the designer hides the other two. The
        /// double-click handler and the menu-opening handler act on this item alone.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem MIRep1;
        private System.Windows.Forms.ToolStripMenuItem MIRep2;
        private System.Windows.Forms.ToolStripMenuItem MIRep3;
      
        private System.Windows.Forms.DataGridViewTextBoxColumn ColWorkers;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColCars;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColMinRating;
        private DataGridViewProgressBarXColumn ColProgressRating;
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
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Wymagana metoda obs³ugi projektanta — nie nale¿y modyfikowaæ
        /// zawartoœci tej metody z edytorem kodu.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle23 = new System.Windows.Forms.DataGridViewCellStyle();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip( this.components );
            this.MIRep1 = new System.Windows.Forms.ToolStripMenuItem();
            this.MIRep2 = new System.Windows.Forms.ToolStripMenuItem();
            this.MIRep3 = new System.Windows.Forms.ToolStripMenuItem();
            this.Grid = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.SafeWoHead = new Torlafen.Reports.RepHeader();
            this.ColWorkers = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColCars = new System.Windows.Forms.DataGridViewTextBoxColumn();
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
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.MIRep1,
            this.MIRep2,
            this.MIRep3} );
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size( 101, 70 );
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler( this.contextMenuStrip1_Opening );
            // 
            // MIRep1
            // 
            this.MIRep1.Name = "MIRep1";
            this.MIRep1.Size = new System.Drawing.Size( 100, 22 );
            this.MIRep1.Text = "Rep1";
            // 
            // MIRep2
            // 
            this.MIRep2.Name = "MIRep2";
            this.MIRep2.Size = new System.Drawing.Size( 100, 22 );
            this.MIRep2.Text = "Rep2";
            this.MIRep2.Visible = false;
            // 
            // MIRep3
            // 
            this.MIRep3.Name = "MIRep3";
            this.MIRep3.Size = new System.Drawing.Size( 100, 22 );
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
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle5.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)) );
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.Color.Green;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.Grid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle5;
            this.Grid.ColumnHeadersHeight = 60;
            this.Grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.Grid.ColumnHeadersVisible = false;
            this.Grid.Columns.AddRange( new System.Windows.Forms.DataGridViewColumn[] {
            this.ColWorkers,
            this.ColCars,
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
            this.ColSpeedLimitCnt} );
            this.Grid.ContextMenuStrip = this.contextMenuStrip1;
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle8.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle8.Font = new System.Drawing.Font( "Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)) );
            dataGridViewCellStyle8.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle8.SelectionBackColor = System.Drawing.Color.Green;
            dataGridViewCellStyle8.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle8.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.Grid.DefaultCellStyle = dataGridViewCellStyle8;
            this.Grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Grid.GridColor = System.Drawing.Color.FromArgb( 198, 218, 234 );
            this.Grid.HighlightSelectedColumnHeaders = false;
            this.Grid.Location = new System.Drawing.Point( 0, 26 );
            this.Grid.MultiSelect = false;
            this.Grid.Name = "Grid";
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle9.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle9.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)) );
            dataGridViewCellStyle9.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle9.SelectionBackColor = System.Drawing.Color.Green;
            dataGridViewCellStyle9.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle9.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.Grid.RowHeadersDefaultCellStyle = dataGridViewCellStyle9;
            this.Grid.RowHeadersVisible = false;
            dataGridViewCellStyle10.SelectionBackColor = System.Drawing.Color.Green;
            this.Grid.RowsDefaultCellStyle = dataGridViewCellStyle10;
            this.Grid.RowTemplate.Height = 36;
            this.Grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.Grid.ShowCellToolTips = false;
            this.Grid.ShowEditingIcon = false;
            this.Grid.ShowRowErrors = false;
            this.Grid.Size = new System.Drawing.Size( 1309, 288 );
            this.Grid.TabIndex = 6;
            this.Grid.Scroll += new System.Windows.Forms.ScrollEventHandler(this.Grid_Scroll);
            this.Grid.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.Grid_CellMouseClick);
            this.Grid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler( this.Grid_CellDoubleClick );
            this.Grid.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler( this.Grid_ColumnHeaderMouseClick );
            this.Grid.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.Grid_RowPostPaint);
            this.Grid.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Grid_MouseUp);
            this.Grid.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.Grid_CellPainting);
            this.Grid.Paint += new System.Windows.Forms.PaintEventHandler(this.Grid_Paint);
            // 
            // SafeWoHead
            // 
            this.SafeWoHead.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.SafeWoHead.BackColor = System.Drawing.Color.White;
            this.SafeWoHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.SafeWoHead.Location = new System.Drawing.Point( 0, 0 );
            this.SafeWoHead.MainDescName = "Jednostka";
            this.SafeWoHead.MinimumSize = new System.Drawing.Size( 596, 25 );
            this.SafeWoHead.Name = "SafeWoHead";
            this.SafeWoHead.Size = new System.Drawing.Size( 1309, 26 );
            this.SafeWoHead.TabIndex = 5;
            // 
            // ColWorkers
            // 
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.ColWorkers.DefaultCellStyle = dataGridViewCellStyle11;
            this.ColWorkers.Frozen = true;
            this.ColWorkers.HeaderText = "Pracownicy";
            this.ColWorkers.Name = "ColWorkers";
            this.ColWorkers.ReadOnly = true;
            this.ColWorkers.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColWorkers.Width = 150;
            // 
            // ColCars
            // 
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.ColCars.DefaultCellStyle = dataGridViewCellStyle12;
            this.ColCars.HeaderText = "Pojazdy";
            this.ColCars.Name = "ColCars";
            this.ColCars.ReadOnly = true;
            this.ColCars.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ColCars.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColCars.Width = 200;
            // 
            // ColMinRating
            // 
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ColMinRating.DefaultCellStyle = dataGridViewCellStyle6;
            this.ColMinRating.HeaderText = "Minimalna ocena";
            this.ColMinRating.Name = "ColMinRating";
            this.ColMinRating.ReadOnly = true;
            this.ColMinRating.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColMinRating.Width = 80;
            // 
            // ColProgressRating
            // 
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ColProgressRating.DefaultCellStyle = dataGridViewCellStyle7;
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
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ColRoutesLen.DefaultCellStyle = dataGridViewCellStyle13;
            this.ColRoutesLen.HeaderText = "Długość tras [km]";
            this.ColRoutesLen.Name = "ColRoutesLen";
            this.ColRoutesLen.ReadOnly = true;
            this.ColRoutesLen.Width = 70;
            // 
            // ColRoutesCount
            // 
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ColRoutesCount.DefaultCellStyle = dataGridViewCellStyle14;
            this.ColRoutesCount.HeaderText = "Ilość tras";
            this.ColRoutesCount.Name = "ColRoutesCount";
            this.ColRoutesCount.ReadOnly = true;
            this.ColRoutesCount.Width = 70;
            // 
            // ColAvgSpeed
            // 
            dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ColAvgSpeed.DefaultCellStyle = dataGridViewCellStyle15;
            this.ColAvgSpeed.HeaderText = "Średnia prędkość";
            this.ColAvgSpeed.Name = "ColAvgSpeed";
            this.ColAvgSpeed.ReadOnly = true;
            this.ColAvgSpeed.Width = 70;
            // 
            // ColAvgRouteLen
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ColAvgRouteLen.DefaultCellStyle = dataGridViewCellStyle4;
            this.ColAvgRouteLen.HeaderText = "Średnia długość trasy";
            this.ColAvgRouteLen.Name = "ColAvgRouteLen";
            this.ColAvgRouteLen.ReadOnly = true;
            // 
            // ColMaxSpeed
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ColMaxSpeed.DefaultCellStyle = dataGridViewCellStyle2;
            this.ColMaxSpeed.HeaderText = "Maksymalna prędkość";
            this.ColMaxSpeed.Name = "ColMaxSpeed";
            this.ColMaxSpeed.ReadOnly = true;
            // 
            // ColTurnsRating
            // 
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ColTurnsRating.DefaultCellStyle = dataGridViewCellStyle3;
            this.ColTurnsRating.HeaderText = "Z ocena";
            this.ColTurnsRating.Name = "ColTurnsRating";
            this.ColTurnsRating.ReadOnly = true;
            this.ColTurnsRating.Width = 70;
            // 
            // ColTurnsCnt
            // 
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ColTurnsCnt.DefaultCellStyle = dataGridViewCellStyle1;
            this.ColTurnsCnt.HeaderText = "Z ilość";
            this.ColTurnsCnt.Name = "ColTurnsCnt";
            this.ColTurnsCnt.ReadOnly = true;
            this.ColTurnsCnt.Width = 70;
            // 
            // ColBrakingRating
            // 
            dataGridViewCellStyle23.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ColBrakingRating.DefaultCellStyle = dataGridViewCellStyle23;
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
            // SafeWoTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 1309, 314 );
            this.Controls.Add( this.Grid );
            this.Controls.Add( this.SafeWoHead );
            this.DoubleBuffered = true;
            this.Name = "SafeWoTable";
            this.Text = "SafeWoTable";
            this.contextMenuStrip1.ResumeLayout( false );
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
            this.ResumeLayout( false );
            this.GridCSV = new DevComponents.DotNetBar.Controls.DataGridViewX();

        }
        #endregion

        /// <summary>
        /// Metoda inicjalizuje domyślne wartości i tworzy kolekcję kolumn dla plików przeznaczonych do eksportu - kolekcja GridCSV.
        /// </summary>
        public override bool InitContent()
        {
            // Reassigned here as well as in the constructors, so the base class sees this header
            // whichever constructor built the table.
            Header = SafeWoHead;
            SetReportTitle(); 
            
            // Clears only the header's filled-in content. Grid rows are cleared later, in
            // ShowResult.
            ClearContent(); 
            // Looked up by name. The cast yields null if the column is not a progress-bar column,
            // and then the colour hook is not attached.
            DataGridViewProgressBarXColumn c = Grid.Columns["ColProgressRating"] as DataGridViewProgressBarXColumn;
            if (c != null)
            {
                // The colour hook sets the bar colour from the cell value each time a progress
                // cell is about to paint.
                c.BeforeCellPaint += new EventHandler<BeforeCellPaintEventArgs>(ProgressCol_BeforeCellPaint);
            }
            // The designer gives the rating column Automatic sorting. This call turns every column
            // to Programmatic, so rows are reordered only by Grid_ColumnHeaderMouseClick and its
            // comparers.
            SetProgrammaticSort(); 
            // One export column is added per grid column, by name and with null header text. The
            // same order lets RefreshGridCsv copy cell values by index.
            foreach(DataGridViewColumn col in Grid.Columns)
            {
                GridCSV.Columns.Add(col.Name, null); 
            }
            // The extension is started on the export grid only after all of its columns exist.
            DataGridViewXExtensions.InitiateExtension(GridCSV);
            // From here on the base class's table is the hidden export grid, not the visible one.
            GridTable = GridCSV;
            return true;
        }

        /// <summary>
        /// Looks up the form for the report name; if none is found the item is left untouched.
        /// Otherwise it takes the form's menu name and image, gets any non-empty suffix appended,
        /// and is bold when it is the default entry. Each call attaches another MenuItem_Click
        /// handler to the item's Click event.
        /// </summary>
        private void SetItemMenu(ToolStripItem item, string report, bool isDefault, string itemText, object special)
        {
            FormInfo fInfo = AGS.GetFormByName(report);
            if (fInfo == null)
                return;

            item.Text = fInfo.MenuItemName;
            item.Image = fInfo.Image;
            item.Tag = fInfo;
            item.Click += MenuItem_Click;

            // A null itemText would throw here; the short overload passes an empty string.
            if (itemText.Length > 0)
                item.Text += itemText;

            // The final Tag must be an ExtraTag, because MenuItem_Click casts it directly. It
            // pairs the form info with the caller's special parameter, which is later passed to
            // GetParameters.
            ExtraTag extTag = new ExtraTag(fInfo, special);
            item.Tag = extTag;

            if (isDefault)
                item.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            else
                item.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
        }

        /// <summary>
        /// Convenience overload that adds no suffix and no special parameter.
        /// </summary>
        private void SetItemMenu(ToolStripItem item, string report, bool isDefault)
        {
            SetItemMenu(item, report, isDefault, "", null);
        }

        /// <summary>
        /// Uses the first selected row's index, or -1 when nothing is selected, to build parameters
        /// for the target form. Then, after an access check, it asks the parent report to start
        /// that form, giving this form's id, the target id and the parameters.
        /// </summary>
        private void MenuItem_Click(object sender, EventArgs e)
        {
            int selIndex = -1;
            if (Grid.SelectedRows.Count > 0)
                selIndex = Grid.SelectedRows[0].Index;

            ToolStripItem item = sender as ToolStripItem;
            if (item == null)
                return;

            // An item never set up by SetItemMenu, such as the designer's MIRep1, has no Tag, so
            // clicking it does nothing.
            if (item.Tag == null)
                return;

            // Direct cast: a Tag of any other type throws InvalidCastException rather than being
            // ignored.
            ExtraTag extTag = (ExtraTag)item.Tag;

            FormInfo fInfo = extTag.FormInfo;

            if (fInfo != null)
            {

                // Parameters are built before the access check. A null result, such as a non-day
                // row, ends the click silently without the access message.
                object prms = GetParameters(fInfo.UniqName, selIndex, extTag.SpecialParams);

                if (prms == null)
                    return; 

                // The access message appears only when parameters were built, so clicks on rows
                // that yield no parameters never show it.
                if (!AGS.Glob.User.HasAccessToForm(fInfo))
                {
                    TorlafenMessageBox.Show(LC.Localizer["Common.NoPrivilages"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                    return;
                }
                // The hosting form is cast to IFormPlugin to supply the id of the form that starts
                // the new one. The built parameters travel with the StartForm message.
                ParentReportForm.FormMessage(ParentReportForm, new FormMessageArgs(0, EFormMessageType.StartForm, ((IFormPlugin)ParentForm).Info.IdForm, fInfo.IdForm, prms));
            }
        }

        /// <summary>
        /// Metoda ustawia tryb sortowania dla wszystkich kolumn
        /// </summary>
        public void SetProgrammaticSort()
        {
            // With every column Programmatic, a header click never sorts on its own. The glyph
            // direction is set by hand in the header-click handler.
            foreach (DataGridViewColumn col in Grid.Columns)
            {
                col.SortMode = DataGridViewColumnSortMode.Programmatic;
            }
        }
     

        /// <summary>
        /// Runs only when a localizer exists, replacing the designer's default header label.
        /// Without one, that default label stays.
        /// </summary>
        public override void Localize()
        {
            if (LC.Localizer != null)
            {
                SafeWoHead.MainDescName = LC.Localizer["StdReports.OrgUnitShort"];
            }
        }

        /// <summary>
        /// Metoda czyści szablon raportu z elementów wypełnionych danymi. 
        /// Szablon przygotowany jest do wstawienie nowych danych.
        /// </summary>
        public override void ClearContent()
        {
            // Only the header is cleared. Grid and export rows are replaced in ShowResult and
            // RefreshGridCsv.
            SafeWoHead.ClearContent();
        }

        /// <summary>
        /// The parameter object must be a SafeWoParamsObj, or the cast throws InvalidCastException.
        /// The order matters: the header is filled, Grid is rebuilt, the export grid is copied from
        /// the rebuilt Grid, and the title is set last.
        /// </summary>
        public override void SetContent(IReportParameters param)
        {
            mParams = (SafeWoParamsObj)param;
            // Start and stop are converted to local time for display. GetParameters converts a
            // row's day back to UTC for the follow-up report.
            SafeWoHead.DateFrom = mParams.DateStart.ToLocalTime();
            SafeWoHead.DateTo = mParams.DateStop.ToLocalTime();
            SafeWoHead.MainName = "";
            ShowResult(mReportData.MainList, ""); 
            RefreshGridCsv(); 
            SetReportTitle();
        }

        /// <summary>
        /// Clears all rows, then appends one row per list item, chosen by its RowType. Items of any
        /// row type not listed in the switch add no row, so the grid can have fewer rows than the
        /// list.
        /// </summary>
        private void ShowResult(List<SafeWoItemRow> list, string filter)
        {
            Grid.PerformLayout();
            Grid.Rows.Clear();
            foreach(SafeWoItemRow it in list)
            {
                switch(it.RowType)
                {
                    case ERowType.WoDailySummaryItem:
                        FillDataRow(it);
                        break; 
                    case ERowType.MoSummaryItemA: 
                        FillCarRow(it); 
                        break; 
                    case ERowType.MoWoDivider: 
                        FillEmptyRow(it); 
                        break; 
                    case ERowType.MoWoSummaryItemSumma: 
                        FillSumRow(it); 
                        break; 
                    case ERowType.MoWoCaption: 
                        FillInfoRow(it); 
                        break;  
                    case ERowType.MoCaption: 
                        FillHeader1Row(it); 
                        break; 
                    case ERowType.MoSummaryHeader:
                        FillHeader2Row(it);
                        break; 
                }
            }
            Grid.ResumeLayout(); 
             Grid.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
            Grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        }

        /// <summary>
        /// Returns without change when Grid has no rows or the export grid has no columns, which is
        /// the case if InitContent has not run. Otherwise the export rows are rebuilt as copies of
        /// Grid's rows.
        /// </summary>
        private void RefreshGridCsv()
        {
            if (Grid == null || Grid.Rows.Count <= 0)
                return;
            if (GridCSV == null || GridCSV.Columns.Count <= 0)
                return;
            GridCSV.Rows.Clear(); 
            foreach(DataGridViewRow r in Grid.Rows)
            {
                // The row is cloned for its structure and styles, then the Tag and each cell value
                // are copied explicitly by index. Matching column order between the two grids is
                // therefore required.
                int idx = GridCSV.Rows.Add(r.Clone());
                DataGridViewRow r2 = GridCSV.Rows[idx];
                r2.Tag = r.Tag;
                for (int i = 0; i < r.Cells.Count; i++)
                {
                    r2.Cells[i].Value = r.Cells[i].Value;
                }
            }
            // Drops the first copied row. For example, a Grid of 6 rows leaves 5 export rows,
            // holding Grid rows 2 to 6.
            GridCSV.Rows.RemoveAt(0); 
        }

        /// <summary>
        /// Bold 12pt green text for rating cells, aligned left or right as asked. The style and its
        /// Font are new on every call, so each cell gets its own.
        /// </summary>
        private DataGridViewCellStyle GreenStyle(bool left)
        {
            DataGridViewCellStyle res = new DataGridViewCellStyle();
            res.Font = new Font(Grid.Font.FontFamily.Name, 12f, FontStyle.Bold); 
            if (left)
                res.Alignment = DataGridViewContentAlignment.MiddleLeft;
            else
                res.Alignment = DataGridViewContentAlignment.MiddleRight;
            res.Format = "F0"; 
            res.Padding = new Padding(1, 1, 1, 1); 
            res.ForeColor = Color.FromArgb(0,174, 79);
            return res;
        }

        /// <summary>
        /// The non-bold variant, used for the per-100-km counts in ordinary rows.
        /// </summary>
        private DataGridViewCellStyle GreeyStyle()
        {
            return GreeyStyle(false);
        }

        /// <summary>
        /// Bold gives 9.75pt mid-grey for sum rows; otherwise 8.25pt silver. Both are left-aligned
        /// with the F0 format.
        /// </summary>
        private DataGridViewCellStyle GreeyStyle(bool bold)
        {
            DataGridViewCellStyle res = new DataGridViewCellStyle();
            if (bold)
            {
                res.Font = new Font(Grid.Font.FontFamily.Name, 9.75f, System.Drawing.FontStyle.Bold);
                res.ForeColor = Color.FromArgb(160, 160, 160);
            }
            else
            { 
                res.Font = new Font(Grid.Font.FontFamily.Name, 8.25f);
                res.ForeColor = Color.Silver;
            }
            res.Alignment = DataGridViewContentAlignment.MiddleLeft;
            res.Format = "F0";
            res.Padding = new Padding(1, 1, 1, 1);
            return res;
        }

        /// <summary>
        /// The right padding of 18 is reused as the progress bar's left margin in the fill methods,
        /// so changing it moves the bar too.
        /// </summary>
        private DataGridViewCellStyle ProgressStyle()
        {
            return new DataGridViewCellStyle() { Alignment = DataGridViewContentAlignment.MiddleCenter, Font = new Font(Grid.Font.FontFamily.Name, 9f), ForeColor = Color.FromArgb(96, 96, 96), Format = "F2", Padding = new Padding(0, 7, 18, 7) };
        }

        /// <summary>
        /// Used for the rating cell of caption and header rows, where the bar shows only a caption
        /// and no value.
        /// </summary>
        private DataGridViewCellStyle ProgressHeaderStyle()
        {
            return new DataGridViewCellStyle() { Alignment = DataGridViewContentAlignment.MiddleLeft, Font = new Font(Grid.Font.FontFamily.Name, 9f, FontStyle.Bold), ForeColor = Color.Black, WrapMode = DataGridViewTriState.True, Format = "F0", Padding = new Padding(50, 50, 50, 50) };

        }

        /// <summary>
        /// Bottom-left grey text for the caption that sits under each rating header, beside its
        /// count column.
        /// </summary>
        private DataGridViewCellStyle LightHeaderStyle()
        {
            return new DataGridViewCellStyle() { Alignment = DataGridViewContentAlignment.BottomLeft, Font = new Font(Grid.Font.FontFamily.Name, 9f), ForeColor = Color.DarkGray, WrapMode = DataGridViewTriState.True, Format = "F0", Padding = new Padding(1, 1, 1, 1) };

        }
        
        private DataGridViewCellStyle DefaultStyle()
        {
            return new DataGridViewCellStyle() { Font = new Font(Grid.Font.FontFamily.Name, 9f), Alignment = DataGridViewContentAlignment.MiddleLeft, Format = "F0", Padding = new Padding(1, 1, 1, 1), ForeColor = Color.Black };
        }

        private DataGridViewCellStyle DefaultSumStyle(bool left)
        {
            DataGridViewCellStyle res = new DataGridViewCellStyle();
            res.Font = new Font(Grid.Font.FontFamily.Name, 12f, FontStyle.Bold);
            if (left)
                res.Alignment = DataGridViewContentAlignment.MiddleLeft;
            else
                res.Alignment = DataGridViewContentAlignment.MiddleRight;
            res.Format = "F0";
            res.Padding = new Padding(1, 1, 1, 1);
            res.ForeColor = Color.Black; 
            return res;
        }

        /// <summary>
        /// Left-aligned form of the caption style. The row's background comes from the shared
        /// sum-row colour.
        /// </summary>
        private DataGridViewCellStyle HeadStyle()
        {
            return HeadStyle(DataGridViewContentAlignment.MiddleLeft); 
        }
        
        /// <summary>
        /// Bold 9pt black text, wrapped, on the shared sum-row background, with the alignment the
        /// caller passes.
        /// </summary>
        private DataGridViewCellStyle HeadStyle(DataGridViewContentAlignment aligment)
        {
            return new DataGridViewCellStyle() { Font = new Font(Grid.Font.FontFamily.Name, 9f, FontStyle.Bold), Alignment = aligment, Format = "F0", Padding = new Padding(1, 1, 1, 1), ForeColor = Color.Black, BackColor = AGS.Const.SumRowReportTableColor, WrapMode = DataGridViewTriState.True};

        }

        /// <summary>
        /// Builds the same style as HeadStyle with the same alignment. Grid_Paint also borrows its
        /// font and colour to draw the group captions.
        /// </summary>
        private DataGridViewCellStyle Header1Style(DataGridViewContentAlignment aligment)
        {

            return new DataGridViewCellStyle() { Font = new Font(Grid.Font.FontFamily.Name, 9f, FontStyle.Bold), Alignment = aligment, Format = "F0", Padding = new Padding(1, 1, 1, 1), ForeColor = Color.Black, BackColor = AGS.Const.SumRowReportTableColor, WrapMode = DataGridViewTriState.True};

        }

        /// <summary>
        /// Same as Header1Style but on a fixed near-white background. FillHeader2Row applies that
        /// colour to the rating cell as well, so the whole row matches.
        /// </summary>
        private DataGridViewCellStyle Header2Style(DataGridViewContentAlignment aligment)
        {

            return new DataGridViewCellStyle() { Font = new Font(Grid.Font.FontFamily.Name, 9f, FontStyle.Bold), Alignment = aligment, Format = "F0", Padding = new Padding(1, 1, 1, 1), ForeColor = Color.Black, BackColor = Color.FromArgb(251,252,253), WrapMode = DataGridViewTriState.True };

        }


        /// <summary>
        /// Rows with no route count, or with a count of 0, are handed to FillDataRowEmpty and show
        /// only the name. Every other row fills all columns, and a missing value shows as an empty
        /// string.
        /// </summary>
        private void FillDataRow(SafeWoItemRow item)
        {
            if (item.RoutesCount.HasValue && item.RoutesCount.Value == 0 || !item.RoutesCount.HasValue)
            {
                FillDataRowEmpty(item);
                return;
            }
            int idx = Grid.Rows.Add();
            DataGridViewRow r = Grid.Rows[idx];
            r.DefaultCellStyle = DefaultStyle();
            r.Height = 36;
            r.Cells[C_Workers].Value = item.RowName;
            r.Cells[C_Cars].Value = item.CarsNames;
            r.Cells[C_MinRating].Style = GreenStyle(true);
            r.Cells[C_MinRating].Value = item.MinRating.HasValue ? item.MinRating.Value.ToString() : "";
            r.Cells[C_ProgressRating].Style = ProgressStyle();
            // The rating is rounded to a whole number before becoming text. For example, 78.6
            // gives "79", and 78.5 gives "78" under Math.Round's default to-even rounding. A
            // missing rating gives an empty caption.
            string rating = item.Rating.HasValue ? Math.Round(item.Rating.Value, 0).ToString() : "";
            r.Cells[C_ProgressRating].Value = rating;
            // Only a progress-bar cell gets a caption and margins; any other cell type just keeps
            // the text value.
            DataGridViewProgressBarXCell progr = r.Cells[C_ProgressRating] as DataGridViewProgressBarXCell;
            if (progr != null)
            {
                progr.ShowCaption = true;
                progr.Caption = rating;
                progr.MarginLeft = ProgressStyle().Padding.Right;
                progr.MarginDown = 3;
                progr.Value = progr.Caption;
            }

            // F0 drops decimals with rounding, so 123.6 km shows "124". The per-100-km counts use
            // F1, so 2.34 shows "2.3".
            r.Cells[C_RoutesLen].Value = item.RoutesLen.HasValue ? String.Format("{0:F0}", item.RoutesLen.Value) : "";
            r.Cells[C_RoutesCount].Value = item.RoutesCount.HasValue ? item.RoutesCount.Value.ToString() : "";
            r.Cells[C_AvgSpeed].Value = item.AvgSpeed.HasValue ? String.Format("{0:F0}", item.AvgSpeed.Value) : "";
            r.Cells[C_AvgRouteLen].Value = item.AvgRouteLen.HasValue ? String.Format("{0:F0}", item.AvgRouteLen.Value) : "";
            r.Cells[C_MaxSpeed].Value = item.MaxSpeed.HasValue ? String.Format("{0:F0}", item.MaxSpeed.Value) : "";
            r.Cells[C_TurnsRating].Style = GreenStyle(false);
            r.Cells[C_TurnsRating].Value = item.TurnsRating.HasValue ? String.Format("{0:F0}", item.TurnsRating.Value) : "";
            r.Cells[C_TurnsCnt].Style = GreeyStyle();
            r.Cells[C_TurnsCnt].Value = item.TurnsCnt100km.HasValue ? String.Format("{0:F1}", item.TurnsCnt100km.Value) : "";
            r.Cells[C_BrakingRating].Style = GreenStyle(false); 
            r.Cells[C_BrakingRating].Value = item.BrakingRating.HasValue ? String.Format("{0:F0}", item.BrakingRating.Value) : "";
            r.Cells[C_BrakingCnt].Style = GreeyStyle();
            r.Cells[C_BrakingCnt].Value = item.BrakingCnt100km.HasValue ? String.Format("{0:F1}", item.BrakingCnt100km.Value) : "";
            r.Cells[C_SpeedLimRaiting].Style = GreenStyle(false);
            r.Cells[C_SpeedLimRaiting].Value = item.SpeedLimitRaiting.HasValue ? String.Format("{0:F0}", item.SpeedLimitRaiting.Value) : "";
            r.Cells[C_SpeedLimCnt].Style = GreeyStyle();
            r.Cells[C_SpeedLimCnt].Value = item.SpeedLimitCnt100km.HasValue ? String.Format("{0:F1}", item.SpeedLimitCnt100km.Value) : "";
            // The Tag carries the source item, which CellMouseClick, CellPainting, Grid_Paint, the
            // menu-opening handler, GetParameters and the export copy all read.
            Grid.Rows[idx].Tag = item;
        }
        /// <summary>
        /// Shows only the name. Every other cell stays empty, and the rating cell gets a
        /// left-aligned padded style with no bar caption.
        /// </summary>
        private void FillDataRowEmpty(SafeWoItemRow item)
        {
            int idx = Grid.Rows.Add();
            DataGridViewRow r = Grid.Rows[idx];
            r.DefaultCellStyle = DefaultStyle();
            r.Height = 36;
            r.Cells[C_Workers].Value = item.RowName;
            DataGridViewCellStyle progressStyle = new DataGridViewCellStyle();
            progressStyle.Alignment = DataGridViewContentAlignment.MiddleLeft; 
            progressStyle.Format = "F2"; 
            progressStyle.Padding = new Padding(50, 50, 50, 50);
            r.Cells[C_ProgressRating].Style = progressStyle; 
            Grid.Rows[idx].Tag = item;
        }

        /// <summary>
        /// Same layout as a day row, but the vehicles column shows how many ids IdMoList holds, and
        /// a null IdMoList throws. Unlike FillDataRow, there is no zero-route check here.
        /// </summary>
        private void FillCarRow(SafeWoItemRow item)
        {
            int idx = Grid.Rows.Add();
            DataGridViewRow r = Grid.Rows[idx];
            r.DefaultCellStyle = DefaultStyle();
            r.Height = 36;
            r.Cells[C_Workers].Value = item.RowName;
            r.Cells[C_Cars].Value = item.IdMoList.Count;
            r.Cells[C_MinRating].Style = GreenStyle(true);
            r.Cells[C_MinRating].Value = item.MinRating.HasValue ? item.MinRating.Value.ToString() : "";
            r.Cells[C_ProgressRating].Style = ProgressStyle();
            string rating = item.Rating.HasValue ? Math.Round(item.Rating.Value, 0).ToString() : "";
            r.Cells[C_ProgressRating].Value = rating;
            DataGridViewProgressBarXCell progr = r.Cells[C_ProgressRating] as DataGridViewProgressBarXCell;
            if (progr != null)
            {
                progr.ShowCaption = true;
                progr.Caption = rating;
                progr.MarginLeft = ProgressStyle().Padding.Right;
                progr.MarginDown = 3;
                progr.Value = progr.Caption;
            }

            r.Cells[C_RoutesLen].Value = item.RoutesLen.HasValue ? String.Format("{0:F0}", item.RoutesLen.Value) : "";
            r.Cells[C_RoutesCount].Value = item.RoutesCount.HasValue ? item.RoutesCount.Value.ToString() : "";
            r.Cells[C_AvgSpeed].Value = item.AvgSpeed.HasValue ? String.Format("{0:F0}", item.AvgSpeed.Value) : "";
            r.Cells[C_AvgRouteLen].Value = item.AvgRouteLen.HasValue ? String.Format("{0:F0}", item.AvgRouteLen.Value) : "";
            r.Cells[C_MaxSpeed].Value = item.MaxSpeed.HasValue ? String.Format("{0:F0}", item.MaxSpeed.Value) : "";
            r.Cells[C_TurnsRating].Style = GreenStyle(false);
            r.Cells[C_TurnsRating].Value = item.TurnsRating.HasValue ? String.Format("{0:F0}", item.TurnsRating.Value) : "";
            r.Cells[C_TurnsCnt].Style = GreeyStyle();
            r.Cells[C_TurnsCnt].Value = item.TurnsCnt100km.HasValue ? String.Format("{0:F1}", item.TurnsCnt100km.Value) : "";
            r.Cells[C_BrakingRating].Style = GreenStyle(false);
            r.Cells[C_BrakingRating].Value = item.BrakingRating.HasValue ? String.Format("{0:F0}", item.BrakingRating.Value) : "";
            r.Cells[C_BrakingCnt].Style = GreeyStyle();
            r.Cells[C_BrakingCnt].Value = item.BrakingCnt100km.HasValue ? String.Format("{0:F1}", item.BrakingCnt100km.Value) : "";
            r.Cells[C_SpeedLimRaiting].Style = GreenStyle(false);
            r.Cells[C_SpeedLimRaiting].Value = item.SpeedLimitRaiting.HasValue ? String.Format("{0:F0}", item.SpeedLimitRaiting.Value) : "";
            r.Cells[C_SpeedLimCnt].Style = GreeyStyle();
            r.Cells[C_SpeedLimCnt].Value = item.SpeedLimitCnt100km.HasValue ? String.Format("{0:F1}", item.SpeedLimitCnt100km.Value) : "";

            Grid.Rows[idx].Tag = item;
        }
        /// <summary>
        /// Total row: the default text is 12pt bold black, and the three ratings are black instead
        /// of green. The counts are bold grey, while the minimum rating stays green.
        /// </summary>
        private void FillSumRow(SafeWoItemRow item)
        {
            int idx = Grid.Rows.Add();
            DataGridViewRow r = Grid.Rows[idx];
            r.DefaultCellStyle = DefaultSumStyle(true);
            r.Height = 36;
            r.Cells[C_Workers].Value = item.RowName;
            // The vehicles column shows a count of ids, not names, as in car rows.
            r.Cells[C_Cars].Value = item.IdMoList.Count;
            r.Cells[C_MinRating].Style = GreenStyle(true);
            r.Cells[C_MinRating].Value = item.MinRating.HasValue ? item.MinRating.Value.ToString() : "";
            r.Cells[C_ProgressRating].Style = ProgressStyle();
            string rating = item.Rating.HasValue ? Math.Round(item.Rating.Value, 0).ToString() : "";
            r.Cells[C_ProgressRating].Value = rating;
            DataGridViewProgressBarXCell progr = r.Cells[C_ProgressRating] as DataGridViewProgressBarXCell;
            if (progr != null)
            {
                progr.ShowCaption = true;
                progr.Caption = rating;
                progr.MarginLeft = ProgressStyle().Padding.Right;
                progr.MarginDown = 3;
                progr.Value = progr.Caption;
            }

            r.Cells[C_RoutesLen].Value = item.RoutesLen.HasValue ? String.Format("{0:F0}", item.RoutesLen.Value) : "";
            r.Cells[C_RoutesCount].Value = item.RoutesCount.HasValue ? item.RoutesCount.Value.ToString() : "";
            r.Cells[C_AvgSpeed].Value = item.AvgSpeed.HasValue ? String.Format("{0:F0}", item.AvgSpeed.Value) : "";
            r.Cells[C_AvgRouteLen].Value = item.AvgRouteLen.HasValue ? String.Format("{0:F0}", item.AvgRouteLen.Value) : "";
            r.Cells[C_MaxSpeed].Value = item.MaxSpeed.HasValue ? String.Format("{0:F0}", item.MaxSpeed.Value) : "";
            r.Cells[C_TurnsRating].Style = DefaultSumStyle(false);
            r.Cells[C_TurnsRating].Value = item.TurnsRating.HasValue ? String.Format("{0:F0}", item.TurnsRating.Value) : "";
            r.Cells[C_TurnsCnt].Style = GreeyStyle(true);
            r.Cells[C_TurnsCnt].Value = item.TurnsCnt100km.HasValue ? String.Format("{0:F1}", item.TurnsCnt100km.Value) : "";
            r.Cells[C_BrakingRating].Style = DefaultSumStyle(false); 
            r.Cells[C_BrakingRating].Value = item.BrakingRating.HasValue ? String.Format("{0:F0}", item.BrakingRating.Value) : "";
            r.Cells[C_BrakingCnt].Style = GreeyStyle(true);
            r.Cells[C_BrakingCnt].Value = item.BrakingCnt100km.HasValue ? String.Format("{0:F1}", item.BrakingCnt100km.Value) : "";
            r.Cells[C_SpeedLimRaiting].Style = DefaultSumStyle(false);
            r.Cells[C_SpeedLimRaiting].Value = item.SpeedLimitRaiting.HasValue ? String.Format("{0:F0}", item.SpeedLimitRaiting.Value) : "";
            r.Cells[C_SpeedLimCnt].Style = GreeyStyle(true);
            r.Cells[C_SpeedLimCnt].Value = item.SpeedLimitCnt100km.HasValue ? String.Format("{0:F1}", item.SpeedLimitCnt100km.Value) : "";

            Grid.Rows[idx].Tag = item;
        }

        /// <summary>
        /// Section caption row: column titles are written as cell values, with the row's name in
        /// the first cell. The rating cell shows its title as the progress-bar caption instead of
        /// as text.
        /// </summary>
        private void FillInfoRow(SafeWoItemRow item)
        {
            int idx = Grid.Rows.Add();
            DataGridViewRow r = Grid.Rows[idx];
            r.DefaultCellStyle = HeadStyle();
            r.Height = 40;
            r.Cells[0].Value = item.RowName;
            r.Cells[C_Cars].Value = "Pojazdy";
            r.Cells[C_MinRating].Value = "Minimalna ocena";
            r.Cells[C_ProgressRating].Style = ProgressHeaderStyle();
            r.Cells[C_ProgressRating].Value = "";
            DataGridViewProgressBarXCell progr = r.Cells[C_ProgressRating] as DataGridViewProgressBarXCell;

            if (progr != null)
            {
                progr.ShowCaption = true;
                progr.Caption = "OCENA [pkt]";
                progr.MarginLeft = 2;
                progr.MarginDown = 0;
                progr.Value = progr.Caption;
            }
            r.Cells[C_RoutesLen].Value = "Długość tras [km]";
            r.Cells[C_RoutesCount].Value = "Ilość tras";
            r.Cells[C_AvgSpeed].Value = "Średnia prędkość";
            r.Cells[C_AvgRouteLen].Value = "Średnia długość trasy";
            r.Cells[C_MaxSpeed].Value = "Maksymalna prędkość";
            r.Cells[C_TurnsRating].Style = HeadStyle( DataGridViewContentAlignment.BottomRight);
            r.Cells[C_TurnsRating].Value = "OCENA";
            r.Cells[C_TurnsCnt].Style = LightHeaderStyle(); 
            r.Cells[C_TurnsCnt].Value = "sytuacji na [100 km]";
            r.Cells[C_BrakingRating].Style = HeadStyle(DataGridViewContentAlignment.BottomRight);
            r.Cells[C_BrakingRating].Value = "OCENA";
            r.Cells[C_BrakingCnt].Style = LightHeaderStyle();
            r.Cells[C_BrakingCnt].Value = "sytuacji na [100 km]";
            r.Cells[C_SpeedLimRaiting].Style = HeadStyle(DataGridViewContentAlignment.BottomRight);
            r.Cells[C_SpeedLimRaiting].Value = "OCENA";
            r.Cells[C_SpeedLimCnt].Style = LightHeaderStyle();
            r.Cells[C_SpeedLimCnt].Value = "sytuacji na [100 km]";
            r.Tag = item;
        }

        /// <summary>
        /// A spacer row with no values. CellPainting removes the left and right borders of all its
        /// cells, so it paints as a blank band.
        /// </summary>
        private void FillEmptyRow(SafeWoItemRow item)
        {
            int idx = Grid.Rows.Add();
            DataGridViewRow r = Grid.Rows[idx];
            DataGridViewCellStyle progressStyle = new DataGridViewCellStyle();
            progressStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            progressStyle.Format = "F2";
            progressStyle.Padding = new Padding(50, 50, 50, 50);
            r.Cells[C_ProgressRating].Style = progressStyle;
            Grid.Rows[idx].Tag = item;
        }

        /// <summary>
        /// Top caption row, 70 px tall. Only the name and one statistics label go into cells; the
        /// three group titles over the rating and count pairs are drawn by Grid_Paint.
        /// </summary>
        private void FillHeader1Row(SafeWoItemRow item)
        {
            int idx = Grid.Rows.Add();
            DataGridViewRow r = Grid.Rows[idx];

            // Frozen rows stay in view when the grid scrolls, and in a DataGridView freezing a row
            // also freezes every row above it.
            r.Frozen = true; 
            r.DefaultCellStyle = Header1Style(DataGridViewContentAlignment.MiddleCenter);
            r.Height = 70;
            r.Cells[C_Workers].Value = item.RowName;
            r.Cells[C_Cars].Value = "";
            r.Cells[C_MinRating].Value = "";
            r.Cells[C_ProgressRating].Style = ProgressHeaderStyle();
            r.Cells[C_ProgressRating].Value = "";
            DataGridViewProgressBarXCell progr = r.Cells[C_ProgressRating] as DataGridViewProgressBarXCell;

            if (progr != null)
            {
                progr.ShowCaption = true;
                progr.Caption = "";
                progr.MarginLeft = 2;
                progr.MarginDown = 0;
                progr.Value = progr.Caption;
            }
            r.Cells[C_RoutesLen].Value = "Statystyki"; 
            r.Cells[C_RoutesCount].Value = "";
            r.Cells[C_AvgSpeed].Value = "";
            r.Cells[C_AvgRouteLen].Value = "";
            r.Cells[C_MaxSpeed].Value = "";
            r.Cells[C_TurnsRating].Value = "";
            r.Cells[C_TurnsCnt].Value = "";
            r.Cells[C_BrakingRating].Value = "";
            r.Cells[C_BrakingCnt].Value = "";
            r.Cells[C_SpeedLimRaiting].Value = "";
            r.Cells[C_SpeedLimCnt].Value = "";
            r.Tag = item;
        }

        /// <summary>
        /// Column-title row. CellMouseClick treats a click on any of its cells as a column-header
        /// click, because the grid's real column headers are hidden.
        /// </summary>
        private void FillHeader2Row(SafeWoItemRow item)
        {
            int idx = Grid.Rows.Add();
            DataGridViewRow r = Grid.Rows[idx];

            r.Frozen = true; 
            r.DefaultCellStyle = Header2Style(DataGridViewContentAlignment.MiddleLeft);
            r.Height = 40;
            r.Cells[C_Workers].Value = item.RowName;
            r.Cells[C_Cars].Value = "Pojazdy";
            r.Cells[C_MinRating].Value = "Minimalna ocena";
            r.Cells[C_ProgressRating].Style = ProgressHeaderStyle();
            // The style was just assigned, so its background is set to match the Header2Style
            // colour for the rest of the row.
            r.Cells[C_ProgressRating].Style.BackColor = Color.FromArgb(251, 252, 253);
            r.Cells[C_ProgressRating].Value = "";
            DataGridViewProgressBarXCell progr = r.Cells[C_ProgressRating] as DataGridViewProgressBarXCell;

            if (progr != null)
            {
                progr.ShowCaption = true;
                progr.Caption = "OCENA [pkt]";
                progr.MarginLeft = 2;
                progr.MarginDown = 0;
                progr.Value = progr.Caption;
            }
            r.Cells[C_RoutesLen].Value = "Długość tras [km]";
            r.Cells[C_RoutesCount].Value = "Ilość tras";
            r.Cells[C_AvgSpeed].Value = "Średnia prędkość";
            r.Cells[C_AvgRouteLen].Value = "Średnia długość trasy";
            r.Cells[C_MaxSpeed].Value = "Maksymalna prędkość";
            r.Cells[C_TurnsRating].Style = Header2Style(DataGridViewContentAlignment.BottomRight);
            r.Cells[C_TurnsRating].Value = "OCENA";
            r.Cells[C_TurnsCnt].Style = LightHeaderStyle();
            r.Cells[C_TurnsCnt].Value = "sytuacji na [100 km]";
            r.Cells[C_BrakingRating].Style = Header2Style(DataGridViewContentAlignment.BottomRight);
            r.Cells[C_BrakingRating].Value = "OCENA";
            r.Cells[C_BrakingCnt].Style = LightHeaderStyle();
            r.Cells[C_BrakingCnt].Value = "sytuacji na [100 km]";
            r.Cells[C_SpeedLimRaiting].Style = Header2Style(DataGridViewContentAlignment.BottomRight);
            r.Cells[C_SpeedLimRaiting].Value = "OCENA";
            r.Cells[C_SpeedLimCnt].Style = LightHeaderStyle();
            r.Cells[C_SpeedLimCnt].Value = "sytuacji na [100 km]";
            r.Tag = item;
        }

        /// <summary>
        /// Metoda zwraca parametry dla raportu.
        /// Parametr index jest indeksem pierwszego obiektu zaznaczonego w tabeli.
        /// Zwracane są odpowiednie parametry w zależności od przekazanego symbolu (id) raportu.
        /// </summary>
        /// <param name="symbol">Znak rozpoznawczy raportu-klasa parametrów</param>
        /// <param name="index">Indeks w kolekcji gridu</param>
        public object GetParameters(string symbol, object index, object special)
        {
            // The index arrives as an object and is unboxed to int, so a value of any other type
            // throws. The value -1 means no selection and defers to the base class.
            if ((int)index == -1)
                return base.GetParameters(symbol, index); 
            // An index outside the row range throws. A row without a SafeWoItemRow Tag yields
            // null.
            SafeWoItemRow r = Grid.Rows[(int)index].Tag as SafeWoItemRow;
            if (r == null)
                return null; 

            // Only the "RTR_PR" report gets parameters, and only from a day row. Every other
            // symbol or row type returns null, and the caller then does nothing.
            if (symbol == "RTR_PR")
            {
                if (r == null || r.RowType != ERowType.WoDailySummaryItem)
                    return null;
                RtrPrParamsObj res = new RtrPrParamsObj();
                // The follow-up covers the row's whole day, from local 00:00:00 to 23:59:59 (next
                // midnight minus one second), each converted to UTC.
                res.DateStart = r.Day.Date.ToUniversalTime();
                res.DateStop = r.Day.Date.AddDays(1).AddSeconds(-1).ToUniversalTime();
                
                // Worker settings come from the current report's parameters. WorkersList is copied
                // into a new list, while TagsList is passed as the same list object.
                res.AllProffesions = mParams.AllWorkers;
                res.TagsList = mParams.ProfList;
                res.WorkersList = new List<int>(mParams.WorkersList);
                return res;
            }
            return null;
        }

   
        /// <summary>
        /// The clicked cell is not used. The row acted on is the grid's current selection, which
        /// full-row selection has already moved to the clicked row.
        /// </summary>
        private void Grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A double-click acts like choosing the first menu item, whether or not that item is
            // enabled. GetParameters returning null for non-day rows is what keeps other rows
            // from opening anything.
            MenuItem_Click(MIRep1, null); 
        }

        /// <summary>
        /// Cycles the clicked column's glyph from None to Ascending, Ascending to Descending, and
        /// Descending back to Ascending, then clears every other column's glyph. Both grids and the
        /// data list are then sorted in that direction, so display, export and print stay in the
        /// same order.
        /// </summary>
        private void Grid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            this.Grid.AllowUserToAddRows = true;
            DataGridViewColumn col = Grid.Columns[e.ColumnIndex];
         
            SortOrder oldOrder = col.HeaderCell.SortGlyphDirection;
            switch (oldOrder)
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
                {
                    c.HeaderCell.SortGlyphDirection = SortOrder.None;
                }
            }
            // The export grid is sorted with the same direction and the same column object, so its
            // row order follows the visible grid.
            Grid.Sort(new RowComparerSafeWoTable(col.HeaderCell.SortGlyphDirection, col));
            GridCSV.Sort(new RowComparerSafeWoTable(col.HeaderCell.SortGlyphDirection, col));
            this.Grid.AllowUserToAddRows = false;

            // The data list is sorted by column index and the print table is rebuilt from it, so a
            // later SetContent or print uses the new order.
            mReportData.MainList.Sort(new SafeWoItemRowComparer(e.ColumnIndex, col.HeaderCell.SortGlyphDirection));

            mReportData.RecalcPrintTable(); 
        }

        /// <summary>
        /// Column headers are hidden, so only a click on the header-type row starts a sort, using
        /// the clicked cell's column index. Clicks on other rows do nothing here.
        /// </summary>
        private void Grid_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            SafeWoItemRow it = Grid.Rows[e.RowIndex].Tag as SafeWoItemRow;

            if (it != null && it.RowType == ERowType.MoSummaryHeader)
            {
                Grid_ColumnHeaderMouseClick(sender, e);
            }
        }

        /// <summary>
        /// Changes border styles only and does not mark the paint as handled, so the grid still
        /// paints each cell itself with the changed borders.
        /// </summary>
        private void Grid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {

            // Skips header cells, whose row index is -1.
            if (e.RowIndex >= 0 && e.RowIndex < Grid.Rows.Count)
            {

                // Columns 0 to 7 and the three rating columns lose their vertical borders. Only
                // the max-speed column and the three count columns keep them, which visually pairs
                // each rating with the count to its right.
                if (e.ColumnIndex >= C_Workers && e.ColumnIndex < C_MaxSpeed ||
                    e.ColumnIndex == C_TurnsRating || e.ColumnIndex == C_BrakingRating || e.ColumnIndex == C_SpeedLimRaiting)
                {
                    e.AdvancedBorderStyle.Right = DataGridViewAdvancedCellBorderStyle.None;
                    e.AdvancedBorderStyle.Left = DataGridViewAdvancedCellBorderStyle.None;
                }

                SafeWoItemRow it = Grid.Rows[e.RowIndex].Tag as SafeWoItemRow;
                if (it != null)
                {
                    switch (it.RowType)
                    {
                        case ERowType.MoWoDivider:
                            e.AdvancedBorderStyle.Right = DataGridViewAdvancedCellBorderStyle.None;
                            e.AdvancedBorderStyle.Left = DataGridViewAdvancedCellBorderStyle.None;
                        break; 
                    }
                }
            }
        }

        /// <summary>
        /// Draws the three group titles directly onto the grid, each spanning a rating column and
        /// its count column on the first caption row. They are drawn over the grid and are not
        /// stored in any cell.
        /// </summary>
        private void Grid_Paint(object sender, PaintEventArgs e)
        {
            DataGridViewX iGrid = sender as DataGridViewX;
            DataGridViewCellStyle headrStyle = Header1Style(DataGridViewContentAlignment.MiddleCenter);
            foreach (DataGridViewRow r in iGrid.Rows)
            {
                SafeWoItemRow row = r.Tag as SafeWoItemRow; 
                if (row != null && row.RowType == ERowType.MoCaption)
                {
                    StringFormat f = new StringFormat();
                    f.Alignment = StringAlignment.Center;
                    f.LineAlignment = StringAlignment.Center; 

                    DataGridViewColumn turns1 = iGrid.Columns[C_TurnsRating];
                    DataGridViewColumn turns2 = iGrid.Columns[C_TurnsCnt];

                    // A cell that is not on screen has an empty display rectangle, so the title is
                    // skipped when both cells of a pair are scrolled out.
                    Rectangle rectT1 = iGrid.GetCellDisplayRectangle(C_TurnsRating, r.Index, false);
                    Rectangle rectT2 = iGrid.GetCellDisplayRectangle(C_TurnsCnt, r.Index, false);
                    if (rectT1.Width != 0 || rectT2.Width != 0)
                    { 
                        // The title is drawn only when the rating cell itself has a positive
                        // position. If only the count cell is visible, no title is drawn.
                        if (rectT1.X > 0 && rectT1.Y > 0)
                        {
                            // The rectangle is widened to the pair's combined width, for example
                            // 70 + 70 = 140 px, so the centred text spans both columns.
                            rectT1.Width = turns1.Width + turns2.Width;
                            e.Graphics.DrawString("Ostre zakręty ", headrStyle.Font, new SolidBrush(headrStyle.ForeColor), rectT1, f);
                        }
                    }

                    DataGridViewColumn brake1 = iGrid.Columns[C_BrakingRating];
                    DataGridViewColumn brake2 = iGrid.Columns[C_BrakingCnt];

                    Rectangle rectB1 = iGrid.GetCellDisplayRectangle(C_BrakingRating, r.Index, false);
                    Rectangle rectB2 = iGrid.GetCellDisplayRectangle(C_BrakingCnt, r.Index, false);
                    if (rectB1.Width != 0 || rectB2.Width != 0)
                    {
                        if (rectB1.X > 0 && rectB1.Y > 0)
                        {
                            rectB1.Width = brake1.Width + brake2.Width;
                            e.Graphics.DrawString("Nagłe hamowania", headrStyle.Font, new SolidBrush(headrStyle.ForeColor), rectB1, f);
                        }
                    }

                    DataGridViewColumn speedL1 = iGrid.Columns[C_SpeedLimRaiting];
                    DataGridViewColumn speedL2 = iGrid.Columns[C_SpeedLimCnt];

                    Rectangle rectS1 = iGrid.GetCellDisplayRectangle(C_SpeedLimRaiting, r.Index, false);
                    Rectangle rectS2 = iGrid.GetCellDisplayRectangle(C_SpeedLimCnt, r.Index, false);
                    if (rectS1.Width != 0 || rectS2.Width != 0)
                    {
                        if (rectS1.X > 0 && rectS1.Y > 0)
                        {
                            rectS1.Width = speedL1.Width + speedL2.Width;
                            e.Graphics.DrawString("Przekroczenie dozwolonej prędkości powyżej 50 km/h", headrStyle.Font, new SolidBrush(headrStyle.ForeColor), rectS1, f);
                        }
                    }

                    // Only the first caption row found gets the titles.
                    break; 
                }
            }
        }

        /// <summary>
        /// Picks the bar colour from the value by thresholds: below 0 is Normal, 0 to 69 is Error,
        /// 70 to 79 is Paused, and 80 or more is Normal. For example, 65 is Error, 75 is Paused and
        /// 92 is Normal.
        /// </summary>
        private void ProgressCol_BeforeCellPaint(object sender, BeforeCellPaintEventArgs e)
        {
            DataGridViewProgressBarXColumn progCol = sender as DataGridViewProgressBarXColumn; 
            if (progCol != null)
            {
                progCol.ColorTable = DevComponents.DotNetBar.eProgressBarItemColor.Normal;
                int val = progCol.Value; 
                if (val >= 0)
                {
                    progCol.ColorTable = DevComponents.DotNetBar.eProgressBarItemColor.Error; 
                }
                if (val >= 70)
                {
                    progCol.ColorTable = DevComponents.DotNetBar.eProgressBarItemColor.Paused;
                }
                if (val >= 80)
                {
                    progCol.ColorTable = DevComponents.DotNetBar.eProgressBarItemColor.Normal; 
                }
            }
        }

        private void Grid_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {

        }

        private void Grid_Scroll(object sender, ScrollEventArgs e)
        {
        }

    
        /// <summary>
        /// Refresh repaints the whole grid, which also redraws the group titles that Grid_Paint
        /// draws over the caption row.
        /// </summary>
        private void Grid_MouseUp(object sender, MouseEventArgs e)
        {
            Grid.Refresh();
        }


        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The first menu item is enabled only when the selected row is a day row, which is
            // the only kind GetParameters builds parameters for.
            if (Grid.SelectedRows.Count <= 0)
            {
                // With no selected row, the first item is disabled.
                MIRep1.Enabled = false;
                return;
            }
            SafeWoItemRow it = Grid.SelectedRows[0].Tag as SafeWoItemRow;
            // A selected row without a SafeWoItemRow Tag leaves the item enabled or disabled as
            // the previous opening left it.
            if (it == null)
                return;
            if (it.RowType != ERowType.WoDailySummaryItem)
            {
                MIRep1.Enabled = false;
                return;
            }
            else
            {
                MIRep1.Enabled = true; 
            }
        }

        private void SetReportTitle()
        {
            // Called from InitContent and from SetContent, so the title follows the current
            // localizer text.
            ReportTitle = String.Format("{0}", LC.Localizer["StdReports.SAFE_WO_Label"]);
        }
    }
}
