/*
 * Holds login data for three kinds of user, chosen by which constructor fills which field, and
 * derives flags that tell which login path applies. A server name takes precedence: once it is
 * set, the client-id flag is false even if DB is filled. The first-phase flag holds only when no
 * server name, client id or database name is present. ToString formats every field for logging,
 * with the password passed through the base class helper.
 */
using System;
using System.Linq;
using BradeZaWebApi.Presentation.Http.Shared;

namespace BradeZaWebApi.Presentation.Http.Authentication
{
    public class AuthenticateUserRequest : AbstractRequest
    {
        /// <summary>
        /// Protected, so only derived types can create an empty request with all fields unset.
        /// </summary>
        protected AuthenticateUserRequest() {}

        /// <summary>
        /// Użytkownik z resellerów.
        /// </summary>
        /// <param name="login">login użytkownika</param>
        /// <param name="password">hasło</param>
        public AuthenticateUserRequest(string login, string password)
        {
            Login = login;
            Password = password;
        }

        /// <summary>
        /// Użytkownik z klienta.
        /// </summary>
        /// <param name="clientId">Identyfikator firmy.</param>
        /// <param name="login">login użytkownika</param>
        /// <param name="password">hasło</param>
        public AuthenticateUserRequest(string clientId, string login, string password) : this(login, password)
        {
            // The client identifier is stored in DB, so UseClientId becomes true unless a server
            // name is also set.
            DB = clientId;
        }

        /// <summary>
        /// Użytkownik usera.
        /// </summary>
        /// <param name="serverName">adres serwera</param>
        /// <param name="dbName">nazwa bazy</param>
        /// <param name="login">login użytkownika</param>
        /// <param name="password">hasło</param>
        public AuthenticateUserRequest(string serverName, string dbName, string login, string password) : this(login, password)
        {
            Server = serverName;

            // Example: ("srv", "db1", ...) stores db1 in DB with UseServerName true, while ("",
            // "db1", ...) stores it in DatabaseName, so neither UseClientId nor FirstPhase holds.
            if (!string.IsNullOrEmpty(serverName))
                DB = dbName;
            else
                DatabaseName = dbName;
        }


        [Obsolete("Do użytku wewnętrznego w Lannobex.")]
        public string Server { get; set; }

        public string ServerName
        {
            get  { return Server; }
        }

        public string DB { get; set; }
        public string DatabaseName { get; set; }
        public string Login { get; set; }
        public string Password { get; set; }
        public bool OneStepAuthorization { get; set; }

        public bool RememberMeEnabled { get; set; }
        public string RememberMeToken { get; set; }

        public string Platform { get; set; }
        public string MachineName { get; set; }
        public string ApplicationAndVersion { get; set; }

        protected internal bool UseRememberMeToken
        {
            get { return !string.IsNullOrEmpty(RememberMeToken); }
        }

        /// <summary>
        /// A login holding "@" anywhere counts as an email, e.g. "a@b".
        /// </summary>
        protected internal bool UseEmail { get { return !string.IsNullOrEmpty(Login) && Login.Contains("@"); } }

        protected internal bool UseServerName { get { return !string.IsNullOrEmpty(ServerName); } }

        protected internal bool UseClientId { get { return !UseServerName && !string.IsNullOrEmpty(DB); } }

        protected internal bool FirstPhase { get { return !UseServerName && !UseClientId && string.IsNullOrEmpty(DatabaseName); } }

        public override string ToString()
        {
            return string.Format("AuthenticateUserRequest[serverName={0}, databaseName={1}, clientId={2} user={3}, pass=x{4}x, platform={5}, machineName={6}, applicationAndVersion={7}]",
                         ToNotNullString(ServerName), ToNotNullString(DatabaseName), ToNotNullString(DB), ToNotNullString(Login), ToPasswordString(Password), ToNotNullString(Platform), ToNotNullString(MachineName), ToNotNullString(ApplicationAndVersion));
        }
    }
}
