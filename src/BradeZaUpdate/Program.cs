using System;
using System.Windows.Forms;

namespace BradeZaUpdate
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // With no arguments the launcher does nothing.
            if (args.Length == 0)
            {
                return;
            }

            if (args[0].Equals("installSvc"))
            {
                var svcInstaller = new UpdateServiceInstaller();
                svcInstaller.Install();
                return;
            }

            // "reload" needs at least one more argument; the full argument array, including
            // "reload", is passed on to MainForm.
            if (args[0].Equals("reload"))
            {
                if (args.Length == 1)
                {
                    return;
                }

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new MainForm(args));
            }
        }
    }
}
