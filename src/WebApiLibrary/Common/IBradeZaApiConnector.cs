/*
 * Contract for the connector: read-only connection state, the endpoint-walking Connect, both
 * permission checks and a permission log string.
 */
using WebApiLibrary.Authentication;
using WebApiLibrary.Exceptions;
using WebApiLibrary.Permissions;
using WebApiLibrary.Session;

namespace WebApiLibrary.Common {
    public interface IBradeZaApiConnector {
        bool IsConnected { get; }

        void Connect();

        bool IsPermitted(ClientPermission permission);

        bool IsPermitted(UserPermission permission);

        string LogClientPermissions();
    }
}
