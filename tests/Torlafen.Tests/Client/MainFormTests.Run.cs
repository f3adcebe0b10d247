using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Torlafen.ClientConn;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Tests.Kernel;
using Torlafen.Tests.SqlServer;
using Torlafen.TorlafenClient;
using Xunit;

namespace Torlafen.Tests.Client
{
    // The login as the client runs it when its main window is shown: the localizer as
    // Program.InitLocalizer sets it (a missing text throws), MainForm's LoginUser with FormLogin
    // answered as a user would, then
    // FormConnect's whole dialog against the SQL, application-server and web-API stand-ins (the
    // seeded user torlafen and stubs/WebApi/webapi-data.json), behind the licence checks.
    public partial class MainFormTests
    {
        /// <summary>Every menu item of the main window that opens a form, with the form.</summary>
        static IEnumerable<FormInfo> MenuForms(MainForm main)
        {
            var items = new Stack<BaseItem>(typeof(MainForm).GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                .Where(f => typeof(ButtonItem).IsAssignableFrom(f.FieldType)).Select(f => (BaseItem)f.GetValue(main)).Where(i => i != null));
            while (items.Count > 0)
            {
                BaseItem item = items.Pop();
                if (item.Tag is FormInfo && item.Visible)
                    yield return (FormInfo)item.Tag;
                foreach (BaseItem sub in item.SubItems)
                    items.Push(sub);
            }
        }

        /// <summary>
        /// Shows the main window as Application.Run does, so its Shown handler runs LoginUser, with
        /// Galtavan.cfg in the data folder pointing at the stand-ins and FormLogin answered with the
        /// seeded user; the map session's licence check can't be got behind inside FormConnect's
        /// worker (ConfigureMapService checks the document against the placeholder key), so the login
        /// runs without maps, as /Main/LoadMaps allows. The tests' working folder holds what the build
        /// copies beside the client (Galtavan.cfg, lng, poi). Gives the texts of the message boxes shown.
        /// A later login is begun by logIn (the System menu's Login item) instead, with the given login.
        /// </summary>
        List<string> LogInAsTheClientRunsIt(MainForm main, AppServerFixture app, Action logIn = null,
            string login = SqlServerFixture.Login, string password = SqlServerFixture.Password)
        {
            app.AuthorizeBehindLicence();
            AGS.Config.PutValue("/Main/Server/DBAddress", mSql.DataSource);
            AGS.Config.PutValue("/Main/Server/Port", app.ClientPort);
            AGS.Config.PutValue("/Main/LoadMaps", false);
            AGS.Config.SaveConfig();
            AGS.Config.RefreshConfig();
            AGS.ShowSplash = AGS.Config.GetValue("/Main/Splashscreen", false);
            AGS.SqlConnMgr.CloseAll();
            AGS.Glob.User = null;
            TorlafenMessageBox.NoShow = false;
            Application.DoEvents();
            var messages = new List<string>();
            using (WhenShown<FormLogin>(f =>
            {
                Get<TextBox>(f, "TextBoxLogin").Text = login;
                f.SecurePassword = AGS.EncryptString(password);
                Get<Torlafen.CommonComp.OkCancelLogo>(f, "LogoButtons").ButtonOK.PerformClick();
            }))
            // Where an archive of the database is found (another test makes one), the current database is kept.
            using (WhenShown<FormArchivedDB>(f => Get<Torlafen.CommonComp.OkCancelLogo>(f, "LogoButtons").ButtonOK.PerformClick()))
            using (var answer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                answer.Tick += (s, e) =>
                {
                    foreach (FormMessage box in Application.OpenForms.OfType<FormMessage>().Where(b => b.Visible).ToList())
                    {
                        messages.Add(box.LabelTitle.Text + ": " + box.LabelMessage.Text);
                        box.Close();
                    }
                };
                answer.Start();
                (logIn ?? main.Show)();
                PumpUntil(() => AGS.Glob.User != null);
            }
            return messages;
        }

        /// <summary>Opens a registered window as its menu item does (MainForm.RunFromFormInfo).</summary>
        static Form Open(MainForm main, string name)
        {
            FormInfo info = AGS.GetFormByName(name);
            return (Form)typeof(MainForm).GetMethod("RunFromFormInfo", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(FormInfo), typeof(IModulePlugin) }, null)
                .Invoke(main, new object[] { info, AGS.Glob.ModuleList[(ERegisteredModules)info.IdModule] });
        }

        /// <summary>
        /// With every module licensed, against the application server's and the web API's stand-ins:
        /// before (what the login reads), the login as the client runs it with no message, then act;
        /// at the end the user's log-off (its windows closed, their modules let them go, the menus and
        /// reports emptied) and the link to the application server stopped.
        /// </summary>
        void LoggedIn(Action<MainForm, AppServerFixture> act, Action<AppServerFixture> before = null)
        {
            SetLicence(AllModules());
            using (var app = new AppServerFixture())
            using (new LoginWebApi(mSql, Path.Combine(RepoFiles.Root, "stubs", "WebApi", "webapi-data.json")))
            using (var main = new MainForm())
                try
                {
                    if (before != null)
                        before(app);
                    Assert.Empty(LogInAsTheClientRunsIt(main, app));
                    act(main, app);
                }
                finally
                {
                    Invoke(main, "Logoff");
                    if (AGS.CliConn != null)
                        AGS.CliConn.Stop();
                    AGS.CliConn = null;
                }
        }

        [Fact]
        public void LoginAsTheClientRunsIt_OpensTheMainWindowWithEveryLicensedModulesMenuAndNoErrorMessage()
        {
            LoggedIn((main, app) =>
            {
                Assert.Equal(SqlServerFixture.Login, AGS.Glob.User.Login);
                Assert.True(Field<ButtonItem>(main, "BMnuLogout").Enabled);
                // Every form of a licensed module that MainForm's InsertFromList places in a menu (by
                // its type; InsertConfigForm places none) is there: the user's rights let all through. The
                // e-TOLL list (Status) stands in its own panel, never in a menu (InsertMenuItem).
                FormInfo[] inMenus = MenuForms(main).ToArray();
                var placed = new[] { EFormType.Cardfiles, EFormType.Maps, EFormType.Reports, EFormType.Tools,
                    EFormType.Status, EFormType.Service, EFormType.Analisys, EFormType.Tacho, EFormType.RoadCards };
                Assert.Equal(19, AGS.Glob.ModuleList.Count);
                foreach (IModulePlugin module in AGS.Glob.ModuleList.Values)
                    foreach (FormInfo form in module.Forms.Where(f => f.MenuItemName != "" && placed.Contains(f.FormType) && f.UniqName != "ETollBalanceCardsList"))
                        Assert.True(inMenus.Contains(form), form.UniqName + " of " + module.UniqName + " is in no menu");
            });
        }

        [Fact]
        public void AfterALoginAndALogout_TheUserLogWindowListsThatSessionWithItsTimesAndVersion()
        {
            DateTime start = DateTime.Now;
            LoggedIn((main, app) =>
            {
                Invoke(main, "Logoff");
                // Logged in again from the System menu, the user log opened from the Tools menu.
                Assert.Empty(LogInAsTheClientRunsIt(main, app, Field<ButtonItem>(main, "BMnuLogin").RaiseClick));
                string[][] rows = null;
                using (WhenShown<Torlafen.ConfigTools.FormUserLog>(log =>
                {
                    Get<Torlafen.CommonComp.ComboWorkers>(log, "CBoxWorkers").SelectedID = AGS.Glob.User.IdUser;
                    Get<DevComponents.Editors.DateTimeAdv.DateTimeInput>(log, "DateTimeFrom").Value = start;
                    Get<DevComponents.Editors.DateTimeAdv.DateTimeInput>(log, "DateTimeTo").Value = DateTime.Now.AddMinutes(1);
                    Get<Button>(log, "BtnGet").PerformClick();
                    rows = Get<Torlafen.CommonComp.BrwsTable>(log, "Table").TableModel.Rows.Cast<global::XPTable.Models.Row>()
                        .Select(r => r.Cells.Cast<global::XPTable.Models.Cell>().Select(c => c.Text).ToArray()).ToArray();
                    log.Close();
                }))
                    Field<ButtonItem>(main, "BMnuTools").SubItems.Cast<BaseItem>().Single(i => (i.Tag as FormInfo)?.UniqName == "FormUserLog").RaiseClick();
                // The session logged out, the one open now (no logout yet), the total.
                Assert.Equal(3, rows.Length);
                DateTime login = DateTime.Parse(rows[0][3]), logout = DateTime.Parse(rows[0][4]);
                Assert.InRange(login, start.AddSeconds(-1), logout);
                Assert.InRange(DateTime.Parse(rows[1][3]), logout, DateTime.Now);
                Assert.Equal(Application.ProductVersion, rows[0][6]);
                Assert.Equal("", rows[1][4]);
            }, SeededServersAreTheStandIns);
        }

        /// <summary>
        /// The login after the first takes the SQL and application servers the seeded server configuration names:
        /// here the stand-ins (LoginWebApi puts the row back).
        /// </summary>
        void SeededServersAreTheStandIns(AppServerFixture app)
        {
            Scalar("UPDATE [Ext_CommonData].[dbo].[GlobalConfig] SET config = REPLACE(REPLACE(CAST(config AS NVARCHAR(MAX)), '<DBAddress>127.0.0.1<', '<DBAddress>"
                + mSql.DataSource + "<'), '<Port>9876<', '<Port>" + app.ClientPort + "<') WHERE idConfigType = 1");
        }

        static T Find<T>(Control parent) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                T found = c as T ?? Find<T>(c);
                if (found != null)
                    return found;
            }
            return null;
        }

        [Fact]
        public void AVehicleAddedInTheCardsDefaultView_IsListedInTheCardAndInAnEventsReportThatShowsItsEvents()
        {
            LoggedIn((main, app) =>
            {
                var card = (Torlafen.CardFiles.FCardCars)Open(main, "FCardCars");
                Assert.Same(Get<DevComponents.DotNetBar.SuperTabItem>(card, "TabItemNew"), Get<DevComponents.DotNetBar.SuperTabControl>(card, "TabControl1").SelectedTab);
                using (WhenShown<Torlafen.CardFiles.FWizCars>(w =>
                {
                    var names = Get<Torlafen.CardFiles.VehicleNameCanv>(w, "NameCanv");
                    names.TextBoxName.Text = "KR 4545";
                    names.TextBoxNrEw.Text = "G-4545";
                    Invoke(w, "BtnOk_Click", w, EventArgs.Empty);
                }))
                    Get<ButtonItem>(card, "BINewAddWiz").RaiseClick();
                int mo = Convert.ToInt32(Scalar("SELECT idMeasureObject FROM MeasureObjects WHERE name = 'KR 4545'"));
                Assert.Contains(Get<DataGridView>(card, "Grid").Rows.Cast<DataGridViewRow>().Select(r => r.Tag).OfType<Torlafen.Devices.BaseVehicleEx>(),
                    v => v.IdMeasureObject.Value == mo);
                card.Close();

                // Two stops the vehicle's device reported on a day.
                int stop = Convert.ToInt32(Scalar("INSERT INTO AggregationValues (name) VALUES ('Postój'); SELECT CAST(SCOPE_IDENTITY() AS INT)"));
                foreach (string[] ev in new[] { new[] { "07:30", "08:20" }, new[] { "11:00", "11:10" } })
                    Scalar("INSERT INTO EventConditions (idAggregateValue, idParameter) VALUES (" + stop + ", 1); " +
                        "INSERT INTO Events (idMeasureObject, idEventCondition, start, stop) VALUES (" + mo +
                        ", CAST(SCOPE_IDENTITY() AS INT), '2033-05-04 " + ev[0] + "', '2033-05-04 " + ev[1] + "'); SELECT 1");
                var report = (Torlafen.Reports.FBaseDockReport)Open(main, "RSZDA_PO");
                try
                {
                    var panel = Find<Torlafen.Reports.RszdaPoParams>(report);
                    var vehicles = Get<Torlafen.CommonComp.MObjectList>(panel, "ObjectList");
                    Assert.True(vehicles.ExistOnList(mo));
                    vehicles.SelectedVehicle = mo;
                    var parameters = (Torlafen.Reports.RszdaPoParamsObj)panel.Parameters;
                    Assert.Equal(mo, parameters.MOID);
                    parameters.DateStart = new DateTime(2033, 5, 4, 0, 0, 0);
                    parameters.DateStop = new DateTime(2033, 5, 5, 0, 0, 0);
                    report.ActRepData.DataSet.Parameters = parameters;
                    Assert.True(report.ReadData());
                    Assert.Equal(new[] { 3000, 600 }, report.ActRepData.DataSet.EntryTable.Rows.Cast<System.Data.DataRow>()
                        .Select(r => Convert.ToInt32(r["EventTime"])).ToArray());
                }
                finally
                {
                    report.Close();
                }
            });
        }

        [Fact]
        public void AVehicleRenamedInAnotherClientsCard_ShowsRenamedInThisClientsOpenCard()
        {
            LoggedIn((main, app) =>
            {
                int mo = Torlafen.Tests.CardFiles.VehicleCardTests.AddInWizard("KR 5353", "G-5353");
                // This client's card in its default view: the grid of the vehicles.
                var card = (Torlafen.CardFiles.FCardCars)Open(main, "FCardCars");
                Func<string> shown = () => Get<DataGridView>(card, "Grid").Rows.Cast<DataGridViewRow>().Select(r => r.Tag)
                    .OfType<Torlafen.Devices.BaseVehicleEx>().Single(v => v.IdMeasureObject.Value == mo).UniqName;
                Assert.Equal("KR 5353", shown());

                // The other client of the database (its link, its token) renames the vehicle in its card.
                ClientConn2 mine = AGS.CliConn;
                long token = AGS.ApplicationToken;
                ClientConn2 other = app.Connect();
                try
                {
                    using (var theirs = new Torlafen.CardFiles.FCardCars())
                    {
                        theirs.InitContent();
                        Get<Torlafen.CommonComp.MObjectList>(theirs, "VehiclesList").SelectedVehicle = mo;
                        using (WhenShown<Torlafen.CardFiles.FEditCars>(e =>
                        {
                            AGS.CliConn = other;
                            AGS.ApplicationToken = token + 1;
                            Get<Torlafen.CardFiles.VehicleNameCanv>(e, "NameCanv").TextBoxName.Text = "KR 5353B";
                            Invoke(e, "saveCancelLogo1_ClickSave", e, EventArgs.Empty);
                            AGS.CliConn = mine;
                            AGS.ApplicationToken = token;
                        }))
                            Invoke(theirs, "LogoButtons_ClickMod", theirs, EventArgs.Empty);
                    }
                    PumpUntil(() => shown() == "KR 5353B");
                }
                finally
                {
                    other.Stop();
                }
                Assert.Equal("KR 5353B", shown());
                // System > Config closed with OK refreshes the windows with no arguments: the open card takes it.
                using (WhenShown<Torlafen.ConfigTools.FormConfig>(f => Get<Torlafen.CommonComp.OkCancelLogo>(f, "LogoButtons").ButtonOK.PerformClick()))
                    Field<ButtonItem>(main, "BMnuConfig").RaiseClick();
            });
        }
    }
}
