/*
 * Personnel screen built on CFBaseForm. Picking a unit in the toolbar tree stores it in mActUnit
 * and reloads the people list for that unit through FillLViewPersonal. Selecting a person passes
 * the list's SelectedVehicle id to SetContent, which reads the record with BasePersonalsRead,
 * fills the read-only text boxes and raises ContentNotify events. EnableButtons decides which
 * toolbar buttons work from three inputs: whether a person is loaded, mAccessGranted (set by
 * SetGrants) and the list's archived flag. RefreshContent and the archive toggle rebuild the tree
 * and the list together, keeping the current unit selected.
 */
using Torlafen.CommonComp;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.BaseForms;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.CardFiles;
using DevComponents.DotNetBar;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using FentaTo;
using Torlafen.ResData.Properties;

namespace Torlafen.Personals
{
	/// <summary>
	/// Personnel records screen: a unit tree on the toolbar, the unit's people on the left and the
	/// selected person's details on the right.
	/// </summary>
	public class FPersonals : CFBaseForm, ILocalizable, IFormPlugin, IFormInitialize
    {
        /// <summary>
        /// Static, so every instance of this form shares the same FormInfo.
        /// </summary>
        private static FormInfo mFormInfo = null;
        private bool mShowUniqName = true;
        /// <summary>
        /// The unit picked in the tree, or null before any pick. FillLViewPersonal and the tree
        /// refreshes use its Index.
        /// </summary>
        private OrgUnitObj mActUnit = null;
        /// <summary>
        /// Stays false until SetGrants is called, so the add and edit buttons start disabled.
        /// </summary>
        private bool mAccessGranted = false;

        /// <summary>
        /// Owns the designer components, including CBTreeUnits, which is created with this
        /// container; Dispose releases them together.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Bar ToolBar;
        private ButtonItem BItemAdd;
        private ButtonItem BItemMod;
        private ButtonItem BItemDel;
        private ButtonItem BItemHelp;
        /// <summary>
        /// Sits on the toolbar through controlContainerItem1; its SelectionChanged event runs
        /// AdvTreeJO_AfterNodeSelect.
        /// </summary>
        private ComboTreeUnits CBTreeUnits;
        private ControlContainerItem controlContainerItem1;
        private PanelEx panelEx1;
        private Panel panel1;
        private TextBox TBoxFilter;
        private Label label1;
        private ExpandableSplitter expandableSplitter1;
        private PanelEx panelEx2;
        private TextBox TBoxOrgUnit;
        private Button BtnEditId;
        private Label LabelUnit;
        private TextBox TBoxName;
        private TextBox TBoxNrEw;
        private Label LabelUniqName;
        private Label LabelNrEw;
        private BevelLine BLineID;
        private ButtonItem BItemSearch;
        /// <summary>
        /// Lists people of the current unit (MOTypes.Personal). Its SelectedVehicle property is
        /// read and written as the id of the current person.
        /// </summary>
        private MObjectList PersonalsList;
        private ButtonItem BItemArchive;
        private ButtonItem BItemArchived;

        /// <summary>
        /// InitializeComponent must run first because ChangeColors and Localize write to the
        /// controls it creates. No person is selected yet, so the buttons start disabled.
        /// </summary>
        public FPersonals()
        {
            InitializeComponent();
            ChangeColors();
            Localize();
            EnableButtons(false);
        }

		/// <summary>
		/// With no localizer, the designer's default texts and empty hints are left as they are.
		/// </summary>
		public void Localize()
		{
			if (LC.Localizer != null)
			{
				Text = LC.Localizer["Personals.FWizCarsTitle"];
				label1.Text = LC.Localizer["Common.Search_"];
				BLineID.Text = LC.Localizer["Personals.PersonalDevID"];
				LabelUniqName.Text = LC.Localizer["Personals.LabelUniqName"];
				LabelNrEw.Text = LC.Localizer["Personals.LabelNrEw"];
				LabelUnit.Text = LC.Localizer["Common.LabJednOrg"];

				// Each hint takes a title, an empty second text and a body text, all from the
				// localizer.
				AddHint(BItemAdd, LC.Localizer["CardFiles.AddTitle"], "", LC.Localizer["Personals.AddPersHint"]);
				AddHint(BItemDel, LC.Localizer["CardFiles.DelTitle"], "", LC.Localizer["Personals.DelPersHint"]);
				AddHint(BItemMod, LC.Localizer["CardFiles.ModTitle"], "", LC.Localizer["Personals.ModPersHint"]);
				AddHint(BItemSearch, LC.Localizer["CardFiles.SearchTitle"], "", LC.Localizer["Personals.SearchPersHint"]);
				AddHint(BItemHelp, LC.Localizer["CardFiles.HelpTitle"], "", LC.Localizer["CardFiles.HelpHint"]);
				AddHint(CBTreeUnits, LC.Localizer["CardFiles.TreeUnitsTitle"], "", LC.Localizer["CardFiles.TreeUnitsHint"]);
				AddHint(BtnEditId, LC.Localizer["CardFiles.ModTitle"], "", LC.Localizer["Personals.BtnEditIdHint"]);
				AddHint(TBoxFilter, LC.Localizer["CardFiles.FilterTitle"], "", LC.Localizer["CardFiles.TBoxFilterHint"]);
				AddHint(BItemArchive, LC.Localizer["CardFiles.ArchiveTitle"], "", LC.Localizer["Personals.ArchivePersHint"]);
				AddHint(BItemArchived, LC.Localizer["CardFiles.ArchivedTitle"], "", LC.Localizer["CardFiles.ShowArchivedHint"]);

			}
		}

        #region Interfejs IFormPlugin

	    public FormInfo Info
        {
            get { return mFormInfo; }
			set { mFormInfo = value; }
        }

        public Icon FormIcon
        {
            get { return this.Icon; }
        }

        /// <summary>
        /// No form images are provided, so callers get null.
        /// </summary>
        public Dictionary<EFormImage, Image> FormImages
        {
            get { return null; }
        }

        /// <summary>
        /// No state object is reported; callers get null.
        /// </summary>
        public override ContentNotifyArgs ActState
        {
            get { return null; }
        }

        /// <summary>
        /// Repeats the constructor's colour, text and button setup, then loads the tree and the
        /// list. On a fresh form mActUnit is null, so the list is cleared rather than filled.
        /// Always returns true.
        /// </summary>
        public bool InitContent()
        {
            ChangeColors();
            Localize();
            EnableButtons(false);

            CBTreeUnits.RefreshTree();
            FillLViewPersonal();
            return true;
        }

        /// <summary>
        /// A negative id is ignored and leaves the previous ActIndex and fields untouched.
        /// ContentSet is raised before the read, so listeners see it even when the read then fails.
        /// After the read they get ContentShow on success or ContentDelete on failure.
        /// </summary>
        public void SetContent(int id)
        {
            BasePersonalsRead reader;

            if (id < 0)
                return;

            // ActIndex is set before any event or read, so the ContentSet, ContentShow and
            // ContentDelete notifications all carry the new id.
            ActIndex = id;

            if (ContentNotify != null)
            {
                ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.ContentSet));
            }

            reader = new BasePersonalsRead();
            if (reader.Read(id))
            {
                TBoxName.Text = reader.UniqName;
                TBoxNrEw.Text = reader.GlobalID;
                TBoxOrgUnit.Text = reader.OwnerName;

                // The buttons that need a selected person are enabled only after the read
                // succeeds.
                EnableButtons(true);
                if (ContentNotify != null)
                {
                    ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.ContentShow));
                }
            }
            else
            {
                ClearContent();
                if (ContentNotify != null)
                {
                    ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.ContentDelete));
                }
            }

        }

        private void ClearContent()
        {
        }

        /// <summary>
        /// With no unit chosen, the list is emptied instead of being loaded.
        /// </summary>
        private void FillLViewPersonal()
        {
            if (mActUnit != null)
            {
                PersonalsList.RefreshList(mActUnit.Index, MOTypes.Personal);
            }
            else
            {
                PersonalsList.ClearList();
            }
        }

        /// <summary>
        /// Visibility and Grants changes skip the reload. Otherwise the form reloads when the
        /// change came from another application token, or when the Personnel card file changed.
        /// param must be non-null for every other reason.
        /// </summary>
        public override void RefreshContent(ERefreshReason reason, RefreshArgs param)
        {
            int actIdx;

            // The base class handles the reason first; this override only adds the tree and list
            // reload.
            base.RefreshContent(reason, param);
            if ((reason != ERefreshReason.Visibility) && (reason != ERefreshReason.Grants))
            {
                if ((param.Token != AGS.ApplicationToken) || (param.CardFile == Torlafen.DataTypes.CardFiles.Personnel))
                {
                    // The current person is captured before the tree and list are refilled, so
                    // that person can be selected again afterwards.
                    actIdx = ActIndex;
                    if (mActUnit != null)
                    {
                        // Passing the unit index keeps the current unit selected after the tree is
                        // rebuilt.
                        CBTreeUnits.RefreshTree(mActUnit.Index);
                    }
                    else
                    {
                        CBTreeUnits.RefreshTree();
                    }
                    FillLViewPersonal();
                    // Writes the saved person id back to the list's selection once the list has
                    // been refilled.
                    PersonalsList.SelectedVehicle = actIdx;
                }
            }
        }

        #endregion
        #region Zdarzenia i metody prywatne

        /// <summary>
        /// Add does not depend on a selection. In the archived view only the archive toggle can be
        /// enabled. Every button also requires mAccessGranted.
        /// </summary>
        private void EnableButtons(bool enabled)
        {
            BItemAdd.Enabled = mAccessGranted && !PersonalsList.ShowArchived;
            BItemDel.Enabled = enabled && mAccessGranted && !PersonalsList.ShowArchived;
            BItemMod.Enabled = enabled && mAccessGranted && !PersonalsList.ShowArchived;
            BtnEditId.Enabled = enabled && mAccessGranted && !PersonalsList.ShowArchived;
            // Example: with a person loaded, access granted and the archived view on, only
            // BItemArchive comes out enabled; with access not granted, every button is disabled.
            BItemArchive.Enabled = enabled && mAccessGranted;
        }

        private void ShowModForm(int tabNr)
        {
            int actObjectID = ActIndex;
        }

        /// <summary>
        /// Sets the field and list backgrounds from AGS.Const. It also replaces the Empty16 images
        /// set in InitializeComponent with the real toolbar icons. Runs from the constructor and
        /// from InitContent.
        /// </summary>
        private void ChangeColors()
        {
            TBoxName.BackColor = AGS.Const.TextBoxBgColor;
            TBoxNrEw.BackColor = AGS.Const.TextBoxBgColor;
            TBoxOrgUnit.BackColor = AGS.Const.TextBoxBgColor;
            PersonalsList.BackColor = AGS.Const.ListBgColor;

            BItemAdd.Image = Resources.Add16;
            BItemMod.Image = Resources.Edit16;
            BItemDel.Image = Resources.Delete16;
            BItemArchive.Image = Resources.ToArchive16;
            BItemSearch.Image = Resources.Search16;
            BItemArchived.Image = Resources.Archive16;
            BItemHelp.Image = Resources.Info16;
            BtnEditId.Image = Resources.Edit16;
        }

        /// <summary>
        /// Levels 0 and 1 are read-only, and any other level grants editing. This always returns
        /// true. The buttons do not change here; they take the new value on the next EnableButtons
        /// call.
        /// </summary>
        public override bool SetGrants(EUserRightLevel level)
        {
            if ((level == EUserRightLevel.level1) ||
                (level == EUserRightLevel.level0))
            {
                mAccessGranted = false;
            }
            else
            {
                mAccessGranted = true;
            }
            return true;
        }

        private void LogoButtons_ClickAdd(object sender, EventArgs e)
        {
            FWizPerson formWizard = new FWizPerson();

            // InitContent runs before ShowDialog, so the wizard is filled before it appears.
            formWizard.InitContent();
            // The list is reloaded only when the wizard closes with OK.
            if (formWizard.ShowDialog() == DialogResult.OK)
            {
                FillLViewPersonal();
            }
        }

        private void LogoButtons_ClickHelp(object sender, EventArgs e)
        {
            // "FPersonals" is the key passed to AGS.ShowHelp for this screen.
            AGS.ShowHelp(this, "FPersonals");
        }

        private void AdvTreeJO_AfterNodeSelect(object sender, DevComponents.AdvTree.AdvTreeNodeEventArgs e)
        {
            // SelectedUnit can be null, and then FillLViewPersonal clears the list instead of
            // loading it.
            mActUnit = CBTreeUnits.SelectedUnit;

            FillLViewPersonal();
            ClearContent();
        }

        /// <summary>
        /// Wired to PersonalsList.SelectionChanged. The id is passed on unchanged; SetContent
        /// ignores negative ids, so -1 changes nothing.
        /// </summary>
        private void VehiclesList_SelectionChanged(object sender, XPTable.Events.SelectionEventArgs e)
        {
            // A selection change that leaves nothing selected does not touch the details.
            if (e.NewSelectedIndicies.Length > 0)
            {
                SetContent(PersonalsList.SelectedVehicle);
            }
        }

        private void LogoButtons_ClickMod(object sender, EventArgs e)
        {
        }

        private void ButtonEdit_Click(object sender, EventArgs e)
        {
            // Convert.ToInt32 turns a null Tag into 0 and throws on a Tag that is not a number.
            Control control = sender as Control;

            // The sender's Tag holds the tab number as a string, so BtnEditId's "1" becomes 1.
            ShowModForm(Convert.ToInt32(control.Tag));
        }

        private void LogoButtons_ClickDel(object sender, EventArgs e)
        {
            int actObjectID = ActIndex;
        }

        private void BItemArchive_Click(object sender, EventArgs e)
        {
            int actObjectID = ActIndex;
        }

        /// <summary>
        /// The tree follows the list's archived flag so that both show the same set. The archive
        /// button's icon switches to "from archive" while archived records are shown.
        /// </summary>
        private void BItemArchived_Click(object sender, EventArgs e)
        {
            // The list flag is flipped first, and the tree and the toolbar icon then copy it.
            // BItemArchived has AutoCheckOnClick set, so its checked look flips with each click
            // too.
            PersonalsList.ShowArchived = !PersonalsList.ShowArchived;
            ClearContent();
            // The list reloads with the new archived flag for the same unit.
            FillLViewPersonal();

            CBTreeUnits.ShowArchived = PersonalsList.ShowArchived;
            if (mActUnit != null)
            {
                CBTreeUnits.RefreshTree(mActUnit.Index);
            }
            else
            {
                CBTreeUnits.RefreshTree();
            }

            //ToolBar
            if (PersonalsList.ShowArchived)
            {
                BItemArchive.Image = Resources.FromArchive16;
            }
            else
            {
                BItemArchive.Image = Resources.ToArchive16;
            }
        }

        private void BItemSearch_Click(object sender, EventArgs e)
        {
            // The vehicle search helper is reused here; only its labels and title are changed to
            // the personnel texts.
            SearchForm searchForm = new SearchForm();
            VehicleSearchHelper helper = new VehicleSearchHelper();

            // Reads LC.Localizer without the null check that Localize makes.
            helper.Param1Label = LC.Localizer["Personals.PersonalParam1"];
            helper.Param2Label = LC.Localizer["Personals.PersonalParam2"];
            helper.Param3Label = LC.Localizer["Personals.PersonalParam3"];
            helper.SearchFormTitle = LC.Localizer["Personals.PersonalSearchFormTitle"];

            searchForm.Helper = helper;
            searchForm.InitContent();
            if (searchForm.ShowDialog() == DialogResult.OK)
            {
                VehicleSearchHelper.VehicleInfo info = searchForm.TagResult as VehicleSearchHelper.VehicleInfo;

                // A cancelled or non-matching result leaves the current unit and selection as they
                // are.
                if (info == null)
                    return;

                // The owner unit is selected before the person, so the person is looked up in the
                // list after the unit switch.
                CBTreeUnits.SelectedUnitId = info.IdOwner;
                PersonalsList.SelectedVehicle = info.IdMeasureObject;
            }
        }
       
        private void TBoxFilter_TextChanged(object sender, EventArgs e)
        {
            // The filter always receives lower-case text. An empty box passes an empty string.
            PersonalsList.Filter(TBoxFilter.Text.ToLower());
        }

        #endregion

        /// <summary>
        /// Disposes the components container first and then the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the toolbar is docked at the top, the list panel (229 px wide) on the
        /// left, then the splitter, and the details panel fills the rest. WinForms docks the
        /// last-added control first, so panelEx2 (Fill) is added first and takes only the space the
        /// others leave. All event handlers are wired here: tree selection, toolbar clicks, list
        /// selection, filter text and the edit button.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FPersonals));
            ToolBar = new Bar();
            CBTreeUnits = new ComboTreeUnits(components);
            controlContainerItem1 = new ControlContainerItem();
            BItemAdd = new ButtonItem();
            BItemMod = new ButtonItem();
            BItemDel = new ButtonItem();
            BItemArchive = new ButtonItem();
            BItemSearch = new ButtonItem();
            BItemArchived = new ButtonItem();
            BItemHelp = new ButtonItem();
            panelEx1 = new PanelEx();
            PersonalsList = new MObjectList();
            panel1 = new Panel();
            TBoxFilter = new TextBox();
            label1 = new Label();
            expandableSplitter1 = new ExpandableSplitter();
            panelEx2 = new PanelEx();
            TBoxOrgUnit = new TextBox();
            BtnEditId = new Button();
            LabelUnit = new Label();
            TBoxName = new TextBox();
            TBoxNrEw = new TextBox();
            LabelUniqName = new Label();
            LabelNrEw = new Label();
            BLineID = new BevelLine();
            ((System.ComponentModel.ISupportInitialize)(ToolBar)).BeginInit();
            ToolBar.SuspendLayout();
            panelEx1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(PersonalsList)).BeginInit();
            panel1.SuspendLayout();
            panelEx2.SuspendLayout();
            SuspendLayout();
            // 
            // ToolBar
            // 
            ToolBar.AccessibleDescription = "DotNetBar Bar (ToolBar)";
            ToolBar.AccessibleName = "DotNetBar Bar";
            ToolBar.AccessibleRole = AccessibleRole.ToolBar;
            ToolBar.Controls.Add(CBTreeUnits);
            ToolBar.Dock = DockStyle.Top;
            ToolBar.GrabHandleStyle = eGrabHandleStyle.Office2003;
            ToolBar.Items.AddRange(new BaseItem[] {
                controlContainerItem1,
                BItemAdd,
                BItemMod,
                BItemDel,
                BItemArchive,
                BItemSearch,
                BItemArchived,
                BItemHelp});
            ToolBar.Location = new Point(0, 0);
            ToolBar.Name = "ToolBar";
            ToolBar.RoundCorners = false;
            ToolBar.Size = new Size(831, 27);
            ToolBar.Stretch = true;
            ToolBar.Style = eDotNetBarStyle.StyleManagerControlled;
            ToolBar.TabIndex = 108;
            ToolBar.TabStop = false;
            ToolBar.Text = "bar1";
            // 
            // CBTreeUnits
            // 
            CBTreeUnits.BackColor = SystemColors.Window;
            CBTreeUnits.BackgroundStyle.Class = "TextBoxBorder";
            CBTreeUnits.BackgroundStyle.CornerType = eCornerType.Square;
            CBTreeUnits.ButtonDropDown.Visible = true;
            CBTreeUnits.ImageIndex = 0;
            CBTreeUnits.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            CBTreeUnits.Location = new Point(10, 2);
            CBTreeUnits.Name = "CBTreeUnits";
            CBTreeUnits.SelectedUnit = null;
            CBTreeUnits.SelectedUnitId = -1;
            CBTreeUnits.Size = new Size(220, 22);
            CBTreeUnits.TabIndex = 10002;
            CBTreeUnits.WatermarkFont = new Font("Microsoft Sans Serif", 11F, FontStyle.Regular, GraphicsUnit.World);
            CBTreeUnits.WatermarkText = " Jednostka organizacyjna";
            CBTreeUnits.SelectionChanged += new DevComponents.AdvTree.AdvTreeNodeEventHandler(AdvTreeJO_AfterNodeSelect);
            // 
            // controlContainerItem1
            // 
            controlContainerItem1.AllowItemResize = false;
            controlContainerItem1.BeginGroup = true;
            controlContainerItem1.Control = CBTreeUnits;
            controlContainerItem1.MenuVisibility = eMenuVisibility.VisibleAlways;
            controlContainerItem1.Name = "controlContainerItem1";
            // 
            // BItemAdd
            // 
            BItemAdd.BeginGroup = true;
            BItemAdd.Image = Properties.Resources.Empty16;
            BItemAdd.Name = "BItemAdd";
            BItemAdd.Text = "bItemAdd";
            BItemAdd.Click += new EventHandler(LogoButtons_ClickAdd);
            // 
            // BItemMod
            // 
            BItemMod.Image = Properties.Resources.Empty16;
            BItemMod.Name = "BItemMod";
            BItemMod.Text = "buttonItem2";
            BItemMod.Click += new EventHandler(LogoButtons_ClickMod);
            // 
            // BItemDel
            // 
            BItemDel.Image = Properties.Resources.Empty16;
            BItemDel.Name = "BItemDel";
            BItemDel.Text = "buttonItem3";
            BItemDel.Click += new EventHandler(LogoButtons_ClickDel);
            // 
            // BItemArchive
            // 
            BItemArchive.Image = Properties.Resources.Empty16;
            BItemArchive.Name = "BItemArchive";
            BItemArchive.Text = "buttonItem1";
            BItemArchive.Click += new EventHandler(BItemArchive_Click);
            // 
            // BItemSearch
            // 
            BItemSearch.BeginGroup = true;
            BItemSearch.Image = Properties.Resources.Empty16;
            BItemSearch.Name = "BItemSearch";
            BItemSearch.Text = "buttonItem1";
            BItemSearch.Click += new EventHandler(BItemSearch_Click);
            // 
            // BItemArchived
            // 
            BItemArchived.AutoCheckOnClick = true;
            BItemArchived.Image = Properties.Resources.Empty16;
            BItemArchived.Name = "BItemArchived";
            BItemArchived.Text = "buttonItem2";
            BItemArchived.Click += new EventHandler(BItemArchived_Click);
            // 
            // BItemHelp
            // 
            BItemHelp.Image = Properties.Resources.Empty16;
            BItemHelp.ItemAlignment = eItemAlignment.Far;
            BItemHelp.Name = "BItemHelp";
            BItemHelp.Text = "buttonItem4";
            BItemHelp.Click += new EventHandler(LogoButtons_ClickHelp);
            // 
            // panelEx1
            // 
            panelEx1.CanvasColor = SystemColors.Control;
            panelEx1.ColorSchemeStyle = eDotNetBarStyle.StyleManagerControlled;
            panelEx1.Controls.Add(PersonalsList);
            panelEx1.Controls.Add(panel1);
            panelEx1.Dock = DockStyle.Left;
            panelEx1.Location = new Point(0, 27);
            panelEx1.Name = "panelEx1";
            panelEx1.Size = new Size(229, 567);
            panelEx1.Style.Alignment = StringAlignment.Center;
            panelEx1.Style.BackColor1.ColorSchemePart = eColorSchemePart.PanelBackground;
            panelEx1.Style.BackColor2.ColorSchemePart = eColorSchemePart.PanelBackground;
            panelEx1.Style.Border = eBorderType.SingleLine;
            panelEx1.Style.BorderColor.ColorSchemePart = eColorSchemePart.PanelBorder;
            panelEx1.Style.ForeColor.ColorSchemePart = eColorSchemePart.PanelText;
            panelEx1.Style.GradientAngle = 90;
            panelEx1.TabIndex = 109;
            // 
            // PersonalsList
            // 
            PersonalsList.AlternatingRowColor = Color.FromArgb(225, 238, 255);
            PersonalsList.BackColor = Color.FromArgb(245, 249, 255);
            PersonalsList.Dock = DockStyle.Fill;
            PersonalsList.EnableWordWrap = true;
            PersonalsList.FullRowSelect = true;
            PersonalsList.HeaderFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            PersonalsList.HeaderStyle = ColumnHeaderStyle.None;
            PersonalsList.Location = new Point(0, 0);
            PersonalsList.Name = "PersonalsList";
            PersonalsList.NoItemsText = "";
            PersonalsList.SelectedVehicle = -1;
            PersonalsList.ShowArchived = false;
            PersonalsList.Size = new Size(229, 539);
            PersonalsList.TabIndex = 6;
            PersonalsList.Text = "mObjectList1";
            PersonalsList.ShowCarerMO = false;
            PersonalsList.SelectionChanged += new XPTable.Events.SelectionEventHandler(VehiclesList_SelectionChanged);
            // 
            // panel1
            // 
            panel1.Controls.Add(TBoxFilter);
            panel1.Controls.Add(label1);
            panel1.Dock = DockStyle.Bottom;
            panel1.Location = new Point(0, 539);
            panel1.Name = "panel1";
            panel1.Size = new Size(229, 28);
            panel1.TabIndex = 5;
            // 
            // TBoxFilter
            // 
            TBoxFilter.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            TBoxFilter.BackColor = SystemColors.Window;
            TBoxFilter.Location = new Point(53, 4);
            TBoxFilter.Name = "TBoxFilter";
            TBoxFilter.Size = new Size(175, 20);
            TBoxFilter.TabIndex = 1;
            TBoxFilter.TextChanged += new EventHandler(TBoxFilter_TextChanged);
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(5, 7);
            label1.Name = "label1";
            label1.Size = new Size(42, 13);
            label1.TabIndex = 0;
            label1.Text = "Szukaj:";
            // 
            // expandableSplitter1
            // 
            expandableSplitter1.BackColor2 = Color.FromArgb(111, 112, 116);
            expandableSplitter1.BackColor2SchemePart = eColorSchemePart.PanelBorder;
            expandableSplitter1.BackColorSchemePart = eColorSchemePart.PanelBackground;
            expandableSplitter1.ExpandFillColor = Color.FromArgb(111, 112, 116);
            expandableSplitter1.ExpandFillColorSchemePart = eColorSchemePart.PanelBorder;
            expandableSplitter1.ExpandLineColor = Color.FromArgb(0, 0, 0);
            expandableSplitter1.ExpandLineColorSchemePart = eColorSchemePart.ItemText;
            expandableSplitter1.GripDarkColor = Color.FromArgb(0, 0, 0);
            expandableSplitter1.GripDarkColorSchemePart = eColorSchemePart.ItemText;
            expandableSplitter1.GripLightColor = Color.FromArgb(242, 242, 249);
            expandableSplitter1.GripLightColorSchemePart = eColorSchemePart.BarBackground;
            expandableSplitter1.HotBackColor = Color.FromArgb(252, 151, 61);
            expandableSplitter1.HotBackColor2 = Color.FromArgb(255, 184, 94);
            expandableSplitter1.HotBackColor2SchemePart = eColorSchemePart.ItemPressedBackground2;
            expandableSplitter1.HotBackColorSchemePart = eColorSchemePart.ItemPressedBackground;
            expandableSplitter1.HotExpandFillColor = Color.FromArgb(111, 112, 116);
            expandableSplitter1.HotExpandFillColorSchemePart = eColorSchemePart.PanelBorder;
            expandableSplitter1.HotExpandLineColor = Color.FromArgb(0, 0, 0);
            expandableSplitter1.HotExpandLineColorSchemePart = eColorSchemePart.ItemText;
            expandableSplitter1.HotGripDarkColor = Color.FromArgb(111, 112, 116);
            expandableSplitter1.HotGripDarkColorSchemePart = eColorSchemePart.PanelBorder;
            expandableSplitter1.HotGripLightColor = Color.FromArgb(242, 242, 249);
            expandableSplitter1.HotGripLightColorSchemePart = eColorSchemePart.BarBackground;
            expandableSplitter1.Location = new Point(229, 27);
            expandableSplitter1.Name = "expandableSplitter1";
            expandableSplitter1.Size = new Size(5, 567);
            expandableSplitter1.Style = eSplitterStyle.Office2007;
            expandableSplitter1.TabIndex = 110;
            expandableSplitter1.TabStop = false;
            // 
            // panelEx2
            // 
            panelEx2.CanvasColor = SystemColors.Control;
            panelEx2.ColorSchemeStyle = eDotNetBarStyle.StyleManagerControlled;
            panelEx2.Controls.Add(TBoxOrgUnit);
            panelEx2.Controls.Add(BtnEditId);
            panelEx2.Controls.Add(LabelUnit);
            panelEx2.Controls.Add(TBoxName);
            panelEx2.Controls.Add(TBoxNrEw);
            panelEx2.Controls.Add(LabelUniqName);
            panelEx2.Controls.Add(LabelNrEw);
            panelEx2.Controls.Add(BLineID);
            panelEx2.Dock = DockStyle.Fill;
            panelEx2.Location = new Point(234, 27);
            panelEx2.Name = "panelEx2";
            panelEx2.Size = new Size(597, 567);
            panelEx2.Style.Alignment = StringAlignment.Center;
            panelEx2.Style.BackColor1.ColorSchemePart = eColorSchemePart.PanelBackground;
            panelEx2.Style.BackColor2.ColorSchemePart = eColorSchemePart.PanelBackground;
            panelEx2.Style.Border = eBorderType.SingleLine;
            panelEx2.Style.BorderColor.ColorSchemePart = eColorSchemePart.PanelBorder;
            panelEx2.Style.ForeColor.ColorSchemePart = eColorSchemePart.PanelText;
            panelEx2.Style.GradientAngle = 90;
            panelEx2.TabIndex = 111;
            // 
            // TBoxOrgUnit
            // 
            TBoxOrgUnit.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            TBoxOrgUnit.BackColor = Color.FromArgb(245, 249, 255);
            TBoxOrgUnit.ForeColor = SystemColors.WindowText;
            TBoxOrgUnit.Location = new Point(160, 87);
            TBoxOrgUnit.MaxLength = 50;
            TBoxOrgUnit.Name = "TBoxOrgUnit";
            TBoxOrgUnit.ReadOnly = true;
            TBoxOrgUnit.Size = new Size(389, 20);
            TBoxOrgUnit.TabIndex = 173;
            TBoxOrgUnit.TabStop = false;
            // 
            // BtnEditId
            // 
            BtnEditId.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            BtnEditId.Image = Properties.Resources.Empty16;
            BtnEditId.Location = new Point(555, 33);
            BtnEditId.Name = "BtnEditId";
            BtnEditId.Size = new Size(26, 23);
            BtnEditId.TabIndex = 145;
            BtnEditId.Tag = "1";
            BtnEditId.UseVisualStyleBackColor = true;
            BtnEditId.Click += new EventHandler(ButtonEdit_Click);
            // 
            // LabelUnit
            // 
            LabelUnit.Location = new Point(22, 85);
            LabelUnit.Name = "LabelUnit";
            LabelUnit.Size = new Size(132, 23);
            LabelUnit.TabIndex = 155;
            LabelUnit.Text = "Jednostka organizacyjna";
            LabelUnit.TextAlign = ContentAlignment.MiddleRight;
            // 
            // TBoxName
            // 
            TBoxName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            TBoxName.BackColor = Color.FromArgb(245, 249, 255);
            TBoxName.ForeColor = SystemColors.WindowText;
            TBoxName.Location = new Point(160, 33);
            TBoxName.MaxLength = 50;
            TBoxName.Name = "TBoxName";
            TBoxName.ReadOnly = true;
            TBoxName.Size = new Size(389, 20);
            TBoxName.TabIndex = 152;
            TBoxName.TabStop = false;
            // 
            // TBoxNrEw
            // 
            TBoxNrEw.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            TBoxNrEw.BackColor = Color.FromArgb(245, 249, 255);
            TBoxNrEw.ForeColor = SystemColors.WindowText;
            TBoxNrEw.Location = new Point(160, 60);
            TBoxNrEw.MaxLength = 30;
            TBoxNrEw.Name = "TBoxNrEw";
            TBoxNrEw.ReadOnly = true;
            TBoxNrEw.Size = new Size(389, 20);
            TBoxNrEw.TabIndex = 151;
            TBoxNrEw.TabStop = false;
            // 
            // LabelUniqName
            // 
            LabelUniqName.Location = new Point(19, 31);
            LabelUniqName.Name = "LabelUniqName";
            LabelUniqName.Size = new Size(135, 23);
            LabelUniqName.TabIndex = 154;
            LabelUniqName.Text = "Unikalna nazwa";
            LabelUniqName.TextAlign = ContentAlignment.MiddleRight;
            // 
            // LabelNrEw
            // 
            LabelNrEw.Location = new Point(19, 58);
            LabelNrEw.Name = "LabelNrEw";
            LabelNrEw.Size = new Size(135, 23);
            LabelNrEw.TabIndex = 153;
            LabelNrEw.Text = "Numer ewidencyjny";
            LabelNrEw.TextAlign = ContentAlignment.MiddleRight;
            // 
            // BLineID
            // 
            BLineID.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            BLineID.Angle = 90;
            BLineID.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            BLineID.ForeColor = Color.DarkBlue;
            BLineID.Location = new Point(10, 7);
            BLineID.Name = "BLineID";
            BLineID.Size = new Size(571, 18);
            BLineID.TabIndex = 147;
            BLineID.Text = "Dane identyfikacyjne";
            // 
            // FPersonals
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(831, 594);
            Controls.Add(panelEx2);
            Controls.Add(expandableSplitter1);
            Controls.Add(panelEx1);
            Controls.Add(ToolBar);
            Icon = ((Icon)(resources.GetObject("$this.Icon")));
            Name = "FPersonals";
            Text = "FPersonals";
            ((System.ComponentModel.ISupportInitialize)(ToolBar)).EndInit();
            ToolBar.ResumeLayout(false);
            panelEx1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(PersonalsList)).EndInit();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            panelEx2.ResumeLayout(false);
            panelEx2.PerformLayout();
            ResumeLayout(false);
        }
    }
}
