/*
 * Drives the two tachograph report windows end to end against a SQL Server database. Each test
 * opens a window through the module's form factory and adds vehicles or drivers through the
 * window's own private methods. It then generates the report as the window's worker does, selects
 * grid rows, and invokes menu, combo, timer and file-grid handlers by reflection. The constructor
 * points the shared AGS globals at the fixture's database, a fresh configuration and a logged-in
 * user, and Dispose clears them again. Download requests are checked against a loopback server
 * that records each MSG_RefreshTachoInfo, and file dialogs are answered by a timer that fills in
 * the dialog's controls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using FentaTo.Communication;
using Shared.Communication3;
using Torlafen.ClientConn;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using FBaseDockReport = Torlafen.Reports.FBaseDockReport;
using Torlafen.Tacho;
using Torlafen.Tests.FentaToTests;
using Torlafen.Tests.Kernel;
using Torlafen.Tests.SqlServer;
using Xunit;

namespace Torlafen.Tests.Tacho
{
    /// <summary>
    /// The tables of the tachograph windows (Tacho1Table, TachoDrTable) as the user works them:
    /// the window opened from MInf.ModInfo's FormFactory, its report generated as the window's
    /// worker does (ReadData, Recalculate, SetDataToView), a row selected and the context-menu
    /// item clicked. "Download now" posts MSG_RefreshTachoInfo through AGS.CliConn to a server of
    /// the client's protocol (FentaTo's SrvMgr on a free loopback port that authorizes the client):
    /// the application server in this checkout speaks the older CliSrvComm protocol and has no
    /// handler of that message.
    /// </summary>
    [Collection("SqlServer")]
    public class TachoTableJobsTests : IDisposable
    {
        /// <summary>
        /// Read by the field initializer before the constructor replaces AGS.Config, so Dispose can
        /// put the earlier configuration back for whatever runs next.
        /// </summary>
        readonly Configuration mConfig = AGS.Config;

        /// <summary>
        /// Every test gets its own configuration, cache connection, cache manager and client
        /// connection, while ReportsConfig is only created when none is set yet. ReadUserData must
        /// succeed with the fixture's login. The localizer loads the client's Polish language
        /// files, which is why later assertions compare cell texts in that language.
        /// </summary>
        public TachoTableJobsTests(SqlServerFixture sql)
        {
            AGS.Config = new Configuration();
            if (AGS.Reports == null)
                AGS.Reports = new ReportsConfig();
            AGS.SqlConnMgr.ConnectionString = sql.ConnectionString();
            AGS.CacheConn = AGS.SqlConnMgr.GetCacheConnection();
            AGS.CacheMgr = new SpecCacheMngr(AGS.CacheConn);
            AGS.CliConn = new ClientConn2();
            AGS.Glob.User = new UserInfo(SqlServerFixture.Login, SqlServerFixture.Password);
            Assert.True(AGS.Glob.User.ReadUserData());
            LC.Localizer = new TorlafenLocalizer(Path.Combine(RepoFiles.ClientDir, "lng"), "Polish");
            TorlafenMessageBox.NoShow = true;
        }

        /// <summary>
        /// Undoes the constructor: drops the user, connections and cache manager, closes every
        /// connection the SQL manager holds, and restores the saved configuration. AGS.Reports is
        /// left as it is.
        /// </summary>
        public void Dispose()
        {
            TorlafenMessageBox.NoShow = false;
            AGS.Glob.User = null;
            AGS.CliConn = null;
            AGS.CacheMgr = null;
            AGS.CacheConn = null;
            AGS.SqlConnMgr.CloseAll();
            AGS.Config = mConfig;
        }

        static object Scalar(string sql, params object[] args)
        {
            SqlConnection conn = AGS.SqlConn;
            try
            {
                var cmd = new SqlCommand(sql, conn);
                for (int i = 0; i < args.Length; i += 2)
                    cmd.Parameters.AddWithValue((string)args[i], args[i + 1]);
                return cmd.ExecuteScalar();
            }
            finally
            {
                AGS.SqlConnMgr.Unlock(conn);
            }
        }

        /// <summary>
        /// Inserts a measure object of type 1 owned by id 1 and returns its new identity.
        /// SCOPE_IDENTITY is cast to INT so Convert.ToInt32 receives an int rather than a decimal.
        /// </summary>
        static int NewVehicle(string name)
        {
            return Convert.ToInt32(Scalar("INSERT INTO MeasureObjects (name, type, idOwner) VALUES (@n, 1, 1); SELECT CAST(SCOPE_IDENTITY() AS INT)", "@n", name));
        }

        /// <summary>
        /// Looks up an instance method by name, public or not, so private handlers can be driven. A
        /// missing name gives a null method and a NullReferenceException. Exceptions thrown inside
        /// the method arrive wrapped in TargetInvocationException.
        /// </summary>
        static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);
        }

        /// <summary>
        /// Reads an instance field, public or not, and casts it. It reaches the window's grids, the
        /// toolbar combo and the values of the objects kept in row Tags.
        /// </summary>
        static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        /// <summary>
        /// Exactly one form description must carry the unique name. Asserting isNew makes the test
        /// fail if the factory hands back an existing window, which is why Close unregisters each
        /// one. InitContent must succeed before a report can be generated.
        /// </summary>
        static FBaseDockReport Open(string name)
        {
            FormInfo info = MInf.ModInfo.Forms.Single(f => f.UniqName == name);
            bool isNew;
            var form = (FBaseDockReport)MInf.ModInfo.FormFactory(info, out isNew);
            Assert.True(isNew);
            Assert.True(form.InitContent());
            return form;
        }

        /// <summary>
        /// Unregisters the window from the module before disposing it, so the next Open of the same
        /// name builds a new window.
        /// </summary>
        static void Close(FBaseDockReport form)
        {
            MInf.ModInfo.RemoveForm(((IFormPlugin)form).Info);
            form.Dispose();
        }

        /// <summary>Generates the window's report for the ids as its worker does; returns the main grid.</summary>
        static DataGridView Generate(FBaseDockReport form, IReportParameters par)
        {
            // Parameters go onto the active report data set first, because ReadData works from
            // them. Each of the three steps must return true. SetDataToView is not called directly
            // but by reflection, with the same report data. The grid returned is the table view's
            // GridMain, the one that Select and the cell assertions use.
            form.ActRepData.DataSet.Parameters = par;
            Assert.True(form.ReadData());
            Assert.True(form.Recalculate());
            Assert.True((bool)Call(form, "SetDataToView", form.ActRepData));
            return Field<DataGridView>(form.ActRepData.TableView, "GridMain");
        }

        /// <summary>
        /// The period runs in UTC from seven days before now to one day after, so rows and files
        /// stamped during the test fall inside it.
        /// </summary>
        static DataGridView GenerateVehicles(FBaseDockReport form, params int[] mos)
        {
            return Generate(form, new Tacho1ParamsObj { DateStart = DateTime.UtcNow.AddDays(-7), DateStop = DateTime.UtcNow.AddDays(1), MOList = mos.ToList() });
        }

        /// <summary>
        /// The driver report takes worker ids in the same MOList property, with the same period.
        /// </summary>
        static DataGridView GenerateDrivers(FBaseDockReport form, params int[] workers)
        {
            return Generate(form, new TachoDrParamsObj { DateStart = DateTime.UtcNow.AddDays(-7), DateStop = DateTime.UtcNow.AddDays(1), MOList = workers.ToList() });
        }

        /// <summary>Selects the grid row whose item has the id (IdMo or IdWorker) as the user clicks it.</summary>
        static DataGridViewRow Select(DataGridView grid, string idField, int id)
        {
            // Clearing first means handlers that act on the selection see only this row. The row
            // is found by reading the id field of the object in its Tag, and Single fails if the
            // id is missing or appears twice.
            grid.ClearSelection();
            DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().Single(r => Convert.ToInt32(Field<object>(r.Tag, idField)) == id);
            row.Selected = true;
            return row;
        }

        static void Click(FBaseDockReport form, string handler)
        {
            // Menu and timer handlers live on the report's table view, not on the window. They are
            // called with a null sender and empty EventArgs.
            Call(form.ActRepData.TableView, handler, null, EventArgs.Empty);
        }

        static int AddVehicle(FBaseDockReport form, int idMO)
        {
            // Returns the result of AddVehicleToTacho. The tests count zero or more as success.
            return (int)Call(form, "AddVehicleToTacho", idMO);
        }

        static int AddDriverWithCard(FBaseDockReport form, int idWorker, long rfid)
        {
            // Gives the worker a card row of type 2 first, then adds the driver through the
            // window, which must return true. The worker id comes back unchanged so calls can sit
            // inside declarations.
            Scalar("INSERT INTO WorkersRFID (idWorker, rfid, rfidText, idRFIDType, applyDate) VALUES (@w, @r, 'DRV', 2, '2030-01-01')", "@w", idWorker, "@r", rfid);
            Assert.True((bool)Call(form, "AddDriverToTacho", idWorker));
            return idWorker;
        }

        [Fact]
        public void VehicleIsRemovedFromTheListUnlessFilesWereDownloadedForIt()
        {
            // Only a vehicle without downloaded files leaves the service. Removing the first
            // vehicle drops both its grid row and its TachoVehicleStatus row, while the second,
            // which has a row in TachoVehicleFiles, keeps both.
            FBaseDockReport form = Open("TACHO_1");
            try
            {
                int free = NewVehicle("TCH 7301"), withFile = NewVehicle("TCH 7302");
                Assert.True(AddVehicle(form, free) >= 0);
                Assert.True(AddVehicle(form, withFile) >= 0);
                // A file downloaded by the server: its content and the period it covers.
                Scalar("INSERT INTO TachoVehicleFiles (idMO, fileName, loadDate, dateFrom, dateTo, dddFile) VALUES (@m, 'V7302.ddd', GETDATE(), '2026-01-01', '2026-01-31', @d); SELECT 1", "@m", withFile, "@d", new byte[] { 0x76, 0x01 });
                DataGridView grid = GenerateVehicles(form, free, withFile);
                // Both vehicles were added and both appear in the report before any removal.
                Assert.Equal(2, grid.Rows.Count);

                Select(grid, "IdMo", free);
                Click(form, "MIDelVehicle_Click");
                Assert.Equal(1, grid.Rows.Count);
                Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM TachoVehicleStatus WHERE idMO = @m", "@m", free)));

                // A vehicle with a downloaded file stays, in the grid and in the service.
                Select(grid, "IdMo", withFile);
                Click(form, "MIDelVehicle_Click");
                // The count is still 1, so the second click left the grid as it was.
                Assert.Equal(1, grid.Rows.Count);
                Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM TachoVehicleStatus WHERE idMO = @m", "@m", withFile)));
            }
            finally
            {
                Close(form);
            }
        }

        [Fact]
        public void AutomaticDownloadSwitchedOffIsSavedAndReadBackByTheNextReport()
        {
            FBaseDockReport form = Open("TACHO_1");
            try
            {
                int mo = NewVehicle("TCH 7321");
                Assert.True(AddVehicle(form, mo) >= 0);
                DataGridView grid = GenerateVehicles(form, mo);
                // Cell 7 is the automatic-download column, and a newly added vehicle shows the
                // text for switched on.
                Assert.Equal("włączony", grid.Rows[0].Cells[7].Value);

                Select(grid, "IdMo", mo);
                // The menu item toggles the flag and stores autoDownload false at once, before any
                // new report is generated.
                Click(form, "MIDeactivate_Click");
                Assert.False(Convert.ToBoolean(Scalar("SELECT autoDownload FROM TachoVehicleStatus WHERE idMO = @m", "@m", mo)));

                // A new report reads the flag back into the row's Tag, shows the off text and
                // paints the cell light gray.
                grid = GenerateVehicles(form, mo);
                Assert.Equal(false, Field<bool>(grid.Rows[0].Tag, "AutoDownload"));
                Assert.Equal("wyłączony", grid.Rows[0].Cells[7].Value);
                Assert.Equal(Color.LightGray, grid.Rows[0].Cells[7].Style.BackColor);

                // The same item switches it on again.
                Select(grid, "IdMo", mo);
                Click(form, "MIDeactivate_Click");
                Assert.True(Convert.ToBoolean(Scalar("SELECT autoDownload FROM TachoVehicleStatus WHERE idMO = @m", "@m", mo)));
            }
            finally
            {
                Close(form);
            }
        }

        /// <summary>
        /// With several vehicles selected the window offers the company cards in its toolbar
        /// combo; the card picked there is saved for every selected vehicle and shown by the next
        /// report. With a single row selected the combo saves nothing.
        /// </summary>
        [Fact]
        public void CompanyCardPickedForSelectedVehiclesIsSavedAndShown()
        {
            // The card is inserted before the window opens and before any report, so it is already
            // in the company-card dictionary the combo lists.
            Scalar("INSERT INTO TachoCompanyCards (name, serialNumber) VALUES ('Karta firmowa 7361', 'S7361'); SELECT 1");
            FBaseDockReport form = Open("TACHO_1");
            try
            {
                int a = NewVehicle("TCH 7361"), b = NewVehicle("TCH 7362");
                Assert.True(AddVehicle(form, a) >= 0);
                Assert.True(AddVehicle(form, b) >= 0);
                DataGridView grid = GenerateVehicles(form, a, b);
                var combo = Field<DevComponents.DotNetBar.ComboBoxItem>(form, "ComboBoxExCompanyCards");
                // The card's Index is its id, which TachoVehicleStatus stores as idCompanyCard.
                // The combo position to select is looked up from it separately.
                int card = combo.Items.Cast<DictTachoCompanyCardsObj>().Single(c => c.Name == "Karta firmowa 7361").Index;

                Select(grid, "IdMo", a);
                combo.SelectedIndex = combo.Items.Cast<DictTachoCompanyCardsObj>().ToList().FindIndex(c => c.Index == card);
                // With a single row selected, picking a card saves nothing, so idCompanyCard is
                // still NULL.
                Assert.Equal(DBNull.Value, Scalar("SELECT idCompanyCard FROM TachoVehicleStatus WHERE idMO = @m", "@m", a));

                // Resetting to -1 first makes the next assignment a real change, so the combo's
                // selection-change handling runs again for the same card.
                combo.SelectedIndex = -1;
                foreach (DataGridViewRow row in grid.Rows)
                    row.Selected = true;
                combo.SelectedIndex = combo.Items.Cast<DictTachoCompanyCardsObj>().ToList().FindIndex(c => c.Index == card);
                foreach (int mo in new[] { a, b })
                    Assert.Equal(card, Scalar("SELECT idCompanyCard FROM TachoVehicleStatus WHERE idMO = @m", "@m", mo));

                // A fresh report shows the card's name in ColCompanyCard on both rows.
                grid = GenerateVehicles(form, a, b);
                Assert.All(grid.Rows.Cast<DataGridViewRow>(), r => Assert.Equal("Karta firmowa 7361", r.Cells["ColCompanyCard"].Value));
            }
            finally
            {
                Close(form);
            }
        }

        /// <summary>
        /// A server of the client's protocol on a free loopback port: it authorizes the client as
        /// the application server's client channel does and hands each MSG_RefreshTachoInfo over.
        /// Written here, not the application server's stand-in (stubs/AppServer), which takes that
        /// message without an answer and keeps nothing of it: the test reads the request.
        /// </summary>
        sealed class RefreshTachoServer : IDisposable
        {
            readonly SrvMgr mSrv;
            readonly ClientConn2 mConn;
            /// <summary>
            /// Captured by the initializer before the constructor swaps in its own connection, so
            /// Dispose can give the window back the connection it was opened with.
            /// </summary>
            readonly ClientConn2 mBefore = AGS.CliConn;
            /// <summary>
            /// Filled from the server's message callback and read by Next, so both places lock the
            /// list.
            /// </summary>
            public readonly List<MSG_RefreshTachoInfo> Received = new List<MSG_RefreshTachoInfo>();
            /// <summary>
            /// Set once per recorded request. Being auto-reset, each successful wait in Next
            /// consumes one signal.
            /// </summary>
            public readonly AutoResetEvent Arrived = new AutoResetEvent(false);

            public RefreshTachoServer()
            {
                // Done before the server and client are built, so MsgBase knows the message types
                // of the assembly that defines MSG_RefreshTachoInfo.
                MsgBase.Initialize(typeof(MSG_RefreshTachoInfo).Assembly);
                int port = CommunicationTests.FreePort();
                mSrv = new SrvMgr("TachoAppSrv", "127.0.0.1:" + port);
                mSrv.SetNewClientConnectedFN(cc =>
                {
                    // With no message yet the client stays in Initialization. The first message it
                    // sends is answered with an Authorized reply and moves the client to
                    // Connected, whatever that message holds.
                    cc.SetExtendedAuthorizationFN((msg, client) =>
                    {
                        if (msg == null)
                            return CommClient.EState.Initialization;
                        client.AddToSendingQueue(new MSG_AuthorizationRep { S_Status = (int)AuthorizationStatus.Authorized });
                        return CommClient.EState.Connected;
                    });
                    cc.SetProcessMsgFN((msg, client) =>
                    {
                        // Messages other than MSG_RefreshTachoInfo are ignored, and each refresh
                        // is recorded before the event is set.
                        var refresh = msg as MSG_RefreshTachoInfo;
                        if (refresh == null)
                            return;
                        lock (Received)
                            Received.Add(refresh);
                        Arrived.Set();
                    });
                });
                mSrv.Start();
                mConn = new ClientConn2 { Host = "127.0.0.1", Port = port };
                mConn.Start();
                // Polls every 20 ms for up to 60 seconds until the client reports connected. Only
                // then does it become AGS.CliConn, the connection the window posts through.
                DateTime until = DateTime.UtcNow.AddSeconds(60);
                while (!mConn.IsConnected && DateTime.UtcNow < until)
                    Thread.Sleep(20);
                Assert.True(mConn.IsConnected);
                AGS.CliConn = mConn;
            }

            public MSG_RefreshTachoInfo Next()
            {
                // Waits up to 60 seconds and returns the latest request. Two requests before one
                // wait leave a single signal, so the count is checked separately through Received.
                Assert.True(Arrived.WaitOne(TimeSpan.FromSeconds(60)));
                lock (Received)
                    return Received.Last();
            }

            public void Dispose()
            {
                // The window's trees unsubscribe from the connection they were opened with.
                AGS.CliConn = mBefore;
                mConn.Stop();
                mSrv.Stop();
            }
        }

        [Fact]
        public void DownloadNowMakesTheVehicleDueAndAsksTheServerToReadIt()
        {
            FBaseDockReport form = Open("TACHO_1");
            try
            {
                int mo = NewVehicle("TCH 7331");
                Assert.True(AddVehicle(form, mo) >= 0);
                // Status 3 is stored beforehand so the test can see the click put it back to 0.
                Scalar("UPDATE TachoVehicleStatus SET status = 3 WHERE idMO = @m; SELECT 1", "@m", mo);
                DataGridView grid = GenerateVehicles(form, mo);
                // The server replaces AGS.CliConn after the report is generated but before the
                // click, so the menu item posts to it.
                using (var server = new RefreshTachoServer())
                {
                    Select(grid, "IdMo", mo);
                    // Taken just before the click, it is the lower bound for the due time the
                    // handler writes.
                    DateTime clicked = DateTime.UtcNow;
                    Click(form, "MIReadFromCard_Click");

                    MSG_RefreshTachoInfo msg = server.Next();
                    Assert.Equal(mo, msg.S_IdMo);
                    // -1 marks the unused id, since a vehicle request carries no worker.
                    Assert.Equal(-1, msg.S_IdWorker);
                    // Due now, in the waiting state, as the server reads it.
                    DateTime next = (DateTime)Scalar("SELECT nextLoadDate FROM TachoVehicleStatus WHERE idMO = @m", "@m", mo);
                    // nextLoadDate must lie between the click and now, in UTC, with two seconds of
                    // slack on each side.
                    Assert.InRange(next, clicked.AddSeconds(-2), DateTime.UtcNow.AddSeconds(2));
                    Assert.Equal(0, Convert.ToInt32(Scalar("SELECT status FROM TachoVehicleStatus WHERE idMO = @m", "@m", mo)));
                }
            }
            finally
            {
                Close(form);
            }
        }

        [Fact]
        public void DownloadNowOfADriverCardAsksTheServerForThatWorker()
        {
            FBaseDockReport form = Open("Tacho_DR");
            try
            {
                // Both drivers get cards. The first one's status is pushed to a distant next load
                // date with status 3, so the click's effect is visible.
                int worker = AddDriverWithCard(form, 7332, 73320001), removed = AddDriverWithCard(form, 7333, 73330001);
                Scalar("UPDATE TachoDriverStatus SET nextLoadDate = '2040-01-01', status = 3 WHERE idWorker = @w; SELECT 1", "@w", worker);
                DataGridView grid = GenerateDrivers(form, worker, removed);
                using (var server = new RefreshTachoServer())
                {
                    // A driver taken out of the service meanwhile gets no due date, and the server
                    // is not asked for it.
                    Scalar("DELETE FROM TachoDriverStatus WHERE idWorker = @w; SELECT 1", "@w", removed);
                    Select(grid, "IdWorker", removed);
                    // This click must send nothing. Assert.Single checks that after the second
                    // click's request has arrived.
                    Click(form, "MIReadFromCard_Click");

                    DataGridViewRow row = Select(grid, "IdWorker", worker);
                    Click(form, "MIReadFromCard_Click");
                    MSG_RefreshTachoInfo msg = server.Next();
                    Assert.Equal(-1, msg.S_IdMo);
                    Assert.Equal(worker, msg.S_IdWorker);
                    Assert.Single(server.Received);
                    DateTime next = (DateTime)Scalar("SELECT nextLoadDate FROM TachoDriverStatus WHERE idWorker = @w", "@w", worker);
                    // The due date is now within a minute of the present, not the distant one
                    // stored earlier. The row's Tag carries the same value without a new report.
                    Assert.True(next < DateTime.UtcNow.AddMinutes(1));
                    Assert.Equal(Field<DateTime?>(row.Tag, "NextLoad"), next);
                }
            }
            finally
            {
                Close(form);
            }
        }

        /// <summary>Answers the next file dialog as the user does: types the path and presses Open (or Save).</summary>
        static System.Windows.Forms.Timer ChooseFile(string path)
        {
            // WinForms timer ticks run on the UI message loop, which the modal dialog keeps
            // pumping while the handler that opened it waits. That is how the tick reaches the
            // dialog.
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // DialogForm is a non-public nested type of CommonDialog. A visible instance among
                // the open forms is the dialog to answer, and ticks that come before it appears
                // return without stopping the timer.
                Type dialogForm = typeof(CommonDialog).GetNestedType("DialogForm", BindingFlags.NonPublic);
                Form dlg = Application.OpenForms.Cast<Form>().FirstOrDefault(f => dialogForm.IsInstanceOfType(f) && f.Visible);
                if (dlg == null)
                    return;
                // Stopped before filling in, so a dialog opened later is not answered again. The
                // caller disposes the timer through using.
                timer.Stop();
                // Mono's file dialog: its window knows the dialog, which holds the name box and the button.
                object owner = dialogForm.GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dlg);
                ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner)).Text = path;
                ((Button)typeof(FileDialog).GetField("openSaveButton", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner)).PerformClick();
            };
            timer.Start();
            return timer;
        }

        [Fact]
        public void ImportedDddFileIsStoredWholeForTheVehicleListedAndSavedBack()
        {
            // A fresh temp directory per run, which the finally block deletes with everything
            // saved in it.
            string dir = Path.Combine(Path.GetTempPath(), "tacho_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // A vehicle unit's download begins with the tag of its overview block (76 01).
            byte[] ddd = { 0x76, 0x01, 0x00, 0x11, 0x22, 0x33, 0x76, 0x02, 0xFF };
            string path = Path.Combine(dir, "V7341_20261213.DDD");
            File.WriteAllBytes(path, ddd);
            FBaseDockReport form = Open("TACHO_1");
            try
            {
                int mo = NewVehicle("TCH 7341");
                Assert.True(AddVehicle(form, mo) >= 0);
                DataGridView grid = GenerateVehicles(form, mo);
                Select(grid, "IdMo", mo);
                // The timer is started before the click because the import handler shows the open
                // dialog and does not return until the dialog is answered.
                using (ChooseFile(path))
                    Click(form, "MIFileImport_Click");

                Assert.Equal("V7341_20261213.DDD", Scalar("SELECT fileName FROM TachoVehicleFiles WHERE idMO = @m", "@m", mo));
                Assert.Equal(ddd, (byte[])Scalar("SELECT dddFile FROM TachoVehicleFiles WHERE idMO = @m", "@m", mo));
                // dateFrom stays NULL: the import stores the name and bytes without a period.
                Assert.Equal(DBNull.Value, Scalar("SELECT dateFrom FROM TachoVehicleFiles WHERE idMO = @m", "@m", mo));

                // The next report counts and lists it.
                grid = GenerateVehicles(form, mo);
                // Cell 1 holds the vehicle's file count for the period.
                Assert.Equal(1, grid.Rows[0].Cells[1].Value);
                DataGridView files = Field<DataGridView>(form.ActRepData.TableView, "FileGrid");
                Assert.Equal("V7341_20261213.DDD", files.Rows.Cast<DataGridViewRow>().Single().Cells[2].Value);

                // Its save button writes the stored file back to disk as it came.
                string saved = Path.Combine(dir, "saved.DDD");
                using (ChooseFile(saved))
                    Call(form.ActRepData.TableView, "FileGrid_CellContentClick", files, new DataGridViewCellEventArgs(5, 0));
                // The written bytes equal the imported ones, so the file is stored and saved back
                // without change.
                Assert.Equal(ddd, File.ReadAllBytes(saved));
            }
            finally
            {
                Close(form);
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// MSG_RefreshTachoInfo goes from the client to the server only; the window learns of the
        /// server's work on the download from TachoVehicleStatus, re-read by its refresh timer.
        /// </summary>
        [Fact]
        public void DownloadStateWrittenByTheServerIsShownAtTheNextRefresh()
        {
            FBaseDockReport form = Open("TACHO_1");
            try
            {
                int mo = NewVehicle("TCH 7351");
                Assert.True(AddVehicle(form, mo) >= 0);
                DataGridView grid = GenerateVehicles(form, mo);
                // Cell 5 shows the download state, and a newly added vehicle shows the waiting
                // text.
                Assert.Equal("oczekuje", grid.Rows[0].Cells[5].Value);

                // Writes what the server would: status 1 with a byte count and a next load date.
                Scalar("UPDATE TachoVehicleStatus SET status = 1, downloadedBytesCount = 4096, nextLoadDate = '2033-05-06' WHERE idMO = @m; SELECT 1", "@m", mo);
                // One tick of the refresh timer re-reads the status into the existing grid without
                // a new report. That is why the same grid object shows the new texts.
                Call(form.ActRepData.TableView, "TimerRefreshState_Tick", null, EventArgs.Empty);
                Assert.Equal("pobieranie (4096 B)", grid.Rows[0].Cells[5].Value);
                // Cell 3 shows the next load date formatted as dd-MM-yyyy.
                Assert.Equal("06-05-2033", grid.Rows[0].Cells[3].Value);
            }
            finally
            {
                Close(form);
            }
        }

        /// <summary>A card file read from before the period until after it belongs to the period's report.</summary>
        [Fact]
        public void DriverCardFileSpanningThePeriodIsCountedListedAndOfferedForSaving()
        {
            FBaseDockReport form = Open("Tacho_DR");
            try
            {
                int worker = AddDriverWithCard(form, 7362, 73620001);
                // The file covers from 30 days before now to 30 days after, so it starts before
                // the report's period and ends after it.
                Scalar("INSERT INTO TachoDriverFiles (idWorker, fileName, loadDate, dateFrom, dateTo, dddFile) VALUES (@w, 'D7362.ddd', @l, @f, @t, @d); SELECT 1",
                    "@w", worker, "@l", DateTime.UtcNow, "@f", DateTime.UtcNow.AddDays(-30), "@t", DateTime.UtcNow.AddDays(30), "@d", new byte[] { 0x76, 0x21 });
                DataGridView grid = GenerateDrivers(form, worker);
                // Cell 2 holds the driver's file count.
                Assert.Equal(1, grid.Rows[0].Cells[2].Value);
                DataGridView files = Field<DataGridView>(form.ActRepData.TableView, "FileGrid");
                Assert.Equal("D7362.ddd", files.Rows.Cast<DataGridViewRow>().Single().Cells[2].Value);
                // FilesCount is asked directly with the report's own bounds and gives 1 for the
                // spanning file.
                Assert.Equal(1, Call(form.ActRepData.TableView, "FilesCount", worker, DateTime.UtcNow.AddDays(-7), DateTime.UtcNow.AddDays(1)));
            }
            finally
            {
                Close(form);
            }
        }

        /// <summary>The driver window's refresh: a row takes the state stored for its worker and card only.</summary>
        [Fact]
        public void DriverCardReadByTheServerIsShownAtTheNextRefreshOfItsRow()
        {
            FBaseDockReport form = Open("Tacho_DR");
            try
            {
                int worker = AddDriverWithCard(form, 7352, 73520001);
                DataGridView grid = GenerateDrivers(form, worker);
                // Cell 6 holds the driver's download state.
                Assert.Equal("oczekuje", grid.Rows[0].Cells[6].Value);

                // A state stored for another card of the worker leaves the row as it is.
                Scalar("UPDATE TachoDriverStatus SET rfid = 73529999, status = 3 WHERE idWorker = @w; SELECT 1", "@w", worker);
                Call(form.ActRepData.TableView, "TimerRefreshState_Tick", null, EventArgs.Empty);
                Assert.Equal("oczekuje", grid.Rows[0].Cells[6].Value);

                // Back to the row's card, with status 2 and the last load set to now, so cell 3
                // shows today's date.
                Scalar("UPDATE TachoDriverStatus SET rfid = 73520001, status = 2, lastLoadDate = GETUTCDATE() WHERE idWorker = @w; SELECT 1", "@w", worker);
                Call(form.ActRepData.TableView, "TimerRefreshState_Tick", null, EventArgs.Empty);
                Assert.Equal("pobrano", grid.Rows[0].Cells[6].Value);
                Assert.Equal(DateTime.Now.ToString("dd-MM-yyyy"), grid.Rows[0].Cells[3].Value);
            }
            finally
            {
                Close(form);
            }
        }
    }
}
