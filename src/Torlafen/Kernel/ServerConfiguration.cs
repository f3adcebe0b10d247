/*
 * Holds the application server and database connection settings as seven priority-resolved values
 * tied to /Main/Server in the XML configuration file. LoadLocalValues fills the local level from
 * the file. SetValues replaces one priority level with a supplied set, and ClearValues empties
 * that level. Getters return the winning value and setters write the local level.
 * SqlConnectionEncrypt stands apart: no method here sets or clears it at any other priority.
 */
using System;
using Torlafen.Utils;
using Torlafen.Utils.GlobalConfiguration.Connections;

namespace Torlafen.Kernel
{
    /// <summary>
    /// Application server and database addresses and ports, resolved by priority: server values
    /// over the local file over the built-in defaults.
    /// </summary>
    class ServerConfiguration : IServerLocalConfiguration
    {
        readonly StringConfigValueByPriority AddressValue;
        readonly StringConfigValueByPriority DBAddressValue;
        readonly IntConfigValueByPriority PortValue;
        readonly IntConfigValueByPriority DiagPortValue;
        readonly IntConfigValueByPriority MMCPortValue;
        readonly BoolConfigValueByPriority UsingSSLValue;
        /// <summary>
        /// SetValues and ClearValues never touch this value, and the class has no setter for it, so
        /// it resolves from the file entry or the default false.
        /// </summary>
        readonly BoolConfigValueByPriority SqlConnectionEncryptValue;

        #region | Properties |

        /// <summary>
        /// Same pattern for every setter here: only the local level changes, and a server value at
        /// a higher priority still wins on read.
        /// </summary>
        public string Address
        {
            get { return AddressValue.GetValue(); }
            set { AddressValue.SetLocalValue(value); }
        }

        public string DBAddress
        {
            get { return DBAddressValue.GetValue(); }
            set { DBAddressValue.SetLocalValue(value); }
        }

        public int Port
        {
            get { return PortValue.GetValue(); }
            set { PortValue.SetLocalValue(value); }
        }

        public int DiagPort
        {
            get { return DiagPortValue.GetValue(); }
            set { DiagPortValue.SetLocalValue(value); }
        }

        public int MMCPort
        {
            get { return MMCPortValue.GetValue(); }
            set { MMCPortValue.SetLocalValue(value); }
        }

        public bool UsingSSL
        {
            get { return UsingSSLValue.GetValue(); }
            set { UsingSSLValue.SetLocalValue(value); }
        }

        public bool SqlConnectionEncrypt
        {
            get { return SqlConnectionEncryptValue.GetValue(); }
        }

        #endregion

        #region | Constructors |

        /// <summary>
        /// Each value gets its default and its node path; nothing is read from the file until
        /// LoadLocalValues.
        /// </summary>
        public ServerConfiguration(XMLDocSupport configFile)
        {
            AddressValue = new StringConfigValueByPriority(DefaultValues.Address, configFile, ConfigurationPaths.Address);
            DBAddressValue = new StringConfigValueByPriority(DefaultValues.DBAddress, configFile, ConfigurationPaths.DBAddress);
            PortValue = new IntConfigValueByPriority(DefaultValues.Port, configFile, ConfigurationPaths.Port);
            DiagPortValue = new IntConfigValueByPriority(DefaultValues.DiagPort, configFile, ConfigurationPaths.DiagPort);
            MMCPortValue = new IntConfigValueByPriority(DefaultValues.MMCPort, configFile, ConfigurationPaths.MMCPort);
            UsingSSLValue = new BoolConfigValueByPriority(DefaultValues.UsingSSL, configFile, ConfigurationPaths.UsingSSL);
            SqlConnectionEncryptValue = new BoolConfigValueByPriority(DefaultValues.SqlConnectionEncrypt, configFile, ConfigurationPaths.SqlConnectionEncrypt);
        }

        #endregion

        #region | Operations |

        /// <summary>
        /// This is the only path by which SqlConnectionEncrypt can differ from its default.
        /// </summary>
        public void LoadLocalValues()
        {
            AddressValue.LoadLocalValue();
            DBAddressValue.LoadLocalValue();
            PortValue.LoadLocalValue();
            DiagPortValue.LoadLocalValue();
            MMCPortValue.LoadLocalValue();
            UsingSSLValue.LoadLocalValue();
            SqlConnectionEncryptValue.LoadLocalValue();
        }

        /// <summary>
        /// Replaces whatever this priority held; empty addresses and zero ports are left out, so
        /// lower priorities show through.
        /// </summary>
        internal void SetValues(ConfigurationPriority priority, IServerConfiguration config)
        {
            // Clearing first means ports or addresses missing from the new set drop out of this
            // priority instead of staying from an earlier call.
            ClearValues(priority);

            if (!String.IsNullOrEmpty(config.Address))
                AddressValue.SetValue(priority, config.Address);
            if (!String.IsNullOrEmpty(config.DBAddress))
                DBAddressValue.SetValue(priority, config.DBAddress);
            // The three ports follow the same rule: 0 or below is skipped. For example, DiagPort 0
            // leaves the 3690 default or the file's value showing.
            if (config.Port > 0)
                PortValue.SetValue(priority, config.Port);
            if (config.DiagPort > 0)
                DiagPortValue.SetValue(priority, config.DiagPort);
            if (config.MMCPort > 0)
                MMCPortValue.SetValue(priority, config.MMCPort);
            // A bool has no "not given" state, so the incoming flag always takes this priority,
            // and false overrides a locally set true.
            UsingSSLValue.SetValue(priority, config.UsingSSL);
        }

        /// <summary>
        /// Mirrors SetValues field for field. SqlConnectionEncrypt is left out here because it is
        /// never stored at a priority above the local one.
        /// </summary>
        internal void ClearValues(ConfigurationPriority priority)
        {
            AddressValue.RemoveValue((int)priority);
            DBAddressValue.RemoveValue((int)priority);
            PortValue.RemoveValue((int)priority);
            DiagPortValue.RemoveValue((int)priority);
            MMCPortValue.RemoveValue((int)priority);
            UsingSSLValue.RemoveValue((int)priority);
        }

        #endregion

        #region | Configuration Paths |

        /// <summary>
        /// Node paths in the configuration file; changing one leaves existing entries at the old
        /// path unread.
        /// </summary>
        static class ConfigurationPaths
        {
            public const string Address = @"/Main/Server/Address";
            public const string DBAddress = @"/Main/Server/DBAddress";
            public const string Port = @"/Main/Server/Port";
            public const string DiagPort = @"/Main/Server/DiagPort";
            public const string MMCPort = @"/Main/Server/MMCPort";
            public const string UsingSSL = @"/Main/Server/UsingSSL";
            public const string SqlConnectionEncrypt = @"/Main/Server/SqlConnectionEncrypt";
        }

        /// <summary>
        /// No addresses: an empty one makes the client ask for the configuration. The ports are
        /// the application server's own defaults (client messages, diagnostics, memory cards).
        /// </summary>
        static class DefaultValues
        {
            public const string Address = "";
            public const string DBAddress = "";
            public const int Port = 9876;
            public const int DiagPort = 3690;
            public const int MMCPort = 4567;
            public const bool UsingSSL = false;
            public const bool SqlConnectionEncrypt = false;
        }

        #endregion
    }
}
