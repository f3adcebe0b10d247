/*
 * Starts the desktop client. It picks a data folder, sets up logging and crash handlers, and reads
 * the Windows version to decide which TLS protocols to enable. It then loads the localizer, the
 * license and the configuration in that order, and any failure ends startup with a message box.
 * The localizer has to come before the later steps because their error texts are looked up through
 * it. Shared state such as paths, arguments, config, license and connections lives in the static
 * AGS object, and OnApplicationExit releases the connections stored there.
 */
using System;
using Shared.Communication3;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using System.IO;
using System.Data;
using System.Threading;
using System.Runtime.InteropServices;
using Torlafen.DBTools;
using Torlafen.Kernel;
using Torlafen.ResData;
using Torlafen.CommonComp;
using Torlafen.LangTools;
using Torlafen.Utils;
using FentaTo.Log;
using Torlafen.Analisys;
using DegeoCacheComm;

namespace Torlafen.TorlafenClient
{
    static class Program
    {
        /// <summary>
        /// Exception dialogs that are open right now. ShowThreadExceptionDialog adds one while it
        /// is modal and removes it when it closes, so ActivateExceptionBoxes can reach every open
        /// dialog.
        /// </summary>
        private static readonly List<ExceptionInfo> ExceptionBoxes = new List<ExceptionInfo>();

        const int Tls11 = 0x00000300;
        const int Tls12 = 0x00000C00;
        /// <summary>
        /// The raw SecurityProtocolType value for TLS 1.3. Main casts it where it is used instead
        /// of naming an enum member.
        /// </summary>
        const int Tls13 = 0x00003000; 

        [STAThread]
        static void Main(string[] args)
        {
            // Created before anything else, but its FirstInstance flag is only checked near the
            // end of Main, after the license and configuration have been loaded.
            SingleInstance singleInstance = new SingleInstance();

            string executablePath = Application.ExecutablePath;
            // Cuts everything after the last backslash but keeps the backslash itself, so
            // "C:\App\Client.exe" becomes "C:\App\". Later paths such as executablePath + "log", +
            // "lng" and + "Plugins" rely on that trailing separator.
            executablePath = executablePath.Remove(executablePath.LastIndexOf("\\") + 1);
            string dataPath = executablePath + "\\config";

            // A config folder next to the executable makes that the data path (portable install);
            // otherwise a per-user Galtavan folder in roaming AppData is used and created.
            if (Directory.Exists(dataPath) == false)
            {
                dataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Galtavan";
                if (Directory.Exists(dataPath) == false)
                {
                    try
                    {
                        Directory.CreateDirectory(dataPath);
                    }
                    catch (Exception e)
                    {
                        // The plain MessageBox is used here because neither logging nor the
                        // localizer has been set up at this point.
                        MessageBox.Show("Nie można uruchomić aplikacji: " + e.Message);
#pragma warning disable 162
                        dataPath = null;
#pragma warning restore 162
                        return;
                    }
                }
            }

            // Must be set before SearchForLicenceFile runs, because that method builds the license
            // destination path from it.
            AGS.ApplicationDataPath = dataPath;

            // Inicjalizacja logow
            InitLogs(executablePath, dataPath);

            Application.ThreadException += UIThreadException;

            // This call must come before any window is created. CatchException sends exceptions on
            // the Windows Forms thread to UIThreadException instead of the default dialog.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);

            // Catch exceptions for all other threads.
            AppDomain.CurrentDomain.UnhandledException +=
                new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

            // Fills AGS.OperationSystemVersion from the output of the "ver" command. The two log
            // lines below record both the version the runtime reports and the parsed one.
            SetOsVersion();

            Logs.Log(Logs.LogLevel.Information, "OS Version: {0}", Environment.OSVersion.Version);
            Logs.Log(Logs.LogLevel.Information, "OS Version: {0}", AGS.OperationSystemVersion);

            // Version 6.1 is Windows 7. If the version could not be determined,
            // OperationSystemVersion's getter gives Environment.OSVersion instead.
            if (IsWindows7OrGreater())
            {
                // Each protocol is OR-ed in separately, so if the runtime rejects one it is only
                // logged and skipped. The others, and the protocols that were already set, stay
                // enabled.
                AddTlsIfSupported(SecurityProtocolType.Tls, "Tls 1.0");
                AddTlsIfSupported(SecurityProtocolType.Tls11, "Tls 1.1");
                AddTlsIfSupported(SecurityProtocolType.Tls12, "Tls 1.2");

                AddTlsIfSupported((SecurityProtocolType) Tls13, "Tls 1.3");

                Logs.Log(Logs.LogLevel.Information, "SecurityProtocols is set to: {0}",
                    ServicePointManager.SecurityProtocol);
            }

            string artefact = "";

            artefact += " >> wersja";

            Logs.Log(Logs.LogLevel.Information, "Application starting {0} {1}", artefact, Application.ProductVersion);

            // AGS.Args is read below for "lic", "cfg" and the "naruto" mode.
            AGS.Args = new Arguments(args);


            // Ta wartość będzie sprawdzana przy przelogowaniu, abysmy mogli wykryć czy baza zresetowała połączenia
            Random rnd = new Random((int) DateTime.Now.Ticks);
            // Each Random.Next() result is non-negative and below int.MaxValue. The first call is
            // shifted left 32 bits to fill the high half, and the second is added as the low half,
            // so the token is a non-negative 64-bit value. The seed is the current tick count
            // truncated to int.
            AGS.ApplicationToken = ((long) rnd.Next() << 32) + rnd.Next();

            // Monitoring zakończenia aplikacji
            Application.ApplicationExit += OnApplicationExit;

            // Start aplikacji
            Application.EnableVisualStyles();
            // Like EnableVisualStyles, this must run before the first window is created, including
            // any message box shown by the steps below.
            Application.SetCompatibleTextRenderingDefault(false);

            //for backwards compatible
            MsgInitialization.Initialize();

            // Every later message box text comes from the localizer, so startup stops if it can't
            // be loaded.
            if (InitLocalizer(executablePath) == false)
                return;

            // Parse arguments
            string licFile = AGS.Args["lic"];
            string cfgFile = AGS.Args["cfg"];

            if (cfgFile == null) cfgFile = "Galtavan.cfg";

            if (licFile == null) licFile = "License.alk";


            // If either argument is passed as the literal text "true", FormSelectLicCfg opens so
            // the user can pick both file names. Cancelling it ends startup.
            if ((licFile == "true") || (cfgFile == "true"))
            {
                if (ShowAdminWindow(ref licFile, ref cfgFile) != DialogResult.OK)
                    return;
            }

            // LoadAndVerifyLicense shows its own error messages, so returning here needs nothing
            // more.
            if (LoadAndVerifyLicense(licFile, executablePath) == false)
                return;

            try
            {
                AGS.Config = new Configuration();
                AGS.Config.LoadConfig(cfgFile);
                // The level read here replaces the levels the file logs were created with in
                // InitLogs. The setting defaults to "Debug".
                Logs.ChangeAllFileLogLevel(Logs.GetLogLevel(AGS.Config.GetValue("/Main/LogLevel", "Debug")));

                AGS.StatusShortFrames = AGS.Config.GetValue("/Status/ShortFrame", false);
                AGS.StatusFrameDriver = AGS.Config.GetValue("/Status/FrameDriver", false);
            }
            catch (Exception e)
            {
                TorlafenMessageBox.Show("Configuration file error.", "Error",
                    MessageBoxButtons.OK,
                    MessageBoxIconA.Error);
                Logs.Log(Logs.LogLevel.FatalError, e);
                return;
            }

            try
            {
                // A failure while switching language is only logged. The localizer keeps the
                // language it was created with and startup goes on.
                var language = AGS.Config.GetValue("/Main/Language", "Polish");
                if (language != LC.Localizer.Language)
                    LC.Localizer.Language = language;
            }
            catch (Exception e)
            {
                Logs.Log(Logs.LogLevel.FatalError, e);
            }

            // Polish uses the base help file Galtavan.chm. Other languages append the code, for
            // example "en" gives Galtavan_en.chm.
            if (LC.Localizer.LangCode == "pl")
                AGS.HelpFileName = String.Format("{0}.{1}", "Galtavan", "chm");
            else
                AGS.HelpFileName = String.Format("{0}_{2}.{1}", "Galtavan", "chm", LC.Localizer.LangCode);

            AGS.ShowSplash = AGS.Config.GetValue("/Main/Splashscreen", false);

            // The single-instance check comes only after license and configuration loading, so a
            // second instance runs those steps before it is told to stop.
            if (AGS.Args.IsInMode("naruto") || singleInstance.FirstInstance)
            {
                if (AGS.ShowSplash)
                    SplashScreen.ShowSplashScreen();

                SplashScreen.SetMaxSteps(7);
                Application.DoEvents();

                SplashScreen.IncStep();
                // Plugins are loaded from the Plugins folder next to the executable, between
                // splash progress steps.
                AGS.Plugins.LoadPlugins(executablePath + "Plugins");
                SplashScreen.IncStep();
                SplashScreen.IncStep();
                SplashScreen.IncStep();

                AGS.AppTitle = LC.Localizer["TorlafenClient.AppTitle"];

                SplashScreen.IncStep();

                Thread.Sleep(500);

                // Application.Run blocks until the main form closes. After that, ApplicationExit
                // fires and OnApplicationExit releases the shared connections.
                Application.Run(new MainForm());
            }
            else
                TorlafenMessageBox.Show(LC.Localizer["Messages.SingleInstance"],
                    LC.Localizer["Messages.Info"],
                    MessageBoxButtons.OK,
                    MessageBoxIconA.Information);
        }

        /// <summary>
        /// Support is tested by trying to OR the flag into ServicePointManager.SecurityProtocol.
        /// Any exception, not only NotSupportedException, counts as unsupported and is logged; a
        /// successful add is logged as supported.
        /// </summary>
        private static void AddTlsIfSupported(SecurityProtocolType tlsType, string tslProtocolName)
        {
            // dodajemy TLS do listy obslugiwanych protokolow jesli procedura ServicePointManager.SecurityProtocol |= tlsType nie poleci wyjatkiem NotSupportedException
            try
            {
                ServicePointManager.SecurityProtocol |= tlsType;
            }
            catch (Exception)
            {
                Logs.Log(Logs.LogLevel.Information, "Nieobsługiwany protokół " + tslProtocolName);
                return;
            }

            Logs.Log(Logs.LogLevel.Information, "Obsługiwany protokół " + tslProtocolName);
        }

        /// <summary>
        /// Compares the major number, then the minor one. Versions 6.1 and 6.2 pass, 6.0 fails, and
        /// 10.0 passes because its major number is above 6.
        /// </summary>
        private static bool IsWindows7OrGreater()
        {
            return AGS.OperationSystemVersion.Major > 6 ||
                   (AGS.OperationSystemVersion.Major == 6 && AGS.OperationSystemVersion.Minor >= 1);
        }
        /// <summary>
        /// cmd.exe reads "ver" from redirected standard input. Closing the input lets cmd exit, so
        /// ReadToEnd returns the whole output instead of blocking. Any failure is logged and leaves
        /// AGS.OperationSystemVersion unchanged.
        /// </summary>
        private static void SetOsVersion()
        {
            var sysCmd = new System.Diagnostics.Process();

            try
            {
                sysCmd.StartInfo.FileName = "cmd.exe";
                sysCmd.StartInfo.RedirectStandardInput = true;
                sysCmd.StartInfo.RedirectStandardOutput = true;
                sysCmd.StartInfo.CreateNoWindow = true;
                sysCmd.StartInfo.UseShellExecute = false;

                sysCmd.Start();
                sysCmd.StandardInput.WriteLine("ver");
                sysCmd.StandardInput.Flush();
                sysCmd.StandardInput.Close();

                AGS.OperationSystemVersion = ParseOsVersion(sysCmd.StandardOutput.ReadToEnd());
            }
            catch (Exception e)
            {
                Logs.Log(Logs.LogLevel.Error, e);
            }
        }

        /// <summary>
        /// Takes the text between the last ']' and the space before it. Example: "... [Version
        /// 6.1.7601]" gives "6.1.7601", which splits into 6, 1 and 7601, so the result is
        /// 6.1.7601.0. A missing bracket, a missing space or fewer than two numbers give null. A
        /// part that isn't a number also gives null, because int.Parse throws into the catch. The
        /// numbers go to Version in constructor order, so the third one becomes Version.Build.
        /// </summary>
        private static Version ParseOsVersion(string versionString)
        {
            try
            {
                // znajdz koniec wersji w stringu
                var idxVersionEnd = versionString.LastIndexOf(']');
                if (idxVersionEnd == -1) return null;

                // znajdz poczatek wersji w stringu
                var idxVersionStart = versionString.LastIndexOf(' ', idxVersionEnd);
                if (idxVersionStart == -1) return null;

                // obetnij numer wersji z ciagu
                var versionLength = idxVersionEnd - idxVersionStart - 1;

                // podziel na nie puste czesci, sprobuj przekonwertowac na liczby
                var versions =
                    versionString.Substring(idxVersionStart + 1, versionLength)
                               .Split(new[] {'.'}, StringSplitOptions.RemoveEmptyEntries);

                var intVersions = Array.ConvertAll(versions, int.Parse);

                if (intVersions.Length < 2) return null;

                var major = intVersions[0];
                var minor = intVersions[1];
                var revision = intVersions.Length > 2 ? intVersions[2] : 0;
                var build = intVersions.Length > 3 ? intVersions[3] : 0;

                return new Version(major, minor, revision, build);
            }
            catch (Exception e)
            {
                Logs.Log(Logs.LogLevel.Error, e);
                return null;
            }
        }

        #region Implementation - Functions

        /// <summary>
        /// Initialize the logging facility. Load the logging configuration from the configuration file. 
        /// Write not handled exception for Console.
        /// </summary>
        static void InitLogs(string executablePath, string dataPath)
        {
            // Najpierw logi sprawdzamy czy mozemy zapisac w katalogu aplikacji jak nie pracujemy na systemie rozlicznym z XP
            // Jak nie to sprobujemy utworzyc katalog w katalogu danych czyli na windows 7 (ruchoma) 
            // windows xp (dokumenty i ustawien)

            // Najpierw sprawdzamy katalog aplikacji
            string logPath = executablePath + "log";
            // If the folder next to the executable can't be created or written to, logs go to a
            // "log" folder under the data path instead.
            if (CreateLogDirectory(logPath) == false)
            {
                // Jezeli wystapil blad utworzenia
                // to tworzymy w katalogu danych
                logPath = dataPath + "\\log";
                CreateLogDirectory(logPath);
            }

            // Two file logs share the folder. "trace" starts at Debug with date, time and task
            // title. "traceMeasurment" starts at Information. Main later changes both levels
            // through ChangeAllFileLogLevel after the configuration loads.
            Logs.AddNewFileLog(logPath, "trace", "log",
                               Logs.LogLevel.Debug
                               ,
                               Logs.EFormatFlags.SHOW_DATE | Logs.EFormatFlags.SHOW_SEPARATOR |
                               Logs.EFormatFlags.SHOW_TIME | Logs.EFormatFlags.SHOW_TASK_TITLE,
                               "----------------------------------",
                               "yyyy-MM-dd HH:mm:ss"
                               ,
                               0);

            Logs.AddNewFileLog(100, logPath, "traceMeasurment", "log",
                               Logs.LogLevel.Information
                               ,
                               Logs.EFormatFlags.SHOW_TASK |
                               Logs.EFormatFlags.SHOW_TIME |
                               Logs.EFormatFlags.SHOW_MSG_TYPE,
                               "----------------------------------",
                               "yyyy-MM-dd HH:mm:ss"
                               ,
                               0);
            // The adapter has to exist before its WriteMessage method is registered below as a
            // delegate log at Information level.
            AGS.LogAdapter = new AppLogAdapter();

            // Add delegate log to file
            Logs.AddNewDelegateLog(
                        AGS.LogAdapter.WriteMessage,
                        Logs.LogLevel.Information
                        , (Logs.EFormatFlags.SHOW_TIME | Logs.EFormatFlags.SHOW_SEPARATOR)
                        , "=============================================="
                        , "yyyy-MM-dd HH:mm:ss"
                        , 0);

        }

        /// <summary>
        /// Initialize the language localizer. Load a file reference to DLL resource file..
        /// </summary>
        static bool InitLocalizer(string executablePath)
        {
            try
            {
                // The localizer reads the "lng" folder next to the executable and starts in
                // Polish. Main may switch the language once the configuration is loaded.
                LC.Localizer = new TorlafenLocalizer(executablePath + "lng", "Polish");
                // From here on, a lookup of a missing key is set to throw, which matters for every
                // LC.Localizer[...] call made later.
                LC.Localizer.ActionOnEntryNotFound = TorlafenLocalizer.OnErrorActions.Throw;
                return true;
            }
            catch (ArgumentException e)
            {
                // blad pliku jezykowego
                TorlafenMessageBox.Show("Language file error: An element with the same key already exists.", "Error",
                                    MessageBoxButtons.OK,
                                    MessageBoxIconA.Error);
                Logs.Log(Logs.LogLevel.FatalError, e);
                return false;
            }
            catch (Exception e)
            {
                // blad pliku jezykowego
                TorlafenMessageBox.Show("Language file error.", "Error",
                                    MessageBoxButtons.OK,
                                    MessageBoxIconA.Error);
                Logs.Log(Logs.LogLevel.FatalError, e);
                return false;
            }
        }

        /// <summary>
        /// Load and Veryfi license
        /// </summary>
        private static bool LoadAndVerifyLicense(string licFile, string executablePath)
        {
            // Null means SearchForLicenceFile has already dealt with the user: they cancelled, or
            // an error was shown.
            string licDestFile = SearchForLicenceFile(licFile, executablePath);

            if (licDestFile == null) return false;

            LicenseKey license = new LicenseKey();

            if (license.LoadAndVeryfi(licDestFile, PublicKey.PublicKey.PubKey) == false)
            {
                // plik lic jest niepoprawny (brak podpisu lub plik zmodyfikiowany)
                TorlafenMessageBox.Show(LC.Localizer["Messages.AuthLicenseKeyFailed"],
                    LC.Localizer["Messages.Error"],
                    MessageBoxButtons.OK,
                    MessageBoxIconA.Error);
                return false;
            }

            DateTime expirationTime = ((XMLDocSupport)license).GetDateTime("/Data/ExpirationTime");

            // Only the date parts are compared, so a license stays valid for its whole expiry day.
            // One expiring on day 10 still passes on day 10 and fails from day 11.
            if (expirationTime.Date < DateTime.Now.Date)
            {
                TorlafenMessageBox.Show(LC.Localizer["Messages.AuthLicenseExpiration"],
                    LC.Localizer["Messages.Error"],
                    MessageBoxButtons.OK,
                    MessageBoxIconA.Error);
                return false;
            }

            // The license is stored only after it has passed both checks. The diagnostic flag is
            // then taken from it.
            AGS.LicenseKey = license;
            AGS.IsDiagnosticMode = AGS.LicenseKey.IsDiagnosticLic();

            return true;
        }

        /// <returns> NULL jezeli nie znaleziono</returns>
        private static string SearchForLicenceFile(string licFile, string executablePath)
        {
            // Jezeli znajduje sie plik w katalogu z danymi to wszysko OK
            string licDestFile = AGS.ApplicationDataPath + @"\" + licFile;
            // The file is looked for in the data folder first, then in the executable folder, then
            // in a file the user picks. The last two are copied into the data folder, so every
            // success returns the data-folder path. Any exception, such as a failed copy, is
            // logged and shown, and null is returned.
            try
            {
                if (File.Exists(licDestFile))
                {
                    return licDestFile;
                }

                Logs.Log(Logs.LogLevel.Information, "No license file in data dir - {0}", licDestFile);

                // Jezeli nie znaleziono pliku w biezacym katalogu to szukamy w katalogu z aplikacjąs
                string licSrcFile = executablePath + @"\" + licFile;
                if (File.Exists(licSrcFile))
                {
                    Logs.Log(Logs.LogLevel.Information, "Found license file in executable dir [{0}], and try to copy to data dir", licSrcFile);

                    // Jezeli jest plik licensecy w katalogu z aplikacja to go kopiujemy (nie nadpisyjemy)
                    File.Copy(licSrcFile, licDestFile, false);
                    return licDestFile;
                }

                Logs.Log(Logs.LogLevel.Information, "No license file in executable dir - {0}", licSrcFile);

                if (TorlafenMessageBox.Show(LC.Localizer["Messages.AuthLicenseKeyMissing"],
                    LC.Localizer["Messages.Error"],
                    MessageBoxButtons.OKCancel,
                    MessageBoxIconA.Error) == DialogResult.Cancel)
                {
                    return null;
                }

                OpenFileDialog fileDialog = new OpenFileDialog();
                fileDialog.DefaultExt = "*.alk";
                fileDialog.Filter = "Plik licencji (*.alk)|*.alk";
                fileDialog.Title = "Wybierz plik licencji...";
                if (fileDialog.ShowDialog() != DialogResult.OK)
                    return null;

                Logs.Log(Logs.LogLevel.Information, "User chose license file {0}, try to copy to data dir", fileDialog.FileName);

                // Copying without overwrite works here because the destination was found missing
                // at the start of the method.
                File.Copy(fileDialog.FileName, licDestFile, false);
                return licDestFile;
            }
            catch (Exception e)
            {
                Logs.Log(Logs.LogLevel.Error, e);
                TorlafenMessageBox.Show(LC.Localizer["Messages.LicenseKey"],
                    LC.Localizer["Messages.Error"],
                    MessageBoxButtons.OK,
                    MessageBoxIconA.Error);
                return null;
            }
        }

        static void GoogleAnalyticsLogFunc(string msg)
        {
        }

        /// <summary>
        /// Public, so other code can bring every open exception dialog to the front. The list holds
        /// only dialogs that ShowThreadExceptionDialog is showing right now.
        /// </summary>
        public static void ActivateExceptionBoxes()
        {
            foreach (var exceptionInfo in ExceptionBoxes)
                exceptionInfo.Activate();
        }

        /// <summary>
        /// Returns true after creating a missing folder and false if creating it throws. For a
        /// folder that already exists, it returns the result of AGS.IsDirectoryWritable.
        /// </summary>
        static bool CreateLogDirectory(string logDir)
        {
            // Tworzymy katalog na logi jezeli nie istnial wczesniej
            if (Directory.Exists(logDir) == false)
            {
                try
                {
                    Directory.CreateDirectory(logDir);
                }
                catch (Exception)
                {
                    return false;
                }
            }
            else
            {
                return AGS.IsDirectoryWritable(logDir);
            }
            return true;
        }

        private static DialogResult ShowAdminWindow(ref string licFile, ref string cfgFile)
        {
            // The form starts with the current names and writes back only on OK, so Cancel leaves
            // both ref arguments unchanged.
            FormSelectLicCfg fsl = new FormSelectLicCfg();
            fsl.CfgFile = cfgFile;
            fsl.LicFile = licFile;
            DialogResult result = fsl.ShowDialog();
            if (result == DialogResult.OK)
            {
                licFile = fsl.LicFile;
                cfgFile = fsl.CfgFile;
            }

            return result;
        }

        #endregion

        #region Implementation - Event handlers

        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            try
            {
                // The cast throws if the thrown object isn't an Exception. That failure, like one
                // from UIThreadException, ends up in the catch, which shows a message and exits.
                Exception ex = (Exception)e.ExceptionObject;
                UIThreadException(sender, new ThreadExceptionEventArgs(ex));
            }
            catch (Exception exc)
            {
                try
                {
                    TorlafenMessageBox.Show("Fatal Non-UI Error", "Fatal Non-UI Error. Could not write the error to the event log. Reason: " + exc.Message, MessageBoxButtons.OK, MessageBoxIconA.Error);
                }
                finally
                {
                    // Runs in finally, so the application exits even if showing the message fails.
                    Application.Exit();
                }
            }
        }

        static void UIThreadException(object sender, ThreadExceptionEventArgs t)
        {
            DialogResult result = DialogResult.Cancel;
            try
            {
                // Normally the exception is only logged. If logging itself throws, a message is
                // shown and the application exits.
                Logs.Log(Logs.LogLevel.FatalError, t.Exception);
            }
            catch
            {
                try
                {
                    TorlafenMessageBox.Show("Fatal Windows Error", "Fatal Windows Forms Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIconA.Error);
                }
                finally
                {
                    Application.Exit();
                }
            }

            // Exits the program when the user clicks Abort.
            if (result == DialogResult.Abort)
                Application.Exit();
        }

        private static DialogResult ShowThreadExceptionDialog(string title, Exception e)
        {
            // ExceptionInfo is a dialog filled from the exception. It stays in ExceptionBoxes only
            // while ShowDialog is blocking.
            ExceptionInfo eInfo = new ExceptionInfo();
            eInfo.Message = e.Message;
            eInfo.StackTrace = e.StackTrace;
            eInfo.Text = title;
            ExceptionBoxes.Add(eInfo);
            DialogResult dResult = eInfo.ShowDialog();
            ExceptionBoxes.Remove(eInfo);
            return dResult;
        }

        /// <summary>
        /// Releases resources in this order: pooled SQL connections, then the cache connection,
        /// then the client and diagnostic connections. Their AGS fields are cleared after Stop.
        /// </summary>
        private static void OnApplicationExit(object sender, EventArgs e)
        {
            // Close all opened SQL connections
            AGS.SqlConnMgr.Dispose();

            // Zamykamy polaczenie do cache'a
            if (AGS.CacheConn != null)
            {
                AGS.CacheConn.Close();
                AGS.CacheConn.Dispose();
            }

            // zakonczenie klienta
            if (AGS.CliConn != null)
            {
                AGS.CliConn.Stop();
                AGS.CliConn = null;
            }

            if (AGS.DiagConn != null)
            {
                AGS.DiagConn.Stop();
                AGS.DiagConn = null;
            }
        }

        #endregion


    }
}
