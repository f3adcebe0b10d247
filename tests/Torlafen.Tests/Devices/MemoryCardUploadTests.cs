/*
 * Drives the memory-card manager window end to end against a local application-server fixture. The
 * constructor points the global AGS state (data folder, configuration, MMC port, licence document,
 * base name, user) at a temporary folder and at the fixture, and Dispose puts back what the field
 * initializers saved. Send builds a fresh FMMCManager through the module's factory, calls its
 * private Send handler, pumps the message loop until the send button is enabled again, and then
 * hands a reader of the form's private controls to the test's checks. Each test writes its card
 * file into AGS.MmcDir first.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FentaTo.Communication;
using Shared.Communication3;
using Torlafen.Devices;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Tests.Kernel;
using Torlafen.Tests.SqlServer;
using Xunit;

namespace Torlafen.Tests.Devices
{
    /// <summary>
    /// The memory-card upload of FMMCManager (opened from MInf.ModInfo's FormFactory): "Send" lists
    /// the card files of the working folder, and MMCSender2 logs in at the server's MMC port (the
    /// application server's stand-in, AppServerFixture, behind the licence check for the base). The
    /// program's state after the licence check: a licence document of the base, the logged-in user,
    /// the server's address.
    /// </summary>
    [Collection("SqlServer")]
    public class MemoryCardUploadTests : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so these hold the global values from
        /// before this test changed them; Dispose writes them back.
        /// </summary>
        readonly Configuration mConfig = AGS.Config;
        readonly string mDataPath = AGS.ApplicationDataPath, mDBName = AGS.CurrentDBName, mACAddress = AGS.ACAddress;
        readonly string mDir = Path.Combine(Path.GetTempPath(), "mmc-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// A new server fixture per test instance; Dispose shuts it down before restoring anything
        /// else.
        /// </summary>
        readonly AppServerFixture mServer = new AppServerFixture();

        public MemoryCardUploadTests(SqlServerFixture sql)
        {
            AGS.SqlConnMgr.ConnectionString = sql.ConnectionString();
            LC.Localizer = new TorlafenLocalizer(Path.Combine(RepoFiles.ClientDir, "lng"), "Polish");
            TorlafenMessageBox.NoShow = true;
            Directory.CreateDirectory(mDir);
            // The data folder becomes the temporary folder. The sent-files folder that the upload
            // test checks lies under it, and Dispose deletes it with everything inside.
            AGS.ApplicationDataPath = mDir;
            AGS.Config = new Configuration();
            AGS.Config.Server.MMCPort = mServer.MmcPort;
            // The fixture accepts logins only behind the licence check of this base name, and the
            // licence document and current base name set below name the same base. The licence
            // test gets its refusal from a second fixture that never receives this call.
            mServer.AuthorizeBehindLicence("Torlafen_Main");
            AGS.ACAddress = "127.0.0.1";
            AGS.LicenseKey = new Torlafen.Utils.LicenseKey();
            // InitDocument runs before PutValue writes the base name into the licence document.
            AGS.LicenseKey.InitDocument();
            AGS.LicenseKey.PutValue("/Data/BaseName", "Torlafen_Main");
            AGS.CurrentDBName = "Torlafen_Main";
            AGS.Glob.User = new UserInfo(SqlServerFixture.Login, SqlServerFixture.Password);
        }

        public void Dispose()
        {
            mServer.Dispose();
            AGS.Glob.User = null;
            AGS.LicenseKey = null;
            AGS.Config = mConfig;
            AGS.ApplicationDataPath = mDataPath;
            AGS.CurrentDBName = mDBName;
            AGS.ACAddress = mACAddress;
            TorlafenMessageBox.NoShow = false;
            AGS.SqlConnMgr.CloseAll();
            // Recursive, so the card files and the sent folder a test leaves behind go with it.
            Directory.Delete(mDir, true);
        }

        /// <summary>Opens FMMCManager, presses "Send" and waits until the run has ended.</summary>
        static void Send(Action<Func<string, Control>> check)
        {
            // The form's entry is removed from the module's list first, so the factory builds a
            // new window (isNew) rather than handing out one left open.
            FormInfo info = MInf.ModInfo.Forms.Find(i => i.UniqName == "FMMCManager");
            MInf.ModInfo.RemoveForm(info);
            bool isNew;
            var f = (FMMCManager)MInf.ModInfo.FormFactory(info, out isNew);
            try
            {
                Assert.True(isNew);
                // Shown and pumped once, so the window and its controls exist before the handler
                // runs.
                f.Show();
                Application.DoEvents();
                // Reads a private field of the form by name, so the checks can reach its controls.
                Func<string, Control> ctrl = n => (Control)typeof(FMMCManager).GetField(n, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f);
                typeof(FMMCManager).GetMethod("OnBtnSendClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { f, EventArgs.Empty });
                DateTime until = DateTime.UtcNow.AddSeconds(120);
                // The send button is off while a run is in progress, and pumping messages lets the
                // run's UI-thread work continue. After 120 seconds the loop stops and the
                // assertion below fails instead of hanging. If the button is already on when the
                // handler returns, the loop does not run at all.
                while (!ctrl("BtnSend").Enabled && DateTime.UtcNow < until)
                    Application.DoEvents();
                Assert.True(ctrl("BtnSend").Enabled);
                check(ctrl);
            }
            finally
            {
                // Removed again, so the next test's factory call builds its own window.
                MInf.ModInfo.RemoveForm(info);
                f.Dispose();
            }
        }

        [Fact]
        public void SendLogsInAtTheMmcPortAndRefusesACardFileWithoutData()
        {
            Directory.CreateDirectory(AGS.MmcDir);
            string file = Path.Combine(AGS.MmcDir, "EOFR00000042_20261201.mmc");
            // A file of exactly 1024 zero bytes with nothing past them; the other tests add bytes
            // beyond the first 1024.
            File.WriteAllBytes(file, new byte[1024]);

            Send(ctrl =>
            {
                // The server folder stays empty, so the refused file was not uploaded.
                Assert.Empty(Directory.GetFileSystemEntries(mServer.Folder));

                var tasks = (ListView)ctrl("LvTasks");
                // Row 0 reports the one file found to send, and row 1 the error for that file.
                Assert.Equal(2, tasks.Items.Count);
                Assert.Equal(string.Format(LC.Localizer["Devices.MMCFilesToSend"], 1), tasks.Items[0].SubItems[2].Text);
                Assert.Equal(LC.Localizer["Devices.MMCMsgMMCFileError"], tasks.Items[1].SubItems[2].Text);
                Assert.Equal(LC.Localizer["Devices.MMCErrorProcess"], ctrl("LProcessStatus").Text);
                // A refused file is neither sent nor deleted.
                Assert.True(File.Exists(file));
            });
        }

        [Fact]
        public void SendBeforeTheServersLicenceCheckIsRefusedWithTheLicenceMessage()
        {
            Directory.CreateDirectory(AGS.MmcDir);
            string file = Path.Combine(AGS.MmcDir, "EOFR00000042_20261201.mmc");
            // Ten bytes past the first 1024, so the file has data and the refusal can only come
            // from the server.
            File.WriteAllBytes(file, new byte[1024 + 10]);
            // This fixture never gets AuthorizeBehindLicence, so its MMC port refuses the login.
            using (var refusing = new AppServerFixture())
            {
                AGS.Config.Server.MMCPort = refusing.MmcPort;
                Send(ctrl =>
                {
                    // Only one task row: the run stops at the licence refusal before any per-file
                    // row is added.
                    var task = ((ListView)ctrl("LvTasks")).Items.Cast<ListViewItem>().Single();
                    Assert.Equal(LC.Localizer["Message.AuthLicenseFail"], task.SubItems[2].Text);
                    Assert.Equal(LC.Localizer["Devices.MMCErrorProcess"], ctrl("LProcessStatus").Text);
                    Assert.Empty(Directory.GetFileSystemEntries(refusing.Folder));
                    Assert.True(File.Exists(file));
                });
            }
        }

        [Fact]
        public void SendUploadsTheCardFileIntoTheServersFolderAndMovesItToTheSentFolder()
        {
            // With MoveFiles on, a sent file leaves the card folder for the sent folder.
            AGS.Config.PutValue("/Main/MMCManager/MoveFiles", true);
            Directory.CreateDirectory(AGS.MmcDir);
            string file = Path.Combine(AGS.MmcDir, "EOFR00000042_20261201.mmc");
            byte[] card = new byte[1024 + 70000];
            // A fixed seed gives the same 71024 bytes on every run, and random content makes the
            // byte-for-byte comparison meaningful.
            new Random(42).NextBytes(card);
            File.WriteAllBytes(file, card);

            Send(ctrl =>
            {
                // The server writes the card under its bare name, from its header and the data
                // blocks it unpacked.
                Assert.Equal(card, File.ReadAllBytes(Path.Combine(mServer.Folder, "EOFR00000042_20261201.mmc")));

                var tasks = (ListView)ctrl("LvTasks");
                // Row 1 is the per-file row; row 0 holds the count of files to send.
                Assert.Equal(LC.Localizer["Devices.MMCFileSended"], tasks.Items[1].SubItems[2].Text);
                Assert.Equal(LC.Localizer["Devices.MMCEndProcess"], ctrl("LProcessStatus").Text);
                // The sent file is moved to the folder of sent files under its own name.
                Assert.False(File.Exists(file));
                Assert.Equal(card, File.ReadAllBytes(Path.Combine(mDir, "MMC", "Sended", "EOFR00000042_20261201.mmc")));
            });
        }

        [Fact]
        public void ReadFindsNoCardWithoutARemovableDisk()
        {
            // The card is read raw through kernel32; here DriveInfo lists no removable disk.
            FormInfo info = MInf.ModInfo.Forms.Find(i => i.UniqName == "FMMCManager");
            // The same fresh-window step as Send, but the window is not shown and the Read handler
            // is called directly.
            MInf.ModInfo.RemoveForm(info);
            bool isNew;
            var f = (FMMCManager)MInf.ModInfo.FormFactory(info, out isNew);
            try
            {
                Func<string, Control> ctrl = n => (Control)typeof(FMMCManager).GetField(n, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f);
                typeof(FMMCManager).GetMethod("OnBtnReadClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { f, EventArgs.Empty });
                var task = ((ListView)ctrl("LvTasks")).Items.Cast<ListViewItem>().Single();
                Assert.Equal(LC.Localizer["Devices.MMCDisksNotFound"], task.SubItems[2].Text);
                Assert.Equal(LC.Localizer["Devices.MMCErrorProcess"], ctrl("LProcessStatus").Text);
                // BtnRead is left enabled after the failure, so the user can try again.
                Assert.True(ctrl("BtnRead").Enabled);
            }
            finally
            {
                MInf.ModInfo.RemoveForm(info);
                f.Dispose();
            }
        }
    }
}
