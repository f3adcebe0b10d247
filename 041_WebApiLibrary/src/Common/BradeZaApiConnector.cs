using System;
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

        public bool IsPermitted(ClientPermission permission) =>
            ((IsConnected) && Api != null) ? Api.ModulePermissions.Contains(permission) : BradeZaConfig.Instance.Config.IsAccessWhenNotConnectedToWebAPI;

        public bool IsPermitted(UserPermission permission) =>
            ((IsConnected) && Api != null) ? Api.UserPermissions.Contains(permission) : BradeZaConfig.Instance.Config.IsAccessWhenNotConnectedToWebAPI;

        public string LogClientPermissions() =>
            Api != null ? Api.ModulePermissions.ToStringLog() : "Lista uprawnień: pusta. Brak połączenia z API";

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
