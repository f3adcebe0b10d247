using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Torlafen.LangTools;
using FentaTo.Log;

namespace Torlafen.TorlafenClient.Update
{
    /// <summary>
    /// After an update the first login shows what the new version brings. Starting the update
    /// service records the version being installed (SetNewVersionInfoShowFlag); once the program
    /// runs as that version, NeedToShowVersionInfo is true until the window has been shown.
    /// </summary>
    internal class AboutNewVersionForm : FormVersionHistory
    {
        private const string NewVersionInfoKey = "NewVersionInfo";

        public AboutNewVersionForm()
        {
            string shown = ReadFlag();
            TBoxNews.Text = NewsText(LoadHistory().Where(v => v == new VersionInfo(Application.ProductVersion)));
            // Shown once: the flag goes with the window.
            if (!string.IsNullOrEmpty(shown))
                WriteFlag(null);
        }

        public override void Localize()
        {
            if (LC.Localizer != null)
                Text = LC.Localizer["TorlafenClient.AboutVersion"];
        }

        public static void SetNewVersionInfoShowFlag(string version)
        {
            WriteFlag(version);
        }

        public static bool NeedToShowVersionInfo()
        {
            string version = ReadFlag();
            if (string.IsNullOrEmpty(version))
                return false;
            return new VersionInfo(version) == new VersionInfo(Application.ProductVersion);
        }

        private static string ReadFlag()
        {
            try
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Constants.Client.ClientRegistryPath))
                    return key?.GetValue(NewVersionInfoKey) as string;
            }
            catch (Exception e)
            {
                Logs.Log(Logs.LogLevel.Warning, e);
                return null;
            }
        }

        private static void WriteFlag(string version)
        {
            try
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Constants.Client.ClientRegistryPath))
                {
                    if (version == null)
                        key.DeleteValue(NewVersionInfoKey, false);
                    else
                        key.SetValue(NewVersionInfoKey, version, RegistryValueKind.String);
                }
            }
            catch (Exception e)
            {
                Logs.Log(Logs.LogLevel.Warning, e);
            }
        }
    }
}
