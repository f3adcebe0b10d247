/*
 * Exercises the update service in a fresh temp directory per test. Main.Start is run with a
 * commands list, a security list and a log: a list signed with a key of its own fails
 * verification, and its CopyFile is refused. CommandsExecutor is also run alone, with the
 * signature check skipped by filling SecurityInfoStore's private store with the hashes a verified
 * list would give. Both tests wait up to two minutes for a finished event and always remove their
 * handler. They share the UpdateService collection because the service parts are reached through
 * GetInstance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml;
using BradeZaUpdateSvc;
using Xunit;

namespace Torlafen.Tests.Updater
{
    [Collection("UpdateService")]
    public class UpdateServiceTests : IDisposable
    {
        /// <summary>
        /// Unique for each test instance. Dispose deletes it and ignores any failure.
        /// </summary>
        private readonly string Dir = Path.Combine(Path.GetTempPath(), "upd_" + Guid.NewGuid().ToString("N"));

        public UpdateServiceTests() { Directory.CreateDirectory(Dir); }
        public void Dispose() { try { Directory.Delete(Dir, true); } catch { } }

        private string Write(string name, string text)
        {
            string path = Path.Combine(Dir, name);
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// Base64 of the file's SHA-512, the form used both in the security list and in the store.
        /// </summary>
        private static string Hash(string path)
        {
            using (var sha = SHA512.Create())
                return Convert.ToBase64String(sha.ComputeHash(File.ReadAllBytes(path)));
        }

        /// <summary>A list signed with a key of its own: it can't verify against the service's public key.</summary>
        private string WriteSignedList(string file)
        {
            var doc = new XmlDocument();
            doc.LoadXml("<SECURITY><FILES><FILE Name=\"" + Path.GetFileName(file) + "\" Hash=\"" + Hash(file) + "\" /></FILES><SIGN /></SECURITY>");
            // Signs the UTF-8 XML of the FILES element with SHA-512 under a fresh 1024-bit key,
            // and puts the Base64 signature into SIGN.
            using (var rsa = new RSACryptoServiceProvider(1024))
                doc.SelectSingleNode("//SIGN").InnerText = Convert.ToBase64String(
                    rsa.SignData(Encoding.UTF8.GetBytes(doc.SelectSingleNode("//FILES").OuterXml), CryptoConfig.MapNameToOID("SHA512")));
            string path = Path.Combine(Dir, "security.xml");
            doc.Save(path);
            return path;
        }

        [Fact]
        public void FilesOfAListThatDoesNotVerifyAreRefusedAndLogged()
        {
            string src = Write("Torlafen.dll", "new version");
            string dst = Path.Combine(Dir, "installed", "Torlafen.dll");
            string commands = Write("commands.xml", "<COMMANDS><COMMAND Type=\"CopyFile\" Src=\"" + src + "\" Dst=\"" + dst + "\" /></COMMANDS>");
            string log = Path.Combine(Dir, "update.log");
            var finished = new ManualResetEvent(false);
            EventHandler onFinished = (s, e) => finished.Set();
            Main.GetInstance().UpdateFinished += onFinished;
            try
            {
                Main.GetInstance().Start(new[] { "-c", commands, "-s", WriteSignedList(src), "-l", log });
                Assert.True(finished.WaitOne(120000));
            }
            finally { Main.GetInstance().UpdateFinished -= onFinished; }

            // The refused copy leaves no file at the destination.
            Assert.False(File.Exists(dst));
            string text = File.ReadAllText(log);
            Assert.Contains("Signature verification fail", text);
            Assert.Contains("CopyFile refused", text);
        }

        [Fact]
        public void VerifiedCommandsRunInOrderAndTheQueueEnds()
        {
            string src = Write("Torlafen.dll", "new version");
            string dst = Path.Combine(Dir, "installed", "Torlafen.dll");
            string marker = Path.Combine(Dir, "marker.txt");
            // The script writes the marker only if the copy already exists, which shows Execute
            // ran after CopyFile.
            string script = Write("after.sh", "#!/bin/sh\ntest -f '" + dst + "' && echo copied > '" + marker + "'\n");
            System.Diagnostics.Process.Start("chmod", "+x " + script).WaitForExit();
            string commands = Write("commands.xml", "<COMMANDS>" +
                "<COMMAND Type=\"WaitForEndProcess\" ProcessName=\"" + Path.Combine(Dir, "NotRunningClient.exe") + "\" />" +
                "<COMMAND Type=\"CopyFile\" Src=\"" + src + "\" Dst=\"" + dst + "\" />" +
                "<COMMAND Type=\"Execute\" Src=\"" + script + "\" Args=\"\" /></COMMANDS>");

            // Main.Start's steps, begun behind the list's signature check: the store holds what a
            // verified list would have put in it.
            Logger.GetInstance().Initialize(Path.Combine(Dir, "update.log"));
            SecurityInfoStore store = SecurityInfoStore.GetInstance();
            store.Initialize(new List<string>());
            // Keys are lower-cased file names, each mapped to its set of accepted hashes.
            var verified = (Dictionary<string, HashSet<string>>)typeof(SecurityInfoStore)
                .GetField("Store", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(store);
            verified.Add("torlafen.dll", new HashSet<string> { Hash(src) });
            verified.Add("after.sh", new HashSet<string> { Hash(script) });

            var finished = new ManualResetEvent(false);
            EventHandler onFinished = (s, e) => finished.Set();
            CommandsExecutor.GetInstance().ExecutionFinished += onFinished;
            try
            {
                CommandsExecutor.GetInstance().Initialize(commands);
                Assert.True(finished.WaitOne(120000));
            }
            finally { CommandsExecutor.GetInstance().ExecutionFinished -= onFinished; }

            Assert.Equal("new version", File.ReadAllText(dst));
            // The script may finish after ExecutionFinished, so the marker is polled every 100 ms,
            // for up to two minutes.
            for (int i = 0; i < 1200 && !File.Exists(marker); i++) Thread.Sleep(100);
            Assert.Equal("copied", File.ReadAllText(marker).Trim());
        }
    }
}
