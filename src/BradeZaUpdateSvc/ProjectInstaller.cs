using System.Configuration.Install;
using System.ServiceProcess;

namespace BradeZaUpdateSvc
{
    [System.ComponentModel.RunInstaller(true)]
    public partial class ProjectInstaller : System.Configuration.Install.Installer
    {
        /// <summary>
        /// Found by the install tools through RunInstaller. Registers "BradeZaUpdate" to run as
        /// LocalSystem.
        /// </summary>
        public ProjectInstaller()
        {
            InitializeComponent();
        }
    }
}
