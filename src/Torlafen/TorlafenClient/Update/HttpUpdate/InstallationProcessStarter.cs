/*
 * Hands a finished download to a Windows service that replaces the files. InstallUpdate makes sure
 * the update service exists and its registered executable is present, installing or reinstalling
 * it if needed. It then writes commands.xml into the update directory: wait for this application's
 * process to end, then copy each file from FilesToUpdate over the installed one. The service is
 * started with the paths of the signed file list, the commands file and a log file, and the reload
 * application can be launched to restart the client. InstallationStarted makes the sequence
 * single-use per instance.
 */
using System;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Windows.Forms;
using FentaTo;
using FentaTo.Log;
using Torlafen.Kernel;
using FentaTo.Services;
using Torlafen.LangTools;
using Microsoft.Win32;
using System.Diagnostics;
using LogLevel = FentaTo.Log.Logs.LogLevel;

namespace Torlafen.TorlafenClient.Update.HttpUpdate
{
    using Log = FentaTo.Log; // Torlafen.Log is the server's log namespace
    internal class InstallationProcessStarter : IInstallationProcessStarter
    {
        /// <summary>
        /// The service is looked up by this exact name.
        /// </summary>
        private const string UpdateServiceName = "BradeZaUpdate";
        private const string UpdateServiceFileName = "BradeZaUpdateSvc.exe";
        private const string CommandsFileName = "commands.xml";
        private const string UpdateLogFileName = "update.log";
        private const string ReloadAppFileName = "BradeZaUpdate.exe";

        public bool InstallationStarted { get; private set; }

        /// <summary>
        /// silent skips the elevated install through the reload app; restartApp launches the reload
        /// app at the end.
        /// </summary>
        public void InstallUpdate(IDownloadProcess process, bool silent, bool restartApp)
        {
            if (InstallationStarted)
                throw new InstallationProcessAlreadyStartedException();

            var updateService = FindUpdateService();
            if (updateService == null)
            {
                Logs.Log(LogLevel.Warning, "Service {0} not found", UpdateServiceName);
                updateService = InstallUpdateService(silent);
            }
            else if (!ServiceInstallationOk(updateService))
            {
                Logs.Log(LogLevel.Warning, "Service {0} is not correctly installed, need to reinstall", UpdateServiceName);
                RemoveService(updateService);
                updateService = InstallUpdateService(silent);
            }

            // Paths are joined with a backslash, so an UpdateDirectory of C:\Upd gives
            // C:\Upd\commands.xml.
            var commandsFile = string.Format("{0}\\{1}", process.UpdateDirectory, CommandsFileName);
            var updateDetailsFile = string.Format("{0}\\{1}", process.UpdateDirectory, process.UpdateDetailsFileName);
            var logFilePath = string.Format("{0}\\{1}", process.UpdateDirectory, UpdateLogFileName);

            var commands = CreateUpdateCommands(process);
            XmlSerializationSupport.Instance.WriteToFile(commandsFile, commands);

            // Only a stopped service is started; in any other state commands.xml is still
            // rewritten, but no start is requested.
            if (updateService.Status == ServiceControllerStatus.Stopped)
            {
                Logs.Log(LogLevel.Information, "Starting update istallation process: {0} {1} {2}",
                    commandsFile, updateDetailsFile, logFilePath);
                // -s is the signed file list, -c the commands file and -l the log file.
                updateService.Start(new[] { "-s", updateDetailsFile, "-c", commandsFile, "-l", logFilePath });
                AboutNewVersionForm.SetNewVersionInfoShowFlag(process.VersionAvailableInfo.Version);
            }
            else
            {
                Logs.Log(LogLevel.Warning, "Update installation is running");
            }
            InstallationStarted = true;

            // Runs after InstallationStarted is set, and its errors are logged and swallowed, so a
            // failed restart does not fail the installation.
            if (restartApp)
                StartReloadApplication();
        }

        /// <summary>
        /// Counts the installation as broken only when the registry ImagePath, with surrounding
        /// quotes trimmed, names a missing file. Any exception, including a missing key whose null
        /// value cannot be converted, is logged and counted as correct, so no reinstall follows.
        /// </summary>
        private bool ServiceInstallationOk(ServiceController service)
        {
            try
            {
                var imagePath = (Registry.GetValue(
                    "HKEY_LOCAL_MACHINE\\SYSTEM\\CurrentControlSet\\Services\\" + service.ServiceName,
                    "ImagePath", string.Empty)).ToString().Trim(new[] { '"' });
                Logs.Log(LogLevel.Debug, "Update service installation path: [{0}]", imagePath);

                return File.Exists(imagePath);
            }
            catch (Exception e)
            {
                Logs.Log(LogLevel.Error, e, "Problem with service installation check.");
                return true;
            }
        }

        /// <summary>
        /// Waits for the delete command to finish.
        /// </summary>
        private void RemoveService(ServiceController service)
        {
            // The controller is closed first so this process drops its handle to the service, and
            // WaitForExit blocks until sc returns before the caller reinstalls.
            string fullcommandline = "/C sc delete " + service.ServiceName;
            service.Close();
            Process proc = new Process();
            ProcessStartInfo psi = new ProcessStartInfo
            {
                WindowStyle = ProcessWindowStyle.Hidden,
                FileName = "cmd.exe",
                Arguments = fullcommandline
            };
            proc.StartInfo = psi;
            proc.Start();
            proc.WaitForExit();
        }

        /// <summary>
        /// Passes reload, the quoted path of this executable and the current arguments joined by
        /// spaces; a missing reload app is only a warning.
        /// </summary>
        private void StartReloadApplication()
        {
            try
            {
                var reloadAppProcessFile = Path.Combine(Application.StartupPath, ReloadAppFileName);
                if (!File.Exists(reloadAppProcessFile))
                {
                    Logs.Log(LogLevel.Warning, "Update application not found");
                    return;
                }
                Logs.Log(LogLevel.Information, "Starting reload application");
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(reloadAppProcessFile)
                {
                    Arguments = "reload \"" + Application.ExecutablePath + "\" " +
                                string.Join(" ", AGS.Args.ArgumentsValues)
                });
            }
            catch (Exception ex)
            {
                Logs.Log(LogLevel.Error, ex);
            }
        }

        /// <summary>
        /// Tries the elevated route unless silent, falls back to the SvcInstaller class if that
        /// yields no service, and fails if neither does. Every exception in the try, even its own
        /// not-found one, is wrapped in an UpdateServiceInstallationFail exception with the cause
        /// inside; a missing service executable throws NoUpdateService before that.
        /// </summary>
        private ServiceController InstallUpdateService(bool silent)
        {
            Logs.Log(LogLevel.Information, "Preparing to installation {0}", UpdateServiceName);

            var serviceFilePath = Path.Combine(Application.StartupPath, UpdateServiceFileName);
            if (!File.Exists(serviceFilePath))
                throw new Exception(LC.Localizer["TorlafenClient.NoUpdateService"]);
            try
            {
                ServiceController controller = null;
                if (!silent)
                {
                    controller = InstallUpdateServiceByReloadApp();
                }

                if (controller == null)
                {
                    controller = InstallByLibrary(serviceFilePath);
                }

                if (controller == null)
                {
                    Logs.Log(LogLevel.Error, "Service after installation not found");
                    throw new Exception(LC.Localizer["TorlafenClient.NoUpdateService"]);
                }

                return controller;
            }
            catch (Exception err)
            {
                Logs.Log(LogLevel.Error, err);
                throw new Exception(LC.Localizer["TorlafenClient.UpdateServiceInstallationFail"], err);
            }
        }

        /// <summary>
        /// The runas verb asks Windows for elevation. A wait over 5000 ms, a refused prompt or any
        /// other exception returns null, so the library route is tried next.
        /// </summary>
        private ServiceController InstallUpdateServiceByReloadApp()
        {
            var reloadAppProcessFile = Path.Combine(Application.StartupPath, ReloadAppFileName);
            if (!File.Exists(reloadAppProcessFile)) return null;
            try
            {
                var process = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(reloadAppProcessFile)
                {
                    Arguments = "installSvc",
                    Verb = "runas"
                });
                if (process != null && process.WaitForExit(5000))
                {
                    return FindUpdateService();
                }
                return null;
            }
            catch (Exception exception)
            {
                Logs.Log(LogLevel.Error, exception);
                return null;
            }
        }

        /// <summary>
        /// Any failure here is logged and returns null rather than throwing.
        /// </summary>
        private ServiceController InstallByLibrary(string serviceFilePath)
        {
            try
            {
                var installer = new SvcInstaller(SvcInstaller.EInstallationType.Install, serviceFilePath,
                                                                 string.Empty, string.Empty, string.Empty);
                installer.ProcessInstallation();
                return FindUpdateService();
            }
            catch (Exception err)
            {
                Logs.Log(LogLevel.Error, err);
                return null;
            }
        }

        /// <summary>
        /// Returns null when no service has exactly this name.
        /// </summary>
        private ServiceController FindUpdateService()
        {
            return ServiceController.GetServices()
                                    .FirstOrDefault(x => x.ServiceName == UpdateServiceName);
        }

        /// <summary>
        /// The WaitForEndProcess command is inserted first so it comes before every copy; copies
        /// follow in FilesToUpdate order.
        /// </summary>
        private UdpateCommandsList CreateUpdateCommands(IDownloadProcess process)
        {
            var commands = process.FilesToUpdate.Select(x => CreateCopyCommand(x, process.UpdateDirectory)).ToList();
            commands.Insert(0,
                            new UpdateCommand
                            {
                                Type = UpdateCommandType.WaitForEndProcess,
                                ProcessName = Application.ExecutablePath
                            });
            return new UdpateCommandsList(commands);
        }

        /// <summary>
        /// Both paths come from GetFullPath, so source and destination share the same relative
        /// path.
        /// </summary>
        private UpdateCommand CreateCopyCommand(SecurityUpdateFileInfo fileInfo, string updateDirectory)
        {
            return new UpdateCommand
            {
                Source = fileInfo.GetFullPath(updateDirectory),
                Destination = fileInfo.GetFullPath(Application.StartupPath),
                Type = UpdateCommandType.CopyFile
            };
        }
    }
}
