/*
 * Shows employee records in a card-file form. Picking an org unit in the tree fills the worker
 * list, and selecting a row calls SetContent, which reads the record through BasePersonalRead,
 * fills the read-only boxes and the photo, and starts an asynchronous mobile app state request.
 * mActUnit, ActIndex and ObjectCount hold the shared state: the current unit, the selected worker
 * id (-1 for none) and the visible row count, and listeners hear of changes through ContentNotify.
 * Add and edit go through modal dialogs. Delete, archive and restore go through BasePersonalDel,
 * refresh the list locally and post a card-file message carrying this application's token, so
 * RefreshContent skips the echo. SetGrants must run before mAccessGranted can enable any edit
 * button, and SetWorkerStateContent maps each mobile app state to the panel's label and buttons.
 */
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using Torlafen.CommonComp;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlTypes;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Torlafen.BaseForms;
using Torlafen.CardFiles.Workers;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.ResData;
using Shared.Communication3;
using FentaTo.Communication;
using FentaTo.Log;
using XPTable.Models;

namespace Torlafen.CardFiles
{
  /// <summary>
  /// Card-file screen for employees: the unit tree on the left drives the worker list, the selected
  /// worker's record fills the read-only fields on the right, and a separate panel shows the
  /// worker's mobile app access fetched asynchronously from the worker API.
  /// </summary>
  public class FPersonals : CFBaseForm, ILocalizable, IFormPlugin, IFormInitialize
  {
    /// <summary>
    /// Static backing for Info, so all instances share one value. SetGrants reads it for the rights
    /// check, and BItemGoTo_Click reads its IdForm for the Goto message.
    /// </summary>
    private static FormInfo mFormInfo;
    /// <summary>
    /// Unit picked in the tree, or null until one is picked. FillWorkersList, EnableButtons and the
    /// add, edit and export paths read it. Only the tree selection handler and LogoButtons_ClickAdd
    /// assign it.
    /// </summary>
    private OrgUnitObj mActUnit;
    /// <summary>
    /// Edit rights, assigned only by SetGrants. It is false by default, so every edit button stays
    /// disabled until SetGrants runs. It also decides whether SetWorkerStateContent shows the
    /// registration code.
    /// </summary>
    private bool mAccessGranted;
    /// <summary>
    /// Container for the components created with it in InitializeComponent, such as the unit combo
    /// and the context menu. Dispose releases it.
    /// </summary>
    private IContainer components;
    private Bar ToolBar;
    /// <summary>
    /// Its SelectionChanged is wired to AdvTreeJO_AfterNodeSelect. Setting SelectedUnitId in code
    /// also fires that handler, which the search and Goto paths rely on.
    /// </summary>
    private ComboTreeUnits CBTreeUnits;
    private ButtonItem BItemAdd;
    private ButtonItem BItemMod;
    private ButtonItem BItemDel;
    private ButtonItem BItemSearch;
    private ButtonItem BItemHelp;
    private PanelEx panelEx1;
    private PanelEx panelEx2;
    /// <summary>
    /// SelectedWorker is read and written as a worker id, not a row index. A negative value means
    /// no selection, as BtnRefreshWorkerState_Click checks. Its SelectionChanged drives SetContent.
    /// </summary>
    private WorkerList WorkerList;
    private Panel panel1;
    /// <summary>
    /// Its text filters the list on every change. ClearContent(true) empties it, and so do a Goto
    /// message and an edited worker moving to another unit.
    /// </summary>
    private TextBox TBoxFilter;
    private Label label1;
    private Button BtnEditAppoin;
    private Label LabelAppointment;
    private TextBox TBoxAppointment;
    private Label LabelOrgUnit;
    private TextBox TBoxOrgUnit;
    private Label LabelState;
    private TextBox TBoxState;
    private Label LabelPost;
    private TextBox TBoxPost;
    private Button BtnEditAddr;
    private Button BtnEditName;
    private Label LabelPostCode;
    private TextBox TBoxPostCode;
    private Label LabelCountry;
    private TextBox TBoxCountry;
    private Label LabelCity;
    private TextBox TBoxCity;
    private Label LabelPhone;
    private TextBox TBoxPhone;
    private Label LabelCellPhone;
    private TextBox TBoxCellPhone;
    private Label LabelStreet;
    private TextBox TBoxStreet;
    private Label LabelAcronym;
    private TextBox TBoxAcronym;
    private Label LabelName;
    private TextBox TBoxName;
    private BevelLine BLineAppoin;
    private BevelLine BLineAddress;
    private BevelLine BLineID;
    private ExpandableSplitter expandableSplitter1;
    private ButtonItem BItemArchive;
    private ButtonItem BItemArchived;
    private ButtonItem BItemGoTo;
    private ContextMenuStrip ContextMenuStripGoTo;
    private ToolStripMenuItem StripMenuUsers;
    private Label LabelDriverLicense;
    private TextBox TBoxDriverLicense;
    private Label LabelIdentityCard;
    private TextBox TBoxIdentityCard;
    private Label LabelEmail;
    private TextBox TBoxEmail;
    private Label LabelPesel;
    private TextBox TBoxPesel;
    private BevelLine BLinePhoto;
    /// <summary>
    /// The designer makes it 120x160. SetContent compares the loaded image with that size to choose
    /// Zoom or Normal.
    /// </summary>
    public PictureBox PBoxPhoto;
    private Button BtnEditPhoto;
    private ButtonItem BIEksport;
    private ButtonItem BIExcel;
    private ButtonItem BICsv;
    private Panel panel2;
    /// <summary>
    /// Disabled in the designer, so it only displays the stored consent that SetContent writes.
    /// </summary>
    public CheckBox CHB_PrivRoutesPermission;
    private Label LPrivateRoutesAgreement;
    private TextBox TBoxPrivRoutes;
    private FlowLayoutPanel flowLayoutPanel1;
    private Label LMobileAppAccessGranted;
    private ButtonX BtnRefreshWorkerState;
    private Label LblAppPermState;
    private ButtonX BtnAddAppPermission;
    /// <summary>
    /// Hidden by SetWorkerStateContent when a NoAccess reply arrives. SetContent makes it visible
    /// again only once the state is no longer NoAccess.
    /// </summary>
    private Panel PanelAppPermission;
    private Label LabelMPK;
    private TextBox TBoxMPK;
    private Button BtnEditIdentifiers;
    /// <summary>
    /// Read-only in the designer. SetContent passes it the worker's identifiers and id, and
    /// ClearContent passes an empty set.
    /// </summary>
    private Canvas.PersonIdentifiersControl IdentifiersControl;
    private BevelLine BLineIdentification;
    private Label LabelBirthDate;
    private TextBox TBoxBirthDate;
    /// <summary>
    /// Last mobile app state shown; the panel's buttons are chosen from it. NoAccess is sticky:
    /// once set, SendGetWorkerStateRequest stops asking and the panel stays hidden.
    /// </summary>
    private Workers.WorkerAPI.WorkerState _CurrentWorkerState = Workers.WorkerAPI.WorkerState.Unknown;

    public FPersonals()
    {
      InitializeComponent();
      // The refresh button's icon is set in code at a fixed 14x14 size.
      this.BtnRefreshWorkerState.ImageFixedSize = new Size(14, 14);
      this.BtnRefreshWorkerState.Image = ResData.Properties.Resources.Refresh16;
      // Colors and icons are applied after InitializeComponent so they replace the designer
      // values.
      ChangeColors();
      // When no localizer exists, Localize returns at once and the designer texts stay.
      Localize();
      // These tags override the designer values ("1" strings) and are cast to int in
      // ButtonEdit_Click, then to FEditPerson.EPageEditPerson, so each number picks the edit page
      // the dialog opens on. The photo button shares page 0 with the name button.
      BtnEditAddr.Tag = 1;
      BtnEditName.Tag = 0;
      BtnEditAppoin.Tag = 2;
      BtnEditPhoto.Tag = 0;
      BtnEditIdentifiers.Tag = 3;
      // Everything starts disabled until a worker is read; SetGrants must run before
      // mAccessGranted can enable anything.
      EnableButtons(false);
    }

    /// <summary>
    /// Backed by a static field, so every instance of this form shares one FormInfo.
    /// </summary>
    public FormInfo Info
    {
      get
      {
        return FPersonals.mFormInfo;
      }
      set
      {
        FPersonals.mFormInfo = value;
      }
    }

    public Icon FormIcon
    {
      get
      {
        return this.Icon;
      }
    }

    /// <summary>
    /// Returns null: this form supplies no image set to the host.
    /// </summary>
    public Dictionary<EFormImage, Image> FormImages
    {
      get
      {
        return null;
      }
    }

    /// <summary>
    /// Sets captions from localizer keys and registers a hint, with a title and a text, for each
    /// toolbar item, edit button, the unit combo and the filter box through AddHint. With
    /// LC.Localizer null it changes nothing.
    /// </summary>
    public void Localize()
    {
      if (LC.Localizer == null)
        return;
      this.label1.Text = LC.Localizer["Common.Search_"];
      this.BLineID.Text = LC.Localizer["CardFiles.IdData"];
      this.LabelAcronym.Text = LC.Localizer["CardFiles.LabelAcronym"];
      this.LabelName.Text = LC.Localizer["CardFiles.LabelFullName"];
      this.LabelIdentityCard.Text = LC.Localizer["CardFiles.LabelIdentityCard"];
      this.LabelDriverLicense.Text = LC.Localizer["CardFiles.LabelDriverLicense"];
      this.LabelPesel.Text = LC.Localizer["CardFiles.LabelPesel"];
      this.BLineAddress.Text = LC.Localizer["CardFiles.WizPageAddrTitle"];
      this.LabelCellPhone.Text = LC.Localizer["CardFiles.LabelCellPhone"];
      this.LabelPhone.Text = LC.Localizer["CardFiles.LabelPhone"];
      this.LabelCountry.Text = LC.Localizer["CardFiles.LabelCountry"];
      this.LabelState.Text = LC.Localizer["CardFiles.LabelState"];
      this.LabelPost.Text = LC.Localizer["CardFiles.LabelPost"];
      this.LabelPostCode.Text = LC.Localizer["CardFiles.LabelPostCode"];
      this.LabelCity.Text = LC.Localizer["CardFiles.LabelCity"];
      this.LabelStreet.Text = LC.Localizer["CardFiles.LabelStrAddrS"];
      this.LabelEmail.Text = LC.Localizer["CardFiles.LabelEmail"];
      this.BLineAppoin.Text = LC.Localizer["Common.LabAppointment"];
      this.LabelAppointment.Text = LC.Localizer["Common.LabAppointment"];
      this.LabelOrgUnit.Text = LC.Localizer["Common.LabJednOrgSkr"];
      this.BLineIdentification.Text = LC.Localizer["CardFiles.Identification"];
      this.LabelMPK.Text = LC.Localizer["CardFiles.LabelMPK"];
      this.LabelMPK.Text = LC.Localizer["CardFiles.LabelMPK"];
      this.LPrivateRoutesAgreement.Text = LC.Localizer["CardFiles.PrivateRoutesAgreement"];
      this.LMobileAppAccessGranted.Text = LC.Localizer["CardFiles.MobileAppAccessGranted"];
      this.BtnRefreshWorkerState.Tooltip = LC.Localizer["CardFiles.MobileAppAccessRefreshStatus"];
      this.BLinePhoto.Text = LC.Localizer["Common.Photo"];
      this.AddHint(this.BItemAdd, LC.Localizer["CardFiles.AddTitle"], "", LC.Localizer["CardFiles.AddWorkerHint"]);
      this.AddHint(this.BItemDel, LC.Localizer["CardFiles.DelTitle"], "", LC.Localizer["CardFiles.DelWorkerHint"]);
      this.AddHint(this.BItemMod, LC.Localizer["CardFiles.ModTitle"], "", LC.Localizer["CardFiles.ModWorkerHint"]);
      this.AddHint(this.BItemSearch, LC.Localizer["CardFiles.SearchTitle"], "", LC.Localizer["CardFiles.SearchWorkerHint"]);
      this.AddHint(this.BItemHelp, LC.Localizer["CardFiles.HelpTitle"], "", LC.Localizer["CardFiles.HelpHint"]);
      this.AddHint(this.CBTreeUnits, LC.Localizer["CardFiles.TreeUnitsTitle"], "", LC.Localizer["CardFiles.TreeUnitsHint"]);
      this.AddHint(this.BtnEditAddr, LC.Localizer["CardFiles.ModTitle"], "", LC.Localizer["CardFiles.BtnEditAddrHint"]);
      this.AddHint(this.BtnEditAppoin, LC.Localizer["CardFiles.ModTitle"], "", LC.Localizer["CardFiles.BtnEditAppoinHint"]);
      this.AddHint(this.BtnEditName, LC.Localizer["CardFiles.ModTitle"], "", LC.Localizer["CardFiles.BtnEditNameHint"]);
      // The photo button reuses the name button's hint text.
      this.AddHint(this.BtnEditPhoto, LC.Localizer["CardFiles.ModTitle"], "", LC.Localizer["CardFiles.BtnEditNameHint"]);
      this.AddHint(this.TBoxFilter, LC.Localizer["CardFiles.FilterTitle"], "", LC.Localizer["CardFiles.TBoxFilterHint"]);
      this.AddHint(this.BItemArchive, LC.Localizer["CardFiles.ArchiveTitle"], "", LC.Localizer["CardFiles.ArchiveWorkerHint"]);
      this.AddHint(this.BItemArchived, LC.Localizer["CardFiles.ArchivedTitle"], "", LC.Localizer["CardFiles.ShowArchivedHint"]);
      this.AddHint(this.BItemGoTo, LC.Localizer["CardFiles.GoToTitle"], "", LC.Localizer["CardFiles.GoToUsersHint"]);
      this.StripMenuUsers.Text = LC.Localizer["CardFiles.UserCardTitle"];
    }

    /// <summary>
    /// Loads the whole unit tree and prepares the identifiers control. It returns true
    /// unconditionally.
    /// </summary>
    public bool InitContent()
    {
      this.CBTreeUnits.RefreshTree();
      this.IdentifiersControl.Initialize();
      return true;
    }

    /// <summary>
    /// Checks shape only: exactly 11 characters, each between '0' (48) and '9' (57). "12345678901"
    /// passes; "1234567890" or "1234567890A" fails. No checksum is verified, and a null string
    /// throws.
    /// </summary>
    public static bool CorrectPesel(string pesel)
    {
      if (pesel.Length != 11)
        return false;
      foreach (char c in pesel)
      {
        // Compares character codes, so letters, spaces, signs and non-ASCII digits all fail.
        if (c > 57 || c < 48)
          return false;
      }
      return true;
    }

    /// <summary>
    /// Shows the worker with the given id. Negative ids are ignored, leaving the current view
    /// untouched. Selected is raised before the read, then Read on success or Empty on failure, so
    /// listeners always see one of the two follow-ups.
    /// </summary>
    public void SetContent(int id)
    {
      if (id < 0)
        return;
      // ActIndex is set before the read. When the read fails, ClearContent then resets it to -1.
      this.ActIndex = id;
      if (this.ContentNotify != null)
        this.ContentNotify(this, new ContentNotifyArgs(this.ActIndex, EContentNotifyType.Selected, this.ObjectCount));
      BasePersonalRead basePersonalRead = new BasePersonalRead();
      // A false result means the record could not be loaded, and the else branch clears the pane.
      if (basePersonalRead.Read(id))
      {
        // First and last name are joined by one space.
        this.TBoxName.Text = string.Format("{0} {1}", basePersonalRead.Name, basePersonalRead.LastName);
        // Every other text field goes through the reader's own ToString before display.
        this.TBoxCountry.Text = basePersonalRead.ToString(basePersonalRead.Country);
        this.TBoxCity.Text = basePersonalRead.ToString(basePersonalRead.City);
        this.TBoxPhone.Text = basePersonalRead.ToString(basePersonalRead.Phone);
        this.TBoxCellPhone.Text = basePersonalRead.ToString(basePersonalRead.CellPhone);
        this.TBoxStreet.Text = basePersonalRead.ToString(basePersonalRead.StreetAddr);
        this.TBoxAcronym.Text = basePersonalRead.ToString(basePersonalRead.Acronym);
        this.TBoxPostCode.Text = basePersonalRead.ToString(basePersonalRead.PostCode);
        this.TBoxPost.Text = basePersonalRead.ToString(basePersonalRead.Post);
        this.TBoxState.Text = basePersonalRead.ToString(basePersonalRead.State);
        this.TBoxAppointment.Text = basePersonalRead.ToString(basePersonalRead.Appointment);
        this.TBoxOrgUnit.Text = basePersonalRead.ToString(basePersonalRead.OwnerName);
        this.TBoxEmail.Text = basePersonalRead.ToString(basePersonalRead.Email);
        this.TBoxIdentityCard.Text = basePersonalRead.ToString(basePersonalRead.IdCard);
        this.TBoxDriverLicense.Text = basePersonalRead.ToString(basePersonalRead.DriverLic);
        this.TBoxPesel.Text = basePersonalRead.ToString(basePersonalRead.Pesel);
        // A null birth date shows as empty; otherwise it is formatted as, e.g., 2001-03-09,
        // whatever the culture.
        this.TBoxBirthDate.Text = basePersonalRead.DateOfBirth.IsNull ? "" : basePersonalRead.DateOfBirth.Value.ToString("yyyy-MM-dd");
        // A null consent is shown as unchecked.
        bool privRoutesPermission = false;
        if (!basePersonalRead.PrivRoutesPermission.IsNull)
          privRoutesPermission = basePersonalRead.PrivRoutesPermission.Value;
        this.CHB_PrivRoutesPermission.Checked = privRoutesPermission;
        this.TBoxMPK.Text = basePersonalRead.IdMPK.IsNull ? "" : AGS.GetMPKName(basePersonalRead.IdMPK.Value);
        // Uses the state left over from the previous worker. It only hides the panel when a
        // NoAccess reply was already seen, which then holds for every later worker.
        this.PanelAppPermission.Visible = this._CurrentWorkerState != Workers.WorkerAPI.WorkerState.NoAccess;
        // Asynchronous; the label shows the retrieving text until GetWorkerStateCompleted runs.
        this.SendGetWorkerStateRequest(id);
        // Both identifiers and worker id are set for each read, so the control matches the worker
        // just loaded.
        IdentifiersControl.SetIdentifiers(basePersonalRead.WorkerIdentifiers);
        IdentifiersControl.WorkerId = id;
        // With no stored photo a default image is built from the first name. A photo larger than
        // the 120x160 box in either dimension is zoomed to fit; smaller ones are drawn at their
        // own size.
        this.PBoxPhoto.Image = FEditPerson.GetImage(basePersonalRead.Photo);
        if (this.PBoxPhoto.Image == null)
        {
          this.PBoxPhoto.Image = FEditPerson.GetDefaultImg(basePersonalRead.Name);
          this.PBoxPhoto.SizeMode = PictureBoxSizeMode.Normal;
        }
        else if (this.PBoxPhoto.Width < this.PBoxPhoto.Image.Width || this.PBoxPhoto.Height < this.PBoxPhoto.Image.Height)
          this.PBoxPhoto.SizeMode = PictureBoxSizeMode.Zoom;
        else
          this.PBoxPhoto.SizeMode = PictureBoxSizeMode.Normal;
        // Buttons are enabled only once a record is loaded. EnableButtons still applies the rights
        // and archive rules.
        this.EnableButtons(true);
        // Read is raised last, after the fields, the photo and the buttons are set.
        if (this.ContentNotify == null)
          return;
        this.ContentNotify(this, new ContentNotifyArgs(this.ActIndex, EContentNotifyType.Read, this.ObjectCount));
      }
      else
      {
        this.ClearContent(false);
        if (this.ContentNotify == null)
          return;
        this.ContentNotify(this, new ContentNotifyArgs(this.ActIndex, EContentNotifyType.Empty, this.ObjectCount));
      }
    }

    /// <summary>
    /// Resets the detail pane and deselects (ActIndex = -1). Only when all is true is the list
    /// filter also emptied, which is used when the whole list changes. The photo and the MPK and
    /// consent fields are left as they were.
    /// </summary>
    private void ClearContent(bool all)
    {
      this.TBoxName.Text = "";
      this.TBoxCountry.Text = "";
      this.TBoxCity.Text = "";
      this.TBoxPhone.Text = "";
      this.TBoxCellPhone.Text = "";
      this.TBoxStreet.Text = "";
      this.TBoxAcronym.Text = "";
      this.TBoxPostCode.Text = "";
      this.TBoxPost.Text = "";
      this.TBoxState.Text = "";
      this.TBoxAppointment.Text = "";
      this.TBoxOrgUnit.Text = "";
      this.TBoxIdentityCard.Text = "";
      this.TBoxDriverLicense.Text = "";
      this.TBoxPesel.Text = "";
      this.TBoxEmail.Text = "";
      this.TBoxBirthDate.Text = "";
      // Passing an empty sequence, not null, clears the identifiers control.
      this.IdentifiersControl.SetIdentifiers(Enumerable.Empty<WorkerRfid>());
      // With ActIndex at -1, the edit, delete and archive handlers return at once.
      this.ActIndex = -1;
      this.EnableButtons(false);
      if (all)
        this.TBoxFilter.Text = "";
      // Listeners get Refresh with ActIndex -1 and the current count.
      if (this.ContentNotify != null)
        this.ContentNotify(this, new ContentNotifyArgs(this.ActIndex, EContentNotifyType.Refresh, this.ObjectCount));
      // Sets Unknown, which also clears a NoAccess state, so the next request is sent again. The
      // label text set here is then blanked.
      SetWorkerStateContent(Workers.WorkerAPI.WorkerState.Unknown);
      LblAppPermState.Text = "";
    }

    /// <summary>
    /// ObjectCount always follows the list's row count, or 0 when no unit is chosen.
    /// </summary>
    private void FillWorkersList()
    {
      if (this.mActUnit == null)
      {
        this.WorkerList.ClearList();
        this.ObjectCount = 0;
      }
      else
      {
        // RefreshList loads by unit index. ObjectCount is read afterwards so it matches the rows
        // now in the list.
        this.WorkerList.RefreshList(this.mActUnit.Index);
        this.ObjectCount = this.WorkerList.RowCount;
      }
    }

    /// <summary>
    /// Ignores Delete and Add reasons, and ignores this application's own messages unless they
    /// concern org units. This way the local add/delete/archive paths, which already refresh
    /// themselves, are not repeated.
    /// </summary>
    public override void RefreshContent(ERefreshReason reason, RefreshArgs param)
    {
      base.RefreshContent(reason, param);
      // For example, a Mod on PersonalData posted by another client reloads the list, while the
      // same message carrying this application's token stops here.
      if (reason == ERefreshReason.Delete || reason == ERefreshReason.Add || (param.Token == AGS.ApplicationToken && param.CardFile != DataTypes.CardFiles.OrgUnits))
        return;
      // A change to personal or measurement data reloads the list and reselects the current worker
      // by id.
      if (param.CardFile == DataTypes.CardFiles.PersonalData || param.CardFile == DataTypes.CardFiles.MeasurPers)
      {
        this.FillWorkersList();
        this.WorkerList.SelectedWorker = this.ActIndex;
      }
      if (param.CardFile != DataTypes.CardFiles.OrgUnits)
        return;
      this.CBTreeUnits.RefreshTree();
      // The current unit is reselected only when one is active.
      if (this.mActUnit != null)
        this.CBTreeUnits.SelectedUnitId = this.mActUnit.Index;
      // After an org unit change, the list is reloaded and the worker is reselected the same way.
      this.FillWorkersList();
      this.WorkerList.SelectedWorker = this.ActIndex;
    }

    /// <summary>
    /// Add needs rights, the active list (not the archive view) and an active unit. The other
    /// actions also need a selected worker. Archive alone stays enabled in the archive view, where
    /// it acts as restore.
    /// </summary>
    private void EnableButtons(bool enabled)
    {
      // A null unit counts as not archived.
      bool unitArchived = this.mActUnit != null ? this.mActUnit.IsArchived : false;
      // Add does not depend on enabled, so it stays available with no worker selected.
      this.BItemAdd.Enabled = this.mAccessGranted && !this.WorkerList.ShowArchived && !unitArchived;
      this.BItemDel.Enabled = enabled && this.mAccessGranted && (!this.WorkerList.ShowArchived && !unitArchived);
      this.BItemMod.Enabled = enabled && this.mAccessGranted && (!this.WorkerList.ShowArchived && !unitArchived);
      // Archive is the only action here without the ShowArchived test.
      this.BItemArchive.Enabled = enabled && this.mAccessGranted && !unitArchived;
      this.BtnEditAddr.Enabled = enabled && this.mAccessGranted && (!this.WorkerList.ShowArchived && !unitArchived);
      this.BtnEditName.Enabled = enabled && this.mAccessGranted && (!this.WorkerList.ShowArchived && !unitArchived);
      this.BtnEditAppoin.Enabled = enabled && this.mAccessGranted && (!this.WorkerList.ShowArchived && !unitArchived);
      this.BtnEditPhoto.Enabled = enabled && this.mAccessGranted && (!this.WorkerList.ShowArchived && !unitArchived);
      this.BtnEditIdentifiers.Enabled = enabled && this.mAccessGranted && (!this.WorkerList.ShowArchived && !unitArchived);
      // This rule governs only Enabled. SetWorkerStateContent decides separately whether the
      // button is visible.
      this.BtnAddAppPermission.Enabled = enabled && this.mAccessGranted && (!this.WorkerList.ShowArchived && !unitArchived);
    }

    /// <summary>
    /// tabNr is cast straight to the edit page enum, so it must be a valid page number. If the
    /// worker was moved to another unit, the filter is cleared and the list is reloaded, so the
    /// worker disappears from the current list.
    /// </summary>
    private void ShowModForm(int tabNr)
    {
      // Does nothing without a selected worker.
      if (this.ActIndex < 0)
        return;
      FEditPerson feditPerson = new FEditPerson();
      feditPerson.IdUser = this.ActIndex;
      feditPerson.InitContent();
      // InitContent runs before the page is set. For example, BtnEditAppoin's tag 2 becomes page
      // value 2.
      feditPerson.EditPage = (FEditPerson.EPageEditPerson) tabNr;
      // Any result other than OK leaves the view unchanged.
      if (feditPerson.ShowDialog() != DialogResult.OK)
        return;
      // Throws if no unit is selected.
      if (feditPerson.IdOwner != this.mActUnit.Index)
      {
        this.TBoxFilter.Text = "";
        this.FillWorkersList();
      }
      // The worker is re-read by id in both cases, so the pane shows the saved values.
      this.SetContent(this.ActIndex);
    }

    /// <summary>
    /// Replaces the designer colors with the application's text box and list colors, and sets the
    /// toolbar and menu icons from shared resources.
    /// </summary>
    private void ChangeColors()
    {
      this.TBoxOrgUnit.BackColor = AGS.Const.TextBoxBgColor;
      this.TBoxState.BackColor = AGS.Const.TextBoxBgColor;
      this.TBoxPost.BackColor = AGS.Const.TextBoxBgColor;
      this.TBoxPostCode.BackColor = AGS.Const.TextBoxBgColor;
      this.TBoxCountry.BackColor = AGS.Const.TextBoxBgColor;
      this.TBoxCity.BackColor = AGS.Const.TextBoxBgColor;
      this.TBoxPhone.BackColor = AGS.Const.TextBoxBgColor;
      this.TBoxCellPhone.BackColor = AGS.Const.TextBoxBgColor;
      this.TBoxStreet.BackColor = AGS.Const.TextBoxBgColor;
      this.TBoxAcronym.BackColor = AGS.Const.TextBoxBgColor;
      this.TBoxName.BackColor = AGS.Const.TextBoxBgColor;
      this.TBoxEmail.BackColor = AGS.Const.TextBoxBgColor;
      this.TBoxAppointment.BackColor = AGS.Const.TextBoxBgColor;
      this.TBoxPrivRoutes.BackColor = AGS.Const.TextBoxBgColor;
      this.TBoxMPK.BackColor = AGS.Const.TextBoxBgColor;
      this.TBoxBirthDate.BackColor = AGS.Const.TextBoxBgColor;
      this.TBoxIdentityCard.BackColor = AGS.Const.TextBoxBgColor;
      this.TBoxDriverLicense.BackColor = AGS.Const.TextBoxBgColor;
      this.TBoxPesel.BackColor = AGS.Const.TextBoxBgColor;
      this.WorkerList.BackColor = AGS.Const.ListBgColor;
      this.BItemGoTo.Image = ResData.Properties.Resources.Go16;
      this.StripMenuUsers.Image = ResData.Properties.Resources.Users16;
      this.BIEksport.Image = ResData.Properties.Resources.ExcelExport16;
      this.BIExcel.Image = ResData.Properties.Resources.ExcelExport16;
      this.BICsv.Image = ResData.Properties.Resources.NotePage16;
    }

    public override bool SetGrants(EUserRightLevel level)
    {
      // Only the value 255 from HasAccessToEditForm counts as edit rights; the level argument is
      // ignored.
      this.mAccessGranted = (int) AGS.Glob.User.HasAccessToEditForm(this.Info) == 255;
      // Returns true whatever rights were found.
      return true;
    }

    /// <summary>
    /// Needs a selected unit (mActUnit.Index). If the wizard placed the person in another unit, the
    /// tree is switched to that unit first so the new person is shown in a list that contains them.
    /// </summary>
    private void LogoButtons_ClickAdd(object sender, EventArgs e)
    {
      if (this.mActUnit == null)
        return;
      FWizPerson fwizPerson = new FWizPerson();
      fwizPerson.InitContent();
      // The wizard starts in the current unit. Its ActOrgUnit is read back after OK to see where
      // the person was placed.
      fwizPerson.ActOrgUnit = this.mActUnit.Index;
      if (fwizPerson.ShowDialog() != DialogResult.OK)
        return;
      if (fwizPerson.ActOrgUnit == this.mActUnit.Index)
      {
        // ClearContent(true) empties the filter so the new person cannot be filtered out of the
        // refilled list.
        this.ClearContent(true);
        this.FillWorkersList();
        // NewPerson is the id the wizard reports. SetContent shows that person and raises the
        // notifications.
        this.SetContent(fwizPerson.NewPerson);
      }
      else
      {
        this.CBTreeUnits.SelectedUnitId = fwizPerson.ActOrgUnit;
        // Takes the unit from the tree right away instead of waiting for its selection event, so
        // mActUnit is correct before the list is filled.
        this.mActUnit = this.CBTreeUnits.SelectedUnit;
        this.ClearContent(true);
        this.FillWorkersList();
        this.SetContent(fwizPerson.NewPerson);
      }
    }

    private void LogoButtons_ClickHelp(object sender, EventArgs e)
    {
      AGS.ShowHelp(this, "FPersonals");
    }

    /// <summary>
    /// Tree selection handler. The list is filled first. Then ClearContent(true) empties the
    /// filter, and if the box had text, that fires TBoxFilter_TextChanged, which reapplies an empty
    /// filter and recounts.
    /// </summary>
    private void AdvTreeJO_AfterNodeSelect(object sender, AdvTreeNodeEventArgs e)
    {
      this.mActUnit = this.CBTreeUnits.SelectedUnit;
      this.FillWorkersList();
      this.ClearContent(true);
    }

    /// <summary>
    /// Deselection events (an empty index array) are ignored, so the details of the last worker
    /// stay visible.
    /// </summary>
    private void WorkerList_SelectionChanged(object sender, XPTable.Events.SelectionEventArgs e)
    {
      if (e.NewSelectedIndicies.Length == 0)
        return;
      // SelectedWorker gives the worker id of the newly selected row.
      this.SetContent(this.WorkerList.SelectedWorker);
    }

    /// <summary>
    /// Toolbar edit opens the dialog on page 0, the same page as the name and photo buttons.
    /// </summary>
    private void LogoButtons_ClickMod(object sender, EventArgs e)
    {
      this.ShowModForm(0);
    }

    private void ButtonEdit_Click(object sender, EventArgs e)
    {
      // Tag must hold a boxed int, as the constructor sets. A string tag would fail the unboxing
      // cast.
      this.ShowModForm((int) ((Control) sender).Tag);
    }

    /// <summary>
    /// A worker linked to a database user account cannot be deleted. One with measurement data can
    /// only be archived; only one with neither is deleted. A null from either check means the
    /// lookup failed, and the method gives up silently.
    /// </summary>
    private void LogoButtons_ClickDel(object sender, EventArgs e)
    {
      if (this.ActIndex < 0)
        return;
      // One BasePersonalDel instance for the selected id serves both checks and the chosen action.
      BasePersonalDel personalDel = new BasePersonalDel(this.ActIndex);
      bool? nullable1 = personalDel.HasDbUserAccount();
      if (!nullable1.HasValue)
        return;
      if (nullable1.Value)
      {
        TorlafenMessageBox.Show(LC.Localizer["CardFiles.DelWorkerNotAllowed"], LC.Localizer["Messages.Info"], MessageBoxButtons.OK, MessageBoxIconA.Information);
      }
      else
      {
        nullable1 = personalDel.HasMeasureData();
        if (!nullable1.HasValue)
          return;
        if (nullable1.Value)
        {
          // Declining, or a failed Archive, leaves the view as it was and posts nothing.
          if (TorlafenMessageBox.Show(LC.Localizer["CardFiles.MoveWorkerToArchive"], LC.Localizer["Messages.Question"], MessageBoxButtons.YesNo, MessageBoxIconA.Question) != DialogResult.Yes || !personalDel.Archive())
            return;
          // Other clients are told of the archive as a Mod. Our own copy of this message is
          // ignored by RefreshContent because of the token, so the list is refreshed locally
          // below.
          AGS.CliConn.PostMsg(new MSG_CardFileMsgPacket(DataTypes.CardFiles.PersonalData, ModTypes.Mod, this.ActIndex, AGS.ApplicationToken), typeof (Shared.Communication3.MSG_CardFileMsgReply));
          this.ClearContent(false);
          this.FillWorkersList();
        }
        else
        {
          // Declining, or a failed Delete, also changes nothing.
          if (TorlafenMessageBox.Show(LC.Localizer["CardFiles.ConfirmDeleteWorker"], LC.Localizer["Messages.Question"], MessageBoxButtons.YesNo, MessageBoxIconA.Question) != DialogResult.Yes || !personalDel.Delete())
            return;
          // A delete is posted as ModTypes.Del, while archive and restore use Mod.
          AGS.CliConn.PostMsg(new MSG_CardFileMsgPacket(DataTypes.CardFiles.PersonalData, ModTypes.Del, this.ActIndex, AGS.ApplicationToken), typeof (Shared.Communication3.MSG_CardFileMsgReply));
          // The pane is cleared without touching the filter text, and then the list is reloaded.
          this.ClearContent(false);
          this.FillWorkersList();
        }
      }
    }

    /// <summary>
    /// The filter text is lower-cased before matching; the count and the Filter notification follow
    /// every keystroke.
    /// </summary>
    private void TBoxFilter_TextChanged(object sender, EventArgs e)
    {
      // For example, typing "KOW" filters with "kow".
      this.WorkerList.Filter(this.TBoxFilter.Text.ToLower());
      this.ObjectCount = this.WorkerList.RowCount;
      if (this.ContentNotify == null)
        return;
      this.ContentNotify(this, new ContentNotifyArgs(this.ActIndex, EContentNotifyType.Filter, this.ObjectCount));
    }

    /// <summary>
    /// Opens the search dialog with a worker helper and localized labels. Only OK with a WorkerInfo
    /// result moves the view, to that worker's unit and row. Anything else does nothing.
    /// </summary>
    private void BItemSearch_Click(object sender, EventArgs e)
    {
      SearchForm searchForm = new SearchForm();
      WorkerSearchHelper workerSearchHelper = new WorkerSearchHelper();
      workerSearchHelper.Param1Label = LC.Localizer["CardFiles.PersonParam1"];
      workerSearchHelper.Param2Label = LC.Localizer["CardFiles.PersonParam2"];
      workerSearchHelper.Param3Label = LC.Localizer["CardFiles.PersonParam3"];
      workerSearchHelper.SearchFormTitle = LC.Localizer["CardFiles.PersonSearchFormTitle"];
      searchForm.Helper = workerSearchHelper;
      searchForm.InitContent();
      if (searchForm.ShowDialog() != DialogResult.OK)
        return;
      WorkerSearchHelper.WorkerInfo workerInfo = searchForm.TagResult as WorkerSearchHelper.WorkerInfo;
      if (workerInfo == null)
        return;
      // Setting the unit fires the tree's selection event, which fills that unit's list. The
      // worker can only be selected after that.
      this.CBTreeUnits.SelectedUnitId = workerInfo.IdOwner;
      this.WorkerList.SelectedWorker = workerInfo.IdUser;
    }

    /// <summary>
    /// In the archive view this restores the worker; otherwise it archives them. As with delete, a
    /// worker with a database user account is refused, and a null check result aborts.
    /// </summary>
    private void BItemArchvie_Click(object sender, EventArgs e)
    {
      if (this.ActIndex < 0)
        return;
      BasePersonalDel personalDel = new BasePersonalDel(this.ActIndex);
      // The restore path skips the database account check and goes straight to confirmation.
      if (this.WorkerList.ShowArchived)
      {
        if (TorlafenMessageBox.Show(LC.Localizer["CardFiles.MoveWorkerRestore"], LC.Localizer["Messages.Question"], MessageBoxButtons.YesNo, MessageBoxIconA.Question) != DialogResult.Yes || !personalDel.Restore())
          return;
        // A restore is posted as Mod, the same as an archive.
        AGS.CliConn.PostMsg(new MSG_CardFileMsgPacket(DataTypes.CardFiles.PersonalData, ModTypes.Mod, this.ActIndex, AGS.ApplicationToken), typeof (Shared.Communication3.MSG_CardFileMsgReply));
        this.ClearContent(false);
        this.FillWorkersList();
      }
      else
      {
        bool? hasDbUserAccount = personalDel.HasDbUserAccount();
        if (!hasDbUserAccount.HasValue)
          return;
        if (hasDbUserAccount.Value)
        {
          TorlafenMessageBox.Show(LC.Localizer["CardFiles.DelWorkerNotAllowed"], LC.Localizer["Messages.Info"], MessageBoxButtons.OK, MessageBoxIconA.Information);
        }
        else
        {
          if (TorlafenMessageBox.Show(LC.Localizer["CardFiles.ConfWorkerToArchive"], LC.Localizer["Messages.Question"], MessageBoxButtons.YesNo, MessageBoxIconA.Question) != DialogResult.Yes || !personalDel.Archive())
            return;
          AGS.CliConn.PostMsg(new MSG_CardFileMsgPacket(DataTypes.CardFiles.PersonalData, ModTypes.Mod, this.ActIndex, AGS.ApplicationToken), typeof (Shared.Communication3.MSG_CardFileMsgReply));
          this.ClearContent(false);
          this.FillWorkersList();
        }
      }
    }

    /// <summary>
    /// Toggles between active and archived workers for both the list and the unit tree. The tree is
    /// reloaded while keeping the current unit when there is one. The toolbar icon then shows
    /// whether the button will restore or archive.
    /// </summary>
    private void BItemArchived_Click(object sender, EventArgs e)
    {
      this.WorkerList.ShowArchived = !this.WorkerList.ShowArchived;
      // The selection is cleared before the list is reloaded in the new mode.
      this.ClearContent(false);
      this.FillWorkersList();
      this.CBTreeUnits.ShowArchived = this.WorkerList.ShowArchived;
      if (this.mActUnit != null)
        this.CBTreeUnits.RefreshTree(this.mActUnit.Index);
      else
        this.CBTreeUnits.RefreshTree();
      // The icon shows FromArchive in the archive view and ToArchive otherwise.
      if (this.WorkerList.ShowArchived)
        this.BItemArchive.Image = ResData.Properties.Resources.FromArchive16;
      else
        this.BItemArchive.Image = ResData.Properties.Resources.ToArchive16;
    }

    /// <summary>
    /// Goto message from another form: Params holds the unit id and Index the worker id; values of
    /// 0 or less are skipped. The filter is cleared first so the target row cannot be hidden.
    /// </summary>
    public override void FormMessageProc(Form sender, FormMessageArgs args)
    {
      base.FormMessageProc(sender, args);
      if (args.MessageType != EFormMessageType.Goto)
        return;
      this.TBoxFilter.Text = "";
      // Params is unboxed as int, so the sender must pass a boxed int.
      int num = (int) args.Params;
      if (num > 0)
        this.CBTreeUnits.SelectedUnitId = num;
      if ((int)args.Index <= 0)
        return;
      this.WorkerList.SelectedWorker = (int)args.Index;
      // Moves focus to column 1 of the selected row so the list scrolls to it.
      this.WorkerList.FocusedCell = new CellPos(this.WorkerList.SelectedRow, 1);
    }

    /// <summary>
    /// Shared by the toolbar item and the list's context menu entry. Users without access to the
    /// user card file get an error box. Otherwise a Goto message carrying the selected worker id is
    /// raised, but only if a handler is attached.
    /// </summary>
    private void BItemGoTo_Click(object sender, EventArgs e)
    {
      if (!AGS.Glob.User.AccessToForm("FUsers"))
      {
        TorlafenMessageBox.Show(LC.Localizer["Common.NoPrivilages"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Hand);
      }
      else
      {
        if (this.FormMessage == null)
          return;
        // Goes to the user card file with the selected worker. The id pair 1500/1504 and the -1
        // parameter are passed through to the receiving form as they are.
        this.FormMessage(this, new FormMessageArgs(this.WorkerList.SelectedWorker, EFormMessageType.Goto, this.Info.IdForm, Plugins.FormMessageArgs.GetId(1500, 1504), -1));
      }
    }

    /// <summary>
    /// The tab separator is used for the Excel export. The parent Export item is also wired here,
    /// so clicking it directly gives the tab-separated export.
    /// </summary>
    private void BIExcel_Click(object sender, EventArgs e)
    {
      this.FormColumns('\t');
    }

    /// <summary>
    /// Semicolon-separated export.
    /// </summary>
    private void BICsv_Click(object sender, EventArgs e)
    {
      this.FormColumns(';');
    }

    /// <summary>
    /// With no unit selected, 0 is passed as the org unit id.
    /// </summary>
    private void FormColumns(char separator)
    {
      int idOrgUnit = 0;
      if (this.mActUnit != null)
        idOrgUnit = this.mActUnit.Index;
      // The column chooser gets the unit, the separator and an EksportWorkers instance.
      // FillWorkerColumns loads the column choices before the modal dialog opens.
      FormChooseColumns formChooseColumns = new FormChooseColumns(idOrgUnit, separator, new EksportWorkers());
      formChooseColumns.FillWorkerColumns();
      // The dialog result is not used.
      formChooseColumns.ShowDialog();
    }

    /// <summary>
    /// The button's meaning follows the last known state: NotCreated grants access through the
    /// permission dialog, while Created and Registered revoke it after confirmation. Other states
    /// do nothing. Retry from the dialog means the state should be fetched again.
    /// </summary>
    private void BtnAddAppPermission_Click(object sender, EventArgs e)
    {
      switch (_CurrentWorkerState)
      {
        case Workers.WorkerAPI.WorkerState.NotCreated:
          // The dialog gets the selected worker id and the name and cell phone texts shown in the
          // pane. The using block disposes it after it closes.
          using (Workers.FPersonMobileAppPermission appPermissionForm = new Workers.FPersonMobileAppPermission(this.WorkerList.SelectedWorker, this.TBoxName.Text, this.TBoxCellPhone.Text))
          {
            switch (appPermissionForm.ShowDialog())
            {
              case DialogResult.OK:
                // The state is set locally from the dialog's registration code, without asking the
                // server again.
                SetWorkerStateContent(Workers.WorkerAPI.WorkerState.Created, appPermissionForm.RegistrationCode, null);
                break;
              case DialogResult.Retry:
                SendGetWorkerStateRequest(this.WorkerList.SelectedWorker);
                break;
            }
          }
          break;
        case Workers.WorkerAPI.WorkerState.Created:
        case Workers.WorkerAPI.WorkerState.Registered:
          // Only Yes sends the removal for the selected worker. No leaves the state and the panel
          // as they were.
          if (TorlafenMessageBox.Show(string.Format("Czy na pewno chesz odebrać pracownikowi {0} dostęp do aplikacji mobilnej?", this.TBoxName.Text), "Odbierz dostęp", MessageBoxButtons.YesNo, MessageBoxIconA.Question) == DialogResult.Yes)
            this.SendRemoveWorkerSessionRequest(this.WorkerList.SelectedWorker);
          break;
      }
    }

    /// <summary>
    /// Shows Unknown while the removal is in flight, which also hides the button so it cannot be
    /// clicked twice.
    /// </summary>
    private void SendRemoveWorkerSessionRequest(int workerId)
    {
      this.SetWorkerStateContent(Workers.WorkerAPI.WorkerState.Unknown);
      // The result comes back through RemoveWorkerSessionCompleted.
      Workers.WorkerAPI.WorkerAPIManager.RemoveWorkerAsync(workerId, new Action<Workers.WorkerAPI.RemoveWorkerSessionResponse, Exception>(this.RemoveWorkerSessionCompleted));
    }

    /// <summary>
    /// Completion callback for the removal. It updates controls, so it assumes the API calls back
    /// on the UI thread. NoSessionOrExpired counts as success: either way the worker ends with no
    /// access.
    /// </summary>
    private void RemoveWorkerSessionCompleted(Workers.WorkerAPI.RemoveWorkerSessionResponse response, Exception exception)
    {
      // The cursor is reset first, whatever the outcome.
      this.Cursor = Cursors.Default;
      if (exception != null)
      {
        // An exception sets Error with its message in the label, is logged, and is shown in a
        // message box.
        this.SetWorkerStateContent(Workers.WorkerAPI.WorkerState.Error, errorMessage: exception.Message);
        Logs.Log(Logs.LogLevel.Error, exception);
        TorlafenMessageBox.Show(exception.Message, "", MessageBoxButtons.OK, MessageBoxIconA.Stop);
      }
      else
      {
        if (response.ErrorCode == Workers.WorkerAPI.ResultCode.Ok || response.ErrorCode == Workers.WorkerAPI.ResultCode.NoSessionOrExpired)
        {
          // NotCreated turns the button back into a grant action.
          this.SetWorkerStateContent(Workers.WorkerAPI.WorkerState.NotCreated);
        }
        else
        {
          // The text for the error code goes both to the label and to the message box.
          this.SetWorkerStateContent(Workers.WorkerAPI.WorkerState.Error, errorMessage: Workers.WorkerAPI.WorkerAPIManager.GetErrorMessage(response.ErrorCode));
          TorlafenMessageBox.Show(Workers.WorkerAPI.WorkerAPIManager.GetErrorMessage(response.ErrorCode), "", MessageBoxButtons.OK, MessageBoxIconA.Stop);
        }
      }
    }

    /// <summary>
    /// Skips the call entirely once NoAccess has been reported. The third argument is passed to the
    /// API as 1000.
    /// </summary>
    private void SendGetWorkerStateRequest(int workerId)
    {
      if (this._CurrentWorkerState == Workers.WorkerAPI.WorkerState.NoAccess)
        return;
      // Unknown disables refresh and hides the action button until a reply arrives.
      this.SetWorkerStateContent(Workers.WorkerAPI.WorkerState.Unknown);
      // The reply goes to GetWorkerStateCompleted.
      Workers.WorkerAPI.WorkerAPIManager.GetWorkerStateAsync(workerId, new Action<Workers.WorkerAPI.GetWorkerStateResponse, Exception>(this.GetWorkerStateCompleted), new int?(1000));
    }

    /// <summary>
    /// A reply for a worker other than the one now selected is dropped. This keeps a slow reply
    /// from overwriting a newer selection, but the label then stays on the retrieving text. Error
    /// replies are not filtered this way.
    /// </summary>
    private void GetWorkerStateCompleted(Workers.WorkerAPI.GetWorkerStateResponse response, Exception exception)
    {
      if (exception != null)
      {
        // A failed call shows Error with the exception text, and refresh stays enabled so the user
        // can retry.
        this.SetWorkerStateContent(Workers.WorkerAPI.WorkerState.Error, errorMessage: exception.Message);
        Logs.Log(Logs.LogLevel.Error, exception);
      }
      else if (response.ErrorCode == Workers.WorkerAPI.ResultCode.Ok)
      {
        // For example, the user selects worker 5, then worker 7 before 5's reply arrives. The
        // reply for 5 is ignored, and 7's reply sets the state.
        if (this.WorkerList.SelectedWorker != response.Result.WorkerId)
          return;
        // The server's state, which may be NoAccess, is applied together with its registration
        // code.
        this.SetWorkerStateContent(response.Result.State, response.Result.RegistrationCode);
      }
      else
      {
        this.SetWorkerStateContent(Workers.WorkerAPI.WorkerState.Error, errorMessage: Workers.WorkerAPI.WorkerAPIManager.GetErrorMessage(response.ErrorCode));
        // Only the error code is logged. The label gets the matching message.
        Logs.Log(Logs.LogLevel.Error, "GetWorkerStateCompleted - {0}", response.ErrorCode.ToString());
      }
    }

    /// <summary>
    /// The single place that maps a state to the panel. It always stores the state first, so
    /// _CurrentWorkerState and what is shown stay in step. The error text, when given, is appended
    /// after the localized prefix without a separator.
    /// </summary>
    private void SetWorkerStateContent(Workers.WorkerAPI.WorkerState state, string regCode = null, string errorMessage = null)
    {
      // The state is stored before any control changes, so a reply handled later sees the new
      // value.
      this._CurrentWorkerState = state;
      switch (state)
      {
        // Unknown is the waiting state: grey retrieving text, refresh disabled, action button
        // hidden.
        case Workers.WorkerAPI.WorkerState.Unknown:
          this.BtnRefreshWorkerState.Enabled = false;
          this.LblAppPermState.ForeColor = Color.Gray;
          this.LblAppPermState.Text = LC.Localizer["CardFiles.MobileAppPermissionRetrieve"];
          this.BtnAddAppPermission.Visible = false;
          break;
        case Workers.WorkerAPI.WorkerState.Error:
        case Workers.WorkerAPI.WorkerState.NoAccess:
          this.BtnRefreshWorkerState.Enabled = true;
          this.LblAppPermState.ForeColor = Color.Gray;
          this.LblAppPermState.Text = LC.Localizer["CardFiles.MobileAppCheckPermissionFail"];
          if (errorMessage != null)
            this.LblAppPermState.Text = this.LblAppPermState.Text + errorMessage;
          this.BtnAddAppPermission.Visible = false;
          // Only NoAccess hides the whole panel; an Error keeps it visible with refresh enabled.
          if (state != Workers.WorkerAPI.WorkerState.NoAccess)
            break;
          this.PanelAppPermission.Visible = false;
          break;
        // NotCreated, Created, Registered and any other state reach this branch: black text,
        // refresh enabled, button visible. Only the three named states set the label, image and
        // tooltip.
        default:
          this.BtnRefreshWorkerState.Enabled = true;
          this.LblAppPermState.ForeColor = Color.Black;
          this.BtnAddAppPermission.Visible = true;
          switch (state)
          {
            case Workers.WorkerAPI.WorkerState.NotCreated:
              this.LblAppPermState.Text = LC.Localizer["CardFiles.MobileAppNoPermission"];
              this.BtnAddAppPermission.Tooltip = LC.Localizer["CardFiles.MobileAppAddPermission"];
              this.BtnAddAppPermission.Image = ResData.Properties.Resources.Add16;
              break;
            case Workers.WorkerAPI.WorkerState.Created:
              // The registration code is shown only to users with edit rights.
              this.LblAppPermState.Text = this.mAccessGranted ? string.Format(LC.Localizer["CardFiles.MobileAppAccessNotAuthorizedFrmt"], regCode) : LC.Localizer["CardFiles.MobileAppAccessNotAuthorized"];
              // Created and Registered both show the remove icon and tooltip, and
              // BtnAddAppPermission_Click treats them alike.
              this.BtnAddAppPermission.Image = Properties.Resources.NoAccess16;
              this.BtnAddAppPermission.Tooltip = LC.Localizer["CardFiles.MobileAppRemovePermission"];
              break;
            case Workers.WorkerAPI.WorkerState.Registered:
              this.LblAppPermState.Text = LC.Localizer["CardFiles.MobileAppAccessAuthorized"];
              this.BtnAddAppPermission.Image = Properties.Resources.NoAccess16;
              this.BtnAddAppPermission.Tooltip = LC.Localizer["CardFiles.MobileAppRemovePermission"];
              break;
            // Any other state keeps the previous label text and button image.
            default:
              break;
          }
          break;
      }
    }

    /// <summary>
    /// Manual refresh; it does nothing while the state is NoAccess, because
    /// SendGetWorkerStateRequest returns early.
    /// </summary>
    private void BtnRefreshWorkerState_Click(object sender, EventArgs e)
    {
      // Reads the list's selection, not ActIndex. A negative id shows a message box instead of
      // sending a request.
      if (this.WorkerList.SelectedWorker >= 0)
      {
        this.SendGetWorkerStateRequest(this.WorkerList.SelectedWorker);
      }
      else
      {
        TorlafenMessageBox.Show("Wybierz pracownika z listy", LC.Localizer["Messages.Info"], MessageBoxButtons.OK, MessageBoxIconA.Information);
      }
    }

    /// <summary>
    /// Disposes the designer container when disposing, then lets the base form finish.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout. Builds the toolbar, the left panel with the unit combo, the worker list and
    /// the filter, the right detail panel and the splitter, and wires every event handler used
    /// above. Tags, colors, icons and texts set here are partly replaced later by the constructor,
    /// ChangeColors and Localize.
    /// </summary>
    private void InitializeComponent()
    {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FPersonals));
            this.ToolBar = new DevComponents.DotNetBar.Bar();
            this.BItemAdd = new DevComponents.DotNetBar.ButtonItem();
            this.BItemMod = new DevComponents.DotNetBar.ButtonItem();
            this.BItemDel = new DevComponents.DotNetBar.ButtonItem();
            this.BItemArchive = new DevComponents.DotNetBar.ButtonItem();
            this.BItemSearch = new DevComponents.DotNetBar.ButtonItem();
            this.BItemArchived = new DevComponents.DotNetBar.ButtonItem();
            this.BItemGoTo = new DevComponents.DotNetBar.ButtonItem();
            this.BIEksport = new DevComponents.DotNetBar.ButtonItem();
            this.BIExcel = new DevComponents.DotNetBar.ButtonItem();
            this.BICsv = new DevComponents.DotNetBar.ButtonItem();
            this.BItemHelp = new DevComponents.DotNetBar.ButtonItem();
            this.CBTreeUnits = new CommonComp.ComboTreeUnits(this.components);
            this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
            this.WorkerList = new CommonComp.WorkerList();
            this.ContextMenuStripGoTo = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.StripMenuUsers = new System.Windows.Forms.ToolStripMenuItem();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.TBoxFilter = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panelEx2 = new DevComponents.DotNetBar.PanelEx();
            this.BtnEditIdentifiers = new System.Windows.Forms.Button();
            this.BLineIdentification = new Torlafen.Kernel.BevelLine();
            this.CHB_PrivRoutesPermission = new System.Windows.Forms.CheckBox();
            this.LPrivateRoutesAgreement = new System.Windows.Forms.Label();
            this.TBoxPrivRoutes = new System.Windows.Forms.TextBox();
            this.BtnEditPhoto = new System.Windows.Forms.Button();
            this.PBoxPhoto = new System.Windows.Forms.PictureBox();
            this.BLinePhoto = new Torlafen.Kernel.BevelLine();
            this.LabelEmail = new System.Windows.Forms.Label();
            this.TBoxEmail = new System.Windows.Forms.TextBox();
            this.TBoxPesel = new System.Windows.Forms.TextBox();
            this.LabelPesel = new System.Windows.Forms.Label();
            this.LabelDriverLicense = new System.Windows.Forms.Label();
            this.TBoxDriverLicense = new System.Windows.Forms.TextBox();
            this.LabelIdentityCard = new System.Windows.Forms.Label();
            this.TBoxIdentityCard = new System.Windows.Forms.TextBox();
            this.LabelMPK = new System.Windows.Forms.Label();
            this.TBoxMPK = new System.Windows.Forms.TextBox();
            this.BtnEditAppoin = new System.Windows.Forms.Button();
            this.LabelAppointment = new System.Windows.Forms.Label();
            this.TBoxAppointment = new System.Windows.Forms.TextBox();
            this.LabelOrgUnit = new System.Windows.Forms.Label();
            this.TBoxOrgUnit = new System.Windows.Forms.TextBox();
            this.LabelState = new System.Windows.Forms.Label();
            this.TBoxState = new System.Windows.Forms.TextBox();
            this.LabelPost = new System.Windows.Forms.Label();
            this.TBoxPost = new System.Windows.Forms.TextBox();
            this.BtnEditAddr = new System.Windows.Forms.Button();
            this.BtnEditName = new System.Windows.Forms.Button();
            this.LabelPostCode = new System.Windows.Forms.Label();
            this.TBoxPostCode = new System.Windows.Forms.TextBox();
            this.LabelCountry = new System.Windows.Forms.Label();
            this.TBoxCountry = new System.Windows.Forms.TextBox();
            this.LabelCity = new System.Windows.Forms.Label();
            this.TBoxCity = new System.Windows.Forms.TextBox();
            this.LabelPhone = new System.Windows.Forms.Label();
            this.TBoxPhone = new System.Windows.Forms.TextBox();
            this.LabelCellPhone = new System.Windows.Forms.Label();
            this.TBoxCellPhone = new System.Windows.Forms.TextBox();
            this.LabelStreet = new System.Windows.Forms.Label();
            this.TBoxStreet = new System.Windows.Forms.TextBox();
            this.LabelAcronym = new System.Windows.Forms.Label();
            this.TBoxAcronym = new System.Windows.Forms.TextBox();
            this.LabelName = new System.Windows.Forms.Label();
            this.TBoxName = new System.Windows.Forms.TextBox();
            this.BLineAppoin = new Torlafen.Kernel.BevelLine();
            this.BLineAddress = new Torlafen.Kernel.BevelLine();
            this.BLineID = new Torlafen.Kernel.BevelLine();
            this.PanelAppPermission = new System.Windows.Forms.Panel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.LblAppPermState = new System.Windows.Forms.Label();
            this.BtnAddAppPermission = new DevComponents.DotNetBar.ButtonX();
            this.BtnRefreshWorkerState = new DevComponents.DotNetBar.ButtonX();
            this.LMobileAppAccessGranted = new System.Windows.Forms.Label();
            this.LabelBirthDate = new System.Windows.Forms.Label();
            this.expandableSplitter1 = new DevComponents.DotNetBar.ExpandableSplitter();
            this.IdentifiersControl = new Torlafen.CardFiles.Canvas.PersonIdentifiersControl();
            this.TBoxBirthDate = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).BeginInit();
            this.panelEx1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.WorkerList)).BeginInit();
            this.ContextMenuStripGoTo.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panelEx2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PBoxPhoto)).BeginInit();
            this.PanelAppPermission.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ToolBar
            // 
            this.ToolBar.AccessibleDescription = "DotNetBar Bar (ToolBar)";
            this.ToolBar.AccessibleName = "DotNetBar Bar";
            this.ToolBar.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
            this.ToolBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.ToolBar.GrabHandleStyle = DevComponents.DotNetBar.eGrabHandleStyle.Office2007;
            this.ToolBar.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.BItemAdd,
            this.BItemMod,
            this.BItemDel,
            this.BItemArchive,
            this.BItemSearch,
            this.BItemArchived,
            this.BItemGoTo,
            this.BIEksport,
            this.BItemHelp});
            this.ToolBar.Location = new System.Drawing.Point(234, 0);
            this.ToolBar.Name = "ToolBar";
            this.ToolBar.RoundCorners = false;
            this.ToolBar.Size = new System.Drawing.Size(628, 25);
            this.ToolBar.Stretch = true;
            this.ToolBar.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.ToolBar.TabIndex = 109;
            this.ToolBar.TabStop = false;
            this.ToolBar.Text = "bar1";
            // 
            // BItemAdd
            // 
            this.BItemAdd.BeginGroup = true;
            this.BItemAdd.Image = ((System.Drawing.Image)(resources.GetObject("BItemAdd.Image")));
            this.BItemAdd.Name = "BItemAdd";
            this.BItemAdd.Text = "bItemAdd";
            this.BItemAdd.Click += new System.EventHandler(this.LogoButtons_ClickAdd);
            // 
            // BItemMod
            // 
            this.BItemMod.Image = ((System.Drawing.Image)(resources.GetObject("BItemMod.Image")));
            this.BItemMod.Name = "BItemMod";
            this.BItemMod.Text = "buttonItem2";
            this.BItemMod.Click += new System.EventHandler(this.LogoButtons_ClickMod);
            // 
            // BItemDel
            // 
            this.BItemDel.Image = ((System.Drawing.Image)(resources.GetObject("BItemDel.Image")));
            this.BItemDel.Name = "BItemDel";
            this.BItemDel.Text = "buttonItem3";
            this.BItemDel.Click += new System.EventHandler(this.LogoButtons_ClickDel);
            // 
            // BItemArchive
            // 
            this.BItemArchive.Image = ((System.Drawing.Image)(resources.GetObject("BItemArchive.Image")));
            this.BItemArchive.Name = "BItemArchive";
            this.BItemArchive.Text = "buttonItem1";
            this.BItemArchive.Click += new System.EventHandler(this.BItemArchvie_Click);
            // 
            // BItemSearch
            // 
            this.BItemSearch.BeginGroup = true;
            this.BItemSearch.Image = ((System.Drawing.Image)(resources.GetObject("BItemSearch.Image")));
            this.BItemSearch.Name = "BItemSearch";
            this.BItemSearch.Text = "buttonItem1";
            this.BItemSearch.Click += new System.EventHandler(this.BItemSearch_Click);
            // 
            // BItemArchived
            // 
            this.BItemArchived.AutoCheckOnClick = true;
            this.BItemArchived.Image = ((System.Drawing.Image)(resources.GetObject("BItemArchived.Image")));
            this.BItemArchived.Name = "BItemArchived";
            this.BItemArchived.Text = "buttonItem2";
            this.BItemArchived.Click += new System.EventHandler(this.BItemArchived_Click);
            // 
            // BItemGoTo
            // 
            this.BItemGoTo.Image = global::Torlafen.CardFiles.Properties.Resources.Empty16;
            this.BItemGoTo.Name = "BItemGoTo";
            this.BItemGoTo.Text = "BItemGoTo";
            this.BItemGoTo.Click += new System.EventHandler(this.BItemGoTo_Click);
            // 
            // BIEksport
            // 
            this.BIEksport.Image = global::Torlafen.CardFiles.Properties.Resources.Empty16;
            this.BIEksport.Name = "BIEksport";
            this.BIEksport.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.BIExcel,
            this.BICsv});
            this.BIEksport.Click += new System.EventHandler(this.BIExcel_Click);
            // 
            // BIExcel
            // 
            this.BIExcel.Name = "BIExcel";
            this.BIExcel.Text = "Eksport do excela";
            this.BIExcel.Click += new System.EventHandler(this.BIExcel_Click);
            // 
            // BICsv
            // 
            this.BICsv.Name = "BICsv";
            this.BICsv.Text = "Export do pliku csv";
            this.BICsv.Click += new System.EventHandler(this.BICsv_Click);
            // 
            // BItemHelp
            // 
            this.BItemHelp.Image = ((System.Drawing.Image)(resources.GetObject("BItemHelp.Image")));
            this.BItemHelp.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.BItemHelp.Name = "BItemHelp";
            this.BItemHelp.Text = "buttonItem4";
            this.BItemHelp.Click += new System.EventHandler(this.LogoButtons_ClickHelp);
            // 
            // CBTreeUnits
            // 
            this.CBTreeUnits.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.CBTreeUnits.BackColor = System.Drawing.SystemColors.Window;
            // 
            // 
            // 
            this.CBTreeUnits.BackgroundStyle.Class = "TextBoxBorder";
            this.CBTreeUnits.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.CBTreeUnits.ButtonDropDown.Visible = true;
            this.CBTreeUnits.ImageIndex = 0;
            this.CBTreeUnits.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.CBTreeUnits.Location = new System.Drawing.Point(2, 2);
            this.CBTreeUnits.Name = "CBTreeUnits";
            this.CBTreeUnits.SelectedUnit = null;
            this.CBTreeUnits.SelectedUnitId = -1;
            this.CBTreeUnits.Size = new System.Drawing.Size(224, 22);
            this.CBTreeUnits.TabIndex = 10002;
            // 
            // 
            // 
            this.CBTreeUnits.WatermarkFont = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
            this.CBTreeUnits.WatermarkText = " Jednostka organizacyjna";
            this.CBTreeUnits.SelectionChanged += new DevComponents.AdvTree.AdvTreeNodeEventHandler(this.AdvTreeJO_AfterNodeSelect);
            // 
            // panelEx1
            // 
            this.panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.panelEx1.Controls.Add(this.WorkerList);
            this.panelEx1.Controls.Add(this.panel2);
            this.panelEx1.Controls.Add(this.panel1);
            this.panelEx1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelEx1.Location = new System.Drawing.Point(0, 0);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(229, 738);
            this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx1.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelEx1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx1.Style.GradientAngle = 90;
            this.panelEx1.TabIndex = 110;
            // 
            // WorkerList
            // 
            this.WorkerList.AlternatingRowColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(238)))), ((int)(((byte)(255)))));
            this.WorkerList.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
            this.WorkerList.ContextMenuStrip = this.ContextMenuStripGoTo;
            this.WorkerList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WorkerList.EnableWordWrap = true;
            this.WorkerList.FullRowSelect = true;
            this.WorkerList.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.WorkerList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.WorkerList.Location = new System.Drawing.Point(0, 26);
            this.WorkerList.Name = "WorkerList";
            this.WorkerList.SelectedWorker = -1;
            this.WorkerList.ShowArchived = false;
            this.WorkerList.Size = new System.Drawing.Size(229, 684);
            this.WorkerList.TabIndex = 7;
            this.WorkerList.Text = "workerList1";
            this.WorkerList.UnfocusedSelectionBackColor = System.Drawing.SystemColors.Highlight;
            this.WorkerList.UnfocusedSelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.WorkerList.SelectionChanged += new XPTable.Events.SelectionEventHandler(this.WorkerList_SelectionChanged);
            // 
            // ContextMenuStripGoTo
            // 
            this.ContextMenuStripGoTo.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StripMenuUsers});
            this.ContextMenuStripGoTo.Name = "ContextMenuStripGoTo";
            this.ContextMenuStripGoTo.Size = new System.Drawing.Size(219, 26);
            // 
            // StripMenuUsers
            // 
            this.StripMenuUsers.Name = "StripMenuUsers";
            this.StripMenuUsers.Size = new System.Drawing.Size(218, 22);
            this.StripMenuUsers.Text = "---Kartoteka użytkowników";
            this.StripMenuUsers.Click += new System.EventHandler(this.BItemGoTo_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.CBTreeUnits);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(229, 26);
            this.panel2.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.TBoxFilter);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 710);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(229, 28);
            this.panel1.TabIndex = 6;
            // 
            // TBoxFilter
            // 
            this.TBoxFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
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
            // panelEx2
            // 
            this.panelEx2.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx2.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.panelEx2.Controls.Add(this.BtnEditIdentifiers);
            this.panelEx2.Controls.Add(this.IdentifiersControl);
            this.panelEx2.Controls.Add(this.BLineIdentification);
            this.panelEx2.Controls.Add(this.CHB_PrivRoutesPermission);
            this.panelEx2.Controls.Add(this.LPrivateRoutesAgreement);
            this.panelEx2.Controls.Add(this.TBoxPrivRoutes);
            this.panelEx2.Controls.Add(this.BtnEditPhoto);
            this.panelEx2.Controls.Add(this.PBoxPhoto);
            this.panelEx2.Controls.Add(this.BLinePhoto);
            this.panelEx2.Controls.Add(this.LabelEmail);
            this.panelEx2.Controls.Add(this.TBoxEmail);
            this.panelEx2.Controls.Add(this.TBoxPesel);
            this.panelEx2.Controls.Add(this.LabelPesel);
            this.panelEx2.Controls.Add(this.LabelDriverLicense);
            this.panelEx2.Controls.Add(this.TBoxDriverLicense);
            this.panelEx2.Controls.Add(this.LabelIdentityCard);
            this.panelEx2.Controls.Add(this.TBoxIdentityCard);
            this.panelEx2.Controls.Add(this.LabelMPK);
            this.panelEx2.Controls.Add(this.TBoxMPK);
            this.panelEx2.Controls.Add(this.BtnEditAppoin);
            this.panelEx2.Controls.Add(this.LabelAppointment);
            this.panelEx2.Controls.Add(this.TBoxAppointment);
            this.panelEx2.Controls.Add(this.LabelOrgUnit);
            this.panelEx2.Controls.Add(this.TBoxOrgUnit);
            this.panelEx2.Controls.Add(this.LabelState);
            this.panelEx2.Controls.Add(this.TBoxState);
            this.panelEx2.Controls.Add(this.LabelPost);
            this.panelEx2.Controls.Add(this.TBoxPost);
            this.panelEx2.Controls.Add(this.BtnEditAddr);
            this.panelEx2.Controls.Add(this.BtnEditName);
            this.panelEx2.Controls.Add(this.LabelPostCode);
            this.panelEx2.Controls.Add(this.TBoxPostCode);
            this.panelEx2.Controls.Add(this.LabelCountry);
            this.panelEx2.Controls.Add(this.TBoxCountry);
            this.panelEx2.Controls.Add(this.LabelCity);
            this.panelEx2.Controls.Add(this.TBoxCity);
            this.panelEx2.Controls.Add(this.LabelPhone);
            this.panelEx2.Controls.Add(this.TBoxPhone);
            this.panelEx2.Controls.Add(this.LabelCellPhone);
            this.panelEx2.Controls.Add(this.TBoxCellPhone);
            this.panelEx2.Controls.Add(this.LabelStreet);
            this.panelEx2.Controls.Add(this.TBoxStreet);
            this.panelEx2.Controls.Add(this.LabelAcronym);
            this.panelEx2.Controls.Add(this.TBoxAcronym);
            this.panelEx2.Controls.Add(this.LabelName);
            this.panelEx2.Controls.Add(this.TBoxName);
            this.panelEx2.Controls.Add(this.BLineAppoin);
            this.panelEx2.Controls.Add(this.BLineAddress);
            this.panelEx2.Controls.Add(this.BLineID);
            this.panelEx2.Controls.Add(this.PanelAppPermission);
            this.panelEx2.Controls.Add(this.LabelBirthDate);
            this.panelEx2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelEx2.Location = new System.Drawing.Point(229, 0);
            this.panelEx2.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.panelEx2.Name = "panelEx2";
            this.panelEx2.Size = new System.Drawing.Size(633, 738);
            this.panelEx2.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx2.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx2.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx2.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelEx2.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelEx2.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx2.Style.GradientAngle = 90;
            this.panelEx2.TabIndex = 111;
            // 
            // BtnEditIdentifiers
            // 
            this.BtnEditIdentifiers.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnEditIdentifiers.Image = ((System.Drawing.Image)(resources.GetObject("BtnEditIdentifiers.Image")));
            this.BtnEditIdentifiers.Location = new System.Drawing.Point(590, 450);
            this.BtnEditIdentifiers.Name = "BtnEditIdentifiers";
            this.BtnEditIdentifiers.Size = new System.Drawing.Size(26, 23);
            this.BtnEditIdentifiers.TabIndex = 220;
            this.BtnEditIdentifiers.Tag = "1";
            this.BtnEditIdentifiers.UseVisualStyleBackColor = true;
            this.BtnEditIdentifiers.Click += new System.EventHandler(this.ButtonEdit_Click);
            // 
            // BLineIdentification
            // 
            this.BLineIdentification.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BLineIdentification.Angle = 90;
            this.BLineIdentification.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BLineIdentification.ForeColor = System.Drawing.Color.DarkBlue;
            this.BLineIdentification.Location = new System.Drawing.Point(14, 426);
            this.BLineIdentification.Name = "BLineIdentification";
            this.BLineIdentification.Size = new System.Drawing.Size(602, 18);
            this.BLineIdentification.TabIndex = 218;
            this.BLineIdentification.Text = "Identyfikacja";
            // 
            // CHB_PrivRoutesPermission
            // 
            this.CHB_PrivRoutesPermission.AutoSize = true;
            this.CHB_PrivRoutesPermission.Enabled = false;
            this.CHB_PrivRoutesPermission.Location = new System.Drawing.Point(155, 369);
            this.CHB_PrivRoutesPermission.Name = "CHB_PrivRoutesPermission";
            this.CHB_PrivRoutesPermission.Size = new System.Drawing.Size(15, 14);
            this.CHB_PrivRoutesPermission.TabIndex = 209;
            this.CHB_PrivRoutesPermission.UseVisualStyleBackColor = true;
            // 
            // LPrivateRoutesAgreement
            // 
            this.LPrivateRoutesAgreement.Location = new System.Drawing.Point(11, 364);
            this.LPrivateRoutesAgreement.Name = "LPrivateRoutesAgreement";
            this.LPrivateRoutesAgreement.Size = new System.Drawing.Size(124, 23);
            this.LPrivateRoutesAgreement.TabIndex = 211;
            this.LPrivateRoutesAgreement.Text = "Zgoda na trasy prywatne";
            this.LPrivateRoutesAgreement.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TBoxPrivRoutes
            // 
            this.TBoxPrivRoutes.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
            this.TBoxPrivRoutes.Location = new System.Drawing.Point(147, 366);
            this.TBoxPrivRoutes.MaxLength = 30;
            this.TBoxPrivRoutes.Name = "TBoxPrivRoutes";
            this.TBoxPrivRoutes.ReadOnly = true;
            this.TBoxPrivRoutes.Size = new System.Drawing.Size(30, 20);
            this.TBoxPrivRoutes.TabIndex = 210;
            this.TBoxPrivRoutes.TabStop = false;
            // 
            // BtnEditPhoto
            // 
            this.BtnEditPhoto.Image = ((System.Drawing.Image)(resources.GetObject("BtnEditPhoto.Image")));
            this.BtnEditPhoto.Location = new System.Drawing.Point(142, 701);
            this.BtnEditPhoto.Name = "BtnEditPhoto";
            this.BtnEditPhoto.Size = new System.Drawing.Size(26, 23);
            this.BtnEditPhoto.TabIndex = 208;
            this.BtnEditPhoto.Tag = "1";
            this.BtnEditPhoto.UseVisualStyleBackColor = true;
            this.BtnEditPhoto.Click += new System.EventHandler(this.ButtonEdit_Click);
            // 
            // PBoxPhoto
            // 
            this.PBoxPhoto.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PBoxPhoto.Location = new System.Drawing.Point(15, 564);
            this.PBoxPhoto.Name = "PBoxPhoto";
            this.PBoxPhoto.Size = new System.Drawing.Size(120, 160);
            this.PBoxPhoto.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.PBoxPhoto.TabIndex = 207;
            this.PBoxPhoto.TabStop = false;
            // 
            // BLinePhoto
            // 
            this.BLinePhoto.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BLinePhoto.Angle = 90;
            this.BLinePhoto.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BLinePhoto.ForeColor = System.Drawing.Color.DarkBlue;
            this.BLinePhoto.Location = new System.Drawing.Point(14, 540);
            this.BLinePhoto.Name = "BLinePhoto";
            this.BLinePhoto.Size = new System.Drawing.Size(602, 18);
            this.BLinePhoto.TabIndex = 206;
            this.BLinePhoto.Text = "Zdjęcie";
            // 
            // LabelEmail
            // 
            this.LabelEmail.Location = new System.Drawing.Point(320, 234);
            this.LabelEmail.Name = "LabelEmail";
            this.LabelEmail.Size = new System.Drawing.Size(85, 23);
            this.LabelEmail.TabIndex = 205;
            this.LabelEmail.Text = "email";
            this.LabelEmail.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TBoxEmail
            // 
            this.TBoxEmail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.TBoxEmail.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
            this.TBoxEmail.Location = new System.Drawing.Point(411, 236);
            this.TBoxEmail.MaxLength = 30;
            this.TBoxEmail.Name = "TBoxEmail";
            this.TBoxEmail.ReadOnly = true;
            this.TBoxEmail.Size = new System.Drawing.Size(167, 20);
            this.TBoxEmail.TabIndex = 204;
            this.TBoxEmail.TabStop = false;
            // 
            // TBoxPesel
            // 
            this.TBoxPesel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.TBoxPesel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
            this.TBoxPesel.Location = new System.Drawing.Point(411, 57);
            this.TBoxPesel.MaxLength = 30;
            this.TBoxPesel.Name = "TBoxPesel";
            this.TBoxPesel.ReadOnly = true;
            this.TBoxPesel.Size = new System.Drawing.Size(167, 20);
            this.TBoxPesel.TabIndex = 202;
            this.TBoxPesel.TabStop = false;
            // 
            // LabelPesel
            // 
            this.LabelPesel.Location = new System.Drawing.Point(320, 55);
            this.LabelPesel.Name = "LabelPesel";
            this.LabelPesel.Size = new System.Drawing.Size(85, 23);
            this.LabelPesel.TabIndex = 203;
            this.LabelPesel.Text = "PESEL";
            this.LabelPesel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelDriverLicense
            // 
            this.LabelDriverLicense.Location = new System.Drawing.Point(51, 106);
            this.LabelDriverLicense.Name = "LabelDriverLicense";
            this.LabelDriverLicense.Size = new System.Drawing.Size(82, 23);
            this.LabelDriverLicense.TabIndex = 203;
            this.LabelDriverLicense.Text = "Prawo jazdy";
            this.LabelDriverLicense.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TBoxDriverLicense
            // 
            this.TBoxDriverLicense.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
            this.TBoxDriverLicense.Location = new System.Drawing.Point(146, 108);
            this.TBoxDriverLicense.MaxLength = 30;
            this.TBoxDriverLicense.Name = "TBoxDriverLicense";
            this.TBoxDriverLicense.ReadOnly = true;
            this.TBoxDriverLicense.Size = new System.Drawing.Size(167, 20);
            this.TBoxDriverLicense.TabIndex = 202;
            this.TBoxDriverLicense.TabStop = false;
            // 
            // LabelIdentityCard
            // 
            this.LabelIdentityCard.Location = new System.Drawing.Point(15, 81);
            this.LabelIdentityCard.Name = "LabelIdentityCard";
            this.LabelIdentityCard.Size = new System.Drawing.Size(120, 23);
            this.LabelIdentityCard.TabIndex = 201;
            this.LabelIdentityCard.Text = "Dowód osobisty";
            this.LabelIdentityCard.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TBoxIdentityCard
            // 
            this.TBoxIdentityCard.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
            this.TBoxIdentityCard.Location = new System.Drawing.Point(146, 83);
            this.TBoxIdentityCard.MaxLength = 30;
            this.TBoxIdentityCard.Name = "TBoxIdentityCard";
            this.TBoxIdentityCard.ReadOnly = true;
            this.TBoxIdentityCard.Size = new System.Drawing.Size(168, 20);
            this.TBoxIdentityCard.TabIndex = 200;
            this.TBoxIdentityCard.TabStop = false;
            // 
            // LabelMPK
            // 
            this.LabelMPK.Location = new System.Drawing.Point(261, 364);
            this.LabelMPK.Name = "LabelMPK";
            this.LabelMPK.Size = new System.Drawing.Size(144, 23);
            this.LabelMPK.TabIndex = 199;
            this.LabelMPK.Text = "MPK";
            this.LabelMPK.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TBoxMPK
            // 
            this.TBoxMPK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.TBoxMPK.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
            this.TBoxMPK.Location = new System.Drawing.Point(411, 366);
            this.TBoxMPK.MaxLength = 30;
            this.TBoxMPK.Name = "TBoxMPK";
            this.TBoxMPK.ReadOnly = true;
            this.TBoxMPK.Size = new System.Drawing.Size(167, 20);
            this.TBoxMPK.TabIndex = 198;
            this.TBoxMPK.TabStop = false;
            // 
            // BtnEditAppoin
            // 
            this.BtnEditAppoin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnEditAppoin.Image = ((System.Drawing.Image)(resources.GetObject("BtnEditAppoin.Image")));
            this.BtnEditAppoin.Location = new System.Drawing.Point(591, 309);
            this.BtnEditAppoin.Name = "BtnEditAppoin";
            this.BtnEditAppoin.Size = new System.Drawing.Size(26, 23);
            this.BtnEditAppoin.TabIndex = 158;
            this.BtnEditAppoin.Tag = "1";
            this.BtnEditAppoin.UseVisualStyleBackColor = true;
            this.BtnEditAppoin.Click += new System.EventHandler(this.ButtonEdit_Click);
            // 
            // LabelAppointment
            // 
            this.LabelAppointment.Location = new System.Drawing.Point(12, 336);
            this.LabelAppointment.Name = "LabelAppointment";
            this.LabelAppointment.Size = new System.Drawing.Size(123, 23);
            this.LabelAppointment.TabIndex = 188;
            this.LabelAppointment.Text = "Stanowisko pracy";
            this.LabelAppointment.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TBoxAppointment
            // 
            this.TBoxAppointment.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
            this.TBoxAppointment.Location = new System.Drawing.Point(146, 338);
            this.TBoxAppointment.MaxLength = 30;
            this.TBoxAppointment.Name = "TBoxAppointment";
            this.TBoxAppointment.ReadOnly = true;
            this.TBoxAppointment.Size = new System.Drawing.Size(168, 20);
            this.TBoxAppointment.TabIndex = 187;
            this.TBoxAppointment.TabStop = false;
            // 
            // LabelOrgUnit
            // 
            this.LabelOrgUnit.Location = new System.Drawing.Point(12, 310);
            this.LabelOrgUnit.Name = "LabelOrgUnit";
            this.LabelOrgUnit.Size = new System.Drawing.Size(123, 23);
            this.LabelOrgUnit.TabIndex = 186;
            this.LabelOrgUnit.Text = "Jedn. organiz.";
            this.LabelOrgUnit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TBoxOrgUnit
            // 
            this.TBoxOrgUnit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.TBoxOrgUnit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
            this.TBoxOrgUnit.Location = new System.Drawing.Point(146, 312);
            this.TBoxOrgUnit.MaxLength = 30;
            this.TBoxOrgUnit.Name = "TBoxOrgUnit";
            this.TBoxOrgUnit.ReadOnly = true;
            this.TBoxOrgUnit.Size = new System.Drawing.Size(432, 20);
            this.TBoxOrgUnit.TabIndex = 185;
            this.TBoxOrgUnit.TabStop = false;
            // 
            // LabelState
            // 
            this.LabelState.Location = new System.Drawing.Point(320, 260);
            this.LabelState.Name = "LabelState";
            this.LabelState.Size = new System.Drawing.Size(85, 23);
            this.LabelState.TabIndex = 184;
            this.LabelState.Text = "Region";
            this.LabelState.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TBoxState
            // 
            this.TBoxState.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.TBoxState.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
            this.TBoxState.Location = new System.Drawing.Point(411, 262);
            this.TBoxState.MaxLength = 30;
            this.TBoxState.Name = "TBoxState";
            this.TBoxState.ReadOnly = true;
            this.TBoxState.Size = new System.Drawing.Size(167, 20);
            this.TBoxState.TabIndex = 183;
            this.TBoxState.TabStop = false;
            // 
            // LabelPost
            // 
            this.LabelPost.Location = new System.Drawing.Point(320, 209);
            this.LabelPost.Name = "LabelPost";
            this.LabelPost.Size = new System.Drawing.Size(85, 23);
            this.LabelPost.TabIndex = 182;
            this.LabelPost.Text = "Poczta";
            this.LabelPost.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TBoxPost
            // 
            this.TBoxPost.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.TBoxPost.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
            this.TBoxPost.Location = new System.Drawing.Point(411, 210);
            this.TBoxPost.MaxLength = 30;
            this.TBoxPost.Name = "TBoxPost";
            this.TBoxPost.ReadOnly = true;
            this.TBoxPost.Size = new System.Drawing.Size(167, 20);
            this.TBoxPost.TabIndex = 181;
            this.TBoxPost.TabStop = false;
            // 
            // BtnEditAddr
            // 
            this.BtnEditAddr.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnEditAddr.Image = ((System.Drawing.Image)(resources.GetObject("BtnEditAddr.Image")));
            this.BtnEditAddr.Location = new System.Drawing.Point(591, 155);
            this.BtnEditAddr.Name = "BtnEditAddr";
            this.BtnEditAddr.Size = new System.Drawing.Size(26, 23);
            this.BtnEditAddr.TabIndex = 157;
            this.BtnEditAddr.Tag = "1";
            this.BtnEditAddr.UseVisualStyleBackColor = true;
            this.BtnEditAddr.Click += new System.EventHandler(this.ButtonEdit_Click);
            // 
            // BtnEditName
            // 
            this.BtnEditName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnEditName.Image = ((System.Drawing.Image)(resources.GetObject("BtnEditName.Image")));
            this.BtnEditName.Location = new System.Drawing.Point(590, 29);
            this.BtnEditName.Name = "BtnEditName";
            this.BtnEditName.Size = new System.Drawing.Size(26, 23);
            this.BtnEditName.TabIndex = 156;
            this.BtnEditName.Tag = "1";
            this.BtnEditName.UseVisualStyleBackColor = true;
            this.BtnEditName.Click += new System.EventHandler(this.ButtonEdit_Click);
            // 
            // LabelPostCode
            // 
            this.LabelPostCode.Location = new System.Drawing.Point(320, 183);
            this.LabelPostCode.Name = "LabelPostCode";
            this.LabelPostCode.Size = new System.Drawing.Size(85, 23);
            this.LabelPostCode.TabIndex = 180;
            this.LabelPostCode.Text = "Kod pocztowy";
            this.LabelPostCode.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TBoxPostCode
            // 
            this.TBoxPostCode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.TBoxPostCode.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
            this.TBoxPostCode.Location = new System.Drawing.Point(411, 184);
            this.TBoxPostCode.MaxLength = 30;
            this.TBoxPostCode.Name = "TBoxPostCode";
            this.TBoxPostCode.ReadOnly = true;
            this.TBoxPostCode.Size = new System.Drawing.Size(167, 20);
            this.TBoxPostCode.TabIndex = 179;
            this.TBoxPostCode.TabStop = false;
            // 
            // LabelCountry
            // 
            this.LabelCountry.Location = new System.Drawing.Point(12, 260);
            this.LabelCountry.Name = "LabelCountry";
            this.LabelCountry.Size = new System.Drawing.Size(123, 23);
            this.LabelCountry.TabIndex = 178;
            this.LabelCountry.Text = "Kraj";
            this.LabelCountry.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TBoxCountry
            // 
            this.TBoxCountry.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
            this.TBoxCountry.Location = new System.Drawing.Point(146, 262);
            this.TBoxCountry.MaxLength = 30;
            this.TBoxCountry.Name = "TBoxCountry";
            this.TBoxCountry.ReadOnly = true;
            this.TBoxCountry.Size = new System.Drawing.Size(168, 20);
            this.TBoxCountry.TabIndex = 177;
            this.TBoxCountry.TabStop = false;
            // 
            // LabelCity
            // 
            this.LabelCity.Location = new System.Drawing.Point(12, 182);
            this.LabelCity.Name = "LabelCity";
            this.LabelCity.Size = new System.Drawing.Size(123, 23);
            this.LabelCity.TabIndex = 176;
            this.LabelCity.Text = "Miejscowość";
            this.LabelCity.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TBoxCity
            // 
            this.TBoxCity.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
            this.TBoxCity.Location = new System.Drawing.Point(146, 184);
            this.TBoxCity.MaxLength = 30;
            this.TBoxCity.Name = "TBoxCity";
            this.TBoxCity.ReadOnly = true;
            this.TBoxCity.Size = new System.Drawing.Size(168, 20);
            this.TBoxCity.TabIndex = 175;
            this.TBoxCity.TabStop = false;
            // 
            // LabelPhone
            // 
            this.LabelPhone.Location = new System.Drawing.Point(12, 209);
            this.LabelPhone.Name = "LabelPhone";
            this.LabelPhone.Size = new System.Drawing.Size(123, 23);
            this.LabelPhone.TabIndex = 174;
            this.LabelPhone.Text = "Telefon";
            this.LabelPhone.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TBoxPhone
            // 
            this.TBoxPhone.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
            this.TBoxPhone.Location = new System.Drawing.Point(146, 210);
            this.TBoxPhone.MaxLength = 30;
            this.TBoxPhone.Name = "TBoxPhone";
            this.TBoxPhone.ReadOnly = true;
            this.TBoxPhone.Size = new System.Drawing.Size(168, 20);
            this.TBoxPhone.TabIndex = 173;
            this.TBoxPhone.TabStop = false;
            // 
            // LabelCellPhone
            // 
            this.LabelCellPhone.Location = new System.Drawing.Point(12, 234);
            this.LabelCellPhone.Name = "LabelCellPhone";
            this.LabelCellPhone.Size = new System.Drawing.Size(123, 23);
            this.LabelCellPhone.TabIndex = 172;
            this.LabelCellPhone.Text = "Telefon kom.";
            this.LabelCellPhone.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TBoxCellPhone
            // 
            this.TBoxCellPhone.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
            this.TBoxCellPhone.Location = new System.Drawing.Point(146, 236);
            this.TBoxCellPhone.MaxLength = 30;
            this.TBoxCellPhone.Name = "TBoxCellPhone";
            this.TBoxCellPhone.ReadOnly = true;
            this.TBoxCellPhone.Size = new System.Drawing.Size(168, 20);
            this.TBoxCellPhone.TabIndex = 171;
            this.TBoxCellPhone.TabStop = false;
            // 
            // LabelStreet
            // 
            this.LabelStreet.Location = new System.Drawing.Point(12, 156);
            this.LabelStreet.Name = "LabelStreet";
            this.LabelStreet.Size = new System.Drawing.Size(123, 23);
            this.LabelStreet.TabIndex = 170;
            this.LabelStreet.Text = "Ulica";
            this.LabelStreet.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TBoxStreet
            // 
            this.TBoxStreet.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.TBoxStreet.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
            this.TBoxStreet.Location = new System.Drawing.Point(146, 158);
            this.TBoxStreet.MaxLength = 30;
            this.TBoxStreet.Name = "TBoxStreet";
            this.TBoxStreet.ReadOnly = true;
            this.TBoxStreet.Size = new System.Drawing.Size(432, 20);
            this.TBoxStreet.TabIndex = 169;
            this.TBoxStreet.TabStop = false;
            // 
            // LabelAcronym
            // 
            this.LabelAcronym.Location = new System.Drawing.Point(60, 55);
            this.LabelAcronym.Name = "LabelAcronym";
            this.LabelAcronym.Size = new System.Drawing.Size(75, 23);
            this.LabelAcronym.TabIndex = 168;
            this.LabelAcronym.Text = "Akronim";
            this.LabelAcronym.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TBoxAcronym
            // 
            this.TBoxAcronym.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
            this.TBoxAcronym.Location = new System.Drawing.Point(146, 57);
            this.TBoxAcronym.MaxLength = 30;
            this.TBoxAcronym.Name = "TBoxAcronym";
            this.TBoxAcronym.ReadOnly = true;
            this.TBoxAcronym.Size = new System.Drawing.Size(168, 20);
            this.TBoxAcronym.TabIndex = 167;
            this.TBoxAcronym.TabStop = false;
            // 
            // LabelName
            // 
            this.LabelName.Location = new System.Drawing.Point(12, 29);
            this.LabelName.Name = "LabelName";
            this.LabelName.Size = new System.Drawing.Size(123, 23);
            this.LabelName.TabIndex = 166;
            this.LabelName.Text = "Imię i nazwisko";
            this.LabelName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TBoxName
            // 
            this.TBoxName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
            this.TBoxName.Location = new System.Drawing.Point(146, 31);
            this.TBoxName.MaxLength = 30;
            this.TBoxName.Name = "TBoxName";
            this.TBoxName.ReadOnly = true;
            this.TBoxName.Size = new System.Drawing.Size(259, 20);
            this.TBoxName.TabIndex = 165;
            this.TBoxName.TabStop = false;
            // 
            // BLineAppoin
            // 
            this.BLineAppoin.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BLineAppoin.Angle = 90;
            this.BLineAppoin.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BLineAppoin.ForeColor = System.Drawing.Color.DarkBlue;
            this.BLineAppoin.Location = new System.Drawing.Point(15, 288);
            this.BLineAppoin.Name = "BLineAppoin";
            this.BLineAppoin.Size = new System.Drawing.Size(602, 18);
            this.BLineAppoin.TabIndex = 164;
            this.BLineAppoin.Text = "Stanowisko pracy";
            // 
            // BLineAddress
            // 
            this.BLineAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BLineAddress.Angle = 90;
            this.BLineAddress.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BLineAddress.ForeColor = System.Drawing.Color.DarkBlue;
            this.BLineAddress.Location = new System.Drawing.Point(14, 134);
            this.BLineAddress.Name = "BLineAddress";
            this.BLineAddress.Size = new System.Drawing.Size(602, 18);
            this.BLineAddress.TabIndex = 163;
            this.BLineAddress.Text = "Dane adresowe";
            // 
            // BLineID
            // 
            this.BLineID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BLineID.Angle = 90;
            this.BLineID.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BLineID.ForeColor = System.Drawing.Color.DarkBlue;
            this.BLineID.Location = new System.Drawing.Point(14, 8);
            this.BLineID.Name = "BLineID";
            this.BLineID.Size = new System.Drawing.Size(602, 18);
            this.BLineID.TabIndex = 162;
            this.BLineID.Text = "Dane identyfikacyjne";
            // 
            // PanelAppPermission
            // 
            this.PanelAppPermission.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PanelAppPermission.Controls.Add(this.flowLayoutPanel1);
            this.PanelAppPermission.Controls.Add(this.LMobileAppAccessGranted);
            this.PanelAppPermission.Location = new System.Drawing.Point(14, 390);
            this.PanelAppPermission.Name = "PanelAppPermission";
            this.PanelAppPermission.Size = new System.Drawing.Size(564, 33);
            this.PanelAppPermission.TabIndex = 217;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.Controls.Add(this.LblAppPermState);
            this.flowLayoutPanel1.Controls.Add(this.BtnAddAppPermission);
            this.flowLayoutPanel1.Controls.Add(this.BtnRefreshWorkerState);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(146, 0);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(418, 33);
            this.flowLayoutPanel1.TabIndex = 216;
            // 
            // LblAppPermState
            // 
            this.LblAppPermState.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.LblAppPermState.AutoSize = true;
            this.LblAppPermState.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.LblAppPermState.Location = new System.Drawing.Point(0, 9);
            this.LblAppPermState.Margin = new System.Windows.Forms.Padding(0);
            this.LblAppPermState.Name = "LblAppPermState";
            this.LblAppPermState.Size = new System.Drawing.Size(16, 13);
            this.LblAppPermState.TabIndex = 213;
            this.LblAppPermState.Text = "...";
            this.LblAppPermState.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // BtnAddAppPermission
            // 
            this.BtnAddAppPermission.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BtnAddAppPermission.BackColor = System.Drawing.Color.White;
            this.BtnAddAppPermission.ColorTable = DevComponents.DotNetBar.eButtonColor.Magenta;
            this.BtnAddAppPermission.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BtnAddAppPermission.ForeColor = System.Drawing.Color.White;
            this.BtnAddAppPermission.Location = new System.Drawing.Point(19, 3);
            this.BtnAddAppPermission.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.BtnAddAppPermission.Name = "BtnAddAppPermission";
            this.BtnAddAppPermission.Size = new System.Drawing.Size(26, 26);
            this.BtnAddAppPermission.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.BtnAddAppPermission.TabIndex = 219;
            this.BtnAddAppPermission.Click += new System.EventHandler(this.BtnAddAppPermission_Click);
            // 
            // BtnRefreshWorkerState
            // 
            this.BtnRefreshWorkerState.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BtnRefreshWorkerState.BackColor = System.Drawing.Color.White;
            this.BtnRefreshWorkerState.ColorTable = DevComponents.DotNetBar.eButtonColor.Magenta;
            this.BtnRefreshWorkerState.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BtnRefreshWorkerState.ForeColor = System.Drawing.Color.White;
            this.BtnRefreshWorkerState.Location = new System.Drawing.Point(45, 3);
            this.BtnRefreshWorkerState.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.BtnRefreshWorkerState.Name = "BtnRefreshWorkerState";
            this.BtnRefreshWorkerState.Size = new System.Drawing.Size(26, 26);
            this.BtnRefreshWorkerState.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.BtnRefreshWorkerState.TabIndex = 217;
            this.BtnRefreshWorkerState.Tooltip = "Odśweż status";
            this.BtnRefreshWorkerState.Click += new System.EventHandler(this.BtnRefreshWorkerState_Click);
            // 
            // LMobileAppAccessGranted
            // 
            this.LMobileAppAccessGranted.AutoSize = true;
            this.LMobileAppAccessGranted.Location = new System.Drawing.Point(2, 9);
            this.LMobileAppAccessGranted.Name = "LMobileAppAccessGranted";
            this.LMobileAppAccessGranted.Size = new System.Drawing.Size(141, 13);
            this.LMobileAppAccessGranted.TabIndex = 215;
            this.LMobileAppAccessGranted.Text = "Dostęp do aplikacji mobilnej:";
            this.LMobileAppAccessGranted.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelBirthDate
            // 
            this.LabelBirthDate.Location = new System.Drawing.Point(320, 81);
            this.LabelBirthDate.Name = "LabelBirthDate";
            this.LabelBirthDate.Size = new System.Drawing.Size(84, 23);
            this.LabelBirthDate.TabIndex = 203;
            this.LabelBirthDate.Text = "Data urodzenia";
            this.LabelBirthDate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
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
            this.expandableSplitter1.HotBackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemCheckedBackground;
            this.expandableSplitter1.HotExpandFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.expandableSplitter1.HotExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitter1.HotExpandLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.expandableSplitter1.HotExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandableSplitter1.HotGripDarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.expandableSplitter1.HotGripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitter1.HotGripLightColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.expandableSplitter1.HotGripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.expandableSplitter1.Location = new System.Drawing.Point(229, 0);
            this.expandableSplitter1.Name = "expandableSplitter1";
            this.expandableSplitter1.Size = new System.Drawing.Size(5, 738);
            this.expandableSplitter1.Style = DevComponents.DotNetBar.eSplitterStyle.Office2007;
            this.expandableSplitter1.TabIndex = 112;
            this.expandableSplitter1.TabStop = false;
            // 
            // IdentifiersControl
            // 
            this.IdentifiersControl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
            this.IdentifiersControl.Location = new System.Drawing.Point(14, 450);
            this.IdentifiersControl.Name = "IdentifiersControl";
            this.IdentifiersControl.Padding = new System.Windows.Forms.Padding(10);
            this.IdentifiersControl.ReadOnly = true;
            this.IdentifiersControl.Size = new System.Drawing.Size(564, 84);
            this.IdentifiersControl.TabIndex = 219;
            this.IdentifiersControl.WorkerId = 0;
            // 
            // TBoxBirthDate
            // 
            this.TBoxBirthDate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TBoxBirthDate.Location = new System.Drawing.Point(640, 82);
            this.TBoxBirthDate.Name = "TBoxBirthDate";
            this.TBoxBirthDate.Size = new System.Drawing.Size(167, 20);
            this.TBoxBirthDate.TabIndex = 113;
            // 
            // FPersonals
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
            this.ClientSize = new System.Drawing.Size(862, 738);
            this.Controls.Add(this.TBoxBirthDate);
            this.Controls.Add(this.ToolBar);
            this.Controls.Add(this.expandableSplitter1);
            this.Controls.Add(this.panelEx2);
            this.Controls.Add(this.panelEx1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FPersonals";
            this.Text = "FPersonals";
            ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).EndInit();
            this.panelEx1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.WorkerList)).EndInit();
            this.ContextMenuStripGoTo.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panelEx2.ResumeLayout(false);
            this.panelEx2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PBoxPhoto)).EndInit();
            this.PanelAppPermission.ResumeLayout(false);
            this.PanelAppPermission.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

    }
  }
}
