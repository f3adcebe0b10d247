/*
 * Shows one vehicle's details in the card form, keeps the vehicle list in step with data-change
 * notifications, and sets which edit buttons are enabled. SetContent reads the vehicle by id. It
 * fills the detail text boxes and enables the record buttons only when the record, its tags and
 * its operators all load; otherwise ClearContent blanks the same boxes and resets ActIndex to -1.
 * RefreshContent reloads the list, or the unit tree and list, depending on the message it
 * receives. ShowModForm opens the edit dialog for ActIndex and re-reads the vehicle afterwards.
 * InitColumns stores a ColumnID in the Tag of each grid column.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Windows.Forms;
using Torlafen.BaseForms;
using FentaTo;
using ModTypes = Torlafen.DataTypes.ModTypes;
using Torlafen.CardFiles.Cars;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.Plugins;
using Torlafen.Utils;
using Torlafen.Devices;
using DevComponents.DotNetBar;
using Microsoft.VisualBasic.Logging;
using DevComponents.Editors.DateTimeAdv;
using System.Text;
using System.IO;

namespace Torlafen.CardFiles
{
    public partial class FCardCars : CFBaseForm, LangTools.ILocalizable, IFormPlugin, IFormInitialize
	{
		/// <summary>
		/// Only Tag is set on each column, and the designer Name stays as it is, with one
		/// exception, C_UniqName. GetVisibleColumns reports columns by Name, not by Tag.
		/// </summary>
		private void InitColumns()
		{
			C_BusinessCardNumber.Tag = ColumnID.BusinessCardNumber;
			C_BuyDate.Tag = ColumnID.BuyDate;
			C_Capacity.Tag = ColumnID.Capacity;
			C_CarAdmin.Tag = ColumnID.CarAdmin;
			C_CarArea.Tag = ColumnID.CarArea;
			C_Combustion.Tag = ColumnID.Combustion;
			C_ControlingNumber.Tag = ColumnID.ControlingNumber;
			C_CRUNumber.Tag = ColumnID.CruNumber;
			C_DMC.Tag = ColumnID.DMC;
			C_EngineCapacity.Tag = ColumnID.EngineCapacity;
			C_EngineNr.Tag = ColumnID.EngineNumber;
			C_EnginePower.Tag = ColumnID.EnginePower;
			C_FirsRegistryDate.Tag = ColumnID.FirsRegistryDate;
			C_Fuel1Capacity.Tag = ColumnID.Fuel1Capacity ;
			C_Fuel1Name.Tag = ColumnID.Fuel1Name;
			C_Fuel2Capacity.Tag = ColumnID.Fuel2Capacity ;
			C_Fuel2Name.Tag = ColumnID.Fuel2Name;
			C_FuelCalc.Tag = ColumnID.FuelCalc;
			C_FuelCard.Tag = ColumnID.FuelCard;
			C_FuelPrecision.Tag = ColumnID.FuelPrecision;
			C_FuelTank.Tag = ColumnID.FuelTank;
			C_GlobalID.Tag = ColumnID.GlobalID;
			C_GPSInstallationDate.Tag = ColumnID.GPSInstallationDate;
			C_HaveTacho.Tag = ColumnID.HaveTacho;
			C_IdCarBody.Tag = ColumnID.CarBody;
			C_IdCarOwner.Tag = ColumnID.CarOwner;
			C_IdDistanceMeasureType.Tag = ColumnID.DistanceMeasureType;
			C_IdDriveType.Tag = ColumnID.DriveType;
			C_IdEuroNorm.Tag = ColumnID.EuroNorm;
			C_IdFuel.Tag = ColumnID.Fuel;
			C_IdFuelLevelMeasureType.Tag = ColumnID.FuelLevelMeasureType;
			C_IdFuelUsageMeasureType.Tag = ColumnID.FuelUsageMeasureType;
            C_IdleEngSpeed.Tag = ColumnID.IdleEngSpeed;
			C_IdMark.Tag = ColumnID.Mark;
			C_IdModel.Tag = ColumnID.Model;
			C_IdMPK.Tag = ColumnID.MPK;
			C_IdOwner.Tag = ColumnID.Owner;
			C_IdRentFrom.Tag = ColumnID.RentFrom;
			C_IdRentTo.Tag = ColumnID.RentTo;
			C_IdRoadCardType.Tag = ColumnID.RoadCardType;
			C_IdVatType.Tag = ColumnID.VatType;
			C_IdVehicleGroup.Tag = ColumnID.VehicleGroup;
			C_IdVehicleSubSubType.Tag = ColumnID.VehicleSubSubType;
			C_IdVehicleSubType.Tag = ColumnID.VehicleSubType;
			C_IdVehicleType.Tag = ColumnID.VehicleType;
			C_InsuranceNr.Tag = ColumnID.InsuranceNumber;
			C_KeyCar.Tag = ColumnID.KeyCar;
            C_MaxEngSpeed.Tag = ColumnID.MaxEngSpeed;
            C_MaxSpeed.Tag = ColumnID.MaxSpeed;
			C_Operators.Tag = ColumnID.Operators;
			C_OwnTransport.Tag = ColumnID.OwnTransport;
			C_PrivateUse.Tag = ColumnID.PrivateUse;
			C_PrivilegedCar.Tag = ColumnID.PrivilegedCar;
			C_ProdYear.Tag = ColumnID.ProductionYear;
			C_RegistrationCard.Tag = ColumnID.RegistrationCard;
			C_RegistrationNr.Tag = ColumnID.RegistrationNumber;
			C_SATNumber.Tag = ColumnID.SatNumber;
			C_SeatsNo.Tag = ColumnID.SeatsNumber;
			C_SellDate.Tag = ColumnID.SellDate;
			C_SentGeoActive.Tag = ColumnID.SentGeoActive;
			C_SideNo.Tag = ColumnID.SideNumber;
			C_UDTNumber.Tag = ColumnID.UdtNumber;
			C_UniqName.Tag = ColumnID.UniqueName;
			// This is the only column whose Name is replaced. If it is in Grid, GetVisibleColumns
			// reports it as ColumnsNames.UniqueName rather than C_UniqName.
			C_UniqName.Name = Torlafen.CardFiles.Cars.ColumnsNames.UniqueName;
			C_VehicleGPS.Tag = ColumnID.VehicleGPS;
			C_VehicleStatus.Tag = ColumnID.VehicleStatus;
			C_VehicleStatusDesc.Tag = ColumnID.VehicleStatusDesc;
			C_ViaTOLL.Tag = ColumnID.ViaTOLL;
			C_Vin.Tag = ColumnID.Vin;
			C_WarrantyCard.Tag = ColumnID.WarrantyCard;
			C_WarrantyDate.Tag = ColumnID.WarrantyDate;
			C_WarrantyDistance.Tag = ColumnID.WarrantyDistance;

			C_DateLeasingStart.Tag = ColumnID.DateLeasingStart;
			C_LeasingPeriod.Tag = ColumnID.LeasingPeriod;
			C_LeasingDistanceLimit.Tag = ColumnID.LeasingDistanceLimit;
			C_LeasingPaymentPer1km.Tag = ColumnID.LeasingPaymentPer1km;
			C_LeasingBackPaymentPer1km.Tag = ColumnID.LeasingBackPaymentPer1km;

            ColumnBusinessNumber.Tag = Torlafen.CardFiles.Cars.ColumnID.BusinessNumber;
            ColumnDevicePin.Tag = Torlafen.CardFiles.Cars.ColumnID.DevicePin;
            ColumnRegisterEtoll.Tag = Torlafen.CardFiles.Cars.ColumnID.RegisterEToll;
            ColumnRegisterSentGeo.Tag = Torlafen.CardFiles.Cars.ColumnID.RegisterSentGeo;
            ColumnSendToEtoll.Tag = Torlafen.CardFiles.Cars.ColumnID.SendToEToll;
            ColumnDeviceSerialNr.Tag = Torlafen.CardFiles.Cars.ColumnID.SerialNumber;
            C_EnvironmentalProtection.Tag = Torlafen.CardFiles.Cars.ColumnID.EnvironmentalProtection;

            C_FkAccount.Tag = Torlafen.CardFiles.Cars.ColumnID.FkAccount;
            C_VatStart.Tag = Torlafen.CardFiles.Cars.ColumnID.VatStart;
            C_VatOdometerStart.Tag = Torlafen.CardFiles.Cars.ColumnID.VatOdometerStart;
            C_VatStop.Tag = Torlafen.CardFiles.Cars.ColumnID.VatStop;
            C_VatOdometerStop.Tag = Torlafen.CardFiles.Cars.ColumnID.VatOdometerStop;
            C_OwnTransportNumber.Tag = Torlafen.CardFiles.Cars.ColumnID.OwnTransportNumber;
            C_AdditionalDevices.Tag = Torlafen.CardFiles.Cars.ColumnID.AdditionalDevices;
            C_Equipment.Tag = Torlafen.CardFiles.Cars.ColumnID.Equipment;
            C_Info.Tag = Torlafen.CardFiles.Cars.ColumnID.Info;
            C_RegistrationCountry.Tag = Torlafen.CardFiles.Cars.ColumnID.RegistrationCountry;
        }

		public void SetContent(int id)
		{
			// A negative id or a missing unit returns before anything changes, so whatever was
			// shown before stays on screen and ActIndex keeps its old value.
			if(id < 0 || mActUnit == null)
			{
				return;
			}

			// ActIndex is set before the read. On a failed read, ClearContent later resets it to
			// -1, so it never keeps an id whose data was not shown.
			ActIndex = id;

			// PreSetContent is sent even when the read below fails. Listeners then get
			// ClearContent notifications instead of PostSetContent.
			SetNotify(EContentNotifyType.PreSetContent);

			BaseVehiclesRead vehicle = new BaseVehiclesRead();
		    
			// The && chain short-circuits, so ReadTags runs only if Read succeeded and
			// ReadOperators only if both did. Any false result takes the clearing branch.
			if(vehicle.Read(id) && vehicle.ReadTags(id) && vehicle.ReadOperators(id))
			{
				// Nazwa
				TBoxName.Text = vehicle.UniqName;

				// Numer ewidencyjny
				TBoxNrEw.Text = vehicle.GlobalID;

				// Numer rejestracyjny
				TBoxRegNr.Text = vehicle.ToString(vehicle.RegistrationNr);

				// Informacja
				TBoxInfo.Text = vehicle.ToString(vehicle.Info);

				// Rok productji
				TBoxProdYear.Text = vehicle.ToString(vehicle.ProdYear);

				// Dowód rejestracyjny
				TBoxRegCard.Text = vehicle.ToString(vehicle.RegistrationCard);

				// Ilość zbiorników
				TBoxNoTanks.Text = vehicle.ToString(vehicle.FuelTank);

				// Nazwa UO
				TBoxOrgUnit.Text = vehicle.ToString(vehicle.OwnerName);

				// Marka/model
				TBoxModel.Text = vehicle.ToString(vehicle.ModelName);

                // Rodzaj spalania
				TBoxCombustion.Text = vehicle.ToString(vehicle.Combustion);

				// VIN
				TBoxVin.Text = vehicle.ToString(vehicle.Vin);

				// Nr silnika
				TBoxEngineNr.Text = vehicle.ToString(vehicle.EngineNr);

				// Karta serwisowa
				TBoxWarrantyCard.Text = vehicle.ToString(vehicle.WarrantyCard);

				// Nr ubezpieczenia
				TBoxInsurance.Text = vehicle.ToString(vehicle.InsuranceNr);

				// Karta paliwowa
				TBoxFuelCard.Text = vehicle.ToString(vehicle.FuelCard);

				// IdleEngSpeed
				TBoxIdleSpeed.Text = vehicle.ToString(vehicle.IdleEngSpeed);

				// Max Speed
				TBoxMaxSpeed.Text = vehicle.ToString(vehicle.MaxSpeed);

				// EngineCapacity
				TBoxEngineCapacity.Text = vehicle.ToString(vehicle.EngineCapacity);

				// MaxEngSpeed
				TBoxEngineSpeedMax.Text = vehicle.ToString(vehicle.MaxEngSpeed);
                // The administrator's display name comes from the name cache, looked up by the
                // vehicle's IdUser, not from a name field on the vehicle.
                TBoxCarAdmin.Text = CacheNameTool.CarAdmin(vehicle.IdUser);                

                // SqlDateTime.Value gives a DateTime of unspecified kind, which ToLocalTime treats
                // as UTC. For example, a stored 12:00:00 shows as 14:00:00 on a machine two hours
                // ahead of UTC. A null value shows as an empty box.
                TBoxEPPStart.Text = vehicle.EppStart.IsNull ? "" : vehicle.EppStart.Value.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss");
                TBoxEPPStop.Text = vehicle.EppStop.IsNull ? "" : vehicle.EppStop.Value.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss");
				
				// One builder is shared by the operators and tags lists. Each list clears it with
				// Remove before appending.
				StringBuilder str = new StringBuilder(10);
			    if (vehicle.VehicleOperators.Count > 0)
			    {
			        str.Remove(0, str.Length);
			        foreach (var oper in vehicle.VehicleOperators)
			        {
			            // Every item is followed by ", ", so the text keeps a trailing separator.
			            // Operators A and B give "A, B, ".
			            str.AppendFormat("{0}, ", oper);
			        }
					TBoxOperators.Text = str.ToString();
			    }
			    else
			    {	
					TBoxOperators.Text = "";
			    }
                
				// Tagi
				if (vehicle.VehicleTags.Count > 0)
				{
			        // The Remove here is required because the builder still holds the operators
			        // text. Without it, tags would be appended after the operators.
			        str.Remove(0, str.Length);
			        foreach (var tag in vehicle.VehicleTags)
			        {
			            str.AppendFormat("{0}, ", tag);
			        }
					TBoxTags.Text = str.ToString();
				}
				else
				{	
					TBoxTags.Text = "";
				}
				
                // Rodzaj paliwa
				if(!vehicle.IdFuel.IsNull)
				{
					// The fuel id is mapped to a localized label. An id that matches none of the
					// listed EFuelType cases shows an empty box, as a null id does.
					switch(vehicle.IdFuel.Value)
					{
						case (int)EFuelType.PB95:
							TBoxFuel.Text = LangTools.LC.Localizer["TorlafenClient.FuelTypePB"];
							break;
						case (int)EFuelType.ON:
							TBoxFuel.Text = LangTools.LC.Localizer["TorlafenClient.FuelTypeON"];
							break;
						case (int)EFuelType.PB95LPG:
							TBoxFuel.Text = LangTools.LC.Localizer["TorlafenClient.FuelTypePB_LPG"];
							break;
						case (int)EFuelType.LPG:
							TBoxFuel.Text = LangTools.LC.Localizer["TorlafenClient.FuelTypeLPG"];
							break;
						case (int)EFuelType.CNG:
							TBoxFuel.Text = LangTools.LC.Localizer["TorlafenClient.FuelTypeCNG"];
							break;
						case (int)EFuelType.ONCNG:
							TBoxFuel.Text = LangTools.LC.Localizer["TorlafenClient.FuelTypeON_CNG"];
							break;
						case (int)EFuelType.Unknown:
							TBoxFuel.Text = LangTools.LC.Localizer["TorlafenClient.FuelTypeUnknown"];
							break;
						default:
							TBoxFuel.Text = "";
							break;
					}
				}
				else
				{
					TBoxFuel.Text = "";
				}

                // Fuel Calc
				if(!vehicle.FuelCalc.IsNull)
				{
					// Only the value 1 selects the LitrPerKm label. Any other non-null value, such
					// as 0 or 2, selects LitrPerMh.
					TBoxFuelCalc.Text = vehicle.FuelCalc.Value == 1 ? LangTools.LC.Localizer["TorlafenClient.LitrPerKm"] : LangTools.LC.Localizer["TorlafenClient.LitrPerMh"];
				}
				else
				{
					TBoxFuelCalc.Text = "";
				}

				// FuelAlg
				TBoxFuelAlg.Text = vehicle.ToString(vehicle.RefuelCalcID);

				// TradeMark
				TextBoxMarka.Text = vehicle.ToString(vehicle.TradeMark);

				// Włącz przyciski
				EnableButtons(true);

				// PostSetContent is sent last, after every field and the buttons have been
				// updated.
				SetNotify(EContentNotifyType.PostSetContent);
			}
			else
			{					
                // ClearContent sends PostClearContent first, and then the ClearContent
                // notification follows, so listeners see the two in that order.
                ClearContent();
                SetNotify(EContentNotifyType.ClearContent);
			}
		}

		/// <summary>
		/// Blanks every text box that SetContent fills, so no field from a previously shown vehicle
		/// survives a failed read or a deletion.
		/// </summary>
		private void ClearContent()
		{
            // Nazwa
            TBoxName.Text = "";

            // Numer ewidencyjny
            TBoxNrEw.Text = "";

            // Numer rejestracyjny
            TBoxRegNr.Text = "";

            // Informacja
            TBoxInfo.Text = "";

            // Rok productji
            TBoxProdYear.Text = "";

            // Dowód rejestracyjny
            TBoxRegCard.Text = "";

            // Ilość zbiorników
            TBoxNoTanks.Text = "";

            // Nazwa UO
            TBoxOrgUnit.Text = "";

            // Marka/model
            TBoxModel.Text = "";

            // Operatorzy wysyłający dane
            TBoxOperators.Text = "";

            // Tagi
            TBoxTags.Text = "";

            // Rodzaj paliwa
            TBoxFuel.Text = "";

            // Jednostka ilości paliwa
            TBoxFuelCalc.Text = "";

            // Kod algorytmu
            TBoxFuelAlg.Text = "";

            // Rodzaj spalania
            TBoxCombustion.Text = "";

            // Marka
            TextBoxMarka.Text = "";

            // Karta paliwowa
			TBoxFuelCard.Text = "";
            
            // VIN
			TBoxVin.Text = "";

			// Nr silnika
			TBoxEngineNr.Text = "";

			// Karta serwisowa
			TBoxWarrantyCard.Text = "";

			// Nr ubezpieczenia
			TBoxInsurance.Text = "";

			// Biegi jałowe
			TBoxIdleSpeed.Text = "";

			// Prędkość maksymalna
			TBoxMaxSpeed.Text = "";

			// Pojemność silnika
			TBoxEngineCapacity.Text = "";

			// Maksymalne obroty silnika
			TBoxEngineSpeedMax.Text = "";

            // Opiekun
			TBoxCarAdmin.Text = "";

            // Zakres EPP - od
            TBoxEPPStart.Text = "";

            // Zakres EPP - do
            TBoxEPPStop.Text = "";
            
            // -1 means no vehicle is shown. ShowModForm checks for it and does nothing.
            ActIndex = -1;

            // With false, the record buttons are disabled. BItemAdd does not depend on this flag
            // and stays available when editing is allowed.
            EnableButtons(false);

            SetNotify(EContentNotifyType.PostClearContent);
		}

        /// <summary>
        /// Uzupelnia liste pojazdow.
        /// </summary>
        private void FillLViewVehicle()
        {
            // Without a selected unit, the list is emptied and the count is set to zero, so no
            // vehicles from an earlier unit remain.
            if (mActUnit == null)
            {
                VehiclesList.ClearList();
                ObjectCount = 0;
                return;
            }
            // The list is reloaded for the unit and then filtered by the lower-cased filter text.
            // ObjectCount is read after filtering, so it counts the rows left by the filter.
            VehiclesList.RefreshList(mActUnit.Index, MOTypes.Vehicles);
            VehiclesList.Filter(TBoxFilter.Text.ToLower());
            ObjectCount = VehiclesList.RowCount;
        }

        /// <summary>
		/// Odswieza zawartosc formy.
		/// </summary>
		/// <param name="reason">powod odswiezenia</param>
        /// <param name="param">parametry odswiezenia</param>
        public override void RefreshContent(ERefreshReason reason, RefreshArgs param)
		{
            // The base handling runs for every reason. The checks below only decide whether this
            // form does more.
            base.RefreshContent(reason, param);			

            // Configuration changes and library events stop after the base handling, with no list
            // or tree reload.
            if (reason == ERefreshReason.ConfigurationChanged)
            {
                return;
            }

            if (reason == ERefreshReason.LibraryEvent)
            {
                return;
            }

            // This handles deletions of vehicles. It acts only when the deleted id is in the
            // current list and returns in every case, so a delete never reaches the rebuild below.
            if (param.CardFile == DataTypes.CardFiles.Vehicles && param.MessageType == EFormMessageType.DataChange &&
                    param.ModType == ModTypes.Delete)
            {
                if (VehiclesList.ExistOnList(param.Index))
                {
                    FillLViewVehicle();
                    if (ActIndex == param.Index)
                    {
                        // The detail panel is cleared only when the deleted vehicle is the one
                        // shown. Other selections keep their details.
                        ClearContent();
                    }
                }
                return;
            }

            // Changes from another application token, or any tag change, reload the unit tree and
            // vehicle list, and the grid when its view is shown.
            if (param.Token != AGS.ApplicationToken || param.CardFile == DataTypes.CardFiles.Tags)
            {
                // The selected id is saved because the rebuild below reloads the list, and it is
                // restored at the end.
                int it = ActIndex;
                if (mActUnit != null)
                {
                    // When a unit is selected, the tree is refreshed with its index; without one,
                    // the tree is refreshed with no unit passed.
                    CBTreeUnits.RefreshTree(mActUnit.Index);
                }
                else
                {
                    CBTreeUnits.RefreshTree();
                }
                FillLViewVehicle();
                // The grid is reloaded only when the TabItemNew tab is showing.
                if (TabControl1.SelectedTab == TabItemNew)
                    FillVehiclesList();
                VehiclesList.SelectedVehicle = it;
            }
        }
    	#region Wizualizacja --------------------------------------------------------
	    /// <summary>
        /// Pobranie widocznych kolumn.
        /// </summary>
        public HashSet<string> GetVisibleColumns()
        {
            // The set holds column Names, not Tags, and includes only visible columns. Because it
            // is a HashSet, repeated names appear once.
            var col = new HashSet<string>(); 
            
            foreach(DataGridViewColumn el in Grid.Columns)
            {
                if(el.Visible)
                    col.Add(el.Name);
            }

            return col;
        }
		#endregion


        /// <summary>
        /// The enabled flag means a vehicle is loaded. Record editing also requires edit access, a
        /// list that is not showing archived vehicles, and a unit that is not archived.
        /// </summary>
        private void EnableButtons(bool enabled)
        {
            // Without a unit, isArchUnit is false, so only access and the archived-list flag
            // restrict the buttons.
            bool isArchUnit = mActUnit != null ? mActUnit.IsArchived : false;
            // Adding does not depend on enabled, because a new vehicle needs no selected record.
            BItemAdd.Enabled = AccessToEditGranted && !VehiclesList.ShowArchived && !isArchUnit;
            BItemDel.Enabled = enabled && AccessToEditGranted && !VehiclesList.ShowArchived && !isArchUnit;
            BItemMod.Enabled = enabled && AccessToEditGranted && !VehiclesList.ShowArchived && !isArchUnit;
            BItemTemplate.Enabled = enabled && AccessToEditGranted && !VehiclesList.ShowArchived && !isArchUnit;
            //button
            BtnEditTags.Enabled = enabled && AccessToEditGranted && !VehiclesList.ShowArchived && !isArchUnit;
            BtnEditOperators.Enabled = enabled && AccessToEditGranted && !VehiclesList.ShowArchived && !isArchUnit;
            BtnEditFuel.Enabled = enabled && AccessToEditGranted && !VehiclesList.ShowArchived && !isArchUnit;
            BtnEditInfo.Enabled = enabled && AccessToEditGranted && !VehiclesList.ShowArchived && !isArchUnit;
            BtnEditId.Enabled = enabled && AccessToEditGranted && !VehiclesList.ShowArchived && !isArchUnit;

            // Archiving skips the ShowArchived check, so it stays available while archived
            // vehicles are listed, if the unit itself is not archived.
            BItemArchive.Enabled = enabled && AccessToEditGranted && !isArchUnit;

            // These buttons check only edit access and the enabled flag. Archived state plays no
            // part.
            BINewAdd.Enabled = AccessToEditGranted && enabled;
            BINewMod.Enabled = AccessToEditGranted && enabled;
            BINewGoToArchive.Enabled = AccessToEditGranted && enabled;
            BINewDel.Enabled = AccessToEditGranted && enabled;
            BINewImport.Enabled = AccessToEditGranted && enabled;
            buttonItem1.Enabled = AccessToEditGranted && enabled;
        }

		private void ShowModForm(int tabNr)
		{
            // With no shown vehicle (ActIndex -1), no dialog is opened.
            if (ActIndex < 0)
            {
                return;
            }

            // InitContent runs before IdVehicle and EditPage are set. tabNr is cast to
            // EPageEditCars to choose the page the dialog opens on.
            FEditCars form = new FEditCars();
			form.InitContent();
			form.IdVehicle = ActIndex;
            form.EditPage = (FEditCars.EPageEditCars)tabNr;
			if(form.ShowDialog() == DialogResult.OK)
			{
				// If the vehicle's owner unit no longer matches the selected unit, or the dialog
				// asks for a refresh, the filter is cleared and the list reloaded. Otherwise the
				// list is left as it is.
				if(mActUnit.Index != form.IdOwner || form.NeedToRefresh)
				{
					TBoxFilter.Text = "";
					FillLViewVehicle();
				}
				// The details are re-read after any confirmed edit, so the panel shows the saved
				// values.
				SetContent(ActIndex);
			}
		}
	}
}
