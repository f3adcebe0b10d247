/*
 * Contract for authenticating a user either by client id or by database name. Each comes in a
 * short form and a form that adds platform, machine name and application-and-version details. The
 * methods return nothing, so the outcome has to be read elsewhere.
 */
using System;

namespace WebApiLibrary.Authentication {
    public interface IBradeZaAuthentication {

        void AuthenticateUserByClientId(string clientId, string login, string password, bool createSession);

        void AuthenticateUserByClientId(string clientId, string login, string password, bool createSession, string platform, string machineName, string applicationAndVersion);

        void AuthenticateUserByDatabaseName(string dbName, string login, string password, bool createSession);

        void AuthenticateUserByDatabaseName(string dbName, string login, string password, bool createSession, string platform, string machineName, string applicationAndVersion);

        /// <summary>
        /// The overloads that take a server name are marked Obsolete, so callers using them get
        /// compiler warnings.
        /// </summary>
        [Obsolete("Do użytku wewnętrznego w Lannobex.")]
        void AuthenticateUserByDatabaseName(string serverName, string dbName, string login, string password, bool createSession);

        [Obsolete("Do użytku wewnętrznego w Lannobex.")]
        void AuthenticateUserByDatabaseName(string serverName, string dbName, string login, string password, bool createSession, string platform, string machineName, string applicationAndVersion);

    }
}
