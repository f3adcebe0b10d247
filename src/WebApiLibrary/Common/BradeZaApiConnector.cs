/*
 * Singleton that connects to the API by walking the configured endpoints and answers permission
 * checks against the connected API. Connect must run before checks reflect the server. Until
 * IsConnected is true and an Api is stored, both IsPermitted overloads return the config flag
 * IsAccessWhenNotConnectedToWebAPI instead.
 */
using System;
using System.Linq;
using WebApiLibrary.Authentication;
using WebApiLibrary.Config;
using WebApiLibrary.Log;
using WebApiLibrary.Permissions;

namespace WebApiLibrary.Common {
    public sealed class BradeZaApiConnector : IBradeZaApiConnector {
        private static object Lock = new object();
        private IBradeZaApi Api;

        private static readonly BradeZaApiConnector instance = new BradeZaApiConnector();

        public bool IsConnected { get; set; }

        private BradeZaApiConnector() {
        }

        public static IBradeZaApiConnector Instance {
            get { return instance; }
        }

        /// <summary>
        /// Checks made while connected go through HasModule: if A|B is requested and the client
        /// holds A, then (A|B) &amp; A == A, so the result is true.
        /// </summary>
        public bool IsPermitted(ClientPermission permission) =>
            ((IsConnected) && Api != null) ? HasModule(Api.ModulePermissions, permission) : BradeZaConfig.Instance.Config.IsAccessWhenNotConnectedToWebAPI;

        /// <summary>
        /// A value made of several module bits (A | B) is permitted when the client holds any of them.
        /// </summary>
        private static bool HasModule(System.Collections.Generic.HashSet<ClientPermission> modules, ClientPermission permission) =>
            modules.Contains(permission) || modules.Any(m => m >= ClientPermission.Default && (permission & m) == m);

        public bool IsPermitted(UserPermission permission) =>
            ((IsConnected) && Api != null) ? Api.UserPermissions.Contains(permission) : BradeZaConfig.Instance.Config.IsAccessWhenNotConnectedToWebAPI;

        public string LogClientPermissions() =>
            Api != null ? Api.ModulePermissions.ToStringLog() : "Lista uprawnień: pusta. Brak połączenia z API";

        /// <summary>
        /// Endpoints are tried in list order, with ActiveEndPoint set to each index before its
        /// attempt; the first success stores Api and stops the loop. An empty list, or failure on
        /// every endpoint, leaves IsConnected false.
        /// </summary>
        public void Connect() {
            var endpointsCount = BradeZaConfig.Instance.Config.ApiEndpointsList.Count;
            for (uint i = 0; i < endpointsCount; i++) {
                BradeZaConfig.Instance.Config.ActiveEndPoint = i;
                IsConnected = TryConnect();
                if (IsConnected) {
                    Api = BradeZaApi.Instance;
                    return;
                }
            }
            IsConnected = false;
        }

        /// <summary>
        /// Any exception from the API's Connect is swallowed and turned into false, so Connect
        /// moves on to the next endpoint.
        /// </summary>
        private bool TryConnect() {
            try {
                BradeZaApi.Instance.Connect();
                Api = BradeZaApi.Instance;
            } catch (System.Exception) {
                return false;
            }
            return true;
        }

    }
}
