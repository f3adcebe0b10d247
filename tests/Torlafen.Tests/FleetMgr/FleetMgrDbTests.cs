/*
 * Exercises the fleet module's windows and data classes against a SQL Server database that one
 * fixture instance serves to every test of the class. The constructor makes sure a vehicle "FLEET
 * 1" exists, with fuel card CARD-77 and registration WX 1234, which the import tests match. It
 * then sets the state the program holds after login: connection string, cache connection, cache
 * manager built on it, the user read from the database, localizer and silenced message boxes.
 * Dispose clears that state. Windows open through Open as the main form opens them, and their
 * private fields and handlers are reached with Field and Call. Tests that count rows first delete
 * the rows they count, because data persists between tests.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Torlafen.FleetMgr;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Tests.Kernel;
using Torlafen.Tests.SqlServer;
using Xunit;

namespace Torlafen.Tests.FleetMgr
{
    /// <summary>
    /// The fleet module (022) against the SQL stand-in loaded with db/: its windows come from
    /// MInf.ModInfo's FormFactory as MainForm.RunFromFormInfo opens them, with the state the program
    /// holds after login (connection string, cache connection and cache manager, the user).
    /// </summary>
    public class FleetMgrDbTests : IClassFixture<SqlServerFixture>, IDisposable
    {
        readonly SqlServerFixture mSql;
        /// <summary>
        /// idMeasureObject of "FLEET 1", the vehicle every test saves against.
        /// </summary>
        readonly int mVehicle;

        public FleetMgrDbTests(SqlServerFixture sql)
        {
            mSql = sql;
            // One vehicle of the seeded unit, as the card files would have added it.
            mVehicle = Scalar("SELECT idMeasureObject FROM MeasureObjects WHERE name = 'FLEET 1'");
            if (mVehicle == 0)
            {
                Exec("INSERT INTO MeasureObjects (name, type, archived, idOwner, fuelCard, registrationNr) VALUES ('FLEET 1', 1, 0, 1, 'CARD-77', 'WX 1234')");
                mVehicle = Scalar("SELECT idMeasureObject FROM MeasureObjects WHERE name = 'FLEET 1'");
            }
            AGS.SqlConnMgr.ConnectionString = sql.ConnectionString();
            // The cache connection must exist before SpecCacheMngr is built on it.
            AGS.CacheConn = AGS.SqlConnMgr.GetCacheConnection();
            AGS.CacheMgr = new SpecCacheMngr(AGS.CacheConn);
            AGS.Glob.User = new UserInfo(SqlServerFixture.Login, SqlServerFixture.Password);
            // ReadUserData loads the user's id, which the property documents use as
            // AGS.Glob.User.IdUser.
            Assert.True(AGS.Glob.User.ReadUserData());
            LC.Localizer = new TorlafenLocalizer(Path.Combine(RepoFiles.ClientDir, "lng"), "Polish");
            TorlafenMessageBox.NoShow = true;
        }

        /// <summary>
        /// Clears the globals set in the constructor so no later test sees this class's user or
        /// cache.
        /// </summary>
        public void Dispose()
        {
            TorlafenMessageBox.NoShow = false;
            AGS.Glob.User = null;
            AGS.CacheMgr = null;
            AGS.CacheConn = null;
            AGS.SqlConnMgr.CloseAll();
        }

        int Scalar(string sql)
        {
            using (var c = new SqlConnection(mSql.ConnectionString()))
            {
                c.Open();
                object o = new SqlCommand(sql, c).ExecuteScalar();
                // A missing row and a NULL value both give 0, so a query for an absent row, or a
                // MAX or COUNT over nothing, doesn't throw.
                return o == null || o is DBNull ? 0 : Convert.ToInt32(o);
            }
        }

        void Exec(string sql)
        {
            using (var c = new SqlConnection(mSql.ConnectionString()))
            {
                c.Open();
                new SqlCommand(sql, c).ExecuteNonQuery();
            }
        }

        static T Field<T>(object o, string name)
        {
            // Looks up an instance non-public field on the object's runtime type; a wrong name
            // makes GetField return null and the call fail with NullReferenceException.
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        static object Call(object o, string name, params object[] args)
        {
            // Invokes a private handler; an exception thrown inside reaches the test wrapped in
            // TargetInvocationException.
            return o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, args);
        }

        /// <summary>A window of the module, as MainForm.RunFromFormInfo asks the FormFactory for it.</summary>
        static Form Open(string name)
        {
            // Single throws unless exactly one registered form has this name.
            FormInfo info = MInf.ModInfo.Forms.Single(f => f.UniqName == name);
            bool isNew;
            var form = (Form)MInf.ModInfo.FormFactory(info, out isNew);
            // A fresh window is required so leftover state from another test can't affect the
            // result.
            Assert.True(isNew);
            if (form is IFormInitialize)
                ((IFormInitialize)form).InitContent();
            return form;
        }

        [Fact]
        public void CounterReadingsAreAddedEditedAndListed()
        {
            Exec("DELETE FROM FMSyncCounter");
            using (var list = (FSyncCounter)Open("FSyncCounter"))
            {
                // FEditSync as the list's Add button opens it, for the chosen vehicle.
                using (var add = new FEditSync(mVehicle))
                {
                    Field<TextBox>(add, "TBoxCounter").Text = "12345";
                    // Index 1 of the counter type box, which the edit form must show again below.
                    Field<ComboBox>(add, "CBoxCounterType").SelectedIndex = 1;
                    Call(add, "okCancelLogo1_ClickOk", add, EventArgs.Empty);
                    Assert.Equal(DialogResult.OK, add.DialogResult);
                }
                list.SetContent(mVehicle);
                ListView rows = Field<ListView>(list, "LvCounters");
                // Decimal separators differ by culture, so a dot is turned into a comma before
                // comparing; the counter 12345 is listed with one decimal place.
                Assert.Equal("12345,0", rows.Items.Cast<ListViewItem>().Single().SubItems[2].Text.Replace('.', ','));
                Assert.Equal(SCTypesDict.Dict[DataTypes.SyncCounterTypes.scManual], rows.Items[0].SubItems[5].Text);

                // Edit reads the row again and saves the new state through modFMSyncCounter.
                var sync = new BaseSyncCounterRead();
                // Each row's Tag holds its BaseSyncCounter, whose id is read again into a fresh
                // object for the edit form.
                Assert.True(sync.Read(((BaseSyncCounter)rows.Items[0].Tag).IdSyncCounter.Value));
                using (var edit = new FEditSync(sync))
                {
                    // The edit form preselects the counter type stored with the reading.
                    Assert.Equal(1, Field<ComboBox>(edit, "CBoxCounterType").SelectedIndex);
                    Field<TextBox>(edit, "TBoxCounter").Text = "12400";
                    Call(edit, "okCancelLogo1_ClickOk", edit, EventArgs.Empty);
                    Assert.Equal(DialogResult.OK, edit.DialogResult);
                }
                list.SetContent(mVehicle);
                // The edit updates the same row: the counter is 12400 and the list still has one
                // item, rows being the same ListView that SetContent refills.
                Assert.Equal(12400, Scalar("SELECT counterF FROM FMSyncCounter"));
                Assert.Single(rows.Items);
            }
        }

        [Fact]
        public void NewCounterReadingIsEditedAndDeletedThroughTheSameObject()
        {
            Exec("DELETE FROM FMSyncCounter");
            var sync = new BaseSyncCounter { IdMeasureObject = mVehicle, ReadTime = DateTime.UtcNow, Counter = 500, IdSyncType = (int)DataTypes.SyncCounterTypes.scManual, IdCounterType = 1 };
            // AddSyncCounter stores the new id on the object, which lets ModSyncCounter and
            // DelSyncCounter below act on the same instance.
            Assert.True(sync.AddSyncCounter());
            Assert.Equal(Scalar("SELECT idSyncCounter FROM FMSyncCounter"), sync.IdSyncCounter.Value);
            sync.Counter = 600;
            Assert.True(sync.ModSyncCounter());
            Assert.Equal(600, Scalar("SELECT counterF FROM FMSyncCounter"));
            Assert.True(sync.DelSyncCounter());
            Assert.Equal(0, Scalar("SELECT COUNT(*) FROM FMSyncCounter"));
        }

        [Fact]
        public void CounterReadingWithoutAStateIsRefused()
        {
            Exec("DELETE FROM FMSyncCounter");
            using (var add = new FEditSync(mVehicle))
            {
                Field<TextBox>(add, "TBoxCounter").Text = "";
                Call(add, "okCancelLogo1_ClickOk", add, EventArgs.Empty);
                // Without a counter value the dialog isn't closed with OK, and no row is written.
                Assert.NotEqual(DialogResult.OK, add.DialogResult);
            }
            Assert.Equal(0, Scalar("SELECT COUNT(*) FROM FMSyncCounter"));
        }

        [Fact]
        public void RefuelIsAddedAndOneWithoutAmountRefused()
        {
            Exec("DELETE FROM FMVehicleExpenses");
            using (var f = (FAddRefuel)Open("FAddRefuel"))
            {
                // The vehicle is set before Show so the window loads that vehicle's refuels.
                f.IdMeasureObject = mVehicle;
                f.Show();
                // No amount: CheckData refuses before anything is written.
                Field<TextBox>(f, "TBoxRefuelValue").Text = "";
                Call(f, "OnBtnAddClick", f, EventArgs.Empty);
                Assert.Equal(0, Scalar("SELECT COUNT(*) FROM FMVehicleExpenses"));

                // The amount is typed in the current culture's format, the same format the form
                // parses.
                Field<TextBox>(f, "TBoxRefuelValue").Text = (45.5).ToString();
                // An empty odometer field doesn't stop the refuel from being saved.
                Field<TextBox>(f, "TBCounter").Text = "";
                Call(f, "OnBtnAddClick", f, EventArgs.Empty);
                Assert.Equal(1, Scalar("SELECT COUNT(*) FROM FMVehicleExpenses WHERE idEType = 1 AND idVehicle = " + mVehicle));
                ListView refuels = Field<ListView>(f, "LvRefuels");
                // The amount is listed with two decimals.
                Assert.Equal((45.5).ToString("F2"), refuels.Items.Cast<ListViewItem>().Single().SubItems[2].Text);
                f.Close();
            }
        }

        [Fact]
        public void CostsAndCountersAreImportedFromACsvFileThroughAllWizardPages()
        {
            Exec("DELETE FROM FMVehicleExpenses");
            Exec("DELETE FROM FMSyncCounter");
            string csv = Path.GetTempFileName();
            // Row one matches the vehicle by card and registration, row two names an unknown card
            // and plate, and row three has no amount.
            File.WriteAllLines(csv, new[]
            {
                "Karta;Nr rej;Data;Ilosc;Koszt;Licznik",
                "CARD-77;WX 1234;2026-11-05 10:00;50.5;300.00;12000",
                "CARD-00;ZZ 0000;2026-11-06 10:00;20;100;500",
                "CARD-77;WX 1234;2026-11-07 10:00;;90;12100",
            });
            try
            {
                using (var f = (FWizImport)Open("FWizImport"))
                {
                    // The source page as its file button leaves it after the file was chosen.
                    object source = Field<object>(f, "CanvSource");
                    // LoadFile reads the file into the source page; the file name box and
                    // FileChanged are then set as the file button would leave them.
                    Assert.True((bool)Call(source, "LoadFile", csv));
                    Field<TextBox>(source, "TBoxFileName").Text = csv;
                    source.GetType().GetProperty("FileChanged").SetValue(source, true);

                    var wizard = Field<DevComponents.DotNetBar.Wizard>(f, "WizardImport");
                    // Navigation starts from the source page so each NavigateNext runs the
                    // page-leaving checks in order.
                    wizard.SelectedPage = Field<DevComponents.DotNetBar.WizardPage>(f, "ImportSourcePage");
                    wizard.NavigateNext();
                    Assert.Same(Field<DevComponents.DotNetBar.WizardPage>(f, "ImportFilterPage"), wizard.SelectedPage);

                    // Columns: card, registration, date, amount, cost, counter.
                    object filter = Field<object>(f, "CanvFilter");
                    string[] combos = { "CBoxFuelCard", "CBoxVehicleRegNum", "CBoxRefuelDateTime", "CBoxRefuelValue", "CBoxRefuelCosts", "CBoxCounterState" };
                    for (int i = 0; i < combos.Length; i++)
                        Field<ComboBox>(filter, combos[i]).SelectedIndex = i;
                    wizard.NavigateNext();
                    // No cost-type column: every row is a refuel.
                    wizard.NavigateNext();
                    Assert.Same(Field<DevComponents.DotNetBar.WizardPage>(f, "ImportPreviewPage"), wizard.SelectedPage);
                    ListView preview = Field<ListView>(Field<object>(f, "CanvPreview"), "LvRecords");
                    // Only the first record is checked for import; the unknown vehicle and the
                    // missing amount leave the other two unchecked.
                    Assert.Equal(new[] { true, false, false }, preview.Items.Cast<ListViewItem>().Select(i => i.Checked).ToArray());
                    wizard.NavigateNext();
                    Assert.Same(Field<DevComponents.DotNetBar.WizardPage>(f, "ImportSummaryPage"), wizard.SelectedPage);

                    // The finish handler writes the checked records and closes the wizard with OK.
                    Call(f, "OnBtnFinishClick", wizard, new CancelEventArgs());
                    Assert.Equal(DialogResult.OK, f.DialogResult);
                }
                // Only the row whose vehicle was found and whose amount is a number is saved, with its
                // odometer reading from the same row.
                Assert.Equal(1, Scalar("SELECT COUNT(*) FROM FMVehicleExpenses WHERE idEType = 1 AND cost = 300 AND idVehicle = " + mVehicle));
                Assert.Equal(1, Scalar("SELECT COUNT(*) FROM FMVehicleExpenses"));
                // The odometer value 12000 from the imported row is stored as a counter reading
                // for the vehicle.
                Assert.Equal(12000, Scalar("SELECT counterF FROM FMSyncCounter WHERE idMeasureObject = " + mVehicle));
            }
            finally
            {
                File.Delete(csv);
            }
        }

        [Fact]
        public void ImportOpenedWithASavedSchemeMapsTheColumnsOfTheLoadedFile()
        {
            // The table is emptied so the scheme inserted next is the only one and its id can be
            // read with a plain SELECT.
            Exec("DELETE FROM ImportFilter");
            Exec("INSERT INTO ImportFilter (name, settings) VALUES ('Stacja', '<Settings><Positions>"
                + "<Position><Name>Karta</Name><Index>0</Index><PosType>1</PosType></Position>"
                + "<Position><Name>Data</Name><Index>2</Index><PosType>3</PosType></Position>"
                + "<Position><Name>Ilosc</Name><Index>3</Index><PosType>5</PosType></Position>"
                + "</Positions><FilterValues /></Settings>')");
            int idFilter = Scalar("SELECT idFilter FROM ImportFilter");
            string csv = Path.GetTempFileName();
            File.WriteAllLines(csv, new[] { "Karta;Nr rej;Data;Ilosc", "CARD-77;WX 1234;2026-11-05 10:00;50.5" });
            try
            {
                // As the fuel analysis window's import button opens it, with the scheme's id.
                using (var f = new FWizImport(idFilter))
                {
                    f.InitContent();
                    object source = Field<object>(f, "CanvSource");
                    Assert.True((bool)Call(source, "LoadFile", csv));
                    Field<TextBox>(source, "TBoxFileName").Text = csv;
                    source.GetType().GetProperty("FileChanged").SetValue(source, true);
                    var wizard = Field<DevComponents.DotNetBar.Wizard>(f, "WizardImport");
                    wizard.SelectedPage = Field<DevComponents.DotNetBar.WizardPage>(f, "ImportSourcePage");
                    wizard.NavigateNext();

                    object filter = Field<object>(f, "CanvFilter");
                    Assert.Equal("Stacja", Field<ComboBox>(filter, "CBoxImportFilter").Text);
                    // The scheme has positions for card, date and amount at columns 0, 2 and 3,
                    // and none for registration, so that box stays at -1.
                    Assert.Equal(new[] { 0, -1, 2, 3 }, new[] { "CBoxFuelCard", "CBoxVehicleRegNum", "CBoxRefuelDateTime", "CBoxRefuelValue" }
                        .Select(c => Field<ComboBox>(filter, c).SelectedIndex).ToArray());
                }
            }
            finally
            {
                File.Delete(csv);
            }
        }

        [Fact]
        public void PrintSettingsAreSavedAndReadBack()
        {
            // The settings window and ProtocolCfg both run with AGS.CurrentDBName set to the
            // fixture's database.
            AGS.CurrentDBName = SqlServerFixture.Database;
            using (var f = (FCarProtCfg)Open("FCarProtCfg"))
            {
                Field<TextBox>(f, "TBCity").Text = "Kraków";
                Field<TextBox>(f, "TBFormSymbol").Text = "F3.2/29";
                Field<CheckBox>(f, "CHBCarSchema").Checked = true;
                // OK saves the settings; ProtocolCfg then loads them in a new object, so the
                // values come from storage.
                Call(f, "okCancelLogo1_ClickOk", f, EventArgs.Empty);
            }
            var cfg = new ProtocolCfg();
            cfg.LoadCfg();
            Assert.Equal("Kraków", cfg.City);
            Assert.Equal("F3.2/29", cfg.FormNumber);
            Assert.True(cfg.ShowCarSchema);
            // The receivers shown by default when none were stored are saved with the rest.
            Assert.Equal(3, cfg.ReceiversList.Count);
        }

        [Fact]
        public void EquipmentDictionaryAddsRenamesAndDeletes()
        {
            var helper = new VehicleEquipmentHelper();
            Assert.True(helper.SaveValue("Gaśnica"));
            // The N prefix keeps the Polish letters in the comparison with the stored name.
            int id = Scalar("SELECT idEquipment FROM FMEquipment WHERE name = N'Gaśnica'");
            Assert.True(helper.ModValue(id, "Apteczka"));
            Assert.Equal(1, Scalar("SELECT COUNT(*) FROM FMEquipment WHERE name = N'Apteczka'"));
            Assert.True(helper.DelValue(id));
            Assert.Equal(0, Scalar("SELECT COUNT(*) FROM FMEquipment WHERE idEquipment = " + id));
        }
        [Fact]
        public void HandOverProtocolIsSavedWithTheWorkerPickedFromTheWorkersList()
        {
            // A new person whose id, from SCOPE_IDENTITY, also identifies the worker and is
            // compared with WorkerCacheObj.Index below.
            int worker = Scalar("INSERT INTO Persons (name, lastName, acronym, idCountry) VALUES ('Jan', 'Kierowca', 'JK', 1); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            // An unarchived WorkersNew row for the person, so the worker list can offer them.
            Exec("INSERT INTO WorkersNew (idUser, archived, idAppointment, idOwner) VALUES (" + worker + ", 0, 1, 1)");
            var vehicle = new BaseVehicle();
            // As FVehicleFleet.ShowDocument opens it for a new hand-over.
            using (var f = new FPropDocs(false))
            {
                f.InitContent();
                // A new hand-over document for the vehicle, issued by the logged-in user.
                f.SetContent(new BasePropertyDocSave(EDocType.PD_Wydanie, AGS.Glob.User.IdUser, mVehicle, null), vehicle);
                f.Show();
                var workers = Field<ComboBox>(f, "CBWorkers");
                workers.SelectedItem = workers.Items.Cast<WorkerCacheObj>().Single(w => w.Index == worker);
                // The document number may be filled in already; one is typed only when the box is
                // empty.
                if (Field<TextBox>(f, "TBoxDocNrTxt").Text.Length == 0)
                    Field<TextBox>(f, "TBoxDocNrTxt").Text = "P/47";
                Field<TextBox>(f, "TBoxPlace").Text = "Baza";
                // The vehicle has no readings yet ("-"): the odometer and the fuel are typed in.
                Field<Control>(f, "TBoxMeter").Text = "12500";
                Field<Control>(f, "TBFuelLevel").Text = "40";
                // The save handler must close the form with OK and write one document for this
                // worker and vehicle.
                Call(f, "saveCancelLogo1_ClickSave", f, EventArgs.Empty);
                Assert.Equal(DialogResult.OK, f.DialogResult);
            }
            Assert.Equal(1, Scalar("SELECT COUNT(*) FROM FMPropertyDoc WHERE idWorker = " + worker + " AND idMeasureObject = " + mVehicle));
            // Removes the document before the worker and the person it refers to.
            Exec("DELETE FROM FMPropertyDoc WHERE idWorker = " + worker + "; DELETE FROM WorkersNew WHERE idUser = " + worker + "; DELETE FROM Persons WHERE idUser = " + worker);
        }

        [Fact]
        public void HandOverProtocolWithEquipmentIsSavedPrintedAndDeleted()
        {
            var equipment = new VehicleEquipmentHelper();
            Assert.True(equipment.SaveValue("Trójkąt"));
            int idEquipment = Scalar("SELECT idEquipment FROM FMEquipment WHERE name = N'Trójkąt'");

            // As FVehicleFleet.NewOutDocument makes it and FPropDocs.CheckData fills it.
            var doc = new BasePropertyDocSave(EDocType.PD_Wydanie, AGS.Glob.User.IdUser, mVehicle, null)
            {
                DocNrTxt = "P/1", Place = "Baza", Date = DateTime.Now.ToUniversalTime(), IdWorker = AGS.Glob.User.IdUser,
                IdEquipment = new[] { idEquipment }, IdEquipmentCnt = 1,
            };
            Assert.True(doc.Save());
            int id = doc.IdPropertyDoc.Value;
            // Saving writes one equipment link for the document.
            Assert.Equal(idEquipment, Scalar("SELECT idEquipment FROM FMRelPropDocEquip WHERE idPropertyDoc = " + id));

            // FPropDocs' print button: the preview is filled from the document and the vehicle.
            if (Scalar("SELECT COUNT(*) FROM MOVehicles WHERE idMeasureObject = " + mVehicle) == 0)
                Exec("INSERT INTO MOVehicles (idMeasureObject, globalID, registrationNr) VALUES (" + mVehicle + ", N'G-1', N'WX 1234')");
            var vehicle = new BaseVehicleRead();
            Assert.True(vehicle.Read(mVehicle));
            AGS.CurrentDBName = "Torlafen";
            using (var preview = new FPrintPreview())
            {
                preview.SetContent(doc, vehicle);
                var viewer = Field<Microsoft.Reporting.WinForms.ReportViewer>(preview, "PrnViewer");
                string mime, encoding, ext;
                string[] streams;
                Microsoft.Reporting.WinForms.Warning[] warnings;
                // Renders the preview's local report to PDF bytes in memory.
                byte[] pdf = viewer.LocalReport.Render("PDF", null, out mime, out encoding, out ext, out streams, out warnings);
                string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".pdf");
                File.WriteAllBytes(path, pdf);
                // A PDF file begins with the "%PDF" header.
                try { Assert.StartsWith("%PDF", File.ReadAllText(path)); }
                finally { File.Delete(path); }
                Assert.Contains("P/1", System.Text.Encoding.ASCII.GetString(pdf));
            }

            // Deleting the document also removes its equipment links.
            Assert.True(new BasePropertyDocDel(id).Save());
            Assert.Equal(0, Scalar("SELECT COUNT(*) FROM FMRelPropDocEquip WHERE idPropertyDoc = " + id));
        }

        [Fact]
        public void HandOverWindowTakesANoticeBeforeAUnitIsChosen_AndOffersDocumentsOnlyWithFullRights()
        {
            var doc = new BasePropertyDocSave(EDocType.PD_Wydanie, AGS.Glob.User.IdUser, mVehicle, null)
            {
                DocNrTxt = "P/3", Place = "Baza", Date = DateTime.Now.ToUniversalTime(), IdWorker = AGS.Glob.User.IdUser,
                IdEquipment = new int[0],
            };
            Assert.True(doc.Save());
            Configuration config = AGS.Config;
            // A fresh Configuration stands in for the loaded one during the test, and the finally
            // block puts the original back.
            AGS.Config = new Configuration();
            try
            {
                using (var f = (FVehicleFleet)Open("FVehicleFleet"))
                {
                    // Another client's card-file notice while no unit is chosen.
                    var units = Field<Torlafen.CommonComp.ComboTreeUnits>(f, "CBTreeUnits");
                    units.SelectedUnit = null;
                    // A card-file change notice carrying another application token, delivered
                    // while no unit is chosen; it must be handled without an exception.
                    f.RefreshContent(ERefreshReason.Data, new RefreshArgs(mVehicle, EFormMessageType.RefreshData,
                        Torlafen.DataTypes.CardFiles.MeasureObjects, AGS.ApplicationToken + 1, Torlafen.DataTypes.ModTypes.Add));

                    // The vehicle's hand-over, opened by a user whose rights on the window are not full.
                    units.SelectedUnitId = 1;
                    f.SetContent(mVehicle);
                    // Clears the window's access flag to act as a user without full rights.
                    f.GetType().GetField("mAccessGranted", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(f, false);
                    var docs = Field<global::XPTable.Models.Table>(f, "DocsList");
                    // Selects the row whose outgoing document is the one saved above.
                    docs.TableModel.Selections.SelectCell(docs.TableModel.Rows.Cast<global::XPTable.Models.Row>()
                        .Single(r => ((FVehicleFleet.DocsPair)r.Tag).DocOut.IdPropertyDoc.Value == doc.IdPropertyDoc.Value).Index, 0);
                    // The menu's opening handler enables items by the access flag: printing stays
                    // allowed, deleting and making an incoming document do not.
                    Call(f, "ContextMenuDocs_Opening", f, new CancelEventArgs());
                    Assert.True(Field<ToolStripMenuItem>(f, "MnuPrnDocOut").Enabled);
                    Assert.False(Field<ToolStripMenuItem>(f, "MnuDelDocOut").Enabled);
                    Assert.False(Field<ToolStripMenuItem>(f, "MnuNewDocIn").Enabled);
                }
            }
            finally
            {
                AGS.Config = config;
                // The document is deleted even if an assertion failed, so later tests don't find
                // it in the vehicle's list.
                new BasePropertyDocDel(doc.IdPropertyDoc.Value).Save();
            }
        }
    }
}
