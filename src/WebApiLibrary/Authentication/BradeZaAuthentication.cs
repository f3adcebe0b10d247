/*
 * Singleton entry point that stores a user's credentials and then opens the API connection. Every
 * public overload funnels into one of two full methods: one authenticates by client id, the other
 * by server and database name. Platform, machine and application values that a caller leaves out
 * are passed as null. Each full method replaces UserAuthenticationData, logs its ToString at
 * Information level under this class's type name, and then calls
 * BradeZaApiConnector.Instance.Connect. Because of that order, the credentials are always stored
 * before any connection attempt.
 */
using System;
using BradeZaWebApi.Presentation.Http.Authentication;
using BradeZaWebApi.Presentation.Http.Shared;
using WebApiLibrary.Common;
using WebApiLibrary.Log;

namespace WebApiLibrary.Authentication {
    public sealed class BradeZaAuthentication : IBradeZaAuthentication {
        /// <summary>
        /// Holds the credentials from the most recent authenticate call and is null until one of
        /// these methods assigns it. Each call replaces it whole rather than merging, and it is
        /// assigned before Connect runs, so it holds the current call's values during the
        /// connection attempt.
        /// </summary>
        internal BradeZaUserAuthenticationData UserAuthenticationData;

        private static readonly BradeZaAuthentication instance = new BradeZaAuthentication();

        /// <summary>
        /// An explicit static constructor, even an empty one, stops the type from being marked
        /// beforefieldinit, so instance is built only when the type is first used.
        /// </summary>
        static BradeZaAuthentication() {
        }

        private BradeZaAuthentication() { }

        public static BradeZaAuthentication Instance {
            get {
                return instance;
            }
        }

        public void AuthenticateUserByClientId(string clientId, string login, string password, bool createSession) {
            AuthenticateUserByClientId(clientId, login, password, createSession, null, null, null);
        }

        public void AuthenticateUserByClientId(string clientId, string login, string password, bool createSession, string platform, string machineName, string applicationAndVersion) {
            UserAuthenticationData = new BradeZaUserAuthenticationData(clientId, login, password, createSession) {
                Platform = platform,
                MachineName = machineName,
                ApplicationAndVersion = applicationAndVersion
            };
            BradeZaLog.Instance.Log(new LogRecord {
                Level = LogLevel.Information,
                ClassName = GetType().ToString(),
                Message = UserAuthenticationData.ToString()
            });
            // Connect returns nothing, so success is not reported here; callers must read the
            // connector's IsConnected afterwards.
            BradeZaApiConnector.Instance.Connect();
        }

        public void AuthenticateUserByDatabaseName(string dbName, string login, string password, bool createSession) {
            // Passing null as serverName routes this call to the full server-and-database
            // overload, so both public database-name forms share the same storage, logging and
            // connect path.
            AuthenticateUserByDatabaseName(null, dbName, login, password, createSession);
        }

        public void AuthenticateUserByDatabaseName(string dbName, string login, string password, bool createSession, string platform, string machineName, string applicationAndVersion) {
            AuthenticateUserByDatabaseName(null, dbName, login, password, createSession, platform, machineName, applicationAndVersion);
        }

        [Obsolete("Do użytku wewnętrznego w Lannobex.")]
        public void AuthenticateUserByDatabaseName(string serverName, string dbName, string login, string password, bool createSession) {
            AuthenticateUserByDatabaseName(serverName, dbName, login, password, createSession, null, null, null);
        }

        [Obsolete("Do użytku wewnętrznego w Lannobex.")]
        public void AuthenticateUserByDatabaseName(string serverName, string dbName, string login, string password, bool createSession, string platform, string machineName, string applicationAndVersion) {
            UserAuthenticationData = new BradeZaUserAuthenticationData(serverName, dbName, login, password, createSession) {
                Platform = platform,
                MachineName = machineName,
                ApplicationAndVersion = applicationAndVersion
            };
            BradeZaLog.Instance.Log(new LogRecord {
                Level = LogLevel.Information,
                ClassName = GetType().ToString(),
                Message = UserAuthenticationData.ToString()
            });
            BradeZaApiConnector.Instance.Connect();
        }

    }
}
