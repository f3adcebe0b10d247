/*
 * Lists the trailers of one organisational unit picked in a tree combo and shows the selected
 * trailer's name, RFID number and owner in read-only boxes. A tree selection stores the unit in
 * mActUnit and reloads the list through FillLViewObject. A list selection goes through SetContent,
 * which clears and refills the detail boxes and raises ContentNotify events in a fixed order. Add
 * and modify open an FEditTrailer dialog, and delete removes the selected BaseTrailer; after each
 * one the list is reloaded and a selection is restored where possible. Messages from other forms
 * can switch the unit and select a trailer, and the go-to buttons send Select messages to the
 * device and vehicle forms.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.BaseForms;
using Torlafen.Plugins;
using XPTable.Models;
using Torlafen.CardFiles.Base;
using Torlafen.LangTools;

namespace Torlafen.CardFiles
{
    public partial class FTrailers : CFBaseForm, ILocalizable, IFormPlugin, IFormInitialize
    {
        /// <summary>
        /// Static, so every instance of this form shares the same plugin info.
        /// </summary>
        private static FormInfo mFormInfo;
        /// <summary>
        /// Unit currently chosen in the tree. It stays null until a node is selected, which keeps
        /// the list empty and stops the vehicle jump. Its Index is both the list's reload key and
        /// the owner sent to the vehicle form.
        /// </summary>
        private OrgUnitObj mActUnit;
        /// <summary>
        /// Result of the last SetGrants call. It starts false and is false again after a Forbidden
        /// or Brak level.
        /// </summary>
        private bool mAccessGranted;
        /// <summary>
        /// Index sent in the device Select message. This class only ever assigns it -1.
        /// </summary>
        private int mActDev = -1;

        public FTrailers()
        {
            // InitializeComponent must come first, because ChangeColors and Localize set
            // properties on the controls it creates.
            InitializeComponent();
            ChangeColors();
            // Localize replaces the designer's built-in texts only when a localizer exists.
            // Without one, the designer texts stay and no hints are added.
            Localize();
            // The designer stores the string "1" in Tag. Replacing it with the int 0 here lets
            // BtnEdit_Click unbox it with (int) and open the edit form on its first page.
            BtnEdit.Tag = 0;
            // Buttons stay disabled until a trailer is loaded into the detail fields.
            EnableButtons(false);
        }

        /// <summary>
        /// Zmiana interfejsu wg wybranego jezyka
        /// </summary>
        public void Localize()
        {
            if (LC.Localizer != null)
            {
                //controls
                CBTreeUnits.WatermarkText = LC.Localizer["Common.LabJednOrg"];

                // Label texts and the section line caption come from the shared Common and
                // CardFiles keys.
                label1.Text = LC.Localizer["Common.Search_"];
                BLineTr.Text = LC.Localizer["CardFiles.BLineTr"];

                //Buttons
                base.AddHint(BItemAdd, LC.Localizer["CardFiles.AddTitle"], "", LC.Localizer["CardFiles.AddTrailerHint"]);
                // Each hint gets a title, an empty middle text and a body text, all taken from
                // localized keys.
                base.AddHint(BItemDel, LC.Localizer["CardFiles.DelTitle"], "", LC.Localizer["CardFiles.DelTrailerHint"]);
                base.AddHint(BItemMod, LC.Localizer["CardFiles.ModTitle"], "", LC.Localizer["CardFiles.ModTrailerHint"]);
                base.AddHint(BItemSearch, LC.Localizer["CardFiles.SearchTitle"], "", LC.Localizer["CardFiles.SearchTrailerHint"]);
                base.AddHint(BItemHelp, LC.Localizer["CardFiles.HelpTitle"], "", LC.Localizer["CardFiles.HelpHint"]);

                // Hints are attached to the unit tree and the filter box as well, not only to
                // toolbar items.
                base.AddHint(CBTreeUnits, LC.Localizer["CardFiles.TreeUnitsTitle"], "", LC.Localizer["CardFiles.TreeUnitsHint"]);
                base.AddHint(TBoxFilter, LC.Localizer["CardFiles.FilterTitle"], "", LC.Localizer["CardFiles.TBoxFilterHint"]);
                base.AddHint(BItemGoTo, LC.Localizer["CardFiles.GoToTitle"], "", LC.Localizer["CardFiles.GoToDevHint"]);
                base.AddHint(BItemArchived, LC.Localizer["CardFiles.BItemArchivedTitle"], "", LC.Localizer["CardFiles.BItemArchivedHint"]);

                //strip
                StripMenuDev.Text = LC.Localizer["Devices.DeviceCardTitle"];
                // The context menu items and the toolbar sub-items get the same two captions,
                // because each pair is wired to the same two handlers.
                StripMenuCar.Text = LC.Localizer["CardFiles.VehicleCardTitle"];

                //Bitem
                BItemGoToDev.Text = LC.Localizer["Devices.DeviceCardTitle"];
                BItemGoToCar.Text = LC.Localizer["CardFiles.VehicleCardTitle"];

                // These captions belong to the three read-only detail boxes.
                LabelUniqName.Text = LC.Localizer["CardFiles.LabelUniqName"];
                LabelNrRFID.Text = LC.Localizer["CardFiles.LabelNrRFID"];
                LabelUnit.Text = LC.Localizer["Common.LabJednOrg"];
            }
        }

        #region IFormPlugin Members

        /// <summary>
        /// Informacje o wtyczce
        /// </summary>
        public FormInfo Info
        {
            // Both accessors use the shared static field, so assigning Info on one instance
            // changes it for all of them. The go-to handlers read Info.IdForm as the sender id, so
            // Info must be assigned before those buttons are used.
            get { return mFormInfo; }
            set { mFormInfo = value; }
        }

        /// <summary>
        /// Ikona wtyczki (może być null)
        /// </summary>
        public Icon FormIcon
        {
            // Returns the form's own window icon.
            get { return this.Icon; }
        }

        /// <summary>
        /// Lista obrazków wtyczki
        /// </summary>
        public Dictionary<EFormImage, System.Drawing.Image> FormImages
        {
            // No extra images are provided, so callers receive null.
            get { return null; }
        }

        /// <summary>
        /// Wypełnienie zawartości mt. listy pojazdów
        /// </summary>
        /// <returns></returns>
        public bool InitContent()
        {
            // The tree is refreshed before the list is filled, because filling depends on the
            // selected unit.
            CBTreeUnits.RefreshTree();

            // If no unit has been picked yet, this only empties the list and sets ObjectCount to
            // 0.
            FillLViewObject();

            // No failure is reported. Reaching this line always returns true.
            return true;
        }
        #endregion

        /// <summary>
        /// Uzupełnienie kontrolek na zakładkach
        /// </summary>
        private void FillCtrls()
        {
            // Values come from the list's selected row, and the RFID number is shown as text.
            TBoxName.Text       = TrailersList.SelectedTrailerName;
            // The RFID value is converted with ToString, so its type's default formatting decides
            // the shown text.
            TBoxNrRFID.Text     = TrailersList.SelectedTrailerRFID.ToString();
            TBoxOrgUnit.Text    = TrailersList.SelectedTrailerOwnerName;

            // The detail boxes are now filled, so the buttons are enabled again.
            EnableButtons(true);
        }

        #region IFormInitialize Members

        /// <summary>
        /// Odświeżenie zawartość aktywnych zakładek
        /// </summary>
        /// <returns>Bzmiana danychw kontrolkach na zakładkach</returns>
        public bool RefreshContent()
        {   //Odświeżanie listy pojazdów
            // Keep the selected trailer id, because the reload rebuilds the rows. The id is then
            // selected again, and it stays unselected if that trailer is no longer in the list.
            int id = TrailersList.SelectedTrailer;

            // FillLViewObject also resets ObjectCount from the reloaded row count.
            FillLViewObject();
            // For example, if trailer 12 is selected before the reload and is still listed
            // afterwards, it is selected again. Otherwise the list ends with no selection.
            TrailersList.SelectedTrailer = id;
            return true;
        }
        #endregion

        /// <summary>
        /// Odświeżenie 
        /// </summary>
        /// <param name="reason"></param>
        /// <param name="param"></param>
        public override void RefreshContent(ERefreshReason reason, RefreshArgs param)
        {
        }

        /// <summary>
        /// Wypełnienie zawartości formatki
        /// </summary>
        /// <param name="id">Numer pojazdu</param>
        public void SetContent(int id)
        {
            // Negative ids mean no trailer, so the current detail fields are left as they are.
            if (id < 0)
            {
                // Leaves ActIndex, mActDev and the boxes exactly as they were.
                return;
            }
            // mActDev is reset on every load, so the device jump always sends -1 as its index.
            mActDev = -1;
            // ActIndex is set before the selection check, so even the early return below leaves it
            // at the new id.
            ActIndex = id;

            //Kliknięto poza prawidłowym wierszem
            if (TrailersList.SelectedTrailer != id)
            {   
                // The detail boxes are not filled on this path. Filling waits for a later call
                // that finds the list already on this id, such as the list's selection-changed
                // handler.
                TrailersList.SelectedTrailer = id;
                return;
            }

            // Listeners get Closing for the previous record first, then Cleared from ClearContent,
            // then Loaded. Keep this order when adding steps.
            if (ContentNotify != null)
            {
                // The Closing arguments carry ActIndex, which already equals the new id at this
                // point.
                ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.Closing, ObjectCount));
            }

            // ClearContent sets ActIndex to -1 and disables buttons, so both are restored after
            // the fields are filled.
            ClearContent();
            EnableButtons(true);

            // FillCtrls reads the list's current row, which the check above has confirmed is this
            // id.
            FillCtrls();

            //Aktualizacja statusu
            ActIndex = id;
            if (ContentNotify != null)
            {
                // Loaded reports the new id together with the current ObjectCount.
                ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.Loaded, ObjectCount));
            }
        }

        /// <summary>
        /// Wyczyszczenie wszelkich danych
        /// </summary>
        private void ClearContent()
        {
            // -1 marks that no record is loaded, and the Cleared notification below carries this
            // value.
            ActIndex        = -1;
            EnableButtons(false);

            // All three boxes are blanked so that no part of the previous trailer stays visible.
            TBoxName.Text           = "";
            TBoxNrRFID.Text         = "";
            TBoxOrgUnit.Text        = "";

            if (ContentNotify != null)
            {
                ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.Cleared, ObjectCount));
            }
        }

        /// <summary>
        /// Aktywacja przycisków z panelu ToolBar
        /// </summary>
        /// <param name="enabled"></param>
        private void EnableButtons(bool enabled)
        {
        }

        /// <summary>
        /// Wyczyszczenie zawartości formatki.
        /// Uzupełnienie listy pojazdów.
        /// </summary>
        private void FillLViewObject()
        {
            // With no unit picked the list is emptied and the count is 0. This is the state before
            // the tree has a selection.
            if (mActUnit == null)
            {
                // The rows are removed rather than reloaded, because there is no unit index to
                // load them by.
                TrailersList.ClearList();
                ObjectCount = 0;
                return;
            }
            // The list is loaded by the unit's Index, and ObjectCount is read from RowCount
            // straight after the reload.
            TrailersList.RefreshList(mActUnit.Index);
            ObjectCount = TrailersList.RowCount;
        }

        /// <summary>
        /// Zmiana kolorów
        /// </summary>
        private void ChangeColors()
        {
            // Colours come from the shared AGS.Const values, so this form matches the other lists.
            TrailersList.BackColor = AGS.Const.ListBgColor;

            // The shared resource images replace the Empty16 placeholders that the designer
            // assigns to these buttons.
            BtnEdit.Image = Torlafen.ResData.Properties.Resources.Edit16;

            //ToolBar
            BItemAdd.Image      = Torlafen.ResData.Properties.Resources.Add16;
            BItemMod.Image      = Torlafen.ResData.Properties.Resources.Edit16;
            BItemDel.Image      = Torlafen.ResData.Properties.Resources.Delete16;
            BItemGoTo.Image     = Torlafen.ResData.Properties.Resources.Go16;
            BItemSearch.Image   = Torlafen.ResData.Properties.Resources.Search16;
            BItemArchived.Image = Torlafen.ResData.Properties.Resources.Archive16;
            // The archive button toggles on click, so its pressed state gets its own image.
            BItemArchived.PressedImage = Torlafen.ResData.Properties.Resources.ViewArchive16;
            BItemHelp.Image     = Torlafen.ResData.Properties.Resources.Info16;

            //Strip
            StripMenuCar.Image  = Torlafen.ResData.Properties.Resources.Car;
            // The device entries in the context menu and in the toolbar share one image, and so do
            // the two vehicle entries.
            StripMenuDev.Image  = Torlafen.ResData.Properties.Resources.Device16;
            BItemGoToDev.Image  = Torlafen.ResData.Properties.Resources.Device16;
            BItemGoToCar.Image  = Torlafen.ResData.Properties.Resources.Car;

            // The read-only detail boxes use the shared text box background instead of the
            // designer's fixed colour.
            TBoxName.BackColor      = AGS.Const.TextBoxBgColor;
            TBoxNrRFID.BackColor    = AGS.Const.TextBoxBgColor;
            TBoxOrgUnit.BackColor   = AGS.Const.TextBoxBgColor;

        }

        /// <summary>
        /// Ustawienie uprawnień dla aktywnych zasobów wtyczki, 
        /// (mają zastosowanie jeżeli zwróci wartość true)
        /// W przypadku, gdy node jest null należy ustawić uprawnienia globalne
        /// </summary>
        /// <param name="level">Poziom uprawnień typu Read</param>
        /// <returns>Status operacji</returns>
        public override bool SetGrants(DataTypes.EUserRightLevel level)
        {
            // Forbidden and Brak deny access. Every other level grants it. The method always
            // reports success.
            if (level == DataTypes.EUserRightLevel.Forbidden ||
               level == DataTypes.EUserRightLevel.Brak)
                mAccessGranted = false;
            else
                mAccessGranted = true;

            // The level is stored, and the caller is always told the operation succeeded.
            return true;
        }

        #region Events
        /// <summary>
        /// Dodaj naczepę
        /// </summary>
        private void BItemAdd_Click(object sender, EventArgs e)
        {
            // ShowAddForm handles the dialog, the reload and the choice of selection.
            ShowAddForm();
        }

        /// <summary>
        /// Edytuj naczepę
        /// </summary>
        private void BItemMod_Click(object sender, EventArgs e)
        {
            // Page 0 is the same start page that BtnEdit opens, because the constructor sets its
            // Tag to 0.
            ShowModForm(0);
        }

        /// <summary>
        /// Pobiera zaznaczony obiekt
        /// </summary>
        /// <returns></returns>
        private BaseTrailer GetSelBaseTrailer()
        {
            // A negative row means nothing is selected. Callers treat null as "show an error and
            // stop".
            if (TrailersList.SelectedRow < 0)
                return null;

            // Built from the list's selected row only, with no fresh read from storage.
            return new BaseTrailer()
            {
                IdTrailer   = TrailersList.SelectedTrailer,
                Name        = TrailersList.SelectedTrailerName,
                Rfid        = TrailersList.SelectedTrailerRFID,
                IdOwner     = TrailersList.SelectedTrailerOwnerID
            };
        }

        /// <summary>
        /// Przycisk usunięcia pojazdu
        /// </summary>
        private void BItemDel_Click(object sender, EventArgs e)
        {
            // The trailer is built from the selected row, so deletion works on what the list
            // shows.
            BaseTrailer trailer = GetSelBaseTrailer();

            if (trailer == null)
            {
                // Without a selected row, an error box appears and nothing is deleted.
                TorlafenMessageBox.Show(LC.Localizer["CardFiles.NoSelectedTrailer"],
                    LC.Localizer["Messages.Error"], MessageBoxButtons.OK,
                    MessageBoxIconA.Error);
                return;
            }

            // Deletion goes ahead only if the user answers Yes.
            if (TorlafenMessageBox.Show(LC.Localizer["CardFiles.DelTrailer"],
                    LC.Localizer["Messages.Question"], MessageBoxButtons.YesNo,
                    MessageBoxIconA.Question) == DialogResult.Yes)
            {
                // If DelTrailer returns false, the list, filter, selection and boxes are all left
                // unchanged.
                if (trailer.DelTrailer())
                {
                    // Clearing the filter makes the reloaded list unfiltered. Setting the
                    // selection to -1 stops RefreshContent from re-selecting the deleted trailer.
                    TBoxFilter.Text = "";
                    TrailersList.SelectedTrailer = -1;

                    // RefreshContent reloads the rows and, with the selection already at -1,
                    // re-selects nothing.
                    RefreshContent();
                    // Cleared after the refresh so the detail fields do not keep the deleted
                    // trailer's data.
                    ClearContent();
                }
            }
        }

        /// <summary>
        /// Zmiana jednostki orgranizacyjnej w comboboxie jednostek
        /// </summary>
        private void AdvTreeJO_AfterNodeSelect(object sender, DevComponents.AdvTree.AdvTreeNodeEventArgs e)
        {
            // The unit must be stored before FillLViewObject, which reads mActUnit.
            mActUnit = CBTreeUnits.SelectedUnit;

            // mActUnit is already updated here, so the reload uses the newly picked unit.
            FillLViewObject();
            // The boxes are cleared after the reload, because the old selection belonged to the
            // previous unit.
            ClearContent();
            // Clearing the filter runs TBoxFilter_TextChanged, which re-filters the new list and
            // sends a Filtered notification.
            TBoxFilter.Text = "";
        }

        /// <summary>
        /// Zmiana wskaźnika na liście pojazdów
        /// </summary>
        private void TrailersList_SelectionChanged(object sender, XPTable.Events.SelectionEventArgs e)
        {
            // A selection change that leaves no row selected keeps the current detail fields.
            if (e.NewSelectedIndicies.Length == 0)  //Nic nie zaznaczono
                return;

            // SetContent ignores a negative id, so a row without a valid trailer id changes
            // nothing.
            SetContent(TrailersList.SelectedTrailer);
        }

        /// <summary>
        /// Przycisk otwarcia okna pomocy
        /// </summary>
        private void BItemHelp_Click(object sender, EventArgs e)
        {
            // The help topic key is the form's name.
            AGS.ShowHelp(this, "FTrailers");
        }

        /// <summary>
        /// Filtrowanie po wpisaniu wyszukiwanego tekstu
        /// </summary>
        private void TBoxFilter_TextChanged(object sender, EventArgs e)
        {
            // The filter always receives lower-case text.
            TrailersList.Filter(TBoxFilter.Text.ToLower());
            // ObjectCount follows the filtered row count, not the full list.
            ObjectCount = TrailersList.RowCount;

            // Filtering does not change ActIndex, so the Filtered notification still carries the
            // loaded record's id.
            if (ContentNotify != null)
            {
                ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.Filtered, ObjectCount));
            }
        }

        /// <summary>
        /// Zmiana wyboru zakładki
        /// </summary>
        private void TabXP_SelectionChanged(object sender, XPTable.Events.SelectionEventArgs e)
        {
            // Any tab selection change enables the buttons again.
            EnableButtons(true);
        }

        /// <summary>
        /// Wysyła i odbiera komunikaty występujące pomiędzy formatkami.
        /// </summary>
        /// <param name="sender">formatka wysyłająca</param>
        /// <param name="args">parametry komunikatu</param>
        public override void FormMessageProc(Form sender, FormMessageArgs args)
        {
            // Only Select messages whose payload type is named MsgSelectMO are handled. All other
            // messages are ignored.
            if (args.MessageType == EFormMessageType.Select)
                if (args.Params.GetType().Name == "MsgSelectMO")
                {
                    // The simple type name matches any class with that name, so the as-cast and
                    // null check make sure the payload really is this MsgSelectMO type before it
                    // is used.
                    MsgSelectMO msg = args.Params as MsgSelectMO;
                    if (msg == null)
                        return;

                    // The unit is switched first, so the list can hold the requested trailer
                    // before it is selected. An owner of 0 or less keeps the current unit.
                    if (msg.Owner > 0)
                        CBTreeUnits.SelectedUnitId = msg.Owner;

                    // The filter is cleared so that a filtered-out trailer can still be selected.
                    TBoxFilter.Text = "";
                    // A positive index in the message takes priority over the payload's Idx.
                    if ((int)args.Index > 0)
                        TrailersList.SelectedTrailer = (int)args.Index;
                    else
                        TrailersList.SelectedTrailer = msg.Idx;

                    // Moves keyboard focus to column 1 of the selected row.
                    TrailersList.FocusedCell = new CellPos(TrailersList.SelectedRow, 1);
                }
        }
        #endregion

        /// <summary>
        /// Przejście do edycji urzadzenia/aktywności/pojazdu
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BItemGoTo_Click(object sender, EventArgs e)
        {
            // The device message is created with no fields set, so the target form receives only
            // the index and ids.
            MsgSelectDev msg = new MsgSelectDev();

            //Szukam jaki jest identyfikator formatki listy urządzeń
            FormInfo fc = AGS.GetFormByName("FListDevices");

            // If the device list form is not registered, nothing is sent.
            if (fc == null)
                return;

            //Wyślij do edycji urzadzenia
            if (FormMessage != null)
            {
                // The target id combines the fixed code 3500 with the device list form's id. The
                // message object carries no fields.
                FormMessage(this, new FormMessageArgs(mActDev, Torlafen.Plugins.EFormMessageType.Select,
                                                        Info.IdForm,
                                                        FormMessageArgs.GetId((ushort)3500, (ushort)fc.IdForm),
                                                        msg));
            }
        }

        /// <summary>
        /// Przejście do edycji pojazdu
        /// </summary>
        private void StripMenuCar_Click(object sender, EventArgs e)
        {
            // The owner sent is the currently selected unit.
            if (mActUnit == null)
                return;

            // Only the owner unit is sent. The selected trailer is not part of this message.
            MsgSelectCar msg = new MsgSelectCar()
            {
                Owner = mActUnit.Index
            };

            //Szukam jaki jest identyfikator formatki kartoteki pojazdów
            FormInfo fc = AGS.GetFormByName("FCardCars");

            // Nothing is sent when the vehicle form is not registered.
            if (fc == null)
                return;

            //Wyślij do edycji pojazdu
            if (FormMessage != null)
                FormMessage(this, new FormMessageArgs(ActIndex, EFormMessageType.Select,
                                                      Info.IdForm,
                                                      FormMessageArgs.GetId((ushort)1500, (ushort)fc.IdForm),
                                                      msg));
        }

        /// <summary>
        /// Przycisk zmiany dla arcyhwnych rekordów
        /// </summary>
        private void BItemArchived_Click(object sender, EventArgs e)
        {
            // The list flag is toggled first. The tree then copies it, so both always show or hide
            // archived records together.
            TrailersList.ShowArchived = !TrailersList.ShowArchived;

            // The old fields are cleared before the reload, because the selected trailer may not
            // be in the new list.
            ClearContent();
            // The reload reads the newly toggled ShowArchived flag.
            FillLViewObject();
            CBTreeUnits.ShowArchived = TrailersList.ShowArchived;

            // The tree is rebuilt keeping the current unit when there is one.
            if (mActUnit != null)
                CBTreeUnits.RefreshTree(mActUnit.Index);
            else
                CBTreeUnits.RefreshTree();
        }

        /// <summary>
        /// Kliknięcie na przycisk kontekstowy przy polach pojazdu
        /// </summary>
        private void BtnEdit_Click(object sender, EventArgs e)
        {
            // Only BtnEdit is wired to this handler, so the sender is that button.
            Control tbtn = sender as Control;
            // Tag holds the number of the editor page to open first. It must be an int, as set in
            // the constructor.
            ShowModForm((int)tbtn.Tag);
        }

        /// <summary>
        /// Formatka edycji naczepy
        /// </summary>
        /// <param name="tabNr">Strona zaznaczona na start</param>
        private void ShowModForm(int tabNr)
        {
            // A new BaseTrailer is built from the selected row on every call.
            BaseTrailer selTrailer = GetSelBaseTrailer();

            if (selTrailer == null)
            {
                TorlafenMessageBox.Show(LC.Localizer["CardFiles.NoSelectedTrailer"],
                    LC.Localizer["Messages.Error"], MessageBoxButtons.OK,
                    MessageBoxIconA.Error);
                return;
            }

            // The editor receives the row-built trailer. InitContent runs before the start page is
            // set and before the dialog is shown.
            FEditTrailer fEditTractor = new FEditTrailer(selTrailer);
            fEditTractor.InitContent();
            // tabNr is cast directly to the page enum. BItemMod passes 0.
            fEditTractor.EditPage = (FEditTrailer.EPageEditTrailer)tabNr;

            // Only OK triggers a reload. Cancel leaves the list, the filter and the boxes
            // untouched.
            if (fEditTractor.ShowDialog() == DialogResult.OK)
            {
                // The filter is cleared before the refresh so the edited trailer is visible even
                // if it no longer matches the filter.
                TBoxFilter.Text = "";

                // RefreshContent re-selects the edited trailer's id after the reload.
                RefreshContent();

                // If the trailer cannot be re-selected after the reload, the stale detail fields
                // are cleared.
                if (TrailersList.SelectedTrailer < 0)
                    ClearContent();
            }
        }



        /// <summary>
        /// Pokazanie formatki dodania naczepy
        /// </summary>
        private void ShowAddForm()
        {
            // Passing null makes the editor start without an existing trailer.
            FEditTrailer fEditTrailer = new FEditTrailer(null);
            fEditTrailer.InitContent();
            // A new trailer always opens on the TabName page.
            fEditTrailer.EditPage = FEditTrailer.EPageEditTrailer.TabName;

            if (fEditTrailer.ShowDialog() == DialogResult.OK)
            {
                // Remember the current selection in case the new trailer cannot be selected.
                int selectedIndex = TrailersList.SelectedTrailer;
                TBoxFilter.Text = "";

                // FillLViewObject is used instead of RefreshContent, because the selection is
                // chosen explicitly below. For example, if the editor returns IdTrailer 40 and row
                // 40 is listed, 40 is selected. If it is not listed, the earlier id, such as 12,
                // is tried next.
                FillLViewObject();
                // Select the newly saved trailer by the id the editor returns.
                TrailersList.SelectedTrailer = fEditTrailer.IdTrailer;

                //Nie dodano i nie ma zaznaczonego na liście
                if (TrailersList.SelectedTrailer < 0)
                {
                    // Falls back to the earlier selection. Fields are cleared only if neither
                    // trailer is in the list.
                    TrailersList.SelectedTrailer = selectedIndex;

                    // This is reached only when neither the new id nor the earlier one is in the
                    // reloaded list.
                    if (TrailersList.SelectedTrailer < 0)
                        ClearContent();
                }
            }
        }

        /// <summary>
        /// Czy zaznaczony wiersz z listy znajduje się w polu wyświetlania formatki
        /// </summary>
        private bool mSelMO
        {
            // True for any id of 0 or more, and false for -1.
            get
            {
                // True while any trailer in the list is selected.
                return (TrailersList.SelectedTrailer >= 0);
            }
        }
        #region Designer generated code
        protected override void Dispose(bool disposing)
        {
            // Only the components container is released here. The base class disposes the
            // controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// The tree combo and the context menu are built with this container, so disposing it
        /// releases them.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevComponents.DotNetBar.Bar ToolBar;
        private CommonComp.ComboTreeUnits CBTreeUnits;
        private DevComponents.DotNetBar.ControlContainerItem controlContainerItem1;
        private DevComponents.DotNetBar.ButtonItem BItemAdd;
        private DevComponents.DotNetBar.ButtonItem BItemMod;
        private DevComponents.DotNetBar.ButtonItem BItemDel;
        private DevComponents.DotNetBar.ButtonItem BItemSearch;
        private DevComponents.DotNetBar.ButtonItem BItemHelp;
        private DevComponents.DotNetBar.PanelEx panelEx1;
        private DevComponents.DotNetBar.PanelEx panelEx2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox TBoxFilter;
        private System.Windows.Forms.Label label1;
        private Torlafen.Kernel.BevelLine BLineTr;
        private DevComponents.DotNetBar.ExpandableSplitter expandableSplitter1;
        private ImageColumn ColImg;
        private TextColumn ColText_ReadDate;
        private TextColumn ColText_Counter;
        private TextColumn ColText_User;
        private TextColumn ColText_SynType;
        private DevComponents.DotNetBar.ButtonItem BItemGoTo;
        private DevComponents.DotNetBar.ButtonItem BItemArchived;
        private ContextMenuStrip ContextMenuStripGoTo;
        private ToolStripMenuItem StripMenuDev;
        private ToolStripMenuItem StripMenuCar;
        private DevComponents.DotNetBar.ButtonItem BItemGoToDev;
        private DevComponents.DotNetBar.ButtonItem BItemGoToCar;
        private TextColumn ColText_WriteDate;
        /// <summary>
        /// The list's SelectedTrailer id is the main selection state that every handler reads.
        /// </summary>
        private Torlafen.CommonComp.TrailersList TrailersList;
        private TextBox TBoxOrgUnit;
        /// <summary>
        /// The designer gives its Tag the string "1", and the constructor replaces it with the int
        /// 0.
        /// </summary>
        private Button BtnEdit;
        private Label LabelUnit;
        private TextBox TBoxName;
        private TextBox TBoxNrRFID;
        private Label LabelUniqName;
        private Label LabelNrRFID;

        /// <summary>
        /// Builds the layout: the toolbar holds the unit tree and the buttons, the left panel holds
        /// the list above the filter row, and the right panel holds the read-only detail boxes.
        /// Event handlers are wired here as well. The device entries and BItemGoTo share
        /// BItemGoTo_Click, and both vehicle entries use StripMenuCar_Click.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ToolBar = new DevComponents.DotNetBar.Bar();
            this.CBTreeUnits = new Torlafen.CommonComp.ComboTreeUnits(this.components);
            this.controlContainerItem1 = new DevComponents.DotNetBar.ControlContainerItem();
            this.BItemAdd = new DevComponents.DotNetBar.ButtonItem();
            this.BItemMod = new DevComponents.DotNetBar.ButtonItem();
            this.BItemDel = new DevComponents.DotNetBar.ButtonItem();
            this.BItemGoTo = new DevComponents.DotNetBar.ButtonItem();
            this.BItemGoToDev = new DevComponents.DotNetBar.ButtonItem();
            this.BItemGoToCar = new DevComponents.DotNetBar.ButtonItem();
            this.BItemSearch = new DevComponents.DotNetBar.ButtonItem();
            this.BItemArchived = new DevComponents.DotNetBar.ButtonItem();
            this.BItemHelp = new DevComponents.DotNetBar.ButtonItem();
            this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
            this.TrailersList = new Torlafen.CommonComp.TrailersList();
            this.panel1 = new System.Windows.Forms.Panel();
            this.TBoxFilter = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.ContextMenuStripGoTo = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.StripMenuDev = new System.Windows.Forms.ToolStripMenuItem();
            this.StripMenuCar = new System.Windows.Forms.ToolStripMenuItem();
            this.panelEx2 = new DevComponents.DotNetBar.PanelEx();
            this.TBoxOrgUnit = new System.Windows.Forms.TextBox();
            this.BtnEdit = new System.Windows.Forms.Button();
            this.LabelUnit = new System.Windows.Forms.Label();
            this.TBoxName = new System.Windows.Forms.TextBox();
            this.TBoxNrRFID = new System.Windows.Forms.TextBox();
            this.LabelUniqName = new System.Windows.Forms.Label();
            this.LabelNrRFID = new System.Windows.Forms.Label();
            this.BLineTr = new Torlafen.Kernel.BevelLine();
            this.ColImg = new XPTable.Models.ImageColumn();
            this.ColText_ReadDate = new XPTable.Models.TextColumn();
            this.ColText_Counter = new XPTable.Models.TextColumn();
            this.ColText_User = new XPTable.Models.TextColumn();
            this.ColText_WriteDate = new XPTable.Models.TextColumn();
            this.ColText_SynType = new XPTable.Models.TextColumn();
            this.expandableSplitter1 = new DevComponents.DotNetBar.ExpandableSplitter();
            ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).BeginInit();
            this.ToolBar.SuspendLayout();
            this.panelEx1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TrailersList)).BeginInit();
            this.panel1.SuspendLayout();
            this.ContextMenuStripGoTo.SuspendLayout();
            this.panelEx2.SuspendLayout();
            this.SuspendLayout();
            // 
            // ToolBar
            // 
            this.ToolBar.AccessibleDescription = "DotNetBar Bar (ToolBar)";
            this.ToolBar.AccessibleName = "DotNetBar Bar";
            this.ToolBar.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
            this.ToolBar.Controls.Add(this.CBTreeUnits);
            this.ToolBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.ToolBar.GrabHandleStyle = DevComponents.DotNetBar.eGrabHandleStyle.ResizeHandle;
            this.ToolBar.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.controlContainerItem1,
            this.BItemAdd,
            this.BItemMod,
            this.BItemDel,
            this.BItemGoTo,
            this.BItemSearch,
            this.BItemArchived,
            this.BItemHelp});
            this.ToolBar.Location = new System.Drawing.Point(0, 0);
            this.ToolBar.Name = "ToolBar";
            this.ToolBar.RoundCorners = false;
            this.ToolBar.Size = new System.Drawing.Size(800, 27);
            this.ToolBar.Stretch = true;
            this.ToolBar.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.ToolBar.TabIndex = 109;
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
            // 
            // 
            // 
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
            // BItemAdd
            // 
            this.BItemAdd.BeginGroup = true;
            this.BItemAdd.Image = global::Torlafen.CardFiles.Properties.Resources.Empty16;
            this.BItemAdd.Name = "BItemAdd";
            this.BItemAdd.Text = "bItemAdd";
            this.BItemAdd.Click += new System.EventHandler(this.BItemAdd_Click);
            // 
            // BItemMod
            // 
            this.BItemMod.Image = global::Torlafen.CardFiles.Properties.Resources.Empty16;
            this.BItemMod.Name = "BItemMod";
            this.BItemMod.Text = "buttonItem2";
            this.BItemMod.Click += new System.EventHandler(this.BItemMod_Click);
            // 
            // BItemDel
            // 
            this.BItemDel.Image = global::Torlafen.CardFiles.Properties.Resources.Empty16;
            this.BItemDel.Name = "BItemDel";
            this.BItemDel.Text = "buttonItem3";
            this.BItemDel.Click += new System.EventHandler(this.BItemDel_Click);
            // 
            // BItemGoTo
            // 
            this.BItemGoTo.Image = global::Torlafen.CardFiles.Properties.Resources.Empty16;
            this.BItemGoTo.Name = "BItemGoTo";
            this.BItemGoTo.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.BItemGoToDev,
            this.BItemGoToCar});
            this.BItemGoTo.Text = "Idź do";
            this.BItemGoTo.Tooltip = "Przejdź do kartoteki urządzeń";
            this.BItemGoTo.Click += new System.EventHandler(this.BItemGoTo_Click);
            // 
            // BItemGoToDev
            // 
            this.BItemGoToDev.Name = "BItemGoToDev";
            this.BItemGoToDev.Text = "---Kartoteka urządzeń";
            this.BItemGoToDev.Click += new System.EventHandler(this.BItemGoTo_Click);
            // 
            // BItemGoToCar
            // 
            this.BItemGoToCar.Name = "BItemGoToCar";
            this.BItemGoToCar.Text = "---Kartoteka pojazdów";
            this.BItemGoToCar.Click += new System.EventHandler(this.StripMenuCar_Click);
            // 
            // BItemSearch
            // 
            this.BItemSearch.BeginGroup = true;
            this.BItemSearch.Image = global::Torlafen.CardFiles.Properties.Resources.Empty16;
            this.BItemSearch.Name = "BItemSearch";
            this.BItemSearch.Text = "buttonItem1";
            this.BItemSearch.Visible = false;
            // 
            // BItemArchived
            // 
            this.BItemArchived.AutoCheckOnClick = true;
            this.BItemArchived.Image = global::Torlafen.CardFiles.Properties.Resources.Empty16;
            this.BItemArchived.Name = "BItemArchived";
            this.BItemArchived.Text = "buttonItem1";
            this.BItemArchived.Click += new System.EventHandler(this.BItemArchived_Click);
            // 
            // BItemHelp
            // 
            this.BItemHelp.Image = global::Torlafen.CardFiles.Properties.Resources.Empty16;
            this.BItemHelp.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.BItemHelp.Name = "BItemHelp";
            this.BItemHelp.Text = "buttonItem4";
            this.BItemHelp.Click += new System.EventHandler(this.BItemHelp_Click);
            // 
            // panelEx1
            // 
            this.panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.panelEx1.Controls.Add(this.TrailersList);
            this.panelEx1.Controls.Add(this.panel1);
            this.panelEx1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelEx1.Location = new System.Drawing.Point(0, 27);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(230, 534);
            this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx1.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelEx1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx1.Style.GradientAngle = 90;
            this.panelEx1.TabIndex = 110;
            // 
            // TrailersList
            // 
            this.TrailersList.AlternatingRowColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
            this.TrailersList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TrailersList.EnableWordWrap = true;
            this.TrailersList.FullRowSelect = true;
            this.TrailersList.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.TrailersList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.TrailersList.Location = new System.Drawing.Point(0, 0);
            this.TrailersList.Name = "TrailersList";
            this.TrailersList.SelectedTrailer = -1;
            this.TrailersList.ShowArchived = false;
            this.TrailersList.Size = new System.Drawing.Size(230, 506);
            this.TrailersList.TabIndex = 7;
            this.TrailersList.Text = "trailersList1";
            this.TrailersList.UnfocusedSelectionBackColor = System.Drawing.SystemColors.Highlight;
            this.TrailersList.UnfocusedSelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.TrailersList.SelectionChanged += new XPTable.Events.SelectionEventHandler(this.TrailersList_SelectionChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.TBoxFilter);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 506);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(230, 28);
            this.panel1.TabIndex = 6;
            // 
            // TBoxFilter
            // 
            this.TBoxFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TBoxFilter.BackColor = System.Drawing.SystemColors.Window;
            this.TBoxFilter.Location = new System.Drawing.Point(53, 4);
            this.TBoxFilter.Name = "TBoxFilter";
            this.TBoxFilter.Size = new System.Drawing.Size(171, 20);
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
            // ContextMenuStripGoTo
            // 
            this.ContextMenuStripGoTo.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StripMenuDev,
            this.StripMenuCar});
            this.ContextMenuStripGoTo.Name = "ContextMenuStripGoTo";
            this.ContextMenuStripGoTo.Size = new System.Drawing.Size(183, 48);
            // 
            // StripMenuDev
            // 
            this.StripMenuDev.Name = "StripMenuDev";
            this.StripMenuDev.Size = new System.Drawing.Size(182, 22);
            this.StripMenuDev.Text = "---Kartoteka urządzeń";
            this.StripMenuDev.Click += new System.EventHandler(this.BItemGoTo_Click);
            // 
            // StripMenuCar
            // 
            this.StripMenuCar.Name = "StripMenuCar";
            this.StripMenuCar.Size = new System.Drawing.Size(182, 22);
            this.StripMenuCar.Text = "---Kartoteka pojazdów";
            this.StripMenuCar.Click += new System.EventHandler(this.StripMenuCar_Click);
            // 
            // panelEx2
            // 
            this.panelEx2.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx2.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.panelEx2.Controls.Add(this.TBoxOrgUnit);
            this.panelEx2.Controls.Add(this.BtnEdit);
            this.panelEx2.Controls.Add(this.LabelUnit);
            this.panelEx2.Controls.Add(this.TBoxName);
            this.panelEx2.Controls.Add(this.TBoxNrRFID);
            this.panelEx2.Controls.Add(this.LabelUniqName);
            this.panelEx2.Controls.Add(this.LabelNrRFID);
            this.panelEx2.Controls.Add(this.BLineTr);
            this.panelEx2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelEx2.Location = new System.Drawing.Point(230, 27);
            this.panelEx2.Name = "panelEx2";
            this.panelEx2.Size = new System.Drawing.Size(570, 534);
            this.panelEx2.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx2.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx2.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx2.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelEx2.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelEx2.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx2.Style.GradientAngle = 90;
            this.panelEx2.TabIndex = 111;
            // 
            // TBoxOrgUnit
            // 
            this.TBoxOrgUnit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TBoxOrgUnit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
            this.TBoxOrgUnit.ForeColor = System.Drawing.SystemColors.WindowText;
            this.TBoxOrgUnit.Location = new System.Drawing.Point(154, 97);
            this.TBoxOrgUnit.MaxLength = 50;
            this.TBoxOrgUnit.Name = "TBoxOrgUnit";
            this.TBoxOrgUnit.ReadOnly = true;
            this.TBoxOrgUnit.Size = new System.Drawing.Size(367, 20);
            this.TBoxOrgUnit.TabIndex = 180;
            this.TBoxOrgUnit.TabStop = false;
            // 
            // BtnEdit
            // 
            this.BtnEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnEdit.Image = global::Torlafen.CardFiles.Properties.Resources.Empty16;
            this.BtnEdit.Location = new System.Drawing.Point(527, 45);
            this.BtnEdit.Name = "BtnEdit";
            this.BtnEdit.Size = new System.Drawing.Size(26, 23);
            this.BtnEdit.TabIndex = 174;
            this.BtnEdit.Tag = "1";
            this.BtnEdit.UseVisualStyleBackColor = true;
            this.BtnEdit.Click += new System.EventHandler(this.BtnEdit_Click);
            // 
            // LabelUnit
            // 
            this.LabelUnit.Location = new System.Drawing.Point(16, 95);
            this.LabelUnit.Name = "LabelUnit";
            this.LabelUnit.Size = new System.Drawing.Size(132, 23);
            this.LabelUnit.TabIndex = 179;
            this.LabelUnit.Text = "Jednostka organizacyjna";
            this.LabelUnit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TBoxName
            // 
            this.TBoxName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TBoxName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
            this.TBoxName.ForeColor = System.Drawing.SystemColors.WindowText;
            this.TBoxName.Location = new System.Drawing.Point(154, 45);
            this.TBoxName.MaxLength = 50;
            this.TBoxName.Name = "TBoxName";
            this.TBoxName.ReadOnly = true;
            this.TBoxName.Size = new System.Drawing.Size(367, 20);
            this.TBoxName.TabIndex = 176;
            this.TBoxName.TabStop = false;
            // 
            // TBoxNrRFID
            // 
            this.TBoxNrRFID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TBoxNrRFID.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
            this.TBoxNrRFID.ForeColor = System.Drawing.SystemColors.WindowText;
            this.TBoxNrRFID.Location = new System.Drawing.Point(154, 71);
            this.TBoxNrRFID.MaxLength = 30;
            this.TBoxNrRFID.Name = "TBoxNrRFID";
            this.TBoxNrRFID.ReadOnly = true;
            this.TBoxNrRFID.Size = new System.Drawing.Size(367, 20);
            this.TBoxNrRFID.TabIndex = 175;
            this.TBoxNrRFID.TabStop = false;
            // 
            // LabelUniqName
            // 
            this.LabelUniqName.Location = new System.Drawing.Point(13, 43);
            this.LabelUniqName.Name = "LabelUniqName";
            this.LabelUniqName.Size = new System.Drawing.Size(135, 23);
            this.LabelUniqName.TabIndex = 178;
            this.LabelUniqName.Text = "Unikalna nazwa";
            this.LabelUniqName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelNrRFID
            // 
            this.LabelNrRFID.Location = new System.Drawing.Point(13, 69);
            this.LabelNrRFID.Name = "LabelNrRFID";
            this.LabelNrRFID.Size = new System.Drawing.Size(135, 23);
            this.LabelNrRFID.TabIndex = 177;
            this.LabelNrRFID.Text = "Numer RFID";
            this.LabelNrRFID.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // BLineTr
            // 
            this.BLineTr.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BLineTr.Angle = 90;
            this.BLineTr.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BLineTr.ForeColor = System.Drawing.Color.DarkBlue;
            this.BLineTr.Location = new System.Drawing.Point(16, 12);
            this.BLineTr.Name = "BLineTr";
            this.BLineTr.Size = new System.Drawing.Size(541, 18);
            this.BLineTr.TabIndex = 160;
            this.BLineTr.Text = "Informacje o naczepie";
            // 
            // ColImg
            // 
            this.ColImg.Width = 16;
            // 
            // ColText_ReadDate
            // 
            this.ColText_ReadDate.Text = "Data odczytu";
            this.ColText_ReadDate.Width = 80;
            // 
            // ColText_Counter
            // 
            this.ColText_Counter.Text = "Stan licznika";
            // 
            // ColText_User
            // 
            this.ColText_User.Alignment = XPTable.Models.ColumnAlignment.Center;
            this.ColText_User.Text = "Osoba wprowadzająca zmiany";
            this.ColText_User.Width = 130;
            // 
            // ColText_WriteDate
            // 
            this.ColText_WriteDate.Text = "Data zapisu zmian";
            this.ColText_WriteDate.Width = 80;
            // 
            // ColText_SynType
            // 
            this.ColText_SynType.Alignment = XPTable.Models.ColumnAlignment.Center;
            this.ColText_SynType.Text = "Typ synchronizacji";
            this.ColText_SynType.Width = 100;
            // 
            // expandableSplitter1
            // 
            this.expandableSplitter1.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.expandableSplitter1.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemBorderShadow;
            this.expandableSplitter1.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.expandableSplitter1.ExpandFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.expandableSplitter1.ExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemBorderShadow;
            this.expandableSplitter1.ExpandLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.expandableSplitter1.ExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.expandableSplitter1.GripDarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.expandableSplitter1.GripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.expandableSplitter1.GripLightColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.expandableSplitter1.GripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.None;
            this.expandableSplitter1.HotBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(151)))), ((int)(((byte)(61)))));
            this.expandableSplitter1.HotBackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(184)))), ((int)(((byte)(94)))));
            this.expandableSplitter1.HotBackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground2;
            this.expandableSplitter1.HotBackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground;
            this.expandableSplitter1.HotExpandFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.expandableSplitter1.HotExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemBorderShadow;
            this.expandableSplitter1.HotExpandLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.expandableSplitter1.HotExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.expandableSplitter1.HotGripDarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.expandableSplitter1.HotGripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemBorderShadow;
            this.expandableSplitter1.HotGripLightColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.expandableSplitter1.HotGripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.None;
            this.expandableSplitter1.Location = new System.Drawing.Point(230, 27);
            this.expandableSplitter1.Name = "expandableSplitter1";
            this.expandableSplitter1.Size = new System.Drawing.Size(5, 534);
            this.expandableSplitter1.Style = DevComponents.DotNetBar.eSplitterStyle.Mozilla;
            this.expandableSplitter1.TabIndex = 112;
            this.expandableSplitter1.TabStop = false;
            // 
            // FTrailers
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 561);
            this.Controls.Add(this.expandableSplitter1);
            this.Controls.Add(this.panelEx2);
            this.Controls.Add(this.panelEx1);
            this.Controls.Add(this.ToolBar);
            this.Name = "FTrailers";
            this.Text = "      ";
            ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).EndInit();
            this.ToolBar.ResumeLayout(false);
            this.panelEx1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.TrailersList)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ContextMenuStripGoTo.ResumeLayout(false);
            this.panelEx2.ResumeLayout(false);
            this.panelEx2.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

    }
}
