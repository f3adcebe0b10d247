/*
 * Contract for the connected API. It covers module and user permission sets, connecting and
 * closing the session, property checks by name, and typed requests by function name whose
 * responses derive from AbstractResponse. It also offers a Try-prefixed send, road-card cost
 * import from a file, and the client id.
 */
using System.Collections.Generic;
using BradeZaWebApi.Presentation.Http.Shared;
using WebApiLibrary.Permissions;

namespace WebApiLibrary.Common {
    public interface IBradeZaApi {

        HashSet<ClientPermission> ModulePermissions { get; }

        HashSet<UserPermission> UserPermissions { get; }

        void Connect();

        void CloseUserSession();

        bool IsAnyPropertyValueSet(string propertyName);

        bool IsPropertyValueSet(string propertyName, int value);

        bool IsPropertyValueSet(string propertyName, string value);

        BradeZaWebResponse<T> SendRequest<T>(object request, string functionName, HttpMethod method) where T : AbstractResponse, new();

        BradeZaWebResponse<T> SendRequest<T>(object request, string functionName) where T : AbstractResponse, new();

        BradeZaWebResponse<T> TrySendRequest<T>(object request, string functionName, HttpMethod method) where T : AbstractResponse, new();

        void ImportRoadCardCosts(string filepath, string[] columnOrder);

        string GetClientId();
    }
}
