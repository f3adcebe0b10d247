/*
 * Shows eco-driving report rows (EcoPoItemRow) in a 16-column styled grid, giving each row type
 * its own fill method, and draws the group titles of the first Header1 row in Grid_Paint.
 * InitContent must run before SetContent: it hooks the progress-bar colouring, makes every column
 * sort programmatically, sets up the report menu item and adds the columns of the hidden export
 * grid GridCSV. SetContent expects ReportData to be assigned already. It takes the parameters,
 * refills the grid from ReportData.MainList and then rebuilds GridCSV from the grid. A column sort
 * reorders Grid, GridCSV and MainList in the same way and rebuilds the print table. A double-click
 * or the context menu opens a per-day report for the selected Data row through the parent report
 * form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using Torlafen.CommonComp;
namespace Torlafen.Reports;

/// <summary>
/// Report content that shows one styled grid row per EcoPoItemRow, with header rows drawn as
/// ordinary rows because ColumnHeadersVisible is false. It also keeps a hidden copy, GridCSV, that
/// export reads from.
/// </summary>
public class EcoPoTable : ReportContent, ILocalizable, IFormInitialize
{
	/// <summary>
	/// Owns the context menu, which Dispose releases through this container.
	/// </summary>
	private System.ComponentModel.IContainer components;

	/// <summary>
	/// Set by SetContent. Grid_Paint reads its SpeedLimit for the last group title.
	/// </summary>
	private EcoPoParamsObj mParams;

	/// <summary>
	/// Header control holding the report dates and unit name. Both constructors assign it to
	/// base.Header right after InitializeComponent creates it.
	/// </summary>
	private RepHeader EcoPoHead;

	/// <summary>
	/// Visible report grid. Column headers are hidden, so header and Header2 rows act as its
	/// headings. Its cell indexes 0 to 15 are fixed by the column order in InitializeComponent.
	/// </summary>
	private DataGridViewX Grid;

	/// <summary>
	/// Hidden export grid. InitContent gives it the visible grid's column names and makes it the
	/// GridTable. RefreshGridCsv fills it and the header-click sort reorders it.
	/// </summary>
	private DevComponents.DotNetBar.Controls.DataGridViewX GridCSV;

	private ContextMenuStrip contextMenuStrip1;

	/// <summary>
	/// Report item shown in bold as the default. SetItemMenu turns it into the RSLOT_PO entry, and
	/// a double-click on a cell runs its handler directly.
	/// </summary>
	private ToolStripMenuItem MIRep1;

	private ToolStripMenuItem MIRep2;

	private ToolStripMenuItem MIRep3;

	private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;

	private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;

	private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;

	private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;

	private DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;

	private DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;

	private DataGridViewTextBoxColumn dataGridViewTextBoxColumn7;

	private DataGridViewTextBoxColumn dataGridViewTextBoxColumn8;

	private DataGridViewTextBoxColumn dataGridViewTextBoxColumn9;

	private DataGridViewTextBoxColumn dataGridViewTextBoxColumn10;

	private DataGridViewTextBoxColumn dataGridViewTextBoxColumn11;

	/// <summary>
	/// Column 0, frozen: the row name (vehicle, day, "Razem" or a header label).
	/// </summary>
	private DataGridViewTextBoxColumn ColumnCars;

	/// <summary>
	/// Column 1: minimum rating, shown in the green rating style.
	/// </summary>
	private DataGridViewTextBoxColumn ColMinRating;

	/// <summary>
	/// Column 2: progress-bar cell for the rating. InitContent finds it by this Name to hook the
	/// bar colouring.
	/// </summary>
	private DataGridViewProgressBarXColumn ColProgressRating;

	/// <summary>
	/// Columns 3 to 7 form the statistics block: route length, route count, average speed, average
	/// route length and maximum speed.
	/// </summary>
	private DataGridViewTextBoxColumn ColRoutesLen;

	private DataGridViewTextBoxColumn ColRoutesCount;

	private DataGridViewTextBoxColumn ColAvgSpeed;

	private DataGridViewTextBoxColumn ColAvgRouteLen;

	private DataGridViewTextBoxColumn ColMaxSpeed;

	/// <summary>
	/// Columns 8 to 15 are four rating/value pairs: energy, acceleration, braking and speed excess.
	/// The border rule and Grid_Paint titles rely on this pairing.
	/// </summary>
	private DataGridViewTextBoxColumn ColEnergySumRating;

	private DataGridViewTextBoxColumn ColEnergySum1km;

	private DataGridViewTextBoxColumn ColAvgAccelRating;

	private DataGridViewTextBoxColumn ColAvgAccel;

	private DataGridViewTextBoxColumn ColAvgDecelRating;

	private DataGridViewTextBoxColumn ColAvgDecel;

	private DataGridViewTextBoxColumn ColSpeedRating;

	private DataGridViewTextBoxColumn ColSpeedExceedingLen;

	/// <summary>
	/// Must be assigned before SetContent, which reads its MainList. A header-click sort also sorts
	/// that list and calls its RecalcPrintTable.
	/// </summary>
	private EcoPoDataSet mReportData;

	/// <summary>
	/// Assigning it redraws nothing. The grid changes only when SetContent runs.
	/// </summary>
	public EcoPoDataSet ReportData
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
	/// SetContent replaces this with the parameters it is given.
	/// </summary>
	public EcoPoParamsObj Params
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

	/// <summary>
	/// Localize must follow InitializeComponent, because it writes into EcoPoHead, which does not
	/// exist before that.
	/// </summary>
	public EcoPoTable()
	{
		InitializeComponent();
		base.Header = EcoPoHead;
		Localize();
	}

	/// <summary>
	/// With a parent report form the header is kept but hidden and its label turned off, unlike the
	/// parameterless constructor.
	/// </summary>
	public EcoPoTable(FBaseDockReport parent)
		: base(parent, ContentType.Table)
	{
		InitializeComponent();
		base.Header = EcoPoHead;
		EcoPoHead.ShowLabelName(show: false);
		EcoPoHead.HideHeader();
		Localize();
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// GridCSV is created after layout resumes and is never added to Controls, so it exists only as
	/// the export copy. Its columns are added later, in InitContent.
	/// </summary>
	private void InitializeComponent()
	{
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
		DataGridViewCellStyle dataGridViewCellStyle16 = new DataGridViewCellStyle();
		DataGridViewCellStyle dataGridViewCellStyle17 = new DataGridViewCellStyle();
		DataGridViewCellStyle dataGridViewCellStyle18 = new DataGridViewCellStyle();
		DataGridViewCellStyle dataGridViewCellStyle19 = new DataGridViewCellStyle();
		DataGridViewCellStyle dataGridViewCellStyle20 = new DataGridViewCellStyle();
		DataGridViewCellStyle dataGridViewCellStyle21 = new DataGridViewCellStyle();
		DataGridViewCellStyle dataGridViewCellStyle22 = new DataGridViewCellStyle();
		DataGridViewCellStyle dataGridViewCellStyle23 = new DataGridViewCellStyle();
		DataGridViewCellStyle dataGridViewCellStyle24 = new DataGridViewCellStyle();
		DataGridViewCellStyle dataGridViewCellStyle25 = new DataGridViewCellStyle();
		DataGridViewCellStyle dataGridViewCellStyle26 = new DataGridViewCellStyle();
		this.components = new global::System.ComponentModel.Container();
		this.contextMenuStrip1 = new global::System.Windows.Forms.ContextMenuStrip(this.components);
		this.MIRep1 = new global::System.Windows.Forms.ToolStripMenuItem();
		this.MIRep2 = new global::System.Windows.Forms.ToolStripMenuItem();
		this.MIRep3 = new global::System.Windows.Forms.ToolStripMenuItem();
		this.Grid = new global::DevComponents.DotNetBar.Controls.DataGridViewX();
		this.EcoPoHead = new global::Torlafen.Reports.RepHeader();
		this.dataGridViewTextBoxColumn1 = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
		this.dataGridViewTextBoxColumn2 = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
		this.dataGridViewTextBoxColumn3 = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
		this.dataGridViewTextBoxColumn4 = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
		this.dataGridViewTextBoxColumn5 = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
		this.dataGridViewTextBoxColumn6 = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
		this.dataGridViewTextBoxColumn7 = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
		this.dataGridViewTextBoxColumn8 = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
		this.dataGridViewTextBoxColumn9 = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
		this.dataGridViewTextBoxColumn10 = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
		this.dataGridViewTextBoxColumn11 = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
		this.ColumnCars = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
		this.ColMinRating = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
		this.ColProgressRating = new global::DevComponents.DotNetBar.Controls.DataGridViewProgressBarXColumn();
		this.ColRoutesLen = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
		this.ColRoutesCount = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
		this.ColAvgSpeed = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
		this.ColAvgRouteLen = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
		this.ColMaxSpeed = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
		this.ColEnergySumRating = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
		this.ColEnergySum1km = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
		this.ColAvgAccelRating = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
		this.ColAvgAccel = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
		this.ColAvgDecelRating = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
		this.ColAvgDecel = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
		this.ColSpeedRating = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
		this.ColSpeedExceedingLen = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
		this.contextMenuStrip1.SuspendLayout();
		((global::System.ComponentModel.ISupportInitialize)this.Grid).BeginInit();
		base.SuspendLayout();
		this.contextMenuStrip1.Items.AddRange(new global::System.Windows.Forms.ToolStripItem[3] { this.MIRep1, this.MIRep2, this.MIRep3 });
		this.contextMenuStrip1.Name = "contextMenuStrip1";
		this.contextMenuStrip1.Size = new global::System.Drawing.Size(101, 70);
		this.contextMenuStrip1.Opening += new global::System.ComponentModel.CancelEventHandler(contextMenuStrip1_Opening);
		this.MIRep1.Name = "MIRep1";
		this.MIRep1.Size = new global::System.Drawing.Size(100, 22);
		this.MIRep1.Text = "Rep1";
		this.MIRep2.Name = "MIRep2";
		this.MIRep2.Size = new global::System.Drawing.Size(100, 22);
		this.MIRep2.Text = "Rep2";
		this.MIRep2.Visible = false;
		this.MIRep3.Name = "MIRep3";
		this.MIRep3.Size = new global::System.Drawing.Size(100, 22);
		this.MIRep3.Text = "Rep3";
		this.MIRep3.Visible = false;
		this.Grid.AllowUserToAddRows = false;
		this.Grid.AllowUserToDeleteRows = false;
		this.Grid.AllowUserToResizeColumns = false;
		this.Grid.AllowUserToResizeRows = false;
		this.Grid.BackgroundColor = global::System.Drawing.Color.White;
		dataGridViewCellStyle1.Alignment = global::System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
		dataGridViewCellStyle1.BackColor = global::System.Drawing.SystemColors.Control;
		dataGridViewCellStyle1.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 238);
		dataGridViewCellStyle1.ForeColor = global::System.Drawing.SystemColors.WindowText;
		dataGridViewCellStyle1.SelectionBackColor = global::System.Drawing.Color.Green;
		dataGridViewCellStyle1.SelectionForeColor = global::System.Drawing.Color.Black;
		dataGridViewCellStyle1.WrapMode = global::System.Windows.Forms.DataGridViewTriState.True;
		this.Grid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
		this.Grid.ColumnHeadersHeight = 45;
		this.Grid.ColumnHeadersHeightSizeMode = global::System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
		this.Grid.ColumnHeadersVisible = false;
		this.Grid.Columns.AddRange(new global::System.Windows.Forms.DataGridViewColumn[16]
		{
			this.ColumnCars,
			this.ColMinRating,
			this.ColProgressRating,
			this.ColRoutesLen,
			this.ColRoutesCount,
			this.ColAvgSpeed,
			this.ColAvgRouteLen,
			this.ColMaxSpeed,
			this.ColEnergySumRating,
			this.ColEnergySum1km,
			this.ColAvgAccelRating,
			this.ColAvgAccel,
			this.ColAvgDecelRating,
			this.ColAvgDecel,
			this.ColSpeedRating,
			this.ColSpeedExceedingLen
		});
		this.Grid.ContextMenuStrip = this.contextMenuStrip1;
		dataGridViewCellStyle2.Alignment = global::System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
		dataGridViewCellStyle2.BackColor = global::System.Drawing.SystemColors.Window;
		dataGridViewCellStyle2.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 6.75f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 238);
		dataGridViewCellStyle2.ForeColor = global::System.Drawing.SystemColors.ControlText;
		dataGridViewCellStyle2.SelectionBackColor = global::System.Drawing.Color.Green;
		dataGridViewCellStyle2.SelectionForeColor = global::System.Drawing.SystemColors.ControlText;
		dataGridViewCellStyle2.WrapMode = global::System.Windows.Forms.DataGridViewTriState.False;
		this.Grid.DefaultCellStyle = dataGridViewCellStyle2;
		this.Grid.Dock = global::System.Windows.Forms.DockStyle.Fill;
		this.Grid.GridColor = global::System.Drawing.Color.FromArgb(198, 218, 234);
		this.Grid.HighlightSelectedColumnHeaders = false;
		this.Grid.Location = new global::System.Drawing.Point(0, 26);
		this.Grid.MultiSelect = false;
		this.Grid.Name = "Grid";
		dataGridViewCellStyle3.Alignment = global::System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
		dataGridViewCellStyle3.BackColor = global::System.Drawing.SystemColors.Control;
		dataGridViewCellStyle3.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 238);
		dataGridViewCellStyle3.ForeColor = global::System.Drawing.SystemColors.WindowText;
		dataGridViewCellStyle3.SelectionBackColor = global::System.Drawing.Color.Green;
		dataGridViewCellStyle3.SelectionForeColor = global::System.Drawing.SystemColors.HighlightText;
		dataGridViewCellStyle3.WrapMode = global::System.Windows.Forms.DataGridViewTriState.True;
		this.Grid.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
		this.Grid.RowHeadersVisible = false;
		dataGridViewCellStyle4.SelectionBackColor = global::System.Drawing.Color.Green;
		this.Grid.RowsDefaultCellStyle = dataGridViewCellStyle4;
		this.Grid.RowTemplate.Height = 36;
		this.Grid.SelectionMode = global::System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
		this.Grid.ShowCellToolTips = false;
		this.Grid.ShowEditingIcon = false;
		this.Grid.ShowRowErrors = false;
		this.Grid.Size = new global::System.Drawing.Size(1559, 291);
		this.Grid.TabIndex = 6;
		this.Grid.Scroll += new global::System.Windows.Forms.ScrollEventHandler(Grid_Scroll);
		this.Grid.CellMouseClick += new global::System.Windows.Forms.DataGridViewCellMouseEventHandler(Grid_CellMouseClick);
		this.Grid.CellDoubleClick += new global::System.Windows.Forms.DataGridViewCellEventHandler(Grid_CellDoubleClick);
		this.Grid.ColumnHeaderMouseClick += new global::System.Windows.Forms.DataGridViewCellMouseEventHandler(Grid_ColumnHeaderMouseClick);
		this.Grid.RowPostPaint += new global::System.Windows.Forms.DataGridViewRowPostPaintEventHandler(Grid_RowPostPaint);
		this.Grid.MouseUp += new global::System.Windows.Forms.MouseEventHandler(Grid_MouseUp);
		this.Grid.CellPainting += new global::System.Windows.Forms.DataGridViewCellPaintingEventHandler(Grid_CellPainting);
		this.Grid.Paint += new global::System.Windows.Forms.PaintEventHandler(Grid_Paint);
		this.EcoPoHead.AutoSizeMode = global::System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		this.EcoPoHead.BackColor = global::System.Drawing.Color.White;
		this.EcoPoHead.Dock = global::System.Windows.Forms.DockStyle.Top;
		this.EcoPoHead.Location = new global::System.Drawing.Point(0, 0);
		this.EcoPoHead.MainDescName = "Jednostka";
		this.EcoPoHead.MinimumSize = new global::System.Drawing.Size(596, 25);
		this.EcoPoHead.Name = "EcoPoHead";
		this.EcoPoHead.Size = new global::System.Drawing.Size(1559, 26);
		this.EcoPoHead.TabIndex = 5;
		dataGridViewCellStyle5.Alignment = global::System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
		this.dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle5;
		this.dataGridViewTextBoxColumn1.Frozen = true;
		this.dataGridViewTextBoxColumn1.HeaderText = "Pojazd";
		this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
		this.dataGridViewTextBoxColumn1.ReadOnly = true;
		this.dataGridViewTextBoxColumn1.SortMode = global::System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
		this.dataGridViewTextBoxColumn1.Width = 80;
		dataGridViewCellStyle6.Alignment = global::System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
		this.dataGridViewTextBoxColumn2.DefaultCellStyle = dataGridViewCellStyle6;
		this.dataGridViewTextBoxColumn2.HeaderText = "Odległość między tankowaniami LPG [km]";
		this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
		this.dataGridViewTextBoxColumn2.ReadOnly = true;
		this.dataGridViewTextBoxColumn2.SortMode = global::System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
		this.dataGridViewTextBoxColumn2.Width = 80;
		dataGridViewCellStyle7.Alignment = global::System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
		this.dataGridViewTextBoxColumn3.DefaultCellStyle = dataGridViewCellStyle7;
		this.dataGridViewTextBoxColumn3.HeaderText = "Tankowania LPG karty flotowe [l]";
		this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
		this.dataGridViewTextBoxColumn3.ReadOnly = true;
		this.dataGridViewTextBoxColumn3.Width = 80;
		dataGridViewCellStyle8.Alignment = global::System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
		this.dataGridViewTextBoxColumn4.DefaultCellStyle = dataGridViewCellStyle8;
		this.dataGridViewTextBoxColumn4.HeaderText = "Średnie zużycie LPG karty flotowe [l/100km]";
		this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
		this.dataGridViewTextBoxColumn4.ReadOnly = true;
		this.dataGridViewTextBoxColumn4.Width = 80;
		dataGridViewCellStyle9.Alignment = global::System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
		this.dataGridViewTextBoxColumn5.DefaultCellStyle = dataGridViewCellStyle9;
		this.dataGridViewTextBoxColumn5.HeaderText = "Zużyte paliwo PB z wtryskiwaczy [l]";
		this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
		this.dataGridViewTextBoxColumn5.ReadOnly = true;
		this.dataGridViewTextBoxColumn5.Width = 80;
		dataGridViewCellStyle10.Alignment = global::System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
		this.dataGridViewTextBoxColumn6.DefaultCellStyle = dataGridViewCellStyle10;
		this.dataGridViewTextBoxColumn6.HeaderText = "Średnie zużycie benzyny PB [l/100km]";
		this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
		this.dataGridViewTextBoxColumn6.ReadOnly = true;
		this.dataGridViewTextBoxColumn6.Width = 80;
		dataGridViewCellStyle11.Alignment = global::System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
		this.dataGridViewTextBoxColumn7.DefaultCellStyle = dataGridViewCellStyle11;
		this.dataGridViewTextBoxColumn7.HeaderText = "Tankowania karty flotowe PB [l]";
		this.dataGridViewTextBoxColumn7.Name = "dataGridViewTextBoxColumn7";
		this.dataGridViewTextBoxColumn7.ReadOnly = true;
		this.dataGridViewTextBoxColumn7.Width = 80;
		dataGridViewCellStyle12.Alignment = global::System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
		this.dataGridViewTextBoxColumn8.DefaultCellStyle = dataGridViewCellStyle12;
		this.dataGridViewTextBoxColumn8.HeaderText = "Średnie zużycie gazo-benzyny [l/100km]";
		this.dataGridViewTextBoxColumn8.Name = "dataGridViewTextBoxColumn8";
		this.dataGridViewTextBoxColumn8.ReadOnly = true;
		this.dataGridViewTextBoxColumn8.Width = 80;
		dataGridViewCellStyle13.Alignment = global::System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
		this.dataGridViewTextBoxColumn9.DefaultCellStyle = dataGridViewCellStyle13;
		this.dataGridViewTextBoxColumn9.HeaderText = "Koszty zakupu PB [zł]";
		this.dataGridViewTextBoxColumn9.Name = "dataGridViewTextBoxColumn9";
		this.dataGridViewTextBoxColumn9.ReadOnly = true;
		this.dataGridViewTextBoxColumn9.Width = 80;
		dataGridViewCellStyle14.Alignment = global::System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
		this.dataGridViewTextBoxColumn10.DefaultCellStyle = dataGridViewCellStyle14;
		this.dataGridViewTextBoxColumn10.HeaderText = "Koszty zakupu LPG [zł]";
		this.dataGridViewTextBoxColumn10.Name = "dataGridViewTextBoxColumn10";
		this.dataGridViewTextBoxColumn10.ReadOnly = true;
		dataGridViewCellStyle15.Alignment = global::System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
		this.dataGridViewTextBoxColumn11.DefaultCellStyle = dataGridViewCellStyle15;
		this.dataGridViewTextBoxColumn11.HeaderText = "Koszt przejechania 1km [zł/km]";
		this.dataGridViewTextBoxColumn11.Name = "dataGridViewTextBoxColumn11";
		this.dataGridViewTextBoxColumn11.ReadOnly = true;
		dataGridViewCellStyle16.Alignment = global::System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
		this.ColumnCars.DefaultCellStyle = dataGridViewCellStyle16;
		this.ColumnCars.Frozen = true;
		this.ColumnCars.HeaderText = "Pojazdy";
		this.ColumnCars.Name = "ColumnCars";
		this.ColumnCars.ReadOnly = true;
		this.ColumnCars.SortMode = global::System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
		this.ColumnCars.Width = 150;
		dataGridViewCellStyle17.Alignment = global::System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
		this.ColMinRating.DefaultCellStyle = dataGridViewCellStyle17;
		this.ColMinRating.HeaderText = "Minimalna ocena";
		this.ColMinRating.Name = "ColMinRating";
		this.ColMinRating.ReadOnly = true;
		this.ColMinRating.SortMode = global::System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
		this.ColMinRating.Width = 80;
		dataGridViewCellStyle18.Alignment = global::System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
		this.ColProgressRating.DefaultCellStyle = dataGridViewCellStyle18;
		this.ColProgressRating.HeaderText = "OCENA [pkt]";
		this.ColProgressRating.Name = "ColProgressRating";
		this.ColProgressRating.ReadOnly = true;
		this.ColProgressRating.Resizable = global::System.Windows.Forms.DataGridViewTriState.True;
		this.ColProgressRating.SortMode = global::System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
		this.ColProgressRating.Text = null;
		this.ColProgressRating.Width = 150;
		dataGridViewCellStyle19.Alignment = global::System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
		this.ColRoutesLen.DefaultCellStyle = dataGridViewCellStyle19;
		this.ColRoutesLen.HeaderText = "Długość tras [km]";
		this.ColRoutesLen.Name = "ColRoutesLen";
		this.ColRoutesLen.ReadOnly = true;
		this.ColRoutesLen.Width = 70;
		dataGridViewCellStyle20.Alignment = global::System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
		this.ColRoutesCount.DefaultCellStyle = dataGridViewCellStyle20;
		this.ColRoutesCount.HeaderText = "Ilość tras";
		this.ColRoutesCount.Name = "ColRoutesCount";
		this.ColRoutesCount.ReadOnly = true;
		this.ColRoutesCount.Width = 70;
		dataGridViewCellStyle21.Alignment = global::System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
		this.ColAvgSpeed.DefaultCellStyle = dataGridViewCellStyle21;
		this.ColAvgSpeed.HeaderText = "Średnia prędkość";
		this.ColAvgSpeed.Name = "ColAvgSpeed";
		this.ColAvgSpeed.ReadOnly = true;
		this.ColAvgSpeed.Width = 70;
		dataGridViewCellStyle22.Alignment = global::System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
		this.ColAvgRouteLen.DefaultCellStyle = dataGridViewCellStyle22;
		this.ColAvgRouteLen.HeaderText = "Średnia długość trasy";
		this.ColAvgRouteLen.Name = "ColAvgRouteLen";
		this.ColAvgRouteLen.ReadOnly = true;
		dataGridViewCellStyle23.Alignment = global::System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
		this.ColMaxSpeed.DefaultCellStyle = dataGridViewCellStyle23;
		this.ColMaxSpeed.HeaderText = "Maksymalna prędkość";
		this.ColMaxSpeed.Name = "ColMaxSpeed";
		this.ColMaxSpeed.ReadOnly = true;
		dataGridViewCellStyle24.Alignment = global::System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
		this.ColEnergySumRating.DefaultCellStyle = dataGridViewCellStyle24;
		this.ColEnergySumRating.HeaderText = "Z ocena";
		this.ColEnergySumRating.Name = "ColEnergySumRating";
		this.ColEnergySumRating.ReadOnly = true;
		this.ColEnergySumRating.Width = 70;
		dataGridViewCellStyle25.Alignment = global::System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
		this.ColEnergySum1km.DefaultCellStyle = dataGridViewCellStyle25;
		this.ColEnergySum1km.HeaderText = "Z ilość";
		this.ColEnergySum1km.Name = "ColEnergySum1km";
		this.ColEnergySum1km.ReadOnly = true;
		this.ColEnergySum1km.Width = 80;
		dataGridViewCellStyle26.Alignment = global::System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
		this.ColAvgAccelRating.DefaultCellStyle = dataGridViewCellStyle26;
		this.ColAvgAccelRating.HeaderText = "H ocena";
		this.ColAvgAccelRating.Name = "ColAvgAccelRating";
		this.ColAvgAccelRating.ReadOnly = true;
		this.ColAvgAccelRating.Width = 70;
		this.ColAvgAccel.HeaderText = "H ilość";
		this.ColAvgAccel.Name = "ColAvgAccel";
		this.ColAvgAccel.ReadOnly = true;
		this.ColAvgAccel.Width = 70;
		this.ColAvgDecelRating.HeaderText = "PP ocena";
		this.ColAvgDecelRating.Name = "ColAvgDecelRating";
		this.ColAvgDecelRating.ReadOnly = true;
		this.ColAvgDecelRating.Width = 70;
		this.ColAvgDecel.HeaderText = "PP ilość";
		this.ColAvgDecel.Name = "ColAvgDecel";
		this.ColAvgDecel.ReadOnly = true;
		this.ColAvgDecel.Width = 70;
		this.ColSpeedRating.HeaderText = "ocena przekroczeń prędkości";
		this.ColSpeedRating.Name = "ColSpeedRating";
		this.ColSpeedRating.ReadOnly = true;
		this.ColSpeedRating.Width = 70;
		this.ColSpeedExceedingLen.HeaderText = "ilość przekroczeń prędkości";
		this.ColSpeedExceedingLen.Name = "ColSpeedExceedingLen";
		this.ColSpeedExceedingLen.ReadOnly = true;
		this.ColSpeedExceedingLen.Width = 70;
		base.AutoScaleDimensions = new global::System.Drawing.SizeF(6f, 13f);
		base.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
		base.ClientSize = new global::System.Drawing.Size(1559, 317);
		base.Controls.Add(this.Grid);
		base.Controls.Add(this.EcoPoHead);
		base.DoubleBuffered = true;
		base.Name = "EcoPoTable";
		base.Text = "EcoPoTable";
		this.contextMenuStrip1.ResumeLayout(false);
		((global::System.ComponentModel.ISupportInitialize)this.Grid).EndInit();
		base.ResumeLayout(false);
		this.GridCSV = new global::DevComponents.DotNetBar.Controls.DataGridViewX();
	}

	/// <summary>
	/// Returns true on every path. Each step prepares state that SetContent and the event handlers
	/// rely on.
	/// </summary>
	public override bool InitContent()
	{
		base.Header = EcoPoHead;
		SetReportTitle();
		// Clears only the header's content. The grid keeps its rows until ShowResult clears them.
		ClearContent();
		// The column is looked up by its designer Name. Renaming ColProgressRating leaves the bar
		// colouring unhooked with no error.
		DataGridViewProgressBarXColumn progressColumn = Grid.Columns["ColProgressRating"] as DataGridViewProgressBarXColumn;
		if (progressColumn != null)
		{
			// The handler picks the bar colour from the rating before each progress cell is
			// painted.
			progressColumn.BeforeCellPaint += new EventHandler<BeforeCellPaintEventArgs>(ProgressCol_BeforeCellPaint);
		}
		// This replaces the Automatic sort mode that ColProgressRating has from the designer, so
		// every sort goes through Grid_ColumnHeaderMouseClick.
		SetProgrammaticSort();
		// Makes MIRep1 the bold default entry for the per-day RSLOT_PO report.
		SetItemMenu(MIRep1, "RSLOT_PO", isDefault: true);
		// The CSV columns copy only the names, in the same order. RefreshGridCsv copies cells by
		// position, so both grids must keep matching column order.
		foreach (DataGridViewColumn item in Grid.Columns)
		{
			// The header text is null, so the export columns carry only the internal column names.
			GridCSV.Columns.Add(item.Name, null);
		}
		DataGridViewXExtensions.InitiateExtension(GridCSV);
		// Export reads GridTable, so it sees GridCSV and its row order rather than the visible
		// grid.
		GridTable = GridCSV;
		return true;
	}

	/// <summary>
	/// If the report symbol is not found, the item is left as designed: its placeholder text stays
	/// and it has no Click handler. Each successful call subscribes MenuItem_Click again.
	/// </summary>
	private void SetItemMenu(ToolStripItem item, string report, bool isDefault, string itemText, object special)
	{
		// Looks up the report form by its unique symbol. A null result leaves the item unchanged.
		FormInfo formByName = AGS.GetFormByName(report);
		if (formByName != null)
		{
			// The menu text and icon come from the target form's FormInfo.
			item.Text = formByName.MenuItemName;
			item.Image = formByName.Image;
			item.Tag = formByName;
			item.Click += new EventHandler(MenuItem_Click);
			// itemText must not be null. The short overload passes an empty string.
			if (itemText.Length > 0)
			{
				item.Text += itemText;
			}
			// This replaces the FormInfo stored just above. MenuItem_Click casts Tag to ExtraTag,
			// so the final Tag must stay an ExtraTag.
			ExtraTag extraTag = new ExtraTag(formByName, special);
			item.Tag = extraTag;
			if (isDefault)
			{
				// Charset 238 is the GDI Central European set, matching the fonts used in the
				// designer.
				item.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 238);
			}
			else
			{
				item.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 238);
			}
		}
	}

	/// <summary>
	/// Adds no text suffix and no special parameters.
	/// </summary>
	private void SetItemMenu(ToolStripItem item, string report, bool isDefault)
	{
		SetItemMenu(item, report, isDefault, "", null);
	}

	/// <summary>
	/// Flow: take the selected row index, read the ExtraTag from the item, build the report
	/// parameters for that row, check the user's access, then ask the parent form to open the
	/// target form.
	/// </summary>
	private void MenuItem_Click(object sender, EventArgs e)
	{
		// -1 means no row is selected. GetParameters then falls back to the base report
		// parameters.
		int num = -1;
		if (Grid.SelectedRows.Count > 0)
		{
			// This is the row's current position in Grid. GetParameters reads Grid.Rows at the
			// same position, so it still finds the right row after a sort.
			num = Grid.SelectedRows[0].Index;
		}
		// Grid_CellDoubleClick passes MIRep1 as the sender, so double-clicks take this path as
		// well.
		if (!(sender is ToolStripItem toolStripItem))
		{
			return;
		}
		// Tag stays null when SetItemMenu found no form for the symbol. In that case the click
		// does nothing.
		if (toolStripItem.Tag == null)
		{
			return;
		}
		ExtraTag extraTag = (ExtraTag)toolStripItem.Tag;
		FormInfo formInfo = extraTag.FormInfo;
		if (formInfo != null)
		{
			// The row index is boxed here, and GetParameters unboxes it as int.
			object parameters = GetParameters(formInfo.UniqName, num, extraTag.SpecialParams);
			// A null result means the selected row cannot open this report, such as a non-Data
			// row, and nothing happens. The access check runs only after that.
			if (parameters != null)
			{
				// Even with valid parameters, a user without rights to the target form only gets
				// an error box.
				if (!AGS.Glob.User.HasAccessToForm(formInfo))
				{
					TorlafenMessageBox.Show(LC.Localizer["Common.NoPrivilages"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				}
				else
				{
					// The open request carries this form's id as the source and the target form's
					// id, so the parent opens the target with the built parameters.
					base.ParentReportForm.FormMessage.Invoke(base.ParentReportForm, new FormMessageArgs(0, EFormMessageType.OpenForm, ((IFormPlugin)base.ParentForm).Info.IdForm, formInfo.IdForm, parameters));
				}
			}
		}
	}

	/// <summary>
	/// With Programmatic mode, clicking a column does not sort by itself.
	/// Grid_ColumnHeaderMouseClick does the sorting for the grids and the source list together.
	/// </summary>
	public void SetProgrammaticSort()
	{
		foreach (DataGridViewColumn item in Grid.Columns)
		{
			item.SortMode = DataGridViewColumnSortMode.Programmatic;
		}
	}

	/// <summary>
	/// When no localizer exists, the designer text "Jednostka" stays as the header label.
	/// </summary>
	public override void Localize()
	{
		if (LC.Localizer != null)
		{
			EcoPoHead.MainDescName = LC.Localizer["StdReports.OrgUnitShort"];
		}
	}

	public override void ClearContent()
	{
		EcoPoHead.ClearContent();
	}

	/// <summary>
	/// Order: parameters, header dates, grid rows, export copy, then title.
	/// </summary>
	public override void SetContent(IReportParameters param)
	{
		// The cast throws for any other parameter type. mReportData must already be assigned,
		// because ShowResult reads it next.
		mParams = (EcoPoParamsObj)param;
		// ToLocalTime treats a value of Unspecified kind as UTC, so stored UTC dates are shown in
		// local time.
		EcoPoHead.DateFrom = mParams.DateStart.ToLocalTime();
		EcoPoHead.DateTo = mParams.DateStop.ToLocalTime();
		// The unit name is cleared, because this report covers a list of vehicles.
		EcoPoHead.MainName = "";
		ShowResult(mReportData.MainList, "");
		// This must follow ShowResult, because the CSV copy is built from the rows just filled in.
		RefreshGridCsv();
		SetReportTitle();
	}

	/// <summary>
	/// Every row type has its own fill method. Each method styles its cells and stores the item in
	/// the row's Tag.
	/// </summary>
	private void ShowResult(List<EcoPoItemRow> list, string filter)
	{
		Grid.PerformLayout();
		// Rows are added in list order. Header1 and Header2 rows set Frozen, and a frozen row also
		// freezes every row above it, so header items are expected at the top of the list.
		Grid.Rows.Clear();
		foreach (EcoPoItemRow item in list)
		{
			// A RowType not listed here adds no row. Its item then appears neither in the grid nor
			// in the CSV copy.
			switch (item.RowType)
			{
			case ERowType.Data:
				// FillDataRow sends Data rows with zero routes to FillDataRowEmpty.
				FillDataRow(item);
				break;
			case ERowType.Car:
				FillCarRow(item);
				break;
			case ERowType.Empty:
				FillEmptyRow(item);
				break;
			case ERowType.Summary:
				FillSumRow(item);
				break;
			case ERowType.Info:
				FillInfoRow(item);
				break;
			case ERowType.Header1:
				FillHeader1Row(item);
				break;
			case ERowType.Header2:
				FillHeader2Row(item);
				break;
			}
		}
		Grid.ResumeLayout();
		// Changing SelectionMode clears the selection, so switching away and back drops any
		// selection left from the previous fill.
		Grid.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
		Grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
	}

	private void RefreshGridCsv()
	{
		// This does nothing when the grid has no rows or InitContent has not yet added the CSV
		// columns. In that case the previous CSV rows stay.
		if (Grid == null || Grid.Rows.Count <= 0 || GridCSV == null || GridCSV.Columns.Count <= 0)
		{
			return;
		}
		// Old export rows are removed before the copy, so sorting state or rows from an earlier
		// fill do not linger.
		GridCSV.Rows.Clear();
		foreach (DataGridViewRow item in Grid.Rows)
		{
			// The cloned row becomes the first cell's value only briefly. The loop below
			// overwrites every cell with the grid's values.
			DataGridViewRow csvRow = GridCSV.Rows[GridCSV.Rows.Add(new object[1] { item.Clone() })];
			// Tag is shared, not copied, so CSV rows point at the same EcoPoItemRow objects as the
			// grid.
			csvRow.Tag = item.Tag;
			// Both grids have the same number of columns because InitContent copies them one to
			// one. That is why the index i is valid in the CSV row.
			for (int i = 0; i < item.Cells.Count; i++)
			{
				csvRow.Cells[i].Value = item.Cells[i].Value;
			}
		}
		// The first copied row is dropped, so the CSV copy holds every grid row except the first.
		GridCSV.Rows.RemoveAt(0);
	}

	/// <summary>
	/// Large bold green text for rating cells. Each call makes a new style and font, so rows never
	/// share a style object.
	/// </summary>
	private DataGridViewCellStyle GreenStyle(bool left)
	{
		DataGridViewCellStyle style = new DataGridViewCellStyle();
		style.Font = new Font(Grid.Font.FontFamily.Name, 12f, FontStyle.Bold);
		style.Alignment = left ? DataGridViewContentAlignment.MiddleLeft : DataGridViewContentAlignment.MiddleRight;
		style.Format = "F0";
		style.Padding = new Padding(1, 1, 1, 1);
		style.ForeColor = Color.FromArgb(0, 174, 79);
		return style;
	}

	/// <summary>
	/// Light grey, regular 8.25pt text for the value cell of each rating pair.
	/// </summary>
	private DataGridViewCellStyle GreeyStyle()
	{
		return GreeyStyle(bold: false);
	}

	/// <summary>
	/// The bold 9.75pt grey variant is used by sum rows, and the regular one by data and car rows.
	/// </summary>
	private DataGridViewCellStyle GreeyStyle(bool bold)
	{
		DataGridViewCellStyle style = new DataGridViewCellStyle();
		if (bold)
		{
			style.Font = new Font(Grid.Font.FontFamily.Name, 9.75f, FontStyle.Bold);
			style.ForeColor = Color.FromArgb(160, 160, 160);
		}
		else
		{
			style.Font = new Font(Grid.Font.FontFamily.Name, 8.25f);
			style.ForeColor = Color.Silver;
		}
		style.Alignment = DataGridViewContentAlignment.MiddleLeft;
		style.Format = "F0";
		style.Padding = new Padding(1, 1, 1, 1);
		return style;
	}

	/// <summary>
	/// The vertical padding of 7 on a 36-pixel row leaves 22 pixels of content height for the bar.
	/// The right padding of 18 is reused as the bar's left margin.
	/// </summary>
	private DataGridViewCellStyle ProgressStyle()
	{
		return new DataGridViewCellStyle
		{
			Alignment = DataGridViewContentAlignment.MiddleCenter,
			Font = new Font(Grid.Font.FontFamily.Name, 9f),
			ForeColor = Color.FromArgb(96, 96, 96),
			Format = "F2",
			Padding = new Padding(0, 7, 18, 7)
		};
	}

	/// <summary>
	/// Padding of 50 on every side leaves the header progress cells no room for a bar, so only
	/// their caption is meant to show.
	/// </summary>
	private DataGridViewCellStyle ProgressHeaderStyle()
	{
		return new DataGridViewCellStyle
		{
			Alignment = DataGridViewContentAlignment.MiddleLeft,
			Font = new Font(Grid.Font.FontFamily.Name, 9f, FontStyle.Bold),
			ForeColor = Color.Black,
			WrapMode = DataGridViewTriState.True,
			Format = "F0",
			Padding = new Padding(50, 50, 50, 50)
		};
	}

	/// <summary>
	/// Grey, bottom-aligned and wrapping text for the value-column labels under each rating header.
	/// </summary>
	private DataGridViewCellStyle LightHeaderStyle()
	{
		return new DataGridViewCellStyle
		{
			Alignment = DataGridViewContentAlignment.BottomLeft,
			Font = new Font(Grid.Font.FontFamily.Name, 9f),
			ForeColor = Color.DarkGray,
			WrapMode = DataGridViewTriState.True,
			Format = "F0",
			Padding = new Padding(1, 1, 1, 1)
		};
	}

	/// <summary>
	/// Row default for data and car rows. Cells that set their own Style override it.
	/// </summary>
	private DataGridViewCellStyle DefaultStyle()
	{
		return new DataGridViewCellStyle
		{
			Font = new Font(Grid.Font.FontFamily.Name, 9f),
			Alignment = DataGridViewContentAlignment.MiddleLeft,
			Format = "F0",
			Padding = new Padding(1, 1, 1, 1),
			ForeColor = Color.Black
		};
	}

	/// <summary>
	/// Black 12pt bold text for sum rows. The left flag picks the alignment: left for the row
	/// default, right for rating cells.
	/// </summary>
	private DataGridViewCellStyle DefaultSumStyle(bool left)
	{
		DataGridViewCellStyle style = new DataGridViewCellStyle();
		style.Font = new Font(Grid.Font.FontFamily.Name, 12f, FontStyle.Bold);
		style.Alignment = left ? DataGridViewContentAlignment.MiddleLeft : DataGridViewContentAlignment.MiddleRight;
		style.Format = "F0";
		style.Padding = new Padding(1, 1, 1, 1);
		style.ForeColor = Color.Black;
		return style;
	}

	/// <summary>
	/// Bold wrapping text on the sum-row table colour. Info rows and their rating labels use it.
	/// </summary>
	private DataGridViewCellStyle HeadStyle()
	{
		return HeadStyle(DataGridViewContentAlignment.MiddleLeft);
	}

	private DataGridViewCellStyle HeadStyle(DataGridViewContentAlignment aligment)
	{
		return new DataGridViewCellStyle
		{
			Font = new Font(Grid.Font.FontFamily.Name, 9f, FontStyle.Bold),
			Alignment = aligment,
			Format = "F0",
			Padding = new Padding(1, 1, 1, 1),
			ForeColor = Color.Black,
			BackColor = AGS.Const.SumRowReportTableColor,
			WrapMode = DataGridViewTriState.True
		};
	}

	/// <summary>
	/// Gives the same values as HeadStyle. Grid_Paint also takes its font and colour for the group
	/// titles.
	/// </summary>
	private DataGridViewCellStyle Header1Style(DataGridViewContentAlignment aligment)
	{
		return new DataGridViewCellStyle
		{
			Font = new Font(Grid.Font.FontFamily.Name, 9f, FontStyle.Bold),
			Alignment = aligment,
			Format = "F0",
			Padding = new Padding(1, 1, 1, 1),
			ForeColor = Color.Black,
			BackColor = AGS.Const.SumRowReportTableColor,
			WrapMode = DataGridViewTriState.True
		};
	}

	/// <summary>
	/// Header2 rows get a near-white background instead of the sum-row colour.
	/// </summary>
	private DataGridViewCellStyle Header2Style(DataGridViewContentAlignment aligment)
	{
		return new DataGridViewCellStyle
		{
			Font = new Font(Grid.Font.FontFamily.Name, 9f, FontStyle.Bold),
			Alignment = aligment,
			Format = "F0",
			Padding = new Padding(1, 1, 1, 1),
			ForeColor = Color.Black,
			BackColor = Color.FromArgb(251, 252, 253),
			WrapMode = DataGridViewTriState.True
		};
	}

	/// <summary>
	/// Cell indexes 0 to 15 follow the column order set in InitializeComponent. Inserting a column
	/// shifts every index used here and in the painting handlers.
	/// </summary>
	private void FillDataRow(EcoPoItemRow item)
	{
		// A row with no routes shows only its name. All metric cells stay empty and unstyled.
		if (item.RoutesCount == 0)
		{
			// A Data row with no routes still gets a row and a Tag, so it can still be selected
			// and opened.
			FillDataRowEmpty(item);
			return;
		}
		// Rows.Add returns the new row's index, which is used for the row and again for its Tag.
		int index = Grid.Rows.Add();
		DataGridViewRow row = Grid.Rows[index];
		row.DefaultCellStyle = DefaultStyle();
		row.Height = 36;
		// RowName gives the day as yyyy-MM-dd when Day is set, and the vehicle name otherwise.
		row.Cells[0].Value = item.RowName;
		row.Cells[1].Style = GreenStyle(left: true);
		// The minimum rating is written with a plain ToString, with no format.
		row.Cells[1].Value = item.MinRating.HasValue ? item.MinRating.Value.ToString() : "";
		row.Cells[2].Style = ProgressStyle();
		// Math.Round defaults to round-half-to-even, so 72.5 shows as "72" and 73.5 as "74". A
		// missing rating gives an empty caption.
		string text = item.Rating.HasValue ? Math.Round(item.Rating.Value, 0).ToString() : "";
		row.Cells[2].Value = text;
		DataGridViewProgressBarXCell progressCell = row.Cells[2] as DataGridViewProgressBarXCell;
		if (progressCell != null)
		{
			progressCell.ShowCaption = true;
			progressCell.Caption = text;
			// 18 is the right padding of ProgressStyle, so the bar starts the same distance in
			// from the left.
			progressCell.MarginLeft = ProgressStyle().Padding.Right;
			progressCell.MarginDown = 3;
			// The cell value is set to the caption text, not to a number.
			progressCell.Value = progressCell.Caption;
		}
		// RoutesLen is never null in EcoPoItemRow, so F0 always prints a value: 1234.6 shows as
		// 1235.
		row.Cells[3].Value = $"{item.RoutesLen:F0}";
		row.Cells[4].Value = item.RoutesCount.ToString();
		row.Cells[5].Value = item.AvgSpeed.HasValue ? $"{item.AvgSpeed.Value:F0}" : "";
		row.Cells[6].Value = $"{item.AvgRouteLen:F0}";
		row.Cells[7].Value = $"{item.MaxSpeed:F0}";
		row.Cells[8].Style = GreenStyle(left: false);
		row.Cells[8].Value = item.EnergySumRating.HasValue ? $"{item.EnergySumRating.Value:F0}" : "";
		row.Cells[9].Style = GreeyStyle();
		row.Cells[9].Value = item.EnergySum1km.HasValue ? $"{item.EnergySum1km.Value:F0}" : "";
		row.Cells[10].Style = GreenStyle(left: false);
		row.Cells[10].Value = item.AvgAccelRating.HasValue ? $"{item.AvgAccelRating.Value:F0}" : "";
		row.Cells[11].Style = GreeyStyle();
		// Acceleration is shown with three decimals, in the current culture's format: 0.12345
		// shows as 0.123. Cell 15 uses one decimal, so 2.46 shows as 2.5.
		row.Cells[11].Value = item.AvgAccel.HasValue ? $"{item.AvgAccel.Value:F3}" : "";
		row.Cells[12].Style = GreenStyle(left: false);
		row.Cells[12].Value = item.AvgDecelRating.HasValue ? $"{item.AvgDecelRating.Value:F0}" : "";
		row.Cells[13].Style = GreeyStyle();
		row.Cells[13].Value = item.AvgDecel.HasValue ? $"{item.AvgDecel.Value:F3}" : "";
		row.Cells[14].Style = GreenStyle(left: false);
		row.Cells[14].Value = item.SpeedExceedingRating.HasValue ? $"{item.SpeedExceedingRating.Value:F0}" : "";
		row.Cells[15].Style = GreeyStyle();
		row.Cells[15].Value = item.SpeedExceedingLen100.HasValue ? $"{item.SpeedExceedingLen100.Value:F1}" : "";
		// The Tag ties the grid row to its item. GetParameters, the context menu, border painting,
		// Grid_Paint and the CSV copy all read it.
		Grid.Rows[index].Tag = item;
	}

	/// <summary>
	/// Only the name is filled. The progress cell gets a plain style with wide padding and no
	/// caption, so no rating is drawn.
	/// </summary>
	private void FillDataRowEmpty(EcoPoItemRow item)
	{
		int index = Grid.Rows.Add();
		DataGridViewRow row = Grid.Rows[index];
		row.DefaultCellStyle = DefaultStyle();
		row.Height = 36;
		row.Cells[0].Value = item.RowName;
		row.Cells[2].Style = new DataGridViewCellStyle
		{
			Alignment = DataGridViewContentAlignment.MiddleLeft,
			Format = "F2",
			Padding = new Padding(50, 50, 50, 50)
		};
		Grid.Rows[index].Tag = item;
	}

	/// <summary>
	/// Uses the same layout and styles as FillDataRow, but has no zero-route shortcut.
	/// GetParameters returns null for car rows, so they open no report.
	/// </summary>
	private void FillCarRow(EcoPoItemRow item)
	{
		int index = Grid.Rows.Add();
		DataGridViewRow row = Grid.Rows[index];
		row.DefaultCellStyle = DefaultStyle();
		row.Height = 36;
		row.Cells[0].Value = item.RowName;
		row.Cells[1].Style = GreenStyle(left: true);
		row.Cells[1].Value = item.MinRating.HasValue ? item.MinRating.Value.ToString() : "";
		row.Cells[2].Style = ProgressStyle();
		string text = item.Rating.HasValue ? Math.Round(item.Rating.Value, 0).ToString() : "";
		row.Cells[2].Value = text;
		DataGridViewProgressBarXCell progressCell = row.Cells[2] as DataGridViewProgressBarXCell;
		if (progressCell != null)
		{
			progressCell.ShowCaption = true;
			progressCell.Caption = text;
			progressCell.MarginLeft = ProgressStyle().Padding.Right;
			progressCell.MarginDown = 3;
			progressCell.Value = progressCell.Caption;
		}
		row.Cells[3].Value = $"{item.RoutesLen:F0}";
		row.Cells[4].Value = item.RoutesCount.ToString();
		row.Cells[5].Value = item.AvgSpeed.HasValue ? $"{item.AvgSpeed.Value:F0}" : "";
		row.Cells[6].Value = $"{item.AvgRouteLen:F0}";
		row.Cells[7].Value = $"{item.MaxSpeed:F0}";
		row.Cells[8].Style = GreenStyle(left: false);
		row.Cells[8].Value = item.EnergySumRating.HasValue ? $"{item.EnergySumRating.Value:F0}" : "";
		row.Cells[9].Style = GreeyStyle();
		row.Cells[9].Value = item.EnergySum1km.HasValue ? $"{item.EnergySum1km.Value:F0}" : "";
		row.Cells[10].Style = GreenStyle(left: false);
		row.Cells[10].Value = item.AvgAccelRating.HasValue ? $"{item.AvgAccelRating.Value:F0}" : "";
		row.Cells[11].Style = GreeyStyle();
		row.Cells[11].Value = item.AvgAccel.HasValue ? $"{item.AvgAccel.Value:F3}" : "";
		row.Cells[12].Style = GreenStyle(left: false);
		row.Cells[12].Value = item.AvgDecelRating.HasValue ? $"{item.AvgDecelRating.Value:F0}" : "";
		row.Cells[13].Style = GreeyStyle();
		row.Cells[13].Value = item.AvgDecel.HasValue ? $"{item.AvgDecel.Value:F3}" : "";
		row.Cells[14].Style = GreenStyle(left: false);
		row.Cells[14].Value = item.SpeedExceedingRating.HasValue ? $"{item.SpeedExceedingRating.Value:F0}" : "";
		row.Cells[15].Style = GreeyStyle();
		row.Cells[15].Value = item.SpeedExceedingLen100.HasValue ? $"{item.SpeedExceedingLen100.Value:F1}" : "";
		Grid.Rows[index].Tag = item;
	}

	/// <summary>
	/// This matches FillDataRow except for the sum styles. Rating cells are black instead of green,
	/// value cells are bold grey, and there is no zero-route shortcut.
	/// </summary>
	private void FillSumRow(EcoPoItemRow item)
	{
		// The row default is the black bold sum style, so every cell without its own style shows
		// large black text.
		int index = Grid.Rows.Add();
		DataGridViewRow row = Grid.Rows[index];
		row.DefaultCellStyle = DefaultSumStyle(left: true);
		row.Height = 36;
		row.Cells[0].Value = item.RowName;
		// The minimum rating keeps the green style, as in data rows.
		row.Cells[1].Style = GreenStyle(left: true);
		row.Cells[1].Value = item.MinRating.HasValue ? item.MinRating.Value.ToString() : "";
		row.Cells[2].Style = ProgressStyle();
		string text = item.Rating.HasValue ? Math.Round(item.Rating.Value, 0).ToString() : "";
		row.Cells[2].Value = text;
		DataGridViewProgressBarXCell progressCell = row.Cells[2] as DataGridViewProgressBarXCell;
		if (progressCell != null)
		{
			progressCell.ShowCaption = true;
			progressCell.Caption = text;
			progressCell.MarginLeft = ProgressStyle().Padding.Right;
			progressCell.MarginDown = 3;
			progressCell.Value = progressCell.Caption;
		}
		row.Cells[3].Value = $"{item.RoutesLen:F0}";
		row.Cells[4].Value = item.RoutesCount.ToString();
		row.Cells[5].Value = item.AvgSpeed.HasValue ? $"{item.AvgSpeed.Value:F0}" : "";
		row.Cells[6].Value = $"{item.AvgRouteLen:F0}";
		row.Cells[7].Value = $"{item.MaxSpeed:F0}";
		row.Cells[8].Style = DefaultSumStyle(left: false);
		row.Cells[8].Value = item.EnergySumRating.HasValue ? $"{item.EnergySumRating.Value:F0}" : "";
		row.Cells[9].Style = GreeyStyle(bold: true);
		row.Cells[9].Value = item.EnergySum1km.HasValue ? $"{item.EnergySum1km.Value:F0}" : "";
		row.Cells[10].Style = DefaultSumStyle(left: false);
		row.Cells[10].Value = item.AvgAccelRating.HasValue ? $"{item.AvgAccelRating.Value:F0}" : "";
		row.Cells[11].Style = GreeyStyle(bold: true);
		row.Cells[11].Value = item.AvgAccel.HasValue ? $"{item.AvgAccel.Value:F3}" : "";
		row.Cells[12].Style = DefaultSumStyle(left: false);
		row.Cells[12].Value = item.AvgDecelRating.HasValue ? $"{item.AvgDecelRating.Value:F0}" : "";
		row.Cells[13].Style = GreeyStyle(bold: true);
		row.Cells[13].Value = item.AvgDecel.HasValue ? $"{item.AvgDecel.Value:F3}" : "";
		row.Cells[14].Style = DefaultSumStyle(left: false);
		row.Cells[14].Value = item.SpeedExceedingRating.HasValue ? $"{item.SpeedExceedingRating.Value:F0}" : "";
		row.Cells[15].Style = GreeyStyle(bold: true);
		row.Cells[15].Value = item.SpeedExceedingLen100.HasValue ? $"{item.SpeedExceedingLen100.Value:F1}" : "";
		Grid.Rows[index].Tag = item;
	}

	/// <summary>
	/// These header texts duplicate the ones in FillHeader2Row. Both must change together.
	/// </summary>
	private void FillInfoRow(EcoPoItemRow item)
	{
		// This header-like row sits inside the list, is not frozen and has height 40. Clicking it
		// does not sort, because Grid_CellMouseClick reacts only to Header2 rows.
		int index = Grid.Rows.Add();
		DataGridViewRow row = Grid.Rows[index];
		row.DefaultCellStyle = HeadStyle();
		row.Height = 40;
		row.Cells[0].Value = item.RowName;
		row.Cells[1].Value = "Minimalna ocena";
		row.Cells[2].Style = ProgressHeaderStyle();
		row.Cells[2].Value = "";
		DataGridViewProgressBarXCell progressCell = row.Cells[2] as DataGridViewProgressBarXCell;
		if (progressCell != null)
		{
			progressCell.ShowCaption = true;
			progressCell.Caption = "OCENA [pkt]";
			progressCell.MarginLeft = 2;
			progressCell.MarginDown = 0;
			progressCell.Value = progressCell.Caption;
		}
		row.Cells[3].Value = "Długość tras [km]";
		row.Cells[4].Value = "Ilość tras";
		row.Cells[5].Value = "Średnia prędkość";
		row.Cells[6].Value = "Średnia długość trasy";
		row.Cells[7].Value = "Maksymalna prędkość";
		row.Cells[8].Style = HeadStyle(DataGridViewContentAlignment.BottomRight);
		row.Cells[8].Value = "OCENA";
		row.Cells[9].Style = LightHeaderStyle();
		row.Cells[9].Value = "Ilość energii na 1 km";
		row.Cells[10].Style = HeadStyle(DataGridViewContentAlignment.BottomRight);
		row.Cells[10].Value = "OCENA";
		row.Cells[11].Style = LightHeaderStyle();
		row.Cells[11].Value = "Średnia wartość [g]";
		row.Cells[12].Style = HeadStyle(DataGridViewContentAlignment.BottomRight);
		row.Cells[12].Value = "OCENA";
		row.Cells[13].Style = LightHeaderStyle();
		row.Cells[13].Value = "Średnia wartość [g]";
		row.Cells[14].Style = HeadStyle(DataGridViewContentAlignment.BottomRight);
		row.Cells[14].Value = "OCENA";
		row.Cells[15].Style = LightHeaderStyle();
		row.Cells[15].Value = "Dystans [km/100km]";
		Grid.Rows[index].Tag = item;
	}

	/// <summary>
	/// No DefaultCellStyle is set, so the row uses the grid defaults and the template height of 36.
	/// Grid_CellPainting also strips its side borders.
	/// </summary>
	private void FillEmptyRow(EcoPoItemRow item)
	{
		// Spacer row: only cell 2 gets a wide-padded style, so no bar caption is drawn.
		int index = Grid.Rows.Add();
		DataGridViewRow row = Grid.Rows[index];
		row.Cells[2].Style = new DataGridViewCellStyle
		{
			Alignment = DataGridViewContentAlignment.MiddleLeft,
			Format = "F2",
			Padding = new Padding(50, 50, 50, 50)
		};
		Grid.Rows[index].Tag = item;
	}

	/// <summary>
	/// This row, 70 pixels high, carries the "Statystyki" label. Grid_Paint draws the group titles
	/// over it.
	/// </summary>
	private void FillHeader1Row(EcoPoItemRow item)
	{
		int index = Grid.Rows.Add();
		DataGridViewRow row = Grid.Rows[index];
		// Freezing this row also freezes every row above it, so it stays in view while scrolling.
		row.Frozen = true;
		row.DefaultCellStyle = Header1Style(DataGridViewContentAlignment.MiddleCenter);
		row.Height = 70;
		row.Cells[0].Value = item.RowName;
		row.Cells[1].Value = "";
		row.Cells[2].Style = ProgressHeaderStyle();
		row.Cells[2].Value = "";
		DataGridViewProgressBarXCell progressCell = row.Cells[2] as DataGridViewProgressBarXCell;
		if (progressCell != null)
		{
			progressCell.ShowCaption = true;
			progressCell.Caption = "";
			progressCell.MarginLeft = 2;
			progressCell.MarginDown = 0;
			progressCell.Value = progressCell.Caption;
		}
		// Cells 8 to 13 are blanked and 14 and 15 are left unset. Grid_Paint draws the group
		// titles over those column pairs instead.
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
		Grid.Rows[index].Tag = item;
	}

	/// <summary>
	/// Frozen heading row with the column labels. Clicks on it sort the grid through
	/// Grid_CellMouseClick.
	/// </summary>
	private void FillHeader2Row(EcoPoItemRow item)
	{
		int index = Grid.Rows.Add();
		DataGridViewRow row = Grid.Rows[index];
		row.Frozen = true;
		row.DefaultCellStyle = Header2Style(DataGridViewContentAlignment.MiddleLeft);
		row.Height = 40;
		row.Cells[0].Value = item.RowName;
		row.Cells[1].Value = "Minimalna ocena";
		row.Cells[2].Style = ProgressHeaderStyle();
		// This changes the style object created just above, giving the progress cell the Header2
		// background.
		row.Cells[2].Style.BackColor = Color.FromArgb(251, 252, 253);
		row.Cells[2].Value = "";
		DataGridViewProgressBarXCell progressCell = row.Cells[2] as DataGridViewProgressBarXCell;
		if (progressCell != null)
		{
			progressCell.ShowCaption = true;
			progressCell.Caption = "OCENA [pkt]";
			progressCell.MarginLeft = 2;
			progressCell.MarginDown = 0;
			progressCell.Value = progressCell.Caption;
		}
		row.Cells[3].Value = "Długość tras [km]";
		row.Cells[4].Value = "Ilość tras";
		row.Cells[5].Value = "Średnia prędkość";
		row.Cells[6].Value = "Średnia długość trasy";
		row.Cells[7].Value = "Maksymalna prędkość";
		row.Cells[8].Style = Header2Style(DataGridViewContentAlignment.BottomRight);
		row.Cells[8].Value = "OCENA";
		row.Cells[9].Style = LightHeaderStyle();
		row.Cells[9].Value = "Ilość energii na 1 km";
		row.Cells[10].Style = Header2Style(DataGridViewContentAlignment.BottomRight);
		row.Cells[10].Value = "OCENA";
		row.Cells[11].Style = LightHeaderStyle();
		row.Cells[11].Value = "Średnia wartość [g]";
		row.Cells[12].Style = Header2Style(DataGridViewContentAlignment.BottomRight);
		row.Cells[12].Value = "OCENA";
		row.Cells[13].Style = LightHeaderStyle();
		row.Cells[13].Value = "Średnia wartość [g]";
		row.Cells[14].Style = Header2Style(DataGridViewContentAlignment.BottomRight);
		row.Cells[14].Value = "OCENA";
		row.Cells[15].Style = LightHeaderStyle();
		row.Cells[15].Value = "Dystans [km/100km]";
		Grid.Rows[index].Tag = item;
	}

	/// <summary>
	/// Builds the parameters for the report named by symbol from the row at index. It returns null
	/// when that row cannot open the report.
	/// </summary>
	public object GetParameters(string symbol, object index, object special)
	{
		// The unboxing requires index to be a boxed int. Any other type throws.
		if ((int)index == -1)
		{
			return base.GetParameters(symbol, index);
		}
		// A row whose Tag is not an EcoPoItemRow gives no parameters.
		if (!(Grid.Rows[(int)index].Tag is EcoPoItemRow ecoPoItemRow))
		{
			return null;
		}
		if (symbol == "RSLOT_PO")
		{
			if (ecoPoItemRow == null || ecoPoItemRow.RowType != ERowType.Data)
			{
				return null;
			}
			// Covers the row's whole local day, from 00:00:00 to 23:59:59, with both ends
			// converted to UTC.
			return new RslotPoParamsObj
			{
				DateStart = ecoPoItemRow.Day.Date.ToUniversalTime(),
				DateStop = ecoPoItemRow.Day.Date.AddDays(1.0).AddSeconds(-1.0).ToUniversalTime(),
				MOID = ecoPoItemRow.IdMo,
				VehicleName = ecoPoItemRow.MoName
			};
		}
		// This table builds parameters only for RSLOT_PO. Any other symbol gives null.
		return null;
	}

	private void Grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
	{
		// This runs regardless of MIRep1.Enabled. Non-Data rows are filtered out later by
		// GetParameters returning null.
		MenuItem_Click(MIRep1, null);
	}

	private void Grid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
	{
		// AllowUserToAddRows is true only while the two sorts below run, and is reset to false
		// afterwards.
		Grid.AllowUserToAddRows = true;
		// When called from Grid_CellMouseClick, ColumnIndex is the column of the clicked Header2
		// cell.
		DataGridViewColumn column = Grid.Columns[e.ColumnIndex];
		// The first click sorts ascending, and later clicks alternate between ascending and
		// descending.
		switch (column.HeaderCell.SortGlyphDirection)
		{
		case SortOrder.None:
			column.HeaderCell.SortGlyphDirection = SortOrder.Ascending;
			break;
		case SortOrder.Ascending:
			column.HeaderCell.SortGlyphDirection = SortOrder.Descending;
			break;
		case SortOrder.Descending:
			column.HeaderCell.SortGlyphDirection = SortOrder.Ascending;
			break;
		default:
			column.HeaderCell.SortGlyphDirection = SortOrder.Ascending;
			break;
		}
		// Only the clicked column keeps a sort direction, so the comparers always see a single
		// active column.
		foreach (DataGridViewColumn item in Grid.Columns)
		{
			if (!item.Name.Equals(column.Name))
			{
				item.HeaderCell.SortGlyphDirection = SortOrder.None;
			}
		}
		// Both grids are sorted with comparers built from the same column and direction, so the
		// export order matches the screen.
		Grid.Sort(new RowComparerEcoPoTable(column.HeaderCell.SortGlyphDirection, column));
		GridCSV.Sort(new RowComparerEcoPoTable(column.HeaderCell.SortGlyphDirection, column));
		Grid.AllowUserToAddRows = false;
		// The source list is sorted by the same column and direction, then the print table is
		// rebuilt, so printing follows the on-screen order.
		mReportData.MainList.Sort(new EcoPoItemRowComparer(e.ColumnIndex, column.HeaderCell.SortGlyphDirection));
		mReportData.RecalcPrintTable();
	}

	private void Grid_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
	{
		// Because column headers are hidden, clicking a cell in a Header2 row acts as a header
		// click on that cell's column.
		if (Grid.Rows[e.RowIndex].Tag is EcoPoItemRow ecoPoItemRow && ecoPoItemRow.RowType == ERowType.Header2)
		{
			Grid_ColumnHeaderMouseClick(sender, e);
		}
	}

	private void Grid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
	{
		// Header cells come with row index -1 and are skipped, as is any index past the last row.
		if (e.RowIndex < 0 || e.RowIndex >= Grid.Rows.Count)
		{
			return;
		}
		// Only columns 7, 9, 11, 13 and 15 keep side borders. Vertical lines therefore close the
		// statistics block and each rating/value pair.
		if ((e.ColumnIndex >= 0 && e.ColumnIndex < 7) || e.ColumnIndex == 8 || e.ColumnIndex == 10 || e.ColumnIndex == 12 || e.ColumnIndex == 14)
		{
			e.AdvancedBorderStyle.Right = DataGridViewAdvancedCellBorderStyle.None;
			e.AdvancedBorderStyle.Left = DataGridViewAdvancedCellBorderStyle.None;
		}
		// Empty spacer rows lose their side borders in every column, so they show as blank gaps.
		if (Grid.Rows[e.RowIndex].Tag is EcoPoItemRow ecoPoItemRow && ecoPoItemRow.RowType == ERowType.Empty)
		{
			e.AdvancedBorderStyle.Right = DataGridViewAdvancedCellBorderStyle.None;
			e.AdvancedBorderStyle.Left = DataGridViewAdvancedCellBorderStyle.None;
		}
	}

	private void Grid_Paint(object sender, PaintEventArgs e)
	{
		// The handler is attached only to Grid, so sender is normally that grid.
		if (!(sender is DataGridViewX dataGridViewX))
		{
			return;
		}
		// This draws group titles over the first Header1 row only. Each title spans two columns:
		// 8–9, 10–11, 12–13 and 14–15.
		DataGridViewCellStyle headerStyle = Header1Style(DataGridViewContentAlignment.MiddleCenter);
		foreach (DataGridViewRow item in dataGridViewX.Rows)
		{
			if (!(item.Tag is EcoPoItemRow ecoPoItemRow) || ecoPoItemRow.RowType != ERowType.Header1)
			{
				continue;
			}
			// Centred both ways, so each title sits in the middle of its widened two-column
			// rectangle.
			StringFormat format = new StringFormat();
			format.Alignment = StringAlignment.Center;
			format.LineAlignment = StringAlignment.Center;
			DataGridViewColumn column8 = dataGridViewX.Columns[8];
			DataGridViewColumn column9 = dataGridViewX.Columns[9];
			Rectangle cellDisplayRectangle = dataGridViewX.GetCellDisplayRectangle(8, item.Index, false);
			Rectangle cellDisplayRectangle2 = dataGridViewX.GetCellDisplayRectangle(9, item.Index, false);
			if (cellDisplayRectangle.Width != 0 || cellDisplayRectangle2.Width != 0)
			{
				// A title is drawn only when its first cell's rectangle starts inside the grid. A
				// pair scrolled partly out of view gets no title.
				if (cellDisplayRectangle.X > 0 && cellDisplayRectangle.Y > 0)
				{
					// The rectangle is widened to both columns so the title is centred across the
					// pair.
					cellDisplayRectangle.Width = column8.Width + column9.Width;
					e.Graphics.DrawString("Zbędne przyspieszenia i hamowania", headerStyle.Font, new SolidBrush(headerStyle.ForeColor), cellDisplayRectangle, format);
				}
			}
			DataGridViewColumn column10 = dataGridViewX.Columns[10];
			DataGridViewColumn column11 = dataGridViewX.Columns[11];
			Rectangle cellDisplayRectangle3 = dataGridViewX.GetCellDisplayRectangle(10, item.Index, false);
			Rectangle cellDisplayRectangle4 = dataGridViewX.GetCellDisplayRectangle(11, item.Index, false);
			if (cellDisplayRectangle3.Width != 0 || cellDisplayRectangle4.Width != 0)
			{
				if (cellDisplayRectangle3.X > 0 && cellDisplayRectangle3.Y > 0)
				{
					cellDisplayRectangle3.Width = column10.Width + column11.Width;
					e.Graphics.DrawString("Natężenie przyspieszeń", headerStyle.Font, new SolidBrush(headerStyle.ForeColor), cellDisplayRectangle3, format);
				}
			}
			DataGridViewColumn column12 = dataGridViewX.Columns[12];
			DataGridViewColumn column13 = dataGridViewX.Columns[13];
			Rectangle cellDisplayRectangle5 = dataGridViewX.GetCellDisplayRectangle(12, item.Index, false);
			Rectangle cellDisplayRectangle6 = dataGridViewX.GetCellDisplayRectangle(13, item.Index, false);
			if (cellDisplayRectangle5.Width != 0 || cellDisplayRectangle6.Width != 0)
			{
				if (cellDisplayRectangle5.X > 0 && cellDisplayRectangle5.Y > 0)
				{
					cellDisplayRectangle5.Width = column12.Width + column13.Width;
					e.Graphics.DrawString("Natężenie hamowań", headerStyle.Font, new SolidBrush(headerStyle.ForeColor), cellDisplayRectangle5, format);
				}
			}
			// The speed-limit title follows the parameters. Only Over140kmh shows 140, and every
			// other value shows 120. mParams is set in SetContent before any rows exist.
			string text = "Jazda z prędkością powyżej 120 km/h";
			if (mParams.SpeedLimit == EcoPoParamsObj.SpeedLimitExceeding.Over140kmh)
			{
				text = "Jazda z prędkością powyżej 140 km/h";
			}
			DataGridViewColumn column14 = dataGridViewX.Columns[14];
			DataGridViewColumn column15 = dataGridViewX.Columns[15];
			Rectangle cellDisplayRectangle7 = dataGridViewX.GetCellDisplayRectangle(14, item.Index, false);
			Rectangle cellDisplayRectangle8 = dataGridViewX.GetCellDisplayRectangle(15, item.Index, false);
			// Both branches leave the loop, so any Header1 row after the first is never titled.
			if ((cellDisplayRectangle7.Width == 0 && cellDisplayRectangle8.Width == 0) || cellDisplayRectangle7.X <= 0 || cellDisplayRectangle7.Y <= 0)
			{
				break;
			}
			cellDisplayRectangle7.Width = column14.Width + column15.Width;
			e.Graphics.DrawString(text, headerStyle.Font, new SolidBrush(headerStyle.ForeColor), cellDisplayRectangle7, format);
			break;
		}
	}

	/// <summary>
	/// Colours the bar from the column's Value before painting.
	/// </summary>
	private void ProgressCol_BeforeCellPaint(object sender, BeforeCellPaintEventArgs e)
	{
		if (!(sender is DataGridViewProgressBarXColumn progressBarXColumn))
		{
			return;
		}
		// The checks run in ascending order, and the last one that passes wins. Below 0 gives
		// Normal, 0–69 Paused, 70–79 Error, and 80 or more Normal. For example, 75 gives Error.
		progressBarXColumn.ColorTable = eProgressBarItemColor.Normal;
		// The value is read from the column, not from the cell being painted.
		int value = progressBarXColumn.Value;
		if (value >= 0)
		{
			progressBarXColumn.ColorTable = eProgressBarItemColor.Paused;
		}
		if (value >= 70)
		{
			progressBarXColumn.ColorTable = eProgressBarItemColor.Error;
		}
		if (value >= 80)
		{
			progressBarXColumn.ColorTable = eProgressBarItemColor.Normal;
		}
	}

	private void Grid_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
	{
	}

	private void Grid_Scroll(object sender, ScrollEventArgs e)
	{
	}

	/// <summary>
	/// Without this repaint, titles drawn in Grid_Paint could stay stale after a click or a drag.
	/// </summary>
	private void Grid_MouseUp(object sender, MouseEventArgs e)
	{
		// Repainting the whole grid redraws the titles that Grid_Paint draws outside normal cell
		// painting.
		Grid.Refresh();
	}

	/// <summary>
	/// Runs each time the menu opens, so the enabled state follows the current selection.
	/// </summary>
	private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
	{
		// MIRep1 is enabled only when the selected row is a Data row. If the selected row has no
		// EcoPoItemRow tag, the item keeps the state from the previous opening.
		if (Grid.SelectedRows.Count <= 0)
		{
			MIRep1.Enabled = false;
		}
		else if (!(Grid.SelectedRows[0].Tag is EcoPoItemRow ecoPoItemRow))
		{
			return;
		}
		else if (ecoPoItemRow.RowType != ERowType.Data)
		{
			MIRep1.Enabled = false;
		}
		else
		{
			MIRep1.Enabled = true;
		}
	}

	private void SetReportTitle()
	{
		// The title comes only from the localizer and does not depend on the parameters.
		base.ReportTitle = $"{LC.Localizer["StdReports.Eco_PO_Label"]}";
	}
}
