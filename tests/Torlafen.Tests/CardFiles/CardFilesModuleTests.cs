using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Torlafen.CardFiles;
using Torlafen.CardFiles.Solrinia;
using Torlafen.ClientConn;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Tests.Alarms;
using Torlafen.Tests.Kernel;
using Torlafen.Tests.SqlServer;
using Torlafen.Utils.CommonClasses.Fleet;
using Xunit;

namespace Torlafen.Tests.CardFiles
{
    /// <summary>
    /// The card files module's windows as MainForm opens them (MInf.ModInfo's FormFactory)
    /// against the SQL stand-in loaded with db/, with the program's state after login.
    /// </summary>
    [Collection("SqlServer")]
    public class CardFilesModuleTests : IDisposable
    {
        /// <summary>
        /// The collection's shared fixture; its connection string is used both by the program's
        /// globals and by the test's own queries in Scalar and AddTransaction.
        /// </summary>
        readonly SqlServerFixture mSql;

        /// <summary>
        /// xUnit builds a new instance for every test, so this setup runs before each one. The
        /// connection string has to be set before the cache connection is taken from the same
        /// manager, and the user's data can only be read once both exist.
        /// </summary>
        public CardFilesModuleTests(SqlServerFixture sql)
        {
            mSql = sql;
            AGS.SqlConnMgr.ConnectionString = sql.ConnectionString();
            AGS.CacheConn = AGS.SqlConnMgr.GetCacheConnection();
            // A fresh link for each test; CardFileServer replaces it with a connected one for its
            // lifetime and then puts this one back.
            AGS.CliConn = new ClientConn2();
            AGS.Glob.User = new UserInfo(SqlServerFixture.Login, SqlServerFixture.Password);
            // The test stops here if the login's data cannot be read, since every window below
            // depends on the logged-in user.
            Assert.True(AGS.Glob.User.ReadUserData());
            // The window texts are read from the lng folder under the client directory, with
            // Polish chosen.
            LC.Localizer = new TorlafenLocalizer(Path.Combine(RepoFiles.ClientDir, "lng"), "Polish");
            // Turned on here and off again in Dispose, so the setting lasts only for one test.
            TorlafenMessageBox.NoShow = true;
        }

        /// <summary>
        /// Undoes the constructor's global state. CacheMgr is cleared here too, because the tests
        /// set it themselves. CloseAll drops the manager's connections before the next test sets
        /// the connection string again.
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

        /// <summary>
        /// Runs one statement on its own connection, which is closed on return, and converts the
        /// first column of the first row to int. Statements that return nothing end in "SELECT 1"
        /// so there is a value to convert. A NULL result, such as MAX over no rows, makes
        /// Convert.ToInt32 throw, and the test fails there.
        /// </summary>
        int Scalar(string sql)
        {
            using (var c = new SqlConnection(mSql.ConnectionString()))
            {
                c.Open();
                return Convert.ToInt32(new SqlCommand(sql, c).ExecuteScalar());
            }
        }

        /// <summary>The vehicles are made before the caches are, as the program finds them at login.</summary>
        int AddVehicle(string name, string fuelCard)
        {
            // Inserts a vehicle of type 1 owned by unit 1, with the name also used as its
            // registration number. SCOPE_IDENTITY returns the new id. For example, AddVehicle("KR
            // SOL1", "7001") makes the vehicle whose fuel card the Solrinia test's transaction
            // names.
            return Scalar("INSERT INTO MeasureObjects (name, type, idOwner, registrationNr, fuelCard) VALUES ('" + name + "', 1, 1, '" + name + "', '" + fuelCard + "'); SELECT CAST(SCOPE_IDENTITY() AS INT)");
        }

        /// <summary>
        /// Finds the module's one FormInfo with this unique name (Single throws if there are none
        /// or several) and builds the window the way the main form would. The "as" cast gives null
        /// for a different type. Callers close the window, remove it from the module's form list
        /// and dispose it.
        /// </summary>
        static T Open<T>(string uniqName) where T : class
        {
            bool isNew;
            FormInfo info = MInf.ModInfo.Forms.Single(f => f.UniqName == uniqName);
            return MInf.ModInfo.FormFactory(info, out isNew) as T;
        }

        /// <summary>
        /// Reads a private instance field declared on the object's runtime type. A wrong name makes
        /// GetField return null, and the call then throws NullReferenceException.
        /// </summary>
        static object Field(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        /// <summary>
        /// Calls a private handler the way a designer-wired event would, with the object itself as
        /// sender and EventArgs.Empty. An exception thrown by the handler arrives wrapped in
        /// TargetInvocationException.
        /// </summary>
        static void Click(object o, string handler)
        {
            o.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, new object[] { o, EventArgs.Empty });
        }

        [Fact]
        public void ACountryIsAddedToTheDictionaryOnlyWithCodeNameAndEnglishName()
        {
            // Built inside the test, after the constructor, so the caches read the database as it
            // is now.
            AGS.CacheMgr = new SpecCacheMngr(AGS.CacheConn);
            // As MainForm opens the countries dictionary.
            using (var f = new FormDictCountry())
            {
                // Normal casing keeps "Zielonia" exactly as typed, so the later comparisons with
                // the list and LastValue hold.
                f.InitializeHelper(new Torlafen.BaseForms.CountryHelper { CharacterCasing = CharacterCasing.Normal });
                var list = (ListView)Field(f, "ListViewDict");
                // The row count before the add; a successful add must raise it by exactly one.
                int before = list.Items.Count;
                ((TextBox)Field(f, "TextBoxCode")).Text = "ZZ";
                ((TextBox)Field(f, "TextBoxName")).Text = "Zielonia";
                // The first attempt has a code and a name but no English name.
                Click(f, "ButtonAdd_Click");
                // Without the English name the country is refused before anything is saved.
                Assert.Equal(0, Scalar("SELECT COUNT(*) FROM Countries WHERE code = 'ZZ'"));
                // A refused add leaves LastValue empty.
                Assert.Equal("", f.LastValue);
                ((TextBox)Field(f, "TextBoxEng")).Text = "Greenland-ish";
                Click(f, "ButtonAdd_Click");
                // From here on a row may exist, so it is removed even if an assertion fails.
                try
                {
                    Assert.Equal(1, Scalar("SELECT COUNT(*) FROM Countries WHERE code = 'ZZ'"));
                    Assert.Equal("Zielonia", f.LastValue);
                    Assert.Equal(before + 1, list.Items.Count);
                    // In the dictionary's list, sub-item 1 holds the code and sub-item 2 the name.
                    Assert.Contains(list.Items.Cast<ListViewItem>(), i => i.SubItems[2].Text == "Zielonia" && i.SubItems[1].Text == "ZZ");
                }
                finally
                {
                    // Runs whether or not the add succeeded; a delete of no rows is harmless.
                    Scalar("DELETE FROM Countries WHERE code = 'ZZ'; SELECT 1");
                }
            }
        }

        [Fact]
        public void ARegionIsAddedToTheCountryChosenAsItsCategory()
        {
            AGS.CacheMgr = new SpecCacheMngr(AGS.CacheConn);
            // As MainForm opens the regions dictionary: regions with their country as category.
            using (var f = new FormDictCat())
            {
                // The region helper turns the window into a list of regions, with the country
                // combo box as the category.
                f.InitializeHelper(new Torlafen.BaseForms.RegionHelper { CharacterCasing = CharacterCasing.Normal });
                var countries = (ComboBox)Field(f, "ComboBoxCat");
                // The codes are trimmed before comparing, so a code stored with trailing spaces
                // still matches "PL". Single throws if the cache does not hold exactly one such
                // country.
                countries.SelectedItem = countries.Items.Cast<CountryCacheObj>().Single(c => c.Code.Trim() == "PL");
                ((TextBox)Field(f, "TextBoxNew")).Text = "Kraina Testowa";
                Click(f, "ButtonAdd_Click");
                // MAX takes the newest region with this name. If the add saved nothing, the NULL
                // makes Scalar throw before the try block starts.
                int id = Scalar("SELECT MAX(idState) FROM Regions WHERE RTRIM(name) = 'Kraina Testowa'");
                try
                {
                    // The region's country must be the one chosen in the combo box.
                    Assert.Equal(Scalar("SELECT idCountry FROM Countries WHERE code = 'PL'"), Scalar("SELECT idCountry FROM Regions WHERE idState = " + id));
                    Assert.Equal("Kraina Testowa", f.LastValue);
                }
                finally
                {
                    // Deletes by name, so every row this test created with that name goes.
                    Scalar("DELETE FROM Regions WHERE RTRIM(name) = 'Kraina Testowa'; SELECT 1");
                }
            }
        }

        [Fact]
        public void ARegionIsRenamedFromTheListsMenuAndDeleted()
        {
            // The region is inserted under Poland before the caches are built, so the window lists
            // it.
            int pl = Scalar("SELECT idCountry FROM Countries WHERE code = 'PL'");
            int id = Scalar("INSERT INTO Regions (name, idCountry) VALUES ('Kraina Stara', " + pl + "); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            AGS.CacheMgr = new SpecCacheMngr(AGS.CacheConn);
            try
            {
                using (var f = new FormDictCat())
                {
                    f.InitializeHelper(new Torlafen.BaseForms.RegionHelper { CharacterCasing = CharacterCasing.Normal });
                    // Shown, as its list keeps a selection only then.
                    f.Show();
                    var countries = (ComboBox)Field(f, "ComboBoxCat");
                    // Chooses the country by its id rather than by its code, to match the region's
                    // idCountry.
                    countries.SelectedItem = countries.Items.Cast<CountryCacheObj>().Single(c => c.Index == pl);
                    var list = (ListView)Field(f, "ListViewDict");
                    var box = (TextBox)Field(f, "TextBoxNew");
                    // "Edit" of the context menu takes the chosen region's name into the box; saving renames it.
                    list.Items.Cast<ListViewItem>().Single(i => (int)i.Tag == id).Selected = true;
                    Click(f, "MnuItemMod_Click");
                    Assert.Equal("Kraina Stara", box.Text);
                    box.Text = "Kraina Nowa";
                    // With the name taken in through Edit, the add button saves under the same
                    // idState instead of creating a new region. The next two assertions check both
                    // the new name and that the old one is gone.
                    Click(f, "ButtonAdd_Click");
                    Assert.Equal(1, Scalar("SELECT COUNT(*) FROM Regions WHERE RTRIM(name) = 'Kraina Nowa' AND idState = " + id + " AND idCountry = " + pl));
                    Assert.Equal(0, Scalar("SELECT COUNT(*) FROM Regions WHERE RTRIM(name) = 'Kraina Stara'"));
                    Assert.Equal("Kraina Nowa", f.LastValue);
                    // The box is emptied after the save, ready for the next entry.
                    Assert.Equal("", box.Text);

                    // The region is selected again before the menu's Delete is used.
                    list.Items.Cast<ListViewItem>().Single(i => (int)i.Tag == id).Selected = true;
                    Click(f, "MnuItemDel_Click");
                    Assert.Equal(0, Scalar("SELECT COUNT(*) FROM Regions WHERE idState = " + id));
                }
            }
            finally
            {
                // Covers the case where the delete in the window did not happen.
                Scalar("DELETE FROM Regions WHERE idState = " + id + "; SELECT 1");
            }
        }

        [Fact]
        public void TheWorkerWizardRefusesAWorkerWithoutALastNameAndSavesOneWithIt()
        {
            AGS.CacheMgr = new SpecCacheMngr(AGS.CacheConn);
            // As the workers card's add button opens the wizard.
            using (var f = new FWizPerson())
            {
                // InitContent fills the pages' lists, including the appointments, before any of
                // them is read.
                f.InitContent();
                // Unit 1 is also the owner the saved worker is later checked against (w.idOwner =
                // 1).
                f.ActOrgUnit = 1;
                var name = (Torlafen.CardFiles.Canvas.PersonNameCanv)Field(f, "NameCanv");
                var unit = (Torlafen.CardFiles.Canvas.PersonOrgUnitCanv)Field(f, "OrgUnitCanv");
                // At least one appointment must exist for the first one to be chosen.
                Assert.True(unit.ComboBoxAppoint.Items.Count > 0);
                unit.ComboBoxAppoint.SelectedIndex = 0;
                name.TextBoxName.Text = "Adam";
                name.TextBoxAcronym.Text = "AW";
                int before = Scalar("SELECT COUNT(*) FROM Persons");
                // The wizard's finish handler takes CancelEventArgs; it is invoked directly as the
                // Finish button would raise it.
                var finish = typeof(FWizPerson).GetMethod("WizardPerson_FinishButtonClick", BindingFlags.Instance | BindingFlags.NonPublic);
                finish.Invoke(f, new object[] { f, new System.ComponentModel.CancelEventArgs() });
                Assert.Equal(before, Scalar("SELECT COUNT(*) FROM Persons"));
                // With no last name, no person row is added and NewPerson keeps -1.
                Assert.Equal(-1, f.NewPerson);

                name.TextBoxSurname.Text = "Wozny";
                finish.Invoke(f, new object[] { f, new System.ComponentModel.CancelEventArgs() });
                // A successful finish sets DialogResult to OK.
                Assert.Equal(DialogResult.OK, f.DialogResult);
                try
                {
                    // The person and its worker row must both exist, joined by idUser, with the
                    // worker under owner 1.
                    Assert.Equal(1, Scalar("SELECT COUNT(*) FROM Persons p JOIN WorkersNew w ON w.idUser = p.idUser WHERE p.idUser = " + f.NewPerson +
                        " AND RTRIM(p.lastName) = 'Wozny' AND w.idOwner = 1"));
                }
                finally
                {
                    // As the workers card deletes a worker.
                    Scalar("EXEC delWorker " + f.NewPerson + "; SELECT 1");
                }
            }
        }

        [Fact]
        public void TrailersOfTheChosenUnitAreListedAndShown()
        {
            // As FEditTrailer saves a new trailer.
            var trailer = new Torlafen.CardFiles.Base.BaseTrailer { IdOwner = 1, Name = "NACZEPA T1", Rfid = 4711 };
            // AddTrailer returns the new id, which is positive on success.
            int id = trailer.AddTrailer();
            Assert.True(id > 0);
            // The id is stored on the object so that DelTrailer in the finally block removes this
            // trailer.
            trailer.IdTrailer = id;
            // Built after the trailer exists, so the list can show it.
            AGS.CacheMgr = new SpecCacheMngr(AGS.CacheConn);
            try
            {
                var f = Open<FTrailers>("FTrailers");
                try
                {
                    Assert.True(f.InitContent());
                    // The unit chosen in the tree fills the list.
                    ((Torlafen.CommonComp.ComboTreeUnits)Field(f, "CBTreeUnits")).SelectedUnitId = 1;
                    // The tree's selection handler is invoked with null sender and arguments. It
                    // reads the unit from CBTreeUnits, set just above, and fills the list.
                    typeof(FTrailers).GetMethod("AdvTreeJO_AfterNodeSelect", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { null, null });
                    var list = (Torlafen.CommonComp.TrailersList)Field(f, "TrailersList");
                    // The count the card reports matches the rows the list shows.
                    Assert.Equal(list.RowCount, f.ObjectCount);
                    list.SelectedTrailer = id;
                    // SetContent loads the trailer's details into the read-only boxes. The name is
                    // trimmed before comparing, and the RFID is shown as a plain number: 4711
                    // becomes "4711".
                    f.SetContent(id);
                    Assert.Equal("NACZEPA T1", ((TextBox)Field(f, "TBoxName")).Text.Trim());
                    Assert.Equal("4711", ((TextBox)Field(f, "TBoxNrRFID")).Text);
                }
                finally
                {
                    // The same three steps end every window opened through Open: close it, take it
                    // off the module's form list, dispose it.
                    f.Close();
                    MInf.ModInfo.RemoveForm(((IFormPlugin)f).Info);
                    f.Dispose();
                }
            }
            finally
            {
                // Removes the trailer whatever the list checks found; DelTrailer must report
                // success.
                Assert.True(trailer.DelTrailer());
            }
        }

        [Fact]
        public void ATrailerIsAddedAndRenamedInItsEditorAndEachSaveNoticed()
        {
            AGS.CacheMgr = new SpecCacheMngr(AGS.CacheConn);
            // While this is alive the global client link is the server's connected one, and the
            // second connection collects the notices the saves post.
            using (var server = new CardFileServer())
            {
                var f = Open<FTrailers>("FTrailers");
                try
                {
                    Assert.True(f.InitContent());
                    ((Torlafen.CommonComp.ComboTreeUnits)Field(f, "CBTreeUnits")).SelectedUnitId = 1;
                    typeof(FTrailers).GetMethod("AdvTreeJO_AfterNodeSelect", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { null, null });
                    // The editor's actions are set up before the click that opens it. The first
                    // save must be refused, the second must succeed.
                    AlarmsUi.WhenShown<FEditTrailer>(e =>
                    {
                        var canv = AlarmsUi.Field<TrailerNameCanv>(e, "NameCanv");
                        canv.TextBoxName.Text = "NACZEPA T2";
                        canv.ComboBoxUnit.SelectedUnitId = 1;
                        // An RFID number that is not a number is refused and the editor stays open.
                        canv.TextBoxRFID.Text = "47A";
                        Click(e, "saveCancelLogo1_ClickSave");
                        // DialogResult None means the refused save left the editor open.
                        Assert.Equal(DialogResult.None, e.DialogResult);
                        canv.TextBoxRFID.Text = "4712";
                        Click(e, "saveCancelLogo1_ClickSave");
                    });
                    AlarmsUi.Click(f, "BItemAdd_Click");
                    // Only the save with the numeric RFID 4712 can match; MAX takes the newest
                    // such row.
                    int id = Scalar("SELECT MAX(idTrailer) FROM Trailers WHERE RTRIM(name) = 'NACZEPA T2' AND rfid = 4712 AND idOwner = 1");
                    var list = (Torlafen.CommonComp.TrailersList)Field(f, "TrailersList");
                    try
                    {
                        // The card chooses the new trailer; its editor renames it.
                        Assert.Equal(id, list.SelectedTrailer);
                        AlarmsUi.WhenShown<FEditTrailer>(e =>
                        {
                            var canv = AlarmsUi.Field<TrailerNameCanv>(e, "NameCanv");
                            Assert.Equal("NACZEPA T2", canv.TextBoxName.Text);
                            canv.TextBoxName.Text = "NACZEPA T2B";
                            Click(e, "saveCancelLogo1_ClickSave");
                        });
                        // The modify button opens the editor on the selected trailer, with its
                        // current name filled in.
                        AlarmsUi.Click(f, "BItemMod_Click");
                        Assert.Equal(1, Scalar("SELECT COUNT(*) FROM Trailers WHERE RTRIM(name) = 'NACZEPA T2B' AND idTrailer = " + id));

                        // Posted waits up to 60 seconds for two notices: one from the add and one
                        // from the rename.
                        var posted = server.Posted(2);
                        // The notices arrive in save order, Add then Mod, both for the trailer
                        // card file and for the new trailer's id.
                        Assert.Equal(new[] { (int)Torlafen.DataTypes.ModTypes.Add, (int)Torlafen.DataTypes.ModTypes.Mod }, posted.Select(p => p.S_ModyfiType).ToArray());
                        Assert.All(posted, p => Assert.Equal((int)Torlafen.DataTypes.CardFiles.Trailer, p.S_CardFileID));
                        Assert.All(posted, p => Assert.Equal(id, p.S_RecordID));
                    }
                    finally
                    {
                        // The trailer is removed with the procedure the card uses, even if the
                        // checks above failed.
                        Scalar("EXEC delTrailer " + id + "; SELECT 1");
                    }
                }
                finally
                {
                    f.Close();
                    MInf.ModInfo.RemoveForm(((IFormPlugin)f).Info);
                    f.Dispose();
                }
            }
        }

        [Fact]
        public void TheUserEditWindowShowsAnExistingUsersLoginLocked()
        {
            AGS.CacheMgr = new SpecCacheMngr(AGS.CacheConn);
            using (var f = new FEditUser())
            {
                // Without the web API's permission service its page stays empty.
                f.InitContent(null, false);
                // User 1 is the logged-in account whose login reads "torlafen".
                f.SetContent(1);
                var login = (Torlafen.CardFiles.Canvas.PersonLoginCanv)Field(f, "LoginCanv");
                Assert.Equal("torlafen", login.TextBoxLogin.Text);
                // Both login boxes are disabled for an existing user.
                Assert.False(login.TextBoxLogin.Enabled);
                // The login of an existing user is not changed here.
                Assert.False(login.TextBoxUserName.Enabled);
            }
        }

        /// <summary>The logged-in user's level as another login's ReadUserData would read it.</summary>
        static void UserLevel(Torlafen.DataTypes.EUserRightLevel level)
        {
            // Sets the private level field of the logged-in user. The constructor reads the user
            // again for each test, so the change lasts only for this test.
            typeof(UserInfo).GetField("mUserLevel", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(AGS.Glob.User, level);
        }

        [Fact]
        public void AClientAdministratorIsOfferedItsOwnLevelForANewLoginButNoServiceLevel()
        {
            AGS.CacheMgr = new SpecCacheMngr(AGS.CacheConn);
            // The level is set before the window is built, so the level choices it offers are
            // those for a client administrator.
            UserLevel(Torlafen.DataTypes.EUserRightLevel.ClientAdmin);
            using (var f = new FEditUser())
            {
                f.InitContent(null, false);
                var login = (Torlafen.CardFiles.Canvas.PersonLoginCanv)Field(f, "LoginCanv");
                // A level the list holds is accepted and read back unchanged.
                login.UserRightLevel = Torlafen.DataTypes.EUserRightLevel.ClientAdmin;
                Assert.Equal(Torlafen.DataTypes.EUserRightLevel.ClientAdmin, login.UserRightLevel);
                // A level the list does not hold leaves the choice as it was.
                login.UserRightLevel = Torlafen.DataTypes.EUserRightLevel.ServiceUser;
                // Both service levels are outside a client administrator's list, so the choice
                // stays ClientAdmin.
                Assert.Equal(Torlafen.DataTypes.EUserRightLevel.ClientAdmin, login.UserRightLevel);
                login.UserRightLevel = Torlafen.DataTypes.EUserRightLevel.ServiceAdmin;
                Assert.Equal(Torlafen.DataTypes.EUserRightLevel.ClientAdmin, login.UserRightLevel);
            }
        }

        [Fact]
        public void TheSerialLabelsCornerLeavesTheUnsignedTemplatesGateShutForTheInstallationsAdministrator()
        {
            using (var canv = new VehicleCfgTemplateCanv())
            {
                var label = (Label)Field(canv, "LabelDevSerial");
                // A single left click at 35 pixels from the label's right edge and 12 from its
                // top, the label's corner region, sent straight to its mouse handler.
                typeof(VehicleCfgTemplateCanv).GetMethod("LabelDevSerial_MouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(canv, new object[] { label, new MouseEventArgs(MouseButtons.Left, 1, label.Width - 35, 12, 0) });
                // For the logged-in installation administrator the click leaves OpenGate false.
                Assert.False(canv.OpenGate);
            }
        }

        [Fact]
        public void ReservationsAreListedForTheirOwnVehicle()
        {
            // The second vehicle has no reservations and is used to show an empty list.
            int mo = AddVehicle("KR REZ1", "");
            int other = AddVehicle("KR REZ2", "");
            AGS.CacheMgr = new SpecCacheMngr(AGS.CacheConn);
            // As FReservationCars saves what FEditReservation returns.
            var r = new BaseVehicleReservation { IdMeasureObject = mo, IdWorker = 1, IdUser = AGS.Glob.User.IdUser,
                StartTime = new DateTime(2033, 5, 2, 8, 0, 0), EndTime = new DateTime(2033, 5, 2, 16, 0, 0), Description = "Delegacja" };
            // Add reports success; Del in the finally block removes the same reservation.
            Assert.True(r.Add());
            try
            {
                var f = Open<FReservationCars>("FReservationCars");
                try
                {
                    Assert.True(f.InitContent());
                    var list = (ListView)Field(f, "ListReservations");
                    var vehicles = (ListBox)Field(f, "ListVehicles");
                    // The vehicles list holds MeasureObjectObj items, matched by Index against the
                    // inserted id.
                    f.SelectedVehicle = vehicles.Items.Cast<MeasureObjectObj>().Single(v => v.Index == mo);
                    // The list is filled only by RefreshContent, not by setting the vehicle.
                    f.RefreshContent();
                    ListViewItem row = Assert.Single(list.Items.Cast<ListViewItem>());
                    // The start is shown as "yyyy-MM-dd HH:mm": 8:00 on 2 May 2033 gives
                    // "2033-05-02 08:00". Sub-item 3 holds the description.
                    Assert.Equal("2033-05-02 08:00", row.Text);
                    Assert.Equal("Delegacja", row.SubItems[3].Text);
                    // Sub-item 2 names the user who made the reservation.
                    Assert.Contains("Torlafen", row.SubItems[2].Text);
                    f.SelectedVehicle = vehicles.Items.Cast<MeasureObjectObj>().Single(v => v.Index == other);
                    f.RefreshContent();
                    // The same refresh for the other vehicle shows no rows.
                    Assert.Empty(list.Items);
                }
                finally
                {
                    f.Close();
                    MInf.ModInfo.RemoveForm(((IFormPlugin)f).Info);
                    f.Dispose();
                }
            }
            finally
            {
                Assert.True(r.Del());
            }
        }

        /// <summary>A tool-strip button pressed as AlarmsUi.Click runs a handler, so the dialog it opens is answered.</summary>
        sealed class Press
        {
            readonly ToolStripItem mItem;
            public Press(ToolStripItem item) { mItem = item; }
            /// <summary>
            /// Has the (sender, EventArgs) shape of a form handler, so it can be passed by name to
            /// AlarmsUi.Click. PerformClick raises the button's Click, which runs whatever handler
            /// the form wired to it.
            /// </summary>
            void Run(object sender, EventArgs e) { mItem.PerformClick(); }
        }

        [Fact]
        public void AReservationIsAddedAndChangedInItsEditorOnlyWithItsEndAfterItsStart()
        {
            int mo = AddVehicle("KR REZ3", "");
            AGS.CacheMgr = new SpecCacheMngr(AGS.CacheConn);
            using (var server = new CardFileServer())
            {
                var f = Open<FReservationCars>("FReservationCars");
                try
                {
                    Assert.True(f.InitContent());
                    // Shown, as its list keeps a selection only then.
                    f.Show();
                    var list = (ListView)Field(f, "ListReservations");
                    f.SelectedVehicle = ((ListBox)Field(f, "ListVehicles")).Items.Cast<MeasureObjectObj>().Single(v => v.Index == mo);
                    AlarmsUi.WhenShown<FEditReservation>(e =>
                    {
                        var start = AlarmsUi.Field<DevComponents.Editors.DateTimeAdv.DateTimeInput>(e, "StartInput");
                        var stop = AlarmsUi.Field<DevComponents.Editors.DateTimeAdv.DateTimeInput>(e, "StopInput");
                        AlarmsUi.Field<TextBox>(e, "TBoxDesc").Text = "Delegacja";
                        // An end eight hours before the start is refused, and DialogResult stays
                        // None.
                        start.Value = new DateTime(2033, 6, 1, 16, 0, 0);
                        stop.Value = new DateTime(2033, 6, 1, 8, 0, 0);
                        Click(e, "okCancelLogo1_ClickOk");
                        Assert.Equal(DialogResult.None, e.DialogResult);
                        start.Value = new DateTime(2033, 6, 1, 8, 0, 0);
                        stop.Value = new DateTime(2033, 6, 1, 16, 0, 0);
                        Click(e, "okCancelLogo1_ClickOk");
                    });
                    // The add button is pressed through its Click event, since FReservationCars is
                    // driven through its tool-strip items rather than by calling a handler name.
                    AlarmsUi.Click(new Press((ToolStripItem)Field(f, "BItemAdd")), "Run");
                    ListViewItem row = Assert.Single(list.Items.Cast<ListViewItem>());
                    // Sub-items 0, 1 and 3 hold the start, the end and the description.
                    Assert.Equal(new[] { "2033-06-01 08:00", "2033-06-01 16:00", "Delegacja" }, new[] { row.Text, row.SubItems[1].Text, row.SubItems[3].Text });
                    Assert.Contains("Torlafen", row.SubItems[2].Text);

                    // The row must be selected for the modify button to open the editor on it.
                    row.Selected = true;
                    AlarmsUi.WhenShown<FEditReservation>(e =>
                    {
                        Assert.Equal("Delegacja", AlarmsUi.Field<TextBox>(e, "TBoxDesc").Text);
                        AlarmsUi.Field<TextBox>(e, "TBoxDesc").Text = "Serwis";
                        Click(e, "okCancelLogo1_ClickOk");
                    });
                    AlarmsUi.Click(new Press((ToolStripItem)Field(f, "BItemMod")), "Run");
                    row = Assert.Single(list.Items.Cast<ListViewItem>());
                    Assert.Equal("Serwis", row.SubItems[3].Text);
                    // The changed description is saved under the same vehicle.
                    Assert.Equal(1, Scalar("SELECT COUNT(*) FROM VehicleReservations WHERE description = 'Serwis' AND idMeasureObject = " + mo));

                    // Each save tells the application server the vehicle's card changed.
                    var posted = server.Posted(2);
                    Assert.Equal(new[] { (int)Torlafen.DataTypes.ModTypes.Add, (int)Torlafen.DataTypes.ModTypes.Mod }, posted.Select(p => p.S_ModyfiType).ToArray());
                    // The notice's record id is the vehicle's id, not the reservation's.
                    Assert.All(posted, p => Assert.Equal(mo, p.S_RecordID));
                    Assert.All(posted, p => Assert.Equal((int)Torlafen.DataTypes.CardFiles.BaseVehicles, p.S_CardFileID));
                }
                finally
                {
                    f.Close();
                    MInf.ModInfo.RemoveForm(((IFormPlugin)f).Info);
                    f.Dispose();
                    // Deletes every reservation of the test vehicle, whatever the editor saved.
                    Scalar("DELETE FROM VehicleReservations WHERE idMeasureObject = " + mo + "; SELECT 1");
                }
            }
        }

        /// <summary>A transaction as Solrinia's import stores it.</summary>
        int AddTransaction(DateTime date, string details)
        {
            // Parameters carry the date and the XML text. No vehicle or expense is set, so the
            // import's reprocessing has to assign them.
            using (var c = new SqlConnection(mSql.ConnectionString()))
            {
                c.Open();
                var cmd = new SqlCommand("INSERT INTO FuelBuyTransactions (transactionDate, details) VALUES (@date, @details); SELECT CAST(SCOPE_IDENTITY() AS INT)", c);
                cmd.Parameters.AddWithValue("@date", date);
                cmd.Parameters.AddWithValue("@details", details);
                return Convert.ToInt32(cmd.ExecuteScalar());
            }
        }

        [Fact]
        public void SolriniaTransactionsBecomeFuelExpensesOfTheVehicleTheirCardNames()
        {
            int mo = AddVehicle("KR SOL1", "7001");
            AGS.CacheMgr = new SpecCacheMngr(AGS.CacheConn);
            // {0} takes the card number. The quantity uses a decimal comma (40,5) and the value a
            // decimal point (250.10). The expense check below expects about 40.5, so the quantity
            // is what ends up as the expense value.
            string xml = "<Transakcja><NumerKarty>{0}</NumerKarty><NumerRej></NumerRej><DataTransakcji>2033-05-02T10:00:00</DataTransakcji>" +
                "<PobranaIlosc>40,5</PobranaIlosc><Wartosc>250.10</Wartosc></Transakcja>";
            // Card 7001 is the fuel card of the vehicle just added; card 9999 belongs to no
            // vehicle.
            int known = AddTransaction(new DateTime(2033, 5, 2, 10, 0, 0), string.Format(xml, "7001"));
            int unknown = AddTransaction(new DateTime(2033, 5, 2, 11, 0, 0), string.Format(xml, "9999"));
            try
            {
                var f = Open<FSolrinia>("FSolrinia");
                try
                {
                    Assert.True(f.InitContent());
                    var canv = (SolriniaFleetCanv)Field(f, "FleetCanv");
                    // The reprocessing the reload button runs once its dialog is confirmed.
                    var load = typeof(SolriniaFleetCanv).GetMethod("LoadTransactions", BindingFlags.Instance | BindingFlags.NonPublic);
                    // A null first argument and a range covering the whole day return both
                    // transactions.
                    var trans = (List<FuelBuyTransaction>)load.Invoke(canv, new object[] { null, new DateTime(2033, 5, 2), new DateTime(2033, 5, 2, 23, 59, 59) });
                    Assert.Equal(2, trans.Count);
                    // Pairs each transaction with what its card resolves to; the result is passed
                    // on unchanged to UpdateTransactions.
                    object pairs = typeof(SolriniaFleetCanv).GetMethod("ProcessTransactionData", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(canv, new object[] { trans });
                    // The day's existing fuel expenses are deleted before the update, as the
                    // reload does.
                    Assert.True(Helper.DelExpensesFromFuelBuyTransactions(null, new DateTime(2033, 5, 2), new DateTime(2033, 5, 2, 23, 59, 59)));
                    Assert.True((bool)typeof(SolriniaFleetCanv).GetMethod("UpdateTransactions", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(canv, new[] { pairs }));

                    // The known card's transaction is tied to the vehicle.
                    Assert.Equal(mo, Scalar("SELECT idMeasureObject FROM FuelBuyTransactions WHERE idTransaction = " + known));
                    // The unknown card's transaction stays without a vehicle.
                    Assert.Equal(0, Scalar("SELECT COUNT(*) FROM FuelBuyTransactions WHERE idMeasureObject IS NOT NULL AND idTransaction = " + unknown));
                    // One expense of type 1 for the vehicle, linked through idExpense, with a
                    // value between 40.4 and 40.6, i.e. the parsed 40,5.
                    Assert.Equal(1, Scalar("SELECT COUNT(*) FROM FMVehicleExpenses e JOIN FuelBuyTransactions t ON t.idExpense = e.idExpense " +
                        "WHERE t.idTransaction = " + known + " AND e.idVehicle = " + mo + " AND e.idEType = 1 AND e.value > 40.4 AND e.value < 40.6"));
                }
                finally
                {
                    f.Close();
                    MInf.ModInfo.RemoveForm(((IFormPlugin)f).Info);
                    f.Dispose();
                }
            }
            finally
            {
                // Expenses are deleted first, because they are found through the transactions'
                // idExpense column, which the second delete removes.
                Scalar("DELETE FROM FMVehicleExpenses WHERE idExpense IN (SELECT idExpense FROM FuelBuyTransactions WHERE idTransaction IN (" + known + ", " + unknown + ")); " +
                    "DELETE FROM FuelBuyTransactions WHERE idTransaction IN (" + known + ", " + unknown + "); SELECT 1");
            }
        }
    }
}
