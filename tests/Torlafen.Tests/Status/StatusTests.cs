/*
 * Tests of the live status module and the SMS window against a SQL Server database. The
 * constructor sets up the process-wide AGS state a logged-in client has: data folder, connection,
 * caches, user, client connection, configuration and a Polish localizer, with message boxes muted.
 * Dispose stops SGP and clears that state again. Helpers query the database on their own
 * connections, reach private fields and methods of the windows by reflection, and pump the message
 * loop while waiting. The SMS tests insert rows, drive FSMS through its private methods and delete
 * their rows afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using FentaTo.Communication;
using Shared.Communication3;
using Torlafen.ClientConn;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Status;
using Torlafen.Tests.Kernel;
using Torlafen.Tests.SqlServer;
using Torlafen.Utils;
using Xunit;

namespace Torlafen.Tests.Status
{
    /// <summary>
    /// The live status module (part 038) against the SQL stand-in loaded with db/ (db/038_Status.sql),
    /// with the program's state after login (the connection object FormConnect makes, not connected
    /// to a server here): the status engine SGP, the status table window from the module's
    /// FormFactory, the status groups and the SMS window.
    /// </summary>
    public partial class StatusTests : IClassFixture<SqlServerFixture>, IDisposable
    {
        readonly SqlServerFixture mSql;
        /// <summary>
        /// Captured when the instance is made, before the constructor replaces AGS.Config, so
        /// Dispose can put the previous configuration back.
        /// </summary>
        readonly Configuration mConfig = AGS.Config;
        /// <summary>
        /// A new folder for each test instance: "N" formats the Guid as 32 hex digits without
        /// dashes, so no two tests share layout files.
        /// </summary>
        readonly string mDataDir = Path.Combine(Path.GetTempPath(), "status_" + Guid.NewGuid().ToString("N"));

        public StatusTests(SqlServerFixture sql)
        {
            mSql = sql;
            // Where the client keeps its files (the status windows' layouts), as Program sets it.
            Directory.CreateDirectory(mDataDir);
            AGS.ApplicationDataPath = mDataDir;
            AGS.SqlConnMgr.ConnectionString = sql.ConnectionString();
            AGS.CacheConn = AGS.SqlConnMgr.GetCacheConnection();
            AGS.CacheMgr = new SpecCacheMngr(AGS.CacheConn);
            AGS.Glob.User = new UserInfo(SqlServerFixture.Login, SqlServerFixture.Password);
            // The SMS inserts below take AGS.Glob.User.IdUser, which needs the user's row to have
            // been read.
            Assert.True(AGS.Glob.User.ReadUserData());
            // Runs only after the cache connection, the cache manager and the user have been set.
            AGS.CacheMgr.LoadCaches();
            AGS.CliConn = new ClientConn2();
            AGS.Config = new Configuration();
            LC.Localizer = new TorlafenLocalizer(Path.Combine(RepoFiles.ClientDir, "lng"), "Polish");
            TorlafenMessageBox.NoShow = true;
        }

        public void Dispose()
        {
            SGP.Dispose();
            AGS.LicenseKey = null;
            // TableColSettings may never have been created by a test, so it is disposed only when
            // present.
            if (AGS.TableColSettings != null)
                AGS.TableColSettings.Dispose();
            AGS.TableColSettings = null;
            TorlafenMessageBox.NoShow = false;
            AGS.Config = mConfig;
            AGS.Glob.User = null;
            AGS.CliConn = null;
            AGS.CacheMgr = null;
            AGS.CacheConn = null;
            AGS.SqlConnMgr.CloseAll();
            AGS.ApplicationDataPath = null;
            // A failed delete is swallowed so that cleanup cannot fail the test.
            try { Directory.Delete(mDataDir, true); } catch { }
        }

        /// <summary>
        /// Opens its own SqlConnection on each call, apart from AGS.SqlConnMgr, so it still works
        /// after a test points the manager at a wrong connection string. Returns the first column
        /// of the first row.
        /// </summary>
        object Query(string sql)
        {
            using (var c = new SqlConnection(mSql.ConnectionString()))
            {
                c.Open();
                return new SqlCommand(sql, c).ExecuteScalar();
            }
        }

        /// <summary>
        /// Statements end in a SELECT so that ExecuteScalar has a value to return. A null result
        /// converts to 0.
        /// </summary>
        int Scalar(string sql)
        {
            return Convert.ToInt32(Query(sql));
        }

        static T Field<T>(object o, string name)
        {
            // Includes non-public fields. A wrong name makes GetField return null and the call
            // throw, and T must match the field's type.
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        static object Call(Type t, object o, string name, params object[] args)
        {
            // A null object means a static method is wanted.
            var flags = BindingFlags.NonPublic | BindingFlags.Public | (o == null ? BindingFlags.Static : BindingFlags.Instance);
            // Overloads are told apart only by parameter count. Among those with the same count,
            // the first one returned is taken.
            return t.GetMethods(flags).First(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(o, args);
        }

        static void Click(object o, string name)
        {
            // Invokes a handler of the form (object sender, EventArgs e), with the object itself
            // as the sender.
            Call(o.GetType(), o, name, o, EventArgs.Empty);
        }

        static void WaitFor(Func<bool> done)
        {
            // At most 2400 rounds of 50 ms, about two minutes. DoEvents runs the completions
            // posted to this thread's message loop.
            for (int i = 0; i < 2400 && !done(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            // Fails the test if the condition still does not hold when the time runs out.
            Assert.True(done());
        }

        /// <summary>A vehicle of the admin's unit with a speed parameter whose last stored value is given.</summary>
        int[] Vehicle(string name, double speed)
        {
            // Casting SCOPE_IDENTITY to INT lets Scalar return the new measure object's id.
            int mo = Scalar("INSERT INTO MeasureObjects (name, type, idOwner) VALUES ('" + name + "', 1, 1); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            int par = Scalar("INSERT INTO Parameters (name, idParamType, idMeasureObject) VALUES ('speed', " + (int)ParamTypes.Speed + ", " + mo + "); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            // Invariant culture keeps the decimal point, e.g. 12.5 and not "12,5" under a Polish
            // culture.
            Scalar("INSERT INTO LValuesSpeed (idParameter, [time], [value]) VALUES (" + par + ", GETUTCDATE(), " + speed.ToString(System.Globalization.CultureInfo.InvariantCulture) + "); SELECT 1");
            // The client reads these rows through its caches, so both caches are refreshed.
            AGS.CacheMgr.RefreshCache(Torlafen.DataTypes.CardFiles.MeasureObjects);
            AGS.CacheMgr.RefreshCache(Torlafen.DataTypes.CardFiles.Parameters);
            return new[] { mo, par };
        }

        /// <summary>Starts the live status engine as MainForm does and waits for its first pass over the vehicle.</summary>
        static void StartEngine(int mo)
        {
            SGP.Initialize();
            // StatusEngine is a non-public static property, so it is read by reflection.
            var engine = (StatusWorker)typeof(SGP).GetProperty("StatusEngine", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            WaitFor(() =>
            {
                // MOList is read under StatusWorker.StatusLocker. The wait ends when the vehicle
                // is listed and each of its parameters reports Initialized.
                lock (StatusWorker.StatusLocker)
                    return engine.MOList.ContainsKey(mo) && engine.MOList[mo].ParamList.Values.All(p => p.Initialized);
            });
        }

        [Fact]
        public void SmsWindowListsReceivedMessagesAndRefusesAWrongNumber()
        {
            Scalar("INSERT INTO SMS (smsType, sendTime, phone, message, state, idUser) VALUES (" + (int)SMSType.received + ", GETUTCDATE(), '601234567', 'Jestem na miejscu', 0, " + AGS.Glob.User.IdUser + "); SELECT 1");
            using (var sms = new FSMS())
            {
                sms.Show();
                // Fills the received tab's table directly rather than through a tab switch.
                Call(typeof(FSMS), sms, "SetupReceivedList");
                var received = Field<global::XPTable.Models.TableModel>(sms, "RecvRows").Rows.Cast<global::XPTable.Models.Row>().ToList();
                Assert.Single(received);
                Assert.Contains(received[0].Cells.Cast<global::XPTable.Models.Cell>(), c => c.Text == "Jestem na miejscu");

                // Letters in the number: nothing is saved or sent.
                Field<TextBox>(sms, "TBoxNumber").Text = "60l 234 567";
                Field<TextBox>(sms, "TBoxMessage").Text = "Prosze o kontakt";
                Call(typeof(FSMS), sms, "SendSMS");
                // Counts only sent messages, so the received row inserted above does not affect
                // the check.
                Assert.Equal(0, Scalar("SELECT COUNT(*) FROM SMS WHERE smsType = " + (int)SMSType.sended));
            }
            // Answering a message from a number of no known worker opens the window with the number and the conversation.
            Scalar("INSERT INTO SMS (smsType, sendTime, phone, message, state, idUser) VALUES (" + (int)SMSType.INBOUND + ", GETUTCDATE(), '609876543', 'Kto mowi?', 0, " + AGS.Glob.User.IdUser + "); SELECT 1");
            using (var sms = new FSMS())
            {
                // InitContent is called before Show, as when answering a message.
                sms.InitContent("609876543");
                sms.Show();
                Assert.Equal("609876543", Field<TextBox>(sms, "TBoxNumber").Text);
                Assert.Single(Field<global::XPTable.Models.TableModel>(sms, "TableRows").Rows);
            }
            Scalar("DELETE FROM SMS WHERE phone = '609876543'; SELECT 1");
        }

        [Fact]
        public void SmsTablesScrollAgainAfterALoadTheDatabaseRefused()
        {
            // 40 rows of each type, enough to fill both tables past their height.
            foreach (SMSType type in new[] { SMSType.INBOUND, SMSType.received })
                for (int i = 0; i < 40; i++)
                    Scalar("INSERT INTO SMS (smsType, sendTime, phone, message, state, idUser) VALUES (" + (int)type + ", GETUTCDATE(), '601234568', 'Odpowiedz " + i + "', 0, " + AGS.Glob.User.IdUser + "); SELECT 1");
            using (var sms = new FSMS())
            {
                sms.Show();
                var tabs = Field<TabControl>(sms, "TabsSMS");
                // The database refuses the conversation's and the received tab's loads.
                AGS.SqlConnMgr.CloseAll();
                AGS.SqlConnMgr.ConnectionString = mSql.ConnectionString("wrong");
                Field<TextBox>(sms, "TBoxNumber").Text = "601234568";
                tabs.SelectedIndex = 1;
                // The right string is restored before the tabs are switched back, so those loads
                // succeed.
                AGS.SqlConnMgr.ConnectionString = mSql.ConnectionString();
                // The next loads fill both tables past their height, and their scroll bars show.
                tabs.SelectedIndex = 0;
                Assert.True(Field<global::XPTable.Models.Table>(sms, "TalkTable").Controls.OfType<VScrollBar>().Single().Visible);
                tabs.SelectedIndex = 1;
                Assert.True(Field<global::XPTable.Models.Table>(sms, "ReceivedTable").Controls.OfType<VScrollBar>().Single().Visible);
            }
            Scalar("DELETE FROM SMS WHERE phone = '601234568'; SELECT 1");
        }
    }
}
