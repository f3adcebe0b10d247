/*
 * Contract for a session, exposing its id, its module and user permission sets, a name-keyed
 * dictionary of property DTOs, and the client id.
 */
using System.Collections.Generic;
using BradeZaWebApi.Application.Shared.UserPermissions;
using WebApiLibrary.Permissions;

namespace WebApiLibrary.Session {
    public interface ISession {
        string Id { get; }

        HashSet<ClientPermission> ModulePermissions { get; }

        HashSet<UserPermission> UserPermissions { get; }

        Dictionary<string, PropertyDto> Properties { get; }

        string GetClientId();
    }

}
