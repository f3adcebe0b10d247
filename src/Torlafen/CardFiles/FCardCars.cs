/*
 * Defines the vehicle card form: its state fields, a nested cache object, the constructor and the
 * designer control fields. The constructor builds the controls first, because every later step
 * touches them. It then uses the user's rights level to decide which navigation items appear and
 * whether the grid offers a column selector. A configuration flag picks one of two tab pages. It
 * also wires the search box events, prepares three cell styles from the grid font and sets up a
 * balloon tooltip. FCardCaches keeps an organization id together with init flags, and changing
 * that id clears two of the flags so the dependent data is filled again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.CommonComp;
using Torlafen.ResData;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Utils;
using Torlafen.DataTypes;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using Torlafen.Devices;
using FentaTo;
using Torlafen.BaseForms;
using System.ComponentModel;
using Torlafen.CardFiles.Cars;

namespace Torlafen.CardFiles
{
  public partial class FCardCars : CFBaseForm, ILocalizable, IFormPlugin, IFormInitialize
  {

    #region static

    /// <summary>
    /// Static, so one FormInfo value is shared by every instance of the form.
    /// </summary>
    private static FormInfo mFormInfo;

    #endregion static


    #region I N N E R

    public partial class FCardCaches
    {
      /// <summary>
      /// Starts as an empty string rather than null. Unlike the two flags below, it is not reset
      /// when OrgId changes.
      /// </summary>
      public string Init_ComboCarshare = "";

      /// <summary>
      /// Starts false and is set back to false by the OrgId setter whenever the organization
      /// changes.
      /// </summary>
      public bool Init_RefreshVehiclesList = false;

      /// <summary>
      /// Starts false and, like Init_RefreshVehiclesList, is cleared by the OrgId setter when a
      /// different organization id is assigned.
      /// </summary>
      public bool Init_FillGridView = false;

      /// <summary>
      /// Ties the init flags to the organization id. Assigning a new id invalidates them; assigning
      /// the current id again changes nothing. For example, going from 5 to 5 keeps both flags,
      /// while going from 5 to 7 stores 7 and clears both flags.
      /// </summary>
      public int OrgId
      {
        get { return _orgId; }
        set
        {
          // The equality guard means that repeated assignments of the same id never force data to
          // be filled again.
          if (_orgId != value)
          {
            _orgId = value;
            // Both flags are cleared only after the new id is stored, so anyone reading OrgId
            // after seeing a false flag gets the new value.
            Init_FillGridView = false;
            Init_RefreshVehiclesList = false;
          }
        }
      }
      /// <summary>
      /// Starts at 0, so assigning 0 to a fresh cache is treated as no change and leaves the flags
      /// as they are (already false).
      /// </summary>
      private int _orgId = 0;
    }

    #endregion I N N E R

    private OrgUnitObj mActUnit;

    /// <summary>
    /// A bool field with no initializer, so it is false until something sets it.
    /// </summary>
    private bool AccessToEditGranted;

    /// <summary>
    /// Created empty at construction, so code iterating it sees zero items instead of a null
    /// reference.
    /// </summary>
    private List<BaseVehicleEx> mVehiclesList = new List<BaseVehicleEx>();

    /// <summary>
    /// A second BaseVehicleEx list, kept apart from mVehiclesList and also created empty.
    /// </summary>
    private List<BaseVehicleEx> mTabList = new List<BaseVehicleEx>();

    /// <summary>
    /// False by default, as the field has no initializer.
    /// </summary>
    private bool mShowArchived;

    /// <summary>
    /// Null until the last line of the constructor assigns a new VehicleExComparer.
    /// </summary>
    private VehicleExComparer VehicleComparer;

    /// <summary>
    /// Starts as an empty string instead of null, so string operations on it need no null check.
    /// </summary>
    private string mFilterTxt = "";

    /// <summary>
    /// Starts at -1, which is not a valid DataGridView column index, so it marks that no column is
    /// set.
    /// </summary>
    private int mColumnIndex = -1;

    /// <summary>
    /// Set in the constructor to a red, size 7 font with whole-number formatting and 1-pixel
    /// padding.
    /// </summary>
    private DataGridViewCellStyle mRedStyle = new DataGridViewCellStyle();

    /// <summary>
    /// Only its background is changed in the constructor, to an opaque pale yellow; every other
    /// property keeps its default.
    /// </summary>
    private DataGridViewCellStyle mYellowStyle = new DataGridViewCellStyle();

    /// <summary>
    /// Set in the constructor to a black, size 8.25 font in the grid's font family.
    /// </summary>
    private DataGridViewCellStyle mDefStyle = new DataGridViewCellStyle();

    /// <summary>
    /// Like mColumnIndex, it starts at -1, an index no grid column can have.
    /// </summary>
    int FindColumnIdx = -1;

    /// <summary>
    /// Configured in the constructor: no close button, tip on top, topmost, fixed size, HTML
    /// content and two event handlers.
    /// </summary>
    private ToolTipBalloon mTT = new ToolTipBalloon();

    /// <summary>
    /// An empty set of ints at construction. As a HashSet it keeps each value only once, however
    /// often it is added.
    /// </summary>
    HashSet<int> HashColumnsNew = new HashSet<int>();

    /// <summary>
    /// Read-only access to the single cache instance; callers change the cache's contents, never
    /// the reference.
    /// </summary>
    public FCardCaches Caches { get { return mCaches; } }

    /// <summary>
    /// Created with the form, so Caches is never null.
    /// </summary>
    FCardCaches mCaches = new FCardCaches();

    /// <summary>
    /// Starts true, before any grid work has run.
    /// </summary>
    bool IsColumnRefreshing = true;

    /// <summary>
    /// The order matters: InitializeComponent must run first, because every later line reads or
    /// sets designer controls, for example Grid.Font when the cell styles are built.
    /// </summary>
    public FCardCars()
    {
      InitializeComponent();
      ChangeColors();
      Localize();
      // Each edit button gets a distinct integer Tag: Id 0, Tags 1, Info 2, Fuel 3, Operators 4.
      // This lets a handler shared by the buttons tell them apart by value.
      BtnEditTags.Tag = 1;
      BtnEditOperators.Tag = 4;
      BtnEditFuel.Tag = 3;
      BtnEditInfo.Tag = 2;
      BtnEditId.Tag = 0;
      EnableButtons(false);
      // The find-in-column control is hidden from the start.
      FindInCol.Visible = false;
      // Double buffering paints the form off screen first, which reduces flicker when large areas
      // redraw.
      this.DoubleBuffered = true;

      // True only for the SAP and FOLadmin levels. Every other level, Korpo1 included, hides the
      // navigation button and the four context-menu items below.
      bool mfol = AGS.Glob.User.UserLevel == EUserRightLevel.SAP || AGS.Glob.User.UserLevel == EUserRightLevel.FOLadmin;
      BItem_Go.Visible = mfol;
      MO_StripMI.Visible = mfol;
      Dev_StripMI.Visible = mfol;
      CarOld_StripMI.Visible = mfol;
      FSyncCounter_StripMI.Visible = mfol;

      // The whole context menu strip is gated by the same two rights levels.
      NewContextMenuStrip1.Visible = mfol;

      // The tab headers are hidden, so the user cannot click between the tabs and only code
      // chooses the page.
      TabControl1.TabsVisible = false;
      // The setting is read with false as its default, so the old view page is shown only when the
      // value is true; otherwise the new page is selected.
      if (AGS.Config.GetValue("/Main/CardFiles/OldViewCars", false))
      {
        TabControl1.SelectedTab = TabItemOld;
      }
      else
      {
        TabControl1.SelectedTab = TabItemNew;
      }

      ViewButtonsImages();

      NewContextMenuStrip1.Close();

      // Typing in the search box and choosing a different column in its combo both lead to the
      // form's own filter handlers.
      FindMainNew.TBox_Find.TextChanged += new EventHandler(FindMain_TextChanged);
      FindMainNew.CBox_Columns.SelectedIndexChanged += new EventHandler(FindMain_ComboSelectedIndexChanged);

      // This test admits Korpo1 as well, so a Korpo1 user gets the user-specific column selector
      // even though the navigation items above stay hidden.
      if (AGS.Glob.User.UserLevel == EUserRightLevel.Korpo1 || AGS.Glob.User.UserLevel == EUserRightLevel.SAP || AGS.Glob.User.UserLevel == EUserRightLevel.FOLadmin)
      {
        Grid.EnableColumnsSelector(EDataGridViewXColumnsSelectorType.UserSpecific);
      }

      // The standard format "F0" shows numbers rounded with no decimals, so 12.7 appears as 13.
      mRedStyle.Format = "F0";
      mRedStyle.Padding = new Padding(1, 1, 1, 1);
      // Font sizes are fixed here, but the family follows the grid, so changing the grid font in
      // the designer changes the family of the red and default styles.
      mRedStyle.Font = new Font(Grid.Font.FontFamily.Name, 7F, FontStyle.Regular);
      mRedStyle.ForeColor = System.Drawing.Color.Red;

      // ARGB with alpha 255 is fully opaque; red 255, green 255 and blue 185 give a light yellow
      // background.
      mYellowStyle.BackColor = Color.FromArgb(255, 255, 255, 185);

      mDefStyle.Font = new Font(Grid.Font.FontFamily.Name, 8.25F);
      mDefStyle.ForeColor = System.Drawing.Color.Black;

      mTT.ShowCloseButton = false;
      mTT.TipPosition = eTipPosition.Top;
      mTT.TopMost = true;

      // The offset is computed from the Width the balloon has at this point. Width is set to 191
      // only a few lines below, so this value does not follow that later width.
      mTT.TipOffset = mTT.Width - 35;
      mTT.AutoCloseTimeOut = 0;
      // Closing the balloon and clicking its OK button each call a separate handler on this form.
      mTT.CloseButtonClick += new EventHandler(mTT_CloseButtonClick);
      mTT.OnClickOKBtn += new BalloonClickOKDelegate(mTT_OnClickOKBtn);
      // Rich-text markup: a bold size-10 heading split over two lines by a br tag.
      mTT.NewsHtml = "<b><font size='10'>Przełączanie pomiędzy <br>widokami</br></font></b>";

      // Fixed pixel size for the balloon, set after its content and event handlers.
      mTT.Height = 113;
      mTT.Width = 191;

      // Replaces the designer image with the Find16 image from the shared resources assembly.
      BISearchInChanges.Image = global::Torlafen.ResData.Properties.Resources.Find16;

      // Created last, so VehicleComparer stays null while the earlier constructor steps run.
      VehicleComparer = new VehicleExComparer();

    }

    #region designer fields

    /// <summary>
    /// A container that designer-generated code uses to hold components that must be disposed
    /// together with the form.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private DevComponents.DotNetBar.ButtonItem BItemAdd;
    private DevComponents.DotNetBar.ButtonItem BItemMod;
    private DevComponents.DotNetBar.ButtonItem BItemDel;
    private DevComponents.DotNetBar.ButtonItem BItemHelp;
    private Torlafen.CommonComp.ComboTreeUnits CBTreeUnits;
    private DevComponents.DotNetBar.PanelEx panelEx1;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.TextBox TBoxFilter;
    private System.Windows.Forms.Label label1;
    private DevComponents.DotNetBar.PanelEx panelEx2;
    private System.Windows.Forms.TextBox TextBoxMarka;
    private System.Windows.Forms.TextBox TBoxFuelAlg;
    private System.Windows.Forms.TextBox TBoxFuelCalc;
    private System.Windows.Forms.TextBox TBoxFuel;
    /// <summary>
    /// BtnEditTags through BtnEditInfo, and BtnEditId below, carry the integer Tags set in the
    /// constructor.
    /// </summary>
    private System.Windows.Forms.Button BtnEditTags;
    private System.Windows.Forms.Button BtnEditOperators;
    private System.Windows.Forms.Button BtnEditFuel;
    private System.Windows.Forms.Button BtnEditInfo;
    private System.Windows.Forms.TextBox TBoxTags;
    private Torlafen.Kernel.BevelLine BLineTags;
    private Torlafen.Kernel.BevelLine BLineOperator;
    private System.Windows.Forms.TextBox TBoxOperators;
    private System.Windows.Forms.TextBox TBoxModel;
    private System.Windows.Forms.TextBox TBoxOrgUnit;
    private Torlafen.Kernel.BevelLine BLineFuel;
    private Torlafen.Kernel.BevelLine BLineVehicle;
    private System.Windows.Forms.Button BtnEditId;
    private System.Windows.Forms.Label LabelFuelCalc;
    private System.Windows.Forms.Label LabelFuelAlg;
    private System.Windows.Forms.Label LabelFuel;
    private System.Windows.Forms.TextBox TBoxNoTanks;
    private System.Windows.Forms.Label LabelNoTanks;
    private System.Windows.Forms.TextBox TBoxRegNr;
    private System.Windows.Forms.TextBox TBoxInfo;
    private System.Windows.Forms.TextBox TBoxProdYear;
    private System.Windows.Forms.TextBox TBoxRegCard;
    private System.Windows.Forms.Label LabelRegNr;
    private System.Windows.Forms.Label LabelInfo;
    private System.Windows.Forms.Label LabelProdYear;
    private System.Windows.Forms.Label LabelRegCard;
    private System.Windows.Forms.Label LabelModel;
    private System.Windows.Forms.Label LabelTradeMark;
    private System.Windows.Forms.Label LabelUnit;
    private System.Windows.Forms.TextBox TBoxName;
    private System.Windows.Forms.TextBox TBoxNrEw;
    private System.Windows.Forms.Label LabelUniqName;
    private System.Windows.Forms.Label LabelNrEw;
    private Torlafen.Kernel.BevelLine BLineID;
    private DevComponents.DotNetBar.ButtonItem BItemSearch;
    private Torlafen.CommonComp.MObjectList VehiclesList;
    private System.Windows.Forms.TextBox TBoxCombustion;
    private System.Windows.Forms.Label LabelCombustion;
    private DevComponents.DotNetBar.ButtonItem BItemArchive;
    private DevComponents.DotNetBar.ButtonItem BItemArchived;
    private DevComponents.DotNetBar.ButtonItem BItemTemplate;
    private DevComponents.DotNetBar.ButtonItem BItemGoTo;
    private DevComponents.DotNetBar.ButtonItem BItemGoToMO;
    private DevComponents.DotNetBar.ButtonItem BItemGoToDev;
    private System.Windows.Forms.ContextMenuStrip ContextMenuStripGoTo;
    private System.Windows.Forms.ToolStripMenuItem StripMenuDev;
    private System.Windows.Forms.ToolStripMenuItem StripMenuMO;
    private System.Windows.Forms.TextBox TBoxWarrantyCard;
    private System.Windows.Forms.Label LabelWarrantyCard;
    private System.Windows.Forms.TextBox TBoxVin;
    private System.Windows.Forms.Label LabelVin;
    private System.Windows.Forms.TextBox TBoxEngineNr;
    private System.Windows.Forms.Label LabelEngineNr;
    private System.Windows.Forms.TextBox TBoxFuelCard;
    private System.Windows.Forms.Label LabelFuelCardShort;
    private System.Windows.Forms.TextBox TBoxMaxSpeed;
    private System.Windows.Forms.Label LabelMaxSpeed;
    private System.Windows.Forms.TextBox TBoxIdleSpeed;
    private System.Windows.Forms.Label LabelIdleSpeed;
    private System.Windows.Forms.TextBox TBoxEngineSpeedMax;
    private System.Windows.Forms.Label LabelEngineSpeedMax;
    private System.Windows.Forms.TextBox TBoxCarAdmin;
    private System.Windows.Forms.Label label2;
    private DevComponents.DotNetBar.ButtonItem BIEksport;
    private DevComponents.DotNetBar.ButtonItem BIExcel;
    private DevComponents.DotNetBar.ButtonItem BICsv;
    private System.Windows.Forms.TextBox TBoxEPPStop;
    private System.Windows.Forms.Label LabelEPPTo;
    private System.Windows.Forms.TextBox TBoxEPPStart;
    private System.Windows.Forms.Label LabelEPPFrom;
    private System.Windows.Forms.TextBox TBoxEngineCapacity;
    private System.Windows.Forms.Label LabelEngineCapacity;
    private DevComponents.DotNetBar.ButtonItem BItemKmRate;
    private System.Windows.Forms.TextBox TBoxInsurance;
    private System.Windows.Forms.Label LabInsurance;
    /// <summary>
    /// Holds the two view pages, TabItemNew and TabItemOld. Its headers are hidden in the
    /// constructor, so only code switches between them.
    /// </summary>
    private DevComponents.DotNetBar.SuperTabControl TabControl1;
    private DevComponents.DotNetBar.SuperTabControlPanel superTabControlPanel2;
    private DevComponents.DotNetBar.SuperTabItem TabItemNew;
    private DevComponents.DotNetBar.SuperTabControlPanel superTabControlPanel1;
    private DevComponents.DotNetBar.SuperTabItem TabItemOld;
    private DevComponents.DotNetBar.LabelItem labelItem15;
    private DevComponents.DotNetBar.LabelItem labelItem9;
    private DevComponents.DotNetBar.ButtonItem btnDay;
    private DevComponents.DotNetBar.LabelItem labelItem3;
    private DevComponents.DotNetBar.ButtonItem btnWeek;
    private DevComponents.DotNetBar.LabelItem labelItem12;
    private DevComponents.DotNetBar.ButtonItem btnMonth;
    private DevComponents.DotNetBar.LabelItem labelItem13;
    private DevComponents.DotNetBar.ButtonItem btnYear;
    private DevComponents.DotNetBar.LabelItem labelItem14;
    private DevComponents.DotNetBar.ButtonItem btnTimeLine;
    private DevComponents.DotNetBar.LabelItem labelItem1;
    private DevComponents.DotNetBar.LabelItem LabelItemSelCar;
    private DevComponents.DotNetBar.PanelEx panelEx3;
    private DevComponents.DotNetBar.PanelEx panelEx4;
    private DevComponents.DotNetBar.PanelEx panelEx5;
    private DevComponents.DotNetBar.PanelEx panelEx6;
    /// <summary>
    /// The grid whose font family the constructor reuses for the red and default cell styles. Only
    /// the Korpo1, SAP and FOLadmin levels get a column selector on it.
    /// </summary>
    private DevComponents.DotNetBar.Controls.DataGridViewX Grid;
    private DevComponents.DotNetBar.Bar ToolNewBar;
    private DevComponents.DotNetBar.ButtonItem buttonItem15;
    private DevComponents.DotNetBar.Bar bar1;
    private DevComponents.DotNetBar.ButtonItem BINewAdd;
    private DevComponents.DotNetBar.ButtonItem BINewMod;
    private DevComponents.DotNetBar.ButtonItem BINewDel;
    private DevComponents.DotNetBar.ButtonItem BINewArchive;
    private DevComponents.DotNetBar.ButtonItem BINewImport;
    private DevComponents.DotNetBar.ButtonItem BItemHelp2;
    private DevComponents.DotNetBar.TextBoxItem textBoxItem1;
    private DevComponents.DotNetBar.LabelItem LabelFind;
    /// <summary>
    /// Hidden in the constructor right after the buttons are disabled.
    /// </summary>
    private Torlafen.CommonComp.FindInColumn FindInCol;
    /// <summary>
    /// Visible only when the user level is SAP or FOLadmin.
    /// </summary>
    private System.Windows.Forms.ContextMenuStrip NewContextMenuStrip1;
    private System.Windows.Forms.ToolStripMenuItem FindStripMI;
    /// <summary>
    /// MO_StripMI, Dev_StripMI, CarOld_StripMI and FSyncCounter_StripMI share the SAP/FOLadmin
    /// visibility rule set in the constructor.
    /// </summary>
    private System.Windows.Forms.ToolStripMenuItem MO_StripMI;
    private System.Windows.Forms.ToolStripMenuItem Dev_StripMI;
    private System.Windows.Forms.ToolStripMenuItem CarOld_StripMI;
    /// <summary>
    /// Shown only for the SAP and FOLadmin levels, the same rule as the restricted menu items.
    /// </summary>
    private DevComponents.DotNetBar.ButtonItem BItem_Go;
    private DevComponents.DotNetBar.ButtonItem MOItem_Go;
    private DevComponents.DotNetBar.ButtonItem DevItem_Go;
    private DevComponents.DotNetBar.ButtonItem CarOldItem_Go;
    private DevComponents.DotNetBar.ButtonItem BItemShowEmptyFields;
    private DevComponents.DotNetBar.ButtonItem BINewGoToArchive;
    private DevComponents.DotNetBar.ButtonItem BINewExport;
    private DevComponents.DotNetBar.ButtonItem BINewExportXLS;
    private DevComponents.DotNetBar.ButtonItem BINewExportCSV;
    private System.Windows.Forms.SaveFileDialog saveFileDialog1;
    private DevComponents.DotNetBar.ExpandableSplitter expandableSplitter1;
    private DevComponents.DotNetBar.LabelItem LabelSep1;
    private DevComponents.DotNetBar.LabelItem LabelSep2;
    private DevComponents.DotNetBar.LabelItem labelItem2;
    private DevComponents.DotNetBar.LabelItem LabelSep3;
    private DevComponents.DotNetBar.LabelItem LabelSep4;
    private DevComponents.Editors.ComboItem comboItem1;
    private DevComponents.Editors.ComboItem comboItem2;
    private DevComponents.Editors.ComboItem comboItem3;
    private DevComponents.DotNetBar.ControlContainerItem controlContainerItem2;
    private DevComponents.DotNetBar.ControlContainerItem controlContainerItem3;
    private DevComponents.DotNetBar.ControlContainerItem controlContainerItem4;
    private DevComponents.DotNetBar.ControlContainerItem controlContainerItem1;
    /// <summary>
    /// Its TBox_Find text changes and its CBox_Columns selection changes are routed to the form's
    /// find handlers in the constructor.
    /// </summary>
    private FindSpecial FindMainNew;
    private DevComponents.DotNetBar.ControlContainerItem controlContainerItem5;
    private DevComponents.DotNetBar.ControlContainerItem controlContainerItem6;
    private System.Windows.Forms.ToolStripMenuItem StripMenuFVehicleFleet;
    private System.Windows.Forms.ToolStripMenuItem FVehicleFleet_StripMI;
    private DevComponents.DotNetBar.ButtonItem BICarsViewTab;
    private DevComponents.DotNetBar.ButtonItem BICarsViewCar;
    private DevComponents.DotNetBar.ButtonItem BICarsViewTab2;
    private DevComponents.DotNetBar.ButtonItem BICarsViewCar2;
    private System.Windows.Forms.PictureBox pictureBox1;
    private System.Windows.Forms.ToolStripMenuItem FSyncCounter_StripMI;
    private DevComponents.DotNetBar.ButtonItem buttonItem1;
    private DevComponents.DotNetBar.ButtonItem BINewAddWiz;
    /// <summary>
    /// Its image is assigned in the constructor from the shared resources rather than in the
    /// designer.
    /// </summary>
    private DevComponents.DotNetBar.ButtonItem BISearchInChanges;
    private DevComponents.DotNetBar.ButtonItem btnSelectColumns;
    private DevComponents.DotNetBar.LabelItem LabelSep5;
    /// <summary>
    /// A run of text columns built by the designer; each field name ends in a name part such as
    /// UniqName or Vin.
    /// </summary>
    private System.Windows.Forms.DataGridViewTextBoxColumn C_UniqName;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_Vin;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_GlobalID;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_IdMark;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_IdModel;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_IdOwner;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_ProdYear;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_RegistrationCard;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_RegistrationNr;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_RegistrationCountry;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_IdFuel;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_FuelTank;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_FuelCalc;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_Combustion;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_EngineNr;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_FuelCard;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_WarrantyCard;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_MaxSpeed;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_IdleEngSpeed;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_MaxEngSpeed;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_EngineCapacity;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_InsuranceNr;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_VehicleStatus;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_VehicleStatusDesc;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_SideNo;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_IdCarOwner;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_IdVehicleGroup;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_IdVehicleType;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_IdVehicleSubType;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_IdVehicleSubSubType;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_IdCarBody;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_FirsRegistryDate;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_EnginePower;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_DMC;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_Capacity;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_IdDriveType;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_Fuel1Capacity;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_Fuel1Name;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_Fuel2Capacity;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_Fuel2Name;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_BuyDate;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_SellDate;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_CRUNumber;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_WarrantyDate;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_WarrantyDistance;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_SeatsNo;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_SATNumber;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_ControlingNumber;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_IdMPK;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_OwnTransport;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_PrivilegedCar;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_KeyCar;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_ViaTOLL;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_IdVatType;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_IdEuroNorm;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_PrivateUse;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_IdRentFrom;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_IdRentTo;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_VehicleGPS;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_GPSInstallationDate;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_IdFuelLevelMeasureType;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_IdFuelUsageMeasureType;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_IdDistanceMeasureType;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_UDTNumber;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_IdRoadCardType;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_BusinessCardNumber;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_FuelPrecision;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_HaveTacho;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_SentGeoActive;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_CarAdmin;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_Operators;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_CarArea;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_DateLeasingStart;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_LeasingPeriod;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_LeasingDistanceLimit;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_LeasingPaymentPer1km;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_LeasingBackPaymentPer1km;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_EnvironmentalProtection;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_FkAccount;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_VatStart;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_VatOdometerStart;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_VatStop;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_VatOdometerStop;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_OwnTransportNumber;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_AdditionalDevices;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_Equipment;
    private System.Windows.Forms.DataGridViewTextBoxColumn C_Info;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColumnBusinessNumber;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDevicePin;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColumnRegisterSentGeo;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColumnRegisterEtoll;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColumnSendToEtoll;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDeviceSerialNr;

    #endregion designer fields
  }
}
