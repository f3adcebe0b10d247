/*
 * A WinForms plugin window shows status objects on a map, with a toolbar on top and six dockable
 * panels below: object parameters, mini map, main map, properties, main-map layers and POI. The
 * constructor only builds controls, sets images and captions, and prepares the layout path and
 * restore callback. InitContent creates the panels, wires the main map to the parameters panel and
 * mini map, and either restores the saved layout from XML or applies defaults. Dispose writes the
 * layout back to the same file. Most toolbar handlers go through mContent, so they need
 * InitContent to have run first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using DevComponents.DotNetBar;

using Torlafen.Kernel;
using Torlafen.CardFiles;
using Torlafen.BaseForms;
using Torlafen.DataTypes;
using Torlafen.Maps;
using Torlafen.LangTools;
using Torlafen.Plugins;


namespace Torlafen.Status
{
    /// <summary>
    /// Карта
    /// </summary>
    public class FormStatusMap : CFBaseForm, ILocalizable, IFormPlugin, IFormInitialize
    {
        #region Поля

        /// <summary>
        /// The field is static, so every instance of this form shares one FormInfo. Setting Info on
        /// one window changes it for all.
        /// </summary>
        private static FormInfo mFormInfo = null;
        /// <summary>
        /// Object parameters panel. It is handed to StatusMap as ParamsForm, and its IsOnTop is
        /// cleared whenever the properties panel becomes active.
        /// </summary>
        ObjectParams mObjParams = null;
        /// <summary>
        /// Main map panel. It is null until InitContent runs, and the toolbar handlers read
        /// mContent.Map or call into mContent without a null check.
        /// </summary>
        StatusMap mContent = null;
        /// <summary>
        /// Properties panel, built on the main map control. It is refreshed after the add-object
        /// dialog closes and when an Areas refresh arrives.
        /// </summary>
        StatusMapProperties mProperties = null;
        /// <summary>
        /// Mini map panel. StatusMap receives it as MiniMap, and its MapCtrl1 backs the small layer
        /// panel.
        /// </summary>
        StatusMiniMap mMiniMap = null;
        Torlafen.Maps.DigitLayersPanel mDigLayerPanel = null;
        /// <summary>
        /// Layer panel for the mini map. It is not in the dock layout and opens as a standalone
        /// window from its toolbar button.
        /// </summary>
        Torlafen.Maps.DigitLayersPanel mDigLayerPanelSmall = null;
        Torlafen.Maps.POIPanel mPOIPanel = null;
        /// <summary>
        /// Callback passed to LoadFromXml. For each persist string in the file, it turns that
        /// string back into one of this form's existing panel instances.
        /// </summary>
        private WeifenLuo.WinFormsUI.Docking.DeserializeDockContent mDC = null;
        /// <summary>
        /// Full layout file path, set once in the constructor. Both the load in InitContent and the
        /// save in Dispose use it.
        /// </summary>
        private string mCfgPath = string.Empty;

        /// <summary>
        /// The name is constant and joined to the same application data folder for every instance.
        /// Several open windows therefore share one file, and the one disposed last decides what it
        /// holds.
        /// </summary>
        public const string FileCfgName = "MapStatusDockPanels.cfg";

        #endregion
        #region Конструктор и деструктор

        /// <summary>
        /// InitializeComponent has to run first, because SetBtnImages and Localize reach the
        /// buttons and tooltip component it creates. No panels exist yet at this point.
        /// </summary>
        public FormStatusMap()
        {
            InitializeComponent();
            Icon = Torlafen.Status.Properties.Resources.StatusMapIco;

            // Присвоить иконки
            SetBtnImages();
            // Локализация
            Localize();

            // Путь к файлу сохранения настроек док-панели
            mCfgPath = System.IO.Path.Combine(Kernel.AGS.ApplicationDataPath, FileCfgName);
            // Восстановление содержимого док-панели из файла настроек
            mDC = new WeifenLuo.WinFormsUI.Docking.DeserializeDockContent(GetFromConfigFile);
        }

        /// <summary>
        /// The layout is saved before components and the base form are disposed, while DocPanel
        /// still holds its panels.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Перед выходом из программы сохраняем конфигурацию окна
            DocPanel.SaveAsXml(mCfgPath);
            // Standard designer pattern: the container is disposed only on an explicit dispose,
            // and only when it was created.
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }


        #endregion
        #region Локализация


        /// <summary>
        /// Локализация
        /// </summary>
        public void Localize()
        {
            // Without a localizer, the form keeps the designer captions and shows no tooltips.
            if (Torlafen.LangTools.LC.Localizer != null)
            {
                // Each lookup is by resource key. The caption replaces the designer text
                // "FormStatusMap".
                Text = LC.Localizer["StatusMod.FStatusTabTitle"];

                // Each tooltip is built from a title key, an empty second text, a hint key, no
                // images and the white colour scheme. The same pattern repeats for every button
                // below.
                Tooltips.SetSuperTooltip(BItemHelp, new SuperTooltipInfo(LC.Localizer["CardFiles.HelpTitle"],
                                                                            "", LC.Localizer["CardFiles.HelpHint"], null, null,
                                                                            eTooltipColor.White));

                Tooltips.SetSuperTooltip(BtnDefault, new SuperTooltipInfo(LC.Localizer["Maps.BtnDefaultTitle"],
                                                                            "", LC.Localizer["Maps.BtnDefaultHint"], null, null,
                                                                            eTooltipColor.White));

                Tooltips.SetSuperTooltip(BtnHand, new SuperTooltipInfo(LC.Localizer["Maps.BtnHandTitle"],
                                                                            "", LC.Localizer["Maps.BtnHandHint"], null, null,
                                                                            eTooltipColor.White));

                Tooltips.SetSuperTooltip(BtnZoomArea, new SuperTooltipInfo(LC.Localizer["Maps.BtnZoomPlusTitle"],
                                                                            "", LC.Localizer["Maps.BtnZoomAreaHint"], null, null,
                                                                            eTooltipColor.White));

                Tooltips.SetSuperTooltip(BtnZoomMinus, new SuperTooltipInfo(LC.Localizer["Maps.BtnZoomMinusTitle"],
                                                                            "", LC.Localizer["Maps.BtnZoomMinusHint"], null, null,
                                                                            eTooltipColor.White));

                Tooltips.SetSuperTooltip(BtnZoomPlus, new SuperTooltipInfo(LC.Localizer["Maps.BtnZoomPlusTitle"],
                                                                            "", LC.Localizer["Maps.BtnZoomPlusHint"], null, null,
                                                                            eTooltipColor.White));

                // The three view-history buttons share the Maps.ViewTitle title and differ only in
                // their hint text.
                Tooltips.SetSuperTooltip(BtnPrew, new SuperTooltipInfo(LC.Localizer["Maps.ViewTitle"],
                                                                            "", LC.Localizer["Maps.BtnPrewHint"], null, null,
                                                                            eTooltipColor.White));

                Tooltips.SetSuperTooltip(BtnNext, new SuperTooltipInfo(LC.Localizer["Maps.ViewTitle"],
                                                                            "", LC.Localizer["Maps.BtnNextHint"], null, null,
                                                                            eTooltipColor.White));

                Tooltips.SetSuperTooltip(BtnRefresh, new SuperTooltipInfo(LC.Localizer["Maps.ViewTitle"],
                                                                            "", LC.Localizer["Maps.BtnRefreshHint"], null, null,
                                                                            eTooltipColor.White));

                Tooltips.SetSuperTooltip(BtnAdd, new SuperTooltipInfo(LC.Localizer["StatusMod.AddTitle"],
                                                                            "", LC.Localizer["StatusMod.BtnAddHint"], null, null,
                                                                            eTooltipColor.White));

                Tooltips.SetSuperTooltip(BtnShowAll, new SuperTooltipInfo(LC.Localizer["Maps.ViewTitle"],
                                                                            "", LC.Localizer["Maps.BtnShowAllObjHint"], null, null,
                                                                            eTooltipColor.White));

                Tooltips.SetSuperTooltip(BtnFind, new SuperTooltipInfo(LC.Localizer["Maps.FindTitle"],
                                                                            "", LC.Localizer["Maps.BtnFindLocalization"], null, null,
                                                                            eTooltipColor.White));

                // Both frame toggles share one title key and are told apart by their hint.
                Tooltips.SetSuperTooltip(BtnFrames, new SuperTooltipInfo(LC.Localizer["StatusMod.ExpPanelFrames"],
                                                                            "", LC.Localizer["StatusMod.SMPChBoxFrames"], null, null,
                                                                            eTooltipColor.White));

                Tooltips.SetSuperTooltip(BtnFramesDesc, new SuperTooltipInfo(LC.Localizer["StatusMod.ExpPanelFrames"],
                                                                            "", LC.Localizer["StatusMod.SMPChBoxAddInfo"], null, null,
                                                                            eTooltipColor.White));

                Tooltips.SetSuperTooltip(BtnSmalDigMapCfg, new SuperTooltipInfo(LC.Localizer["Maps.DigMapsCfgTitle"],
                                                                            "", LC.Localizer["Maps.DigMapsCfgHint"], null, null,
                                                                            eTooltipColor.White));
            }
        }

        #endregion

        #region Реализация интерфейсов

        #region IFormInitialize Members
        /// <summary>
        /// Returns true on every path. It creates new panel instances on each call, so the
        /// references held in the fields are replaced each time.
        /// </summary>
        public bool InitContent()
        {
            // The small-map layer settings button is shown only when ExternMDS is available.
            if (AGS.ExternMDS == null)
                BtnSmalDigMapCfg.Visible = false;
            else
                BtnSmalDigMapCfg.Visible = true;

            // The toggles take their state from SGP before any panel is built, so the map starts
            // with the frame settings last chosen.
            BtnFrames.Checked = SGP.MapFramesOn;
            BtnFramesDesc.Checked = SGP.MapFramesInfoOn;

            // Order matters. The mini map and the object parameters panel are created before
            // StatusMap, which keeps references to both. The properties, layer and POI panels need
            // mContent.Map, so they come after mContent.
            mMiniMap = new StatusMiniMap(this);
            mMiniMap.InitContent();
            mObjParams = new ObjectParams(this);
            mObjParams.InitContent();
            mContent = new StatusMap(this);
            mContent.InitContent();
            // The wiring happens after StatusMap.InitContent, so that call runs before ParamsForm
            // and MiniMap are set.
            mContent.ParamsForm = mObjParams;
            mContent.MiniMap = mMiniMap;
            // mContent.Map is read here, so StatusMap.InitContent must already have created it.
            mProperties = new StatusMapProperties(mContent.Map);
            mProperties.InitContent();
            // Панели с цветом и яркостью цифровых мкарт
            mDigLayerPanel = new DigitLayersPanel(mContent.Map, Name);
            mDigLayerPanel.InitContent();
            // The "small" suffix gives the mini map's layer panel a name distinct from the main
            // one, built from the same form Name.
            mDigLayerPanelSmall = new DigitLayersPanel(mMiniMap.MapCtrl1, Name + "small");
            // Bound to the mini map's control rather than mContent.Map, so its settings act on the
            // mini map.
            mDigLayerPanelSmall.InitContent();
            // Панель с POI объектами на карте.
            mPOIPanel = new POIPanel(mContent.Map, Name);
            mPOIPanel.InitContent();

            // Настройки док-панели с прошлого запуска программы
            int version = AGS.Config.GetValue("/Status/DockPanelStatusVersion", -1);
            // The saved layout is used only when the file exists and the stored layout version
            // equals 52. Otherwise the panels get the default arrangement and 52 is written back
            // at line 220. Keep the two numbers equal and raise both when the set of docked panels
            // changes, or stale files will keep being loaded.
            bool isActualVersion = version == 52;
            // Example: on first run the key is missing and version is -1, so the default branch
            // runs and stores 52. On the next run, with the file saved by Dispose, version is 52
            // and the XML is loaded. If the file is deleted, defaults apply again even with a
            // matching version.
            if (System.IO.File.Exists(mCfgPath) && isActualVersion)
            {
                // Загружаем настройки док-панели с прошлого запуска программы
                DocPanel.LoadFromXml(mCfgPath, mDC);

                // The saved file may come from a run with different data sources. Panel visibility
                // is therefore forced to match whether ExternMDS and PoiDS are present now,
                // whatever the file says.
                if (AGS.ExternMDS == null && mDigLayerPanel.Visible)
                    mDigLayerPanel.Hide();
                // Show without a dock state leaves placement to the panel's own default state.
                if (AGS.ExternMDS != null && !mDigLayerPanel.Visible)
                    mDigLayerPanel.Show(DocPanel);

                if (AGS.PoiDS == null && mPOIPanel.Visible)
                    mPOIPanel.Hide();
                if (AGS.PoiDS != null && !mPOIPanel.Visible)
                    mPOIPanel.Show(DocPanel);
            }
            else
            {
                // Нет файла - располагаем панели по умолчанию
                mObjParams.Show(DocPanel);
                // In DockingSdi document style, the main map takes the document area.
                mContent.Show(DocPanel);
                // The mini map is the only default panel docked explicitly to the right. The POI
                // panel joins it there when PoiDS exists.
                mMiniMap.Show(DocPanel, WeifenLuo.WinFormsUI.Docking.DockState.DockRight);
                mProperties.Show(DocPanel);

                if (AGS.ExternMDS == null)
                    mDigLayerPanel.Hide();
                else
                    mDigLayerPanel.Show(DocPanel);

                if (AGS.PoiDS == null)
                    mPOIPanel.Hide();
                else
                    mPOIPanel.Show(DocPanel, WeifenLuo.WinFormsUI.Docking.DockState.DockRight);

                // The version is written only after a default layout. A successful load leaves the
                // stored value as it was.
                AGS.Config.PutValue("/Status/DockPanelStatusVersion", 52);
            }

            return true;
        }

        #endregion
        #region IFormPlugin Members
        
        public FormInfo Info
        {
            get
            {
                return mFormInfo;
            }
            set
            {
                mFormInfo = value;
            }
        }

        /// <summary>
        /// Returns the icon set from resources in the constructor.
        /// </summary>
        public Icon FormIcon
        {
            get
            {
                return Icon;
            }
        }

        public Dictionary<EFormImage, Image> FormImages
        {
            get
            {
                // No per-state images are provided. Callers get null, not an empty dictionary.
                return null;
            }
        }

        public override void RefreshContent(ERefreshReason reason, RefreshArgs param)
        {
            base.RefreshContent(reason, param);

            // The base refresh always runs. The panel-specific work below needs param and is
            // skipped when it is null.
            if (param == null)
                return;

            // Обновить нужно для того, чтобы панель всегда отражала состояние грида
            if (param.CardFile == Torlafen.DataTypes.CardFiles.Areas)
            {
                // Passes the modification type and row index from the refresh arguments, so the
                // area tree follows changes made in the Areas grid.
                mProperties.RefreshAreasTreeView(param.ModType, param.Index); // Обновим дерево зон
            }
        }

        /// <summary>
        /// Every user right level is accepted.
        /// </summary>
        public override bool SetGrants(EUserRightLevel level)
        {
            return true;
        }

        #endregion

        #endregion

        #region Вспомогательные методы


        /// <summary>
        /// Обрабатывает действия пользователя до и после запуска задачи отображения
        /// данных.
        /// </summary>
        /// <param name="isStart">Действие до (true) или после (false) запуска задачи</param>
        public void StartStopAction(bool isStart)
        {
            // Start and stop notifications are raised with index 0. Nothing is raised when no
            // handler is attached.
            if (isStart)
            {
                // Both branches raise the same event and differ only in the notify type, StartWork
                // or StopWork.
                if (ContentNotify != null)
                    ContentNotify(this, new ContentNotifyArgs(0, EContentNotifyType.StartWork));
            }
            else
            {
                if (ContentNotify != null)
                    ContentNotify(this, new ContentNotifyArgs(0, EContentNotifyType.StopWork));
            }
        }

        #endregion

        #region Обработчики событий

        /// <summary>
        /// The help topic key is the fixed string "FormStatusMap".
        /// </summary>
        private void LogoButtons_ClickHelp(object sender, EventArgs e)
        {
            // Кнопка справки
            AGS.ShowHelp(this, "FormStatusMap");
        }

        private void BtnAdd_Click(object sender, EventArgs e)
        {
            // The dialog is modal, and its result is ignored. The refresh below therefore runs
            // whether the user added anything or cancelled.
            FormAddObj form = new FormAddObj();
            form.InitContent();
            form.SetContent(EStatusForms.MapStatus);
            form.ShowDialog();

            // After the dialog closes, the object list may have changed, so the properties panel
            // and both static refresh flags are updated. The flags are static, so they affect
            // every window of these classes.
            if (mProperties != null)
                mProperties.RefreshContent();

            StatusContent.WindowNeedRefresh = true;
            StatusMap.WindowNeedRefresh = true;
        }

        private void BtnFrames_CheckedChanged(object sender, EventArgs e)
        {
            // The frame switches are stored in SGP, so their state carries over to the next
            // InitContent, which reads them back at lines 162–163.
            SGP.MapFramesOn = BtnFrames.Checked;
            // Only the flag is raised here. The map is redrawn later by whatever code checks
            // StatusMap.WindowNeedRefresh.
            StatusMap.WindowNeedRefresh = true;
        }

        private void BtnFramesDesc_CheckedChanged(object sender, EventArgs e)
        {
            // Same pattern as BtnFrames, but it stores the frame-description switch.
            SGP.MapFramesInfoOn = BtnFramesDesc.Checked;
            StatusMap.WindowNeedRefresh = true;
        }

        private void BtnFind_Click(object sender, EventArgs e)
        {
            // Opens the search dialog owned by the main map panel.
            mContent.ShowFormFind();
        }

        private void BtnRefresh_Click(object sender, EventArgs e)
        {
            // Redraws the main map at its current view without changing mouse mode.
            mContent.Map.RefreshMapView();
        }

        private void BtnDefault_Click(object sender, EventArgs e)
        {
            // The toolbar mode buttons only set the mouse mode of the main map. The action itself
            // happens on later clicks in the map.
            mContent.Map.MapMoveMode = Torlafen.MapControl.MapCtrl.EMoveMouseMapMode.Default;
        }

        private void BtnHand_Click(object sender, EventArgs e)
        {
            mContent.Map.MapMoveMode = Torlafen.MapControl.MapCtrl.EMoveMouseMapMode.MoveMap;
        }

        private void BtnZoomArea_Click(object sender, EventArgs e)
        {
            mContent.Map.MapMoveMode = Torlafen.MapControl.MapCtrl.EMoveMouseMapMode.ViewArea;
        }

        private void BtnZoomMinus_Click(object sender, EventArgs e)
        {
            mContent.Map.MapMoveMode = Torlafen.MapControl.MapCtrl.EMoveMouseMapMode.ZoomMinus;
        }

        private void BtnZoomPlus_Click(object sender, EventArgs e)
        {
            mContent.Map.MapMoveMode = Torlafen.MapControl.MapCtrl.EMoveMouseMapMode.ZoomPlus;
        }

        private void BtnPrew_Click(object sender, EventArgs e)
        {
            // Steps back through the map's view history. BtnNext moves forward through the same
            // history.
            mContent.Map.PrevMapView();
        }

        private void BtnNext_Click(object sender, EventArgs e)
        {
            mContent.Map.NextMapView();
        }

        private void BtnShowAll_Click(object sender, EventArgs e)
        {
            // Zooms the main map so that all objects are visible.
            mContent.ShowAllObj();
        }

        /// <summary>
        /// Установка иконок на кнопках
        /// </summary>
        private void SetBtnImages()
        {
            // These images replace the placeholder icons assigned in InitializeComponent.
            // SetBtnImages must therefore run after InitializeComponent.
            BItemHelp.Image = Torlafen.ResData.Properties.Resources.TbInfo16;
            BtnDefault.Image = Torlafen.ResData.Properties.Resources.DefaultCursor16;
            BtnHand.Image = Torlafen.ResData.Properties.Resources.Hand16;
            BtnNext.Image = Torlafen.ResData.Properties.Resources.ArrowRightGreen16;
            BtnPrew.Image = Torlafen.ResData.Properties.Resources.ArrowLeftGreen16;
            BtnRefresh.Image = Torlafen.ResData.Properties.Resources.Refresh16;
            BtnZoomArea.Image = Torlafen.ResData.Properties.Resources.AreaSelect16;
            BtnZoomPlus.Image = Torlafen.ResData.Properties.Resources.ZoomIn216;
            BtnZoomMinus.Image = Torlafen.ResData.Properties.Resources.ZoomOut216;
            // This is the one toolbar image taken from the Status module resources. The others
            // come from the shared ResData resources.
            BtnAdd.Image = Torlafen.Status.Properties.Resources.AddToGroup16;
            BtnShowAll.Image = Torlafen.ResData.Properties.Resources.Zoom16;
            BtnFind.Image = Torlafen.ResData.Properties.Resources.Find16;
            BtnFrames.Image = Torlafen.ResData.Properties.Resources.HintsEOnOff16;
            BtnFramesDesc.Image = Torlafen.ResData.Properties.Resources.HintsOnOff16;
            BtnSmalDigMapCfg.Image = Torlafen.ResData.Properties.Resources.DigitalMap16;
        }

        #endregion

        #region Док-панели

        /// <summary>
        /// Matches persist strings from the layout file against full type names. Renaming a panel
        /// class or moving it to another namespace makes its saved entry unmatched. Both layer
        /// panels share the DigitLayersPanel type, so that string always resolves to
        /// mDigLayerPanel. mDigLayerPanelSmall is never restored from the file. Unknown strings
        /// yield null.
        /// </summary>
        private WeifenLuo.WinFormsUI.Docking.IDockContent GetFromConfigFile(string persist)
        {
            // Type.ToString returns the namespace-qualified name. The checks run top to bottom and
            // the first match wins.
            if (persist == (typeof(ObjectParams)).ToString())
                return mObjParams;
            else if (persist == (typeof(StatusMiniMap)).ToString())
                return mMiniMap;
            else if (persist == (typeof(StatusMap)).ToString())
                return mContent;
            else if (persist == (typeof(StatusMapProperties)).ToString())
                return mProperties;
            else if (persist == (typeof(Torlafen.Maps.DigitLayersPanel)).ToString())
                return mDigLayerPanel;
            else if (persist == (typeof(Torlafen.Maps.POIPanel)).ToString())
                return mPOIPanel;
            return null;
        }

        /// <summary>
        /// Raised by the dock panel whenever the focused panel changes. Only activation of the
        /// properties panel is acted on.
        /// </summary>
        private void DocPanel_ActiveContentChanged(object sender, EventArgs e)
        {
            // При активации панели свойств окно параметров объекта перестаёт быть поверх остальных
            if (DocPanel.ActiveContent == mProperties)
                if (mObjParams != null)
                    mObjParams.IsOnTop = false;
        }

        #endregion

        private void BtnSmalDigMapCfg_Click(object sender, EventArgs e)
        {
            // The small layer panel is not part of the dock layout. It is shown as a separate
            // window owned by this form's Owner, without minimize or maximize buttons, and only if
            // it is not already visible.
            mDigLayerPanelSmall.MinimizeBox = false;
            mDigLayerPanelSmall.MaximizeBox = false;
            if(!mDigLayerPanelSmall.Visible)
                mDigLayerPanelSmall.Show(Owner);
        }

        #region Код дизайнера формы

        /// <summary>
        /// Designer component container. It is disposed in Dispose only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevComponents.DotNetBar.Bar ToolBar;
        private DevComponents.DotNetBar.ButtonItem BItemHelp;
        /// <summary>
        /// Protected, so derived forms can reach the dock host that holds the panels and their
        /// saved layout.
        /// </summary>
        protected WeifenLuo.WinFormsUI.Docking.DockPanel DocPanel;
        protected DevComponents.DotNetBar.SuperTooltip Tooltips;
        private DevComponents.DotNetBar.ButtonItem BtnDefault;
        private DevComponents.DotNetBar.ButtonItem BtnHand;
        private DevComponents.DotNetBar.ButtonItem BtnZoomArea;
        private DevComponents.DotNetBar.ButtonItem BtnZoomMinus;
        private DevComponents.DotNetBar.ButtonItem BtnZoomPlus;
        private DevComponents.DotNetBar.ButtonItem BtnPrew;
        private DevComponents.DotNetBar.ButtonItem BtnNext;
        private DevComponents.DotNetBar.ButtonItem BtnRefresh;
        private DevComponents.DotNetBar.ButtonItem BtnAdd;
        private DevComponents.DotNetBar.ButtonItem BtnShowAll;
        private DevComponents.DotNetBar.ButtonItem BtnFind;
        private DevComponents.DotNetBar.ButtonItem BtnFrames;
        private DevComponents.DotNetBar.ButtonItem BtnFramesDesc;
        private DevComponents.DotNetBar.ButtonItem BtnSmalDigMapCfg;

        /// <summary>
        /// Designer code. It fills the toolbar with fifteen items in order, adds separators before
        /// BtnPrew, BtnShowAll, BtnFrames and BtnAdd, and pushes the help button to the far end. It
        /// makes both frame buttons toggles so that a click raises CheckedChanged, and sets the
        /// dock skin colours. The placeholder images set here are replaced by SetBtnImages. Because
        /// DocPanel is added before ToolBar, the toolbar docks first and takes the top strip, and
        /// DocPanel fills what remains.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormStatusMap));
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
            this.BtnDefault = new DevComponents.DotNetBar.ButtonItem();
            this.BtnHand = new DevComponents.DotNetBar.ButtonItem();
            this.BtnZoomArea = new DevComponents.DotNetBar.ButtonItem();
            this.BtnZoomMinus = new DevComponents.DotNetBar.ButtonItem();
            this.BtnZoomPlus = new DevComponents.DotNetBar.ButtonItem();
            this.BtnPrew = new DevComponents.DotNetBar.ButtonItem();
            this.BtnNext = new DevComponents.DotNetBar.ButtonItem();
            this.BtnRefresh = new DevComponents.DotNetBar.ButtonItem();
            this.BtnShowAll = new DevComponents.DotNetBar.ButtonItem();
            this.BtnFrames = new DevComponents.DotNetBar.ButtonItem();
            this.BtnFramesDesc = new DevComponents.DotNetBar.ButtonItem();
            this.BtnAdd = new DevComponents.DotNetBar.ButtonItem();
            this.BtnFind = new DevComponents.DotNetBar.ButtonItem();
            this.BtnSmalDigMapCfg = new DevComponents.DotNetBar.ButtonItem();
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
            this.ToolBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.ToolBar.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.BtnDefault,
            this.BtnHand,
            this.BtnZoomArea,
            this.BtnZoomMinus,
            this.BtnZoomPlus,
            this.BtnPrew,
            this.BtnNext,
            this.BtnRefresh,
            this.BtnShowAll,
            this.BtnFrames,
            this.BtnFramesDesc,
            this.BtnAdd,
            this.BtnFind,
            this.BtnSmalDigMapCfg,
            this.BItemHelp});
            this.ToolBar.Location = new System.Drawing.Point(0, 0);
            this.ToolBar.Name = "ToolBar";
            this.ToolBar.RoundCorners = false;
            this.ToolBar.Size = new System.Drawing.Size(709, 25);
            this.ToolBar.Stretch = true;
            this.ToolBar.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.ToolBar.TabIndex = 0;
            this.ToolBar.TabStop = false;
            this.ToolBar.Text = "bar1";
            // 
            // BtnDefault
            // 
            this.BtnDefault.Image = Torlafen.Status.Properties.Resources.Document16;
            this.BtnDefault.Name = "BtnDefault";
            this.BtnDefault.Text = "buttonItem1";
            this.BtnDefault.Click += new System.EventHandler(this.BtnDefault_Click);
            // 
            // BtnHand
            // 
            this.BtnHand.Image = Torlafen.Status.Properties.Resources.Document16;
            this.BtnHand.Name = "BtnHand";
            this.BtnHand.Text = "buttonItem1";
            this.BtnHand.Click += new System.EventHandler(this.BtnHand_Click);
            // 
            // BtnZoomArea
            // 
            this.BtnZoomArea.Image = ((System.Drawing.Image)(resources.GetObject("BtnZoomArea.Image")));
            this.BtnZoomArea.Name = "BtnZoomArea";
            this.BtnZoomArea.Text = "buttonItem2";
            this.BtnZoomArea.Click += new System.EventHandler(this.BtnZoomArea_Click);
            // 
            // BtnZoomMinus
            // 
            this.BtnZoomMinus.Image = ((System.Drawing.Image)(resources.GetObject("BtnZoomMinus.Image")));
            this.BtnZoomMinus.Name = "BtnZoomMinus";
            this.BtnZoomMinus.Text = "buttonItem3";
            this.BtnZoomMinus.Click += new System.EventHandler(this.BtnZoomMinus_Click);
            // 
            // BtnZoomPlus
            // 
            this.BtnZoomPlus.Image = ((System.Drawing.Image)(resources.GetObject("BtnZoomPlus.Image")));
            this.BtnZoomPlus.Name = "BtnZoomPlus";
            this.BtnZoomPlus.Text = "buttonItem4";
            this.BtnZoomPlus.Click += new System.EventHandler(this.BtnZoomPlus_Click);
            // 
            // BtnPrew
            // 
            this.BtnPrew.BeginGroup = true;
            this.BtnPrew.Image = ((System.Drawing.Image)(resources.GetObject("BtnPrew.Image")));
            this.BtnPrew.Name = "BtnPrew";
            this.BtnPrew.Text = "buttonItem5";
            this.BtnPrew.Click += new System.EventHandler(this.BtnPrew_Click);
            // 
            // BtnNext
            // 
            this.BtnNext.Image = ((System.Drawing.Image)(resources.GetObject("BtnNext.Image")));
            this.BtnNext.Name = "BtnNext";
            this.BtnNext.Text = "buttonItem6";
            this.BtnNext.Click += new System.EventHandler(this.BtnNext_Click);
            // 
            // BtnRefresh
            // 
            this.BtnRefresh.Image = ((System.Drawing.Image)(resources.GetObject("BtnRefresh.Image")));
            this.BtnRefresh.Name = "BtnRefresh";
            this.BtnRefresh.Text = "buttonItem7";
            this.BtnRefresh.Click += new System.EventHandler(this.BtnRefresh_Click);
            // 
            // BtnShowAll
            // 
            this.BtnShowAll.BeginGroup = true;
            this.BtnShowAll.Image = Torlafen.Status.Properties.Resources.Document16;
            this.BtnShowAll.Name = "BtnShowAll";
            this.BtnShowAll.Text = "buttonItem1";
            this.BtnShowAll.Click += new System.EventHandler(this.BtnShowAll_Click);
            // 
            // BtnFrames
            // 
            this.BtnFrames.AutoCheckOnClick = true;
            this.BtnFrames.BeginGroup = true;
            this.BtnFrames.Image = Torlafen.Status.Properties.Resources.Document16;
            this.BtnFrames.Name = "BtnFrames";
            this.BtnFrames.Text = "CG";
            this.BtnFrames.CheckedChanged += new System.EventHandler(this.BtnFrames_CheckedChanged);
            // 
            // BtnFramesDesc
            // 
            this.BtnFramesDesc.AutoCheckOnClick = true;
            this.BtnFramesDesc.Image = Torlafen.Status.Properties.Resources.Document16;
            this.BtnFramesDesc.Name = "BtnFramesDesc";
            this.BtnFramesDesc.Text = "OG";
            this.BtnFramesDesc.CheckedChanged += new System.EventHandler(this.BtnFramesDesc_CheckedChanged);
            // 
            // BtnAdd
            // 
            this.BtnAdd.BeginGroup = true;
            this.BtnAdd.Image = Torlafen.Status.Properties.Resources.Document16;
            this.BtnAdd.Name = "BtnAdd";
            this.BtnAdd.Text = "buttonItem1";
            this.BtnAdd.Click += new System.EventHandler(this.BtnAdd_Click);
            // 
            // BtnFind
            // 
            this.BtnFind.Image = Torlafen.Status.Properties.Resources.Document16;
            this.BtnFind.Name = "BtnFind";
            this.BtnFind.Text = "BtnFind";
            this.BtnFind.Click += new System.EventHandler(this.BtnFind_Click);
            // 
            // BtnSmalDigMapCfg
            // 
            this.BtnSmalDigMapCfg.Image = Torlafen.Status.Properties.Resources.Document16;
            this.BtnSmalDigMapCfg.Name = "BtnSmalDigMapCfg";
            this.BtnSmalDigMapCfg.Text = "Cfg2";
            this.BtnSmalDigMapCfg.Click += new System.EventHandler(this.BtnSmalDigMapCfg_Click);
            // 
            // BItemHelp
            // 
            this.BItemHelp.Image = Torlafen.Status.Properties.Resources.Document16;
            this.BItemHelp.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.BItemHelp.Name = "BItemHelp";
            this.BItemHelp.Text = "buttonItem3";
            this.BItemHelp.Click += new System.EventHandler(this.LogoButtons_ClickHelp);
            // 
            // DocPanel
            // 
            this.DocPanel.ActiveAutoHideContent = null;
            this.DocPanel.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.DocPanel.DefaultFloatWindowSize = new System.Drawing.Size(800, 600);
            this.DocPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DocPanel.DockBackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.DocPanel.DockLeftPortion = 270D;
            this.DocPanel.DockRightPortion = 270D;
            this.DocPanel.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingSdi;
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
            // FormStatusMap
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(709, 515);
            this.Controls.Add(this.DocPanel);
            this.Controls.Add(this.ToolBar);
            this.Name = "FormStatusMap";
            this.Text = "FormStatusMap";
            ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
