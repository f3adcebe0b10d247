/*
 * Shows a modal editor for one fuel aggregation, split into seven canvas pages that the side menu
 * switches between, and either hands the edited values back (preview) or saves them and tells the
 * server. The caller sets the data properties and PreviewOnly, then calls InitContent, which gives
 * every canvas the same mCurrentAgg reference before the form is shown. On Save, ReadData
 * validates the pages in menu order into a new AggregationParams, BaseFuelParamsWriter stores it,
 * and the Off flags decide RecalcOptions. The caller's CurrentAggregation object is changed in
 * place: its Off flag may be replaced, and on update it is read again from the canvases.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlTypes;
using System.Drawing;
using System.Windows.Forms;

using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

using Torlafen.Kernel;
using Torlafen.DataTypes;

using FentaTo.Communication;

using Shared.Communication3;


namespace Torlafen.Service
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    /// <summary>
    /// Dialog for editing the fuel settings of a vehicle's current aggregation. Set VehicleData,
    /// FuelParameters, CurrentAggregation and PreviewOnly, then call InitContent before showing it.
    /// </summary>
    internal class FEditFuel : Form, LangTools.ILocalizable, Plugins.IFormPlugin
    {
        #region IFormPlugin Members

        /// <summary>
        /// The plugin members below always throw NotSupportedException, so callers must not read
        /// them on this form.
        /// </summary>
        public Torlafen.Plugins.FormInfo Info
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public Icon FormIcon
        {
            get { throw new NotSupportedException(); }
        }
        public Dictionary<Torlafen.Plugins.EFormImage, Image> FormImages
        {
            get { throw new NotSupportedException(); }
        }
        #endregion

        /// <summary>
        /// The values must stay in the order the tabs are added in InitializeComponent, because
        /// they are cast straight to SelectedTabIndex.
        /// </summary>
        public enum EPageEditFuel { TabOptions, TabVehicle, TabMain, TabFilters, TabAdvanced, TabGrade, TabSummary };

        /// <summary>
        /// Recalculate means both the old and new settings are on. OnAndRecalculate means the old
        /// settings were off and the new ones are on. NotRecalculate means the new settings are
        /// off.
        /// </summary>
        public enum RecalculateOptions { Recalculate, OnAndRecalculate, NotRecalculate }

        /// <summary>
        /// Used for two things: FiltersCanv receives it in InitContent, and the writer takes its
        /// IdMeasureObject on save.
        /// </summary>
        BaseFuelParams mVehicleData;
        /// <summary>
        /// Only AggOptionsCanv receives this, and the writer takes its IdFuelParameter.
        /// </summary>
        FuelParams mParams;
        /// <summary>
        /// The caller's object, shared by reference with all seven canvases. Save may overwrite its
        /// Off value and, on update, fill it again from the canvases.
        /// </summary>
        AggregationParams mCurrentAgg;
        /// <summary>
        /// Replaced by a new object on every Save click and exposed through NewAggregation.
        /// </summary>
        AggregationParams mNewAgg;
        /// <summary>
        /// Only a completed, non-preview save changes this value.
        /// </summary>
        RecalculateOptions mRecalcOptions = RecalculateOptions.NotRecalculate;
        /// <summary>
        /// Read in InitContent to hide the continue checkbox and in Save to skip writing, so it
        /// must be set before InitContent.
        /// </summary>
        bool mPreviewOnly = false;

        /// <summary>
        /// Holds the TabItems created with it, so Dispose releases them together with the form.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Torlafen.CommonComp.SaveCancelLogo saveCancelLogo1;
        private DevComponents.DotNetBar.ItemPanel PanelMenu;
        private DevComponents.DotNetBar.ButtonItem BItemAggOptions;
        private DevComponents.DotNetBar.TabControl tabControl1;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel1;
        private DevComponents.DotNetBar.TabItem TabAggOptions;
        private DevComponents.DotNetBar.ButtonItem BItemVehicleParams;
        private DevComponents.DotNetBar.ButtonItem BItemMainParams;
        private DevComponents.DotNetBar.ButtonItem BItemFilters;
        private DevComponents.DotNetBar.ButtonItem BItemAdvParams;
        private DevComponents.DotNetBar.ButtonItem BItemGradeParams;
        private DevComponents.DotNetBar.ButtonItem BItemGradeSumm;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel3;
        private DevComponents.DotNetBar.TabItem TabMainParams;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel2;
        private DevComponents.DotNetBar.TabItem TabVehicleParams;
        private DevComponents.DotNetBar.TabItem tabItem1;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel7;
        private DevComponents.DotNetBar.TabItem TabGradeSumm;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel6;
        private DevComponents.DotNetBar.TabItem TabGradeParams;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel5;
        private DevComponents.DotNetBar.TabItem TabAdvParams;
        private DevComponents.DotNetBar.TabControlPanel tabControlPanel4;
        private DevComponents.DotNetBar.TabItem TabFilters;
        private Torlafen.Service.Canvas.FuelAggOptionsCanv AggOptionsCanv;
        private Torlafen.Service.Canvas.FuelGradeSummaryCanv GradeSummaryCanv;
        private Torlafen.Service.Canvas.FuelGradeParamsCanv GradeParamsCanv;
        private Torlafen.Service.Canvas.FuelAdvParamsCanv AdvParamsCanv;
        private Torlafen.Service.Canvas.FuelFiltersCanv FiltersCanv;
        private Torlafen.Service.Canvas.FuelMainParamsCanv MainParamsCanv;
        private Torlafen.Service.Canvas.FuelVehicleCanv VehicleCanv;

        /// <summary>
        /// Localize must run after InitializeComponent because it writes to the menu buttons
        /// created there.
        /// </summary>
        public FEditFuel()
        {
            InitializeComponent();
            Localize();
        }

        /// <summary>
        /// Every canvas gets AddMode false, so it edits the existing aggregation. The menu Tags set
        /// here are needed by OnMenuClick.
        /// </summary>
        public void InitContent()
        {
            // Each Tag is cast back to an EPageEditFuel tab index, so a button tagged with the
            // wrong value would open the wrong page.
            BItemAggOptions.Tag = EPageEditFuel.TabOptions;
            BItemVehicleParams.Tag = EPageEditFuel.TabVehicle;
            BItemMainParams.Tag = EPageEditFuel.TabMain;
            BItemFilters.Tag = EPageEditFuel.TabFilters;
            BItemAdvParams.Tag = EPageEditFuel.TabAdvanced;
            BItemGradeParams.Tag = EPageEditFuel.TabGrade;
            BItemGradeSumm.Tag = EPageEditFuel.TabSummary;

            // Only this canvas gets FuelParameters; the others work from CurrentAggregation alone.
            AggOptionsCanv.FuelParameters = mParams;
            AggOptionsCanv.CurrentAggregation = mCurrentAgg;
            AggOptionsCanv.AddMode = false;
            AggOptionsCanv.Init();

            VehicleCanv.CurrentAggregation = mCurrentAgg;
            VehicleCanv.AddMode = false;
            VehicleCanv.Init();

            MainParamsCanv.CurrentAggregation = mCurrentAgg;
            MainParamsCanv.AddMode = false;
            MainParamsCanv.Init();

            // Only the filters canvas also needs the vehicle data.
            FiltersCanv.VehicleData = mVehicleData;
            FiltersCanv.CurrentAggregation = mCurrentAgg;
            FiltersCanv.AddMode = false;
            FiltersCanv.Init();

            AdvParamsCanv.CurrentAggregation = mCurrentAgg;
            AdvParamsCanv.AddMode = false;
            AdvParamsCanv.Init();

            GradeParamsCanv.CurrentAggregation = mCurrentAgg;
            GradeParamsCanv.AddMode = false;
            GradeParamsCanv.Init();

            GradeSummaryCanv.CurrentAggregation = mCurrentAgg;
            GradeSummaryCanv.AddMode = false;
            GradeSummaryCanv.Init();

            // In preview the continue option is hidden and unchecked, so ContinueCurrent is always
            // false.
            if (mPreviewOnly)
            {
                AggOptionsCanv.ChBoxContinueAggreg.Visible = false;
                AggOptionsCanv.ChBoxContinueAggreg.Checked = false;
            }
        }

        /// <summary>
        /// The int cast assumes the enum order matches the tab order, for example TabFilters (3)
        /// selects the fourth tab, TabFilters. A value outside the enum matches no case, so no menu
        /// button is checked.
        /// </summary>
        public void SetActivePage(EPageEditFuel pageId)
        {
            tabControl1.SelectedTabIndex = (int)pageId;
            // Selecting the tab alone does not update the side menu, so the matching button is
            // checked here as well.
            switch (pageId)
            {
                case EPageEditFuel.TabOptions: BItemAggOptions.Checked = true; break;
                case EPageEditFuel.TabVehicle: BItemVehicleParams.Checked = true; break;
                case EPageEditFuel.TabMain: BItemMainParams.Checked = true; break;
                case EPageEditFuel.TabFilters: BItemFilters.Checked = true; break;
                case EPageEditFuel.TabAdvanced: BItemAdvParams.Checked = true; break;
                case EPageEditFuel.TabGrade: BItemGradeParams.Checked = true; break;
                case EPageEditFuel.TabSummary: BItemGradeSumm.Checked = true; break;
            }
        }

        /// <summary>
        /// With no localizer, the designer's English placeholder texts stay. Tab item texts are not
        /// translated, because the tab strip is hidden and only the menu labels are visible.
        /// </summary>
        public void Localize()
        {
            if (LangTools.LC.Localizer != null)
            {
                Text = LangTools.LC.Localizer["Service.FEditFuelTitle"];
                BItemAggOptions.Text = LangTools.LC.Localizer["Service.EFTabAggOptions"];
                BItemVehicleParams.Text = LangTools.LC.Localizer["Service.EFTabVehicleParams"];
                BItemMainParams.Text = LangTools.LC.Localizer["Service.EFTabMainParams"];
                BItemFilters.Text = LangTools.LC.Localizer["Service.EFTabFilters"];
                BItemAdvParams.Text = LangTools.LC.Localizer["Service.EFTabAdvParams"];
                BItemGradeParams.Text = LangTools.LC.Localizer["Service.EFTabGradeParams"];
                BItemGradeSumm.Text = LangTools.LC.Localizer["Service.EFTabGradeSumm"];
            }
        }

        /// <summary>
        /// The menu is the only way to change pages, because the tab strip is hidden. The clicked
        /// button's Tag gives the index, and the button is not checked here.
        /// </summary>
        private void OnMenuClick(object sender, EventArgs e)
        {
            ButtonItem btn = sender as ButtonItem;
            // If InitContent has not run, Tag is null and this unboxing throws.
            tabControl1.SelectedTabIndex = (int)(EPageEditFuel)btn.Tag;        
        }

        /// <summary>
        /// The key passed to the help system is the form's own name.
        /// </summary>
        private void OnBtnHelpClick(object sender, EventArgs e)
        {
            AGS.ShowHelp(this, "FEditFuel");
        }

        /// <summary>
        /// The steps run in order: validate, return early for preview, fill the writer, resolve the
        /// Off flag, save, pick the recalc option, then post the change. An early return leaves the
        /// dialog open and does not set DialogResult.
        /// </summary>
        private void OnBtnSaveClick(object sender, EventArgs e)
        {
            // A fresh object is built on each click, so values from an earlier failed attempt
            // never carry over.
            mNewAgg = new AggregationParams();

            if (!ReadData(mNewAgg, false))
            {
                return;
            }

            // Preview returns OK with NewAggregation filled, but nothing is written or posted, and
            // RecalcOptions stays NotRecalculate.
            if (mPreviewOnly)
            {
                this.DialogResult = DialogResult.OK;
                Close();
                return;
            }

            // The writer gets the vehicle, parameter set and current aggregation ids together with
            // the new values, so those three inputs must be set before Save is clicked.
            BaseFuelParamsWriter writer = new BaseFuelParamsWriter();
            writer.IdMeasureObject = mVehicleData.IdMeasureObject;
            writer.IdFuelParameter = mParams.IdFuelParameter;
            writer.IdCurrentAggregation = mCurrentAgg.IdFuelAggregation;
            writer.Aggregation = mNewAgg;

            // The checkbox decides whether the current aggregation is continued into a new record
            // or updated in place. The same checkbox later chooses the Add or Change message.
            if (AggOptionsCanv.ChBoxContinueAggreg.Checked)
            {
                writer.ChangeType = AggChangeType.Continue;
            }
            else
            {
                writer.ChangeType = AggChangeType.Update;
            }

            // When the current aggregation has a stop time, its Off flag is replaced by the stored
            // flag before saving. A null result aborts the save and leaves the dialog open.
            if (mCurrentAgg.StopTime.HasValue)
            {
                // This requires IdFuelAggregation to have a value, so it applies only to an
                // aggregation that already exists.
                bool? onFlag = BaseFuelStatus.GetFuelAggregationFlag(mCurrentAgg.IdFuelAggregation.Value);

                if (!onFlag.HasValue)
                {
                    return;
                }

                // This assignment happens before writer.Save, so the caller's object keeps the
                // stored flag even if the save below fails.
                mCurrentAgg.Off = onFlag.Value;
            }

            // If the write fails, the dialog stays open, DialogResult is unchanged and nothing is
            // posted.
            if (!writer.Save())
            {
                return;
            }
            
            // Both Off values must be set here: ReadData has to fill mNewAgg.Off, and
            // mCurrentAgg.Off must come from the caller or from the branch above.
            if (mNewAgg.Off.Value)
            {
                // Example: with new Off = true, the result is NotRecalculate whatever the current
                // flag is. With new Off = false and current Off = true, it is OnAndRecalculate.
                // With both false, it is Recalculate.
                mRecalcOptions = RecalculateOptions.NotRecalculate;
            }
            else if (mCurrentAgg.Off.Value)
            {
                mRecalcOptions = RecalculateOptions.OnAndRecalculate;
            }
            else
            {
                mRecalcOptions = RecalculateOptions.Recalculate;
            }

            // On update, the canvases are read again in silent mode into mCurrentAgg, so the
            // caller's object matches what was saved. The server is then told that this id
            // changed.
            if (!AggOptionsCanv.ChBoxContinueAggreg.Checked)
            {
                // The result is not checked. This reads the same canvases into the caller's object
                // so it mirrors the saved update.
                ReadData(mCurrentAgg, true);
                AGS.CliConn.PostMsg(new MSG_CardFileMsgPacket(CardFiles.AggFuelParms,
                    ModTypes.Change, mCurrentAgg.IdFuelAggregation.Value, AGS.ApplicationToken), typeof(MSG_CardFileMsgReply));
            }
            else
            {
                // Continuing creates a new aggregation, so mNewAgg.IdFuelAggregation must have a
                // value after Save.
                AGS.CliConn.PostMsg(new MSG_CardFileMsgPacket(CardFiles.AggFuelParms,
                    ModTypes.Add, mNewAgg.IdFuelAggregation.Value, AGS.ApplicationToken), typeof(MSG_CardFileMsgReply));
            }

            // OK is set only after a successful write and notification, or on the preview path.
            this.DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Pages are read in menu order and reading stops at the first one that fails. That page is
        /// then shown, and agg may be left partly filled. With silent set, the canvases are asked
        /// not to report problems.
        /// </summary>
        private bool ReadData(AggregationParams agg, bool silent)
        {
            // The order here matches EPageEditFuel and the menu, so the first failing page shown
            // is the earliest invalid one.
            if (!AggOptionsCanv.ReadData(agg, silent))
            {
                SetActivePage(EPageEditFuel.TabOptions);
                return false;
            }

            if (!VehicleCanv.ReadData(agg, silent))
            {
                SetActivePage(EPageEditFuel.TabVehicle);
                return false;
            }

            if (!MainParamsCanv.ReadData(agg, silent))
            {
                SetActivePage(EPageEditFuel.TabMain);
                return false;
            }
            
            if (!FiltersCanv.ReadData(agg, silent))
            {
                SetActivePage(EPageEditFuel.TabFilters);
                return false;
            }

            if (!AdvParamsCanv.ReadData(agg, silent))
            {
                SetActivePage(EPageEditFuel.TabAdvanced);
                return false;
            }
            
            if (!GradeParamsCanv.ReadData(agg, silent))
            {
                SetActivePage(EPageEditFuel.TabGrade);
                return false;
            }

            if (!GradeSummaryCanv.ReadData(agg, silent))
            {
                SetActivePage(EPageEditFuel.TabSummary);
                return false;
            }

            // True only when all seven canvases accepted their input.
            return true;
        }

        #region Public properties

        /// <summary>
        /// Must be set before InitContent and Save, because both read it without a null check.
        /// </summary>
        public BaseFuelParams VehicleData
        {
            get { return mVehicleData; }
            set { mVehicleData = value; }
        }

        /// <summary>
        /// Must be set before InitContent. Save reads its IdFuelParameter directly.
        /// </summary>
        public FuelParams FuelParameters
        {
            get { return mParams; }
            set { mParams = value; }
        }

        /// <summary>
        /// Pass the aggregation being edited. The same object is shared with the canvases and
        /// changed in place by Save.
        /// </summary>
        public AggregationParams CurrentAggregation
        {
            get { return mCurrentAgg; }
            set { mCurrentAgg = value; }
        }

        /// <summary>
        /// This is null until Save is clicked. After a failed validation it holds a partly read
        /// object.
        /// </summary>
        public AggregationParams NewAggregation
        {
            get { return mNewAgg; }
        }

        /// <summary>
        /// Reads the checkbox live, so the value can change while the dialog is open. In preview it
        /// stays false.
        /// </summary>
        public bool ContinueCurrent
        {
            get { return AggOptionsCanv.ChBoxContinueAggreg.Checked; }
        }

        /// <summary>
        /// This stays NotRecalculate unless a non-preview save has completed.
        /// </summary>
        public RecalculateOptions RecalcOptions
        {
            get { return mRecalcOptions; }
        }

        /// <summary>
        /// Set this before InitContent. Setting it later still skips the write, but leaves the
        /// continue checkbox visible.
        /// </summary>
        public bool PreviewOnly
        {
            get { return mPreviewOnly; }
            set { mPreviewOnly = value; }
        }

        #endregion

        /// <summary>
        /// Disposes the designer container only when disposing is true, then lets the base form
        /// release the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Tabs are added in EPageEditFuel order, which SetActivePage and OnMenuClick depend on.
        /// The tab panels are added to Controls in a different order, which does not affect the
        /// indices. TabsVisible is false, so the side menu is the only navigation. The canvases
        /// start with AddMode true, and InitContent switches every one of them to false. The Fill
        /// tab control is added before the Left menu and the Bottom button bar, so those two dock
        /// first and the tabs take the remaining space.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.saveCancelLogo1 = new Torlafen.CommonComp.SaveCancelLogo();
            this.PanelMenu = new DevComponents.DotNetBar.ItemPanel();
            this.BItemAggOptions = new DevComponents.DotNetBar.ButtonItem();
            this.BItemVehicleParams = new DevComponents.DotNetBar.ButtonItem();
            this.BItemMainParams = new DevComponents.DotNetBar.ButtonItem();
            this.BItemFilters = new DevComponents.DotNetBar.ButtonItem();
            this.BItemAdvParams = new DevComponents.DotNetBar.ButtonItem();
            this.BItemGradeParams = new DevComponents.DotNetBar.ButtonItem();
            this.BItemGradeSumm = new DevComponents.DotNetBar.ButtonItem();
            this.tabControl1 = new DevComponents.DotNetBar.TabControl();
            this.tabControlPanel1 = new DevComponents.DotNetBar.TabControlPanel();
            this.AggOptionsCanv = new Torlafen.Service.Canvas.FuelAggOptionsCanv();
            this.TabAggOptions = new DevComponents.DotNetBar.TabItem(this.components);
            this.tabControlPanel7 = new DevComponents.DotNetBar.TabControlPanel();
            this.GradeSummaryCanv = new Torlafen.Service.Canvas.FuelGradeSummaryCanv();
            this.TabGradeSumm = new DevComponents.DotNetBar.TabItem(this.components);
            this.tabControlPanel6 = new DevComponents.DotNetBar.TabControlPanel();
            this.GradeParamsCanv = new Torlafen.Service.Canvas.FuelGradeParamsCanv();
            this.TabGradeParams = new DevComponents.DotNetBar.TabItem(this.components);
            this.tabControlPanel5 = new DevComponents.DotNetBar.TabControlPanel();
            this.AdvParamsCanv = new Torlafen.Service.Canvas.FuelAdvParamsCanv();
            this.TabAdvParams = new DevComponents.DotNetBar.TabItem(this.components);
            this.tabControlPanel4 = new DevComponents.DotNetBar.TabControlPanel();
            this.FiltersCanv = new Torlafen.Service.Canvas.FuelFiltersCanv();
            this.TabFilters = new DevComponents.DotNetBar.TabItem(this.components);
            this.tabControlPanel3 = new DevComponents.DotNetBar.TabControlPanel();
            this.MainParamsCanv = new Torlafen.Service.Canvas.FuelMainParamsCanv();
            this.TabMainParams = new DevComponents.DotNetBar.TabItem(this.components);
            this.tabControlPanel2 = new DevComponents.DotNetBar.TabControlPanel();
            this.VehicleCanv = new Torlafen.Service.Canvas.FuelVehicleCanv();
            this.TabVehicleParams = new DevComponents.DotNetBar.TabItem(this.components);
            this.tabItem1 = new DevComponents.DotNetBar.TabItem(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl1)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabControlPanel1.SuspendLayout();
            this.tabControlPanel7.SuspendLayout();
            this.tabControlPanel6.SuspendLayout();
            this.tabControlPanel5.SuspendLayout();
            this.tabControlPanel4.SuspendLayout();
            this.tabControlPanel3.SuspendLayout();
            this.tabControlPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // saveCancelLogo1
            // 
            this.saveCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.saveCancelLogo1.Location = new System.Drawing.Point(0, 381);
            this.saveCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
            this.saveCancelLogo1.Name = "saveCancelLogo1";
            this.saveCancelLogo1.Size = new System.Drawing.Size(780, 48);
            this.saveCancelLogo1.TabIndex = 1;
            this.saveCancelLogo1.ClickSave += new Torlafen.CommonComp.SaveCancelLogo.EventHandler(this.OnBtnSaveClick);
            this.saveCancelLogo1.ClickHelp += new Torlafen.CommonComp.SaveCancelLogo.EventHandler(this.OnBtnHelpClick);
            // 
            // PanelMenu
            // 
            this.PanelMenu.AutoScroll = true;
            this.PanelMenu.BackgroundStyle.Class = "ItemPanel";
            this.PanelMenu.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.PanelMenu.ContainerControlProcessDialogKey = true;
            this.PanelMenu.Dock = System.Windows.Forms.DockStyle.Left;
            this.PanelMenu.FadeEffect = false;
            this.PanelMenu.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.BItemAggOptions,
            this.BItemVehicleParams,
            this.BItemMainParams,
            this.BItemFilters,
            this.BItemAdvParams,
            this.BItemGradeParams,
            this.BItemGradeSumm});
            this.PanelMenu.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.PanelMenu.Location = new System.Drawing.Point(0, 0);
            this.PanelMenu.Name = "PanelMenu";
            this.PanelMenu.Size = new System.Drawing.Size(182, 381);
            this.PanelMenu.Style = (DevComponents.DotNetBar.eDotNetBarStyle)2;
            this.PanelMenu.TabIndex = 2;
            this.PanelMenu.Text = "itemPanel1";
            // 
            // BItemAggOptions
            // 
            this.BItemAggOptions.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.TextOnlyAlways;
            this.BItemAggOptions.ColorTable = (DevComponents.DotNetBar.eButtonColor)0;
            this.BItemAggOptions.Name = "BItemAggOptions";
            this.BItemAggOptions.OptionGroup = "Menu";
            this.BItemAggOptions.Text = "AggOptions";
            this.BItemAggOptions.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // BItemVehicleParams
            // 
            this.BItemVehicleParams.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.TextOnlyAlways;
            this.BItemVehicleParams.ColorTable = (DevComponents.DotNetBar.eButtonColor)0;
            this.BItemVehicleParams.Name = "BItemVehicleParams";
            this.BItemVehicleParams.OptionGroup = "Menu";
            this.BItemVehicleParams.Text = "VehicleParams";
            this.BItemVehicleParams.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // BItemMainParams
            // 
            this.BItemMainParams.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.TextOnlyAlways;
            this.BItemMainParams.ColorTable = (DevComponents.DotNetBar.eButtonColor)0;
            this.BItemMainParams.Name = "BItemMainParams";
            this.BItemMainParams.OptionGroup = "Menu";
            this.BItemMainParams.Text = "MainParams";
            this.BItemMainParams.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // BItemFilters
            // 
            this.BItemFilters.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.TextOnlyAlways;
            this.BItemFilters.ColorTable = (DevComponents.DotNetBar.eButtonColor)0;
            this.BItemFilters.Name = "BItemFilters";
            this.BItemFilters.OptionGroup = "Menu";
            this.BItemFilters.Text = "Filters";
            this.BItemFilters.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // BItemAdvParams
            // 
            this.BItemAdvParams.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.TextOnlyAlways;
            this.BItemAdvParams.ColorTable = (DevComponents.DotNetBar.eButtonColor)0;
            this.BItemAdvParams.Name = "BItemAdvParams";
            this.BItemAdvParams.OptionGroup = "Menu";
            this.BItemAdvParams.Text = "AdvParams";
            this.BItemAdvParams.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // BItemGradeParams
            // 
            this.BItemGradeParams.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.TextOnlyAlways;
            this.BItemGradeParams.ColorTable = (DevComponents.DotNetBar.eButtonColor)0;
            this.BItemGradeParams.Name = "BItemGradeParams";
            this.BItemGradeParams.OptionGroup = "Menu";
            this.BItemGradeParams.Text = "GradeParams";
            this.BItemGradeParams.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // BItemGradeSumm
            // 
            this.BItemGradeSumm.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.TextOnlyAlways;
            this.BItemGradeSumm.ColorTable = (DevComponents.DotNetBar.eButtonColor)0;
            this.BItemGradeSumm.Name = "BItemGradeSumm";
            this.BItemGradeSumm.OptionGroup = "Menu";
            this.BItemGradeSumm.Text = "GradeSumm";
            this.BItemGradeSumm.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // tabControl1
            // 
            this.tabControl1.CanReorderTabs = true;
            this.tabControl1.ColorScheme.TabBackground = System.Drawing.SystemColors.Control;
            this.tabControl1.Controls.Add(this.tabControlPanel1);
            this.tabControl1.Controls.Add(this.tabControlPanel7);
            this.tabControl1.Controls.Add(this.tabControlPanel6);
            this.tabControl1.Controls.Add(this.tabControlPanel5);
            this.tabControl1.Controls.Add(this.tabControlPanel4);
            this.tabControl1.Controls.Add(this.tabControlPanel3);
            this.tabControl1.Controls.Add(this.tabControlPanel2);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(182, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedTabFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.tabControl1.SelectedTabIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(598, 381);
            this.tabControl1.TabIndex = 3;
            this.tabControl1.TabLayoutType = DevComponents.DotNetBar.eTabLayoutType.FixedWithNavigationBox;
            this.tabControl1.Tabs.Add(this.TabAggOptions);
            this.tabControl1.Tabs.Add(this.TabVehicleParams);
            this.tabControl1.Tabs.Add(this.TabMainParams);
            this.tabControl1.Tabs.Add(this.TabFilters);
            this.tabControl1.Tabs.Add(this.TabAdvParams);
            this.tabControl1.Tabs.Add(this.TabGradeParams);
            this.tabControl1.Tabs.Add(this.TabGradeSumm);
            this.tabControl1.TabsVisible = false;
            this.tabControl1.Text = "tabControl1";
            // 
            // tabControlPanel1
            // 
            this.tabControlPanel1.Controls.Add(this.AggOptionsCanv);
            this.tabControlPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPanel1.Location = new System.Drawing.Point(0, 26);
            this.tabControlPanel1.Name = "tabControlPanel1";
            this.tabControlPanel1.Padding = new System.Windows.Forms.Padding(1);
            this.tabControlPanel1.Size = new System.Drawing.Size(598, 355);
            this.tabControlPanel1.Style.BackColor1.Color = System.Drawing.SystemColors.Control;
            this.tabControlPanel1.Style.BackColor2.Color = System.Drawing.SystemColors.Control;
            this.tabControlPanel1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel1.Style.BorderColor.Color = System.Drawing.Color.FromArgb(59, 97, 156);
            this.tabControlPanel1.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right) 
            | DevComponents.DotNetBar.eBorderSide.Bottom)));
            this.tabControlPanel1.Style.GradientAngle = -90;
            this.tabControlPanel1.TabIndex = 1;
            this.tabControlPanel1.TabItem = this.TabAggOptions;
            // 
            // AggOptionsCanv
            // 
            this.AggOptionsCanv.AddMode = true;
            this.AggOptionsCanv.CurrentAggregation = null;
            this.AggOptionsCanv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AggOptionsCanv.FuelParameters = null;
            this.AggOptionsCanv.Location = new System.Drawing.Point(1, 1);
            this.AggOptionsCanv.Name = "AggOptionsCanv";
            this.AggOptionsCanv.Size = new System.Drawing.Size(596, 353);
            this.AggOptionsCanv.TabIndex = 0;
            // 
            // TabAggOptions
            // 
            this.TabAggOptions.AttachedControl = this.tabControlPanel1;
            this.TabAggOptions.BackColor = System.Drawing.SystemColors.Control;
            this.TabAggOptions.BackColor2 = System.Drawing.SystemColors.Control;
            this.TabAggOptions.Name = "TabAggOptions";
            this.TabAggOptions.Text = "AggOptions";
            // 
            // tabControlPanel7
            // 
            this.tabControlPanel7.Controls.Add(this.GradeSummaryCanv);
            this.tabControlPanel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPanel7.Location = new System.Drawing.Point(0, 26);
            this.tabControlPanel7.Name = "tabControlPanel7";
            this.tabControlPanel7.Padding = new System.Windows.Forms.Padding(1);
            this.tabControlPanel7.Size = new System.Drawing.Size(598, 355);
            this.tabControlPanel7.Style.BackColor1.Color = System.Drawing.SystemColors.Control;
            this.tabControlPanel7.Style.BackColor2.Color = System.Drawing.SystemColors.Control;
            this.tabControlPanel7.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel7.Style.BorderColor.Color = System.Drawing.Color.FromArgb(59, 97, 156);
            this.tabControlPanel7.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right) 
            | DevComponents.DotNetBar.eBorderSide.Bottom)));
            this.tabControlPanel7.Style.GradientAngle = -90;
            this.tabControlPanel7.TabIndex = 7;
            this.tabControlPanel7.TabItem = this.TabGradeSumm;
            // 
            // GradeSummaryCanv
            // 
            this.GradeSummaryCanv.AddMode = true;
            this.GradeSummaryCanv.CurrentAggregation = null;
            this.GradeSummaryCanv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GradeSummaryCanv.Location = new System.Drawing.Point(1, 1);
            this.GradeSummaryCanv.Name = "GradeSummaryCanv";
            this.GradeSummaryCanv.Size = new System.Drawing.Size(596, 353);
            this.GradeSummaryCanv.TabIndex = 0;
            // 
            // TabGradeSumm
            // 
            this.TabGradeSumm.AttachedControl = this.tabControlPanel7;
            this.TabGradeSumm.BackColor = System.Drawing.SystemColors.Control;
            this.TabGradeSumm.BackColor2 = System.Drawing.SystemColors.Control;
            this.TabGradeSumm.Name = "TabGradeSumm";
            this.TabGradeSumm.Text = "GradeSumm";
            // 
            // tabControlPanel6
            // 
            this.tabControlPanel6.Controls.Add(this.GradeParamsCanv);
            this.tabControlPanel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPanel6.Location = new System.Drawing.Point(0, 26);
            this.tabControlPanel6.Name = "tabControlPanel6";
            this.tabControlPanel6.Padding = new System.Windows.Forms.Padding(1);
            this.tabControlPanel6.Size = new System.Drawing.Size(598, 355);
            this.tabControlPanel6.Style.BackColor1.Color = System.Drawing.SystemColors.Control;
            this.tabControlPanel6.Style.BackColor2.Color = System.Drawing.SystemColors.Control;
            this.tabControlPanel6.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel6.Style.BorderColor.Color = System.Drawing.Color.FromArgb(59, 97, 156);
            this.tabControlPanel6.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right) 
            | DevComponents.DotNetBar.eBorderSide.Bottom)));
            this.tabControlPanel6.Style.GradientAngle = -90;
            this.tabControlPanel6.TabIndex = 6;
            this.tabControlPanel6.TabItem = this.TabGradeParams;
            // 
            // GradeParamsCanv
            // 
            this.GradeParamsCanv.AddMode = true;
            this.GradeParamsCanv.CurrentAggregation = null;
            this.GradeParamsCanv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GradeParamsCanv.Location = new System.Drawing.Point(1, 1);
            this.GradeParamsCanv.Name = "GradeParamsCanv";
            this.GradeParamsCanv.Size = new System.Drawing.Size(596, 353);
            this.GradeParamsCanv.TabIndex = 0;
            // 
            // TabGradeParams
            // 
            this.TabGradeParams.AttachedControl = this.tabControlPanel6;
            this.TabGradeParams.BackColor = System.Drawing.SystemColors.Control;
            this.TabGradeParams.BackColor2 = System.Drawing.SystemColors.Control;
            this.TabGradeParams.Name = "TabGradeParams";
            this.TabGradeParams.Text = "GradeParams";
            // 
            // tabControlPanel5
            // 
            this.tabControlPanel5.Controls.Add(this.AdvParamsCanv);
            this.tabControlPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPanel5.Location = new System.Drawing.Point(0, 26);
            this.tabControlPanel5.Name = "tabControlPanel5";
            this.tabControlPanel5.Padding = new System.Windows.Forms.Padding(1);
            this.tabControlPanel5.Size = new System.Drawing.Size(598, 355);
            this.tabControlPanel5.Style.BackColor1.Color = System.Drawing.SystemColors.Control;
            this.tabControlPanel5.Style.BackColor2.Color = System.Drawing.SystemColors.Control;
            this.tabControlPanel5.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel5.Style.BorderColor.Color = System.Drawing.Color.FromArgb(59, 97, 156);
            this.tabControlPanel5.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right) 
            | DevComponents.DotNetBar.eBorderSide.Bottom)));
            this.tabControlPanel5.Style.GradientAngle = -90;
            this.tabControlPanel5.TabIndex = 5;
            this.tabControlPanel5.TabItem = this.TabAdvParams;
            // 
            // AdvParamsCanv
            // 
            this.AdvParamsCanv.AddMode = true;
            this.AdvParamsCanv.CurrentAggregation = null;
            this.AdvParamsCanv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AdvParamsCanv.Location = new System.Drawing.Point(1, 1);
            this.AdvParamsCanv.Name = "AdvParamsCanv";
            this.AdvParamsCanv.Size = new System.Drawing.Size(596, 353);
            this.AdvParamsCanv.TabIndex = 0;
            // 
            // TabAdvParams
            // 
            this.TabAdvParams.AttachedControl = this.tabControlPanel5;
            this.TabAdvParams.BackColor = System.Drawing.SystemColors.Control;
            this.TabAdvParams.BackColor2 = System.Drawing.SystemColors.Control;
            this.TabAdvParams.Name = "TabAdvParams";
            this.TabAdvParams.Text = "AdvParams";
            // 
            // tabControlPanel4
            // 
            this.tabControlPanel4.Controls.Add(this.FiltersCanv);
            this.tabControlPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPanel4.Location = new System.Drawing.Point(0, 26);
            this.tabControlPanel4.Name = "tabControlPanel4";
            this.tabControlPanel4.Padding = new System.Windows.Forms.Padding(1);
            this.tabControlPanel4.Size = new System.Drawing.Size(598, 355);
            this.tabControlPanel4.Style.BackColor1.Color = System.Drawing.SystemColors.Control;
            this.tabControlPanel4.Style.BackColor2.Color = System.Drawing.SystemColors.Control;
            this.tabControlPanel4.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel4.Style.BorderColor.Color = System.Drawing.Color.FromArgb(59, 97, 156);
            this.tabControlPanel4.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right) 
            | DevComponents.DotNetBar.eBorderSide.Bottom)));
            this.tabControlPanel4.Style.GradientAngle = -90;
            this.tabControlPanel4.TabIndex = 4;
            this.tabControlPanel4.TabItem = this.TabFilters;
            // 
            // FiltersCanv
            // 
            this.FiltersCanv.AddMode = true;
            this.FiltersCanv.CurrentAggregation = null;
            this.FiltersCanv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FiltersCanv.Location = new System.Drawing.Point(1, 1);
            this.FiltersCanv.Name = "FiltersCanv";
            this.FiltersCanv.Size = new System.Drawing.Size(596, 353);
            this.FiltersCanv.TabIndex = 0;
            this.FiltersCanv.VehicleData = null;
            // 
            // TabFilters
            // 
            this.TabFilters.AttachedControl = this.tabControlPanel4;
            this.TabFilters.BackColor = System.Drawing.SystemColors.Control;
            this.TabFilters.BackColor2 = System.Drawing.SystemColors.Control;
            this.TabFilters.Name = "TabFilters";
            this.TabFilters.Text = "Filters";
            // 
            // tabControlPanel3
            // 
            this.tabControlPanel3.Controls.Add(this.MainParamsCanv);
            this.tabControlPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPanel3.Location = new System.Drawing.Point(0, 26);
            this.tabControlPanel3.Name = "tabControlPanel3";
            this.tabControlPanel3.Padding = new System.Windows.Forms.Padding(1);
            this.tabControlPanel3.Size = new System.Drawing.Size(598, 355);
            this.tabControlPanel3.Style.BackColor1.Color = System.Drawing.SystemColors.Control;
            this.tabControlPanel3.Style.BackColor2.Color = System.Drawing.SystemColors.Control;
            this.tabControlPanel3.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel3.Style.BorderColor.Color = System.Drawing.Color.FromArgb(59, 97, 156);
            this.tabControlPanel3.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right) 
            | DevComponents.DotNetBar.eBorderSide.Bottom)));
            this.tabControlPanel3.Style.GradientAngle = -90;
            this.tabControlPanel3.TabIndex = 3;
            this.tabControlPanel3.TabItem = this.TabMainParams;
            // 
            // MainParamsCanv
            // 
            this.MainParamsCanv.AddMode = true;
            this.MainParamsCanv.CurrentAggregation = null;
            this.MainParamsCanv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainParamsCanv.Location = new System.Drawing.Point(1, 1);
            this.MainParamsCanv.Name = "MainParamsCanv";
            this.MainParamsCanv.Size = new System.Drawing.Size(596, 353);
            this.MainParamsCanv.TabIndex = 0;
            // 
            // TabMainParams
            // 
            this.TabMainParams.AttachedControl = this.tabControlPanel3;
            this.TabMainParams.BackColor = System.Drawing.SystemColors.Control;
            this.TabMainParams.BackColor2 = System.Drawing.SystemColors.Control;
            this.TabMainParams.Name = "TabMainParams";
            this.TabMainParams.Text = "MainParams";
            // 
            // tabControlPanel2
            // 
            this.tabControlPanel2.Controls.Add(this.VehicleCanv);
            this.tabControlPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPanel2.Location = new System.Drawing.Point(0, 26);
            this.tabControlPanel2.Name = "tabControlPanel2";
            this.tabControlPanel2.Padding = new System.Windows.Forms.Padding(1);
            this.tabControlPanel2.Size = new System.Drawing.Size(598, 355);
            this.tabControlPanel2.Style.BackColor1.Color = System.Drawing.SystemColors.Control;
            this.tabControlPanel2.Style.BackColor2.Color = System.Drawing.SystemColors.Control;
            this.tabControlPanel2.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel2.Style.BorderColor.Color = System.Drawing.Color.FromArgb(59, 97, 156);
            this.tabControlPanel2.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right) 
            | DevComponents.DotNetBar.eBorderSide.Bottom)));
            this.tabControlPanel2.Style.GradientAngle = -90;
            this.tabControlPanel2.TabIndex = 2;
            this.tabControlPanel2.TabItem = this.TabVehicleParams;
            // 
            // VehicleCanv
            // 
            this.VehicleCanv.AddMode = true;
            this.VehicleCanv.CurrentAggregation = null;
            this.VehicleCanv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.VehicleCanv.Location = new System.Drawing.Point(1, 1);
            this.VehicleCanv.Name = "VehicleCanv";
            this.VehicleCanv.Size = new System.Drawing.Size(596, 353);
            this.VehicleCanv.TabIndex = 0;
            // 
            // TabVehicleParams
            // 
            this.TabVehicleParams.AttachedControl = this.tabControlPanel2;
            this.TabVehicleParams.BackColor = System.Drawing.SystemColors.Control;
            this.TabVehicleParams.BackColor2 = System.Drawing.SystemColors.Control;
            this.TabVehicleParams.Name = "TabVehicleParams";
            this.TabVehicleParams.Text = "VehicleParams";
            // 
            // tabItem1
            // 
            this.tabItem1.AttachedControl = this.tabControlPanel1;
            this.tabItem1.BackColor = System.Drawing.SystemColors.Control;
            this.tabItem1.BackColor2 = System.Drawing.SystemColors.Control;
            this.tabItem1.Name = "tabItem1";
            this.tabItem1.Text = "AggOptions";
            // 
            // FEditFuel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(780, 429);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.PanelMenu);
            this.Controls.Add(this.saveCancelLogo1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FEditFuel";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FEditFuel";
            ((System.ComponentModel.ISupportInitialize)(this.tabControl1)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabControlPanel1.ResumeLayout(false);
            this.tabControlPanel7.ResumeLayout(false);
            this.tabControlPanel6.ResumeLayout(false);
            this.tabControlPanel5.ResumeLayout(false);
            this.tabControlPanel4.ResumeLayout(false);
            this.tabControlPanel3.ResumeLayout(false);
            this.tabControlPanel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
