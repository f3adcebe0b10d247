using Torlafen.Utils.GlobalConfiguration.Connections;

namespace Torlafen.Kernel
{
    /// <summary>
    /// Rozhrani pro localni konfiguraci nastaveni serveru
    /// </summary>
    public interface IWebAPILocalConfiguration : IWebAPIConfiguration
    {
        /// <summary>
        /// The proxy settings that follow only matter while UseProxy is true.
        /// </summary>
        bool UseProxy { get; set; }
        /// <summary>
        /// ProxyAddress holds the proxy to use.
        /// </summary>
        string ProxyAddress { get; set; }
        /// <summary>
        /// BypassProxyOnLocal sends local addresses around the proxy.
        /// </summary>
        bool BypassProxyOnLocal { get; set; }
        /// <summary>
        /// ProxyUseDefaultCredentials authenticates to the proxy as the logged-in Windows user.
        /// </summary>
        bool ProxyUseDefaultCredentials { get; set; }
    }
}
