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
    /// the card files of the working folder, and MMCSender2 logs in at the server's MMC port (a
    /// loopback server of the client's protocol, AppServerLoopback). The program's state after the
    /// licence check: a licence document of the base, the logged-in user, the server's address.
    /// The loopback server accepts the file's init, data and end packets as the MMC service does.
    /// </summary>
    [Collection("SqlServer")]
    public class MemoryCardUploadTests : IDisposable
    {
        readonly Configuration mConfig = AGS.Config;
        readonly string mDataPath = AGS.ApplicationDataPath, mDBName = AGS.CurrentDBName, mACAddress = AGS.ACAddress;
        readonly string mDir = Path.Combine(Path.GetTempPath(), "mmc-" + Guid.NewGuid().ToString("N"));
        readonly AppServerLoopback mServer = new AppServerLoopback(MmcReply);

        static MsgBase MmcReply(MsgBase msg)
        {
            if (msg is MSG_InitMMCPacket)
                return new MSG_InitMMCReply { Status = InitMMCStatus.Ok };
            if (msg is MSG_DataMMCPacket)
                return new MSG_DataMMCReply { Status = DataMMCStatus.Ok };
            if (msg is MSG_EndMMCPacket)
                return new MSG_EndMMCReply { Status = EndMMCStatus.Ok };
            return null;
        }

        public MemoryCardUploadTests(SqlServerFixture sql)
        {
            AGS.SqlConnMgr.ConnectionString = sql.ConnectionString();
            LC.Localizer = new TorlafenLocalizer(Path.Combine(RepoFiles.ClientDir, "lng"), "Polish");
            TorlafenMessageBox.NoShow = true;
            Directory.CreateDirectory(mDir);
            AGS.ApplicationDataPath = mDir;
            AGS.Config = new Configuration();
            AGS.Config.Server.MMCPort = mServer.Port;
            AGS.ACAddress = "127.0.0.1";
            AGS.LicenseKey = new Torlafen.Utils.LicenseKey();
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
            Directory.Delete(mDir, true);
        }

        /// <summary>Opens FMMCManager, presses "Send" and waits until the run has ended.</summary>
        static void Send(Action<Func<string, Control>> check)
        {
            FormInfo info = MInf.ModInfo.Forms.Find(i => i.UniqName == "FMMCManager");
            MInf.ModInfo.RemoveForm(info);
            bool isNew;
            var f = (FMMCManager)MInf.ModInfo.FormFactory(info, out isNew);
            try
            {
                Assert.True(isNew);
                f.Show();
                Application.DoEvents();
                Func<string, Control> ctrl = n => (Control)typeof(FMMCManager).GetField(n, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f);
                typeof(FMMCManager).GetMethod("OnBtnSendClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { f, EventArgs.Empty });
                DateTime until = DateTime.UtcNow.AddSeconds(20);
                while (!ctrl("BtnSend").Enabled && DateTime.UtcNow < until)
                    Application.DoEvents();
                Assert.True(ctrl("BtnSend").Enabled);
                check(ctrl);
            }
            finally
            {
                MInf.ModInfo.RemoveForm(info);
                f.Dispose();
            }
        }

        [Fact]
        public void SendLogsInAtTheMmcPortAndRefusesACardFileWithoutData()
        {
            Directory.CreateDirectory(AGS.MmcDir);
            string file = Path.Combine(AGS.MmcDir, "EOFR00000042_20261201.mmc");
            File.WriteAllBytes(file, new byte[1024]);

            Send(ctrl =>
            {
                MSG_AuthorizationReq login = Assert.Single(mServer.Of<MSG_AuthorizationReq>());
                Assert.Equal(SqlServerFixture.Login, login.S_Login);
                Assert.Equal("Torlafen_Main", login.S_DBName);
                Assert.Equal(AGS.LicenseKey.DocumentText, login.S_LicenceKey);
                Assert.Empty(mServer.Of<MSG_InitMMCPacket>());

                var tasks = (ListView)ctrl("LvTasks");
                Assert.Equal(2, tasks.Items.Count);
                Assert.Equal(string.Format(LC.Localizer["Devices.MMCFilesToSend"], 1), tasks.Items[0].SubItems[2].Text);
                Assert.Equal(LC.Localizer["Devices.MMCMsgMMCFileError"], tasks.Items[1].SubItems[2].Text);
                Assert.Equal(LC.Localizer["Devices.MMCErrorProcess"], ctrl("LProcessStatus").Text);
                // A refused file is neither sent nor deleted.
                Assert.True(File.Exists(file));
            });
        }

        [Fact]
        public void SendUploadsTheCardFileInBlocksAndMovesItToTheSentFolder()
        {
            AGS.Config.PutValue("/Main/MMCManager/MoveFiles", true);
            Directory.CreateDirectory(AGS.MmcDir);
            string file = Path.Combine(AGS.MmcDir, "EOFR00000042_20261201.mmc");
            byte[] card = new byte[1024 + 70000];
            new Random(42).NextBytes(card);
            File.WriteAllBytes(file, card);

            Send(ctrl =>
            {
                // The server gets the file's bare name, its size and its header.
                MSG_InitMMCPacket init = Assert.Single(mServer.Of<MSG_InitMMCPacket>());
                Assert.Equal("EOFR00000042_20261201", init.S_FileName);
                Assert.Equal(card.Length, init.S_FileSize);
                Assert.Equal(card.Take(1024), init.S_Header);
                // Then the data in blocks of 64 KiB, each compressed on its own.
                var blocks = mServer.Of<MSG_DataMMCPacket>();
                Assert.Equal(new long[] { 1024, 1024 + 65536 }, blocks.Select(b => b.S_DataPos));
                Assert.Equal(new[] { 65536, 70000 - 65536 }, blocks.Select(b => b.S_DataLen));
                Assert.All(blocks, b => Assert.True(b.S_Compressed));
                var lzma = new Torlafen.Compression.CompressionLZMA();
                Assert.Equal(card.Skip(1024), blocks.SelectMany(b => lzma.Decompress(b.S_Data)));
                Assert.Equal(card.Length, Assert.Single(mServer.Of<MSG_EndMMCPacket>()).S_FileSize);

                var tasks = (ListView)ctrl("LvTasks");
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
