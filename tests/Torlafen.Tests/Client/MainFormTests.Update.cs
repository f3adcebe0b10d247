using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.TorlafenClient;
using Torlafen.TorlafenClient.Update;
using Xunit;

namespace Torlafen.Tests.Client
{
    /// <summary>
    /// The client's update check over HTTP against the update server stand-in (stubs/UpdateServer),
    /// as LoginUser starts it: InitUpdateProcess with the configured protocol, then CheckAndStart.
    /// </summary>
    public partial class MainFormTests
    {
        [Fact]
        public void UpdateCheckFindsTheNewerVersion_ItsUnsignedFileListIsRefused()
        {
            SetLicence(Torlafen.Maps.MInf.ModInfo.ModuleGroup);
            // One version folder, newer than the running build, as the update server publishes it.
            string version = "1.0.0." + (FileVersionInfo.GetVersionInfo(Application.ExecutablePath).FilePrivatePart + 1);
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
            using (var main = new MainForm())
            {
                serverType.GetMethod("Start").Invoke(server, null);
                // The settings point at the stand-in; the client reads them again before login.
                ((Torlafen.Utils.XMLDocSupport)AGS.Config).PutValue("/Main/UpdateServerHttp/Address", "http://127.0.0.1:" + port + "/");
                AGS.Config.SaveConfig();
                AGS.Config.RefreshConfig();
                Invoke(main, "InitUpdateProcess");
                object process = typeof(MainForm).GetField("UpdateProcess", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(main);
                Func<bool> begun = () => (bool)process.GetType().GetProperty("ProcessBegun").GetValue(process);

                process.GetType().GetMethod("CheckAndStart").Invoke(process, new object[] { true });
                Assert.True(begun());
                object check = Get<object>(process, "UpdateCheck");
                var info = (UpdateInformation)check.GetType().GetProperty("VersionAvailableInfo").GetValue(check);
                Assert.Equal(version, info.Version);
                Assert.Equal(1, ((IList)check.GetType().GetProperty("ChangeLog").GetValue(check)).Count);

                // The download runs in the background: the list's signature does not verify, so it
                // ends with an error, the process is dropped and no file of the list is fetched.
                PumpUntil(() => !begun());
                Assert.False(begun());
                string updateDir = Path.Combine(AGS.ApplicationDataPath, "Update");
                Assert.True(File.Exists(Path.Combine(updateDir, "security.xml")));
                Assert.False(File.Exists(Path.Combine(updateDir, "Torlafen.dll")));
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
