/*
 * A dialog that lists, adds, changes and deletes refuelings for one vehicle at a time. The user
 * picks an organisational unit, which fills the vehicle list. Choosing a vehicle loads its
 * refuelings for the date range into LvRefuels, and each row keeps its IFuelExpence in Tag. The
 * edit fields below the list are read into a new FuelExpence on Add or Modify and saved through
 * BaseRefuels before the list changes. mIdMeasureObject is the state everything shares: the host
 * can preset it, a vehicle selection changes it, and the filter, Read and the odometer lookup all
 * use it. The caches fetched in OnFormLoad must exist before any row is built.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.CommonComp;
using FentaTo;
using Torlafen.DataTypes;
using Torlafen.LangTools;
using Torlafen.ResData;
using Torlafen.ResData.Properties;
using Torlafen.Plugins;
using Torlafen.Utils.CommonClasses.Expences;
using FentaTo.Log;


namespace Torlafen.FleetMgr
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    /// <summary>
    /// Dialog do dodawania tankowania. Pozwala dodawac tankowania dla wyselekcjonowanych pojazdow z
    /// jednostki organizacyjnej.
    /// </summary>
    public class FAddRefuel : Form, IFormPlugin, ILocalizable
    {
        /// <summary>
        /// -1 means no vehicle is selected. A host can preset it through IdMeasureObject before the
        /// form loads, and every check here compares against -1.
        /// </summary>
        private int mIdMeasureObject = -1;
        /// <summary>
        /// Preset range from the host; OnFormLoad uses it only when both ends are set, otherwise it
        /// shows the current month.
        /// </summary>
        private DateTime? mRangeFrom;
        private DateTime? mRangeTo;
        // Informacje o dialogu
        FormInfo mFormInfo;
        /// <summary>
        /// Assigned only in OnFormLoad. AddRefuelToList and GetWorkerName read these, so no row can
        /// be built before Load has run.
        /// </summary>
        MeasureObjectsCache CacheMeasureObjects;
        WorkersCache CacheWorkers;

        /// <summary>
        /// Localize must follow InitializeComponent because it writes to the controls that method
        /// creates.
        /// </summary>
        public FAddRefuel() {
            InitializeComponent();
            Localize();
        }

        #region Events
        /// <summary>
        /// Fills the unit, fuel and worker pickers first, then fetches the caches, then sets the
        /// ranges. A preset vehicle is loaded last because SetupContent reads the range pickers and
        /// the caches.
        /// </summary>
        private void OnFormLoad(object sender, EventArgs e)
        {
            CbTreeUnits.RefreshTree();
            CBFuelType.RefreshCombo();
            ComboWorkers1.RefreshCombo(false, true, false);

            // domyslna ustawiamy aktualna date
            DtRefuelDate.Value = DateTime.Now;

            // The `as` casts yield null if the cache manager returns some other type for these
            // keys.
            CacheMeasureObjects = AGS.CacheMgr.GetCache(CardFiles.MeasureObjects)as MeasureObjectsCache;
            CacheWorkers = AGS.CacheMgr.GetCache(CardFiles.Workers) as WorkersCache;

            // ustawienie wyswietlania jednostki org.
            if (mIdMeasureObject != -1)
            {
                // The preset vehicle's owner unit is selected so the vehicle list shows the unit
                // that vehicle belongs to.
                var mo = CacheMeasureObjects.GetItem(mIdMeasureObject);

                CbTreeUnits.SelectedUnitId = mo.IdOwner;

            }

            // jesli przypisano zakres dat to je ustawiamy
            if (mRangeFrom != null && mRangeTo != null)
            {
                DtRangeFrom.Value = mRangeFrom.Value;
                DtRangeTo.Value = mRangeTo.Value;
            }
            else // default widok
            {
                // Default range is the whole current month: the first day, then one month on minus
                // one day. In a 30-day month that gives day 1 to day 30, and in a 31-day month day
                // 1 to day 31.
                DateTime now = DateTime.Now.Date;
                DateTime fromDate = new DateTime(now.Year, now.Month, 1); // pierwszy dzien miesiaca
                DateTime toDate = fromDate.AddMonths(1).AddDays(-1); // ostatni dzien miesiaca

                DtRangeFrom.Value = fromDate;
                DtRangeTo.Value = toDate;
            }

            // jesli przypisano pojazd to od razu wyswietlamy jego tankowania
            if (mIdMeasureObject != -1)
            {
                SetupContent();
            }
        }
        /// <summary>
        /// Wybor innej jednostki org. spowoduje zaladowanie z serwera nowych pojazdow
        /// </summary>
        private void OnOrgUnitChange(object sender, EventArgs e) {
            // Pobranie pojazdow dla org jednostki
            FillLViewVehicle(mIdMeasureObject);
        }
        /// <summary>
        /// Kilkniecie na pojazdzie na liscie
        /// </summary>
        private void OnMOSelectionChange(object sender, XPTable.Events.SelectionEventArgs e) {
            // jesli zaznaczono jakies rek. to odczytaj zakres i eksploatacje
            if (e.NewSelectedIndicies.Length > 0) {
                // MultiSelect state is not checked here; the vehicle id comes from the list's own
                // SelectedVehicle, not from the event indexes.
                mIdMeasureObject = MOList.SelectedVehicle;

                // setup content
                SetupContent();
            }
            else
                mIdMeasureObject = -1;

            // Runs on both branches, so clearing the selection (id -1) also empties the odometer
            // box.
            SetOdometer();
        }


        #region BtnShow

        /// <summary>
        /// Wybrano zakres dat - wyswietla rozliczenia dla oznaczonych pojazdow
        /// </summary>
        private void OnBtnShowClick(object sender, EventArgs e)
        {
            SetupContent();
        }
        #endregion

        /// <summary>
        /// Podwojne klikniecie na pojezdzie - wyswietla jego tankowania
        /// </summary>
        private void OnMODoubleClick(object sender, EventArgs e) {
            SetupContent();
        }
    
        /// <summary>
        /// Zmiana danej w tankowaniu na liscie.
        /// </summary>
        private void OnRefuelChange(object sender, ListViewItemSelectionChangedEventArgs e) {
            // LvRefuels has MultiSelect off, so the count is 0 or 1. The event also fires on
            // deselection, which disables Mod and Del.
            if (LvRefuels.SelectedItems.Count != 1) {
                // ukrywamy przyciski Mod i Del
                BtnDel.Enabled = false;
                BtnMod.Enabled = false;
                return;
            }
            
            // Tag holds the IFuelExpence stored by AddRefuelToList or OnBtnModClick. Its Time is
            // kept in UTC and is shown here in local time.
            IFuelExpence el = (IFuelExpence)LvRefuels.SelectedItems[0].Tag;
            DtRefuelDate.Value = el.Time.ToLocalTime();
            TBoxRefuelValue.Text = el.Value.ToString("F2");
            TBoxRefuelCost.Text = el.Cost.HasValue ? el.Cost.Value.ToString("F2") : "";
            CBFuelType.SelectedType = el.ExtraParams.FuelType;
            TBCounter.Text = el.ExtraParams.Counter.HasValue ? el.ExtraParams.Counter.Value.ToString("F1") : string.Empty;
            CHBFullTank.Checked = el.ExtraParams.Full;
            TBFakturaVat.Text = el.ExtraParams.InvoiceNumber;

            // ustawiamy PracID
            if (el.IdWorker == null) {
                // 0 stands for "no worker"; Read turns any id of 0 or less back into a null
                // IdWorker.
                ComboWorkers1.SelectedID = 0;
            }
            else {
                if (ComboWorkers1.ContainsIDWorker(el.IdWorker.Value))
                    ComboWorkers1.SelectedID = el.IdWorker.Value;
                else {//dodaj pracownika bo nieobecny na liscie
                    // The worker id is not among the loaded entries, so the combo is reloaded with
                    // that one id added so it can be selected.
                    ComboWorkers1.RefreshComboWithOneArchive(false, true, el.IdWorker.Value);
                    ComboWorkers1.SelectedID = el.IdWorker.Value;
                }
            }

            // pokazujemy przyciski Mod i Del
            BtnDel.Enabled = true;
            BtnMod.Enabled = true;
        }

        /// <summary>
        /// Dodaj tankowanie.
        /// </summary>
        private void OnBtnAddClick(object sender, EventArgs e) {
            // Validates the fields, reads them into a new expense and saves it. The row is added
            // to the list only if BaseRefuels.AddRefuel returns true, and it is appended at the
            // end without reloading the list.
            if (!this.CheckAddData())
                return;

            // Odczyt danych z controlek.
            IFuelExpence refuel = this.Read();

            // Dodanie tankowania do bazy
            if (!BaseRefuels.AddRefuel(refuel))
                return;

            // Dodanie tankowania do listy
            this.AddRefuelToList(refuel);
        }
        /// <summary>
        /// Modyfikacja tankowania.
        /// </summary>
        private void OnBtnModClick(object sender, EventArgs e) {
            // Sprawdzenie poprawnosci
            if (!this.CheckModData())
                return;

            // Pobranie istniejacego wpisu
            ListViewItem li = LvRefuels.SelectedItems[0];
            // CheckModData has already ensured exactly one row is selected, so index 0 is safe.
            IFuelExpence opRefuel = (IFuelExpence)li.Tag;

            // nowe wartosci
            IFuelExpence newRefuel = this.Read();
            // Keeps the stored record's ID so ModRefuel updates that record instead of creating a
            // new one.
            newRefuel.ID = opRefuel.ID;

            // Zapisuje zmiany
            if (!BaseRefuels.ModRefuel(newRefuel))
                return;

            // popraw wartosci na liscie
            li.Tag = newRefuel;
            // The sub-item indexes follow the order in which AddRefuelToList adds them: 0 vehicle,
            // 1 date, 2 litres, 3 cost, 4 fuel type, 5 counter, 6 invoice, 7 worker.
            li.SubItems[1].Text = newRefuel.Time.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss"); // 2011-09-02 18:20:24
            li.SubItems[2].Text = newRefuel.Value.ToString("F2");
            li.SubItems[3].Text = newRefuel.Cost.HasValue ? newRefuel.Cost.Value.ToString("F2") : "";
            li.SubItems[4].Text = FuelTypesDict.Dict[newRefuel.ExtraParams.FuelType];
            li.SubItems[5].Text = newRefuel.ExtraParams.Counter.HasValue ? newRefuel.ExtraParams.Counter.Value.ToString("F1") : string.Empty;
            li.SubItems[6].Text = newRefuel.ExtraParams.InvoiceNumber;
            li.SubItems[7].Text = newRefuel.IdWorker == null ? string.Empty : GetWorkerName(newRefuel.IdWorker);
        }
        /// <summary>
        /// Tworzy zdefiniowany typ tankowania z wypelnionych pol edycyjnych.
        /// </summary>
        private IFuelExpence Read() {
            // Uses Parse without checks, so it relies on CheckData having already accepted the
            // same text with TryParse in the current culture.
            var el = new FuelExpence();
            el.VehicleID = mIdMeasureObject;
            // The picker value is treated as local time and stored as UTC; the list converts it
            // back with ToLocalTime.
            el.Time = DateTime.SpecifyKind(DtRefuelDate.Value, DateTimeKind.Local).ToUniversalTime();
            el.Value = float.Parse(TBoxRefuelValue.Text);
            if (! string.IsNullOrEmpty(TBoxRefuelCost.Text.Trim()))
            {
                el.Cost = decimal.Parse(TBoxRefuelCost.Text);
            }

            // jesli przypisano pracownika
            if (ComboWorkers1.SelectedID.HasValue)
            {
                // A null or non-positive selection leaves IdWorker null, so "no worker" is stored
                // as null, never as 0.
                if (ComboWorkers1.SelectedID.Value > 0)
                    el.IdWorker = ComboWorkers1.SelectedID;
            }

            // ustawiamy pozostale parametry
            el.ExtraParams.Full = CHBFullTank.Checked;
            el.ExtraParams.InvoiceNumber = TBFakturaVat.Text;
            // With no fuel type selected, type 0 is stored.
            el.ExtraParams.FuelType = CBFuelType.SelectedType ?? 0;
            // Cost and counter are optional: blank or whitespace-only text leaves them null.
            if (!string.IsNullOrEmpty(TBCounter.Text.Trim()))
            {
                el.ExtraParams.Counter = double.Parse(TBCounter.Text);
            }

            return el;
        }

        /// <summary>
        /// Usuniecie tankowania.
        /// </summary>
        private void OnBtnDelClick(object sender, EventArgs e) {
            // Sprawdzenie czy jakies tankowanie jest zaznaczone.
            if (this.LvRefuels.SelectedItems.Count != 1) {
                // Delete works only on a single selected row; otherwise a message is shown and
                // nothing changes.
                TorlafenMessageBox.Show(LC.Localizer["FleetMgr.NoSelectedRefuel"], LC.Localizer["TorlafenClient.AppTitle"]);
                return;
            }

            // The row is removed from the list only after BaseRefuels.DelRefuel reports success.
            ListViewItem li = LvRefuels.SelectedItems[0];

            // Usuniecie tankowania.
            if (!BaseRefuels.DelRefuel(((IFuelExpence)li.Tag).ID))
                return;

            // Usuniecie tankowania z listy
            LvRefuels.Items.Remove(li);
        }
        #endregion

        #region Buttons: Help Cancel OK
        private void OnBtnHelpClick(object sender, EventArgs e) {
            // Help is looked up by the form's Name, which the designer sets to "FAddRefuel".
            AGS.ShowHelp(this, Name);
        }
        private void OnBtnCancelClick(object sender, EventArgs e) {
            Close();
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Ustawienie filtru do wyswietlania
        /// </summary>
        private bool GetFilter(RefuelFilter filter)
        {
            // From is midnight at the start of the first day, and To is the last day plus 86399
            // seconds, which is 23:59:59. A one-day range D..D covers D 00:00:00 to D 23:59:59.
            // Both are marked as local time.
            filter.From = DateTime.SpecifyKind(DtRangeFrom.Value.Date, DateTimeKind.Local);
            filter.To = DateTime.SpecifyKind(DtRangeTo.Value.Date.AddSeconds(86399), DateTimeKind.Local); // dodaj 23h 59m 59s


            // Sprawdzenie poprawnosci danych
            if (this.mIdMeasureObject == -1) {
                // A false return tells SetupContent to leave the current list untouched.
                TorlafenMessageBox.Show(LC.Localizer["FleetMgr.NotSelectedMO"], LC.Localizer["TorlafenClient.AppTitle"]);
                return false;
            }
            // Only the dates are compared, after the end-of-day shift, so equal From and To dates
            // pass as a one-day range.
            if (filter.From > filter.To) {
                TorlafenMessageBox.Show(LC.Localizer["FleetMgr.DateRangeFail"], LC.Localizer["TorlafenClient.AppTitle"]);
                return false;
            }

            filter.IdMeasureObject = mIdMeasureObject;

            return true;
        }

        /// <summary>
        /// Add needs a selected vehicle. If the list still shows another vehicle's refuelings, the
        /// user must confirm, and answering No cancels the add. The field checks come last.
        /// </summary>
        private bool CheckAddData() {
            // Sprawdzenie czy zaznaczono jakis pojazd.
            if (this.mIdMeasureObject == -1) {
                TorlafenMessageBox.Show(LC.Localizer["FleetMgr.NotSelectedMO"], LC.Localizer["TorlafenClient.AppTitle"]);
                return false;
            }

            // Sprawdza czy pojazd w tankowaniu ktore ma byc zapisane jest ten sam co zaznaczony.
            if (this.LvRefuels.Items.Count > 0 && ((IFuelExpence)this.LvRefuels.Items[0].Tag).VehicleID != mIdMeasureObject) {
                // Only the first row is checked, because SetupContent fills the list with a single
                // vehicle's refuelings.
                if (TorlafenMessageBox.Show(LC.Localizer["FleetMgr.DiffSelectedMO"], LC.Localizer["TorlafenClient.AppTitle"], MessageBoxButtons.YesNo, MessageBoxIconA.Question) == DialogResult.No)
                    return false;
            }

            return this.CheckData();
        }
        private bool CheckModData() {
            // Sprwdzenie czy jakies tankowanie jest zaznaczone.
            if (this.LvRefuels.SelectedItems.Count != 1) {
                TorlafenMessageBox.Show(LC.Localizer["FleetMgr.NoSelectedRefuel"], LC.Localizer["TorlafenClient.AppTitle"]);
                return false;
            }

            return this.CheckData();
        }
        /// <summary>
        /// The litres value is required; cost and counter are checked only when they are not blank.
        /// The same current-culture rules as Read apply, so text that passes here also parses
        /// there.
        /// </summary>
        private bool CheckData()
        {
            float dblResult;
            if (!Single.TryParse(this.TBoxRefuelValue.Text, out dblResult)) {
                TorlafenMessageBox.Show(LC.Localizer["FleetMgr.RefuelValueFail"], LC.Localizer["TorlafenClient.AppTitle"]);
                return false;
            }
            if (!string.IsNullOrEmpty(this.TBoxRefuelCost.Text.Trim()))
            {
                decimal dblResult2;
                if (!decimal.TryParse(this.TBoxRefuelCost.Text, out dblResult2)) {
                    TorlafenMessageBox.Show(LC.Localizer["FleetMgr.RefuelCostFail"], LC.Localizer["TorlafenClient.AppTitle"]);
                    return false;
                }
            }
            if (!string.IsNullOrEmpty(this.TBCounter.Text.Trim()))
            {
                double dblResult3;
                if (!Double.TryParse(this.TBCounter.Text, out dblResult3))
                {
                    TorlafenMessageBox.Show(LC.Localizer["FleetMgr.CounterFail"], LC.Localizer["TorlafenClient.AppTitle"]);
                    return false;
                }
            }
           
            return true;
        }

        /// <summary>
        /// Wypelnia liste pojazdami z wybranej jednostki org.
        /// </summary>
        /// <param name="idVehicle">Pojazd do zaznaczenia na liscie.</param>
        private void FillLViewVehicle(int idVehicle) {
            // With no unit selected, the vehicle list is cleared. Otherwise it is refilled from
            // the unit's cache index, showing both MOTypes, and idVehicle is selected again if it
            // is present.
            OrgUnitObj unit = CbTreeUnits.SelectedUnit;
            if (unit == null) {
                // Brak jednostki org.
                MOList.ClearList();
                return;
            }
            // Dodanie pojazdu na liste
            MOList.RefreshList(((BaseCacheObj) unit).Index, MOTypes.Both);

            // zaznacz domyslny pojazd
            MOList.SelectedVehicle = idVehicle;            
        }
        /// <summary>
        /// Ustawienie listy.
        /// </summary>
        private void SetupContent() {
            // Przypisanie aktualnie wybranych kierowcow do comboboxa pracownikow
            // w razie  zmiany nazwy pracownika
            // komentarz - nie wiadomo dlaczego ale chowa ostatni element na liscie po dodawaniu lub przy zmianie nazwy pracownika
            // wiec kazdorazowo wymuszamy odswiezenie
            ComboWorkers1.Items.Clear();
            ComboWorkers1.RefreshCombo(false, true, false);


            // Clears the list only after the filter is valid and ReadRefuels returns a non-null
            // result, so both failure paths keep the previous rows on screen.
            RefuelFilter filter = new RefuelFilter();
            // Ustawienia filtru - jezeli jest niepoprawny, nie czyta tankowan
            if (!this.GetFilter(filter))
                return;

            // Pobranie tankowan.
            var refuels = BaseRefuels.ReadRefuels(filter);
            if (refuels == null)
                return;

            // odznacz aby nie zostala wlaczona mozliwosc edycji wybranego wpisu
            //pozostawiamy mozliwosc dodawania nowego wpisu uzupelniajac pola edycyjne
            BtnDel.Enabled = false;
            // The selection is dropped along with the old rows, so editing is turned off, but the
            // field values stay so the user can still add a new entry from them.
            BtnMod.Enabled = false;

            // Wyczyszczenie listy i wypelnienie wartosciami.
            this.LvRefuels.Items.Clear();

            this.SetupList(refuels);
        }
        /// <summary>
        /// Rows are added in the order ReadRefuels returns them; nothing here sorts them.
        /// </summary>
        private void SetupList(IEnumerable<IFuelExpence> refuels) {
            foreach (IFuelExpence item in refuels) {
                // Dodanie tankowania do listy
                AddRefuelToList(item);
            }
        }
        private void AddRefuelToList(IFuelExpence refuel) {
            // The first column shows the vehicle's name from the cache, looked up by the refuel's
            // VehicleID.
            MeasureObjectObj mo = CacheMeasureObjects.GetItem(refuel.VehicleID);

            // The sub-items must be added in the designer's column order, because OnBtnModClick
            // rewrites them by fixed index.
            ListViewItem li = LvRefuels.Items.Add(mo.Name);
            li.SubItems.Add(refuel.Time.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss"));
            li.SubItems.Add(refuel.Value.ToString("F2"));
            if (refuel.Cost.HasValue)
            {
                li.SubItems.Add(refuel.Cost.Value.ToString("F2"));
            }
            else
            {
                // An empty sub-item is still added so the later columns keep their positions.
                li.SubItems.Add("");
            }
            li.SubItems.Add(FuelTypesDict.Dict[refuel.ExtraParams.FuelType]);
            li.SubItems.Add(refuel.ExtraParams.Counter.HasValue ? refuel.ExtraParams.Counter.Value.ToString("F1") : string.Empty);
            li.SubItems.Add(refuel.ExtraParams.InvoiceNumber);
            // The worker column is filled for every row, with an empty string when there is no
            // worker, so each row always has eight cells.
            if (refuel.IdWorker != null)
            {
                li.SubItems.Add(GetWorkerName(refuel.IdWorker));
            }
            else
            {
                li.SubItems.Add("");
            }

               // Tag is the source that OnRefuelChange, OnBtnModClick, OnBtnDelClick and
               // CheckAddData read the expense from.
               li.Tag = refuel;
        }

        /// <summary>
        /// Returns an empty string for a null id or for an id missing from the worker cache;
        /// otherwise it returns the cached worker's ToString.
        /// </summary>
        private string GetWorkerName(int? idWorker)
        {
            if (idWorker == null)
                return string.Empty;

            var w = CacheWorkers.TryGetItem(idWorker.Value);

            if (w != null)
                return w.ToString();
            else
                return string.Empty;
        }

        #endregion

        #region IFormPlugin
        /// <summary>
        /// Setting this before the form loads preselects a vehicle. After that it follows the
        /// vehicle selected in the list.
        /// </summary>
        public int IdMeasureObject {
            get { return mIdMeasureObject; }
            set { mIdMeasureObject = value; }
        }
        /// <summary>
        /// Used by OnFormLoad only together with RangeTo; if either one is null, the current month
        /// is shown.
        /// </summary>
        public DateTime? RangeFrom {
            get { return mRangeFrom; }
            set {mRangeFrom=value; }
        }
        public DateTime? RangeTo
        {
            get { return mRangeTo; }
            set { mRangeTo = value; }
        }
        #endregion

        #region ILocalizable
        /// <summary>
        /// If no localizer exists, every text keeps its designer value.
        /// </summary>
        public void Localize() {
            // Warunek zapobiega utracie referencji do istniejacego juz labelera
            // pozniejsze zmiany jezyka wykonywane przez labeler.SetCulture() dzialaja
            // gdyz ten obiekt moze zostac przekazany do PlugIn'a (kolejny AppDomain)
            if (LC.Localizer == null)
                return;

            // Set here, so FormIcon returns this icon only after Localize has run with a
            // localizer.
            Icon = Resources.torlafen;

            // Tlumaczenie wszystkiego co widoczne
            Text = LC.Localizer["FleetMgr.AddRefuelTitle"];

            LOrgUnits.Text = LC.Localizer["Common.LabJednOrg"];
            LRangeFrom.Text = LC.Localizer["Common.LabelFrom"];
            LRangeTo.Text = LC.Localizer["Common.LabelTo"];
            LRangeTitle.Text = LC.Localizer["FleetMgr.LabelDateRange"];
            LRefuelDate.Text = LC.Localizer["FleetMgr.LabelRefuelDateTime"];
            LRefuelValue.Text = LC.Localizer["FleetMgr.LabelRefuleValue"];
            LRefuelCost.Text = LC.Localizer["FleetMgr.LabelRefuleCost"];

            BtnAdd.Text = LC.Localizer["Common.Button_Add"];
            BtnMod.Text = LC.Localizer["Common.Button_Mod"];
            BtnDel.Text = LC.Localizer["Common.Button_Del"];
            BtnShow.Text = LC.Localizer["Common.Button_Show"];


            // Tlumaczenie naglowka listy
            ColMObject.Text = LC.Localizer["FleetMgr.ColMObject"];
            ColRefuelDate.Text = LC.Localizer["FleetMgr.ColRefuelDate"];
            ColRefuelValue.Text = LC.Localizer["FleetMgr.ColRefuelValue"];
            ColRefuelCost.Text = LC.Localizer["FleetMgr.ColRefuelCost"];

            // The close button's text is set through the footer control, not directly.
            SCLogo.SetCancelLabel(LC.Localizer["Common.LabelClose"]);
        }
        #endregion
        /// <summary>
        /// Stored for the plugin host; nothing in this form reads it.
        /// </summary>
        public FormInfo Info {
            get { return mFormInfo; }
            set { mFormInfo = value; }
        }

        public Icon FormIcon
        {
            get
            {
                return Icon;
            }
        }

        /// <summary>
        /// The form supplies no images for the host.
        /// </summary>
        public Dictionary<EFormImage, Image> FormImages
        {
            get { return null; }
        }

        /// <summary>
        /// Every change of the refuel date triggers a new odometer lookup, including the change set
        /// in OnFormLoad and the one made when a row is selected.
        /// </summary>
        private void DtRefuelDate_ValueChanged(object sender, EventArgs e)
        {
            SetOdometer();
        }

        /// <summary>
        /// Leaves the counter box empty when no vehicle is chosen (id 0 or less) or the date is
        /// unset. Otherwise it fills in the counter at that moment.
        /// </summary>
        private void SetOdometer()
        {
            var date = DtRefuelDate.Value;

            // read counter value and set it
            if (mIdMeasureObject <= 0 || date == DateTime.MinValue)
            {
                TBCounter.Text = string.Empty;
                return;
            }

            var counter = GetVehicleCounter(date);


            // A null counter compares as false, so both a failed lookup and a zero reading leave
            // the box empty. A reading of 12345.67 is shown as "12345.7".
            TBCounter.Text = counter > 0 ? counter.Value.ToString("F1") : string.Empty;
        }

        /// <summary>
        /// Gets the shared connection, builds a data-access instance on it and asks the selected
        /// vehicle for its counter at timeStamp. Any exception is logged and turned into null. The
        /// connection is unlocked in finally whenever it was obtained.
        /// </summary>
        private double? GetVehicleCounter(DateTime timeStamp)
        {

            SqlConnection conn = null;
            try
            {
                conn = AGS.SqlConn;

                return BradeZa.BradeZa.CreateInstance(conn).GetVehicle(mIdMeasureObject).GetCounterValue(timeStamp);
            }
            catch (Exception ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
                return null;
            }
            finally
            {
                if (conn != null)
                {
                    AGS.SqlConnMgr.Unlock(conn);                   
                }
            }
        }

        #region Windows Forms Designer generated code
        private IContainer components;
        private ListView LvRefuels;
        private Label LOrgUnits;
        private Button BtnAdd;
        private Button BtnMod;
        private Button BtnDel;
        private ComboTreeUnits CbTreeUnits;
        private SaveCancelLogo SCLogo;
        private MObjectList MOList;
        private Label LRefuelDate;
        private Label LRefuelValue;
        private TextBox TBoxRefuelValue;
        private DateTimePicker DtRangeFrom;
        private DateTimePicker DtRangeTo;
        private Label LRangeFrom;
        private Label LRangeTo;
        private Label LRangeTitle;
        private Button BtnShow;
        private ColumnHeader ColRefuelDate;
        private ColumnHeader ColRefuelValue;
        private ColumnHeader ColMObject;
        private TextBox TBoxRefuelCost;
        private Label LRefuelCost;
        private ColumnHeader ColRefuelCost;
        /// <summary>
        /// Refuel timestamp editor. Its value is treated as local time and includes hours to
        /// seconds, unlike the date-only range pickers.
        /// </summary>
        private DevComponents.Editors.DateTimeAdv.DateTimeInput DtRefuelDate;
        private CheckBox CHBFullTank;
        private Label label1;
        private Label label2;
        private TextBox TBFakturaVat;
        private Label label3;
        private TextBox TBCounter;
        private Label label4;
        private ColumnHeader ColFuelType;
        private ColumnHeader ColCounter;
        private ColumnHeader ColFVat;
        private ColumnHeader ColWorker;
        private ComboFuelTypes CBFuelType;
        private ComboWorkers ComboWorkers1;

        /// <summary>
        /// The designer container is disposed along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls and wires the events: list selection to OnRefuelChange, the buttons
        /// to the add, modify, delete and show handlers, vehicle selection and double-click, unit
        /// change, refuel date change, the footer's cancel and help, and Load. Mod and Del start
        /// disabled, and the full-tank box starts checked. The column order set here is the
        /// sub-item order AddRefuelToList relies on.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.LvRefuels = new ListView();
            this.ColMObject = new ColumnHeader();
            this.ColRefuelDate = new ColumnHeader();
            this.ColRefuelValue = new ColumnHeader();
            this.ColRefuelCost = new ColumnHeader();
            this.ColFuelType = new ColumnHeader();
            this.ColCounter = new ColumnHeader();
            this.ColFVat = new ColumnHeader();
            this.ColWorker = new ColumnHeader();
            this.LOrgUnits = new Label();
            this.BtnAdd = new Button();
            this.BtnMod = new Button();
            this.BtnDel = new Button();
            this.LRefuelDate = new Label();
            this.LRefuelValue = new Label();
            this.TBoxRefuelValue = new TextBox();
            this.DtRangeFrom = new DateTimePicker();
            this.DtRangeTo = new DateTimePicker();
            this.LRangeFrom = new Label();
            this.LRangeTo = new Label();
            this.LRangeTitle = new Label();
            this.BtnShow = new Button();
            this.TBoxRefuelCost = new TextBox();
            this.LRefuelCost = new Label();
            this.DtRefuelDate = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
            this.CHBFullTank = new CheckBox();
            this.label1 = new Label();
            this.label2 = new Label();
            this.TBFakturaVat = new TextBox();
            this.label3 = new Label();
            this.TBCounter = new TextBox();
            this.label4 = new Label();
            this.ComboWorkers1 = new ComboWorkers();
            this.CBFuelType = new ComboFuelTypes();
            this.MOList = new MObjectList();
            this.SCLogo = new SaveCancelLogo();
            this.CbTreeUnits = new ComboTreeUnits(this.components);
            ((ISupportInitialize)(this.DtRefuelDate)).BeginInit();
            ((ISupportInitialize)(this.MOList)).BeginInit();
            this.SuspendLayout();
            // 
            // LvRefuels
            // 
            this.LvRefuels.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.LvRefuels.Columns.AddRange(new ColumnHeader[] {
                this.ColMObject,
                this.ColRefuelDate,
                this.ColRefuelValue,
                this.ColRefuelCost,
                this.ColFuelType,
                this.ColCounter,
                this.ColFVat,
                this.ColWorker});
            this.LvRefuels.FullRowSelect = true;
            this.LvRefuels.GridLines = true;
            this.LvRefuels.HideSelection = false;
            this.LvRefuels.Location = new Point(235, 57);
            this.LvRefuels.MultiSelect = false;
            this.LvRefuels.Name = "LvRefuels";
            this.LvRefuels.Size = new Size(764, 355);
            this.LvRefuels.TabIndex = 4;
            this.LvRefuels.UseCompatibleStateImageBehavior = false;
            this.LvRefuels.View = View.Details;
            this.LvRefuels.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(this.OnRefuelChange);
            // 
            // ColMObject
            // 
            this.ColMObject.Text = "Pojazd";
            this.ColMObject.Width = 160;
            // 
            // ColRefuelDate
            // 
            this.ColRefuelDate.Text = "Data tankowania";
            this.ColRefuelDate.Width = 130;
            // 
            // ColRefuelValue
            // 
            this.ColRefuelValue.Text = "Ilość litrów";
            this.ColRefuelValue.TextAlign = HorizontalAlignment.Right;
            this.ColRefuelValue.Width = 90;
            // 
            // ColRefuelCost
            // 
            this.ColRefuelCost.Text = "Koszt";
            this.ColRefuelCost.TextAlign = HorizontalAlignment.Right;
            this.ColRefuelCost.Width = 70;
            // 
            // ColFuelType
            // 
            this.ColFuelType.Text = "Rodzaj paliwa";
            this.ColFuelType.Width = 90;
            // 
            // ColCounter
            // 
            this.ColCounter.Text = "Stan licznika";
            this.ColCounter.Width = 80;
            // 
            // ColFVat
            // 
            this.ColFVat.Text = "Faktura VAT";
            this.ColFVat.Width = 80;
            // 
            // ColWorker
            // 
            this.ColWorker.Text = "Osoba";
            // 
            // LOrgUnits
            // 
            this.LOrgUnits.AutoSize = true;
            this.LOrgUnits.Location = new Point(12, 9);
            this.LOrgUnits.Name = "LOrgUnits";
            this.LOrgUnits.Size = new Size(165, 13);
            this.LOrgUnits.TabIndex = 2;
            this.LOrgUnits.Text = "-Wybierz jednostkę organizacyjną";
            // 
            // BtnAdd
            // 
            this.BtnAdd.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.BtnAdd.Location = new Point(762, 486);
            this.BtnAdd.Name = "BtnAdd";
            this.BtnAdd.Size = new Size(75, 23);
            this.BtnAdd.TabIndex = 13;
            this.BtnAdd.Text = "BtnAdd";
            this.BtnAdd.UseVisualStyleBackColor = true;
            this.BtnAdd.Click += new EventHandler(this.OnBtnAddClick);
            // 
            // BtnMod
            // 
            this.BtnMod.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.BtnMod.Enabled = false;
            this.BtnMod.Location = new Point(843, 486);
            this.BtnMod.Name = "BtnMod";
            this.BtnMod.Size = new Size(75, 23);
            this.BtnMod.TabIndex = 14;
            this.BtnMod.Text = "BtnMod";
            this.BtnMod.UseVisualStyleBackColor = true;
            this.BtnMod.Click += new EventHandler(this.OnBtnModClick);
            // 
            // BtnDel
            // 
            this.BtnDel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.BtnDel.Enabled = false;
            this.BtnDel.Location = new Point(924, 486);
            this.BtnDel.Name = "BtnDel";
            this.BtnDel.Size = new Size(75, 23);
            this.BtnDel.TabIndex = 15;
            this.BtnDel.Text = "BtnDel";
            this.BtnDel.UseVisualStyleBackColor = true;
            this.BtnDel.Click += new EventHandler(this.OnBtnDelClick);
            // 
            // LRefuelDate
            // 
            this.LRefuelDate.AutoSize = true;
            this.LRefuelDate.Location = new Point(234, 420);
            this.LRefuelDate.Name = "LRefuelDate";
            this.LRefuelDate.Size = new Size(91, 13);
            this.LRefuelDate.TabIndex = 10;
            this.LRefuelDate.Text = "-Data tankowania";
            // 
            // LRefuelValue
            // 
            this.LRefuelValue.AutoSize = true;
            this.LRefuelValue.Location = new Point(383, 420);
            this.LRefuelValue.Name = "LRefuelValue";
            this.LRefuelValue.Size = new Size(76, 13);
            this.LRefuelValue.TabIndex = 11;
            this.LRefuelValue.Text = "-Zatankowano";
            // 
            // TBoxRefuelValue
            // 
            this.TBoxRefuelValue.Location = new Point(386, 436);
            this.TBoxRefuelValue.Name = "TBoxRefuelValue";
            this.TBoxRefuelValue.Size = new Size(73, 20);
            this.TBoxRefuelValue.TabIndex = 6;
            this.TBoxRefuelValue.TextAlign = HorizontalAlignment.Right;
            // 
            // DtRangeFrom
            // 
            this.DtRangeFrom.Format = DateTimePickerFormat.Short;
            this.DtRangeFrom.Location = new Point(277, 28);
            this.DtRangeFrom.Name = "DtRangeFrom";
            this.DtRangeFrom.Size = new Size(104, 20);
            this.DtRangeFrom.TabIndex = 2;
            // 
            // DtRangeTo
            // 
            this.DtRangeTo.Format = DateTimePickerFormat.Short;
            this.DtRangeTo.Location = new Point(436, 28);
            this.DtRangeTo.Name = "DtRangeTo";
            this.DtRangeTo.Size = new Size(92, 20);
            this.DtRangeTo.TabIndex = 3;
            // 
            // LRangeFrom
            // 
            this.LRangeFrom.AutoSize = true;
            this.LRangeFrom.Location = new Point(234, 32);
            this.LRangeFrom.Name = "LRangeFrom";
            this.LRangeFrom.Size = new Size(24, 13);
            this.LRangeFrom.TabIndex = 16;
            this.LRangeFrom.Text = "-Od";
            // 
            // LRangeTo
            // 
            this.LRangeTo.AutoSize = true;
            this.LRangeTo.Location = new Point(397, 32);
            this.LRangeTo.Name = "LRangeTo";
            this.LRangeTo.Size = new Size(24, 13);
            this.LRangeTo.TabIndex = 17;
            this.LRangeTo.Text = "-Do";
            // 
            // LRangeTitle
            // 
            this.LRangeTitle.AutoSize = true;
            this.LRangeTitle.Location = new Point(234, 9);
            this.LRangeTitle.Name = "LRangeTitle";
            this.LRangeTitle.Size = new Size(64, 13);
            this.LRangeTitle.TabIndex = 18;
            this.LRangeTitle.Text = "-Zakres dat:";
            // 
            // BtnShow
            // 
            this.BtnShow.Location = new Point(550, 27);
            this.BtnShow.Name = "BtnShow";
            this.BtnShow.Size = new Size(75, 23);
            this.BtnShow.TabIndex = 4;
            this.BtnShow.Text = "BtnShow";
            this.BtnShow.UseVisualStyleBackColor = true;
            this.BtnShow.Click += new EventHandler(this.OnBtnShowClick);
            // 
            // TBoxRefuelCost
            // 
            this.TBoxRefuelCost.Location = new Point(471, 436);
            this.TBoxRefuelCost.Name = "TBoxRefuelCost";
            this.TBoxRefuelCost.Size = new Size(63, 20);
            this.TBoxRefuelCost.TabIndex = 7;
            this.TBoxRefuelCost.TextAlign = HorizontalAlignment.Right;
            // 
            // LRefuelCost
            // 
            this.LRefuelCost.AutoSize = true;
            this.LRefuelCost.Location = new Point(468, 420);
            this.LRefuelCost.Name = "LRefuelCost";
            this.LRefuelCost.Size = new Size(36, 13);
            this.LRefuelCost.TabIndex = 21;
            this.LRefuelCost.Text = "-Koszt";
            // 
            // DtRefuelDate
            // 
            this.DtRefuelDate.BackgroundStyle.Class = "DateTimeInputBackground";
            this.DtRefuelDate.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DtRefuelDate.ButtonDropDown.Shortcut = DevComponents.DotNetBar.eShortcut.AltDown;
            this.DtRefuelDate.ButtonDropDown.Visible = true;
            this.DtRefuelDate.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            this.DtRefuelDate.Format = DevComponents.Editors.eDateTimePickerFormat.Custom;
            this.DtRefuelDate.Location = new Point(233, 436);
            this.DtRefuelDate.MonthCalendar.AnnuallyMarkedDates = new DateTime[0];
            this.DtRefuelDate.MonthCalendar.BackgroundStyle.BackColor = SystemColors.Window;
            this.DtRefuelDate.MonthCalendar.BackgroundStyle.Class = "";
            this.DtRefuelDate.MonthCalendar.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DtRefuelDate.MonthCalendar.ClearButtonVisible = true;
            this.DtRefuelDate.MonthCalendar.CommandsBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.DtRefuelDate.MonthCalendar.CommandsBackgroundStyle.BackColorGradientAngle = 90;
            this.DtRefuelDate.MonthCalendar.CommandsBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.DtRefuelDate.MonthCalendar.CommandsBackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.DtRefuelDate.MonthCalendar.CommandsBackgroundStyle.BorderTopColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.DtRefuelDate.MonthCalendar.CommandsBackgroundStyle.BorderTopWidth = 1;
            this.DtRefuelDate.MonthCalendar.CommandsBackgroundStyle.Class = "";
            this.DtRefuelDate.MonthCalendar.CommandsBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DtRefuelDate.MonthCalendar.DisplayMonth = new DateTime(2011, 4, 1, 0, 0, 0, 0);
            this.DtRefuelDate.MonthCalendar.FirstDayOfWeek = DayOfWeek.Monday;
            this.DtRefuelDate.MonthCalendar.MarkedDates = new DateTime[0];
            this.DtRefuelDate.MonthCalendar.MonthlyMarkedDates = new DateTime[0];
            this.DtRefuelDate.MonthCalendar.NavigationBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.DtRefuelDate.MonthCalendar.NavigationBackgroundStyle.BackColorGradientAngle = 90;
            this.DtRefuelDate.MonthCalendar.NavigationBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.DtRefuelDate.MonthCalendar.NavigationBackgroundStyle.Class = "";
            this.DtRefuelDate.MonthCalendar.NavigationBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DtRefuelDate.MonthCalendar.TodayButtonVisible = true;
            this.DtRefuelDate.MonthCalendar.WeeklyMarkedDays = new DayOfWeek[0];
            this.DtRefuelDate.Name = "DtRefuelDate";
            this.DtRefuelDate.Size = new Size(143, 20);
            this.DtRefuelDate.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.DtRefuelDate.TabIndex = 5;
            this.DtRefuelDate.ValueChanged += new EventHandler(this.DtRefuelDate_ValueChanged);
            // 
            // CHBFullTank
            // 
            this.CHBFullTank.AutoSize = true;
            this.CHBFullTank.Checked = true;
            this.CHBFullTank.CheckState = CheckState.Checked;
            this.CHBFullTank.Location = new Point(796, 438);
            this.CHBFullTank.Name = "CHBFullTank";
            this.CHBFullTank.Size = new Size(131, 17);
            this.CHBFullTank.TabIndex = 10;
            this.CHBFullTank.Text = "Tankowanie do pełna";
            this.CHBFullTank.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(384, 462);
            this.label1.Name = "label1";
            this.label1.Size = new Size(38, 13);
            this.label1.TabIndex = 11;
            this.label1.Text = "Osoba";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(231, 462);
            this.label2.Name = "label2";
            this.label2.Size = new Size(67, 13);
            this.label2.TabIndex = 11;
            this.label2.Text = "Faktura VAT";
            // 
            // TBFakturaVat
            // 
            this.TBFakturaVat.Location = new Point(233, 478);
            this.TBFakturaVat.Name = "TBFakturaVat";
            this.TBFakturaVat.Size = new Size(143, 20);
            this.TBFakturaVat.TabIndex = 11;
            this.TBFakturaVat.TextAlign = HorizontalAlignment.Right;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(693, 420);
            this.label3.Name = "label3";
            this.label3.Size = new Size(67, 13);
            this.label3.TabIndex = 11;
            this.label3.Text = "Stan licznika";
            // 
            // TBCounter
            // 
            this.TBCounter.Location = new Point(693, 436);
            this.TBCounter.Name = "TBCounter";
            this.TBCounter.Size = new Size(83, 20);
            this.TBCounter.TabIndex = 9;
            this.TBCounter.TextAlign = HorizontalAlignment.Right;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(551, 420);
            this.label4.Name = "label4";
            this.label4.Size = new Size(73, 13);
            this.label4.TabIndex = 11;
            this.label4.Text = "Rodzaj paliwa";
            // 
            // ComboWorkers1
            // 
            this.ComboWorkers1.DisplayMember = "Text";
            this.ComboWorkers1.DrawMode = DrawMode.OwnerDrawFixed;
            this.ComboWorkers1.DropDownHeight = 150;
            this.ComboWorkers1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ComboWorkers1.FormattingEnabled = true;
            this.ComboWorkers1.IntegralHeight = false;
            this.ComboWorkers1.ItemHeight = 14;
            this.ComboWorkers1.Location = new Point(387, 478);
            this.ComboWorkers1.MaxDropDownItems = 25;
            this.ComboWorkers1.Name = "ComboWorkers1";
            this.ComboWorkers1.SelectedID = null;
            this.ComboWorkers1.Size = new Size(187, 20);
            this.ComboWorkers1.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.ComboWorkers1.TabIndex = 12;
            // 
            // CBFuelType
            // 
            this.CBFuelType.DisplayMember = "Text";
            this.CBFuelType.DrawMode = DrawMode.OwnerDrawFixed;
            this.CBFuelType.DropDownHeight = 150;
            this.CBFuelType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.CBFuelType.FormattingEnabled = true;
            this.CBFuelType.IntegralHeight = false;
            this.CBFuelType.ItemHeight = 14;
            this.CBFuelType.Location = new Point(550, 435);
            this.CBFuelType.MaxDropDownItems = 25;
            this.CBFuelType.Name = "CBFuelType";
            this.CBFuelType.SelectedType = null;
            this.CBFuelType.Size = new Size(135, 20);
            this.CBFuelType.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.CBFuelType.TabIndex = 8;
            // 
            // MOList
            // 
            this.MOList.AlternatingRowColor = Color.FromArgb(244, 244, 244);
            this.MOList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.MOList.EnableWordWrap = true;
            this.MOList.FullRowSelect = true;
            this.MOList.HeaderStyle = ColumnHeaderStyle.None;
            this.MOList.Location = new Point(15, 57);
            this.MOList.Name = "MOList";
            this.MOList.OnlyEPP = false;
            this.MOList.RedCarsList = null;
            this.MOList.RedMode = MObjectList.RedIconEnum.None;
            this.MOList.SelectedVehicle = -1;
            this.MOList.SelectionForeColor = Color.Black;
            this.MOList.ShowArchived = false;
            this.MOList.ShowCarerMO = false;
            this.MOList.Size = new Size(212, 451);
            this.MOList.TabIndex = 1;
            this.MOList.Text = "mObjectList1";
            this.MOList.UnfocusedSelectionBackColor = SystemColors.Highlight;
            this.MOList.UnfocusedSelectionForeColor = SystemColors.HighlightText;
            this.MOList.SelectionChanged += new XPTable.Events.SelectionEventHandler(this.OnMOSelectionChange);
            this.MOList.DoubleClick += new EventHandler(this.OnMODoubleClick);
            // 
            // SCLogo
            // 
            this.SCLogo.ButtonSaveEnabled = false;
            this.SCLogo.ButtonSaveVisible = false;
            this.SCLogo.Dock = DockStyle.Bottom;
            this.SCLogo.Location = new Point(0, 514);
            this.SCLogo.MinimumSize = new Size(0, 48);
            this.SCLogo.Name = "SCLogo";
            this.SCLogo.Size = new Size(1011, 48);
            this.SCLogo.TabIndex = 16;
            this.SCLogo.ClickCancel += new SaveCancelLogo.EventHandler(this.OnBtnCancelClick);
            this.SCLogo.ClickHelp += new SaveCancelLogo.EventHandler(this.OnBtnHelpClick);
            // 
            // CbTreeUnits
            // 
            this.CbTreeUnits.BackColor = SystemColors.Window;
            this.CbTreeUnits.BackgroundStyle.Class = "TextBoxBorder";
            this.CbTreeUnits.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.CbTreeUnits.ButtonDropDown.Visible = true;
            this.CbTreeUnits.ImageIndex = 0;
            this.CbTreeUnits.LicenseKey = "<LICENSE-KEY>";
            this.CbTreeUnits.Location = new Point(15, 25);
            this.CbTreeUnits.Name = "CbTreeUnits";
            this.CbTreeUnits.SelectedUnit = null;
            this.CbTreeUnits.SelectedUnitId = -1;
            this.CbTreeUnits.Size = new Size(212, 23);
            this.CbTreeUnits.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.CbTreeUnits.TabIndex = 0;
            this.CbTreeUnits.SelectedIndexChanged += new EventHandler(this.OnOrgUnitChange);
            // 
            // FAddRefuel
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1011, 562);
            this.Controls.Add(this.ComboWorkers1);
            this.Controls.Add(this.CBFuelType);
            this.Controls.Add(this.CHBFullTank);
            this.Controls.Add(this.DtRefuelDate);
            this.Controls.Add(this.TBoxRefuelCost);
            this.Controls.Add(this.LRefuelCost);
            this.Controls.Add(this.BtnShow);
            this.Controls.Add(this.LRangeTitle);
            this.Controls.Add(this.LRangeTo);
            this.Controls.Add(this.LRangeFrom);
            this.Controls.Add(this.DtRangeTo);
            this.Controls.Add(this.DtRangeFrom);
            this.Controls.Add(this.TBFakturaVat);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.TBCounter);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.TBoxRefuelValue);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.LRefuelValue);
            this.Controls.Add(this.LRefuelDate);
            this.Controls.Add(this.MOList);
            this.Controls.Add(this.SCLogo);
            this.Controls.Add(this.CbTreeUnits);
            this.Controls.Add(this.BtnDel);
            this.Controls.Add(this.BtnMod);
            this.Controls.Add(this.BtnAdd);
            this.Controls.Add(this.LOrgUnits);
            this.Controls.Add(this.LvRefuels);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "FAddRefuel";
            this.Text = "FAddRefuel";
            this.Load += new EventHandler(this.OnFormLoad);
            ((ISupportInitialize)(this.DtRefuelDate)).EndInit();
            ((ISupportInitialize)(this.MOList)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
