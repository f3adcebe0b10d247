/*
 * Edits one vehicle handover protocol, either outward or inward, and saves it or saves and prints
 * it. The constructor builds the controls, localizes them, loads ProtocolCfg and hides panels. The
 * caller must then call InitContent, which fills the equipment list and the worker and MPK combos
 * from caches, before SetContent. ShowDocument looks items up in those combos, so they must
 * already be filled. For a new document the form proposes defaults and reads the odometer and fuel
 * level from database functions; for an existing one it shows the stored values. Save and Print
 * both run CheckData, which copies the controls into mActDoc before mActDoc.Save().
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using DevComponents.DotNetBar;
using System.Linq;

using Torlafen.LangTools;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.CommonComp;
using FentaTo.Log;

using Logs = FentaTo.Log.Logs;
using System.Data.SqlClient;
using Torlafen.DBTools;

namespace Torlafen.FleetMgr
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    public partial class FPropDocs : Form, ILocalizable
    {
        #region class members
        /// <summary>
        /// Document being edited; assigned at the end of ShowDocument and filled by CheckData
        /// before saving.
        /// </summary>
        BasePropertyDoc mActDoc;
        /// <summary>
        /// Vehicle of the document; used to re-read meter and fuel when the date changes, and
        /// passed to the print preview.
        /// </summary>
        BaseVehicle mActVehicle;
        /// <summary>
        /// Protocol settings that switch fields on or off (Counter, FuelLevel, Mpk, AutoNumber) and
        /// supply the default city and damage list.
        /// </summary>
        ProtocolCfg mConfig = new ProtocolCfg();
        #endregion //class members

        #region public methods
        /// <summary>
        /// When shortMode is true, the notes, equipment, MPK and damages panels are hidden and the
        /// window shrinks to match.
        /// </summary>
        public FPropDocs(bool shortMode)
        {
            InitFPropDocs(shortMode);
        }

        public FPropDocs()
        {
            InitFPropDocs(false);
        }

        /// <summary>
        /// Shared by both constructors. LoadCfg runs before SetWindowLayout, and both run before
        /// any content is shown, so mConfig is ready when ShowDocument reads it.
        /// </summary>
        void InitFPropDocs(bool shortMode)
        {
            InitializeComponent();
            Localize();
            mConfig.LoadCfg();
            SetWindowLayout(shortMode);

            // Warning marks
            LabelMeterWarning.Text = "!";
            LabelFuelLevelWarning.Text = "!";
            // The red "!" labels get their warning tooltips once here; SetMeterWarning and
            // SetFuelLevelWarning later only toggle the labels' visibility.
            superTooltip1.SetSuperTooltip(LabelMeterWarning, 
                new SuperTooltipInfo(
                LC.Localizer["FleetMgr.LabelMeterWarningTitle"], 
                "", 
                LC.Localizer["FleetMgr.LabelMeterWarningHint"], 
                null, 
                null, eTooltipColor.Red ));
            superTooltip1.SetSuperTooltip(LabelFuelLevelWarning, 
                new SuperTooltipInfo(
                LC.Localizer["FleetMgr.LabelFuelLevelWarningTitle"], 
                "", 
                LC.Localizer["FleetMgr.LabelFuelLevelWarningHint"], 
                null, 
                null, eTooltipColor.Red ));
            // Both warnings start hidden, and the input boxes get their green tooltips.
            SetMeterWarning(false);
            SetFuelLevelWarning(false);
        }

        public void Localize()
        {
            // With no localizer the designer's Polish texts stay in place.
            if (LC.Localizer != null)
            {
                Text = LC.Localizer["FleetMgr.FPropDocsTitle"];
                BLineDocType.Text = LC.Localizer["FleetMgr.FpdBLineDocType"];
                BLineHeader.Text = LC.Localizer["FleetMgr.FpdBLineHeader"];
                BLineVehicle.Text = LC.Localizer["FleetMgr.FpdBLineVehicle"];
                LabelNrProtok.Text = LC.Localizer["FleetMgr.FpdLabelNrProtok"];
                LabelDate.Text = LC.Localizer["FleetMgr.FpdLabelDate"];
                LabelPlace.Text = LC.Localizer["FleetMgr.FpdLabelPlace"];
                LabelSupervisor.Text = LC.Localizer["FleetMgr.FpdLabelSupervisor"];
                LabelWorker.Text = LC.Localizer["FleetMgr.FpdLabelWorker"];
                BLineWorker.Text = LC.Localizer["FleetMgr.FpdBLineWorker"];
                LabelMeter.Text = LC.Localizer["FleetMgr.FpdLabelMeter"];
                LabelEquipment.Text = LC.Localizer["FleetMgr.FpdLabelEquipment"];
                LabelInfo.Text = LC.Localizer["FleetMgr.FpdLabelInfo"];
                BtnPrint.Text = LC.Localizer["FleetMgr.BtnSavePrint"];
            }
        }

        /// <summary>
        /// Must run before SetContent, because ShowDocument and SelectWorker only find items that
        /// were added here.
        /// </summary>
        public void InitContent()
        {
            FillListVehEquip();
            FillWorkersCombobox();
            FillMpk();
        }

        /// <summary>
        /// ShowDocument runs while mActVehicle still holds its old value, which is null on the
        /// first call. The date change it makes therefore does not trigger a second meter and fuel
        /// read through OnTextChanged.
        /// </summary>
        public void SetContent(BasePropertyDoc doc, BaseVehicle veh)
        {
            ShowDocument(doc);
            mActVehicle = veh;
        }
        #endregion //public methods

        #region private methods
        void FillListVehEquip()
        {
            ListVehEquip.BeginUpdate();
            ListVehEquip.Clear();

            // Each equipment item is added unchecked; ShowDocument later checks the ones stored in
            // the document or its previous document.
            VehicleEquipmentCache c = AGS.CacheMgr.GetCache(CardFiles.DictVehicleEquipment) as VehicleEquipmentCache;
            if (c == null)
            {
                return;
            }
            foreach (VehicleEquipmentObj p in c.Items)
            {
                ListVehEquip.Add(p, false);
            }
            ListVehEquip.EndUpdate();
        }

        void FillMpk()
        {
            // Items are appended without clearing, so the combo holds one entry per cache item
            // only if this runs once per form.
            DictMPKCache c = AGS.CacheMgr.GetCache(CardFiles.DictMPK) as DictMPKCache;
            if (c == null)
            {
                return;
            }
            foreach (DictMPKObj p in c.Items)
            {
                CBoxMPK.Items.Add(p);
            }
        }

        void ShowDocument(BasePropertyDoc doc)
        {
            // Only EDocOut gets the outward title; every other type value is shown as inward.
            EDocType docType = (EDocType)doc.DocType.Value;
            LabelXDocType.Text = (docType == EDocType.EDocOut) ? LC.Localizer["FleetMgr.FpdRBDocOut"] : LC.Localizer["FleetMgr.FpdRBDocIn"];            

            WorkersCache cache = AGS.CacheMgr.GetCache(CardFiles.HRMWorkers) as WorkersCache;
            // If the workers cache is missing, the method returns here, before any of the fields
            // below or mActDoc are set.
            if (cache == null)
            {
                return;
            }
            WorkerCacheObj supervisor = cache.TryGetItem(doc.IdSupervisor.Value);
            if (supervisor != null)
            {
                TBoxSupervisor.Text = supervisor.ToString();
            }
            // The worker can be chosen only on a new outward document; in every other case the
            // worker comes from the document or its previous document.
            CBWorkers.Enabled = doc.IsNewDoc && doc.DocType.Value == (int)EDocType.EDocOut;

            TBoxMeter.Enabled = mConfig.Counter;
            TBFuelLevel.Enabled = mConfig.FuelLevel;
            CBoxMPK.Enabled = mConfig.Mpk && docType == EDocType.EDocOut;

            // Place default chain: first the configured city, then the previous document's place,
            // then, if the box is still empty, the city of the supervisor's owning org unit.
            if (doc.IsNewDoc)
            {
                TPickerDate.Value = DateTime.Now;
                TBoxPlace.Text = mConfig.City;
                if (doc.PrevDoc != null)
                {
                    TBoxPlace.Text = doc.PrevDoc.Place.Value;
                    SelectWorker(doc.PrevDoc.IdWorker.Value);
                    ListVehEquip.CheckItems(doc.PrevDoc.IdEquipment);
                }

                if (TBoxPlace.Text.Length == 0 && supervisor != null)
                {
                    OrgUnitCache orgcache = AGS.CacheMgr.GetCache(CardFiles.SysOrgUnits) as OrgUnitCache;
                    if (orgcache != null)
                    {
                        OrgUnitObj orgunit = orgcache.TryGetItem(supervisor.IdOwner);
                        if (orgunit != null)
                        {
                            TBoxPlace.Text = orgunit.City;
                        }
                    }
                }

                // With auto numbering the proposed number cannot be edited; otherwise it is only a
                // suggestion.
                if (mConfig.AutoNumber)// Auto-increment TBoxDocNrTxt
                {
                    TBoxDocNrTxt.Enabled = false; 
                }
                else
                {
                    TBoxDocNrTxt.Enabled = true;
                }
                // GetMax is called in both cases, so a manual number box also starts with the next
                // free number.
                TBoxDocNrTxt.Text = GetMax();
                // The picker was set to now above, so the meter and fuel level are read for the
                // current time from the document's measure object.
                SetMeter(doc.IdMeasureObject.Value);
                SetFuelLevel(doc.IdMeasureObject.Value);
            }
            else
            {
                TBoxDocNrTxt.Text = doc.DocNrTxt.Value;
                TBoxDocNrTxt.Enabled = false;
                // Dates are stored in UTC (see CheckData) and shown in local time.
                TPickerDate.Value = doc.Date.Value.ToLocalTime();
                TBoxPlace.Text = doc.Place.Value;
                SelectWorker(doc.IdWorker.Value);
                if(!doc.IdMpk.IsNull)
                    SelectMpk(doc.IdMpk.Value);
                // The MPK of a saved document is shown but cannot be changed.
                CBoxMPK.Enabled = false;
                TBoxMeter.Text = doc.ToString(doc.Meter);
                TBFuelLevel.Text = doc.ToString(doc.FuelLevel);
                TBoxInfo.Text = doc.ToString(doc.Info);
                ListVehEquip.CheckItems(doc.IdEquipment);
            }
            mActDoc = doc;
        }

        /// <summary>
        /// Linear search by Index. If nothing matches, the current selection is kept.
        /// </summary>
        void SelectMpk(int IdMpk)
        {
            foreach (var o in CBoxMPK.Items)
            {
                if (((DictMPKObj)o).Index == IdMpk)
                {
                    CBoxMPK.SelectedItem = o;
                    return;
                }
            }
        }

        /// <summary>
        /// Finds the worker by Index among the non-archived workers loaded by FillWorkersCombobox.
        /// An archived or unknown id leaves the selection unchanged.
        /// </summary>
        void SelectWorker(int idWorker)
        {
            foreach (var o in CBWorkers.Items)
            {
                if (((WorkerCacheObj)o).Index == idWorker)
                {
                    CBWorkers.SelectedItem = o;
                    return;
                }
            }
        }

        /// <summary>
        /// Returns the odometer reading of the measure object at the given UTC time from
        /// dbo.GetOdometerNoSynch, or -1 when the function returns NULL or an SqlException occurs.
        /// In the error case the exception is logged.
        /// </summary>
        float GetOdometer(int idVehicle, DateTime dt)
        {
            SqlStmt st = null;
            SqlConnection cn = AGS.SqlConn;
            float res = -1;
            try
            {
                st = new SqlStmt(cn);
                st.InitQuery();
                st.AddParameter("@idMO", SqlDbType.Int, idVehicle);
                st.AddParameter("@time", SqlDbType.DateTime, dt);
                st.Append("  SELECT dbo.GetOdometerNoSynch(@idMO, @time)  ");
                st.PrepareQuery();
                st.Execute();

                if (st.Read())
                {
                    // The SQL result is read as a float; NULL maps to the same -1 as an error, so
                    // callers cannot tell the two apart.
                    res = st.IsNull(0) ? -1 : (float)st.GetFloat(0);
                }
                st.Close();
            }
            catch (SqlException err)
            {
                st.Close();
                Logs.Log(Logs.LogLevel.Error, err);
                return -1;
            }
            finally
            {
                if (st != null)
                    st.Close();
            }
            return res;
        }

        /// <summary>
        /// Proposes the next document number as MAX(docNr) + 1 over all property documents. For
        /// example, a maximum of 41 gives "42".
        /// </summary>
        string GetMax()
        {
            int result = 0;
            SqlStmt st = null;
            try
            {
                st = new SqlStmt(AGS.SqlConn);
                st.InitQuery();
                st.Append("SELECT MAX(docNr) FROM FMPropertyDoc ");
                st.PrepareQuery();
                st.Execute();
                if (st.Read())
                {
                    result = st.GetInt32(0, 0);
                    result++;
                }
                st.Close();
            }
            finally
            {
                if (st != null)
                    st.Close();
            }
            return result.ToString();
        }

        void FillWorkersCombobox()
        {
            CBWorkers.Items.Clear();
            CBWorkers.Text = "";

            WorkersCache cache = AGS.CacheMgr.GetCache(CardFiles.HRMWorkers) as WorkersCache;
            if (cache == null)
            {
                return;
            }
            // Archived workers are left out. The combo is Sorted, so items appear alphabetically
            // rather than in cache order.
            CBWorkers.Items.AddRange(
                cache.Items.Where(
                    x => !x.IsArchived)
                    .ToArray());
            // Clears any selection so that CheckData rejects the form until a worker is chosen.
            CBWorkers.SelectedIndex = -1;
        }

        private void CBWorkers_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Shared handler for the date picker and every text box; the sender is identified by its
        /// lower-cased control name.
        /// </summary>
        private void OnTextChanged(object sender, EventArgs e) 
        {
            DateTimePicker pickerDate = sender as DateTimePicker;
            if (pickerDate != null)
            {
                // A new date re-reads meter and fuel level for that time. This happens only after
                // SetContent has assigned the vehicle.
                if ((pickerDate.Name.ToLower().Equals("tpickerdate")) && (mActVehicle != null))
                {
                    SetMeter(mActVehicle.IdMeasureObject.Value);
                    SetFuelLevel(mActVehicle.IdMeasureObject.Value);
                }
            }
            TextBox tbox = sender as TextBox;
            if (tbox != null)
            {
                // Typing anything other than "-" clears the warning. The "-" written by
                // SetMeterWarning(true) fires this handler too, but leaves the warning in place.
                if (tbox.Name.ToLower().Equals("tboxmeter") && !tbox.Text.Equals("-"))
                {
                    SetMeterWarning(false);
                }
                if (tbox.Name.ToLower().Equals("tbfuellevel") && !tbox.Text.Equals("-"))
                {
                    SetFuelLevelWarning(false);
                }

            }
        }

        void ListVehEquip_ItemChecked(object sender, ItemCheckedEventArgs e)
        {

        }

        private void saveCancelLogo1_ClickHelp(object sender, EventArgs e)
        {
                AGS.ShowHelp(this, "FPropDocs");
                  
        }

        /// <summary>
        /// Setting DialogResult to None keeps the dialog open after a failed check or save, so the
        /// user can correct the fields.
        /// </summary>
        private void saveCancelLogo1_ClickSave(object sender, EventArgs e)
        {
            if (SaveDocument())
            {
                DialogResult = DialogResult.OK;
            }
            else
            {
                DialogResult = DialogResult.None;
            }
        }

        private void saveCancelLogo1_ClickCancel(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Save runs only if CheckData succeeds, because &amp;&amp; short-circuits.
        /// </summary>
        bool SaveDocument()
        {
            return CheckData(mActDoc) && mActDoc.Save();
        }
        
        /// <summary>
        /// Validates in screen order, writing each field into doc as soon as it passes. An early
        /// return therefore leaves the fields before it already updated. Each failure shows a
        /// warning and returns false.
        /// </summary>
        bool CheckData(BasePropertyDoc doc)
        {
            if (TBoxDocNrTxt.Text.Length <= 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["FleetMgr.ErrDocNrTxt"], 
                    LC.Localizer["Messages.Warning"], MessageBoxButtons.OK,
                    MessageBoxIconA.Warning);
                return false;
            }
            doc.DocNrTxt = TBoxDocNrTxt.Text.Trim();
            // Under auto numbering the numeric docNr must parse as an int; without it docNr is
            // stored as NULL and only the text number is kept.
            doc.DocNr = mConfig.AutoNumber? Convert.ToInt32(TBoxDocNrTxt.Text.Trim()) : SqlInt32.Null;

            doc.Date = TPickerDate.Value.ToUniversalTime();
            doc.DateCreate = DateTime.Now.ToUniversalTime();

            if (TBoxPlace.Text.Length <= 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["FleetMgr.ErrPlace"],
                    LC.Localizer["Messages.Warning"], MessageBoxButtons.OK,
                    MessageBoxIconA.Warning);
                return false;
            }
            doc.Place = TBoxPlace.Text.Trim();

            
            // A SelectedIndex below 0 means no worker was chosen.
            if (CBWorkers.SelectedIndex <  0)
            {
                TorlafenMessageBox.Show(LC.Localizer["FleetMgr.ErrWorker"],
                   LC.Localizer["Messages.Warning"], MessageBoxButtons.OK,
                   MessageBoxIconA.Warning);
                return false;
            }
            doc.IdWorker = ((WorkerCacheObj)CBWorkers.SelectedItem).Index;

            if (TBoxMeter.Text.Length <= 0)
            {
                doc.Meter = SqlSingle.Null;
            }
            else
            {
                try
                {
                    // Convert.ToSingle parses using the current culture. A "-" placed by a warning
                    // cannot be parsed and blocks saving until a number is entered.
                    doc.Meter = Convert.ToSingle(TBoxMeter.Text);
                }
                catch (Exception)
                {
                    TorlafenMessageBox.Show(LC.Localizer["FleetMgr.ErrMeter"],
                    LC.Localizer["Messages.Warning"], MessageBoxButtons.OK,
                    MessageBoxIconA.Warning);
                    return false;
                }
            }
            if (TBFuelLevel.Text.Length <= 0)
            {
                doc.FuelLevel = SqlSingle.Null;
            }
            else
            {
                try
                {
                    doc.FuelLevel = Convert.ToSingle(TBFuelLevel.Text);
                }
                catch (Exception)
                {
                    TorlafenMessageBox.Show(LC.Localizer["FleetMgr.ErrFuelLevel"],
                    LC.Localizer["Messages.Warning"], MessageBoxButtons.OK,
                    MessageBoxIconA.Warning);
                    return false;
                }
            }
            // An empty notes box is stored as NULL instead of an empty string.
            doc.Info = TBoxInfo.Text.Length <= 0 ? SqlString.Null : TBoxInfo.Text;
            doc.IdEquipment = ListVehEquip.CheckedItemsLst().ToArray();
            doc.IdEquipmentCnt = ListVehEquip.CheckedCount;

            // With no MPK selected, doc.IdMpk keeps whatever value it already had.
            if (CBoxMPK.SelectedIndex >= 0)
                doc.IdMpk = ((DictMPKObj)CBoxMPK.SelectedItem).Index;

            return true;
        }

        /// <summary>
        /// Same checks and save as the Save button. After a successful save the save button is
        /// disabled, the preview is shown modally, and the form then closes with OK.
        /// </summary>
        private void BtnPrint_Click(object sender, EventArgs e)
        {
            if (CheckData(mActDoc))
            {
                if (mActDoc.Save())
                {
                    saveCancelLogo1.ButtonSaveEnabled = false;
                    FPrintPreview printPreview = new FPrintPreview();
                    printPreview.SetContent(mActDoc, mActVehicle);
                    printPreview.ShowDialog();
                    DialogResult = DialogResult.OK;
                }
            }
        }

        private void BtnAddDamage_Click(object sender, EventArgs e)
        {
            // The dialog starts from the configured damage list and the current notes text; only
            // OK replaces the notes with its lines.
            FDamageList fDamageList = new FDamageList(mConfig.DamageList, TBoxInfo.Text);
            if (fDamageList.ShowDialog() == DialogResult.OK)
            {
                TBoxInfo.Lines = fDamageList.DescList;
            }
        }

        void SetWindowLayout(bool shortMode)
        {
            if (shortMode)
            {
                HidePanel(InformationPanel);
                HidePanel(EquipmentPanel);
                HidePanel(VehicleOtherDataPanel);
                HidePanel(DamagesPanel);
            }
            else
            {
                // A database whose name contains "diagnosis" (case-insensitive) keeps the damages
                // panel and hides the notes panel; any other database does the opposite.
                bool isDiagnosisDatabase = AGS.CurrentDBName.ToLower().Contains("diagnosis");
                if (isDiagnosisDatabase)
                {
                    HidePanel(InformationPanel);
                }
                if (!isDiagnosisDatabase)
                {
                    HidePanel(DamagesPanel);
                }
            }
        }

        /// <summary>
        /// The new size is taken before hiding, and the form shrinks by the panel's height. The
        /// panels are bottom-docked, so the rest of the layout stays in place. Short mode removes
        /// 108 + 135 + 32 + 43 = 318 pixels.
        /// </summary>
        void HidePanel(Panel panel)
        {
            Size newSize = new Size(Size.Width, Size.Height - panel.Height);
            panel.Visible = false;
            Size = newSize;
        }

        void SetMeterWarning(bool isWarning)
        {
            LabelMeterWarning.Visible = isWarning;
            if (isWarning)
            {
                // A warning also overwrites the box with "-", replacing the number SetMeter just
                // wrote.
                superTooltip1.SetSuperTooltip(TBoxMeter, new SuperTooltipInfo(LC.Localizer["FleetMgr.LabelMeterWarningTitle"], "", LC.Localizer["FleetMgr.LabelMeterWarningHint"], null, null, eTooltipColor.Red));
                TBoxMeter.Text = "-";
            }
            else
            {
                superTooltip1.SetSuperTooltip(TBoxMeter, new SuperTooltipInfo(LC.Localizer["FleetMgr.LabelMeterTitleOK"], "", LC.Localizer["FleetMgr.LabelMeterHintOK"], null, null, eTooltipColor.Green));
            }
        }

        void SetFuelLevelWarning(bool isWarning)
        {
            LabelFuelLevelWarning.Visible = isWarning;
            if (isWarning)
            {
                superTooltip1.SetSuperTooltip(TBFuelLevel, new SuperTooltipInfo(LC.Localizer["FleetMgr.LabelFuelLevelWarningTitle"], "", LC.Localizer["FleetMgr.LabelFuelLevelWarningHint"], null, null, eTooltipColor.Red));
                TBFuelLevel.Text = "-";
            }
            else
            {
                superTooltip1.SetSuperTooltip(TBFuelLevel, new SuperTooltipInfo(LC.Localizer["FleetMgr.LabelFuelLevelTitleOK"], "", LC.Localizer["FleetMgr.LabelMeterHint"], null, null, eTooltipColor.Green));
            }
        }
        /// <summary>
        /// The text is written before SetMeterWarning is called. In the other order, the
        /// TextChanged handler would clear the warning again. For example, an odometer of -1 is
        /// formatted as "-1", then the warning shows and the box becomes "-".
        /// </summary>
        void SetMeter(int idmo)
        {
            if (mConfig.Counter)
            {
                float odo = GetOdometer(idmo, TPickerDate.Value.ToUniversalTime());
                TBoxMeter.Text = odo.ToString("F0");
                SetMeterWarning(odo <= 0);
            }
            else
            {
                // With the counter disabled in the config, the box is emptied, and CheckData
                // stores the meter as NULL.
                TBoxMeter.Text = "";
            }
        }

        void SetFuelLevel(int idmo)
        {
            if (mConfig.FuelLevel)
            {
                // Works like SetMeter: any result of 0 or less, including the -1 error value,
                // raises the warning.
                float fl = GetFuelLevel(idmo, TPickerDate.Value.ToUniversalTime());
                TBFuelLevel.Text = fl.ToString("F0");
                SetFuelLevelWarning(fl <= 0);
            }
            else
            {
                TBFuelLevel.Text = "";
            }
        }

        /// <summary>
        /// Reads fuelStop from fuelUsage2 over the 24 hours ending at the given UTC time. Only a
        /// result boxed as System.Single (an SQL real) is used; anything else returns -1.
        /// </summary>
        float GetFuelLevel(int idmo, DateTime start)
        {
            float res = -1f;
            SqlConnection cn = null;
            try
            {
                string statement = @" SELECT fuelStop FROM fuelUsage2(NULL, @idMo, @start, @stop, 0, 1)  ";
                cn = AGS.SqlConn;
                SqlCommand cmd = cn.CreateCommand();
                cmd.CommandText = statement;
                cmd.Parameters.Add("@idMo", SqlDbType.Int).Value = idmo;
                cmd.Parameters.Add("@start", SqlDbType.DateTime).Value = start.AddDays(-1);
                cmd.Parameters.Add("@stop", SqlDbType.DateTime).Value = start;

                object val = cmd.ExecuteScalar();
                if (val != null && val is float)
                {
                    res = (float)val;
                }
            }
            catch (SqlException err)
            {
                Logs.Log(Logs.LogLevel.Error, err);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + err.Message,
                       LC.Localizer["Messages.SqlError"],
                       MessageBoxButtons.OK, MessageBoxIconA.Error);

                // Unlike GetOdometer, a database error is also shown to the user, not only logged.
                return -1;
            }
            finally
            {
                // The shared connection is handed back to the connection manager on every path,
                // including the error return above.
                if (cn != null) AGS.SqlConnMgr.Unlock(cn);
            }
 
            return res;
        }
        #endregion //private methods
    }
}
