/*
 * A dockable report pane that shows a report as an XPTable-based BrwsTableDs or a DataGridViewX
 * grid, and can also hold charts and a header. When a table or grid is assigned, the pane
 * subscribes to its events. It applies or stores column width, visibility and order through
 * AGS.TableColSettings, keyed by the parent form's id, and sets column tooltips from the
 * localizer. A context menu of report items, each tagged with an ExtraTag, leads through
 * OpenReport. OpenReport asks the virtual GetParameters overloads for parameters and sends an Open
 * message through the parent report form's FormMessage delegate.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

using Torlafen.CommonComp;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Reports.Properties;
using DevComponents.DotNetBar.Controls;
using Dundas.Charting.WinControl;
using FentaTo;
using WeifenLuo.WinFormsUI.Docking;
using XPTable.Models;

namespace Torlafen.Reports
{
	/// <summary>
	/// Docks to any side or as a document tab. Subclasses supply the actual report by overriding
	/// the virtual hooks: InitContent, SetContent, GetParameters, AfterMenuClik, Image and
	/// CanShowContextMenu.
	/// </summary>
	public class ReportContent : DockContent, ILocalizable, IFormInitialize
	{
		#region Внутренние переменныые
		private IContainer components;
		protected ContextMenuStrip ContextPopMenu;
		/// <summary>
		/// mBrwsTable and mBrwsGrid are two alternative table views; GetHiddenColumns and
		/// GetColumnNames use mBrwsTable first and fall back to mBrwsGrid only when it is null.
		/// </summary>
		private BrwsTableDs mBrwsTable = null;
		private DataGridViewX mBrwsGrid = null;
		private Chart mChartView = null;
		private Steema.TeeChart.TChart mTeeChartView = null;
		private IReportHeader mHeader = null;
		private FBaseDockReport mParentForm = null;
		/// <summary>
		/// The first menu item added with isDefault set; it is drawn bold and is what a cell
		/// double-click opens.
		/// </summary>
		private ToolStripItem mDefaultMenuItem = null;

		// XmlHelper для запись пересчитанных подсказок в lang file
		private XmlHelper xmlHelper;
		// XmlDocument для работы
		private XmlDocument xmlDoc = new XmlDocument();
		// путь к временному файлу
		private const string tmpPath = @"C:\tempc\aaa111.xml";
		#endregion

		#region Protected properties, fields
		/// <summary>
		/// Defaults to Table and is only changed by the constructors, since the Content setter is
		/// private.
		/// </summary>
		private ContentType mContent = ContentType.Table;

		/// <summary>
		/// Порядок отображения документов.
		/// </summary>
		protected int mIndex;
		/// <summary>
		/// Копировать ли имена колонок.
		/// </summary>
		protected bool mCopyColumnsNames = false;
		#endregion

		#region Constructors
		/// <summary>
		/// Leaves the parent null, while the column-settings handlers and the AddColumn overloads
		/// read the parent's form id, so those paths need a content built with a parent.
		/// </summary>
		public ReportContent() : base()
		{
			this.mParentForm = null;
			this.InitializeComponent();

			this.Icon = Resources.Table161;
		}
		public ReportContent(FBaseDockReport parent, ContentType content)
			: base()
		{
			this.mParentForm = parent;
			this.mContent = content;
			this.InitializeComponent();

			this.Icon = Resources.Table161;

		}
		/// <summary>
		/// index is kept in mIndex, the display order of documents.
		/// </summary>
		public ReportContent(FBaseDockReport parent, ContentType content, int index): base()
		{
			this.mParentForm = parent;
			this.mContent = content;
			this.mIndex = index;
			this.InitializeComponent();

			this.Icon = Resources.Table161;
		}
		#endregion

		#region Dispose

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Properties and methods

		[Browsable(false)]
		public string ReportTitle
		{
			// Proxies the header's title; with no header the getter returns null and the setter
			// does nothing.
			get
			{
				if (mHeader == null)
					return null;

				return mHeader.ReportTitle;
			}
			set
			{
				if (mHeader == null)
					return;

				mHeader.ReportTitle = value;
			}
		}

		[Browsable(false)]
		public FBaseDockReport ParentReportForm
		{
			get
			{
				return mParentForm;
			}
			private set
			{
				mParentForm = value;
			}
		}

		[Browsable(false)]
		public BrwsTableDs BrwsTable
		{
			get
			{
				return mBrwsTable;
			}
			// Handlers are attached without detaching any earlier ones, so assigning the same
			// table again attaches them a second time.
			set
			{
				mBrwsTable = value;
				if (mBrwsTable != null)
				{
					mBrwsTable.CellDoubleClick += this.CellDoubleClick;
					mBrwsTable.CellMouseDown += this.CellMouseDown;
					mBrwsTable.ColumnPropertyChanged += this.ColumnPropertyChanged;
					// Runs after subscription and reads the table's column model, so the columns
					// should already be added when the table is assigned.
					InitBrwsTableColumnsHints();
				}
			}
		}

		[Browsable(false)]
		public DataGridViewX GridTable
		{
			get
			{
				return mBrwsGrid;
			}
			// Saved column settings are applied before the state, width and display-index handlers
			// are attached, so restoring them does not immediately write them back to
			// TableColSettings.
			set
			{
				mBrwsGrid = value;
				if (mBrwsGrid != null)
				{
					mBrwsGrid.ShowCellToolTips = true;
					SetColumnSettings(mBrwsGrid);

					mBrwsGrid.ColumnStateChanged += ColumnStateChanged;
					mBrwsGrid.ColumnWidthChanged += ColumnWidthChanged;
					mBrwsGrid.ColumnDisplayIndexChanged += ColumnDisplayIndexChanged;
					InitGridColumnsHints();
				}
			}
		}

		/// <summary>
		/// Установка подсказок в ColumnHeader-се.
		/// </summary>
		private void InitGridColumnsHints()
		{
			// The key uses the runtime type name, i.e. the subclass; for a subclass OrdersContent
			// with column Amount the lookup key is "ReportsHints.OrdersContent_Amount_Hint".
			Type t = this.GetType();
			foreach (DataGridViewColumn dc in mBrwsGrid.Columns)
			{
				string hint = string.Format("{0}_{1}_Hint", t.Name, dc.Name);
				string headerText = dc.HeaderText.Trim();
				if (string.IsNullOrEmpty(headerText))
					headerText = hint;

				string res = LC.Localizer["ReportsHints." + hint];
				// A localizer result equal to the bare hint key or to the header text counts as no
				// hint and gives an empty tooltip; an empty header falls back to the hint key so
				// only the key comparison remains.
				res = (res == hint || res == headerText) ? "" : res;
				dc.ToolTipText = res;
			}
		}

		/// <summary>
		/// Установка подсказок в ColumnHeader-се.
		/// </summary>
		public void InitBrwsTableColumnsHints()
		{
			Type t = this.GetType();
			// Unlike the grid version, the key uses the column's bound parameter name from
			// GetColumnInfo rather than a column name. BrwsTable must be set, since it is
			// dereferenced directly.
			foreach (Column c in BrwsTable.ColumnModel.Columns)
			{
				BrwsTableDs.ColumnInfo ci = BrwsTable.GetColumnInfo(c);
				string hint = string.Format("{0}_{1}_Hint", t.Name, ci.Parameter);
				string headerText = c.Text.Trim();
				if (string.IsNullOrEmpty(headerText))
					headerText = hint;

				string res = LC.Localizer["ReportsHints." + hint];
				res = (res == hint || res == headerText) ? "" : res;
				c.ToolTipText = res;
			}
		}
		#endregion

		#region SaveToLangFile

		/// <summary>
		/// Finds the module element, creating it with name ReportsHints when absent, then creates a
		/// label with id set to the hint and the header text as its value; each helper call acts on
		/// xmlHelper.Node, which is why Node is reassigned before each step.
		/// </summary>
		private void SaveToLangFile(string hint, string headerText)
		{
			XmlNode xmlNode = xmlHelper.SelectSingleNode("/module");

			if (xmlNode == null)
			{
				xmlNode = xmlHelper.Node = xmlHelper.CreateNewNode("module");
				xmlHelper.CreateAttribute("name", "ReportsHints");
			}

			xmlHelper.Node = xmlNode;
			xmlHelper.Node = xmlHelper.CreateNewNode("label");
			xmlHelper.CreateAttribute("id", hint);
			xmlHelper.PutValue("", headerText);
		}

		/// <summary>
		/// Writes the document indented; any exception from creating or writing is swallowed and
		/// reported as false.
		/// </summary>
		private bool MakeFile(XmlDocument xDoc, string filePath)
		{
			try
			{
				XmlWriterSettings settings = new XmlWriterSettings();
				settings.Indent = true;
				using (XmlWriter writer = XmlWriter.Create(filePath, settings))
				{
					xDoc.WriteTo(writer);
				}
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Loads the document from the path; any read or parse exception is swallowed and reported
		/// as false.
		/// </summary>
		private bool LoadFile(XmlDocument xDoc, string filePath)
		{
			try
			{
				XmlReaderSettings settings = new XmlReaderSettings();
				using (XmlReader reader = XmlReader.Create(filePath, settings))
				{
					xDoc.Load(reader);
				}
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}
		#endregion

		[Browsable(false)]
		public Chart ChartView
		{
			get
			{
				return mChartView;
			}
			set
			{
				mChartView = value;
			}
		}

		[Browsable(false)]
		public Steema.TeeChart.TChart TeeChartView
		{
			get
			{
				return mTeeChartView;
			}
			set
			{
				mTeeChartView = value;
			}
		}

		[Browsable(false)]
		public IReportHeader Header
		{
			get
			{
				return mHeader;
			}
			set
			{
				mHeader = value;

				// When both a parent and a header are present, the header takes the parent's
				// title; the parent is only set in the constructors, so it is already known here.
				if (mParentForm != null && mHeader != null)
					mHeader.ReportTitle = mParentForm.ReportTitle;
			}
		}

		/// <summary>
		/// Функционал объекта: Header, таблица, график.
		/// </summary>
		[Browsable(false)]
		public ContentType Content
		{
			get { return mContent; }
			private set { mContent = value; }
		}

		[Browsable(false)]
		/// <summary>
		/// Переопределением можно получить свое представление.
		/// </summary>
		public virtual Image Image
		{
			get { return null; }
		}

		[Browsable(false)]
		/// <summary>
		/// Переопределением можно получить свое представление.
		/// </summary>
		public virtual Size ImageSize
		{
			get { return Size.Empty; }
		}

		/// <summary>
		/// Переопределением можно управлять открытием контекстного меню.
		/// </summary>
		protected virtual bool CanShowContextMenu
		{
			get { return true; }
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.ContextPopMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.SuspendLayout();
			// 
			// ContextMenu
			// 
			this.ContextPopMenu.Name = "ContextMenu";
			this.ContextPopMenu.Size = new System.Drawing.Size(61, 4);
			this.ContextPopMenu.Opening += new System.ComponentModel.CancelEventHandler(this.ContextMenu_Opening);
			// 
			// ReportContent
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(792, 569);
			this.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)((((WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight) 
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockTop) 
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom) 
            | WeifenLuo.WinFormsUI.Docking.DockAreas.Document));
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Icon = global::Torlafen.Reports.Properties.Resources.Table161;
			this.Name = "ReportContent";
			this.Text = "ReportContent";
			this.ResumeLayout(false);

		}
		
		#endregion

		#region ILocalizable Members

		public virtual void Localize()
		{
		}

		#endregion

		/// <summary>
		/// Base implementation reports success without doing anything.
		/// </summary>
		public virtual bool InitContent()
		{
			return true;
		}

		/// <summary>
		/// Добавить пункт меню с вызовом отчета.
		/// </summary>
		/// <param name="report">Имя отчета</param>
		/// <param name="isDefault"></param>
		public ToolStripItem AddItemMenu(string report, bool isDefault)
		{
			return this.AddItemMenu(report, isDefault, "", null);
		}

		public ToolStripItem AddItemMenu(string report, bool isDefault, string itemName)
		{
			return this.AddItemMenu(report, isDefault, itemName, null);
		}

		/// <summary>
		/// An unknown report name yields null and adds nothing. itemName must not be null because
		/// its Length is read; an empty string keeps the form's own menu text.
		/// </summary>
		public ToolStripItem AddItemMenu(string report, bool isDefault, string itemName, object special)
		{
			FormInfo fi = AGS.GetFormByName(report);
			if (fi == null)
				return null;

			ToolStripItem mi = this.ContextPopMenu.Items.Add(fi.MenuItemName, fi.Image);
			mi.Name = fi.UniqName;
			if (itemName.Length > 0)
				mi.Text = itemName;

			// The tag carries the form and the special parameters to ReportItem_Click, which
			// passes them to OpenReport.
			ExtraTag tag = new ExtraTag(fi, special);
			mi.Tag = tag;
			mi.Click += ReportItem_Click;

			// Only the first default request wins; later calls with isDefault true get the regular
			// font and do not replace mDefaultMenuItem.
			if (isDefault && (mDefaultMenuItem == null))
			{
				mi.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
				mDefaultMenuItem = mi;
			}
			else
				mi.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));

			return mi;
		}

		/// <summary>
		/// Adds an item with no FormInfo. OpenReport then routes its click to AfterMenuClik with
		/// the special object, and ContextMenu_Opening always enables it.
		/// </summary>
		public ToolStripItem AddItemMenu(string itemName, string itemText, object special, Image img)
		{
			// Формируем пункт меню
			ToolStripItem mi = this.ContextPopMenu.Items.Add(itemText, img);
			mi.Name = itemName;
			mi.Text = itemText;

			ExtraTag tag = new ExtraTag(null, special);
			mi.Tag = tag;
			mi.Click += ReportItem_Click;

			mi.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));

			return mi;
		}

		/// <summary>
		/// A fixed numeric format with one decimal digit, e.g. 12.345 formatted with it gives
		/// "12.3".
		/// </summary>
		public string GetAccuracy()
		{
			return "F1";
		}

		#region OpenReport section

		public void OpenReport(FormInfo inf)
		{
			OpenReport(inf, null);
		}

		/// <summary>
		/// Получить параметры открываемого отчета.
		/// </summary>
		public virtual void OpenReport(FormInfo inf, object sp)
		{
			// The first selected row is read before any other check, even when inf is null, so at
			// least one row must be selected; the menu path ensures this through OpenMenu.
			if (BrwsTable == null)
				throw new ArgumentNullException("BrwsTable");

			// Посылаем запрос на открытие отчета 
			Row r = BrwsTable.TableModel.Selections.SelectedItems[0];

			// With no FormMessage handler on the parent report form, the request is dropped
			// silently.
			if (ParentReportForm.FormMessage == null)
				return;

			// пункты ручного ввода - используем кнопку "Переход" или выделенный пункт меню
			if (inf != null)
			{
				// Manual and Link forms get parameters from the first selected row's Tag only;
				// other form types get the whole selection.
				if ((inf.FormType == EFormType.Manual) || (inf.FormType == EFormType.Link))
				{
						object par = sp != null ? GetParameters(inf.UniqName, r.Tag, sp) :
							GetParameters(inf.UniqName, r.Tag);
						// A null parameter object from a subclass cancels the open without any
						// message.
						if (par == null)
							return;

						// The access check runs only after parameters are built, so GetParameters
						// may run for a form the user cannot open.
						if (!AGS.Glob.User.HasAccessToForm(inf))
						{
							TorlafenMessageBox.Show(LC.Localizer["Common.NoPrivilages"], 
							LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error); return;
						}
						
						// The source id comes from the WinForms ParentForm property cast to
						// IFormPlugin, while the message goes through ParentReportForm.
						ParentReportForm.FormMessage(this, new FormMessageArgs(0, EFormMessageType.Open,
							((IFormPlugin)ParentForm).Info.IdForm, inf.IdForm, par));
				}
				else
				{
					object par = null;
					if (sp != null)
						par = GetParameters(inf.UniqName, BrwsTable.TableModel.Selections.SelectedItems, sp);
					else
						par = GetParameters(inf.UniqName, BrwsTable.TableModel.Selections.SelectedItems);
					if (par == null)
						return;

					if (!AGS.Glob.User.HasAccessToForm(inf))
					{
						TorlafenMessageBox.Show(LC.Localizer["Common.NoPrivilages"],
						LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error); return;
					}

					ParentReportForm.FormMessage(this, new FormMessageArgs(0, EFormMessageType.Open,
							((IFormPlugin)ParentForm).Info.IdForm, inf.IdForm, par));
				}
			}
			else
				AfterMenuClik(sp);
		}

		public virtual void SetContent(IReportParameters par)
		{
			return;
		}

		public virtual void ClearContent()
		{
			return;
		}

		/// <summary>
		/// Base GetParameters overloads return null, which makes OpenReport stop, so a subclass
		/// must override the matching overload for its items to open anything.
		/// </summary>
		public virtual IReportParameters GetParameters(string symbol, object index)
		{
			return null;
		}

		public virtual IReportParameters GetParameters(string symbol, object index, object special)
		{
			return null;
		}

		/// <summary>
		/// Получить параметры открываемого отчета по выделенным рядам.
		/// </summary>
		public virtual object GetParameters(string symbol, Row[] rows)
		{
			return null;
		}

		/// <summary>
		/// Получить параметры открываемого отчета по выделенным рядам.
		/// </summary>
		public virtual object GetParameters(string symbol, Row[] rows, object special)
		{
			return null;
		}

		/// <summary>
		/// Вызывается при выборе пункта меню, не связанного с формой отчета.
		/// </summary>
		public virtual void AfterMenuClik(object special)
		{
			return;
		}

		/// <summary>
		/// Возможность переопределения открытия меню.
		/// </summary>
		public virtual bool OpenMenu()
		{
			if (BrwsTable == null)
				throw new ArgumentNullException("BrwsTable");

			if (ContextPopMenu.Items.Count <= 0)
				return false;

			if (BrwsTable.TableModel.Rows.Count <= 0)
				return false;
			if (BrwsTable.TableModel.Selections.SelectedItems.Length < 1)
				return false;
			if (BrwsTable.TableModel.Selections.SelectedItems[0].Tag == null)
				return false;
			return true;
		}

		/// <summary>
		/// Opens the default item's report for rows that carry a Tag; without a default item a
		/// double-click does nothing.
		/// </summary>
		protected void CellDoubleClick(object sender, XPTable.Events.CellMouseEventArgs e)
		{
			if (!CanShowContextMenu)
				return;

			if (e.Cell.Row.Tag == null)
				return;

			if (mDefaultMenuItem == null)
				return;
			if (mDefaultMenuItem.Tag == null)
				return;

			ExtraTag tag = (ExtraTag)mDefaultMenuItem.Tag;
			this.OpenReport(tag.FormInfo, tag.SpecialParams);
		}

		protected void CellMouseDown(object sender, XPTable.Events.CellMouseEventArgs e)
		{
			// A right-click on a row already in the selection keeps the selection, so a multi-row
			// selection survives opening the menu; otherwise the clicked cell is selected.
			if (e.Button == MouseButtons.Right)
			{
				foreach (Row sr in BrwsTable.TableModel.Selections.SelectedItems)
				{
					if (sr.Index == e.Row)
						return;
				}

				// Выделяем строку по правой кнопке мыши
				BrwsTable.TableModel.Selections.SelectCell(e.Row, e.Column);
			}

			return;
		}
		
		protected void ColumnStateChanged(object sender, DataGridViewColumnStateChangedEventArgs e)
		{
			// Only changes that involve the Visible state bit are stored; other state changes such
			// as selection are ignored.
			if ((e.StateChanged&DataGridViewElementStates.Visible) != 0)
			{
				AGS.TableColSettings.ChangeColumnProperties(((IFormPlugin)mParentForm).Info.IdForm,
					e.Column.Index, e.Column.Visible, e.Column.Width, e.Column.DisplayIndex);
			}
		}

		protected void ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
		{
			AGS.TableColSettings.ChangeColumnProperties(((IFormPlugin)mParentForm).Info.IdForm,
					e.Column.Index, e.Column.Visible, e.Column.Width, e.Column.DisplayIndex);
		}

		protected void SetColumnSettings(DataGridViewX dg)
		{
			// Settings are looked up by the parent form id and each column's Index; ColOrder is
			// optional, so display order is restored only when it was saved.
			foreach (DataGridViewColumn dc in dg.Columns)
			{
				ColumnSetting cs = AGS.TableColSettings.GetColumnSettings(
					((IFormPlugin)mParentForm).Info.IdForm, dc.Index);
				if (cs != null)
				{
					dc.Visible = cs.Visible;
					dc.Width = cs.Width;
					if (cs.ColOrder.HasValue)
						dc.DisplayIndex = cs.ColOrder.Value;
				}
			}
		}

		protected void ColumnPropertyChanged(object sender, XPTable.Events.ColumnEventArgs e)
		{
			// Table columns store only visibility and width; this overload gets no display index.
			if ((e.EventType == XPTable.Events.ColumnEventType.ColumnVisibilityChanged) ||
				(e.EventType == XPTable.Events.ColumnEventType.ColumnWidthChanged))
				AGS.TableColSettings.ChangeColumnProperties(((IFormPlugin)mParentForm).Info.IdForm,
					e.Index, e.Column.Visible, e.Column.Width);
		}

		protected void ColumnDisplayIndexChanged(object sender, DataGridViewColumnEventArgs e)
		{
			AGS.TableColSettings.ChangeColumnProperties(((IFormPlugin)mParentForm).Info.IdForm,
					e.Column.Index, e.Column.Visible, e.Column.Width, e.Column.DisplayIndex);
		}

		protected Column AddColumn(Column col, string parName)
		{
			// The lookup uses the current column count, which is the index the new column will
			// take; with three columns already added, the settings for index 3 apply. The other
			// overloads repeat this before delegating to the matching BrwsTableDs.AddColumn.
			ColumnSetting cs = AGS.TableColSettings.GetColumnSettings(((IFormPlugin)mParentForm).Info.IdForm, BrwsTable.ColumnCount);
			if (cs != null)
			{
				col.Width = cs.Width;
				col.Visible = cs.Visible;
			}
			return BrwsTable.AddColumn(col, parName);
		}

		protected Column AddColumn(Column col, string parName, string format)
		{
			ColumnSetting cs = AGS.TableColSettings.GetColumnSettings(((IFormPlugin)mParentForm).Info.IdForm, BrwsTable.ColumnCount);
			if (cs != null)
			{
				col.Width = cs.Width;
				col.Visible = cs.Visible;
			}
			return BrwsTable.AddColumn(col, parName, format);
		}

		protected Column AddColumn(Column col, string parName, bool summary, string format)
		{
			ColumnSetting cs = AGS.TableColSettings.GetColumnSettings(((IFormPlugin)mParentForm).Info.IdForm, BrwsTable.ColumnCount);
			if (cs != null)
			{
				col.Width = cs.Width;
				col.Visible = cs.Visible;
			}
			return BrwsTable.AddColumn(col, parName, summary, format);
		}

		protected Column AddColumn(Column col, string parName, bool summary)
		{
			ColumnSetting cs = AGS.TableColSettings.GetColumnSettings(((IFormPlugin)mParentForm).Info.IdForm, BrwsTable.ColumnCount);
			if (cs != null)
			{
				col.Width = cs.Width;
				col.Visible = cs.Visible;
			}
			return BrwsTable.AddColumn(col, parName, summary);
		}

		/// <summary>
		/// Требование запрещать скрыть все колонки.
		/// </summary>
		public virtual void GetHiddenColumns(ref List<int> lst)
		{
			// Appends hidden column indices and clears the list when every column is hidden, e.g.
			// 4 of 4 hidden gives an empty list. The count comparison includes any entries already
			// in lst, so it expects lst to arrive empty.
			if (BrwsTable != null)
			{
				for (int i = 0; i < BrwsTable.ColumnCount; i++)
					if (!BrwsTable.ColumnModel.Columns[i].Visible)
						lst.Add(i);
				if (lst.Count == BrwsTable.ColumnCount)
					lst.Clear();
			}
			else if (GridTable != null)
			{
				for (int i = 0; i < GridTable.Columns.Count; i++)
					if (!GridTable.Columns[i].Visible)
						lst.Add(i);
				if (lst.Count == GridTable.Columns.Count)
					lst.Clear();
			}
		}

		/// <summary>
		/// Установка формата вывода для колонок с интервалами времени.
		/// </summary>
		public void SetTimeSpanColumns()
		{
			if (BrwsTable != null)
			{
				// ShowDays defaults to true when it is not configured; only TimeSpanColumn columns
				// are affected.
				bool showDays = AGS.Config.GetValue("/Reports/ShowDays", true);
				for (int i = 0; i < BrwsTable.ColumnCount; i++)
				{
					TimeSpanColumn tspCol = BrwsTable.ColumnModel.Columns[i] as TimeSpanColumn;
					if (tspCol != null)
						tspCol.FormatWithDays = showDays;
				}
			}
		}

		public virtual void GetColumnNames(ref List<string> cNames)
		{
			// Column names are added only when a subclass sets mCopyColumnsNames; otherwise cNames
			// is left unchanged.
			if (!this.mCopyColumnsNames)
				return;

			if (BrwsTable != null)
			{
				for (int i = 0; i < BrwsTable.ColumnCount; i++)
					cNames.Add(BrwsTable.ColumnModel.Columns[i].Text);
			}
			else if (GridTable != null)
			{
				for (int i = 0; i < GridTable.Columns.Count; i++)
					cNames.Add(GridTable.Columns[i].HeaderText);
			}
		}

		/// <summary>
		/// Items without an ExtraTag tag are ignored; tagged items open the same way as a
		/// double-click on the default item.
		/// </summary>
		private void ReportItem_Click(object sender, System.EventArgs e)
		{
			ToolStripItem mi = sender as ToolStripItem;
			if (mi == null)
				return;
			if (mi.Tag == null)
				return;

			ExtraTag tag = (ExtraTag)mi.Tag;
			this.OpenReport(tag.FormInfo, tag.SpecialParams);
		}

		private void ContextMenu_Opening(object sender, CancelEventArgs e)
		{
			// Если нет row и нет меню
			e.Cancel = !CanShowContextMenu || !OpenMenu();

			if (BrwsTable == null)
				throw new ArgumentNullException("BrwsTable");

			int selCount = BrwsTable.TableModel.Selections.SelectedItems.Length;
			foreach (ToolStripItem fi in ContextPopMenu.Items)
			{
				if (fi.Tag != null)
				{
					ExtraTag tag = (ExtraTag)fi.Tag;
					if (tag.FormInfo == null)
						fi.Enabled = true;
					else
						fi.Enabled = (tag.FormInfo.FormType != EFormType.Manual) ||
							((tag.FormInfo.FormType == EFormType.Manual) && (selCount == 1));
				}
			}
		}

		#endregion
	}

	/// <summary>
	/// Attached as a menu item's Tag to pair a form with extra parameters; a null FormInfo marks an
	/// item that calls AfterMenuClik instead of opening a form.
	/// </summary>
	public class ExtraTag
	{
		public FormInfo FormInfo;
		public object SpecialParams;

		public ExtraTag()
		{
		}

		public ExtraTag(FormInfo fi, object sp)
		{
			FormInfo = fi;
			SpecialParams = sp;
		}
	}
}
