/*
 * Tests the configuration tools module's windows against the fixture's SQL Server database. The
 * constructor points the shared AGS connection manager, cache and localizer at that database and
 * logs the fixture user in; Dispose resets that static state. Each test seeds rows through Scalar,
 * opens a window with Open (FormFactory, then InitContent where the form supports it, then Show),
 * drives private controls and handlers through the reflection helpers Field and Call, and checks
 * the window's table or the database. The xUnit collection keeps these tests from running in
 * parallel with others that share the static AGS state.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Torlafen.CommonComp;
using Torlafen.ConfigTools;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.DBTools;
using Torlafen.Plugins;
using Torlafen.Tests.Kernel;
using Torlafen.Tests.SqlServer;
using Xunit;

namespace Torlafen.Tests.ConfigTools
{
    /// <summary>
    /// The configuration tools module against the SQL stand-in loaded with db/: each window comes
    /// from MInf.ModInfo's FormFactory, after the state FormConnect and LoginUser leave.
    /// </summary>
    [Collection("SqlServer")]
    public class ConfigToolsDbTests : IDisposable
    {
        /// <summary>The module as MainForm registers it: MInf.ModInfo, reached through IModulePlugin
        /// (MInf stays out of the build while FormUserLog does, see the report).</summary>
        static IModulePlugin Module
        {
            // Reflection finds the module by type name in FReportHdrCfg's assembly; GetType with
            // true throws if the type is absent, and GetValue(null) reads the static ModInfo
            // field. The lookup repeats on every access.
            get { return (IModulePlugin)typeof(FReportHdrCfg).Assembly.GetType("Torlafen.ConfigTools.MInf", true).GetField("ModInfo").GetValue(null); }
        }

        readonly SqlServerFixture mSql;

        public ConfigToolsDbTests(SqlServerFixture sql)
        {
            mSql = sql;
            // Order matters: the connection string must be set before GetCacheConnection, and the
            // cache manager is built on that connection. ReadUserData then needs both; if the user
            // can't be read, construction fails and so does the test.
            AGS.SqlConnMgr.ConnectionString = sql.ConnectionString();
            AGS.CacheConn = AGS.SqlConnMgr.GetCacheConnection();
            AGS.CacheMgr = new SpecCacheMngr(AGS.CacheConn);
            LC.Localizer = new TorlafenLocalizer(Path.Combine(RepoFiles.ClientDir, "lng"), "Polish");
            TorlafenMessageBox.NoShow = true;
            AGS.Glob.User = new UserInfo(SqlServerFixture.Login, SqlServerFixture.Password);
            Assert.True(AGS.Glob.User.ReadUserData());
        }

        public void Dispose()
        {
            // The localizer is left as set, since each test class assigns its own.
            TorlafenMessageBox.NoShow = false;
            AGS.Glob.User = null;
            AGS.CacheMgr = null;
            AGS.CacheConn = null;
            AGS.SqlConnMgr.CloseAll();
        }

        static T Field<T>(object o, string name)
        {
            // Searches the object's runtime type for public or non-public instance fields. A
            // missing name makes GetField return null, so GetValue throws instead of returning a
            // default.
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        static void Call(object o, string name)
        {
            // Invokes an event-handler-shaped method (sender, EventArgs) with the form itself as
            // sender and EventArgs.Empty, as a click would.
            o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, new object[] { o, EventArgs.Empty });
        }

        int Scalar(string sql)
        {
            using (var c = new SqlConnection(mSql.ConnectionString()))
            {
                c.Open();
                // ExecuteScalar gives the first column of the first row; the seeding batches end
                // with SELECT 1 so they too yield an integer to convert.
                return Convert.ToInt32(new SqlCommand(sql, c).ExecuteScalar());
            }
        }

        /// <summary>A window as MainForm.RunFromFormInfo opens it: the module's own FormInfo.</summary>
        static Form Open(string uniqName)
        {
            bool isNew;
            // First throws if the module has no form with that UniqName. The window is returned
            // shown; the caller disposes it with using.
            FormInfo info = Module.Forms.First(i => i.UniqName == uniqName);
            var f = (Form)Module.FormFactory(info, out isNew);
            // A new window is expected, not one reused from an earlier open.
            Assert.True(isNew);
            var init = f as IFormInitialize;
            if (init != null)
                Assert.True(init.InitContent());
            f.Show();
            return f;
        }

        [Fact]
        public void ModListListsAndInsertsAppObjects()
        {
            // One AppObjects row is seeded, so the list starts with exactly one item.
            Scalar("INSERT INTO AppObjects (idObject, uniqName, grantLevel, name) VALUES (4, 'ConfigTools', 1, 'Config tools'); SELECT 1");
            using (var f = Open("ModList"))
            {
                var list = Field<ListView>(f, "ListViewModules");
                Assert.Equal(1, list.Items.Count);
                Assert.Equal("Module", list.Items[0].SubItems[1].Text);

                var combo = Field<ComboBox>(f, "ComboBoxModType");
                Field<MaskedTextBox>(f, "TextBoxObjID").Text = "2501";
                Field<TextBox>(f, "TextBoxUniqName").Text = "ModList";
                Field<TextBox>(f, "TextBoxName").Text = "Module's list";
                // The type list starts with nothing chosen: Add refuses the record.
                Call(f, "ButtonAdd_Click");
                Assert.Equal(1, list.Items.Count);
                // With index 2 chosen, the record is added; the database check below shows it
                // stored with grantLevel 2 and info left NULL.
                combo.SelectedIndex = 2;
                Call(f, "ButtonAdd_Click");

                Assert.Equal(2, list.Items.Count);
                Assert.Equal(2, Field<BrwsTable>(f, "brwsTable").TableModel.Rows.Count);
                Assert.Equal(2, Scalar("SELECT grantLevel FROM AppObjects WHERE idObject = 2501 AND name = 'Module''s list' AND info IS NULL"));
            }
        }

        [Fact]
        public void CrashAlarmConfirmationsListedForPeriod()
        {
            Scalar("INSERT INTO CrashAlarmConfirms (idMeasureObject, idUser, timeStart) VALUES (1, 1, '2025-03-02 10:00'); " +
                   "INSERT INTO CrashAlarmConfirms (idMeasureObject, idUser, timeStart) VALUES (1, 1, '2025-05-02 10:00'); SELECT 1");
            using (var f = Open("FConfirmCrashLogs"))
            {
                ((FConfirmCrashLogs)f).SetContent(new DateTime(2025, 3, 1), new DateTime(2025, 3, 31));
                // The period 1–31 March holds the 2 March confirmation but not the 2 May one, so
                // one row.
                Assert.Equal(1, Field<BrwsTable>(f, "Table").TableModel.Rows.Count);
            }
        }

        [Fact]
        public void UserLogListsOneWorkersSessionsForPeriodWithTotal()
        {
            Scalar("INSERT INTO UserLog (idUser, login, logout, bradeZaVersion, appType) VALUES (1, '2026-03-02 10:00', '2026-03-03 11:30', N'3.1', 1); " +
                   "INSERT INTO UserLog (idUser, login, logout, appType) VALUES (1, '2026-05-02 10:00', '2026-05-02 11:00', 1); SELECT 1");
            using (var f = Open("FormUserLog"))
            {
                ((FormUserLog)f).SetContent(new DateTime(2026, 3, 1), new DateTime(2026, 3, 31), 1);
                var rows = Field<BrwsTable>(f, "Table").TableModel.Rows;
                // One session and the footer; hours do not wrap at a day.
                Assert.Equal(2, rows.Count);
                // The March session runs from 2 March 10:00 to 3 March 11:30, which is 25 h 30
                // min; with a single session the footer total equals it.
                Assert.Equal("25:30:00", rows[0].Cells[5].Text);
                Assert.Equal("25:30:00", rows[1].Cells[5].Text);
            }
        }

        [Fact]
        public void DbChangeLogListedForPeriod()
        {
            Scalar("INSERT INTO Logs (idTable, idRec, operation, date, currUser) VALUES (175, 7, 1, '2026-03-02 10:00', 'admin'); " +
                   "INSERT INTO Logs (idTable, idRec, operation, date, currUser) VALUES (175, 8, 2, '2026-05-02 10:00', 'admin'); SELECT 1");
            using (var f = Open("FormDbLogs"))
            {
                ((FormDbLogs)f).SetContent(new DateTime(2026, 3, 1), new DateTime(2026, 3, 31), null, null);
                // With the last two arguments null, the test expects only the date range to
                // select: the 2 March change is listed and the 2 May one is not.
                Assert.Equal(1, Field<BrwsTable>(f, "Table").TableModel.Rows.Count);
            }
        }

        [Fact]
        public void ReportHeaderSavedAndReadBack()
        {
            // The header is stored per owner, keyed by the logged user's IdOwner.
            int owner = AGS.Glob.User.IdOwner;
            using (var f = Open("FReportHdrCfg"))
            {
                Field<TextBox>(f, "TextBoxLine1").Text = "Fleet Ltd";
                Field<TextBox>(f, "TextBoxLine3").Text = "Tel. {12}";
                Field<Button>(f, "BtnSave").PerformClick();
                Assert.Equal(1, Scalar("SELECT COUNT(*) FROM OwnersLogo WHERE idOwner = " + owner + " AND hdrLine2 IS NULL AND hdrAlign = 1"));
                Field<TextBox>(f, "TextBoxLine1").Text = "Fleet Sp. z o.o.";
                Field<Button>(f, "BtnSave").PerformClick();
            }
            var reader = new BaseOLReader();
            reader.ReadRecord(owner);
            Assert.Equal(owner, reader.IdOwner);
            Assert.Equal("Fleet Sp. z o.o.", reader.HdrLine1);
            Assert.Equal("Tel. {12}", reader.HdrLine3);
        }
    }
}
