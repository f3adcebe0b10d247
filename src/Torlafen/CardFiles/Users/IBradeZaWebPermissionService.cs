using System.Collections.Generic;
using BradeZaWebApi.Application.Shared.UserPermissions;
using BradeZaWebApi.Presentation.Http.UserPermissions;

namespace Torlafen.CardFiles.Users
{
    /// <summary>
    /// The user's additional permissions kept by the web API: which can be granted to a database
    /// user (grouped, with those granted ticked) and the change made in the user edit window.
    /// </summary>
    public interface IBradeZaWebPermissionService
    {
        IList<AvailablePermissionsGroupDto> GetAvailablePermissionsForUser(int idDbUser);

        void SetPermissionsForUser(UpdateUserPermissionsRequest permissions);
    }
}
