/*
 * Shows a table report of one worker's routes over a period, each marked as a private or business
 * trip, and lets the user reclassify routes, attach notes, and open maps or related reports from a
 * context menu. InitContent must run first: it builds the columns, the menu and the IndexNames
 * list, and the handlers below read each row's Tag list by position in the same order as that
 * list. SetContent then stores the parameters and fills the table from ReportData.ResultTable,
 * which must already be assigned. Menu commands arrive in AfterMenuClik. Reclassification goes
 * through ModEventsChanges and ModEventChange, which call a stored procedure and write its result
 * back to the Tag list, the DataTable row and the visible cell so the three stay in step.
 */
using Torlafen.CommonComp;
using Torlafen.DataTypes;
using Torlafen.DBTools;
using Torlafen.GpsReports;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.MapControl;
using Torlafen.Plugins;
using Torlafen.Reports;
using Torlafen.ResData.Properties;
using Torlafen.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using FentaTo.Log;
using XPTable.Events;
using XPTable.Models;
using XPTable.Renderers;

namespace Torlafen.UserReports
{
	using CardFiles = Torlafen.DataTypes.CardFiles;
	public class JpJsWTable : ReportContent, ILocalizable, IFormInitialize
	{
		private IContainer components;
		private FBaseDockReport mParentForm;
		/// <summary>
		/// Set by SetContent and read by the sub-report openers, the map parameter builders and the
		/// context menu, so those paths assume SetContent has already run.
		/// </summary>
		private JpJsWParamsObj mParams;
		private RepHeader JpJsWHead;
		private BrwsTableDs TableView;
		private JpJsWDataSet mReportData;
		public JpJsWDataSet ReportData
		{
			get { return mReportData; }
			set { mReportData = value; }
		}
		public JpJsWParamsObj Params
		{
			get { return mParams; }
			set { mParams = value; }
		}
		/// <summary>
		/// Index of the Note column, captured in InitContent after all columns are added;
		/// AfterMenuClik writes edited notes into this cell.
		/// </summary>
		private int mNoteColumnNr = 0;

		/// <summary>
		/// This constructor leaves mParentForm unset. Opening sub-reports and sending selection
		/// notifications use mParentForm, so those paths need the constructor that takes the
		/// parent.
		/// </summary>
		public JpJsWTable()
		{
			InitializeComponent();
			Header = JpJsWHead;
			Localize();
		}
		public JpJsWTable(FBaseDockReport parent)
			: base(parent, ContentType.BrowseTable)
		{
			mParentForm = parent;
			InitializeComponent();
			Header = JpJsWHead;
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
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.JpJsWHead = new RepHeader();
			this.TableView = new BrwsTableDs(this.components);
			((System.ComponentModel.ISupportInitialize)(this.TableView)).BeginInit();
			this.SuspendLayout();
			this.JpJsWHead.BackColor = System.Drawing.Color.White;
			this.JpJsWHead.Dock = System.Windows.Forms.DockStyle.Top;
			this.JpJsWHead.Location = new System.Drawing.Point(0, 0);
			this.JpJsWHead.MainDescName = "Pojazd";
			this.JpJsWHead.Name = "JpJsWHead";
			this.JpJsWHead.ReportTitle = null;
			this.JpJsWHead.Size = new System.Drawing.Size(567, 26);
			this.JpJsWHead.TabIndex = 5;
			this.TableView.AlternatingRowColor = System.Drawing.Color.WhiteSmoke;
			this.TableView.BackSummary = System.Drawing.Color.Beige;
			this.TableView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TableView.FontSummary = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.TableView.ForeSummary = System.Drawing.SystemColors.WindowText;
			this.TableView.FullRowSelect = true;
			this.TableView.GridLines = XPTable.Models.GridLines.Both;
			this.TableView.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.TableView.IndexCol = -1;
			this.TableView.IndexNameCol = null;
			this.TableView.Location = new System.Drawing.Point(0, 26);
			this.TableView.MultiSelect = true;
			this.TableView.Name = "TableView";
			this.TableView.NoItemsText = "";
			this.TableView.ShowSummary = true;
			this.TableView.Size = new System.Drawing.Size(567, 528);
			this.TableView.SortedColumnBackColor = System.Drawing.Color.Transparent;
			this.TableView.TabIndex = 6;
			this.TableView.Text = "brwsTableDs1";
			this.TableView.SelectionChanged += new XPTable.Events.SelectionEventHandler(this.TableView_SelectionChanged);
			this.TableView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TableView_KeyDown);
			// 
			// JpJsWTable
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(567, 554);
			this.Controls.Add(this.TableView);
			this.Controls.Add(this.JpJsWHead);
			this.DoubleBuffered = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "JpJsWTable";
			((System.ComponentModel.ISupportInitialize)(this.TableView)).EndInit();
			this.ResumeLayout(false);

		}

		#region IFormInitialize Members
		/// <summary>
		/// Column order matters: the JPJS column must stay at index 2, because GetToolTipForCell
		/// and ModEventsChanges address it by that number, and Note must stay last for
		/// mNoteColumnNr.
		/// </summary>
		public override bool InitContent()
		{
			BrwsTable = TableView;
			TableView.ColumnModel.HeaderHeight = 32;
			Header = JpJsWHead;
			string accuracy = GetAccuracy();

			// Prepare columns
			bool hasAnyLocationColumn = false;
			AddColumn(new TextColumn(LC.Localizer["StdReports.ColVehicle"], 120), "WrkName");
			Column column = AddColumn(new UTCColumn(LC.Localizer["StdReports.ColDate"], 75), "RouteStart", "dd-MM-yyyy");
			column.Alignment = ColumnAlignment.Center;
			column = AddColumn(new TextColumn(LC.Localizer["StdReports.ColJPJS"], 100), "JPJS");
			column.Alignment = ColumnAlignment.Center;
			column = AddColumn(new UTCColumn(LC.Localizer["StdReports.ColRouteStartHour"], 75), "RouteStart", "HH:mm:ss");
			column.Alignment = ColumnAlignment.Center;
			column = AddColumn(new TextColumn(LC.Localizer["StdReports.ColRouteStopHour"], 75), "RouteStopString");
			column.Alignment = ColumnAlignment.Center;
			column = AddColumn(new TextColumn(LC.Localizer["StdReports.ColRouteStartPoz"], 200), "RouteStartPozHtml");
			column.Alignment = ColumnAlignment.Left;
			column.Renderer = new GTextRenderer(true, GTextWrapMode.WrapToNextLine);
			// Row height below grows only when at least one of the two position columns is
			// visible, because those cells wrap multi-line address text.
			if (column.Visible)
				hasAnyLocationColumn = true;
			column = AddColumn(new TextColumn(LC.Localizer["StdReports.ColRouteStopPoz"], 200), "RouteStopPozHtml");
			column.Alignment = ColumnAlignment.Left;
			column.Renderer = new GTextRenderer(true, GTextWrapMode.WrapToNextLine);
			if (column.Visible)
				hasAnyLocationColumn = true;
			column = AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColOneRouteLen"], 75), "Distance", true, accuracy);
			column.Alignment = ColumnAlignment.Center;
			column = AddColumn(new TimeSpanColumn(LC.Localizer["StdReports.ColOneRouteTime"], 75), "RouteTime", true);
			column.Alignment = ColumnAlignment.Center;
			column = AddColumn(new TimeSpanColumn(LC.Localizer["StdReports.ColOneLayoverTime"], 75), "StopTime", true);
			column.Alignment = ColumnAlignment.Center;
			column = AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColAvgSpeed"], 90), "AvgSpeed", true, "F1");
			column.Alignment = ColumnAlignment.Center;
			// Average speed gets a named summary algorithm rather than a plain total, since
			// summing per-route averages would be meaningless.
			TableView.ColumnAlgorithm(column, "AverageSpeedSummary");
			column = AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColMaxSpeed"], 90), "MaxSpeed", true, "F1");
			column.Alignment = ColumnAlignment.Center;
			TableView.ColumnAlgorithm(column, "max");

			column = AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColFuelUsed"], 100), "FUsed", true, "F1");
			column.Alignment = ColumnAlignment.Center;
			// CustomCell blanks fuel values on rows whose ShowFuelInfo flag is not true.
			TableView.ColumnCustomCell(column, CustomCell);

			column = AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColFuelAvgUseKm"], 100), "FUsageKM", true, "F1");
			column.Alignment = ColumnAlignment.Center;
			// The fuel-per-distance summary is an expression over the FUsed and Distance columns,
			// not a total of the per-row values.
			TableView.ColumnAlgorithm(column, "100 FUsed Distance / *");
			TableView.ColumnCustomCell(column, CustomCell);

			column = AddColumn(new TextColumn(LC.Localizer["StdReports.ColEventNote"], 100), "Note");
			column.Alignment = ColumnAlignment.Left;
			// ColumnCount - 1 is the index of the Note column just added.
			mNoteColumnNr = TableView.ColumnCount - 1;

			// The command symbols passed here, such as edit_js, note and start_map, are the
			// strings AfterMenuClik compares against after lowercasing.
			AddItemMenu("edit_js", "Zmień na trasę służbową", "edit_js", Resources.Edit16);
			AddItemMenu("edit_jp", "Zmień na trasę prywatną", "edit_jp", Resources.Edit16);
			if (AGS.IsMapsModuleLoaded)
				AddItemMenu("FormReportsMap", true);
			if (AGS.IsMapsModuleLoaded)
				AddItemMenu("FormClientAreasMap", false);
			if (AGS.IsMapsModuleLoaded)
				AddItemMenu("FormReportsMap", false, LC.Localizer["StdReports.ShowAllOnMap"], "ShowAllOnMap");
			AddItemMenu("rslot_po", "Odcinki tras dla pojazdu", "rslot_po", Resources.ReportGPS16_2);
			AddItemMenu("RSLOT_WO", "Odcinki tras dla pracownika", "RSLOT_WO", Resources.ReportGPS16_2);
			AddItemMenu("asp_po", "Analiza parametrów dla pojazdu", "asp_po", Resources.Diagram16);
			AddItemMenu("note", "Notatka", "note", Resources.XMLView16);
			AddItemMenu("start_map", "Pokaż start na mapie zewnętrznej", "start_map", Resources.GoToMap16);
			AddItemMenu("stop_map", "Pokaż koniec na mapie zewnętrznej", "stop_map", Resources.GoToMap16);
			AddItemMenu("street", "Pokaż postój w 3D", "street", Resources.GoToMap16);
			

			// Example: with HTMLLines 4, lines becomes 5, or 7 when ShowAreas is on, giving a row
			// height of 80 or 112 pixels. HTMLLines is read from config only once, while it is
			// still 0.
			if (AGS.IsMapsModuleLoaded && hasAnyLocationColumn)
			{
				if (AGS.HTMLLines == 0)
					AGS.HTMLLines = AGS.Config.GetValue("/Main/Degeocode/HTMLLines", 4);
				int lines = AGS.HTMLLines + 1; // One line more than degeocoder
				if (AGS.Config.GetValue("/Reports/RSLOT_PO/ShowAreas", false))
					lines += 2;
				TableView.TableModel.RowHeight = 16 * lines; // Each GC address row is larger!
			}
			else
				if (AGS.Config.GetValue("/Reports/RSLOT_PO/ShowAreas", false))
				{
					TableView.TableModel.RowHeight = 48;
				}
				else TableView.TableModel.RowHeight = 32;

			TableView.ContextMenuStrip = ContextPopMenu;

			// The order of these names sets the positions in each row's Tag list: 0 IdEvent, 1
			// RouteStart, 2 RouteStop, 3 AvgSpeed, 4 Distance, 5 NextRouteStart, 6 Note, 8
			// RouteStopPozHtml, 9 StopInArea, 10 to 13 start and stop coordinates, 14
			// idMeasureObject, 15 WrkName, 16 IsJP, 17 IdAttribute. Inserting or reordering
			// entries shifts every numeric index used below.
			TableView.IndexNames.Add("IdEvent");
			TableView.IndexNames.Add("RouteStart");
			TableView.IndexNames.Add("RouteStop");
			TableView.IndexNames.Add("AvgSpeed");
			TableView.IndexNames.Add("Distance");
			TableView.IndexNames.Add("NextRouteStart");
			TableView.IndexNames.Add("Note");
			TableView.IndexNames.Add("Counter");
			TableView.IndexNames.Add("RouteStopPozHtml");
			TableView.IndexNames.Add("StopInArea");
			TableView.IndexNames.Add("LatitudeStart");
			TableView.IndexNames.Add("LongitudeStart");
			TableView.IndexNames.Add("LatitudeStop");
			TableView.IndexNames.Add("LongitudeStop");
			TableView.IndexNames.Add("idMeasureObject");
			TableView.IndexNames.Add("WrkName");
			TableView.IndexNames.Add("IsJP");
			TableView.IndexNames.Add("IdAttribute");
			ReportElements.SetTableStyle(BrwsTable);

			TableView.EnableToolTips = true;
			TableView.ToolTipAutoPopDelay = 10000;
			TableView.ToolTipInitialDelay = 100;
			// A row counts as changed, and is highlighted, whenever its ChangeDate is not null.
			// ModEventsChanges sets ChangeDate, so edited rows stay highlighted.
			TableView.ShouldHighligtRow = (row) => { return !DBNull.Value.Equals(row["ChangeDate"]); };
			TableView.ToolTipForCell = GetToolTipForCell;

			// Add event handlers
			ContextPopMenu.Opening += new CancelEventHandler(ContextMenu_Popup);

			// Called before any parameters exist, so the title at this point carries only the
			// label.
			SetReportTitle();
			ClearContent();
			InitBrwsTableColumnsHints();
			return true;
		}

		/// <summary>
		/// Rows whose ShowFuelInfo is null or false show an empty cell instead of a fuel figure.
		/// </summary>
		private void CustomCell(DataRow row, Cell cell)
		{
			const string ShowFuelInfo = "ShowFuelInfo";
			if (row[ShowFuelInfo] == DBNull.Value || !(bool)row[ShowFuelInfo])
				cell.Data = null;
		}

		/// <summary>
		/// Returns a change description only for column 2, the JPJS column, and only on rows that
		/// record which user changed them; every other cell gets null. The method expects
		/// ChangeDate to be set whenever ChangedByIdUser is.
		/// </summary>
		private string GetToolTipForCell(DataRow row, int colIndex)
		{
			if (colIndex == 2 && !DBNull.Value.Equals(row["ChangedByIdUser"]))
			{
				string compName = !DBNull.Value.Equals(row["MachineName"]) ? (string)row["MachineName"] : "";
				// Stays " - " when the user or worker cannot be found, so after Trim the tooltip
				// shows "-" in place of a worker name.
				string workerName = " - ";
				string dbUserName = "";
				bool nowJp = (int)row["IsJP"] == 1; // Desc said it's changed from type
				const string toJpDesc = "służbowej na prywatną";
				const string fromJpDesc = "prywatnej na służbową";
				// The database user name comes from the user cache, and the worker's full name
				// from the worker cache through that user's IdUser. A missing cache or entry
				// simply leaves the defaults.
				UserCache cUsers = AGS.CacheMgr.GetCache(CardFiles.User) as UserCache;
				if (cUsers != null)
				{
					UserCacheObj dbUser = cUsers.TryGetItem((int)row["ChangedByIdUser"]);
					if (dbUser != null)
					{
						dbUserName = dbUser.UserName;
						if (dbUser.IdUser.HasValue)
						{
							WorkersCache cWorkers = AGS.CacheMgr.GetCache(CardFiles.Workers) as WorkersCache;
							if (cWorkers != null)
							{
								WorkerCacheObj worker = cWorkers.TryGetItem(dbUser.IdUser.Value);
								if (worker != null)
									workerName = string.Format("{0} {1}", worker.Name, worker.LastName);
							}
						}
					}
				}
				return string.Format("{0:yyyy-MM-dd HH:mm:ss} - {1} ({2}, {3}) zmieniono z trasy {4}",
					(DateTime)row["ChangeDate"], dbUserName, workerName.Trim(), compName.Trim(), nowJp ? toJpDesc : fromJpDesc);
			}
			return null;
		}

		/// <summary>
		/// Menu state follows only the first selected row, except that the edit entries stay
		/// enabled whenever several rows are selected, leaving ModEventsChanges to skip rows that
		/// already have the target type.
		/// </summary>
		private void ContextMenu_Popup(object sender, EventArgs e)
		{
			int selCount = BrwsTable.TableModel.Selections.SelectedItems.Length;
			if (selCount == 0) return;
			bool single = selCount == 1;
			Row row = BrwsTable.TableModel.Selections.SelectedItems[0];

			if (row.Tag == null) return;

			object isJPObj = BrwsTable.GetCellData(row, "IsJP");
			// A route counts as automatic when it carries an IdAttribute or its type is Unknown,
			// and automatic routes hide both edit entries.
			bool isAutomatic = BrwsTable.GetCellData(row, "IdAttribute") != DBNull.Value;
			if (!isAutomatic && isJPObj != DBNull.Value && ((ERouteType)isJPObj) == ERouteType.Unknown)
				isAutomatic = true; // Ty w przypadku braku trasy - po zakończeniu cyklu

			ContextPopMenu.Items["edit_jp"].Visible = ContextPopMenu.Items["edit_js"].Visible = !isAutomatic;

			// With one row selected, the edit_jp entry is enabled only when IsJP is 0 and edit_js
			// only when IsJP is 1, so each entry offers only the change to the other type.
			ContextPopMenu.Items["edit_jp"].Enabled = !single || (isJPObj is int && (int)isJPObj == 0);
			ContextPopMenu.Items["edit_js"].Enabled = !single || (isJPObj is int && (int)isJPObj == 1);

			ContextPopMenu.Items["rslot_po"].Enabled = single;
			// The worker report depends only on the worker id in the parameters, not on which rows
			// are selected.
			ContextPopMenu.Items["RSLOT_WO"].Enabled = mParams.WorkerID > 0;
			ContextPopMenu.Items["asp_po"].Enabled = single;
			ContextPopMenu.Items["start_map"].Enabled = single;
			ContextPopMenu.Items["stop_map"].Enabled = single;
			ContextPopMenu.Items["street"].Enabled = single;
		}

		/// <summary>
		/// Builds a menu item with the car image whose click opens the RSLOT_PO report for the
		/// given vehicle id and name.
		/// </summary>
		private ToolStripMenuItem GetVehicleToolStripItem(int idMO, string name)
		{
			ToolStripMenuItem mi = new ToolStripMenuItem() { Image = Resources.Car, Text = name, Tag = idMO };
			mi.Click += (s, e) => { OpenRSLOT_POReport(idMO, name); };
			return mi;
		}
		#endregion

		#region ITorlafenDynRuntime Members
		public override void Localize()
		{
			if (LC.Localizer != null)
			{
				JpJsWHead.MainDescName = LC.Localizer["Common.LabVehicle"];
			}
		}
		#endregion

		#region IReportContainer Members
		public override void ClearContent()
		{
			JpJsWHead.ClearContent();
			TableView.BeginUpdate();
			TableView.ClearRows();
			TableView.EndUpdate();
		}
		/// <summary>
		/// ReportData must be assigned before this call, because its ResultTable fills the table.
		/// Header dates are shown in local time, while mParams keeps the values that are passed on
		/// to the sub-reports.
		/// </summary>
		public override void SetContent(IReportParameters param)
		{
			mParams = (JpJsWParamsObj)param;

			// Setup header
			JpJsWHead.DateFrom = mParams.DateStart.ToLocalTime();
			JpJsWHead.DateTo = mParams.DateStop.ToLocalTime();
			JpJsWHead.MainName = mParams.WorkerName;

			// Setup table
			TableView.BeginUpdate();
			TableView.AddRows(mReportData.ResultTable);
			TableView.EndUpdate();
			// Filling grid
			SetReportTitle();
		}

		#endregion

		#region IDynContent Members
		/// <summary>
		/// Dispatches on the lowercased command symbol. Commands that need row data use the first
		/// selected row and return quietly when its Tag or a required tag value is null.
		/// </summary>
		public override void AfterMenuClik(object sp)
		{
			int selCount = BrwsTable.TableModel.Selections.SelectedItems.Length;
			if (selCount < 1) return;
			string param = sp as string;
			string srcDesc = "";
			List<int> eventIds = new List<int>();

			if (param.ToLower() == "note")
			{
				FormEventNote dlg;

				// For a single row, its existing note becomes the text the dialog starts with.
				// With several rows selected the dialog starts empty and the result applies to
				// every collected event id.
				if (selCount == 1)
				{
					Row row = BrwsTable.TableModel.Selections.SelectedItems[0];
					if (row.Tag == null) return;

					IList tags = (IList)row.Tag;
					if (tags[0] == DBNull.Value) return;

					eventIds.Add((int)tags[0]);
					srcDesc = tags[6] != DBNull.Value ? (string)tags[6] : "";
				}
				else
				{
					foreach (Row selRow in BrwsTable.TableModel.Selections.SelectedItems)
					{
						if (selRow.Tag != null)
						{
							IList tags = (IList)selRow.Tag;
							if (tags[0] != DBNull.Value)
								eventIds.Add((int)tags[0]);
						}
					}
				}
				if (eventIds.Count < 1) return;
				dlg = new FormEventNote(srcDesc, eventIds);
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					// After OK, the new note is written to the visible cell, the Tag list and
					// every DataTable row whose IdEvent was edited, so later reads of any of them
					// agree.
					foreach (Row selRow in BrwsTable.TableModel.Selections.SelectedItems)
					{
						selRow.Cells[mNoteColumnNr].Text = dlg.Note;
						if (selRow.Tag != null)
						{
							IList tags = (IList)selRow.Tag;
							tags[6] = dlg.Note;
						}
					}

					foreach (DataRow row in ReportData.ResultTable.Rows)
						if (!DBNull.Value.Equals(row["IdEvent"]))
						{
							int idEvent = (int)row["IdEvent"];
							if (eventIds.Contains(idEvent))
								row["Note"] = dlg.Note;
						}

				}
			}
			else if (param.ToLower() == "start_map")
			{
				Row row = BrwsTable.TableModel.Selections.SelectedItems[0];
				if (row.Tag == null) return;
				IList tags = (IList)row.Tag;

				// Tags 10 and 11 hold the start latitude and longitude. LonLat takes longitude
				// first.
				if (tags[10] == DBNull.Value || tags[11] == DBNull.Value) return;
				double lat = (double)tags[10];
				double lon = (double)tags[11];

				ShowOutSideMap(new LonLat(lon, lat));
			}
			else if (param.ToLower() == "stop_map")
			{
				Row row = BrwsTable.TableModel.Selections.SelectedItems[0];
				if (row.Tag == null) return;
				IList tags = (IList)row.Tag;

				// Tags 12 and 13 hold the stop coordinates; the "street" command below uses them
				// as well.
				if (tags[12] == DBNull.Value || tags[13] == DBNull.Value) return;
				double lat = (double)tags[12];
				double lon = (double)tags[13];

				ShowOutSideMap(new LonLat(lon, lat));
			}
			else if (param.ToLower() == "street")
			{
				Row row = BrwsTable.TableModel.Selections.SelectedItems[0];
				if (row.Tag == null) return;
				IList tags = (IList)row.Tag;

				if (tags[12] == DBNull.Value || tags[13] == DBNull.Value) return;
				double lat = (double)tags[12];
				double lon = (double)tags[13];

				ShowOut3DView(new LonLat(lon, lat));
			}
			else if (param.ToLower() == "rslot_po")
			{
				Row row = BrwsTable.TableModel.Selections.SelectedItems[0];
				if (row.Tag == null) return;
				IList tags = (IList)row.Tag;
				// The vehicle id and name come from tags 14 and 15; a missing value for either
				// cancels the command.
				if (tags[14] == DBNull.Value || tags[15] == DBNull.Value) return;
				int idMO = (int)tags[14];
				string vName = (string)tags[15];
				OpenRSLOT_POReport(idMO, vName);
			}
			else if (param.ToLower() == "rslot_wo")
			{
				OpenRSLOT_WOReport();
			}
			else if (param.ToLower() == "asp_po")
			{
				Row row = BrwsTable.TableModel.Selections.SelectedItems[0];
				if (row.Tag == null) return;
				IList tags = (IList)row.Tag;
				if (tags[14] == DBNull.Value || tags[15] == DBNull.Value) return;
				int idMO = (int)tags[14];
				string vName = (string)tags[15];
				OpenASP_POReport(idMO, vName);
			}
			else if (param.ToLower() == "edit_js")
			{
				// Reclassification needs the JPJS_W form to exist and the user's rights on it to
				// be exactly OnlyEdit; otherwise a warning is shown instead.
				FormInfo form = AGS.GetFormByName("JPJS_W");
				if (form != null && AGS.Glob.User.HasAccessToEditForm(form) == EObjectRights.OnlyEdit)
					ModEventsChanges(false);
				else TorlafenMessageBox.Show("Brak uprawnień do tej czynności", LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Exclamation);
			}
			else if (param.ToLower() == "edit_jp")
			{
				FormInfo form = AGS.GetFormByName("JPJS_W");
				if (form != null && AGS.Glob.User.HasAccessToEditForm(form) == EObjectRights.OnlyEdit)
					ModEventsChanges(true);
				else TorlafenMessageBox.Show("Brak uprawnień do tej czynności", LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Exclamation);
			}
		}


		/// <summary>
		/// toJP true turns routes into private ones (IsJP 1) and false into business ones. Example:
		/// a row with IsJP 0 and toJP true passes the check because (0 == 1) differs from true, and
		/// is sent with the private aggregation id.
		/// </summary>
		private void ModEventsChanges(bool toJP)
		{
			int privateAgrId, businessAgrId;
			GetaggregIds(out privateAgrId, out businessAgrId);

			foreach (Row selRow in BrwsTable.TableModel.Selections.SelectedItems)
			{
				if (selRow.Tag != null)
				{
					IList tags = (IList)selRow.Tag;
					// Rows are skipped when they are automatic (tag 17 set), when either
					// aggregation id was not found (still -1), or when IdEvent or IsJP is null.
					if (tags[17] == DBNull.Value && privateAgrId >= 0 && businessAgrId >= 0 && tags[0] != DBNull.Value && tags[16] != DBNull.Value)
					{
						int idEvent = (int)tags[0];
						if (((int)tags[16] == 1) != toJP) // Different value
						{
							EventChange repl = ModEventChange(idEvent, toJP ? privateAgrId : businessAgrId);
							if (repl != null && (repl.idAggrValue.HasValue || repl.intValue.HasValue))
							{
								// The new type is taken from what the procedure returned, not from
								// the request: a returned aggregation id equal to the private id
								// means private. When neither value came back, the row is left as
								// it was.
								bool newVal = repl.idAggrValue.HasValue ? repl.idAggrValue == privateAgrId :
									repl.intValue.Value == 0;
								tags[16] = newVal ? 1 : 0;
								foreach (DataRow dRow in ReportData.ResultTable.Rows)
									if (!DBNull.Value.Equals(dRow["IdEvent"]) && (int)dRow["IdEvent"] == idEvent)
									{
										dRow["IsJP"] = newVal;
										dRow["JPJS"] = newVal ? "Trasa prywatna" : "Trasa służbowa";
										dRow["ChangedByIdUser"] = repl.IdDbUser;
										dRow["ChangeDate"] = repl.ChangeDate.ToLocalTime();
										dRow["MachineName"] = repl.MachineName;
										selRow.Cells[2].Data = (string)dRow["JPJS"];
										selRow.Cells[2].ToolTipText = GetToolTipForCell(dRow, 2);
										TableView.HighlightRow(selRow);
										break;
									}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Scans user-defined aggregation values: a name containing "TP" gives the private id and
		/// one containing "TS" the business id. A later match overwrites an earlier one, and both
		/// stay -1 when the cache is missing or nothing matches.
		/// </summary>
		public void GetaggregIds(out int privateAgrId, out int businessAgrId)
		{
			privateAgrId = -1;
			businessAgrId = -1;
			Torlafen.Kernel.AggregationValuesCache cAggregateValues = AGS.CacheMgr.GetCache(CardFiles.AggregationValues) as Torlafen.Kernel.AggregationValuesCache;
			if (cAggregateValues == null) return;
			foreach (AggregateValueObj aggValTest in cAggregateValues.Items)
			{
				if (aggValTest.IsUserDefined)
				{
					if (aggValTest.Name.IndexOf("TP") >= 0)
						privateAgrId = aggValTest.Index;
					if (aggValTest.Name.IndexOf("TS") >= 0)
						businessAgrId = aggValTest.Index;
				}
			}
		}

		/// <summary>
		/// Opens the RSLOT_PO report for one vehicle over the same period, with its other options
		/// read from configuration. The request goes out as an OpenForm message through the parent
		/// form, with this form as the source.
		/// </summary>
		private void OpenRSLOT_POReport(int idMO, string vName)
		{
			FormInfo form = AGS.GetFormByName("RSLOT_PO");
			if (form == null) return;
			RslotPoParamsObj args = new RslotPoParamsObj();
			args.MOID = idMO;
			args.VehicleName = vName;
			args.DateStart = mParams.DateStart;
			args.DateStop = mParams.DateStop;
			args.Len = AGS.Config.GetValue("/Reports/RSLOT_PO/RouteLen", 0);
			args.ShowAreas = AGS.Config.GetValue("/Reports/RSLOT_PO/ShowAreas", false);
			args.ShowAreasDesc = AGS.Config.GetValue("/Reports/RSLOT_PO/ShowAreasDesc", false);
			args.OtherParamType = (RslotPoOtherParamType)AGS.Config.GetValue("/Reports/RSLOT_PO/OtherParamsType", 0);
			mParentForm.FormMessage(this, new FormMessageArgs(0, EFormMessageType.OpenForm, ((IFormPlugin)ParentForm).Info.IdForm, form.IdForm, args));
		}
		/// <summary>
		/// Reuses the RSLOT_PO parameter type and configuration keys for the worker report, putting
		/// the worker id in WorkerID and the worker name in the VehicleName field.
		/// </summary>
		private void OpenRSLOT_WOReport()
		{
			if (mParams.WorkerID < -1) return;
			FormInfo form = AGS.GetFormByName("RSLOT_WO");
			if (form == null) return;
			RslotPoParamsObj args = new RslotPoParamsObj();
			args.WorkerID = mParams.WorkerID;
			args.VehicleName = mParams.WorkerName;
			args.DateStart = mParams.DateStart;
			args.DateStop = mParams.DateStop;
			args.Len = AGS.Config.GetValue("/Reports/RSLOT_PO/RouteLen", 0);
			args.ShowAreas = AGS.Config.GetValue("/Reports/RSLOT_PO/ShowAreas", false);
			args.ShowAreasDesc = AGS.Config.GetValue("/Reports/RSLOT_PO/ShowAreasDesc", false);
			args.OtherParamType = (RslotPoOtherParamType)AGS.Config.GetValue("/Reports/RSLOT_PO/OtherParamsType", 0);
			mParentForm.FormMessage(this, new FormMessageArgs(0, EFormMessageType.OpenForm, ((IFormPlugin)ParentForm).Info.IdForm, form.IdForm, args));
		}
		/// <summary>
		/// Opens the parameter analysis report for one vehicle over the report period. It passes
		/// the vehicle's parameter templates whose names start with "JS - " or "JP - ", together
		/// with all its boolean parameters.
		/// </summary>
		private void OpenASP_POReport(int idMO, string vName)
		{
			FormInfo form = AGS.GetFormByName("ASP_PO");
			if (form == null) return;
			AspPoParamsObj aspPoArgs = new AspPoParamsObj();
			aspPoArgs.DateStart = mParams.DateStart;
			aspPoArgs.DateStop = mParams.DateStop;
			aspPoArgs.ParamList = new List<ParameterObjExt>();
			aspPoArgs.ParamsValuesCnt = 0;
			aspPoArgs.MOID = idMO;
			aspPoArgs.VehicleName = vName;
			List<ParameterObjExt> lstParams = new List<ParameterObjExt>();
			ParametersCache cPar = AGS.CacheMgr.GetCache(CardFiles.UserParamTemplates) as ParametersCache;
			List<ParameterObj> source = new List<ParameterObj>();
			foreach (ParameterObj param in cPar.Items)
			{
				if (param.IdMObject == idMO)
					source.Add(param);
			}
			if (cPar != null)
			{
				foreach (ParameterObj user in source)
				{
					if (user.Name.StartsWith("JS - ") || user.Name.StartsWith("JP - "))
						lstParams.Add(new ParameterObjExt(user));
					else if (user.ParamType == ParamTypes.Boolean)
						lstParams.Add(new ParameterObjExt(user));
				}
			}
			aspPoArgs.ParamList.AddRange(lstParams);
			aspPoArgs.InitializeParamsLst();
			mParentForm.FormMessage(this, new FormMessageArgs(0, EFormMessageType.OpenForm, ((IFormPlugin)ParentForm).Info.IdForm, form.IdForm, aspPoArgs));
		}
		/// <summary>
		/// Coordinates above 360 are treated as invalid and nothing opens. The en-US number format
		/// makes the decimal separator a dot, with five decimals, as the URL needs. Shell execute
		/// hands the URL to the default browser, and a failure to start it is ignored.
		/// </summary>
		private void ShowOutSideMap(LonLat mLonLat)
		{
			if (mLonLat == null || mLonLat.Latitude > 360 || mLonLat.Longitude > 360) return;
			ProcessStartInfo mProcessStartInfo = new ProcessStartInfo(String.Format(
				new CultureInfo("en-US", false).NumberFormat,
				"http://maps.google.pl/maps?q={0:f5},+{1:f5}+%28{2}%29&iwloc=A&t=k&hl=pl",
				mLonLat.Latitude, mLonLat.Longitude, mLonLat.ToString()));
			mProcessStartInfo.UseShellExecute = true;
			try
			{
				Process.Start(mProcessStartInfo);
			}
			catch { }
			return;
		}
		/// <summary>
		/// Opens a street-level view at the given point, with the same coordinate check, formatting
		/// and ignored start failure as ShowOutSideMap.
		/// </summary>
		private void ShowOut3DView(LonLat mLonLat)
		{
			if (mLonLat == null || mLonLat.Latitude > 360 || mLonLat.Longitude > 360) return;
			ProcessStartInfo mProcessStartInfo = new ProcessStartInfo(String.Format(
				new CultureInfo("en-US", false).NumberFormat,
				"http://maps.google.com/maps?q=&layer=c&cbll={0:f5},{1:f5}&z=100",
				mLonLat.Latitude, mLonLat.Longitude, mLonLat.ToString()));
			mProcessStartInfo.UseShellExecute = true;
			try
			{
				Process.Start(mProcessStartInfo);
			}
			catch { }
			return;
		}

		/// <summary>
		/// For the map commands, turns each selected row's Tag values into a route entry and pairs
		/// the list with the worker from mParams. The worker's first name fills VehicleName and the
		/// last name fills VehicleRefNr. Returns null when the worker cache is missing.
		/// </summary>
		public override object GetParameters(string symbol, Row[] rows)
		{
			if ((symbol == "FormReportsMap") || (symbol=="FormClientAreasMap") || (symbol=="FormRoutePlannerMap"))
			{
				List<OneRouteParams> routeParams = new List<OneRouteParams>();
				foreach (Row row in rows)
				{
					if (row.Tag != null)
					{
						IList tags = (IList)row.Tag;

						OneRouteParams rParam = new OneRouteParams();
						// Tags 1 and 2 are cast without a null check, so every route row is
						// expected to have both start and stop times.
						rParam.Start = (DateTime)tags[1];
						rParam.Stop = (DateTime)tags[2];
						if (tags[3] != DBNull.Value)
							rParam.AvgSpeed = (double)tags[3];
						if (tags[4] != DBNull.Value)
							rParam.Distance = (double)tags[4];
						if (tags[5] != DBNull.Value)
							rParam.NextStart = (DateTime)tags[5];
						if (tags[8] != DBNull.Value)
							rParam.Desc = (string)tags[8];
						if (tags[9] != DBNull.Value)
							rParam.InArea = (bool)tags[9];
						if (tags[14] != DBNull.Value)
							rParam.IdMo = (int)tags[14];
						routeParams.Add(rParam);

					}
				}
				Maps.RslotPoMapData mapParam = new Maps.RslotPoMapData();
				WorkersCache cWorkers = AGS.CacheMgr.GetCache(CardFiles.Workers) as WorkersCache;
				if (cWorkers == null) return null;
				WorkerCacheObj worker = cWorkers.GetItem(mParams.WorkerID);
				mapParam.VehicleName = worker.Name;
				mapParam.VehicleRefNr = worker.LastName;
				mapParam.FrameImage = GetDefaultWorkerImage(worker.Name);
				mapParam.RouteData = routeParams;
				return mapParam;
			}

			return base.GetParameters(symbol, rows);
		}
		/// <summary>
		/// The special value "selectall" only selects every row and returns null. "showallonmap",
		/// the symbol registered for the show-all menu item, builds route entries from all table
		/// rows rather than the selection. Anything else falls back to the base two-argument
		/// overload.
		/// </summary>
		public override object GetParameters(string symbol, Row[] rows, object special)
		{
			if (symbol == "FormReportsMap")
			{
				string param = special as string;
				if (param.ToLower() == "selectall")
				{
					BrwsTable.SelectAllRows(); // Tak szybciej, ale uszczegółowienie może zmniejsżyć wydajność pamięciową
					return null;
				}
				if (param.ToLower() == "showallonmap")
				{
					List<OneRouteParams> routeParams = new List<OneRouteParams>();
					foreach (Row row in BrwsTable.TableModel.Rows)
					{
						if (row.Tag != null)
						{
							IList tags = (IList)row.Tag;

							OneRouteParams rParam = new OneRouteParams();
							rParam.Start = (DateTime)tags[1];
							rParam.Stop = (DateTime)tags[2];
							if (tags[3] != DBNull.Value)
								rParam.AvgSpeed = (double)tags[3];
							if (tags[4] != DBNull.Value)
								rParam.Distance = (double)tags[4];
							if (tags[5] != DBNull.Value)
								rParam.NextStart = (DateTime)tags[5];
							if (tags[8] != DBNull.Value)
								rParam.Desc = (string)tags[8];
							if (tags[9] != DBNull.Value)
								rParam.InArea = (bool)tags[9];
							if (tags[14] != DBNull.Value)
								rParam.IdMo = (int)tags[14];
							routeParams.Add(rParam);

						}
					}
					Maps.RslotPoMapData mapParam = new Maps.RslotPoMapData();
					WorkersCache cWorkers = AGS.CacheMgr.GetCache(CardFiles.Workers) as WorkersCache;
					if (cWorkers == null) return null;
					WorkerCacheObj worker = cWorkers.GetItem(mParams.WorkerID);
					mapParam.VehicleName = worker.Name;
					mapParam.VehicleRefNr = worker.LastName;
					mapParam.FrameImage = GetDefaultWorkerImage(worker.Name);
					mapParam.RouteData = routeParams;
					return mapParam;
				}
			}
			return base.GetParameters(symbol, rows);
		}

		#endregion

		/// <summary>
		/// Example: "Anna" ends in "a" after trimming and lowercasing, so it gets the woman frame;
		/// "Jan" or a null name gets the man frame.
		/// </summary>
		private Image GetDefaultWorkerImage(string name)
		{
			if (name != null && name.Trim().ToLower().EndsWith("a"))
				return Resources.FrameImageWoman;
			return Resources.FrameImageMan;
		}

		void TableView_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Control && e.KeyCode == Keys.A)
				BrwsTable.SelectAllRows();
		}


		/// <summary>
		/// Runs the modEventsChanges procedure in a transaction with the event, the current
		/// database user, the target aggregation value and this machine's name. It returns the
		/// first result row as an EventChange, or one with idAggrValue null when no row comes back.
		/// On an SqlException it closes, logs, shows the error, rolls back and returns null; other
		/// exceptions pass to the caller.
		/// </summary>
		private EventChange ModEventChange(int idEvent, int idAggregateValue)
		{
			SqlStmt stmt = null;
			try
			{
				stmt = new SqlStmt(AGS.SqlConn);
				stmt.BeginTransaction();
				stmt.Query = "Exec modEventsChanges @idEvent, @idDbUser, @idAggregateValue, @machineName ";
				stmt.AddParameter("@idEvent", SqlDbType.Int, idEvent);
				stmt.AddParameter("@idDbUser", SqlDbType.Int, AGS.Glob.User.IdDbUser);
				stmt.AddParameter("@idAggregateValue", SqlDbType.Int, idAggregateValue);
				// The NChar parameter is sized to the machine name's length, so the value is sent
				// without padding.
				stmt.AddParameter("@machineName", SqlDbType.NChar, AGS.ComputerName.Length, AGS.ComputerName);

				stmt.PrepareQuery();
				stmt.Execute();

				EventChange result = new EventChange();
				if (stmt.Read())
				{
					result.idEvent = stmt.GetInt32(0);
					result.IdDbUser = stmt.GetInt32(1);
					result.ChangeDate = stmt.GetDateTime(2);
					result.MachineName = stmt.GetString(3);
					result.idAggrValue = stmt.GetInt32(4); 
				}

				stmt.Close();
				stmt.Commit();
				return result;
			}
			catch (SqlException sqlE)
			{
				if (stmt != null)
					stmt.Close();
				Logs.Log((Logs.LogLevel)5, sqlE);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + sqlE.Message,
						LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Hand);
				try { if (stmt != null) stmt.Rollback(); }
				catch (Exception errBack)
				{
					Logs.Log((Logs.LogLevel)5, errBack);
					TorlafenMessageBox.Show(errBack.Message,
						LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Hand);
					return null;
				}
				return null;
			}
		}

		/// <summary>
		/// Tells the parent form which event is selected, using the IdEvent of the first selected
		/// row; rows without a Tag or IdEvent send nothing.
		/// </summary>
		void TableView_SelectionChanged(object sender, XPTable.Events.SelectionEventArgs e)
		{
			// Selection change
			if (TableView.TableModel.Selections.SelectedItems.Length == 0) return;
			Row selRow = TableView.TableModel.Selections.SelectedItems[0];
			if (selRow.Tag == null) return;
			IList tags = (IList)selRow.Tag;

			// Notify others where to notify them
			if (mParentForm.ContentNotify != null && tags[0] != DBNull.Value)
				mParentForm.ContentNotify(this, new ContentNotifyArgs((int)tags[0], EContentNotifyType.DataSelectionChanged));
		}

		/// <summary>
		/// Combines the localized report label with the worker name, or with an empty string before
		/// SetContent has supplied parameters.
		/// </summary>
		private void SetReportTitle()
		{
			ReportTitle = String.Format("{0} {1}", LC.Localizer["StdReports.JPJS_W_Label"], mParams != null ? mParams.WorkerName : "");
		}

		/// <summary>
		/// Holds one result row of modEventsChanges: ModEventChange fills it from columns 0 to 4,
		/// and ModEventsChanges copies the user, date and machine name into the DataTable row.
		/// </summary>
		private class EventChange
		{
			public int idEvent;
			public int? idAttribute;
			public int? intValue;
			public int? idAggrValue;
			public int IdDbUser;
			public DateTime ChangeDate;
			public string MachineName;
		}
	}
}
