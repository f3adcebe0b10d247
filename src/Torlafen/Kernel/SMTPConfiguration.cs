/*
 * Holds the SMTP settings as six priority-resolved values, all bound to one XML configuration file
 * under /Main/SMTP. The constructor ties each value to its path and default. LoadLocalValues reads
 * the file's entries in, SetValues lays a whole set at a given priority over them, and ClearValues
 * removes that set again. Each getter returns whichever priority currently wins for that value,
 * and each setter writes only the local level.
 */
using System;
using Torlafen.Utils;
using Torlafen.Utils.GlobalConfiguration.Connections;

namespace Torlafen.Kernel
{
    /// <summary>
    /// SMTP server for mailed reports and error reports, resolved by priority. Local settings are
    /// those with an address in the file; with the address empty the server's settings apply.
    /// </summary>
    class SMTPConfiguration : ISMTPLocalConfiguration
    {
        readonly StringConfigValueByPriority AddressValue;
        readonly IntConfigValueByPriority PortValue;
        readonly IntConfigValueByPriority ReservePortValue;
        readonly StringConfigValueByPriority LoginValue;
        readonly StringConfigValueByPriority PasswordValue;
        readonly StringConfigValueByPriority ReplyAddressValue;
        /// <summary>
        /// Kept only for HaveLocalSettings, which must see the raw file entry rather than the
        /// resolved address.
        /// </summary>
        readonly XMLDocSupport ConfigFile;

        #region | Properties |

        /// <summary>
        /// Reads the winning priority, but writes the local level only. A value set at a higher
        /// priority keeps hiding the new local one until that priority is cleared.
        /// </summary>
        public string Address
        {
            get { return AddressValue.GetValue(); }
            set { AddressValue.SetLocalValue(value); }
        }

        public int Port
        {
            get { return PortValue.GetValue(); }
            set { PortValue.SetLocalValue(value); }
        }

        /// <summary>
        /// Has no setter, so it changes only through the file or SetValues.
        /// </summary>
        public int ReservePort
        {
            get { return ReservePortValue.GetValue(); }
        }

        public string Login
        {
            get { return LoginValue.GetValue(); }
            set { LoginValue.SetLocalValue(value); }
        }

        public string Password
        {
            get { return PasswordValue.GetValue(); }
            set { PasswordValue.SetLocalValue(value); }
        }

        public string ReplyAddress
        {
            get { return ReplyAddressValue.GetValue(); }
            set { ReplyAddressValue.SetLocalValue(value); }
        }

        /// <summary>
        /// Reads the file directly instead of AddressValue, so an address supplied at another
        /// priority does not count as local. A missing node reads as "" and gives false.
        /// </summary>
        public bool HaveLocalSettings
        {
            get { return !String.IsNullOrEmpty(ConfigFile.GetValue(ConfigurationPaths.Address, "")); }
        }

        #endregion

        public SMTPConfiguration(XMLDocSupport configFile)
        {
            ConfigFile = configFile;
            AddressValue = new StringConfigValueByPriority(DefaultValues.Address, configFile, ConfigurationPaths.Address);
            PortValue = new IntConfigValueByPriority(DefaultValues.Port, configFile, ConfigurationPaths.Port);
            // With no reserve port anywhere, this falls back to the same default as the main port,
            // 25.
            ReservePortValue = new IntConfigValueByPriority(DefaultValues.Port, configFile, ConfigurationPaths.ReservePort);
            // Login, password and reply address default to empty; SetValues also treats empty as
            // not given.
            LoginValue = new StringConfigValueByPriority("", configFile, ConfigurationPaths.Login);
            PasswordValue = new StringConfigValueByPriority("", configFile, ConfigurationPaths.Password);
            ReplyAddressValue = new StringConfigValueByPriority("", configFile, ConfigurationPaths.ReplyAddress);
        }

        #region | Operations |

        /// <summary>
        /// Asks every value to read its own path from the file the constructor received; the
        /// setters above write to the same local level.
        /// </summary>
        public void LoadLocalValues()
        {
            AddressValue.LoadLocalValue();
            PortValue.LoadLocalValue();
            ReservePortValue.LoadLocalValue();
            LoginValue.LoadLocalValue();
            PasswordValue.LoadLocalValue();
            ReplyAddressValue.LoadLocalValue();
        }

        internal void SetValues(ConfigurationPriority priority, ISMTPConfiguration config)
        {
            // Clears first, so that a field the new set leaves empty or zero does not keep the
            // value an earlier call stored at this priority.
            ClearValues(priority);

            if (!String.IsNullOrEmpty(config.Address))
                AddressValue.SetValue(priority, config.Address);
            // Zero or negative means not given. For example, Port 0 leaves this priority empty,
            // and GetValue then falls to the file's port or to 25.
            if (config.Port > 0)
                PortValue.SetValue(priority, config.Port);
            if (config.ReservePort > 0)
                ReservePortValue.SetValue(priority, config.ReservePort);
            if (!String.IsNullOrEmpty(config.Login))
                LoginValue.SetValue(priority, config.Login);
            if (!String.IsNullOrEmpty(config.Password))
                PasswordValue.SetValue(priority, config.Password);
            if (!String.IsNullOrEmpty(config.ReplyAddress))
                ReplyAddressValue.SetValue(priority, config.ReplyAddress);
        }

        internal void ClearValues(ConfigurationPriority priority)
        {
            // RemoveValue takes the priority as an int, hence the cast; each field is cleared the
            // same way.
            AddressValue.RemoveValue((int)priority);
            PortValue.RemoveValue((int)priority);
            ReservePortValue.RemoveValue((int)priority);
            LoginValue.RemoveValue((int)priority);
            PasswordValue.RemoveValue((int)priority);
            ReplyAddressValue.RemoveValue((int)priority);
        }

        #endregion

        #region | Configuration Paths |

        /// <summary>
        /// These are the node paths read from and written to the file. Renaming one leaves entries
        /// already stored under the old path unread.
        /// </summary>
        static class ConfigurationPaths
        {
            public const string Address = @"/Main/SMTP/Address";
            public const string Port = @"/Main/SMTP/Port";
            public const string ReservePort = @"/Main/SMTP/ReservePort";
            public const string Login = @"/Main/SMTP/Login";
            public const string Password = @"/Main/SMTP/Password";
            public const string ReplyAddress = @"/Main/SMTP/ReplyAddress";
        }

        /// <summary>No reserve port unless one is configured (it equals the main port).</summary>
        static class DefaultValues
        {
            public const string Address = "";
            public const int Port = 25;
        }

        #endregion
    }
}
