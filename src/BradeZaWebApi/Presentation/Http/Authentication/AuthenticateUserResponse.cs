/*
 * Answer to authentication: a token object and, separately, a remember-me token string.
 */
using BradeZaWebApi.Application.Shared.Authentication;
using BradeZaWebApi.Presentation.Http.Shared;

namespace BradeZaWebApi.Presentation.Http.Authentication
{
    public class AuthenticateUserResponse : AbstractResponse
    {
        public TokenDto Token { get; set; }
        public string RememberMeToken { get; set; } 
    }
}
