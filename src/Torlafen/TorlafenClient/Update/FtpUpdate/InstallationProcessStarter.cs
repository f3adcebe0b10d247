/*
 * Starts the separate UpdateInstall.exe from the client's startup directory to install a finished
 * download. InstallUpdate refuses to start it a second time in this instance or while it is
 * already running. It passes the update directory, the restart flag and, when restarting, the
 * client's own arguments, and asks for elevation when the startup directory is not writable and
 * the call is not silent.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using FentaTo.Log;
using static FentaTo.Log.Logs;

namespace Torlafen.TorlafenClient.Update.FtpUpdate
{
    using Log = FentaTo.Log; // Torlafen.Log is the server's log namespace
    internal class InstallationProcessStarter : IInstallationProcessStarter
    {
        private const string UpdateAppName = "UpdateInstall.exe";

        public bool InstallationStarted { get; private set; }

        public void InstallUpdate(IDownloadProcess process, bool silent, bool restartApp)
        {
            if (InstallationStarted)
            {
                throw new InstallationProcessAlreadyStartedException();
            }

            string updateAppPath = Path.Combine(Application.StartupPath, UpdateAppName);
            if (!File.Exists(updateAppPath))
            {
                throw new Exception(LC.Localizer["TorlafenClient.NoUpdateService"]);
            }

            // Finding the installer already running counts as started, so every later call throws
            // as well.
            if (ReloadApplicationStarted(updateAppPath))
            {
                InstallationStarted = true;
                throw new InstallationProcessAlreadyStartedException();
            }

            try
            {
                // Trailing backslashes are trimmed because one before the closing quote would
                // escape that quote. The flag prints as True or False, for example "C:\Upd" "True"
                // "arg1".
                string arguments = "\"" + process.UpdateDirectory.TrimEnd('\\') + "\" \"" + restartApp + "\"";
                if (restartApp)
                {
                    foreach (string arg in AGS.Args.ArgumentsValues)
                    {
                        arguments += string.Format(" \"{0}\"", arg);
                    }
                }    
                
                ProcessStartInfo psInfo = new ProcessStartInfo(updateAppPath);
                psInfo.Arguments = arguments;
                
                if (!silent && !AGS.IsDirectoryWritable(Application.StartupPath))
                {
                    // The runas verb makes Windows ask for administrator rights; a silent install
                    // never asks.
                    psInfo.Verb = "runas";
                }
                            
                Process.Start(psInfo);
                InstallationStarted = true;
            }
            catch (Exception ex)
            {
                Logs.Log(LogLevel.Error, ex);
                // In silent mode a failure is only logged and InstallationStarted stays false, so
                // a later call may try again.
                if (!silent)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Compares the main module path of each process with the installer path, ignoring case.
        /// Reading MainModule fails for processes this one cannot open, and those are skipped; if
        /// listing the processes fails, the result is false.
        /// </summary>
        private bool ReloadApplicationStarted(string updateAppPath)
        {
            try
            {
                var processesList = Process.GetProcesses();
                foreach (Process process in processesList)
                {
                    try
                    {
                        if ((process.MainModule != null) &&
                            (process.MainModule.FileName.Equals(updateAppPath, StringComparison.InvariantCultureIgnoreCase)))
                        {
                            return true;
                        }
                    }
                    catch { }
                }
                return false;
            }
            catch (Exception ex)
            {
                Logs.Log(LogLevel.Warning, ex);
                return false;
            }
        }
    }
}
