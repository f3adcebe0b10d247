using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Tests.SqlServer;
using Torlafen.TorlafenClient;
using Torlafen.Utils;
using Xunit;

namespace Torlafen.Tests.Client
{
    // Login as LoginUser runs it: FormLogin's answers handed to FormConnect, whose steps run in
    // order (SQL, application server, web API), then the user's data read by LoadUserData.
    // A full run once saw the wrong-password dialog end with Cancel at once: Mono's
    // Application.Exit() called where no message loop runs (on any thread) leaves a WM_QUIT at
    // the window of the thread that first opened the X11 display, and the next modal loop on
    // that thread takes it and ends with DialogResult None, which ShowDialog returns as Cancel.
    // Application.DoEvents() takes such a message before the dialog opens.
    public partial class MainFormTests
    {
        FormConnect NewConnect(string password)
        {
            var connect = new FormConnect();
            connect.DatabaseServerAddress = mSql.DataSource;
            connect.DataBaseName = SqlServerFixture.Database;
            connect.Login = SqlServerFixture.Login;
            connect.Password = AGS.EncryptString(password);
            connect.ServerIP = "127.0.0.1";
            connect.License = AGS.LicenseKey.DocumentText;
            return connect;
        }

        static object Invoke(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, args);
        }

        /// <summary>FormConnect's SQL step (the first its worker runs), then LoadUserData as LoginUser calls it.</summary>
        void LogOn(MainForm main)
        {
            using (var connect = NewConnect(SqlServerFixture.Password))
                Assert.True((bool)Invoke(connect, "ConnectToSql"));
            AGS.CacheMgr = new SpecCacheMngr(AGS.CacheConn);
            Assert.True((bool)Invoke(main, "LoadUserData", SqlServerFixture.Login, AGS.EncryptString(SqlServerFixture.Password)));
        }

        [Fact]
        public void LoginWithAWrongPasswordAnswersWithTheLoginErrorMessage()
        {
            SetLicence(Torlafen.Maps.MInf.ModInfo.ModuleGroup);
            // Before login no connection is open (CloseConnectionsAndClear after a log-off).
            AGS.SqlConnMgr.CloseAll();
            Application.DoEvents();
            using (var connect = NewConnect("not-the-password"))
            {
                Assert.Equal(DialogResult.Abort, connect.ShowDialog());
                Assert.Equal(LC.Localizer["Messages.LoginError"], connect.ErrorMesssage);
                Assert.False(connect.IsPasswordExpired);
            }
        }

        [Fact]
        public void LoginReadsTheDatabaseVersionAndTheUser_LogOffClearsThemAndLogOnReadsThemAgain()
        {
            SetLicence(Torlafen.Maps.MInf.ModInfo.ModuleGroup);
            using (var main = new MainForm())
            {
                MainForm.LoadModules();
                // The log-on below does not connect the map module (FormConnect's step), so the log-off has none to disconnect.
                AGS.IsMapsModuleLoaded = false;
                // As after CloseConnectionsAndClear: nothing of a session is left.
                Invoke(main, "CloseConnectionsAndClear");
                AGS.DatabaseVersion = 0;
                LogOn(main);
                Assert.True(AGS.DatabaseVersion >= 179);
                Assert.NotNull(AGS.CacheConn);
                Assert.Equal(SqlServerFixture.Login, AGS.Glob.User.Login);
                Invoke(main, "LoginItems", true);
                Invoke(main, "InitMenuAndPanel");

                Invoke(main, "Logoff");
                Assert.Null(AGS.Glob.User);
                Assert.Null(AGS.CacheConn);
                Assert.Null(AGS.CacheMgr);
                Assert.True(Field<ButtonItem>(main, "BMnuLogin").Enabled);
                Assert.False(Field<ButtonItem>(main, "BMnuLogout").Enabled);

                LogOn(main);
                Assert.Equal(SqlServerFixture.Login, AGS.Glob.User.Login);
                Assert.NotNull(AGS.CacheConn);
            }
        }

        [Fact]
        public void ALoginWithoutAUserRowAnswersWithTheUserDataErrorMessage()
        {
            SetLicence(Torlafen.Maps.MInf.ModInfo.ModuleGroup);
            using (var main = new MainForm())
            {
                LogOn(main);
                TorlafenMessageBox.NoShow = false;
                string shown = null;
                using (WhenShown<FormMessage>(b => { shown = b.LabelMessage.Text; b.Close(); }))
                    Assert.False((bool)Invoke(main, "LoadUserData", "no-such-login", AGS.EncryptString(SqlServerFixture.Password)));
                Assert.Contains(LC.Localizer["Messages.UserDataError"], shown);
                Assert.Null(AGS.Glob.User);
            }
        }

        [Fact]
        public void LoginUnderTheAllBasesLicenceListsTheDatabasesByNameAndGivesThePrefixBack()
        {
            var lic = new LicenseKey();
            lic.LoadXML(string.Format(Licence, Torlafen.Maps.MInf.ModInfo.ModuleGroup).Replace("Torlafen_Main", "Torlafen_AllBases"));
            AGS.LicenseKey = lic;
            object[] listed = null;
            // As LoginUser opens it.
            using (var login = new FormLogin())
            {
                login.DatabaseAddress = mSql.DataSource;
                login.ClientWithPrefix = AGS.LicenseKey.BaseName;
                login.LoginWithPrefix = SqlServerFixture.Login;
                login.SecurePassword = AGS.EncryptString(SqlServerFixture.Password);
                using (WhenShown<FormLogin>(f =>
                {
                    var names = Get<ComboBox>(f, "CBoxClient");
                    listed = names.Items.Cast<object>().ToArray();
                    names.Text = "Main";
                    f.Close();
                }))
                    login.ShowDialog();
                Assert.Contains("Main", listed);
                Assert.Equal(SqlServerFixture.Database, login.ClientWithPrefix);
            }
        }

        [Fact]
        public void ArchivedDatabasesOfTheClientAreFoundByItsName()
        {
            using (var c = new System.Data.SqlClient.SqlConnection(mSql.ConnectionString()))
            {
                c.Open();
                new System.Data.SqlClient.SqlCommand("CREATE DATABASE [Old_Main_20201231]", c).ExecuteNonQuery();
            }
            // As LoginUser asks before FormConnect.
            using (var archive = new FormArchivedDB())
            {
                archive.Login = SqlServerFixture.Login;
                archive.DBAddress = mSql.DataSource;
                archive.DataBase = SqlServerFixture.Database;
                archive.SecurePassword = AGS.EncryptString(SqlServerFixture.Password);
                Assert.True(archive.HasArchiveBases());
                var found = Get<System.Collections.IList>(archive, "mDBLists").Cast<object>().Single();
                Assert.Equal("Old_Main_20201231", found.GetType().GetField("FullName").GetValue(found));
                Assert.Equal("20201231", found.GetType().GetField("Name").GetValue(found));
            }
        }
    }
}
