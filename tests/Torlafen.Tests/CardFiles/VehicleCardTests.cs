/*
 * Tests of the vehicle card file, run against the shared SQL Server database of the SqlServer
 * collection. Each test first adds vehicles through the real add wizard, then drives the card,
 * editor, delete and archive helper, CSV import or CSV export, and checks the grid or the
 * database. The constructor points the program's global state in AGS at the fixture's database,
 * logs the fixture user in, and installs the localizer, cache manager and a new configuration;
 * Dispose undoes this so later test classes in the collection start clean. Private fields and
 * handlers are reached by reflection through Field and Call, so renaming them in the forms breaks
 * these tests at run time, not at compile time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Torlafen.CardFiles;
using Torlafen.CardFiles.Cars;
using Torlafen.ClientConn;
using Torlafen.Devices;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Tests.Kernel;
using Torlafen.Tests.SqlServer;
using Xunit;

namespace Torlafen.Tests.CardFiles
{
    /// <summary>
    /// The vehicle card (FCardCars) and its windows: the wizard that adds a vehicle (FWizCars), the
    /// editor (FEditCars), delete/archive/restore (BaseVehiclesDel) and the CSV import
    /// (ImportCarsWizard), against the SQL stand-in with the program's state after login.
    /// </summary>
    [Collection("SqlServer")]
    public class VehicleCardTests : IDisposable
    {
        /// <summary>
        /// Kept so Scalar can open its own connections, apart from the program's connection
        /// manager.
        /// </summary>
        readonly SqlServerFixture mSql;

        public VehicleCardTests(SqlServerFixture sql)
        {
            mSql = sql;
            // The order matters: the connection string is set before the cache connection is taken
            // from the manager, and the client connection and user exist before ReadUserData reads
            // the user's row.
            AGS.SqlConnMgr.ConnectionString = sql.ConnectionString();
            AGS.CacheConn = AGS.SqlConnMgr.GetCacheConnection();
            AGS.CliConn = new ClientConn2();
            AGS.Glob.User = new UserInfo(SqlServerFixture.Login, SqlServerFixture.Password);
            // A false result stops the test here, instead of letting it fail later on null user
            // data.
            Assert.True(AGS.Glob.User.ReadUserData());
            LC.Localizer = new TorlafenLocalizer(Path.Combine(RepoFiles.ClientDir, "lng"), "Polish");
            // Message boxes are suppressed, so a refusal such as the wizard rejecting an empty
            // registry number cannot block the test while it waits for a click.
            TorlafenMessageBox.NoShow = true;
            AGS.CacheMgr = new SpecCacheMngr(AGS.CacheConn);
            // The configuration in place is kept so Dispose can put it back, while these tests run
            // with a new default Configuration.
            mConfig = AGS.Config;
            AGS.Config = new Configuration();
            // Column settings are created only when none exist, so an instance left by an earlier
            // test is reused rather than replaced.
            if (AGS.TableColSettings == null)
                AGS.TableColSettings = new TableColumnSettings();
        }

        readonly Configuration mConfig;

        /// <summary>
        /// Undoes the constructor's global changes; TableColSettings is left as it is.
        /// </summary>
        public void Dispose()
        {
            TorlafenMessageBox.NoShow = false;
            AGS.Glob.User = null;
            AGS.CliConn = null;
            AGS.CacheMgr = null;
            AGS.CacheConn = null;
            // Closes the manager's connections, so they do not pile up from one test class to the
            // next.
            AGS.SqlConnMgr.CloseAll();
            AGS.Config = mConfig;
        }

        /// <summary>
        /// Runs one statement on a new connection and returns the first column of the first row.
        /// Statements that return nothing end in SELECT 1, so the call still yields a value. Values
        /// are concatenated into the SQL text, so only numbers and literals made by the test go in.
        /// </summary>
        object Scalar(string sql)
        {
            using (var c = new SqlConnection(mSql.ConnectionString()))
            {
                c.Open();
                return new SqlCommand(sql, c).ExecuteScalar();
            }
        }

        /// <summary>
        /// Reads a non-public instance field declared on the object's runtime type. An unknown name
        /// makes GetField return null, which then throws NullReferenceException instead of giving a
        /// clear failure.
        /// </summary>
        static object Field(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        /// <summary>
        /// Invokes a non-public instance method, usually an event handler, with the sender and
        /// event args the handler expects. If several overloads share the name, GetMethod throws
        /// AmbiguousMatchException.
        /// </summary>
        static object Call(object o, string method, params object[] args)
        {
            return o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, args);
        }

        /// <summary>The wizard of the card's "add" button: name and registry number in unit 1.</summary>
        internal static int AddInWizard(string name, string globalId)
        {
            using (var wiz = new FWizCars())
            {
                // InitContent runs first; the unit and the name page are set only after it.
                wiz.InitContent();
                wiz.ActOrgUnit = 1;
                var canv = (VehicleNameCanv)Field(wiz, "NameCanv");
                canv.TextBoxName.Text = name;
                canv.TextBoxNrEw.Text = globalId;
                // Pressing OK saves the vehicle, and NewVehicle then holds its id. When the save
                // is refused, NewVehicle is -1, as the first test checks with an empty registry
                // number.
                Call(wiz, "BtnOk_Click", wiz, EventArgs.Empty);
                return wiz.NewVehicle;
            }
        }

        [Fact]
        public void AVehicleAddedInTheWizardIsListedInTheCardAndOneWithoutRegistryNumberRefused()
        {
            // With an empty registry number the wizard returns -1, and no vehicle named KR 7000
            // appears in the card afterwards.
            Assert.Equal(-1, AddInWizard("KR 7000", ""));
            int id = AddInWizard("KR 7001", "G-7001");
            Assert.True(id > 0);

            bool isNew;
            // The card is made through the module's factory, as the main window makes it. The
            // FormInfo is removed again in finally, so every test starts with a new card.
            FormInfo info = Torlafen.CardFiles.MInf.ModInfo.Forms.Single(f => f.UniqName == "FCardCars");
            var card = (FCardCars)Torlafen.CardFiles.MInf.ModInfo.FormFactory(info, out isNew);
            try
            {
                Assert.True(card.InitContent());
                var grid = (DataGridView)Field(card, "Grid");
                // Each grid row carries its vehicle in Tag. Single fails both when the new vehicle
                // is missing and when it is listed twice.
                var v = grid.Rows.Cast<DataGridViewRow>().Select(r => r.Tag).OfType<BaseVehicleEx>().Single(x => x.IdMeasureObject.Value == id);
                Assert.Equal("KR 7001", v.UniqName);
                Assert.Equal("G-7001", v.GlobalID);
                Assert.False(v.Archived);
                // Shows that the refused wizard run left no vehicle behind.
                Assert.DoesNotContain(grid.Rows.Cast<DataGridViewRow>().Select(r => r.Tag).OfType<BaseVehicleEx>(), x => x.UniqName == "KR 7000");
            }
            finally
            {
                // Close, RemoveForm and Dispose run even when an assert fails, so a failing test
                // does not leave the form registered for the next one.
                card.Close();
                Torlafen.CardFiles.MInf.ModInfo.RemoveForm(info);
                card.Dispose();
            }
        }

        [Fact]
        public void TheCardOpensAndListsForAFolAdminUser()
        {
            // The vehicle is added before the level is changed, so the wizard runs with the level
            // read at login.
            int a = AddInWizard("KR 7147", "G-7147");
            // The user logged in at the FOLadmin level, as ReadUserData reads it from the user's row.
            typeof(UserInfo).GetField("mUserLevel", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(AGS.Glob.User, Torlafen.DataTypes.EUserRightLevel.FOLadmin);
            bool isNew;
            FormInfo info = Torlafen.CardFiles.MInf.ModInfo.Forms.Single(f => f.UniqName == "FCardCars");
            var card = (FCardCars)Torlafen.CardFiles.MInf.ModInfo.FormFactory(info, out isNew);
            try
            {
                Assert.True(card.InitContent());
                var grid = (DataGridView)Field(card, "Grid");
                // Checks only that the vehicle is listed; the null-conditional passes over rows
                // whose Tag is not a vehicle.
                Assert.Contains(grid.Rows.Cast<DataGridViewRow>(), r => (r.Tag as BaseVehicleEx)?.IdMeasureObject.Value == a);
            }
            finally
            {
                card.Close();
                Torlafen.CardFiles.MInf.ModInfo.RemoveForm(info);
                card.Dispose();
            }
        }

        [Fact]
        public void TheSearchBoxLeavesTheVehiclesThatMatchFromItsSecondCharacterOn()
        {
            int a = AddInWizard("KR 7101", "G-7101");
            int b = AddInWizard("KR 7102", "G-7102");
            bool isNew;
            FormInfo info = Torlafen.CardFiles.MInf.ModInfo.Forms.Single(f => f.UniqName == "FCardCars");
            var card = (FCardCars)Torlafen.CardFiles.MInf.ModInfo.FormFactory(info, out isNew);
            try
            {
                Assert.True(card.InitContent());
                var grid = (DataGridView)Field(card, "Grid");
                // Finds the row of one vehicle and reports its Visible flag, because the filter
                // hides rows and does not remove them.
                Func<int, bool> shown = id => grid.Rows.Cast<DataGridViewRow>().Single(r => (r.Tag as BaseVehicleEx)?.IdMeasureObject.Value == id).Visible;
                var find = ((FindSpecial)Field(card, "FindMainNew")).TBox_Find;
                // Setting Text is enough to filter, with no key presses. With 7101 typed, only the
                // first vehicle stays visible.
                find.Text = "7101";
                Assert.True(shown(a));
                Assert.False(shown(b));
                // ObjectCount follows the filter: it equals the number of visible rows, not the
                // number of all rows.
                Assert.Equal(grid.Rows.Cast<DataGridViewRow>().Count(r => r.Visible), card.ObjectCount);
                // A single character filters nothing.
                find.Text = "7";
                Assert.True(shown(a) && shown(b));
                // With the filter lifted, the count equals all rows again.
                Assert.Equal(grid.Rows.Count, card.ObjectCount);
            }
            finally
            {
                card.Close();
                Torlafen.CardFiles.MInf.ModInfo.RemoveForm(info);
                card.Dispose();
            }
        }

        [Fact]
        public void TheColumnSearchBoxStaysOnItsColumnOverTheGridsRowAndCornerHeaders()
        {
            AddInWizard("KR 7103", "G-7103");
            bool isNew;
            FormInfo info = Torlafen.CardFiles.MInf.ModInfo.Forms.Single(f => f.UniqName == "FCardCars");
            var card = (FCardCars)Torlafen.CardFiles.MInf.ModInfo.FormFactory(info, out isNew);
            try
            {
                Assert.True(card.InitContent());
                var grid = (DataGridView)Field(card, "Grid");
                var findInCol = Field(card, "FindInCol");
                // Reads, by reflection, the column the search box is attached to, whatever the
                // type of FindInCol is.
                Func<int> column = () => (int)findInCol.GetType().GetProperty("ColumnIndex").GetValue(findInCol);
                // The grid's events as .NET raises them (Mono's raises no mouse moves over headers):
                // the empty search box follows the mouse over the cells of column 1, then the mouse
                // moves on over the row headers (column -1).
                Call(card, "Grid_CellMouseMove", grid, new DataGridViewCellMouseEventArgs(1, 0, 5, 5, new MouseEventArgs(MouseButtons.None, 0, 5, 5, 0)));
                Assert.Equal(1, column());
                // A move over the row headers, column -1, must leave the box on column 1.
                Call(card, "Grid_CellMouseMove", grid, new DataGridViewCellMouseEventArgs(-1, 0, 5, 5, new MouseEventArgs(MouseButtons.None, 0, 5, 5, 0)));
                Assert.Equal(1, column());
                // A double click on the top-left corner header opens no column's search.
                Call(card, "Grid_CellDoubleClick", grid, new DataGridViewCellEventArgs(-1, -1));
                Assert.Equal(1, column());
            }
            finally
            {
                card.Close();
                Torlafen.CardFiles.MInf.ModInfo.RemoveForm(info);
                card.Dispose();
            }
        }

        [Fact]
        public void TheEditorSavesTheNameAndDriversAndTheListShowsTheDrivers()
        {
            int id = AddInWizard("KR 7002", "G-7002");
            using (var f = new FEditCars())
            {
                // IdVehicle, InitContent and SetContent are called in this order before any field
                // changes, and SetContent loads the saved name into the name page, as the next
                // assert shows.
                f.IdVehicle = id;
                f.InitContent();
                f.SetContent(id);
                var canv = (VehicleNameCanv)Field(f, "NameCanv");
                Assert.Equal("KR 7002", canv.TextBoxName.Text);
                canv.TextBoxName.Text = "KR 7002B";
                // The logged-in user's worker (Admin Torlafen) drives it.
                ((Torlafen.CommonComp.TagListView)Field(f, "TagListOperators")).CheckItem(1, true);
                // The save handler is called directly; it sets DialogResult to OK when the save
                // went through.
                Call(f, "saveCancelLogo1_ClickSave", f, EventArgs.Empty);
                Assert.Equal(DialogResult.OK, f.DialogResult);
            }
            // Read back from the database after the editor has been disposed.
            BaseVehicleEx v = BaseVehicleEx.ReadList().Single(x => x.IdMeasureObject.Value == id);
            Assert.Equal("KR 7002B", v.UniqName);
            // With one driver, DriversList is just that driver's full name.
            Assert.Equal("Admin Torlafen", v.DriversList);
            // With a second driver the names are joined in the order of their last names.
            Scalar("INSERT INTO Persons (name, lastName, acronym) VALUES ('Adam', 'Abacki', 'AA'); " +
                "INSERT INTO WorkersNew (idUser, archived, idAppointment, idOwner) VALUES (CAST(SCOPE_IDENTITY() AS INT), 0, 1, 1); " +
                "INSERT INTO VehicleOperators (idVehicle, idUser) SELECT " + id + ", MAX(idUser) FROM Persons; SELECT 1");
            // ReadVehicle reads the vehicle again from the database; Abacki sorts before the first
            // driver's last name, so it comes first in the joined string.
            Assert.Equal("Adam Abacki, Admin Torlafen", BaseVehicleEx.ReadVehicle(id).DriversList);
            // The change is kept in the card's audit trail.
            Assert.Contains(v.ReadAuditTrail(), a => a.ParamList.Any(p => p.ValueNew == "KR 7002B"));
        }

        [Fact]
        public void AVehicleWithoutDataIsDeletedOneOnASensorKeptAndAnArchivedOneRestored()
        {
            // A vehicle whose parameter still reads a sensor is neither deleted nor archived.
            int onSensor = AddInWizard("KR 7006", "G-7006");
            // Ties a parameter of the vehicle to sensor 1; this link alone must stop both deleting
            // and archiving.
            Scalar("INSERT INTO Parameters (name, idParamType, idMeasureObject, idSensor) VALUES ('p', 1, " + onSensor + ", 1); SELECT 1");
            var bound = new BaseVehiclesDel(onSensor);
            // With no fleet relations, the sensor link is the only reason for the refusal below.
            Assert.False(bound.HasFleetRelations().Value);
            Assert.True(bound.HasSensors().Value);
            // The refusal returns false, and exactly one MOVehicles row for the vehicle is still
            // there afterwards.
            Assert.False(bound.DelVehicleWithConfirm("?"));
            Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM MOVehicles WHERE idMeasureObject = " + onSensor)));

            int gone = AddInWizard("KR 7003", "G-7003");
            var del = new BaseVehiclesDel(gone);
            Assert.False(del.HasParameters().Value);
            // Delete(false) on a vehicle without parameters removes its MOVehicles row.
            Assert.True(del.Delete(false));
            Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM MOVehicles WHERE idMeasureObject = " + gone)));

            int kept = AddInWizard("KR 7004", "G-7004");
            var arch = new BaseVehiclesDel(kept);
            // Archive and Restore switch the Archived flag that ReadList reports, while the
            // vehicle stays in the list.
            Assert.True(arch.Archive());
            Assert.True(BaseVehicleEx.ReadList().Single(x => x.IdMeasureObject.Value == kept).Archived);
            Assert.True(arch.Restore());
            Assert.False(BaseVehicleEx.ReadList().Single(x => x.IdMeasureObject.Value == kept).Archived);
        }

        [Fact]
        public void TheImportWritesTheFileValuesToTheVehicleOfTheRegistrationNumber()
        {
            int id = AddInWizard("KR 7005", "G-7005");
            // Sets the registration number the CSV rows are matched on, since the wizard stored
            // none.
            Scalar("UPDATE MOVehicles SET registrationNr = 'KR 7005' WHERE idMeasureObject = " + id + "; SELECT 1");
            string file = Path.Combine(Path.GetTempPath(), "import-" + Guid.NewGuid().ToString("N") + ".csv");
            // Semicolon-separated text with a header row in the loaded Polish texts. The second
            // data row names a registration number that no vehicle has.
            File.WriteAllText(file, "Numer rejestracyjny;Numer silnika\r\nKR 7005;SIL-7005\r\nKR 9999;SIL-9999\r\n");
            try
            {
                using (var wiz = new ImportCarsWizard())
                {
                    // The source page reads the file, the filter page maps the columns by their headers.
                    var source = Field(wiz, "ImportSourceCanv");
                    // LoadFile returns true and leaves the parsed rows of the file in mValues.
                    Assert.True((bool)Call(source, "LoadFile", file));
                    var values = (List<List<string>>)Field(source, "mValues");
                    var filter = Field(wiz, "ImportFilterCanv");
                    // Init is looked up by its parameter types, so this exact overload is taken
                    // even if others share the name.
                    filter.GetType().GetMethod("Init", new[] { typeof(List<List<string>>), typeof(bool), typeof(bool) }).Invoke(filter, new object[] { values, false, true });
                    Assert.True((bool)filter.GetType().GetMethod("CheckData").Invoke(filter, null));
                    var items = (List<ImportCarData>)filter.GetType().GetMethod("PrepareImportData").Invoke(filter, null);
                    // There is one status per data row, in file order: the known number matches
                    // exactly one car, and the unknown one matches none.
                    Assert.Equal(new[] { EConnectStatus.OkOneCar, EConnectStatus.None }, items.Select(i => i.ConnectStatus).ToArray());

                    // DoWork is called on the test thread with a worker that allows progress
                    // reports, so the import finishes before the wizard is disposed.
                    var worker = new BackgroundWorker { WorkerReportsProgress = true };
                    Call(wiz, "BGWorker1_DoWork", worker, new DoWorkEventArgs(items));
                }
            }
            finally
            {
                File.Delete(file);
            }
            // Only the matched vehicle's engine number is checked.
            Assert.Equal("SIL-7005", Convert.ToString(Scalar("SELECT engineNr FROM MOVehicles WHERE idMeasureObject = " + id)));
        }

        [Fact]
        public void TheChosenColumnsOfTheUnitsVehiclesAreExportedToCsvInTheirOwnOrder()
        {
            int id = AddInWizard("KR 7007", "G-7007");
            Scalar("UPDATE MOVehicles SET registrationNr = 'KR7007', engineNr = 'SIL-7007' WHERE idMeasureObject = " + id + "; SELECT 1");
            // GetTempFileName already creates the file; finally deletes it whether the export
            // succeeds or not.
            string file = Path.GetTempFileName();
            try
            {
                // As the column chooser of the card's CSV button hands them over: the unit ticked,
                // the columns ticked in any order.
                Assert.True(new EksportCars().SaveToFile(new[] { 1 }, file, ';',
                    new List<int> { (int)CarColumns.EngineNr, (int)CarColumns.UniqName, (int)CarColumns.RegistrationNr }));
                // The file is read as UTF-16 (Encoding.Unicode), the encoding the export has to
                // use for these lines to compare equal.
                string[] lines = File.ReadAllLines(file, System.Text.Encoding.Unicode);
                // The header follows the order name, registration, engine, not the order the
                // columns were passed in, and every line ends with the separator.
                Assert.Equal("Nazwa;Numer rejestracyjny;Numer silnika;", lines[0]);
                // The vehicle's line uses the same column order as the header.
                Assert.Contains("KR 7007;KR7007;SIL-7007;", lines);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
