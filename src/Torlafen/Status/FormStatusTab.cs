/*
 * Hosts the status panels (object parameters, mini map, dashboard, route plan, tacho, object list,
 * properties, owners, digit layers and POI) in one dock panel under a toolbar. InitContent builds
 * the panels first, since several take the mini map's map control. It then restores their layout
 * from an XML file in the application data folder, or builds a default layout through InitDefault.
 * The saved file is reused only when the config's layout version is 52, and a failed load sets a
 * config flag so the next start falls back to defaults. Dispose writes the layout back to the same
 * file, and the toolbar's filter box and add button feed the object list panel.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;

using DevComponents.DotNetBar;
using Torlafen;
using Torlafen.Utils;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.BaseForms;
using Torlafen.Maps;
using Torlafen.Status.Properties;
using Torlafen.ResData;

namespace Torlafen.Status
{
    public class FormStatusTab : CFBaseForm, ILocalizable, IFormPlugin, IFormInitialize
    {
        #region Variables
        /// <summary>
        /// Static, so every instance of this form shares the value read and written through Info.
        /// </summary>
        private static FormInfo mFormInfo;

        // Plugin
        ObjectParams mObjParams;
        StatusContent mContent;
        StatusProperties mProperties;
        StatusOwners mOwners;
        StatusDashboard mDashboard;
        /// <summary>
        /// Stays null when the user has neither itinerary permission; the mini map and content
        /// panel receive that null as it is.
        /// </summary>
        StatusRoutePlan mRoutePlan;
        /// <summary>
        /// Stays null without the AdvancedStatus permission, so each later use checks for null or
        /// repeats the permission test.
        /// </summary>
        StatusTacho mTacho;
        StatusMiniMap mMiniMap;
        DigitLayersPanel mDigLayerPanel;
        POIPanel mPOIPanel;
        /// <summary>
        /// Passed to LoadFromXml so each persisted panel string in the layout file is mapped back
        /// to one of the instances above.
        /// </summary>
        WeifenLuo.WinFormsUI.Docking.DeserializeDockContent mDC;

        string mCfgPath;
        public const string FileCfgName = "TableStatusDockPanels.cfg";

        private System.ComponentModel.IContainer components = null;
        private DevComponents.DotNetBar.Bar ToolBar;
        private DevComponents.DotNetBar.ButtonItem BItemHelp;
        protected WeifenLuo.WinFormsUI.Docking.DockPanel DocPanel;
        protected DevComponents.DotNetBar.SuperTooltip Tooltips;
        private DevComponents.DotNetBar.ButtonItem BItemAdd;
        private DevComponents.DotNetBar.LabelItem LFilterText;
        private DevComponents.DotNetBar.TextBoxItem TBoxFilterText;
        #endregion

        #region Construction
        public FormStatusTab()
        {
            InitializeComponent();

            Icon = Resources.StatusTabIco;

            SetBtnImages();
            Localize();
            mCfgPath = System.IO.Path.Combine(AGS.ApplicationDataPath, FileCfgName);
            // Both the path and the delegate must be set before InitContent, which reads the
            // layout file through them.
            mDC = new WeifenLuo.WinFormsUI.Docking.DeserializeDockContent(GetFromConfigFile);
        }

        protected override void Dispose(bool disposing)
        {
            // The layout is saved on each Dispose, before the base class tears the controls down,
            // so the next InitContent can restore it.
            DocPanel.SaveAsXml(mCfgPath);

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public void Localize()
        {
            // Without a localizer the designer's placeholder texts remain and no tooltips are
            // attached.
            if (LC.Localizer != null)
            {
                this.Text = LC.Localizer["StatusMod.FStatusTabTitle"];

                LFilterText.Text = LC.Localizer["StatusMod.Filter_"];

                Tooltips.SetSuperTooltip(TBoxFilterText, new SuperTooltipInfo(LC.Localizer["StatusMod.FilterTitle"], "",
                    LC.Localizer["StatusMod.FilterHint"],
                    null, null, eTooltipColor.Lemon));

                Tooltips.SetSuperTooltip(BItemAdd, new SuperTooltipInfo(LC.Localizer["StatusMod.GroupTitle"], "",
                    LC.Localizer["StatusMod.GroupHint"],
                    null, null, eTooltipColor.Lemon));

                Tooltips.SetSuperTooltip(BItemHelp, new SuperTooltipInfo(LC.Localizer["CardFiles.HelpTitle"], "",
                    LC.Localizer["CardFiles.HelpHint"],
                    null, null, eTooltipColor.Lemon));
            }
        }

        /// <summary>
        /// Creation order matters: the mini map must exist before the route plan, digit layers and
        /// POI panels, which are built on its MapCtrl1. Always returns true, even when loading the
        /// layout throws.
        /// </summary>
        public bool InitContent()
        {
            mObjParams = new ObjectParams(this);
            mObjParams.HeaderVisible = false;
            mObjParams.InitContent();

            mMiniMap = new StatusMiniMap(this);
            mMiniMap.InitContent();

            mDashboard = new StatusDashboard();
            mDashboard.InitContent();

            // The route plan is created under the same permission test that InitDefault repeats
            // before showing it, which keeps that call off a null field.
            if (WebApiLibrary.Permissions.BradeZaPermissions.Instance.TryIsPermitted(WebApiLibrary.Permissions.ClientPermission.UseItinerary) ||
                WebApiLibrary.Permissions.BradeZaPermissions.Instance.TryIsPermitted(WebApiLibrary.Permissions.ClientPermission.ManageItinerary))
            {
                mRoutePlan = new StatusRoutePlan(mMiniMap.MapCtrl1);
                mRoutePlan.InitContent();
            }

            if (WebApiLibrary.Permissions.BradeZaPermissions.Instance.TryIsPermitted(WebApiLibrary.Permissions.ClientPermission.AdvancedStatus))
            {
                mTacho = new StatusTacho();
                mTacho.InitContent();
            }

            mMiniMap.SetRoutePlan(mRoutePlan);

            mContent = new StatusContent(this);
            mContent.InitContent();
            mContent.ParamsForm = mObjParams;
            mContent.MiniMap = mMiniMap;
            mContent.RoutePlan = mRoutePlan;
            mContent.DashboardForm = mDashboard;
            mContent.TachoForm = mTacho;

            mProperties = new StatusProperties();
            mProperties.InitContent();

            mOwners = new StatusOwners();
            mOwners.InitContent();

            mDigLayerPanel = new DigitLayersPanel(mMiniMap.MapCtrl1, Name);
            mDigLayerPanel.InitContent();

            mPOIPanel = new POIPanel(mMiniMap.MapCtrl1, Name);
            mPOIPanel.InitContent();

            // InitDefault stores 52 here. Any other value, including -1 when the key is missing,
            // makes the saved file be ignored and the default layout rebuilt.
            int ver = AGS.Config.GetValue("/Status/DockPanelStatusVersion", -1);
            bool IsNew_DockPanel = 52 == ver;

            // Set by the catch below after a failed load. The next start clears it and builds
            // defaults without touching the file, so a broken file cannot fail twice in a row.
            bool ex = AGS.Config.GetValue("/Status/DockPanelStatusException", false);
            if (ex)
            {
                AGS.Config.PutValue("/Status/DockPanelStatusException", false);
                InitDefault();
                return true;
            }

            try
            {
                if (System.IO.File.Exists(mCfgPath) && IsNew_DockPanel)
                {
                    DocPanel.LoadFromXml(mCfgPath, mDC);
                    // A file can load without placing every core panel. In that case the check
                    // falls back to the default layout.
                    CheckLoadFromXml();

                    // Brings the saved visibility in line with the data sources available now. For
                    // example, a saved POI panel is hidden when AGS.PoiDS is null and shown again
                    // once it exists.
                    if (AGS.ExternMDS == null && mDigLayerPanel.Visible)
                        mDigLayerPanel.Hide();

                    if (AGS.ExternMDS != null && mDigLayerPanel.IsHidden)
                        mDigLayerPanel.Show(DocPanel);

                    if (AGS.PoiDS == null && mPOIPanel.Visible)
                        mPOIPanel.Hide();

                    if (AGS.PoiDS != null && mPOIPanel.IsHidden)
                        mPOIPanel.Show(DocPanel);

                    if (mTacho != null && !AGS.TachoStatusIsVisible)
                        mTacho.Hide();

                    if (mTacho != null && AGS.TachoStatusIsVisible && mTacho.IsHidden)
                    {
                        mTacho.Show(DocPanel);
                        // Fill with index 1 adds the tacho as a tab in the dashboard's pane
                        // instead of a separate pane.
                        mTacho.DockTo(mDashboard.PanelPane, DockStyle.Fill, 1);
                    }
                }
                else
                    InitDefault();
            }
            catch (Exception ex1)
            {
                // The layout is not rebuilt in this run. The flag and the logged file contents let
                // the next start recover and let the failure be inspected.
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, ex1);

                AGS.Config.PutValue("/Status/DockPanelStatusException", true);
                PutDocPanelConfigToLog();
            }

            return true;
        }

        void CheckLoadFromXml()
        {
            // A null PanelPane means the loaded XML never placed that panel, so the whole default
            // layout is built.
            if (null == mContent.PanelPane ||
                null == mObjParams.PanelPane ||
                null == mMiniMap.PanelPane ||
                null == mDashboard.PanelPane)
            {
                InitDefault();
            }
        }

        void PutDocPanelConfigToLog()
        {
            try
            {
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Debug, "Poniżej cała konfiguracja DocContent: z pliku: {0}", mCfgPath);

                // Read in its own try, because the file that just failed to load may also be
                // unreadable.
                string lines = System.IO.File.ReadAllText(mCfgPath);
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, lines);
            }
            catch (Exception ex)
            {
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, ex);
            }
        }
        
        void InitDefault()
        {
            mMiniMap.Show(DocPanel, WeifenLuo.WinFormsUI.Docking.DockState.DockTop);

            // Turns a fixed width of 420 pixels into the fraction the dock panel expects. For
            // example, a width of 840 gives 0.5, so the parameters pane takes half of the mini
            // map's row on its right.
            double DiagPortion = 420d / DocPanel.Width;

            mObjParams.Show(mMiniMap.PanelPane, WeifenLuo.WinFormsUI.Docking.DockAlignment.Right, DiagPortion);
            mDashboard.Show(DocPanel);
            // Docking with Fill at index 1 stacks the dashboard as a tab in the parameters pane.
            // The route plan, owners, properties, POI and tacho panels are added to the
            // dashboard's pane the same way.
            mDashboard.DockTo(mObjParams.PanelPane, DockStyle.Fill, 1);

            if (WebApiLibrary.Permissions.BradeZaPermissions.Instance.TryIsPermitted(WebApiLibrary.Permissions.ClientPermission.UseItinerary) ||
                WebApiLibrary.Permissions.BradeZaPermissions.Instance.TryIsPermitted(WebApiLibrary.Permissions.ClientPermission.ManageItinerary))
            {
                mRoutePlan.Show(DocPanel);
                mRoutePlan.DockTo(mDashboard.PanelPane, System.Windows.Forms.DockStyle.Fill, 1);
            }

            mOwners.Show(DocPanel);
            mOwners.DockTo(mDashboard.PanelPane, DockStyle.Fill, 1);

            mProperties.Show(DocPanel);
            mProperties.DockTo(mDashboard.PanelPane, DockStyle.Fill, 1);

            if (AGS.ExternMDS != null)
                mDigLayerPanel.Show(DocPanel);

            if (AGS.PoiDS != null)
            {
                mPOIPanel.Show(DocPanel);
                mPOIPanel.DockTo(mDashboard.PanelPane, DockStyle.Fill, 1);
            }

            // Both conditions are needed: mTacho is null without the permission, and the global
            // flag decides whether the tacho is shown at all.
            if (WebApiLibrary.Permissions.BradeZaPermissions.Instance.TryIsPermitted(WebApiLibrary.Permissions.ClientPermission.AdvancedStatus) &&
                AGS.TachoStatusIsVisible)
            {
                mTacho.Show(DocPanel);
                mTacho.DockTo(mDashboard.PanelPane, DockStyle.Fill, 1);
            }

            // Marks the file written later by Dispose as matching this layout, so the next start
            // may load it.
            AGS.Config.PutValue("/Status/DockPanelStatusVersion", 52);
            // The object list is shown last, after every other panel has been placed.
            mContent.Show(DocPanel);
        }
        #endregion

        #region Interfaces implementation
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
        /// No extra images are supplied, so callers must accept null.
        /// </summary>
        public Dictionary<EFormImage, System.Drawing.Image> FormImages
        { get { return null; } }

        public override bool SetGrants(DataTypes.EUserRightLevel level)
        {
            return true;
        }

        public override void RefreshContent(ERefreshReason reason, RefreshArgs param)
        {
            base.RefreshContent(reason, param);
        }

        void LogoButtons_ClickHelp(object sender, EventArgs e)
        {
            AGS.ShowHelp(this, "FormStatusTab");
        }
        #endregion

        #region Implementation
        void SetBtnImages()
        {
            BItemHelp.Image = Torlafen.ResData.Properties.Resources.TbInfo16;
            BItemAdd.Image = Torlafen.Status.Properties.Resources.AddToGroup16;
        }

        /// <summary>
        /// The dialog is modal, so the refresh below runs only after it closes. The static flags
        /// ask the list and map windows to reload the changed group contents.
        /// </summary>
        private void BtnAdd_Click(object sender, EventArgs e)
        {
            FormAddObj form = new FormAddObj();
            form.InitContent();
            form.SetContent(EStatusForms.TableStatus);
            form.ShowDialog();

            if (mProperties != null)
                mProperties.RefreshContent();
            StatusContent.WindowNeedRefresh = true;
            StatusMap.WindowNeedRefresh = true;
        }

        private void OnFilterTextChanged(object sender, EventArgs e)
        {
            string text = TBoxFilterText.Text.Trim();
            // One character is too little to filter by, so it clears the filter. For example, " a
            // " trims to "a" and clears it, while "ab" filters by "ab".
            if (text.Length <= 1)
            {
                mContent.FilterText = "";
            }
            else
            {
                mContent.FilterText = text;
            }
        }

        /// <summary>
        /// Matches the persisted string against each panel type's full name. An unknown string
        /// returns null, and the route plan or tacho returns null when it was never created.
        /// </summary>
        WeifenLuo.WinFormsUI.Docking.IDockContent GetFromConfigFile(string persist)
        {
            if (persist == typeof(ObjectParams).ToString())
                return mObjParams;

            if (persist == typeof(StatusMiniMap).ToString())
                return mMiniMap;

            if (persist == typeof(StatusContent).ToString())
                return mContent;

            if (persist == typeof(StatusProperties).ToString())
                return mProperties;

            if (persist == typeof(StatusOwners).ToString())
                return mOwners;

            if (persist == typeof(StatusDashboard).ToString())
                return mDashboard;

            if (persist == typeof(StatusRoutePlan).ToString())
                return mRoutePlan;

            if (persist == typeof(DigitLayersPanel).ToString())
                return mDigLayerPanel;

            if (persist == typeof(POIPanel).ToString())
                return mPOIPanel;

            if (persist == typeof(StatusTacho).ToString())
                return mTacho;

            return null;
        }

        private void DocPanel_ActiveContentChanged(object sender, EventArgs e)
        {
            // Activating the properties tab clears the parameters panel's IsOnTop flag.
            if (DocPanel.ActiveContent == mProperties && mObjParams != null)
                mObjParams.IsOnTop = false;
        }


        public override void FormMessageProc(System.Windows.Forms.Form sender, FormMessageArgs args)
        {

        }

        #endregion

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            WeifenLuo.WinFormsUI.Docking.DockPanelSkin dockPanelSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPanelSkin();
            WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin autoHideStripSkin1 = new WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient1 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin dockPaneStripSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient dockPaneStripGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient2 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient2 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient3 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient dockPaneStripToolWindowGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient4 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient5 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient3 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient6 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient7 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            this.ToolBar = new DevComponents.DotNetBar.Bar();
            this.BItemAdd = new DevComponents.DotNetBar.ButtonItem();
            this.LFilterText = new DevComponents.DotNetBar.LabelItem();
            this.TBoxFilterText = new DevComponents.DotNetBar.TextBoxItem();
            this.BItemHelp = new DevComponents.DotNetBar.ButtonItem();
            this.DocPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this.Tooltips = new DevComponents.DotNetBar.SuperTooltip();
            ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).BeginInit();
            this.SuspendLayout();
            // 
            // ToolBar
            // 
            this.ToolBar.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
            this.ToolBar.AntiAlias = true;
            this.ToolBar.BackColor = System.Drawing.Color.White;
            this.ToolBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.ToolBar.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.BItemAdd,
            this.LFilterText,
            this.TBoxFilterText,
            this.BItemHelp});
            this.ToolBar.Location = new System.Drawing.Point(0, 0);
            this.ToolBar.Name = "ToolBar";
            this.ToolBar.RoundCorners = false;
            this.ToolBar.SingleLineColor = System.Drawing.Color.White;
            this.ToolBar.Size = new System.Drawing.Size(709, 25);
            this.ToolBar.Stretch = true;
            this.ToolBar.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.ToolBar.TabIndex = 0;
            this.ToolBar.TabStop = false;
            this.ToolBar.Text = "bar1";
            // 
            // BItemAdd
            // 
            this.BItemAdd.BeginGroup = true;
            this.BItemAdd.Image = global::Torlafen.Status.Properties.Resources.Document16;
            this.BItemAdd.Name = "BItemAdd";
            this.BItemAdd.Text = "buttonItem1";
            this.BItemAdd.Click += new System.EventHandler(this.BtnAdd_Click);
            // 
            // LFilterText
            // 
            this.LFilterText.BeginGroup = true;
            this.LFilterText.Name = "LFilterText";
            this.LFilterText.Text = "--Filtr";
            this.LFilterText.TextAlignment = System.Drawing.StringAlignment.Far;
            this.LFilterText.Width = 40;
            // 
            // TBoxFilterText
            // 
            this.TBoxFilterText.MaxLength = 50;
            this.TBoxFilterText.Name = "TBoxFilterText";
            this.TBoxFilterText.TextBoxWidth = 140;
            this.TBoxFilterText.WatermarkColor = System.Drawing.SystemColors.GrayText;
            this.TBoxFilterText.TextChanged += new System.EventHandler(this.OnFilterTextChanged);
            // 
            // BItemHelp
            // 
            this.BItemHelp.Image = global::Torlafen.Status.Properties.Resources.Document16;
            this.BItemHelp.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.BItemHelp.Name = "BItemHelp";
            this.BItemHelp.Text = "buttonItem3";
            this.BItemHelp.Click += new System.EventHandler(this.LogoButtons_ClickHelp);
            // 
            // DocPanel
            // 
            this.DocPanel.ActiveAutoHideContent = null;
            this.DocPanel.BackColor = System.Drawing.Color.White;
            this.DocPanel.ColorActivTabLine = System.Drawing.Color.White;
            this.DocPanel.ColorTabLine = System.Drawing.Color.White;
            this.DocPanel.DefaultFloatWindowSize = new System.Drawing.Size(800, 600);
            this.DocPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DocPanel.DockBackColor = System.Drawing.Color.White;
            this.DocPanel.DockLeftPortion = 270D;
            this.DocPanel.DockRightPortion = 270D;
            this.DocPanel.DockTopPortion = 0.7D;
            this.DocPanel.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingWindow;
            this.DocPanel.Location = new System.Drawing.Point(0, 25);
            this.DocPanel.Name = "DocPanel";
            this.DocPanel.ShowDocumentIcon = true;
            this.DocPanel.Size = new System.Drawing.Size(709, 490);
            dockPanelGradient1.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient1.StartColor = System.Drawing.SystemColors.ControlLight;
            autoHideStripSkin1.DockStripGradient = dockPanelGradient1;
            tabGradient1.EndColor = System.Drawing.SystemColors.Control;
            tabGradient1.StartColor = System.Drawing.SystemColors.Control;
            tabGradient1.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            autoHideStripSkin1.TabGradient = tabGradient1;
            dockPanelSkin1.AutoHideStripSkin = autoHideStripSkin1;
            tabGradient2.EndColor = System.Drawing.SystemColors.ControlLightLight;
            tabGradient2.StartColor = System.Drawing.SystemColors.ControlLightLight;
            tabGradient2.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripGradient1.ActiveTabGradient = tabGradient2;
            dockPanelGradient2.EndColor = System.Drawing.SystemColors.Control;
            dockPanelGradient2.StartColor = System.Drawing.SystemColors.Control;
            dockPaneStripGradient1.DockStripGradient = dockPanelGradient2;
            tabGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
            tabGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
            tabGradient3.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripGradient1.InactiveTabGradient = tabGradient3;
            dockPaneStripSkin1.DocumentGradient = dockPaneStripGradient1;
            tabGradient4.EndColor = System.Drawing.SystemColors.ActiveCaption;
            tabGradient4.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient4.StartColor = System.Drawing.SystemColors.GradientActiveCaption;
            tabGradient4.TextColor = System.Drawing.SystemColors.ActiveCaptionText;
            dockPaneStripToolWindowGradient1.ActiveCaptionGradient = tabGradient4;
            tabGradient5.EndColor = System.Drawing.SystemColors.Control;
            tabGradient5.StartColor = System.Drawing.SystemColors.Control;
            tabGradient5.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripToolWindowGradient1.ActiveTabGradient = tabGradient5;
            dockPanelGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
            dockPaneStripToolWindowGradient1.DockStripGradient = dockPanelGradient3;
            tabGradient6.EndColor = System.Drawing.SystemColors.GradientInactiveCaption;
            tabGradient6.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient6.StartColor = System.Drawing.SystemColors.GradientInactiveCaption;
            tabGradient6.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripToolWindowGradient1.InactiveCaptionGradient = tabGradient6;
            tabGradient7.EndColor = System.Drawing.Color.Transparent;
            tabGradient7.StartColor = System.Drawing.Color.Transparent;
            tabGradient7.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            dockPaneStripToolWindowGradient1.InactiveTabGradient = tabGradient7;
            dockPaneStripSkin1.ToolWindowGradient = dockPaneStripToolWindowGradient1;
            dockPanelSkin1.DockPaneStripSkin = dockPaneStripSkin1;
            this.DocPanel.Skin = dockPanelSkin1;
            this.DocPanel.TabIndex = 3;
            this.DocPanel.ActiveContentChanged += new System.EventHandler(this.DocPanel_ActiveContentChanged);
            // 
            // Tooltips
            // 
            this.Tooltips.HoverDelayMultiplier = 1;
            this.Tooltips.IgnoreFormActiveState = true;
            this.Tooltips.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.Tooltips.MinimumTooltipSize = new System.Drawing.Size(180, 24);
            // 
            // FormStatusTab
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(709, 515);
            this.Controls.Add(this.DocPanel);
            this.Controls.Add(this.ToolBar);
            this.Name = "FormStatusTab";
            this.Text = "FormStatusTab";
            ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
