/*
 * Hosts a dockable tachograph report whose toolbar adds a vehicle to the tachograph service, opens
 * the company-card dictionary and, on request from the table, shows a company-card combo. A new
 * report builds a dataset and a Tacho1Table, and mTacho1Table then holds the table of the latest
 * document. The vehicle, selection and refresh handlers all act on that table, so they need a
 * report created first. Adding a vehicle reads the vehicle ids already in TachoVehicleStatus, lets
 * the picker reject them, then calls the addTachoVehicle stored procedure.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

using FentaTo;
using Torlafen.Kernel;
using Torlafen.Reports;
using Torlafen.BaseForms;
using Torlafen.LangTools;
using Torlafen.DataTypes;
using Torlafen.Plugins;
using Torlafen.DBTools;
using Torlafen.CommonComp;


namespace Torlafen.Tacho
{
    public partial class Tacho1Form : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
    {
        /// <summary>
        /// Static, so every Tacho1Form instance reads and writes the same FormInfo through Info.
        /// </summary>
        private static FormInfo mFormInfo;


        /// <summary>
        /// Vehicle ids already in the service, refilled from the database each time the add-vehicle
        /// dialog opens; CheckVehicle tests against it.
        /// </summary>
        public List<int> RedCarsList = new List<int>();
        /// <summary>
        /// Set by CreateNewDocument; the combo, import and refresh handlers dereference it without
        /// checks.
        /// </summary>
        Tacho1Table mTacho1Table;
        Tacho1Params mTacho1Params;

        public Tacho1Form()
            : base("TACHO_1")
        {
            InitializeComponent();
            
            Localize();

            this.Icon = Torlafen.ResData.Properties.Resources.ReportFuel16_red1;

            // Toolbar buttons for the initial state; StopGenerate swaps the three detail buttons
            // for the single Details flag.
            ButtonsMask =
                    EToolbarItems.AccCostEditElements |
                    EToolbarItems.AccCostTbEditElements |
                    EToolbarItems.Edit |
                    EToolbarItems.DetailsAdd |
                    EToolbarItems.DetailsEdit |
                    EToolbarItems.DetailsDelete;
            // Importuj plik ruchu
            BItemImport.Image = Torlafen.ResData.Properties.Resources.Import16;
            // The import button is hidden here, although its click handler and tooltip are still
            // wired below.
            BItemImport.Visible = false;
            BItemAddVehilcle.Image = Torlafen.ResData.Properties.Resources.Add16;
            
            //Add user tachograph cards button            
            BItemDictCompanyCards.Visible = true;
            // The designer leaves this button hidden and unwired, so both are done here.
            BItemDictCompanyCards.Click += new EventHandler(BItemDictCompanyCards_Click);
            BItemDictCompanyCards.Image = Torlafen.ResData.Properties.Resources.ListDetails16;
            LabelItemSeparator2.Visible = true;
            LabelItemSeparator3.Visible = true;
            ComboBoxExCompanyCards.Visible = false;
            ComboBoxExCompanyCards.SelectedIndexChanged += new EventHandler(ComboBoxExCompanyCards_SelectedIndexChanged); 
            // Tooltip texts come from LC.Localizer, which Localize above has already been run
            // against.
            Tooltips.SetSuperTooltip(BItemDictCompanyCards,
                    new DevComponents.DotNetBar.SuperTooltipInfo(
                        LC.Localizer["Tacho.BItemDictCompanyCardsTitle"], "", LC.Localizer["Tacho.BItemDictCompanyCardsHint"],
                        null, null, DevComponents.DotNetBar.eTooltipColor.Lemon));
            Tooltips.SetSuperTooltip(ComboBoxExCompanyCards,
                    new DevComponents.DotNetBar.SuperTooltipInfo(
                        LC.Localizer["Tacho.ComboBoxExCompanyCardsTitle"], "", LC.Localizer["Tacho.ComboBoxExCompanyCardsHint"],
                        null, null, DevComponents.DotNetBar.eTooltipColor.Lemon));
            
            Tooltips.SetSuperTooltip(BItemImport,
                   new DevComponents.DotNetBar.SuperTooltipInfo(
                       LC.Localizer["Tacho.BItemImportTitle"], "", LC.Localizer["Tacho.BItemImportHint"],
                       null, null, DevComponents.DotNetBar.eTooltipColor.Lemon));
            Tooltips.SetSuperTooltip(BItemAddVehilcle,
                  new DevComponents.DotNetBar.SuperTooltipInfo(
                      LC.Localizer["Tacho.BItemAddVehilcleTitle"], "", LC.Localizer["Tacho.BItemAddVehilcleHint"],
                      null, null, DevComponents.DotNetBar.eTooltipColor.Lemon));
        }
        /// <summary>
        /// Saves the chosen company card through the table; anything that is not a
        /// DictTachoCompanyCardsObj, including no selection, saves null.
        /// </summary>
        private void ComboBoxExCompanyCards_SelectedIndexChanged(object sender, EventArgs e)
        {
            int? companyCardId = null;

            DictTachoCompanyCardsObj company = ComboBoxExCompanyCards.SelectedItem as DictTachoCompanyCardsObj;
            if (company != null)
                companyCardId = company.Index;
            mTacho1Table.SaveSelectedCompanyCardsToDB(companyCardId);
        }
        

        /// <summary>
        /// The parameter panel and combo items must exist before base.InitContent runs.
        /// </summary>
        public override bool InitContent()
        {
            this.ParamPanel = new Tacho1Params();
            if (this.ParamPanel as Tacho1Params != null)
                mTacho1Params = this.ParamPanel as Tacho1Params;            
            // Fills the combo from the cache even though it stays hidden until the table asks for
            // it.
            ComboCompanyCard_AddItems();
            return base.InitContent();
        }

        /// <summary>
        /// Title is only replaced when a localizer exists; otherwise the designer text stays.
        /// </summary>
        public override void Localize()
        {
            base.Localize();
            if (LC.Localizer != null)
            {
                this.Text = LC.Localizer["StdReports.TACHO_1_Title"];
            }
        }

        #region IFormPlugin Members

        public FormInfo Info
        {
            get { return Tacho1Form.mFormInfo; }
            set { Tacho1Form.mFormInfo = value; }
        }

        public Icon FormIcon
        {
            get { return this.Icon; }
        }

        /// <summary>
        /// No per-image set is provided; FormIcon is the only image exposed to the plugin host.
        /// </summary>
        public Dictionary<EFormImage, Image> FormImages
        {
            get { return null; }
        }

        #endregion

        #region Tworzenie plików
        /// <summary>
        /// Builds the dataset, registers it, makes it the active report and only then creates its
        /// table view.
        /// </summary>
        protected override void OnNewReport(object sender, EventArgs e)
        {
            ReportElements newDocument = new ReportElements();

            newDocument.DataSet = new Tacho1DataSet();
            newDocument.DataSet.Caption = this.Symbol;
            newDocument.DataSet.Symbol = this.Symbol;
            newDocument.DataSet.Title = null;

            Reports.Add(newDocument);

            // Index is set before CreateNewDocument, which puts it into the tab caption, e.g.
            // index 2 gives the table tab text followed by " 2".
            newDocument.Index = LastIndex;
            ActRepData = newDocument;

            this.CreateNewDocument(newDocument);
            ParamPanel.SetDefaultDates(newDocument.DataSet.Symbol);
            ReportStatus.LabelCodeName.Text = newDocument.DataSet.Symbol;
            base.OnNewReport(sender, e);
        }

        /// <summary>
        /// Each call makes a new table and repoints mTacho1Table at it, so earlier tables no longer
        /// receive combo or import actions.
        /// </summary>
        protected override void CreateNewDocument(ReportElements rep)
        {
            Tacho1Table newTable = new Tacho1Table(this);
            newTable.Text = string.Format("{0} {1}", LC.Localizer["StdReports.TableTab"], rep.Index);
            newTable.ReportData = (Tacho1DataSet)rep.DataSet;
            newTable.InitContent();
            rep.TableView = newTable;

            mTacho1Table = newTable;
            // Lets the table show or hide the company-card combo on the form's toolbar.
            mTacho1Table.OnVisibilityChangeComboCompany += new VisibilityChangeComboCompanyDelegate(mTacho1Table_OnVisibilityChangeComboCompany);
            newTable.Show(DocPanel);
        }
        #endregion

        /// <summary>
        /// Opens the company-card dictionary modally; edits there call RefreshCompanyCards so the
        /// combo and table reload.
        /// </summary>
        private void BItemDictCompanyCards_Click(object sender, EventArgs e)
        {
            TachoCompanyCardsHelper helper = new TachoCompanyCardsHelper();
            helper.DictionaryTitle = LC.Localizer["CardFiles.BMnuCompanyCardName"];
            helper.ListTitle = LC.Localizer["CardFiles.CompanyCardNameList"];
            helper.Column1Value = LC.Localizer["CardFiles.CompanyCardName"];
            helper.Column2Value = LC.Localizer["CardFiles.SerialNumber"];
            helper.CharacterCasing = CharacterCasing.Normal;

            FormDict form = new FormDict();
            form.InitializeHelper(helper);
            form.OnDictCompanyCardsChanged += new DictCompanyCardsChangedDelegate(RefreshCompanyCards);
            form.ShowDialog();
        }
        /// <summary>
        /// Uses the vehicle picker and hands the chosen vehicle id to the current table.
        /// </summary>
        private void BItemImport_Click(object sender, EventArgs e)
        {
            FAddOneVehicle frm = new FAddOneVehicle();
            if (frm.ShowDialog() != DialogResult.OK)
                return;

            mTacho1Table.AddFile(frm.IdMO);
        }

        /// <summary>
        /// The picker gets the ids already in the service so it can mark them and refuse them
        /// through CheckVehicle.
        /// </summary>
        private void BItemAddVehilcle_Click(object sender, EventArgs e)
        {
            FAddOneVehicle frm = new FAddOneVehicle();
            frm.RedMode = MObjectList.RedIconEnum.enabled;
            // The same list is stored in RedCarsList, which CheckVehicle reads; if the read failed
            // both hold null.
            this.RedCarsList = frm.RedCarsList = ReadTachoVehicles();
            frm.RefreshList();
            frm.CheckVehicle = CheckVehicle;

            if (frm.ShowDialog() == DialogResult.OK)
            {
                // A negative result covers both a failed call and a procedure return below zero,
                // and both get the "already added" warning.
                if (AddVehicleToTacho(frm.IdMO) >= 0)
                {
                    TorlafenMessageBox.Show(LC.Localizer["Tacho.VehicleAddedToTacho"],
                                     LC.Localizer["Messages.Info"],
                                     MessageBoxButtons.OK, MessageBoxIconA.Information);
                }
                else
                {
                    TorlafenMessageBox.Show("Ten pojazd jest już dodany do usługi. Wybierz inny pojazd z niebieską ikoną", LC.Localizer["Messages.Info"],
                        MessageBoxButtons.OK, MessageBoxIconA.Warning);
                }
            }

        }

        /// <summary>
        /// to wykorzystanie funkcji CheckVeicle z AddOneVehile - dodwanie nowego pojazdu do usługi
        /// </summary>
        private bool CheckVehicle(int idMo)
        {
            // Returns false and warns when the picked id is already in the service list, so the
            // picker does not accept it.
            if (RedCarsList.Contains(idMo))
            {
                TorlafenMessageBox.Show("Ten pojazd jest już dodany do usługi. Wybierz inny pojazd z niebieską ikoną", LC.Localizer["Messages.Info"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }
            return true;
        }


        /// <summary>
        /// sparwdzam, jakie pojazdy juz sa w usłudze
        /// </summary>
        private List<int> ReadTachoVehicles()
        {
            // Returns every idMO in TachoVehicleStatus, or null after logging a SqlException; the
            // connection is always unlocked in finally.
            List<int> carsList = new List<int>();
            SqlStmt stmt = null;
            SqlConnection connection = AGS.SqlConn;
            try
           {
                stmt = new SqlStmt(connection);
                stmt.InitQuery();
                stmt.Append(@" SELECT idMO FROM TachoVehicleStatus ");
                stmt.PrepareQuery();
                stmt.Execute();
                while (stmt.Read())
                {
                    carsList.Add(stmt.GetInt32(0));
                }
                stmt.CloseReader();
                stmt.Close();
            }
            catch (SqlException ex)
            {
                stmt.Close();
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, ex);
                return null;
            }
            finally
            {
                if (stmt != null)
                    stmt.Close();
                AGS.SqlConnMgr.Unlock(connection);
            }

            return carsList;
        }

        /// <summary>
        /// dodawanie nowego pojazdu do usługi
        /// </summary>
        private int AddVehicleToTacho(int idMO)
        {
            // Stays -1 unless the stored procedure completes.
            int result = -1;
            SqlConnection connection = null;
            try
            {
                connection = AGS.SqlConn;
                SqlCommand cmd = connection.CreateCommand();
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "[dbo].[addTachoVehicle]";
                // Declared first so Parameters[0] below reads the procedure's return value.
                cmd.Parameters.Add("@id", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                cmd.Parameters.Add("@idMO", SqlDbType.Int).Value = idMO;
                cmd.Parameters.Add("@lastLoadDate", SqlDbType.DateTime).Value = DBNull.Value;
                // Next load is local midnight two days ahead converted to UTC; at UTC+1, today's
                // midnight plus two days becomes 23:00 UTC on the day before.
                cmd.Parameters.Add("@nextLoadDate", SqlDbType.DateTime).Value = DateTime.Now.Date.AddDays(2).ToUniversalTime();
                cmd.Parameters.Add("@status", SqlDbType.Int).Value = 0;
                cmd.ExecuteNonQuery();
                // The return value is the result; the caller treats zero or above as added.
                result = (Int32)cmd.Parameters[0].Value;
            }
            catch (Exception ex)
            {
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, ex);
                // Any exception, not just SQL ones, is logged and reported as -1.
                return -1;
            }
            finally
            {
                AGS.SqlConnMgr.Unlock(connection);
            }
            return result;
        }

        /// <summary>
        /// After generation the detail add, edit and delete buttons are replaced by the general
        /// Details button.
        /// </summary>
        protected override void StopGenerate(bool successful)
        {
            base.StopGenerate(successful);
            ButtonsMask = EToolbarItems.AccCostEditElements |
                        EToolbarItems.AccCostTbEditElements |
                        EToolbarItems.Edit |
                        EToolbarItems.Details;
            EnableButtons(ButtonsMask);
        }

        /// <summary>
        /// Called from the dictionary form; reloads the combo, then the current table's card data.
        /// </summary>
        public void RefreshCompanyCards()
        {
            //Reload items in combobox
            ComboCompanyCard_AddItems();
            mTacho1Table.RefreshCompanyCards();                          
        }

        /// <summary>
        /// Rebuilds the combo from the company-card cache; if that cache is not found the combo is
        /// left empty.
        /// </summary>
        private void ComboCompanyCard_AddItems()
        {      
             //remove all items
              ComboBoxExCompanyCards.Items.Clear();

            // Both the item list and the toolbar subitems are cleared so no previous card remains.
            ComboBoxExCompanyCards.SubItems.Clear();
            Torlafen.Kernel.DictTachoCompanyCardsCache cache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.TACHO_COMPANY_CARDS_DICTIONARY_004604020000) as DictTachoCompanyCardsCache;
            if(cache == null)
                return;
            foreach (DictTachoCompanyCardsObj company in cache.Items)
            {
                ComboBoxExCompanyCards.Items.Add(company);
            }
            
        }

        /// <summary>
        /// Showing reloads the cards and clears the selection before the combo appears, so the user
        /// must pick one explicitly.
        /// </summary>
        void mTacho1Table_OnVisibilityChangeComboCompany(bool isVisible)
        {
            if (isVisible)
            {
                       
                ComboCompanyCard_AddItems();
                ComboBoxExCompanyCards.SelectedIndex = -1;
                ComboBoxExCompanyCards.Visible = isVisible;
                ToolBar.Refresh();

                // Screen position of the form's location shifted 500 pixels right, e.g. (100, 50)
                // on screen becomes (600, 50).
                Point p = this.PointToScreen(this.Location);
                p.X += 500;
                Tooltips.ShowTooltip(this.ComboBoxExCompanyCards, p);
            }
            else
            {
                // Hides the prompt shown with the combo before the combo itself disappears.
                Tooltips.HideTooltip();
                ComboBoxExCompanyCards.Visible = isVisible;
                ToolBar.Refresh();                             
            }
        }
          
        

        protected override void OnGenerateReport(object sender, EventArgs e)
        {          
            base.OnGenerateReport(sender, e);
            // Each generation hides the company-card combo and its tooltip after the base
            // generation runs.
            mTacho1Table_OnVisibilityChangeComboCompany(false);

        }

    }
}
