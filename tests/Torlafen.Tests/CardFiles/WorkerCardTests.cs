/*
 * Tests of the workers card file against the shared SQL Server database, driving the card and its
 * dialogs as a user would. Workers are inserted with SQL by AddWorker, and the card is opened
 * through OpenCard, which builds the cache manager only after they exist. Each dialog the card
 * will open gets a handler registered with WhenShown before the button handler that shows it is
 * invoked through Click or Invoke. A CardFileServer in a using block collects the notices posted
 * on save, and Posted returns the expected number of them for checking. Every test deletes its
 * workers in finally with delWorker, so no rows leak into other tests of the collection.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;
using Torlafen.CardFiles;
using Torlafen.CardFiles.Canvas;
using Torlafen.ClientConn;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Tests.Kernel;
using Torlafen.Tests.SqlServer;
using Xunit;
using static Torlafen.Tests.Alarms.AlarmsUi;

namespace Torlafen.Tests.CardFiles
{
    /// <summary>
    /// The workers card (FPersonals, made by MInf.ModInfo's FormFactory) with its editor
    /// (FEditPerson) and the worker's identifiers, the dialogs answered as the user does, and the
    /// card-file notices each save posts to the application server.
    /// </summary>
    [Collection("SqlServer")]
    public class WorkerCardTests : IDisposable
    {
        readonly SqlServerFixture mSql;

        public WorkerCardTests(SqlServerFixture sql)
        {
            // The same login order as the vehicle tests: connection string, cache connection,
            // client connection, then the user's data. The cache manager is made later, in
            // OpenCard.
            mSql = sql;
            AGS.SqlConnMgr.ConnectionString = sql.ConnectionString();
            AGS.CacheConn = AGS.SqlConnMgr.GetCacheConnection();
            AGS.CliConn = new ClientConn2();
            AGS.Glob.User = new UserInfo(SqlServerFixture.Login, SqlServerFixture.Password);
            Assert.True(AGS.Glob.User.ReadUserData());
            LC.Localizer = new TorlafenLocalizer(Path.Combine(RepoFiles.ClientDir, "lng"), "Polish");
            // Dialogs stay hidden by default; tests that must answer a confirmation turn this off
            // for themselves and back on in finally.
            TorlafenMessageBox.NoShow = true;
        }

        /// <summary>
        /// Clears the global state set by the constructor and by OpenCard, including the cache
        /// manager, and closes the manager's connections.
        /// </summary>
        public void Dispose()
        {
            TorlafenMessageBox.NoShow = false;
            AGS.Glob.User = null;
            AGS.CliConn = null;
            AGS.CacheMgr = null;
            AGS.CacheConn = null;
            AGS.SqlConnMgr.CloseAll();
        }

        object Scalar(string sql, params object[] values)
        {
            using (var c = new SqlConnection(mSql.ConnectionString()))
            {
                c.Open();
                var cmd = new SqlCommand(sql, c);
                for (int i = 0; i < values.Length; i++)
                    cmd.Parameters.AddWithValue("@p" + i, values[i]);
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>A worker of unit 1, made before the caches are, as the program finds it at login.</summary>
        int AddWorker(string name, string lastName)
        {
            // The acronym is the first letter of the first name plus the first two letters of the
            // last name; for first name Ab and last name Cde it is ACd. A last name shorter than
            // two characters makes Substring throw.
            int id = Convert.ToInt32(Scalar("INSERT INTO Persons (name, lastName, acronym, idCountry, dateOfBirth) VALUES (@p0, @p1, @p2, 1, '1980-04-02'); SELECT CAST(SCOPE_IDENTITY() AS INT)",
                name, lastName, name.Substring(0, 1) + lastName.Substring(0, 2)));
            // The person's identity is used as idUser in WorkersNew: not archived, appointment 1,
            // owner 1.
            Scalar("INSERT INTO WorkersNew (idUser, archived, idAppointment, idOwner) VALUES (@p0, 0, 1, 1); SELECT 1", id);
            return id;
        }

        /// <summary>The card as MainForm opens it, with unit 1 chosen in its tree and the worker (if any) shown.</summary>
        static FPersonals OpenCard(int worker)
        {
            // A new cache manager is built at every opening so it loads the workers inserted
            // before it; this is why AddWorker must run before OpenCard.
            AGS.CacheMgr = new SpecCacheMngr(AGS.CacheConn);
            bool isNew;
            FormInfo info = MInf.ModInfo.Forms.Single(f => f.UniqName == "FPersonals");
            var card = (FPersonals)MInf.ModInfo.FormFactory(info, out isNew);
            Assert.True(card.InitContent());
            // Unit 1 is chosen in the tree combo, and the node-select handler is then called with
            // null sender and args. A worker id of -1 shows no worker.
            Field<Torlafen.CommonComp.ComboTreeUnits>(card, "CBTreeUnits").SelectedUnitId = 1;
            typeof(FPersonals).GetMethod("AdvTreeJO_AfterNodeSelect", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(card, new object[] { null, null });
            card.SetContent(worker);
            return card;
        }

        static void CloseCard(FPersonals card)
        {
            // Unregisters the form from the module before disposing it, so the next OpenCard makes
            // a new card.
            MInf.ModInfo.RemoveForm(card.Info);
            card.Dispose();
        }

        /// <summary>
        /// Invokes a non-public handler with the given sender and empty event args.
        /// </summary>
        static void Invoke(object o, string method, object sender)
        {
            o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, new object[] { sender, EventArgs.Empty });
        }

        [Fact]
        public void TheEditorSavesTheNameAndTheIdentifiersAddedAndRemoved()
        {
            int worker = AddWorker("Jan", "Kowalik");
            // A stored identifier that the editor must list and the test then deletes.
            Scalar("INSERT INTO WorkersRFID (idWorker, rfid, rfidText, idRFIDType, applyDate) VALUES (@p0, 7001, '7001', 1, @p1); SELECT 1", worker, new DateTime(2030, 1, 1));
            using (var server = new CardFileServer())
            {
                FPersonals card = OpenCard(worker);
                try
                {
                    WhenShown<FEditPerson>(e =>
                    {
                        var name = Field<PersonNameCanv>(e, "NameCanv");
                        Assert.Equal("Kowalik", name.TextBoxSurname.Text.Trim());
                        name.TextBoxSurname.Text = "Kowalski";
                        Field<PersonAddrCanv>(e, "AddrCanv").TextBoxCity.Text = "Tarnów";
                        var ids = Field<UserControl>(e, "PersonIndentifiers");
                        // The stored identifier is removed with its box's delete button.
                        TextBoxX old = All(ids).OfType<TextBoxX>().Single(t => ((WorkerRfid)t.Tag).Rfid == 7001);
                        Invoke(ids, "IdentifierDeleteButtonClicked", old);
                        // A new one is typed in the identifier dialog.
                        WhenShown<IdentifierForm>(i =>
                        {
                            Field<TextBox>(i, "TBoxNumber").Text = "7002";
                            Invoke(i, "BtnOk_Click", i);
                        });
                        Invoke(ids, "AddIdentifierButton_Click", ids);
                        Invoke(e, "LogoButtons_ClickSave", e);
                    });
                    // Modify opens the editor, which the handler above fills and saves; the
                    // asserts below run after it closes.
                    Click(card, "LogoButtons_ClickMod");

                    Assert.Equal("Kowalski", Convert.ToString(Scalar("SELECT lastName FROM Persons WHERE idUser = @p0", worker)).Trim());
                    Assert.Equal("7002", Convert.ToString(Scalar("SELECT rfidText FROM WorkersRFID WHERE idWorker = @p0", worker)));
                    // Exactly one identifier row remains, so the old one was deleted and not kept
                    // beside the new one.
                    Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM WorkersRFID WHERE idWorker = @p0", worker)));
                    // The card shows the worker as saved.
                    Assert.Equal("Jan Kowalski", Field<TextBox>(card, "TBoxName").Text);
                    Assert.Equal("Tarnów", Field<TextBox>(card, "TBoxCity").Text);

                    // A single notice is posted: card file EWorkers, type EUserModify, with this
                    // worker's id.
                    var notice = Assert.Single(server.Posted(1));
                    Assert.Equal((int)Torlafen.DataTypes.CardFiles.EWorkers, notice.S_CardFileID);
                    Assert.Equal((int)ModTypes.EUserModify, notice.S_ModyfiType);
                    Assert.Equal(worker, notice.S_RecordID);
                }
                finally
                {
                    CloseCard(card);
                    // The worker's identifiers are deleted before the worker itself.
                    Scalar("DELETE FROM WorkersRFID WHERE idWorker = @p0; SELECT 1", worker);
                    Scalar("EXEC delWorker @p0; SELECT 1", worker);
                }
            }
        }

        /// <summary>A worker added in the card's wizard with his address, phone, driving licence, birth date and private-routes consent, shown so in the card.</summary>
        [Fact]
        public void AWorkerAddedInTheWizardIsShownWithHisAddressLicenceAndBirthDate()
        {
            using (new CardFileServer())
            {
                // -1 opens the card with no worker shown.
                FPersonals card = OpenCard(-1);
                try
                {
                    WhenShown<FWizPerson>(w =>
                    {
                        var name = Field<PersonNameCanv>(w, "NameCanv");
                        name.TextBoxName.Text = "Marek";
                        name.TextBoxSurname.Text = "Kreatorski";
                        name.TextBoxAcronym.Text = "MKr";
                        name.TextBoxDriverLicense.Text = "00042/17/1261";
                        name.BirthDatePicker.LockUpdateChecked = true;
                        name.BirthDatePicker.Value = new DateTime(1985, 6, 15);
                        var addr = Field<PersonAddrCanv>(w, "AddrCanv");
                        addr.TextBoxStrAddr.Text = "ul. Długa 7";
                        addr.TextBoxCity.Text = "Kraków";
                        addr.TextBoxPostCode.Text = "31-100";
                        addr.TextBoxPost.Text = "Kraków";
                        addr.TextBoxPhone.Text = "12 345 67 89";
                        var unit = Field<PersonOrgUnitCanv>(w, "OrgUnitCanv");
                        unit.ComboBoxAppoint.SelectedIndex = 0;
                        unit.CHB_PrivRoutesPermission.Checked = true;
                        // The finish handler is called with a new CancelEventArgs, the way the
                        // wizard's finish button calls it.
                        w.GetType().GetMethod("WizardPerson_FinishButtonClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(w, new object[] { w, new CancelEventArgs() });
                    });
                    // Add opens the wizard; once the wizard finishes, the card shows the new
                    // worker.
                    Click(card, "LogoButtons_ClickAdd");

                    Assert.Equal("Marek Kreatorski", Field<TextBox>(card, "TBoxName").Text);
                    Assert.Equal("ul. Długa 7", Field<TextBox>(card, "TBoxStreet").Text);
                    Assert.Equal("31-100", Field<TextBox>(card, "TBoxPostCode").Text);
                    Assert.Equal("12 345 67 89", Field<TextBox>(card, "TBoxPhone").Text);
                    Assert.Equal("00042/17/1261", Field<TextBox>(card, "TBoxDriverLicense").Text);
                    // The birth date is shown as year-month-day.
                    Assert.Equal("1985-06-15", Field<TextBox>(card, "TBoxBirthDate").Text);
                    Assert.True(Field<CheckBox>(card, "CHB_PrivRoutesPermission").Checked);
                }
                finally
                {
                    CloseCard(card);
                    // The worker is found by last name because the wizard's id is not known here;
                    // null means nothing was saved, so there is nothing to delete.
                    object added = Scalar("SELECT idUser FROM Persons WHERE lastName = 'Kreatorski'");
                    if (added != null)
                        Scalar("EXEC delWorker @p0; SELECT 1", added);
                }
            }
        }

        [Fact]
        public void AWorkerWithoutABirthDateIsShownWithAnEmptyOne()
        {
            int worker = AddWorker("Olga", "Bezdatna");
            // The birth date is cleared after the insert, because AddWorker always sets one.
            Scalar("UPDATE Persons SET dateOfBirth = NULL WHERE idUser = @p0; SELECT 1", worker);
            FPersonals card = OpenCard(worker);
            try
            {
                Assert.Equal("Olga Bezdatna", Field<TextBox>(card, "TBoxName").Text);
                // A NULL birth date shows as an empty box.
                Assert.Equal("", Field<TextBox>(card, "TBoxBirthDate").Text);
            }
            finally
            {
                CloseCard(card);
                Scalar("EXEC delWorker @p0; SELECT 1", worker);
            }
        }

        [Fact]
        public void AWorkerIsArchivedAndRestoredOnceConfirmed()
        {
            int worker = AddWorker("Ewa", "Nowicka");
            using (var server = new CardFileServer())
            {
                FPersonals card = OpenCard(worker);
                try
                {
                    // Message boxes are shown in this test so the confirmation can be answered
                    // with Yes.
                    TorlafenMessageBox.NoShow = false;
                    WhenShown<FormMessage>(m => m.DialogResult = DialogResult.Yes);
                    // Once confirmed, the archive button sets archived to 1.
                    Click(card, "BItemArchvie_Click");
                    Assert.Equal(1, Convert.ToInt32(Scalar("SELECT archived FROM WorkersNew WHERE idUser = @p0", worker)));

                    // In the archive view the same button restores.
                    Click(card, "BItemArchived_Click");
                    // The worker is loaded again in the archive view before the same button
                    // restores him.
                    card.SetContent(worker);
                    WhenShown<FormMessage>(m => m.DialogResult = DialogResult.Yes);
                    Click(card, "BItemArchvie_Click");
                    Assert.Equal(0, Convert.ToInt32(Scalar("SELECT archived FROM WorkersNew WHERE idUser = @p0", worker)));

                    // Both archiving and restoring post a Mod notice for PersonalData with the
                    // worker's id.
                    var posted = server.Posted(2);
                    Assert.Equal(new[] { (int)ModTypes.Mod, (int)ModTypes.Mod }, posted.Select(p => p.S_ModyfiType).ToArray());
                    Assert.All(posted, p =>
                    {
                        Assert.Equal((int)Torlafen.DataTypes.CardFiles.PersonalData, p.S_CardFileID);
                        Assert.Equal(worker, p.S_RecordID);
                    });
                }
                finally
                {
                    TorlafenMessageBox.NoShow = true;
                    CloseCard(card);
                    Scalar("EXEC delWorker @p0; SELECT 1", worker);
                }
            }
        }

        [Fact]
        public void AWorkerWithoutDataIsDeletedAndOneWithMeasureDataOnlyArchived()
        {
            // Each with a card; only the second card was read by a vehicle's reader.
            int worker = AddWorker("Adam", "Usuwany");
            int measured = AddWorker("Piotr", "Mierzony");
            // Each worker gets one identifier; the one date parameter, @p2, serves both rows.
            Scalar("INSERT INTO WorkersRFID (idWorker, rfid, rfidText, idRFIDType, applyDate) VALUES (@p0, 5000000001, '5000000001', 1, @p2), (@p1, 5000000002, '5000000002', 1, @p2); SELECT 1", worker, measured, new DateTime(2026, 1, 1));
            // A single reading carries the second worker's identifier value, so only he has
            // measure data.
            Scalar("INSERT INTO ValuesRFID (idParameter, startTime, stopTime, value) VALUES (990014, @p0, @p0, 5000000002); SELECT 1", new DateTime(2026, 1, 5));
            using (var server = new CardFileServer())
            {
                FPersonals card = OpenCard(worker);
                try
                {
                    TorlafenMessageBox.NoShow = false;
                    WhenShown<FormMessage>(m => m.DialogResult = DialogResult.Yes);
                    // With no readings, delete removes both the worker row and the person row.
                    Click(card, "LogoButtons_ClickDel");
                    Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM WorkersNew WHERE idUser = @p0", worker)));
                    Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM Persons WHERE idUser = @p0", worker)));

                    // The same button on a worker whose card has readings asks to archive instead.
                    card.SetContent(measured);
                    WhenShown<FormMessage>(m => m.DialogResult = DialogResult.Yes);
                    Click(card, "LogoButtons_ClickDel");
                    Assert.Equal(1, Convert.ToInt32(Scalar("SELECT archived FROM WorkersNew WHERE idUser = @p0", measured)));

                    var posted = server.Posted(2);
                    // Delete posts Del for the first worker, then archiving posts Mod for the
                    // second, in that order.
                    Assert.Equal(new[] { (int)ModTypes.Del, (int)ModTypes.Mod }, posted.Select(p => p.S_ModyfiType).ToArray());
                    Assert.Equal(new[] { worker, measured }, posted.Select(p => p.S_RecordID).ToArray());
                    Assert.All(posted, p => Assert.Equal((int)Torlafen.DataTypes.CardFiles.PersonalData, p.S_CardFileID));
                }
                finally
                {
                    TorlafenMessageBox.NoShow = true;
                    CloseCard(card);
                    // The reading is removed before the workers.
                    Scalar("DELETE FROM ValuesRFID WHERE idParameter = 990014; SELECT 1");
                    Scalar("EXEC delWorker @p0; SELECT 1", worker);
                    Scalar("EXEC delWorker @p0; SELECT 1", measured);
                }
            }
        }

        [Fact]
        public void AWorkerFoundByLastNameIsSelectedInTheList()
        {
            int worker = AddWorker("Zofia", "Szukalska");
            FPersonals card = OpenCard(-1);
            try
            {
                WhenShown<SearchForm>(f =>
                {
                    // The search matches part of the last name regardless of case: the lower-case
                    // fragment finds exactly one row.
                    Field<TextBox>(f, "TBoxParam1").Text = "szukal";
                    f.GetType().GetMethod("Search", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, null);
                    var found = Field<global::XPTable.Models.Table>(f, "TableResult");
                    Assert.Equal(1, found.TableModel.Rows.Count);
                    // The first row is selected before Accept, which hands the worker back to the
                    // card.
                    found.TableModel.Selections.SelectCell(0, 0);
                    f.GetType().GetMethod("Accept", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, null);
                });
                Click(card, "BItemSearch_Click");
                // The card's list then has the found worker selected.
                Assert.Equal(worker, Field<Torlafen.CommonComp.WorkerList>(card, "WorkerList").SelectedWorker);
            }
            finally
            {
                CloseCard(card);
                Scalar("EXEC delWorker @p0; SELECT 1", worker);
            }
        }
    }
}
