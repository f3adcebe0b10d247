/*
 * Maps two user-permission operations onto single web API requests through the shared BradeZaApi
 * client. One reads the permission groups offered to a database user and waits for them. The other
 * sends a prepared update request unchanged.
 */
using System.Collections.Generic;
using BradeZaWebApi.Application.Shared.UserPermissions;
using BradeZaWebApi.Presentation.Http.UserPermissions;
using WebApiLibrary.Common;

namespace Torlafen.CardFiles.Users
{
    /// <summary>The permissions read and changed through the web API (GetAvailablePermissionsForUser, UpdateUserPermissions).</summary>
    public class BradeZaWebPermissionService : IBradeZaWebPermissionService
    {
        public IList<AvailablePermissionsGroupDto> GetAvailablePermissionsForUser(int idDbUser)
        {
            // Waits on Result for the reply before taking its permission groups.
            return BradeZaApi.Instance.SendRequest<GetAvailablePermissionsForUserResponse>(
                new GetAvailablePermissionsForUserRequest { IdDbUser = idDbUser }, "GetAvailablePermissionsForUser").Result.PermissionsGroups;
        }

        public void SetPermissionsForUser(UpdateUserPermissionsRequest permissions)
        {
            BradeZaApi.Instance.SendRequest<UpdateUserPermissionsResponse>(permissions, "UpdateUserPermissions");
        }
    }
}
