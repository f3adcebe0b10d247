/*
 * Shows a speed report as a read-only grid with one row per vehicle, driver, info line, blank line
 * or sum. InitContent prepares the header, the sort mode and the column titles. SetContent then
 * takes the parameters and shows the MainList of the already assigned ReportData, and ShowResult
 * rebuilds the rows by sending each item to a Fill method chosen by its RowType. Each Fill method
 * tags its row with the item, and that tag drives border painting, header-click sorting and
 * GetParameters. MenuItem_Click uses GetParameters to open a linked report for the selected row
 * when a menu item is clicked or a cell is double-clicked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.CommonComp;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Utils;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

namespace Torlafen.Reports
{
	/// <summary>
	/// A report content of table type, hosted either on its own or inside an FBaseDockReport, with
	/// a RepHeader on top and a grid filling the rest.
	/// </summary>
	public class SpeedDTable : ReportContent, ILocalizable, IFormInitialize
	{
		/// <summary>
		/// Owns the context menu, which Dispose releases together with this container.
		/// </summary>
		private IContainer components;

		/// <summary>
		/// Set by SetContent or the Params setter. ShowResult reads its RepType and dates, and
		/// GetParameters copies its dates into the linked report parameters.
		/// </summary>
		private SpeedDParamsObj mParams;

		/// <summary>
		/// The header control that both constructors and InitContent hand to base.Header. Localize
		/// and SetContent write into it.
		/// </summary>
		private RepHeader SpeedDHead;

		/// <summary>
		/// Holds fifteen columns. The Fill methods address cells by index, so the order in which
		/// InitializeComponent adds the columns fixes each index from 0 to 14.
		/// </summary>
		private DataGridViewX Grid;

		private ContextMenuStrip contextMenuStrip1;

		private ToolStripMenuItem MIRep1;

		/// <summary>
		/// Like MIRep1, it gets its text, image and click handler only through SetItemMenu.
		/// </summary>
		private ToolStripMenuItem MIRep2;

		private DataGridViewTextBoxColumn ColumnCar;

		private DataGridViewTextBoxColumn ColWorker;

		private DataGridViewTextBoxColumn ColOrgUnit;

		private DataGridViewTextBoxColumn ColDriveTime;

		private DataGridViewTextBoxColumn ColRoutesLen;

		private DataGridViewTextBoxColumn ColMaxSpeedCard;

		private DataGridViewTextBoxColumn ColEventsCnt;

		private DataGridViewTextBoxColumn ColEventsTime;

		private DataGridViewTextBoxColumn ColEventsLen;

		private DataGridViewTextBoxColumn ColEventsAvgSpeed;

		private DataGridViewTextBoxColumn ColMaxSpeed;

		private DataGridViewTextBoxColumn ColOverSpeedCnt20BA;

		private DataGridViewTextBoxColumn ColOverSpeedLen20BA;

		private DataGridViewTextBoxColumn ColOverSpeedCnt20nBA;

		private DataGridViewTextBoxColumn ColOverSpeedLen20nBA;

		/// <summary>
		/// Read by SetContent with no null check, so it must hold a dataset before content is
		/// shown.
		/// </summary>
		private SpeedDDataSet mReportData;

		/// <summary>
		/// Must be assigned before SetContent, because SetContent reads MainList from it right
		/// away.
		/// </summary>
		public SpeedDDataSet ReportData
		{
			get
			{
				return this.mReportData;
			}
			set
			{
				this.mReportData = value;
			}
		}

		/// <summary>
		/// Setting this changes neither the header dates nor the rows. Only SetContent updates
		/// them.
		/// </summary>
		public SpeedDParamsObj Params
		{
			get
			{
				return this.mParams;
			}
			set
			{
				this.mParams = value;
			}
		}

		public SpeedDTable()
		{
			this.InitializeComponent();
			base.Header = this.SpeedDHead;
			// Localize writes into SpeedDHead, so it can run only after InitializeComponent has
			// created the header.
			this.Localize();
		}

		/// <summary>
		/// Passes the parent and ContentType.Table to the base before building the controls.
		/// </summary>
		public SpeedDTable(FBaseDockReport parent) : base(parent, ContentType.Table)
		{
			this.InitializeComponent();
			base.Header = this.SpeedDHead;
			// Inside a docked report, the header's name label and the header are hidden, which the
			// parameterless constructor leaves shown.
			this.SpeedDHead.ShowLabelName(false);
			this.SpeedDHead.HideHeader();
			this.Localize();
		}

		/// <summary>
		/// Disposes the designer container only on an explicit dispose, then lets the base release
		/// the rest.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the designer layout. The grid allows no user adds, deletes or row resizing,
		/// selects full rows one at a time, hides row headers and freezes the first column. Grid is
		/// added before the header, so the header docked at the top takes the upper edge and the
		/// grid fills what is left. Grid's three event handlers are also attached here, so any
		/// column inserted into the grid shifts the cell indexes that the Fill methods rely on.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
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
			this.contextMenuStrip1 = new ContextMenuStrip(this.components);
			this.MIRep1 = new ToolStripMenuItem();
			this.MIRep2 = new ToolStripMenuItem();
			this.Grid = new DataGridViewX();
			this.ColumnCar = new DataGridViewTextBoxColumn();
			this.ColWorker = new DataGridViewTextBoxColumn();
			this.ColOrgUnit = new DataGridViewTextBoxColumn();
			this.ColDriveTime = new DataGridViewTextBoxColumn();
			this.ColRoutesLen = new DataGridViewTextBoxColumn();
			this.ColMaxSpeedCard = new DataGridViewTextBoxColumn();
			this.ColEventsCnt = new DataGridViewTextBoxColumn();
			this.ColEventsTime = new DataGridViewTextBoxColumn();
			this.ColEventsLen = new DataGridViewTextBoxColumn();
			this.ColEventsAvgSpeed = new DataGridViewTextBoxColumn();
			this.ColMaxSpeed = new DataGridViewTextBoxColumn();
			this.ColOverSpeedCnt20BA = new DataGridViewTextBoxColumn();
			this.ColOverSpeedLen20BA = new DataGridViewTextBoxColumn();
			this.ColOverSpeedCnt20nBA = new DataGridViewTextBoxColumn();
			this.ColOverSpeedLen20nBA = new DataGridViewTextBoxColumn();
			this.SpeedDHead = new RepHeader();
			this.contextMenuStrip1.SuspendLayout();
			((ISupportInitialize)this.Grid).BeginInit();
			base.SuspendLayout();
			this.contextMenuStrip1.Items.AddRange(new ToolStripItem[]
			{
				this.MIRep1,
				this.MIRep2
			});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new Size(101, 48);
			this.MIRep1.Name = "MIRep1";
			this.MIRep1.Size = new Size(100, 22);
			this.MIRep1.Text = "Rep1";
			this.MIRep2.Name = "MIRep2";
			this.MIRep2.Size = new Size(100, 22);
			this.MIRep2.Text = "Rep2";
			this.Grid.AllowUserToAddRows = false;
			this.Grid.AllowUserToDeleteRows = false;
			this.Grid.AllowUserToResizeRows = false;
			this.Grid.BackgroundColor = Color.White;
			dataGridViewCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle.BackColor = SystemColors.Control;
			dataGridViewCellStyle.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 238);
			dataGridViewCellStyle.ForeColor = SystemColors.WindowText;
			dataGridViewCellStyle.SelectionBackColor = Color.Green;
			dataGridViewCellStyle.SelectionForeColor = Color.Black;
			dataGridViewCellStyle.WrapMode = DataGridViewTriState.True;
			this.Grid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle;
			this.Grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.Grid.Columns.AddRange(new DataGridViewColumn[]
			{
				this.ColumnCar,
				this.ColWorker,
				this.ColOrgUnit,
				this.ColDriveTime,
				this.ColRoutesLen,
				this.ColMaxSpeedCard,
				this.ColEventsCnt,
				this.ColEventsTime,
				this.ColEventsLen,
				this.ColEventsAvgSpeed,
				this.ColMaxSpeed,
				this.ColOverSpeedCnt20BA,
				this.ColOverSpeedLen20BA,
				this.ColOverSpeedCnt20nBA,
				this.ColOverSpeedLen20nBA
			});
			dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = SystemColors.Window;
			dataGridViewCellStyle2.Font = new Font("Microsoft Sans Serif", 6.75f, FontStyle.Regular, GraphicsUnit.Point, 238);
			dataGridViewCellStyle2.ForeColor = SystemColors.ControlText;
			dataGridViewCellStyle2.SelectionBackColor = Color.Green;
			dataGridViewCellStyle2.SelectionForeColor = SystemColors.ControlText;
			dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
			this.Grid.DefaultCellStyle = dataGridViewCellStyle2;
			this.Grid.Dock = DockStyle.Fill;
			this.Grid.GridColor = Color.FromArgb(208, 215, 229);
			this.Grid.HighlightSelectedColumnHeaders = false;
			this.Grid.Location = new Point(0, 26);
			this.Grid.MultiSelect = false;
			this.Grid.Name = "Grid";
			dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle3.BackColor = SystemColors.Control;
			dataGridViewCellStyle3.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 238);
			dataGridViewCellStyle3.ForeColor = SystemColors.WindowText;
			dataGridViewCellStyle3.SelectionBackColor = Color.Green;
			dataGridViewCellStyle3.SelectionForeColor = SystemColors.HighlightText;
			dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
			this.Grid.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
			this.Grid.RowHeadersVisible = false;
			dataGridViewCellStyle4.SelectionBackColor = Color.Green;
			this.Grid.RowsDefaultCellStyle = dataGridViewCellStyle4;
			this.Grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.Grid.ShowCellToolTips = false;
			this.Grid.ShowEditingIcon = false;
			this.Grid.ShowRowErrors = false;
			this.Grid.Size = new Size(1493, 496);
			this.Grid.TabIndex = 6;
			this.Grid.CellDoubleClick += new DataGridViewCellEventHandler(this.Grid_CellDoubleClick);
			this.Grid.CellPainting += new DataGridViewCellPaintingEventHandler(this.Grid_CellPainting);
			this.Grid.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.Grid_ColumnHeaderMouseClick);
			dataGridViewCellStyle5.Alignment = DataGridViewContentAlignment.MiddleLeft;
			this.ColumnCar.DefaultCellStyle = dataGridViewCellStyle5;
			this.ColumnCar.Frozen = true;
			this.ColumnCar.HeaderText = "Pojazd";
			this.ColumnCar.Name = "ColumnCar";
			this.ColumnCar.ReadOnly = true;
			this.ColumnCar.SortMode = DataGridViewColumnSortMode.Programmatic;
			this.ColumnCar.Width = 160;
			dataGridViewCellStyle6.Alignment = DataGridViewContentAlignment.MiddleLeft;
			this.ColWorker.DefaultCellStyle = dataGridViewCellStyle6;
			this.ColWorker.HeaderText = "Kierowca";
			this.ColWorker.Name = "ColWorker";
			this.ColWorker.ReadOnly = true;
			this.ColWorker.SortMode = DataGridViewColumnSortMode.Programmatic;
			this.ColWorker.Width = 120;
			dataGridViewCellStyle7.Alignment = DataGridViewContentAlignment.MiddleLeft;
			this.ColOrgUnit.DefaultCellStyle = dataGridViewCellStyle7;
			this.ColOrgUnit.HeaderText = "Jednostka";
			this.ColOrgUnit.Name = "ColOrgUnit";
			this.ColOrgUnit.ReadOnly = true;
			this.ColOrgUnit.Width = 95;
			dataGridViewCellStyle8.Alignment = DataGridViewContentAlignment.MiddleRight;
			this.ColDriveTime.DefaultCellStyle = dataGridViewCellStyle8;
			this.ColDriveTime.HeaderText = "Czas jazdy";
			this.ColDriveTime.Name = "ColDriveTime";
			this.ColDriveTime.ReadOnly = true;
			this.ColDriveTime.Width = 61;
			dataGridViewCellStyle9.Alignment = DataGridViewContentAlignment.MiddleRight;
			this.ColRoutesLen.DefaultCellStyle = dataGridViewCellStyle9;
			this.ColRoutesLen.HeaderText = "Długość tras [km]";
			this.ColRoutesLen.Name = "ColRoutesLen";
			this.ColRoutesLen.ReadOnly = true;
			this.ColRoutesLen.Width = 56;
			dataGridViewCellStyle10.Alignment = DataGridViewContentAlignment.MiddleRight;
			this.ColMaxSpeedCard.DefaultCellStyle = dataGridViewCellStyle10;
			this.ColMaxSpeedCard.HeaderText = "Ograniczenie prędkości maksymalnej [km/h]";
			this.ColMaxSpeedCard.Name = "ColMaxSpeedCard";
			this.ColMaxSpeedCard.ReadOnly = true;
			this.ColMaxSpeedCard.Width = 72;
			dataGridViewCellStyle11.Alignment = DataGridViewContentAlignment.MiddleRight;
			this.ColEventsCnt.DefaultCellStyle = dataGridViewCellStyle11;
			this.ColEventsCnt.HeaderText = "Ilość zdarzeń";
			this.ColEventsCnt.Name = "ColEventsCnt";
			this.ColEventsCnt.ReadOnly = true;
			this.ColEventsCnt.Width = 48;
			dataGridViewCellStyle12.Alignment = DataGridViewContentAlignment.MiddleRight;
			this.ColEventsTime.DefaultCellStyle = dataGridViewCellStyle12;
			this.ColEventsTime.HeaderText = "Czas trwania zdarzeń";
			this.ColEventsTime.Name = "ColEventsTime";
			this.ColEventsTime.ReadOnly = true;
			this.ColEventsTime.Width = 56;
			dataGridViewCellStyle13.Alignment = DataGridViewContentAlignment.MiddleRight;
			this.ColEventsLen.DefaultCellStyle = dataGridViewCellStyle13;
			this.ColEventsLen.HeaderText = "Długość tras ze zdarzeniami [km]";
			this.ColEventsLen.Name = "ColEventsLen";
			this.ColEventsLen.ReadOnly = true;
			this.ColEventsLen.Width = 63;
			dataGridViewCellStyle14.Alignment = DataGridViewContentAlignment.MiddleRight;
			this.ColEventsAvgSpeed.DefaultCellStyle = dataGridViewCellStyle14;
			this.ColEventsAvgSpeed.HeaderText = "Średnia prędkość podczas trwania zdarzenia [km/h]";
			this.ColEventsAvgSpeed.Name = "ColEventsAvgSpeed";
			this.ColEventsAvgSpeed.ReadOnly = true;
			this.ColEventsAvgSpeed.Width = 118;
			dataGridViewCellStyle15.Alignment = DataGridViewContentAlignment.MiddleRight;
			this.ColMaxSpeed.DefaultCellStyle = dataGridViewCellStyle15;
			this.ColMaxSpeed.HeaderText = "Prędkość maksymalna [km/h]";
			this.ColMaxSpeed.Name = "ColMaxSpeed";
			this.ColMaxSpeed.ReadOnly = true;
			this.ColMaxSpeed.Width = 67;
			dataGridViewCellStyle16.Alignment = DataGridViewContentAlignment.MiddleRight;
			this.ColOverSpeedCnt20BA.DefaultCellStyle = dataGridViewCellStyle16;
			this.ColOverSpeedCnt20BA.HeaderText = "Ilość przekroczeń dozwolonej prędkości o ponad 20 km/h w terenie zabudowanym";
			this.ColOverSpeedCnt20BA.Name = "ColOverSpeedCnt20BA";
			this.ColOverSpeedCnt20BA.ReadOnly = true;
			this.ColOverSpeedCnt20BA.Width = 137;
			dataGridViewCellStyle17.Alignment = DataGridViewContentAlignment.MiddleRight;
			this.ColOverSpeedLen20BA.DefaultCellStyle = dataGridViewCellStyle17;
			this.ColOverSpeedLen20BA.HeaderText = "Dystans przekroczeń dozwolonej prędkości o ponad 20 km/h w terenie zabudowanym";
			this.ColOverSpeedLen20BA.Name = "ColOverSpeedLen20BA";
			this.ColOverSpeedLen20BA.ReadOnly = true;
			this.ColOverSpeedLen20BA.Width = 137;
			DataGridViewCellStyle dataGridViewCellStyle18 = new DataGridViewCellStyle();
			dataGridViewCellStyle18.Alignment = DataGridViewContentAlignment.MiddleRight;
			this.ColOverSpeedCnt20nBA.DefaultCellStyle = dataGridViewCellStyle18;
			this.ColOverSpeedCnt20nBA.HeaderText = "Ilość przekroczeń dozwolonej prędkości o ponad 20 km/h poza terenem zabudowanym";
			this.ColOverSpeedCnt20nBA.Name = "ColOverSpeedCnt20nBA";
			this.ColOverSpeedCnt20nBA.ReadOnly = true;
			this.ColOverSpeedCnt20nBA.Width = 145;
			DataGridViewCellStyle dataGridViewCellStyle19 = new DataGridViewCellStyle();
			dataGridViewCellStyle19.Alignment = DataGridViewContentAlignment.MiddleRight;
			this.ColOverSpeedLen20nBA.DefaultCellStyle = dataGridViewCellStyle19;
			this.ColOverSpeedLen20nBA.HeaderText = "Dystans przekroczeń dozwolonej prędkości o ponad 20 km/h poza terenem zabudowanym";
			this.ColOverSpeedLen20nBA.Name = "ColOverSpeedLen20nBA";
			this.ColOverSpeedLen20nBA.ReadOnly = true;
			this.ColOverSpeedLen20nBA.Width = 145;
			this.SpeedDHead.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.SpeedDHead.BackColor = Color.White;
			this.SpeedDHead.Dock = DockStyle.Top;
			this.SpeedDHead.Location = new Point(0, 0);
			this.SpeedDHead.MainDescName = "Jednostka";
			this.SpeedDHead.MinimumSize = new Size(596, 25);
			this.SpeedDHead.Name = "SpeedDHead";
			this.SpeedDHead.Size = new Size(1493, 26);
			this.SpeedDHead.TabIndex = 5;
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(1493, 522);
			base.Controls.Add(this.Grid);
			base.Controls.Add(this.SpeedDHead);
			this.DoubleBuffered = true;
			base.Name = "SpeedDTable";
			this.Text = "SpeedDTable";
			this.contextMenuStrip1.ResumeLayout(false);
			((ISupportInitialize)this.Grid).EndInit();
			base.ResumeLayout(false);
		}

		/// <summary>
		/// Always returns true. It sets a plain report title, which ShowResult later replaces with
		/// one that carries the report type and dates.
		/// </summary>
		public override bool InitContent()
		{
			// Header and grid are handed to the base again before clearing, so the base works on
			// this view's controls.
			base.Header = this.SpeedDHead;
			base.ReportTitle = LC.Localizer["StdReports.Speed_D_Label"];
			base.ClearContent();
			// Every column must be programmatic, because a header click has to reach the sort
			// handler below instead of the grid's own sort. ColOrgUnit and later columns are not
			// set that way in the designer.
			this.SetProgrammaticSort();
			this.Grid.InitiateExtension();
			// From here on the base works with this grid as its table.
			base.GridTable = this.Grid;
			// The over-limit threshold comes from configuration and defaults to 20 km/h.
			bool value = ((XMLDocSupport)AGS.Config).GetValue("/Reports/SpeedD/Over20Limit", true);
			// Passes true for vehicles, so the first column is headed as the vehicle column at
			// this point.
			this.SetColumnsNames(value, true);
			return true;
		}

		/// <summary>
		/// Public, so a caller can relabel the threshold columns and swap the two name headers
		/// after InitContent has run.
		/// </summary>
		public void SetColumnsNames(bool twenty, bool vehicles)
		{
			// true gives "20" and false gives "50" in the four over-limit headers. Each of these
			// headers ends with a space.
			string arg = twenty ? "20" : "50";
			this.ColOverSpeedCnt20BA.HeaderText = string.Format("Ilość przekroczeń dozwolonej prędkości o ponad {0} km/h w terenie zabudowanym ", arg);
			this.ColOverSpeedCnt20nBA.HeaderText = string.Format("Ilość przekroczeń dozwolonej prędkości o ponad {0} km/h poza terenem zabudowanym ", arg);
			this.ColOverSpeedLen20BA.HeaderText = string.Format("Dystans przekroczeń dozwolonej prędkości o ponad {0} km/h w terenie zabudowanym ", arg);
			this.ColOverSpeedLen20nBA.HeaderText = string.Format("Dystans przekroczeń dozwolonej prędkości o ponad {0} km/h poza terenem zabudowanym ", arg);
			// For driver reports, the first two headers swap places to match FillWorkerRow, which
			// puts the driver name in column 0.
			if (vehicles)
			{
				// string.Format with an empty argument array returns the text unchanged, so these
				// set plain headers.
				this.ColumnCar.HeaderText = string.Format("Pojazd", new object[0]);
				this.ColWorker.HeaderText = string.Format("Kierowca", new object[0]);
				return;
			}
			this.ColumnCar.HeaderText = string.Format("Kierowca", new object[0]);
			this.ColWorker.HeaderText = string.Format("Pojazd", new object[0]);
		}

		/// <summary>
		/// Configures a menu item from the form registered under report. On success, Text, Image
		/// and Font are overwritten and the Tag ends up as an ExtraTag carrying the form info and
		/// special, which MenuItem_Click later passes to GetParameters.
		/// </summary>
		private void SetItemMenu(ToolStripItem item, string report, bool isDefault, string itemText, object special)
		{
			FormInfo formByName = AGS.GetFormByName(report);
			// An unknown report name leaves the item exactly as it was.
			if (formByName == null)
			{
				return;
			}
			// With a menu name "Report" and itemText " (A)", the finished text is "Report (A)".
			item.Text = formByName.MenuItemName;
			item.Image = formByName.Image;
			item.Tag = formByName;
			// Each call attaches another Click handler, so call this once per item or one click
			// opens the report several times.
			item.Click += new EventHandler(this.MenuItem_Click);
			// itemText must not be null. An empty string adds no suffix.
			if (itemText.Length > 0)
			{
				item.Text += itemText;
			}
			ExtraTag tag = new ExtraTag(formByName, special);
			// Replaces the FormInfo tag set above, and MenuItem_Click relies on this ExtraTag.
			item.Tag = tag;
			// Bold marks the default item, and all others get the same font in regular weight.
			if (isDefault)
			{
				item.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 238);
				return;
			}
			item.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 238);
		}

		/// <summary>
		/// Shortcut with no text suffix and null special parameters.
		/// </summary>
		private void SetItemMenu(ToolStripItem item, string report, bool isDefault)
		{
			this.SetItemMenu(item, report, isDefault, "", null);
		}

		/// <summary>
		/// Opens the linked report for the selected row. It reads the form and special parameters
		/// from the item's ExtraTag, asks GetParameters for parameters, checks the user's access
		/// and sends a FORM_ACTION message through the parent report form.
		/// </summary>
		private void MenuItem_Click(object sender, EventArgs e)
		{
			// Stays -1 when no row is selected, and GetParameters then hands the request to the
			// base.
			int index = -1;
			if (this.Grid.SelectedRows.Count > 0)
			{
				index = this.Grid.SelectedRows[0].Index;
			}
			ToolStripItem toolStripItem = sender as ToolStripItem;
			if (toolStripItem == null)
			{
				return;
			}
			if (toolStripItem.Tag == null)
			{
				return;
			}
			// The cast requires the tag to be an ExtraTag, which SetItemMenu sets last.
			ExtraTag extraTag = (ExtraTag)toolStripItem.Tag;
			FormInfo formInfo = extraTag.FormInfo;
			if (formInfo == null)
			{
				return;
			}
			// Parameters are built before the access check. A null result leaves quietly, with no
			// message to the user.
			object parameters = this.GetParameters(formInfo.UniqName, index, extraTag.SpecialParams);
			if (parameters == null)
			{
				return;
			}
			// Access is checked against the target form, and a refusal shows a localized error
			// box.
			if (!AGS.Glob.User.HasAccessToForm(formInfo))
			{
				TorlafenMessageBox.Show(LC.Localizer["Common.NoPrivilages"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				return;
			}
			// The parent form must implement IFormPlugin, because its IdForm is sent as the source
			// of the action.
			FormMessageArgs args = new FormMessageArgs(0, EFormMessageType.FORM_ACTION, ((IFormPlugin)base.ParentForm).Info.IdForm, formInfo.IdForm, parameters);
			this.ParentReportForm.FormMessage(this.ParentReportForm, args);
		}

		/// <summary>
		/// Public, so it can be called again after columns are added, to bring them under the
		/// header-click sort.
		/// </summary>
		public void SetProgrammaticSort()
		{
			foreach (object obj in this.Grid.Columns)
			{
				DataGridViewColumn dataGridViewColumn = (DataGridViewColumn)obj;
				dataGridViewColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
			}
		}

		public void FilterData(string txt)
		{
		}

		private void ProgressCol_BeforeCellPaint(object sender, BeforeCellPaintEventArgs e)
		{
			DataGridViewProgressBarXColumn dataGridViewProgressBarXColumn = sender as DataGridViewProgressBarXColumn;
			if (dataGridViewProgressBarXColumn != null)
			{
				// The value is in tenths of a percent, so 735 shows as "73.5 %".
				double num = (double)dataGridViewProgressBarXColumn.Value / 10.0;
				dataGridViewProgressBarXColumn.Text = num.ToString("F1") + " %";
				dataGridViewProgressBarXColumn.ColorTable = eProgressBarItemColor.Normal;
			}
		}

		/// <summary>
		/// Called by both constructors. It only replaces the header's main description caption.
		/// </summary>
		public override void Localize()
		{
			// When no localizer exists, the designer text "Jednostka" stays.
			if (LC.Localizer != null)
			{
				this.SpeedDHead.MainDescName = LC.Localizer["StdReports.OrgUnitShort"];
			}
		}

		/// <summary>
		/// Clears only the header. Grid rows are cleared by ShowResult when new content is shown.
		/// </summary>
		public override void ClearContent()
		{
			this.SpeedDHead.ClearContent();
		}

		/// <summary>
		/// Stores the parameters, puts the date range in local time into the header, blanks the
		/// header name and rebuilds the grid.
		/// </summary>
		public override void SetContent(IReportParameters param)
		{
			// ReportData must be assigned before this call, since its MainList is shown at once.
			// The param must be a SpeedDParamsObj.
			this.mParams = (SpeedDParamsObj)param;
			this.SpeedDHead.DateFrom = new DateTime?(this.mParams.DateStart.ToLocalTime());
			this.SpeedDHead.DateTo = new DateTime?(this.mParams.DateStop.ToLocalTime());
			this.SpeedDHead.MainName = "";
			this.ShowResult(this.mReportData.MainList, "");
		}

		/// <summary>
		/// Builds the title from RepType and the local dates, then clears and refills the grid from
		/// list.
		/// </summary>
		private void ShowResult(List<SpeedDItemRow> list, string filter)
		{
			// The title uses local-time dates in dd-MM-yyyy form, so "StdReports.Speed_D_Title dla
			// pojazdów  od 01-03-2024 do 31-03-2024" has two spaces before "od".
			string text = (this.mParams.RepType == SpeedPPRepType.Workers) ? " dla kierowców " : " dla pojazdów ";
			base.ReportTitle = string.Format("{0}{1}  od {2} do {3}", new object[]
			{
				LC.Localizer["StdReports.Speed_D_Title"],
				text,
				this.mParams.DateStart.ToLocalTime().ToString("dd-MM-yyyy"),
				this.mParams.DateStop.ToLocalTime().ToString("dd-MM-yyyy")
			});
			this.Grid.PerformLayout();
			// Every call starts from an empty grid, so showing new content never keeps earlier
			// rows.
			this.Grid.Rows.Clear();
			// Rows are added in list order. Types not listed here produce no grid row.
			foreach (SpeedDItemRow speedDItemRow in list)
			{
				switch (speedDItemRow.RowType)
				{
				case ERowType.MeasObj:
					this.FillCarRow(speedDItemRow);
					break;
				case ERowType.InfoCol:
					this.FillInfoRow(speedDItemRow);
					break;
				case ERowType.EmptyRow:
					this.FillEmptyRow(speedDItemRow);
					break;
				case ERowType.WorkDetail:
					this.FillWorkerRow(speedDItemRow);
					break;
				case ERowType.SUM:
					this.FillSumRow(speedDItemRow);
					break;
				}
			}
			this.Grid.ResumeLayout();
			// Switching the selection mode away and back clears whatever selection the grid kept
			// while the rows were rebuilt.
			this.Grid.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
			this.Grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
		}

		/// <summary>
		/// Adds one driver row with an 8.25-point font of the grid's font family and a height of 26
		/// px.
		/// </summary>
		private void FillWorkerRow(SpeedDItemRow item)
		{
			// Rows.Add returns the index of the new row, which every cell assignment below uses.
			int index = this.Grid.Rows.Add();
			DataGridViewRow dataGridViewRow = this.Grid.Rows[index];
			DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
			float emSize = 8.25f;
			dataGridViewCellStyle.Font = new Font(this.Grid.Font.FontFamily.Name, emSize);
			dataGridViewRow.DefaultCellStyle = dataGridViewCellStyle;
			dataGridViewRow.Height = this.GetRowHeight();
			// Same cells as FillCarRow, but columns 0 and 1 are swapped so that the driver comes
			// first. Cell indexes follow the column order added in InitializeComponent.
			this.Grid.Rows[index].Cells[0].Value = item.GetWoName();
			this.Grid.Rows[index].Cells[1].Value = item.GetMoName();
			this.Grid.Rows[index].Cells[2].Value = item.GetColOrgUnit();
			// Times go through AGS.TimeSpanFormat, and a null time leaves the cell empty.
			this.Grid.Rows[index].Cells[3].Value = ((item.WorkTime != null) ? AGS.TimeSpanFormat(item.WorkTime.Value, true, false) : "");
			// A null value leaves the cell empty. Distances use one decimal, so 123.456 becomes
			// "123.5".
			this.Grid.Rows[index].Cells[4].Value = ((item.RoutesLen != null) ? string.Format("{0:F1}", item.RoutesLen.Value) : "");
			// The speed limit has no decimals, so 89.6 shows as "90".
			this.Grid.Rows[index].Cells[5].Value = ((item.SpeedLimit != null) ? string.Format("{0:F0}", item.SpeedLimit.Value) : "");
			// Counts are shown as plain integers.
			this.Grid.Rows[index].Cells[6].Value = ((item.OSLimitCnt != null) ? item.OSLimitCnt.Value.ToString() : "");
			this.Grid.Rows[index].Cells[7].Value = ((item.OSLTime != null) ? AGS.TimeSpanFormat(item.OSLTime.Value, true, false) : "");
			this.Grid.Rows[index].Cells[8].Value = ((item.OSLLen != null) ? string.Format("{0:F1}", item.OSLLen.Value) : "");
			// The average speed comes already formatted from the item.
			this.Grid.Rows[index].Cells[9].Value = item.GetOSLAvgSpeedStr();
			// The maximum speed keeps one decimal, unlike the speed limit, so 89.64 shows as
			// "89.6".
			this.Grid.Rows[index].Cells[10].Value = ((item.MaxSpeed != null) ? string.Format("{0:F1}", item.MaxSpeed.Value) : "");
			this.Grid.Rows[index].Cells[11].Value = ((item.BulidAreaCnt != null) ? item.BulidAreaCnt.Value.ToString() : "");
			this.Grid.Rows[index].Cells[12].Value = ((item.BulidAreaLen != null) ? string.Format("{0:F1}", item.BulidAreaLen.Value) : "");
			this.Grid.Rows[index].Cells[13].Value = ((item.NoBulidAreaCnt != null) ? item.NoBulidAreaCnt.Value.ToString() : "");
			this.Grid.Rows[index].Cells[14].Value = ((item.NoBulidAreaLen != null) ? string.Format("{0:F1}", item.NoBulidAreaLen.Value) : "");
			// The tag is read by painting, parameter building and the row comparer, so every row
			// needs one.
			this.Grid.Rows[index].Tag = item;
		}

		/// <summary>
		/// Same cells as FillWorkerRow, except that the vehicle name goes in column 0 and the
		/// driver name in column 1.
		/// </summary>
		private void FillCarRow(SpeedDItemRow item)
		{
			int index = this.Grid.Rows.Add();
			DataGridViewRow dataGridViewRow = this.Grid.Rows[index];
			DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
			float emSize = 8.25f;
			dataGridViewCellStyle.Font = new Font(this.Grid.Font.FontFamily.Name, emSize);
			dataGridViewRow.DefaultCellStyle = dataGridViewCellStyle;
			dataGridViewRow.Height = this.GetRowHeight();
			this.Grid.Rows[index].Cells[0].Value = item.GetMoName();
			this.Grid.Rows[index].Cells[1].Value = item.GetWoName();
			this.Grid.Rows[index].Cells[2].Value = item.GetColOrgUnit();
			this.Grid.Rows[index].Cells[3].Value = ((item.WorkTime != null) ? AGS.TimeSpanFormat(item.WorkTime.Value, true, false) : "");
			this.Grid.Rows[index].Cells[4].Value = ((item.RoutesLen != null) ? string.Format("{0:F1}", item.RoutesLen.Value) : "");
			this.Grid.Rows[index].Cells[5].Value = ((item.SpeedLimit != null) ? string.Format("{0:F0}", item.SpeedLimit.Value) : "");
			this.Grid.Rows[index].Cells[6].Value = ((item.OSLimitCnt != null) ? item.OSLimitCnt.Value.ToString() : "");
			this.Grid.Rows[index].Cells[7].Value = ((item.OSLTime != null) ? AGS.TimeSpanFormat(item.OSLTime.Value, true, false) : "");
			this.Grid.Rows[index].Cells[8].Value = ((item.OSLLen != null) ? string.Format("{0:F1}", item.OSLLen.Value) : "");
			this.Grid.Rows[index].Cells[9].Value = item.GetOSLAvgSpeedStr();
			this.Grid.Rows[index].Cells[10].Value = ((item.MaxSpeed != null) ? string.Format("{0:F1}", item.MaxSpeed.Value) : "");
			this.Grid.Rows[index].Cells[11].Value = ((item.BulidAreaCnt != null) ? item.BulidAreaCnt.Value.ToString() : "");
			this.Grid.Rows[index].Cells[12].Value = ((item.BulidAreaLen != null) ? string.Format("{0:F1}", item.BulidAreaLen.Value) : "");
			this.Grid.Rows[index].Cells[13].Value = ((item.NoBulidAreaCnt != null) ? item.NoBulidAreaCnt.Value.ToString() : "");
			this.Grid.Rows[index].Cells[14].Value = ((item.NoBulidAreaLen != null) ? string.Format("{0:F1}", item.NoBulidAreaLen.Value) : "");
			this.Grid.Rows[index].Tag = item;
		}

		/// <summary>
		/// Same number formats as the car row, but the background uses the sum color from
		/// AGS.Const.
		/// </summary>
		private void FillSumRow(SpeedDItemRow item)
		{
			int index = this.Grid.Rows.Add();
			DataGridViewRow dataGridViewRow = this.Grid.Rows[index];
			DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
			float emSize = 8.25f;
			dataGridViewCellStyle.Font = new Font(this.Grid.Font.FontFamily.Name, emSize);
			dataGridViewCellStyle.BackColor = AGS.Const.SumRowReportTableColor;
			dataGridViewRow.DefaultCellStyle = dataGridViewCellStyle;
			dataGridViewRow.Height = this.GetRowHeight();
			// Column 0 holds the row name, and the second name column stays blank on sum rows.
			this.Grid.Rows[index].Cells[0].Value = item.GetRowName();
			this.Grid.Rows[index].Cells[1].Value = "";
			this.Grid.Rows[index].Cells[2].Value = item.GetColOrgUnit();
			this.Grid.Rows[index].Cells[3].Value = ((item.WorkTime != null) ? AGS.TimeSpanFormat(item.WorkTime.Value, true, false) : "");
			this.Grid.Rows[index].Cells[4].Value = ((item.RoutesLen != null) ? string.Format("{0:F1}", item.RoutesLen.Value) : "");
			this.Grid.Rows[index].Cells[5].Value = ((item.SpeedLimit != null) ? string.Format("{0:F0}", item.SpeedLimit.Value) : "");
			this.Grid.Rows[index].Cells[6].Value = ((item.OSLimitCnt != null) ? item.OSLimitCnt.Value.ToString() : "");
			this.Grid.Rows[index].Cells[7].Value = ((item.OSLTime != null) ? AGS.TimeSpanFormat(item.OSLTime.Value, true, false) : "");
			this.Grid.Rows[index].Cells[8].Value = ((item.OSLLen != null) ? string.Format("{0:F1}", item.OSLLen.Value) : "");
			this.Grid.Rows[index].Cells[9].Value = item.GetOSLAvgSpeedStr();
			this.Grid.Rows[index].Cells[10].Value = ((item.MaxSpeed != null) ? string.Format("{0:F1}", item.MaxSpeed.Value) : "");
			this.Grid.Rows[index].Cells[11].Value = ((item.BulidAreaCnt != null) ? item.BulidAreaCnt.Value.ToString() : "");
			this.Grid.Rows[index].Cells[12].Value = ((item.BulidAreaLen != null) ? string.Format("{0:F1}", item.BulidAreaLen.Value) : "");
			this.Grid.Rows[index].Cells[13].Value = ((item.NoBulidAreaCnt != null) ? item.NoBulidAreaCnt.Value.ToString() : "");
			this.Grid.Rows[index].Cells[14].Value = ((item.NoBulidAreaLen != null) ? string.Format("{0:F1}", item.NoBulidAreaLen.Value) : "");
			this.Grid.Rows[index].Tag = item;
		}

		private int GetRowHeight()
		{
			// One fixed height of 26 px is used by every filled row type.
			return 26;
		}

		/// <summary>
		/// Adds an info row in a 7-point bold font on the info color, with the row name in column 0
		/// only.
		/// </summary>
		private void FillInfoRow(SpeedDItemRow item)
		{
			int index = this.Grid.Rows.Add();
			DataGridViewRow dataGridViewRow = this.Grid.Rows[index];
			DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
			dataGridViewCellStyle.BackColor = AGS.Const.InfoRowReportTableColor;
			// Info rows carry text only in column 0. Their side borders are removed when painting,
			// so the row reads as one band.
			dataGridViewCellStyle.Font = new Font(this.Grid.Font.FontFamily.Name, 7f, FontStyle.Bold);
			dataGridViewRow.DefaultCellStyle = dataGridViewCellStyle;
			dataGridViewRow.Height = this.GetRowHeight();
			dataGridViewCellStyle = new DataGridViewCellStyle();
			dataGridViewCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
			// The F2 format takes effect only if the cell value is numeric. The selected cell is
			// drawn red.
			dataGridViewCellStyle.Format = "F2";
			dataGridViewCellStyle.SelectionBackColor = Color.Red;
			dataGridViewRow.Cells[0].Style = dataGridViewCellStyle;
			this.Grid.Rows[index].Cells[0].Value = item.GetRowName();
			this.Grid.Rows[index].Tag = item;
		}

		private void FillEmptyRow(SpeedDItemRow item)
		{
			// An empty row gets only its tag, and its cells and height stay at the grid defaults.
			int index = this.Grid.Rows.Add();
			this.Grid.Rows[index].Tag = item;
		}

		/// <summary>
		/// Builds the parameters for the report named by symbol from the row at index. The index
		/// must be a boxed int, because the cast throws on any other type.
		/// </summary>
		public object GetParameters(string symbol, object index, object special)
		{
			// An index of -1 means no row is selected, so the base report builds the parameters.
			if ((int)index == -1)
			{
				return base.GetParameters(symbol, index);
			}
			// Row tags are the SpeedDItemRow objects set by the Fill methods. Only
			// MeasObj rows yield parameters, and any other row returns null, which makes
			// MenuItem_Click stop silently.
			SpeedDItemRow speedDItemRow = this.Grid.Rows[(int)index].Tag as SpeedDItemRow;
			if (speedDItemRow == null)
			{
				return null;
			}
			// RSLOT_PO gets the report dates, the vehicle id and the vehicle name.
			if (symbol == "RSLOT_PO")
			{
				if (speedDItemRow == null || speedDItemRow.RowType != ERowType.MeasObj)
				{
					return null;
				}
				return new RslotPoParamsObj
				{
					DateStart = this.mParams.DateStart,
					DateStop = this.mParams.DateStop,
					MOID = speedDItemRow.IdMo,
					VehicleName = speedDItemRow.GetMoName()
				};
			}
			else
			{
				// Only RSLOT_PO and ASP_PO have parameters here, and every other symbol gets null.
				if (!(symbol == "ASP_PO"))
				{
					return null;
				}
				if (speedDItemRow == null || speedDItemRow.RowType != ERowType.MeasObj)
				{
					return null;
				}
				AspPoParamsObj aspPoParamsObj = new AspPoParamsObj();
				aspPoParamsObj.MOID = speedDItemRow.IdMo;
				aspPoParamsObj.VehicleName = speedDItemRow.GetMoName();
				aspPoParamsObj.DateStart = this.mParams.DateStart;
				aspPoParamsObj.DateStop = this.mParams.DateStop;
				// The parameters cache is looked up through the cache manager on each call.
				ParametersCache parametersCache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.PARAMS) as ParametersCache;
				// Without the parameters cache, the linked report gets no parameters at all.
				if (parametersCache == null)
				{
					return null;
				}
				aspPoParamsObj.ParamList = new List<ParameterObjExt>();
				// Keeps only this vehicle's parameters of three kinds: PROCESS_VAR2, PROCESS_VAR1,
				// and INPUT_STATUS whose upper-cased name contains "LPG" or "PB". For example,
				// "lpg valve" matches. The types exclude each other, so no parameter is added
				// twice.
				foreach (ParameterObj parameterObj in parametersCache.Items)
				{
					if (parameterObj.IdMObject == aspPoParamsObj.MOID)
					{
						if (parameterObj.ParamType == ParamTypes.PROCESS_VAR2)
						{
							aspPoParamsObj.ParamList.Add(new ParameterObjExt(parameterObj));
						}
						if (parameterObj.ParamType == ParamTypes.INPUT_STATUS && (parameterObj.Name.ToUpper().Contains("LPG") || parameterObj.Name.ToUpper().Contains("PB")))
						{
							aspPoParamsObj.ParamList.Add(new ParameterObjExt(parameterObj));
						}
						if (parameterObj.ParamType == ParamTypes.PROCESS_VAR1)
						{
							aspPoParamsObj.ParamList.Add(new ParameterObjExt(parameterObj));
						}
					}
				}
				// Called only after ParamList is complete.
				aspPoParamsObj.InitializeParamsLst();
				return aspPoParamsObj;
			}
		}

		private void Grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			// Double-clicking any cell acts as the first context item on the selected row. It does
			// nothing while MIRep1 has no ExtraTag.
			this.MenuItem_Click(this.MIRep1, null);
		}

		/// <summary>
		/// Sorts by the clicked column. The glyph direction flips on each click, the glyphs of all
		/// other columns are cleared, and the rows are sorted by a comparer given that column and
		/// direction.
		/// </summary>
		private void Grid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			this.Grid.AllowUserToAddRows = true;
			DataGridViewColumn dataGridViewColumn = this.Grid.Columns[e.ColumnIndex];
			// Glyph cycle: None goes to Ascending, Ascending to Descending, Descending back to
			// Ascending. The glyph is the only sort state kept, because programmatic columns never
			// set it themselves.
			switch (dataGridViewColumn.HeaderCell.SortGlyphDirection)
			{
			case SortOrder.None:
				dataGridViewColumn.HeaderCell.SortGlyphDirection = SortOrder.Ascending;
				break;
			case SortOrder.Ascending:
				dataGridViewColumn.HeaderCell.SortGlyphDirection = SortOrder.Descending;
				break;
			case SortOrder.Descending:
				dataGridViewColumn.HeaderCell.SortGlyphDirection = SortOrder.Ascending;
				break;
			default:
				dataGridViewColumn.HeaderCell.SortGlyphDirection = SortOrder.Ascending;
				break;
			}
			// Clears the glyph on every other column so that only the clicked one shows a
			// direction.
			foreach (object obj in this.Grid.Columns)
			{
				DataGridViewColumn dataGridViewColumn2 = (DataGridViewColumn)obj;
				// Columns are matched by Name, so each column needs a distinct name for the glyph
				// reset to spare only the clicked one.
				if (!dataGridViewColumn2.Name.Equals(dataGridViewColumn.Name))
				{
					dataGridViewColumn2.HeaderCell.SortGlyphDirection = SortOrder.None;
				}
			}
			// Sorting goes through RowComparerSpeedDTable with the clicked column and its new
			// glyph direction, so the glyph must be set before this call. AllowUserToAddRows is
			// switched on only for the sort and set back to false afterwards.
			this.Grid.Sort(new RowComparerSpeedDTable(dataGridViewColumn.HeaderCell.SortGlyphDirection, dataGridViewColumn));
			this.Grid.AllowUserToAddRows = false;
		}

		/// <summary>
		/// Runs for each cell paint and only changes border styles. The grid then paints the cell
		/// normally with those borders.
		/// </summary>
		private void Grid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
		{
			// A RowIndex of -1 is the header row, which has no tag.
			if (e.RowIndex >= 0 && e.RowIndex < this.Grid.Rows.Count)
			{
				SpeedDItemRow speedDItemRow = this.Grid.Rows[e.RowIndex].Tag as SpeedDItemRow;
				if (speedDItemRow != null)
				{
					// Info and empty rows both lose their left and right borders. Other row types
					// keep the default borders.
					if (speedDItemRow.RowType == ERowType.InfoCol)
					{
						e.AdvancedBorderStyle.Right = DataGridViewAdvancedCellBorderStyle.None;
						e.AdvancedBorderStyle.Left = DataGridViewAdvancedCellBorderStyle.None;
					}
					if (speedDItemRow.RowType == ERowType.EmptyRow)
					{
						e.AdvancedBorderStyle.Right = DataGridViewAdvancedCellBorderStyle.None;
						e.AdvancedBorderStyle.Left = DataGridViewAdvancedCellBorderStyle.None;
					}
				}
			}
		}
	}
}
