/*
 * Authentication request that extends AuthenticateUserRequest with a CreateSession flag, which can
 * be set only in its constructors. One constructor passes a client id to the base class and the
 * other passes a server and database name, matching the two authentication paths.
 */
using BradeZaWebApi.Presentation.Http.Authentication;
using BradeZaWebApi.Presentation.Http.Shared;

namespace WebApiLibrary.Authentication {
    internal class BradeZaUserAuthenticationData : AuthenticateUserRequest {

        public bool CreateSession { get; private set; }

        public BradeZaUserAuthenticationData(string clientId, string login, string password, bool createSession)
            : base(clientId, login, password) {
            CreateSession = createSession;
        }

        public BradeZaUserAuthenticationData(string serverName, string dbName, string login, string password, bool createSession)
            : base(serverName, dbName, login, password) {
            CreateSession = createSession;
        }

        /// <summary>
        /// Null fields print through ToNotNullString, and the clientId slot shows the base DB
        /// property. The password passes through ToPasswordString between literal x characters.
        /// This text is what the authentication code logs.
        /// </summary>
        public override string ToString() =>
            $"User authentication [" +
            $"createSession={(CreateSession ? "yes" : "no")}, " +
            $"serverName={ToNotNullString(ServerName)}, " +
            $"dbName={ToNotNullString(DatabaseName)}, " +
            $"clientId={ToNotNullString(DB)}, " +
            $"user={ToNotNullString(Login)}, " +
            $"pass=x{ToPasswordString(Password)}x]";

    }
}
