using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace BradeZaUpdate
{
    public class UpdateServiceInstaller
    {
        public void Install()
        {
            try
            {
                // FentaTo contain the service installer
                var fentatoFileName = Path.Combine(Application.StartupPath, "FentaTo.dll");
                var svcFilePath = Path.Combine(Application.StartupPath, "BradeZaUpdateSvc.exe");
                // Both the helper library and the service executable must be next to the launcher,
                // otherwise installation is skipped with nothing logged.
                if (!File.Exists(fentatoFileName) || !File.Exists(svcFilePath))
                {
                    return;
                }

                // The installer type is resolved by reflection, so renaming its type, nested enum,
                // field or method breaks this at run time. A missing ProcessInstallation is
                // skipped silently; other lookups throw and end up in the event log.
                var fentato = Assembly.LoadFile(fentatoFileName);
                var svcType = fentato.GetType("FentaTo.Services.SvcInstaller");
                var enumType = svcType.GetNestedType("EInstallationType");
                var value = enumType.GetField("InstallAndSetAccess").GetValue(null);
                var svcInstaller = Activator.CreateInstance(svcType, value, svcFilePath, string.Empty, string.Empty, string.Empty);
                svcType.GetMethod("ProcessInstallation")?.Invoke(svcInstaller, null);
            }
            catch (Exception ex)
            {
                EventLogger.LogError(ex.Message);
            }
        }
    }
}
