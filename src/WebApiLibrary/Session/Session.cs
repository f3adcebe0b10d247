/*
 * Turns the server's permission data into typed sets: module and user-right names become enum
 * values through case-insensitive lookup tables built once per type, and properties are indexed by
 * name. A session built from a token also carries the server session id; one built from plain
 * permissions has a null Id.
 */
using System.Collections.Generic;
using System.Linq;
using WebApiLibrary.Permissions;
using BradeZaWebApi.Application.Shared.Authentication;
using BradeZaWebApi.Application.Shared.UserPermissions;

namespace WebApiLibrary.Session
{
    internal class Session : ISession
    {
        public string Id { get; private set; }

        public HashSet<ClientPermission> ModulePermissions { get; private set; }

        public HashSet<UserPermission> UserPermissions { get; private set; }

        public Dictionary<string, PropertyDto> Properties { get; private set; }

        /// <summary>
        /// Built once by the static constructor and shared by all sessions.
        /// </summary>
        private static Dictionary<string, ClientPermission> ModulePermissionsDict = new Dictionary<string, ClientPermission>();
        private static Dictionary<string, UserPermission> UserPermissionsDict = new Dictionary<string, UserPermission>();

        /// <summary>
        /// Kept so GetClientId can read the client list later; for a token it holds the token
        /// itself.
        /// </summary>
        private BradeZaUserPermissionsDto Permissions;

        static Session()
        {
            ModulePermissionsDict = CreateEnumDictionary<ClientPermission>();
            UserPermissionsDict = CreateEnumDictionary<UserPermission>();
        }

        public Session(BradeZaUserPermissionsDto permissions)
        {
            // Null Id marks a session that exists only locally and needs no keep-alive.
            this.Id = null;
            this.Permissions = permissions;
            // Unknown names are dropped and duplicates collapse in the set, so the server can send
            // names this enum lacks.
            this.ModulePermissions = new HashSet<ClientPermission>(ConvertToEnum<ClientPermission>(permissions.Modules, ModulePermissionsDict));
            this.UserPermissions = new HashSet<UserPermission>(ConvertToEnum<UserPermission>(permissions.UserRights, UserPermissionsDict));
            // ToDictionary throws ArgumentException when two properties share a name.
            this.Properties = permissions.Properties.ToDictionary(x => x.Name);
        }

        public Session(TokenDto token)
        {
            this.Id = token.SessionId;
            this.Permissions = token;
            this.ModulePermissions = new HashSet<ClientPermission>(ConvertToEnum<ClientPermission>(Permissions.Modules, ModulePermissionsDict));
            this.UserPermissions = new HashSet<UserPermission>(ConvertToEnum<UserPermission>(Permissions.UserRights, UserPermissionsDict));
            this.Properties = this.Permissions.Properties.ToDictionary(x => x.Name);
        }

        /// <summary>
        /// Returns null when there is no permission data or client list, or the list is empty;
        /// otherwise the first entry.
        /// </summary>
        public string GetClientId()
        {
            return this.Permissions?.Clients?.FirstOrDefault();
        }

        private static Dictionary<string, T> CreateEnumDictionary<T>()
        {
            // Lookups ignore case, so "Fleet" and "FLEET" map to the same enum member.
            // By name, so every name of a value that has two (Desktop, Module_DesktopAccess) is known.
            return System.Enum.GetNames(typeof(T)).ToDictionary(name => name, name => (T)System.Enum.Parse(typeof(T), name), System.StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Keeps only names present in the table, in input order; a name such as "Unknown" not
        /// among the enum names is skipped. A null list throws ArgumentNullException.
        /// </summary>
        private static IEnumerable<T> ConvertToEnum<T>(IList<string> names, IDictionary<string, T> dict)
        {
            return names.Where(n => dict.ContainsKey(n)).Select(n => dict[n]);
        }
    }
}
