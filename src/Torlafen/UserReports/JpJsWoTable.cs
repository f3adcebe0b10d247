/*
 * Shows a report as a grid table in which each item of the supplied data list becomes one styled
 * grid row, and the item's row kind decides which cells are filled and how the row is coloured.
 * The host calls InitContent to bind the context menu items and register the grid, then sets
 * ReportData and calls SetContent, which fills the header dates and rebuilds the rows. Each row's
 * Tag keeps its source item, and the mouse, menu, painting and parameter-building handlers read it
 * back to decide what to do. A menu choice or a double-click either asks the parent report form to
 * open another form, with parameters built by GetParameters from the selected row, or scrolls the
 * grid to a worker's first day row. Clicking a column header sorts the rows with a custom
 * comparer, and a column-state handler stores whether the fuel columns are visible.
 */
using Torlafen.ResData.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Torlafen.CommonComp;

using Torlafen.LangTools;
using Torlafen.Reports;
using Torlafen.Kernel;
using Torlafen.Plugins;
using System.Drawing;

namespace Torlafen.UserReports
{
    /// <summary>
    /// Table-type report content. It is used in a fixed order: a constructor, then InitContent,
    /// then ReportData is set, then SetContent; the handlers rely on the state left by the earlier
    /// steps.
    /// </summary>
    public class JpJsWoTable : ReportContent, ILocalizable, IFormInitialize
    {
        private IContainer components = null;
        /// <summary>
        /// Set only in SetContent. The row fill methods, GetParameters and GoToWorkerDetails read
        /// it, and they run only once rows exist, so it is set by then.
        /// </summary>
        private JpJsWoParamsObj mParams;
        private Torlafen.Reports.RepHeader JpJsWoHead;
        private DevComponents.DotNetBar.Controls.DataGridViewX Grid;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem MIReport1;
        private System.Windows.Forms.ToolStripMenuItem MIReport2;
        private System.Windows.Forms.ToolStripMenuItem MIDetails;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColCar;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColWeekDay;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColWorkerName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColEwidenceNr;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColMainOrgUnit;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColMPK;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColOrgUnit;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColDriveMode;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColRoutesCnt;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColRoutesLen;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColCost1km;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColCost;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColRoutesTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColFuelUsage;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColFuelUsage100km;
        /// <summary>
        /// Source of the rows. Only its MainList is read, by SetContent.
        /// </summary>
        private JpJsWoDataSet mReportData;

        #region constructors
        /// <summary>
        /// Unlike the parent constructor, this one leaves the header label name and the header
        /// itself visible.
        /// </summary>
        public JpJsWoTable()
        {
            InitializeComponent();
            // The header control exists only after InitializeComponent, so it is handed to the
            // base class after that call.
            base.Header = JpJsWoHead;
            Localize();

            // The fuel columns start hidden in both constructors. Users show them through the
            // column state, which is saved above.
            ColFuelUsage.Visible = false;
            ColFuelUsage100km.Visible = false;
        }

        /// <summary>
        /// Passes ContentType.Table to the base class, then hides the header's label name and the
        /// header, which the parameterless constructor leaves shown.
        /// </summary>
        public JpJsWoTable(FBaseDockReport parent) : base(parent, ContentType.Table)
        {
            InitializeComponent();

            base.Header = JpJsWoHead;
            JpJsWoHead.ShowLabelName(false);
            JpJsWoHead.HideHeader();
            Localize();

            ColFuelUsage.Visible = false;
            ColFuelUsage100km.Visible = false;
        }

        /// <summary>
        /// components owns the context menu strip, which InitializeComponent creates with
        /// this.components, so disposing components also disposes the menu.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) { components.Dispose(); }
            base.Dispose(disposing);
        }
        #endregion

        #region properties
        public JpJsWoDataSet ReportData
        {
            get { return mReportData; }
            set { mReportData = value; }
        }

        public JpJsWoParamsObj Params
        {
            get { return mParams; }
            set { mParams = value; }
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Builds the header and the grid. AddRange fixes the column order, so the two fuel columns
        /// come last, after ColRoutesTime, even though they are set up earlier in this method. The
        /// first three columns are frozen, and every column is read-only with programmatic sorting.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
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
            this.JpJsWoHead = new Torlafen.Reports.RepHeader();
            this.Grid = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MIDetails = new System.Windows.Forms.ToolStripMenuItem();
            this.MIReport1 = new System.Windows.Forms.ToolStripMenuItem();
            this.MIReport2 = new System.Windows.Forms.ToolStripMenuItem();
            this.ColCar = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColWeekDay = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColWorkerName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColEwidenceNr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColMainOrgUnit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColMPK = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColOrgUnit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColDriveMode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColRoutesCnt = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColRoutesLen = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColCost1km = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColCost = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColRoutesTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColFuelUsage = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColFuelUsage100km = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // JpJsWoHead
            // 
            this.JpJsWoHead.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.JpJsWoHead.BackColor = System.Drawing.Color.White;
            this.JpJsWoHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.JpJsWoHead.Location = new System.Drawing.Point(0, 0);
            this.JpJsWoHead.MainDescName = "Jednostka";
            this.JpJsWoHead.MinimumSize = new System.Drawing.Size(596, 26);
            this.JpJsWoHead.Name = "JpJsWoHead";
            this.JpJsWoHead.ReportTitle = null;
            this.JpJsWoHead.Size = new System.Drawing.Size(1695, 26);
            this.JpJsWoHead.TabIndex = 5;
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
            this.ColCar,
            this.ColWeekDay,
            this.ColWorkerName,
            this.ColEwidenceNr,
            this.ColMainOrgUnit,
            this.ColMPK,
            this.ColOrgUnit,
            this.ColDriveMode,
            this.ColRoutesCnt,
            this.ColRoutesLen,
            this.ColCost1km,
            this.ColCost,
            this.ColRoutesTime,
            this.ColFuelUsage,
            this.ColFuelUsage100km});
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
            this.Grid.GridColor = System.Drawing.Color.FromArgb(208, 215, 229);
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
            this.Grid.Size = new System.Drawing.Size(1695, 500);
            this.Grid.TabIndex = 6;
            this.Grid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.Grid_CellDoubleClick);
            this.Grid.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.Grid_CellMouseDown);
            this.Grid.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.Grid_CellPainting);
            this.Grid.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.Grid_ColumnHeaderMouseClick);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MIDetails,
            this.MIReport1,
            this.MIReport2});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(190, 70);
            // 
            // MIDetails
            // 
            this.MIDetails.Name = "MIDetails";
            this.MIDetails.Size = new System.Drawing.Size(189, 22);
            this.MIDetails.Text = "Szczegóły pracownika";
            // 
            // MIReport1
            // 
            this.MIReport1.Name = "MIReport1";
            this.MIReport1.Size = new System.Drawing.Size(189, 22);
            this.MIReport1.Text = "Raport 1";
            // 
            // MIReport2
            // 
            this.MIReport2.Name = "MIReport2";
            this.MIReport2.Size = new System.Drawing.Size(189, 22);
            this.MIReport2.Text = "Raport 2";
            // 
            // ColCar
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ColCar.DefaultCellStyle = dataGridViewCellStyle5;
            this.ColCar.Frozen = true;
            this.ColCar.HeaderText = "Data";
            this.ColCar.Name = "ColCar";
            this.ColCar.ReadOnly = true;
            this.ColCar.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColCar.Width = 90;
            // 
            // ColWeekDay
            // 
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ColWeekDay.DefaultCellStyle = dataGridViewCellStyle6;
            this.ColWeekDay.Frozen = true;
            this.ColWeekDay.HeaderText = "Dzień tygodnia";
            this.ColWeekDay.Name = "ColWeekDay";
            this.ColWeekDay.ReadOnly = true;
            this.ColWeekDay.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColWeekDay.Width = 70;
            // 
            // ColWorkerName
            // 
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.ColWorkerName.DefaultCellStyle = dataGridViewCellStyle7;
            this.ColWorkerName.Frozen = true;
            this.ColWorkerName.HeaderText = "Imię i nazwisko";
            this.ColWorkerName.Name = "ColWorkerName";
            this.ColWorkerName.ReadOnly = true;
            this.ColWorkerName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColWorkerName.Width = 140;
            // 
            // ColEwidenceNr
            // 
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.ColEwidenceNr.DefaultCellStyle = dataGridViewCellStyle8;
            this.ColEwidenceNr.HeaderText = "Nr ewid. pracownika";
            this.ColEwidenceNr.Name = "ColEwidenceNr";
            this.ColEwidenceNr.ReadOnly = true;
            this.ColEwidenceNr.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColEwidenceNr.Width = 80;
            // 
            // ColMainOrgUnit
            // 
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.ColMainOrgUnit.DefaultCellStyle = dataGridViewCellStyle9;
            this.ColMainOrgUnit.HeaderText = "Jednostka główna";
            this.ColMainOrgUnit.Name = "ColMainOrgUnit";
            this.ColMainOrgUnit.ReadOnly = true;
            this.ColMainOrgUnit.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColMainOrgUnit.Width = 140;
            // 
            // ColMPK
            // 
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.ColMPK.DefaultCellStyle = dataGridViewCellStyle10;
            this.ColMPK.HeaderText = "MPK";
            this.ColMPK.Name = "ColMPK";
            this.ColMPK.ReadOnly = true;
            this.ColMPK.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColMPK.Width = 80;
            // 
            // ColOrgUnit
            // 
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.ColOrgUnit.DefaultCellStyle = dataGridViewCellStyle11;
            this.ColOrgUnit.HeaderText = "Jednostka organizacyjna";
            this.ColOrgUnit.Name = "ColOrgUnit";
            this.ColOrgUnit.ReadOnly = true;
            this.ColOrgUnit.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColOrgUnit.Width = 200;
            // 
            // ColDriveMode
            // 
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ColDriveMode.DefaultCellStyle = dataGridViewCellStyle12;
            this.ColDriveMode.HeaderText = "Rodzaj tras";
            this.ColDriveMode.Name = "ColDriveMode";
            this.ColDriveMode.ReadOnly = true;
            this.ColDriveMode.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // ColRoutesCnt
            // 
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ColRoutesCnt.DefaultCellStyle = dataGridViewCellStyle13;
            this.ColRoutesCnt.HeaderText = "Liczba tras";
            this.ColRoutesCnt.Name = "ColRoutesCnt";
            this.ColRoutesCnt.ReadOnly = true;
            this.ColRoutesCnt.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColRoutesCnt.Width = 60;
            // 
            // ColRoutesLen
            // 
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ColRoutesLen.DefaultCellStyle = dataGridViewCellStyle14;
            this.ColRoutesLen.HeaderText = "Długość tras [km]";
            this.ColRoutesLen.Name = "ColRoutesLen";
            this.ColRoutesLen.ReadOnly = true;
            this.ColRoutesLen.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColRoutesLen.Width = 60;
            // 
            // ColFuelUsage
            // 
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ColFuelUsage.DefaultCellStyle = dataGridViewCellStyle14;
            this.ColFuelUsage.HeaderText = "Zużycie paliwa [l]";
            this.ColFuelUsage.Name = "ColFuelUsage";
            this.ColFuelUsage.ReadOnly = true;
            this.ColFuelUsage.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColFuelUsage.Width = 60;
            // 
            // ColFuelUsage100km
            // 
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ColFuelUsage100km.DefaultCellStyle = dataGridViewCellStyle14;
            this.ColFuelUsage100km.HeaderText = "Średnie zużycie [l/100 km]";
            this.ColFuelUsage100km.Name = "ColFuelUsage100km";
            this.ColFuelUsage100km.ReadOnly = true;
            this.ColFuelUsage100km.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColFuelUsage100km.Width = 100;
            // 
            // ColCost1km
            // 
            dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ColCost1km.DefaultCellStyle = dataGridViewCellStyle15;
            this.ColCost1km.HeaderText = "Stawka za 1 km";
            this.ColCost1km.Name = "ColCost1km";
            this.ColCost1km.ReadOnly = true;
            this.ColCost1km.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColCost1km.Width = 60;
            // 
            // ColCost
            // 
            dataGridViewCellStyle16.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ColCost.DefaultCellStyle = dataGridViewCellStyle16;
            this.ColCost.HeaderText = "Suma kosztów";
            this.ColCost.Name = "ColCost";
            this.ColCost.ReadOnly = true;
            this.ColCost.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColCost.Width = 60;
            // 
            // ColRoutesTime
            // 
            dataGridViewCellStyle17.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ColRoutesTime.DefaultCellStyle = dataGridViewCellStyle17;
            this.ColRoutesTime.HeaderText = "Czas tras";
            this.ColRoutesTime.Name = "ColRoutesTime";
            this.ColRoutesTime.ReadOnly = true;
            this.ColRoutesTime.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColRoutesTime.Width = 80;
            // 
            // JpJsWoTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1695, 526);
            this.Controls.Add(this.Grid);
            this.Controls.Add(this.JpJsWoHead);
            this.DoubleBuffered = true;
            this.Name = "JpJsWoTable";
            this.Text = "JpJsWoTable";
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit(); 
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region methods

        #region public
        /// <summary>
        /// Sets the localized title, clears the header, binds the menu items and registers the
        /// grid, and always returns true. MIReport1 opens JPJS_W and is shown in bold as the
        /// default; MIReport2 opens RSLOT_WO; MIDetails gets the details icon and no Tag.
        /// </summary>
        public override bool InitContent()
        {
            base.Header = JpJsWoHead;
            ReportTitle = LC.Localizer["StdReports.JPJS_WO_Label"];
            ClearContent();
            SetItemMenu(MIReport1, "JPJS_W", true);
            SetItemMenu(MIReport2, "RSLOT_WO", false);
            SetItemMenu(MIDetails);

            // Grid must be extended and registered as GridTable before the report content is
            // filled.
            Grid.InitiateExtension();
            base.GridTable = Grid;

            // ColumnStateChanged is raised when a column's state changes, for example when its
            // Visible flag changes.
            Grid.ColumnStateChanged += new DataGridViewColumnStateChangedEventHandler(GridOnColumnStateChanged);

            return true;
        }

        /// <summary>
        /// The constructors hide the fuel columns before InitContent attaches this handler, so that
        /// first hiding does not write the setting.
        /// </summary>
        private void GridOnColumnStateChanged(object sender, DataGridViewColumnStateChangedEventArgs e)
        {
            // Saves whether either fuel column is visible whenever any column's state changes.
            AGS.JpJsWoReportFuelVisible = ColFuelUsage.Visible || ColFuelUsage100km.Visible;
        }

        /// <summary>
        /// Gives the item no Tag. MenuItem_Click reads a missing FormInfo as a request for worker
        /// details.
        /// </summary>
        private void SetItemMenu(ToolStripItem item)
        {
            item.Image = Torlafen.ResData.Properties.Resources.Details16;
            item.Click += new EventHandler(MenuItem_Click);
        }

        /// <summary>
        /// Looks up the target form by its report symbol and copies its menu name, image and
        /// FormInfo into the item. MenuItem_Click later reads the FormInfo back from the Tag.
        /// </summary>
        private void SetItemMenu(ToolStripItem item, String report, bool isDefault)
        {
            FormInfo fi = AGS.GetFormByName(report);
            // When the form is not found, the item keeps its designer text and gets no click
            // handler, so clicking it does nothing.
            if (fi == null)
                return;

            item.Text = fi.MenuItemName;
            item.Image = fi.Image;
            item.Tag = fi;
            item.Click += new EventHandler(MenuItem_Click);

            // The default item is drawn in bold. Double-clicking a day row forwards the click to
            // MIReport1, which is bound as the default.
            if (isDefault)
                item.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            else
                item.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
        }

        /// <summary>
        /// Runs before the context menu opens, so it can set which items are visible for the row
        /// under the cursor.
        /// </summary>
        private void Grid_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Header rows have index -1. They return early and leave MIDetails as it was.
            if (e.RowIndex < 0)
                return;

            // A right click selects the row first, so the context menu acts on the row under the
            // cursor rather than on the previous selection.
            if (e.Button == MouseButtons.Right)
            {
                // select row for context menu
                Grid.Rows[e.RowIndex].Selected = true;
            }

            JpJsWoDataRow item = null;

            // The details item is visible only for a selected Worker row that has an IdWorker.
            MIDetails.Visible = false;
            if (Grid.SelectedRows.Count > 0)
            {
                // MultiSelect is off, so SelectedRows[0] is the only selected row. Rows whose Tag
                // is not a JpJsWoDataRow leave item null, and MIDetails stays hidden.
                item = Grid.SelectedRows[0].Tag as JpJsWoDataRow;
                if ((item != null) && (item.RowType == ERowType.WorkerRouteSum) && item.IdWorker.HasValue)
                {
                    MIDetails.Visible = true;
                }
            }
        }

        /// <summary>
        /// Handles all three menu items and the double-click forwarding. The sender's Tag decides
        /// whether another report opens or the grid jumps to a worker.
        /// </summary>
        private void MenuItem_Click(object sender, EventArgs e)
        {
            // The index stays -1 when no row is selected. GetParameters treats -1 as a header
            // request and passes it on to the base class.
            int index = -1;
            JpJsWoDataRow item = null;

            if (Grid.SelectedRows.Count > 0)
            {
                index = Grid.SelectedRows[0].Index;
                item = Grid.SelectedRows[0].Tag as JpJsWoDataRow;
            }

            // Report items carry a FormInfo in their Tag, and the details item has none. A null
            // Tag therefore means worker details.
            FormInfo fi = (sender as ToolStripItem).Tag as FormInfo;
            if (fi != null)
            {
                // Access is checked against the target form before the request is sent. Without
                // access, an error box is shown and nothing opens.
                if (!AGS.Glob.User.HasAccessToForm(fi))
                {
                    TorlafenMessageBox.Show(LC.Localizer["Common.NoPrivilages"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                    return;
                }
                // Sends an Open request from this hosting form's IdForm to the target form's
                // IdForm. The parameters come from GetParameters, with the target's UniqName as
                // the symbol and the selected row's index.
                ParentReportForm.FormMessage(this.ParentReportForm, new FormMessageArgs((int)FormMessageType.Open, EFormMessageType.Request, (ParentForm as IFormPlugin).Info.IdForm, fi.IdForm, GetParameters(fi.UniqName, index)));
            }
            else
            {
                // szczegóły pracownika
                if ((item != null) && (item.RowType == ERowType.WorkerRouteSum) && item.IdWorker.HasValue)
                {
                    // This applies the same rule that CellMouseDown uses to show MIDetails.
                    GoToWorkerDetails(item.IdWorker.Value);
                    return;
                }
            }
        }

        /// <summary>
        /// Sets every column's sort mode to Programmatic, so that a header click is handled by
        /// Grid_ColumnHeaderMouseClick rather than by the grid's own sort. The designer already
        /// sets this mode on all fifteen columns.
        /// </summary>
        public void SetProgrammaticSort()
        {
            foreach (Object o in Grid.Columns)
            {
                (o as DataGridViewColumn).SortMode = DataGridViewColumnSortMode.Programmatic;
            }
        }

        public void FilterData(string txt)
        {
        }

        public override void Localize()
        {
            // Localize runs from the constructors, so it skips the header text when no localizer
            // is loaded yet.
            if (LC.Localizer != null)
            {
                // The localized label replaces the designer's "Jednostka" text.
                JpJsWoHead.MainDescName = LC.Localizer["StdReports.OrgUnitShort"];
            }
        }

        /// <summary>
        /// Clears only the header. Grid rows are cleared in ShowResult on the next SetContent.
        /// </summary>
        public override void ClearContent()
        {
            JpJsWoHead.ClearContent();
        }

        public override void SetContent(IReportParameters param)
        {
            // The parameters must be a JpJsWoParamsObj, and ReportData must be set before this
            // call because its MainList is shown at once.
            mParams = (JpJsWoParamsObj)param;
            // The header shows the range in local time, while mParams keeps the dates it was
            // given.
            JpJsWoHead.DateFrom = mParams.DateStart.ToLocalTime();
            JpJsWoHead.DateTo = mParams.DateStop.ToLocalTime();

            // The header's main name is left empty.
            JpJsWoHead.MainName = "";

            ShowResult(mReportData.MainList, "");
        }

        /// <summary>
        /// Rows are added in list order. A later header sort reorders the rows in the grid but
        /// leaves the list unchanged.
        /// </summary>
        private void ShowResult(List<JpJsWoDataRow> list, string filter)
        {
            // Rows are cleared and rebuilt from the list in its given order. Each row's Tag holds
            // its source item, which the menu, double-click and painting handlers read.
            Grid.PerformLayout();
            Grid.Rows.Clear();

            foreach (JpJsWoDataRow item in list)
            {
                // Items whose RowType is not listed here add no grid row.
                switch (item.RowType)
                {
                    case ERowType.Data:
                        FillDataRow(item);
                        break;

                    // Worker summary rows are the only rows that can enable the details item and
                    // the jump to a worker.
                    case ERowType.WorkerRouteSum:
                        FillWorkerRow(item);
                        break;

                    // Divider items become blank spacer rows. CellPainting later removes their
                    // borders.
                    case ERowType.Divider:
                        FillEmptyRow(item);
                        break;

                    case ERowType.Total:
                        FillSumRow(item);
                        break;

                    case ERowType.WorkerInfo:
                        FillInfoRow(item);
                        break;
                }
            }
            Grid.ResumeLayout();
            // Setting SelectionMode clears the current selection. Switching to another mode and
            // back drops any row left selected by the rebuild while keeping full-row selection.
            Grid.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
            Grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        }

        /// <summary>
        /// Fills one day row. It is the only fill method that can skip its item. When HideEmptyDays
        /// is set, a day whose RoutesCnt is null adds no row, so GoToWorkerDetails cannot land on
        /// that day either.
        /// </summary>
        private void FillDataRow(JpJsWoDataRow item)
        {
            // ukryj puste dni
            if (mParams.HideEmptyDays && !item.RoutesCnt.HasValue)
                return;

            int idx = Grid.Rows.Add();
            DataGridViewRow row = Grid.Rows[idx];

            // Each row gets its own style with a new 8.25 pt font in the grid's font family,
            // rather than the grid's default 6.75 pt cell font.
            DataGridViewCellStyle style = new DataGridViewCellStyle();
            Single fontsize = 8.25F;
            style.Font = new System.Drawing.Font(Grid.Font.FontFamily.Name, fontsize);

            // FreeDay rows are drawn in red. PrintFontColor = 1 marks the item so that printing
            // can apply the same colour.
            if (item.FreeDay)
            {
                style.ForeColor = Color.Red;
                item.PrintFontColor = 1;
            }
            else
                style.ForeColor = Color.Black;

            // White is the default background. The highlight below replaces it only when all of
            // its conditions hold. For example, a free day in Business mode with RoutesLen 3.2
            // turns light blue, while the same day with RoutesLen 0 or null stays white.
            style.BackColor = Color.White;

            // podświetlanie dni wolnych z przebiegiem służbowym
            if (mParams.HighlightBusinessInFreeDay && item.FreeDay && (item.DrivingMode == ERouteType.Business) && item.RoutesLen.HasValue && item.RoutesLen.Value > 0)
            {
                // podświetlenie normalnego wiersza
                style.BackColor = Color.FromArgb(135, 206, 250);
                // Flags the highlight on the item so that printing can show it as well.
                item.PrintBkgColor = 1;
            }

            row.DefaultCellStyle = style;

            Grid.Rows[idx].Cells[ColCar.Index].Value = item.RowName;
            Grid.Rows[idx].Cells[ColWeekDay.Index].Value = item.WeekDay;
            Grid.Rows[idx].Cells[ColWorkerName.Index].Value = item.WorkerName;
            Grid.Rows[idx].Cells[ColEwidenceNr.Index].Value = item.EwidenceNr;
            
            Grid.Rows[idx].Cells[ColMainOrgUnit.Index].Value =  item.MainOrgUnit;
            Grid.Rows[idx].Cells[ColMPK.Index].Value = item.MPK;
            Grid.Rows[idx].Cells[ColOrgUnit.Index].Value = item.OwnerName;
            Grid.Rows[idx].Cells[ColDriveMode.Index].Value = item.DrivingModeStr;

            // A null count becomes an empty cell, and so does every other null value below.
            Grid.Rows[idx].Cells[ColRoutesCnt.Index].Value = item.RoutesCnt.HasValue? item.RoutesCnt.Value.ToString() : "";
            // One decimal place for length, e.g. 12.345 → "12.3". The per-km rate uses four places
            // and the cost uses two.
            Grid.Rows[idx].Cells[ColRoutesLen.Index].Value = item.RoutesLen.HasValue ? String.Format("{0:F1}", item.RoutesLen.Value) : "";
            Grid.Rows[idx].Cells[ColCost1km.Index].Value = item.Cost1km.HasValue ? String.Format("{0:F4}", item.Cost1km.Value) : "";
            Grid.Rows[idx].Cells[ColCost.Index].Value = item.Cost.HasValue ? String.Format("{0:F2}", item.Cost.Value) : "";

            // Route time is turned into text by AGS.TimeSpanFormat, and the same call is used for
            // the worker and sum rows.
            Grid.Rows[idx].Cells[ColRoutesTime.Index].Value = item.RoutesTime.HasValue ? AGS.TimeSpanFormat(item.RoutesTime.Value, true, false) : "";
            // A fuel value of zero or below shows as an empty cell rather than "0.0".
            Grid.Rows[idx].Cells[ColFuelUsage.Index].Value = (item.FuelUsage.HasValue && item.FuelUsage.Value > 0) ? String.Format("{0:F1}", item.FuelUsage.Value) : "";
            Grid.Rows[idx].Cells[ColFuelUsage100km.Index].Value = (item.FuelUsage100Km.HasValue && item.FuelUsage100Km.Value > 0) ? String.Format("{0:F1}", item.FuelUsage100Km.Value) : "";

            // The Tag is what the menu, double-click, painting and GetParameters code read to
            // learn the row kind and the worker.
            Grid.Rows[idx].Tag = item;

        }

        /// <summary>
        /// Fills a worker summary row. Unlike day rows, it is added even when the worker has no
        /// routes. The cells are filled the same way as a day row's, but the row has its own
        /// background, selection colour and style for the first cell.
        /// </summary>
        private void FillWorkerRow(JpJsWoDataRow item)
        {
            int idx = Grid.Rows.Add();
            DataGridViewRow row = Grid.Rows[idx];

            // podświetlenie wiersza podsumowania dla pracownika
            DataGridViewCellStyle style = new DataGridViewCellStyle();
            style.BackColor = System.Drawing.Color.WhiteSmoke;
            // Worker rows have a red selection colour, which sets them apart from the green used
            // for the other rows.
            style.SelectionBackColor = System.Drawing.Color.Red;

            Single fontsize = 8.25F;

            style.Font = new System.Drawing.Font(Grid.Font.FontFamily.Name, fontsize);

            row.DefaultCellStyle = style;

            // Only the first column's cell gets its own centred style. The other cells use the row
            // style.
            DataGridViewCellStyle aligment = new DataGridViewCellStyle();
            aligment.Alignment = DataGridViewContentAlignment.MiddleCenter;
            aligment.Format = "F2";
            row.Cells[ColCar.Index].Style = aligment;
            
            Grid.Rows[idx].Cells[ColCar.Index].Value = item.RowName;
            Grid.Rows[idx].Cells[ColWeekDay.Index].Value = item.WeekDay;
            Grid.Rows[idx].Cells[ColWorkerName.Index].Value = item.WorkerName;
            Grid.Rows[idx].Cells[ColEwidenceNr.Index].Value = item.EwidenceNr;

            Grid.Rows[idx].Cells[ColMainOrgUnit.Index].Value = item.MainOrgUnit;
            Grid.Rows[idx].Cells[ColMPK.Index].Value = item.MPK;
            Grid.Rows[idx].Cells[ColOrgUnit.Index].Value = item.OwnerName;
            Grid.Rows[idx].Cells[ColDriveMode.Index].Value = item.DrivingModeStr;

            Grid.Rows[idx].Cells[ColRoutesCnt.Index].Value = item.RoutesCnt.HasValue ? item.RoutesCnt.Value.ToString() : "";
            Grid.Rows[idx].Cells[ColRoutesLen.Index].Value = item.RoutesLen.HasValue ? String.Format("{0:F1}", item.RoutesLen.Value) : "";
            Grid.Rows[idx].Cells[ColCost1km.Index].Value = item.Cost1km.HasValue ? String.Format("{0:F4}", item.Cost1km.Value) : "";
            Grid.Rows[idx].Cells[ColCost.Index].Value = item.Cost.HasValue ? String.Format("{0:F2}", item.Cost.Value) : "";
            
            Grid.Rows[idx].Cells[ColRoutesTime.Index].Value = item.RoutesTime.HasValue ? AGS.TimeSpanFormat(item.RoutesTime.Value, true, false) : "";
            Grid.Rows[idx].Cells[ColFuelUsage.Index].Value = (item.FuelUsage.HasValue && item.FuelUsage.Value > 0) ? String.Format("{0:F1}", item.FuelUsage.Value) : "";
            Grid.Rows[idx].Cells[ColFuelUsage100km.Index].Value = (item.FuelUsage100Km.HasValue && item.FuelUsage100Km.Value > 0) ? String.Format("{0:F1}", item.FuelUsage100Km.Value) : "";

            Grid.Rows[idx].Tag = item;
        }

        /// <summary>
        /// Adds an empty row that carries only its Tag. CellPainting recognises it from the Tag and
        /// removes its right and bottom borders.
        /// </summary>
        private void FillEmptyRow(JpJsWoDataRow item)
        {
            int idx = Grid.Rows.Add();
            Grid.Rows[idx].Tag = item;
        }

        /// <summary>
        /// Fills a total row. It shows the label in the first column, clears all descriptive
        /// columns, and sums only the numeric ones.
        /// </summary>
        private void FillSumRow(JpJsWoDataRow item)
        {
            int idx = Grid.Rows.Add();
            DataGridViewRow row = Grid.Rows[idx];

            // colour for the report grid sum rows
            DataGridViewCellStyle style = new DataGridViewCellStyle();
            // The background colour comes from AGS.Const, so it is shared with other report tables
            // that use that constant.
            style.BackColor = AGS.Const.SumRowReportTableColor;

            Single fontsize = 8.25F;
            style.Font = new System.Drawing.Font(Grid.Font.FontFamily.Name, fontsize);
            // This second assignment replaces the font set just above, so sum rows use the grid
            // font in bold.
            style.Font = new System.Drawing.Font(Grid.Font, FontStyle.Bold);

            row.DefaultCellStyle = style;

            DataGridViewCellStyle aligment = new DataGridViewCellStyle();
            aligment.Alignment = DataGridViewContentAlignment.MiddleLeft;
            aligment.Format = "F2";
            // The red selection colour is set only on the first cell. The other cells of a sum row
            // keep the grid's green selection.
            aligment.SelectionBackColor = Color.Red;
            row.Cells[ColCar.Index].Style = aligment;

            Grid.Rows[idx].Cells[ColCar.Index].Value = item.RowName;
            Grid.Rows[idx].Cells[ColWeekDay.Index].Value = "";
            Grid.Rows[idx].Cells[ColWorkerName.Index].Value = "";
            Grid.Rows[idx].Cells[ColEwidenceNr.Index].Value = "";

            Grid.Rows[idx].Cells[ColMainOrgUnit.Index].Value = "";
            Grid.Rows[idx].Cells[ColMPK.Index].Value = "";
            Grid.Rows[idx].Cells[ColOrgUnit.Index].Value = "";
            Grid.Rows[idx].Cells[ColDriveMode.Index].Value = "";
            
            Grid.Rows[idx].Cells[ColRoutesCnt.Index].Value = item.RoutesCnt.HasValue ? item.RoutesCnt.Value.ToString() : "";
            Grid.Rows[idx].Cells[ColRoutesLen.Index].Value = item.RoutesLen.HasValue ? String.Format("{0:F1}", item.RoutesLen.Value) : "";
            // The per-km rate is always blank in sum rows. Only counts, lengths, costs, times and
            // fuel are filled in.
            Grid.Rows[idx].Cells[ColCost1km.Index].Value = "";
            Grid.Rows[idx].Cells[ColCost.Index].Value = item.Cost.HasValue ? String.Format("{0:F2}", item.Cost.Value) : "";
            Grid.Rows[idx].Cells[ColRoutesTime.Index].Value = item.RoutesTime.HasValue ? AGS.TimeSpanFormat(item.RoutesTime.Value, true, false) : "";
            Grid.Rows[idx].Cells[ColFuelUsage.Index].Value = (item.FuelUsage.HasValue && item.FuelUsage.Value > 0) ? String.Format("{0:F1}", item.FuelUsage.Value) : "";
            Grid.Rows[idx].Cells[ColFuelUsage100km.Index].Value = (item.FuelUsage100Km.HasValue && item.FuelUsage100Km.Value > 0) ? String.Format("{0:F1}", item.FuelUsage100Km.Value) : "";

            Grid.Rows[idx].Tag = item;
        }

        /// <summary>
        /// Fills a worker info row with the row label and the worker name at 7 pt bold. The
        /// remaining cells are left unset.
        /// </summary>
        private void FillInfoRow(JpJsWoDataRow item)
        {
            int idx = Grid.Rows.Add();
            DataGridViewRow row = Grid.Rows[idx];
            DataGridViewCellStyle style = new DataGridViewCellStyle();
            style.BackColor = AGS.Const.InfoRowReportTableColor;
            // Info rows fill only the name and worker columns. The numeric columns stay empty.
            style.Font = new System.Drawing.Font(Grid.Font.FontFamily.Name, 7F, FontStyle.Bold);
            row.DefaultCellStyle = style;

            DataGridViewCellStyle aligment = new DataGridViewCellStyle();
            aligment.Alignment = DataGridViewContentAlignment.MiddleLeft;
            aligment.Format = "F2";
            // Only the first cell gets its own left-aligned style, as in sum rows.
            row.Cells[ColCar.Index].Style = aligment;

            Grid.Rows[idx].Cells[ColCar.Index].Value = item.RowName;
            Grid.Rows[idx].Cells[ColWeekDay.Index].Value = "";
            Grid.Rows[idx].Cells[ColWorkerName.Index].Value = item.WorkerName;
            Grid.Rows[idx].Cells[ColEwidenceNr.Index].Value = "";

            Grid.Rows[idx].Cells[ColMainOrgUnit.Index].Value = "";
            Grid.Rows[idx].Cells[ColMPK.Index].Value = "";
            Grid.Rows[idx].Cells[ColOrgUnit.Index].Value = "";

            Grid.Rows[idx].Tag = item;

        }

        /// <summary>
        /// Builds the parameters for a linked report from the grid row at index, which is unboxed
        /// as an int. For example, index 3 on a Data row with symbol "RSLOT_WO" yields a
        /// RslotPoParamsObj for that day, while index -1 goes to the base class.
        /// </summary>
        public override IReportParameters GetParameters(String symbol, Object index)
        {
            JpJsWoDataRow item = null;

            // nagłówek raportu
            if ((int)index == -1)
                return base.GetParameters(symbol, index);

            // The row is looked up by its current grid position, so after a header sort the same
            // index can point to a different item.
            item = Grid.Rows[(int)index].Tag as JpJsWoDataRow;
            if (item == null)
                return null;

            // Only Data and Worker rows can open a linked report. Every other row yields null.
            if ((item.RowType != ERowType.Data) && (item.RowType != ERowType.WorkerRouteSum))
                return null;

            // RSLOT_WO receives the worker id, the worker name and the date range.
            if (symbol == "RSLOT_WO")
            {
                RslotPoParamsObj p = new RslotPoParamsObj();
                // A row without a worker id passes -1.
                p.WorkerID = item.IdWorker.HasValue ? item.IdWorker.Value : -1;

                // A Data row limits the linked report to its own day, from 00:00:00 to 23:59:59. A
                // Worker row passes the whole range of this report.
                if ((item.RowType == ERowType.Data) && item.Date.HasValue)
                {
                    // A Data row whose Date is local midnight gets DateStart as that moment in UTC
                    // and DateStop 23:59:59 later. For example, local midnight at UTC+1 gives
                    // 23:00 UTC the previous evening to 22:59:59 UTC.
                    p.DateStart = item.Date.Value.ToUniversalTime();
                    p.DateStop = item.Date.Value.ToUniversalTime().AddDays(1).AddSeconds(-1);
                }

                // Worker rows pass this report's stored start and stop unchanged. These are the
                // values given to SetContent, not converted again.
                if (item.RowType == ERowType.WorkerRouteSum)
                {
                    p.DateStart = mParams.DateStart;
                    p.DateStop = mParams.DateStop;
                }

                p.WorkerID = item.IdWorker.HasValue ? item.IdWorker.Value : -1;
                p.WorkerID = item.IdWorker.HasValue ? item.IdWorker.Value : -1;
                p.WorkerName = item.WorkerName;

                return p;
            }
            else if (symbol == "JPJS_W")
            {
                // JPJS_W also receives this report's route filters and day selection, so the
                // linked report keeps the same filtering.
                JpJsWParamsObj p = new JpJsWParamsObj();


                if ((item.RowType == ERowType.Data) && item.Date.HasValue)
                {
                    // JPJS_W receives the day converted with ToUniversalTime, as RSLOT_WO above
                    // does.
                    p.DateStart = item.Date.Value.ToUniversalTime();
                    p.DateStop = item.Date.Value.ToUniversalTime().AddDays(1).AddSeconds(-1);
                }

                if (item.RowType == ERowType.WorkerRouteSum)
                {
                    p.DateStart = mParams.DateStart;
                    p.DateStop = mParams.DateStop;
                }

                // The agreement ids, their check flags, Days and the unknown-routes flag are
                // copied from this report's parameters.
                p.PrivateAggId = mParams.PrivateAgrId;
                p.PrivateChecked = mParams.PrivateAgrChecked;
                p.Days = mParams.Days;

                p.BusinessAggId = mParams.BusinesAgrId;
                p.BusinessChecked = mParams.BusinesAgrChecked;

                p.UnknownChecked = mParams.UnknownRoutesChecked;

                // A row without a worker id passes -1 as WorkerID.
                p.WorkerID = item.IdWorker.HasValue ? item.IdWorker.Value : -1;
                p.WorkerName = item.WorkerName;


                // For clients where IsRodoSensitiveClient is true, private and unknown routes are
                // always switched off in the linked report, whatever this report's settings are.
                if (JPJSData.IsRodoSensitiveClient())
                {
                    p.PrivateChecked = false;
                    p.UnknownChecked = false;
                }

                return p;
            }
            else
            {
                // Symbols other than the two handled here go to the base class.
                return base.GetParameters(symbol, index);
            }
        }

        /// <summary>
        /// Double-clicking a worker row jumps to that worker's days, and double-clicking a day row
        /// opens the default linked report. Other rows do nothing.
        /// </summary>
        private void Grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header cells have row index -1 and are ignored.
            if (e.RowIndex >= 0)
            {
                JpJsWoDataRow item = Grid.Rows[e.RowIndex].Tag as JpJsWoDataRow;
                // Divider and sum rows also carry a Tag, so the row kind decides the action, not
                // the cast. If MIReport1 got no FormInfo in InitContent, the forwarded click finds
                // a null Tag and does nothing for a Data row.
                if (item != null)
                {
                    // pracownik
                    if ((item.RowType == ERowType.WorkerRouteSum) && item.IdWorker.HasValue)
                    {
                        GoToWorkerDetails(item.IdWorker.Value);
                        return;
                    }

                    // dzień - pokaż trasy
                    if (item.RowType == ERowType.Data)
                    {
                        // Double-clicking a day row acts like choosing the first report item,
                        // which is set up as the default in bold.
                        MenuItem_Click(MIReport1, null);
                    }
                }
            
            }
        }

        /// <summary>
        /// Scrolls the grid to the given worker's day rows. The details menu item and double-clicks
        /// on worker rows both use it.
        /// </summary>
        private void GoToWorkerDetails(int idWorker)
        {
            // Jumping to a worker only applies when the report type includes the Details flag. In
            // other report types, double-clicking a worker row and the details menu item do
            // nothing.
            if ((mParams.RepType & JpJsWoParamsObj.JpJsWoRepType.WorkersDays) == 0)
                return;

            // For example, when the worker's first Data row is at grid index 5, index becomes 4,
            // and row 4 is scrolled to the top.
            int index = -1;
            foreach (DataGridViewRow item in Grid.Rows)
            {
                JpJsWoDataRow dataItem = item.Tag as JpJsWoDataRow;
                // Only Data rows match, so a worker whose days were all hidden by HideEmptyDays is
                // not found and the grid does not scroll.
                if ((dataItem != null) && (dataItem.RowType == ERowType.Data) && dataItem.IdWorker.HasValue && dataItem.IdWorker.Value == idWorker)
                {
                    // The match is the first Data row for this worker in the current grid order,
                    // so the scroll target changes after the grid has been sorted.
                    index = item.Index - 1;
                    break;
                }
            }

            if (index < 0)
                return;

            // Scroll so the row just above the worker's first Data row becomes the first one
            // shown. When that Data row is the top row of the grid, the index is -1 and the method
            // returns without scrolling.
            Grid.FirstDisplayedCell = Grid.Rows[index].Cells[0];
        }

        /// <summary>
        /// Sorts every row, including divider, info and sum rows, because Grid.Sort reorders the
        /// whole grid with the comparer.
        /// </summary>
        private void Grid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // AllowUserToAddRows is turned on only for the duration of the sort and always set
            // back to false at the end of this handler.
            Grid.AllowUserToAddRows = true;

            // The column is taken from the click, so any header, including a frozen one, can start
            // a sort.
            DataGridViewColumn newColumn = Grid.Columns[e.ColumnIndex];

            SortOrder sortOrder = newColumn.HeaderCell.SortGlyphDirection;

            // Each click cycles the clicked column None → Ascending → Descending → Ascending, so a
            // column never returns to unsorted.
            switch (sortOrder)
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

            // If oldColumn is different from newColumn, 
            // set the header cell of oldColumn to default value
            foreach (DataGridViewColumn oColumn in Grid.Columns)
            {
                if (!oColumn.Name.Equals(newColumn.Name))
                  oColumn.HeaderCell.SortGlyphDirection = SortOrder.None;
            }

            // The comparer receives the new direction and the clicked column, and the grid's Sort
            // method calls it for each pair of rows.
            Grid.Sort(new RowComparerJpJsWoTable(newColumn.HeaderCell.SortGlyphDirection, newColumn));

            Grid.AllowUserToAddRows = false;
        }

        /// <summary>
        /// A null value is ranked as Int32.MinValue, so empty cells sort before every real number,
        /// including negative ones.
        /// </summary>
        private int IntSort(int? i1, int? i2)
        {
            int a = i1.HasValue ? i1.Value : Int32.MinValue;
            int b = i2.HasValue ? i2.Value : Int32.MinValue;

            return a.CompareTo(b);
        }

        /// <summary>
        /// A null date is ranked as DateTime.MinValue, so rows without a date sort first in
        /// ascending order.
        /// </summary>
        private int DateTimeSort(DateTime? dt1, DateTime? dt2)
        {
            DateTime a = dt1.HasValue ? dt1.Value : DateTime.MinValue;
            DateTime b = dt2.HasValue ? dt2.Value : DateTime.MinValue;

            return a.CompareTo(b);
        }

        /// <summary>
        /// Only the border style is adjusted. e.Handled is not set, so the grid still paints each
        /// cell itself with the changed borders.
        /// </summary>
        private void Grid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // The bounds check skips header cells, which have row index -1.
            if ((e.RowIndex >= 0) && (e.RowIndex < Grid.Rows.Count))
            {
                JpJsWoDataRow item = Grid.Rows[e.RowIndex].Tag as JpJsWoDataRow;

                // Removing the right border on Empty and Info rows makes their cells appear as one
                // continuous strip. Empty rows also lose the bottom border, so they read as a gap.
                if ((item != null) && ((item.RowType == ERowType.Divider) || (item.RowType == ERowType.WorkerInfo)))
                {
                    e.AdvancedBorderStyle.Right = DataGridViewAdvancedCellBorderStyle.None;
                }
                if ((item != null) && (item.RowType == ERowType.Divider))
                {
                    e.AdvancedBorderStyle.Bottom = DataGridViewAdvancedCellBorderStyle.None;
                }
            }
        }

        #endregion

        #endregion

        #region dataevents

        #endregion
    }
}
