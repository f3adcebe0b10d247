/*
 * Shows a refuelling comparison report as a grid. Each row compares a refuelling seen by GPS with
 * the fleet record, and rows are grouped by department, vehicle, sum, info and empty rows.
 * InitContent sets the title, checks form access and wires the context menu items. SetContent
 * stores the parameters and calls ShowResult over ReportData.MainList. ShowResult sends each item
 * to a Fill method by its RowType, and every Fill method puts the item into the row's Tag. The
 * mouse, double-click and menu handlers read that Tag and mParams, so ReportData must be assigned
 * and SetContent called before the grid is used.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Globalization;
using System.Diagnostics;

using Torlafen.Kernel;
using Torlafen.Reports;
using Torlafen.LangTools;
using Torlafen.CommonComp;
using Torlafen.Plugins;
using Torlafen.FleetMgr;

namespace Torlafen.UserReports
{
    /// <summary>
    /// Raport grupujący dane wg jednostek organizacyjnych.
    /// </summary>
    public partial class TankGSTable :
        ReportContent, ILocalizable, IFormInitialize
    {
        /// <summary>
        /// Wymagane pole projektanta.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Wys&#322;ane parametry listy TankGSTable.
        /// </summary>
        private TankGSParamsObj mParams;
        /// <summary>
        /// Nagłówek raportu.
        /// </summary>
        private Torlafen.Reports.RepHeader TankGSHead;
        /// <summary>
        /// Tabela raportu.
        /// </summary>
        private DevComponents.DotNetBar.Controls.DataGridViewX Grid;
        /// <summary>
        /// Context menu attached to Grid. Grid_CellMouseDown rebuilds which items are visible from
        /// the selected row's type.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        /// <summary>
        /// MIMap is wired twice: in the designer to the empty MIMap_Click, and in InitContent to
        /// MenuItem_Click, but only when the form it targets is registered.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem MIMap;
        private System.Windows.Forms.ToolStripMenuItem MIOutMap;
        private System.Windows.Forms.ToolStripMenuItem MIParams;
        private System.Windows.Forms.ToolStripMenuItem MIOrgDetails;
        private System.Windows.Forms.ToolStripMenuItem MICarDetails;
        private System.Windows.Forms.ToolStripMenuItem MINote;
        /// <summary>
        /// Kolumna OrgUnit.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn ColOrgUnit;
        /// <summary>
        /// Kolumna Car.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn ColCar;
        /// <summary>
        /// Kolumna Worker.
        /// </summary>
        private DevComponents.DotNetBar.Controls.DataGridViewLabelXColumn ColWorkers;
        /// <summary>
        /// Kolumna ColTankDateGPS.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn ColTankDateGPS;
        /// <summary>
        /// Kolumna ColFuelTank.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn ColFuelTank;
        /// <summary>
        /// Kolumna ColTankDateFleet.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn ColTankDateFleet;
        /// <summary>
        /// Kolumna ColFuelTankFleet.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn ColFuelTankFleet;
        /// <summary>
        /// Kolumna ColFuelPrecisionNorm.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn ColFuelPrecisionNorm;
        /// <summary>
        /// Percent columns receive strings that are already formatted, such as "4.5 %", so the
        /// column's F1 format does not change them.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn ColFuelPrecisionNormPercent;
        /// <summary>
        /// Difference in litres between the GPS and fleet refuelling, filled for fuel, vehicle, sum
        /// and department rows.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn ColTankDiff;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColTankDiffPercent;
        /// <summary>
        /// Kolumna StatusImg.
        /// </summary>
        private System.Windows.Forms.DataGridViewImageColumn ColStatusImg;
        /// <summary>
        /// Kolumna Note.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn ColNote;
        /// <summary>
        /// Fuel level columns. Their header unit is switched between litres and percent by
        /// SetColumnsNames.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn ColFuelStart;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColFuelStop;
        /// <summary>
        /// Kolumna Counter.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn ColCounter;
        /// <summary>
        /// Kolumna ColLocation.
        /// </summary>
        private DevComponents.DotNetBar.Controls.DataGridViewLabelXColumn ColLocation;
        /// <summary>
        /// Source of the grid rows. It must be assigned through ReportData before SetContent, which
        /// reads its MainList.
        /// </summary>
        private TankGSDataSet mReportData;
        /// <summary>
        /// Items that open other report forms. SetItemMenu stores each target's FormInfo in the
        /// item's Tag.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem MI_RZZPD_PO;
        private System.Windows.Forms.ToolStripMenuItem MI_RDZPD_PO;
        private System.Windows.Forms.ToolStripMenuItem MI_RSLT_PO;
        private System.Windows.Forms.ToolStripMenuItem MI_FuelAlgAnalize;
        /// <summary>
        /// This item has no FormInfo Tag, so MenuItem_Click reaches its row-type branch and opens
        /// the refuel dialog for fuel rows.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem MIAddFuelForm;

        /// <summary>
        /// Fixed height for vehicle, sum and department rows. Fuel rows take their height from
        /// GetRowHeight instead.
        /// </summary>
        private const int RowHeight = 30;

        /// <summary>
        /// Recomputed in InitContent from the user's access to the fuel analysis form. It decides
        /// whether that menu item is wired and whether it is shown.
        /// </summary>
        private bool AccessToFuelAnalize = true;

        /// <summary>
        /// Domy&#347;lny kontruktor klasy TankGSTable
        /// </summary>
        public TankGSTable()
        {
            // Must run first: TankGSHead and Grid are created here and only exist afterwards.
            InitializeComponent();

            // This constructor keeps the header visible, unlike the one that takes a parent
            // report.
            base.Header = TankGSHead;
            Localize();
        }

        /// <summary>
        /// Builds the control as table content inside a docked parent report and hides the header
        /// label and the header.
        /// </summary>
        public TankGSTable(FBaseDockReport parent)
            : base(parent, ContentType.Table)
        {
            InitializeComponent();
            base.Header = TankGSHead;
            // Brak nagl. ze wzgl. na reset height.
            TankGSHead.ShowLabelName(false);
            TankGSHead.HideHeader();
            Localize();
        }

        /// <summary>
        /// Disposes the designer container, which owns contextMenuStrip1, and then the base
        /// control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Wymagana metoda obs&#322;ugi projektanta - nie nale&#380;y modyfikowa&#263;
        /// zawarto&#347;&#263; tej metody z u&#380;yciem edytora kodu.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle33 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle34 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle35 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle36 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle37 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle38 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle39 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle40 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle41 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle42 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle43 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle44 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle45 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle46 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle47 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle48 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle49 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle50 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle51 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle52 = new System.Windows.Forms.DataGridViewCellStyle();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MIMap = new System.Windows.Forms.ToolStripMenuItem();
            this.MIOutMap = new System.Windows.Forms.ToolStripMenuItem();
            this.MIParams = new System.Windows.Forms.ToolStripMenuItem();
            this.MIOrgDetails = new System.Windows.Forms.ToolStripMenuItem();
            this.MICarDetails = new System.Windows.Forms.ToolStripMenuItem();
            this.MINote = new System.Windows.Forms.ToolStripMenuItem();
            this.MI_RZZPD_PO = new System.Windows.Forms.ToolStripMenuItem();
            this.MI_RDZPD_PO = new System.Windows.Forms.ToolStripMenuItem();
            this.MI_RSLT_PO = new System.Windows.Forms.ToolStripMenuItem();
            this.MI_FuelAlgAnalize = new System.Windows.Forms.ToolStripMenuItem();
            this.MIAddFuelForm = new System.Windows.Forms.ToolStripMenuItem();
            this.Grid = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.ColOrgUnit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColCar = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColWorkers = new DevComponents.DotNetBar.Controls.DataGridViewLabelXColumn();
            this.ColTankDateGPS = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColFuelTank = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColTankDateFleet = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColFuelTankFleet = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColFuelPrecisionNorm = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColFuelPrecisionNormPercent = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColTankDiff = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColTankDiffPercent = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColStatusImg = new System.Windows.Forms.DataGridViewImageColumn();
            this.ColNote = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColFuelStart = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColFuelStop = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColCounter = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColLocation = new DevComponents.DotNetBar.Controls.DataGridViewLabelXColumn();
            this.TankGSHead = new Torlafen.Reports.RepHeader();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MIMap,
            this.MIOutMap,
            this.MIParams,
            this.MIOrgDetails,
            this.MICarDetails,
            this.MINote,
            this.MI_RZZPD_PO,
            this.MI_RDZPD_PO,
            this.MI_RSLT_PO,
            this.MI_FuelAlgAnalize,
            this.MIAddFuelForm});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(248, 246);
            // 
            // MIMap
            // 
            this.MIMap.Name = "MIMap";
            this.MIMap.Size = new System.Drawing.Size(247, 22);
            this.MIMap.Text = "Pokaż na mpie";
            this.MIMap.Click += new System.EventHandler(this.MIMap_Click);
            // 
            // MIOutMap
            // 
            this.MIOutMap.Name = "MIOutMap";
            this.MIOutMap.Size = new System.Drawing.Size(247, 22);
            this.MIOutMap.Text = "Pokaż na mapie zewnętrznej";
            this.MIOutMap.Click += new System.EventHandler(this.MIOutMap_Click);
            // 
            // MIParams
            // 
            this.MIParams.Name = "MIParams";
            this.MIParams.Size = new System.Drawing.Size(247, 22);
            this.MIParams.Text = "Analiza parametrów pojazdu";
            this.MIParams.Click += new System.EventHandler(this.MIParams_Click);
            // 
            // MIOrgDetails
            // 
            this.MIOrgDetails.Name = "MIOrgDetails";
            this.MIOrgDetails.Size = new System.Drawing.Size(247, 22);
            this.MIOrgDetails.Text = "Szczegóły jednostki";
            // 
            // MICarDetails
            // 
            this.MICarDetails.Name = "MICarDetails";
            this.MICarDetails.Size = new System.Drawing.Size(247, 22);
            this.MICarDetails.Text = "Szczegóły pojazdu";
            // 
            // MINote
            // 
            this.MINote.Name = "MINote";
            this.MINote.Size = new System.Drawing.Size(247, 22);
            this.MINote.Text = "Notatka";
            // 
            // MI_RZZPD_PO
            // 
            this.MI_RZZPD_PO.Name = "MI_RZZPD_PO";
            this.MI_RZZPD_PO.Size = new System.Drawing.Size(247, 22);
            this.MI_RZZPD_PO.Text = "Tank. z dystr. dla pojazdów";
            // 
            // MI_RDZPD_PO
            // 
            this.MI_RDZPD_PO.Name = "MI_RDZPD_PO";
            this.MI_RDZPD_PO.Size = new System.Drawing.Size(247, 22);
            this.MI_RDZPD_PO.Text = "Tank. z dystr. dla pojazdu";
            // 
            // MI_RSLT_PO
            // 
            this.MI_RSLT_PO.Name = "MI_RSLT_PO";
            this.MI_RSLT_PO.Size = new System.Drawing.Size(247, 22);
            this.MI_RSLT_PO.Text = "Tank. dla pojazdu";
            // 
            // MI_FuelAlgAnalize
            // 
            this.MI_FuelAlgAnalize.Name = "MI_FuelAlgAnalize";
            this.MI_FuelAlgAnalize.Size = new System.Drawing.Size(247, 22);
            this.MI_FuelAlgAnalize.Text = "Analiza paliwa";
            // 
            // MIAddFuelForm
            // 
            this.MIAddFuelForm.Name = "MIAddFuelForm";
            this.MIAddFuelForm.Size = new System.Drawing.Size(247, 22);
            this.MIAddFuelForm.Text = "Dodaj tankowanie z dystrybutora";
            // 
            // Grid
            // 
            this.Grid.AllowUserToAddRows = false;
            this.Grid.AllowUserToDeleteRows = false;
            this.Grid.AllowUserToResizeRows = false;
            this.Grid.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle33.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle33.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle33.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle33.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle33.SelectionBackColor = System.Drawing.Color.Green;
            dataGridViewCellStyle33.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle33.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.Grid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle33;
            this.Grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.Grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColOrgUnit,
            this.ColCar,
            this.ColWorkers,
            this.ColTankDateGPS,
            this.ColFuelTank,
            this.ColTankDateFleet,
            this.ColFuelTankFleet,
            this.ColFuelPrecisionNorm,
            this.ColFuelPrecisionNormPercent,
            this.ColTankDiff,
            this.ColTankDiffPercent,
            this.ColStatusImg,
            this.ColNote,
            this.ColFuelStart,
            this.ColFuelStop,
            this.ColCounter,
            this.ColLocation});
            this.Grid.ContextMenuStrip = this.contextMenuStrip1;
            dataGridViewCellStyle34.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle34.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle34.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle34.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle34.SelectionBackColor = System.Drawing.Color.Green;
            dataGridViewCellStyle34.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle34.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.Grid.DefaultCellStyle = dataGridViewCellStyle34;
            this.Grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Grid.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(215)))), ((int)(((byte)(229)))));
            this.Grid.HighlightSelectedColumnHeaders = false;
            this.Grid.Location = new System.Drawing.Point(0, 26);
            this.Grid.MultiSelect = false;
            this.Grid.Name = "Grid";
            dataGridViewCellStyle35.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle35.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle35.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle35.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle35.SelectionBackColor = System.Drawing.Color.Green;
            dataGridViewCellStyle35.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle35.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.Grid.RowHeadersDefaultCellStyle = dataGridViewCellStyle35;
            this.Grid.RowHeadersVisible = false;
            dataGridViewCellStyle36.SelectionBackColor = System.Drawing.Color.Green;
            this.Grid.RowsDefaultCellStyle = dataGridViewCellStyle36;
            this.Grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.Grid.ShowCellToolTips = false;
            this.Grid.ShowEditingIcon = false;
            this.Grid.ShowRowErrors = false;
            this.Grid.Size = new System.Drawing.Size(1676, 500);
            this.Grid.TabIndex = 6;
            this.Grid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.Grid_CellDoubleClick);
            this.Grid.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.Grid_CellMouseDown);
            this.Grid.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.Grid_CellPainting);
            this.Grid.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.Grid_ColumnHeaderMouseClick);
            // 
            // ColOrgUnit
            // 
            dataGridViewCellStyle37.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.ColOrgUnit.DefaultCellStyle = dataGridViewCellStyle37;
            this.ColOrgUnit.Frozen = true;
            this.ColOrgUnit.HeaderText = "Jednostka organizacyjna";
            this.ColOrgUnit.Name = "ColOrgUnit";
            this.ColOrgUnit.ReadOnly = true;
            this.ColOrgUnit.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColOrgUnit.Width = 200;
            // 
            // ColCar
            // 
            this.ColCar.Frozen = true;
            this.ColCar.HeaderText = "Pojazd";
            this.ColCar.Name = "ColCar";
            this.ColCar.ReadOnly = true;
            this.ColCar.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColCar.Width = 150;
            // 
            // ColWorkers
            // 
            this.ColWorkers.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle38.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle38.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.ColWorkers.DefaultCellStyle = dataGridViewCellStyle38;
            this.ColWorkers.HeaderText = "Kierowca";
            this.ColWorkers.Name = "ColWorkers";
            this.ColWorkers.ReadOnly = true;
            this.ColWorkers.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColWorkers.Width = 120;
            // 
            // ColTankDateGPS
            // 
            dataGridViewCellStyle39.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ColTankDateGPS.DefaultCellStyle = dataGridViewCellStyle39;
            this.ColTankDateGPS.HeaderText = "Data i godzina tankowania GPS";
            this.ColTankDateGPS.Name = "ColTankDateGPS";
            this.ColTankDateGPS.ReadOnly = true;
            this.ColTankDateGPS.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // ColFuelTank
            // 
            dataGridViewCellStyle40.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle40.Format = "F1";
            this.ColFuelTank.DefaultCellStyle = dataGridViewCellStyle40;
            this.ColFuelTank.HeaderText = "Tankowanie GPS [l]";
            this.ColFuelTank.Name = "ColFuelTank";
            this.ColFuelTank.ReadOnly = true;
            this.ColFuelTank.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColFuelTank.Width = 70;
            // 
            // ColTankDateFleet
            // 
            dataGridViewCellStyle41.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ColTankDateFleet.DefaultCellStyle = dataGridViewCellStyle41;
            this.ColTankDateFleet.HeaderText = "Data i godzina tankowania FLOTA";
            this.ColTankDateFleet.Name = "ColTankDateFleet";
            this.ColTankDateFleet.ReadOnly = true;
            this.ColTankDateFleet.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // ColFuelTankFleet
            // 
            dataGridViewCellStyle42.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle42.Format = "F1";
            this.ColFuelTankFleet.DefaultCellStyle = dataGridViewCellStyle42;
            this.ColFuelTankFleet.HeaderText = "Tankowanie FLOTA [l]";
            this.ColFuelTankFleet.Name = "ColFuelTankFleet";
            this.ColFuelTankFleet.ReadOnly = true;
            this.ColFuelTankFleet.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColFuelTankFleet.Width = 70;
            // 
            // ColFuelPrecisionNorm
            // 
            dataGridViewCellStyle43.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle43.Format = "F1";
            this.ColFuelPrecisionNorm.DefaultCellStyle = dataGridViewCellStyle43;
            this.ColFuelPrecisionNorm.HeaderText = "Próg rozbieżności [l]";
            this.ColFuelPrecisionNorm.Name = "ColFuelPrecisionNorm";
            this.ColFuelPrecisionNorm.ReadOnly = true;
            this.ColFuelPrecisionNorm.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColFuelPrecisionNorm.Width = 80;
            // 
            // ColFuelPrecisionNormPercent
            // 
            dataGridViewCellStyle44.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle44.Format = "F1";
            this.ColFuelPrecisionNormPercent.DefaultCellStyle = dataGridViewCellStyle44;
            this.ColFuelPrecisionNormPercent.HeaderText = "Próg rozbieżności [%]";
            this.ColFuelPrecisionNormPercent.Name = "ColFuelPrecisionNormPercent";
            this.ColFuelPrecisionNormPercent.ReadOnly = true;
            this.ColFuelPrecisionNormPercent.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColFuelPrecisionNormPercent.Width = 80;
            // 
            // ColTankDiff
            // 
            dataGridViewCellStyle45.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle45.Format = "F1";
            this.ColTankDiff.DefaultCellStyle = dataGridViewCellStyle45;
            this.ColTankDiff.HeaderText = "Różnica [l]";
            this.ColTankDiff.Name = "ColTankDiff";
            this.ColTankDiff.ReadOnly = true;
            this.ColTankDiff.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColTankDiff.Width = 65;
            // 
            // ColTankDiffPercent
            // 
            dataGridViewCellStyle46.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle46.Format = "F1";
            this.ColTankDiffPercent.DefaultCellStyle = dataGridViewCellStyle46;
            this.ColTankDiffPercent.HeaderText = "Różnica [%]";
            this.ColTankDiffPercent.Name = "ColTankDiffPercent";
            this.ColTankDiffPercent.ReadOnly = true;
            this.ColTankDiffPercent.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColTankDiffPercent.Width = 65;
            // 
            // ColStatusImg
            // 
            dataGridViewCellStyle47.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle47.NullValue = null;
            this.ColStatusImg.DefaultCellStyle = dataGridViewCellStyle47;
            this.ColStatusImg.HeaderText = "Status";
            this.ColStatusImg.Name = "ColStatusImg";
            this.ColStatusImg.ReadOnly = true;
            this.ColStatusImg.Width = 40;
            // 
            // ColNote
            // 
            dataGridViewCellStyle48.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle48.Format = "F1";
            this.ColNote.DefaultCellStyle = dataGridViewCellStyle48;
            this.ColNote.HeaderText = "Notatka";
            this.ColNote.Name = "ColNote";
            this.ColNote.ReadOnly = true;
            this.ColNote.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // ColFuelStart
            // 
            dataGridViewCellStyle49.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle49.Format = "F1";
            this.ColFuelStart.DefaultCellStyle = dataGridViewCellStyle49;
            this.ColFuelStart.HeaderText = "Stan początkowy [l]";
            this.ColFuelStart.Name = "ColFuelStart";
            this.ColFuelStart.ReadOnly = true;
            this.ColFuelStart.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColFuelStart.Width = 65;
            // 
            // ColFuelStop
            // 
            dataGridViewCellStyle50.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle50.Format = "F1";
            this.ColFuelStop.DefaultCellStyle = dataGridViewCellStyle50;
            this.ColFuelStop.HeaderText = "Stan końcowy [l]";
            this.ColFuelStop.Name = "ColFuelStop";
            this.ColFuelStop.ReadOnly = true;
            this.ColFuelStop.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColFuelStop.Width = 65;
            // 
            // ColCounter
            // 
            dataGridViewCellStyle51.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle51.Format = "F1";
            this.ColCounter.DefaultCellStyle = dataGridViewCellStyle51;
            this.ColCounter.HeaderText = "Stan licznika [km]";
            this.ColCounter.Name = "ColCounter";
            this.ColCounter.ReadOnly = true;
            this.ColCounter.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColCounter.Width = 65;
            // 
            // ColLocation
            // 
            this.ColLocation.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle52.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle52.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.ColLocation.DefaultCellStyle = dataGridViewCellStyle52;
            this.ColLocation.HeaderText = "Lokalizacja";
            this.ColLocation.Name = "ColLocation";
            this.ColLocation.ReadOnly = true;
            this.ColLocation.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColLocation.TextLineAlignment = System.Drawing.StringAlignment.Near;
            this.ColLocation.Width = 200;
            // 
            // TankGSHead
            // 
            this.TankGSHead.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.TankGSHead.BackColor = System.Drawing.Color.White;
            this.TankGSHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.TankGSHead.Location = new System.Drawing.Point(0, 0);
            this.TankGSHead.MainDescName = "Jednostka";
            this.TankGSHead.MinimumSize = new System.Drawing.Size(596, 26);
            this.TankGSHead.Name = "TankGSHead";
            this.TankGSHead.ReportTitle = null;
            this.TankGSHead.Size = new System.Drawing.Size(1676, 26);
            this.TankGSHead.TabIndex = 5;
            // 
            // TankGSTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1676, 526);
            this.Controls.Add(this.Grid);
            this.Controls.Add(this.TankGSHead);
            this.DoubleBuffered = true;
            this.Name = "TankGSTable";
            this.Text = "TankGSTable";
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Report rows set by the caller. ShowResult reads them only when SetContent runs.
        /// </summary>
        public TankGSDataSet ReportData
        {
            get { return mReportData; }
            set { mReportData = value; }
        }

        /// <summary>
        /// Report parameters. SetContent replaces this value with the cast IReportParameters it
        /// receives.
        /// </summary>
        public TankGSParamsObj Params
        {
            get { return mParams; }
            set { mParams = value; }
        }

        /// <summary>
        /// Prepares the control before any data is shown: title, header reset, access flag, sort
        /// mode, menu wiring, and handing the grid to the base class through GridTable. It always
        /// returns true.
        /// </summary>
        public override bool InitContent()
        {
            Header = TankGSHead;
            // Ustaw nazwę raportu.
            ReportTitle = LC.Localizer["StdReports.Tank_GS_Label"];

            // Clears only the header; grid rows are replaced later by ShowResult.
            ClearContent();

            // Looks up the fuel analysis form once, so the menu wiring here and the visibility in
            // Grid_CellMouseDown use the same answer.
            var formInfo = AGS.GetFormByName("FuelAlgAnalize");
            AccessToFuelAnalize = AGS.Glob.User.HasAccessToForm(formInfo);

            // Makes header clicks go to Grid_ColumnHeaderMouseClick instead of the grid's built-in
            // sort.
            SetProgrammaticSort();

            // Only the map item is passed isDefault true, so it is the only one drawn in bold.
            SetItemMenu(MIMap, "FormReportsMap", true);
            SetItemMenu(MIParams, "ASP_PO", false);
            SetItemMenuOutMap();
            // The detail items get an icon and MenuItem_Click but no Tag, so a click is resolved
            // by the selected row's type.
            SetItemMenu(MIOrgDetails);
            SetItemMenu(MICarDetails);
            SetItemMenuNote(MINote);

            // Each report item is wired only if a form with that name exists. Otherwise the item
            // keeps its designer text and gets no click handler.
            SetItemMenu(MI_RZZPD_PO, "RZZPD_PO", false);
            SetItemMenu(MI_RDZPD_PO, "RDZPD_PO", false);
            SetItemMenu(MI_RSLT_PO, "RSLT_PO", false);

            // Without access, the item gets no Tag or handler here, and Grid_CellMouseDown also
            // keeps it hidden.
            if (AccessToFuelAnalize)
            {
                SetItemMenu(MI_FuelAlgAnalize, "FuelAlgAnalize", false);
            }

            // The add-refuel item is set up like the detail items but with a fuel icon.
            SetItemMenuAddFuel(MIAddFuelForm);

            // Runs the DataGridViewX extension setup before the grid is handed to the base class.
            Grid.InitiateExtension();
            
            GridTable = Grid;

            return true;
        }

        /// <summary>
        /// Sets the fuel level header units. For example, true gives "Stan początkowy [%]" and
        /// false gives "Stan początkowy [l]". Call it with the same flag as ShowPercentageFuelLevel
        /// so the headers match the cell values.
        /// </summary>
        public void SetColumnsNames(bool percentage)
        {
            string by = percentage ? "%" : "l";

            ColFuelStart.HeaderText = string.Format("Stan początkowy [{0}]", by);
            ColFuelStop.HeaderText = string.Format("Stan końcowy [{0}]", by);
        }

        /// <summary>
        /// Copies the registered form's menu name, image and FormInfo onto the item. If no form has
        /// that name, it returns and leaves the item unwired. The Tag is what sends MenuItem_Click
        /// into its form-opening branch.
        /// </summary>
        private void SetItemMenu(ToolStripItem item, string report, bool isDefault)
        {
            FormInfo info = AGS.GetFormByName(report);
            if (info == null)
                return;

            item.Text = info.MenuItemName;
            item.Image = info.Image;
            item.Tag = info;
            item.Click += new EventHandler(this.MenuItem_Click);
            if (isDefault)
                item.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            else
                item.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
        }

        /// <summary>
        /// Overload for in-grid navigation items. It leaves the Tag unset on purpose, so the click
        /// is handled by row type.
        /// </summary>
        private void SetItemMenu(ToolStripItem item)
        {
            item.Image = Torlafen.ResData.Properties.Resources.Details16;
            item.Click += new EventHandler(this.MenuItem_Click);
        }

        /// <summary>
        /// The note item uses its own handler because it edits the row instead of opening a report.
        /// </summary>
        private void SetItemMenuNote(ToolStripItem item)
        {
            item.Image = Torlafen.ResData.Properties.Resources.NotePage16;
            item.Click += new EventHandler(this.MenuItem_ClickNote);
        }

        /// <summary>
        /// Like the detail overload but with a fuel icon. MenuItem_Click opens FAddRefuel for fuel
        /// rows.
        /// </summary>
        private void SetItemMenuAddFuel(ToolStripItem item)
        {
            item.Image = Torlafen.ResData.Properties.Resources.FuelBlue16;
            item.Click += new EventHandler(this.MenuItem_Click);
        }

        /// <summary>
        /// Ustawia obrazek dla item menu MIOutMap.
        /// </summary>
        private void SetItemMenuOutMap()
        {
            MIOutMap.Image = Torlafen.ResData.Properties.Resources.GoToMap16;
        }

        /// <summary>
        /// Edits the note of the selected fuel row in FormFuelNote and does nothing for other row
        /// types. On OK, the new note goes to DescFuelChange and/or DescExpense, depending on which
        /// ids the row has, and to the visible cell.
        /// </summary>
        private void MenuItem_ClickNote(object sender, EventArgs e)
        {
            if (Grid.SelectedRows.Count > 0)
            {

                TankGSItemRow selRow = Grid.SelectedRows[0].Tag as TankGSItemRow;

                if (selRow.RowType == ERowType.FUEL)
                {

                    FormFuelNote form = new FormFuelNote(selRow.Note, selRow.IdFuelChange, selRow.IdExpense);

                    if (form.ShowDialog() == DialogResult.OK)
                    {

                        if (selRow.IdFuelChange.HasValue == true)
                            selRow.DescFuelChange = form.Note;

                        if (selRow.IdExpense.HasValue == true)
                            selRow.DescExpense = form.Note;

                        // Index 12 is ColNote in the designer's column order, so reordering
                        // columns changes which cell is updated.
                        Grid.SelectedRows[0].Cells[12].Value = form.Note;
                    }
                }
            }
        }

        /// <summary>
        /// Handles every item wired by SetItemMenu. If the item carries a FormInfo, it opens that
        /// form. Otherwise it navigates according to the selected row's type.
        /// </summary>
        private void MenuItem_Click(object sender, EventArgs e)
        {
            // Stays -1 when no row is selected, and GetParameters receives that value.
            int rowSel = -1;
            TankGSItemRow row = null;
            if (Grid.SelectedRows.Count > 0)
            {
                row = Grid.SelectedRows[0].Tag as TankGSItemRow;
                rowSel = Grid.SelectedRows[0].Index;
            }


            // A FormInfo in the Tag means this item opens another report form.
            FormInfo fi = (sender as ToolStripItem).Tag as FormInfo;
            if (fi != null)
            {
                // Parameters for the target form are built from the selected row index. A null
                // result ends the click before any privilege message is shown.
                object objReportParam = GetParameters(fi.UniqName, rowSel);
                if (objReportParam == null)
                    return;

                // Access is checked again at click time, and a localized error message is shown
                // when it is missing.
                if (!AGS.Glob.User.HasAccessToForm(fi))
                {
                    TorlafenMessageBox.Show(LC.Localizer["Common.NoPrivilages"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Exclamation);
                    return;
                }

                // Asks the parent report form to add the target form, passing this form's id, the
                // target id and the parameters.
                ParentReportForm.FormMessage(ParentReportForm, new FormMessageArgs(0, EFormMessageType.AddForm, ((IFormPlugin)ParentForm).Info.IdForm, fi.IdForm, objReportParam));
                return;
            }

            // Reached only for items without a FormInfo. Department, vehicle and fuel rows each
            // lead to their own action, and other row types do nothing.
            if (row != null)
            {
                if (row.RowType == ERowType.Department && row.IdOrgUnit.HasValue)
                {
                    GoToOrgDetails(row.IdOrgUnit.Value);
                    return;
                }

                if (row.RowType == ERowType.MO && row.IdMo.HasValue)
                {
                    GoToCarDetails(row.IdMo.Value);
                    return;
                }

                if (row.RowType == ERowType.FUEL && row.IdMo.HasValue)
                {
                    GoToAddFuelTankForm(row.IdMo.Value);
                    return;
                }
            }
        }

        /// <summary>
        /// Przewiń do szczegółów jednostki o wskazanym ID.
        /// </summary>
        /// <param name="idOrgUnit">ID jednostki organizacyjnej.</param>
        private void GoToOrgDetails(int idOrgUnit)
        {
            // Does nothing unless vehicle summaries are shown. It picks the first Department row
            // with this id that is not the selected row. For example, with matches at rows 3 and
            // 40 and row 3 selected, it jumps to 40; repeating from 40 finds 3 again, so repeated
            // calls alternate.
            if (!mParams.ShowCarsSumm)
                return;

            // -2 can match no row index, so with nothing selected the first matching row is taken.
            int selRowIndex = -2;

            if (Grid.SelectedRows.Count > 0)
                selRowIndex = Grid.SelectedRows[0].Index;

            int tRowIndex = -1;
            foreach (DataGridViewRow row in Grid.Rows)
            {
                TankGSItemRow info = row.Tag as TankGSItemRow;
                if (info != null)
                    if (info.RowType == ERowType.Department)
                        if (info.IdOrgUnit.HasValue && info.IdOrgUnit.Value == idOrgUnit)
                            if (row.Index != selRowIndex)
                            {
                                tRowIndex = row.Index;
                                break;
                            }
            }

            if (tRowIndex >= 0)
            {
                // Scrolls the row to the top and selects it. MultiSelect is off, so this replaces
                // the current selection.
                Grid.FirstDisplayedCell = Grid.Rows[tRowIndex].Cells[0];
                Grid.Rows[tRowIndex].Selected = true;
            }
        }

        /// <summary>
        /// Used when a fuel row is double-clicked. It takes the second Department row with this id,
        /// or the first if only one exists. For example, matches at rows 2 and 30 give 30; a single
        /// match at 2 gives 2.
        /// </summary>
        private void GoToOrgDetails2(int idOrgUnit)
        {
            if (!mParams.ShowCarsSumm)
                return;

            int tRowIndex = -1;
            int counter = 0;

            foreach (DataGridViewRow row in Grid.Rows)
            {
                TankGSItemRow info = row.Tag as TankGSItemRow;
                if (info != null)
                {
                    if (info.RowType == ERowType.Department)
                        if (info.IdOrgUnit.HasValue && info.IdOrgUnit.Value == idOrgUnit)
                        {
                            tRowIndex = row.Index;
                            ++counter;

                            if (counter == 2)
                                break;
                        }
                }
            }

            if (tRowIndex >= 0)
            {
                Grid.FirstDisplayedCell = Grid.Rows[tRowIndex].Cells[0];
                Grid.Rows[tRowIndex].Selected = true;
            }
        }

        /// <summary>
        /// Opens the add-refuel dialog modally for the vehicle. The range is the report's start and
        /// stop converted to local time with the time of day dropped.
        /// </summary>
        private void GoToAddFuelTankForm(int idCar)
        {
            FAddRefuel form = new FAddRefuel();
            form.IdMeasureObject = idCar;
            form.RangeFrom = mParams.DateStart.ToLocalTime().Date;
            form.RangeTo = mParams.DateStop.ToLocalTime().Date;
            form.StartPosition = FormStartPosition.CenterParent;
            form.ShowDialog();
        }

        /// <summary>
        /// Przewiń do szczegółów pojazdu o wskazanym ID.
        /// </summary>
        /// <param name="idmo">ID pojazdu.</param>
        private void GoToCarDetails(int idmo)
        {
            // Same alternating search as GoToOrgDetails but over MO rows. It only works when
            // vehicle details are shown.
            if (!mParams.ShowCarsDetails)
                return;

            int selRowIndex = -2;

            if (Grid.SelectedRows.Count > 0)
                selRowIndex = Grid.SelectedRows[0].Index;

            int tRowIndex = -1;
            foreach (DataGridViewRow row in Grid.Rows)
            {
                TankGSItemRow info = row.Tag as TankGSItemRow;
                if (info != null)
                    if (info.RowType == ERowType.MO)
                        if (info.IdMo.HasValue && info.IdMo.Value == idmo)
                            if (row.Index != selRowIndex)
                            {
                                tRowIndex = row.Index;
                                break;
                            }
            }

            if (tRowIndex >= 0)
            {
                Grid.FirstDisplayedCell = Grid.Rows[tRowIndex].Cells[0];
                Grid.Rows[tRowIndex].Selected = true;
            }
        }

        /// <summary>
        /// Empty designer handler. The map action runs through MenuItem_Click when SetItemMenu has
        /// wired the item.
        /// </summary>
        private void MIMap_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Pok&#380;e miejsce na zewn&#281;trznej mapie.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MIOutMap_Click(object sender, EventArgs e)
        {
            // Opens the selected fuel row's position in an external web map. It warns when a
            // non-fuel row is selected or the row has no location.
            if (Grid.SelectedRows.Count > 0)
            {
                TankGSItemRow row = Grid.SelectedRows[0].Tag as TankGSItemRow;
                if (row == null || row.RowType != ERowType.FUEL)
                {
                    TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedRow"], LC.Localizer["Messages.Warning"],
                    MessageBoxButtons.OK, MessageBoxIconA.Warning);
                    return;
                }
                
                if (row.LL == null)
                {
                    TorlafenMessageBox.Show(LC.Localizer["StdReports.NotTankLocation"], LC.Localizer["Messages.Warning"],
                    MessageBoxButtons.OK, MessageBoxIconA.Warning);
                    return;

                }

                // If either coordinate is above 360, it ends without any message.
                if (row.LL.Latitude > 360 || row.LL.Longitude > 360) return;


                // Query template for the web map: latitude and longitude with five decimals,
                // followed by the location's text in encoded parentheses.
                string format = "http://maps.google.pl/maps?q={0:f5},+{1:f5}+%28{2}%29&iwloc=A&hl=pl";
                // The en-US number format keeps a dot as the decimal separator under any UI
                // culture. For example, 52.2297 becomes "52.22970".
                string link = string.Format(new CultureInfo("en-US", false).NumberFormat, format, row.LL.Latitude, row.LL.Longitude, row.LL.ToString());
                // Shell execution lets the system open the URL in the default browser. Any failure
                // is swallowed below.
                ProcessStartInfo inf = new ProcessStartInfo(link);
                inf.UseShellExecute = true;
                try
                {
                    Process.Start(inf);
                }
                catch
                {
                    //Brak powiadomień - wolimy ciche niepowodzenie niż zapowiedź niepowodzenia.
                }
            }
        }

        /// <summary>
        /// Empty designer handler. The parameter analysis form is opened through MenuItem_Click
        /// when ASP_PO is registered.
        /// </summary>
        private void MIParams_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Ustawia sortowanie w tabeli dla wszystkich kolumn.
        /// </summary>
        public void SetProgrammaticSort()
        {
            // Covers every column, including those the designer left on automatic sort, such as
            // ColStatusImg.
            foreach (DataGridViewColumn col in Grid.Columns)
                col.SortMode = DataGridViewColumnSortMode.Programmatic;
        }

        /// <summary>
        /// Filtrowanie danych w raporcie.
        /// </summary>
        /// <param name="txt"></param>
        public void FilterData(string txt)
        {
        }

        /// <summary>
        /// Zastosowanie "_BeforeCellPaint" powoduje ponowne przerysowanie danej komórki i tekst ProgressBarXColumn-a nie
        /// zostaje ujęty w "DataGridViewLabelXColumn.Text" tylko "DataGridViewLabelXColumn.TextTemplate", dlatego pozwólcie, że
        /// obejdziemy to w następujący sposób :)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ProgressCol_BeforeCellPaint(object sender, DevComponents.DotNetBar.Controls.BeforeCellPaintEventArgs e)
        {
            // Formats a DataGridViewProgressBarXColumn as a percent with one decimal, treating
            // Value as tenths. For example, 456 shows "45.6 %". It also resets the color table to
            // Normal.
            DevComponents.DotNetBar.Controls.DataGridViewProgressBarXColumn colSender = sender as DevComponents.DotNetBar.Controls.DataGridViewProgressBarXColumn;
            if (colSender != null)
            {
                double percent = colSender.Value / 10.0;
                colSender.Text = percent.ToString("F1") + " %";
                colSender.ColorTable = DevComponents.DotNetBar.eProgressBarItemColor.Normal;
            }
        }

        #region Methods of ILocalizable
        /// <summary>
        /// Wykonuje lokalizację tekstów komunikatów w TankGSTable na aktualny język.
        /// </summary>
        public override void Localize()
        {
            // Skipped when no localizer exists. Only the header's short unit label is localized;
            // column headers keep their designer text.
            if (LC.Localizer != null)
            {
                TankGSHead.MainDescName = LC.Localizer["StdReports.OrgUnitShort"];
            }
        }
        #endregion

        #region Methods of ReportContent
        /// <summary>
        /// Clears the header content only; grid rows remain until the next ShowResult.
        /// </summary>
        public override void ClearContent()
        {
            TankGSHead.ClearContent();
        }

        /// <summary>
        /// Casts the parameters to TankGSParamsObj, so a different type fails here. It shows the
        /// report range in local time, clears the main name and rebuilds the grid from ReportData.
        /// </summary>
        public override void SetContent(IReportParameters param)
        {
            mParams = (TankGSParamsObj)param;
            TankGSHead.DateFrom = mParams.DateStart.ToLocalTime();
            TankGSHead.DateTo = mParams.DateStop.ToLocalTime();
            TankGSHead.MainName = "";

            ShowResult(mReportData.MainList, "");
        }
        #endregion

        /// <summary>
        /// Rebuilds the grid from the list in order, sending each item to a Fill method by its row
        /// type.
        /// </summary>
        private void ShowResult(List<TankGSItemRow> list, string filter)
        {
            Grid.PerformLayout();
            // Clears old rows, so calling SetContent again replaces the grid instead of appending
            // to it.
            Grid.Rows.Clear();
            foreach (TankGSItemRow item in list)
            {
                switch (item.RowType)
                {
                    case ERowType.FUEL:
                        FillDataRow(item);
                        break;

                    case ERowType.MO:
                        FillCarRow(item);
                        break;

                    case ERowType.Empty:
                        FillEmptyRow(item);
                        break;

                    case ERowType.SUM:
                        FillSumRow(item);
                        break;

                    case ERowType.INFO:
                        FillInfoRow(item);
                        break;

                    case ERowType.Department:
                        FillOwnerRow(item);
                        break;
                    // Items of any other row type add no grid row.
                    default:
                        break;
                }
            }
            Grid.ResumeLayout();
            // Switching SelectionMode away and back clears the selection made while rows were
            // added and leaves the grid in full-row mode.
            Grid.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
            Grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        }

        /// <summary>
        /// Adds one refuelling row. The font is 8.25 pt, text is red when the item has a FuelDown
        /// value, and the row height depends on LinesCnt.
        /// </summary>
        private void FillDataRow(TankGSItemRow item)
        {
            int ind = Grid.Rows.Add();
            DataGridViewRow row = Grid.Rows[ind];
            DataGridViewCellStyle style = new DataGridViewCellStyle();
            float size = 8.25f;
            style.Font = new System.Drawing.Font(Grid.Font.FontFamily.Name, size);

            if (item.FuelDown != null)
                style.ForeColor = System.Drawing.Color.Red;
            else
                style.ForeColor = System.Drawing.Color.Black;

            style.WrapMode = DataGridViewTriState.True;
            row.DefaultCellStyle = style;

            //Budowanie stylu komórek z adresem ponieważ nie mieściły się
            DataGridViewCellStyle style2 = new DataGridViewCellStyle();
            float size2 = 6.75f;
            style2.Font = new Font(Grid.Font.FontFamily.Name, size2);

            // Index 16 is ColLocation, which gets a smaller 6.75 pt font.
            row.Cells[16].Style = style2;
            row.Height = GetRowHeight(item.LinesCnt);

            Grid.Rows[ind].Cells["ColOrgUnit"].Value = item.OrgUnitName;
            Grid.Rows[ind].Cells["ColCar"].Value = item.MoName;
            Grid.Rows[ind].Cells["ColWorkers"].Value = item.WorkerNameHtml;
            Grid.Rows[ind].Cells["ColTankDateGPS"].Value = item.TankDateGpsStr;
            Grid.Rows[ind].Cells["ColFuelTank"].Value = item.FuelTank;
            Grid.Rows[ind].Cells["ColTankDateFleet"].Value = item.TankDateFleetStr;
            Grid.Rows[ind].Cells["ColFuelTankFleet"].Value = item.FuelTankFleet;
            Grid.Rows[ind].Cells["ColTankDiff"].Value = item.FuelTankDiff;
            Grid.Rows[ind].Cells["ColFuelPrecisionNorm"].Value = item.FuelPrecisionNorm;
            // Null percentages show as empty cells instead of "0.0 %".
            Grid.Rows[ind].Cells["ColTankDiffPercent"].Value = item.TankDiffPercent.HasValue ? string.Format("{0:F1} %", item.TankDiffPercent.Value) : "";
            Grid.Rows[ind].Cells["ColFuelPrecisionNormPercent"].Value = item.FuelPrecisionNormPercent.HasValue ? string.Format("{0:F1} %", item.FuelPrecisionNormPercent.Value) : "";
            // The status image shows OK or alert from StatusOK, and the cell Tag holds matching
            // text, "OK" or "< ! >".
            Grid.Rows[ind].Cells["ColStatusImg"].Value = item.StatusOK ? Torlafen.ResData.Properties.Resources.Ok_24 : Torlafen.ResData.Properties.Resources.Alert_24;
            Grid.Rows[ind].Cells["ColStatusImg"].Tag = item.StatusOK ? "OK" : "< ! >";
            Grid.Rows[ind].Cells["ColNote"].Value = item.Note;
            
            // Values are strings with one decimal, followed by " %" when ShowPercentageFuelLevel
            // is set. For example, 45.26 becomes "45.3 %" or "45.3".
            Grid.Rows[ind].Cells["ColFuelStart"].Value = mParams.ShowPercentageFuelLevel ? string.Format("{0:F1} %", item.FuelStart) : string.Format("{0:F1}", item.FuelStart);
            Grid.Rows[ind].Cells["ColFuelStop"].Value = mParams.ShowPercentageFuelLevel ? string.Format("{0:F1} %", item.FuelStop) : string.Format("{0:F1}", item.FuelStop);
            Grid.Rows[ind].Cells["ColCounter"].Value = item.Counter;
            Grid.Rows[ind].Cells["ColLocation"].Value = item.TankLocalizeHtml;

            // Every handler and menu decision reads the row's type and ids from this Tag.
            Grid.Rows[ind].Tag = item;
        }

        /// <summary>
        /// Adds a vehicle summary row on the summary background. It has names, the three fuel
        /// totals and a status image based on CarStatus.
        /// </summary>
        private void FillCarRow(TankGSItemRow item)
        {
            int ind = Grid.Rows.Add();
            DataGridViewRow row = Grid.Rows[ind];
            DataGridViewCellStyle style = new DataGridViewCellStyle();
            float size = 8.25f;
            style.Font = new System.Drawing.Font(Grid.Font.FontFamily.Name, size);
            style.BackColor = AGS.Const.SumRowReportTableColor;
            row.DefaultCellStyle = style;
            row.Height = RowHeight;

            Grid.Rows[ind].Cells["ColOrgUnit"].Value = item.OrgUnitName;
            Grid.Rows[ind].Cells["ColCar"].Value = item.MoName;
            Grid.Rows[ind].Cells["ColFuelTank"].Value = item.FuelTank;
            Grid.Rows[ind].Cells["ColFuelTankFleet"].Value = item.FuelTankFleet;
            Grid.Rows[ind].Cells["ColTankDiff"].Value = item.FuelTankDiff;
            Grid.Rows[ind].Cells["ColStatusImg"].Value = item.CarStatus ? Torlafen.ResData.Properties.Resources.Ok_24 : Torlafen.ResData.Properties.Resources.Alert_24;

            Grid.Rows[ind].Tag = item;
        }

        /// <summary>
        /// Adds a bold sum row that fills every column except status. FuelStart and FuelStop are
        /// passed unformatted, unlike on fuel rows, so no percent sign is added.
        /// </summary>
        private void FillSumRow(TankGSItemRow item)
        {
            int ind = Grid.Rows.Add();
            DataGridViewRow row = Grid.Rows[ind];
            DataGridViewCellStyle style = new DataGridViewCellStyle();
            style.BackColor = AGS.Const.SumRowReportTableColor;
            style.Font = new Font(Grid.Font, FontStyle.Bold);
            row.DefaultCellStyle = style;
            row.Height = RowHeight;

            Grid.Rows[ind].Cells["ColOrgUnit"].Value = item.OrgUnitName;
            Grid.Rows[ind].Cells["ColCar"].Value = item.MoName;
            Grid.Rows[ind].Cells["ColWorkers"].Value = item.CarWorkers;
            Grid.Rows[ind].Cells["ColTankDateGPS"].Value = item.TankDateGpsStr;
            Grid.Rows[ind].Cells["ColFuelTank"].Value = item.FuelTank;
            Grid.Rows[ind].Cells["ColTankDateFleet"].Value = item.TankDateFleetStr;
            Grid.Rows[ind].Cells["ColFuelTankFleet"].Value = item.FuelTankFleet;
            Grid.Rows[ind].Cells["ColTankDiff"].Value = item.FuelTankDiff;
            Grid.Rows[ind].Cells["ColFuelPrecisionNorm"].Value = item.FuelPrecisionNorm;
            Grid.Rows[ind].Cells["ColTankDiffPercent"].Value = item.TankDiffPercent.HasValue ? string.Format("{0:F1} %", item.TankDiffPercent.Value) : "";
            Grid.Rows[ind].Cells["ColFuelPrecisionNormPercent"].Value = item.FuelPrecisionNormPercent.HasValue ? string.Format("{0:F1} %", item.FuelPrecisionNormPercent.Value) : "";
            Grid.Rows[ind].Cells["ColStatusImg"].Value = null;
            Grid.Rows[ind].Cells["ColNote"].Value = item.Note;

            Grid.Rows[ind].Cells["ColFuelStart"].Value = item.FuelStart;
            Grid.Rows[ind].Cells["ColFuelStop"].Value = item.FuelStop;
            Grid.Rows[ind].Cells["ColCounter"].Value = item.Counter;
            Grid.Rows[ind].Cells["ColLocation"].Value = item.TankLocalizeHtml;

            Grid.Rows[ind].Tag = item;
            Grid.Rows[ind].Tag = item;
        }

        /// <summary>
        /// Adds a department row on the info background with the unit name and the three fuel
        /// totals. This is the row type that GoToOrgDetails searches for.
        /// </summary>
        private void FillOwnerRow(TankGSItemRow item)
        {
            int ind = Grid.Rows.Add();
            DataGridViewRow row = Grid.Rows[ind];
            DataGridViewCellStyle style = new DataGridViewCellStyle();
            style.BackColor = AGS.Const.InfoRowReportTableColor;
            style.Font = new Font(Grid.Font, FontStyle.Regular);
            row.DefaultCellStyle = style;
            row.Height = RowHeight;

            Grid.Rows[ind].Cells["ColOrgUnit"].Value = item.OrgUnitName;
            Grid.Rows[ind].Cells["ColFuelTank"].Value = item.FuelTank;
            Grid.Rows[ind].Cells["ColFuelTankFleet"].Value = item.FuelTankFleet;
            Grid.Rows[ind].Cells["ColTankDiff"].Value = item.FuelTankDiff;

            Grid.Rows[ind].Tag = item;
        }

        /// <summary>
        /// Maps the number of text lines to a row height. 1 to 3 lines give 40, 4 gives 50, 5 gives
        /// 60 and 6 gives 70. Any other count, including 0 or 7, gives 20.
        /// </summary>
        private int GetRowHeight(int linesCnt)
        {
            switch (linesCnt)
            {
                case 1:
                    return 40;
                case 2:
                    return 40;
                case 3:
                    return 40;
                case 4:
                    return 50;
                case 5:
                    return 60;
                case 6:
                    return 70;
                default:
                    return 20;
            }
        }

        /// <summary>
        /// Adds an info row whose text appears only in the first column, in bold 7 pt.
        /// Grid_CellPainting removes its side borders.
        /// </summary>
        private void FillInfoRow(TankGSItemRow item)
        {
            int ind = Grid.Rows.Add();
            DataGridViewRow row = Grid.Rows[ind];
            DataGridViewCellStyle style = new DataGridViewCellStyle();
            style.BackColor = AGS.Const.InfoRowReportTableColor;
            style.Font = new Font(Grid.Font.FontFamily.Name, 7f, FontStyle.Bold);
            row.DefaultCellStyle = style;
            DataGridViewCellStyle style2 = new DataGridViewCellStyle();
            style2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            style2.Format = "F2";
            style2.SelectionBackColor = Color.Red;
            row.Cells[0].Style = style2;


            Grid.Rows[ind].Cells[0].Value = item.OrgUnitName;
            
            Grid.Rows[ind].Tag = item;
        }

        /// <summary>
        /// Adds a blank spacer row. It still carries its item so that painting can remove its
        /// borders.
        /// </summary>
        private void FillEmptyRow(TankGSItemRow item)
        {
            int ind = Grid.Rows.Add();
            Grid.Rows[ind].Tag = item;
        }

        /// <summary>
        /// Ignores header rows. Department and vehicle rows alternate between matching rows of
        /// their kind. A fuel row jumps to its org unit's department row through GoToOrgDetails2.
        /// </summary>
        private void Grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                var info = Grid.Rows[e.RowIndex].Tag as TankGSItemRow;
                if (info != null)
                {
                    if (info.RowType == ERowType.Department && info.IdOrgUnit.HasValue)
                    {
                        GoToOrgDetails(info.IdOrgUnit.Value);
                        return;
                    }

                    if (info.RowType == ERowType.MO && info.IdMo.HasValue)
                    {
                        GoToCarDetails(info.IdMo.Value);
                        return;
                    }

                    if (info.RowType == ERowType.FUEL && info.IdOrgUnit.HasValue)
                    {
                        GoToOrgDetails2(info.IdOrgUnit.Value);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Cycles the clicked column's sort glyph: none to ascending, ascending to descending,
        /// descending back to ascending. It clears the glyph on every other column and sorts with
        /// the row comparer.
        /// </summary>
        private void Grid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            Grid.AllowUserToAddRows = true;
            DataGridViewColumn newColumn = Grid.Columns[e.ColumnIndex];
            SortOrder oldGlyfDir = newColumn.HeaderCell.SortGlyphDirection;
            switch (oldGlyfDir)
            {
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
            foreach (DataGridViewColumn column in Grid.Columns)
            {
                if (!column.Name.Equals(newColumn.Name))
                {
                    column.HeaderCell.SortGlyphDirection = SortOrder.None;
                }
            }
            // The comparer receives the new direction and the clicked column. AllowUserToAddRows
            // is set back to false right after the sort.
            Grid.Sort(new RowComparerTankGSTable(newColumn.HeaderCell.SortGlyphDirection, newColumn));
            Grid.AllowUserToAddRows = false;
        }

        /// <summary>
        /// ColLocation cells keep their normal painting. For info and empty rows, the left and
        /// right borders of the other cells are removed, so those rows look like one unbroken band.
        /// </summary>
        private void Grid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (Grid.Columns[e.ColumnIndex].Name.Contains("ColLocation")) return;

            if (e.RowIndex >= 0 && e.RowIndex < Grid.Rows.Count)
            {
                TankGSItemRow item = Grid.Rows[e.RowIndex].Tag as TankGSItemRow;
                if (item != null)
                {
                    if (item.RowType == ERowType.INFO)
                    {
                        e.AdvancedBorderStyle.Right = System.Windows.Forms.DataGridViewAdvancedCellBorderStyle.None;
                        e.AdvancedBorderStyle.Left = System.Windows.Forms.DataGridViewAdvancedCellBorderStyle.None;
                    }
                    if (item.RowType == ERowType.Empty)
                    {
                        e.AdvancedBorderStyle.Right = System.Windows.Forms.DataGridViewAdvancedCellBorderStyle.None;
                        e.AdvancedBorderStyle.Left = System.Windows.Forms.DataGridViewAdvancedCellBorderStyle.None;
                    }
                }
            }
        }

        /// <summary>
        /// A right-click first selects the clicked row so the context menu acts on it. All items
        /// are then hidden and shown again by row type: department rows need ShowCarsSumm, car
        /// details need ShowCarsDetails, and fuel rows show map, parameter, note, report and
        /// add-refuel items, plus fuel analysis only with access.
        /// </summary>
        private void Grid_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }
            // Przy prawym przycisku myszy zaznacz wiersz z kliknięciem.
            if (e.Button == MouseButtons.Right)
            {
                Grid.Rows[e.RowIndex].Selected = true;
            }

            TankGSItemRow row = null;
            MIOrgDetails.Visible = false;
            MICarDetails.Visible = false;
            MIMap.Visible = false;
            MIOutMap.Visible = false;
            MIParams.Visible = false;
            MINote.Visible = false;

            MI_RZZPD_PO.Visible = false;
            MI_RDZPD_PO.Visible = false;
            MI_RSLT_PO.Visible = false;
            MI_FuelAlgAnalize.Visible = false;
            MIAddFuelForm.Visible = false;

            if (Grid.SelectedRows.Count > 0)
            {
                row = Grid.SelectedRows[0].Tag as TankGSItemRow;
                if (row != null)
                {
                    if (row.RowType == ERowType.Department && row.IdOrgUnit.HasValue && mParams.ShowCarsSumm)
                    {
                        MIOrgDetails.Visible = true;
                        MI_RZZPD_PO.Visible = true;
                    }

                    if (row.RowType == ERowType.MO && row.IdMo.HasValue && mParams.ShowCarsDetails)
                        MICarDetails.Visible = true;

                    // The vehicle report item does not depend on ShowCarsDetails and appears for
                    // any vehicle row with an id.
                    if (row.RowType == ERowType.MO && row.IdMo.HasValue)
                        MI_RDZPD_PO.Visible = true;


                    if (row.RowType == ERowType.FUEL && row.IdMo.HasValue)
                    {
                        MIMap.Visible = true;
                        MIOutMap.Visible = true;
                        MIParams.Visible = true;
                        MINote.Visible = true;
                        MI_RSLT_PO.Visible = true;

                        if (this.AccessToFuelAnalize)
                        {
                            MI_FuelAlgAnalize.Visible = true;
                        }

                        MIAddFuelForm.Visible = true;
                    }
                }
            }
        }
    }
}
