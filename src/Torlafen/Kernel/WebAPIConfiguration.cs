/*
 * Holds the Web API addresses and the proxy settings as priority-resolved values under
 * /Main/WebAPI. Both addresses can be set at any priority through SetValues and are read-only
 * here. The four proxy values can be changed only through their setters or the file.
 * LoadLocalValues reads all six from the file, and ClearValues removes only the addresses at a
 * priority.
 */
using System;
using Torlafen.Utils;
using Torlafen.Utils.GlobalConfiguration.Connections;

namespace Torlafen.Kernel
{
    /// <summary>
    /// Web API addresses (resolved by priority) and the proxy used to reach them (local only).
    /// </summary>
    class WebAPIConfiguration : IWebAPILocalConfiguration
    {
        readonly StringConfigValueByPriority MainAddressValue;
        readonly StringConfigValueByPriority AdditionalAddressValue;
        readonly BoolConfigValueByPriority UseProxyValue;
        readonly StringConfigValueByPriority ProxyAddressValue;
        readonly BoolConfigValueByPriority BypassProxyOnLocalValue;
        readonly BoolConfigValueByPriority ProxyUseDefaultCredentialsValue;

        #region | Properties |

        /// <summary>
        /// Read-only: only the file or SetValues can give these a non-empty value.
        /// </summary>
        public string MainAddress { get { return MainAddressValue.GetValue(); } }

        public string AdditionalAddress { get { return AdditionalAddressValue.GetValue(); } }

        public bool UseProxy
        {
            get { return UseProxyValue.GetValue(); }
            set { UseProxyValue.SetLocalValue(value); }
        }

        public string ProxyAddress
        {
            get { return ProxyAddressValue.GetValue(); }
            set { ProxyAddressValue.SetLocalValue(value); }
        }

        public bool BypassProxyOnLocal
        {
            get { return BypassProxyOnLocalValue.GetValue(); }
            set { BypassProxyOnLocalValue.SetLocalValue(value); }
        }

        public bool ProxyUseDefaultCredentials
        {
            get { return ProxyUseDefaultCredentialsValue.GetValue(); }
            set { ProxyUseDefaultCredentialsValue.SetLocalValue(value); }
        }

        #endregion

        public WebAPIConfiguration(XMLDocSupport configFile)
        {
            MainAddressValue = new StringConfigValueByPriority(DefaultValues.MainAddress, configFile, ConfigurationPaths.MainAddress);
            AdditionalAddressValue = new StringConfigValueByPriority(DefaultValues.AdditionalAddress, configFile, ConfigurationPaths.AdditionalAddress);
            // The proxy starts off, with local addresses bypassed and the default credentials
            // used, until the file or a setter says otherwise.
            UseProxyValue = new BoolConfigValueByPriority(false, configFile, ConfigurationPaths.UseProxy);
            ProxyAddressValue = new StringConfigValueByPriority("", configFile, ConfigurationPaths.ProxyAddress);
            BypassProxyOnLocalValue = new BoolConfigValueByPriority(true, configFile, ConfigurationPaths.BypassProxyOnLocal);
            ProxyUseDefaultCredentialsValue = new BoolConfigValueByPriority(true, configFile, ConfigurationPaths.ProxyUseDefaultCredentials);
        }

        #region | Operations |

        /// <summary>
        /// Reads all six values, proxy ones included, from their file paths.
        /// </summary>
        public void LoadLocalValues()
        {
            MainAddressValue.LoadLocalValue();
            AdditionalAddressValue.LoadLocalValue();
            UseProxyValue.LoadLocalValue();
            ProxyAddressValue.LoadLocalValue();
            BypassProxyOnLocalValue.LoadLocalValue();
            ProxyUseDefaultCredentialsValue.LoadLocalValue();
        }

        internal void SetValues(ConfigurationPriority priority, IWebAPIConfiguration config)
        {
            // Only the two addresses are stored at this priority; the proxy values are never set
            // here, so they stay with the file, the setters or the defaults.
            ClearValues(priority);

            // Empty addresses are skipped, so a lower priority's address shows through.
            if (!String.IsNullOrEmpty(config.MainAddress))
                MainAddressValue.SetValue(priority, config.MainAddress);
            if (!String.IsNullOrEmpty(config.AdditionalAddress))
                AdditionalAddressValue.SetValue(priority, config.AdditionalAddress);
        }

        internal void ClearValues(ConfigurationPriority priority)
        {
            MainAddressValue.RemoveValue((int)priority);
            AdditionalAddressValue.RemoveValue((int)priority);
        }

        #endregion

        #region | Configuration Paths |

        /// <summary>
        /// Node paths in the configuration file; the proxy entries are the only source for their
        /// values besides the setters.
        /// </summary>
        static class ConfigurationPaths
        {
            public const string MainAddress = @"/Main/WebAPI/MainAddress";
            public const string AdditionalAddress = @"/Main/WebAPI/AdditionalAddress";
            public const string UseProxy = @"/Main/WebAPI/UseProxy";
            public const string ProxyAddress = @"/Main/WebAPI/ProxyAddress";
            public const string BypassProxyOnLocal = @"/Main/WebAPI/BypassProxyOnLocal";
            public const string ProxyUseDefaultCredentials = @"/Main/WebAPI/ProxyUseDefaultCredentials";
        }

        static class DefaultValues
        {
            public const string MainAddress = "";
            public const string AdditionalAddress = "";
        }

        #endregion
    }
}
