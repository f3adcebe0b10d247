/*
 * Runs a modal dialog that edits one alarm through four hidden tab pages, switched by a vertical
 * button menu on the left. The caller calls InitContent, then SetContent with the alarm, shows the
 * form and reads Result after OK. SetContent builds a working alarm, decides which menu buttons
 * are visible from the alarm's group and type, and creates a type-specific parameter canvas. The
 * object list mObjects is shared with that canvas and is refreshed in place. Saving checks the
 * visible pages in menu order, jumps to the first page that fails, and only then copies the
 * objects back.
 */
namespace Torlafen.Alarms
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Drawing;
  using System.Windows.Forms;
  using Torlafen.Alarms.Canvas;
  using Torlafen.CommonComp;
  using Torlafen.DataTypes;
  using Torlafen.Kernel;
  using Torlafen.LangTools;
  using Torlafen.Plugins;

  /// <summary>
  /// Zakładki edycji alarmu.
  /// </summary>
  internal class FEditAlarm : Form, ILocalizable, IFormPlugin
  {
    #region Pola

    private FormInfo mFormInfo;
    /// <summary>
    /// Working alarm returned by CreateAlarm in SetContent. The page canvases read from it and
    /// write into it, and Result exposes it.
    /// </summary>
    private Alarms mAlarm;
    /// <summary>
    /// One list instance for the life of the form. It is passed to the parameter canvas
    /// constructors and SetObjects, and later refilled with Clear/AddRange, so the canvases see the
    /// new contents.
    /// </summary>
    private List<AlarmObject> mObjects = new List<AlarmObject>();
    /// <summary>
    /// Type-specific parameter canvas, or null when none exists for the alarm's group and type.
    /// When it is null, the Params button is hidden and saving skips this page.
    /// </summary>
    private IAlarmOptions mParams;
    /// <summary>
    /// Set in SetContent. It controls whether AObjects allows editing and whether opening the
    /// Params page pushes the edited objects to the canvas.
    /// </summary>
    private bool mAllowObjectChange = true;

    #endregion

    private IContainer components;
    private SaveCancelLogo saveCancelLogo1;
    private DevComponents.DotNetBar.ItemPanel PanelMenu;
    private DevComponents.DotNetBar.ButtonItem BItemParams;
    private DevComponents.DotNetBar.ButtonItem BItemOptions;
    private DevComponents.DotNetBar.ButtonItem BItemVehicles;
    private DevComponents.DotNetBar.TabControl AlarmOptionsTabs;
    private DevComponents.DotNetBar.TabControlPanel tabControlPanel4;
    private DevComponents.DotNetBar.TabItem TabOptions;
    private DevComponents.DotNetBar.TabControlPanel ParamsPanel;
    private DevComponents.DotNetBar.TabItem TabParams;
    private DevComponents.DotNetBar.TabControlPanel tabControlPanel1;
    private DevComponents.DotNetBar.TabItem TabVehicles;
    private AlarmPeriodCanv TimeOptionsCanv;
    private AlarmObjects AObjects;
    private DevComponents.DotNetBar.ButtonItem BItemDelay;
    private DevComponents.DotNetBar.TabControlPanel tabControlPanel2;
    private DevComponents.DotNetBar.TabItem TabDelay;
    private DelayAlarmCanv DelayCanv;

    #region Enum

    /// <summary>
    /// Typ ekranu.
    /// </summary>
    public enum EPageEditAlarm
    {
      /// <summary>
      /// Obiekty alarmu.
      /// </summary>
      TabVehicles,

      /// <summary>
      /// Parametry typu zaznaczonego a nie alarmu w bazie.
      /// </summary>
      TabParams,

      /// <summary>
      /// Opcje obsługi alarmu.
      /// </summary>
      TabOptions,

      /// <summary>
      /// Opcje opóźnienia generowania alarmu.
      /// </summary>
      TabDelay,
    }

    #endregion Enum

    #region Konstruktor

    /// <summary>
    /// Tworzy obiekt.
    /// </summary>
    public FEditAlarm()
    {
      // Must come first, because Localize sets text on the menu buttons created here.
      this.InitializeComponent();
      this.Localize();
    }

    #endregion Konstruktor

    #region Metody publiczne

    /// <summary>
    /// Inicjalizuje zawartość ekranu
    /// </summary>
    public void InitContent()
    {
      // Each Tag equals the enum ordinal, and that matches the order of tabs added to
      // AlarmOptionsTabs (Vehicles 0, Params 1, Options 2, Delay 3). OnBItemClick uses the Tag
      // directly as the tab index, so reordering either one breaks navigation.
      BItemVehicles.Tag = (int)EPageEditAlarm.TabVehicles;
      BItemParams.Tag = (int)EPageEditAlarm.TabParams;
      BItemOptions.Tag = (int)EPageEditAlarm.TabOptions;
      BItemDelay.Tag = (int)EPageEditAlarm.TabDelay;

      this.TimeOptionsCanv.InitContent();
      this.DelayCanv.InitContent();
      // Saving goes through this form's save bar, so the object list's own save buttons are
      // hidden.
      this.AObjects.HideSaveBtns();
    }

    /// <summary>
    /// Ustala zawartość ekranu
    /// </summary>
    /// <param name="a">Alarm do edycji</param>
    public void SetContent(Alarms a)
    {
      // Edits go into the alarm returned here, but the initial object list is taken from the
      // argument a.
      mAlarm = AlarmFactory.CreateAlarm(a);
      mObjects.AddRange(a.AlarmObjects);

      // For standard alarms of the listed types, the time-options page is hidden, so OnSaveClick
      // does not read it. Other standard types and all other groups keep the button's current
      // visibility.
      if (a.TypeGroup == ETypeGroup.STANDARD)
        switch ((EStandardAlarms)a.IdAlarmType)
        {
          case EStandardAlarms.OverSpeedFromZones:
          case EStandardAlarms.HightSpeed:
          case EStandardAlarms.LongParking:
          case EStandardAlarms.TooLongDrive:
          case EStandardAlarms.DriversFromScheduleDrive:
          case EStandardAlarms.DriversFromScheduleParking:
          case EStandardAlarms.Timeout:
          case EStandardAlarms.TimeoutIdle:
          case EStandardAlarms.Distance:
          case EStandardAlarms.OffDevice:
          case EStandardAlarms.MaintenanceDate:
          case EStandardAlarms.LowBattery:
          case EStandardAlarms.WorkTime:
          case EStandardAlarms.FuelTheftOnStop:
          case EStandardAlarms.OverSpeedLimit:
          case EStandardAlarms.BitFromZones:
          case EStandardAlarms.NoCoordinates:
          case EStandardAlarms.ETollNotWork:
            BItemOptions.Visible = false;
            break;
        }

      // The delay page is shown only for COMPLEX alarms.
      if (a.TypeGroup == ETypeGroup.COMPLEX)
        BItemDelay.Visible = true;
      else
        BItemDelay.Visible = false;

      // Runs after mObjects is filled, because the canvas receives that list. The Params button
      // appears only if a canvas was built.
      CreateParamsCanv(mAlarm);
      BItemParams.Visible = mParams != null;

      mAllowObjectChange = AllowToObjectChange(mAlarm);//Edycja obiektów dostępna tylko dla alarmów standardowych lub typu stefy/paramter – innych nie można zmienić, ponieważ param będzie zmieniony

      TimeOptionsCanv.SetAlarmOptions(mAlarm);
      this.DelayCanv.SetAlarmOptions(mAlarm);

      // AObjects is initialised with the edit permission before it receives the objects.
      AObjects.InitContent(mAllowObjectChange);
      AObjects.SetContent(mObjects, mAllowObjectChange);
    }

    #endregion Metody publiczne

    #region Implementacja IFormPlugin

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
    /// Returns null, so this form supplies no images to the plugin host.
    /// </summary>
    public Dictionary<EFormImage, Image> FormImages
    {
      get { return null; }
    }
    #endregion

    #region Implementacja ILocalizable

    public void Localize()
    {
      // With no localizer, the designer texts stay.
      if (LC.Localizer != null)
      {
        Text = LC.Localizer["AlarmMod.FEditAlarmTitle"];

        BItemVehicles.Text = LC.Localizer["AlarmMod.LabelAlarmObjects"];
        BItemOptions.Text = LC.Localizer["AlarmMod.LabelTimeOptions"];
        BItemParams.Text = LC.Localizer["AlarmMod.LabelAlarmParams"];
        BItemDelay.Text = LC.Localizer["AlarmMod.LabelTimeDelay"];
      }
    }

    #endregion Implementacja ILocalizable

    #region Metody prywatne

    /// <summary>
    /// Obsługa kliknięcia na MenuItem
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OnBItemClick(object sender, EventArgs e)
    {
      // Shared click handler for all four menu buttons. The Tag set in InitContent selects the
      // page.
      DevComponents.DotNetBar.ButtonItem senderBtn = sender as DevComponents.DotNetBar.ButtonItem;
      
      if (senderBtn == null)
        return;

      // Tag holds a boxed int, so this cast unboxes it. Before InitContent runs, Tag is null and
      // this cast throws.
      AlarmOptionsTabs.SelectedTabIndex = (int)senderBtn.Tag;

      // On entering the Params page with editable objects, mObjects is refilled from AObjects, so
      // the canvas works with the objects currently chosen on the first page. Otherwise the list
      // from SetContent stays.
      if ((EPageEditAlarm)senderBtn.Tag == EPageEditAlarm.TabParams && mAllowObjectChange)
      {
        mObjects.Clear();
        mObjects.AddRange(AObjects.CurrentObjects);
        mParams.SetObjects(mObjects);
      }
    }

    /// <summary>
    /// Wywołuje pomoc ekranową.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OnHelpClick(object sender, EventArgs e)
    {
      AGS.ShowHelp(this, "FAlarmsMObj");
    }

    /// <summary>
    /// Zamyka ekran anluując edycję.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OnCancelClick(object sender, EventArgs e)
    {
      this.DialogResult = DialogResult.Cancel;
    }

    /// <summary>
    /// Zapisuje edytowane dane.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OnSaveClick(object sender, EventArgs e)
    {
      // Checks run in menu order: objects, params, options, delay. The first failure selects its
      // page (indexes 0 to 3, matching the Tag values) and returns without setting DialogResult,
      // so the dialog stays open.
      if (!AObjects.AnyObjects)
      {
        TorlafenMessageBox.Show(
          LC.Localizer["AlarmMod.MsgNoObjects"],
          LC.Localizer["Messages.Error"],
          MessageBoxButtons.OK,
          MessageBoxIconA.Warning);
        AlarmOptionsTabs.SelectedTabIndex = 0;
        return;
      }

      // The parameter page is read only when a canvas exists. Its ReadAlarmOptions returning false
      // stops the save.
      if (mParams != null)
      {
        if (!mParams.ReadAlarmOptions(mAlarm))
        {
          AlarmOptionsTabs.SelectedTabIndex = 1;
          return;
        }
      }
      // Hidden pages are skipped, so their controls never write into mAlarm.
      if (BItemOptions.Visible)
      {
        if (!TimeOptionsCanv.ReadAlarmOptions(mAlarm))
        {
          AlarmOptionsTabs.SelectedTabIndex = 2;
          return;
        }
      }

      if (BItemDelay.Visible)
      {
        if (!this.DelayCanv.ReadAlarmOptions(mAlarm))
        {
          AlarmOptionsTabs.SelectedTabIndex = 3;
          return;
        }
      }

      // The objects are replaced only after every visible page has been read successfully.
      mAlarm.AlarmObjects.Clear();
      mAlarm.AlarmObjects.AddRange(AObjects.CurrentObjects);

      // Setting DialogResult closes a form shown modally and reports OK to the caller.
      this.DialogResult = DialogResult.OK;
    }

    /// <summary>
    /// Decides whether the alarm's objects may be edited. STANDARD is always true, and ANALOG or
    /// DISCRETE are true only when IdParameter is 0. Example: a COMPLEX alarm whose first item has
    /// IdParameter 5 gives false, so objects are locked. Any other group gives false.
    /// </summary>
    private bool AllowToObjectChange(Alarms a)
    {
      // Dodawać obiektu można tylko dla alarmów standardoych i
      // alarmów z typu strefy/parametru gdzie mapowanie uruchamiane było z zaznaczonego trybu

      if (a.TypeGroup == ETypeGroup.STANDARD)
        return true;
      if (a.TypeGroup == ETypeGroup.ANALOG)
        return (a as AnalogAlarm).IdParameter == 0;
      if (a.TypeGroup == ETypeGroup.DISCRETE)
        return (a as BinaryAlarm).IdParameter == 0;
      if (a.TypeGroup == ETypeGroup.COMPLEX)
      {
        ComplexAlarm ca = a as ComplexAlarm;
        // Only the first item is checked. The Count test short-circuits, so an empty Items list
        // returns true without indexing.
        return ca.Items.Count <= 0 || ca.Items[0].IdParameter == 0;
      }

      return false;
    }

    /// <summary>
    /// Utworzenie kanwy zależnej od gupy i typu alarmu
    /// </summary>
    /// <param name="a">Schematalarmu</param>
    private void CreateParamsCanv(Alarms a)
    {
      // Returns null for groups or standard types that have no canvas.
      object ctrl = CreateParamControl(a.TypeGroup, (int)a.IdAlarmType);

      if (ctrl != null)
      {
        // The created object is cast both to IAlarmOptions and to Control. Objects go in before
        // the options, matching the order used by OnBItemClick.
        mParams = (IAlarmOptions)ctrl;
        mParams.SetObjects(mObjects);
        mParams.SetAlarmOptions(a);

        Control c = (Control)ctrl;
        // Gives the canvas the same position and size as TimeOptionsCanv, so the Params page lines
        // up with the Options page.
        c.Top = TimeOptionsCanv.Top;
        c.Left = TimeOptionsCanv.Left;
        c.Size = new Size(TimeOptionsCanv.Size.Width, TimeOptionsCanv.Size.Height);
        ParamsPanel.Controls.Add(c);
      }
      else
        mParams = null;
    }

    /// <summary>
    /// Analog, discrete and complex canvases get the shared mObjects in their constructor. Standard
    /// alarms go to the type overload, and any other group yields null.
    /// </summary>
    private object CreateParamControl(ETypeGroup group, int type)
    {
      object res = null;

      switch (group)
      {
        case ETypeGroup.ANALOG:
          res = new AnalogCanv(this.mObjects);
          break;
        case ETypeGroup.DISCRETE:
          res = new BinaryCanv(this.mObjects);
          break;
        case ETypeGroup.COMPLEX:
          res = new ComplexCanv(this.mObjects);
          break;
        case ETypeGroup.STANDARD:
          res = CreateParamControl((EStandardAlarms)type);
          break;
      }
      return res;
    }

    /// <summary>
    /// Standard types with no case here, for example LongParking, return null, which hides the
    /// Params button.
    /// </summary>
    private object CreateParamControl(EStandardAlarms type)// Создание  визуальных  параграфов  зависит  от  тип .
    {
      object res = null;
      switch (type)
      {
        case EStandardAlarms.HightSpeed:
          res = new HightSpeedCanv();
          break;
        case EStandardAlarms.TimeoutIdle:
          res = new TimeoutIdleCanv();
          break;
        case EStandardAlarms.TooLongDrive:
          res = new TooLongDriveCanv();
          break;
        case EStandardAlarms.DriversFromScheduleDrive:
          res = new FromScheduleCanv();
          break;
        case EStandardAlarms.LeaveArea:
          res = new LeaveAreaCanv();
          break;
        case EStandardAlarms.Distance:
          res = new DistanceCanv();
          break;
        case EStandardAlarms.EnterArea:
          res = new EnterAreaCanv();
          break;
        case EStandardAlarms.OffDevice:
          res = new OffDeviceCanv();
          break;
        case EStandardAlarms.AutoTowing:
          res = new AutoTowingCanv();
          break;
        case EStandardAlarms.LowBattery:
          res = new LowBatteryCanv();
          break;
        case EStandardAlarms.NoWorker:
            res = new NoWorkerRFIDCanv();
          break;
        case EStandardAlarms.GPSSignalLost:
          res = new GPSSignalLostCanv();
          break;
        case EStandardAlarms.WorkTime:
          res = new WorkTimeCanv();
          break;
        case EStandardAlarms.FuelTheftOnStop:
          res = new FuelTheftOnStopCanv();
          break;
        case EStandardAlarms.Timeout:
          res = new ByTimeCanv();
          break;
        case EStandardAlarms.RFID:
          res = new RFIDCanv();
          break;
        case EStandardAlarms.OverSpeedLimit:
          res = new OverSpeedLimitCanv();
          break;
        case EStandardAlarms.BitFromZones:
          res = new RegionChangeCanv();
          break;
        case EStandardAlarms.Refuel:
          res = new RefuelCanv();
          break;
        case EStandardAlarms.ETollNotWork:
          res = new ETollNotWorkCanv();
          break;
      }
      return res;
    }

    #endregion

    #region Свойства

    /// <summary>
    /// Zmodyfikowany alarm.
    /// </summary>
    public Alarms Result
    {
      // Holds the saved edits when the dialog closed with OK. After Cancel it is the same working
      // alarm, possibly with partial reads from a failed save.
      get { return mAlarm; }
    }
    #endregion

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if(disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.saveCancelLogo1 = new Torlafen.CommonComp.SaveCancelLogo();
      this.PanelMenu = new DevComponents.DotNetBar.ItemPanel();
      this.BItemVehicles = new DevComponents.DotNetBar.ButtonItem();
      this.BItemParams = new DevComponents.DotNetBar.ButtonItem();
      this.BItemOptions = new DevComponents.DotNetBar.ButtonItem();
      this.BItemDelay = new DevComponents.DotNetBar.ButtonItem();
      this.AlarmOptionsTabs = new DevComponents.DotNetBar.TabControl();
      this.tabControlPanel1 = new DevComponents.DotNetBar.TabControlPanel();
      this.AObjects = new Torlafen.Alarms.AlarmObjects();
      this.TabVehicles = new DevComponents.DotNetBar.TabItem(this.components);
      this.tabControlPanel2 = new DevComponents.DotNetBar.TabControlPanel();
      this.DelayCanv = new Torlafen.Alarms.Canvas.DelayAlarmCanv();
      this.TabDelay = new DevComponents.DotNetBar.TabItem(this.components);
      this.tabControlPanel4 = new DevComponents.DotNetBar.TabControlPanel();
      this.TimeOptionsCanv = new Torlafen.Alarms.AlarmPeriodCanv();
      this.TabOptions = new DevComponents.DotNetBar.TabItem(this.components);
      this.ParamsPanel = new DevComponents.DotNetBar.TabControlPanel();
      this.TabParams = new DevComponents.DotNetBar.TabItem(this.components);
      ((System.ComponentModel.ISupportInitialize)(this.AlarmOptionsTabs)).BeginInit();
      this.AlarmOptionsTabs.SuspendLayout();
      this.tabControlPanel1.SuspendLayout();
      this.tabControlPanel2.SuspendLayout();
      this.tabControlPanel4.SuspendLayout();
      this.SuspendLayout();
      // 
      // saveCancelLogo1
      // 
      this.saveCancelLogo1.Dock = DockStyle.Bottom;
      this.saveCancelLogo1.Location = new System.Drawing.Point(0, 326);
      this.saveCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
      this.saveCancelLogo1.Name = "saveCancelLogo1";
      this.saveCancelLogo1.Size = new System.Drawing.Size(709, 48);
      this.saveCancelLogo1.TabIndex = 1;
      this.saveCancelLogo1.ClickSave += new Torlafen.CommonComp.SaveCancelLogo.EventHandler(this.OnSaveClick);
      this.saveCancelLogo1.ClickCancel += new Torlafen.CommonComp.SaveCancelLogo.EventHandler(this.OnCancelClick);
      this.saveCancelLogo1.ClickHelp += new Torlafen.CommonComp.SaveCancelLogo.EventHandler(this.OnHelpClick);
      // 
      // PanelMenu
      // 
      this.PanelMenu.AutoScroll = true;
      this.PanelMenu.BackgroundStyle.BackColor = System.Drawing.Color.White;
      this.PanelMenu.BackgroundStyle.BackgroundImagePosition = DevComponents.DotNetBar.eStyleBackgroundImage.Tile;
      this.PanelMenu.BackgroundStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
      this.PanelMenu.BackgroundStyle.BorderBottomWidth = 1;
      this.PanelMenu.BackgroundStyle.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(157)))), ((int)(((byte)(185)))));
      this.PanelMenu.BackgroundStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
      this.PanelMenu.BackgroundStyle.BorderLeftWidth = 1;
      this.PanelMenu.BackgroundStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
      this.PanelMenu.BackgroundStyle.BorderRightWidth = 1;
      this.PanelMenu.BackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
      this.PanelMenu.BackgroundStyle.BorderTopWidth = 1;
      this.PanelMenu.BackgroundStyle.Class = "";
      this.PanelMenu.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.PanelMenu.BackgroundStyle.PaddingBottom = 1;
      this.PanelMenu.BackgroundStyle.PaddingLeft = 1;
      this.PanelMenu.BackgroundStyle.PaddingRight = 1;
      this.PanelMenu.BackgroundStyle.PaddingTop = 1;
      this.PanelMenu.ContainerControlProcessDialogKey = true;
      this.PanelMenu.Dock = System.Windows.Forms.DockStyle.Left;
      this.PanelMenu.FadeEffect = false;
      this.PanelMenu.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
                                                                             this.BItemVehicles,
                                                                             this.BItemParams,
                                                                             this.BItemOptions,
                                                                             this.BItemDelay});
      this.PanelMenu.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
      this.PanelMenu.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
      this.PanelMenu.Location = new System.Drawing.Point(0, 0);
      this.PanelMenu.Name = "PanelMenu";
      this.PanelMenu.Size = new System.Drawing.Size(155, 326);
      this.PanelMenu.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
      this.PanelMenu.TabIndex = 10;
      this.PanelMenu.Text = "itemPanel1";
      // 
      // BItemVehicles
      // 
      this.BItemVehicles.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
      this.BItemVehicles.ColorTable = DevComponents.DotNetBar.eButtonColor.Orange;
      this.BItemVehicles.Name = "BItemVehicles";
      this.BItemVehicles.OptionGroup = "Menu";
      this.BItemVehicles.Text = "-Pojazdy";
      this.BItemVehicles.Click += new System.EventHandler(this.OnBItemClick);
      // 
      // BItemParams
      // 
      this.BItemParams.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
      this.BItemParams.ColorTable = DevComponents.DotNetBar.eButtonColor.Orange;
      this.BItemParams.Name = "BItemParams";
      this.BItemParams.OptionGroup = "Menu";
      this.BItemParams.Text = "-Parametry";
      this.BItemParams.Click += new System.EventHandler(this.OnBItemClick);
      // 
      // BItemOptions
      // 
      this.BItemOptions.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
      this.BItemOptions.ColorTable = DevComponents.DotNetBar.eButtonColor.Orange;
      this.BItemOptions.Name = "BItemOptions";
      this.BItemOptions.OptionGroup = "Menu";
      this.BItemOptions.Text = "-Opcje generowania";
      this.BItemOptions.Click += new System.EventHandler(this.OnBItemClick);
      // 
      // BItemDelay
      // 
      this.BItemDelay.Name = "BItemDelay";
      this.BItemDelay.Text = "- Opóźnienie";
      this.BItemDelay.Click += new System.EventHandler(this.OnBItemClick);
      // 
      // AlarmOptionsTabs
      // 
      this.AlarmOptionsTabs.CanReorderTabs = true;
      this.AlarmOptionsTabs.ColorScheme.TabBackground = System.Drawing.SystemColors.Control;
      this.AlarmOptionsTabs.Controls.Add(this.tabControlPanel1);
      this.AlarmOptionsTabs.Controls.Add(this.tabControlPanel2);
      this.AlarmOptionsTabs.Controls.Add(this.tabControlPanel4);
      this.AlarmOptionsTabs.Controls.Add(this.ParamsPanel);
      this.AlarmOptionsTabs.Dock = System.Windows.Forms.DockStyle.Fill;
      this.AlarmOptionsTabs.Location = new System.Drawing.Point(155, 0);
      this.AlarmOptionsTabs.Name = "AlarmOptionsTabs";
      this.AlarmOptionsTabs.SelectedTabFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
      this.AlarmOptionsTabs.SelectedTabIndex = 0;
      this.AlarmOptionsTabs.Size = new System.Drawing.Size(554, 326);
      this.AlarmOptionsTabs.TabIndex = 11;
      this.AlarmOptionsTabs.TabLayoutType = DevComponents.DotNetBar.eTabLayoutType.FixedWithNavigationBox;
      this.AlarmOptionsTabs.Tabs.Add(this.TabVehicles);
      this.AlarmOptionsTabs.Tabs.Add(this.TabParams);
      this.AlarmOptionsTabs.Tabs.Add(this.TabOptions);
      this.AlarmOptionsTabs.Tabs.Add(this.TabDelay);
      this.AlarmOptionsTabs.TabsVisible = false;
      this.AlarmOptionsTabs.Text = "tabControl1";
      // 
      // tabControlPanel1
      // 
      this.tabControlPanel1.Controls.Add(this.AObjects);
      this.tabControlPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tabControlPanel1.Location = new System.Drawing.Point(0, 26);
      this.tabControlPanel1.Name = "tabControlPanel1";
      this.tabControlPanel1.Padding = new System.Windows.Forms.Padding(1);
      this.tabControlPanel1.Size = new System.Drawing.Size(554, 300);
      this.tabControlPanel1.Style.BackColor1.Color = System.Drawing.SystemColors.Control;
      this.tabControlPanel1.Style.BackColor2.Color = System.Drawing.SystemColors.Control;
      this.tabControlPanel1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
      this.tabControlPanel1.Style.BorderColor.Color = System.Drawing.SystemColors.ControlDark;
      this.tabControlPanel1.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right)
                  | DevComponents.DotNetBar.eBorderSide.Bottom)));
      this.tabControlPanel1.Style.GradientAngle = -90;
      this.tabControlPanel1.TabIndex = 1;
      this.tabControlPanel1.TabItem = this.TabVehicles;
      // 
      // AObjects
      // 
      this.AObjects.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.AObjects.Location = new System.Drawing.Point(6, 4);
      this.AObjects.Name = "AObjects";
      this.AObjects.Size = new System.Drawing.Size(544, 290);
      this.AObjects.TabIndex = 0;
      // 
      // TabVehicles
      // 
      this.TabVehicles.AttachedControl = this.tabControlPanel1;
      this.TabVehicles.BackColor = System.Drawing.SystemColors.Control;
      this.TabVehicles.BackColor2 = System.Drawing.SystemColors.Control;
      this.TabVehicles.Name = "TabVehicles";
      this.TabVehicles.Text = "Pojazdy";
      // 
      // tabControlPanel2
      // 
      this.tabControlPanel2.Controls.Add(this.DelayCanv);
      this.tabControlPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tabControlPanel2.Location = new System.Drawing.Point(0, 26);
      this.tabControlPanel2.Name = "tabControlPanel2";
      this.tabControlPanel2.Padding = new System.Windows.Forms.Padding(1);
      this.tabControlPanel2.Size = new System.Drawing.Size(554, 300);
      this.tabControlPanel2.Style.BackColor1.Color = System.Drawing.SystemColors.Control;
      this.tabControlPanel2.Style.BackColor2.Color = System.Drawing.SystemColors.Control;
      this.tabControlPanel2.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
      this.tabControlPanel2.Style.BorderColor.Color = System.Drawing.Color.FromArgb(((int)(((byte)(59)))), ((int)(((byte)(97)))), ((int)(((byte)(156)))));
      this.tabControlPanel2.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right)
                  | DevComponents.DotNetBar.eBorderSide.Bottom)));
      this.tabControlPanel2.Style.GradientAngle = -90;
      this.tabControlPanel2.TabIndex = 5;
      this.tabControlPanel2.TabItem = this.TabDelay;
      // 
      // DelayCanv
      // 
      this.DelayCanv.Dock = System.Windows.Forms.DockStyle.Fill;
      this.DelayCanv.Location = new System.Drawing.Point(1, 1);
      this.DelayCanv.Name = "DelayCanv";
      this.DelayCanv.Size = new System.Drawing.Size(552, 298);
      this.DelayCanv.TabIndex = 0;
      // 
      // TabDelay
      // 
      this.TabDelay.AttachedControl = this.tabControlPanel2;
      this.TabDelay.BackColor = System.Drawing.SystemColors.Control;
      this.TabDelay.BackColor2 = System.Drawing.SystemColors.Control;
      this.TabDelay.Name = "TabDelay";
      this.TabDelay.Text = "Opóźnienia";
      // 
      // tabControlPanel4
      // 
      this.tabControlPanel4.Controls.Add(this.TimeOptionsCanv);
      this.tabControlPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tabControlPanel4.Location = new System.Drawing.Point(0, 26);
      this.tabControlPanel4.Name = "tabControlPanel4";
      this.tabControlPanel4.Padding = new System.Windows.Forms.Padding(1);
      this.tabControlPanel4.Size = new System.Drawing.Size(554, 300);
      this.tabControlPanel4.Style.BackColor1.Color = System.Drawing.SystemColors.Control;
      this.tabControlPanel4.Style.BackColor2.Color = System.Drawing.SystemColors.Control;
      this.tabControlPanel4.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
      this.tabControlPanel4.Style.BorderColor.Color = System.Drawing.SystemColors.ControlDark;
      this.tabControlPanel4.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right)
                  | DevComponents.DotNetBar.eBorderSide.Bottom)));
      this.tabControlPanel4.Style.GradientAngle = -90;
      this.tabControlPanel4.TabIndex = 4;
      this.tabControlPanel4.TabItem = this.TabOptions;
      // 
      // TimeOptionsCanv
      // 
      this.TimeOptionsCanv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.TimeOptionsCanv.Location = new System.Drawing.Point(8, 4);
      this.TimeOptionsCanv.Name = "TimeOptionsCanv";
      this.TimeOptionsCanv.Size = new System.Drawing.Size(537, 290);
      this.TimeOptionsCanv.TabIndex = 0;
      // 
      // TabOptions
      // 
      this.TabOptions.AttachedControl = this.tabControlPanel4;
      this.TabOptions.BackColor = System.Drawing.SystemColors.Control;
      this.TabOptions.BackColor2 = System.Drawing.SystemColors.Control;
      this.TabOptions.Name = "TabOptions";
      this.TabOptions.Text = "Opcje";
      // 
      // ParamsPanel
      // 
      this.ParamsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.ParamsPanel.Location = new System.Drawing.Point(0, 26);
      this.ParamsPanel.Name = "ParamsPanel";
      this.ParamsPanel.Padding = new System.Windows.Forms.Padding(1);
      this.ParamsPanel.Size = new System.Drawing.Size(554, 300);
      this.ParamsPanel.Style.BackColor1.Color = System.Drawing.SystemColors.Control;
      this.ParamsPanel.Style.BackColor2.Color = System.Drawing.SystemColors.Control;
      this.ParamsPanel.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
      this.ParamsPanel.Style.BorderColor.Color = System.Drawing.SystemColors.ControlDark;
      this.ParamsPanel.Style.BorderSide = ((DevComponents.DotNetBar.eBorderSide)(((DevComponents.DotNetBar.eBorderSide.Left | DevComponents.DotNetBar.eBorderSide.Right)
                  | DevComponents.DotNetBar.eBorderSide.Bottom)));
      this.ParamsPanel.Style.GradientAngle = -90;
      this.ParamsPanel.TabIndex = 3;
      this.ParamsPanel.TabItem = this.TabParams;
      // 
      // TabParams
      // 
      this.TabParams.AttachedControl = this.ParamsPanel;
      this.TabParams.BackColor = System.Drawing.SystemColors.Control;
      this.TabParams.BackColor2 = System.Drawing.SystemColors.Control;
      this.TabParams.Name = "TabParams";
      this.TabParams.Text = "Parametry";
      // 
      // FEditAlarm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(709, 374);
      this.Controls.Add(this.AlarmOptionsTabs);
      this.Controls.Add(this.PanelMenu);
      this.Controls.Add(this.saveCancelLogo1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FEditAlarm";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.Text = "FEditAlarm";
      ((System.ComponentModel.ISupportInitialize)(this.AlarmOptionsTabs)).EndInit();
      this.AlarmOptionsTabs.ResumeLayout(false);
      this.tabControlPanel1.ResumeLayout(false);
      this.tabControlPanel2.ResumeLayout(false);
      this.tabControlPanel4.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion
  }
}
