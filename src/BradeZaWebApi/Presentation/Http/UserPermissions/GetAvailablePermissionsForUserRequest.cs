using BradeZaWebApi.Presentation.Http.Shared;

namespace BradeZaWebApi.Presentation.Http.UserPermissions
{
    /// <summary>
    /// Request for the permissions a user may be given.
    /// </summary>
    public class GetAvailablePermissionsForUserRequest : AbstractRequest
    {
        /// <summary>
        /// Id użytkownika w celu pobrania uprawnień dla użytkownika nie zalogowanego w mobile.
        /// Domyślnie ustawione na 0.
        /// </summary>
        public int IdDbUser { get; set; }
    }
}
