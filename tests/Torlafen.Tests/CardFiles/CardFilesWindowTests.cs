/*
 * Tests that drive the card-file windows and the e-TOLL alert helpers against the shared SQL
 * Server fixture database, after setting the program's global state the way a login does. The
 * constructor points the connection manager at the fixture, builds the cache connection and cache
 * manager, reads the fixture user and loads the Polish localizer. Dispose clears all of that
 * again. Each test inserts its own rows through Scalar, which uses a separate connection, and
 * deletes them in a finally block so the shared database is left as it was found. Private handlers
 * and fields are reached by reflection or through the statically imported Click, Field and
 * WhenShown helpers.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Torlafen.CardFiles;
using Torlafen.CardFiles.ETollBalance;
using Torlafen.ClientConn;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Tests.Kernel;
using Torlafen.Tests.SqlServer;
using XPTable.Models;
using Xunit;
using static Torlafen.Tests.Alarms.AlarmsUi;

namespace Torlafen.Tests.CardFiles
{
    /// <summary>
    /// The card files' windows against the SQL stand-in loaded with db/, with the program's state
    /// after login.
    /// </summary>
    [Collection("SqlServer")]
    public class CardFilesWindowTests : IDisposable
    {
        /// <summary>
        /// Kept only so Scalar can open connections of its own that are independent of the ones the
        /// program's connection manager holds.
        /// </summary>
        readonly SqlServerFixture mSql;

        public CardFilesWindowTests(SqlServerFixture sql)
        {
            mSql = sql;
            // The order matters: the cache connection is taken from the manager only after its
            // connection string is set, and the cache manager is built on that cache connection.
            AGS.SqlConnMgr.ConnectionString = sql.ConnectionString();
            AGS.CacheConn = AGS.SqlConnMgr.GetCacheConnection();
            AGS.CacheMgr = new SpecCacheMngr(AGS.CacheConn);
            AGS.CliConn = new ClientConn2();
            AGS.Glob.User = new UserInfo(SqlServerFixture.Login, SqlServerFixture.Password);
            // Fails the test at once if the fixture login cannot be read, since every window below
            // relies on the current user's data.
            Assert.True(AGS.Glob.User.ReadUserData());
            LC.Localizer = new TorlafenLocalizer(Path.Combine(RepoFiles.ClientDir, "lng"), "Polish");
            // Suppresses the program's message boxes so a test is never blocked waiting for a
            // click; tests that must answer a dialog turn this off themselves.
            TorlafenMessageBox.NoShow = true;
        }

        public void Dispose()
        {
            // Resets the global state in roughly the reverse order it was built, ending with
            // CloseAll for the connections the manager opened.
            TorlafenMessageBox.NoShow = false;
            AGS.Glob.User = null;
            AGS.CliConn = null;
            AGS.CacheMgr = null;
            AGS.CacheConn = null;
            AGS.SqlConnMgr.CloseAll();
        }

        /// <summary>
        /// Returns the first column of the first result set as an int. That is why the inserts
        /// below end in SELECT 1 or SELECT SCOPE_IDENTITY(): an INSERT alone produces no result
        /// set, and Convert.ToInt32 gives 0 for the null ExecuteScalar returns.
        /// </summary>
        int Scalar(string sql)
        {
            using (var c = new SqlConnection(mSql.ConnectionString()))
            {
                c.Open();
                return Convert.ToInt32(new SqlCommand(sql, c).ExecuteScalar());
            }
        }

        [Fact]
        public void OrgUnitWindowRefusesToDeleteAUnitThatHoldsWorkers()
        {
            using (var f = new FormOrgUnit())
            {
                // InitContent has to succeed before SetContent can pick a unit.
                Assert.True(f.InitContent());
                // The root unit holds the administrator's worker: delete stops before asking.
                f.SetContent(1);
                // The private delete handler is called with the form as sender, just as its button
                // would call it. With message boxes suppressed, the check must stop before any
                // confirmation is needed.
                typeof(FormOrgUnit).GetMethod("BItemDel_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { f, EventArgs.Empty });
                // The card still shows unit 1, and the next line confirms the row was kept.
                Assert.Equal(1, f.ActIndex);
                Assert.Equal(1, Scalar("SELECT COUNT(*) FROM Owners WHERE idOwner = 1"));
            }
        }

        [Fact]
        public void MailReportsAreListedWithTheWorkerTheyAreMailedTo()
        {
            // The report's name is the title of its window among the registered modules, as
            // MainForm registers them.
            bool registered = AGS.Glob.ModuleList.ContainsKey(ERegisteredModules.modTacho);
            // The report's title is looked up through the registered modules. Whether the module
            // was already registered is remembered first, so the finally block removes it only if
            // this test added it.
            AGS.Glob.ModuleList[ERegisteredModules.modTacho] = Torlafen.Tacho.MInf.ModInfo;
            // Creates a mail report for user 1 with a minimal period XML. SCOPE_IDENTITY in the
            // same batch returns the new report's id.
            int id = Scalar("INSERT INTO MailReports (idUser, symbol, period, reportParams, format) VALUES (1, 'TACHO_1', " +
                "'<Period><ReportSendMode>0</ReportSendMode><ReportRange>0</ReportRange><HourStart>0</HourStart><HourStop>0</HourStop><DayStart>1</DayStart></Period>', NULL, 1); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            // Links the report to worker 1, the worker the list row is expected to show.
            Scalar("INSERT INTO RelWorkersMailReport (idMailReport, idWorker) VALUES (" + id + ", 1); SELECT 1");
            try
            {
                using (var f = new FMailRep())
                {
                    // The list is read as soon as the form is constructed, so its private table
                    // model already holds the rows. Each row's Tag carries the AutoRepParams of
                    // one report.
                    var model = (TableModel)typeof(FMailRep).GetField("TabModel1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f);
                    // Single fails if the new report is missing or appears twice.
                    Row row = model.Rows.Cast<Row>().Single(r => ((AutoRepParams)r.Tag).IdMailReport == id);
                    Assert.Equal(1, ((AutoRepParams)row.Tag).IdWorker);
                    Assert.Equal(LC.Localizer["StdReports.TACHO_1_Title"], row.Cells[1].Text);
                    // The worker's name comes from the workers cache; "-" would mean no worker.
                    Assert.Contains("Torlafen", row.Cells[2].Text);
                    // The form's object count must match the number of rows it built.
                    Assert.Equal(model.Rows.Count, f.ObjectCount);
                }
            }
            finally
            {
                if (!registered)
                    AGS.Glob.ModuleList.Remove(ERegisteredModules.modTacho);
                // The report is removed through the delMailReport procedure rather than by
                // deleting the relation rows one by one.
                Scalar("EXEC delMailReport " + id + ", 1; SELECT 1");
            }
        }

        [Fact]
        public void TheDetailsOfAMailReportListTheReportsMailedToItsWorker()
        {
            bool registered = AGS.Glob.ModuleList.ContainsKey(ERegisteredModules.modTacho);
            AGS.Glob.ModuleList[ERegisteredModules.modTacho] = Torlafen.Tacho.MInf.ModInfo;
            // The global configuration is swapped for a fresh one for the duration of the test and
            // restored in the finally block.
            Configuration config = AGS.Config;
            AGS.Config = new Configuration();
            int id = Scalar("INSERT INTO MailReports (idUser, symbol, period, reportParams, format) VALUES (1, 'TACHO_1', " +
                "'<Period><ReportSendMode>0</ReportSendMode><ReportRange>0</ReportRange><HourStart>0</HourStart><HourStop>0</HourStop><DayStart>1</DayStart></Period>', NULL, 1); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            Scalar("INSERT INTO RelWorkersMailReport (idMailReport, idWorker) VALUES (" + id + ", 1); SELECT 1");
            // As the server keeps each report it mailed: one to the worker, one to another worker.
            int mine = Scalar("INSERT INTO GeneratedReports (idMailReport, genTime, genDate, rangeStart, rangeStop) VALUES (" + id +
                ", 75, '2033-05-03 06:00:00', '2033-05-02 00:00:00', '2033-05-02 23:59:59'); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            Scalar("INSERT INTO RelWorkersGeneratedReports (idGenReport, idWorker) VALUES (" + mine + ", 1); SELECT 1");
            int other = Scalar("INSERT INTO GeneratedReports (idMailReport, genTime, genDate, rangeStart, rangeStop) VALUES (" + id +
                ", 5, '2033-05-04 06:00:00', '2033-05-03 00:00:00', '2033-05-03 23:59:59'); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            Scalar("INSERT INTO RelWorkersGeneratedReports (idGenReport, idWorker) VALUES (" + other + ", 999999); SELECT 1");
            try
            {
                using (var f = new FMailRep())
                {
                    var model = Field<TableModel>(f, "TabModel1");
                    // The row index of the new report in the list, used to select it before the
                    // details are opened.
                    int row = model.Rows.Cast<Row>().ToList().FindIndex(r => ((AutoRepParams)r.Tag).IdMailReport == id);
                    // Selecting a cell makes this row the current one that the details handler
                    // acts on.
                    model.Selections.SelectCell(row, 1);
                    // The callback is registered before the click, because the details dialog is
                    // modal and the click does not return until it is closed.
                    WhenShown<FMailRepDetail>(d =>
                    {
                        // The dialog title joins the worker name from the list row and the
                        // localized report title with a comma and a space.
                        Assert.Equal(model.Rows[row].Cells[2].Text + ", " + LC.Localizer["StdReports.TACHO_1_Title"], d.Text);
                        // Only the report linked to worker 1 is listed; the one for the other
                        // worker is filtered out.
                        Row shown = Assert.Single(Field<TableModel>(d, "TabModel1").Rows.Cast<Row>());
                        Assert.Equal(mine, ((BaseGeneratedReport)shown.Tag).IdGenReport);
                        Assert.Contains("Torlafen", shown.Cells[1].Text);
                        // Cells 2 to 4 hold the range start, the range stop and the generation
                        // time, in that order, as DateTime data.
                        Assert.Equal(new[] { new DateTime(2033, 5, 2), new DateTime(2033, 5, 2, 23, 59, 59), new DateTime(2033, 5, 3, 6, 0, 0) },
                            shown.Cells.Cast<Cell>().Skip(2).Take(3).Select(c => (DateTime)c.Data).ToArray());
                        // Cell 5 is the genTime value of 75 passed through AGS.TimeSpanFormat with
                        // the same flags.
                        Assert.Equal(AGS.TimeSpanFormat(75, true, false), shown.Cells[5].Text);
                        // Closing with OK lets the modal dialog return, so Click below can finish.
                        Click(d, "okCancelLogo1_ClickOk");
                    });
                    Click(f, "BItemDetails_Click");
                }
            }
            finally
            {
                AGS.Config = config;
                if (!registered)
                    AGS.Glob.ModuleList.Remove(ERegisteredModules.modTacho);
                // Relation rows are deleted before GeneratedReports, and the mail report itself
                // last in the next statement, so child rows never outlive their parents.
                Scalar("DELETE FROM RelWorkersGeneratedReports WHERE idGenReport IN (" + mine + ", " + other + "); DELETE FROM GeneratedReports WHERE idMailReport = " + id + "; SELECT 1");
                Scalar("EXEC delMailReport " + id + ", 1; SELECT 1");
            }
        }

        /// <summary>
        /// Finds the internal database helper by its full name in the assembly of
        /// ETollBalanceAlertDefinition and calls one of its private static methods. An exception
        /// thrown inside it arrives wrapped in a TargetInvocationException.
        /// </summary>
        static object Helper(string method, params object[] args)
        {
            Type helper = typeof(ETollBalanceAlertDefinition).Assembly.GetType("Torlafen.CardFiles.ETollBalance.Database.ETollBalanceDatabaseHelper");
            return helper.GetMethod(method, BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, args);
        }

        /// <summary>
        /// The e-TOLL alert editor (FEditETollBalanceAlertDefinitions) holds its receivers in a WPF
        /// list in an ElementHost, which Mono has not, so it can't open here: its list of alerts and
        /// the steps of its save (btmSave_Click) and delete run as the editor runs them.
        /// </summary>
        [Fact]
        public void AnETollAlertIsSavedWithItsReceiversChangedAndDeletedAsItsEditorDoes()
        {
            // A push configuration for person 1, so that worker 1 reads as having push and worker
            // 999999 does not.
            Scalar("INSERT INTO PushNotificationCfg (idPerson, token, deviceType) VALUES (1, 'etoll-test', 1); SELECT 1");
            // Stays 0 until CreateAlert assigns the real id, which the finally block uses for
            // cleanup.
            int id = 0;
            try
            {
                // The workers offered as receivers learn which have a push configuration.
                var workers = new List<WorkerListItem> { new WorkerListItem { Index = 1 }, new WorkerListItem { Index = 999999 } };
                // Sets HasPushConfigured on the passed items in place, which the next assertion
                // reads back in list order.
                Helper("UpdateWorkerPushData", workers);
                Assert.Equal(new[] { true, false }, workers.Select(w => w.HasPushConfigured).ToArray());

                // "Add alert": a new alert of the chosen account, invalid until a receiver has a channel.
                var alert = new ETollBalanceAlertDefinition(null) { IdETollBalanceAlertDefinition = -1, IdETollBalance = 7, AlertAmount = 100, IsNew = true, IsUpdated = true };
                Type listType = typeof(ETollBalanceCardsList).Assembly.GetType("Torlafen.CardFiles.ETollBalance.AlertList.ETollBalanceAlertDefinitionList");
                // The alert list control is internal, so it is created through its non-public
                // constructor.
                using (var list = (UserControl)Activator.CreateInstance(listType, true))
                {
                    var alerts = new System.ComponentModel.BindingList<ETollBalanceAlertDefinition> { alert };
                    // LoadData is picked by its BindingList parameter type.
                    listType.GetMethod("LoadData", new[] { alerts.GetType() }).Invoke(list, new object[] { alerts });
                    var rows = Field<ListView>(list, "LvAlerts").Items;
                    // An alert with no receivers shows "!" in the status column.
                    Assert.Equal("!", rows[0].SubItems[1].Text);
                    var receiver = new ETollBalanceAlertReceiver { IdETollBalanceAlertDefinition = -1, IdWorker = 1 };
                    alert.AddReceiver(receiver);
                    // A receiver with no alert channel still leaves the alert invalid.
                    Assert.False(alert.IsValid);
                    receiver.HasEMailAlert = true;
                    alert.UpdateReceiver(receiver);
                    // The status column is recomputed only when UpdateAlertStatus is called. With
                    // the e-mail channel set, it now shows the localized "new" status.
                    listType.GetMethod("UpdateAlertStatus").Invoke(list, null);
                    Assert.Equal("nowy", rows[0].SubItems[1].Text);
                    Assert.Equal("Powiadomienie o stanie konta 7  poniżej kwoty 100", rows[0].Text);

                    // Stores the alert and its receivers and writes the new database ids back into
                    // both objects, which the next assertions read.
                    Helper("CreateAlert", alert);
                    id = alert.IdETollBalanceAlertDefinition;
                    Assert.True(id > 0);
                    Assert.True(receiver.IdETollBalanceAlertReceiver > 0);
                }

                // Read back as the editor loads its alerts.
                ETollBalanceAlertDefinition Read() => ((List<ETollBalanceAlertDefinition>)Helper("GetAlerts")).SingleOrDefault(a => a.IdETollBalanceAlertDefinition == id);
                ETollBalanceAlertDefinition saved = Read();
                Assert.Equal(7, saved.IdETollBalance);
                Assert.Equal(100, saved.AlertAmount);
                ETollBalanceAlertReceiver back = Assert.Single(saved.ETollBalanceAlertReceivers);
                // The receiver comes back with its worker name, the push flag from the
                // configuration row above, and e-mail as its only channel.
                Assert.Equal(new object[] { 1, "Torlafen Admin", true, Torlafen.DataTypes.AlarmMsgType.Email },
                    new object[] { back.IdWorker, back.WorkerName, back.WorkerHasPushConfigured, back.AlarmMsgTypes });

                // A new amount and a push channel for the receiver are saved; then the receiver is removed.
                saved.AlertAmount = 50;
                back.HasPushAlert = true;
                saved.UpdateReceiver(back);
                // Saves the new amount together with the receiver's added push channel.
                Helper("UpdateAlert", saved);
                saved = Read();
                Assert.Equal(50, saved.AlertAmount);
                back = Assert.Single(saved.ETollBalanceAlertReceivers);
                Assert.True(back.HasEMailAlert && back.HasPushAlert);
                // The receiver is only marked for removal here; the UpdateAlert call that follows
                // deletes it from the database.
                saved.DeleteReceiver(back);
                Helper("UpdateAlert", saved);
                Assert.Empty(Read().ETollBalanceAlertReceivers);

                Helper("DeleteAlert", id);
                Assert.Null(Read());
            }
            finally
            {
                // Runs even if an assertion failed partway through: receivers are deleted before
                // their definition, and the push row is found by its token.
                Scalar("DELETE FROM ETollBalanceAlertReceiver WHERE idETollBalanceAlertDefinition = " + id + "; DELETE FROM ETollBalanceAlertDefinition WHERE idETollBalanceAlertDefinition = " + id +
                    "; DELETE FROM PushNotificationCfg WHERE token = 'etoll-test'; SELECT 1");
            }
        }
    }
}
