using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevComponents.DotNetBar;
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
        const string AllModules = "Standard;Dedicated;DynamicDrive;Alarms;Service;ServerAdmin;Status;Tacho;Maps;TrackAreas;RoutePlan;Sollelio;Lorranex;RoadCard";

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
        /// </summary>
        List<string> LogInAsTheClientRunsIt(MainForm main, AppServerFixture app)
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
                Get<TextBox>(f, "TextBoxLogin").Text = SqlServerFixture.Login;
                f.SecurePassword = AGS.EncryptString(SqlServerFixture.Password);
                Get<Torlafen.CommonComp.OkCancelLogo>(f, "LogoButtons").ButtonOK.PerformClick();
            }))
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
                main.Show();
                PumpUntil(() => AGS.Glob.User != null);
            }
            return messages;
        }

        [Fact]
        public void LoginAsTheClientRunsIt_OpensTheMainWindowWithEveryLicensedModulesMenuAndNoErrorMessage()
        {
            LC.Localizer = new TorlafenLocalizer(Path.Combine(RepoFiles.ClientDir, "lng"), "Polish");
            LC.Localizer.ActionOnEntryNotFound = TorlafenLocalizer.OnErrorActions.Throw;
            SetLicence(AllModules);
            using (var app = new AppServerFixture())
            using (new LoginWebApi(mSql, Path.Combine(RepoFiles.ClientDir, "..", "stubs", "WebApi", "webapi-data.json")))
                try
                {
                    using (var main = new MainForm())
                    {
                        Assert.Empty(LogInAsTheClientRunsIt(main, app));
                        Assert.Equal(SqlServerFixture.Login, AGS.Glob.User.Login);
                        Assert.True(Field<ButtonItem>(main, "BMnuLogout").Enabled);
                        // Every form of a licensed module that MainForm's InsertFromList places in a menu (by
                        // its type; InsertConfigForm places none) is there: the user's rights let all through.
                        FormInfo[] inMenus = MenuForms(main).ToArray();
                        var placed = new[] { EFormType.Cardfiles, EFormType.Maps, EFormType.Reports, EFormType.Tools,
                            EFormType.Status, EFormType.Service, EFormType.Analisys, EFormType.Tacho, EFormType.RoadCards };
                        Assert.Equal(19, AGS.Glob.ModuleList.Count);
                        foreach (IModulePlugin module in AGS.Glob.ModuleList.Values)
                            foreach (FormInfo form in module.Forms.Where(f => f.MenuItemName != "" && placed.Contains(f.FormType)))
                                Assert.True(inMenus.Contains(form), form.UniqName + " of " + module.UniqName + " is in no menu");
                    }
                }
                finally
                {
                    if (AGS.CliConn != null)
                        AGS.CliConn.Stop();
                    AGS.CliConn = null;
                }
        }
    }
}
