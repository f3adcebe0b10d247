/*
 * A modal dialog for editing an aggregate's working mode, split across an options tab and a
 * parameters tab. The user switches tabs from a left-hand button menu because the tab strip itself
 * is hidden. The caller sets VehicleData, EventParameters and CurrentAggregation, then calls
 * InitContent, which hands those objects to both canvases and tags the menu buttons with their
 * pages. On Save, both canvases fill a new EventConditionParams, a BaseEventParamsWriter stores it
 * as a continuation or an update of the current mode, a card-file message is posted, and the form
 * closes with OK. Afterwards, RecalcOptions, NewAggregation and ContinueCurrent tell the caller
 * what was saved and what recalculation follows.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevComponents.DotNetBar;

using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.CommonComp;
using Torlafen.Kernel;
using Torlafen.DataTypes;

using FentaTo.Communication;
using Shared.Communication3;

#endregion

namespace Torlafen.Service
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    /// <summary>
    /// Возвращает параметры состояния агрегата.
    /// </summary>
    internal class FEditEvent : Form, ILocalizable, IFormPlugin
    {
        #region Внутренние типы

        /// <summary>
        /// Вкладки редактора режима работы агрегата.
        /// </summary>
        public enum EPageEditEvent
        {
            /// <summary>
            /// Values are cast straight to tab indices, so their order must match the order tabs
            /// are added to tabControl1: options first (0), parameters second (1).
            /// </summary>
            TabOptions,
            TabParams
        }

        /// <summary>
        /// Варианты желаемого пересчета после добавления нового агрегата. 
        /// </summary>
        public enum RecalculateOptions
        {
            /// <summary>
            /// Chosen on save when both the new mode and the current mode are on.
            /// </summary>
            Recalculate,
            /// <summary>
            /// Chosen on save when the new mode is on but the current mode is off.
            /// </summary>
            OnAndRecalculate,
            /// <summary>
            /// Chosen when the new mode is off; it is also the value kept when no save succeeds.
            /// </summary>
            NotRecalculate
        }

        #endregion

        #region Переменные
        
        IContainer components;
        SaveCancelLogo saveCancelLogo1;
        ItemPanel PanelMenu;
        ButtonItem BItemAggOptions;
        ButtonItem BItemParams;
        DevComponents.DotNetBar.TabControlPanel tabControlPanel2;
        EventParamsCanv ParamsCanv;
        DevComponents.DotNetBar.TabItem TabParams;
        DevComponents.DotNetBar.TabControlPanel tabControlPanel1;
        DevComponents.DotNetBar.TabItem TabAggOptions;
        DevComponents.DotNetBar.TabControl tabControl1;
        EventAggOptionsCanv AggOptionsCanv;

        private BaseEventParams mVehicleData;
        private AggregValueParams mParams;
        /// <summary>
        /// The canvases read from this object, and it is also what gets re-read and posted as
        /// edited when not continuing; its Off flag may be overwritten during save.
        /// </summary>
        private EventConditionParams mCurrentAgg;
        /// <summary>
        /// Created anew at the start of every save attempt, before the tabs are validated.
        /// </summary>
        private EventConditionParams mNewAgg;
        /// <summary>
        /// Stays NotRecalculate until OnBtnSaveClick gets past a successful writer.Save.
        /// </summary>
        private RecalculateOptions mRecalcOptions = RecalculateOptions.NotRecalculate;
        

        #endregion
        

        #region Конструктор и инициализация

        public FEditEvent()
        {
            InitializeComponent();
            // Runs after InitializeComponent, so localized texts replace the designer
            // placeholders.
            Localize();
        }

        public void InitContent()
        {
            // OnMenuClick unboxes these tags to pick a tab, so InitContent must run before the
            // user can click the menu.
            BItemAggOptions.Tag = EPageEditEvent.TabOptions;
            BItemParams.Tag = EPageEditEvent.TabParams;

            // Both canvases share the same mParams and mCurrentAgg objects; only the parameters
            // canvas also receives the vehicle data. Each canvas's properties are assigned before
            // its Init call.
            AggOptionsCanv.AggregateValue = mParams;
            AggOptionsCanv.CurrentAggregation = mCurrentAgg;
            AggOptionsCanv.Init();

            ParamsCanv.VehicleData = mVehicleData;
            ParamsCanv.AggregateValue = mParams;
            ParamsCanv.CurrentAggregation = mCurrentAgg;
            ParamsCanv.Init();
        }

        /// <summary>
        /// Делает заданную вкладку активной.
        /// </summary>
        public void SetActivePage(EPageEditEvent pageId)
        {
            // Example: TabParams is 1, which selects the second tab. A value not listed below
            // changes the tab index but checks no button.
            tabControl1.SelectedTabIndex = (int)pageId;

            switch (pageId)
            {
                case EPageEditEvent.TabOptions:
                    BItemAggOptions.Checked = true;
                    break;
                case EPageEditEvent.TabParams:
                    BItemParams.Checked = true;
                    break;
            }
        }

        #endregion


        #region ILocalizable Members

        public void Localize()
        {
            // Without a localizer, the designer texts such as "AggOptions" stay in place.
            if (LC.Localizer != null)
            {
                this.Text = LC.Localizer["Service.FEditEventTitle"];
                BItemAggOptions.Text = LC.Localizer["Service.EFTabAggOptions"];
                BItemParams.Text = LC.Localizer["Service.EFTabEventParams"];
            }
        }

        #endregion


        #region IFormPlugin Members

        public FormInfo Info { get; set; }

        /// <summary>
        /// No icon or images are offered to the plugin host; both getters return null.
        /// </summary>
        public Icon FormIcon { get { return null; } }

        public Dictionary<EFormImage, Image> FormImages { get { return null; } }


        #endregion



        #region Обработка событий

        // нажата кнопка меню
        void OnMenuClick(object sender, EventArgs e)
        {
            // Only the menu buttons are wired to this handler. The tag holds the EPageEditEvent
            // set in InitContent, and a null tag makes the unboxing throw.
            ButtonItem i = sender as ButtonItem;
            tabControl1.SelectedTabIndex = (int)(EPageEditEvent)i.Tag;
        }
        
        // подсказка
        void OnBtnHelpClick(object sender, EventArgs e)
        {
            AGS.ShowHelp(this, "FEditFuel");
        }

        // нажали сохранить
        void OnBtnSaveClick(object sender, EventArgs e)
        {
            // добавление нового режима
            mNewAgg = new EventConditionParams();
            // On a validation failure the form stays open on the failing tab, with nothing written
            // and no message posted.
            if (!ReadData(mNewAgg, false))
                return;

            
            // The writer links the new mode to the owner object, to the aggregate value and to the
            // current condition that it follows.
            BaseEventParamsWriter writer = new BaseEventParamsWriter();
            writer.IdMeasureObject = mVehicleData.IdMeasureObject;
            writer.IdAggregateValue = mParams.IdAggregationValue;
            writer.IdCurrentCondition = mCurrentAgg.IdEventCondition.Value;
            writer.Params = mNewAgg;

            // задаем тип сохранения
            if (AggOptionsCanv.ChBoxContinueAggreg.Checked)
                writer.ChangeType = AggChangeType.Continue;
            else
                writer.ChangeType = AggChangeType.Update;

            
            if (mCurrentAgg.StopTime != null)
            {
                // дата окончания действия текущего агрегата перезапишется при записи данных

                // определяем был ли выключен агрегат, т.к. он стоит после текущего
                // если новый включен - НЕ изменяем состояние текущего агрегата
                // если нет - устанавливаем как у нового
                bool? v = BaseEventStatus.GetEventAggregationFlag(mCurrentAgg.IdEventCondition.Value);
                // A null flag ends the save here, before the writer is called.
                if (v == null)
                    return;
                mCurrentAgg.Off = v.Value;
            }
                
            // If saving fails the form stays open, and mRecalcOptions keeps its previous value.
            if (!writer.Save())
                return;


            // варианты необходимого пересчета
            if (mNewAgg.Off.Value)
                mRecalcOptions = RecalculateOptions.NotRecalculate;            
            else if (mCurrentAgg.Off.Value)
                mRecalcOptions = RecalculateOptions.OnAndRecalculate;
            else
                mRecalcOptions = RecalculateOptions.Recalculate;


            // With Update, the tabs are re-read silently into the current mode, which is then
            // announced as edited under its own id. With Continue, the new mode is announced as
            // added under mNewAgg's id.
            if (!AggOptionsCanv.ChBoxContinueAggreg.Checked)
            {
                // отправляем команду обновить выделенное значение
                ReadData(mCurrentAgg, true);
                AGS.CliConn.PostMsg(
                                new MSG_CardFileMsgPacket(CardFiles.EventsAggregation, ModTypes.Edit,
                                mCurrentAgg.IdEventCondition.Value, AGS.ApplicationToken), typeof(MSG_CardFileMsgReply));
            }
            else
            {
                // отправляем команду на добавление
                AGS.CliConn.PostMsg(
                                new MSG_CardFileMsgPacket(CardFiles.EventsAggregation, ModTypes.Add,
                                mNewAgg.IdEventCondition.Value, AGS.ApplicationToken), typeof(MSG_CardFileMsgReply));
            }

            // закрываем форму
            DialogResult = DialogResult.OK;
            // Setting DialogResult before Close makes ShowDialog return OK to the caller.
            Close();
        }

        // прочитать данные на вкладках
        private bool ReadData(EventConditionParams agg, bool silent)
        {
            // Options are checked before parameters, so with errors on both tabs only the options
            // tab is shown. The silent flag is passed through to each canvas unchanged.
            if (!AggOptionsCanv.ReadData(agg, silent))
            {
                SetActivePage(EPageEditEvent.TabOptions);
                return false;
            }
            if (!ParamsCanv.ReadData(agg, silent))
            {
                SetActivePage(EPageEditEvent.TabParams);
                return false;
            }
            return true;
        }


        #endregion

        #region Свойства

        /// <summary>
        /// Данные об объекте-владельце агрегата.
        /// </summary>
        public BaseEventParams VehicleData
        {
            // The same object is handed to the parameters canvas in InitContent, so it must be set
            // before that call.
            get { return mVehicleData; }
            set { mVehicleData = value; }
        }

        /// <summary>
        /// Агрегат, по которому необходимо вывести информацию в форму.
        /// AggregValueParams это объект-кэша, который используется в программе.
        /// </summary>
        public AggregValueParams EventParameters
        {
            // Shared with both canvases by InitContent; its IdAggregationValue becomes the
            // writer's aggregate id.
            get { return mParams; }
            set { mParams = value; }
        }
        
        /// <summary>
        /// Текущая выбранная сортировка (EventConditionParams на работу которой наложили 
        /// пороги начала и конца). Он может отличаться от EventParameters на дату конца выполнения.
        /// Необходим для того, чтобы можно было поменять дату начала добавляемого режима, чтобы
        /// был доступ к датам начала и конца предшествующиого редактору режима, а также для добавления нового.
        /// </summary>
        public EventConditionParams CurrentAggregation
        {
            // Must be set before InitContent, and its IdEventCondition must have a value by the
            // time Save is pressed.
            get { return mCurrentAgg; }
            set { mCurrentAgg = value; }
        }
        
        /// <summary>
        /// Новый режим работы агрегата.
        /// Доступен после вызова ShowDialog и успешного его завершения, иначе null.
        /// </summary>
        public EventConditionParams NewAggregation
        {
            // Assigned at the start of each save attempt, before validation.
            get { return mNewAgg; }
        }

        /// <summary>
        /// Признак того, что текущий агрегат надо продолжить, а не остановить.
        /// Это влечет за собой то, что после добавления режима агрегата, будет добавлено
        /// режим обратный продолжаемому.
        /// </summary>
        public bool ContinueCurrent
        {
            // Read live from the checkbox, the same one that picks Continue or Update in
            // OnBtnSaveClick.
            get { return AggOptionsCanv.ChBoxContinueAggreg.Checked; }
        }

        /// <summary>
        /// Возвращает вариант необходмого пересчета после добавления нового режима. 
        /// </summary>
        public RecalculateOptions RecalcOptions
        {
            // Within one form instance, any value other than NotRecalculate appears only after a
            // successful save.
            get { return mRecalcOptions; }
        }

        #endregion


        #region Составляющие элементы

        /// <summary>
        /// Метод вызывается, а отменяет компоненты формы, которые используют 
        /// ресурсы операционной системы, если параметр disposing имеет значение 
        /// true. Когда параметр имеет значение false, этот метод вызывается из 
        /// метода finalizer, и другие объекты не затрагиваются.
        /// </summary>
        /// <param name="disposing">True, если управляемые ресурсы должны 
        /// быть уничтожены; Если значение false, то освобождены только 
        /// неуправляемые ресурсы.</param>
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

        #region Код, автоматически созданный конструктором форм Windows

        /// <summary>
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.saveCancelLogo1 = new Torlafen.CommonComp.SaveCancelLogo();
            this.PanelMenu = new DevComponents.DotNetBar.ItemPanel();
            this.BItemAggOptions = new DevComponents.DotNetBar.ButtonItem();
            this.BItemParams = new DevComponents.DotNetBar.ButtonItem();
            this.tabControlPanel1 = new DevComponents.DotNetBar.TabControlPanel();
            this.TabAggOptions = new DevComponents.DotNetBar.TabItem(this.components);
            this.tabControl1 = new DevComponents.DotNetBar.TabControl();
            this.tabControlPanel2 = new DevComponents.DotNetBar.TabControlPanel();
            this.ParamsCanv = new Torlafen.Service.EventParamsCanv();
            this.TabParams = new DevComponents.DotNetBar.TabItem(this.components);
            this.AggOptionsCanv = new Torlafen.Service.EventAggOptionsCanv();

            this.tabControlPanel2.SuspendLayout();
            this.tabControlPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl1)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.SuspendLayout();

            //
            // saveCancelLogo1
            //
            this.saveCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.saveCancelLogo1.Location = new System.Drawing.Point(0, 338);
            this.saveCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
            this.saveCancelLogo1.Name = "saveCancelLogo1";
            this.saveCancelLogo1.Size = new System.Drawing.Size(717, 48);
            this.saveCancelLogo1.TabIndex = 2;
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
            this.BItemParams});
            this.PanelMenu.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.PanelMenu.Location = new System.Drawing.Point(0, 0);
            this.PanelMenu.Name = "PanelMenu";
            this.PanelMenu.Size = new System.Drawing.Size(182, 338);
            this.PanelMenu.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
            this.PanelMenu.TabIndex = 3;
            this.PanelMenu.Text = "itemPanel1";
            //
            // BItemAggOptions
            //
            this.BItemAggOptions.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.BItemAggOptions.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.BItemAggOptions.Name = "BItemAggOptions";
            this.BItemAggOptions.OptionGroup = "Menu";
            this.BItemAggOptions.Text = "AggOptions";
            this.BItemAggOptions.Click += new System.EventHandler(this.OnMenuClick);
            
            //
            // BItemParams
            //
            this.BItemParams.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.BItemParams.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.BItemParams.Name = "BItemParams";
            this.BItemParams.OptionGroup = "Menu";
            this.BItemParams.Text = "Params";
            this.BItemParams.Click += new System.EventHandler(this.OnMenuClick);

            //
            // tabControlPanel1 - ОПЦИИ АГРЕГАТА
            //
            this.tabControlPanel1.Controls.Add(this.AggOptionsCanv);
            this.tabControlPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPanel1.Location = new System.Drawing.Point(0, 26);
            this.tabControlPanel1.Name = "tabControlPanel1";
            this.tabControlPanel1.Padding = new System.Windows.Forms.Padding(1);

            this.tabControlPanel1.Size = new System.Drawing.Size(535, 312);
            this.tabControlPanel1.Style.BackColor1.Color = System.Drawing.SystemColors.Control;
            this.tabControlPanel1.Style.BackColor2.Color = System.Drawing.SystemColors.Control;
            this.tabControlPanel1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel1.Style.BorderColor.Color = System.Drawing.Color.FromArgb(((int)(((byte)(59)))), ((int)(((byte)(97)))), ((int)(((byte)(156)))));
            this.tabControlPanel1.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Right | DevComponents.DotNetBar.eBorderSide.Bottom) | DevComponents.DotNetBar.eBorderSide.Left)));
            this.tabControlPanel1.Style.GradientAngle = -90;
            this.tabControlPanel1.TabIndex = 1;
            this.tabControlPanel1.TabItem = this.TabAggOptions;
            //
            // TabAggOptions
            //
            this.TabAggOptions.AttachedControl = this.tabControlPanel1;
            this.TabAggOptions.BackColor = System.Drawing.SystemColors.Control;
            this.TabAggOptions.BackColor2 = System.Drawing.SystemColors.Control;
            this.TabAggOptions.Name = "TabAggOptions";
            this.TabAggOptions.Text = "AggOptions";

            //
            // tabControl1
            //
            this.tabControl1.CanReorderTabs = true;
            this.tabControl1.ColorScheme.TabBackground = System.Drawing.SystemColors.Control;
            this.tabControl1.Controls.Add(this.tabControlPanel1);
            this.tabControl1.Controls.Add(this.tabControlPanel2);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(182, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedTabFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Bold))));
            this.tabControl1.SelectedTabIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(535, 338);
            this.tabControl1.TabIndex = 4;
            this.tabControl1.TabLayoutType = DevComponents.DotNetBar.eTabLayoutType.FixedWithNavigationBox;
            this.tabControl1.Tabs.Add(this.TabAggOptions);
            this.tabControl1.Tabs.Add(this.TabParams);
            this.tabControl1.TabsVisible = false;
            this.tabControl1.Text = "tabControl1";

            //
            // tabControlPanel2 - ПАРАМЕТРЫ
            //
            this.tabControlPanel2.Controls.Add(this.ParamsCanv);
            this.tabControlPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlPanel2.Location = new System.Drawing.Point(0, 26);
            this.tabControlPanel2.Name = "tabControlPanel2";
            this.tabControlPanel2.Padding = new System.Windows.Forms.Padding(1);
            this.tabControlPanel2.Size = new System.Drawing.Size(535, 312);
            this.tabControlPanel2.Style.BackColor1.Color = System.Drawing.SystemColors.Control;
            this.tabControlPanel2.Style.BackColor2.Color = System.Drawing.SystemColors.Control;
            this.tabControlPanel2.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tabControlPanel2.Style.BorderColor.Color = System.Drawing.Color.FromArgb(((int)(((byte)(59)))), ((int)(((byte)(97)))), ((int)(((byte)(156)))));
            this.tabControlPanel2.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Right | DevComponents.DotNetBar.eBorderSide.Bottom) | DevComponents.DotNetBar.eBorderSide.Left)));
            this.tabControlPanel2.Style.GradientAngle = -90;
            this.tabControlPanel2.TabIndex = 2;
            this.tabControlPanel2.TabItem = this.TabParams;
            //
            // TabParams
            //
            this.TabParams.AttachedControl = this.tabControlPanel2;
            this.TabParams.BackColor = System.Drawing.SystemColors.Control;
            this.TabParams.BackColor2 = System.Drawing.SystemColors.Control;
            this.TabParams.Name = "TabParams";
            this.TabParams.Text = "Params";


            //
            // ParamsCanv
            //
            this.ParamsCanv.AddMode = true;
            this.ParamsCanv.AggregateValue = null;
            this.ParamsCanv.CurrentAggregation = null;
            this.ParamsCanv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ParamsCanv.Location = new System.Drawing.Point(1, 1);
            this.ParamsCanv.Name = "ParamsCanv";
            this.ParamsCanv.Size = new System.Drawing.Size(533, 310);
            this.ParamsCanv.TabIndex = 0;
            this.ParamsCanv.VehicleData = null;
            
            //
            // AggOptionsCanv
            //
            this.AggOptionsCanv.AddMode = true;
            this.AggOptionsCanv.AggregateValue = null;
            this.AggOptionsCanv.CurrentAggregation = null;
            this.AggOptionsCanv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AggOptionsCanv.Location = new System.Drawing.Point(1, 1);
            this.AggOptionsCanv.Name = "AggOptionsCanv";
            this.AggOptionsCanv.Size = new System.Drawing.Size(533, 310);
            this.AggOptionsCanv.TabIndex = 0;
            
            //
            // FEditEvent
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(717, 386);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.PanelMenu);
            this.Controls.Add(this.saveCancelLogo1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FEditEvent";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "FEditEvent";
            
            this.tabControlPanel2.ResumeLayout(false);
            this.tabControlPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl1)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #endregion

    }
}
