/*
 * Contract for checking client module permissions and user permissions. Each has single-value and
 * params-array overloads plus Try-prefixed variants, and there is also a client-permission log
 * string.
 */
namespace WebApiLibrary.Permissions {
    public interface IBradeZaPermissions {

        // ClientPermission:

        bool IsPermitted(ClientPermission permission);

        bool IsPermitted(params ClientPermission[] list);

        bool TryIsPermitted(ClientPermission permission);

        bool TryIsPermitted(params ClientPermission[] list);

        string LogClientPermissions();

        // UserPermission:

        bool IsPermitted(UserPermission permission);

        bool IsPermitted(params UserPermission[] list);

        bool TryIsPermitted(UserPermission permission);

        bool TryIsPermitted(params UserPermission[] list);

    }
}
