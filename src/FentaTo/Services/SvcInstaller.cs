/*
 * Installs or uninstalls a Windows service held in an assembly file, can override its name,
 * display name and description, and can grant a fixed set of service rights to the well-known
 * group whose SID bytes are in buff. ParseArgs fills the path, the name overrides and the
 * installation mode. ProcessInstallation then loads the assembly's installers, applies the
 * overrides to the first ServiceInstaller found and records the resulting service name. It runs
 * install or uninstall before any access change. ActualServiceName is shared state that
 * IsInstalled and SetCommonUserAccess read, so GetServiceName must run before them.
 */
using System;
using System.Collections;
using System.Configuration.Install;
using System.IO;
using System.ServiceProcess;

namespace FentaTo.Services
{
    public class SvcInstaller
    {
        /// <summary>
        /// Install and SetAccessOnly merge into InstallAndSetAccess when both -i and -a are given;
        /// Unknown means no mode has been chosen yet.
        /// </summary>
        public enum EInstallationType
        {
            Unknown = 0, Install = 1, Uninstall, SetAccessOnly, InstallAndSetAccess
        }

        private string ServicePath;
        private string NewServiceName;
        private string NewServiceDisplay;
        private string NewServiceDescription;
        private EInstallationType InstallationType;
        private string ActualServiceName;
        public SvcInstaller()
            : this(EInstallationType.Unknown, null, null, null, null) { }
        public SvcInstaller(EInstallationType installationType, string servicePath, string newServiceName, string newServiceDisplay, string newServiceDescription)
        {
            this.ServicePath = servicePath;
            this.NewServiceName = newServiceName;
            this.NewServiceDisplay = newServiceDisplay;
            this.NewServiceDescription = newServiceDescription;
            this.InstallationType = installationType;
        }
        /// <summary>
        /// Starts at index 1, so args[0] is never read as a flag or a path. Returns false when a
        /// value flag lacks its value, when no path was given, or when the path does not exist.
        /// When it returns true the mode is never Unknown, because a path with no mode flag becomes
        /// Install.
        /// </summary>
        public bool ParseArgs(string[] args)
        {
            try
            {
                for (int i = 1; i < args.Length; ++i)
                {
                    switch (args[i])
                    {
                        // -i and -a combine in either order: -i then -a, and -a then -i, both end
                        // at InstallAndSetAccess.
                        case "-i":
                            if (InstallationType == EInstallationType.SetAccessOnly)
                                InstallationType = EInstallationType.InstallAndSetAccess;
                            else
                                InstallationType = EInstallationType.Install;
                            break;
                        // -a after -u leaves Uninstall in place, while a later -u overrides any
                        // earlier choice.
                        case "-a":
                            if (InstallationType == EInstallationType.Install)
                                InstallationType = EInstallationType.InstallAndSetAccess;
                            else if (InstallationType == EInstallationType.Unknown)
                                InstallationType = EInstallationType.SetAccessOnly;
                            break;
                        case "-u":
                            InstallationType = EInstallationType.Uninstall;
                            break;
                        case "-nn":
                            // Consumes the next argument as the value; at the end of args the
                            // index runs past the array, and the catch turns that into false.
                            NewServiceName = args[++i];
                            break;
                        case "-ns":
                            NewServiceDisplay = args[++i];
                            break;
                        case "-nd":
                            NewServiceDescription = args[++i];
                            break;
                        // Any token that is not a flag is taken as the assembly path; if several
                        // appear, the last one wins.
                        default:
                            ServicePath = args[i];
                            break;
                    }
                }

                // For example, arguments {x, svc.exe} with no flags give Install for svc.exe.
                if (InstallationType == EInstallationType.Unknown && !string.IsNullOrEmpty(ServicePath))
                    InstallationType = EInstallationType.Install;

                return CheckParameters();
            }
            catch
            {
                return false;
            }
        }

        private bool CheckParameters()
        {
            if (string.IsNullOrEmpty(ServicePath) || !File.Exists(ServicePath))
                return false;

            return true;
        }

        /// <summary>
        /// Order matters. The overrides go onto the ServiceInstaller before its name is read, so
        /// ActualServiceName reflects -nn. Install runs before the access change so the service
        /// exists when it is opened. Uninstall never changes access.
        /// </summary>
        public void ProcessInstallation()
        {
            using (AssemblyInstaller installer = GetInstaller())
            {
                string helpText = installer.HelpText;
                ChangeServiceInfo(installer);
                GetServiceName(installer);

                if (InstallationType == EInstallationType.Install || InstallationType == EInstallationType.InstallAndSetAccess)
                    InstallService(installer);
                else if (InstallationType == EInstallationType.Uninstall)
                    UninstallService(installer);

                if (InstallationType == EInstallationType.InstallAndSetAccess || InstallationType == EInstallationType.SetAccessOnly)
                    SetCommonUserAccess();
            }
        }

        /// <summary>
        /// Loads the assembly at ServicePath with no extra command-line arguments and asks for a
        /// new install context instead of reusing one.
        /// </summary>
        private AssemblyInstaller GetInstaller()
        {
            AssemblyInstaller installer = new AssemblyInstaller(ServicePath, null);
            installer.UseNewContext = true;
            return installer;
        }
        /// <summary>
        /// Only non-empty values replace the defaults built into the assembly; throws if no
        /// ServiceInstaller exists anywhere in the installer tree.
        /// </summary>
        private void ChangeServiceInfo(AssemblyInstaller installer)
        {
            ServiceInstaller servInstaller = FindServiceInstaller(installer);
            if (servInstaller == null)
                throw new Exception("Service installer not found");

            if (!string.IsNullOrEmpty(NewServiceName))
                servInstaller.ServiceName = NewServiceName;
            if (!string.IsNullOrEmpty(NewServiceDisplay))
                servInstaller.DisplayName = NewServiceDisplay;
            if (!string.IsNullOrEmpty(NewServiceDescription))
                servInstaller.Description = NewServiceDescription;
        }
        /// <summary>
        /// Depth-first search: returns the node itself if it is a ServiceInstaller, otherwise the
        /// first match among its children in order, or null.
        /// </summary>
        private ServiceInstaller FindServiceInstaller(Installer installer)
        {
            if (installer is ServiceInstaller)
                return installer as ServiceInstaller;

            foreach (Installer ni in installer.Installers)
            {
                ServiceInstaller si = FindServiceInstaller(ni);
                if (si != null)
                    return si;
            }
            return null;
        }
        private void GetServiceName(AssemblyInstaller installer)
        {
            ServiceInstaller servInstaller = FindServiceInstaller(installer);
            if (servInstaller == null)
                throw new Exception("Service installer not found");

            ActualServiceName = servInstaller.ServiceName;
        }
        /// <summary>
        /// Reading Status makes the controller look the service up by name, so any exception here
        /// is taken as not installed.
        /// </summary>
        private bool IsInstalled()
        {
            if (string.IsNullOrEmpty(ActualServiceName))
                throw new Exception("Service name is null or empty");

            try
            {
                using (ServiceController servController = new ServiceController(ActualServiceName))
                {
                    ServiceControllerStatus status = servController.Status;
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Install and Commit share one state dictionary so that Rollback can undo what Install
        /// recorded. A failing Rollback is swallowed so that the original exception is rethrown
        /// with its stack intact.
        /// </summary>
        private void InstallService(AssemblyInstaller installer)
        {
            if (IsInstalled())
                throw new Exception("Service installed already");

            IDictionary state = new Hashtable();
            try
            {
                installer.Install(state);
                installer.Commit(state);
            }
            catch
            {
                try
                {
                    installer.Rollback(state);
                }
                catch
                {
                }
                throw;
            }
        }
        /// <summary>
        /// Throws if no service named ActualServiceName exists; this path has no rollback.
        /// </summary>
        private void UninstallService(AssemblyInstaller installer)
        {
            if (!IsInstalled())
                throw new Exception("Service not found");

            IDictionary state = new Hashtable();
            installer.Uninstall(state);
        }
        /// <summary>
        /// Grants query config, query status, start, stop, delete and read control to one trustee
        /// while carrying over the other entries of the service's existing DACL.
        /// </summary>
        private void SetCommonUserAccess()
        {

            using (ServiceController servController = new ServiceController(ActualServiceName))
            {
                byte[] buf = new byte[1] { 0 };
                UInt32 dwNeededSize;
                bool DaclPresent, DaclDefaulted;

                IntPtr AuthenticatedUsers;
                IntPtr OldDacl;
                IntPtr NewDacl;

                SecurityTools.SECURITY_DESCRIPTOR sd = new SecurityTools.SECURITY_DESCRIPTOR();

                byte[] buff = new byte[]{0x01, 0x02, 0x00, 0x00, 0x00, 0x00, 0x00, 0x05, 0x20, 0x00, 0x00, 0x00, 0x21, 0x02, 0x00, 0x00 };
                // The trustee field takes a pointer, so the SID bytes are copied into unmanaged
                // memory, which the finally block frees on every path.
                AuthenticatedUsers = System.Runtime.InteropServices.Marshal.AllocHGlobal(buff.Length);

                try
                {
                    System.Runtime.InteropServices.Marshal.Copy(buff, 0, AuthenticatedUsers, buff.Length);

                    // This first call only learns the needed buffer size and its result is
                    // ignored; the second call, with a buffer of that size, must succeed.
                    SecurityTools.QueryServiceObjectSecurity(servController.ServiceHandle, SecurityTools.SECURITY_INFORMATION.DACL_SECURITY_INFORMATION, buf, 0, out dwNeededSize);
                    buf = new byte[dwNeededSize];
                    if (!SecurityTools.QueryServiceObjectSecurity(servController.ServiceHandle, SecurityTools.SECURITY_INFORMATION.DACL_SECURITY_INFORMATION, buf, (uint)buf.Length, out dwNeededSize))
                        throw new Exception("Executing QueryServiceObjectSecurity fail");

                    // OldDacl points at the DACL inside the descriptor just read into buf.
                    if (!SecurityTools.GetSecurityDescriptorDacl(buf, out DaclPresent, out OldDacl, out DaclDefaulted))
                        throw new Exception("Executing GetSecurityDescriptorDacl fail");

                    SecurityTools.EXPLICIT_ACCESS ea = new SecurityTools.EXPLICIT_ACCESS();

                    ea.grfInheritance = SecurityTools.INHERITANCE.NO_INHERITANCE;
                    ea.grfAccessMode = SecurityTools.ACCESS_MODE.SET_ACCESS;
                    ea.grfAccessPermissions = SecurityTools.ACCESS_PERMISSIONS.SERVICE_QUERY_CONFIG | SecurityTools.ACCESS_PERMISSIONS.SERVICE_QUERY_STATUS | SecurityTools.ACCESS_PERMISSIONS.SERVICE_START | SecurityTools.ACCESS_PERMISSIONS.SERVICE_STOP | SecurityTools.ACCESS_PERMISSIONS.DELETE | SecurityTools.ACCESS_PERMISSIONS.READ_CONTROL;
                    ea.Trustee.MultipleTrusteeOperation = SecurityTools.MULTIPLE_TRUSTEE_OPERATION.NO_MULTIPLE_TRUSTEE;
                    ea.Trustee.pMultipleTrustee = IntPtr.Zero;
                    ea.Trustee.TrusteeType = SecurityTools.TRUSTEE_TYPE.TRUSTEE_IS_WELL_KNOWN_GROUP;
                    ea.Trustee.TrusteeForm = SecurityTools.TRUSTEE_FORM.TRUSTEE_IS_SID;
                    ea.Trustee.lpName = AuthenticatedUsers;

                    // SET_ACCESS replaces any rights this trustee already had with exactly these;
                    // the other entries are copied from OldDacl.
                    SecurityTools.SetEntriesInAcl(1, ref ea, OldDacl, out NewDacl);

                    // Revision 1 builds a fresh descriptor that will carry only the new DACL.
                    if (!SecurityTools.InitializeSecurityDescriptor(out sd, 1))
                        throw new Exception("Executing InitializeSecurityDescriptor fail");

                    // true marks the DACL as present and false as not defaulted;
                    // DACL_SECURITY_INFORMATION then makes SetServiceObjectSecurity apply only
                    // that part.
                    if (!SecurityTools.SetSecurityDescriptorDacl(ref sd, true, NewDacl, false))
                        throw new Exception("Executing SetSecurityDescriptorDacl fail");

                    if (!SecurityTools.SetServiceObjectSecurity(servController.ServiceHandle, SecurityTools.SECURITY_INFORMATION.DACL_SECURITY_INFORMATION, ref sd))
                        throw new Exception("Executing SetServiceObjectSecurity fail");
                }
                finally
                {
                    System.Runtime.InteropServices.Marshal.FreeHGlobal(AuthenticatedUsers);
                }
            }
        }
    }
}
