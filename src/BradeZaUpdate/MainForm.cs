using System;
using System.Diagnostics;
using System.Linq;
using System.ServiceProcess;
using System.Windows.Forms;

namespace BradeZaUpdate
{
    /// <summary>
    /// Shown while the update service installs the client's new files; when the service is no longer
    /// running it starts the client again (args: "reload", the client's path, the client's arguments)
    /// and closes.
    /// </summary>
    public class MainForm : Form
    {
        private const string UpdateServiceName = "BradeZaUpdate";
        private readonly string ClientPath;
        private readonly string ClientArgs;
        private readonly Timer CheckTimer = new Timer { Interval = 500 };

        public MainForm(string[] args)
        {
            ClientPath = args[1];
            ClientArgs = string.Join(" ", args.Skip(2).Select(a => a.Contains(" ") ? "\"" + a + "\"" : a));
            Text = "BradeZa Update";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new System.Drawing.Size(320, 60);
            Controls.Add(new Label { Text = "Updating...", Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter });
            CheckTimer.Tick += CheckTimer_Tick;
            CheckTimer.Start();
        }

        private void CheckTimer_Tick(object sender, EventArgs e)
        {
            if (IsUpdateServiceRunning())
                return;
            CheckTimer.Stop();
            try
            {
                Process.Start(new ProcessStartInfo(ClientPath, ClientArgs));
            }
            catch (Exception ex)
            {
                EventLogger.LogError(ex.Message);
            }
            Close();
        }

        private static bool IsUpdateServiceRunning()
        {
            try
            {
                using (var service = new ServiceController(UpdateServiceName))
                    return service.Status != ServiceControllerStatus.Stopped;
            }
            catch (Exception)
            {
                // Not installed, or no service manager to ask.
                return false;
            }
        }
    }
}
