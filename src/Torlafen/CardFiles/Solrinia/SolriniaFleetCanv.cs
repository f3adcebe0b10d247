/*
 * Shows the vehicles kept in the measure-object cache beside the fuel-card transactions stored for
 * them, and lets the user filter, sort, preview and reprocess those transactions. SetContent fills
 * the login label and calls FillVehicles. FillVehicles counts saved transactions per vehicle and
 * rebuilds the vehicle grid, which starts with a summary row whose Tag is null. Selecting a
 * vehicle row, changing either date or changing the transaction filter all go through
 * RefreshTrans. RefreshTrans loads transactions from SQL for the selected vehicle and date range.
 * Each database step takes a connection from AGS.SqlConn and releases it with Unlock in a finally
 * block.
 */
using Torlafen.CardFiles.Canvas;
using Torlafen.CardFiles.Properties;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Utils.CommonClasses.Fleet;
using DevComponents.DotNetBar.Controls;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Torlafen.CardFiles.Solrinia
{
    public partial class SolriniaFleetCanv : UserControl, ILocalizable
    {
        /// <summary>
        /// Last list built by PrepareVehicleList, kept so the vehicle filter can rebuild the grid
        /// without querying again; it is set to null when loading fails.
        /// </summary>
        private IEnumerable<VehicleTransationsInfo> VehiclesList = new List<VehicleTransationsInfo>();

        /// <summary>
        /// Public handler field invoked with null sender and null args when the login link is
        /// clicked.
        /// </summary>
        public EventHandler ClickLogin;

        /// <summary>
        /// One comparer instance per grid is reused for every header click, so whatever ColumnClick
        /// records carries over to the next sort.
        /// </summary>
        private StatusVehicleComparer IVehComparer = new StatusVehicleComparer();
        private StatusTransComparer ITransComparer = new StatusTransComparer();
        /// <summary>
        /// Both filter texts are stored lower-cased; an empty string means no filter.
        /// </summary>
        private string FindVehicleText = "";
        private string FindTransText = "";

        /// <summary>
        /// True while ShowVehicles rebuilds the vehicle grid; RefreshTrans returns at once while it
        /// is set, so clearing and re-adding rows does not reload transactions once per
        /// SelectionChanged event.
        /// </summary>
        private bool VehicleRefreshing;

        public SolriniaFleetCanv()
        {
            // The designer controls must exist before Localize and the image assignments touch
            // them.
            InitializeComponent();
            Localize();
            BtnReloadData.Image = ResData.Properties.Resources.Refresh16;
            BU_Help.Image = ResData.Properties.Resources.Info16;
        }

        /// <summary>
        /// Sets the default range from the first day of the previous month at midnight to the end
        /// of today. On the 15th of month M, the range runs from the 1st of M-1 at 00:00:00 to the
        /// 15th of M at 23:59:59. In January, AddMonths(-1) rolls back to December of the previous
        /// year. Each assignment raises ValueChanged, which calls RefreshTrans.
        /// </summary>
        public void InitContent()
        {
            DateTime now = DateTime.Now;
            DateFrom.Value = new DateTime(now.Year, now.Month, 1, 0, 0, 0).AddMonths(-1);
            DateTo.Value = new DateTime(now.Year, now.Month, now.Day, 23, 59, 59);
            // Fill docking lets the empty-data label take the whole transaction area when
            // GridTrans is hidden.
            LDataNone.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Runs only when LC.Localizer is set; otherwise the texts from InitializeComponent stay.
        /// The EAN, MPK, VAT and ID headers are fixed strings.
        /// </summary>
        public void Localize()
        {
            if (LC.Localizer != null)
            {
                LTitleVeh.Text = LC.Localizer["CardFiles.ListOfVehicles"];
                LTitleTrans.Text = LC.Localizer["CardFiles.TransactionList"];
                LDateFrom.Text = LC.Localizer["Common.LabelFrom"];
                LDateTo.Text = LC.Localizer["Common.LabelTo"];
                LinkLogin.Text = LC.Localizer["CardFiles.ChangeLoginInformation"].ToLower();
                LDataNone.Text = LC.Localizer["CardFiles.NoDataPeriod"];
                FindVeh.WatermarkText = FindTrans.WatermarkText = LC.Localizer["CardFiles.SearchTitle"].ToLower() + "...";
                C_UniqName.HeaderText = LC.Localizer["Common.LabVehicle"];
                C_RegistrationNr.HeaderText = LC.Localizer["CardFiles.LabelRegNr"];
                C_Status.HeaderText = LC.Localizer["Common.EGrantTypeStatus"];
                C_TransStatus.HeaderText = LC.Localizer["Common.EGrantTypeStatus"];
                C_CardNumber.HeaderText = LC.Localizer["CardFiles.LabelFuelCard"];
                C_RegNumber.HeaderText = LC.Localizer["CardFiles.LabelRegNr"];
                C_Date.HeaderText = LC.Localizer["CardFiles.TransactionDate"];
                C_StationID.HeaderText = LC.Localizer["CardFiles.StationID"];
                C_City.HeaderText = LC.Localizer["FleetMgr.FpdLabelPlace"];
                C_EAN.HeaderText = "EAN";
                C_ProductName.HeaderText = LC.Localizer["CardFiles.ProductName"];
                C_Amount.HeaderText = LC.Localizer["CardFiles.CollectedAmount"];
                C_JM.HeaderText = LC.Localizer["StdReports.OrgUnitShort"];
                C_Price.HeaderText = LC.Localizer["Analisys.ColFuelValue"];
                C_Value.HeaderText = LC.Localizer["Common.Value"];
                C_Group.HeaderText = LC.Localizer["CardFiles.ProductGroup"];
                C_Category.HeaderText = LC.Localizer["CardFiles.VehicleCategory"];
                C_MPK.HeaderText = "MPK";
                C_DataCosts.HeaderText = LC.Localizer["CardFiles.DataCost"];
                C_AdditionalCosts.HeaderText = LC.Localizer["CardFiles.BevelLineDane"];
                C_VAT.HeaderText = "VAT";
                C_ID.HeaderText = "ID";
                BtnReloadData.Text = LC.Localizer["CardFiles.ReprocessData"];
                BtnXML.Text = LC.Localizer["CardFiles.ViewXmlTitle"].ToLower();
            }
        }

        /// <summary>
        /// Clear always resets the login label first. It is filled from bsSolriniaDB only when that
        /// object and a non-empty BaseSolriniaList exist. The vehicle list is rebuilt even when
        /// bsSolriniaDB is null, because FillVehicles reads the cache and not this argument.
        /// </summary>
        public void SetContent(BaseSolriniaDB bsSolriniaDB)
        {
            Clear();
            if (bsSolriniaDB != null && bsSolriniaDB.BaseSolriniaList != null && bsSolriniaDB.BaseSolriniaList.Count > 0)
            {
                LLoginState.ForeColor = Color.FromKnownColor(KnownColor.ControlText);
                LLoginState.Text = bsSolriniaDB.UserName;

                // State 1 shows the accept icon, state 2 the delete icon, and any other value
                // shows the clock icon.
                switch (bsSolriniaDB.State)
                {
                    case 1:
                        LLoginState.Image = Resources.Accept16;
                        break;
                    case 2:
                        LLoginState.Image = Resources.Delete16;
                        break;
                    default:
                        LLoginState.Image = Resources.ic_access_time_black;
                        break;
                }
            }

            FillVehicles();
        }

        /// <summary>
        /// Empties only the transaction grid; the vehicle grid is rebuilt by ShowVehicles.
        /// </summary>
        private void Clear()
        {
            GridTrans.Rows.Clear();
            LLoginState.Text = "niezalogowany";
            LLoginState.ForeColor = Color.FromArgb(180, 180, 180);
            LLoginState.Image = null;
        }

        /// <summary>
        /// When loading fails, VehiclesList becomes null and the vehicle grid keeps its old rows.
        /// Selecting row 0, the summary row, after ShowVehicles has cleared VehicleRefreshing lets
        /// SelectionChanged reach RefreshTrans and load the transactions.
        /// </summary>
        private void FillVehicles()
        {
            VehiclesList = PrepareVehicleList();
            if (VehiclesList != null)
            {
                ShowVehicles(VehiclesList);
            }
            if (GridVehicle.Rows.Count > 0)
            {
                GridVehicle.Rows[0].Selected = true;
            }
        }

        /// <summary>
        /// Builds one VehicleTransationsInfo for each non-archived cached vehicle, pairing it with
        /// the number of saved transactions found for its Index. A vehicle with no entry in the
        /// count dictionary gets 0. If the cache is not a MeasureObjectsCache, the cast yields null
        /// and the resulting exception ends in the same error path. On any error the exception is
        /// logged, shown to the user, and null is returned.
        /// </summary>
        private IEnumerable<VehicleTransationsInfo> PrepareVehicleList()
        {
            SqlConnection conn = null;
            try
            {
                List<Kernel.MeasureObjectObj> allVehicles = (AGS.CacheMgr.GetCache(DataTypes.CardFiles.Solrinia) as MeasureObjectsCache).Items
                    .Where(x => !x.IsArchived)
                    .ToList();
                conn = AGS.SqlConn;
                FuelBuyTransactionReader reader = new FuelBuyTransactionReader(conn);
                IDictionary<int, int> transByVeh = reader.CountTransactionsByMeasureObject();
                List<VehicleTransationsInfo> vehiclesList = new List<VehicleTransationsInfo>();
                foreach (Kernel.MeasureObjectObj vehicleObj in allVehicles)
                {
                    VehicleTransationsInfo vhInfo = new VehicleTransationsInfo()
                    {
                        Vehicle = vehicleObj,
                        SavedTransactions = transByVeh.ContainsKey(vehicleObj.Index) ? transByVeh[vehicleObj.Index] : 0,
                    };
                    vehiclesList.Add(vhInfo);
                }
                return vehiclesList;
            }
            catch (Exception e)
            {
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, e);
                TorlafenMessageBox.Show(LC.Localizer["Messages.Error"] + e.Message, LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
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

        /// <summary>
        /// Rebuilds the vehicle grid from the given list. A summary row with a null Tag is always
        /// added first, whatever the filter. The counters and the summary icon are computed over
        /// the whole list, not the filtered rows. For example, with 10 vehicles of which 7 have
        /// saved transactions, the summary row shows the delete icon, LCountAccept shows 7 and
        /// LCountDiscard shows 3. An empty list gives 0 and 0 and the accept icon.
        /// </summary>
        private void ShowVehicles(IEnumerable<VehicleTransationsInfo> vehiclesList)
        {
            VehicleRefreshing = true;
            int readVeh = vehiclesList.Count(x => x.SavedTransactions > 0);
            int allVeh = vehiclesList.Count();
            GridVehicle.SuspendLayout();
            GridVehicle.Rows.Clear();
            Image im = readVeh < allVeh ? Resources.Delete16 : Resources.Accept16;
            AddVehicleRow("wszystko", string.Empty, im, null);

            foreach (VehicleTransationsInfo vehInfo in vehiclesList)
            {
                // Any non-empty vehicle filter applies, unlike the transaction filter, which needs
                // at least 3 characters.
                if (string.IsNullOrEmpty(FindVehicleText) || vehInfo.Match(FindVehicleText))
                {
                    im = vehInfo.SavedTransactions == 0 ? Resources.Delete16 : Resources.Accept16;
                    AddVehicleRow(vehInfo.Vehicle.Name, vehInfo.Vehicle.RegistrationNumber, im, vehInfo);
                }
            }

            LCountAccept.Text = readVeh.ToString();
            LCountDiscard.Text = (allVeh-readVeh).ToString();
            GridVehicle.ResumeLayout();
            // SelectionMode is set to RowHeaderSelect and then back to FullRowSelect once the rows
            // are rebuilt.
            GridVehicle.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
            GridVehicle.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            VehicleRefreshing = false;
        }

        /// <summary>
        /// A null registration number is stored as an empty string. The tag is null only for the
        /// summary row, which RefreshTrans and BtnReloadData_Click treat as all vehicles.
        /// </summary>
        private void AddVehicleRow(string vehicleName, string registrationNumber, Image statusImage, object tag)
        {
            int rIdx = GridVehicle.Rows.Add(new DataGridViewRowCar());
            DataGridViewRow row = GridVehicle.Rows[rIdx];
            row.Height = 25;
            row.Cells["C_UniqName"].Value = vehicleName;
            row.Cells["C_RegistrationNr"].Value = registrationNumber ?? string.Empty;
            row.Cells["C_Status"].Value = statusImage;
            row.Tag = tag;
        }

        /// <summary>
        /// GridTrans is cleared and its visibility updated before the selection check, so the
        /// empty-data label appears when no single vehicle row is selected. The summary row has no
        /// VehicleTransationsInfo tag, so null is passed instead of a vehicle index.
        /// </summary>
        private void RefreshTrans()
        {
            if (VehicleRefreshing) { return; }

            GridTrans.Rows.Clear();
            SetGridTransVisibility();

            if (GridVehicle.SelectedRows.Count != 1) { return; }
            VehicleTransationsInfo vehInfo = GridVehicle.SelectedRows[0].Tag as VehicleTransationsInfo;
            FillTrans(vehInfo != null ? vehInfo.Vehicle.Index : (int?)null);
            SetGridTransVisibility();
        }
        /// <summary>
        /// A filter of 0 to 2 characters shows every loaded transaction. For example, "ab" keeps
        /// every row, while "abc" keeps only rows whose Match accepts it.
        /// </summary>
        private void FillTrans(int? idMO)
        {
            List<FuelBuyTransaction> trans = LoadTransactions(idMO, DateFrom.Value, DateTo.Value);
            if (trans != null)
            {
                foreach (FuelBuyTransaction tran in trans)
                {
                    if (string.IsNullOrEmpty(FindTransText) || (FindTransText.Length <= 2) || tran.Match(FindTransText))
                    {
                        AddTransactionRow(tran);
                    }

                }
            }
        }

        /// <summary>
        /// Returns null after logging and showing the error, so callers must check for null. The
        /// connection is released in every case.
        /// </summary>
        private List<FuelBuyTransaction> LoadTransactions(int? idMO, DateTime from, DateTime to)
        {
            SqlConnection conn = null;
            try
            {
                conn = AGS.SqlConn;
                FuelBuyTransactionReader reader = new FuelBuyTransactionReader(conn);
                return reader.Read(idMO, from, to);
            }
            catch (Exception e)
            {
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, e);
                TorlafenMessageBox.Show(LC.Localizer["Messages.Error"] + e.Message, LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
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

        /// <summary>
        /// The status icon marks whether the transaction has an IdMeasureObject. The transaction
        /// date is converted to local time. The amount column joins quantity and unit into one
        /// string, and the unit also goes to its own column. The transaction itself is stored in
        /// Tag for the XML preview and reprocessing.
        /// </summary>
        private void AddTransactionRow(FuelBuyTransaction transaction)
        {
            ITransactionData transData = transaction.TransactionData;
            int rIdx = GridTrans.Rows.Add();
            DataGridViewRow row = GridTrans.Rows[rIdx];
            row.Cells["C_TransStatus"].Value = transaction.IdMeasureObject.HasValue ? Resources.Accept16 : Resources.Delete16;
            row.Cells["C_CardNumber"].Value = transData.NumerKarty;
            row.Cells["C_RegNumber"].Value = transData.NumerRej;
            row.Cells["C_Date"].Value = transData.DataTransakcji.ToLocalTime();
            row.Cells["C_StationID"].Value = transData.IDStacji;
            row.Cells["C_City"].Value = transData.Miejscowosc;
            row.Cells["C_EAN"].Value = transData.EAN;
            row.Cells["C_ProductName"].Value = transData.NazwaProduktu;
            row.Cells["C_Amount"].Value = string.Format("{0} {1}", transData.PobranaIlosc, transData.JM);
            row.Cells["C_JM"].Value = transData.JM;
            row.Cells["C_Price"].Value = transData.Cena;
            row.Cells["C_Value"].Value = transData.Wartosc;
            row.Cells["C_Group"].Value = transData.GrProdukut;
            row.Cells["C_Category"].Value = transData.KatPojazdu;
            row.Cells["C_MPK"].Value = transData.MPK;
            row.Cells["C_DataCosts"].Value = transData.DaneKosztowe;
            row.Cells["C_AdditionalCosts"].Value = transData.DaneDodatkowe;
            row.Cells["C_VAT"].Value = transData.VAT;
            row.Cells["C_ID"].Value = transData.ID;
            row.Tag = transaction;
        }

        /// <summary>
        /// GridTrans and LDataNone are never visible at the same time.
        /// </summary>
        private void SetGridTransVisibility()
        {
            if (GridTrans.Rows.Count <= 0)
            {
                GridTrans.Visible = false;
                LDataNone.Visible = true;
            }
            else
            {
                LDataNone.Visible = false;
                GridTrans.Visible = true;
            }
        }

        private void GridVehicle_SelectionChanged(object sender, EventArgs e)
        {
            RefreshTrans();
        }

        /// <summary>
        /// Opens the XML preview only for a single selected row whose Tag holds a
        /// FuelBuyTransaction.
        /// </summary>
        private void BtnXML_Click(object sender, EventArgs e)
        {
            if (GridTrans.SelectedRows.Count != 1) { return; }
            DataGridViewRow selRow = GridTrans.SelectedRows[0];
            if (selRow == null || selRow.Tag == null) { return; }

            FuelBuyTransaction trans = selRow.Tag as FuelBuyTransaction;
            if (trans == null) { return; }
            FSolriniaXML form = new FSolriniaXML(trans);
            form.ShowDialog(this);
        }

        private void DateFrom_ValueChanged(object sender, EventArgs e)
        {
            RefreshTrans();
        }

        private void DateTo_ValueChanged(object sender, EventArgs e)
        {
            RefreshTrans();
        }

        private void FindVeh_OnFilterTextChange(object sender, string txt)
        {
            FindVehicleText = txt == null ? "" : txt.ToLower();
            if (VehiclesList != null)
            {
                ShowVehicles(VehiclesList);
            }

        }

        /// <summary>
        /// Reloads only when the set of shown rows can change. The old text filtered if it had 3 or
        /// more characters, and newIsEmpty is true when the new text has 3 or more characters.
        /// Going from "ab" to "abc" reloads, going from "ab" to "a" does nothing, and going from
        /// "abc" to "ab" reloads to show all rows again.
        /// </summary>
        private void FindTrans_OnFilterTextChange(object sender, string txt)
        {
            bool prevWasEmpty = string.IsNullOrEmpty(FindTransText) || FindTransText.Length < 3;
            bool newIsEmpty = !string.IsNullOrEmpty(txt) && txt.Length > 2;
            FindTransText = txt == null ? "" : txt.ToLower();
            if (prevWasEmpty)
            {
                if (newIsEmpty)
                {
                    RefreshTrans();
                }
            }
            else
            {
                RefreshTrans();
            }
        }

        private void LinkLogin_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (ClickLogin != null) { ClickLogin(null, null); }
        }

        /// <summary>
        /// Every vehicle column has programmatic sort mode, so all sorting goes through
        /// IVehComparer, and the summary row is sorted along with the others.
        /// </summary>
        private void GridVehicle_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            IVehComparer.ColumnClick(e.ColumnIndex);
            GridVehicle.Sort(IVehComparer);
        }

        /// <summary>
        /// Only column 0 (status image) and column 8 (the amount string) have programmatic sort
        /// mode; the other columns keep the grid's own automatic sorting. Column indices do not
        /// change when the user reorders columns.
        /// </summary>
        private void GridTrans_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.ColumnIndex != 0 && e.ColumnIndex != 8) { return; }
            ITransComparer.ColumnClick(e.ColumnIndex);
            GridTrans.Sort(ITransComparer);
        }

        /// <summary>
        /// Reprocesses one vehicle, or all vehicles when the summary row is selected, over a date
        /// range chosen in a dialog. Transactions are converted to expenses before Helper deletes
        /// the old expenses, so a conversion failure returns before anything is deleted. Updates
        /// are written only when that deletion reports success. The success message depends on
        /// UpdateTransactions, but the vehicle and transaction grids are reloaded either way.
        /// </summary>
        private void BtnReloadData_Click(object sender, EventArgs e)
        {
            if (GridVehicle.SelectedRows.Count != 1) { return; }
            VehicleTransationsInfo vehInfo = GridVehicle.SelectedRows[0].Tag as VehicleTransationsInfo;
            FSolriniaReloadData form = new FSolriniaReloadData(vehInfo != null ? vehInfo.Vehicle.Name : "wszystkie pojazdy");
            if (form.ShowDialog(this) != DialogResult.OK) { return; }
            int? measObjIdx = vehInfo != null ? vehInfo.Vehicle.Index : (int?)null;
            List<FuelBuyTransaction> trans = LoadTransactions(measObjIdx, form.DateFrom.Value, form.DateTo.Value);
            if (trans != null)
            {
                var expByTrans = ProcessTransactionData(trans);
                if (expByTrans == null) { return; }

                if (Helper.DelExpensesFromFuelBuyTransactions(measObjIdx, form.DateFrom.Value, form.DateTo.Value))
                {
                    bool sendMessage = UpdateTransactions(expByTrans);
                    FillVehicles();
                    // RefreshTrans is called directly because selecting row 0 in FillVehicles may
                    // not raise SelectionChanged.
                    RefreshTrans();
                    if (sendMessage)
                    {
                        TorlafenMessageBox.Show(LC.Localizer["CardFiles.SolriniaReloadDataSuccess"], LC.Localizer["CardFiles.SolriniaTitle"], MessageBoxButtons.OK);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when Update completes without throwing. On failure the error is logged
        /// and shown, and the connection is released in either case.
        /// </summary>
        private bool UpdateTransactions(List<KeyValuePair<FuelBuyTransaction, Utils.CommonClasses.Expences.IVehicleExpense>> transactions)
        {
            SqlConnection conn = null;
            try
            {
                conn = AGS.SqlConn;
                FuelBuyTransactionUpdater updater = new FuelBuyTransactionUpdater(conn);
                updater.Update(transactions); 
                return true;
            }
            catch (Exception e)
            {
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, e);
                TorlafenMessageBox.Show(LC.Localizer["Messages.Error"] + e.Message, LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            finally
            {
                if (conn != null)
                {
                    AGS.SqlConnMgr.Unlock(conn);
                }
            }
        }

        /// <summary>
        /// Pairs each transaction with the expense made from its data through the cache's
        /// VehicleFinder. If the cache is missing, the list comes back empty, not null, and the
        /// caller still goes on to delete and update. On any exception the error is logged and
        /// shown, and null is returned.
        /// </summary>
        private List<KeyValuePair<FuelBuyTransaction, Utils.CommonClasses.Expences.IVehicleExpense>> ProcessTransactionData(IEnumerable<FuelBuyTransaction> list)
        {
            try
            {
                MeasureObjectsCache moCache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.Solrinia) as MeasureObjectsCache;
                List<KeyValuePair<FuelBuyTransaction, Utils.CommonClasses.Expences.IVehicleExpense>> result =
                    new List<KeyValuePair<FuelBuyTransaction, Utils.CommonClasses.Expences.IVehicleExpense>>();
                foreach (FuelBuyTransaction transaction in list)
                {
                    if (moCache != null)
                    {
                        Utils.CommonClasses.Expences.IVehicleExpense vehExpense = transaction.TransactionData.ConvertToExpence(moCache.VehicleFinder);
                        result.Add(new KeyValuePair<FuelBuyTransaction, Utils.CommonClasses.Expences.IVehicleExpense>(transaction, vehExpense));
                    }
                }
                return result;
            }
            catch (Exception e)
            {
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, e);
                TorlafenMessageBox.Show(LC.Localizer["Messages.Error"] + e.Message, LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return null;
            }
        }

        private void BU_Help_Click(object sender, EventArgs e)
        {
            AGS.ShowHelp(this, "FSolrinia");
        }
    }
}
