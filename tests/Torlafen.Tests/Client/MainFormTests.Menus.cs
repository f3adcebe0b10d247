/*
 * Drives the main window as a client logged in with every module licensed, and checks that the
 * menus open the registered windows and that windows open one another. LoggedInWithEveryModule
 * builds that state, passes each test the main window and the menu items tagged with a FormInfo,
 * and restores the global settings it changed in finally blocks. Windows opened from the test's
 * action are closed and the menus emptied even if the action throws. Tests find opened windows
 * among the dock panel's contents, the modal dialogs or the main window's owned forms, and read
 * private members by reflection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using MapCenterStandIn;
using Torlafen.Kernel;
using Torlafen.Plugins;
using Torlafen.Tests.MapCenter;
using Torlafen.Tests.Maps;
using Torlafen.TorlafenClient;
using WebApiLibrary.Config;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

namespace Torlafen.Tests.Client
{
    /// <summary>
    /// The main window's menus after login with every module licensed: each registered window in the
    /// menu its FormType names, opened from there in the branch its DialogType names, and the
    /// messages one window sends to open another.
    /// </summary>
    [Collection("MapCenter")]
    public partial class MainFormTests
    {
        /// <summary>
        /// Only the sub-items of these menus are searched, and only those whose Tag is a FormInfo
        /// are passed on, so separators and plain commands are left out.
        /// </summary>
        static readonly string[] Menus = { "BMnuCardfiles", "BMnuReportsAll", "BMnuAnalysis", "BMnuMaps", "BMnuStatus",
            "BMnuService", "BMnuTacho", "BMnuRoadCards", "BMnuTools" };

        /// <summary>
        /// All module groups are joined with ";" into the single value SetLicence takes, so one
        /// licence grants every module.
        /// </summary>
        static string AllModules()
        {
            return string.Join(";", new[] { Torlafen.CardFiles.MInf.ModInfo.ModuleGroup, Torlafen.ConfigTools.MInf.ModInfo.ModuleGroup,
                Torlafen.UserReports.MInf.ModInfo2.ModuleGroup, Torlafen.Reports.MInf.ModInfo.ModuleGroup, Torlafen.Devices.MInf.ModInfo.ModuleGroup,
                Torlafen.GpsReports.MInf.ModInfo.ModuleGroup, Torlafen.UserReports.MInf.ModInfo.ModuleGroup, Torlafen.Analisys.MInf.ModInfo.ModuleGroup,
                Torlafen.Analisys.MInf.DDynModInfo.ModuleGroup, Torlafen.Reports.MInf.StatsModInfo.ModuleGroup, Torlafen.Maps.MInf.ModInfo.ModuleGroup,
                Torlafen.TrackAreas.MInf.ModInfo.ModuleGroup, Torlafen.RoutePlanning.MInf.ModInfo.ModuleGroup, Torlafen.RoutePlanning.MInf.PetroInfo.ModuleGroup,
                Torlafen.RoutePlanning.MInf.LorranexInfo.ModuleGroup, Torlafen.Organizer.MInf.ModInfo.ModuleGroup, Torlafen.Status.MInf.ModInfo.ModuleGroup,
                Torlafen.Service.MInf.ModInfo.ModuleGroup, Torlafen.FleetMgr.MInf.ModInfo.ModuleGroup, Torlafen.Alarms.MInf.ModInfo.ModuleGroup,
                Torlafen.Service.MInf.AdminModInfo.ModuleGroup, Torlafen.Tacho.MInf.ModInfo.ModuleGroup });
        }

        /// <summary>
        /// After login with every module licensed, as the start leaves it: the modules loaded and
        /// initialised, the map service connected behind its licence check (to the MapCenter
        /// stand-in), the links to the application server and its diagnostics, the web API's grants
        /// as FormConnect leaves them when it can't be reached; the menus built, the column settings
        /// and caches loaded.
        /// </summary>
        void LoggedInWithEveryModule(Action<MainForm, List<ButtonItem>> act)
        {
            SetLicence(AllModules());
            // A port the maps' settings hold (below 32768, as the maps tests take).
            int port = ReportsMapTests.FreePort();
            // The map address, the port and the alternative tile server all point at the
            // MapCenterServer started below on the same port, so map requests stay on this
            // machine.
            AGS.Config.PutValue("/Main/Maps/MapCenterAddress", "127.0.0.1");
            AGS.Config.PutValue("/Main/Maps/MapCenterPort", port);
            AGS.Config.PutValue("/Main/Maps/AlternativeMapQueryFormat", "{0}/{1}/{2}.png");
            AGS.Config.PutValue("/Main/Maps/AlternativeMapServers/Server", "http://127.0.0.1:" + port);
            AGS.Config.PutValue("/Main/Maps/CachePath", Path.Combine(mDataDir, "maps"));
            // LoadLocalValues is called by reflection so the maps' settings object reads the
            // values just written before ConnectMaps uses them.
            AGS.Config.Maps.GetType().GetMethod("LoadLocalValues").Invoke(AGS.Config.Maps, null);
            // The current web API config and the connector's state are kept here so the outer
            // finally can restore them for later tests in the same process.
            Config webApi = BradeZaConfig.Instance.Config;
            BradeZaConfig.Instance.Config = new Config { IsAccessWhenNotConnectedToWebAPI = true };
            bool apiConnected = WebApiLibrary.Common.BradeZaApiConnector.Instance.IsConnected;
            ((WebApiLibrary.Common.BradeZaApiConnector)WebApiLibrary.Common.BradeZaApiConnector.Instance).IsConnected = false;
            // These connections are set to null again in the outer finally.
            AGS.CliConn = new Torlafen.ClientConn.ClientConn2();
            AGS.DiagConn = new DiagConn2();
            // The server is disposed only after the outer finally has run, so the map module
            // disconnects while the server is still listening.
            using (var server = new MapCenterServer(port))
            {
                server.Start();
                try
                {
                    using (var main = new MainForm())
                    {
                        // Modules are loaded before they are initialised; the loop below and
                        // InitMenuAndPanel read the loaded module list.
                        MainForm.LoadModules();
                        MainForm.InitModules();
                        // Windows other test classes disposed without closing them stay in their modules' caches
                        // (FormClosed drops a window): this process's modules start as a new client's.
                        foreach (IModulePlugin module in AGS.Glob.ModuleList.Values)
                            (module.GetType().GetField("mActiveForms", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(module) as System.Collections.IDictionary)?.Clear();
                        ConnectMaps();
                        // As from MainForm's Shown: its windows exist.
                        main.CreateControl();
                        // The handle is checked to be non-zero before the menus are built on it.
                        Assert.NotEqual(IntPtr.Zero, main.Handle);
                        try
                        {
                            // InitMenuAndPanel fills the menus from the modules' windows, and
                            // HideEmptyMenusAndPanels has to follow it so it sees the filled
                            // menus.
                            Call(main, "InitMenuAndPanel");
                            Call(main, "HideEmptyMenusAndPanels");
                            // SGP is initialised here and disposed in the outer finally; the
                            // column settings and caches are loaded before act, because the
                            // windows it opens read them.
                            Torlafen.Status.SGP.Initialize();
                            AGS.TableColSettings = new TableColumnSettings();
                            AGS.TableColSettings.Initialize();
                            AGS.CacheMgr.LoadCaches();
                            act(main, Menus.Select(n => Field<ButtonItem>(main, n)).SelectMany(m => m.SubItems.Cast<BaseItem>())
                                .OfType<ButtonItem>().Where(i => i.Tag is FormInfo).ToList());
                        }
                        finally
                        {
                            // As the log-off: the windows closed, the menus emptied.
                            Call(main, "CloseAllWindows");
                            // The windows are closed first and then the menus are emptied.
                            Call(main, "RemoveFromPanelAndMenu");
                        }
                    }
                }
                finally
                {
                    Torlafen.Status.SGP.Dispose();
                    Torlafen.Maps.MInf.ModInfo.Disconnect();
                    BradeZaConfig.Instance.Config = webApi;
                    ((WebApiLibrary.Common.BradeZaApiConnector)WebApiLibrary.Common.BradeZaApiConnector.Instance).IsConnected = apiConnected;
                    AGS.CliConn = null;
                    AGS.DiagConn = null;
                }
            }
        }

        /// <summary>FormConnect's map step: refused with the placeholder key, the session runs from behind that check.</summary>
        static void ConnectMaps()
        {
            // The licence check has to reject this key; the verified licence is then set directly,
            // so the session continues past the check.
            Assert.ThrowsAny<Exception>(() => Torlafen.Maps.MInf.ModInfo.ConfigureMapService(MapCenterDataSourceTests.Licence));
            MapsModuleTests.SetVerifiedLicence(Torlafen.Maps.MInf.ModInfo);
            // What MapCenterDataSourceEx.Init does after the check (as MapReportsTestBase).
            object service = typeof(Torlafen.Maps.ModuleInfo).GetField("MapCenterDataService", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Torlafen.Maps.MInf.ModInfo);
            ((Torlafen.MapCenter.MapCenterDataSource)typeof(Torlafen.Maps.MapCenterDataService).GetField("DataSource", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(service)).Init();
            // Connect comes after the data source's Init, which it relies on.
            Torlafen.Maps.MInf.ModInfo.Connect();
        }

        /// <summary>
        /// Every window of every module with a menu item name is opened by clicking its item.
        /// Failures are collected rather than asserted at once, so one run reports all of them.
        /// </summary>
        [Fact]
        public void EveryRegisteredWindowOpensFromItsMenuItemWithTheUsersRights()
        {
            // Keeps each opened window by its FormInfo for the rights checks and the closing at
            // the end.
            var opened = new Dictionary<FormInfo, Form>();
            var failed = new List<string>();
            LoggedInWithEveryModule((m, items) =>
                {
                    var dock = Field<DockPanel>(m, "MainDockPanel");
                    Form last = null;
                    // Docked windows are recorded as they are added; modal and owned windows are
                    // caught below.
                    dock.ContentAdded += (s, e) => last = (Form)e.Content;
                    // A modal window is seen (and closed) by the timer, a child one among the main window's own.
                    var modal = new System.Windows.Forms.Timer { Interval = 100 };
                    // The timer ticks while DoEvents or a modal loop runs, and closing the modal
                    // window lets RaiseClick return.
                    modal.Tick += (s, e) =>
                    {
                        Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Modal && x.Visible);
                        if (f != null) { last = f; f.Close(); }
                    };
                    modal.Start();
                    try
                    {
                        // Iterates a copy of the module list.
                        foreach (IModulePlugin module in AGS.Glob.ModuleList.Values.ToList())
                            foreach (FormInfo fi in module.Forms)
                            {
                                // RZTU_POL has no window in the first commit (README); the e-TOLL list stands in its own panel.
                                if (fi.MenuItemName == "" || fi.UniqName.StartsWith("FormNoPermission") || fi.UniqName == "ETollBalanceCardsList" || fi.UniqName == "RZTU_POL")
                                    continue;
                                // The configuration windows' item is the main window's own (Help, module list).
                                ButtonItem item = fi.FormType == EFormType.Configuration ? Field<ButtonItem>(m, "BMnuModuleList")
                                    : items.FirstOrDefault(i => i.Tag == fi);
                                // A window without a menu item is recorded as a failure and the
                                // rest are still tried.
                                if (item == null) { failed.Add(fi.UniqName + ": no menu item"); continue; }
                                // The owned forms before the click are kept so that a newly owned
                                // window can be found by difference.
                                last = null;
                                Form[] owned = m.OwnedForms;
                                try
                                {
                                    item.RaiseClick();
                                    Application.DoEvents();
                                    // The window is taken from the first source that has one: the
                                    // ContentAdded or timer capture, then a newly owned form, then
                                    // a docked window whose Info is this FormInfo.
                                    last = last ?? m.OwnedForms.Except(owned).FirstOrDefault()
                                        ?? dock.Contents.OfType<Form>().FirstOrDefault(c => (c as IFormPlugin)?.Info == fi);
                                }
                                catch (Exception ex) { failed.Add(fi.UniqName + ": " + ex.GetBaseException().Message + " at " + ex.GetBaseException().StackTrace.Split((char)10)[0]); continue; }
                                // && binds tighter than ||, so this fails when nothing opened, or
                                // when the window's Info is not fi and its type name also differs
                                // from UniqName.
                                if (last == null || (last as IFormPlugin)?.Info != fi && last.GetType().Name != fi.UniqName)
                                    failed.Add(fi.UniqName + ": opened " + (last == null ? "nothing" : last.GetType().Name));
                                else
                                    opened[fi] = last;
                            }
                    }
                    finally
                    {
                        modal.Stop();
                    }
                    // The message lists every failure, one per line.
                    Assert.True(failed.Count == 0, string.Join("\n", failed));
                    // The device list and the hand-over protocols take the administrator's rights: their edit buttons are live.
                    Assert.True(Get<bool>(opened[AGS.GetFormByName("FListDevices")], "mAccessGranted"));
                    // mAccessGranted is read by reflection; the lookup throws if either window is
                    // missing from opened.
                    Assert.True(Get<bool>(opened[AGS.GetFormByName("FVehicleFleet")], "mAccessGranted"));
                    // Windows already disposed are skipped; the rest are closed here, before
                    // CloseAllWindows runs.
                    foreach (Form f in opened.Values.Where(f => !f.IsDisposed))
                        f.Close();
                });
        }

        /// <summary>
        /// Single throws unless exactly one item carries that UniqName.
        /// </summary>
        static ButtonItem ItemOf(List<ButtonItem> items, string uniqName)
        {
            return items.Single(i => ((FormInfo)i.Tag).UniqName == uniqName);
        }

        [Fact]
        public void TheVehicleCardsFleetItemOpensTheHandOverProtocolsOfThatVehicle()
        {
            LoggedInWithEveryModule((m, items) =>
            {
                // AddInWizard returns the new vehicle's id, which the grid row and the fleet
                // window are matched against.
                int id = Torlafen.Tests.CardFiles.VehicleCardTests.AddInWizard("KR 4601", "G-4601");
                // As the server's card-file notice of the new vehicle refreshes it.
                AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.MeasureObjects, FentaTo.CacheRefreshType.RefreshAll);
                // Clicking the item docks the vehicle card window, and exactly one such window is
                // expected.
                var dock = Field<DockPanel>(m, "MainDockPanel");
                ItemOf(items, "FCardCars").RaiseClick();
                var card = dock.Contents.OfType<Torlafen.CardFiles.FCardCars>().Single();
                var grid = Get<DataGridView>(card, "Grid");
                // The row is found by its Tag's vehicle id. The selection is cleared first, so the
                // context menu acts on this row alone.
                DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().Single(r => (r.Tag as Torlafen.Devices.BaseVehicleEx)?.IdMeasureObject.Value == id);
                grid.ClearSelection();
                row.Selected = true;

                // The grid's context menu: "hand-over protocols".
                Get<ToolStripMenuItem>(card, "FVehicleFleet_StripMI").PerformClick();
                // DoEvents lets the fleet window finish opening before it is looked up.
                Application.DoEvents();

                var fleet = dock.Contents.OfType<Torlafen.FleetMgr.FVehicleFleet>().Single();
                // The fleet window's vehicle list must have the new vehicle selected.
                Assert.Equal(id, Get<Torlafen.CommonComp.MObjectList>(fleet, "VehiclesList").SelectedVehicle);
            });
        }

        [Fact]
        public void TheAreasWindowAndTheReportsMapOpenFromTheMapsMenu()
        {
            LoggedInWithEveryModule((m, items) =>
            {
                var dock = Field<DockPanel>(m, "MainDockPanel");
                // Under Mono a content's Shown came inside Show, before RunFromFormInfo's InitContent made the map's panels.
                ItemOf(items, "FormClientAreasMap").RaiseClick();
                // Both items are clicked before DoEvents runs, and then both windows have to be
                // docked and visible.
                ItemOf(items, "FormReportsMap").RaiseClick();
                Application.DoEvents();
                var areas = dock.Contents.OfType<Torlafen.TrackAreas.FormClientAreasMap>().Single();
                var reports = dock.Contents.OfType<Torlafen.Maps.FormReportsMap>().Single();
                Assert.Contains(ItemOf(items, "FormReportsMap"), Field<ButtonItem>(m, "BMnuMaps").SubItems.Cast<BaseItem>());
                Assert.False(areas.IsHidden || reports.IsHidden);
            });
        }

        [Fact]
        public void AReportRowsShowOnMapOpensTheReportsMapWithThatRoute()
        {
            LoggedInWithEveryModule((m, items) =>
            {
                var dock = Field<DockPanel>(m, "MainDockPanel");
                // All times derive from this fixed start, so the report period and the routes line
                // up.
                var t0 = new DateTime(2034, 4, 2, 8, 0, 0);
                int mo = Torlafen.Tests.CardFiles.VehicleCardTests.AddInWizard("KR 4602", "G-4602");
                AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.MeasureObjects, FentaTo.CacheRefreshType.RefreshAll);
                // Two routes of the vehicle (aggregation 1) with the places they ended and began: one stop between them.
                foreach (var r in new[] { new { From = t0, To = t0.AddHours(1), Lat = 50.0 }, new { From = t0.AddHours(2), To = t0.AddHours(3), Lat = 50.1 } })
                {
                    // One event condition with aggregate value 1 is made per route, and Scalar
                    // returns each new identity for the next insert.
                    int cond = Convert.ToInt32(Scalar("INSERT INTO EventConditions (idAggregateValue, idParameter) VALUES (1, 0); SELECT CAST(SCOPE_IDENTITY() AS INT)"));
                    int ev = Convert.ToInt32(Scalar(string.Format("INSERT INTO Events (idMeasureObject, idEventCondition, start, stop, distance, maxSpeed) " +
                        "VALUES ({0}, {1}, '{2:yyyy-MM-dd HH:mm:ss.fff}', '{3:yyyy-MM-dd HH:mm:ss.fff}', 30, 90); SELECT CAST(SCOPE_IDENTITY() AS INT)", mo, cond, r.From, r.To)));
                    // Invariant culture writes 50.1 with a dot. The first route ends at 09:00 at
                    // latitude 50.0 and the second begins at 10:00 at 50.1, which leaves one stop
                    // from 09:00 to 10:00.
                    Scalar(string.Format(System.Globalization.CultureInfo.InvariantCulture, "INSERT INTO EventsLocation (idEvent, latitudeStart, longitudeStart, latitudeStop, longitudeStop, " +
                        "locationStartTime, locationStopTime) VALUES ({0}, {1}, 19.0, {1}, 19.0, '{2:yyyy-MM-dd HH:mm:ss.fff}', '{3:yyyy-MM-dd HH:mm:ss.fff}')", ev, r.Lat, r.From, r.To));
                }

                // The stops report from the Reports menu, generated as its worker and OnWorkCompleted do.
                ItemOf(items, "RSLPO_PO").RaiseClick();
                var report = dock.Contents.OfType<Torlafen.Reports.FBaseDockReport>().Single(f => ((IFormPlugin)f).Info.UniqName == "RSLPO_PO");
                // The period runs from 08:00 to 12:00, so both routes (08:00–09:00 and
                // 10:00–11:00) fall inside it.
                var par = new RslpoPoParamsObj { MOID = mo, VehicleName = "KR 4602", DateStart = t0, DateStop = t0.AddHours(4) };
                report.ActRepData.DataSet.Parameters = par;
                // && short-circuits, so Recalculate runs only if ReadData succeeded.
                Assert.True(report.ReadData() && report.Recalculate());
                var table = (Torlafen.Reports.ReportContent)report.ActRepData.TableView;
                table.SetContent(par);
                // The loop waits up to 4800 × 25 ms, about 120 s, for the table to show at least
                // one row.
                for (int i = 0; i < 4800 && table.BrwsTable.RowCount < 1; i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(25);
                }
                // Selecting the first cell gives the context menu a row to act on.
                table.BrwsTable.TableModel.Selections.SelectCell(0, 0);

                // The row's context menu: "show on map".
                var menu = (ContextMenuStrip)typeof(Torlafen.Reports.ReportContent).GetField("ContextPopMenu", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(table);
                // The menu item is found by the key FormReportsMap.
                menu.Items["FormReportsMap"].PerformClick();
                Application.DoEvents();

                var map = dock.Contents.OfType<Torlafen.Maps.FormReportsMap>().Single();
                object layers = Get<object>(map, "mLayerPanel");
                // The map's layer panel has to hold this vehicle's id and name; both fields are
                // read by reflection.
                Assert.Equal(mo, (int)layers.GetType().GetField("mIdMO", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(layers));
                Assert.Equal("KR 4602", (string)layers.GetType().GetField("mVehName", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(layers));
            });
        }
    }
}
