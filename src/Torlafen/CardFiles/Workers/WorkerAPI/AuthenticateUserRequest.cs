/*
 * Shapes of the authenticate-user call: the request carries database, server, login, password and
 * a one-step flag, and the response wraps a result holding a token.
 */
namespace Torlafen.CardFiles.Workers.WorkerAPI
{
    public class AuthenticateUserRequest
    {
        public string DB { get; set; }
        public string Server { get; set; }
        public string Login { get; set; }
        public string Password { get; set; }
        public bool OneStepAuthorization { get; set; }
    }

    public class AuthenticateUserResult
    {
        public BradeZaWebApi.Application.Shared.Authentication.TokenDto Token { get; set; }
    }

    public class AuthenticateUserResponse : BradeZaWebResponse<AuthenticateUserResult>
    {
    }
}
