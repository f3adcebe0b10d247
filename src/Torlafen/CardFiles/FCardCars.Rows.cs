/*
 * Fills and drives the vehicle grid of the car list form. FillDataRow turns one vehicle object
 * into a row of display strings, using the ToString helper overloads and the worker, area, device
 * and equipment caches, and keeps the vehicle object in the row's Tag. FillEmptyCells can then
 * mark blank cells with a red style and a placeholder. The edit and delete handlers read the
 * vehicle back from the Tag of the first selected row, while the add handler opens an empty edit
 * dialog. After a successful add, edit or delete, the list is reloaded and an update message is
 * sent to the status tab form. Other handlers react to header painting and double clicks, column
 * reordering, filter text and the archive toggle.
 */
using System;
using System.Data;
using System.Data.SqlTypes;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Torlafen.Devices;
using Torlafen.DataTypes;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.CardFiles.Cars;
using Torlafen.Kernel;
using Torlafen.BaseForms;

namespace Torlafen.CardFiles
{
  /// <summary>
  /// Formularz z listą samochodów
  /// </summary>
  public partial class FCardCars : CFBaseForm, ILocalizable, IFormPlugin, IFormInitialize
  {

    /// <summary>
    /// Wypełnia wiersz z danymi o samochodzie
    /// </summary>
    private void FillDataRow(BaseVehicleEx v)
    {
      // Header height and resize mode are set again on every call, once per added row.
      Grid.ColumnHeadersHeight = 40;
      Grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.EnableResizing;
      // Adding a row object returns the new row's index, which every later line uses to reach
      // cells by column name; a column name missing from the grid makes the cell indexer throw.
      var row = Grid.Rows.Add(new DataGridViewRowCar());
      var item = Grid.Rows[row];
      // All rows share the mDefStyle instance rather than each getting its own copy.
      item.DefaultCellStyle = this.mDefStyle;
      item.Height = 26;

      Grid.Rows[row].Cells[ColumnsNames.UniqueName].Value = v.UniqName;
      Grid.Rows[row].Cells["C_GlobalID"].Value = v.GlobalID;
      Grid.Rows[row].Cells["C_IdMark"].Value = v.NameMark;
      Grid.Rows[row].Cells["C_IdModel"].Value = v.NameModel;
      Grid.Rows[row].Cells["C_IdOwner"].Value = v.NameOrgUnit;
      Grid.Rows[row].Cells["C_ProdYear"].Value = ToString(v.ProdYear);
      Grid.Rows[row].Cells["C_RegistrationCard"].Value = ToString(v.RegistrationCard);
      Grid.Rows[row].Cells["C_RegistrationNr"].Value = ToString(v.RegistrationNr);
      Grid.Rows[row].Cells["C_RegistrationCountry"].Value = v.RegistrationCountry;
      // The IsNull check must come first, because casting a null SqlInt32 to int throws; a present
      // value is cast to the enum and shown by its localized name.
      Grid.Rows[row].Cells["C_IdFuel"].Value = v.IdFuel.IsNull ? "" : EnumNames.ToLocalName((EFuelType)(int)v.IdFuel);
      Grid.Rows[row].Cells["C_FuelTank"].Value = ToString(v.FuelTank);
      Grid.Rows[row].Cells["C_FuelCalc"].Value = v.FuelCalc.IsNull ? "" : EnumNames.ToLocalName((EFuelCalc)(int)v.FuelCalc);
      Grid.Rows[row].Cells["C_Combustion"].Value = ToString(v.Combustion);
      Grid.Rows[row].Cells["C_Vin"].Value = ToString(v.Vin);
      Grid.Rows[row].Cells["C_EngineNr"].Value = ToString(v.EngineNr);
      Grid.Rows[row].Cells["C_FuelCard"].Value = ToString(v.FuelCard);
      Grid.Rows[row].Cells["C_WarrantyCard"].Value = ToString(v.WarrantyCard);
      Grid.Rows[row].Cells["C_MaxSpeed"].Value = ToString(v.MaxSpeed);
      Grid.Rows[row].Cells["C_IdleEngSpeed"].Value = ToString(v.IdleEngSpeed);
      Grid.Rows[row].Cells["C_MaxEngSpeed"].Value = ToString(v.MaxEngSpeed);
      Grid.Rows[row].Cells["C_EngineCapacity"].Value = ToString(v.EngineCapacity);
      Grid.Rows[row].Cells["C_InsuranceNr"].Value = ToString(v.InsuranceNr);
      Grid.Rows[row].Cells["C_VehicleStatus"].Value = ToStringActive(v.VehicleStatus);
      // Line breaks are replaced by spaces so a multi-line description fits in one grid line; a
      // null description stays null.
      Grid.Rows[row].Cells["C_VehicleStatusDesc"].Value = v.VehicleStatusDesc == null ? null : v.VehicleStatusDesc.Replace("\r\n", " ");
      Grid.Rows[row].Cells["C_SideNo"].Value = v.SideNo;
      Grid.Rows[row].Cells["C_IdCarOwner"].Value = v.NameCarOwner;
      Grid.Rows[row].Cells["C_IdVehicleGroup"].Value = v.NameVehicleGroup;
      Grid.Rows[row].Cells["C_IdVehicleType"].Value = v.NameVehicleType;
      Grid.Rows[row].Cells["C_IdVehicleSubType"].Value = v.NameSubType;
      Grid.Rows[row].Cells["C_IdVehicleSubSubType"].Value = v.NameSubSubType;
      Grid.Rows[row].Cells["C_IdCarBody"].Value = v.NameCarBody;
      Grid.Rows[row].Cells["C_FirsRegistryDate"].Value = ToString(v.FirsRegistryDate);
      Grid.Rows[row].Cells["C_EnginePower"].Value = ToString(v.EnginePower);
      Grid.Rows[row].Cells["C_DMC"].Value = ToString(v.DMC);
      Grid.Rows[row].Cells["C_Capacity"].Value = ToString(v.Capacity);
      Grid.Rows[row].Cells["C_IdDriveType"].Value = v.NameDriveType;
      Grid.Rows[row].Cells["C_Fuel1Capacity"].Value = ToString(v.Fuel1Capacity);
      Grid.Rows[row].Cells["C_Fuel1Name"].Value = v.Fuel1Name;
      Grid.Rows[row].Cells["C_Fuel2Capacity"].Value = ToString(v.Fuel2Capacity);
      Grid.Rows[row].Cells["C_Fuel2Name"].Value = v.Fuel2Name;
      Grid.Rows[row].Cells["C_BuyDate"].Value = ToString(v.BuyDate);
      Grid.Rows[row].Cells["C_SellDate"].Value = ToString(v.SellDate);
      Grid.Rows[row].Cells["C_CRUNumber"].Value = v.CRUNumber;
      Grid.Rows[row].Cells["C_WarrantyDate"].Value = ToString(v.WarrantyDate);
      Grid.Rows[row].Cells["C_WarrantyDistance"].Value = ToString(v.WarrantyDistance);
      Grid.Rows[row].Cells["C_SeatsNo"].Value = ToString(v.SeatsNo);
      Grid.Rows[row].Cells["C_SATNumber"].Value = v.SATNumber;
      Grid.Rows[row].Cells["C_ControlingNumber"].Value = v.ControlingNumber;
      Grid.Rows[row].Cells["C_IdMPK"].Value = v.NameMPK;
      Grid.Rows[row].Cells["C_OwnTransport"].Value = ToString(v.OwnTransport);
      Grid.Rows[row].Cells["C_PrivilegedCar"].Value = ToString(v.PrivilegedCar);
      Grid.Rows[row].Cells["C_KeyCar"].Value = ToString(v.KeyCar);
      Grid.Rows[row].Cells["C_ViaTOLL"].Value = ToString(v.ViaTOLL);
      // A missing VAT type leaves the cell null, unlike the SqlTypes fields above, which become
      // empty strings.
      Grid.Rows[row].Cells["C_IdVatType"].Value = v.IdVATType.HasValue ? EnumNames.ToLocalName((EVATType)(int)(short)v.IdVATType.Value) : null;
      Grid.Rows[row].Cells["C_IdEuroNorm"].Value = v.NameEuroNorm;
      Grid.Rows[row].Cells["C_PrivateUse"].Value = ToString(v.PrivateUse);
      Grid.Rows[row].Cells["C_IdRentFrom"].Value = v.NameRentFrom;
      Grid.Rows[row].Cells["C_IdRentTo"].Value = v.NameRentTo;
      Grid.Rows[row].Cells["C_VehicleGPS"].Value = ToString(v.VehicleGPS);
      Grid.Rows[row].Cells["C_GPSInstallationDate"].Value = ToString(v.GPSInstallationDate);
      Grid.Rows[row].Cells["C_IdFuelLevelMeasureType"].Value = v.IdFuelLevelMeasureType.HasValue ? EnumNames.ToLocalName((EFuelLevelMeasureType)(v.IdFuelLevelMeasureType.Value)) : null;
      Grid.Rows[row].Cells["C_IdFuelUsageMeasureType"].Value = v.IdFuelUsageMeasureType.HasValue ? EnumNames.ToLocalName((EFuelUsageMeasureType)(v.IdFuelUsageMeasureType.Value)) : null;
      Grid.Rows[row].Cells["C_IdDistanceMeasureType"].Value = v.IdDistanceMeasureType.HasValue ? EnumNames.ToLocalName((EDistanceMeasureType)(int)(short)v.IdDistanceMeasureType.Value) : null;
      Grid.Rows[row].Cells["C_UDTNumber"].Value = v.UDTNumber;
      Grid.Rows[row].Cells["C_IdRoadCardType"].Value = v.IdRoadCardType.HasValue ? EnumNames.ToLocalName((ERoadCardType)(int)(short)v.IdRoadCardType) : null;
      Grid.Rows[row].Cells["C_BusinessCardNumber"].Value = v.BusinessCardNumber;
      
      // Sums both tank capacities, treating a missing one as 0; for example Fuel1Capacity 60 with
      // no Fuel2Capacity gives 60.
      var cap = (v.Fuel1Capacity.HasValue ? v.Fuel1Capacity.Value : 0) + (v.Fuel2Capacity.HasValue ? v.Fuel2Capacity.Value : 0);
      // Builds the precision text as a percentage plus the volume it represents: precision 5 and
      // capacity 60 give "5% - 3l" (5 * 60 / 100 = 3); with capacity 0 only "5%" remains because
      // the null suffix concatenates as empty; with no precision the cell is null.
      var prec = v.FuelPrecision.HasValue ? v.FuelPrecision.Value + "%" + (cap > 0 ? " - " + Math.Round((v.FuelPrecision.Value * cap) / 100d, 2) + "l" : null) : null;
      Grid.Rows[row].Cells["C_FuelPrecision"].Value = prec;
      Grid.Rows[row].Cells["C_HaveTacho"].Value = ToString(v.HaveTacho);
      // Admin name comes from the workers cache; see GetWorkerName for the empty cases.
      Grid.Rows[row].Cells["C_CarAdmin"].Value = GetWorkerName(v.IdUser);
      Grid.Rows[row].Cells["C_Operators"].Value = v.DriversList;
      Grid.Rows[row].Cells["C_SentGeoActive"].Value = ToString(v.SentGeoActive);
      Grid.Rows[row].Cells["C_CarArea"].Value = GetAreaName(v.IdArea);
      Grid.Rows[row].Cells["C_DateLeasingStart"].Value = ToStringDateOnly(v.DateLeasingStart);
      Grid.Rows[row].Cells["C_LeasingPeriod"].Value = ToString(v.LeasingPeriod);
      Grid.Rows[row].Cells["C_LeasingDistanceLimit"].Value = ToString(v.LeasingDistanceLimit);
      Grid.Rows[row].Cells["C_LeasingPaymentPer1km"].Value = ToStringLeasingPayment(v.LeasingPaymentPer1km);
      Grid.Rows[row].Cells["C_LeasingBackPaymentPer1km"].Value = ToStringLeasingPayment(v.LeasingBackPaymentPer1km);
      Grid.Rows[row].Cells["ColumnBusinessNumber"].Value = v.BusinessNumber;
      Grid.Rows[row].Cells["ColumnDevicePin"].Value = v.DevicePin;
      Grid.Rows[row].Cells["ColumnRegisterEtoll"].Value = ToString(v.RegisterEToll);
      Grid.Rows[row].Cells["ColumnRegisterSentGeo"].Value = ToString(v.RegisterSentGeo);
      Grid.Rows[row].Cells["ColumnSendToEtoll"].Value = ToString(v.SendToEToll);
      Grid.Rows[row].Cells["ColumnDeviceSerialNr"].Value = v.DeviceSerialNr;
      Grid.Rows[row].Cells["EnvironmentalProtection"].Value = v.EnvironmentalProtection;
      Grid.Rows[row].Cells["FkAccount"].Value = v.FKAccount;
      Grid.Rows[row].Cells["VatStart"].Value = !v.EppStart.IsNull ? ToStringDateOnly(v.EppStart.Value) : string.Empty;
      Grid.Rows[row].Cells["VatOdometerStart"].Value = ToString(v.VATFromOdometer);
      Grid.Rows[row].Cells["VatStop"].Value = !v.EppStop.IsNull ? ToStringDateOnly(v.EppStop.Value) : string.Empty;
      Grid.Rows[row].Cells["VatOdometerStop"].Value = ToString(v.VATToOdometer);
      Grid.Rows[row].Cells["OwnTransportNumber"].Value = v.OwnTransportNumber;
      // The cache manager is asked for the additional devices cache with deferred loading if it is
      // not loaded yet; the result is cast directly to the concrete cache type.
      DictAditionalDevicesCache additionalDeviceCache = (DictAditionalDevicesCache)AGS.CacheMgr.GetCache(DataTypes.CardFiles.DictAditionalDevices, FentaTo.CacheRefreshType.Deferred_IfNotLoaded);
      // The vehicle's additional device entries are reduced to their ids before the cache turns
      // them into names.
      Grid.Rows[row].Cells["AdditionalDevices"].Value = additionalDeviceCache.GetNames(v.AditionalDevices.Select(x => x.IdAditionalDevices).ToList());
      VehicleEquipmentCache vehicleEquipmentCache = (VehicleEquipmentCache)AGS.CacheMgr.GetCache(DataTypes.CardFiles.VehicleEquipment, FentaTo.CacheRefreshType.Deferred_IfNotLoaded);
      Grid.Rows[row].Cells["Equipment"].Value = vehicleEquipmentCache.GetNames(v.CarEquipment);
      // Line breaks in the note are flattened as for the status description; a null note gives an
      // empty string.
      Grid.Rows[row].Cells["Info"].Value = !v.Info.IsNull ? v.Info.Value.Replace("\r\n", " ") : string.Empty;

      // The Tag is what BINewMod_Click and BINewDel_Click later read to find which vehicle the
      // selected row shows.
      Grid.Rows[row].Tag = v;
    }
    /// <summary>
    /// Returns "first-name last-name" from the workers cache, or an empty string when the id is
    /// null, the cache is absent or the id is not found.
    /// </summary>
    private object GetWorkerName(SqlInt32 idUser)
    {
      if (idUser.IsNull) return string.Empty;
      if (Caches.WorkersCache != null && Caches.WorkersCache.TryGetItem(idUser.Value) is var worker && worker != null) return $"{worker.Name} {worker.LastName}"; 
      return string.Empty;     
    }
    
    /// <summary>
    /// Returns the area name from the area cache, or an empty string when the id is missing, the
    /// cache is absent or the id is not found.
    /// </summary>
    private string GetAreaName(int? idArea)
    {
      if (idArea.HasValue && Caches.AreaCache != null && Caches.AreaCache.TryGetItem(idArea.Value) is var area && area != null) return area.Name;
      return string.Empty;
    }

    /// <summary>
    /// Dodaje kolorki do komórek z ewentualnymi polami do edycji
    /// </summary>
    private void FillEmptyCells()
    {
      // Walks every cell of every row; a cell whose value is null or prints as empty gets
      // mRedStyle and the placeholder text "uzupełnić". The boolean helpers never return empty, so
      // yes/no columns are never marked, and a marked cell no longer counts as empty on a second
      // pass.
      foreach (var row in Grid.Rows)
      {
        if (row is DataGridViewRow r)
          foreach (var cell in r.Cells)
            if (cell is DataGridViewCell c)
            {
              var v = c.Value;
              if (v == null || string.IsNullOrEmpty(v.ToString()))
              {
                c.Style = mRedStyle;
                c.Value = "uzupełnić";
              }
            }
      }
    }

    /// <summary>
    /// Wypełnia komórkę w gridzie (pole String)
    /// </summary>
    private string ToString(INullable obj)
    {
      // SqlTypes values are printed with their own ToString, and a null value becomes an empty
      // string.
      if (obj.IsNull)
        return "";
      return obj.ToString();
    }

    /// <summary>
    /// Wypełnia komórkę w gridzie (pole DateTime)
    /// </summary>
    public string ToString(DateTime? dt)
    {
      // The value is printed with the default date and time format of the current culture.
      if (!dt.HasValue)
        return "";
      return dt.ToString();
    }

    /// <summary>
    /// Wypełnia komórkę w gridzie (pole DateTime)
    /// </summary>
    public string ToString(DateTime dt)
    {
      return dt.ToString();
    }

    /// <summary>
    /// Formatowanie wyświetlania komórki dla pola DateTime tylko z datę (bez czasu)
    /// </summary>
    public string ToStringDateOnly(DateTime? dt)
    {
      if (!dt.HasValue)
        return "";
      // The format is fixed, so for example 5 March 2021 always shows as 2021-03-05, whatever the
      // culture.
      return dt.Value.ToString("yyyy-MM-dd");
    }
    /// <summary>
    /// Wypełnia komórkę w gridzie (pole Int32)
    /// </summary>
    public string ToString(int? value)
    {
      // An empty string for null lets FillEmptyCells mark the cell.
      if (!value.HasValue)
        return "";
      return value.Value.ToString();
    }

    /// <summary>
    /// Wypełnianie komórki w gridzie
    /// </summary>
    public string ToString(bool? value)
    {
      // Null and false both give "nie", so a missing flag looks the same as false and is never
      // flagged as empty.
      if (!value.HasValue || !value.Value)
        return "nie";

      return "tak";
    }

    /// <summary>
    /// Wypełnianie komórki w gridzie
    /// </summary>
    public string ToStringActive(bool? value)
    {
      // As in ToString(bool?), null counts as inactive.
      if (!value.HasValue || !value.Value)
        return "nieaktywny";

      return "aktywny";
    }

    /// <summary>
    /// Wypełnianie komórki w gridzie
    /// </summary>
    public string ToStringLeasingPayment(int? value)
    {
      if (!value.HasValue)
        return "";

      // The value is treated as hundredths: 1234 becomes 12.34, with two decimals and the current
      // culture's decimal separator.
      return ((double)value.Value / 100).ToString("F2");
    }

    private void Grid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
    {
      // Yellow highlighting is kept only in the column at FindColumnIdx; a cell elsewhere with the
      // same back colour is painted white, and this changes only the style used for this paint.
      if (e.CellStyle.BackColor == mYellowStyle.BackColor && e.ColumnIndex != FindColumnIdx)
      {
        e.CellStyle.BackColor = Color.FromArgb(255, 255, 255, 255);
      }

      // Header cells have row index -1; their painting is used to place the FindInCol search box
      // over its column header.
      if (e.RowIndex < 0)
      {
        // When the searched column is scrolled out of view, the box is moved off-screen to the
        // left instead of being hidden.
        if (FindInCol.Visible && FindInCol.ColumnIndex >= 0 && !Grid.Columns[FindInCol.ColumnIndex].Displayed)
        {
          FindInCol.Left = -200;
        }
        // When that column's header is painted, the box is aligned with the header cell's left
        // edge, so it follows horizontal scrolling.
        if (FindInCol.Visible && FindInCol.ColumnIndex >= 0 && e.ColumnIndex == FindInCol.ColumnIndex)
        {
          FindInCol.Left = e.CellBounds.X;
        }

      }

      // Every painted cell gets a single bottom border.
      e.AdvancedBorderStyle.Bottom = DataGridViewAdvancedCellBorderStyle.Single;
    }

    private void Grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
    {
      // A double click on a column header opens the column search for that column; an index below
      // 0 here means the top-left corner cell, which is ignored.
      if (e.RowIndex < 0)
      {        
        if (e.ColumnIndex < 0)
          return;
        var id = Grid.Columns[e.ColumnIndex].DisplayIndex;
        this.FindInColShow(e.ColumnIndex);
        return;
      }
      // A double click on a data row works like the edit button.
      BINewMod_Click(sender, e);
    }

    private void BINewMod_Click(object sender, EventArgs e)
    {
      // Only the first selected row is used, even if more rows are selected.
      if (Grid.SelectedRows.Count <= 0)
      {
        TorlafenMessageBox.Show("Zaznacz pojazd na liście", LC.Localizer[Localization.Messages.Warning], MessageBoxButtons.OK, MessageBoxIconA.Error);
        return;
      }

      // A selected row without a vehicle in its Tag ends the handler without a message.
      if (!(Grid.SelectedRows[0].Tag is BaseVehicleEx v))
        return;
      // The vehicle is read again by IdMeasureObject, so the dialog edits current stored data
      // rather than the grid's copy.
      var v1 = BaseVehicleEx.ReadVehicle(v.IdMeasureObject.Value);
      if (v1 == null)
      {
        TorlafenMessageBox.Show(LC.Localizer[Localization.CardFiles.LoadVehicleError], LC.Localizer[Localization.Messages.DbReadError], MessageBoxButtons.OK, MessageBoxIconA.Error);
        return;
      }

      var fe = new Cars.FEditCarsNew();
      // InitContent must come before SetContent, passing the caches, the visible columns and
      // whether editing is allowed.
      fe.InitContent(Caches, GetVisibleColumns(), AccessToEditGranted);
      fe.SetContent(v1);
      if (fe.ShowDialog() == DialogResult.OK)
      {
        // Only an OK result reloads the list and notifies the status tab.
        this.FillVehiclesList();
        RefreshMOTree();
      }
    }

    private void BINewAdd_Click(object sender, EventArgs e)
    {
      var fe = new Cars.FEditCarsNew();
      fe.InitContent(Caches, GetVisibleColumns(), AccessToEditGranted);
      // Passing null to SetContent opens the dialog for a new vehicle.
      fe.SetContent(null);
      if (fe.ShowDialog() == DialogResult.OK)
      {
        this.FillVehiclesList();
        RefreshMOTree();
      }
    }

    private void BINewDel_Click(object sender, EventArgs e)
    {
      if (Grid.SelectedRows.Count <= 0)
      {
        TorlafenMessageBox.Show("Zaznacz pojazd na liście", LC.Localizer[Localization.Messages.Warning], MessageBoxButtons.OK, MessageBoxIconA.Error);
        return;
      }

      if (!(Grid.SelectedRows[0].Tag is BaseVehicleEx v))
        return;

      var d = new BaseVehiclesDel(v.IdMeasureObject.Value);
      // DelVehicleWithConfirm asks for confirmation with the localized text; the list is refreshed
      // only when it returns true.
      if (d.DelVehicleWithConfirm(LC.Localizer[Localization.CardFiles.ConfirmVehDelete]))
      {
        this.FillVehiclesList();
        RefreshMOTree();

      }
    }

    private void RefreshMOTree()
    {
      // If the status tab form is not found, no message is sent.
      FormInfo fi = AGS.GetFormByName("FormStatusTab");
      if (fi == null) return;
      // The update message targets that form through an id built by FormMessageArgs.GetId from
      // 6000 and the form's id; nothing is sent when no handler is attached.
      if (this.FormMessage != null)
        this.FormMessage(this, new FormMessageArgs(-1, EFormMessageType.News_UpdateData, Info.IdForm, FormMessageArgs.GetId(6000, (ushort)fi.IdForm)));
    }

    private void Grid_ColumnDisplayIndexChanged(object sender, DataGridViewColumnEventArgs e)
    {
      // While columns are being rebuilt from code, display index changes must not be saved as user
      // settings.
      if (IsColumnRefreshing)
        return;

      // Saves the moved column's visibility, width and position for this form.
      AGS.TableColSettings.ChangeColumnProperties(this.Info.IdForm, e.Column.Index, e.Column.Visible, e.Column.Width, e.Column.DisplayIndex);
    }

    private void textBoxItem1_TextChanged(object sender, EventArgs e)
    {
      // Filter text shorter than two characters after trimming counts as no filter; for example
      // "a" becomes "" and shows all rows.
      mFilterTxt = this.textBoxItem1.Text.Trim();
      if (mFilterTxt.Length <= 1)
        mFilterTxt = "";

      ShowResult();
    }

    private void BINewArchive_Click(object sender, EventArgs e)
    {
      // Each click switches between current and archived vehicles, and the button image shows the
      // opposite direction.
      mShowArchived = !mShowArchived;
      if (mShowArchived)
        this.BINewGoToArchive.Image = Torlafen.ResData.Properties.Resources.FromArchive16;
      else
        this.BINewGoToArchive.Image = Torlafen.ResData.Properties.Resources.ToArchive16;

      // The grid is rebuilt first, and ShowResult is then applied to the new rows.
      this.FillGrid();
      this.ShowResult();

    }

  }
}
