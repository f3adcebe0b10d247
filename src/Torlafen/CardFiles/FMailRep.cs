/*
 * Shows the mail report definitions (AutoRepParams) in an XPTable grid, one row per definition,
 * and lets the user refresh them, delete them, view their XML or open their details. The
 * constructor builds the controls, localizes them, sets visibility by user level, prepares the
 * send-mode icons and then calls FillList. FillList stores each AutoRepParams in its row's Tag.
 * The toolbar buttons, context menu items and table events read the current selection back through
 * GetSelList, which depends on those Tag values. Selection and count changes are sent to listeners
 * through ContentNotify together with ActIndex and ObjectCount.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Torlafen.Kernel;
using Torlafen.DataTypes;
using Torlafen.Plugins;
using Torlafen.BaseForms;
using XPTable.Models;
using Cache = FentaTo;




namespace Torlafen.CardFiles
{
	public class FMailRep : CFBaseForm, LangTools.ILocalizable, IFormPlugin, IFormInitialize
	{
		System.ComponentModel.IContainer components;
		private DevComponents.DotNetBar.Bar ToolBar;
		private DevComponents.DotNetBar.ControlContainerItem controlContainerItem1;
		private DevComponents.DotNetBar.ButtonItem BItemDel;
		private DevComponents.DotNetBar.ButtonItem BItemHelp;
		private DevComponents.DotNetBar.PanelEx panelEx2;
		private BevelLine BLineInfo;
		private XPTable.Models.Table TabXP;
		private XPTable.Models.ColumnModel ColModel1;
		private XPTable.Models.TableModel TabModel1;
		private XPTable.Models.ImageColumn ColImg;
		private XPTable.Models.TextColumn ColText_RepName;
		private XPTable.Models.TextColumn ColText_Worker;
		private XPTable.Models.TextColumn ColText_SendMode;
		private XPTable.Models.TextColumn ColText_SendCount;
		private XPTable.Models.TextColumn ColText_Attachment;
		private DevComponents.DotNetBar.ButtonItem BItemRefrehs;
		private DevComponents.DotNetBar.ButtonItem BItemView;
		private ContextMenuStrip ContextMenuStrip1;
		private ToolStripMenuItem CMItemDel;
		private ToolStripMenuItem CMItemViewXML;
		private XPTable.Models.TextColumn ColText_Create;
		private DevComponents.DotNetBar.ButtonItem BItemDetails;
		private ToolStripMenuItem CMItemRefresh;
		private ToolStripMenuItem CMItemDetails;
		private XPTable.Models.ButtonColumn ColButton_Objects;
		private XPTable.Models.TextColumn ColText_Objects;

		/// <summary>
		/// Static, so setting Info on any FMailRep instance changes the value that every other
		/// instance returns.
		/// </summary>
		static private FormInfo mFormInfo;
		/// <summary>
		/// Set by SetGrants: false for the NOT_SET and USER levels, true for any other level.
		/// </summary>
		private bool mAccessGranted;			

		/// <summary>
		/// Indexed by AutoRepParams.GetImageNr() in FillList, so the order of the Add calls below
		/// fixes which icon each index shows. An index outside 0–3 throws when a row is built.
		/// </summary>
		private ImageList mSendModeImgList;
		/// <summary>
		/// True from a KeyDown of E on TabXP until the next KeyUp of any key on it; FillList reads
		/// it to choose which list to load.
		/// </summary>
		private bool mBDoor;

		public FMailRep()
		{
			InitializeComponent();
			ChangeColors();
			Localize();

			// Only ADMIN and EXPERT users see the XML view button and the XML view menu item;
			// every other level has both hidden.
			if ((AGS.Glob.User.UserLevel == EUserRightLevel.ADMIN) ||
				(AGS.Glob.User.UserLevel == EUserRightLevel.EXPERT))
			{
				BItemView.Visible = true;
				CMItemViewXML.Visible = true;
			}
			else
			{
				BItemView.Visible = false;
				CMItemViewXML.Visible = false;
			}

			mSendModeImgList = new ImageList();
			mSendModeImgList.ColorDepth = ColorDepth.Depth32Bit;
			mSendModeImgList.ImageSize = new Size(16,16);
			mSendModeImgList.TransparentColor = Color.Transparent;
			mSendModeImgList.Images.Add(ResData.Properties.Resources.CalendarDay16);
			mSendModeImgList.Images.Add(ResData.Properties.Resources.CalendarWeek16);
			mSendModeImgList.Images.Add(ResData.Properties.Resources.CalendarMonth16);
			mSendModeImgList.Images.Add(ResData.Properties.Resources.Details16);

			// These columns get numeric and date comparers, so clicking their headers sorts them
			// by each cell's data value rather than by its text.
			this.ColText_SendCount.Comparer = typeof(XPTable.Sorting.NumberComparer);
			this.ColText_Objects.Comparer = typeof(XPTable.Sorting.NumberComparer);
			this.ColText_Create.Comparer = typeof(XPTable.Sorting.DateTimeComparer);

			// Must run after the image list is filled, because every row takes its first cell's
			// image from mSendModeImgList.
			FillList();
			this.TabXP.EnableToolTips = true;

		}
		


		#region ILocalizable Members

		/// <summary>
		/// If no localizer is set, nothing changes and the placeholder texts from
		/// InitializeComponent stay on screen.
		/// </summary>
		public void Localize()
		{
			if (LangTools.LC.Localizer != null)
			{

				this.BLineInfo.Text = LangTools.LC.Localizer["FleetMgr.BLineMailReports"];

				AddHint(this.BItemDel, LangTools.LC.Localizer["CardFiles.DelMailRepTitle"], "", LangTools.LC.Localizer["CardFiles.DelMailRepHint"]);
				AddHint(this.BItemHelp, LangTools.LC.Localizer["CardFiles.HelpTitle"], "", LangTools.LC.Localizer["CardFiles.HelpHint"]);

				AddHint(this.BItemRefrehs, LangTools.LC.Localizer["CardFiles.RefreshMailRepTitle"], "", "");
				AddHint(this.BItemView, LangTools.LC.Localizer["CardFiles.ViewXmlTitle"], "", LangTools.LC.Localizer["CardFiles.ViewXmlHint"]);
				AddHint(this.BItemDetails, LangTools.LC.Localizer["CardFiles.DetailsTitle"], "", LangTools.LC.Localizer["CardFiles.DetailsHint"]);

				this.ColText_RepName.Text = LangTools.LC.Localizer["CardFiles.ColText_RepName"];
				this.ColText_Worker.Text = LangTools.LC.Localizer["CardFiles.ColText_Worker"];
				this.ColText_SendMode.Text = LangTools.LC.Localizer["CardFiles.ColText_SendMode"];
				this.ColText_SendCount.Text = LangTools.LC.Localizer["CardFiles.ColText_SendCount"];
				this.ColText_Attachment.Text = LangTools.LC.Localizer["CardFiles.ColText_Attachment"];
				this.ColText_Create.Text = LangTools.LC.Localizer["CardFiles.ColText_Create"];

			}
		}

		#endregion

		#region IFormPlugin Members

		public FormInfo Info
		{
			get { return mFormInfo; }
			set { mFormInfo = value; }
		}

		public Icon FormIcon
		{
			get { return this.Icon; }
		}

		#endregion

		#region IFormInitialize Members

		public Dictionary<EFormImage, Image> FormImages
		{
			get { return null; }
		}

		/// <summary>
		/// Returns true without doing any work, because the constructor has already loaded the
		/// content.
		/// </summary>
		public bool InitContent()
		{
			return true;
		}

		#endregion


		void FillList()
		{
			UserInfo usrinfo = AGS.Glob.User;
			// bif is false only for the USER level; it and iduser are passed on to
			// AutoRepParams.GetList.
			bool bif = true;
			int iduser = usrinfo.IdUser;
			if (usrinfo.UserLevel == EUserRightLevel.USER)
			{
				bif = false;
			}

			List<AutoRepParams> lst = new List<AutoRepParams>();
			// GetListExtra is used only while mBDoor is set and the user is not at USER level; in
			// every other case GetList filters by bif and iduser.
			if (mBDoor && bif)
			{
				lst = AutoRepParams.GetListExtra();
			}
			else
			{
				lst = AutoRepParams.GetList(bif, iduser);
			}
			// The table is cleared before the null check, so a null result leaves an empty grid,
			// keeps the old ObjectCount and sends no notification.
			TabModel1.Clear();
			if (lst == null)
			{
				return;
			}

			this.ObjectCount = lst.Count;

			this.TabXP.BeginUpdate();

			WorkersCache wachce = AGS.CacheMgr.GetCache(DataTypes.CardFiles.C_WORKERS, Cache.CacheRefreshType.WHOLE_LIST) as WorkersCache;
			foreach (AutoRepParams repData in lst)
			{

				// If the workers cache is unavailable, WorkerName keeps whatever value it was
				// loaded with; otherwise it becomes "-" unless IdWorker is positive.
				if (wachce != null)
				{
					repData.WorkerName = "-";
					if (repData.IdWorker > 0)
					{
						WorkerCacheObj wcobj = wachce.GetItem(repData.IdWorker);

						repData.WorkerName = wcobj.ToString();

					}
				}

				Cell cbutt = new Cell("...");
				cbutt.ToolTipText = " Pokaż listę obiektów raportu ";
				ReportMainParameter rmp = repData.GetMainParameter();
				// A definition without a main parameter shows "-" and gets -1 as its sort value.
				// With 3 parameters it would show CountName and sort as 3.
				string objname = rmp == null ? "-" : rmp.CountName;
				int countpar = rmp == null ? -1 : rmp.ParamsList.Count;
				// dodaj wiersz
				Row TabRow = new Row();
				// The cells must follow the order of the ColModel1 columns: icon, name, worker,
				// send mode, counter, attachment, local creation date, objects, button.
				TabRow.Cells.AddRange(new Cell[] {	new Cell("", this.mSendModeImgList.Images[repData.GetImageNr()]),
													new Cell(repData.RepName, repData.RepName),
													new Cell(repData.WorkerName, repData.WorkerName),
													new Cell(repData.RangeStr, repData.RangeStr),
													new Cell(repData.GenCounter),
													new Cell(repData.AttTypeStr, repData.AttTypeStr),
													new Cell(repData.CreateDate.ToLocalTime()),
													new Cell(objname, countpar),
													cbutt});
				// GetSelList and TabXP_CellButtonClicked recover the definition from this Tag.
				TabRow.Tag = repData;
				TabRow.Editable = false;
				TabRow.Sortable = true;
				TabModel1.Rows.Add(TabRow);
			}

			this.TabXP.EndUpdate();


			// rozgłoś zmiane aktywnego indexu			
			if (this.ContentNotify != null)
			{
				// The event type is ObjectCountChange and it carries the row count, for example 12
				// after loading 12 definitions.
				ContentNotify(this, new ContentNotifyArgs(this.ActIndex, EContentNotifyType.ObjectCountChange, this.ObjectCount));
			}

		}

		public override void RefreshContent(ERefreshReason reason, RefreshArgs param)
		{
		}



		void ChangeColors()
		{
			TabXP.BackColor = AGS.Const.TextBoxBgColor;

			BItemDel.Image = ResData.Properties.Resources.Delete16;
			BItemHelp.Image = ResData.Properties.Resources.Info16;
			BItemRefrehs.Image = ResData.Properties.Resources.Refresh16;
			BItemView.Image = ResData.Properties.Resources.XMLView16;
			this.BItemDetails.Image = ResData.Properties.Resources.Details16;

			this.CMItemDel.Image = ResData.Properties.Resources.Delete16;
			this.CMItemViewXML.Image = ResData.Properties.Resources.XMLView16;
			this.CMItemRefresh.Image = ResData.Properties.Resources.Refresh16;
			this.CMItemDetails.Image = ResData.Properties.Resources.Details16;


		}

		/// <summary>
		/// Always returns true; the level only decides the value of mAccessGranted.
		/// </summary>
		public override bool SetGrants(EUserRightLevel level)
		{

			if ((level == EUserRightLevel.NOT_SET) || (level == EUserRightLevel.USER))
				mAccessGranted = false;
			else
				mAccessGranted = true;

			return true;
		}

		/// <summary>
		/// Shows an error and stops on an empty selection. After a Yes answer it deletes each
		/// selected definition by IdMailReport and IdWorker, then reloads the whole list once.
		/// </summary>
		void DeleteRows()
		{
			List<AutoRepParams> lst = GetSelList();
			if (lst.Count == 0)
			{
				TorlafenMessageBox.Show(LangTools.LC.Localizer["CardFiles.NoSelectedMailRep"],
					LangTools.LC.Localizer["Messages.Error"],
					MessageBoxButtons.OK, MessageBoxIconA.Stop);
				return;
			}


			DialogResult res = TorlafenMessageBox.Show(LangTools.LC.Localizer["CardFiles.DelConfirmMailReps"],
				LangTools.LC.Localizer["Messages.Question"],
				MessageBoxButtons.YesNo, MessageBoxIconA.Question);

			if (res == DialogResult.Yes)
			{
				foreach (AutoRepParams par in lst)
				{
					AutoRepParams.Del(par.IdMailReport, par.IdWorker);
				}
				FillList();
			}
		}

		private void BItemDel_Click(object sender, EventArgs e)
		{
			DeleteRows();

		}

		private void BItemHelp_Click(object sender, EventArgs e)
		{
			AGS.ShowHelp(this, "FMailRep");
		}

		private void TabXP_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete)
			{
				DeleteRows();
			}

			// Holding E while Delete is pressed makes the FillList inside DeleteRows take the
			// GetListExtra path.
			if(e.KeyCode == Keys.E)
			{
				this.mBDoor = true;
			}
		}

		private void TabXP_KeyUp(object sender, KeyEventArgs e)
		{
			// Any released key clears the flag, not only E.
			this.mBDoor = false;
		}

		/// <summary>
		/// ActIndex becomes the IdMailReport of the first selected row, or 0 when nothing is
		/// selected. The same ObjectCountChange notification is then sent as in FillList.
		/// </summary>
		private void TabXP_SelectionChanged(object sender, XPTable.Events.SelectionEventArgs e)
		{
			List<AutoRepParams> lst = GetSelList();
			if(lst.Count > 0)
			{
				this.ActIndex = lst[0].IdMailReport;
			}
			else
			{
				this.ActIndex = 0;
			}

			// rozgłoś zmiane aktywnego indexu			
			if (this.ContentNotify != null)
			{
				ContentNotify(this, new ContentNotifyArgs(this.ActIndex, EContentNotifyType.ObjectCountChange, this.ObjectCount));
			}

		}

		private void BItemRefrehs_Click(object sender, EventArgs e)
		{
			FillList();
		}

		private void BItemView_Click(object sender, EventArgs e)
		{
			List<AutoRepParams> lst = GetSelList();
			// Needs exactly one selected row; zero or several rows show the same error.
			if(lst.Count != 1)
			{
				TorlafenMessageBox.Show(LangTools.LC.Localizer["CardFiles.SelectOneMailRep"],
					LangTools.LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Stop);
				return;
			}

			CommonComp.FXMLViewer fxmlv = new CommonComp.FXMLViewer(lst[0].ReportParamsXml);
			
			fxmlv.ShowDialog();


		}

		private void BItemDetails_Click(object sender, EventArgs e)
		{
			List<AutoRepParams> lst = GetSelList();
			if (lst.Count != 1)
			{
				TorlafenMessageBox.Show(LangTools.LC.Localizer["CardFiles.SelectOneRowMailRep"],
					LangTools.LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Stop);
				return;
			}

			FMailRepDetail mxd = new FMailRepDetail(lst[0]);

			mxd.ShowDialog();
		}

		private void TabXP_CellDoubleClick(object sender, XPTable.Events.CellMouseEventArgs e)
		{
			// Passing null is fine because BItemDetails_Click does not read its EventArgs.
			BItemDetails_Click(sender, null);
		}

		private void TabXP_CellButtonClicked(object sender, XPTable.Events.CellButtonEventArgs e)
		{
			AutoRepParams repData = e.Cell.Row.Tag as AutoRepParams;
			// The click is ignored for a row whose Tag is not an AutoRepParams.
			if (repData == null) return;
			FReportParams frpara = new FReportParams(repData);
			frpara.ShowDialog();
		}



		#region utilities


		/// <summary>
		/// True only when exactly one row is selected.
		/// </summary>
		bool mSelRow
		{
			get
			{
				if (TabXP.SelectedItems.Length == 0 ||
					TabXP.SelectedItems.Length > 1) return false;

				return true;
			}
		}


		/// <summary>
		/// Returns a new list in SelectedItems order; it is empty, never null, when nothing is
		/// selected. An entry is null if a row's Tag is not an AutoRepParams.
		/// </summary>
		List<AutoRepParams> GetSelList()
		{
			List<AutoRepParams> r = new List<AutoRepParams>();

			if (TabXP.SelectedItems.Length == 0) return r;
			

			foreach (Row row in TabXP.SelectedItems)
			{
				AutoRepParams repData = row.Tag as AutoRepParams;
				r.Add(repData);
			}


			return r;
		}

		#endregion //utilities

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Each context menu item is wired to the same handler as its toolbar button, so both paths
		/// behave the same. The column texts set here are replaced by Localize when a localizer
		/// exists.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FMailRep));
			this.ToolBar = new DevComponents.DotNetBar.Bar();
			this.BItemDel = new DevComponents.DotNetBar.ButtonItem();
			this.BItemRefrehs = new DevComponents.DotNetBar.ButtonItem();
			this.BItemView = new DevComponents.DotNetBar.ButtonItem();
			this.BItemDetails = new DevComponents.DotNetBar.ButtonItem();
			this.BItemHelp = new DevComponents.DotNetBar.ButtonItem();
			this.controlContainerItem1 = new DevComponents.DotNetBar.ControlContainerItem();
			this.panelEx2 = new DevComponents.DotNetBar.PanelEx();
			this.TabXP = new XPTable.Models.Table();
			this.ColModel1 = new XPTable.Models.ColumnModel();
			this.ColImg = new XPTable.Models.ImageColumn();
			this.ColText_RepName = new XPTable.Models.TextColumn();
			this.ColText_Worker = new XPTable.Models.TextColumn();
			this.ColText_SendMode = new XPTable.Models.TextColumn();
			this.ColText_SendCount = new XPTable.Models.TextColumn();
			this.ColText_Attachment = new XPTable.Models.TextColumn();
			this.ColText_Create = new XPTable.Models.TextColumn();
			this.ColText_Objects = new XPTable.Models.TextColumn();
			this.ColButton_Objects = new XPTable.Models.ButtonColumn();
			this.ContextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.CMItemDel = new System.Windows.Forms.ToolStripMenuItem();
			this.CMItemRefresh = new System.Windows.Forms.ToolStripMenuItem();
			this.CMItemViewXML = new System.Windows.Forms.ToolStripMenuItem();
			this.CMItemDetails = new System.Windows.Forms.ToolStripMenuItem();
			this.TabModel1 = new XPTable.Models.TableModel();
			this.BLineInfo = new Torlafen.Kernel.BevelLine();
			((System.ComponentModel.ISupportInitialize)(this.ToolBar)).BeginInit();
			this.panelEx2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.TabXP)).BeginInit();
			this.ContextMenuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// ToolBar
			// 
			this.ToolBar.AccessibleDescription = "DotNetBar Bar (ToolBar)";
			this.ToolBar.AccessibleName = "DotNetBar Bar";
			this.ToolBar.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
			this.ToolBar.Dock = System.Windows.Forms.DockStyle.Top;
			this.ToolBar.GrabHandleStyle = DevComponents.DotNetBar.eGrabHandleStyle.ResizeHandle;
			this.ToolBar.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.BItemDel,
            this.BItemRefrehs,
            this.BItemView,
            this.BItemDetails,
            this.BItemHelp});
			this.ToolBar.Location = new System.Drawing.Point(0, 0);
			this.ToolBar.Name = "ToolBar";
			this.ToolBar.RoundCorners = false;
			this.ToolBar.Size = new System.Drawing.Size(1087, 25);
			this.ToolBar.Stretch = true;
			this.ToolBar.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
			this.ToolBar.TabIndex = 109;
			this.ToolBar.TabStop = false;
			this.ToolBar.Text = "bar1";
			// 
			// BItemDel
			// 
			this.BItemDel.Name = "BItemDel";
			this.BItemDel.Text = "BItemDel";
			this.BItemDel.Click += new System.EventHandler(this.BItemDel_Click);
			// 
			// BItemRefrehs
			// 
			this.BItemRefrehs.Name = "BItemRefrehs";
			this.BItemRefrehs.Text = "BItemRefrehs";
			this.BItemRefrehs.Click += new System.EventHandler(this.BItemRefrehs_Click);
			// 
			// BItemView
			// 
			this.BItemView.Name = "BItemView";
			this.BItemView.Text = "BItemView";
			this.BItemView.Click += new System.EventHandler(this.BItemView_Click);
			// 
			// BItemDetails
			// 
			this.BItemDetails.Name = "BItemDetails";
			this.BItemDetails.Text = "BItemDetails";
			this.BItemDetails.Click += new System.EventHandler(this.BItemDetails_Click);
			// 
			// BItemHelp
			// 
			this.BItemHelp.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
			this.BItemHelp.Name = "BItemHelp";
			this.BItemHelp.Text = "BItemHelp";
			this.BItemHelp.Click += new System.EventHandler(this.BItemHelp_Click);
			// 
			// controlContainerItem1
			// 
			this.controlContainerItem1.AllowItemResize = false;
			this.controlContainerItem1.BeginGroup = true;
			this.controlContainerItem1.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
			this.controlContainerItem1.Name = "controlContainerItem1";
			// 
			// panelEx2
			// 
			this.panelEx2.CanvasColor = System.Drawing.SystemColors.Control;
			this.panelEx2.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
			this.panelEx2.Controls.Add(this.TabXP);
			this.panelEx2.Controls.Add(this.BLineInfo);
			this.panelEx2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelEx2.Location = new System.Drawing.Point(0, 25);
			this.panelEx2.Name = "panelEx2";
			this.panelEx2.Size = new System.Drawing.Size(1087, 536);
			this.panelEx2.Style.Alignment = System.Drawing.StringAlignment.Center;
			this.panelEx2.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.panelEx2.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.panelEx2.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
			this.panelEx2.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.panelEx2.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
			this.panelEx2.Style.GradientAngle = 90;
			this.panelEx2.TabIndex = 111;
			// 
			// TabXP
			// 
			this.TabXP.AlternatingRowColor = System.Drawing.Color.Empty;
			this.TabXP.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.TabXP.ColumnModel = this.ColModel1;
			this.TabXP.ContextMenuStrip = this.ContextMenuStrip1;
			this.TabXP.EnableToolTips = true;
			this.TabXP.ForeColor = System.Drawing.SystemColors.ControlText;
			this.TabXP.FullRowSelect = true;
			this.TabXP.GridLines = XPTable.Models.GridLines.Both;
			this.TabXP.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.TabXP.Location = new System.Drawing.Point(16, 36);
			this.TabXP.MinimumSize = new System.Drawing.Size(100, 100);
			this.TabXP.MultiSelect = true;
			this.TabXP.Name = "TabXP";
			this.TabXP.NoItemsText = "";
			this.TabXP.SelectionStyle = XPTable.Models.SelectionStyle.Grid;
			this.TabXP.Size = new System.Drawing.Size(1058, 470);
			this.TabXP.TabIndex = 181;
			this.TabXP.TableModel = this.TabModel1;
			this.TabXP.Text = "table1";
			this.TabXP.ToolTipAutomaticDelay = 100;
			this.TabXP.ToolTipAutoPopDelay = 3000;
			this.TabXP.ToolTipInitialDelay = 100;
			this.TabXP.CellDoubleClick += new XPTable.Events.CellMouseEventHandler(this.TabXP_CellDoubleClick);
			this.TabXP.CellButtonClicked += new XPTable.Events.CellButtonEventHandler(this.TabXP_CellButtonClicked);
			this.TabXP.SelectionChanged += new XPTable.Events.SelectionEventHandler(this.TabXP_SelectionChanged);
			this.TabXP.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TabXP_KeyDown);
			this.TabXP.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TabXP_KeyUp);
			// 
			// ColModel1
			// 
			this.ColModel1.Columns.AddRange(new XPTable.Models.Column[] {
            this.ColImg,
            this.ColText_RepName,
            this.ColText_Worker,
            this.ColText_SendMode,
            this.ColText_SendCount,
            this.ColText_Attachment,
            this.ColText_Create,
            this.ColText_Objects,
            this.ColButton_Objects});
			this.ColModel1.HeaderHeight = 36;
			// 
			// ColImg
			// 
			this.ColImg.Width = 20;
			// 
			// ColText_RepName
			// 
			this.ColText_RepName.Text = "---Nazwa raportu";
			this.ColText_RepName.Width = 280;
			// 
			// ColText_Worker
			// 
			this.ColText_Worker.Text = "---Pracownik";
			this.ColText_Worker.Width = 150;
			// 
			// ColText_SendMode
			// 
			this.ColText_SendMode.Text = "---Tryb wysyłania";
			this.ColText_SendMode.Width = 180;
			// 
			// ColText_SendCount
			// 
			this.ColText_SendCount.Text = "---Ilość wysłanych raportow";
			this.ColText_SendCount.Width = 90;
			// 
			// ColText_Attachment
			// 
			this.ColText_Attachment.Text = "---Typ załącznika";
			this.ColText_Attachment.Width = 90;
			// 
			// ColText_Create
			// 
			this.ColText_Create.Text = "---Data utworzenia";
			this.ColText_Create.Width = 120;
			// 
			// ColText_Objects
			// 
			this.ColText_Objects.Text = "Obiekty raportu";
			this.ColText_Objects.ToolTipText = "2222";
			this.ColText_Objects.Width = 120;
			// 
			// ColButton_Objects
			// 
			this.ColButton_Objects.Text = "";
			this.ColButton_Objects.ToolTipText = "1111";
			this.ColButton_Objects.Width = 26;
			// 
			// ContextMenuStrip1
			// 
			this.ContextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CMItemDel,
            this.CMItemRefresh,
            this.CMItemViewXML,
            this.CMItemDetails});
			this.ContextMenuStrip1.Name = "ContextMenuStrip1";
			this.ContextMenuStrip1.Size = new System.Drawing.Size(213, 92);
			// 
			// CMItemDel
			// 
			this.CMItemDel.Name = "CMItemDel";
			this.CMItemDel.Size = new System.Drawing.Size(212, 22);
			this.CMItemDel.Text = "Usuń";
			this.CMItemDel.Click += new System.EventHandler(this.BItemDel_Click);
			// 
			// CMItemRefresh
			// 
			this.CMItemRefresh.Name = "CMItemRefresh";
			this.CMItemRefresh.Size = new System.Drawing.Size(212, 22);
			this.CMItemRefresh.Text = "Odśwież";
			this.CMItemRefresh.Click += new System.EventHandler(this.BItemRefrehs_Click);
			// 
			// CMItemViewXML
			// 
			this.CMItemViewXML.Name = "CMItemViewXML";
			this.CMItemViewXML.Size = new System.Drawing.Size(212, 22);
			this.CMItemViewXML.Text = "Podgląd parametrów XML";
			this.CMItemViewXML.Click += new System.EventHandler(this.BItemView_Click);
			// 
			// CMItemDetails
			// 
			this.CMItemDetails.Name = "CMItemDetails";
			this.CMItemDetails.Size = new System.Drawing.Size(212, 22);
			this.CMItemDetails.Text = "Szczegóły";
			this.CMItemDetails.Click += new System.EventHandler(this.BItemDetails_Click);
			// 
			// TabModel1
			// 
			this.TabModel1.RowHeight = 22;
			// 
			// BLineInfo
			// 
			this.BLineInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.BLineInfo.Angle = 90;
			this.BLineInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.BLineInfo.ForeColor = System.Drawing.Color.DarkBlue;
			this.BLineInfo.Location = new System.Drawing.Point(16, 12);
			this.BLineInfo.Name = "BLineInfo";
			this.BLineInfo.Size = new System.Drawing.Size(1058, 18);
			this.BLineInfo.TabIndex = 160;
			this.BLineInfo.Text = "Lista definicji raportów cyklicznie wysyłanych na email";
			// 
			// FMailRep
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1087, 561);
			this.Controls.Add(this.panelEx2);
			this.Controls.Add(this.ToolBar);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FMailRep";
			this.Text = "     ";
			((System.ComponentModel.ISupportInitialize)(this.ToolBar)).EndInit();
			this.panelEx2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.TabXP)).EndInit();
			this.ContextMenuStrip1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

	}
}
