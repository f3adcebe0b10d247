/*
 * Shows the vehicles of the unit picked in the unit tree, the details of the chosen vehicle, and a
 * table of that vehicle's handover and return documents, one row per handover with its matching
 * return. Picking a unit fills the vehicle list. Picking a vehicle calls SetContent, which reads
 * the vehicle and calls RefreshList to query its documents, pair them in JoinDosuments and fill
 * the table. The active vehicle, the selected DocsPair held in mActPair and the rights in
 * mAccessGranted decide the state of the toolbar buttons and the context menu. Creating a document
 * opens FPropDocs, and deleting one uses BasePropertyDocDel; both end with RefreshList, so the
 * table and buttons follow the database.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Torlafen.Kernel;
using Torlafen.DBTools;
using FentaTo;
using Torlafen.DataTypes;
using Torlafen.LangTools;
using Torlafen.BaseForms;
using Torlafen.Utils;
using Torlafen.Plugins;

using XPTable.Models;

using System.Data.SqlClient;
using FentaTo.Log;

namespace Torlafen.FleetMgr
{
  using CardFiles = Torlafen.DataTypes.CardFiles;
  /// <summary>
  /// Summary description for FVehicleFleet.
  /// </summary>
  public class FVehicleFleet : CFBaseForm, ILocalizable, IFormPlugin, IFormInitialize
  {
    private System.ComponentModel.IContainer components;
    #region Explorer RibbonBar v2.10.1
    private DevComponents.DotNetBar.Bar ToolBar;
    private DevComponents.DotNetBar.ButtonItem BItemDocOut;
    private DevComponents.DotNetBar.ButtonItem BItemDocIn;
    private DevComponents.DotNetBar.ButtonItem BItemPrint;
    private DevComponents.DotNetBar.ButtonItem BItemHelp;
    private Torlafen.CommonComp.ComboTreeUnits CBTreeUnits;
    private DevComponents.DotNetBar.ControlContainerItem controlContainerItem1;
    #endregion
    private DevComponents.DotNetBar.PanelEx panelEx1;
    private Panel panel1;
    private TextBox TBoxFilter;
    private Label label1;
    private DevComponents.DotNetBar.ExpandableSplitter expandableSplitter1;
    private DevComponents.DotNetBar.PanelEx panelEx2;
    private TextBox TextBoxMarka;
    private Torlafen.Kernel.BevelLine BLineTags;
    private Torlafen.Kernel.BevelLine BLineVehicle;
    private TextBox TBoxRegNr;
    private Label LabelRegNr;
    private Label LabelTradeMark;
    private TextBox TBoxName;
    private TextBox TBoxNrEw;
    private Label LabelUniqName;
    private Label LabelNrEw;
    private Torlafen.Kernel.BevelLine BLineID;
    private Torlafen.CommonComp.MObjectList VehiclesList;
    private DevComponents.DotNetBar.ButtonItem BItemDel;
    private ContextMenuStrip ContextMenuDocs;
    private ToolStripMenuItem MnuNewDocIn;
    private ToolStripMenuItem MnuNewDocOut;
    private TextBox TBoxVin;
    private Label LabelVin;
    private TextBox TBoxEngineNr;
    private Label LabelEngineNr;
    internal DevComponents.DotNetBar.PanelEx panelEx3;
    internal GMarkupLabel TBoxEquip;
    private ToolStripSeparator toolStripSeparator2;
    private ToolStripMenuItem MnuDelDocOut;
    private ToolStripMenuItem MnuDelDocIn;
    private ToolStripSeparator toolStripSeparator3;
    private ToolStripMenuItem MnuPrnDocOut;
    private ToolStripMenuItem MnuPrnDocIn;
    private Table DocsList;
    private ColumnModel TableColumns;
    private ImageColumn ColIcon;
    private TextColumn ColUser;
    private TextColumn ColDocOut;
    private TextColumn ColDocIn;
    private TableModel TableRows;
    private ImageList ImageListDrivers;
    private DevComponents.DotNetBar.ButtonItem BItemConfig;
    private DevComponents.DotNetBar.ButtonItem BItemShortDocOut;
    private DevComponents.DotNetBar.ButtonItem BItemShortDocIn;
    
    /// <summary>
    /// One DocsPair per table row, in the same order. RefreshList clears it and JoinDosuments
    /// refills it; each row's Tag points at its element.
    /// </summary>
    private List<DocsPair> mDocs = new List<DocsPair>();
    /// <summary>
    /// Static, so every instance of the form reads and writes the same value through Info.
    /// </summary>
    private static FormInfo mFormInfo;
    /// <summary>
    /// Stays null until a unit is picked in the tree. While it is null, SetContent ignores requests
    /// and FillLViewVehicle empties the list.
    /// </summary>
    private OrgUnitObj mActUnit;
    /// <summary>
    /// Written only by SetGrants. Until that runs it stays false, so every document action stays
    /// disabled.
    /// </summary>
    private bool mAccessGranted;
    private DocsPair mActPair; // wierszem macierzystym jest PD-Wydanie
    /// <summary>
    /// Set only after a successful read in SetContent. It is passed to the document and print
    /// dialogs together with the document.
    /// </summary>
    private BaseVehicle mActVehicle;
    /// <summary>
    /// Pozwala na wykonywanie operacji na dokumentach po przekazaniu pojazdu;
    /// to znaczy po dodaniu protokołu zdania.
    /// </summary>
    private bool mUnlockDocs;

    public FVehicleFleet()
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();

      // Sets the button images as well as the colours. BItemConfig gets its image separately
      // below.
      ChangeColors();
      // Runs after InitializeComponent, so localized texts replace the designer's default texts
      // whenever a localizer is present.
      Localize();

      // Every document button starts disabled until a vehicle is shown.
      EnableButtons(false);

      // The order of these two images fixes the icon indexes used when filling the documents
      // table.
      ImageListDrivers.Images.Add(Properties.Resources.DriverActual16);
      ImageListDrivers.Images.Add(Properties.Resources.DriverArchive16);

      BItemConfig.Image = ResData.Properties.Resources.Config16;
      
      #region Torlafen.Gui.Plugin Mgr2 specific init code
      // Both document columns get the same renderer. Their cell text is the markup string built by
      // FormatDocument.
      ColDocOut.Renderer = new GTextRenderer(false);
      ColDocIn.Renderer = new GTextRenderer(false);
      
      // Read once at construction. Changing the setting takes effect for new instances of the form
      // only.
      mUnlockDocs = AGS.Config.GetValue("/FleetMgr/UnlockDocs", false);
      #endregion
    }

    public void Localize()
    {
      // With no localizer, every caption and header keeps its designer text, and no hints are
      // added.
      if(LC.Localizer != null)
      {
        /*
         * text : Zarządzanie mieniem
         * langid : FleetMgr.FVehicleFleetTitle
         * loctype: Form
         * gentype: Body
         * origwin: FVehicleFleet
         */ 
        this.Text = LC.Localizer["FleetMgr.FVehicleFleetTitle"];

        /*
         * text : ; OrigKey : Common.Search_
         * langid : CardFiles.CWTitleSearch
         * loctype: Win
         * gentype: control label
         * origwin: FVehicleFleet
         */
        label1.Text = LC.Localizer["Common.Search_"];

        /*
         * text : Dane ewidencyjne; OrigKey : CardFiles.CWTitlePgID 
         * langid : CardFiles.CWTitlePgID
         * loctype: Win
         * gentype: Title1 => Tytuły pól panelu
         * origwin: FVehicleFleet
         */
        this.BLineID.Text = LC.Localizer["CardFiles.CWTitlePgID"];

        /*
         * text : Nazwa;  OrigKey : CardFiles.LabelUniqName 
         * langid : CardFiles.LabelUniqName
         * loctype: Win
         * gentype: Label  => Etykiety obok pól
         * origwin: FVehicleFleet
         */
        LabelUniqName.Text = LC.Localizer["CardFiles.LabelUniqName"];

        /*
         * text : Nr ewid.;  OrigKey : CardFiles.LabelNrEw 
         * langid : CardFiles.LabelNrEw
         * loctype: Win
         * gentype: Label  => Etykiety obok pól
         * origwin: FVehicleFleet
         */
        LabelNrEw.Text = LC.Localizer["CardFiles.LabelNrEw"];

        /*
         * text : Wyposażenie dodatkowe;  OrigKey : FleetMgr.LTagList 
         * langid : FleetMgr.LTagList
         * loctype: Win
         * gentype: Title2 => Tytuły sekcji
         * origwin: FVehicleFleet
         */
        this.BLineTags.Text = LC.Localizer["FleetMgr.LTagList"];

        /*
         * text : Podstawowe informacje; OrigKey : CardFiles.CWTitlePgInfo 
         * langid : CardFiles.CWTitlePgInfo
         * loctype: Win
         * gentype: Title2 => Tytuły sekcji
         * origwin: FVehicleFleet
         */
        this.BLineVehicle.Text = LC.Localizer["CardFiles.CWTitlePgInfo"];

        /*
         * text : Marka, model;  OrigKey : CardFiles.LabelTradeMark 
         * langid : CardFiles.LabelTradeMark
         * loctype: Win
         * gentype: Label  => Etykiety obok pól
         * origwin: FVehicleFleet
         */
        LabelTradeMark.Text = LC.Localizer["CardFiles.LabelTradeMark"];

        /*
         * text : Nr rej.;  OrigKey : CardFiles.LabelRegNr 
         * langid : CardFiles.LabelRegNr
         * loctype: Win
         * gentype: Label  => Etykiety obok pól
         * origwin: FVehicleFleet
         */
        LabelRegNr.Text = LC.Localizer["CardFiles.LabelRegNr"];

        /*
         * text : VIN;  OrigKey : CardFiles.LabelVin 
         * langid : CardFiles.LabelVin
         * loctype: Win
         * gentype: Label  => Etykiety obok pól
         * origwin: FVehicleFleet
         */
        LabelVin.Text = LC.Localizer["CardFiles.LabelVin"];

        /*
         * text : Nr silnika;  OrigKey : CardFiles.LabelEngineNr 
         * langid : CardFiles.LabelEngineNr
         * loctype: Win
         * gentype: Label  => Etykiety obok pól
         * origwin: FVehicleFleet
         */
        LabelEngineNr.Text = LC.Localizer["CardFiles.LabelEngineNr"];

        // The headers of the three text columns in the documents table.
        this.ColUser.Text = LC.Localizer["FleetMgr.FpdLabelWorker"];

        this.ColDocOut.Text = LC.Localizer["FleetMgr.DocOutTitle"];


        this.ColDocIn.Text = LC.Localizer["FleetMgr.DocInTitle"];

        /*
         * text : Nowy      ; OrigKey : FleetMgr.DocOutTitle
         * langid : FleetMgr.DocOutHint
         * loctype: Win
         * gentype: Hint =>Wszystkie Podpowiedzi 
         * origwin: FVehicleFleet
         */
        this.AddHint(BItemDocOut, LC.Localizer["FleetMgr.DocOutTitle"], "", LC.Localizer["FleetMgr.DocOutHint"]);

        /*
         * text : Drukuj   ; OrigKey : FleetMgr.PrintTitle
         * langid : FleetMgr.PrintHint
         * loctype: Win
         * gentype: Hint =>Wszystkie Podpowiedzi 
         * origwin: FVehicleFleet
         */
        this.AddHint(BItemPrint, LC.Localizer["FleetMgr.PrintTitle"], "", LC.Localizer["FleetMgr.PrintHint"]);

        /*
         * text : Przyjmij ; OrigKey : FleetMgr.DocInTitle
         * langid : FleetMgr.DocInCarHint
         * loctype: Win
         * gentype: Hint =>Wszystkie Podpowiedzi 
         * origwin: FVehicleFleet
         */
        this.AddHint(BItemDocIn, LC.Localizer["FleetMgr.DocInTitle"], "", LC.Localizer["FleetMgr.DocInCarHint"]);

        /*
         * text : Pomoc; OrigKey : CardFiles.HelpTitle 
         * langid : CardFiles.HelpHint
         * loctype: Win
         * gentype: Hint =>Wszystkie Podpowiedzi 
         * origwin: FVehicleFleet
         */
        this.AddHint(BItemHelp, LC.Localizer["CardFiles.HelpTitle"], "", LC.Localizer["CardFiles.HelpHint"]);

        /*
         * text : Drzewo; OrigKey : CardFiles.TreeUnitsTitle 
         * langid : CardFiles.TreeUnitsHint
         * loctype: Win
         * gentype: Hint =>Wszystkie Podpowiedzi 
         * origwin: FVehicleFleet
         */
        this.AddHint(CBTreeUnits, LC.Localizer["CardFiles.TreeUnitsTitle"], "", LC.Localizer["CardFiles.TreeUnitsHint"]);

        /*
         * text : Filtr; OrigKey : CardFiles.FilterTitle 
         * langid : CardFiles.TBoxFilterHint
         * loctype: Win
         * gentype: Hint =>Wszystkie Podpowiedzi 
         * origwin: FVehicleFleet
         */
        this.AddHint(TBoxFilter, LC.Localizer["CardFiles.FilterTitle"], "", LC.Localizer["CardFiles.TBoxFilterHint"]);
        // The delete button hint, built from the title and hint keys in the same way as the hints
        // above.
        this.AddHint(BItemDel, LC.Localizer["FleetMgr.DelTitle"], "", LC.Localizer["FleetMgr.DelHint"]);
      }
    }

    #region IFormPlugin Members

    /// <summary>
    /// The backing field is static, so all instances of this form share the same FormInfo.
    /// </summary>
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
    /// Returns the form's own window icon.
    /// </summary>
    public System.Drawing.Icon FormIcon
    {          
      get
      {
        return Icon;
      }
    }
        
    /// <summary>
    /// Provides no images, so callers get null.
    /// </summary>
    public Dictionary<EFormImage, Image> FormImages
    {          
      get
      {
        return null;
      }
    }

    /// <summary>
    /// Reports no state; callers always get null.
    /// </summary>
    public override ContentNotifyArgs ActState
    {
      get
      {
        return null;
      }
    }
            
    #endregion // IFormPlugin Members
    #region IFormInitialize Members

    public bool InitContent()
    {
      // The tree is refreshed first, so that the vehicle list is filled for whatever unit is
      // current. If no unit is chosen, FillLViewVehicle only empties the list.
      CBTreeUnits.RefreshTree();
      FillLViewVehicle();
      // Returns true unconditionally.
      return true;
    }

    /// <summary>
    /// Ignored for a negative id or when no unit is chosen. mActVehicle and the buttons change only
    /// after the vehicle read succeeds.
    /// </summary>
    public void SetContent(int id)
    {
      if(id < 0 || mActUnit == null )
        return ;
      
      // ActIndex holds the vehicle id that every document action uses later.
      ActIndex = id;
      BaseVehicleRead vehicle = new BaseVehicleRead();
      if (vehicle.Read(id))
      {
        // Tags are read only after the main record read succeeds.
        vehicle.ReadTags(id);
        
        TBoxName.Text = vehicle.UniqName;
        TBoxNrEw.Text = vehicle.GlobalID;
        // Nullable vehicle fields are turned into text through vehicle.ToString, not by reading
        // .Value.
        TBoxRegNr.Text = vehicle.ToString(vehicle.RegistrationNr);
        // Brand and model are joined with one space. If one of them is empty, the text keeps a
        // leading or trailing space.
        TextBoxMarka.Text = string.Format("{0} {1}", vehicle.ToString(vehicle.TradeMark),
          vehicle.ToString(vehicle.ModelName));
        TBoxVin.Text = vehicle.ToString(vehicle.Vin);
        TBoxEngineNr.Text = vehicle.ToString(vehicle.EngineNr);

        // Loads the documents table for this vehicle. -1 asks for no particular row to be
        // selected.
        RefreshList(ActIndex, -1);

        // Runs after RefreshList, so CanCreateOutDoc sees the rows of the new vehicle.
        EnableButtons(true);
        mActVehicle = vehicle;
      }
    }
    #endregion
    /// <summary>
    /// Resets the detail panel to no vehicle and reports ActIndex -1 through ContentNotify.
    /// </summary>
    private void ClearContent()
    {
      TBoxName.Text = "";
      TBoxNrEw.Text = "";
      TBoxRegNr.Text = "";
      TextBoxMarka.Text = "";
      TBoxVin.Text = "";
      TBoxEngineNr.Text = "";

      TBoxEquip.Text = "";

      ActIndex = -1;
      
      mActPair = null;
      mActVehicle = null;

      EnableButtons(false);
      // The count reported is the number of vehicle rows still in the list, not zero.
      ObjectCount = VehiclesList.RowCount;
      if(ContentNotify != null)
      {
        // Listeners receive ActIndex -1 together with RecordChanged, which tells them that nothing
        // is shown.
        ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.RecordChanged, ObjectCount));
      }
    }
    /// <summary>
    /// With no unit the list is emptied and nothing is reported.
    /// </summary>
    private void FillLViewVehicle()
    {
      if(mActUnit == null)
      {
        VehiclesList.ClearList();
        ObjectCount = 0;
        return;
      }

      // Only vehicles of type MOTypes.OrdinaryCars belonging to the unit's Index are loaded.
      VehiclesList.RefreshList( mActUnit.Index, MOTypes.OrdinaryCars);
      // ObjectCount follows the list, so with an active filter it is the number of rows that pass
      // the filter.
      ObjectCount = VehiclesList.RowCount;
      if(ContentNotify != null)
      {
        ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.TotalRecords, ObjectCount));
      }
    }

    /// <summary>
    /// Owner reload requests are ignored. The lists are rebuilt for changes coming from another
    /// application token or from the Drivers card file, and the previously selected vehicle is
    /// reselected afterwards.
    /// </summary>
    public override void RefreshContent(ERefreshReason reason, RefreshArgs param)
    {
      // The base class is always called first, including for the owner reasons that return early
      // below.
      base.RefreshContent (reason, param);

      if(reason == ERefreshReason.ReloadOWner || reason == ERefreshReason.ForceOWner)
        return;
      
      // Changes that come from this application's own token are skipped, except those from the
      // Drivers card file, which always cause a reload.
      if(param.Token != AGS.ApplicationToken || param.CardFile == CardFiles.Drivers)
      {
        // Saved before the reload, because refilling the list can change the selection and
        // ActIndex.
        int prevSelection = ActIndex;
        if(mActUnit != null)
          CBTreeUnits.RefreshTree(mActUnit.Index);
        else
          CBTreeUnits.RefreshTree();
        FillLViewVehicle();
        // Reselects the earlier vehicle by its id after the list is rebuilt.
        VehiclesList.SelectedVehicle = prevSelection;
      }
    }
    #region interfejs i metody formy
    /// <summary>
    /// There are two policies. When UnlockDocs is set, handover and return are available whenever
    /// the user has full rights. Otherwise a new handover needs every row already returned, and a
    /// return needs a selected pair that has a handover but no return yet. Delete always needs a
    /// selected pair.
    /// </summary>
    private void EnableButtons(bool enabled)
    {
      bool hasChild = true;
      if(mUnlockDocs)
      {
        // Under this policy a handover can be created even while an earlier handover has no return
        // yet.
        BItemDocOut.Enabled = BItemShortDocOut.Enabled = enabled && mAccessGranted && hasChild;
        BItemPrint.Enabled = enabled && mAccessGranted;
        BItemDocIn.Enabled = BItemShortDocIn.Enabled = enabled && mAccessGranted;
        BItemDel.Enabled = enabled && mAccessGranted && hasChild && mActPair != null;
      }
      else
      {
        // CanCreateOutDoc scans the rows currently in the table, so this result is correct only
        // after the table has been filled for the current vehicle.
        BItemDocOut.Enabled = BItemShortDocOut.Enabled = enabled && mAccessGranted && hasChild && CanCreateOutDoc();
        BItemPrint.Enabled = enabled && mAccessGranted;
        // The return button needs the selected row to have a handover waiting for its return. A
        // row with a return already filled in disables it.
        BItemDocIn.Enabled = BItemShortDocIn.Enabled = enabled && mAccessGranted && hasChild && mActPair != null && mActPair.DocIn == null;
        BItemDel.Enabled = enabled && mAccessGranted && hasChild && mActPair != null;
      }
    }

    /// <summary>
    /// Returns false as soon as any row still lacks a return document. An empty table gives true,
    /// so the first handover of a vehicle is allowed.
    /// </summary>
    private bool CanCreateOutDoc()
    {
      foreach (Row row in DocsList.TableModel.Rows)
      {
        // Every row that RefreshList adds has its Tag set to a DocsPair.
        DocsPair pair = row.Tag as DocsPair;
        if(pair.DocIn == null)
          return false;
      }
      return true;
    }

    private void ShowModForm(int tabNr)
    {
      if(ActIndex < 0)
        return;

    }

    private void ChangeColors()
    {
      TBoxName.BackColor =
        TBoxNrEw.BackColor = 
        TBoxRegNr.BackColor = TextBoxMarka.BackColor = 
        AGS.Const.TextBoxBgColor;

      VehiclesList.BackColor = AGS.Const.ListBgColor;

      TBoxEngineNr.BackColor = TBoxVin.BackColor = AGS.Const.TextBoxBgColor;

      BItemDocOut.Image = Properties.Resources.CarTake16;
      BItemDocIn.Image = Properties.Resources.CarReturn16;
      BItemPrint.Image = ResData.Properties.Resources.Printer16;
      BItemDel.Image = ResData.Properties.Resources.Delete16;
      BItemHelp.Image = ResData.Properties.Resources.Info16;
    }

    /// <summary>
    /// Only full edit rights allow document operations. The result is always true.
    /// </summary>
    public override bool SetGrants(EUserRightLevel level)
    {
      // The level argument is not used. Rights come from the user's access to this form's static
      // Info, so Info must be set before this call.
      EObjectRights objR = AGS.Glob.User.HasAccessToEditForm(Info);
      mAccessGranted = (objR == EObjectRights.Full );

      return true;
    }
    #endregion

    private void BItemDocOut_Click(object sender, System.EventArgs e)
    {
      // The full and short toolbar buttons differ only in the shortMode flag passed to FPropDocs.
      NewOutDocument(false);
    }
    private void BItemDocIn_Click(object sender, System.EventArgs e)
    {
      NewInDocument(false);
    }

    private void BItemShortDocOut_Click(object sender, EventArgs e)
    {
      NewOutDocument(true);
    }

    private void BItemShortDocIn_Click(object sender, EventArgs e)
    {
      NewInDocument(true);
    }

    /// <summary>
    /// A new handover is created for the current vehicle with no predecessor document.
    /// </summary>
    private void NewOutDocument(bool shortMode)
    {
      if(ActIndex < 0)
        return;
      
      // The new document gets the current user, the vehicle in ActIndex, and no predecessor.
      BasePropertyDocSave propDoc = new BasePropertyDocSave(EDocType.PD_Wydanie,
        AGS.Glob.User.IdUser, ActIndex, null);
      ShowDocument(propDoc, shortMode);
    }

    /// <summary>
    /// The return is created with the selected handover as its predecessor, which is what later
    /// pairs them into one row.
    /// </summary>
    private void NewInDocument(bool shortMode)
    {
      if(ActIndex < 0 || mActPair == null || mActPair.DocOut == null)
        return;

      // Passing the selected handover as predecessor is what lets GetDocIn find this return later
      // and join it to the handover's row.
      BasePropertyDocSave propDoc = new BasePropertyDocSave(EDocType.PD_Zdanie,
        AGS.Glob.User.IdUser, ActIndex, mActPair.DocOut);
      ShowDocument(propDoc, shortMode);
    }

    /// <summary>
    /// After OK the list is reloaded with the new document id, so its row becomes selected.
    /// </summary>
    private void ShowDocument(BasePropertyDoc doc, bool shortMode)
    {
      // The dialog is initialised before content is set, and it receives the vehicle read in
      // SetContent.
      FPropDocs fForm = new FPropDocs(shortMode);
      fForm.InitContent();
      fForm.SetContent(doc, mActVehicle);

      if(fForm.ShowDialog() == DialogResult.OK)
      {
        // The id is read from the same doc instance that was given to the dialog, and RefreshList
        // uses it to select the matching row.
        RefreshList(ActIndex, doc.IdPropertyDoc.Value);
      }
    }

    private void BItemPrint_Click(object sender, System.EventArgs e)
    {
    }

    /// <summary>
    /// The return is deleted before the handover. The handover is removed only if the return was
    /// deleted or never existed, so a handover is never left with an orphaned return. The list is
    /// reloaded if either deletion succeeded.
    /// </summary>
    private void BItemDel_Click(object sender, System.EventArgs e)
    {
      if(mActPair == null)
        return;

      // A Yes answer removes both documents of the row. The context menu deletes only one of them.
      DialogResult dr = TorlafenMessageBox.Show(Torlafen.LangTools.LC.Localizer["FleetMgr.QDelDocOutIn"],
        Torlafen.LangTools.LC.Localizer["Messages.Question"], MessageBoxButtons.YesNo, MessageBoxIconA.Question);
      if(dr == DialogResult.Yes)
      {
        bool deleted = false;
        bool deleted2 = false;
        if(mActPair.DocIn != null)
          deleted = new BasePropertyDocDel(mActPair.DocIn.IdPropertyDoc.Value).Save();

        // For a standalone return, DocOut is null, so only the return is removed.
        if((deleted || mActPair.DocIn == null) && mActPair.DocOut != null)
          deleted2 = new BasePropertyDocDel(mActPair.DocOut.IdPropertyDoc.Value).Save();
        // Both flags are already computed, so | and || give the same result here.
        if(deleted | deleted2)
          RefreshList(ActIndex, -1);
      }
    }
    private void LogoButtons_ClickHelp(object sender, EventArgs e)
    {
      // Opens help under this form's name.
      AGS.ShowHelp(this, "FVehicleFleet");
    }

    private void MnuNewDocOut_Click(object sender, EventArgs e)
    {
      NewOutDocument(false);
    }

    private void MnuNewDocIn_Click(object sender, EventArgs e)
    {
      NewInDocument(false);
    }

    private void MnuDelDocOut_Click(object sender, EventArgs e)
    {
      // The menu item for this handler is enabled only when the row has no return. This handler
      // checks only that a handover exists.
      if(mActPair == null || mActPair.DocOut == null)
        return;

      DialogResult dr = TorlafenMessageBox.Show(Torlafen.LangTools.LC.Localizer["FleetMgr.QDelDocOut"],
        Torlafen.LangTools.LC.Localizer["Messages.Question"], MessageBoxButtons.YesNo, MessageBoxIconA.Question);
      if(dr == DialogResult.Yes)
      {
        // Only the handover is removed. The row is reloaded with nothing specific selected.
        BasePropertyDocDel pd = new BasePropertyDocDel(mActPair.DocOut.IdPropertyDoc.Value);
        if(pd.Save())
          RefreshList(ActIndex, -1);
      }
    }

    private void MnuDelDocIn_Click(object sender, EventArgs e)
    {
      if(mActPair == null || mActPair.DocIn == null)
        return;

      DialogResult dr = TorlafenMessageBox.Show(Torlafen.LangTools.LC.Localizer["FleetMgr.QDelDocIn"],
        Torlafen.LangTools.LC.Localizer["Messages.Question"], MessageBoxButtons.YesNo, MessageBoxIconA.Question);
      if(dr == DialogResult.Yes)
      {
        BasePropertyDocDel pd = new BasePropertyDocDel(mActPair.DocIn.IdPropertyDoc.Value);
        // After deleting a return, the remaining handover stays selected.
        if(pd.Save())
          RefreshList(ActIndex, mActPair.DocOut != null ? mActPair.DocOut.IdPropertyDoc.Value : -1);
      }
    }

    private void MnuPrnDocOut_Click(object sender, EventArgs e)
    {
      if(mActPair == null || mActPair.DocOut == null)
        return;

      // Print preview works on one document at a time, together with the shown vehicle.
      FPrintPreview fPP = new FPrintPreview();
      fPP.SetContent(mActPair.DocOut, mActVehicle);
      fPP.ShowDialog();
    }

    private void MnuPrnDocIn_Click(object sender, EventArgs e)
    {
      if(mActPair == null || mActPair.DocIn == null)
        return;

      FPrintPreview fPP = new FPrintPreview();
      fPP.SetContent(mActPair.DocIn, mActVehicle);
      fPP.ShowDialog();
    }

    #region Drzewo JO i  lista  pojazdów
    /// <summary>
    /// Changing the unit reloads its vehicles and clears the shown vehicle and documents state.
    /// </summary>
    private void AdvTreeJO_AfterNodeSelect(object sender, DevComponents.AdvTree.AdvTreeNodeEventArgs e)
    {
      // The new unit is stored before FillLViewVehicle reads it.
      mActUnit = CBTreeUnits.SelectedUnit;
      FillLViewVehicle();
      // The documents table and mDocs are cleared together, so that no row is left whose Tag
      // points at a removed pair.
      DocsList.TableModel.Clear();
      mDocs.Clear();
      // Runs last so that the RecordChanged notice carries the vehicle count of the new unit.
      ClearContent();
    }
    
    /// <summary>
    /// An empty selection keeps the current details.
    /// </summary>
    private void VehiclesList_SelectionChanged(object sender, XPTable.Events.SelectionEventArgs e)
    {
      // Clicks that leave no vehicle selected do not clear the details panel.
      if(e.NewSelectedIndicies.Length == 0)
        return;

      // SelectedVehicle supplies the id that SetContent reads.
      SetContent(VehiclesList.SelectedVehicle);
    }

    #endregion
    /// <summary>
    /// Handles an external request to show a car. The owner unit is selected first when it is
    /// positive. The filter is cleared so that the requested vehicle is visible. args.Index takes
    /// precedence over request.Idx when it is positive.
    /// </summary>
    public override void FormMessageProc(Form sender, FormMessageArgs args)
    {
      if(args.MessageType == EFormMessageType.ShowObject)
      {
        // The type is matched by its class name. The as cast below still guards against a
        // different class that has the same name.
        if(args.Params.GetType().Name.CompareTo("MsgSelectCar") == 0)
        {
          MsgSelectCar request = args.Params as MsgSelectCar;
          if(request == null)
            return;

          if(request.Owner > 0)
          {
            // Owner ids of zero or below leave the current unit as it is.
            CBTreeUnits.SelectedUnitId = request.Owner;
          }
          // Setting a different text raises TextChanged, which reapplies the now empty filter and
          // reports the new total.
          TBoxFilter.Text = "";
          // Example: args.Index 0 with request.Idx 17 selects vehicle 17. args.Index 5 selects 5
          // whatever request.Idx holds.
          VehiclesList.SelectedVehicle = (int)args.Index > 0 ? (int)args.Index : request.Idx;
          // Focuses column 1 of the selected row.
          VehiclesList.FocusedCell = new CellPos(VehiclesList.SelectedRow, 1);
          // Called explicitly so the details and documents load even when the selection change
          // raised no event.
          SetContent(VehiclesList.SelectedVehicle);
        }
      }
    }

    /// <summary>
    /// The filter is matched in lower case. The reported total is the filtered row count.
    /// </summary>
    private void TBoxFilter_TextChanged(object sender, EventArgs e)
    {
      // Only the filter text is lower-cased here. How rows are compared is left to
      // VehiclesList.Filter.
      VehiclesList.Filter(TBoxFilter.Text.ToLower());
      ObjectCount = VehiclesList.RowCount;
      if(ContentNotify != null)
      {
        ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.TotalRecords, ObjectCount));
      }
    }

    private void BItemConfig_Click(object sender, EventArgs e)
    {
      // Opens a separate configuration dialog. Nothing on this form is reloaded after it closes.
      FCarProtCfg fCfg = new FCarProtCfg();
      fCfg.InitContent();
      fCfg.ShowDialog();
    }

    /// <summary>
    /// The menu opens only over a selected row that carries a pair. Each item is enabled to match
    /// the documents that row actually has.
    /// </summary>
    private void ContextMenuDocs_Opening(object sender, System.ComponentModel.CancelEventArgs e)
    {
      // Even when the menu is cancelled, the item states below are still set.
      e.Cancel = !OpenMenu();
      // A return can be added only to a row whose handover has no return yet. Here ActIndex must
      // be above zero, while the toolbar actions accept zero.
      MnuNewDocIn.Enabled = mAccessGranted && ActIndex > 0 && mActPair != null
        && mActPair.DocOut != null && mActPair.DocIn == null;
      // The designer hides this item, so its enabled state shows only if it is made visible.
      MnuNewDocOut.Enabled = mAccessGranted && ActIndex > 0;
      // A handover can be deleted from the menu only while it has no return document.
      MnuDelDocOut.Enabled = mAccessGranted && mActPair != null && mActPair.DocOut != null && mActPair.DocIn == null;
      MnuDelDocIn.Enabled = mAccessGranted && mActPair != null && mActPair.DocIn != null;

      // Printing needs no edit rights, only a document in the row.
      MnuPrnDocOut.Enabled = mActPair != null && mActPair.DocOut != null;
      MnuPrnDocIn.Enabled = mActPair != null && mActPair.DocIn != null;
    }

    /// <summary>
    /// Returns false for an empty table, no selection, or an untagged first selected row.
    /// </summary>
    private bool OpenMenu()
    {
      // These checks run in order, so SelectedItems[0] is read only when at least one item is
      // selected.
      if(DocsList.TableModel.Rows.Count <= 0)
        return false;
      if(DocsList.TableModel.Selections.SelectedItems.Length < 1)
        return false;
      if(DocsList.TableModel.Selections.SelectedItems[0].Tag == null)
        return false;
      return true;
    }

    /// <summary>
    /// Buttons are re-evaluated on every selection change, because the return and delete buttons
    /// depend on the selected pair.
    /// </summary>
    private void propDocList1_SelectionChanged(object sender, XPTable.Events.SelectionEventArgs e)
    {
      if(SelectedPair != null)
      {
        // The pair is stored before the equipment text is built from it.
        mActPair = SelectedPair;
        TBoxEquip.Text = GetEquipment(mActPair.DocOut, mActPair.DocIn);
      }
      else
      {
        // No equipment text is cleared here, so the panel keeps the text of the last pair.
        mActPair = null;
      }
      EnableButtons(true); // szczególny przypadek gdy aktywne jest tylko BItemsDocOut (dociążenie i inne)
    }

    /// <summary>
    /// Zwraca listę nazw sposażenia wynikającego z border-dokumetów.
    /// </summary>
    /// <param name="docOut">Document wydania</param>
    /// <param name="docIn">Document przyjęcia</param>
    /// <returns></returns>
    private string GetEquipment(BasePropertyDoc docOut, BasePropertyDoc docIn)
    {
      // The equipment text marks differences between the two documents of a pair. When only one
      // document exists (add is true), every item is plain. When both exist, items listed in both
      // are plain and items in only one of them are bold. Example: out {3,5}, in {5,7} gives 3 in
      // bold, 5 plain and 7 in bold.
      int[] eout = docOut != null ? docOut.IdEquipment : null;
      // A null document adds no ids.
      int[] ein = docIn != null ? docIn.IdEquipment : null;
      // != binds tighter than ^, so add is true when exactly one of the two documents exists.
      bool add = docOut != null ^ docIn != null;

      // The equipment names come from a shared cache. If it is unavailable, the text is empty.
      VehicleEquipmentCache cache = AGS.CacheMgr.GetCache(CardFiles.VehicleEquipment, CacheRefreshType.ReloadOnce) 
        as VehicleEquipmentCache;
      if(cache == null)
        return "";

      // A pair is expected to hold at least one document. If neither has an equipment array, the
      // result is empty.
      if(eout == null && ein == null)
        return "";

      VehicleEquipmentObj tag;
      // Maps each equipment id to whether it appears in both documents.
      Dictionary<int, bool> inBoth = new Dictionary<int, bool>();
      // Only the first IdEquipmentCnt entries of the array count. Ids within the out document must
      // be distinct, because Dictionary.Add throws on a repeated key.
      if(eout != null && docOut.IdEquipmentCnt > 0)
      {
        for(int i=0; i<docOut.IdEquipmentCnt; i++)
          inBoth.Add(eout[i], false);
      }

      if(ein != null && docIn.IdEquipmentCnt > 0)
      {
        for(int i = 0; i < docIn.IdEquipmentCnt; i++)
        {
          // A key also present in the out document is flagged true, meaning it is in both
          // documents and shown plain.
          if(inBoth.ContainsKey(ein[i]))
            inBoth[ein[i]] = true;
          else
            inBoth.Add(ein[i], false);
        }
      }
      // The text follows the dictionary's enumeration order, not the order of the arrays.
      System.Text.StringBuilder result = new System.Text.StringBuilder(100);
      foreach (int key in inBoth.Keys)
      {
        // The cache is looked up by equipment id for each entry.
        tag = cache.GetItem(key);
        // The non-short-circuit | evaluates both operands. With bool operands the result equals
        // ||.
        if(inBoth[key] | add)
          result.AppendFormat("{0}; ", tag.Name);
        else
          result.AppendFormat("<b>{0}</b>; ", tag.Name);
      }
      // Every item ends with "; ", including the last one. Example: "Tow bar; Roof rack; ".
      return result.ToString();
    }

    private bool IsIn(int[] p, int id)
    {
      foreach (int i in p)
      {
        if(i == id) return true;
      }
      return false;
    }

    /// <summary>
    /// Zwraca element pary DocsPair, po którym nastąpiło kliknięcie; w przypadku, gdy wiersz
    /// jest wierszem nadrzędnym zwraca wiersz macierzysty
    /// </summary>
    public DocsPair SelectedPair
    {
      get
      {
        // Reads the table's own selection, not mActPair, so the value is current even before
        // selection handlers have run.
        if(DocsList.SelectedItems == null || DocsList.SelectedItems.Length == 0)
          return null;

        // Only the first selected row counts.
        Row row = DocsList.SelectedItems[0];
        if(row == null || row.Tag == null || !(row.Tag is DocsPair))
          return null;
        
        return (DocsPair)row.Tag;
      }
    }

    /// <summary>
    /// Produces markup for GMarkupLabel: number in bold, then place and local date, supervisor,
    /// then meter and fuel. Example: meter 12345 and fuel 45.6 give "12345 km, 46 l". The ", "
    /// appears only when both values are present, and an empty string is returned for a null
    /// document.
    /// </summary>
    private string FormatDocument(BasePropertyDoc doc, WorkersCache wc)
    {
      if(doc == null)
        return "";

      string sup = "";
      // The supervisor line is empty when the worker is not in the cache.
      WorkerCacheObj sw = wc.TryGetItem(doc.IdSupervisor.Value);
      if(sw != null)
        sup = sw.ToString();

      string fuel = doc.FuelLevel.IsNull ? "" : string.Format("{0:F0} l",
        doc.FuelLevel.Value);
      // F0 rounds to a whole number, so 12345.4 km becomes "12345 km".
      string meter = doc.Meter.IsNull ? "" : string.Format("{0:F0} km",
        doc.Meter.Value);
      string sepr = fuel.Length > 0 && meter.Length > 0 ? ", " : "";

      // Text values pass through GMarkupLabel.Normalize before they are placed in the markup.
      // Meter and fuel are built here and are inserted as they are.
      string s = string.Format("<p wrap='none'><b>{0}</b><br/>{2}; {1}<br/>{3}<br/>{4}{5}{6}</p>",
        GMarkupLabel.Normalize(doc.DocNrTxt.Value), 
        doc.Date.Value.ToLocalTime().ToString("yyyy-MM-dd HH:mm"),
        GMarkupLabel.Normalize(doc.Place.Value), 
        GMarkupLabel.Normalize(sup),
        meter, sepr, fuel);

      return s;
    }

    /// <summary>
    /// Builds one row per handover. A return with no PrevPropertyDoc becomes a row on its own. A
    /// handover is paired with the return that points back to it. Returns that do point back are
    /// picked up only through their handover, so they are not added twice. Rows keep the
    /// date-descending order of the query.
    /// </summary>
    private void JoinDosuments(List<BasePropertyDoc> docs)
    {
      foreach (BasePropertyDoc doc in docs)
      {
        // A return whose PrevPropertyDoc names a document missing from this list gets no row.
        // Documents of any other type are ignored.
        if(doc.DocType.Value == (int)EDocType.PD_Zdanie && doc.PrevPropertyDoc.IsNull)
          mDocs.Add(new DocsPair(null, doc));
        else if(doc.DocType.Value == (int)EDocType.PD_Wydanie)
          mDocs.Add(new DocsPair(doc, GetDocIn(docs, doc.IdPropertyDoc.Value)));
      }
    }
 

    /// <summary>
    /// Returns the first document whose PrevPropertyDoc equals idDoc, or null when the vehicle has
    /// not been returned yet.
    /// </summary>
    private BasePropertyDoc GetDocIn(List<BasePropertyDoc> docs, int idDoc)
    {
      foreach (BasePropertyDoc doc in docs)
      {
        // The document type is not checked here. Any document that points back to idDoc counts as
        // the return.
        if(doc.PrevPropertyDoc.IsNull == false && doc.PrevPropertyDoc.Value == idDoc)
          return doc;
      }
      return null;
    }

    /// <summary>
    /// On a right click, a row that is already selected keeps the current selection. Otherwise the
    /// clicked cell is selected, so that the context menu acts on the row under the mouse.
    /// </summary>
    private void PropDocList_CellMouseDown(object sender, XPTable.Events.CellMouseEventArgs e)
    {
      if(e.Button == MouseButtons.Right)
      {
        // Compares the clicked row index with each selected row.
        foreach (Row row in DocsList.TableModel.Selections.SelectedItems)
        {
          if(row.Index == e.Row)
            return;
        }
        // Selecting the clicked cell raises the table's selection change, which updates mActPair
        // before the menu opens.
        DocsList.TableModel.Selections.SelectCell(e.Row, e.Column);
      }
    }
    /// <summary>
    /// Reprezentuje dwa dokumenty występujące obok siebie w tym samym wierszu: właściwy
    /// dokument i dokument zdania, przekazania.
    /// </summary>
    public class DocsPair
    {
      /// <summary>
      /// Either field can be null. JoinDosuments never builds a pair with both null.
      /// </summary>
      public BasePropertyDoc DocOut;
      public BasePropertyDoc DocIn;
      public DocsPair()
      {}
      public DocsPair(BasePropertyDoc dout, BasePropertyDoc din)
      {
        DocOut = dout;
        DocIn = din;
      }
      /// <summary>
      /// The handover when present, otherwise the return.
      /// </summary>
      public BasePropertyDoc First
      {
        get
        {
          // Lets callers read fields shared by both document kinds, such as IdWorker, without
          // checking which one exists.
          if(DocOut == null) return DocIn;
          return DocOut;
        }
      }
    }

    /// <summary>
    /// Reloads all documents of vehicle idMO. When selectedDoc is greater than zero, the row
    /// holding that document id is selected. Passing -1 selects nothing specific. The active pair
    /// and equipment text are cleared first, so a stale pair is never used while reloading.
    /// </summary>
    public void RefreshList(int idMO, int selectedDoc)
    {
      // Paired with EndUpdate in finally, so the table is unfrozen on every exit path, including
      // the early return.
      DocsList.BeginUpdate();
      DocsList.TableModel.Clear();
      // mDocs is cleared here because JoinDosuments only appends.
      mDocs.Clear();
      TBoxEquip.Text = "";
      mActPair = null;

      List<BasePropertyDoc> docs = new List<BasePropertyDoc>(); 
      SqlStmt stmt = null;
      try
      {
        // The query uses the shared connection AGS.SqlConn.
        stmt = new SqlStmt(AGS.SqlConn);
        stmt.InitQuery();
        // Column order here fixes the ordinal indexes read below (0 is dateCreate ... 15 is
        // idMpk). Keep both lists in step when changing either.
        stmt.Append("SELECT dateCreate, docNr, RTRIM(docNrTxt), RTRIM(place), date, docType, idSupervisor, ");
        stmt.Append("       idWorker, idMeasureObject, prevPropertyDoc, info, meter, dateModif, idPropertyDoc, fuelLevel, ");
        stmt.Append("       idMpk ");
        stmt.Append("FROM FMPropertyDoc ");
        stmt.Append("WHERE idMeasureObject = @idMeasureObject ORDER BY date DESC");
        // Declares the single parameter. SetValue(0, ...) below fills it by position.
        stmt.AddParameter("@idMeasureObject", SqlDbType.Int);
        stmt.PrepareQuery();
        stmt.SetValue(0, idMO);
        // Rows come back newest first by date.
        stmt.Execute();
        
        while(stmt.Read())
        {
          BasePropertyDocRead read = new BasePropertyDocRead();
          read.DateCreate = stmt.GetSqlDateTime(0);
          read.DocNr = stmt.GetSqlInt32(1);
          read.DocNrTxt = stmt.GetSqlString(2);
          read.Place = stmt.GetSqlString(3);
          read.Date = stmt.GetSqlDateTime(4);
          // Each getter must match its column's SQL type. docType is read as Int16, meter and
          // fuelLevel as Single.
          read.DocType = stmt.GetSqlInt16(5);
          read.IdSupervisor = stmt.GetSqlInt32(6);
          read.IdWorker = stmt.GetSqlInt32(7);
          read.IdMeasureObject = stmt.GetSqlInt32(8);
          read.PrevPropertyDoc = stmt.GetSqlInt32(9);
          read.Info = stmt.GetSqlString(10);
          read.Meter = stmt.GetSqlSingle(11);
          read.DateModif = stmt.GetSqlDateTime(12);
          read.IdPropertyDoc = stmt.GetSqlInt32(13);
          read.FuelLevel = stmt.GetSqlSingle(14);
          read.IdMpk = stmt.GetSqlInt32(15);

          // odczyt wyposażenia
          read.ReadEquipment(read.IdPropertyDoc.Value);

          docs.Add(read);          
        }

        // The statement is closed before the caches are used and the rows are built.
        stmt.Close();

        // With no documents the table stays empty and the buttons are not re-evaluated here.
        // SetContent's own EnableButtons call, which follows, then sees the empty table.
        if(docs.Count > 0)
        {
          JoinDosuments(docs);
          // This cache supplies both the worker column and the supervisor line of each document.
          WorkersCache wc = AGS.CacheMgr.GetCache(CardFiles.Workers, CacheRefreshType.ReloadOnce) as WorkersCache;
          // Without the workers cache no rows are added, and the table stays empty.
          if(wc == null)
            return;
          
          CellStyle cs = new CellStyle();
          // One shared style makes the worker name wrap inside its cell.
          cs.WordWrap = true;
          foreach (DocsPair dp in mDocs)
          {
            
            Row item = new Row();
            string sup = "";
            // The worker column comes from the handover when present, otherwise from a standalone
            // return.
            WorkerCacheObj sw = wc.TryGetItem(dp.First.IdWorker.Value);
            if(sw != null)
              sup = sw.ToString();
            
            // The icon index is 1 for a row that has a return and 0 for one without, following the
            // order images were added in the constructor.
            item.Cells.AddRange(new Cell[]{
              new Cell("", ImageListDrivers.Images[dp.DocIn != null ? 1 : 0]),
              new Cell(sup, cs),
              new Cell(FormatDocument(dp.DocOut, wc)),
              new Cell(FormatDocument(dp.DocIn, wc))});
            // SelectedPair, CanCreateOutDoc and OpenMenu all read the pair back from this Tag.
            item.Tag = dp;
            item.Editable = false;
            DocsList.TableModel.Rows.Add(item);
            // Checks both documents of the row, so passing either the handover id or the return id
            // selects the row.
            if(selectedDoc > 0 && ((dp.DocIn != null && dp.DocIn.IdPropertyDoc == selectedDoc) || 
              (dp.DocOut != null && dp.DocOut.IdPropertyDoc == selectedDoc)))
              DocsList.TableModel.Selections.SelectCell(item.Index, 1);
          }
          // mActPair is still null at this point (cleared above), so the return and delete buttons
          // start disabled. The handover button reflects the rows just added.
          EnableButtons(true);
          if(DocsList.TableModel.Rows.Count > 0)
            DocsList.TableModel.Selections.SelectCell(0, 1);
        }
      }  
      catch(SqlException e)
      {
        // The error is logged and shown but not rethrown. Rows added before the failure stay in
        // the table.
        if (stmt != null)
          stmt.Close();
        Logs.Log(Logs.LogLevel.Error, e);
        TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message,
          LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
      } 
      finally
      {
        if(stmt != null)
          stmt.Close();
        
        DocsList.EndUpdate();
        // Runs on both success and failure paths, after EndUpdate, and sets the active pair from
        // whatever row is selected.
        if(SelectedPair != null)
        {
          mActPair = SelectedPair;
          // EndUpdate has run by now, so the selection made while filling the table is read back
          // here, in both the success and error paths, to set the active pair and the equipment
          // panel.
          TBoxEquip.Text = GetEquipment(mActPair.DocOut, mActPair.DocIn);
        }
      }
    }
    #region Dispose and InitializeComponent
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      // Components are disposed only on an explicit Dispose. The base class always runs.
      if( disposing )
      {
        if (components != null) 
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }


    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FVehicleFleet));
      this.ToolBar = new DevComponents.DotNetBar.Bar();
      this.CBTreeUnits = new Torlafen.CommonComp.ComboTreeUnits(this.components);
      this.controlContainerItem1 = new DevComponents.DotNetBar.ControlContainerItem();
      this.BItemDocOut = new DevComponents.DotNetBar.ButtonItem();
      this.BItemDocIn = new DevComponents.DotNetBar.ButtonItem();
      this.BItemPrint = new DevComponents.DotNetBar.ButtonItem();
      this.BItemDel = new DevComponents.DotNetBar.ButtonItem();
      this.BItemConfig = new DevComponents.DotNetBar.ButtonItem();
      this.BItemHelp = new DevComponents.DotNetBar.ButtonItem();
      this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
      this.VehiclesList = new Torlafen.CommonComp.MObjectList();
      this.panel1 = new System.Windows.Forms.Panel();
      this.TBoxFilter = new System.Windows.Forms.TextBox();
      this.label1 = new System.Windows.Forms.Label();
      this.ContextMenuDocs = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.MnuNewDocOut = new System.Windows.Forms.ToolStripMenuItem();
      this.MnuNewDocIn = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
      this.MnuDelDocOut = new System.Windows.Forms.ToolStripMenuItem();
      this.MnuDelDocIn = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
      this.MnuPrnDocOut = new System.Windows.Forms.ToolStripMenuItem();
      this.MnuPrnDocIn = new System.Windows.Forms.ToolStripMenuItem();
      this.expandableSplitter1 = new DevComponents.DotNetBar.ExpandableSplitter();
      this.panelEx2 = new DevComponents.DotNetBar.PanelEx();
      this.DocsList = new XPTable.Models.Table();
      this.TableColumns = new XPTable.Models.ColumnModel();
      this.ColIcon = new XPTable.Models.ImageColumn();
      this.ColUser = new XPTable.Models.TextColumn();
      this.ColDocOut = new XPTable.Models.TextColumn();
      this.ColDocIn = new XPTable.Models.TextColumn();
      this.TableRows = new XPTable.Models.TableModel();
      this.panelEx3 = new DevComponents.DotNetBar.PanelEx();
      this.TBoxEquip = new Torlafen.Kernel.GMarkupLabel();
      this.TBoxVin = new System.Windows.Forms.TextBox();
      this.LabelVin = new System.Windows.Forms.Label();
      this.TBoxEngineNr = new System.Windows.Forms.TextBox();
      this.LabelEngineNr = new System.Windows.Forms.Label();
      this.TextBoxMarka = new System.Windows.Forms.TextBox();
      this.BLineTags = new Torlafen.Kernel.BevelLine();
      this.BLineVehicle = new Torlafen.Kernel.BevelLine();
      this.TBoxRegNr = new System.Windows.Forms.TextBox();
      this.LabelRegNr = new System.Windows.Forms.Label();
      this.LabelTradeMark = new System.Windows.Forms.Label();
      this.TBoxName = new System.Windows.Forms.TextBox();
      this.TBoxNrEw = new System.Windows.Forms.TextBox();
      this.LabelUniqName = new System.Windows.Forms.Label();
      this.LabelNrEw = new System.Windows.Forms.Label();
      this.BLineID = new Torlafen.Kernel.BevelLine();
      this.ImageListDrivers = new System.Windows.Forms.ImageList(this.components);
      this.BItemShortDocOut = new DevComponents.DotNetBar.ButtonItem();
      this.BItemShortDocIn = new DevComponents.DotNetBar.ButtonItem();
      ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).BeginInit();
      this.ToolBar.SuspendLayout();
      this.panelEx1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.VehiclesList)).BeginInit();
      this.panel1.SuspendLayout();
      this.ContextMenuDocs.SuspendLayout();
      this.panelEx2.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.DocsList)).BeginInit();
      this.panelEx3.SuspendLayout();
      this.SuspendLayout();
      // 
      // ToolBar
      // 
      this.ToolBar.AccessibleDescription = "DotNetBar Bar (ToolBar)";
      this.ToolBar.AccessibleName = "DotNetBar Bar";
      this.ToolBar.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
      this.ToolBar.Controls.Add(this.CBTreeUnits);
      this.ToolBar.Dock = System.Windows.Forms.DockStyle.Top;
      this.ToolBar.GrabHandleStyle = DevComponents.DotNetBar.eGrabHandleStyle.Caption;
      this.ToolBar.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.controlContainerItem1,
            this.BItemDocOut,
            this.BItemDocIn,
            this.BItemPrint,
            this.BItemDel,
            this.BItemConfig,
            this.BItemShortDocOut,
            this.BItemShortDocIn,
            this.BItemHelp});
      this.ToolBar.Location = new System.Drawing.Point(0, 0);
      this.ToolBar.Name = "ToolBar";
      this.ToolBar.RoundCorners = false;
      this.ToolBar.Size = new System.Drawing.Size(831, 27);
      this.ToolBar.Stretch = true;
      this.ToolBar.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
      this.ToolBar.TabIndex = 108;
      this.ToolBar.TabStop = false;
      this.ToolBar.Text = "bar1";
      // 
      // CBTreeUnits
      // 
      this.CBTreeUnits.BackColor = System.Drawing.SystemColors.Window;
      // 
      // 
      // 
      this.CBTreeUnits.BackgroundStyle.Class = "TextBoxBorder";
      this.CBTreeUnits.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.CBTreeUnits.ButtonDropDown.Visible = true;
      this.CBTreeUnits.ImageIndex = 0;
      this.CBTreeUnits.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
      this.CBTreeUnits.Location = new System.Drawing.Point(10, 2);
      this.CBTreeUnits.Name = "CBTreeUnits";
      this.CBTreeUnits.SelectedUnit = null;
      this.CBTreeUnits.SelectedUnitId = -1;
      this.CBTreeUnits.Size = new System.Drawing.Size(220, 22);
      this.CBTreeUnits.TabIndex = 10002;
      this.CBTreeUnits.WatermarkFont = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
      this.CBTreeUnits.WatermarkText = " Jednostka organizacyjna";
      this.CBTreeUnits.SelectionChanged += new DevComponents.AdvTree.AdvTreeNodeEventHandler(this.AdvTreeJO_AfterNodeSelect);
      // 
      // controlContainerItem1
      // 
      this.controlContainerItem1.AllowItemResize = false;
      this.controlContainerItem1.BeginGroup = true;
      this.controlContainerItem1.Control = this.CBTreeUnits;
      this.controlContainerItem1.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
      this.controlContainerItem1.Name = "controlContainerItem1";
      // 
      // BItemDocOut
      // 
      this.BItemDocOut.BeginGroup = true;
      this.BItemDocOut.Image = ((System.Drawing.Image)(resources.GetObject("BItemDocOut.Image")));
      this.BItemDocOut.Name = "BItemDocOut";
      this.BItemDocOut.Text = "bItemAdd";
      this.BItemDocOut.Click += new System.EventHandler(this.BItemDocOut_Click);
      // 
      // BItemDocIn
      // 
      this.BItemDocIn.Image = ((System.Drawing.Image)(resources.GetObject("BItemDocIn.Image")));
      this.BItemDocIn.Name = "BItemDocIn";
      this.BItemDocIn.Text = "buttonItem2";
      this.BItemDocIn.Click += new System.EventHandler(this.BItemDocIn_Click);
      // 
      // BItemPrint
      // 
      this.BItemPrint.Image = ((System.Drawing.Image)(resources.GetObject("BItemPrint.Image")));
      this.BItemPrint.Name = "BItemPrint";
      this.BItemPrint.Text = "buttonItem3";
      this.BItemPrint.Visible = false;
      this.BItemPrint.Click += new System.EventHandler(this.BItemPrint_Click);
      // 
      // BItemDel
      // 
      this.BItemDel.BeginGroup = true;
      this.BItemDel.Image = ((System.Drawing.Image)(resources.GetObject("BItemDel.Image")));
      this.BItemDel.Name = "BItemDel";
      this.BItemDel.Text = "buttonItem1";
      this.BItemDel.Click += new System.EventHandler(this.BItemDel_Click);
      // 
      // BItemConfig
      // 
      this.BItemConfig.Image = ((System.Drawing.Image)(resources.GetObject("BItemConfig.Image")));
      this.BItemConfig.Name = "BItemConfig";
      this.BItemConfig.Text = "BItemConfig";
      this.BItemConfig.Click += new System.EventHandler(this.BItemConfig_Click);
      // 
      // BItemHelp
      // 
      this.BItemHelp.Image = ((System.Drawing.Image)(resources.GetObject("BItemHelp.Image")));
      this.BItemHelp.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
      this.BItemHelp.Name = "BItemHelp";
      this.BItemHelp.Text = "buttonItem4";
      this.BItemHelp.Click += new System.EventHandler(this.LogoButtons_ClickHelp);
      // 
      // panelEx1
      // 
      this.panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
      this.panelEx1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
      this.panelEx1.Controls.Add(this.VehiclesList);
      this.panelEx1.Controls.Add(this.panel1);
      this.panelEx1.Dock = System.Windows.Forms.DockStyle.Left;
      this.panelEx1.Location = new System.Drawing.Point(0, 27);
      this.panelEx1.Name = "panelEx1";
      this.panelEx1.Size = new System.Drawing.Size(229, 567);
      this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
      this.panelEx1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
      this.panelEx1.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
      this.panelEx1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
      this.panelEx1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
      this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
      this.panelEx1.Style.GradientAngle = 90;
      this.panelEx1.TabIndex = 109;
      // 
      // VehiclesList
      // 
      this.VehiclesList.AlternatingRowColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(238)))), ((int)(((byte)(255)))));
      this.VehiclesList.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
      this.VehiclesList.Dock = System.Windows.Forms.DockStyle.Fill;
      this.VehiclesList.EnableWordWrap = true;
      this.VehiclesList.FullRowSelect = true;
      this.VehiclesList.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.VehiclesList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
      this.VehiclesList.Location = new System.Drawing.Point(0, 0);
      this.VehiclesList.Name = "VehiclesList";
      this.VehiclesList.OnlyEPP = false;
      this.VehiclesList.RedCarsList = null;
      this.VehiclesList.RedMode = Torlafen.CommonComp.MObjectList.RedIconEnum.Off;
      this.VehiclesList.SelectedVehicle = -1;
      this.VehiclesList.SelectionForeColor = System.Drawing.Color.Black;
      this.VehiclesList.ShowArchived = false;
      this.VehiclesList.ShowCarerMO = false;
      this.VehiclesList.Size = new System.Drawing.Size(229, 539);
      this.VehiclesList.TabIndex = 6;
      this.VehiclesList.Text = "mObjectList1";
      this.VehiclesList.UnfocusedSelectionBackColor = System.Drawing.SystemColors.Highlight;
      this.VehiclesList.UnfocusedSelectionForeColor = System.Drawing.SystemColors.HighlightText;
      this.VehiclesList.SelectionChanged += new XPTable.Events.SelectionEventHandler(this.VehiclesList_SelectionChanged);
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.TBoxFilter);
      this.panel1.Controls.Add(this.label1);
      this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.panel1.Location = new System.Drawing.Point(0, 539);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(229, 28);
      this.panel1.TabIndex = 5;
      // 
      // TBoxFilter
      // 
      this.TBoxFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.TBoxFilter.BackColor = System.Drawing.SystemColors.Window;
      this.TBoxFilter.Location = new System.Drawing.Point(53, 4);
      this.TBoxFilter.Name = "TBoxFilter";
      this.TBoxFilter.Size = new System.Drawing.Size(175, 20);
      this.TBoxFilter.TabIndex = 1;
      this.TBoxFilter.TextChanged += new System.EventHandler(this.TBoxFilter_TextChanged);
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(5, 7);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(42, 13);
      this.label1.TabIndex = 0;
      this.label1.Text = "Szukaj:";
      // 
      // ContextMenuDocs
      // 
      this.ContextMenuDocs.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MnuNewDocOut,
            this.MnuNewDocIn,
            this.toolStripSeparator2,
            this.MnuDelDocOut,
            this.MnuDelDocIn,
            this.toolStripSeparator3,
            this.MnuPrnDocOut,
            this.MnuPrnDocIn});
      this.ContextMenuDocs.Name = "ContextMenuStripGoTo";
      this.ContextMenuDocs.Size = new System.Drawing.Size(226, 198);
      this.ContextMenuDocs.Opening += new System.ComponentModel.CancelEventHandler(this.ContextMenuDocs_Opening);
      // 
      // MnuNewDocOut
      // 
      this.MnuNewDocOut.Name = "MnuNewDocOut";
      this.MnuNewDocOut.Size = new System.Drawing.Size(225, 22);
      this.MnuNewDocOut.Text = "Nowy protokół przyjęcia";
      this.MnuNewDocOut.Visible = false;
      this.MnuNewDocOut.Click += new System.EventHandler(this.MnuNewDocOut_Click);
      // 
      // MnuNewDocIn
      // 
      this.MnuNewDocIn.Name = "MnuNewDocIn";
      this.MnuNewDocIn.Size = new System.Drawing.Size(225, 22);
      this.MnuNewDocIn.Text = "Nowy protokół zdania";
      this.MnuNewDocIn.Click += new System.EventHandler(this.MnuNewDocIn_Click);
      // 
      // toolStripSeparator2
      // 
      this.toolStripSeparator2.Name = "toolStripSeparator2";
      this.toolStripSeparator2.Size = new System.Drawing.Size(222, 6);
      // 
      // MnuDelDocOut
      // 
      this.MnuDelDocOut.Name = "MnuDelDocOut";
      this.MnuDelDocOut.Size = new System.Drawing.Size(225, 22);
      this.MnuDelDocOut.Text = "Kasuj protokół przyjęcia";
      this.MnuDelDocOut.Click += new System.EventHandler(this.MnuDelDocOut_Click);
      // 
      // MnuDelDocIn
      // 
      this.MnuDelDocIn.Name = "MnuDelDocIn";
      this.MnuDelDocIn.Size = new System.Drawing.Size(225, 22);
      this.MnuDelDocIn.Text = "Kasuj protokół zdania";
      this.MnuDelDocIn.Click += new System.EventHandler(this.MnuDelDocIn_Click);
      // 
      // toolStripSeparator3
      // 
      this.toolStripSeparator3.Name = "toolStripSeparator3";
      this.toolStripSeparator3.Size = new System.Drawing.Size(222, 6);
      // 
      // MnuPrnDocOut
      // 
      this.MnuPrnDocOut.Name = "MnuPrnDocOut";
      this.MnuPrnDocOut.Size = new System.Drawing.Size(225, 22);
      this.MnuPrnDocOut.Text = "Drukuj protokół przyjęcia";
      this.MnuPrnDocOut.Click += new System.EventHandler(this.MnuPrnDocOut_Click);
      // 
      // MnuPrnDocIn
      // 
      this.MnuPrnDocIn.Name = "MnuPrnDocIn";
      this.MnuPrnDocIn.Size = new System.Drawing.Size(225, 22);
      this.MnuPrnDocIn.Text = "Drukuj protokół zdania";
      this.MnuPrnDocIn.Click += new System.EventHandler(this.MnuPrnDocIn_Click);
      // 
      // expandableSplitter1
      // 
      this.expandableSplitter1.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
      this.expandableSplitter1.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
      this.expandableSplitter1.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
      this.expandableSplitter1.ExpandFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
      this.expandableSplitter1.ExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
      this.expandableSplitter1.ExpandLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
      this.expandableSplitter1.ExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
      this.expandableSplitter1.GripDarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
      this.expandableSplitter1.GripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
      this.expandableSplitter1.GripLightColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
      this.expandableSplitter1.GripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
      this.expandableSplitter1.HotBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(151)))), ((int)(((byte)(61)))));
      this.expandableSplitter1.HotBackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(184)))), ((int)(((byte)(94)))));
      this.expandableSplitter1.HotBackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground2;
      this.expandableSplitter1.HotBackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground;
      this.expandableSplitter1.HotExpandFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
      this.expandableSplitter1.HotExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
      this.expandableSplitter1.HotExpandLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
      this.expandableSplitter1.HotExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
      this.expandableSplitter1.HotGripDarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
      this.expandableSplitter1.HotGripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
      this.expandableSplitter1.HotGripLightColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
      this.expandableSplitter1.HotGripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
      this.expandableSplitter1.Location = new System.Drawing.Point(229, 27);
      this.expandableSplitter1.Name = "expandableSplitter1";
      this.expandableSplitter1.Size = new System.Drawing.Size(5, 567);
      this.expandableSplitter1.Style = DevComponents.DotNetBar.eSplitterStyle.Office2007;
      this.expandableSplitter1.TabIndex = 110;
      this.expandableSplitter1.TabStop = false;
      // 
      // panelEx2
      // 
      this.panelEx2.CanvasColor = System.Drawing.SystemColors.Control;
      this.panelEx2.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
      this.panelEx2.Controls.Add(this.DocsList);
      this.panelEx2.Controls.Add(this.panelEx3);
      this.panelEx2.Controls.Add(this.TBoxVin);
      this.panelEx2.Controls.Add(this.LabelVin);
      this.panelEx2.Controls.Add(this.TBoxEngineNr);
      this.panelEx2.Controls.Add(this.LabelEngineNr);
      this.panelEx2.Controls.Add(this.TextBoxMarka);
      this.panelEx2.Controls.Add(this.BLineTags);
      this.panelEx2.Controls.Add(this.BLineVehicle);
      this.panelEx2.Controls.Add(this.TBoxRegNr);
      this.panelEx2.Controls.Add(this.LabelRegNr);
      this.panelEx2.Controls.Add(this.LabelTradeMark);
      this.panelEx2.Controls.Add(this.TBoxName);
      this.panelEx2.Controls.Add(this.TBoxNrEw);
      this.panelEx2.Controls.Add(this.LabelUniqName);
      this.panelEx2.Controls.Add(this.LabelNrEw);
      this.panelEx2.Controls.Add(this.BLineID);
      this.panelEx2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panelEx2.Location = new System.Drawing.Point(234, 27);
      this.panelEx2.Name = "panelEx2";
      this.panelEx2.Size = new System.Drawing.Size(597, 567);
      this.panelEx2.Style.Alignment = System.Drawing.StringAlignment.Center;
      this.panelEx2.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
      this.panelEx2.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
      this.panelEx2.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
      this.panelEx2.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
      this.panelEx2.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
      this.panelEx2.Style.GradientAngle = 90;
      this.panelEx2.TabIndex = 111;
      // 
      // DocsList
      // 
      this.DocsList.AlternatingRowColor = System.Drawing.Color.WhiteSmoke;
      this.DocsList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.DocsList.ColumnModel = this.TableColumns;
      this.DocsList.ContextMenuStrip = this.ContextMenuDocs;
      this.DocsList.EnableToolTips = true;
      this.DocsList.FullRowSelect = true;
      this.DocsList.GridLines = XPTable.Models.GridLines.Both;
      this.DocsList.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.DocsList.Location = new System.Drawing.Point(11, 137);
      this.DocsList.Name = "DocsList";
      this.DocsList.NoItemsText = "";
      this.DocsList.Size = new System.Drawing.Size(570, 301);
      this.DocsList.TabIndex = 221;
      this.DocsList.TableModel = this.TableRows;
      this.DocsList.Text = "table1";
      this.DocsList.UnfocusedSelectionBackColor = this.DocsList.SelectionBackColor;
      this.DocsList.UnfocusedSelectionForeColor = this.DocsList.SelectionForeColor;
      this.DocsList.CellMouseDown += new XPTable.Events.CellMouseEventHandler(this.PropDocList_CellMouseDown);
      this.DocsList.SelectionChanged += new XPTable.Events.SelectionEventHandler(this.propDocList1_SelectionChanged);
      // 
      // TableColumns
      // 
      this.TableColumns.Columns.AddRange(new XPTable.Models.Column[] {
            this.ColIcon,
            this.ColUser,
            this.ColDocOut,
            this.ColDocIn});
      this.TableColumns.HeaderHeight = 30;
      // 
      // ColIcon
      // 
      this.ColIcon.Width = 25;
      // 
      // ColUser
      // 
      this.ColUser.Text = "Pracownik";
      this.ColUser.Width = 100;
      // 
      // ColDocOut
      // 
      this.ColDocOut.Text = "Protokół przyjęcia";
      this.ColDocOut.Width = 200;
      // 
      // ColDocIn
      // 
      this.ColDocIn.Text = "Protokół zdania";
      this.ColDocIn.Width = 200;
      // 
      // TableRows
      // 
      this.TableRows.RowHeight = 60;
      // 
      // panelEx3
      // 
      this.panelEx3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.panelEx3.AutoScroll = true;
      this.panelEx3.CanvasColor = System.Drawing.SystemColors.Control;
      this.panelEx3.Controls.Add(this.TBoxEquip);
      this.panelEx3.Location = new System.Drawing.Point(10, 468);
      this.panelEx3.Name = "panelEx3";
      this.panelEx3.Padding = new System.Windows.Forms.Padding(1);
      this.panelEx3.Size = new System.Drawing.Size(571, 88);
      this.panelEx3.Style.Alignment = System.Drawing.StringAlignment.Center;
      this.panelEx3.Style.BackColor1.Color = System.Drawing.Color.MintCream;
      this.panelEx3.Style.BackColor2.Color = System.Drawing.Color.MintCream;
      this.panelEx3.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
      this.panelEx3.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
      this.panelEx3.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
      this.panelEx3.Style.GradientAngle = 90;
      this.panelEx3.TabIndex = 219;
      // 
      // TBoxEquip
      // 
      this.TBoxEquip.BackColor = System.Drawing.Color.Transparent;
      this.TBoxEquip.Dock = System.Windows.Forms.DockStyle.Fill;
      this.TBoxEquip.Location = new System.Drawing.Point(1, 1);
      this.TBoxEquip.Name = "TBoxEquip";
      this.TBoxEquip.Padding = new System.Windows.Forms.Padding(3);
      this.TBoxEquip.RenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.TBoxEquip.Size = new System.Drawing.Size(569, 86);
      this.TBoxEquip.TabIndex = 4;
      // 
      // TBoxVin
      // 
      this.TBoxVin.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
      this.TBoxVin.Location = new System.Drawing.Point(129, 85);
      this.TBoxVin.Name = "TBoxVin";
      this.TBoxVin.ReadOnly = true;
      this.TBoxVin.Size = new System.Drawing.Size(173, 20);
      this.TBoxVin.TabIndex = 187;
      this.TBoxVin.TabStop = false;
      // 
      // LabelVin
      // 
      this.LabelVin.Location = new System.Drawing.Point(10, 83);
      this.LabelVin.Name = "LabelVin";
      this.LabelVin.Size = new System.Drawing.Size(113, 23);
      this.LabelVin.TabIndex = 188;
      this.LabelVin.Text = "VIN";
      this.LabelVin.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // TBoxEngineNr
      // 
      this.TBoxEngineNr.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.TBoxEngineNr.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
      this.TBoxEngineNr.Location = new System.Drawing.Point(432, 86);
      this.TBoxEngineNr.Name = "TBoxEngineNr";
      this.TBoxEngineNr.ReadOnly = true;
      this.TBoxEngineNr.Size = new System.Drawing.Size(149, 20);
      this.TBoxEngineNr.TabIndex = 185;
      this.TBoxEngineNr.TabStop = false;
      // 
      // LabelEngineNr
      // 
      this.LabelEngineNr.Location = new System.Drawing.Point(308, 86);
      this.LabelEngineNr.Name = "LabelEngineNr";
      this.LabelEngineNr.Size = new System.Drawing.Size(118, 23);
      this.LabelEngineNr.TabIndex = 186;
      this.LabelEngineNr.Text = "Nr silnika";
      this.LabelEngineNr.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // TextBoxMarka
      // 
      this.TextBoxMarka.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
      this.TextBoxMarka.Location = new System.Drawing.Point(129, 59);
      this.TextBoxMarka.Name = "TextBoxMarka";
      this.TextBoxMarka.ReadOnly = true;
      this.TextBoxMarka.Size = new System.Drawing.Size(173, 20);
      this.TextBoxMarka.TabIndex = 182;
      this.TextBoxMarka.TabStop = false;
      // 
      // BLineTags
      // 
      this.BLineTags.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.BLineTags.Angle = 90;
      this.BLineTags.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.BLineTags.ForeColor = System.Drawing.Color.DarkBlue;
      this.BLineTags.Location = new System.Drawing.Point(10, 444);
      this.BLineTags.Name = "BLineTags";
      this.BLineTags.Size = new System.Drawing.Size(571, 18);
      this.BLineTags.TabIndex = 177;
      this.BLineTags.Text = "Wyposarzenie dodatkowe";
      // 
      // BLineVehicle
      // 
      this.BLineVehicle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.BLineVehicle.Angle = 90;
      this.BLineVehicle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.BLineVehicle.ForeColor = System.Drawing.Color.DarkBlue;
      this.BLineVehicle.Location = new System.Drawing.Point(10, 113);
      this.BLineVehicle.Name = "BLineVehicle";
      this.BLineVehicle.Size = new System.Drawing.Size(571, 18);
      this.BLineVehicle.TabIndex = 171;
      this.BLineVehicle.Text = "Operatorzy, kierowcy";
      // 
      // TBoxRegNr
      // 
      this.TBoxRegNr.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.TBoxRegNr.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
      this.TBoxRegNr.Location = new System.Drawing.Point(432, 59);
      this.TBoxRegNr.Name = "TBoxRegNr";
      this.TBoxRegNr.ReadOnly = true;
      this.TBoxRegNr.Size = new System.Drawing.Size(149, 20);
      this.TBoxRegNr.TabIndex = 159;
      this.TBoxRegNr.TabStop = false;
      // 
      // LabelRegNr
      // 
      this.LabelRegNr.Location = new System.Drawing.Point(305, 57);
      this.LabelRegNr.Name = "LabelRegNr";
      this.LabelRegNr.Size = new System.Drawing.Size(121, 23);
      this.LabelRegNr.TabIndex = 165;
      this.LabelRegNr.Text = "Nr rej.";
      this.LabelRegNr.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // LabelTradeMark
      // 
      this.LabelTradeMark.Location = new System.Drawing.Point(10, 57);
      this.LabelTradeMark.Name = "LabelTradeMark";
      this.LabelTradeMark.Size = new System.Drawing.Size(113, 23);
      this.LabelTradeMark.TabIndex = 158;
      this.LabelTradeMark.Text = "Marka, model";
      this.LabelTradeMark.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // TBoxName
      // 
      this.TBoxName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
      this.TBoxName.ForeColor = System.Drawing.SystemColors.WindowText;
      this.TBoxName.Location = new System.Drawing.Point(129, 33);
      this.TBoxName.MaxLength = 50;
      this.TBoxName.Name = "TBoxName";
      this.TBoxName.ReadOnly = true;
      this.TBoxName.Size = new System.Drawing.Size(173, 20);
      this.TBoxName.TabIndex = 152;
      this.TBoxName.TabStop = false;
      // 
      // TBoxNrEw
      // 
      this.TBoxNrEw.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.TBoxNrEw.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
      this.TBoxNrEw.ForeColor = System.Drawing.SystemColors.WindowText;
      this.TBoxNrEw.Location = new System.Drawing.Point(432, 33);
      this.TBoxNrEw.MaxLength = 30;
      this.TBoxNrEw.Name = "TBoxNrEw";
      this.TBoxNrEw.ReadOnly = true;
      this.TBoxNrEw.Size = new System.Drawing.Size(149, 20);
      this.TBoxNrEw.TabIndex = 151;
      this.TBoxNrEw.TabStop = false;
      // 
      // LabelUniqName
      // 
      this.LabelUniqName.Location = new System.Drawing.Point(19, 31);
      this.LabelUniqName.Name = "LabelUniqName";
      this.LabelUniqName.Size = new System.Drawing.Size(104, 23);
      this.LabelUniqName.TabIndex = 154;
      this.LabelUniqName.Text = "Nazwa";
      this.LabelUniqName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // LabelNrEw
      // 
      this.LabelNrEw.Location = new System.Drawing.Point(305, 31);
      this.LabelNrEw.Name = "LabelNrEw";
      this.LabelNrEw.Size = new System.Drawing.Size(121, 23);
      this.LabelNrEw.TabIndex = 153;
      this.LabelNrEw.Text = "Nr ewid.";
      this.LabelNrEw.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // BLineID
      // 
      this.BLineID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.BLineID.Angle = 90;
      this.BLineID.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.BLineID.ForeColor = System.Drawing.Color.DarkBlue;
      this.BLineID.Location = new System.Drawing.Point(10, 7);
      this.BLineID.Name = "BLineID";
      this.BLineID.Size = new System.Drawing.Size(571, 18);
      this.BLineID.TabIndex = 147;
      this.BLineID.Text = "Dane identyfikacyjne";
      // 
      // ImageListDrivers
      // 
      this.ImageListDrivers.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
      this.ImageListDrivers.ImageSize = new System.Drawing.Size(16, 16);
      this.ImageListDrivers.TransparentColor = System.Drawing.Color.Transparent;
      // 
      // BItemShortDocOut
      // 
      this.BItemShortDocOut.Name = "BItemShortDocOut";
      this.BItemShortDocOut.Text = "Przekazanie";
      this.BItemShortDocOut.Click += new System.EventHandler(this.BItemShortDocOut_Click);
      // 
      // BItemShortDocIn
      // 
      this.BItemShortDocIn.Name = "BItemShortDocIn";
      this.BItemShortDocIn.Text = "Zwrot";
      this.BItemShortDocIn.Click += new System.EventHandler(this.BItemShortDocIn_Click);
      // 
      // FVehicleFleet
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(831, 594);
      this.Controls.Add(this.panelEx2);
      this.Controls.Add(this.expandableSplitter1);
      this.Controls.Add(this.panelEx1);
      this.Controls.Add(this.ToolBar);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Name = "FVehicleFleet";
      this.Text = "Zarządzanie mieniem";
      ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).EndInit();
      this.ToolBar.ResumeLayout(false);
      this.panelEx1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.VehiclesList)).EndInit();
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      this.ContextMenuDocs.ResumeLayout(false);
      this.panelEx2.ResumeLayout(false);
      this.panelEx2.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.DocsList)).EndInit();
      this.panelEx3.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion
    #endregion
  }
}
