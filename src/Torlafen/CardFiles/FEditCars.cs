/*
 * Edits one vehicle record. A left menu of option-group buttons switches a tab control whose tabs
 * are hidden between the identity, category, info, fuel and driver pages. InitContent prepares the
 * canvases and fills both tag lists from the caches. SetContent later checks items in those lists,
 * so InitContent comes before the form loads. On Load the requested page is selected and
 * SetContent reads the vehicle into the controls. Save gathers every page into a BaseVehiclesEdit,
 * compares it with the record read earlier, and writes, audits and broadcasts only when the
 * comparison reports changed parameters.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using FentaTo.Communication;
using Torlafen.BaseForms;
using Torlafen.CommonComp;
using Torlafen.DataTypes;
using Torlafen.DBTools;
using Torlafen.Devices;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.ResData.Properties;
using Torlafen.CardFiles.Canvas;


namespace Torlafen.CardFiles
{
  public partial class FEditCars : Form, ILocalizable, IFormPlugin
  {
    #region private data
    /// <summary>
    /// Vehicle to edit. SetContent ignores negative values; the save sends it as IdMeasureObject
    /// and in the update message.
    /// </summary>
    private int mIdVehicle = SqlStmt.NullInt;
    /// <summary>
    /// Overwritten with the chosen organisational unit each time InitializeVehicleObject gets past
    /// that step.
    /// </summary>
    private int mIdOwner = SqlStmt.NullInt;


    /// <summary>
    /// The record as SetContent read it. The save compares the new values against it to build the
    /// audit trail and to decide whether anything changed at all.
    /// </summary>
    private BaseVehiclesRead VehicleOld;

    /// <summary>
    /// Page to open on load. Its numeric value is used directly as the tab index.
    /// </summary>
    private EPageEditCars mTabNr;
    private string mNameJO;

    /// <summary>
    /// Stays false while SetContent fills the controls, so the text changes it causes are not taken
    /// as user edits.
    /// </summary>
    private bool mWatchForChanges;
    /// <summary>
    /// Set by edits to the name or inventory number made after loading.
    /// </summary>
    private bool mNeedToRefresh;


    #endregion

    #region Constructors and localization


    /// <summary>
    /// Each menu button carries its page value in Tag, which BItem_Click and the load handler turn
    /// into a tab index.
    /// </summary>
    public FEditCars()
    {
      InitializeComponent();
      Localize();
      BItemIdName.Tag = EPageEditCars.TabIdName;
      BItemInfo.Tag = EPageEditCars.TabInfo;
      BItemOperator.Tag = EPageEditCars.TabOperator;
      BItemTags.Tag = EPageEditCars.TabTags;
      BItemFuel.Tag = EPageEditCars.TabFuel;
  }

    /// <summary>
    /// Fills both tag lists with nothing checked, then hooks the name and number boxes. Hooking
    /// after the fill keeps initial filling from touching NeedToRefresh.
    /// </summary>
    public void InitContent()
    {
      NameCanv.Init();
      InfoCanv.Init();
      FuelCanv.Init();

      FillListViewTag(null);
      FillListViewOperators(null);

      NameCanv.TextBoxName.TextChanged += TextBoxName_TextChanged;
      NameCanv.TextBoxNrEw.TextChanged += TextBoxName_TextChanged;
    }

    /// <summary>
    /// Without a localizer the designer texts stay as they are.
    /// </summary>
    public void Localize()
    {
      if (LC.Localizer == null)
        return;
      Text = LC.Localizer["CardFiles.FEditCarsTitle"];

      BItemIdName.Text = LC.Localizer["CardFiles.ECTabIdName"];
      BItemTags.Text = LC.Localizer["CardFiles.ECTabTags"];
      BItemInfo.Text = LC.Localizer["CardFiles.ECTabInfo"];
      BItemFuel.Text = LC.Localizer["CardFiles.ECTabFuel"];
      BItemOperator.Text = LC.Localizer["CardFiles.ECTabOperator"];

      LabelTagList.Text = LC.Localizer["CardFiles.LabelTagList"];

      LabelOperatorList.Text = LC.Localizer["CardFiles.LabelOperatorList"];

      TBoxCarAdmin.BackColor = AGS.Const.TextBoxBgColor;
      BtnCarAdminClear.Image = Resources.Delete16;
    }

    #endregion

    #region Interface implementations IFormPlugin

    public FormInfo Info { get; set; }
    public System.Drawing.Icon FormIcon { get { return null; } }
    public Dictionary<EFormImage, System.Drawing.Image> FormImages { get { return null; } }

    #endregion

    #region Public

    public int IdVehicle
    {
      get { return mIdVehicle; }
      set { mIdVehicle = value; }
    }

    public int IdOwner
    {
      get { return mIdOwner; }
      set { mIdOwner = value; }
    }

    public bool NeedToRefresh
    {
      get { return mNeedToRefresh; }
      set { mNeedToRefresh = value; }
    }

    public EPageEditCars EditPage
    {
      get { return mTabNr; }
      set { mTabNr = value; }
    }

    /// <summary>
    /// Field values are copied only when the vehicle, its tags and its operators are all read.
    /// Because &amp;&amp; short-circuits, a failed Read skips the other two reads.
    /// </summary>
    public void SetContent(int id)
    {
      if (id < 0)
        return;

      BaseVehiclesRead vt = new BaseVehiclesRead();
      VehicleOld = vt;
      if (vt.Read(id) && vt.ReadTags(id) && vt.ReadOperators(id))
      {
        NameCanv.TextBoxName.Text = vt.UniqName;
        NameCanv.TextBoxNrEw.Text = vt.GlobalID;
        NameCanv.SelectedOrgUnitId = vt.IdOwner;

        InfoCanv.TextBoxRegNr.Text = vt.ToString(vt.RegistrationNr);
        InfoCanv.TextBoxInfo.Text = vt.ToString(vt.Info);
        InfoCanv.TextBoxProdYear.Text = vt.ToString(vt.ProdYear);
        InfoCanv.TextBoxRegCard.Text = vt.ToString(vt.RegistrationCard);
        InfoCanv.ComboBoxTradeMark.Text = vt.ToString(vt.TradeMark);
        InfoCanv.ComboBoxModel.Text = vt.ToString(vt.ModelName);
        InfoCanv.TextBoxVin.Text = vt.ToString(vt.Vin);
        InfoCanv.TextBoxEngineNr.Text = vt.ToString(vt.EngineNr);
        InfoCanv.TextBoxWarrantyCard.Text = vt.ToString(vt.WarrantyCard);
        InfoCanv.TBoxInsurance.Text = vt.ToString(vt.InsuranceNr);

        // A null EPP date unchecks the picker instead of setting it. Stored dates are shown in
        // local time.
        if (!vt.EppStart.IsNull)
        {
          InfoCanv.DtEppStart.Value = vt.EppStart.Value.ToLocalTime();
          InfoCanv.DtEppStart.LockUpdateChecked = true;
        }
        else
          InfoCanv.DtEppStart.LockUpdateChecked = false;

        if (!vt.EppStop.IsNull)
        {
          InfoCanv.DtEppStop.Value = vt.EppStop.Value.ToLocalTime();
          InfoCanv.DtEppStop.LockUpdateChecked = true;
        }
        else
          InfoCanv.DtEppStop.LockUpdateChecked = false;

        FuelCanv.TextBoxNoTanks.Text = vt.ToString(vt.FuelTank);
        FuelCanv.TBoxCombustion.Text = vt.ToString(vt.Combustion);
        FuelCanv.TextBoxFuelCard.Text = vt.ToString(vt.FuelCard);

        FuelCanv.TBoxIdleSpeed.Text = vt.ToString(vt.IdleEngSpeed);
        FuelCanv.TBoxMaxSpeed.Text = vt.ToString(vt.MaxSpeed);
        FuelCanv.TBoxMaxEngSpeed.Text = vt.ToString(vt.MaxEngSpeed);
        FuelCanv.TBoxEngineCapacity.Text = vt.ToString(vt.EngineCapacity);

        // Tag holds the admin's id as an int, or null for none. InitializeVehicleObject turns it
        // back into IdUser.
        if (vt.IdUser.IsNull)
        {
          TBoxCarAdmin.Tag = null;
        }
        else
        {
          TBoxCarAdmin.Tag = vt.IdUser.Value;
          TBoxCarAdmin.Text = CacheNameTool.CarAdmin(vt.IdUser);
          BtnCarAdminClear.Enabled = true;
        }

        TagListVehType.CheckItemsFromDB(vt.IdVehicleTypes, vt.IdVehicleTypeCnt);
        TagListOperators.CheckItemsFromDB(vt.IdWorker, vt.IdWorkerCnt);

        // Null fuel type or calculation leaves the canvas values unchanged.
        if (!vt.IdFuel.IsNull)
          FuelCanv.FuelType = (EFuelType)(vt.IdFuel.Value);

        if (!vt.FuelCalc.IsNull)
          FuelCanv.FuelCalc = (EFuelCalc)vt.FuelCalc.Value;

        FuelCanv.ComboBoxFuelAlg.Text = vt.ToString(vt.RefuelCalcID);
      }
      // Reached even when a read failed, but not for a negative id, which returns earlier.
      mWatchForChanges = true;
    }

    private void ClearContent()
    {
    }

    #endregion

    #region Helper functions

    /// <summary>
    /// Rebuilds the category list from the vehicle-type cache. An item is checked when its TagName
    /// appears in buf; a null buf checks nothing.
    /// </summary>
    private void FillListViewTag(String[] buf)
    {
      TagListVehType.BeginUpdate();
      TagListVehType.Clear();

      VehicleTypeCache cache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.VehicleTypes) as VehicleTypeCache;
      if (cache == null)
        return;

      foreach (VehicleTypeObj obj in cache.Items)
      {
        if (buf != null)
        {
          TagListVehType.Add(obj, Array.IndexOf(buf, obj.TagName) >= 0);
        }
        else
          TagListVehType.Add(obj, false);

      }
      TagListVehType.EndUpdate();
    }

    /// <summary>
    /// Same as the category list, but from the workers cache, and archived workers are left out.
    /// </summary>
    private void FillListViewOperators(String[] buf)
    {
      TagListOperators.BeginUpdate();
      TagListOperators.Clear();

      WorkersCache cache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.Workers) as WorkersCache;
      if (cache == null)
        return;

      foreach (WorkerCacheObj obj in cache.Items)
      {
        if (obj.IsArchived)
          continue;

        if (buf != null)
          TagListOperators.Add(obj, (Array.IndexOf(buf, obj.TagName) >= 0));
        else
          TagListOperators.Add(obj, false);
      }
      TagListOperators.EndUpdate();
    }

    #endregion

    #region Event handlers

    private void TextBoxName_TextChanged(object sender, EventArgs e)
    {
      if (!mWatchForChanges)
        return;

      mNeedToRefresh = true;
    }

    /// <summary>
    /// Example: EditPage TabFuel (3) selects tab 3, and only BItemFuel is checked because it is the
    /// only button tagged TabFuel.
    /// </summary>
    private void FEditCars_Load(object sender, EventArgs e)
    {
      tabControl1.SelectedTabIndex = (Int32)mTabNr;
      BItemIdName.Checked = (EPageEditCars)BItemIdName.Tag == mTabNr;
      BItemInfo.Checked = (EPageEditCars)BItemInfo.Tag == mTabNr;
      BItemOperator.Checked = (EPageEditCars)BItemOperator.Tag == mTabNr;
      BItemTags.Checked = (EPageEditCars)BItemTags.Tag == mTabNr;
      BItemFuel.Checked = (EPageEditCars)BItemFuel.Tag == mTabNr;

      SetContent(mIdVehicle);
    }

    /// <summary>
    /// Checked names are taken before the dictionary dialog runs, because the list is rebuilt from
    /// the cache afterwards. Matching by name re-checks the same types.
    /// </summary>
    private void ButtonTags_Click(object sender, EventArgs e)
    {
      String[] checkedTags = TagListVehType.CheckedTags();

      VehicleTypeHelper helper = new VehicleTypeHelper();
      helper.DictionaryTitle = LC.Localizer["CardFiles.DictVehTypeTitle"];
      helper.ListTitle = LC.Localizer["CardFiles.DictVehTypeList"];
      helper.Column1Value = LC.Localizer["Common.Value"];
      helper.CharacterCasing = CharacterCasing.Lower;

      FormDict dict = new FormDict();
      dict.InitializeHelper(helper);
      dict.ShowDialog();

      FillListViewTag(checkedTags);
    }

    private void BItem_Click(object sender, EventArgs e)
    {
      ButtonItem item = sender as ButtonItem;
      if (item == null)
        return;

      // Unboxing the boxed enum to Int32 works because the enum's underlying type is int.
      int page = (Int32)item.Tag;
      tabControl1.SelectedTabIndex = page;
    }

    /// <summary>
    /// Copies the pages into dat in order: identity check, org unit, EPP date check, production
    /// year, then the fuel and engine numbers. It returns false at the first failing check or
    /// parse, leaving the later fields unset.
    /// </summary>
    private Boolean InitializeVehicleObject(BaseVehicles dat)
    {
      //Data
      if (!NameCanv.VerifyVehicleIdentity())
        return false;
      dat.UniqName = NameCanv.GetVehicleUniqueName();
      dat.GlobalID = NameCanv.GetVehicleGlobalId();

      if (!NameCanv.GetVehicleOrgUnitId(ref dat.IdOwner))
        return false;
      mIdOwner = dat.IdOwner;

      dat.IdMark = InfoCanv.GetVehicleTradeMarkId();
      dat.IdModel = InfoCanv.GetVehicleModelId();
      dat.RegistrationNr = InfoCanv.GetRegistrationNumber();
      dat.RegistrationCard = InfoCanv.GetRegistrationCard();
      dat.Vin = InfoCanv.GetVIN();
      dat.EngineNr = InfoCanv.GetEngineNr();
      dat.WarrantyCard = InfoCanv.GetWarrantyCard();
      dat.InsuranceNr = InfoCanv.GetInsuranceNr();

      //verify
      if (!InfoCanv.VerifyEppDates())
        return false;

      dat.EppStart = InfoCanv.GetEppStartDate();
      dat.EppStop = InfoCanv.GetEppStopDate();
      dat.Info = InfoCanv.GetInfo();
      if (!InfoCanv.GetProdYear(ref dat.ProdYear))
        return false;

      if (!FuelCanv.GetFuelTank(ref dat.FuelTank))
        return false;

      dat.IdFuel = FuelCanv.GetVehicleFuelTypeId();

      dat.FuelCalc = FuelCanv.GetVehicleFuelCalculationType();

      if (!FuelCanv.GetCombustion(ref dat.Combustion))
        return false;

      dat.RefuelCalcID = FuelCanv.GetRefuelCalcID();
      dat.FuelCard = FuelCanv.GetFuelCard();

      if (!FuelCanv.GetIdleEngSpeed(ref dat.IdleEngSpeed))
        return false;

      if (!FuelCanv.GetMaxEngSpeed(ref dat.MaxEngSpeed))
        return false;

      if (!FuelCanv.GetMaxSpeed(ref dat.MaxSpeed))
        return false;

      if (!FuelCanv.GetEngineCapacity(ref dat.EngineCapacity))
        return false;

      // The id arrays are assigned only when something is checked; with zero the count alone is
      // sent.
      dat.IdVehicleTypeCnt = TagListVehType.CheckedCount;
      if (dat.IdVehicleTypeCnt > 0)
        dat.IdVehicleTypes = TagListVehType.CheckedItems();

      dat.IdWorkerCnt = TagListOperators.CheckedCount;
      if (dat.IdWorkerCnt > 0)
        dat.IdWorker = TagListOperators.CheckedItems();

      // A missing tag becomes SqlInt32.Null, so a cleared admin is saved as none.
      if (TBoxCarAdmin.Tag != null)
        dat.IdUser = (Int32)TBoxCarAdmin.Tag;
      else
        dat.IdUser = SqlInt32.Null;
      return true;
    }

    /// <summary>
    /// If the comparison finds no changed parameters, the form closes with Cancel and nothing is
    /// written. If Save returns NullInt, the form stays open.
    /// </summary>
    private void saveCancelLogo1_ClickSave(object sender, EventArgs e)
    {
      BaseVehiclesEdit dat = new BaseVehiclesEdit();
      dat.IdMeasureObject = mIdVehicle;

      if (!InitializeVehicleObject(dat))
        return;

      Devices.AuditTrail trail = VehicleOld.Compare(dat);
      if ((trail == null) || (trail.ParamList == null) || (trail.ParamList.Count <= 0))
      {
        DialogResult = DialogResult.Cancel;
        return;
      }

      if (dat.Save() != SqlStmt.NullInt)
      {
        trail.AddAuditTrail();
        // Tells other clients over the connection that this vehicle card was updated.
        AGS.CliConn.PostMsg(new Shared.Communication3.MSG_CardFileMsgPacket(DataTypes.CardFiles.BaseVehicles, ModTypes.Update, mIdVehicle, AGS.ApplicationToken),
                        typeof(Shared.Communication3.MSG_CardFileMsgReply));

        DialogResult = DialogResult.OK;
        Close();
      }
    }

    /// <summary>
    /// Otwarcie strony pomocy
    /// </summary>
    private void saveCancelLogo1_ClickHelp(Object sender, EventArgs e)
    {
      AGS.ShowHelp(this, "FEditCars");
    }

    #endregion

   
    #region CarAdmin

    /// <summary>
    /// The chosen worker's id goes into Tag and the worker's name into the text. A cancelled dialog
    /// keeps the current admin.
    /// </summary>
    private void BtnCarAdmin_Click(object sender, EventArgs e)
    {
      FPersonChoice dlg = new FPersonChoice();

      if (dlg.ShowDialog() == DialogResult.OK)
      {
        TBoxCarAdmin.Tag = dlg.SelWorker;
        TBoxCarAdmin.Text = CacheNameTool.CarAdmin(dlg.SelWorker);
        BtnCarAdminClear.Enabled = true;
      }
    }

    /// <summary>
    /// Removing the id is what makes the next save write a null admin.
    /// </summary>
    private void OnBtnCarAdminClear(object sender, EventArgs e)
    {
      TBoxCarAdmin.Tag = null;
      TBoxCarAdmin.Text = "";
      BtnCarAdminClear.Enabled = false;
    }

    #endregion

    #region Public enums
    /// <summary>
    /// Values follow the order the tabs were added to tabControl1, so each value is also its tab
    /// index, from TabIdName 0 to TabOperator 4.
    /// </summary>
    public enum EPageEditCars
    {
      TabIdName = 0,
      TabTags,
      TabInfo,
      TabFuel,
      TabOperator
    }

    #endregion
  }
}
