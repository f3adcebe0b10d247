/*
 * Lists the status groups held in SGP.StatusGroups in an XPTable, one row per group showing its
 * icon, its name and a sample cell painted in the group's colours, and edits one group at a time
 * through a name box, an icon combo and two colour pickers. mActGroup is the shared state:
 * selection, row-added and row-removed handlers set it, and the Save and Delete buttons act on it.
 * InitContent fills the icon combo and then the table, so it has to run before the dialog is used.
 * Add, Save and Delete write through SGP and then rebuild the whole table, selecting the affected
 * row by its id. Background transparency is picked in a separate FormTransparent dialog, opened
 * from a menu item added to the background picker the first time its popup opens.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;

namespace Torlafen.Status
{
	/// <summary>
	/// Dialog for listing, adding, renaming and deleting status groups. Each group has an icon, a
	/// background colour with alpha and a text colour.
	/// </summary>
	public class FormGroups : Form, ILocalizable, IFormInitialize
	{
		private System.ComponentModel.IContainer components = null;
		private DevComponents.DotNetBar.ButtonX BtnDelGroup;
		private DevComponents.DotNetBar.ColorPickerButton PColorText;
		private DevComponents.DotNetBar.ButtonX BtnSaveGroup;
		private DevComponents.DotNetBar.Controls.ComboBoxEx CBIcons;
		private DevComponents.DotNetBar.ColorPickerButton PColorBack;
		/// <summary>
		/// Created here rather than in InitializeComponent. It becomes visible only once
		/// PColorBack_PopupOpen adds it to the background picker's sub-items.
		/// </summary>
		private DevComponents.DotNetBar.ButtonItem BITransparent = new DevComponents.DotNetBar.ButtonItem();
		/// <summary>
		/// Set once the transparency item and its Click handler have been attached, so a second
		/// popup does not attach them again.
		/// </summary>
		private bool mTransparentAdded=false;
		private BevelLine BLineTable;
		private BevelLine BLineProp;
		private DevComponents.DotNetBar.Controls.TextBoxX TBoxName;
		private Label LabelName;
		private DevComponents.DotNetBar.ButtonX BtnAddGroup;
		private XPTable.Models.Table TGroups;
		private XPTable.Models.TableModel TableRows;
		private XPTable.Models.ColumnModel columnModel1;
		private XPTable.Models.ImageColumn ColIcon;
		private XPTable.Models.TextColumn ColName;
		private XPTable.Models.TextColumn ColSample;
		private CommonComp.OkCancelLogo okCancelLogo1;
		/// <summary>
		/// The group that Save and Delete act on and that Result returns. Null means no group is
		/// active, and then both buttons do nothing.
		/// </summary>
		private StGroup mActGroup=null;
		/// <summary>
		/// Set by Add and Delete only. A successful Save leaves it unchanged.
		/// </summary>
		private bool mEdited=false;

		/// <summary>
		/// After the designer setup, the constructor gives the transparency item its fixed caption,
		/// a separator line above it and its icon.
		/// </summary>
		public FormGroups()
		{
			InitializeComponent();
			this.BITransparent.Text="Przezroczystość...";
			this.BITransparent.BeginGroup=true;
			this.BITransparent.Image=ResData.Properties.Resources.transparent16;
		}

		/// <summary>
		/// Replaces the designer's captions with localized texts. When LC.Localizer is null the
		/// designer texts stay. The transparency item's caption is not touched here.
		/// </summary>
		public void Localize()
		{
			if (LC.Localizer != null)
			{
				this.Text = LC.Localizer["StatusMod.FormGroupTitle"];
				this.BLineTable.Text = LC.Localizer["StatusMod.FGBLineTable"];
				this.BLineProp.Text = LC.Localizer["StatusMod.FGBLineProp"];
				this.CBIcons.WatermarkText = LC.Localizer["StatusMod.FAOLabelIcon"];
				this.PColorBack.Text = LC.Localizer["StatusMod.FAOLabelColor"];
				this.PColorText.Text = LC.Localizer["StatusMod.FAOLabelColorText"];
				this.BtnDelGroup.Text = LC.Localizer["StatusMod.FAOBtnDelGroup"];
				this.BtnSaveGroup.Text = LC.Localizer["StatusMod.FAOBtnSaveGroup"];
				this.BtnAddGroup.Text = LC.Localizer["StatusMod.FAOBtnAddGroup"];
				this.LabelName.Text = LC.Localizer["Common.Name"];
				this.ColIcon.Text = LC.Localizer["StatusMod.FGColIcon"];
				this.ColName.Text = LC.Localizer["StatusMod.FGColName"];
				this.ColSample.Text = LC.Localizer["StatusMod.FGColSample"];
			}
		}

		/// <summary>
		/// Attached to the LocalizeString event of both colour pickers. Each known DotNetBar key is
		/// mapped to one localizer key, and the OK and Cancel buttons reuse the common button
		/// texts.
		/// </summary>
		private void Colors_LocalizeString(object sender, DevComponents.DotNetBar.LocalizeEventArgs e)
		{
			// For English the color picker keeps its built-in strings. Every key not listed below
			// is left unhandled.
			if (LC.Localizer == null || LC.Localizer.Language.ToLower()=="english")
				return;

			if (e.Key == DevComponents.DotNetBar.LocalizationKeys.ColorPickerCaption)
			{
				e.LocalizedValue = LC.Localizer["StatusMod.ColorPickerCaption"];
				e.Handled = true;
			}
			else if (e.Key == DevComponents.DotNetBar.LocalizationKeys.ColorPickerDialogBlueLabel)
			{
				e.LocalizedValue = LC.Localizer["StatusMod.ColorPickerDialogBlueLabel"];
				e.Handled = true;
			}
			else if (e.Key == DevComponents.DotNetBar.LocalizationKeys.ColorPickerDialogCancelButton)
			{
				e.LocalizedValue = LC.Localizer["Common.Button_Cancel"];
				e.Handled = true;
			}
			else if (e.Key == DevComponents.DotNetBar.LocalizationKeys.ColorPickerDialogColorModelLabel)
			{
				e.LocalizedValue = LC.Localizer["StatusMod.ColorPickerDialogColorModelLabel"];
				e.Handled = true;
			}
			else if (e.Key == DevComponents.DotNetBar.LocalizationKeys.ColorPickerDialogCurrentColorLabel)
			{
				e.LocalizedValue = LC.Localizer["StatusMod.ColorPickerDialogCurrentColorLabel"];
				e.Handled = true;
			}
			else if (e.Key == DevComponents.DotNetBar.LocalizationKeys.ColorPickerDialogCustomColorsLabel)
			{
				e.LocalizedValue = LC.Localizer["StatusMod.ColorPickerDialogCustomColorsLabel"];
				e.Handled = true;
			}
			else if (e.Key == DevComponents.DotNetBar.LocalizationKeys.ColorPickerDialogGreenLabel)
			{
				e.LocalizedValue = LC.Localizer["StatusMod.ColorPickerDialogGreenLabel"];
				e.Handled = true;
			}
			else if (e.Key == DevComponents.DotNetBar.LocalizationKeys.ColorPickerDialogNewColorLabel)
			{
				e.LocalizedValue = LC.Localizer["StatusMod.ColorPickerDialogNewColorLabel"];
				e.Handled = true;
			}
			else if (e.Key == DevComponents.DotNetBar.LocalizationKeys.ColorPickerDialogOKButton)
			{
				e.LocalizedValue = LC.Localizer["Common.Button_OK"];
				e.Handled = true;
			}
			else if (e.Key == DevComponents.DotNetBar.LocalizationKeys.ColorPickerDialogRedLabel)
			{
				e.LocalizedValue = LC.Localizer["StatusMod.ColorPickerDialogRedLabel"];
				e.Handled = true;
			}
			else if (e.Key == DevComponents.DotNetBar.LocalizationKeys.ColorPickerDialogRgbLabel)
			{
				e.LocalizedValue = LC.Localizer["StatusMod.ColorPickerDialogRgbLabel"];
				e.Handled = true;
			}
			else if (e.Key == DevComponents.DotNetBar.LocalizationKeys.ColorPickerDialogStandardColorsLabel)
			{
				e.LocalizedValue = LC.Localizer["StatusMod.ColorPickerDialogStandardColorsLabel"];
				e.Handled = true;
			}
			else if (e.Key == DevComponents.DotNetBar.LocalizationKeys.ColorPickerMoreColorsMenuItem)
			{
				e.LocalizedValue = LC.Localizer["StatusMod.ColorPickerMoreColorsMenuItem"];
				e.Handled = true;
			}
			else if (e.Key == DevComponents.DotNetBar.LocalizationKeys.ColorPickerStandardColorsLabel)
			{
				e.LocalizedValue = LC.Localizer["StatusMod.ColorPickerStandardColorsLabel"];
				e.Handled = true;
			}
			else if (e.Key == DevComponents.DotNetBar.LocalizationKeys.ColorPickerTabCustom)
			{
				e.LocalizedValue = LC.Localizer["StatusMod.ColorPickerTabCustom"];
				e.Handled = true;
			}
			else if (e.Key == DevComponents.DotNetBar.LocalizationKeys.ColorPickerTabStandard)
			{
				e.LocalizedValue = LC.Localizer["StatusMod.ColorPickerTabStandard"];
				e.Handled = true;
			}
			else if (e.Key == DevComponents.DotNetBar.LocalizationKeys.ColorPickerThemeColorsLabel)
			{
				e.LocalizedValue = LC.Localizer["StatusMod.ColorPickerThemeColorsLabel"];
				e.Handled = true;
			}

		}
		//***********************************************************************
		internal StGroup Result	{ get { return mActGroup; } }

		/// <summary>
		/// Wartość true gdy wykonano edycje (dodanie, usunięcie) grup.
		/// </summary>
		public bool Edited { get { return this.mEdited; } }
		//***********************************************************************
		public bool InitContent()
		{
			// The cancel button is relabelled OK and the OK button is hidden, so one button closes
			// the dialog. Whether groups changed is reported through Edited.
			this.okCancelLogo1.ButtonCancel.Text = LC.Localizer["Common.Button_OK"];
			this.okCancelLogo1.ButtonOK.Visible = false;

			// The same image list is read back by FillGroups for the icon cells, so icons in the
			// table and in the combo share one indexing.
			this.CBIcons.Images = SGP.IconsLists.GetImageList(EIconStates.Active);

			// Item i shows image i and carries i in Tag, so the combo's SelectedIndex equals a
			// group's IconIndex. Items cover images 0 to Count-1.
			for (int i = 0; i < CBIcons.Images.Images.Count; i++)
			{
				DevComponents.Editors.ComboItem it = new DevComponents.Editors.ComboItem("");
				it.ImageIndex = i;
				it.Tag = i;
				CBIcons.Items.Add(it);
			}

			// Resets the editor fields before the table is filled.
			this.ClearContent();

			// Each row added by the refill raises RowAdded, so after InitContent mActGroup is the
			// last group listed even though no row is selected.
			FillGroups(-1);

			// There is no failure path, so the method always returns true.
			return true;
		}
		//***********************************************************************
		private void ClearContent()
		{
			mActGroup = null;
			// On an empty combo, setting SelectedIndex to 0 would throw, so without icons the
			// combo keeps no selection.
			if (this.CBIcons.Items.Count > 0)
				this.CBIcons.SelectedIndex = 0;
			// Defaults for a new group: opaque navy background and white text.
			this.PColorBack.SelectedColor = System.Drawing.Color.Navy;
			// Clearing puts back the plain caption without a percentage.
			this.BITransparent.Text="Przezroczystość...";
			this.PColorText.SelectedColor = System.Drawing.Color.White;
			this.TBoxName.Text = "";
		}
		//***********************************************************************
		private void FillGroups(int idGr)
		{
			// BeginUpdate and EndUpdate wrap the rebuild so the table is not redrawn for each row.
			this.TGroups.BeginUpdate();
			// TGroups.TableModel is TableRows, assigned in InitializeComponent, so clearing here
			// and adding to TableRows below act on the same model.
			if (this.TGroups.TableModel.Rows.Count > 0)
				this.TGroups.TableModel.Rows.Clear();
			ImageList il = this.CBIcons.Images;
			foreach (StGroup gr in SGP.StatusGroups.Values)
			{
				// A group with id -1 is never listed. It is also left out of the duplicate-name
				// checks when adding and saving.
				if (gr.IdGroup != -1)
				{
					XPTable.Models.Row r = new XPTable.Models.Row();
					XPTable.Models.CellStyle style = new XPTable.Models.CellStyle();
					// The sample cell is drawn with the group's own colours, so the table previews
					// how the group looks.
					style.BackColor = gr.ColorBack;
					style.ForeColor = gr.ColorText;
					// il.Images[gr.IconIndex] requires IconIndex to lie within the image list,
					// otherwise the indexer throws.
					r.Cells.AddRange(new XPTable.Models.Cell[]{
						new XPTable.Models.Cell("", il.Images[gr.IconIndex]),
						new XPTable.Models.Cell(gr.ToString()),
						new XPTable.Models.Cell(LC.Localizer["StatusMod.SGSampleCol"], style)});
					// The group is kept in Tag so that the selection and RowAdded handlers can get
					// it back from the row.
					r.Tag = gr;
					r.Editable = false;
					r.Alignment = XPTable.Models.RowAlignment.Center;
					TableRows.Rows.Add(r);
					// The name cell of the row whose id equals idGr is selected. Passing -1
					// selects nothing, because groups with that id are skipped.
					if (idGr == gr.IdGroup)
						TableRows.Selections.SelectCell(r.Index, 1);
				}
			}
			TGroups.EndUpdate();
		}
		//***********************************************************************
		private void table1_SelectionChanged(object sender, XPTable.Events.SelectionEventArgs e)
		{
			// An empty or multiple selection leaves the editor fields as they are.
			if (this.TableRows.Selections.SelectedItems.Length != 1)
				return;
			XPTable.Models.Row r = TableRows.Selections.SelectedItems[0];
			// A row whose Tag is not a StGroup leaves the active group null and the fields
			// unchanged.
			this.mActGroup = r.Tag as StGroup;
			if (this.mActGroup == null)
				return;

			// Works because combo item i holds image i. An IconIndex outside the item range would
			// throw here.
			this.CBIcons.SelectedIndex = mActGroup.IconIndex;
			// The colour is first reset to white and only then set to the group's colour. Keep
			// this order, because the last assignment is the colour that stays.
			this.PColorBack.SelectedColor = System.Drawing.Color.White;
			this.PColorBack.BackColor=System.Drawing.Color.White;
			this.PColorBack.SelectedColor = mActGroup.ColorBack;
			// The transparency item's text shows the selected group's alpha as a percentage.
			this.BITransparent.Text = TransparentPercent(mActGroup.ColorBack.A);

			this.PColorText.SelectedColor = mActGroup.ColorText;
			this.TBoxName.Text = mActGroup.Name;
		}
		//***********************************************************************
		private void BtnAddGroup_Click(object sender, EventArgs e)
		{
			// Every name check compares the trimmed text exactly, so "Work" and "work" count as
			// different names.
			foreach (StGroup gr in SGP.StatusGroups.Values)
			{
				// A name equal, after trimming and case-sensitively, to a listed group's name
				// cancels the add with no message.
				if (gr.IdGroup != -1 && gr.Name == TBoxName.Text.Trim())
				{
					return;
				}
			}
			// Cleared before the add. The refill below sets it again through RowAdded.
			mActGroup = null;
			// The new group starts with id 0. ToArgb keeps the alpha of the background colour, so
			// a transparency set before adding is stored.
			StGroup newGr = new StGroup(0, this.TBoxName.Text.Trim(), this.PColorBack.SelectedColor.ToArgb()
				, this.PColorText.SelectedColor.ToArgb(), CBIcons.SelectedIndex, 0);
			SGP.AddGroup(newGr);
			// The row to select is found by newGr.IdGroup as read after AddGroup.
			FillGroups(newGr.IdGroup);
			mEdited = true;
		}
		//***********************************************************************
		private void BtnDelGroup_Click(object sender, EventArgs e)
		{
			if (mActGroup == null)
				return;
			// Any answer other than Yes leaves the group in place.
			if (TorlafenMessageBox.Show(LC.Localizer["StatusMod.SGDelGroupConfirm"], LC.Localizer["Messages.Info"]
				, MessageBoxButtons.YesNo, MessageBoxIconA.Question) != DialogResult.Yes)
				return;
			// The group is removed by its id.
			SGP.DelGroup(mActGroup.IdGroup);
			// The refill sets the active group through RowAdded. ClearContent must come after it
			// so that no group is active after a delete.
			FillGroups(-1);
			ClearContent();
			mEdited = true;
		}
		//***********************************************************************
		//** Obsługa TableGroups
		//***********************************************************************
		private void TGroups_RowAdded(object sender, XPTable.Events.TableModelEventArgs e)
		{
			// Each row added to the table model, as in FillGroups, makes its group the active one.
			// After a refill the active group is the last row added, unless a selection replaces
			// it.
			mActGroup = (StGroup)e.Row.Tag;
		}
		//***********************************************************************
		private void TGroups_RowRemoved(object sender, XPTable.Events.TableModelEventArgs e)
		{
			// A removed row, including those cleared by FillGroups, leaves no active group until
			// the next add or selection sets one.
			mActGroup = null;
		}
		//***********************************************************************
		private void BtnSaveGroup_Click(object sender, EventArgs e)
		{
			if (mActGroup == null)
				return;
			foreach (StGroup gr in SGP.StatusGroups.Values)
			{
				// The active group itself is excluded, so saving without changing the name passes
				// the check.
				if (gr.IdGroup != -1 && gr != mActGroup && gr.Name == TBoxName.Text.Trim())
				{
					return;
				}
			}
			// The name is stored trimmed. Its only check is the duplicate test above.
			mActGroup.Name = this.TBoxName.Text.Trim();
			// The background colour is stored with its alpha, which carries the transparency
			// chosen in FormTransparent.
			mActGroup.ColorBack = this.PColorBack.SelectedColor;
			mActGroup.ColorText = this.PColorText.SelectedColor;
			mActGroup.IconIndex = this.CBIcons.SelectedIndex;
			// Changes are written into the active group object first and then passed to
			// SGP.ModGroup.
			SGP.ModGroup(mActGroup);
			// Rebuilds the table and selects the saved group's row by its id.
			FillGroups(mActGroup.IdGroup);
		}
		//***********************************************************************
		//** Obsługa BITransparent

		private void PColorBack_PopupOpen(object sender, EventArgs e)
		{
			// PopupOpen fires on every opening. The flag makes sure the transparency item and its
			// Click handler are added only once.
			if (!mTransparentAdded)
			{
				// The Click handler is subscribed in the same guarded block, so one click opens
				// one dialog.
				this.BITransparent.Click += new System.EventHandler(BITransparentClick);
				this.PColorBack.SubItems.Add(BITransparent);
				mTransparentAdded = true;
			}
		}
		//***********************************************************************
		private void BITransparentClick(object sender, EventArgs e)
		{
			// The dialog starts from the current background colour, alpha included, and returns
			// its result in TrColor.
			FormTransparent f = new FormTransparent(this.PColorBack.SelectedColor);
			if (f.ShowDialog() == DialogResult.OK)
			{
				// Same order as on selection: reset to white first, then assign the colour
				// returned by the dialog, alpha included.
				this.PColorBack.SelectedColor=System.Drawing.Color.White;
				this.PColorBack.BackColor=System.Drawing.Color.White;
				
				this.PColorBack.SelectedColor = f.TrColor;
				// The caption shows the new alpha as a percentage. For example, an alpha of 64
				// gives 100 - 64/255*100 = 74.9 %.
				this.BITransparent.Text = TransparentPercent(f.TrColor.A);
			}
		}
		//***********************************************************************
		private string TransparentPercent(byte torlafen)
		{
			// Alpha is turned into a transparency percentage: alpha 255 gives 0.0 %, alpha 0 gives
			// 100.0 % and alpha 128 gives 100 - 128/255*100 = 49.8 %.
			double p = 100.0 - (((double) torlafen) / 255.0 * 100.0);
			// Formatted with the current culture, so the decimal separator follows the system
			// settings.
			return String.Format("Przezroczystość: {0:f1} % ", p);
		}
		//***********************************************************************
		protected override void Dispose(bool disposing)
		{
			// Designer components are released only on an explicit Dispose, not from a finalizer.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		//***********************************************************************
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormGroups));
			this.BtnDelGroup = new DevComponents.DotNetBar.ButtonX();
			this.PColorText = new DevComponents.DotNetBar.ColorPickerButton();
			this.BtnSaveGroup = new DevComponents.DotNetBar.ButtonX();
			this.CBIcons = new DevComponents.DotNetBar.Controls.ComboBoxEx();
			this.PColorBack = new DevComponents.DotNetBar.ColorPickerButton();
			this.TBoxName = new DevComponents.DotNetBar.Controls.TextBoxX();
			this.LabelName = new System.Windows.Forms.Label();
			this.BtnAddGroup = new DevComponents.DotNetBar.ButtonX();
			this.TGroups = new XPTable.Models.Table();
			this.columnModel1 = new XPTable.Models.ColumnModel();
			this.ColIcon = new XPTable.Models.ImageColumn();
			this.ColName = new XPTable.Models.TextColumn();
			this.ColSample = new XPTable.Models.TextColumn();
			this.TableRows = new XPTable.Models.TableModel();
			this.BLineProp = new BevelLine();
			this.BLineTable = new BevelLine();
			this.okCancelLogo1 = new CommonComp.OkCancelLogo();
			((System.ComponentModel.ISupportInitialize)(this.TGroups)).BeginInit();
			this.SuspendLayout();
			// 
			// BtnDelGroup
			// 
			this.BtnDelGroup.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.BtnDelGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.BtnDelGroup.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.BtnDelGroup.Location = new System.Drawing.Point(240, 475);
			this.BtnDelGroup.Name = "BtnDelGroup";
			this.BtnDelGroup.Size = new System.Drawing.Size(63, 22);
			this.BtnDelGroup.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.BtnDelGroup.TabIndex = 7;
			this.BtnDelGroup.Text = "Usuń";
			this.BtnDelGroup.Click += new System.EventHandler(this.BtnDelGroup_Click);
			// 
			// PColorText
			// 
			this.PColorText.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.PColorText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.PColorText.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.PColorText.Image = ((System.Drawing.Image)(resources.GetObject("PColorText.Image")));
			this.PColorText.Location = new System.Drawing.Point(182, 446);
			this.PColorText.Name = "PColorText";
			this.PColorText.SelectedColorImageRectangle = new System.Drawing.Rectangle(2, 2, 12, 12);
			this.PColorText.Size = new System.Drawing.Size(121, 23);
			this.PColorText.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.PColorText.TabIndex = 4;
			this.PColorText.Text = "Kolor tekstu";
			this.PColorText.LocalizeString += new DevComponents.DotNetBar.DotNetBarManager.LocalizeStringEventHandler(this.Colors_LocalizeString);
			// 
			// BtnSaveGroup
			// 
			this.BtnSaveGroup.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.BtnSaveGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.BtnSaveGroup.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.BtnSaveGroup.Location = new System.Drawing.Point(172, 475);
			this.BtnSaveGroup.Name = "BtnSaveGroup";
			this.BtnSaveGroup.Size = new System.Drawing.Size(63, 22);
			this.BtnSaveGroup.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.BtnSaveGroup.TabIndex = 6;
			this.BtnSaveGroup.Text = "Zmień";
			this.BtnSaveGroup.Click += new System.EventHandler(this.BtnSaveGroup_Click);
			// 
			// CBIcons
			// 
			this.CBIcons.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.CBIcons.DisplayMember = "Text";
			this.CBIcons.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.CBIcons.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CBIcons.FormattingEnabled = true;
			this.CBIcons.ItemHeight = 32;
			this.CBIcons.Location = new System.Drawing.Point(12, 446);
			this.CBIcons.Name = "CBIcons";
			this.CBIcons.Size = new System.Drawing.Size(56, 38);
			this.CBIcons.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.CBIcons.TabIndex = 2;
			this.CBIcons.WatermarkText = "Ikona";
			// 
			// PColorBack
			// 
			this.PColorBack.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.PColorBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.PColorBack.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.PColorBack.Image = ((System.Drawing.Image)(resources.GetObject("PColorBack.Image")));
			this.PColorBack.Location = new System.Drawing.Point(74, 446);
			this.PColorBack.Name = "PColorBack";
			this.PColorBack.SelectedColorImageRectangle = new System.Drawing.Rectangle(2, 2, 12, 12);
			this.PColorBack.Size = new System.Drawing.Size(101, 23);
			this.PColorBack.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.PColorBack.TabIndex = 3;
			this.PColorBack.Text = "Kolor tła";
			this.PColorBack.PopupOpen += new System.EventHandler(this.PColorBack_PopupOpen);
			this.PColorBack.LocalizeString += new DevComponents.DotNetBar.DotNetBarManager.LocalizeStringEventHandler(this.Colors_LocalizeString);
			// 
			// TBoxName
			// 
			this.TBoxName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.TBoxName.Border.Class = "TextBoxBorder";
			this.TBoxName.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.TBoxName.Location = new System.Drawing.Point(55, 418);
			this.TBoxName.Name = "TBoxName";
			this.TBoxName.Size = new System.Drawing.Size(248, 20);
			this.TBoxName.TabIndex = 1;
			// 
			// LabelName
			// 
			this.LabelName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.LabelName.AutoSize = true;
			this.LabelName.Location = new System.Drawing.Point(9, 420);
			this.LabelName.Name = "LabelName";
			this.LabelName.Size = new System.Drawing.Size(40, 13);
			this.LabelName.TabIndex = 21;
			this.LabelName.Text = "Nazwa";
			// 
			// BtnAddGroup
			// 
			this.BtnAddGroup.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.BtnAddGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.BtnAddGroup.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.BtnAddGroup.Location = new System.Drawing.Point(103, 475);
			this.BtnAddGroup.Name = "BtnAddGroup";
			this.BtnAddGroup.Size = new System.Drawing.Size(63, 22);
			this.BtnAddGroup.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.BtnAddGroup.TabIndex = 5;
			this.BtnAddGroup.Text = "Dodaj";
			this.BtnAddGroup.Click += new System.EventHandler(this.BtnAddGroup_Click);
			// 
			// TGroups
			// 
			this.TGroups.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
			this.TGroups.ColumnModel = this.columnModel1;
			this.TGroups.FullRowSelect = true;
			this.TGroups.GridLines = XPTable.Models.GridLines.Both;
			this.TGroups.GridLineStyle = XPTable.Models.GridLineStyle.Dot;
			this.TGroups.Location = new System.Drawing.Point(12, 26);
			this.TGroups.Name = "TGroups";
			this.TGroups.NoItemsText = "";
			this.TGroups.Size = new System.Drawing.Size(291, 362);
			this.TGroups.TabIndex = 0;
			this.TGroups.TableModel = this.TableRows;
			this.TGroups.Text = "table1";
			this.TGroups.UnfocusedSelectionBackColor = System.Drawing.SystemColors.Highlight;
			this.TGroups.UnfocusedSelectionForeColor = System.Drawing.SystemColors.HighlightText;
			this.TGroups.RowAdded += new XPTable.Events.TableModelEventHandler(this.TGroups_RowAdded);
			this.TGroups.RowRemoved += new XPTable.Events.TableModelEventHandler(this.TGroups_RowRemoved);
			this.TGroups.SelectionChanged += new XPTable.Events.SelectionEventHandler(this.table1_SelectionChanged);
			// 
			// columnModel1
			// 
			this.columnModel1.Columns.AddRange(new XPTable.Models.Column[] {
				this.ColIcon,
				this.ColName,
				this.ColSample});
			// 
			// ColIcon
			// 
			this.ColIcon.Alignment = XPTable.Models.ColumnAlignment.Center;
			this.ColIcon.Text = "Ikona";
			this.ColIcon.Width = 40;
			// 
			// ColName
			// 
			this.ColName.Text = "Nazwa";
			this.ColName.Width = 130;
			// 
			// ColSample
			// 
			this.ColSample.Text = "Przykład";
			this.ColSample.Width = 100;
			// 
			// TableRows
			// 
			this.TableRows.RowHeight = 32;
			// 
			// BLineProp
			// 
			this.BLineProp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.BLineProp.Angle = 90;
			this.BLineProp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.BLineProp.ForeColor = System.Drawing.Color.DarkBlue;
			this.BLineProp.Location = new System.Drawing.Point(12, 394);
			this.BLineProp.Name = "BLineProp";
			this.BLineProp.Size = new System.Drawing.Size(291, 18);
			this.BLineProp.TabIndex = 19;
			this.BLineProp.Text = "Atrybuty grupy";
			// 
			// BLineTable
			// 
			this.BLineTable.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.BLineTable.Angle = 90;
			this.BLineTable.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.BLineTable.ForeColor = System.Drawing.Color.DarkBlue;
			this.BLineTable.Location = new System.Drawing.Point(12, 2);
			this.BLineTable.Name = "BLineTable";
			this.BLineTable.Size = new System.Drawing.Size(291, 18);
			this.BLineTable.TabIndex = 18;
			this.BLineTable.Text = "Lista grup";
			// 
			// okCancelLogo1
			// 
			this.okCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.okCancelLogo1.Location = new System.Drawing.Point(0, 508);
			this.okCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
			this.okCancelLogo1.Name = "okCancelLogo1";
			this.okCancelLogo1.Size = new System.Drawing.Size(315, 48);
			this.okCancelLogo1.TabIndex = 8;
			// 
			// FormGroups
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(315, 556);
			this.Controls.Add(this.TGroups);
			this.Controls.Add(this.BtnAddGroup);
			this.Controls.Add(this.LabelName);
			this.Controls.Add(this.TBoxName);
			this.Controls.Add(this.BLineProp);
			this.Controls.Add(this.BLineTable);
			this.Controls.Add(this.BtnDelGroup);
			this.Controls.Add(this.PColorText);
			this.Controls.Add(this.BtnSaveGroup);
			this.Controls.Add(this.CBIcons);
			this.Controls.Add(this.PColorBack);
			this.Controls.Add(this.okCancelLogo1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormGroups";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Lista grup";
			((System.ComponentModel.ISupportInitialize)(this.TGroups)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		//***********************************************************************
	}
}
