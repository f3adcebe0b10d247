/*
 * Shows a vehicle's routes for a report period in a grid under a header that holds period, vehicle
 * and odometer values, and lets the user attach, change or delete route descriptions. SetContent
 * copies the parameters and the data set's odometer readings into the header, then ShowResult
 * fills the grid from ResultTable. ShowResult tags each route row with its source DataRow and
 * appends a sum row whose Tag is null. RefreshRows, SetupExportTable and the description handlers
 * use that null Tag to tell the sum row from route rows. Descriptions are saved through the data
 * set's SetEventDesc, ModEventDesc and DelEventDesc methods.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Torlafen.CommonComp;
using Torlafen.LangTools;
using Torlafen.Kernel;
using Torlafen.Reports;
using Torlafen.Plugins;



namespace Torlafen.UserReports
{
	public class EppPoTable : ReportContent, ILocalizable, IFormInitialize
	{
		/// <summary>
		/// Raised with a null sender only after DelEventDesc succeeds; the delete path leaves the
		/// grid itself unchanged.
		/// </summary>
		public EventHandler<EventArgs> Generate = null;

		/// <summary>
		/// Replaced whole by SetContent and changed field by field by UpdateParams; its
		/// DefaultDescription fills in routes that have no RouteTarget.
		/// </summary>
		private EppPoParamsObj mParams = null;
		/// <summary>
		/// Read without a null check by SetContent, SetupExportTable and the description handlers,
		/// so it must be assigned before any of them run.
		/// </summary>
		private EppPoDataSet mReportData = null;

        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem SetDescriptionMItem;
        private ToolStripMenuItem DelDescriptionMItem;
		private DevComponents.DotNetBar.Controls.DataGridViewX Grid;
        private EppPoHeader EppPoHead;
        private DataGridViewTextBoxColumn ColumnLp;
        private DataGridViewTextBoxColumn ColumnDate;
        private DataGridViewTextBoxColumn ColumnTarget;
        private DevComponents.DotNetBar.Controls.DataGridViewLabelXColumn ColumnFrom;
        private DevComponents.DotNetBar.Controls.DataGridViewLabelXColumn ColumnTo;
        private DevComponents.DotNetBar.Controls.DataGridViewDoubleInputColumn ColumnDistance;
        private DataGridViewTextBoxColumn ColumnWorker;
        private DataGridViewTextBoxColumn ColumnCounterStartRoute;
        private DataGridViewTextBoxColumn ColumnCount;
        private DataGridViewTextBoxColumn ColumnSign;
        private System.ComponentModel.IContainer components;
        public EppPoDataSet ReportData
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

		public EppPoParamsObj Params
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

		public EppPoTable()
		{
            InitializeComponent();
			// EppPoHead only exists after InitializeComponent, so the header is handed to the base
			// class after that call.
			base.Header = EppPoHead;
			Localize();
		}

		public EppPoTable(FBaseDockReport parent)
			: base(parent, ContentType.Table)
		{
            InitializeComponent();
			base.Header = EppPoHead;
			Localize();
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
		/// With no localizer loaded, the texts set in InitializeComponent stay in place.
		/// </summary>
		public void Localize()
		{
			if (LC.Localizer == null) return;

			SetDescriptionMItem.Text = LC.Localizer["UserReports.LabelSetEventDesc"];
			DelDescriptionMItem.Text = LC.Localizer["UserReports.LabelDelEventDesc"];
            ColumnLp.HeaderText = LC.Localizer["UserReports.EppPoColumnLp"];
            ColumnDate.HeaderText = LC.Localizer["UserReports.EppPoColumnDate"];
            ColumnTarget.HeaderText = LC.Localizer["UserReports.EppPoColumnTarget"];
            ColumnFrom.HeaderText = LC.Localizer["UserReports.EppPoColumnFrom"];
            ColumnTo.HeaderText = LC.Localizer["UserReports.EppPoColumnTo"];
            ColumnDistance.HeaderText = LC.Localizer["UserReports.EppPoColumnDistance"];
            ColumnWorker.HeaderText = LC.Localizer["UserReports.EppPoColumnWorker"];
            ColumnCounterStartRoute.HeaderText = LC.Localizer["UserReports.EppPoColumnCounterStartRoute"];
            ColumnCount.HeaderText = LC.Localizer["UserReports.EppPoColumnCount"];
            ColumnSign.HeaderText = LC.Localizer["UserReports.EppPoColumnSign"];
		}


		public override bool InitContent()
		{
            DelDescriptionMItem.Image = Torlafen.ResData.Properties.Resources.Delete16;
            SetDescriptionMItem.Image = Torlafen.ResData.Properties.Resources.Edit16;
			base.Header = EppPoHead;
			SetReportTitle();
			ClearContent();

			// With the maps module loaded and its data source online, each call raises the row
			// template's minimum height by another 26.
			if (AGS.IsMapsModuleLoaded)
			{
				if (!Torlafen.Maps.MInf.ModInfo.GetMapDataSource().OffLineMode)
				{
					Grid.RowTemplate.MinimumHeight += 26;
				}
			}

			Grid.InitiateExtension();
			base.GridTable = Grid;
			return true;
		}

		/// <summary>
		/// Copies only display options and creates mParams if it is missing, so the dates and
		/// vehicle already set by SetContent are kept.
		/// </summary>
		public void UpdateParams(EppPoParamsObj param)
		{
			if (mParams == null)
				mParams = new EppPoParamsObj();
			mParams.ShowDriverName = param.ShowDriverName;
			mParams.EmptyColSignature = param.EmptyColSignature;
			mParams.ShowCounterStartRoute = param.ShowCounterStartRoute;
			mParams.ShowCounterEndRoute = param.ShowCounterEndRoute;
			mParams.StreetName = param.StreetName;
			mParams.DriverNameFillEmpty = param.DriverNameFillEmpty;
			mParams.Len = param.Len;
			mParams.WeekClear = param.WeekClear;
			mParams.HideAddress = param.HideAddress;
			mParams.ShowAreas = param.ShowAreas;

			// Indexes follow the AddRange order in InitializeComponent: 6 is the worker, 7 the
			// start counter, 8 the end counter and 9 the signature column.
			Grid.Columns[6].Visible = param.ShowDriverName;
			Grid.Columns[7].Visible = param.ShowCounterStartRoute;
			Grid.Columns[8].Visible = param.ShowCounterEndRoute;
			Grid.Columns[9].Visible = param.EmptyColSignature;
		}

		/// <summary>
		/// Binds a menu item to the form registered under the given name and leaves the item
		/// unchanged when no such form exists. Each call adds another Click handler, and isDefault
		/// picks a bold font.
		/// </summary>
		private void SetItemMenu(ToolStripItem item, string report, bool isDefault)
		{
			FormInfo fInfo = AGS.GetFormByName(report);
			if (fInfo == null) return;

			item.Text = fInfo.MenuItemName;
			item.Image = fInfo.Image;
			item.Tag = fInfo;
			item.Click += new EventHandler(MenuItem_Click);
			if (isDefault)
				item.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold,
					GraphicsUnit.Point, ((byte)(238)));
			else
				item.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular,
					GraphicsUnit.Point, ((byte)(238)));
		}

		private void MenuItem_Click(object sender, EventArgs e)
		{
			// Stays -1 when nothing is selected; otherwise it holds the grid index of the first
			// selected row and is passed on to GetParameters.
			int row = -1;
			if (Grid.SelectedRows.Count > 0)
			{
				row = Grid.SelectedRows[0].Index;
			}

			FormInfo fInfo = (sender as ToolStripItem).Tag as FormInfo;
			if (fInfo != null)
			{
				if (!AGS.Glob.User.HasAccessToForm(fInfo))
				{
					TorlafenMessageBox.Show(LC.Localizer["Common.NoPrivilages"],
						LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
					return;
				}
				// Sends an Open message from this report's form to the target form, so ParentForm
				// must implement IFormPlugin.
				ParentReportForm.FormMessage(ParentReportForm,
					new FormMessageArgs(0, EFormMessageType.Open, ((IFormPlugin)ParentForm).Info.IdForm,
					fInfo.IdForm, GetParameters(fInfo.UniqName, row)));
			}
		}

		


		public override void ClearContent()
		{
			EppPoHead.ClearContent();
			Grid.Rows.Clear();
		}

		public override void SetContent(IReportParameters param)
		{
			// The cast throws for any parameter type other than EppPoParamsObj.
			mParams = (EppPoParamsObj)param;
			EppPoHead.EppPeriodStart = mParams.ReportStartDate.ToLocalTime();
			EppPoHead.EppPeriodStop = mParams.ReportStopDate.ToLocalTime();
			EppPoHead.VehicleName = mParams.VehicleName;
			EppPoHead.EppStart = mParams.EppStart;
			EppPoHead.EppStop = mParams.EppStop;
			EppPoHead.OdometerStart = mReportData.OdometerStart;
			EppPoHead.OdometerStop = mReportData.OdometerStop;
			EppPoHead.OdometerEppStart = mReportData.OdometerEppStart;
			EppPoHead.OdometerEppStop = mReportData.OdometerEppStop;
			// Zeroed here and recomputed by ShowResult once the distances have been summed.
			EppPoHead.OdometerDiff = 0;
			ShowResult(mReportData.ResultTable);
			SetReportTitle();
		}

		private void ShowResult(DataTable result)
		{
			Grid.PerformLayout();
			Grid.Rows.Clear();
			
			// Sums the raw distances with no rounding. RefreshRows rounds each distance to one
			// decimal first, so for two routes of 1.04 km this shows 2.1 and, after a refresh,
			// 2.0.
			double totalDistance = 0;

			int i = 0;

			foreach (DataRow r in result.Rows)
			{
				i = Grid.Rows.Add();
				DataGridViewRow dgr = Grid.Rows[i];

				SetupRow(dgr, r, false);

				if (r["Distance"] != DBNull.Value)
				{
					totalDistance += (double)r["Distance"];
				}
			}

			// The sum row always comes last, and its null Tag at the next assignments is what
			// keeps it out of renumbering, export and description edits.
			i = Grid.Rows.Add();
			DataGridViewRow dgrow = Grid.Rows[i];

			DataGridViewCellStyle style = new DataGridViewCellStyle();
			style.BackColor = Color.FromArgb(0xff, 0xd7, 0x00);
			style.SelectionBackColor = Color.Red;
			dgrow.DefaultCellStyle = style;

			DataGridViewCellStyle boldStyle = new DataGridViewCellStyle();
			boldStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
			boldStyle.Format = "F2";
			boldStyle.SelectionBackColor = Color.Red;
			boldStyle.Font = new Font(Grid.Font, FontStyle.Bold);
			// Only the label cell gets the bold style; cells 7 to 9 of the sum row are left empty.
			dgrow.Cells[0].Style = boldStyle;
			dgrow.Cells[0].Value = LC.Localizer["StdReports.RepSumLabel"];
			dgrow.Cells[1].Value = null;
			dgrow.Cells[2].Value = "";
			dgrow.Cells[3].Value = "";
			dgrow.Cells[4].Value = "";
			dgrow.Cells[5].Value = totalDistance;
			dgrow.Cells[6].Value = "";

			Grid.Rows[i].Tag = null;

			Grid.ResumeLayout();

			// Odometer start minus stop plus the summed distance: for a start of 1000, a stop of
			// 1150 and 140 km of routes, the result is -10.
			EppPoHead.OdometerDiff = EppPoHead.OdometerStart - EppPoHead.OdometerStop + (float)totalDistance;
		}

		/// <summary>
		/// Cell indexes follow the column order from InitializeComponent. Null distances and
		/// counters show as 0, and counters are rounded to one decimal.
		/// </summary>
		private void SetupRow(DataGridViewRow dgr, DataRow r, bool clearStyle)
		{
			// The Lp number is the row's grid position plus one, so merging or removing rows needs
			// RefreshRows to renumber them.
			dgr.Cells[0].Value = (dgr.Index + 1).ToString();
			dgr.Cells[1].Value = ((DateTime)r["RouteDate"]).ToLocalTime();
			dgr.Cells[2].Value = (r["RouteTarget"] != DBNull.Value ? (string)r["RouteTarget"] : mParams.DefaultDescription);
			// The From and To cells show the HTML variants, while the row height below is measured
			// from the plain RouteFrom text.
			dgr.Cells[3].Value = (r["RouteFromHtml"] != DBNull.Value ? (string)r["RouteFromHtml"] : "");
			dgr.Cells[4].Value = (r["RouteToHtml"] != DBNull.Value ? (string)r["RouteToHtml"] : "");
			if (r["Distance"] != DBNull.Value)
			{
				dgr.Cells[5].Value = (double)r["Distance"];
			}
			else
			{
				dgr.Cells[5].Value = 0d;
			}
			dgr.Cells[6].Value = (r["Worker"] != DBNull.Value ? (string)r["Worker"] : "");
			dgr.Cells[7].Value = (r["CounterStartRoute"] != DBNull.Value ? Math.Round((double)r["CounterStartRoute"], 1) : 0d);
			dgr.Cells[8].Value = (r["Count"] != DBNull.Value ? Math.Round((double)r["Count"], 1) : 0d);

			string RouteFrom = r["RouteFrom"] != DBNull.Value ? (string)r["RouteFrom"] : "";
			Font RouteFromFont = new Font("Microsoft Sans Serif", 14f, FontStyle.Bold);
			StringFormat _stringFlags = new StringFormat(StringFormatFlags.NoWrap);
			_stringFlags.Alignment = StringAlignment.Center;
			_stringFlags.LineAlignment = StringAlignment.Center;
			// Measures the text in 14-point bold without wrapping, limited to the From column's
			// current width; the resulting height becomes the row height.
			SizeF textSizeBuddies = Graphics.FromImage(new Bitmap(1, 1)).MeasureString(RouteFrom, RouteFromFont, Grid.Columns[3].Width, _stringFlags);
			int res = (int)textSizeBuddies.Height;

			dgr.Height = res;
			// Automatic row sizing is switched off so that the grid keeps the height set on the
			// line above.
			Grid.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;

			dgr.Tag = r;
			// Rows with a saved description get a blue background. Every caller in this class
			// passes clearStyle false, so these calls never reset the style of a row without a
			// description.
			if (r["IdEventDesc"] != DBNull.Value)
			{
				DataGridViewCellStyle style = new DataGridViewCellStyle();
				style.BackColor = Color.LightSkyBlue;
				style.SelectionBackColor = Color.Azure;
				dgr.DefaultCellStyle = style;
			}
			else
			{
				if (clearStyle)
					dgr.DefaultCellStyle = Grid.RowsDefaultCellStyle;
			}
		}

		/// <summary>
		/// Renumbers the route rows and gives any row with a null Tag the running total of the
		/// distances rounded to one decimal. Because the sum row is last, it receives the full sum,
		/// and the header difference then uses that same total.
		/// </summary>
		private void RefreshRows()
		{
			Grid.PerformLayout();
			double dist = 0;
			for (int i = 0; i < Grid.Rows.Count; i++)
			{
				DataRow r = Grid.Rows[i].Tag as DataRow;
				if (r != null)
				{
					Grid.Rows[i].Cells[0].Value = (i + 1).ToString();
					if (r["Distance"] != DBNull.Value)
					{
						dist = dist + Math.Round((double)r["Distance"], 1);
					}
				}
				else
				{
					Grid.Rows[i].Cells[5].Value = dist;
				}
			}
			Grid.ResumeLayout();
			EppPoHead.OdometerDiff = EppPoHead.OdometerStart - EppPoHead.OdometerStop + (float)dist;
		}

		public override IReportParameters GetParameters(string symbol, object index)
		{
			return base.GetParameters(symbol, index);
		}


		/// <summary>
		/// Rebuilds ExportTable in the grid's current row order, so routes merged by a description
		/// are exported as one row; the sum row is skipped through its null Tag.
		/// </summary>
		public void SetupExportTable()
		{
			DataTable tab = mReportData.ExportTable;
			tab.Rows.Clear();
			foreach (DataGridViewRow dr in Grid.Rows)
			{
				DataRow r = (DataRow)dr.Tag;
				if (r != null)
				{
					DataRow nr = tab.NewRow();
					nr["RouteDate"] = r["RouteDate"];
					if (r["RouteDate"] != DBNull.Value)
					{
						DateTime dt = (DateTime)r["RouteDate"];
						nr["RouteDate"] = dt.ToLocalTime();
					}
					if (r["RouteTarget"] != DBNull.Value)
					{
						nr["RouteTarget"] = r["RouteTarget"];
					}
					else
					{
						nr["RouteTarget"] = mParams.DefaultDescription;
					}	
					nr["RouteFrom"] = r["RouteFrom"];
					nr["RouteTo"] = r["RouteTo"];
					nr["Distance"] = r["Distance"];
					// The export column is named WorkerName, while the source column is named
					// Worker.
					nr["WorkerName"] = r["Worker"];
					nr["CounterStartRoute"] = r["CounterStartRoute"];
					nr["Count"] = r["Count"];
					tab.Rows.Add(nr);
				}
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// The order of the AddRange call below fixes the cell and column indexes used in SetupRow,
		/// ShowResult and UpdateParams.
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
			this.Grid = new DevComponents.DotNetBar.Controls.DataGridViewX();
			this.contextMenuStrip1 = new ContextMenuStrip(this.components);
			this.SetDescriptionMItem = new ToolStripMenuItem();
			this.DelDescriptionMItem = new ToolStripMenuItem();
			this.EppPoHead = new EppPoHeader();
			this.ColumnLp = new DataGridViewTextBoxColumn();
			this.ColumnDate = new DataGridViewTextBoxColumn();
			this.ColumnTarget = new DataGridViewTextBoxColumn();
			this.ColumnFrom = new DevComponents.DotNetBar.Controls.DataGridViewLabelXColumn();
			this.ColumnTo = new DevComponents.DotNetBar.Controls.DataGridViewLabelXColumn();
			this.ColumnDistance = new DevComponents.DotNetBar.Controls.DataGridViewDoubleInputColumn();
			this.ColumnWorker = new DataGridViewTextBoxColumn();
			this.ColumnCounterStartRoute = new DataGridViewTextBoxColumn();
			this.ColumnCount = new DataGridViewTextBoxColumn();
			this.ColumnSign = new DataGridViewTextBoxColumn();
			((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
			this.contextMenuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// Grid
			// 
			this.Grid.AllowUserToAddRows = false;
			this.Grid.AllowUserToDeleteRows = false;
			this.Grid.AllowUserToResizeRows = false;
			this.Grid.BackgroundColor = SystemColors.Window;
			this.Grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.Grid.Columns.AddRange(new DataGridViewColumn[] {
				this.ColumnLp,
				this.ColumnDate,
				this.ColumnTarget,
				this.ColumnFrom,
				this.ColumnTo,
				this.ColumnDistance,
				this.ColumnWorker,
				this.ColumnCounterStartRoute,
				this.ColumnCount,
				this.ColumnSign});
			this.Grid.ContextMenuStrip = this.contextMenuStrip1;
			dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = SystemColors.Window;
			dataGridViewCellStyle1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
			dataGridViewCellStyle1.ForeColor = SystemColors.ControlText;
			dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = SystemColors.ControlText;
			dataGridViewCellStyle1.WrapMode = DataGridViewTriState.False;
			this.Grid.DefaultCellStyle = dataGridViewCellStyle1;
			this.Grid.Dock = DockStyle.Fill;
			this.Grid.GridColor = Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(215)))), ((int)(((byte)(229)))));
			this.Grid.HighlightSelectedColumnHeaders = false;
			this.Grid.Location = new Point(0, 111);
			this.Grid.Name = "Grid";
			this.Grid.ReadOnly = true;
			this.Grid.RowHeadersVisible = false;
			this.Grid.RowTemplate.Height = 26;
			this.Grid.RowTemplate.ReadOnly = true;
			this.Grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.Grid.ShowCellToolTips = false;
			this.Grid.ShowEditingIcon = false;
			this.Grid.ShowRowErrors = false;
			this.Grid.Size = new Size(952, 276);
			this.Grid.TabIndex = 0;
			this.Grid.CellContentClick += new DataGridViewCellEventHandler(this.Grid_CellContentClick);
			this.Grid.CellContentDoubleClick += new DataGridViewCellEventHandler(this.Grid_CellDoubleClick);
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
				this.SetDescriptionMItem,
				this.DelDescriptionMItem});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new Size(132, 48);
			// 
			// SetDescriptionMItem
			// 
			this.SetDescriptionMItem.Name = "SetDescriptionMItem";
			this.SetDescriptionMItem.Size = new Size(131, 22);
			this.SetDescriptionMItem.Text = "Opisz trasę";
			this.SetDescriptionMItem.Click += new EventHandler(this.OnSetDescriptionClick);
			// 
			// DelDescriptionMItem
			// 
			this.DelDescriptionMItem.Name = "DelDescriptionMItem";
			this.DelDescriptionMItem.Size = new Size(131, 22);
			this.DelDescriptionMItem.Text = "Usuń opis";
			this.DelDescriptionMItem.Click += new EventHandler(this.OnDelDescriptionClick);
			// 
			// EppPoHead
			// 
			this.EppPoHead.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.EppPoHead.BackColor = Color.White;
			this.EppPoHead.Dock = DockStyle.Top;
			this.EppPoHead.EppPeriodStart = new DateTime(((long)(0)));
			this.EppPoHead.EppPeriodStop = new DateTime(((long)(0)));
			this.EppPoHead.EppStart = null;
			this.EppPoHead.EppStop = null;
			this.EppPoHead.Location = new Point(0, 0);
			this.EppPoHead.MinimumSize = new Size(596, 70);
			this.EppPoHead.Name = "EppPoHead";
			this.EppPoHead.OdometerDiff = 0F;
			this.EppPoHead.OdometerEppStart = null;
			this.EppPoHead.OdometerEppStop = null;
			this.EppPoHead.OdometerStart = 0F;
			this.EppPoHead.OdometerStop = 0F;
			this.EppPoHead.Size = new Size(952, 111);
			this.EppPoHead.TabIndex = 5;
			this.EppPoHead.VehicleName = "";
			// 
			// ColumnLp
			// 
			this.ColumnLp.Frozen = true;
			this.ColumnLp.HeaderText = "Lp.";
			this.ColumnLp.Name = "ColumnLp";
			this.ColumnLp.ReadOnly = true;
			this.ColumnLp.Resizable = DataGridViewTriState.False;
			this.ColumnLp.SortMode = DataGridViewColumnSortMode.Programmatic;
			this.ColumnLp.Width = 50;
			// 
			// ColumnDate
			// 
			dataGridViewCellStyle2.Format = "yyyy-MM-dd, ddd";
			dataGridViewCellStyle2.NullValue = null;
			this.ColumnDate.DefaultCellStyle = dataGridViewCellStyle2;
			this.ColumnDate.HeaderText = "Data wyjazdu";
			this.ColumnDate.MinimumWidth = 50;
			this.ColumnDate.Name = "ColumnDate";
			this.ColumnDate.ReadOnly = true;
			this.ColumnDate.Resizable = DataGridViewTriState.True;
			this.ColumnDate.SortMode = DataGridViewColumnSortMode.Programmatic;
			this.ColumnDate.Width = 85;
			// 
			// ColumnTarget
			// 
			this.ColumnTarget.HeaderText = "Cel wyjazdu";
			this.ColumnTarget.Name = "ColumnTarget";
			this.ColumnTarget.ReadOnly = true;
			this.ColumnTarget.SortMode = DataGridViewColumnSortMode.Programmatic;
			this.ColumnTarget.Width = 120;
			// 
			// ColumnFrom
			// 
			dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
			this.ColumnFrom.DefaultCellStyle = dataGridViewCellStyle3;
			this.ColumnFrom.HeaderText = "Skąd";
			this.ColumnFrom.Name = "ColumnFrom";
			this.ColumnFrom.ReadOnly = true;
			this.ColumnFrom.Resizable = DataGridViewTriState.True;
			this.ColumnFrom.SortMode = DataGridViewColumnSortMode.Programmatic;
			this.ColumnFrom.TextLineAlignment = StringAlignment.Near;
			this.ColumnFrom.Width = 200;
			this.ColumnFrom.WordWrap = true;
			// 
			// ColumnTo
			// 
			dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleLeft;
			this.ColumnTo.DefaultCellStyle = dataGridViewCellStyle4;
			this.ColumnTo.HeaderText = "Dokąd";
			this.ColumnTo.Name = "ColumnTo";
			this.ColumnTo.ReadOnly = true;
			this.ColumnTo.Resizable = DataGridViewTriState.True;
			this.ColumnTo.SortMode = DataGridViewColumnSortMode.Programmatic;
			this.ColumnTo.Width = 200;
			// 
			// ColumnDistance
			// 
			this.ColumnDistance.BackgroundStyle.Class = "DataGridViewNumericBorder";
			this.ColumnDistance.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			dataGridViewCellStyle5.Alignment = DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle5.Format = "F1";
			this.ColumnDistance.DefaultCellStyle = dataGridViewCellStyle5;
			this.ColumnDistance.DisplayFormat = "F1";
			this.ColumnDistance.HeaderText = "Liczba km";
			this.ColumnDistance.Increment = 1D;
			this.ColumnDistance.MinimumWidth = 40;
			this.ColumnDistance.Name = "ColumnDistance";
			this.ColumnDistance.ReadOnly = true;
			this.ColumnDistance.Resizable = DataGridViewTriState.True;
			this.ColumnDistance.SortMode = DataGridViewColumnSortMode.Programmatic;
			this.ColumnDistance.Width = 80;
			// 
			// ColumnWorker
			// 
			dataGridViewCellStyle6.Format = "F1";
			this.ColumnWorker.DefaultCellStyle = dataGridViewCellStyle6;
			this.ColumnWorker.HeaderText = "Imię nazwisko";
			this.ColumnWorker.Name = "ColumnWorker";
			this.ColumnWorker.ReadOnly = true;
			this.ColumnWorker.SortMode = DataGridViewColumnSortMode.Programmatic;
			this.ColumnWorker.Width = 130;
			// 
			// ColumnCounterStartRoute
			// 
			this.ColumnCounterStartRoute.HeaderText = "Stan licznika na początek trasy";
			this.ColumnCounterStartRoute.Name = "ColumnCounterStartRoute";
			this.ColumnCounterStartRoute.ReadOnly = true;
			this.ColumnCounterStartRoute.SortMode = DataGridViewColumnSortMode.Programmatic;
			// 
			// ColumnCount
			// 
			this.ColumnCount.HeaderText = "Stan licznika na koniec trasy";
			this.ColumnCount.Name = "ColumnCount";
			this.ColumnCount.ReadOnly = true;
			this.ColumnCount.SortMode = DataGridViewColumnSortMode.Programmatic;
			// 
			// ColumnSign
			// 
			this.ColumnSign.HeaderText = "Podpis kierowcy";
			this.ColumnSign.Name = "ColumnSign";
			this.ColumnSign.ReadOnly = true;
			this.ColumnSign.SortMode = DataGridViewColumnSortMode.Programmatic;
			// 
			// EppPoTable
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.ClientSize = new Size(952, 387);
			this.Controls.Add(this.Grid);
			this.Controls.Add(this.EppPoHead);
			this.Name = "EppPoTable";
			((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
			this.contextMenuStrip1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region Zmiana opisu
		/// <summary>
		/// Bound to CellContentDoubleClick, so only a double-click on cell content opens the
		/// description dialog.
		/// </summary>
		private void Grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			OnSetDescriptionClick(null, null);
		}

		/// <summary>
		/// Merges the selected routes into one description covering the earliest RouteStart to the
		/// latest RouteStop, with their summed distance. The first non-null driver and target in
		/// selection order become the dialog's defaults.
		/// </summary>
		internal void OnSetDescriptionClick(object sender, EventArgs e)
		{
			if (!CheckSelectedRecords()) return;
			
			int idDriver = 0;
			double distance = 0d;
			string desc = "";
			DateTime rstart = DateTime.MaxValue;
			DateTime rstop = DateTime.MinValue;

			int[] indexes = new int[Grid.SelectedRows.Count];
			int i = 0;
			int idEventDesc = 0;
			foreach (DataGridViewRow r in Grid.SelectedRows)
			{
				DataRow dr = (DataRow)r.Tag;
				if (dr != null)
				{
					if (rstart > (DateTime)dr["RouteStart"])
						rstart = (DateTime)dr["RouteStart"];
					if (rstop < (DateTime)dr["RouteStop"])
						rstop = (DateTime)dr["RouteStop"];

					// Rows after the first reset this to 0. With several rows selected,
					// CheckSelectedRecords has already rejected any row that has a description, so
					// only a single selected row can lead to ModEventDesc.
					if (i == 0 && dr["IdEventDesc"] != DBNull.Value)
						idEventDesc = (int)dr["IdEventDesc"];
					else
						idEventDesc = 0;
					
					if (idDriver == 0 && dr["IdWorker"] != DBNull.Value)
						idDriver = (int)dr["IdWorker"];
					if (string.IsNullOrEmpty(desc) && dr["RouteTarget"] != DBNull.Value)
						desc = (string)dr["RouteTarget"];

					if (dr["Distance"] != DBNull.Value)
						distance += (double)dr["Distance"];

					indexes[i++] = r.Index;
				}
			}

			// Sorting puts the topmost selected row in indexes[0], and that row receives the
			// merged result.
			Array.Sort(indexes);
			EventDescForm descWindow = new EventDescForm();
			descWindow.Distance = (float)distance;
			descWindow.IdDriver = idDriver;
			descWindow.EventDesc = string.IsNullOrEmpty(desc) ? mParams.DefaultDescription : desc;
			if (descWindow.ShowDialog(ParentReportForm) != DialogResult.OK)
				return;

			if (idEventDesc == 0)
			{
				DataRow r = mReportData.SetEventDesc(rstart, rstop, descWindow.Distance, descWindow.IdDriver, descWindow.EventDesc);
				if (r != null)
				{
					SetupRow(Grid.Rows[indexes[0]], r, false);
					// Removes rows from the bottom up so earlier removals don't shift indexes
					// still to be removed: for selected rows 3, 4 and 5, row 3 is rewritten and
					// then 5 and 4 are removed.
					for (int k = i - 1; k > 0; k--)
						Grid.Rows.RemoveAt(indexes[k]);
					RefreshRows();
				}
			}
			else
			{
				DataRow r = mReportData.ModEventDesc(idEventDesc, descWindow.Distance, descWindow.IdDriver, descWindow.EventDesc);
				if (r != null)
				{
					SetupRow(Grid.Rows[indexes[0]], r, false);
					RefreshRows();
				}
			}
		}
		#endregion
		#region Kasowanie opisu

		/// <summary>
		/// Requires exactly one selected route that has a description and asks for confirmation
		/// before deleting it.
		/// </summary>
		private void OnDelDescriptionClick(object sender, EventArgs e)
		{
			if (Grid.SelectedRows.Count != 1)
			{
				TorlafenMessageBox.Show(LC.Localizer["Messages.SelectRouteWithDesc"],
					LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				return;
			}

			DataRow drow = (DataRow)Grid.SelectedRows[0].Tag;
			if (drow == null || drow["IdEventDesc"] == DBNull.Value)
			{
				TorlafenMessageBox.Show(LC.Localizer["Messages.SelectRouteWithDesc"],
					LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				return;
			}

			if (TorlafenMessageBox.Show(LC.Localizer["Messages.DelEventDescQuery"],
				LC.Localizer["Messages.Question"], MessageBoxButtons.YesNo, MessageBoxIconA.Question)
				!= DialogResult.Yes) return;

			if (mReportData.DelEventDesc((int)drow["IdEventDesc"]))
			{
				if (Generate != null)
					Generate(null, new EventArgs());
			}
		}
		#endregion

		/// <summary>
		/// Zero rows fail. One row must be a route and may already have a description. Several rows
		/// must all be routes without descriptions and must sit in consecutive grid positions.
		/// </summary>
		private bool CheckSelectedRecords()
		{
			if (Grid.SelectedRows.Count == 0)
			{
				TorlafenMessageBox.Show(LC.Localizer["Messages.NoSelRoutesToDesc"],
					LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				return false;
			}
			else if (Grid.SelectedRows.Count == 1)
			{
				DataRow row = (DataRow)Grid.SelectedRows[0].Tag;
				if (row == null)
				{
					TorlafenMessageBox.Show(LC.Localizer["Messages.NoSelRoutesToDesc"],
						LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
					return false;
				}
			}
			else
			{
				int[] indexes = new int[Grid.SelectedRows.Count];
				int len = 0;
				foreach (DataGridViewRow r in Grid.SelectedRows)
				{
					DataRow dr = (DataRow)r.Tag;
					if (dr != null)
					{
						if (dr["IdEventDesc"] != DBNull.Value)
						{
							TorlafenMessageBox.Show(LC.Localizer["Messages.ToManyRoutesToChangeDesc"],
								LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
							return false;
						}
						indexes[len++] = r.Index;
					}
				}
				Array.Sort(indexes);
				// Walks the sorted indexes from the end and fails on any gap: for indexes 2, 3 and
				// 5, the check 5 - 3 = 2 is greater than 1, so the selection is rejected.
				while (--len > 0)
					if (indexes[len] - indexes[len - 1] > 1)
					{
						TorlafenMessageBox.Show(LC.Localizer["Messages.SelContinueRouteToDesc"],
							LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
						return false;
					}
				// Null-tag rows are skipped when indexes are collected above, so selecting the
				// last route together with the sum row passes the gap check and is only rejected
				// here.
				foreach (DataGridViewRow r in Grid.SelectedRows)
				{
					DataRow dr = (DataRow)r.Tag;
					if (dr == null)
					{
						TorlafenMessageBox.Show(LC.Localizer["Messages.SelContinueRouteToDesc"],
							LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
						return false;
					}
				}
			}

			return true;
		}

        private void Grid_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

		/// <summary>
		/// Ustaw tytuł raportu
		/// </summary>
		public void SetReportTitle()
		{
			this.ReportTitle = string.Format("{0}", LC.Localizer["UserReports.EPP_PO_Label"]);
			// Adds a leading space before the vehicle name and leaves the tab text empty until
			// parameters exist.
			this.TabText = mParams != null ? " " + mParams.VehicleName : "";
		}
	}
}
