/*
 * Shows the tachograph download state of a set of vehicles in GridMain and their downloaded DDD
 * files in FileGrid, and lets the user act on both. SetContent fills the two grids from
 * ReportData, so ReportData has to be assigned first. Each row's Tag holds its TachoVehicleItemRow
 * or TachoVehicleFileRow, and the handlers read it back together with fixed cell indexes. A timer
 * firing every 5000 ms polls TachoVehicleStatus for the listed vehicles and rewrites their status
 * and next-download cells. Menu items, grid buttons and the company-card drop-down run stored
 * procedures or SqlStmt queries, each paired with AGS.SqlConnMgr.Unlock in a finally block. File
 * export reads dddFile blobs and writes them to disk one at a time, per vehicle over the report
 * range, or in bulk on a BackgroundWorker.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

using System.Data.SqlClient;
using SortOrder = System.Windows.Forms.SortOrder;

using FentaTo;
using Torlafen.DataTypes;
using Torlafen.LangTools;
using Torlafen.Reports;
using Torlafen.Plugins;
using Torlafen.Tacho;
using FentaTo.Log;
using Torlafen.DBTools;
using Torlafen.Kernel;

namespace Torlafen.Tacho
{
	using CardFiles = Torlafen.DataTypes.CardFiles;
	/// <summary>
	/// Report view with a vehicle grid on top and a file grid below. Each row's Tag holds its data
	/// item, and the handlers rely on that Tag.
	/// </summary>
	public class Tacho1Table : ReportContent, ILocalizable, IFormInitialize
	{
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Raised through VisibilityChanged with true when two or more GridMain rows are selected
		/// while the company-card column is visible, and with false otherwise. What to show on that
		/// signal is left to the subscriber.
		/// </summary>
		public event Torlafen.Tacho.VisibilityChangeComboCompanyDelegate OnVisibilityChangeComboCompany;

		/// <summary>
		/// Read again on every ShowResult call to pick up the settings stored under
		/// GlobalConfigTypes.Tacho.
		/// </summary>
		BaseGlobalConfig mConfig = new BaseGlobalConfig();
		/// <summary>
		/// Set by SetContent. ShowResult takes the title dates from it and RefreshState builds the
		/// idMO list through it, so it must be non-null before either runs.
		/// </summary>
		private Tacho1ParamsObj mParams = null;

		private DevComponents.DotNetBar.Controls.DataGridViewX FileGrid;
		private ContextMenuStrip contextMenuStrip1;
		private ToolStripMenuItem MIDeactivate;
		private DevComponents.DotNetBar.Controls.DataGridViewX GridMain;
		private Panel panel1;
		private Panel panel2;
		/// <summary>
		/// Holds the vehicle and file lists that ShowResult displays. Its Parameters also supply
		/// the DateStart and DateStop that bound the per-vehicle file count and export, so those
		/// dates come from here and not from mParams.
		/// </summary>
		private Tacho1DataSet mReportData;
		private ToolStripMenuItem MISaveToHdd;
		private ToolStripMenuItem MIReadFromCard;
		/// <summary>
		/// Enabled in the designer, so it ticks from construction on. While GridMain has no tagged
		/// rows, the tick handler returns before it touches mParams, which covers the time before
		/// SetContent.
		/// </summary>
		private Timer TimerRefreshState;

		/// <summary>
		/// Parsed from the stored tacho config in ShowResult. FillDataRow reads TachoMemReadDays
		/// from it for the orange threshold.
		/// </summary>
		private TachoCfg mTachoCfg = new TachoCfg();
		private ToolStripMenuItem MIFileImport;
		private Splitter splitter1;
		private ToolStripMenuItem MIDelVehicle;
		private DataGridViewTextBoxColumn ColCar;
		private DataGridViewTextBoxColumn ColFilesCnt;
		private DataGridViewTextBoxColumn ColLast;
		private DataGridViewTextBoxColumn ColNext;
		private DataGridViewButtonColumn ColSaveFiles;
		private DataGridViewTextBoxColumn ColStatus2;
		private DataGridViewButtonColumn ColGetNow;
		private DataGridViewTextBoxColumn ColAutoReading;
		private DataGridViewButtonColumn ColImportVeh;
	    /// <summary>
	    /// Drop-down button column whose sub-items are built from the company-card cache. Picking a
	    /// sub-item writes that card for the current row.
	    /// </summary>
	    private DevComponents.DotNetBar.Controls.DataGridViewButtonXColumn ColCompanyCard;
	    /// <summary>
	    /// Placed in panel2 at (10, 41), just below the 36 px high panel3 and over the 30 px wide
	    /// checkbox column of FileGrid, where it sets or clears that column for every row.
	    /// </summary>
	    private CheckBox CheckBoxAll;
	    private Panel panel3;
	    private DataGridViewCheckBoxColumn ColumnCheckFile;
	    private DataGridViewTextBoxColumn ColumnCar;
	    private DataGridViewTextBoxColumn ColFile;
	    private DataGridViewTextBoxColumn ColFrom;
	    private DataGridViewTextBoxColumn ColTo;
	    private DataGridViewButtonColumn ColSaveFile;
	    private DevComponents.DotNetBar.ButtonX ButtonSaveAllCheckedFiles;


		/// <summary>
		/// Builds the controls and runs Localize without a parent report. The other constructor
		/// also hands the parent and ContentType.Table to ReportContent.
		/// </summary>
		public Tacho1Table()
		{
			InitializeComponent();
			Localize();
		}

		public Tacho1Table(FBaseDockReport parent) : base(parent, ContentType.Table)
		{
			InitializeComponent();

			Localize();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components owns the context menu and the refresh timer, so disposing it also
			// disposes the timer and ends its ticks.
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Must be assigned before SetContent, which reads MainList and FileList from it. The
		/// per-vehicle save paths also read its Parameters.
		/// </summary>
		public Tacho1DataSet ReportData
		{
			get { return mReportData; }
			set { mReportData = value; }
		}

		/// <summary>
		/// SetContent overwrites this with the parameter object it receives.
		/// </summary>
		public Tacho1ParamsObj Params
		{
			get { return mParams; }
			set { mParams = value; }
		}


		#region Windows Form Designer generated code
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
		    this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
		    this.MIDeactivate = new System.Windows.Forms.ToolStripMenuItem();
		    this.MISaveToHdd = new System.Windows.Forms.ToolStripMenuItem();
		    this.MIReadFromCard = new System.Windows.Forms.ToolStripMenuItem();
		    this.MIFileImport = new System.Windows.Forms.ToolStripMenuItem();
		    this.MIDelVehicle = new System.Windows.Forms.ToolStripMenuItem();
		    this.FileGrid = new DevComponents.DotNetBar.Controls.DataGridViewX();
		    this.ColumnCheckFile = new System.Windows.Forms.DataGridViewCheckBoxColumn();
		    this.ColumnCar = new System.Windows.Forms.DataGridViewTextBoxColumn();
		    this.ColFile = new System.Windows.Forms.DataGridViewTextBoxColumn();
		    this.ColFrom = new System.Windows.Forms.DataGridViewTextBoxColumn();
		    this.ColTo = new System.Windows.Forms.DataGridViewTextBoxColumn();
		    this.ColSaveFile = new System.Windows.Forms.DataGridViewButtonColumn();
		    this.GridMain = new DevComponents.DotNetBar.Controls.DataGridViewX();
		    this.ColCar = new System.Windows.Forms.DataGridViewTextBoxColumn();
		    this.ColFilesCnt = new System.Windows.Forms.DataGridViewTextBoxColumn();
		    this.ColLast = new System.Windows.Forms.DataGridViewTextBoxColumn();
		    this.ColNext = new System.Windows.Forms.DataGridViewTextBoxColumn();
		    this.ColSaveFiles = new System.Windows.Forms.DataGridViewButtonColumn();
		    this.ColStatus2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
		    this.ColGetNow = new System.Windows.Forms.DataGridViewButtonColumn();
		    this.ColAutoReading = new System.Windows.Forms.DataGridViewTextBoxColumn();
		    this.ColImportVeh = new System.Windows.Forms.DataGridViewButtonColumn();
		    this.ColCompanyCard = new DevComponents.DotNetBar.Controls.DataGridViewButtonXColumn();
		    this.panel1 = new System.Windows.Forms.Panel();
		    this.panel2 = new System.Windows.Forms.Panel();
		    this.CheckBoxAll = new System.Windows.Forms.CheckBox();
		    this.panel3 = new System.Windows.Forms.Panel();
		    this.ButtonSaveAllCheckedFiles = new DevComponents.DotNetBar.ButtonX();
		    this.TimerRefreshState = new System.Windows.Forms.Timer(this.components);
		    this.splitter1 = new System.Windows.Forms.Splitter();
		    this.contextMenuStrip1.SuspendLayout();
		    ((System.ComponentModel.ISupportInitialize)(this.FileGrid)).BeginInit();
		    ((System.ComponentModel.ISupportInitialize)(this.GridMain)).BeginInit();
		    this.panel1.SuspendLayout();
		    this.panel2.SuspendLayout();
		    this.panel3.SuspendLayout();
		    this.SuspendLayout();
		    // 
		    // contextMenuStrip1
		    // 
		    this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MIDeactivate,
            this.MISaveToHdd,
            this.MIReadFromCard,
            this.MIFileImport,
            this.MIDelVehicle});
		    this.contextMenuStrip1.Name = "contextMenuStrip1";
		    this.contextMenuStrip1.Size = new System.Drawing.Size(287, 114);
		    this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
		    // 
		    // MIDeactivate
		    // 
		    this.MIDeactivate.Name = "MIDeactivate";
		    this.MIDeactivate.Size = new System.Drawing.Size(286, 22);
		    this.MIDeactivate.Text = "Wyłącz automatyczne pobieranie plików";
		    this.MIDeactivate.Click += new System.EventHandler(this.MIDeactivate_Click);
		    // 
		    // MISaveToHdd
		    // 
		    this.MISaveToHdd.Name = "MISaveToHdd";
		    this.MISaveToHdd.Size = new System.Drawing.Size(286, 22);
		    this.MISaveToHdd.Text = "Zapisz pliki na dysk";
		    this.MISaveToHdd.Click += new System.EventHandler(this.MISaveToHdd_Click);
		    // 
		    // MIReadFromCard
		    // 
		    this.MIReadFromCard.Name = "MIReadFromCard";
		    this.MIReadFromCard.Size = new System.Drawing.Size(286, 22);
		    this.MIReadFromCard.Text = "Pobierz DDD teraz";
		    this.MIReadFromCard.Click += new System.EventHandler(this.MIReadFromCard_Click);
		    // 
		    // MIFileImport
		    // 
		    this.MIFileImport.Name = "MIFileImport";
		    this.MIFileImport.Size = new System.Drawing.Size(286, 22);
		    this.MIFileImport.Text = "Importuj plik";
		    this.MIFileImport.Click += new System.EventHandler(this.MIFileImport_Click);
		    // 
		    // MIDelVehicle
		    // 
		    this.MIDelVehicle.Name = "MIDelVehicle";
		    this.MIDelVehicle.Size = new System.Drawing.Size(286, 22);
		    this.MIDelVehicle.Text = "Usuń zapis tacho dla pojazdu";
		    this.MIDelVehicle.Click += new System.EventHandler(this.MIDelVehicle_Click);
		    // 
		    // FileGrid
		    // 
		    this.FileGrid.AllowUserToAddRows = false;
		    this.FileGrid.AllowUserToDeleteRows = false;
		    this.FileGrid.AllowUserToResizeRows = false;
		    this.FileGrid.BackgroundColor = System.Drawing.Color.White;
		    dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
		    dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
		    dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
		    dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
		    dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.Green;
		    dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Black;
		    dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
		    this.FileGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
		    this.FileGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
		    this.FileGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnCheckFile,
            this.ColumnCar,
            this.ColFile,
            this.ColFrom,
            this.ColTo,
            this.ColSaveFile});
		    dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
		    dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
		    dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
		    dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
		    dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.Green;
		    dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.ControlText;
		    dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
		    this.FileGrid.DefaultCellStyle = dataGridViewCellStyle2;
		    this.FileGrid.Dock = System.Windows.Forms.DockStyle.Fill;
		    this.FileGrid.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(215)))), ((int)(((byte)(229)))));
		    this.FileGrid.HighlightSelectedColumnHeaders = false;
		    this.FileGrid.Location = new System.Drawing.Point(0, 36);
		    this.FileGrid.MultiSelect = false;
		    this.FileGrid.Name = "FileGrid";
		    dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
		    dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
		    dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
		    dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
		    dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.Green;
		    dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
		    dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
		    this.FileGrid.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
		    this.FileGrid.RowHeadersVisible = false;
		    dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.Green;
		    this.FileGrid.RowsDefaultCellStyle = dataGridViewCellStyle4;
		    this.FileGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
		    this.FileGrid.ShowEditingIcon = false;
		    this.FileGrid.ShowRowErrors = false;
		    this.FileGrid.Size = new System.Drawing.Size(1068, 264);
		    this.FileGrid.TabIndex = 6;
		    this.FileGrid.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.FileGrid_CellContentClick);
		    this.FileGrid.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.Grid_CellPainting);
		    this.FileGrid.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.Grid_ColumnHeaderMouseClick);
		    this.FileGrid.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.FileGrid_CellValueChanged);
		    // 
		    // ColumnCheckFile
		    // 
		    this.ColumnCheckFile.HeaderText = "";
		    this.ColumnCheckFile.Name = "ColumnCheckFile";
		    this.ColumnCheckFile.Resizable = System.Windows.Forms.DataGridViewTriState.False;
		    this.ColumnCheckFile.Width = 30;
		    // 
		    // ColumnCar
		    // 
		    dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
		    this.ColumnCar.DefaultCellStyle = dataGridViewCellStyle5;
		    this.ColumnCar.HeaderText = "Dane pojazdu";
		    this.ColumnCar.Name = "ColumnCar";
		    this.ColumnCar.ReadOnly = true;
		    this.ColumnCar.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
		    this.ColumnCar.Width = 150;
		    // 
		    // ColFile
		    // 
		    this.ColFile.HeaderText = "Nazwa pliku";
		    this.ColFile.Name = "ColFile";
		    this.ColFile.ReadOnly = true;
		    this.ColFile.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
		    this.ColFile.Width = 150;
		    // 
		    // ColFrom
		    // 
		    dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
		    this.ColFrom.DefaultCellStyle = dataGridViewCellStyle6;
		    this.ColFrom.HeaderText = "Od";
		    this.ColFrom.Name = "ColFrom";
		    this.ColFrom.ReadOnly = true;
		    this.ColFrom.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
		    // 
		    // ColTo
		    // 
		    dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
		    this.ColTo.DefaultCellStyle = dataGridViewCellStyle7;
		    this.ColTo.HeaderText = "Do";
		    this.ColTo.Name = "ColTo";
		    this.ColTo.ReadOnly = true;
		    this.ColTo.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
		    // 
		    // ColSaveFile
		    // 
		    dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
		    dataGridViewCellStyle8.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
		    this.ColSaveFile.DefaultCellStyle = dataGridViewCellStyle8;
		    this.ColSaveFile.HeaderText = "Zapisz plik DDD na dysk";
		    this.ColSaveFile.Name = "ColSaveFile";
		    this.ColSaveFile.Resizable = System.Windows.Forms.DataGridViewTriState.True;
		    this.ColSaveFile.Width = 150;
		    // 
		    // GridMain
		    // 
		    this.GridMain.AllowUserToAddRows = false;
		    this.GridMain.AllowUserToDeleteRows = false;
		    this.GridMain.AllowUserToResizeRows = false;
		    this.GridMain.BackgroundColor = System.Drawing.Color.White;
		    dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
		    dataGridViewCellStyle9.BackColor = System.Drawing.SystemColors.Control;
		    dataGridViewCellStyle9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
		    dataGridViewCellStyle9.ForeColor = System.Drawing.SystemColors.WindowText;
		    dataGridViewCellStyle9.SelectionBackColor = System.Drawing.Color.Green;
		    dataGridViewCellStyle9.SelectionForeColor = System.Drawing.Color.Black;
		    dataGridViewCellStyle9.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
		    this.GridMain.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle9;
		    this.GridMain.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
		    this.GridMain.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColCar,
            this.ColFilesCnt,
            this.ColLast,
            this.ColNext,
            this.ColSaveFiles,
            this.ColStatus2,
            this.ColGetNow,
            this.ColAutoReading,
            this.ColImportVeh,
            this.ColCompanyCard});
		    this.GridMain.ContextMenuStrip = this.contextMenuStrip1;
		    dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
		    dataGridViewCellStyle10.BackColor = System.Drawing.SystemColors.Window;
		    dataGridViewCellStyle10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
		    dataGridViewCellStyle10.ForeColor = System.Drawing.SystemColors.ControlText;
		    dataGridViewCellStyle10.SelectionBackColor = System.Drawing.Color.Green;
		    dataGridViewCellStyle10.SelectionForeColor = System.Drawing.SystemColors.ControlText;
		    dataGridViewCellStyle10.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
		    this.GridMain.DefaultCellStyle = dataGridViewCellStyle10;
		    this.GridMain.Dock = System.Windows.Forms.DockStyle.Fill;
		    this.GridMain.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(215)))), ((int)(((byte)(229)))));
		    this.GridMain.HighlightSelectedColumnHeaders = false;
		    this.GridMain.Location = new System.Drawing.Point(0, 0);
		    this.GridMain.Name = "GridMain";
		    dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
		    dataGridViewCellStyle11.BackColor = System.Drawing.SystemColors.Control;
		    dataGridViewCellStyle11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
		    dataGridViewCellStyle11.ForeColor = System.Drawing.SystemColors.WindowText;
		    dataGridViewCellStyle11.SelectionBackColor = System.Drawing.Color.Green;
		    dataGridViewCellStyle11.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
		    dataGridViewCellStyle11.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
		    this.GridMain.RowHeadersDefaultCellStyle = dataGridViewCellStyle11;
		    this.GridMain.RowHeadersVisible = true;
		    dataGridViewCellStyle12.SelectionBackColor = System.Drawing.Color.Green;
		    this.GridMain.RowsDefaultCellStyle = dataGridViewCellStyle12;
		    this.GridMain.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
		    this.GridMain.ShowEditingIcon = false;
		    this.GridMain.ShowRowErrors = false;
		    this.GridMain.Size = new System.Drawing.Size(1068, 216);
		    this.GridMain.TabIndex = 7;
		    this.GridMain.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.GridMain_CellClick);
		    this.GridMain.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.GridMain_CellContentClick);
		    this.GridMain.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.GridMain_ColumnHeaderMouseClick);
		    this.GridMain.KeyUp += new System.Windows.Forms.KeyEventHandler(this.GridMain_KeyUp);
		    this.GridMain.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.GridMain_RowPostPaint);
		    // 
		    // ColCar
		    // 
		    this.ColCar.HeaderText = "Pojazd";
		    this.ColCar.Name = "ColCar";
		    this.ColCar.ReadOnly = true;
		    this.ColCar.Resizable = System.Windows.Forms.DataGridViewTriState.True;
		    this.ColCar.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
		    this.ColCar.Width = 140;
		    // 
		    // ColFilesCnt
		    // 
		    dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
		    this.ColFilesCnt.DefaultCellStyle = dataGridViewCellStyle13;
		    this.ColFilesCnt.HeaderText = "Ilość pobranych plików";
		    this.ColFilesCnt.Name = "ColFilesCnt";
		    this.ColFilesCnt.ReadOnly = true;
		    this.ColFilesCnt.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
		    this.ColFilesCnt.Width = 65;
		    // 
		    // ColLast
		    // 
		    dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
		    this.ColLast.DefaultCellStyle = dataGridViewCellStyle14;
		    this.ColLast.HeaderText = "Data ostatniego pobrania";
		    this.ColLast.Name = "ColLast";
		    this.ColLast.ReadOnly = true;
		    this.ColLast.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
		    // 
		    // ColNext
		    // 
		    dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
		    this.ColNext.DefaultCellStyle = dataGridViewCellStyle15;
		    this.ColNext.HeaderText = "Termin następnego pobrania";
		    this.ColNext.Name = "ColNext";
		    this.ColNext.ReadOnly = true;
		    this.ColNext.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
		    // 
		    // ColSaveFiles
		    // 
		    this.ColSaveFiles.HeaderText = "Zapisz pliki DDD na dysk";
		    this.ColSaveFiles.Name = "ColSaveFiles";
		    this.ColSaveFiles.ReadOnly = true;
		    this.ColSaveFiles.Resizable = System.Windows.Forms.DataGridViewTriState.True;
		    this.ColSaveFiles.Visible = false;
		    // 
		    // ColStatus2
		    // 
		    this.ColStatus2.HeaderText = "Status";
		    this.ColStatus2.Name = "ColStatus2";
		    this.ColStatus2.ReadOnly = true;
		    this.ColStatus2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
		    this.ColStatus2.Width = 200;
		    // 
		    // ColGetNow
		    // 
		    this.ColGetNow.HeaderText = "Odczyt pliku na żądanie";
		    this.ColGetNow.Name = "ColGetNow";
		    this.ColGetNow.ReadOnly = true;
		    this.ColGetNow.Resizable = System.Windows.Forms.DataGridViewTriState.True;
		    this.ColGetNow.Width = 150;
		    // 
		    // ColAutoReading
		    // 
		    this.ColAutoReading.HeaderText = "Automatyczny odczyt";
		    this.ColAutoReading.Name = "ColAutoReading";
		    this.ColAutoReading.ReadOnly = true;
		    this.ColAutoReading.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
		    this.ColAutoReading.Width = 80;
		    // 
		    // ColImportVeh
		    // 
		    this.ColImportVeh.HeaderText = "Import pliku";
		    this.ColImportVeh.Name = "ColImportVeh";
		    this.ColImportVeh.ReadOnly = true;
		    this.ColImportVeh.Visible = false;
		    // 
		    // ColCompanyCard
		    // 
		    this.ColCompanyCard.HeaderText = "Karta przedsiębiorstwa";
		    this.ColCompanyCard.Name = "ColCompanyCard";
		    this.ColCompanyCard.Resizable = System.Windows.Forms.DataGridViewTriState.True;
		    this.ColCompanyCard.Text = null;
		    this.ColCompanyCard.Width = 180;
		    // 
		    // panel1
		    // 
		    this.panel1.Controls.Add(this.GridMain);
		    this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
		    this.panel1.Location = new System.Drawing.Point(0, 0);
		    this.panel1.Name = "panel1";
		    this.panel1.Size = new System.Drawing.Size(1068, 216);
		    this.panel1.TabIndex = 8;
		    // 
		    // panel2
		    // 
		    this.panel2.Controls.Add(this.CheckBoxAll);
		    this.panel2.Controls.Add(this.FileGrid);
		    this.panel2.Controls.Add(this.panel3);
		    this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
		    this.panel2.Location = new System.Drawing.Point(0, 226);
		    this.panel2.Name = "panel2";
		    this.panel2.Size = new System.Drawing.Size(1068, 300);
		    this.panel2.TabIndex = 8;
		    // 
		    // CheckBoxAll
		    // 
		    this.CheckBoxAll.AutoSize = true;
		    this.CheckBoxAll.BackColor = System.Drawing.Color.Transparent;
		    this.CheckBoxAll.Location = new System.Drawing.Point(10, 41);
		    this.CheckBoxAll.Name = "CheckBoxAll";
		    this.CheckBoxAll.Size = new System.Drawing.Size(15, 14);
		    this.CheckBoxAll.TabIndex = 0;
		    this.CheckBoxAll.UseVisualStyleBackColor = false;
		    this.CheckBoxAll.CheckedChanged += new System.EventHandler(this.CheckBoxAll_CheckedChanged);
		    // 
		    // panel3
		    // 
		    this.panel3.Controls.Add(this.ButtonSaveAllCheckedFiles);
		    this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
		    this.panel3.Location = new System.Drawing.Point(0, 0);
		    this.panel3.Name = "panel3";
		    this.panel3.Size = new System.Drawing.Size(1068, 36);
		    this.panel3.TabIndex = 7;
		    // 
		    // ButtonSaveAllCheckedFiles
		    // 
		    this.ButtonSaveAllCheckedFiles.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
		    this.ButtonSaveAllCheckedFiles.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
		    this.ButtonSaveAllCheckedFiles.Enabled = false;
		    this.ButtonSaveAllCheckedFiles.Location = new System.Drawing.Point(9, 3);
		    this.ButtonSaveAllCheckedFiles.Name = "ButtonSaveAllCheckedFiles";
		    this.ButtonSaveAllCheckedFiles.Size = new System.Drawing.Size(113, 23);
		    this.ButtonSaveAllCheckedFiles.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2010;
		    this.ButtonSaveAllCheckedFiles.TabIndex = 0;
		    this.ButtonSaveAllCheckedFiles.Text = "Zapisz zaznaczone";
		    this.ButtonSaveAllCheckedFiles.Click += new System.EventHandler(this.ButtonSaveAllCheckedFiles_Click);
		    // 
		    // TimerRefreshState
		    // 
		    this.TimerRefreshState.Enabled = true;
		    this.TimerRefreshState.Interval = 5000;
		    this.TimerRefreshState.Tick += new System.EventHandler(this.TimerRefreshState_Tick);
		    // 
		    // splitter1
		    // 
		    this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
		    this.splitter1.Location = new System.Drawing.Point(0, 216);
		    this.splitter1.Name = "splitter1";
		    this.splitter1.Size = new System.Drawing.Size(1068, 10);
		    this.splitter1.TabIndex = 9;
		    this.splitter1.TabStop = false;
		    // 
		    // Tacho1Table
		    // 
		    this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		    this.ClientSize = new System.Drawing.Size(1068, 526);
		    this.Controls.Add(this.panel2);
		    this.Controls.Add(this.splitter1);
		    this.Controls.Add(this.panel1);
		    this.DoubleBuffered = true;
		    this.Name = "Tacho1Table";
		    this.Text = "Tacho1Table";
		    this.contextMenuStrip1.ResumeLayout(false);
		    ((System.ComponentModel.ISupportInitialize)(this.FileGrid)).EndInit();
		    ((System.ComponentModel.ISupportInitialize)(this.GridMain)).EndInit();
		    this.panel1.ResumeLayout(false);
		    this.panel2.ResumeLayout(false);
		    this.panel2.PerformLayout();
		    this.panel3.ResumeLayout(false);
		    this.ResumeLayout(false);

		}
		#endregion


		#region Overrides

        private void GridMain_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            // Draws the 1-based row number in the row header, 15 px from the row's left edge and
            // centred vertically.
            string headerText = (e.RowIndex + 1).ToString();
            // Measuring with the grid font gives the text height used for centring. For a 22 px
            // row and 13 px text, the top offset is (22 - 13) / 2 = 4.5 px.
            SizeF size = e.Graphics.MeasureString(headerText, GridMain.Font);
            PointF location = new PointF(e.RowBounds.Left + 15,
                            e.RowBounds.Top + (e.RowBounds.Height - size.Height) / 2);
            e.Graphics.DrawString(headerText, GridMain.Font, SystemBrushes.ControlText, location);
        }

        private void FileGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // A RowIndex of -1 is the header row, and its changes are ignored. The column is
            // matched by name here, unlike the numeric indexes used in the other FileGrid
            // handlers.
            if (e.ColumnIndex == FileGrid.Columns["ColumnCheckFile"].Index && e.RowIndex != -1)
            {
                // The bulk-save button is enabled exactly when at least one tagged file row is
                // checked.
                if (SelectedFilesCount() > 0)
                {
                    ButtonSaveAllCheckedFiles.Enabled = true;
                }
                else
                {
                    ButtonSaveAllCheckedFiles.Enabled = false;
                }
            }
        }


		/// <summary>
		/// Sets the base title, then builds the company-card sub-items and decides the column's
		/// visibility from the card cache. Grid rows arrive later, through SetContent.
		/// </summary>
		public override bool InitContent()
		{
			ReportTitle = LC.Localizer["StdReports.TACHO_1_Label"];
			ClearContent();
            ColCompanyCardInitialize();
			return true;
		}

		#region KartaKierowcy

        private void ColCompanyCardInitialize()
        {
            // The as cast yields null when the column is not a DataGridViewButtonXColumn, and the
            // sub-items and the paint hook are then skipped.
            DevComponents.DotNetBar.Controls.DataGridViewButtonXColumn colCompanyCard = GridMain.Columns["ColCompanyCard"] as DevComponents.DotNetBar.Controls.DataGridViewButtonXColumn;
            if (colCompanyCard != null)
            {
                this.ColCompanyCard_AddSubItems(colCompanyCard);
                // With this off, each cell shows its own Value, which is the card name set in
                // FillDataRow, instead of the column's Text.
                colCompanyCard.UseColumnTextForButtonValue = false;                
                // The paint hook is subscribed here only. RefreshCompanyCards rebuilds the
                // sub-items without subscribing again.
                colCompanyCard.BeforeCellPaint += ColCompanyCard_BeforeCellPaint;
            }
            // Looked up by name, so the visibility is set even if the column is not the expected
            // ButtonX type.
            GridMain.Columns["ColCompanyCard"].Visible = this.ColCompanyCardVisible();
        }

        private bool ColCompanyCardVisible()
        {
            // Reads the cache without requesting a refresh. The column is shown only when at least
            // one company card exists.
            DictTachoCompanyCardsCache dict = AGS.CacheMgr.GetCache(CardFiles.DictTachoCompanyCards, CacheRefreshType.None) as DictTachoCompanyCardsCache;
            if (dict == null)
            {
                return false;
            }
            return dict.Items.Count > 0;
        }

        /// <summary>
        /// Rebuilds the card list and re-evaluates the column's visibility after the card
        /// dictionary has changed. Cell values already in the grid are left as they are.
        /// </summary>
        public void RefreshCompanyCards()
        {
            DevComponents.DotNetBar.Controls.DataGridViewButtonXColumn colCompanyCard = GridMain.Columns["ColCompanyCard"] as DevComponents.DotNetBar.Controls.DataGridViewButtonXColumn;
            if (colCompanyCard != null)
            {
                ColCompanyCard_AddSubItems(colCompanyCard);
            }
            GridMain.Columns["ColCompanyCard"].Visible = this.ColCompanyCardVisible();
        }

        private void ColCompanyCard_AddSubItems(DevComponents.DotNetBar.Controls.DataGridViewButtonXColumn bcx)
        {
            // Cleared first so that repeated calls from RefreshCompanyCards do not add duplicate
            // entries.
            bcx.SubItems.Clear();
            // Unlike ColCompanyCardVisible, this uses the default refresh behaviour of GetCache.
            DictTachoCompanyCardsCache dict = AGS.CacheMgr.GetCache(CardFiles.DictTachoCompanyCards) as DictTachoCompanyCardsCache;
            if (dict == null)
            {
                return;
            }
            // The first entry has a null Tag. Choosing it stores NULL as the company card, which
            // is shown as "Domyslna karta".
            this.AddEmptySubItem(bcx);
            foreach (DictTachoCompanyCardsObj l in dict.Items)
            {
                this.AddSubItem(l, bcx);
            }
        }

        /// <summary>
        /// The card object goes into Tag. ColCompanyCard_ButtonClick reads Name from it for the
        /// cell text and Index as the card id.
        /// </summary>
        private void AddSubItem(DictTachoCompanyCardsObj card, DevComponents.DotNetBar.Controls.DataGridViewButtonXColumn bcx)
        {
            DevComponents.DotNetBar.ButtonItem button = new DevComponents.DotNetBar.ButtonItem();
            button.Text = card.Name;
            button.Click += new EventHandler(ColCompanyCard_ButtonClick);
            button.Tag = card;
            bcx.SubItems.Add(button);
        }

        private void AddEmptySubItem(DevComponents.DotNetBar.Controls.DataGridViewButtonXColumn bcx)
        {
            DevComponents.DotNetBar.ButtonItem button = new DevComponents.DotNetBar.ButtonItem();
            button.Text = "Domyslna karta";
            button.Click += new EventHandler(ColCompanyCard_ButtonClick);
            button.Tag = null;
            bcx.SubItems.Add(button);
        }

        private void ColCompanyCard_BeforeCellPaint(object sender, DevComponents.DotNetBar.Controls.BeforeCellPaintEventArgs e)
        {
            DevComponents.DotNetBar.Controls.DataGridViewButtonXColumn bc = sender as DevComponents.DotNetBar.Controls.DataGridViewButtonXColumn;
            if (bc != null)
            {
                // Cells with no card name are painted in yellow with "(Unknown)" in red text.
                if (String.IsNullOrEmpty(bc.Text))
                {
                    // The font tag is DotNetBar text markup, so the button draws the word in
                    // colour instead of showing the tag.
                    bc.Text = "<font color=\"FireBrick\">(Unknown)</font>";
                    bc.ColorTable = DevComponents.DotNetBar.eButtonColor.Yellow;
                }
                else
                {
                    bc.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
                }
            }
        }

        /// <summary>
        /// Handles a click on any card sub-item. A null Tag, which comes from the default entry,
        /// keeps the default text and a null id.
        /// </summary>
        private void ColCompanyCard_ButtonClick(object sender, EventArgs e)
        {
            DevComponents.DotNetBar.ButtonItem item = sender as DevComponents.DotNetBar.ButtonItem;
            if (item == null)
            {
                return;
            }
            String txt = "Domyslna karta";
            int? idCompanyCard = null;
            DictTachoCompanyCardsObj att = item.Tag as DictTachoCompanyCardsObj;
            if (att != null)
            {
                txt = att.Name;
                // Index is what gets stored in the database as the card id.
                idCompanyCard = att.Index;
            }
            // The clicked sub-item applies to the current cell and row. The database is updated
            // only when the row carries a vehicle.
            DevComponents.DotNetBar.Controls.DataGridViewButtonXCell buttonCell = GridMain.CurrentCell as DevComponents.DotNetBar.Controls.DataGridViewButtonXCell;
            if (buttonCell != null)
            {
                buttonCell.Value = txt;
                DataGridViewRow dr = GridMain.CurrentRow;
                if (dr != null)
                {
                    TachoVehicleItemRow tchVeh = dr.Tag as TachoVehicleItemRow;
                    if (tchVeh != null)
                    {
                        SaveCompanyCardToDB(tchVeh.IdMo, idCompanyCard);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Applies one card id, or null for the default card, to every selected vehicle row. Rows
        /// whose Tag is not a TachoVehicleItemRow are skipped.
        /// </summary>
        public void SaveSelectedCompanyCardsToDB(int? idCompanyCard)
        {
            // Applies only with two or more rows selected and the card column visible. This is the
            // same condition under which MultiSelectAction shows the company combo.
            if (GridMain.SelectedRows.Count > 1 && GridMain.Columns["ColCompanyCard"].Visible)
            {
                foreach (DataGridViewRow row in GridMain.SelectedRows)
                {
                    TachoVehicleItemRow tchVeh = row.Tag as TachoVehicleItemRow;
                    if (tchVeh != null)
                    {
                        // The row's card and cell text change only when the database call
                        // succeeded.
                        if (this.SaveCompanyCardToDB(tchVeh.IdMo, idCompanyCard))
                        {
                            tchVeh.IdCompanyCard = idCompanyCard;
                            row.Cells["ColCompanyCard"].Value = tchVeh.CompanyCardName;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true after the stored procedure ran and false after a SqlException, which is
        /// logged and written to the console. Other exception types are not caught here and leave
        /// the method once the finally block has run.
        /// </summary>
        private bool SaveCompanyCardToDB(int? idMo, int? idCompanyCard)
        {
            SqlConnection sqlConn = null;
            try
            {
                sqlConn = AGS.SqlConn;
                SqlCommand command = sqlConn.CreateCommand();
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "modTachoVehicleStatusCompanyCard";
                // idMo must have a value. A null card becomes SQL NULL.
                command.Parameters.Add("@idMO", SqlDbType.Int).Value = idMo.Value;
                // SqlInt32.Null makes the stored procedure receive NULL for the default card.
                command.Parameters.Add("@idCompanyCard", SqlDbType.Int).Value = idCompanyCard.HasValue ? (System.Data.SqlTypes.SqlInt32)idCompanyCard.Value : System.Data.SqlTypes.SqlInt32.Null;
                command.ExecuteNonQuery();
            }
            catch (SqlException ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
                Console.WriteLine(ex.Message);
                return false;
            }
            finally
            {
                // Runs on every path, including the early return from the catch block.
                AGS.SqlConnMgr.Unlock(sqlConn);
            }
            return true;
        }
 
		#endregion
		
		/// <summary>
		/// Binds a menu item to the form registered under report. The item's text, image and Tag
		/// come from the FormInfo, and its clicks go to MenuItem_Click. When no form has that name,
		/// the item is left untouched. The bold font marks the default entry.
		/// </summary>
		private void SetItemMenu(ToolStripItem item, string report, bool isDefault)
		{
			FormInfo fi = AGS.GetFormByName(report);
            if(fi == null)
            {
                return;
            }
			item.Text = fi.MenuItemName;
			item.Image = fi.Image;
			item.Tag = fi;
			item.Click += new EventHandler(MenuItem_Click);
			if(isDefault)
				item.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			else	item.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
		}

		private void MenuItem_Click(object sender, EventArgs e)
		{
			// -1 stands for no selected FileGrid row and is passed on to GetParameters that way.
			int idx = -1;
			if(FileGrid.SelectedRows.Count > 0)
				idx = FileGrid.SelectedRows[0].Index;

			// SetItemMenu stored this FormInfo in Tag, and it identifies the form to open.
			FormInfo fi = (sender as ToolStripItem).Tag as FormInfo;
			if(fi != null)
			{
				object userArgs = GetParameters(fi.UniqName, idx);
				// A null parameter set cancels the form opening without a message.
				if(userArgs == null)
					return;

				// A user without access gets an error box. Otherwise an Open message goes to the
				// parent report form, carrying this form's id as source, the target form's id and
				// the parameters.
				if(!AGS.Glob.User.HasAccessToForm(fi))
					TorlafenMessageBox.Show(LC.Localizer["Common.NoPrivilages"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				else ParentReportForm.FormMessage(ParentReportForm,
					new FormMessageArgs((int)FormMessageType.Open, EFormMessageType.Generic, ((IFormPlugin)ParentForm).Info.IdForm, fi.IdForm, userArgs));
			}
		}

		/// <summary>
		/// Switches every FileGrid column to programmatic sorting, the checkbox and button columns
		/// included, so that header clicks on them pass the check in Grid_ColumnHeaderMouseClick.
		/// </summary>
		public void SetProgrammaticSort()
		{
			foreach(DataGridViewColumn col in FileGrid.Columns)
			{
				col.SortMode = DataGridViewColumnSortMode.Programmatic;
			}
		}

		public void FilterData(string txt)
		{
		}

		private void ProgressCol_BeforeCellPaint(object sender, DevComponents.DotNetBar.Controls.BeforeCellPaintEventArgs e)
		{
			DevComponents.DotNetBar.Controls.DataGridViewProgressBarXColumn bc = sender as DevComponents.DotNetBar.Controls.DataGridViewProgressBarXColumn;
			if(bc != null)
			{
				// The column value is in tenths of a percent. For example, 455 is shown as "45.5
				// %".
				double isize = (double)bc.Value / 10.0;
				bc.Text = isize.ToString("F1") + " %";
				bc.ColorTable = DevComponents.DotNetBar.eProgressBarItemColor.Normal;
			}
		}

		public override void Localize()
		{
			TorlafenLocalizer loc = LC.Localizer;

		}

		public override void ClearContent()
		{
		}

		public override void SetContent(IReportParameters param)
		{
			// A parameter object of any other type makes this cast throw.
			mParams = (Tacho1ParamsObj)param;

			// Rebuilds both grids from the lists already stored in ReportData. The parameters only
			// feed the title here.
			ShowResult(mReportData.MainList, mReportData.FileList);
		}

		private void ShowResult(List<TachoVehicleItemRow> list, List<TachoVehicleFileRow> fileList)
		{
			// The title is the report label, two spaces, then the start and stop dates as
			// dd-MM-yyyy.
			string fmt = "{0}  od {1} do {2}";
			string title = LC.Localizer["StdReports.TACHO_1_Label"];
			// The report dates are converted to local time before they are formatted for the
			// title.
			string sDateStart = mParams.DateStart.ToLocalTime().ToString("dd-MM-yyyy");
			string sDateStop = mParams.DateStop.ToLocalTime().ToString("dd-MM-yyyy");

			ReportTitle = String.Format(fmt, title, sDateStart, sDateStop);

			GridMain.PerformLayout();
			// Clearing drops the old rows together with their Tags, so the timer and the handlers
			// see only the new vehicles.
			GridMain.Rows.Clear();

			// The tacho settings are reloaded only when a non-empty config is read. Otherwise
			// mTachoCfg keeps its earlier values, which FillDataRow uses for the orange threshold.
			if(mConfig.Read(GlobalConfigTypes.Tacho) && mConfig.Config.Length > 0)
				mTachoCfg.FromXml(mConfig.Config);

			// Rows are added in list order. A later header click reorders them through the
			// programmatic sort.
			foreach(TachoVehicleItemRow item in list)
			{
				FillDataRow(item);
			}

			GridMain.ResumeLayout();
			// The selection mode is reassigned after the rows are refilled, ending on full-row
			// selection.
			GridMain.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
			GridMain.SelectionMode = DataGridViewSelectionMode.FullRowSelect;

			FileGrid.PerformLayout();
			FileGrid.Rows.Clear();

			// Each file gets one FileGrid row, and every row starts unchecked.
			foreach(TachoVehicleFileRow item in fileList)
			{
				FillFileRow(item);
			}

			FileGrid.ResumeLayout();
			FileGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
		}

        private void FillDataRow(TachoVehicleItemRow item)
        {
            // Adds one GridMain row per vehicle. Cell indexes follow the column order set in the
            // designer: 0 vehicle, 1 file count, 2 last download, 3 next download, 4 save button,
            // 5 status, 6 download-now button, 7 automatic reading, 8 import button. Reordering
            // columns means changing every numeric index in this class.
            int indRow = GridMain.Rows.Add();
            DataGridViewRow row = GridMain.Rows[indRow];

            DataGridViewCellStyle styleWithPadding = new DataGridViewCellStyle();
            styleWithPadding.Padding = new Padding(10, 0, 10, 0);

            DataGridViewCellStyle colorStyle = new DataGridViewCellStyle();
            colorStyle.ForeColor = Color.Black;

            // Colours the next-download cell by the age of the last download. The red check comes
            // second, so it overrides orange. For example, with TachoMemReadDays = 28, a download
            // 30 days ago gives orange and one 91 days ago gives red.
            if (item.LastLoad != null)
            {
                if (item.LastLoad.Value.AddDays(mTachoCfg.TachoMemReadDays) < DateTime.Now)
                    colorStyle.ForeColor = Color.Orange;
                if (item.LastLoad.Value.AddDays(90) < DateTime.Now)
                    colorStyle.ForeColor = Color.Red;
            }
            else
            {
                // With no recorded download, only an overdue next-download date gives red. Orange
                // cannot occur on this path.
                if (item.NextLoad != null && item.NextLoad.Value < DateTime.Now)
                    colorStyle.ForeColor = Color.Red;
            }

            // Cell 3 is the next-download column, so the colour marks that date rather than the
            // last-download date.
            row.Cells[3].Style = colorStyle;

            // Indexes 4, 6 and 8 are the three button columns. The 10 px padding on each side
            // keeps each button narrower than its cell.
            row.Cells[4].Style = styleWithPadding;
            row.Cells[6].Style = styleWithPadding;
            row.Cells[8].Style = styleWithPadding;

            // An empty BackColor lets the default style show through. Only switched-off vehicles
            // get TachoGlobal.ColorAutoDwn.
            if (item.AutoDownload)
                row.Cells[7].Style.BackColor = System.Drawing.Color.Empty;
            else
                row.Cells[7].Style.BackColor = TachoGlobal.ColorAutoDwn;

            GridMain.Rows[indRow].Cells[0].Value = item.MoName;
            GridMain.Rows[indRow].Cells[1].Value = item.Count;
            GridMain.Rows[indRow].Cells[2].Value = item.LastLoad.HasValue ? item.LastLoad.Value.ToString("dd-MM-yyyy") : "";
            GridMain.Rows[indRow].Cells[3].Value = item.NextLoad.HasValue ? item.NextLoad.Value.ToString("dd-MM-yyyy") : "";
            GridMain.Rows[indRow].Cells[4].Value = "Zapisz";
            GridMain.Rows[indRow].Cells[4].ToolTipText = "Zapisuje pliki ddd z wybranego pojazdu i z wybranego\nprzedziału czasu do wskazanego katalogu";
            // On each timer tick this text is replaced by StatusValue.ToString() for vehicles
            // found in TachoVehicleStatus.
            GridMain.Rows[indRow].Cells[5].Value = TachoGlobal.TachoStatusString(item.Status, item.DownloadedBytes);
            GridMain.Rows[indRow].Cells[6].Value = "Pobierz DDD teraz";
            GridMain.Rows[indRow].Cells[6].ToolTipText = "Nastąpi natychmiastowa próba odczytania danych z tachografu.\nW przypadku niepowodzenia (np. brak łączności) system będzie ponawiał odczyt.  ";
            GridMain.Rows[indRow].Cells[7].Value = item.AutoDownload ? "włączony" : "wyłączony";
            GridMain.Rows[indRow].Cells[8].Value = "Import pliku";
            GridMain.Rows[indRow].Cells[8].ToolTipText = "Załadowanie pliku DDD z dysku (z zewnętrznego źródła) do systemu Galtavan";
            GridMain.Rows[indRow].Cells["ColCompanyCard"].Value = item.CompanyCardName;
            // The timer, the context-menu handlers and the company-card code all find the vehicle
            // through this Tag.
            GridMain.Rows[indRow].Tag = item;
        }

        private void FillFileRow(TachoVehicleFileRow item)
        {
            int indRow = FileGrid.Rows.Add();
            DataGridViewRow row = FileGrid.Rows[indRow];

            // Setting the checkbox raises FileGrid_CellValueChanged, which recounts the checked
            // rows. Every earlier row already holds a bool at that point, so the cast in
            // SelectedFilesCount succeeds during the refill.
            FileGrid.Rows[indRow].Cells[0].Value = false;
            FileGrid.Rows[indRow].Cells[1].Value = item.MoName;
            FileGrid.Rows[indRow].Cells[2].Value = item.FileName;
            FileGrid.Rows[indRow].Cells[3].Value = item.DateFrom.HasValue ? item.DateFrom.Value.ToString("dd-MM-yyyy") : "";
            FileGrid.Rows[indRow].Cells[4].Value = item.DateTo.HasValue ? item.DateTo.Value.ToString("dd-MM-yyyy") : "";
            FileGrid.Rows[indRow].Cells[5].Value = "Zapisz";
            FileGrid.Rows[indRow].Cells[5].ToolTipText = "Zapisuje wybrany plik ddd na dysku";

            // The file row's Id selects the blob to write, and SetPathsToSelectedFiles stamps the
            // export folder onto this same object.
            FileGrid.Rows[indRow].Tag = item;
        }

		public object GetParameters(string symbol, object index)
		{
			// An index of -1 means no file row is selected and defers to the base class. Any other
			// index returns null, which makes MenuItem_Click stop.
			if(((int)index) == -1)
				return base.GetParameters(symbol, index);

			TachoVehicleItemRow tchItem = FileGrid.Rows[((int)index)].Tag as TachoVehicleItemRow;
			return null;
		}

		#endregion

		#region GridPostPaintAndSort

		private void Grid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			// The handler is wired to FileGrid only, so the event's column index is resolved
			// against FileGrid's columns.
			DataGridViewColumn col = FileGrid.Columns[e.ColumnIndex];
			if(col.SortMode != DataGridViewColumnSortMode.Programmatic)
				return;

			// Adding rows is allowed only for the duration of Sort and turned off again right
			// after.
			FileGrid.AllowUserToAddRows = true;

			// The cycle goes None → Ascending → Descending → Ascending, so a column never returns
			// to unsorted.
			SortOrder order = col.HeaderCell.SortGlyphDirection;

			switch(order)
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

			// Only one column at a time shows a sort glyph.
			foreach(DataGridViewColumn column in FileGrid.Columns)
			{
				if(!column.Name.Equals(col.Name))
					column.HeaderCell.SortGlyphDirection = SortOrder.None;
			}

			FileGrid.Sort(new RowComparerTacho1Table(col.HeaderCell.SortGlyphDirection, col));

			FileGrid.AllowUserToAddRows = false;     
		}

		private void Grid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
		{
			if(FileGrid.Columns[e.ColumnIndex].Name.Contains("ColLocation"))
				return;

			if(e.RowIndex >= 0 && e.RowIndex < FileGrid.Rows.Count)
			{
				TachoVehicleItemRow item = FileGrid.Rows[e.RowIndex].Tag as TachoVehicleItemRow;
			}
		}

		#endregion
        /// <summary>
        /// Both mouse clicks and key releases re-evaluate the selection, so keyboard selection
        /// changes also update the combo.
        /// </summary>
        private void GridMain_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            this.MultiSelectAction();
        }

        private void GridMain_KeyUp(object sender, KeyEventArgs e)
        {
            this.MultiSelectAction();
        }
        
        /// <summary>
        /// Raises the visibility event with true for multi-row selection while the card column is
        /// shown, otherwise false.
        /// </summary>
        private void MultiSelectAction()
        {
            if (GridMain.SelectedRows.Count > 1 && GridMain.Columns["ColCompanyCard"].Visible)
            {
                this.VisibilityChanged(true);
            }
            else
            {
                this.VisibilityChanged(false);
            }
        }

		/// <summary>
		/// Dispatches by fixed column index: 4 saves the vehicle's files, 6 requests an immediate
		/// download and 8 imports a file. Columns 4 and 8 are hidden in the designer, so their
		/// buttons can be clicked only once those columns are made visible.
		/// </summary>
		private void GridMain_CellContentClick(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
		{
			int col = e.ColumnIndex;
			int row = e.RowIndex;
			if(e.ColumnIndex == 4 && e.RowIndex >= 0)
			{
				TachoVehicleItemRow item = GridMain.Rows[e.RowIndex].Tag as TachoVehicleItemRow;
				SaveFileToHdd(item);
			}

			if(e.ColumnIndex == 6 && e.RowIndex >= 0)
			{
				TachoVehicleItemRow item = GridMain.Rows[e.RowIndex].Tag as TachoVehicleItemRow;
				if(item != null)
				{
                    // The request time is taken in UTC, and MsgGetNow stores it as the
                    // next-download date.
                    DateTime? dt = DateTime.UtcNow;

					// On success, cell 3 receives a DateTime converted to local time rather than
					// the dd-MM-yyyy string. The next timer tick rewrites it as a formatted
					// string.
					if(MsgGetNow(item, dt))
					    GridMain.Rows[e.RowIndex].Cells[3].Value = ((DateTime)dt).ToLocalTime();
				}
			}

            if (e.ColumnIndex == 8 && e.RowIndex >= 0)
            {
                TachoVehicleItemRow item = GridMain.Rows[e.RowIndex].Tag as TachoVehicleItemRow;
                AddFile((int)item.IdMo);
            }

		}

		private void SaveFileToHdd(TachoVehicleItemRow item)
		{
			// Uses the date range of the loaded report, so the count matches what SaveFilesToHDD
			// writes.
			int fCount = FilesCount((int)item.IdMo, mReportData.Parameters.DateStart, mReportData.Parameters.DateStop);
			// FilesCount returns -1 after a database error, so that case also shows the no-files
			// message.
			if(fCount <= 0)
			{
				TorlafenMessageBox.Show("Brak plików dla wybranego pojazdu", "Informacja", MessageBoxButtons.OK, MessageBoxIconA.Information);
				return;
			}

			// Asks for confirmation before the folder dialog opens.
			DialogResult res = TorlafenMessageBox.Show(string.Format("Ilość plików do zapisu: {0}. Czy zapisać pliki ? ", fCount), "Informacja", MessageBoxButtons.YesNo, MessageBoxIconA.Information);
			if(res != DialogResult.Yes)
				return;

			FolderBrowserDialog fbd = new FolderBrowserDialog();
			if ( fbd.ShowDialog() == DialogResult.OK )
			{
				SaveFilesToHDD(fbd.SelectedPath, item);
			}	
		}

		/// <summary>
		/// Stores a new next-download date for one vehicle. The callers in this class pass
		/// DateTime.UtcNow. It returns false after any exception, which is logged, and the caller
		/// then posts no message.
		/// </summary>
		private bool ChangeVehicleNextLoadDate(int idMO, DateTime? nextLoadDate)
		{
			SqlConnection sqlConn = null;
			try
			{
				sqlConn = AGS.SqlConn;
				SqlCommand command = sqlConn.CreateCommand();
				command.CommandType = CommandType.StoredProcedure;
				command.CommandText = "modTachoVehicleStatusNextLoadDate";
				command.Parameters.Add("@idMO", SqlDbType.Int).Value = idMO;
				// A null date is sent as DBNull.
				command.Parameters.Add("@nextLoadDate", SqlDbType.DateTime).Value = nextLoadDate.HasValue ? (object)nextLoadDate.Value : System.DBNull.Value;
				command.ExecuteNonQuery();
			}
			catch(Exception ex)
			{
				Logs.Log(Logs.LogLevel.Error, ex);
				return false;
			}
			finally
			{
				AGS.SqlConnMgr.Unlock(sqlConn);
			}

			return true;
		}

		#region FileGrid

		private void FileGrid_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
            if (e.ColumnIndex == FileGrid.Columns["ColumnCheckFile"].Index && e.RowIndex != -1)
            {
                // A checkbox edit stays pending until it is committed. Committing here raises
                // CellValueChanged straight away, which updates the enabled state of
                // ButtonSaveAllCheckedFiles.
                FileGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
		    // Column 5 holds the per-file save button.
		    if(e.ColumnIndex == 5 && e.RowIndex >= 0)
			{
				TachoVehicleFileRow item = FileGrid.Rows[e.RowIndex].Tag as TachoVehicleFileRow;
				SaveFileDialog dlg = new SaveFileDialog();
				// With AddExtension on, a name typed without an extension gets .DDD appended.
				dlg.DefaultExt = "DDD";
				dlg.AddExtension = true;
				dlg.Filter = "Pliki tachografu - Digital Data Distiller | *.DDD";
				// Splitting on the invalid file-name characters and concatenating the pieces drops
				// those characters. For example, "a/b:c.DDD" becomes "abc.DDD".
				dlg.FileName = string.Concat(item.FileName.Trim().Split(Path.GetInvalidFileNameChars()));
				if ( dlg.ShowDialog() == DialogResult.OK)
				{
					string fileName = dlg.FileName;
					// Writes the blob for this file row's Id to the chosen path.
					SaveFileToHDD(fileName, item);
				}	
			}
		}

		#endregion

		#region SaveFiles

		/// <summary>
		/// Returns how many stored files of the vehicle overlap the range, or -1 after a
		/// SqlException.
		/// </summary>
		private int FilesCount(int idMo, DateTime start, DateTime stop)
		{
			SqlStmt stmt = null;
			SqlConnection conn = AGS.SqlConn;
			int found = -1;
			try
			{
				stmt = new SqlStmt(conn);
				stmt.InitQuery();
				stmt.Append(" SELECT COUNT(*) FROM TachoVehicleFiles  ");
				// A file counts when either its start or its end falls inside the range. For a
				// range 1–31 March, a file dated 25 Feb – 5 Mar is counted, but one dated 1 Feb –
				// 30 Apr is not, since neither end lies inside.
				stmt.AppendFormat("  WHERE     idMo = {0} AND dddFile is not null AND (dateFrom BETWEEN @start and @stop OR dateTo BETWEEN @start AND @stop) ", idMo);
				// Only the dates are parameters, while idMo is an int formatted into the text. A
				// file whose dateFrom and dateTo are both NULL, as AddFile stores them, satisfies
				// neither BETWEEN and is not counted.
				stmt.AddParameter("@start", SqlDbType.DateTime, start);
				stmt.AddParameter("@stop", SqlDbType.DateTime, stop);
				stmt.PrepareQuery();
				// COUNT(*) comes back as an int, so the cast matches the scalar's type.
				found = (int)stmt.ExecuteScalar();
				stmt.Close();
			}
			catch(SqlException ex)
			{
				stmt.Close();
				Logs.Log(Logs.LogLevel.Error, ex);
				return -1;
			}
			finally
			{
				if(stmt != null) stmt.Close();
				AGS.SqlConnMgr.Unlock(conn);
			}
			return found;
		}

		/// <summary>
		/// Writes the blob of one file row to fileName, or shows an error box when the row has no
		/// blob. The per-file save button in FileGrid uses this overload.
		/// </summary>
		private void SaveFileToHDD( string fileName, TachoVehicleFileRow item)
		{
			SqlStmt stmt = null;
			SqlConnection conn = AGS.SqlConn;
			try
			{
				stmt = new SqlStmt(conn);
				stmt.InitQuery();
				stmt.Append(" SELECT dddFile FROM TachoVehicleFiles  ");
				stmt.AppendFormat("  WHERE idTachoVehicleFile = {0} ", item.Id);
				stmt.PrepareQuery();
				byte[] b = stmt.ExecuteScalar() as byte[];
				if(b != null)
				{
					// FileMode.Create replaces any existing file at the path chosen in the save
					// dialog.
					FileStream stream = new FileStream(fileName, FileMode.Create);
					stream.Write(b, 0, b.Length);
					stream.Close();
				}
				else
				{
					TorlafenMessageBox.Show("Brak pliku", LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				}
				
				stmt.Close();
			}
			catch(SqlException ex)
			{
				stmt.Close();
				Logs.Log(Logs.LogLevel.Error, ex);
				return;
			}
			finally
			{
				if(stmt != null) stmt.Close();
				AGS.SqlConnMgr.Unlock(conn);
			}
		}

		/// <summary>
		/// Runs the same query as the other overload but shows no dialog. It reports only through
		/// its return value, which is false when the blob is missing or any exception occurred.
		/// BgWorker_DoWork calls it on the worker thread and ignores the result, so a missing blob
		/// just skips that file.
		/// </summary>
		private bool SaveFileToHDD( string fileName, int idTachofile)
		{
			SqlStmt stmt = null;
			SqlConnection conn = null;
			try
			{
				conn = AGS.SqlConn;
				stmt = new SqlStmt(conn);
				stmt.InitQuery();
				stmt.Append(" SELECT dddFile FROM TachoVehicleFiles  ");
				stmt.AppendFormat("  WHERE idTachoVehicleFile = {0} ", idTachofile);
				stmt.PrepareQuery();
				byte[] b = stmt.ExecuteScalar() as byte[];
				if(b != null)
				{
					FileStream stream = new FileStream(fileName, FileMode.Create);
					stream.Write(b, 0, b.Length);
					stream.Close();
				}
				else
				{
					// The finally block still closes stmt and unlocks the connection after this
					// return.
					return false;
				}
				stmt.Close();
            }
			catch(Exception ex)
			{
				if (stmt != null)
					stmt.Close();
				Logs.Log(Logs.LogLevel.Error, ex);
				return false;
			}
			finally
			{
				if(stmt != null) stmt.Close();
				AGS.SqlConnMgr.Unlock(conn);
			}
			return true;
		}


		/// <summary>
		/// Writes every stored file of the vehicle within the report range into dir, named by its
		/// filename column, then shows a completion box.
		/// </summary>
		private void SaveFilesToHDD(string dir, TachoVehicleItemRow item)
		{
			SqlStmt stmt = null;
			SqlConnection conn = AGS.SqlConn;
			byte[] b = null;
			try
			{
				stmt = new SqlStmt(conn);
				stmt.InitQuery();
				stmt.Append(" SELECT dddFile, filename FROM TachoVehicleFiles  ");
				// Uses the same overlap rule as FilesCount, so the number shown in the
				// confirmation matches the files written here.
				stmt.AppendFormat("  WHERE idMO = {0} AND dddFile is not null AND (dateFrom BETWEEN @start and @stop OR dateTo BETWEEN @start AND @stop) ", item.IdMo);
				stmt.AddParameter("@start", SqlDbType.DateTime, mReportData.Parameters.DateStart);
				stmt.AddParameter("@stop", SqlDbType.DateTime, mReportData.Parameters.DateStop);
				stmt.PrepareQuery();
				stmt.Execute();
				// Rows are read and written one at a time, so a failure part-way leaves the files
				// already written in place.
				while(stmt.Read())
				{
					b = stmt.GetBinary(0);
					string fileName = stmt.GetString(1);
					if(b != null)
					{
						// CreateNew refuses to overwrite a file that already exists in the chosen
						// folder. File names come from the database as stored.
						FileStream stream = new FileStream(string.Format("{0}\\{1}", dir, fileName), FileMode.CreateNew);
						stream.Write(b, 0, b.Length);
						stream.Close();
					}
				}

				TorlafenMessageBox.Show("Zapis ukończony", "Informacja", MessageBoxButtons.OK, MessageBoxIconA.Information);
				stmt.Close();
			}
			catch(SqlException ex)
			{
				stmt.Close();
				Logs.Log(Logs.LogLevel.Error, ex);
				return;
			}
			catch(IOException ex)
			{
				// CreateNew throws an IOException when a name already exists in the folder. The
				// loop stops at that file, and the error box shows the exception text.
				stmt.Close();
				Logs.Log(Logs.LogLevel.Error, ex);
				TorlafenMessageBox.Show(ex.Message, LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				return;
			}
			finally
			{
				if(stmt != null) stmt.Close();
				AGS.SqlConnMgr.Unlock(conn);
			}
		}

		#endregion

		/// <summary>
		/// Flips automatic downloading for the first selected vehicle only, even when several rows
		/// are selected.
		/// </summary>
		private void MIDeactivate_Click(object sender, EventArgs e)
		{
			if(GridMain.SelectedRows.Count <= 0)
			{
				TorlafenMessageBox.Show(LC.Localizer["Tacho.RowSelect"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				
				return;
			}

			TachoVehicleItemRow item = GridMain.SelectedRows[0].Tag as TachoVehicleItemRow;
			if(item != null)
			{
				// Sends the opposite of the current flag. The cached item and the cell change only
				// after the database accepted it.
				if(ChangeVehicleActive((int)item.IdMo, !item.AutoDownload))
				{
					item.AutoDownload = !item.AutoDownload;
					if(item.AutoDownload)
						GridMain.SelectedRows[0].Cells[7].Style.BackColor = System.Drawing.Color.Empty;
					else GridMain.SelectedRows[0].Cells[7].Style.BackColor = TachoGlobal.ColorAutoDwn;

					GridMain.SelectedRows[0].Cells[7].Value = item.AutoDownload ? "włączone" : "wyłączone";
				}
			}
		}

		/// <summary>
		/// Stores the flag through a stored procedure. It returns false after any exception, which
		/// is logged, and the caller then leaves the row unchanged.
		/// </summary>
		private bool ChangeVehicleActive(int idMO, bool autoDownload)
		{
			SqlConnection sqlConn = null;
			try
			{
				sqlConn = AGS.SqlConn;
				SqlCommand command = sqlConn.CreateCommand();
				command.CommandType = CommandType.StoredProcedure;
				command.CommandText = "modTachoVehicleStatusActive";
				command.Parameters.Add("@idMO", SqlDbType.Int).Value = idMO;
				command.Parameters.Add("@autoDownload", SqlDbType.Bit).Value = autoDownload;
				command.ExecuteNonQuery();
			}
			catch(Exception ex)
			{
				Logs.Log(Logs.LogLevel.Error, ex);
				return false;
			}
			finally
			{
				AGS.SqlConnMgr.Unlock(sqlConn);
			}

			return true;
		}

		private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
		{
			// With no selection only MIDeactivate is disabled. The other items report the missing
			// selection when clicked.
			if(GridMain.SelectedRows.Count <= 0)
			{
				MIDeactivate.Enabled = false;
				return;
			}

			MIDeactivate.Enabled = true;

			TachoVehicleItemRow item = GridMain.SelectedRows[0].Tag as TachoVehicleItemRow;
			if(item != null)
			{
				// The menu text follows the first selected row's current state, so the item reads
				// as the action it will perform.
				if(item.AutoDownload)
				{
					MIDeactivate.Text = "Wyłącz automatyczne pobieranie plików";
				}
				else
				{
					MIDeactivate.Text = "Włącz automatyczne pobieranie plików";
				}
			}
		}


		/// <summary>
		/// A menu route to the same per-vehicle export as the column-4 button, applied to the first
		/// selected row.
		/// </summary>
		private void MISaveToHdd_Click(object sender, EventArgs e)
		{
			if(GridMain.SelectedRows.Count <= 0)
			{
				TorlafenMessageBox.Show(LC.Localizer["Tacho.RowSelect"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				
				return;
			}

			TachoVehicleItemRow item = GridMain.SelectedRows[0].Tag as TachoVehicleItemRow;
			if(item != null)
			{
				SaveFileToHdd(item);
			}
		}

		/// <summary>
		/// A menu route to the same immediate-download request as the column-6 button. On success
		/// the next-download cell shows the request time in local time.
		/// </summary>
		private void MIReadFromCard_Click(object sender, EventArgs e)
		{
			if(GridMain.SelectedRows.Count <= 0)
			{
				TorlafenMessageBox.Show(LC.Localizer["Tacho.RowSelect"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				
				return;
			}

			TachoVehicleItemRow item = GridMain.SelectedRows[0].Tag as TachoVehicleItemRow;
			if(item != null)
			{
				DateTime? dt = DateTime.UtcNow;

				if(MsgGetNow(item, dt))
					GridMain.SelectedRows[0].Cells[3].Value = ((DateTime)dt).ToLocalTime();
			}
		}

		private bool MsgGetNow(TachoVehicleItemRow item, DateTime? t)
		{
			// The message is posted only after the next-download date has been stored. On a
			// database failure nothing is sent and the grid keeps its old value.
			if(item != null && ChangeVehicleNextLoadDate((int)item.IdMo, t))
			{
				// message to workerserver to start reading
				Shared.Communication3.MSG_RefreshTachoInfo msg = new Shared.Communication3.MSG_RefreshTachoInfo();
				// A vehicle without IdMo is sent as -1. The worker id is always -1 here.
				msg.S_IdMo = item.IdMo.HasValue ? item.IdMo.Value : -1;
				msg.S_IdWorker = -1;
				AGS.CliConn.PostMsg(msg, null);

				return true;
			}

			return false;
		}

		/// <summary>
		/// Loads a file the user picks and stores it for vehicle id. It returns the id from
		/// addTachoFileVehicle, -1 when the file does not exist or the database call fails, and 0
		/// when the dialog is cancelled.
		/// </summary>
		public int AddFile(int id)
		{
			int rezult = -1;

			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Title = "Wybierz plik DDD";
				if ( dlg.ShowDialog() == DialogResult.OK)
				{
					string fileName = dlg.FileName;
					if(!File.Exists(fileName))
					{
					return -1;}

					FileStream stream = null;
					try
					{
						stream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
						byte[] b = new byte[stream.Length];
						// Reads the whole file into memory in one call. The length is cast to int
						// for Read.
						stream.Read(b, 0, (int)(stream.Length));
						// BinaryWriter.Write(byte[]) writes the bytes with no length prefix, so
						// mStream ends up holding exactly the file's contents.
						MemoryStream mStream = new MemoryStream();
						BinaryWriter bw = new BinaryWriter(mStream);
						bw.Write(b);

						TachoVehicleFileRow file = new TachoVehicleFileRow();
						file.IdMo = id;
						file.LoadDate = DateTime.Now;
						// Imported files get no date range, so they are stored with NULL dates.
						file.DateFrom = null;
						file.DateTo = null;
						// Only the name part of the path is stored.
						file.FileName = Path.GetFileName(fileName);
						rezult = AddTachoFile(file, mStream);

						// Setting stream to null after Close keeps the finally block from closing
						// it a second time.
						stream.Close();
						stream = null;
					}
					finally
					{
						if(stream != null) stream.Close();
					}
				}
				else
				{
					// Cancelling the dialog returns 0, which MIFileImport_Click reports with
					// neither message.
					rezult = 0;
				}
			return rezult;
		}

		/// <summary>
		/// Inserts one file through addTachoFileVehicle and returns the procedure's return value,
		/// or -1 after any exception.
		/// </summary>
		private int AddTachoFile(TachoVehicleFileRow item, MemoryStream mStreem)
		{
			int rezult = -1;

			SqlConnection sqlConn = null;
			try
			{
				sqlConn = AGS.SqlConn;
				SqlCommand command = sqlConn.CreateCommand();
				command.CommandType = CommandType.StoredProcedure;
				command.CommandText = "[dbo].[addTachoFileVehicle]";
				// The return-value parameter must stay at index 0, because the result is read back
				// through Parameters[0].
				command.Parameters.Add("@id", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
				command.Parameters.Add("@idMO", SqlDbType.Int).Value = item.IdMo;
				// The parameter size is set to the exact length of the name.
				command.Parameters.Add("@fileName", SqlDbType.NVarChar, item.FileName.Length).Value = item.FileName;
				command.Parameters.Add("@loadDate", SqlDbType.DateTime).Value = item.LoadDate;
				command.Parameters.Add("@dateFrom", SqlDbType.DateTime).Value = item.DateFrom.HasValue ? (object)item.DateFrom.Value : System.DBNull.Value;
				command.Parameters.Add("@dateTo", SqlDbType.DateTime).Value = item.DateTo.HasValue ? (object)item.DateTo.Value : System.DBNull.Value;
				command.Parameters.Add("@dddFile", SqlDbType.VarBinary).Value = mStreem.ToArray();

				command.ExecuteNonQuery();

				// The return value is read after ExecuteNonQuery, because ADO.NET fills output and
				// return parameters only once the command has run.
				rezult = (int)command.Parameters[0].Value;
			}
			catch(Exception ex)
			{
				Logs.Log(Logs.LogLevel.Error, ex);
				return -1;
			}
			finally
			{
				AGS.SqlConnMgr.Unlock(sqlConn);
			}

			return rezult;
		}

		/// <summary>
		/// Returns the current status, downloaded byte count and next-download date keyed by idMO.
		/// It returns null when there are no ids or after a SqlException.
		/// </summary>
		private Dictionary<int, StatusValue> RefreshState(List<int> ids)
		{
			string strIds = mParams.GetIdsMOStr(ids);

			// No vehicle ids means no query, and the caller skips the refresh.
			if(string.IsNullOrEmpty(strIds))
				return null;

			Dictionary<int, StatusValue> dict = new Dictionary<int,StatusValue>();

			SqlStmt stmt = null;
			SqlConnection conn = AGS.SqlConn;

			try
			{
				stmt = new SqlStmt(conn);
				stmt.InitQuery();
				stmt.Append(" SELECT tvs.idMO,  tvs.status, tvs.downloadedBytesCount, tvs.nextLoadDate  ");
				stmt.Append(" FROM TachoVehicleStatus tvs ");
				// The id list produced by GetIdsMOStr goes straight into the IN clause as text.
				stmt.AppendFormat("   WHERE tvs.idMO IN ({0}) ", strIds);
				stmt.Append(" order by tvs.idMO ");
				stmt.PrepareQuery();
				stmt.Execute();
				while(stmt.Read())
				{
					int id = stmt.GetInt32(0);
					StatusValue st = new StatusValue();
					st.Status = (TachoStatus)stmt.GetInt32(1);
					st.downloadedBytes = stmt.GetInt32(2);
					// A NULL nextLoadDate becomes a null DateTime?, which the timer shows as an
					// empty cell.
					st.NextLoadDate = !stmt.IsNull(3) ? stmt.GetDateTime(3) : (DateTime?)null;
					// Dictionary.Add throws if idMO repeats in the result.
					dict.Add(id, st);
				}
				stmt.CloseReader();
				stmt.Close();
			}
			catch(SqlException ex)
			{
				stmt.Close();
				Logs.Log(Logs.LogLevel.Error, ex);
				return null;
			}
			finally
			{
				if(stmt != null) stmt.Close();
				AGS.SqlConnMgr.Unlock(conn);
			}
			return dict;
		}

		/// <summary>
		/// Fires every 5000 ms from the designer timer. It refreshes status and next-download date
		/// for the vehicles currently listed.
		/// </summary>
		private void TimerRefreshState_Tick(object sender, EventArgs e)
		{
			// The first pass collects the ids of all tagged rows for one batched query.
			List<int> ids = new List<int>();
			foreach(DataGridViewRow row1 in GridMain.Rows)
			{
				TachoVehicleItemRow item1 = row1.Tag as TachoVehicleItemRow;
				if(item1 != null)
				{
					// The cast requires IdMo to have a value on every tagged row.
					ids.Add((int)item1.IdMo);
				}
			}

			// An empty grid makes no database call.
			if(ids.Count == 0)
				return;

			Dictionary<int, StatusValue> dict = RefreshState(ids);
			if(dict == null)
				return;

			// The second pass applies the results by id, so sorting the grid between ticks does
			// not affect which row gets which status.
			foreach(DataGridViewRow row in GridMain.Rows)
			{
				TachoVehicleItemRow item = row.Tag as TachoVehicleItemRow;
				// Rows whose vehicle has no TachoVehicleStatus entry keep their previous values.
				if(item != null && dict.ContainsKey((int)item.IdMo))
				{
					StatusValue val = dict[(int)item.IdMo];
					item.Status = val.Status;
					item.NextLoad = val.NextLoadDate;

					// From here on the status cell shows StatusValue.ToString() instead of the
					// TachoStatusString text written by FillDataRow.
					row.Cells[5].Value = val.ToString();
					row.Cells[3].Value = val.NextLoadDate.HasValue ? val.NextLoadDate.Value.ToString("dd-MM-yyyy") : "";
				}
			}
		}

		private void MIFileImport_Click(object sender, EventArgs e)
		{
			if(GridMain.SelectedRows.Count <= 0)
			{
				TorlafenMessageBox.Show(LC.Localizer["Tacho.RowSelect"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				return;
			}

			TachoVehicleItemRow item = GridMain.SelectedRows[0].Tag as TachoVehicleItemRow;
			if(item != null)
			{
				// Positive means the new file id, negative means failure, and 0 means the user
				// cancelled.
				int rez = AddFile((int)item.IdMo);
				if(rez > 0)
				{
					TorlafenMessageBox.Show(LC.Localizer["Tacho.ImportFileOK"], LC.Localizer["Messages.Info"], MessageBoxButtons.OK, MessageBoxIconA.Success);
				}
				
				if(rez < 0)
				{
					TorlafenMessageBox.Show(LC.Localizer["Tacho.ImportFileError"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				}
			}
		}

		/// <summary>
		/// Uses the same glyph cycle and add-rows toggle as Grid_ColumnHeaderMouseClick, but on
		/// GridMain and with RowComparerTachoVehMainTable.
		/// </summary>
		private void GridMain_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			DataGridViewColumn col = GridMain.Columns[e.ColumnIndex];
			if(col.SortMode != DataGridViewColumnSortMode.Programmatic)
				return;

			GridMain.AllowUserToAddRows = true;

			SortOrder order = col.HeaderCell.SortGlyphDirection;

			switch(order)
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

			foreach(DataGridViewColumn column in GridMain.Columns)
			{
				if(!column.Name.Equals(col.Name))
					column.HeaderCell.SortGlyphDirection = SortOrder.None;
			}

			GridMain.Sort(new RowComparerTachoVehMainTable(col.HeaderCell.SortGlyphDirection, col));

			GridMain.AllowUserToAddRows = false;     
		}

		/// <summary>
		/// Removes the first selected vehicle from tacho handling once no stored files are linked
		/// to it.
		/// </summary>
		private void MIDelVehicle_Click(object sender, EventArgs e)
		{
			if(GridMain.SelectedRows.Count <= 0)
			{
				TorlafenMessageBox.Show(LC.Localizer["Tacho.RowSelect"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);

				return;
			}

			TachoVehicleItemRow item = GridMain.SelectedRows[0].Tag as TachoVehicleItemRow;
			if(item != null)
			{
				// Counts files from 1 Jan 2010 up to now. The vehicle is removed only when that
				// count is not positive.
				int rez = FilesCount((int)item.IdMo, new DateTime(2010, 1, 1), DateTime.Now);
				if(rez > 0)
				{
					TorlafenMessageBox.Show("Nie można usunąć pojazdu ponieważ są z nim powiązane ściągnięte pliki.", "Informacja", MessageBoxButtons.OK, MessageBoxIconA.Warning);
					return;
				}
				
				int rez2 = DelCarFromTacho((int)item.IdMo);
				// A negative procedure result keeps the row, and the same message is shown as for
				// existing files.
				if(rez2 < 0)
				{
					TorlafenMessageBox.Show("Nie można usunąć pojazdu ponieważ są z nim powiązane ściągnięte pliki.", "Informacja", MessageBoxButtons.OK, MessageBoxIconA.Warning);
					return;
				}
				// The row leaves the grid only after the procedure returned zero or more.
				GridMain.Rows.Remove(GridMain.SelectedRows[0]);
			}
		}

		/// <summary>
		/// Runs delTachoVehicle and returns its return value, or -1 after any exception. The
		/// ReturnValue parameter is added first so that Parameters[0] reads it.
		/// </summary>
		private int DelCarFromTacho(int idMO)
		{
			int rezult = -1;

			SqlConnection sqlConn = null;
			try
			{
				sqlConn = AGS.SqlConn;
				SqlCommand command = sqlConn.CreateCommand();
				command.CommandType = CommandType.StoredProcedure;
				command.CommandText = "[dbo].[delTachoVehicle]";
				command.Parameters.Add("@id", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
				command.Parameters.Add("@idMO", SqlDbType.Int).Value = idMO;

				command.ExecuteNonQuery();

				rezult = (int)command.Parameters[0].Value;
			}
			catch(Exception ex)
			{
				Logs.Log(Logs.LogLevel.Error, ex);
				return -1;
			}
			finally
			{
				AGS.SqlConnMgr.Unlock(sqlConn);
			}

			return rezult;
		}

		/// <summary>
		/// Skipped when nobody has subscribed to the event.
		/// </summary>
		private void VisibilityChanged(bool isVisible)
		{
			if (this.OnVisibilityChangeComboCompany != null)
			{
				this.OnVisibilityChangeComboCompany(isVisible);
			}
		}

        /// <summary>
        /// Exports the checked file rows in bulk: it asks for a folder, collects the rows and hands
        /// them to a BackgroundWorker.
        /// </summary>
        private void ButtonSaveAllCheckedFiles_Click(object sender, EventArgs e)
        {
            if (SelectedFilesCount() == 0)
            {
                TorlafenMessageBox.Show("Zaznacz pliki do zapisu");
                return;
            }

            string path = this.SelectFolder();
            if (String.IsNullOrEmpty(path)) return;

            // Disabled while the worker runs and re-enabled in RunWorkerCompleted, so only one
            // bulk save runs at a time from this button.
            ButtonSaveAllCheckedFiles.Enabled = false;
            ButtonSaveAllCheckedFiles.Text = "Pobieranie";

            // The list is built on the UI thread before the worker starts, so DoWork reads no grid
            // cells.
            List <TachoVehicleFileRow> selected = SetPathsToSelectedFiles(path);

            // A new worker is created for each click. Its ProgressChanged and RunWorkerCompleted
            // handlers run on the UI thread, which lets them update the button.
            System.ComponentModel.BackgroundWorker bWorker = new System.ComponentModel.BackgroundWorker();
            bWorker.WorkerReportsProgress = true;
            bWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(BgWorker_DoWork);
            bWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(BgWorker_ProgressChanged);
            bWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(BgWorker_RunWorkerCompleted);
            // The selected list becomes the worker's argument, and DoWork casts it back from
            // e.Argument.
            bWorker.RunWorkerAsync(selected);
        }

        private string SelectFolder()
        {
            string path = "";

            // An empty return means the user cancelled or no folder was chosen. A warning has
            // already been shown.
            using (FolderBrowserDialog fd = new FolderBrowserDialog())
            {
                fd.Description = "Wybierz katalog";
                // Browsing starts from the computer root.
                fd.RootFolder = Environment.SpecialFolder.MyComputer;
                if (fd.ShowDialog() == DialogResult.OK && !String.IsNullOrEmpty(fd.SelectedPath))
                {
                    path = fd.SelectedPath;
                }
                else
                {
                    TorlafenMessageBox.Show("Nie wybrano katalogu", "Uwaga", MessageBoxButtons.OK, MessageBoxIconA.Warning);
                }
            }

            return path;
        }

        private void BgWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Runs on a thread-pool thread. Only the DoWork code gets the lowered priority, and it
            // touches no controls.
            System.Threading.Thread.CurrentThread.Priority = System.Threading.ThreadPriority.BelowNormal;

            System.ComponentModel.BackgroundWorker local = sender as System.ComponentModel.BackgroundWorker;
            var list = (List<TachoVehicleFileRow>)e.Argument;

            int count = 0;
            string path = "";
            foreach (var l in list)
            {
                // All items share the directory set in SetPathsToSelectedFiles, so the first one
                // gives the folder that is opened afterwards.
                if(String.IsNullOrEmpty(path))
                {
                    path = l.DirectoryPath;
                }

                // The target path comes from the row object itself, which carries the directory
                // stamped in SetPathsToSelectedFiles.
                this.SaveFileToHDD(l.GetPathAndFileName(), l.Id);
                count++;
                // Pauses 300 ms between files. Each file is fetched with its own query and
                // connection lock.
                System.Threading.Thread.Sleep(300);
                // The ProgressPercentage slot carries the running count and UserState carries the
                // total. The handler shows them as "Pobieranie 3/10".
                local.ReportProgress(count, list.Count);
            }
            e.Result = path;
        }

        /// <summary>
        /// ProgressPercentage holds a file count here, not a percentage, and UserState holds the
        /// total as a boxed int.
        /// </summary>
        private void BgWorker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            ButtonSaveAllCheckedFiles.Text = String.Format("Pobieranie {0}/{1}", e.ProgressPercentage, (int)e.UserState);            
        }

        /// <summary>
        /// Asks whether to open the folder, then restores the button's text and enables it again.
        /// </summary>
        private void BgWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // The path is the first item's directory, as DoWork recorded it.
            string path = (string)e.Result;

            DialogResult result = TorlafenMessageBox.Show("Zapis plików ukończony. Czy otworzyć katalog ?", "Informacja", MessageBoxButtons.YesNo, MessageBoxIconA.Information);
            if (result == DialogResult.Yes)
            {
                // Opens the folder through the shell.
                System.Diagnostics.Process.Start(path);
            }

            ButtonSaveAllCheckedFiles.Text = "Zapisz zaznaczone";
            ButtonSaveAllCheckedFiles.Enabled = true;
        }

        /// <summary>
        /// Collects the checked rows that carry a file Tag and stores directory on each one, so the
        /// worker can build every target path from the item alone.
        /// </summary>
        private List<TachoVehicleFileRow> SetPathsToSelectedFiles(string directory)
        {
            var list = new List<TachoVehicleFileRow>();
            foreach (DataGridViewRow row in FileGrid.Rows)
            {
                // The cast needs a bool in every checkbox cell. FillFileRow sets false for each
                // row, and CheckBoxAll writes bools.
                if ((bool)row.Cells["ColumnCheckFile"].Value)
                {
                    var tag = row.Tag as TachoVehicleFileRow;
                    if (tag != null)
                    {
                        tag.DirectoryPath = directory;
                        list.Add(tag);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Counts with the same test as SetPathsToSelectedFiles, so the zero check in
        /// ButtonSaveAllCheckedFiles_Click agrees with the list the worker receives.
        /// </summary>
        private int SelectedFilesCount()
        {
            int count = 0;
            foreach (DataGridViewRow row in FileGrid.Rows)
            {
                if ((bool)row.Cells["ColumnCheckFile"].Value)
                {
                    var tag = row.Tag as TachoVehicleFileRow;
                    if (tag != null)
                    {
                        count++;
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// Writing Value directly needs no CommitEdit, unlike a checkbox click inside the grid.
        /// </summary>
        private void CheckBoxAll_CheckedChanged(object sender, EventArgs e)
        {
            // Writes every row's checkbox. Each write raises CellValueChanged, which updates the
            // button's enabled state.
            var check = CheckBoxAll.Checked;
            foreach (var row in FileGrid.Rows)
            {
                ((DataGridViewRow)row).Cells["ColumnCheckFile"].Value = check;
            }
        }
	}
}
