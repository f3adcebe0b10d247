/*
 * Drives the route-planning windows against a local map server on a free port and checks what they
 * draw or write back to the database. The constructor points the maps configuration at that
 * server, proves that the licence check refuses the plain licence, marks the licence verified, and
 * connects the maps module; Dispose undoes this in reverse. The tests insert vehicles, areas,
 * routes and points through Scalar, AddArea and AddRoute, imported with the using static of
 * RoutePlanningWindowsTests. They open windows through the module and drive them through private
 * handlers by name (Click, Member), answering modal dialogs with WhenShown before the click that
 * opens them. Results are checked in the map's layers, in RoutePlannerPoints rows, and in files or
 * messages the windows produce.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using MapCenterStandIn;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.MapControl;
using Torlafen.Plugins;
using Torlafen.Tests.Kernel;
using Torlafen.Tests.MapCenter;
using Torlafen.Tests.Maps;
using Torlafen.Tests.SqlServer;
using Xunit;
using static Torlafen.Tests.RoutePlanning.RoutePlanningWindowsTests;

namespace Torlafen.Tests.RoutePlanning
{
    /// <summary>
    /// The planner map (FormRoutePlannerMap from the route planning module's FormFactory) drawing
    /// the plan of a route that the RRT_PO report sends it, and the planners whose points the map
    /// orders (Mars optimisation, Lorranex auto-plan), with the routes in the SQL stand-in and
    /// the map service connected behind the licence check to the MapCenter stand-in (as
    /// ReportsMapTests sets it up).
    /// </summary>
    [Collection("MapCenter")]
    public partial class RoutePlanningMapTests : IClassFixture<SqlServerFixture>, IClassFixture<RoutePlanningMapTests.LocalizerFixture>, IDisposable
    {
        readonly SqlServerFixture mSql;
        /// <summary>
        /// Captured when the instance is built, before the constructor swaps in a new
        /// Configuration, so Dispose can restore it.
        /// </summary>
        readonly Configuration mConfig = AGS.Config;
        readonly MapCenterServer mServer;
        /// <summary>
        /// A unique cache folder for each test instance, so map tiles from one test are never
        /// reused by another.
        /// </summary>
        readonly string mCacheDir = Path.Combine(Path.GetTempPath(), "rpmap_" + Guid.NewGuid().ToString("N"));

        /// <summary>The localizer, set before the class is made: Mono runs the maps module's type
        /// initializer, which reads it, when it compiles the class's constructor.</summary>
        public class LocalizerFixture
        {
            public LocalizerFixture()
            {
                LC.Localizer = new TorlafenLocalizer(Path.Combine(RepoFiles.ClientDir, "lng"), "Polish");
            }
        }

        /// <summary>
        /// The map settings must all be written before LoadLocalValues, which is called by
        /// reflection so the maps settings read them. The map server must be listening before
        /// Connect.
        /// </summary>
        public RoutePlanningMapTests(SqlServerFixture sql)
        {
            mSql = sql;
            AGS.SqlConnMgr.ConnectionString = sql.ConnectionString();
            AGS.CacheConn = AGS.SqlConnMgr.GetCacheConnection();
            AGS.CacheMgr = new SpecCacheMngr(AGS.CacheConn);
            AGS.Glob.User = new UserInfo(SqlServerFixture.Login, SqlServerFixture.Password);
            Assert.True(AGS.Glob.User.ReadUserData());
            LC.Localizer = new TorlafenLocalizer(Path.Combine(RepoFiles.ClientDir, "lng"), "Polish");
            AGS.Config = new Configuration();
            // Address, port and tile server all point at the local port that the map server is
            // then started on.
            int port = FreePort();
            AGS.Config.PutValue("/Main/Maps/MapCenterAddress", "127.0.0.1");
            AGS.Config.PutValue("/Main/Maps/MapCenterPort", port);
            AGS.Config.PutValue("/Main/Maps/AlternativeMapQueryFormat", "{0}/{1}/{2}.png");
            AGS.Config.PutValue("/Main/Maps/AlternativeMapServers/Server", "http://127.0.0.1:" + port);
            AGS.Config.PutValue("/Main/Maps/CachePath", mCacheDir);
            AGS.Config.Maps.GetType().GetMethod("LoadLocalValues").Invoke(AGS.Config.Maps, null);
            mServer = new MapCenterServer(port);
            mServer.Start();
            Torlafen.Maps.MInf.ModInfo.InitModule();
            // The plain licence must be refused (asserted) before the test marks it verified, so
            // the test covers the real check before going past it.
            Assert.ThrowsAny<Exception>(() => Torlafen.Maps.MInf.ModInfo.ConfigureMapService(MapCenterDataSourceTests.Licence));
            MapsModuleTests.SetVerifiedLicence(Torlafen.Maps.MInf.ModInfo);
            Torlafen.Maps.MInf.ModInfo.Connect();
            TorlafenMessageBox.NoShow = true;
            AGS.TableColSettings = new TableColumnSettings();
            AGS.CliConn = new Torlafen.ClientConn.ClientConn2();
        }

        /// <summary>
        /// The maps module disconnects before the server stops. Errors while deleting the cache
        /// folder are ignored, because a window may still hold a file there.
        /// </summary>
        public void Dispose()
        {
            TorlafenMessageBox.NoShow = false;
            AGS.TableColSettings = null;
            AGS.CliConn = null;
            Torlafen.Maps.MInf.ModInfo.Disconnect();
            mServer.Dispose();
            AGS.Config = mConfig;
            AGS.Glob.User = null;
            AGS.CacheMgr = null;
            AGS.CacheConn = null;
            AGS.SqlConnMgr.CloseAll();
            try { Directory.Delete(mCacheDir, true); } catch { }
        }

        /// <summary>
        /// Tries random ports from 20000 to 32767 until a loopback listener can bind one, then
        /// releases it for the map server.
        /// </summary>
        static int FreePort()
        {
            var rnd = new Random();
            while (true)
            {
                int port = rnd.Next(20000, 32768);
                var l = new TcpListener(IPAddress.Loopback, port);
                try { l.Start(); }
                catch (SocketException) { continue; }
                l.Stop();
                return port;
            }
        }

        [Fact]
        public void PlannerMapDrawsTheNumberedPointsOfAReportedRoute()
        {
            string cs = mSql.ConnectionString();
            IModulePlugin module = RoutePlanningSettingsTests.Module();
            int mo = Scalar(cs, "INSERT INTO MeasureObjects (name, type, idOwner) VALUES ('KR 5502', 1, 1); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            int a1 = AddArea(cs, "Sklep A", 19.90, 50.00);
            int a2 = AddArea(cs, "Sklep B", 19.95, 50.05);
            DateTime start = new DateTime(2033, 5, 10, 7, 0, 0);
            int schedule;
            int idRoute = AddRoute(cs, mo, start, out schedule);
            // Stored out of order: the map numbers the points by their order.
            Scalar(cs, "INSERT INTO RoutePlannerPoints (idRoutePlanner, pointOrder, idArea) VALUES (@p0, 1, @p1); " +
                   "INSERT INTO RoutePlannerPoints (idRoutePlanner, pointOrder, idArea) VALUES (@p0, 0, @p2); SELECT 0", idRoute, a2, a1);

            Form form = Open(module, "FormRoutePlannerMap");
            try
            {
                // What RRT_PO's table sends for a route of its rows (the plan's points).
                var sel = new Torlafen.Maps.RrtPoMapData
                {
                    MOID = mo, IDRoute = idRoute, IdRoutePlannerSchedule = schedule, BreakTime = 900,
                    Start = start.AddHours(-2), Stop = start.AddHours(10), Type = Torlafen.Maps.RrtPoMapData.ShowType.PlanPoints
                };
                // A throwaway form named RRT_PO acts as the sender, because the map responds to
                // messages by the sender's name. It is disposed as soon as the message is handled.
                using (var sender = new Form { Name = "RRT_PO" })
                    ((IFormCommunication)form).FormMessageInt(sender, new FormMessageArgs(0, EFormMessageType.ContextMessage, 8504,
                        FormMessageArgs.GetId(8500, 8502), sel));

                var map = (MapCtrl)Member(form, "MapCtrl1");
                // The plan is drawn on one layer whose name contains " PLAN ". Its objects carry
                // the numbered labels.
                Layer plan = map.LayersLst.Single(l => l.LayerName.Contains(" PLAN "));
                Assert.Equal(new[] { "01: Sklep A", "02: Sklep B" }, plan.Select(o => o.CarRefNr).ToArray());
            }
            finally
            {
                Close(module, form);
            }
        }

        [Fact]
        public void MarsOrdersTheRoutesPointsByTheMapAndExportsThePlan()
        {
            string cs = mSql.ConnectionString();
            IModulePlugin module = RoutePlanningSettingsTests.Module();
            int mo = Scalar(cs, "INSERT INTO MeasureObjects (name, type, idOwner) VALUES ('KR 5506', 1, 1); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            int start = AddArea(cs, "Baza", 19.90, 50.00);
            int far = AddArea(cs, "Daleko", 21.00, 52.20);
            int near = AddArea(cs, "Blisko", 19.95, 50.05);
            int schedule;
            // The far point is stored before the near one, so reading start, near, far back shows
            // that the order came from optimisation.
            int idRoute = AddRoute(cs, mo, DateTime.Now.AddHours(1), out schedule);
            // Stored as the base, the far shop, the near shop.
            Scalar(cs, "INSERT INTO RoutePlannerPoints (idRoutePlanner, pointOrder, idArea) VALUES (@p0, 0, @p1); " +
                   "INSERT INTO RoutePlannerPoints (idRoutePlanner, pointOrder, idArea) VALUES (@p0, 1, @p2); " +
                   "INSERT INTO RoutePlannerPoints (idRoutePlanner, pointOrder, idArea) VALUES (@p0, 2, @p3); SELECT 0", idRoute, start, far, near);
            string pdf = Path.Combine(mCacheDir, "plan.pdf");
            // The PDF goes into the cache folder, which Dispose deletes.
            Directory.CreateDirectory(mCacheDir);

            Form form = Open(module, "FMarsRoutePlanning");
            try
            {
                // Shown as the main form shows it: loading takes the map source.
                form.Show();
                var plans = (global::XPTable.Models.Table)Member(form, "PlanRouteList");
                // Selecting the route through the table's SelectedRoute property loads its points,
                // just as a click on the table row does.
                plans.GetType().GetProperty("SelectedRoute").SetValue(plans, idRoute);
                // The map stand-in's optimisation keeps the start and visits the near shop first.
                Click(form, "BItemOpt_Click");
                // Optimisation changes only the window. Save writes the new pointOrder values to
                // RoutePlannerPoints, which is where they are read back below.
                Click(form, "BItemSave_Click");
                Assert.Equal(new[] { start, near, far }, new[] { 0, 1, 2 }.Select(o =>
                    Scalar(cs, "SELECT idArea FROM RoutePlannerPoints WHERE idRoutePlanner = @p0 AND pointOrder = @p1", idRoute, o)).ToArray());
                // The legs' lengths come from the map: Baza-Blisko is about 6.7 km.
                Assert.InRange(Scalar(cs, "SELECT CAST(segmentLen AS INT) FROM RoutePlannerPoints WHERE idRoutePlanner = @p0 AND pointOrder = 1", idRoute), 6000, 7500);

                // The plan exported to PDF, a row a point in the route's order.
                Torlafen.Tests.Maps.ReportsMapTests.WhenShown(Torlafen.Tests.Maps.ReportsMapTests.SaveDialogOf, d =>
                {
                    ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(d)).Text = pdf;
                    ((Button)typeof(FileDialog).GetField("openSaveButton", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(d)).PerformClick();
                });
                Click(form, "BItemPdf_Click");
                // The bytes are read as code page 1252, so the PDF's literal strings "(name;" can
                // be found by position. Their order must follow the route's order. The whole text
                // is the failure message.
                string text = System.Text.Encoding.GetEncoding(1252).GetString(File.ReadAllBytes(pdf));
                Assert.True(text.IndexOf("(Baza;") < text.IndexOf("(Blisko;") && text.IndexOf("(Blisko;") < text.IndexOf("(Daleko;"), text);
            }
            finally
            {
                Close(module, form);
            }
        }

        [Fact]
        public void MarsOptimisesARoutePlanOfThreeAddresses()
        {
            string cs = mSql.ConnectionString();
            IModulePlugin module = RoutePlanningSettingsTests.Module();
            int mo = Scalar(cs, "INSERT INTO MeasureObjects (name, type, idOwner) VALUES ('KR 5547', 1, 1); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            // Addresses as the planner's address dialog (FNewAddressArea) saves them: a circle
            // round the place found, of the address type.
            short address = (short)Torlafen.DataTypes.AreaTypes.AddressArea;
            int start = AddArea(cs, "Rynek 1", 19.94, 50.06, address);
            int far = AddArea(cs, "Długa 7", 20.90, 52.10, address);
            int near = AddArea(cs, "Krótka 2", 19.98, 50.09, address);
            int schedule;
            int idRoute = AddRoute(cs, mo, DateTime.Now.AddHours(1), out schedule);
            Scalar(cs, "INSERT INTO RoutePlannerPoints (idRoutePlanner, pointOrder, idArea) VALUES (@p0, 0, @p1); " +
                   "INSERT INTO RoutePlannerPoints (idRoutePlanner, pointOrder, idArea) VALUES (@p0, 1, @p2); " +
                   "INSERT INTO RoutePlannerPoints (idRoutePlanner, pointOrder, idArea) VALUES (@p0, 2, @p3); SELECT 0", idRoute, start, far, near);

            Form form = Open(module, "FMarsRoutePlanning");
            try
            {
                form.Show();
                var plans = (global::XPTable.Models.Table)Member(form, "PlanRouteList");
                plans.GetType().GetProperty("SelectedRoute").SetValue(plans, idRoute);
                Click(form, "BItemOpt_Click");
                Click(form, "BItemSave_Click");
                // The expected order is the same as for plain areas: the start stays first and the
                // nearer address comes before the far one.
                Assert.Equal(new[] { start, near, far }, new[] { 0, 1, 2 }.Select(o =>
                    Scalar(cs, "SELECT idArea FROM RoutePlannerPoints WHERE idRoutePlanner = @p0 AND pointOrder = @p1", idRoute, o)).ToArray());
            }
            finally
            {
                Close(module, form);
            }
        }

        [Fact]
        public void LorranexAutoPlanBuildsTheRouteOfAVehiclesTeamForTheNextDay()
        {
            string cs = mSql.ConnectionString();
            // This builds the module with the planner's own info, so that the
            // FLorranexRoutePlanning window exists.
            IModulePlugin module = RoutePlanningSettingsTests.Module("LorranexInfo");
            int firm = AddArea(cs, "Oddzial", 19.90, 50.00);
            int home = AddArea(cs, "Dom kierowcy", 20.90, 52.10);
            int near = AddArea(cs, "Klient blisko", 19.95, 50.05);
            int far = AddArea(cs, "Klient daleko", 21.00, 52.20);
            // The company's area is the unit's; the carer's area is named in his acronym.
            Scalar(cs, "INSERT INTO OwnerStamp (idOwner, nameL1, idArea) VALUES (1, 'Torlafen', @p0); SELECT 0", firm);
            // The acronym ends with the home area's id, which is how the carer's home becomes the
            // route's last point.
            int carer = Scalar(cs, "INSERT INTO Persons (name, lastName, acronym) VALUES ('Jan', 'Kowal', @p0); SELECT CAST(SCOPE_IDENTITY() AS INT)", "JK_" + home);
            Scalar(cs, "INSERT INTO WorkersNew (idUser, archived, idAppointment, idOwner) VALUES (@p0, 0, 1, 1); SELECT 0", carer);
            int mo = Scalar(cs, "INSERT INTO MeasureObjects (name, type, idOwner, idCarer) VALUES ('Van KRK-001', 1, 1, @p0); SELECT CAST(SCOPE_IDENTITY() AS INT)", carer);
            // The team's clients of the plan's day (the team and day in regon), far one first.
            DateTime day = DateTime.Today.AddDays(1);
            // Clients join the team's plan through their regon, which is the team code followed by
            // the symbol of the plan's day.
            string team = "KRK-001-" + Torlafen.RoutePlanning.Lorranex.FLorranexRoutePlanning.GetDaySymbol(day);
            // The far client is inserted first, so an order that puts the near client first can
            // only come from the map.
            foreach (int area in new[] { far, near })
            {
                int contr = Scalar(cs, "INSERT INTO Contractors (idClientForeignDB, nameP1, regon) VALUES (@p0, 'Klient', @p1); SELECT CAST(SCOPE_IDENTITY() AS INT)", 600 + area, team);
                Scalar(cs, "INSERT INTO RelContractors (idContractor, idArea, idContrAreaType) VALUES (@p0, @p1, 1); SELECT 0", contr, area);
            }

            // The planner reads the workers, units and areas as the running client holds them (its
            // other windows load them); it does not read them itself.
            foreach (var cache in new[] { Torlafen.DataTypes.CardFiles.Workers, Torlafen.DataTypes.CardFiles.OrgUnits, Torlafen.DataTypes.CardFiles.Areas })
                AGS.CacheMgr.GetCache(cache);

            Form form = Open(module, "FLorranexRoutePlanning");
            try
            {
                form.Show();
                string report = null;
                // The wizard is modal, so all its steps run in this handler, which is registered
                // before the toolbar click that opens it.
                WhenShown<Torlafen.RoutePlanning.Lorranex.FWizAutoPlan>(f =>
                {
                    // The next day at 08:00 (the default start), the vehicle chosen, planning started.
                    var wizard = (DevComponents.DotNetBar.Wizard)Member(f, "WizardAutoPlan");
                    wizard.NavigateNext();
                    ((Torlafen.CommonComp.TreeControls.FilteredVehiclesTreeView)Member(f, "MOTree")).CheckObjects(new[] { mo });
                    wizard.NavigateNext();
                    // The first Finish starts planning in a background worker. The loop then waits
                    // up to 2400 x 50 ms = 120 s for its state to become "Finito". DoEvents keeps
                    // the worker's progress updates flowing in the meantime.
                    Finish(f);
                    for (int i = 0; i < 2400 && Member(f, "mBgwState").ToString() != "Finito"; i++)
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(50);
                    }
                    report = ((RichTextBox)Member(f, "RichTextBox1")).Text;
                    // The second Finish closes the wizard once its report text has been read.
                    Finish(f);
                });
                Click(form, "BItemAutoPlan_Click");
                Check();

                Assert.True(report.Contains("Zaplanowanych tras: 1 wszystkich: 1"), report);
                int idRoute = Scalar(cs, "SELECT idRoutePlanner FROM RoutePlannersSchedule WHERE idMO = @p0", mo);
                // The route is stored with a default break of 900 s.
                Assert.Equal(900, Scalar(cs, "SELECT defaultBreakTime FROM RoutePlannersSchedule WHERE idMO = @p0", mo));
                // From the company through the clients in the map's best order to the carer's home.
                Assert.Equal(new[] { firm, near, far, home }, new[] { 0, 1, 2, 3 }.Select(o =>
                    Scalar(cs, "SELECT idArea FROM RoutePlannerPoints WHERE idRoutePlanner = @p0 AND pointOrder = @p1", idRoute, o)).ToArray());
                // The leg to the near client is the company-near one (about 6.7 km).
                Assert.InRange(Scalar(cs, "SELECT CAST(segmentLen AS INT) FROM RoutePlannerPoints WHERE idRoutePlanner = @p0 AND pointOrder = 1", idRoute), 6000, 7500);
            }
            finally
            {
                Close(module, form);
            }
        }

        [Fact]
        public void AnAddressTheMapDoesNotKnowIsToldNotFound()
        {
            IModulePlugin module = RoutePlanningSettingsTests.Module();
            Form form = Open(module, "FormRoutePlannerMap");
            try
            {
                form.Show();
                var map = (MapCtrl)Member(form, "MapCtrl1");
                int zoom = map.MapZoomValue;
                string message = null;
                // Turned off so the message window really opens and its text can be captured. The
                // finally block turns it back on.
                TorlafenMessageBox.NoShow = false;
                // Two handlers are queued in order: first the address dialog, filled with a place
                // that does not exist and confirmed, then the message that follows.
                WhenShown<Torlafen.Maps.FormFindAddress>(f =>
                {
                    ((TextBox)Member(f, "TBoxCity")).Text = "Nibylandia";
                    ((TextBox)Member(f, "TBoxStreet")).Text = "Zmyslona";
                    Click(f, "BtnOK_Click");
                });
                WhenShown<FormMessage>(m =>
                {
                    message = m.LabelMessage.PlainText;
                    m.DialogResult = DialogResult.OK;
                });
                Click(form, "BtnFind_Click");
                Check();

                Assert.Equal(LC.Localizer["Maps.NoFindedLocation"], message);
                // The map stays where it was and keeps no found point.
                Assert.Equal(zoom, map.MapZoomValue);
                Assert.Null(map.LayersLst.FindLayer("Szukane punkty"));
            }
            finally
            {
                TorlafenMessageBox.NoShow = true;
                Close(module, form);
            }
        }

        [Fact]
        public void PrivibexKeepsEveryOrderOfARoutesStopOutOfTheFreeOrders()
        {
            string cs = mSql.ConnectionString();
            IModulePlugin module = RoutePlanningSettingsTests.Module();
            int mo = Scalar(cs, "INSERT INTO MeasureObjects (name, type, idOwner) VALUES ('WX 7301', 1, 1); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            int area = AddArea(cs, "Sklep Rynek", 19.94, 50.06);
            int contr = Scalar(cs, "INSERT INTO Contractors (idClientForeignDB, nameP1, city) VALUES (730, 'Sklep', 'Krakow'); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            int schedule;
            // The route is set for noon today, the same day as the orders' date.
            int route = AddRoute(cs, mo, DateTime.Today.AddHours(12), out schedule);
            // The route's one stop carries two scheduled (3) orders of today, as the planner saves them.
            int point = Scalar(cs, "INSERT INTO RoutePlannerPoints (idRoutePlanner, pointOrder, idArea) VALUES (@p0, 0, @p1); SELECT CAST(SCOPE_IDENTITY() AS INT)", route, area);
            foreach (string number in new[] { "ZIO/91", "ZIO/92" })
            {
                // Each order is linked to the stop twice: through idRoutePlannerPoint on the
                // document and through a RelRPPointsDocuments row. Send state 3 is the scheduled
                // state, which the combo below selects.
                int doc = Scalar(cs, "INSERT INTO DeliveryDocuments (idContractor, idArea, date, number, idGlobalType, idSendState, idRoutePlannerPoint) VALUES (@p0, @p1, @p2, @p3, 1, 3, @p4); SELECT CAST(SCOPE_IDENTITY() AS INT)",
                    contr, area, DateTime.Today, number, point);
                Scalar(cs, "INSERT INTO RelRPPointsDocuments (idRoutePlannerPoint, idDeliveryDocument) VALUES (@p0, @p1); SELECT 0", point, doc);
            }

            Form form = Open(module, "FPrivibexRoutePlanning");
            try
            {
                // The route chosen, then the scheduled orders listed.
                var plans = (global::XPTable.Models.Table)Member(form, "PlanRouteList");
                plans.GetType().GetProperty("SelectedRoute").SetValue(plans, route);
                var states = (ComboBox)Member(form, "ComboDocSendState");
                states.SelectedItem = states.Items.Cast<Torlafen.RoutePlanning.DDSendStatesItem>().Single(i => i.State == Torlafen.DataTypes.DeliveryDocSendStates.Scheduled);
                // The refresh lists the documents in the selected state, with the chosen route and
                // state both in effect.
                Click(form, "OnBtnRefreshClick");

                var docs = (global::XPTable.Models.Table)Member(form, "TableDocuments");
                // The stop is shown on the route, and neither of its orders is offered as free.
                Assert.Equal(1, ((DevComponents.AdvTree.AdvTree)Member(form, "TreeRoutePoints")).Nodes.Count);
                // Number is trimmed before the check, so padded values still match the prefix of
                // both orders.
                Assert.DoesNotContain(docs.TableModel.Rows.Cast<global::XPTable.Models.Row>(), r => ((string)Member(r.Tag, "Number")).Trim().StartsWith("ZIO/9"));
            }
            finally
            {
                Close(module, form);
            }
        }

        /// <summary>
        /// Calls the wizard's private finish handler directly with a fresh CancelEventArgs, so it
        /// works as pressing Finish would without a mouse click.
        /// </summary>
        static void Finish(Form wizard)
        {
            wizard.GetType().GetMethod("WizardAutoPlan_FinishButtonClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(wizard, new object[] { wizard, new System.ComponentModel.CancelEventArgs() });
        }
    }
}
