/*
 * Runs the vehicle card form's commands: toolbar and menu handlers for adding, editing, deleting,
 * archiving or restoring, searching, saving templates and exporting vehicles, plus messages that
 * open other forms at a chosen vehicle or device. Two views of the vehicles are kept:
 * VehiclesList, refreshed through FillLViewVehicle for the selected organisational unit, and Grid,
 * rebuilt by FillVehiclesList, which reads every vehicle, keeps those whose archived flag matches
 * mShowArchived in FillGrid, then filters and counts rows in ShowResult. The handlers share
 * mActUnit, ActIndex and the filter state, and most edits end by reloading the list and clearing
 * the detail fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Torlafen.CardFiles
{
    public partial class FCardCars
    {
        /// <summary>
        /// Paints every detail text box and the vehicle list with the colours from Kernel.AGS.Const
        /// and gives each toolbar button and menu item its icon. It also focuses textBoxItem1 and
        /// hooks its custom button to the handler that empties it.
        /// </summary>
        private void ChangeColors()
        {
            TBoxName.BackColor = Kernel.AGS.Const.TextBoxBgColor;
            TBoxNrEw.BackColor = Kernel.AGS.Const.TextBoxBgColor;
            TBoxRegNr.BackColor = Kernel.AGS.Const.TextBoxBgColor;
            TBoxInfo.BackColor = Kernel.AGS.Const.TextBoxBgColor;
            TBoxProdYear.BackColor = Kernel.AGS.Const.TextBoxBgColor;
            TBoxRegCard.BackColor = Kernel.AGS.Const.TextBoxBgColor;
            TBoxNoTanks.BackColor = Kernel.AGS.Const.TextBoxBgColor;
            TBoxOrgUnit.BackColor = Kernel.AGS.Const.TextBoxBgColor;
            TBoxModel.BackColor = Kernel.AGS.Const.TextBoxBgColor;
            TBoxOperators.BackColor = Kernel.AGS.Const.TextBoxBgColor;
            TBoxTags.BackColor = Kernel.AGS.Const.TextBoxBgColor;
            TBoxFuel.BackColor = Kernel.AGS.Const.TextBoxBgColor;
            TBoxFuelCalc.BackColor = Kernel.AGS.Const.TextBoxBgColor;
            TBoxFuelAlg.BackColor = Kernel.AGS.Const.TextBoxBgColor;
            TBoxCombustion.BackColor = Kernel.AGS.Const.TextBoxBgColor;
            TextBoxMarka.BackColor = Kernel.AGS.Const.TextBoxBgColor;
            VehiclesList.BackColor = Kernel.AGS.Const.ListBgColor;

            TBoxFuelCard.BackColor = Kernel.AGS.Const.TextBoxBgColor;
            TBoxEngineNr.BackColor = Kernel.AGS.Const.TextBoxBgColor;
            TBoxVin.BackColor = Kernel.AGS.Const.TextBoxBgColor;
            TBoxWarrantyCard.BackColor = Kernel.AGS.Const.TextBoxBgColor;
            TBoxInsurance.BackColor = Kernel.AGS.Const.TextBoxBgColor;
            TBoxIdleSpeed.BackColor = Kernel.AGS.Const.TextBoxBgColor;
            TBoxMaxSpeed.BackColor = Kernel.AGS.Const.TextBoxBgColor;
            TBoxEngineSpeedMax.BackColor = Kernel.AGS.Const.TextBoxBgColor;
            TBoxEngineCapacity.BackColor = Kernel.AGS.Const.TextBoxBgColor;
            TBoxCarAdmin.BackColor = Kernel.AGS.Const.TextBoxBgColor;
            TBoxEPPStart.BackColor = Kernel.AGS.Const.TextBoxBgColor;
            TBoxEPPStop.BackColor = Kernel.AGS.Const.TextBoxBgColor;

            BItemAdd.Image = ResData.Properties.Resources.Add16;
            BItemMod.Image = ResData.Properties.Resources.Edit16;
            BItemDel.Image = ResData.Properties.Resources.Delete16;
            BItemArchive.Image = ResData.Properties.Resources.ToArchive16;
            BINewGoToArchive.Image = ResData.Properties.Resources.ToArchive16;
            BItemSearch.Image = ResData.Properties.Resources.Search16;
            BItemArchived.Image = ResData.Properties.Resources.Archive16;
            // Archive buttons carry a second image that is shown while they are pressed, which
            // marks the archived view.
            BItemArchived.PressedImage = ResData.Properties.Resources.ViewArchive16;
            BItemTemplate.Image = ResData.Properties.Resources.SaveTemplate16;
            BItemHelp.Image = ResData.Properties.Resources.Info16;
            BItemHelp2.Image = ResData.Properties.Resources.Info16;
            BIEksport.Image = ResData.Properties.Resources.ExcelExport16;
            BIExcel.Image = ResData.Properties.Resources.ExcelExport16;
            BICsv.Image = ResData.Properties.Resources.NotePage16;
            BItemKmRate.Image = Properties.Resources.CarMoney16;

            textBoxItem1.ButtonCustom.Image = ResData.Properties.Resources.Delete16grey;
            textBoxItem1.Focus();
            textBoxItem1.ButtonCustomClick += textBoxItem1_ButtonCustomClick;
            BtnEditTags.Image = ResData.Properties.Resources.Edit16;
            BtnEditOperators.Image = ResData.Properties.Resources.Edit16;
            BtnEditFuel.Image = ResData.Properties.Resources.Edit16;
            BtnEditInfo.Image = ResData.Properties.Resources.Edit16;
            BtnEditId.Image = ResData.Properties.Resources.Edit16;


            BItemGoTo.Image = ResData.Properties.Resources.Go16;
            StripMenuMO.Image = ResData.Properties.Resources.MObject16;
            StripMenuDev.Image = ResData.Properties.Resources.Device16;
            StripMenuFVehicleFleet.Image = ResData.Properties.Resources.AdminCar16;

            BItemGoToMO.Image = ResData.Properties.Resources.MObject16;
            BItemGoToDev.Image = ResData.Properties.Resources.Device16;
            MO_StripMI.Image = ResData.Properties.Resources.MObject16;
            Dev_StripMI.Image = ResData.Properties.Resources.Device16;
            FVehicleFleet_StripMI.Image = ResData.Properties.Resources.AdminCar16;
            CarOld_StripMI.Image = ResData.Properties.Resources.Car;
            FindStripMI.Image = ResData.Properties.Resources.magnifier16;
            FSyncCounter_StripMI.Image = ResData.Properties.Resources.Counter16;

            MOItem_Go.Image = ResData.Properties.Resources.MObject16;
            DevItem_Go.Image = ResData.Properties.Resources.Device16;
            CarOldItem_Go.Image = ResData.Properties.Resources.Car;
            BItem_Go.Image = ResData.Properties.Resources.Go16;

            BINewAdd.Image = ResData.Properties.Resources.Add16;
            BINewAddWiz.Image = ResData.Properties.Resources.Add16;
            BINewMod.Image = ResData.Properties.Resources.Edit16;
            BINewDel.Image = ResData.Properties.Resources.Delete16;
            BINewArchive.Image = ResData.Properties.Resources.Archive16;
            BINewArchive.PressedImage = ResData.Properties.Resources.ViewArchive16;
            BINewExport.Image = ResData.Properties.Resources.ExcelExport16;
            BINewImport.Image = ResData.Properties.Resources.Import16;
            BINewExportXLS.Image = ResData.Properties.Resources.ExcelExport16;
            BINewExportCSV.Image = ResData.Properties.Resources.NotePage16;
        }

        /// <summary>
        /// Clears the text of textBoxItem1 when its custom button is clicked.
        /// </summary>
        private void textBoxItem1_ButtonCustomClick(object sender, EventArgs e)
        {
            textBoxItem1.Text = "";
        }

        #region Override Functions

        /// <summary>
        /// Checks the user's rights on this form and ignores the level argument. Editing is allowed
        /// only when the rights value, read as an int, equals exactly 0xff. Any other value leaves
        /// AccessToEditGranted false, and the method returns true in both cases.
        /// </summary>
        public override bool SetGrants(DataTypes.EUserRightLevel level)
        {
            Kernel.EObjectRights rights = Kernel.AGS.Glob.User.HasAccessToEditForm(Info);
            AccessToEditGranted = (int)(rights) == 0xff;
            return true;
        }


        #endregion

        #region Buttons Event Handling

        private void LogoButtons_ClickAdd(object sender, EventArgs e)
        {
            // Add stays enabled with no unit selected, which gives the wizard no unit.
            if (mActUnit == null)
                return;
            // Opens the add wizard preset to the current unit. The user can pick another unit
            // inside the wizard, so after OK the code compares units before choosing how to show
            // the new vehicle.
            var wiz = new FWizCars();
            wiz.InitContent();
            wiz.ActOrgUnit = mActUnit.Index;
            if (wiz.ShowDialog() == DialogResult.OK)
            {
                // Same unit: the detail fields are cleared, the list is reloaded, and the new
                // vehicle is selected, focused on column 1 and loaded into the detail fields.
                if (wiz.ActOrgUnit == mActUnit.Index)
                {
                    ClearContent();
                    FillLViewVehicle();
                    VehiclesList.SelectedVehicle = wiz.NewVehicle;
                    VehiclesList.FocusedCell = new XPTable.Models.CellPos(VehiclesList.SelectedRow, 1);
                    SetContent(wiz.NewVehicle);
                }
                else
                {
                    // Different unit: the tree is moved to the wizard's unit first, and mActUnit
                    // is read back from the tree, so FillLViewVehicle loads that unit's vehicles
                    // before the new one is selected.
                    CBTreeUnits.SelectedUnitId = wiz.ActOrgUnit;
                    mActUnit = CBTreeUnits.SelectedUnit;

                    FillLViewVehicle();
                    VehiclesList.SelectedVehicle = wiz.NewVehicle;
                    VehiclesList.FocusedCell = new XPTable.Models.CellPos(VehiclesList.SelectedRow, 1);
                    SetContent(wiz.NewVehicle);
                }
                //to have new vehicle in uniqname ( in combo )
                FillVehiclesList(); 
            }
        }

        private void LogoButtons_ClickHelp(object sender, EventArgs e)
        {
            // Opens help under the "FCardCars" key.
            Kernel.AGS.ShowHelp(this, "FCardCars");
        }

        private void AdvTreeJO_AfterNodeSelect(object sender, DevComponents.AdvTree.AdvTreeNodeEventArgs e)
        {
            // A new unit in the tree becomes mActUnit. Its vehicles are reloaded and the old
            // vehicle's details are cleared.
            mActUnit = CBTreeUnits.SelectedUnit;
            FillLViewVehicle();
            ClearContent();
        }

        #endregion

        #region Vehicles List

        private void VehiclesList_SelectionChanged(object sender, XPTable.Events.SelectionEventArgs e)
        {
            // Selection events can arrive with no new rows, for example when the selection is
            // removed. Only a real selection loads the vehicle's details.
            if (e.NewSelectedIndicies.Length != 0)
            {
                SetContent(VehiclesList.SelectedVehicle);
            }
        }



        #endregion



        private void LogoButtons_ClickMod(object sender, EventArgs e)
        {
            // Opens the edit form at section 0, the same as the edit button whose Tag is 0.
            ShowModForm(0);
        }

        private void ButtonEdit_Click(object sender, EventArgs e)
        {
            // Each edit button stores the section to open in its Tag. The cast works only when the
            // sender is a Control whose Tag holds a boxed int. Any other Tag throws on the
            // unboxing cast.
            Control send = sender as Control;
            ShowModForm((int)send.Tag);
        }

        #region Caontextual menu Event Handling

        private void LogoButtons_ClickDel(object sender, EventArgs e)
        {
            // ActIndex is -1 when no vehicle is selected, and the command then does nothing.
            if (ActIndex < 0)
                return;
            Devices.BaseVehiclesDel obj = new Devices.BaseVehiclesDel(ActIndex);
            // The delete object asks the user to confirm. The list is reloaded and the details
            // cleared only when it reports that the vehicle was deleted.
            if (obj.DelVehicleWithConfirm(LangTools.LC.Localizer["CardFiles.ConfirmVehDelete"]))
            {
                FillLViewVehicle();
                ClearContent();
            }
        }

        private void BItemArchive_Click(object sender, EventArgs e)
        {
            if (ActIndex < 0)
                return;
            Devices.BaseVehiclesDel obj = new Devices.BaseVehiclesDel(ActIndex);

            string msg;
            // In the archived view the button restores the chosen vehicle. In the normal view it
            // moves the vehicle to the archive.
            if (VehiclesList.ShowArchived)
            {
                msg = LangTools.LC.Localizer["CardFiles.MoveVehicleRestore"];
                if (Kernel.TorlafenMessageBox.Show(msg, LangTools.LC.Localizer["Messages.Question"],
                                               MessageBoxButtons.YesNo,Kernel.MessageBoxIconA.Question) == DialogResult.Yes)
                {
                    if (obj.Restore())
                    {
                        // After a successful restore, a PostEdit card-file message for this
                        // vehicle is posted with the application token, and then the list is
                        // reloaded.
                        Kernel.AGS.CliConn.PostMsg(new Shared.Communication3.MSG_CardFileMsgPacket(DataTypes.CardFiles.BaseVehicles,
                            DataTypes.ModTypes.PostEdit, ActIndex, Kernel.AGS.ApplicationToken), typeof(Shared.Communication3.MSG_CardFileMsgReply));
                        FillLViewVehicle();
                        ClearContent();
                    }
                }
            }
            else
            {
                // A null answer from the fleet check stops the archive without a message. True and
                // false both continue, and the value is not tested again.
                bool? hasFleet = obj.HasFleetRelations();
                if (hasFleet == null)
                {
                    return;
                }
                bool? hasSen = obj.HasSensors();
                
                // Only an explicit true blocks archiving. A null sensor answer counts as "no
                // sensors", and the user is told to disconnect sensors only when true comes back.
                if (hasSen==true)
                {
                    msg = LangTools.LC.Localizer["CardFiles.ArchVehDisconSens"];
                    Kernel.TorlafenMessageBox.Show(msg, LangTools.LC.Localizer["Messages.Info"], MessageBoxButtons.OK,Kernel.MessageBoxIconA.Information);
                    return;
                }

                msg = LangTools.LC.Localizer["CardFiles.MoveVehArchive"];
                if (Kernel.TorlafenMessageBox.Show(msg, LangTools.LC.Localizer["Messages.Question"],
                                               MessageBoxButtons.YesNo,Kernel.MessageBoxIconA.Question) == DialogResult.Yes)
                {
                    // The archive step mirrors the restore step: on success the same PostEdit
                    // message is posted for ActIndex, and then the list is reloaded and the
                    // details cleared.
                    if (obj.Archive())
                    {
                        Kernel.AGS.CliConn.PostMsg(new Shared.Communication3.MSG_CardFileMsgPacket(DataTypes.CardFiles.BaseVehicles,
                                                                                            DataTypes.ModTypes.PostEdit, ActIndex, Kernel.AGS.ApplicationToken), typeof(Shared.Communication3.MSG_CardFileMsgReply));

                        FillLViewVehicle();
                        ClearContent();
                    }
                }
            }
        }

        private void BItemArchived_Click(object sender, EventArgs e)
        {
            // Switches between active and archived vehicles. The unit tree gets the same flag, so
            // both views show the same kind of vehicles.
            VehiclesList.ShowArchived = !VehiclesList.ShowArchived;
            ClearContent();         
            FillLViewVehicle();
            CBTreeUnits.ShowArchived = VehiclesList.ShowArchived;           
            // The tree refresh keeps the current unit selected when there is one. With no unit it
            // refreshes without a selection.
            if (mActUnit!=null)      
                CBTreeUnits.RefreshTree(mActUnit.Index);     
            else      
                CBTreeUnits.RefreshTree();

            // The archive button's icon follows the mode: "from archive" while archived vehicles
            // are shown, and "to archive" otherwise.
            if (VehiclesList.ShowArchived)
                BItemArchive.Image = ResData.Properties.Resources.FromArchive16;
            else
                BItemArchive.Image = ResData.Properties.Resources.ToArchive16;
        }

        private void BItemSearch_Click(object sender, EventArgs e)
        {
            // Builds a search dialog with localised labels for its three parameters and its title.
            // The vehicle-specific helper does the lookup.
            SearchForm frm = new SearchForm();
            VehicleSearchHelper helper = new VehicleSearchHelper();
            helper.Param1Label = LangTools.LC.Localizer["CardFiles.VehicleParam1"];
            helper.Param2Label = LangTools.LC.Localizer["CardFiles.VehicleParam2"];
            helper.Param3Label = LangTools.LC.Localizer["CardFiles.VehicleParam3"];
            helper.SearchFormTitle = LangTools.LC.Localizer["CardFiles.VehicleSearchFormTitle"];

            frm.Helper = helper;
            frm.InitContent();
            if (frm.ShowDialog() == DialogResult.OK)
            {
                // A cancelled dialog, or a result that is not a VehicleInfo, changes nothing.
                // Otherwise the owner's unit is selected in the tree first, and then the vehicle
                // inside it.
                VehicleSearchHelper.VehicleInfo resInfo = frm.TagResult as VehicleSearchHelper.VehicleInfo;
                if (resInfo == null)
                    return;

                CBTreeUnits.SelectedUnitId = resInfo.IdOwner;
                VehiclesList.SelectedVehicle = resInfo.IdMeasureObject;
            }
        }

        private void BItemTemplate_Click(object sender, EventArgs e)
        {
            if (ActIndex < 0)
                return;
            // Creates the template folder when it is missing, so the later write has a folder to
            // write into.
            if (!System.IO.Directory.Exists(Kernel.AGS.DctDir))
            {
                System.IO.Directory.CreateDirectory(Kernel.AGS.DctDir);
            }
            var frm = new FormSaveTemplate();

            if (frm.ShowDialog() == DialogResult.OK)
            {
                // The file name from the dialog is joined to DctDir with a backslash. The selected
                // vehicle's configuration is then read from the database and written to that path
                // as XML.
                var path = Kernel.AGS.DctDir + "\\" + frm.FileName;

                var tmpXml = new Devices.BaseCfgTemplate();
                var cfgTemplate = tmpXml.GetCfgDataFromDB(ActIndex);

                var xmlCfg = new Devices.XmlCfgTemplate();
                xmlCfg.WriteTemplToXml(cfgTemplate, path);
            }
        }

        #endregion

        #region Form Chatter Messages

        /// <summary>
        /// Handles requests from other forms to open this one at a vehicle. Only MsgToNewWindow
        /// messages whose parameters have the type name "MsgSelectCar" are acted on.
        /// </summary>
        public override void FormMessageProc(Form sender, Plugins.FormMessageArgs args)
        {
            if (args.MessageType == Plugins.EFormMessageType.MsgToNewWindow)
            {
                
                if(args.Params.GetType().Name.CompareTo("MsgSelectCar")==0)
                {
                    var param = args.Params as Kernel.MsgSelectCar;
                    if (param == null)
                        return;
                    // An owner of 0 or less keeps the current unit. A positive owner switches the
                    // tree to it.
                    if (param.Owner > 0)
                        CBTreeUnits.SelectedUnitId = param.Owner;
                    //Szuaknie pojazdu po id w gridzie
                    


                    TBoxFilter.Text = "";
                    // The filter text is cleared first so the filter cannot hide the target row. A
                    // positive message index takes priority over the Idx in the parameters; for
                    // example, Index 0 with Idx 17 selects vehicle 17.
                    VehiclesList.SelectedVehicle = (int)args.Index > 0 ? (int)args.Index : param.Idx;
                    VehiclesList.FocusedCell = new XPTable.Models.CellPos(VehiclesList.SelectedRow, 1);
                    SetContent(VehiclesList.SelectedVehicle);
                    // Brings Grid to the same vehicle as VehiclesList.
                    SelectRowCarinGrid(VehiclesList.SelectedVehicle);
                }
            }
        }
        

        #endregion

        /// <summary>
        /// Scans Grid rows in order and stops at the first row whose vehicle has a non-null
        /// IdMeasureObject equal to idCar. That row is scrolled to the top and selected. Rows
        /// without a vehicle in Tag are skipped, and if nothing matches the grid is left as it is.
        /// </summary>
        private void SelectRowCarinGrid(int idCar)
        {
            foreach (DataGridViewRow row in Grid.Rows)
            {
                Devices.BaseVehicleEx vehicle = row.Tag as Devices.BaseVehicleEx;
                if (vehicle != null && !vehicle.IdMeasureObject.IsNull && vehicle.IdMeasureObject.Value == idCar)
                {
                    Grid.FirstDisplayedScrollingRowIndex = row.Index;
                    Grid.Rows[row.Index].Selected = true;
                    return;
                }
            }
        }

        private void BItemGoTo_Click(object sender, EventArgs e)
        {
            // Navigation needs access to the measure-object form. Without it the user gets an
            // error box and no message is sent.
            if (!Kernel.AGS.Glob.User.AccessToForm("FCardMObjects"))
            {
                Kernel.TorlafenMessageBox.Show(LangTools.LC.Localizer["Common.NoPrivilages"], LangTools.LC.Localizer["Messages.Error"],
                    MessageBoxButtons.OK, Kernel.MessageBoxIconA.Error);
                return;
            }
            // Sends a new-window message addressed to the measure-object form, built by
            // FormMessageArgs.GetId from 3500 and the form's registered number. It carries the
            // selected vehicle as the index and the current unit as the owner.
            Kernel.MsgSelectMO param = new Kernel.MsgSelectMO();
            param.Owner = mActUnit.Index;
            if (FormMessage != null)
                FormMessage(
                    this,
                    new Plugins.FormMessageArgs(VehiclesList.SelectedVehicle, Plugins.EFormMessageType.MsgToNewWindow, Info.IdForm,
                                                Plugins.FormMessageArgs.GetId(3500, (ushort) Devices.ERegisteredForms.FCardMObjects),
                                                param));
        }

        private void StripMenuDev_Click(object sender, EventArgs e)
        {
            if (!Kernel.AGS.Glob.User.AccessToForm("FListDevices"))
            {
                Kernel.TorlafenMessageBox.Show(LangTools.LC.Localizer["Common.NoPrivilages"], LangTools.LC.Localizer["Messages.Error"],
                    MessageBoxButtons.OK, Kernel.MessageBoxIconA.Error);
                return;
            }
          
            Kernel.MsgSelectDev param = new Kernel.MsgSelectDev();
            // Looks up the device attached to the selected vehicle. When there is none, the index
            // sent is -1.
            var dev = BaseMObject.GetDevice(VehiclesList.SelectedVehicle);
            var idxDev = dev.IsNull ? -1 : dev.Value;
            if (FormMessage != null)
                FormMessage(
                    this,
                    new Plugins.FormMessageArgs(idxDev, Plugins.EFormMessageType.MsgToNewWindow, Info.IdForm,
                                                Plugins.FormMessageArgs.GetId(3500, (ushort) Devices.ERegisteredForms.FListDevices),
                                                param));
        }
        /// <summary>
        /// The filter text is lowered before it reaches the list. The object count shown by the
        /// host is then updated from the visible row count.
        /// </summary>
        private void TBoxFilter_TextChanged(object sender, EventArgs e)
        {
            VehiclesList.Filter(TBoxFilter.Text.ToLower());
            ObjectCount = VehiclesList.RowCount;
            SetNotify(Plugins.EContentNotifyType.ObjectsCount);
        }

        /// <summary>
        /// Opens the column chooser for the current unit with a tab separator. The CSV handler
        /// below differs only in using a semicolon.
        /// </summary>
        private void BIExcel_Click(object sender, EventArgs e)
        {
            FormChooseColumns formSelColumns = new FormChooseColumns(mActUnit.Index, '\t', new EksportCars());
            formSelColumns.FillCarColumns();
            formSelColumns.ShowDialog();
        }

        private void BICsv_Click(object sender, EventArgs e)
        {
            FormChooseColumns formSelColumns = new FormChooseColumns(mActUnit.Index, ';', new EksportCars());
            formSelColumns.FillCarColumns();
            formSelColumns.ShowDialog();
        }

        private void BItemKmRate_Click(object sender, EventArgs e)
        {
            // Opens the kilometre-rate dialog as a modal window.
            Cars.FKmRate fkmRate = new Cars.FKmRate();
            fkmRate.ShowDialog();
        }

        #region Grid_New

        /// <summary>
        /// Wypelnia grida danymi z listy samochodow
        /// </summary>
        private void FillVehiclesList()
        {
            // Reloads every vehicle from the data layer, rebuilds the grid rows, and applies the
            // filters.
            mVehiclesList = Devices.BaseVehicleEx.ReadList();
            FillGrid();
            ShowResult();
        }
 
        private void FillGrid()
        {
            // mTabList is emptied before the null check, so a failed read leaves the grid source
            // empty and the old rows in place.
            mTabList.Clear();
            if (mVehiclesList == null)
                return;

            foreach (Devices.BaseVehicleEx v in mVehiclesList)
            {
                // Keeps only vehicles whose archived flag equals mShowArchived, so active and
                // archived vehicles never share the grid.
                if (mShowArchived == v.Archived)
                    mTabList.Add(v);
            }

            // The area cache is refreshed only when at least one kept vehicle has an area. The
            // remark-type, target-usage and usage-type caches are refreshed every time, before any
            // rows are built.
            if (mTabList.Any(x => x.IdArea != null))
                Caches.RefreshAreaCache();
            Kernel.AGS.CacheMgr.RefreshCache(DataTypes.CardFiles.CacheRemarkType);
            Kernel.AGS.CacheMgr.RefreshCache(DataTypes.CardFiles.CacheTargetUsage);
            Kernel.AGS.CacheMgr.RefreshCache(DataTypes.CardFiles.CacheVehicleUsageType);

            Grid.PerformLayout();
            // All rows are removed, and one row per kept vehicle is added in list order.
            Grid.Rows.Clear();
            foreach (Devices.BaseVehicleEx vb in mTabList)
            {
                FillDataRow(vb);
            }
        }

        #endregion

        #region Filter_New

        /// <summary>
        /// Applies the text filter first, then fills empty cells, and filters to rows with empty
        /// fields only when that option is checked.
        /// </summary>
        private void ShowResult()
        {
            FilterMain();
            FillEmptyCells();
            if (BItemShowEmptyFields.Checked)  //jesli zaznaczony checkbox wyszukiewania pustych, filtruj
              ShowOnlyEmptyFields();

            Grid.ResumeLayout();
            // Switches the selection mode to row-header selection and back to full-row before
            // reading the selected row count. The edit buttons are enabled only when at least one
            // row stays selected.
            Grid.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
            Grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            EnableButtonsNewView(Grid.SelectedRows.Count > 0);
            // After every reload the current vehicle index is reset to -1, meaning none selected.
            ActIndex = -1;

            // Tells the host that a new list is shown.
            SetNotify(Plugins.EContentNotifyType.NewList);
        }

        private void FilterMain()
        {
            // Resets the column choice and the set of matching columns. Every row is marked as
            // passing the main filter, which is the result whenever the filter text is shorter
            // than two characters.
            FindColumnIdx = -1;
            HashColumnsNew.Clear();
            foreach (DataGridViewRowCar r in Grid.Rows)
            {
                r.ViewFromMainFiltr = true;
            }
            // From two characters up, each row is hidden and then shown again if any visible
            // column holds the text, compared without case in the current culture. For example,
            // with filter "ab", a cell "XAB1" in column 3 keeps its row and adds 3 to
            // HashColumnsNew.
            if (mFilterTxt.Length >= 2)
            {
                foreach (DataGridViewRowCar r in Grid.Rows)
                {
                    r.ViewFromMainFiltr = false;
                }
                foreach (DataGridViewRowCar r in Grid.Rows)
                {
                    foreach (DataGridViewCell vb in r.Cells)
                    {
                        // Hidden columns, null values and empty strings never count as matches.
                        if (!vb.OwningColumn.Visible)
                            continue;
                        object o = vb.Value;
                        if (o == null)
                            continue;
                        string s = o.ToString();
                        if (string.IsNullOrEmpty(s))
                            continue;
                        if (s.IndexOf(mFilterTxt, 0, StringComparison.CurrentCultureIgnoreCase) <= -1)
                            continue;
                        HashColumnsNew.Add(vb.ColumnIndex);
                        (vb.OwningRow as DataGridViewRowCar).ViewFromMainFiltr = true;
                    }
                }
            }
            // Final visibility comes from ViewAllRow, and ObjectCount counts only the rows left
            // visible.
            ObjectCount = 0;
            foreach (DataGridViewRowCar r in Grid.Rows)
            {
                r.Visible = r.ViewAllRow;
                if (r.Visible)
                    ObjectCount++;
            }
            // Offers the columns that matched as choices for the column search.
            FillComboColumns();
        }

        private void FillComboColumns()
        {
            List<ColumnItem> list = new List<ColumnItem>();
            foreach (int i in HashColumnsNew)
            {
                // Each matching column becomes an entry labelled "<filter> w <header>". For
                // example, filter "ab" and header "VIN" give "ab w VIN", pointing at that column's
                // index.
                ColumnItem t = new ColumnItem {ColumnHeaderText = string.Format("{0} w {1}", mFilterTxt,Grid.Columns[i].HeaderText), ColumnIndex = i};
                list.Add(t);
            }
            FindMainNew.SetColumns(list);
        }

        /// <summary>
        /// Returns false when the filter text is shorter than two characters, or when the VIN,
        /// unique name, global ID, registration card or registration number contains it, ignoring
        /// case. It returns true only when none of these fields match. The VIN and the two
        /// registration fields are skipped when null.
        /// </summary>
        private bool FilterRecord(Devices.BaseVehicleEx v)
        {
            if (mFilterTxt.Length < 2)
                return false;
            if (!v.Vin.IsNull && (v.Vin.Value.IndexOf(mFilterTxt, 0, StringComparison.CurrentCultureIgnoreCase) > -1))
                return false;
            if ((v.UniqName.IndexOf(mFilterTxt, 0, StringComparison.CurrentCultureIgnoreCase) > -1))
                return false;
            if ((v.GlobalID.IndexOf(mFilterTxt, 0, StringComparison.CurrentCultureIgnoreCase) > -1))
                return false;
            if (!v.RegistrationCard.IsNull && (v.RegistrationCard.Value.IndexOf(mFilterTxt, 0, StringComparison.CurrentCultureIgnoreCase) > -1))
                return false;
            if (!v.RegistrationNr.IsNull && (v.RegistrationNr.Value.IndexOf(mFilterTxt, 0, StringComparison.CurrentCultureIgnoreCase) > -1))
                return false;
            return true;
        }

        private void FilterByColumn()
        {
            // Every row first passes the column filter, which is the result whenever the column
            // search is off.
            foreach (DataGridViewRowCar r in Grid.Rows)
            {
                r.ViewFromFiltr = true;
            }
            // The column search applies only when its box is visible, has a column index of 0 or
            // more, and holds at least two characters.
            bool status = FindInCol.Visible;
            if (FindInCol.ColumnIndex < 0)
                status = false;
            if (FindInCol.FindText.Length < 2)
                status = false;
            if (status)
            {
                foreach (DataGridViewRowCar r in Grid.Rows)
                {
                    r.ViewFromFiltr = false;
                    // Each row is hidden unless its cell in the chosen column contains the search
                    // text, ignoring case. A null cell keeps the row hidden.
                    object o = r.Cells[FindInCol.ColumnIndex].Value;
                    if (o==null)
                        continue;

                    if (o.ToString().IndexOf(FindInCol.FindText, 0, StringComparison.CurrentCultureIgnoreCase) > -1)
                        r.ViewFromFiltr = true;
                }
            }
            // As in FilterMain, visibility comes from ViewAllRow and ObjectCount counts only the
            // visible rows. The host is then told a new list is shown.
            ObjectCount = 0;
            foreach (DataGridViewRowCar r in Grid.Rows)
            {
                r.Visible = r.ViewAllRow;
                if (r.Visible)
                    ObjectCount++;
            }
            SetNotify(Torlafen.Plugins.EContentNotifyType.NewList);
        }

        #endregion





    }
}
