/*
 * Tests of the organisational units card, opened through the module's form factory as the program
 * opens it, together with its add wizard and its editor. Each test sets up a CardFileServer, adds
 * or picks a unit under the root, and answers the dialogs through WhenShown callbacks registered
 * before the click that opens them. It then checks the Owners and OwnerStamp rows and the notices
 * server.Posted returns. The constructor and Dispose set and clear the same global state as a
 * login, and units are removed with delOwner in finally blocks.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Shared.Communication3;
using Torlafen.CardFiles;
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
    /// The organisational units card (FormOrgUnit, made by MInf.ModInfo's FormFactory) with its
    /// wizard (FormWizardJedOrg) and editor (FOrgUnitEdit), the dialogs answered as the user does,
    /// and the card-file notices each save posts to the application server.
    /// </summary>
    [Collection("SqlServer")]
    public class OrgUnitCardTests : IDisposable
    {
        readonly SqlServerFixture mSql;

        public OrgUnitCardTests(SqlServerFixture sql)
        {
            mSql = sql;
            AGS.SqlConnMgr.ConnectionString = sql.ConnectionString();
            // The cache manager is built last here, after the user and localizer are set, but
            // still on the cache connection taken once the connection string is in place.
            AGS.CacheConn = AGS.SqlConnMgr.GetCacheConnection();
            AGS.CliConn = new ClientConn2();
            AGS.Glob.User = new UserInfo(SqlServerFixture.Login, SqlServerFixture.Password);
            Assert.True(AGS.Glob.User.ReadUserData());
            LC.Localizer = new TorlafenLocalizer(Path.Combine(RepoFiles.ClientDir, "lng"), "Polish");
            TorlafenMessageBox.NoShow = true;
            AGS.CacheMgr = new SpecCacheMngr(AGS.CacheConn);
        }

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

        /// <summary>
        /// Looks up the card's FormInfo by its unique name and asks the module's factory to make
        /// it; the isNew flag is not used. InitContent must succeed before the card is used.
        /// </summary>
        static FormOrgUnit OpenCard()
        {
            bool isNew;
            FormInfo info = MInf.ModInfo.Forms.Single(f => f.UniqName == "FormOrgUnit");
            var card = (FormOrgUnit)MInf.ModInfo.FormFactory(info, out isNew);
            Assert.True(card.InitContent());
            return card;
        }

        /// <summary>
        /// Removes the card from the module's registered forms before disposing it.
        /// </summary>
        static void CloseCard(FormOrgUnit card)
        {
            MInf.ModInfo.RemoveForm(card.Info);
            card.Dispose();
        }

        /// <summary>A unit under the root as the program holds it, without registration data.</summary>
        int AddUnit(string name)
        {
            // Inserts a live unit (archived 0, OwnerType 0) under the root owner 1 and returns its
            // new id from SCOPE_IDENTITY.
            int id = Convert.ToInt32(Scalar("INSERT INTO Owners (name, idOwnerParent, archived, OwnerType) VALUES (@p0, 1, 0, 0); SELECT CAST(SCOPE_IDENTITY() AS INT)", name));
            // The matching OwnerStamp row, with nameL1 set to the same name.
            Scalar("INSERT INTO OwnerStamp (idOwner, nameL1) VALUES (@p0, @p1); SELECT 1", id, name);
            return id;
        }

        static void Invoke(object o, string method, EventArgs args)
        {
            // Calls a private handler with the object itself as sender, the way its own control
            // would.
            o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, new object[] { o, args });
        }

        [Fact]
        public void AUnitIsAddedInTheWizardUnderTheUnitShownInTheCard()
        {
            // The notices each save posts to the application server are collected here; the using
            // block closes the server after the test.
            using (var server = new CardFileServer())
            {
                FormOrgUnit card = OpenCard();
                int id = -1;
                try
                {
                    // Shows the root, so the wizard adds its unit under owner 1.
                    card.SetContent(1);
                    WhenShown<FormWizardJedOrg>(w =>
                    {
                        Field<TextBox>(w, "TextBoxNazwaJO").Text = "Oddzial Krakow";
                        Field<TextBox>(w, "TextBoxNameL1").Text = "Oddzial Krakow sp. z o.o.";
                        // Ends the wizard through its finish handler with a fresh CancelEventArgs.
                        Invoke(w, "WizardJO_FinishButtonClick", new CancelEventArgs());
                    });
                    Click(card, "addDelModLogo1_ClickAdd");
                    // RTRIM lets the name match regardless of trailing spaces stored in the
                    // column.
                    id = Convert.ToInt32(Scalar("SELECT idOwner FROM Owners WHERE RTRIM(name) = 'Oddzial Krakow'"));
                    Assert.Equal(1, Convert.ToInt32(Scalar("SELECT idOwnerParent FROM Owners WHERE idOwner = @p0", id)));
                    Assert.Equal("Oddzial Krakow sp. z o.o.", Convert.ToString(Scalar("SELECT nameL1 FROM OwnerStamp WHERE idOwner = @p0", id)).Trim());

                    // Exactly one notice is expected: an Add on the Owners card file carrying the
                    // new unit's id.
                    MSG_CardFileMsgPacket notice = Assert.Single(server.Posted(1));
                    Assert.Equal((int)Torlafen.DataTypes.CardFiles.Owners, notice.S_CardFileID);
                    Assert.Equal((int)ModTypes.Add, notice.S_ModyfiType);
                    Assert.Equal(id, notice.S_RecordID);
                }
                finally
                {
                    CloseCard(card);
                    // Only a unit that was actually found is deleted.
                    if (id > 0)
                        Scalar("EXEC delOwner @p0; SELECT 1", id);
                }
            }
        }

        [Fact]
        public void TheWizardSavesAUnitWithFinishOnItsFirstPageOfData()
        {
            using (var server = new CardFileServer())
            {
                FormOrgUnit card = OpenCard();
                int id = -1;
                try
                {
                    card.SetContent(1);
                    WhenShown<FormWizardJedOrg>(w =>
                    {
                        // The wizard's own buttons: past the welcome page, the name typed, Finish.
                        var wizard = Field<DevComponents.DotNetBar.Wizard>(w, "WizardJO");
                        // Finds a wizard button by its caption among all the wizard's child
                        // controls. The captions come from the wizard's own Next and Finish text,
                        // so any language works.
                        Func<string, Button> button = text => All(wizard).OfType<Button>().Single(b => b.Text == text);
                        button(wizard.NextButtonText).PerformClick();
                        Field<TextBox>(w, "TextBoxNazwaJO").Text = "Oddzial Tarnow";
                        // Finish is pressed on the first data page, with only the name filled in,
                        // and the wizard must still close with OK.
                        button(wizard.FinishButtonText).PerformClick();
                        Assert.Equal(DialogResult.OK, w.DialogResult);
                    });
                    Click(card, "addDelModLogo1_ClickAdd");
                    id = Convert.ToInt32(Scalar("SELECT idOwner FROM Owners WHERE RTRIM(name) = 'Oddzial Tarnow'"));
                    Assert.Equal(1, Convert.ToInt32(Scalar("SELECT idOwnerParent FROM Owners WHERE idOwner = @p0", id)));
                    Assert.Equal(id, Assert.Single(server.Posted(1)).S_RecordID);
                }
                finally
                {
                    CloseCard(card);
                    if (id > 0)
                        Scalar("EXEC delOwner @p0; SELECT 1", id);
                }
            }
        }

        [Fact]
        public void AUnitIsRenamedInTheEditorTheCardOpens()
        {
            int id = AddUnit("Oddzial Gdansk");
            // The cache manager is rebuilt after the unit is inserted, so the editor's lookups see
            // it.
            AGS.CacheMgr = new SpecCacheMngr(AGS.CacheConn);
            bool answered = false;
            using (var server = new CardFileServer())
            {
                try
                {
                    // As the card's ShowModForm opens the editor on the selected unit.
                    using (var form = new FOrgUnitEdit())
                    {
                        form.InitContent();
                        form.SetEditedID(id);
                        // The editor is prepared by hand: initialised, pointed at the unit and
                        // opened on its main tab.
                        form.SetTabNr(FOrgUnitEdit.EPageEditOrgUnit.TabItMain);
                        WhenShown<FOrgUnitEdit>(e =>
                        {
                            Assert.Equal("Oddzial Gdansk", Field<TextBox>(e, "TextBoxNazwaJO").Text.Trim());
                            // Without a name the unit is not saved.
                            Field<TextBox>(e, "TextBoxNazwaJO").Text = "";
                            Invoke(e, "saveCancelLogo1_ClickSave", EventArgs.Empty);
                            Assert.Equal(DialogResult.None, e.DialogResult);
                            Field<TextBox>(e, "TextBoxNazwaJO").Text = "Oddzial Gdynia";
                            Field<TextBox>(e, "TextBoxCity").Text = "Gdynia";
                            Invoke(e, "saveCancelLogo1_ClickSave", EventArgs.Empty);
                            // Proves the callback actually ran, so the assertions inside it were
                            // not skipped.
                            answered = true;
                        });
                        // The second save, with a valid name, closes the dialog with OK.
                        Assert.Equal(DialogResult.OK, form.ShowDialog());
                        Assert.True(answered);
                    }
                    Assert.Equal("Oddzial Gdynia", Convert.ToString(Scalar("SELECT name FROM Owners WHERE idOwner = @p0", id)).Trim());
                    Assert.Equal("Gdynia", Convert.ToString(Scalar("SELECT city FROM OwnerStamp WHERE idOwner = @p0", id)));

                    // A rename posts one Edit notice on the OrgUnit card file, not on Owners as
                    // the wizard's Add does.
                    MSG_CardFileMsgPacket notice = Assert.Single(server.Posted(1));
                    Assert.Equal((int)Torlafen.DataTypes.CardFiles.OrgUnit, notice.S_CardFileID);
                    Assert.Equal((int)ModTypes.Edit, notice.S_ModyfiType);
                    Assert.Equal(id, notice.S_RecordID);
                }
                finally
                {
                    Scalar("EXEC delOwner @p0; SELECT 1", id);
                }
            }
        }

        [Fact]
        public void TheCardShowsTheUnitAsSavedInTheEditorItOpens()
        {
            int id = AddUnit("Oddzial Torun");
            using (new CardFileServer())
            {
                FormOrgUnit card = OpenCard();
                try
                {
                    // The unit chosen in the shown card's tree, once the tree has read it.
                    card.Show();
                    var tree = Field<Torlafen.CommonComp.TreeControls.FilteredOrganizationUnitsTreeView>(card, "AdvTreeJO");
                    DateTime until = DateTime.UtcNow.AddSeconds(60);
                    // Pumps messages for up to 60 seconds until SelectGroup finds the new unit in
                    // the tree.
                    while (!tree.SelectGroup(id) && DateTime.UtcNow < until)
                        Application.DoEvents();
                    // One more pass lets the selection's handlers run, which set the card's
                    // ActIndex.
                    Application.DoEvents();
                    Assert.Equal(id, tree.SelectedOrganizationUnit.Id);
                    Assert.Equal(id, card.ActIndex);

                    WhenShown<FOrgUnitEdit>(e =>
                    {
                        Field<TextBox>(e, "TextBoxNameL1").Text = "Oddzial Torun sp. z o.o.";
                        Field<TextBox>(e, "TextBoxCity").Text = "Torun";
                        Invoke(e, "saveCancelLogo1_ClickSave", EventArgs.Empty);
                    });
                    // The modify button opens the editor on the selected unit. After the save the
                    // card's fields must show the new name and city, and the unit stays selected.
                    Click(card, "addDelModLogo1_ClickMod");
                    Assert.Equal("Oddzial Torun sp. z o.o.", Field<TextBox>(card, "TextBoxNameL1").Text.Trim());
                    Assert.Equal("Torun", Field<TextBox>(card, "TextBoxCity").Text.Trim());
                    Assert.Equal(id, card.ActIndex);
                }
                finally
                {
                    CloseCard(card);
                    Scalar("EXEC delOwner @p0; SELECT 1", id);
                }
            }
        }

        [Fact]
        public void AnEmptyUnitIsArchivedRestoredAndDeletedOnceConfirmed()
        {
            int id = AddUnit("Oddzial Opole");
            using (var server = new CardFileServer())
            {
                FormOrgUnit card = OpenCard();
                try
                {
                    // Real confirmation boxes are needed here, so the suppression is turned off
                    // and each one is answered Yes by a callback.
                    TorlafenMessageBox.NoShow = false;
                    card.SetContent(id);
                    // A WhenShown callback handles a single dialog, so each click below registers
                    // its own answer first.
                    WhenShown<FormMessage>(m => m.DialogResult = DialogResult.Yes);
                    Click(card, "BItemArchive_Click");
                    Assert.Equal(1, Convert.ToInt32(Scalar("SELECT archived FROM Owners WHERE idOwner = @p0", id)));
                    // Archiving clears the card's selection, leaving ActIndex at -1.
                    Assert.Equal(-1, card.ActIndex);

                    // Shown again, the archived unit's button restores it.
                    card.SetContent(id);
                    // When the card shows an archived unit, the same archive button restores it
                    // instead.
                    Assert.True(Field<bool>(card, "mIsArchived"));
                    WhenShown<FormMessage>(m => m.DialogResult = DialogResult.Yes);
                    Click(card, "BItemArchive_Click");
                    Assert.Equal(0, Convert.ToInt32(Scalar("SELECT archived FROM Owners WHERE idOwner = @p0", id)));

                    card.SetContent(id);
                    WhenShown<FormMessage>(m => m.DialogResult = DialogResult.Yes);
                    Click(card, "BItemDel_Click");
                    Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM Owners WHERE idOwner = @p0", id)));

                    // Three notices arrive in order: Modify for the archive, Modify for the
                    // restore, then Delete. All three are on the TypeJedOrg card file and carry
                    // the unit's id.
                    var posted = server.Posted(3);
                    Assert.Equal(new[] { (int)ModTypes.Modify, (int)ModTypes.Modify, (int)ModTypes.Delete }, posted.Select(p => p.S_ModyfiType).ToArray());
                    Assert.All(posted, p =>
                    {
                        Assert.Equal((int)Torlafen.DataTypes.CardFiles.TypeJedOrg, p.S_CardFileID);
                        Assert.Equal(id, p.S_RecordID);
                    });
                }
                finally
                {
                    // Restores the constructor's setting even when an assertion failed partway
                    // through.
                    TorlafenMessageBox.NoShow = true;
                    CloseCard(card);
                    Scalar("EXEC delOwner @p0; SELECT 1", id);
                }
            }
        }
    }
}
