/*
 * Holds the HTTP update server address as a value drawn from several priority levels. It falls
 * back to DefaultValues.Address and is read from or written to ConfigurationPaths.Address in the
 * given XML configuration. Other configurations are layered in by priority with SetValues and
 * removed with ClearValues. LoadLocalValues pulls the locally stored value from the file.
 */
using System;
using Torlafen.Utils;
using Torlafen.Utils.GlobalConfiguration.Connections;

namespace Torlafen.Kernel
{
    class UpdateHttpServerConfiguration : IUpdateHttpServerConfiguration
    {
        /// <summary>
        /// Holds every priority level for the address; the getter returns whatever this object
        /// resolves as current.
        /// </summary>
        readonly StringConfigValueByPriority AddressValue;

        #region | Properties |

        public string Address
        {
            get { return AddressValue.GetValue(); }
            // Assigning the address changes only the local value, not values set for other
            // priorities through SetValues.
            set { AddressValue.SetLocalValue(value); }
        }

        #endregion

        #region | Constructors |

        public UpdateHttpServerConfiguration(XMLDocSupport configFile)
        {
            AddressValue = new StringConfigValueByPriority(DefaultValues.Address, configFile, ConfigurationPaths.Address);
        }

        #endregion

        #region | Operations |

        public void LoadLocalValues()
        {
            AddressValue.LoadLocalValue();
        }

        internal void SetValues(ConfigurationPriority priority, IUpdateHttpServerConfiguration config)
        {
            // Clearing first means a config with an empty address removes this priority's earlier
            // value instead of leaving it in place.
            ClearValues(priority);

            // An empty or null address is never stored, so this priority simply has no entry.
            if (!String.IsNullOrEmpty(config.Address))
                AddressValue.SetValue(priority, config.Address);
        }
        
        internal void ClearValues(ConfigurationPriority priority)
        {
            // The enum is passed as its integer value, which is the key the priority store uses.
            AddressValue.RemoveValue((int)priority);
        }

        #endregion

        #region | Configuration Paths |
    
        static class ConfigurationPaths
        {
            public const string Address = @"/Main/UpdateServerHttp/Address";
        }

        static class DefaultValues
        {
            public const String Address = @"https://update.example/api/";
       }

        #endregion
    }
}
