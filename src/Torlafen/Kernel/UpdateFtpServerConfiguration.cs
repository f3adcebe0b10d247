/*
 * Holds the FTP update server's address and credentials as three priority-resolved values under
 * /Main/UpdateServer. They are filled from the file by LoadLocalValues and from a supplied set by
 * SetValues, and they are read-only through the properties.
 */
using System;
using Torlafen.Utils;
using Torlafen.Utils.GlobalConfiguration.Connections;

namespace Torlafen.Kernel
{
    /// <summary>
    /// The FTP update server, resolved by priority like UpdateHttpServerConfiguration.
    /// </summary>
    class UpdateFtpServerConfiguration : IUpdateServerConfiguration
    {
        readonly StringConfigValueByPriority AddressValue;
        readonly StringConfigValueByPriority LoginValue;
        readonly StringConfigValueByPriority PasswordValue;

        /// <summary>
        /// No setters: the file, SetValues or the empty default decide these.
        /// </summary>
        public string Address { get { return AddressValue.GetValue(); } }

        public string Login { get { return LoginValue.GetValue(); } }

        public string Password { get { return PasswordValue.GetValue(); } }

        public UpdateFtpServerConfiguration(XMLDocSupport configFile)
        {
            AddressValue = new StringConfigValueByPriority("", configFile, ConfigurationPaths.Address);
            LoginValue = new StringConfigValueByPriority("", configFile, ConfigurationPaths.Login);
            PasswordValue = new StringConfigValueByPriority("", configFile, ConfigurationPaths.Password);
        }

        public void LoadLocalValues()
        {
            AddressValue.LoadLocalValue();
            LoginValue.LoadLocalValue();
            PasswordValue.LoadLocalValue();
        }

        internal void SetValues(ConfigurationPriority priority, IUpdateServerConfiguration config)
        {
            // Clears the level first, so an empty field in the new set drops the earlier value at
            // this priority instead of keeping it; empty strings are never stored.
            ClearValues(priority);

            if (!String.IsNullOrEmpty(config.Address))
                AddressValue.SetValue(priority, config.Address);
            if (!String.IsNullOrEmpty(config.Login))
                LoginValue.SetValue(priority, config.Login);
            if (!String.IsNullOrEmpty(config.Password))
                PasswordValue.SetValue(priority, config.Password);
        }

        internal void ClearValues(ConfigurationPriority priority)
        {
            AddressValue.RemoveValue((int)priority);
            LoginValue.RemoveValue((int)priority);
            PasswordValue.RemoveValue((int)priority);
        }

        /// <summary>
        /// Node paths in the configuration file shared with the HTTP update server's section name.
        /// </summary>
        static class ConfigurationPaths
        {
            public const string Address = @"/Main/UpdateServer/Address";
            public const string Login = @"/Main/UpdateServer/Login";
            public const string Password = @"/Main/UpdateServer/Password";
        }
    }
}
