/*
 * Starts a net48 stub executable under mono with redirected output and blocks until the process
 * prints a line beginning with "listening". Disposing the instance kills the process. The
 * constructor gets the newest built copy from Find, which combines the test assembly's folder
 * layout with the repository root taken from this source file's compile-time path. Standard error
 * is collected only to explain a failed start.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Torlafen.Tests.ServerAgg
{
    /// <summary>
    /// Runs a stand-in of stubs/ (Smtp, SmsGateway: net48, from its build output, under mono) until
    /// disposed, and gives the first line it prints ("listening ..."). It builds nothing itself.
    /// </summary>
    public sealed class StandInProcess : IDisposable
    {
        /// <summary>
        /// Owned by this instance; Dispose is the only place it is stopped.
        /// </summary>
        readonly Process mProcess;

        /// <summary>
        /// Set once, from the output reader thread, to the first line starting with "listening";
        /// later such lines are ignored.
        /// </summary>
        public string Listening { get; private set; }

        public StandInProcess(string name, string args)
        {
            string exe = Find(name);
            // The executable path is quoted so a folder with spaces stays one argument; args are
            // appended as given, so the caller quotes them.
            var psi = new ProcessStartInfo("mono", "\"" + exe + "\" " + args)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            mProcess = Process.Start(psi);
            var ready = new ManualResetEventSlim();
            string errors = "";
            mProcess.OutputDataReceived += (s, e) =>
            {
                if (e.Data != null && e.Data.StartsWith("listening") && Listening == null)
                {
                    Listening = e.Data;
                    ready.Set();
                }
            };
            // Error lines are appended from the reader thread; the text is used only in the
            // exception message when the start fails.
            mProcess.ErrorDataReceived += (s, e) => { if (e.Data != null) errors += e.Data + "\n"; };
            mProcess.BeginOutputReadLine();
            mProcess.BeginErrorReadLine();
            for (int i = 0; i < 1200 && !ready.IsSet && !mProcess.HasExited; i++) ready.Wait(100);
            if (!ready.IsSet)
            {
                // Kills the process before throwing, since a constructor that throws returns no
                // object for the caller to dispose.
                Dispose();
                throw new InvalidOperationException("The " + name + " stand-in did not start: " + errors);
            }
        }

        public void Dispose()
        {
            try { if (!mProcess.HasExited) mProcess.Kill(); mProcess.WaitForExit(5000); } catch (InvalidOperationException) { }
        }

        /// <summary>
        /// CallerFilePath makes the compiler supply this file's path at build time, so the root
        /// does not depend on the working directory.
        /// </summary>
        static string RepoRoot([CallerFilePath] string source = "")
        {
            // tests/Torlafen.Tests/ServerAgg/<this file>
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(source), "..", "..", ".."));
        }

        /// <summary>Name.exe beside the test build (bin/Name/... under a scratch folder) or in stubs/Name/bin; the newest.</summary>
        static string Find(string name)
        {
            // Example: a BaseDirectory of X/bin/Torlafen.Tests/Debug/net48/ gives config Debug and
            // binRoot X/bin, so the first candidate is X/bin/Smtp/Debug/net48/Smtp.exe.
            string testDir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
            string config = Path.GetFileName(Path.GetDirectoryName(testDir));
            string binRoot = Path.GetDirectoryName(Path.GetDirectoryName(Path.GetDirectoryName(testDir)));
            string repo = RepoRoot();
            var candidates = new[]
            {
                Path.Combine(binRoot ?? "", name, config, "net48", name + ".exe"),
                Path.Combine(repo ?? "", "stubs", name, "bin", config, "net48", name + ".exe"),
                Path.Combine(repo ?? "", "stubs", name, "bin", "Debug", "net48", name + ".exe"),
            };
            // Of the candidates that exist, the most recently written wins; the Debug path still
            // serves a run under another configuration.
            string found = candidates.Where(File.Exists).OrderByDescending(File.GetLastWriteTimeUtc).FirstOrDefault();
            if (found == null)
                throw new FileNotFoundException("Build stubs/" + name + "/" + name + ".csproj first; looked for " + string.Join(", ", candidates));
            return found;
        }
    }
}
