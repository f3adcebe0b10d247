/*
 * Shows a tree of organisation units and vehicles beside a list of calendar days, and lets the
 * user add, edit and delete those days. Picking a tree node builds a chain from that item up
 * through its parent organisation units and hands it to the day list. It then raises ContentNotify
 * and enables the toolbar. The Add and Delete actions open the FAddDay dialog or delete through
 * BaseDefDayDel, then reload the list from the current tree selection. Which buttons are enabled
 * depends on mAccessGranted, which SetGrants sets, and on whether the list has any rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Torlafen.BaseForms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.CommonComp.TreeControls;
using Torlafen.DataTypes;

namespace Torlafen.Organizer {
	using CardFiles = Torlafen.DataTypes.CardFiles;
	public class FormCalendar : CFBaseForm, ILocalizable, IFormPlugin, IFormInitialize {
		#region Attributs
		/// <summary>
		/// Static, so every FormCalendar instance shares it; setting Info on one form changes what
		/// all of them return.
		/// </summary>
		private static FormInfo mFormInfo;

		/// <summary>
		/// Stays false until SetGrants sees a level above Read. Until then EnableButtons keeps Add,
		/// Mod and Delete disabled.
		/// </summary>
		private Boolean mAccessGranted;

		private System.ComponentModel.IContainer components;
		private DevComponents.DotNetBar.Bar ToolBar;
		private DevComponents.DotNetBar.ButtonItem BItemAdd;
		private DevComponents.DotNetBar.ButtonItem BItemMod;
		private DevComponents.DotNetBar.ButtonItem BItemDel;
		private DevComponents.DotNetBar.ButtonItem BItemSearch;
		private DevComponents.DotNetBar.ButtonItem BItemHelp;
		private WorkDayList BrwsDayList;
		private FilteredVehiclesTreeView MOTree;
		private System.Windows.Forms.Panel panel1;
		private DevComponents.DotNetBar.ExpandableSplitter expandableSplitter1;
		#endregion

		#region Konstructor
		public FormCalendar() {
			InitializeComponent();

			// mAccessGranted is still false here, so even Add starts disabled.
			this.EnableButtons(false);
		}

		/// <summary>
		/// Starts the tree loading. The day list stays empty until a node is selected, and the
		/// method returns true in every case.
		/// </summary>
		public Boolean InitContent() {
			this.MOTree.Initialize(false, false);
			this.MOTree.StartRefresh();

			return true;
		}
		#endregion

		#region IFormPlugin
		public FormInfo Info {
			get { return FormCalendar.mFormInfo; }
			set { FormCalendar.mFormInfo = value; }
		}
		#endregion
		#region ILocalizable
		public Icon FormIcon {
			get { return this.Icon; }
		}

		public Dictionary<EFormImage, Image> FormImages {
			get { return null; }
		}

		public void Localize() {
			if (LC.Localizer != null) {
				this.Text = LC.Localizer["Organizer.FormCalendarTitle"];
			}
		}
		#endregion

		#region Content
		private void SetContent(int idItem, List<DCalItem> selecredItemHierarchy) {

			BrwsDayList.SetContent(selecredItemHierarchy);

			this.ActIndex = idItem;
			// Read after BrwsDayList.SetContent, so the count reflects the rows just loaded.
			this.ObjectCount = this.BrwsDayList.RowCount;

			if (ContentNotify != null) {
				ContentNotify(this, new ContentNotifyArgs(
									this.ActIndex, EContentNotifyType.Selected, ObjectCount));
			}

			this.EnableButtons(true);
		}

		/// <summary>
		/// Rebuilds the list from the tree's current selection after a dialog or delete succeeds.
		/// With nothing selected, it clears the list and disables the buttons instead.
		/// </summary>
		private void RefreshContent() {
			ITreeObject selectedObject = MOTree.SelectedTreeObject;

			if (selectedObject == null) {
				ClearContent();
				return;
			}
			List<DCalItem> list = MakeHierarchy(selectedObject.Id, MOTree.IsGroupSelected, selectedObject.PatentId);
			SetContent(selectedObject.Id, list);
		}

		private void ClearContent() {
			BrwsDayList.Clear();
			EnableButtons(false);
		}
		#endregion
		#region IFormPlugin
		public override void RefreshContent(ERefreshReason reason, RefreshArgs param) {
			base.RefreshContent(reason, param);

			// Entity-deleted and list-refresh notifications stop after the base call. For the
			// application token, the switch has only a default branch.
			if (reason == ERefreshReason.EntityDeleted || reason == ERefreshReason.RefreshLists) return;
			if (param.Token == AGS.ApplicationToken) {
				switch (param.CardFile) {
					default: break;
				}
			}
		}
		#endregion

		#region Control events

		/// <summary>
		/// Uses the node carried by the event rather than MOTree.SelectedTreeObject.
		/// </summary>
		private void TreeItemSelected(Object sender, TreeObjectEventArgs e) {
			List<DCalItem> list = MakeHierarchy(e.TreeObject.Id, e.IsGroup, e.TreeObject.PatentId);
			this.SetContent(e.TreeObject.Id, list);
		}

		#endregion

		/// <summary>
		/// The selected item comes first, followed by its ancestors up to the root. For example,
		/// vehicle 42 with parent 7, whose parent is unit 3 with no parent, yields
		/// [(42,Vehicle),(7,OrganisationUnit),(3,OrganisationUnit)]. A parent id is added before it
		/// is looked up, so an id missing from the cache still ends the chain.
		/// </summary>
		private List<DCalItem> MakeHierarchy(Int32 idItem, Boolean isOrganizationUnit, Int32? patentId) {
			List<DCalItem> result = new List<DCalItem>();
			result.Add(new DCalItem(idItem, isOrganizationUnit ? CardFiles.OrganisationUnit : CardFiles.Vehicle));
			OrgUnitCache orgUnitCach = AGS.CacheMgr.GetCache(CardFiles.OrganisationUnit) as OrgUnitCache;

			while (patentId.HasValue) {
				result.Add(new DCalItem(patentId.Value, CardFiles.OrganisationUnit));
				OrgUnitObj unit = orgUnitCach.TryGetItem(patentId.Value);
				if (unit == null) patentId = null;
				else patentId = unit.Parent;
			}
			return result;
		}

		private void BItemAdd_Click(object sender, EventArgs e) {
			AddOrEditDay();
		}

		private void AddOrEditDay() {
			ITreeObject selectedObject = MOTree.SelectedTreeObject;
			if (selectedObject == null) {
				return;
			}

			FAddDay fAddDefaultDay = new FAddDay(new DCalItem(selectedObject.Id, MOTree.IsGroupSelected ? CardFiles.OrganisationUnit : CardFiles.Vehicle));
			DayCalendarItem dayCalendarItem = BrwsDayList.SelectedDay;

			// With a day selected, the dialog is filled from that day; otherwise it starts empty
			// for a new entry.
			if (dayCalendarItem != null) {
				fAddDefaultDay.InitDay(dayCalendarItem);
			} else {
				fAddDefaultDay.InitContent();
			}

			if (fAddDefaultDay.ShowDialog() == DialogResult.OK) {
				RefreshContent();
			}
		}

		private void BItemDel_Click(object sender, EventArgs e) {
			// Covers zero or one selected rows; two or more go to the bulk branch below.
			if (BrwsDayList.SelectedItems.Length <= 1) {
				DayCalendarItem dayCalendarItem = BrwsDayList.SelectedDay;
				if (dayCalendarItem == null) {
					TorlafenMessageBox.Show(LC.Localizer["Organizer.NotSelectedDayCalendar"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
					return;
				}
				// A negative IdDayCalendar makes Delete open the add/edit dialog instead of
				// deleting.
				if (dayCalendarItem.IdDayCalendar < 0) {
					AddOrEditDay();
					return;
				}
				if (TorlafenMessageBox.Show(LC.Localizer["Organizer.QDelDefDay"], LC.Localizer["Messages.Question"],
										MessageBoxButtons.YesNo, MessageBoxIconA.Question) != DialogResult.Yes)
					return;
				BaseDefDayDel extDel = new BaseDefDayDel();
				if (extDel.Save(dayCalendarItem.IdDayCalendar)) {
					RefreshContent();
				}
			} else {
				if (TorlafenMessageBox.Show(LC.Localizer["Organizer.QDelSelectedDefDay"], LC.Localizer["Messages.Question"],
										MessageBoxButtons.YesNo, MessageBoxIconA.Question) != DialogResult.Yes)
					return;
				// The result of each Save is not checked; the list is refreshed once after the
				// loop whatever happened.
				foreach (DayCalendarItem dc in BrwsDayList.SelectedDays) {
					BaseDefDayDel extDel = new BaseDefDayDel();
					extDel.Save(dc.IdDayCalendar);
					
				}

				RefreshContent();
			}
		}

		private void BrwsDayList_SelectionChanged(object sender, XPTable.Events.SelectionEventArgs e) {
			// This depends only on whether any row is selected, not on mAccessGranted.
			BItemDel.Enabled = e.NewSelectedIndicies.Length != 0;
		}


		private void BItemHelp_Click(object sender, EventArgs e) {
			AGS.ShowHelp(this, "FormCalendar");
		}

		/// <summary>
		/// Add follows the grant alone. Mod and Delete need at least one row, enable true and the
		/// grant. For example, with rows present and a Read-level user, all three stay off.
		/// </summary>
		private void EnableButtons(Boolean enable) {
			BItemAdd.Enabled = mAccessGranted;

			if (BrwsDayList.TableModel.Rows.Count <= 0) {
				BItemDel.Enabled = false;
				BItemMod.Enabled = false;
				return;
			}
			BItemMod.Enabled = (enable && mAccessGranted);
			BItemDel.Enabled = (enable && mAccessGranted);
		}

		#region Grants
		public override bool SetGrants(EUserRightLevel level) {

			// закрываем доступ на изменение и удаление,
			// если прав недостаточно.
			if (level == EUserRightLevel.Denied || level == EUserRightLevel.Read) {
				// The new value only reaches the buttons on the next EnableButtons call, from
				// SetContent or ClearContent.
				mAccessGranted = false;
			} else
				mAccessGranted = true;

			// Returns true for every level.
			return true;
		}
		#endregion

		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Two buttons, BItemMod and BItemSearch, start hidden and disabled. The tree's
		/// ItemSelected event drives TreeItemSelected, and BrwsDayList is owned by components, so
		/// Dispose releases it.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCalendar));
			this.ToolBar = new DevComponents.DotNetBar.Bar();
			this.BItemAdd = new DevComponents.DotNetBar.ButtonItem();
			this.BItemMod = new DevComponents.DotNetBar.ButtonItem();
			this.BItemDel = new DevComponents.DotNetBar.ButtonItem();
			this.BItemSearch = new DevComponents.DotNetBar.ButtonItem();
			this.BItemHelp = new DevComponents.DotNetBar.ButtonItem();
			this.MOTree = new FilteredVehiclesTreeView();
			this.panel1 = new System.Windows.Forms.Panel();
			this.expandableSplitter1 = new DevComponents.DotNetBar.ExpandableSplitter();
			this.BrwsDayList = new WorkDayList(this.components);
			((System.ComponentModel.ISupportInitialize)(this.ToolBar)).BeginInit();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.BrwsDayList)).BeginInit();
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
				this.BItemAdd,
				this.BItemMod,
				this.BItemDel,
				this.BItemSearch,
				this.BItemHelp});
			this.ToolBar.Location = new System.Drawing.Point(0, 0);
			this.ToolBar.Name = "ToolBar";
			this.ToolBar.RoundCorners = false;
			this.ToolBar.Size = new System.Drawing.Size(751, 25);
			this.ToolBar.Stretch = true;
			this.ToolBar.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.ToolBar.TabIndex = 110;
			this.ToolBar.TabStop = false;
			this.ToolBar.Text = "bar1";
			// 
			// BItemAdd
			// 
			this.BItemAdd.BeginGroup = true;
			this.BItemAdd.Image = ((System.Drawing.Image)(resources.GetObject("BItemAdd.Image")));
			this.BItemAdd.Name = "BItemAdd";
			this.BItemAdd.Text = "bItemAdd";
			this.BItemAdd.Click += new System.EventHandler(this.BItemAdd_Click);
			// 
			// BItemMod
			// 
			this.BItemMod.Enabled = false;
			this.BItemMod.Image = ((System.Drawing.Image)(resources.GetObject("BItemMod.Image")));
			this.BItemMod.Name = "BItemMod";
			this.BItemMod.Text = "buttonItem2";
			this.BItemMod.Visible = false;
			// 
			// BItemDel
			// 
			this.BItemDel.Enabled = false;
			this.BItemDel.Image = ((System.Drawing.Image)(resources.GetObject("BItemDel.Image")));
			this.BItemDel.Name = "BItemDel";
			this.BItemDel.Text = "buttonItem3";
			this.BItemDel.Click += new System.EventHandler(this.BItemDel_Click);
			// 
			// BItemSearch
			// 
			this.BItemSearch.BeginGroup = true;
			this.BItemSearch.Enabled = false;
			this.BItemSearch.Image = ((System.Drawing.Image)(resources.GetObject("BItemSearch.Image")));
			this.BItemSearch.Name = "BItemSearch";
			this.BItemSearch.Text = "buttonItem1";
			this.BItemSearch.Visible = false;
			// 
			// BItemHelp
			// 
			this.BItemHelp.Image = ((System.Drawing.Image)(resources.GetObject("BItemHelp.Image")));
			this.BItemHelp.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
			this.BItemHelp.Name = "BItemHelp";
			this.BItemHelp.Text = "buttonItem4";
			this.BItemHelp.Click += new System.EventHandler(this.BItemHelp_Click);
			// 
			// MOTree
			// 
			this.MOTree.Dock = System.Windows.Forms.DockStyle.Fill;
			this.MOTree.Location = new System.Drawing.Point(0, 0);
			this.MOTree.Name = "MOTree";
			this.MOTree.Size = new System.Drawing.Size(273, 563);
			this.MOTree.TabIndex = 116;
			this.MOTree.UserCanDisplayArchivedItems = true;
			this.MOTree.ItemSelected += new System.EventHandler<TreeObjectEventArgs>(this.TreeItemSelected);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.MOTree);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel1.Location = new System.Drawing.Point(0, 25);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(273, 563);
			this.panel1.TabIndex = 117;
			// 
			// expandableSplitter1
			// 
			this.expandableSplitter1.BackColor2 = System.Drawing.Color.FromArgb(101, 147, 207);
			this.expandableSplitter1.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.expandableSplitter1.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.expandableSplitter1.ExpandFillColor = System.Drawing.Color.FromArgb(101, 147, 207);
			this.expandableSplitter1.ExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.expandableSplitter1.ExpandLineColor = System.Drawing.Color.FromArgb(0, 0, 0);
			this.expandableSplitter1.ExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
			this.expandableSplitter1.GripDarkColor = System.Drawing.Color.FromArgb(0, 0, 0);
			this.expandableSplitter1.GripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
			this.expandableSplitter1.GripLightColor = System.Drawing.Color.FromArgb(227, 239, 255);
			this.expandableSplitter1.GripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
			this.expandableSplitter1.HotBackColor = System.Drawing.Color.FromArgb(252, 151, 61);
			this.expandableSplitter1.HotBackColor2 = System.Drawing.Color.FromArgb(255, 184, 94);
			this.expandableSplitter1.HotBackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground2;
			this.expandableSplitter1.HotBackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground;
			this.expandableSplitter1.HotExpandFillColor = System.Drawing.Color.FromArgb(101, 147, 207);
			this.expandableSplitter1.HotExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.expandableSplitter1.HotExpandLineColor = System.Drawing.Color.FromArgb(0, 0, 0);
			this.expandableSplitter1.HotExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
			this.expandableSplitter1.HotGripDarkColor = System.Drawing.Color.FromArgb(101, 147, 207);
			this.expandableSplitter1.HotGripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.expandableSplitter1.HotGripLightColor = System.Drawing.Color.FromArgb(227, 239, 255);
			this.expandableSplitter1.HotGripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
			this.expandableSplitter1.Location = new System.Drawing.Point(273, 25);
			this.expandableSplitter1.Name = "expandableSplitter1";
			this.expandableSplitter1.Size = new System.Drawing.Size(6, 563);
			this.expandableSplitter1.Style = DevComponents.DotNetBar.eSplitterStyle.Office2007;
			this.expandableSplitter1.TabIndex = 118;
			this.expandableSplitter1.TabStop = false;
			// 
			// BrwsDayList
			// 
			this.BrwsDayList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.BrwsDayList.FullRowSelect = true;
			this.BrwsDayList.GridLines = XPTable.Models.GridLines.Both;
			this.BrwsDayList.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.BrwsDayList.Location = new System.Drawing.Point(279, 25);
			this.BrwsDayList.MultiSelect = true;
			this.BrwsDayList.Name = "BrwsDayList";
			this.BrwsDayList.NoItemsText = "";
			this.BrwsDayList.Size = new System.Drawing.Size(472, 563);
			this.BrwsDayList.TabIndex = 113;
			this.BrwsDayList.Text = "workDayList1";
			// 
			// FormCalendar
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(751, 588);
			this.Controls.Add(this.BrwsDayList);
			this.Controls.Add(this.expandableSplitter1);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.ToolBar);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "FormCalendar";
			this.Text = "FormCalendar";
			((System.ComponentModel.ISupportInitialize)(this.ToolBar)).EndInit();
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.BrwsDayList)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
