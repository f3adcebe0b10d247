/*
 * Adds a session id to the user permission data and makes two tokens equal, with matching hashes,
 * when their session ids match.
 */
using BradeZaWebApi.Application.Shared.UserPermissions;

namespace BradeZaWebApi.Application.Shared.Authentication
{
    public class TokenDto : BradeZaUserPermissionsDto
    {
        public string SessionId { get; set; }

        #region Equals

        public override bool Equals(object obj)
        {
            var tokenDto = obj as TokenDto;
            if (tokenDto == null)
            {
                return false;
            }

            // Inherited permission fields are ignored, and two null session ids also match.
            return SessionId == tokenDto.SessionId;
        }

        public override int GetHashCode()
        {
            return SessionId.GetHashCode();
        }

        #endregion
    }
}
