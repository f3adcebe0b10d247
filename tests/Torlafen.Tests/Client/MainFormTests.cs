using System;
using System.Data.SqlClient;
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
using Torlafen.Utils;
using Xunit;

namespace Torlafen.Tests.Client
{
    /// <summary>
    /// The client's main window as Program.Main starts it behind the licence check: the data
    /// folder, arguments, localizer, the licence document the check accepted (its module list),
    /// the configuration, then MainForm; LoginUser's state after FormConnect (SQL connection,
    /// caches, the user read by UserInfo.ReadUserData) as in BaseFormsDbTests.
    /// </summary>
    public partial class MainFormTests : IClassFixture<SqlServerFixture>, IDisposable
    {
        private const string Licence =
            "<License><Data><ClientID>Client</ClientID><LicenceID>L1</LicenceID>"
            + "<BaseName>Torlafen_Main</BaseName><Modules>{0}</Modules><Login>user</Login>"
            + "<ExpirationTime>2099-12-31</ExpirationTime></Data><Sign>AA==</Sign></License>";

        readonly SqlServerFixture mSql;
        readonly string mDataDir = Path.Combine(Path.GetTempPath(), "client-" + Guid.NewGuid().ToString("N"));

        public MainFormTests(SqlServerFixture sql)
        {
            mSql = sql;
            Directory.CreateDirectory(mDataDir);
            AGS.ApplicationDataPath = mDataDir;
            AGS.Args = new Arguments(new string[0]);
            // As Program.InitLocalizer: a missing text throws.
            LC.Localizer = new TorlafenLocalizer(Path.Combine(RepoFiles.ClientDir, "lng"), "Polish");
            LC.Localizer.ActionOnEntryNotFound = TorlafenLocalizer.OnErrorActions.Throw;
            // As Program.Main: Galtavan.cfg in the data folder, copied from beside the program.
            File.Copy(Path.Combine(RepoFiles.ClientDir, "Galtavan.cfg"), Path.Combine(mDataDir, "Galtavan.cfg"));
            AGS.Config = new Configuration();
            AGS.Config.LoadConfig("Galtavan.cfg");
            AGS.AppTitle = LC.Localizer["TorlafenClient.AppTitle"];
            TorlafenMessageBox.NoShow = true;
            // The maps module is connected only by a login with /Main/LoadMaps on (the maps tests' own).
            AGS.IsMapsModuleLoaded = false;
            // Nor is any link to the application server open before the login.
            AGS.CliConn = null;
            AGS.DiagConn = null;

            AGS.SqlConnMgr.ConnectionString = sql.ConnectionString();
            AGS.CacheConn = AGS.SqlConnMgr.GetCacheConnection();
            AGS.CacheMgr = new SpecCacheMngr(AGS.CacheConn);
            AGS.Glob.User = new UserInfo(SqlServerFixture.Login, SqlServerFixture.Password);
            Assert.True(AGS.Glob.User.ReadUserData());
        }

        public void Dispose()
        {
            // As the log-off: the column settings' thread stopped.
            if (AGS.TableColSettings != null)
                AGS.TableColSettings.Dispose();
            AGS.TableColSettings = null;
            MainForm.ClearModules();
            AGS.IsMapsModuleLoaded = false;
            TorlafenMessageBox.NoShow = false;
            // MainForm made itself the owner of the program's message boxes.
            TorlafenMessageBox.MsgOwner = null;
            AGS.Glob.User = null;
            AGS.CacheMgr = null;
            AGS.CacheConn = null;
            AGS.SqlConnMgr.CloseAll();
            Directory.Delete(mDataDir, true);
        }

        /// <summary>The licence document as the check leaves it in AGS.LicenseKey.</summary>
        static void SetLicence(string modules)
        {
            var lic = new LicenseKey();
            lic.LoadXML(string.Format(Licence, modules));
            AGS.LicenseKey = lic;
        }

        static T Field<T>(object o, string name)
        {
            return (T)typeof(MainForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        static void Call(object o, string name)
        {
            typeof(MainForm).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, null);
        }

        /// <summary>Gives the logged user the right to view one form (RelUserForm, bit 2) and reads his data again.</summary>
        void GrantForm(FormInfo form, byte rights)
        {
            using (var c = new SqlConnection(mSql.ConnectionString()))
            {
                c.Open();
                var cmd = new SqlCommand("DELETE FROM RelUserForm WHERE idDbUser = @u AND idForm = @f; " +
                    "IF @r > 0 INSERT INTO RelUserForm (idDbUser, idForm, rights) VALUES (@u, @f, @r)", c);
                cmd.Parameters.AddWithValue("@u", AGS.Glob.User.IdDbUser);
                cmd.Parameters.AddWithValue("@f", (int)form.IdObject);
                cmd.Parameters.AddWithValue("@r", (int)rights);
                cmd.ExecuteNonQuery();
            }
            Assert.True(AGS.Glob.User.ReadUserData());
        }

        [Fact]
        public void LicensedModulesAreRegisteredAndTheirMenusBuilt()
        {
            FormInfo mainMap = Torlafen.Maps.MInf.ModInfo.Forms.First(f => f.UniqName == "FormMainMap");
            GrantForm(mainMap, 2);
            try
            {
                SetLicence(Torlafen.Maps.MInf.ModInfo.ModuleGroup);
                using (var main = new MainForm())
                {
                    MainForm.LoadModules();
                    Assert.True(AGS.Glob.ModuleList.ContainsKey(ERegisteredModules.modMaps));
                    Assert.True(AGS.Glob.ModuleList.ContainsKey(ERegisteredModules.modBaseForms));
                    // Tacho and Status are not in the licence's list.
                    Assert.False(AGS.Glob.ModuleList.ContainsKey(ERegisteredModules.modTacho));
                    Assert.False(AGS.Glob.ModuleList.ContainsKey(ERegisteredModules.modStatus));

                    Call(main, "InitMenuAndPanel");
                    Call(main, "HideEmptyMenusAndPanels");
                    ButtonItem maps = Field<ButtonItem>(main, "BMnuMaps");
                    Assert.Contains(maps.SubItems.Cast<BaseItem>(), i => i.Tag == mainMap);
                    Assert.True(maps.Visible);
                    Assert.False(Field<ButtonItem>(main, "BMnuTacho").Visible);
                }
            }
            finally
            {
                GrantForm(mainMap, 0);
            }
        }

        [Fact]
        public void FormTheClientMayNotUseOpensFormNoPermissionDocked()
        {
            SetLicence(Torlafen.Maps.MInf.ModInfo.ModuleGroup);
            using (var main = new MainForm())
            {
                MainForm.LoadModules();
                FormInfo mainMap = AGS.GetFormByName("FormMainMap");
                // No web-API session grants the client the maps.
                Assert.False(mainMap.ClientHasPermission);

                MethodInfo run = typeof(MainForm).GetMethod("RunFromFormInfo", BindingFlags.Instance | BindingFlags.NonPublic,
                    null, new[] { typeof(FormInfo), typeof(IModulePlugin) }, null);
                var form = (Form)run.Invoke(main, new object[] { mainMap, AGS.Glob.ModuleList[ERegisteredModules.modMaps] });

                Assert.IsType<Torlafen.BaseForms.FormNoPermission>(form);
                Assert.Equal(mainMap.Title, form.Text);
                var dock = Field<WeifenLuo.WinFormsUI.Docking.DockPanel>(main, "MainDockPanel");
                Assert.Contains((WeifenLuo.WinFormsUI.Docking.IDockContent)form, dock.Contents);
                // Closed, the window leaves its module's list of open forms for the next one.
                form.Close();
            }
        }

        [Fact]
        public void FormMessageToAWindowOfAModuleNotLoadedIsSkipped()
        {
            SetLicence(Torlafen.Maps.MInf.ModInfo.ModuleGroup);
            // Maps licensed but switched off in the configuration.
            AGS.Config.PutValue("/Main/LoadMaps", false);
            using (var main = new MainForm())
            {
                MainForm.LoadModules();
                Assert.False(AGS.Glob.ModuleList.ContainsKey(ERegisteredModules.modMaps));
                FormInfo mainMap = Torlafen.Maps.MInf.ModInfo.Forms.First(f => f.UniqName == "FormMainMap");

                // A window's message to the main map, as RunFromFormInfo hands its OnFormMessage to the main window.
                typeof(MainForm).GetMethod("fcomm_OnFormMessage", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main,
                    new object[] { main, new FormMessageArgs(0, EFormMessageType.FormOpen, 0, mainMap.IdForm) });
                Assert.Empty(Field<WeifenLuo.WinFormsUI.Docking.DockPanel>(main, "MainDockPanel").Contents);
            }
        }

        [Fact]
        public void CompanyCardDeletedWithoutTheTachoModuleLeavesTheClientRunning()
        {
            SetLicence(Torlafen.Maps.MInf.ModInfo.ModuleGroup);
            using (var c = new SqlConnection(mSql.ConnectionString()))
            {
                c.Open();
                new SqlCommand("INSERT INTO TachoCompanyCards (name, serialNumber) VALUES (N'Firma', '1000200030004000')", c).ExecuteNonQuery();
            }
            using (var main = new MainForm())
            {
                MainForm.LoadModules();
                Assert.False(AGS.Glob.ModuleList.ContainsKey(ERegisteredModules.modTacho));
                // Card files > Dictionaries > company cards: the card deleted from the list's menu.
                using (WhenShown<Torlafen.BaseForms.FormDict>(f =>
                {
                    var list = (ListView)typeof(Torlafen.BaseForms.FormDict).GetField("ListViewDict", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f);
                    list.Items.Cast<ListViewItem>().First(i => i.SubItems[1].Text == "Firma").Selected = true;
                    typeof(Torlafen.BaseForms.FormDict).GetMethod("MnuItemDel_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { f, EventArgs.Empty });
                    f.Close();
                }))
                    Field<ButtonItem>(main, "BMnuTachoCompanyCards").RaiseClick();
                Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM TachoCompanyCards WHERE name = N'Firma'")));
            }
        }
    }
}
