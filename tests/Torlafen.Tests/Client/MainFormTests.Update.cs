using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Torlafen.Kernel;
using Torlafen.Tests.Kernel;
using Torlafen.TorlafenClient;
using Torlafen.TorlafenClient.Update;
using Xunit;

namespace Torlafen.Tests.Client
{
    /// <summary>
    /// The client's update check over HTTP against the update server stand-in (stubs/UpdateServer),
    /// as LoginUser starts it: InitUpdateProcess with the configured protocol, then CheckAndStart;
    /// Help > update check after the login, with the protocol and server the seeded configuration names.
    /// </summary>
    public partial class MainFormTests
    {
        [Fact]
        public void HelpUpdateCheckAfterLoginReportsTheNewestVersionAtTheSeededServer_ItsUnsignedFileListIsRefused()
        {
            SetLicence(AllModules());
            // Two version folders newer than the running build, as the update server publishes them.
            int build = FileVersionInfo.GetVersionInfo(Application.ExecutablePath).FilePrivatePart;
            Directory.CreateDirectory(Path.Combine(mDataDir, "published", "1.0.0." + (build + 1)));
            string version = "1.0.0." + (build + 2);
            string dir = Path.Combine(mDataDir, "published", version);
            Directory.CreateDirectory(Path.Combine(dir, "verhist"));
            File.WriteAllText(Path.Combine(dir, "verhist", "vh.xml"), "<versions_history><version number=\"" + version
                + "\" creation_date=\"2026-12-01\"><news><new>Nowy raport</new></news></version></versions_history>");
            File.WriteAllText(Path.Combine(dir, "Torlafen.dll"), "new build");
            // The list is not signed with the vendor's key (PublicKey.PubKey is a placeholder).
            File.WriteAllText(Path.Combine(dir, "security.xml"),
                "<SECURITY><FILES><FILE Name=\"Torlafen.dll\" RelPath=\"\" Hash=\"x\" /></FILES><SIGN>AAAA</SIGN></SECURITY>");

            int port = FreePort();
            Type serverType = Assembly.LoadFrom(UpdateServerExe()).GetType("UpdateServer.UpdateServer");
            using (var server = (IDisposable)Activator.CreateInstance(serverType, port, Path.Combine(mDataDir, "published")))
            {
                serverType.GetMethod("Start").Invoke(server, null);
                LoggedIn((main, app) =>
                {
                    object process = typeof(MainForm).GetField("UpdateProcess", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(main);
                    Func<bool> begun = () => (bool)process.GetType().GetProperty("ProcessBegun").GetValue(process);
                    // The login's own check found it: the download runs in the background, the list's signature does not
                    // verify, so it ends with an error, the process is dropped and no file of the list is fetched.
                    PumpUntil(() => !begun());
                    Assert.False(begun());
                    string updateDir = Path.Combine(AGS.ApplicationDataPath, "Update");
                    Assert.True(File.Exists(Path.Combine(updateDir, "security.xml")));
                    Assert.False(File.Exists(Path.Combine(updateDir, "Torlafen.dll")));

                    string shown = null;
                    using (WhenShown<FormMessage>(b => { shown = b.LabelMessage.Text; b.Close(); }))
                        Field<ButtonItem>(main, "BMnuUpdateCheck").RaiseClick();
                    Assert.Contains(version, shown);
                    object check = Get<object>(process, "UpdateCheck");
                    Assert.Equal(version, ((UpdateInformation)check.GetType().GetProperty("VersionAvailableInfo").GetValue(check)).Version);
                    PumpUntil(() => !begun());
                },
                // The seeded server configuration names the update server at the README's port; here the stand-in's (LoginWebApi puts the row back).
                app => Scalar("UPDATE [Ext_CommonData].[dbo].[GlobalConfig] SET config = REPLACE(CAST(config AS NVARCHAR(MAX)), '127.0.0.1:8091', '127.0.0.1:" + port + "') WHERE idConfigType = 1"));
            }
        }

        [Fact]
        public void UpdateCheckOfTheRunningBuildStartsNothing()
        {
            SetLicence(Torlafen.Maps.MInf.ModInfo.ModuleGroup);
            string version = "1.0.0." + FileVersionInfo.GetVersionInfo(Application.ExecutablePath).FilePrivatePart;
            Directory.CreateDirectory(Path.Combine(mDataDir, "published", version));
            int port = FreePort();
            Type serverType = Assembly.LoadFrom(UpdateServerExe()).GetType("UpdateServer.UpdateServer");
            using (var server = (IDisposable)Activator.CreateInstance(serverType, port, Path.Combine(mDataDir, "published")))
            using (var main = new MainForm())
            {
                serverType.GetMethod("Start").Invoke(server, null);
                ((Torlafen.Utils.XMLDocSupport)AGS.Config).PutValue("/Main/UpdateServerHttp/Address", "http://127.0.0.1:" + port + "/");
                AGS.Config.SaveConfig();
                AGS.Config.RefreshConfig();
                Invoke(main, "InitUpdateProcess");
                object process = typeof(MainForm).GetField("UpdateProcess", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(main);
                process.GetType().GetMethod("CheckAndStart").Invoke(process, new object[] { true });
                Assert.False((bool)process.GetType().GetProperty("ProcessBegun").GetValue(process));
                // Nor is the change history fetched.
                object check = Get<object>(process, "UpdateCheck");
                Assert.Null(check.GetType().GetProperty("ChangeLog").GetValue(check));
            }
        }

        static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>UpdateServer.exe beside the test build (bin/UpdateServer/... under a scratch folder) or in stubs/UpdateServer/bin.</summary>
        static string UpdateServerExe([CallerFilePath] string source = "")
        {
            string testDir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
            string config = Path.GetFileName(Path.GetDirectoryName(testDir));
            string binRoot = Path.GetDirectoryName(Path.GetDirectoryName(Path.GetDirectoryName(testDir)));
            string repo = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(source), "..", "..", ".."));
            return new[]
            {
                Path.Combine(binRoot ?? "", "UpdateServer", config, "net48", "UpdateServer.exe"),
                Path.Combine(repo, "stubs", "UpdateServer", "bin", config, "net48", "UpdateServer.exe"),
                Path.Combine(repo, "stubs", "UpdateServer", "bin", "Debug", "net48", "UpdateServer.exe"),
            }.Where(File.Exists).OrderByDescending(File.GetLastWriteTimeUtc).First();
        }
    }
}
