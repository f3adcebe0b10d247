/*
 * Builds the vehicle card-file form's localized texts, removes or archives a vehicle after
 * checking what still depends on it, and sets up the form's content when it opens. Localize copies
 * strings from LC.Localizer into the window title, labels, grid column headers, tooltips and menu
 * items, and changes nothing while no localizer is set. DelVehicle checks the vehicle's fleet
 * relations, parameters, sensors and stored data to choose between a plain delete, an archive, a
 * full delete or an info message. After a successful change it posts a card-file packet through
 * AGS.CliConn. InitContent builds the grid columns, refreshes the unit tree, fills the views,
 * applies saved column settings and, for some user levels, starts tracking column changes.
 */
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using FentaTo;
using ModTypes = Torlafen.DataTypes.ModTypes;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.BaseForms;
using Torlafen.LangTools;
using static Torlafen.Kernel.AGS;
using Torlafen.Plugins;
using Torlafen.Devices;

namespace Torlafen.CardFiles
{
    public partial class FCardCars : CFBaseForm, ILocalizable, IFormPlugin, IFormInitialize
    {
        /// <summary>
        /// Sets every visible string from the localizer's "Section.Key" lookups; controls not
        /// listed here keep whatever text they already had.
        /// </summary>
        public void Localize()
        {
            // Without a localizer the whole method does nothing, so the form shows its existing
            // texts rather than failing on a null lookup.
            if (LC.Localizer != null)
            {
                // FWizAssetsUnit
                Text = LC.Localizer["CardFiles.FWizCarsTitle"];

                // Common - text
                label1.Text = LC.Localizer["Common.Search_"];

                // BTreeCarsInTreeEx
                this.C_UniqName.HeaderText = LC.Localizer["CardFiles.UniqName"];
                // Grid headers are matched to columns one by one, so a column added to the grid
                // needs its own line here or it keeps its existing header.
                this.C_GlobalID.HeaderText = LC.Localizer["CardFiles.VehicleIdentificationNumber"];
                this.C_IdMark.HeaderText = LC.Localizer["CardFiles.VehicleMake"];
                this.C_IdModel.HeaderText = LC.Localizer["CardFiles.VehicleModel"];
                this.C_IdOwner.HeaderText = LC.Localizer["CardFiles.OrganizationalUnit"];
                this.C_ProdYear.HeaderText = LC.Localizer["CardFiles.YearOfProduction"];
                this.C_RegistrationCard.HeaderText = LC.Localizer["CardFiles.RegistrationDocument"];
                this.C_RegistrationNr.HeaderText = LC.Localizer["CardFiles.RegistrationNumber"];
                this.C_IdFuel.HeaderText = LC.Localizer["CardFiles.FuelType"];
                this.C_FuelTank.HeaderText = LC.Localizer["CardFiles.TanksNumber"];
                this.C_FuelCalc.HeaderText = LC.Localizer["CardFiles.FuelSettlementMethod"];
                this.C_Combustion.HeaderText = LC.Localizer["CardFiles.CombustionNorm"];
                this.C_Vin.HeaderText = LC.Localizer["CardFiles.VehicleIdentification"];
                this.C_EngineNr.HeaderText = LC.Localizer["CardFiles.EngineNumber"];
                this.C_FuelCard.HeaderText = LC.Localizer["CardFiles.FuelCardNumber"];
                this.C_WarrantyCard.HeaderText = LC.Localizer["CardFiles.WarrantyNumber"];
                this.C_MaxSpeed.HeaderText = LC.Localizer["CardFiles.MaxSpeed"];
                this.C_IdleEngSpeed.HeaderText = LC.Localizer["CardFiles.IdleEngineSpeed"];
                this.C_MaxEngSpeed.HeaderText = LC.Localizer["CardFiles.MaxEngineSpeed"];
                this.C_EngineCapacity.HeaderText = LC.Localizer["CardFiles.EngineDisplacement"];
                this.C_InsuranceNr.HeaderText = LC.Localizer["CardFiles.InsuranceNumber"];
                this.C_VehicleStatus.HeaderText = LC.Localizer["CardFiles.VehicleStatus"];
                this.C_VehicleStatusDesc.HeaderText = LC.Localizer["CardFiles.VehicleStatusDescription"];
                this.C_SideNo.HeaderText = LC.Localizer["CardFiles.VehicleSideNumber"];
                this.C_IdCarOwner.HeaderText = LC.Localizer["CardFiles.VehicleOwner"];
                this.C_IdVehicleGroup.HeaderText = LC.Localizer["CardFiles.VehicleGroup"];
                this.C_IdVehicleType.HeaderText = LC.Localizer["CardFiles.VehicleType"];
                this.C_IdVehicleSubType.HeaderText = LC.Localizer["CardFiles.LabelVehicleSubType"];
                this.C_IdVehicleSubSubType.HeaderText = LC.Localizer["CardFiles.VehicleSubtypeKind"];
                this.C_IdCarBody.HeaderText = LC.Localizer["CardFiles.VehicleBody"];
                this.C_FirsRegistryDate.HeaderText = LC.Localizer["CardFiles.FirstRegistrationDate"];
                this.C_EnginePower.HeaderText = LC.Localizer["CardFiles.EnginePower"];
                this.C_DMC.HeaderText = LC.Localizer["CardFiles.GrossVehicleWeightRating"];
                this.C_Capacity.HeaderText = LC.Localizer["CardFiles.VehicleCapacity"];
                this.C_IdDriveType.HeaderText = LC.Localizer["CardFiles.VehicleDriveType"];
                this.C_Fuel1Capacity.HeaderText = LC.Localizer["CardFiles.FuelTank1Capacity"];
                this.C_Fuel1Name.HeaderText = LC.Localizer["CardFiles.FuelTank1Name"];
                this.C_Fuel2Capacity.HeaderText = LC.Localizer["CardFiles.FuelTank2Capacity"];
                this.C_Fuel2Name.HeaderText = LC.Localizer["CardFiles.FuelTank2Name"];
                this.C_BuyDate.HeaderText = LC.Localizer["CardFiles.VehiclePurchaseDate"];
                this.C_SellDate.HeaderText = LC.Localizer["CardFiles.VehicleSaleDate"];
                this.C_CRUNumber.HeaderText = LC.Localizer["CardFiles.CRUNumber"];
                this.C_WarrantyDate.HeaderText = LC.Localizer["CardFiles.WarrantyEndingDate"];
                this.C_WarrantyDistance.HeaderText = LC.Localizer["CardFiles.KmOnWarranty"];
                this.C_SeatsNo.HeaderText = LC.Localizer["CardFiles.NumberOfSeats"];
                this.C_SATNumber.HeaderText = LC.Localizer["CardFiles.SATNumber"];
                this.C_ControlingNumber.HeaderText = LC.Localizer["CardFiles.ControlNumber"];
                this.C_IdMPK.HeaderText = LC.Localizer["CardFiles.MPKAccount"];
                this.C_OwnTransport.HeaderText = LC.Localizer["CardFiles.PrivateTransport"];
                this.C_PrivilegedCar.HeaderText = LC.Localizer["CardFiles.EmergencyVehicle"];
                this.C_KeyCar.HeaderText = LC.Localizer["CardFiles.KeyIgnition"];
                this.C_ViaTOLL.HeaderText = LC.Localizer["CardFiles.ViaToll"];
                this.C_IdVatType.HeaderText = LC.Localizer["CardFiles.TaxTypeChange"];
                this.C_IdEuroNorm.HeaderText = LC.Localizer["CardFiles.EuroNorm"];
                this.C_PrivateUse.HeaderText = LC.Localizer["CardFiles.CompanyVehicleUsedPrivately"];
                this.C_IdRentFrom.HeaderText = LC.Localizer["CardFiles.VehicleRentedFrom"];
                this.C_IdRentTo.HeaderText = LC.Localizer["CardFiles.VehicleRentedTo"];
                this.C_VehicleGPS.HeaderText = LC.Localizer["CardFiles.GPSMonitoredVehicle"];
                this.C_GPSInstallationDate.HeaderText = LC.Localizer["CardFiles.GPSInstallationDate"];
                this.C_IdFuelLevelMeasureType.HeaderText = LC.Localizer["CardFiles.FuelMeasurementMethod"];
                this.C_IdFuelUsageMeasureType.HeaderText = LC.Localizer["CardFiles.FuelUsageMeasurementMethod"];
                this.C_IdDistanceMeasureType.HeaderText = LC.Localizer["CardFiles.DistanceSettlementMethod"];
                this.C_UDTNumber.HeaderText = LC.Localizer["CardFiles.UDTNumber"];
                this.C_IdRoadCardType.HeaderText = LC.Localizer["CardFiles.DriverCardType"];
                this.C_BusinessCardNumber.HeaderText = LC.Localizer["CardFiles.CompanyCardNumber"];
                this.C_FuelPrecision.HeaderText = LC.Localizer["CardFiles.FuelMeasurementError"];
                this.C_HaveTacho.HeaderText = LC.Localizer["CardFiles.TachoName"];
                this.C_CarAdmin.HeaderText = LC.Localizer["CardFiles.Custodian"];
                this.C_Operators.HeaderText = LC.Localizer["CardFiles.DriverList"];
                this.C_SentGeoActive.HeaderText = LC.Localizer["CardFiles.SentGeo"];
                this.C_CarArea.HeaderText = LC.Localizer["CardFiles.CarArea"];
                this.C_DateLeasingStart.HeaderText = LC.Localizer["CardFiles.ColumnDateLeasingStart"];
                this.C_LeasingPeriod.HeaderText = LC.Localizer["CardFiles.ColumnLeasingPeriod"];
                this.C_LeasingDistanceLimit.HeaderText = LC.Localizer["CardFiles.ColumnLeasingDistanceLimit"];
                this.C_LeasingPaymentPer1km.HeaderText = LC.Localizer["CardFiles.ColumnLeasingPaymentPer1km"];
                this.C_LeasingBackPaymentPer1km.HeaderText = LC.Localizer["CardFiles.ColumnLeasingBackPaymentPer1km"];

                // BLineID
                BLineID.Text = LC.Localizer["CardFiles.CWTitlePgID"];
                // Field captions for the identification section, whose title is set just above.
                LabelUniqName.Text = LC.Localizer["CardFiles.LabelUniqName"];
                LabelNrEw.Text = LC.Localizer["CardFiles.LabelNrEw"];
                LabelUnit.Text = LC.Localizer["Common.LabJednOrg"];

                // BLineTags
                BLineTags.Text = LC.Localizer["CardFiles.LTagList"];

                // BLineVehicle
                BLineVehicle.Text = LC.Localizer["CardFiles.CWTitlePgInfo"];
                // Captions for the vehicle information section: make, registration, production
                // year, VIN, engine, warranty, insurance and the EPP range.
                LabelTradeMark.Text = LC.Localizer["CardFiles.LabelTradeMark"];
                LabelRegNr.Text = LC.Localizer["CardFiles.LabelRegNr"];
                LabelInfo.Text = LC.Localizer["CardFiles.LabelInfo"];
                LabelProdYear.Text = LC.Localizer["CardFiles.LProdYear"];
                LabelRegCard.Text = LC.Localizer["CardFiles.LabelRegCard"];
                LabelModel.Text = LC.Localizer["CardFiles.LabelModel"];
                LabelVin.Text = LC.Localizer["CardFiles.LabelVin"];
                LabelEngineNr.Text = LC.Localizer["CardFiles.LabelEngineNr"];
                LabelWarrantyCard.Text = LC.Localizer["CardFiles.LabelWarrantyCard"];
                LabInsurance.Text = LC.Localizer["CardFiles.LabInsurance"];
                LabelEPPFrom.Text = LC.Localizer["CardFiles.LabelEppStart"];
                LabelEPPTo.Text = LC.Localizer["CardFiles.LabelEppStop"];

                // BLineFuel
                BLineFuel.Text = LC.Localizer["CardFiles.CWTitlePgFuel"];
                // Captions for the fuel section: settlement method, algorithm, fuel type, tank
                // count, fuel card and the engine speed and capacity fields.
                LabelFuelCalc.Text = LC.Localizer["CardFiles.LabelFuelCalc"];
                LabelFuelAlg.Text = LC.Localizer["CardFiles.LFuelAlg"];
                LabelFuel.Text = LC.Localizer["CardFiles.LabelFuel"];
                LabelNoTanks.Text = LC.Localizer["CardFiles.LNoTanks"];
                LabelFuelCardShort.Text = LC.Localizer["CardFiles.LabelFuelCardShort"];
                LabelIdleSpeed.Text = LC.Localizer["CardFiles.LabelIdleSpeed"];
                LabelMaxSpeed.Text = LC.Localizer["CardFiles.LabelMaxSpeed"];
                LabelEngineCapacity.Text = LC.Localizer["CardFiles.LabelEngCapacity"];

                // BLineOperator
                BLineOperator.Text = LC.Localizer["CardFiles.LOperatorList"];

                // ToolTips
                // BItem..
                AddHint(BItemAdd, LC.Localizer["CardFiles.AddTitle"], "", LC.Localizer["CardFiles.AddCarHint"]);
                // AddHint takes the control, a title, an empty third argument and the hint body,
                // the same pattern as the call above; only the keys differ.
                AddHint(BItemDel, LC.Localizer["CardFiles.DelTitle"], "", LC.Localizer["CardFiles.DelCarHint"]);
                AddHint(BItemMod, LC.Localizer["CardFiles.ModTitle"], "", LC.Localizer["CardFiles.ModCarHint"]);
                AddHint(BItemSearch, LC.Localizer["CardFiles.SearchTitle"], "", LC.Localizer["CardFiles.SearchCarHint"]);
                AddHint(BItemHelp, LC.Localizer["CardFiles.HelpTitle"], "", LC.Localizer["CardFiles.HelpHint"]);
                // The unit tree and the edit buttons get tooltips in the same way as the toolbar
                // items.
                AddHint(CBTreeUnits, LC.Localizer["CardFiles.TreeUnitsTitle"], "", LC.Localizer["CardFiles.TreeUnitsHint"]);
                // All five section edit buttons share the "ModTitle" title and differ only in the
                // hint body.
                AddHint(BtnEditId, LC.Localizer["CardFiles.ModTitle"], "", LC.Localizer["CardFiles.BtnEditIdHint"]);
                AddHint(BtnEditInfo, LC.Localizer["CardFiles.ModTitle"], "", LC.Localizer["CardFiles.BtnEditInfoHint"]);
                AddHint(BtnEditFuel, LC.Localizer["CardFiles.ModTitle"], "", LC.Localizer["CardFiles.BtnEditFuelHint"]);
                AddHint(BtnEditOperators, LC.Localizer["CardFiles.ModTitle"], "", LC.Localizer["CardFiles.BtnEditOperatorsHint"]);
                AddHint(BtnEditTags, LC.Localizer["CardFiles.ModTitle"], "", LC.Localizer["CardFiles.BtnEditTagsHint"]);
                AddHint(TBoxFilter, LC.Localizer["CardFiles.FilterTitle"], "", LC.Localizer["CardFiles.TBoxFilterHint"]);
                AddHint(BItemArchive, LC.Localizer["CardFiles.ArchiveTitle"], "", LC.Localizer["CardFiles.ArchiveVehicleHint"]);
                // BINewGoToArchive reuses the archive title and hint of BItemArchive, so both show
                // identical tooltips.
                AddHint(BINewGoToArchive, LC.Localizer["CardFiles.ArchiveTitle"], "", LC.Localizer["CardFiles.ArchiveVehicleHint"]);
                AddHint(BItemArchived, LC.Localizer["CardFiles.ArchivedTitle"], "", LC.Localizer["CardFiles.ShowArchivedHint"]);                               
                AddHint(BItemTemplate, LC.Localizer["CardFiles.SaveTemplTitle"], "", LC.Localizer["CardFiles.SaveTemplHint"]);
                AddHint(BItemGoTo, LC.Localizer["CardFiles.GoToTitle"], "", LC.Localizer["CardFiles.GoToMOHint"]);
                AddHint(BItemKmRate, LC.Localizer["CardFiles.KmRateTitle"], "", LC.Localizer["CardFiles.KmReateHint"]);
                // The BINew... items repeat the keys of the matching BItem... items, so old and
                // new toolbar buttons read the same.
                AddHint(BINewAdd, LC.Localizer["CardFiles.AddTitle"], "", LC.Localizer["CardFiles.AddCarHint"]);
                AddHint(BINewDel, LC.Localizer["CardFiles.DelTitle"], "", LC.Localizer["CardFiles.DelCarHint"]);
                AddHint(BINewMod, LC.Localizer["CardFiles.ModTitle"], "", LC.Localizer["CardFiles.ModCarHint"]);
                // BINewArchive uses the "show archived" title and hint, the same pair as
                // BItemArchived, not the pair given to BItemArchive.
                AddHint(BINewArchive, LC.Localizer["CardFiles.ArchivedTitle"], "", LC.Localizer["CardFiles.ShowArchivedHint"]);
                AddHint(BItemShowEmptyFields, LC.Localizer["CardFiles.BItemShowEmptyFieldsTitle"], "", LC.Localizer["CardFiles.BItemShowEmptyFieldsHint"]);
                AddHint(BICarsViewTab, LC.Localizer["CardFiles.BICarsViewTabTitle"], "", LC.Localizer["CardFiles.BICarsViewTabHint"]);
                // The second copies of the view buttons reuse the keys of the first, so both
                // copies show identical tooltips.
                AddHint(BICarsViewTab2, LC.Localizer["CardFiles.BICarsViewTabTitle"], "", LC.Localizer["CardFiles.BICarsViewTabHint"]);
                AddHint(BICarsViewCar, LC.Localizer["CardFiles.BICarsViewCarTitle"], "", LC.Localizer["CardFiles.BICarsViewCarHint"]);
                AddHint(BICarsViewCar2, LC.Localizer["CardFiles.BICarsViewCarTitle"], "", LC.Localizer["CardFiles.BICarsViewCarHint"]);
                AddHint(BINewAddWiz, LC.Localizer["CardFiles.BINewAddWizTitle"], "", LC.Localizer["CardFiles.BINewAddWizHint"]);
                AddHint(btnSelectColumns, LC.Localizer["CardFiles.Columns"], "", LC.Localizer["CardFiles.ColumnsConfiguration"]);


                // Unlike most toolbar items, these three also get a visible caption as well as a
                // tooltip.
                this.BINewAddWiz.Text = LC.Localizer["CardFiles.AddNewCarWizWithDevice"];
                this.btnSelectColumns.Text = LC.Localizer["CardFiles.Columns"];
                this.BItemShowEmptyFields.Text = LC.Localizer["CardFiles.ShowEmptyFields"];


                // FindMainNew
                this.FindMainNew.TBox_Find.WatermarkText = LC.Localizer["Common.SearchPrompt"];

                // Context Menu
                StripMenuMO.Text = LC.Localizer["Devices.MeasureObjCardTitle"];
                // The measure-object and device entries use the captions of the matching cards in
                // the Devices section, not keys of their own.
                StripMenuDev.Text = LC.Localizer["Devices.DeviceCardTitle"];
                StripMenuFVehicleFleet.Text = LC.Localizer["FleetMgr.FVehicleFleetTitle"];

                // ContextMenu
                BItemGoToMO.Text = LC.Localizer["Devices.MeasureObjCardTitle"];
                // These go-to items reuse the same two Devices captions as the strip menu above.
                BItemGoToDev.Text = LC.Localizer["Devices.DeviceCardTitle"];

                // Search in Changes - description
                BISearchInChanges.Tooltip = LC.Localizer["CardFiles.ChangesSearch"];

                //context menu
                MO_StripMI.Text = LC.Localizer["Devices.MeasureObjCardTitle"];
                // This context menu repeats the measure-object, device and fleet captions and adds
                // the old-car card and the counter sync entry.
                Dev_StripMI.Text = LC.Localizer["Devices.DeviceCardTitle"];
                FVehicleFleet_StripMI.Text = LC.Localizer["FleetMgr.FVehicleFleetTitle"];
                CarOld_StripMI.Text = LC.Localizer["Devices.CarOldCardTitle"];
                FSyncCounter_StripMI.Text = LC.Localizer["FleetMgr.SyncCounterTitle"];

                // The go-to items again share captions with the menu entries, so renaming a key
                // changes every menu that uses it.
                MOItem_Go.Text = LC.Localizer["Devices.MeasureObjCardTitle"];
                DevItem_Go.Text = LC.Localizer["Devices.DeviceCardTitle"];
                CarOldItem_Go.Text = LC.Localizer["Devices.CarOldCardTitle"];
            }
        }


        /// <summary>
        /// Deletes, archives or refuses to remove vehicle id, and returns true only when a delete
        /// or an archive succeeded. For example, a vehicle with no fleet relations and no
        /// parameters is deleted with Delete(false). One with parameters, no sensors and stored
        /// data is archived. One with parameters, no sensors, no data and no fleet relations is
        /// deleted with Delete(true). One with fleet relations, no sensors and no data only gets an
        /// info message.
        /// </summary>
        private bool DelVehicle(int id)
        {
            // Stays false on every path that shows a message, gets a "No", meets a null check
            // result, or whose delete or archive call fails.
            bool ret = false;
            // One helper object answers all the checks for this id and carries out the chosen
            // delete or archive.
            BaseVehiclesDel bVehicleDel = new BaseVehiclesDel(id);
            // Only hasFleetRel is initialized here; hasSensor is assigned later and reused for the
            // parameter, sensor and data results in turn.
            bool? hasSensor, hasFleetRel = bVehicleDel.HasFleetRelations();
            // A null fleet-relation result ends the method with false and no message to the user.
            if (hasFleetRel != null)
            {
                // The parameter check decides between the simple delete path and the slower sensor
                // and data checks below.
                hasSensor = bVehicleDel.HasParameters();
                // A plain delete needs both checks to be known and false; a null parameter result
                // or any fleet relation falls through to the else branch.
                if ((null != hasSensor) && (false == (bool)hasSensor) && (false == (bool)hasFleetRel))
                {
                    // Nothing is removed unless the user answers Yes.
                    if (TorlafenMessageBox.Show(LC.Localizer["CardFiles.ConfirmVehDelete"],
                       LC.Localizer["Messages.Question"], System.Windows.Forms.MessageBoxButtons.YesNo, MessageBoxIconA.Question)
                       == System.Windows.Forms.DialogResult.Yes)
                    {
                        // Delete(false) is used only on this path, where the vehicle has neither
                        // parameters nor fleet relations.
                        if (bVehicleDel.Delete(false))
                        {
                            // Other clients are told a car record was deleted; the packet
                            // identifies the record by ActIndex, not by the id argument.
                            AGS.CliConn.PostMsg(new Shared.Communication3.MSG_CardFileMsgPacket(DataTypes.CardFiles.CarFiles, ModTypes.Delete,
                                                                                        ActIndex, AGS.ApplicationToken), typeof(Shared.Communication3.MSG_CardFileMsgReply));
                            // True tells the caller a record was removed.
                            ret = true;
                        }
                    }
                }
                else
                    if (null != (hasSensor = bVehicleDel.HasSensors()) && (bool)hasSensor)
                    {
                        // Connected sensors block both delete and archive; the user is told to
                        // disconnect them and the method returns false.
                        TorlafenMessageBox.Show(LC.Localizer["CardFiles.DelArchVehDisconSens"], LC.Localizer["Messages.Info"],
                                       System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIconA.Information);
                    }
                    else
                    {
                        // A null data result, or a null sensor result before it that did not count
                        // as connected sensors, ends the method with false and no message.
                        if (null != (hasSensor = bVehicleDel.HasData()))
                        {
                            // Stored data means the vehicle is offered for archiving rather than
                            // deletion.
                            if ((bool)hasSensor)
                            {
                                // Archiving needs an explicit Yes, as deletion does.
                                if (TorlafenMessageBox.Show(LC.Localizer["CardFiles.ConfirmVehArchive"],
                                    LC.Localizer["Messages.Question"], System.Windows.Forms.MessageBoxButtons.YesNo, MessageBoxIconA.Question)
                                    == System.Windows.Forms.DialogResult.Yes)
                                {
                                    // Archive keeps the vehicle's data.
                                    if (bVehicleDel.Archive())
                                    {
                                        // An archive is announced as a Modify, not a Delete, since
                                        // the record still exists.
                                        AGS.CliConn.PostMsg(new Shared.Communication3.MSG_CardFileMsgPacket(DataTypes.CardFiles.CarFiles, ModTypes.Modify,
                                                                                        ActIndex, AGS.ApplicationToken), typeof(Shared.Communication3.MSG_CardFileMsgReply)); 
                                        // Archiving also returns true, so the caller handles it
                                        // like a removal.
                                        ret = true;
                                    }
                                }
                            }
                            else
                                if ((bool)hasFleetRel)
                                {
                                    // With no data but fleet relations present, nothing is removed
                                    // and the user is told to delete the fleet relations first.
                                    TorlafenMessageBox.Show(LC.Localizer["CardFiles.DelArchVehDelFleet"], LC.Localizer["Messages.Info"],
                                                   System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIconA.Information);
                                }
                                else
                                {
                                    // This path is reached only when parameters exist or are
                                    // unknown, there are no sensors and no data, and there are no
                                    // fleet relations.
                                    if (TorlafenMessageBox.Show(LC.Localizer["CardFiles.ConfirmVehDelete"],
                                      LC.Localizer["Messages.Question"], System.Windows.Forms.MessageBoxButtons.YesNo, MessageBoxIconA.Question)
                                      == System.Windows.Forms.DialogResult.Yes)
                                    {
                                        // Delete(true) is used here, where Delete(false) served
                                        // the simpler case above.
                                        if (bVehicleDel.Delete(true))
                                        {
                                            // Same Delete notification as the first branch, again
                                            // identified by ActIndex.
                                            AGS.CliConn.PostMsg(new Shared.Communication3.MSG_CardFileMsgPacket(DataTypes.CardFiles.CarFiles, ModTypes.Delete,
                                                                       ActIndex, AGS.ApplicationToken), typeof(Shared.Communication3.MSG_CardFileMsgReply)); 
                                            ret = true;
                                        }
                                    }
                                }
                        }
                    }
            }
            // False on every path except a confirmed and successful delete or archive.
            return ret;
        }

        // ------------------------------------
        // Interface implementation
        // ------------------------------------

        #region Interface implementation

        public FormInfo Info
        {
            // Returns the FormInfo kept in mFormInfo; the form only stores it and gives it back.
            get
            {
                return mFormInfo;
            }
            // Replaces the stored FormInfo with no checks, so null is accepted.
            set
            {
                mFormInfo = value;
            }
        }

        /// <summary>
        /// Gives plugin hosts the form's own window icon.
        /// </summary>
        public Icon FormIcon
        {
            get
            {
                // Reads the form's Icon each time, so later icon changes are seen here.
                return Icon;
            }
        }

        /// <summary>
        /// Gives no image set: callers receive null and must handle it.
        /// </summary>
        public Dictionary<EFormImage, Image> FormImages
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Overrides the base state to report no content state.
        /// </summary>
        public override ContentNotifyArgs ActState
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Prepares the form's content in a fixed order and always returns true.
        /// </summary>
        public bool InitContent()
        {
            // Columns are built first, so the column settings applied below have columns to work
            // on.
            InitColumns();
            // Refreshes the unit tree before the vehicle view and list are filled.
            CBTreeUnits.RefreshTree();

            // Fills the vehicle view first, then the vehicle list.
            FillLViewVehicle();
            FillVehiclesList();
            // Puts input focus in the search box once the data is loaded.
            FindMainNew.SetFocus();
            // Saved column settings are applied before the change handlers below are attached, so
            // this step does not trigger them.
            SetColumnSettings(Grid);

            // Only Admin, KiOutsource and Archivist users have column changes tracked; for other
            // users, column state and width changes are not handled here.
            if (AGS.Glob.User.UserLevel == EUserRightLevel.Admin || AGS.Glob.User.UserLevel == EUserRightLevel.KiOutsource
                || AGS.Glob.User.UserLevel == EUserRightLevel.Archivist)
            {
                // Handles column state changes for the permitted user levels.
                this.Grid.ColumnStateChanged += new System.Windows.Forms.DataGridViewColumnStateChangedEventHandler(this.ColumnStateChanged);
                // Handles column width changes in the same way.
                this.Grid.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.ColumnWidthChanged);              
            }

            // Enables the new-view buttons as the last step of setup.
            EnableButtonsNewView(true);
            // Setup reports success whatever happened in the calls above.
            return true;
        }

        #endregion
    }
}
