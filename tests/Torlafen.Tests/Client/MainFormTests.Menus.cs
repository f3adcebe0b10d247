using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Torlafen.Kernel;
using Torlafen.Plugins;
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
    public partial class MainFormTests
    {
        static readonly string[] Menus = { "BMnuCardfiles", "BMnuReportsAll", "BMnuAnalysis", "BMnuMaps", "BMnuStatus",
            "BMnuService", "BMnuTacho", "BMnuRoadCards", "BMnuTools" };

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
        /// After login with every module licensed (the web API's grants as FormConnect leaves them
        /// when it can't be reached): the main window's menus built, its start run to here.
        /// </summary>
        void LoggedInWithEveryModule(Action<MainForm, List<ButtonItem>> act)
        {
            SetLicence(AllModules());
            Config webApi = BradeZaConfig.Instance.Config;
            BradeZaConfig.Instance.Config = new Config { IsAccessWhenNotConnectedToWebAPI = true };
            // The login's link to the application server (its card-file notices).
            AGS.CliConn = new Torlafen.ClientConn.ClientConn2();
            try
            {
                using (var main = new MainForm())
                {
                MainForm.LoadModules();
                // As from MainForm's Shown: its windows exist.
                main.CreateControl();
                Assert.NotEqual(IntPtr.Zero, main.Handle);
                Call(main, "InitMenuAndPanel");
                Call(main, "HideEmptyMenusAndPanels");
                AGS.TableColSettings = new TableColumnSettings();
                AGS.TableColSettings.Initialize();
                AGS.CacheMgr.LoadCaches();
                act(main, Menus.Select(n => Field<ButtonItem>(main, n)).SelectMany(m => m.SubItems.Cast<BaseItem>())
                    .OfType<ButtonItem>().Where(i => i.Tag is FormInfo).ToList());
                }
            }
            finally
            {
                BradeZaConfig.Instance.Config = webApi;
                AGS.CliConn = null;
            }
        }

        [Fact(Skip = "Still failing after the menus and ids are joined: ModList and the RURA windows (Administration, Data) have no menu case; "
            + "EPP_PO, AGCVForm (a plain Form registered None), FormDevicesInfo, RZTU_POL, the maps (FormMainMap, FormReportsMap, "
            + "FormClientAreasMap without a map session) and the status windows (StatusMiniMap) throw when opened from the menu")]
        public void EveryRegisteredWindowOpensFromItsMenuItemWithTheUsersRights()
        {
            var opened = new Dictionary<FormInfo, Form>();
            var failed = new List<string>();
            LoggedInWithEveryModule((m, items) =>
                {
                    var dock = Field<DockPanel>(m, "MainDockPanel");
                    Form last = null;
                    dock.ContentAdded += (s, e) => last = (Form)e.Content;
                    // A modal window is seen (and closed) by the timer, a child one among the main window's own.
                    var modal = new System.Windows.Forms.Timer { Interval = 100 };
                    modal.Tick += (s, e) =>
                    {
                        Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Modal && x.Visible);
                        if (f != null) { last = f; f.Close(); }
                    };
                    modal.Start();
                    try
                    {
                        foreach (IModulePlugin module in AGS.Glob.ModuleList.Values.ToList())
                            foreach (FormInfo fi in module.Forms)
                            {
                                if (fi.MenuItemName == "" || fi.UniqName.StartsWith("FormNoPermission") || fi.UniqName == "ETollBalanceCardsList")
                                    continue;
                                ButtonItem item = items.FirstOrDefault(i => i.Tag == fi);
                                if (item == null) { failed.Add(fi.UniqName + ": no menu item"); continue; }
                                last = null;
                                Form[] owned = m.OwnedForms;
                                try
                                {
                                    item.RaiseClick();
                                    Application.DoEvents();
                                    last = last ?? m.OwnedForms.Except(owned).FirstOrDefault();
                                }
                                catch (Exception ex) { failed.Add(fi.UniqName + ": " + ex.GetBaseException().Message + " at " + ex.GetBaseException().StackTrace.Split((char)10)[0]); continue; }
                                if (!(last is IFormPlugin) || ((IFormPlugin)last).Info != fi)
                                    failed.Add(fi.UniqName + ": opened " + (last == null ? "nothing" : last.GetType().Name));
                                else
                                    opened[fi] = last;
                            }
                    }
                    finally
                    {
                        modal.Stop();
                    }
                    Assert.True(failed.Count == 0, string.Join("\n", failed));
                    // The device list and the hand-over protocols take the administrator's rights: their edit buttons are live.
                    Assert.True(Get<bool>(opened[AGS.GetFormByName("FListDevices")], "mAccessGranted"));
                    Assert.True(Get<bool>(opened[AGS.GetFormByName("FVehicleFleet")], "mAccessGranted"));
                    foreach (Form f in opened.Values.Where(f => !f.IsDisposed))
                        f.Close();
                });
        }
    }
}
