/*
 * Opens other windows of the Devices module through its FormFactory against the test SQL Server
 * base. The constructor builds the logged-in state these windows need: cache connection and
 * manager, client connection, the user read from the base, localizer and a fresh configuration.
 * Dispose clears that state and restores the saved configuration. Each test removes the window's
 * FormInfo from the module list before calling the factory, so a new window is built, and removes
 * it again in finally.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Torlafen.CardFiles;
using Torlafen.ClientConn;
using Torlafen.Devices;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Tests.Kernel;
using Torlafen.Tests.SqlServer;
using Xunit;
using MInf = Torlafen.Devices.MInf;

namespace Torlafen.Tests.Devices
{
    /// <summary>
    /// The Devices module's other windows as its FormFactory builds them: the vehicle card
    /// (FCardMObjects, which is 014's FCardCars) and FormEmail, which the factory builds but the
    /// module lists in no menu. State after login as the vehicle card's own tests set it.
    /// </summary>
    [Collection("SqlServer")]
    public class ModuleWindowsTests : IDisposable
    {
        /// <summary>
        /// Captured by the field initializer before the constructor replaces AGS.Config.
        /// </summary>
        readonly Configuration mConfig = AGS.Config;

        public ModuleWindowsTests(SqlServerFixture sql)
        {
            AGS.SqlConnMgr.ConnectionString = sql.ConnectionString();
            AGS.CacheConn = AGS.SqlConnMgr.GetCacheConnection();
            AGS.CliConn = new ClientConn2();
            AGS.Glob.User = new UserInfo(SqlServerFixture.Login, SqlServerFixture.Password);
            // The user's row must be read from the base, or the test stops here.
            Assert.True(AGS.Glob.User.ReadUserData());
            LC.Localizer = new TorlafenLocalizer(Path.Combine(RepoFiles.ClientDir, "lng"), "Polish");
            TorlafenMessageBox.NoShow = true;
            AGS.CacheMgr = new SpecCacheMngr(AGS.CacheConn);
            AGS.Config = new Configuration();
            // Created only when absent and never cleared in Dispose, so one instance is kept for
            // the rest of the run.
            if (AGS.TableColSettings == null)
                AGS.TableColSettings = new TableColumnSettings();
        }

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

        [Fact]
        public void VehicleCardOfTheModuleListsAVehicleAddedByItsWizard()
        {
            int id;
            using (var wiz = new FWizCars())
            {
                wiz.InitContent();
                // Set after InitContent and before OK, so the OK handler sees organization unit 1.
                wiz.ActOrgUnit = 1;
                var canv = (VehicleNameCanv)typeof(FWizCars).GetField("NameCanv", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(wiz);
                canv.TextBoxName.Text = "KR 1601";
                canv.TextBoxNrEw.Text = "G-1601";
                // Calls the wizard's private OK handler directly; NewVehicle then holds the saved
                // vehicle's id, which is above zero when saving worked.
                typeof(FWizCars).GetMethod("BtnOk_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(wiz, new object[] { wiz, EventArgs.Empty });
                id = wiz.NewVehicle;
            }
            Assert.True(id > 0);

            FormInfo info = MInf.ModInfo.Forms.Single(i => i.UniqName == "FCardMObjects");
            MInf.ModInfo.RemoveForm(info);
            bool isNew;
            var card = (FCardCars)MInf.ModInfo.FormFactory(info, out isNew);
            try
            {
                Assert.True(isNew);
                Assert.Same(info, card.Info);
                // InitContent fills the grid from the base; a false result fails the test before
                // the grid is read.
                Assert.True(card.InitContent());
                var grid = (DataGridView)typeof(FCardCars).GetField("Grid", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(card);
                // Each row carries its vehicle in Tag; Single fails if the new id is missing or
                // listed twice.
                BaseVehicleEx v = grid.Rows.Cast<DataGridViewRow>().Select(r => r.Tag).OfType<BaseVehicleEx>().Single(x => x.IdMeasureObject.Value == id);
                Assert.Equal("KR 1601", v.UniqName);
                // The open card is handed out again.
                Assert.Same(card, MInf.ModInfo.FormFactory(info, out isNew));
                Assert.False(isNew);
            }
            finally
            {
                MInf.ModInfo.RemoveForm(info);
                card.Dispose();
            }
        }

        [Fact]
        public void FormEmailIsBuiltByTheFactoryAndUnregisteredWhenClosed()
        {
            // The module's list has no entry of this name, so the test builds the FormInfo itself.
            Assert.DoesNotContain(MInf.ModInfo.Forms, i => i.UniqName == "FormEmail");
            // As MainForm.RunFromFormInfo hands a FormInfo of that name to the module.
            var info = new FormInfo(0xDAC, 0xDB2, "FormEmail", (EFormType)0x1, EGrantObjType.Main, "", "", "", EDialogType.NoModal, null);
            bool isNew;
            var f = (FormEmail)MInf.ModInfo.FormFactory(info, out isNew);
            try
            {
                Assert.True(isNew);
                // Building the window marks the FormInfo open and registers the window with the
                // module.
                Assert.True(info.IsOpen);
                Assert.True(MInf.ModInfo.FormIsCreated(info));
                f.Show();
                // Closing the window alone clears both, without RemoveForm.
                f.Close();
                Assert.False(info.IsOpen);
                Assert.False(MInf.ModInfo.FormIsCreated(info));
            }
            finally
            {
                MInf.ModInfo.RemoveForm(info);
                f.Dispose();
            }
        }

        [Fact]
        public void CardFormatAcceptsOnlyTheSerialOfACardDevice()
        {
            FormInfo info = MInf.ModInfo.Forms.Single(i => i.UniqName == "FMMCCardFormat");
            MInf.ModInfo.RemoveForm(info);
            bool isNew;
            var f = (FMMCCardFormat)MInf.ModInfo.FormFactory(info, out isNew);
            try
            {
                Func<string, object> field = n => typeof(FMMCCardFormat).GetField(n, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f);
                Func<bool> check = () => (bool)typeof(FMMCCardFormat).GetMethod("CheckData", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, null);
                // No removable disk here (the card is written raw through kernel32): a card in E:
                // as the drive refresh lists it.
                var drives = (ComboBox)field("CBoxDrivers");
                drives.Items.Add(new Torlafen.MMCModule.RemovebleDiskInfo('E'));
                drives.SelectedIndex = 0;
                ((ComboBox)field("CBoxMeasInterval")).SelectedIndex = 1;
                var serial = (TextBox)field("TBoxSerialNumber");
                serial.Text = "00000042";
                // The bare digits are refused, while the same digits with the EOFR prefix, as in
                // the card serials of the other tests, are accepted.
                Assert.False(check());
                serial.Text = "EOFR00000042";
                Assert.True(check());
            }
            finally
            {
                MInf.ModInfo.RemoveForm(info);
                f.Dispose();
            }
        }
    }
}
