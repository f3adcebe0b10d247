/*
 * Shapes for user permissions: single permissions with a granted flag, groups of them, and a
 * user's full set of rights, clients, modules, named properties and package name. PropertyDto
 * implements IProperty, keeps its value as text and turns it into a number when read.
 */
namespace BradeZaWebApi.Application.Shared.UserPermissions
{
    public class AvailablePermissionDto
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public bool IsGranted { get; set; }
    }

    public class AvailablePermissionsGroupDto
    {
        public int Id { get; set; }

        public string Description { get; set; }

        public System.Collections.Generic.IList<AvailablePermissionDto> Permissions { get; set; }
    }

    /// <summary>
    /// Gathers everything granted to one user, with each list starting empty and not null.
    /// </summary>
    public class BradeZaUserPermissionsDto
    {
        /// <summary>
        /// Creates all four lists so callers can add to them without null checks.
        /// </summary>
        public BradeZaUserPermissionsDto()
        {
            UserRights = new System.Collections.Generic.List<string>();
            Clients = new System.Collections.Generic.List<string>();
            Modules = new System.Collections.Generic.List<string>();
            Properties = new System.Collections.Generic.List<PropertyDto>();
        }

        public System.Collections.Generic.List<string> UserRights { get; set; }
        public System.Collections.Generic.List<string> Clients { get; set; }
        public System.Collections.Generic.List<string> Modules { get; set; }
        public System.Collections.Generic.List<PropertyDto> Properties { get; set; }
        public string PackageName { get; set; }
    }

    public class PropertyDto : IProperty
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public byte Type { get; set; }
        /// <summary>
        /// Parsed from ValueString on every read, and text that is not a whole int, including null,
        /// yields 0, so this getter gives 0 rather than null. "42" gives 42, while "4.2" and "abc"
        /// both give 0.
        /// </summary>
        public int? Value
        {
            get
            {
                int i;
                if (int.TryParse(ValueString, out i))
                {
                    return i;
                }
                return 0;
            }
        }
        public string ValueString { get; set; }
    }
}
