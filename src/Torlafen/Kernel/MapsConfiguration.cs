/*
 * Resolves the map server settings from several sources by priority. The address, port and query
 * format use helper objects that carry their default, their file path and their own Local-level
 * loading. The alternative server list, map version and tile cache life are plain ValueByPriority
 * entries, read from the file here and seeded at Default with an empty list or null.
 * LoadLocalValues rereads the file into the Local level, SetValues replaces one priority's values
 * with those of another IMapsConfiguration, and ClearValues drops them. Only the address and the
 * port can be set through the properties.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Torlafen.Utils;
using Torlafen.Utils.GlobalConfiguration.Connections;

namespace Torlafen.Kernel
{
    /// <summary>
    /// MapCenter server and alternative tile servers, resolved by priority like the other
    /// sections.
    /// </summary>
    class MapsConfiguration : IMapsConfiguration
    {
        /// <summary>
        /// Kept because the server list, version and cache life are read from the file here rather
        /// than by helper objects.
        /// </summary>
        readonly XMLDocSupport ConfigFile;
        readonly StringConfigValueByPriority MapCenterAddressValue;
        readonly IntConfigValueByPriority MapCenterPortValue;
        readonly StringConfigValueByPriority AlternativeMapQueryFormatValue;
        readonly ValueByPriority<List<string>> AlternativeMapServersValue = new ValueByPriority<List<string>>();
        /// <summary>
        /// Nullable, so that Default can hold "no version"; the cache life below follows the same
        /// pattern.
        /// </summary>
        readonly ValueByPriority<DateTime?> AlternativeMapVersionValue = new ValueByPriority<DateTime?>();
        readonly ValueByPriority<int?> AlternativeMapTileInCacheDaysLifeValue = new ValueByPriority<int?>();

        #region | Properties |

        /// <summary>
        /// The setter writes the Local level, the same level LoadLocalValues fills from the file,
        /// and MapCenterPort works the same way.
        /// </summary>
        public string MapCenterAddress
        {
            get { return MapCenterAddressValue.GetValue(); }
            set { MapCenterAddressValue.SetLocalValue(value); }
        }

        public int MapCenterPort
        {
            get { return MapCenterPortValue.GetValue(); }
            set { MapCenterPortValue.SetLocalValue(value); }
        }

        /// <summary>
        /// Read-only, like the properties below; only a file load or SetValues changes them.
        /// </summary>
        public string AlternativeMapQueryFormat
        {
            get { return AlternativeMapQueryFormatValue.GetValue(); }
        }

        public List<string> AlternativeMapServers
        {
            get { return AlternativeMapServersValue.GetValue(); }
        }

        public DateTime? AlternativeMapVersion
        {
            get { return AlternativeMapVersionValue.GetValue(); }
        }

        public int? AlternativeMapTileInCacheDaysLife
        {
            get { return AlternativeMapTileInCacheDaysLifeValue.GetValue(); }
        }

        #endregion

        public MapsConfiguration(XMLDocSupport configFile)
        {
            ConfigFile = configFile;
            // Each helper gets its default, the shared file and its own path, which is why
            // LoadLocalValues can call LoadLocalValue with no arguments.
            MapCenterAddressValue = new StringConfigValueByPriority(DefaultValues.MapCenterAddress, configFile, ConfigurationPaths.MapCenterAddress);
            MapCenterPortValue = new IntConfigValueByPriority(DefaultValues.MapCenterPort, configFile, ConfigurationPaths.MapCenterPort);
            AlternativeMapQueryFormatValue = new StringConfigValueByPriority(DefaultValues.AlternativeMapQueryFormat, configFile, ConfigurationPaths.AlternativeMapQueryFormat);
            // Seeding Default makes GetValue return something when no other level is present: an
            // empty server list, no version and no cache life.
            AlternativeMapServersValue.SetValue((int)ConfigurationPriority.Default, new List<string>());
            AlternativeMapVersionValue.SetValue((int)ConfigurationPriority.Default, null);
            AlternativeMapTileInCacheDaysLifeValue.SetValue((int)ConfigurationPriority.Default, null);
        }

        #region | Operations |

        /// <summary>
        /// The alternative servers, version and cache life are taken from the file only when
        /// present there.
        /// </summary>
        public void LoadLocalValues()
        {
            MapCenterAddressValue.LoadLocalValue();
            MapCenterPortValue.LoadLocalValue();
            AlternativeMapQueryFormatValue.LoadLocalValue();

            List<string> servers = new List<string>();
            // Each Server node is trimmed and blank ones are skipped, so " tiles1 " becomes
            // "tiles1" and an all-space node is ignored.
            foreach (XmlNode node in ConfigFile.SelectNodes(ConfigurationPaths.AlternativeMapServers))
            {
                if (!String.IsNullOrEmpty(node.InnerText.Trim()))
                    servers.Add(node.InnerText.Trim());
            }
            // An empty server section removes the Local level instead of setting an empty list, so
            // it hides no other level.
            if (servers.Count > 0)
                AlternativeMapServersValue.SetValue((int)ConfigurationPriority.Local, servers);
            else
                AlternativeMapServersValue.RemoveValue((int)ConfigurationPriority.Local);

            // The Local value is removed first, so a node deleted from the file since the last
            // load stops applying, and it is set again only when the node exists.
            AlternativeMapVersionValue.RemoveValue((int)ConfigurationPriority.Local);
            // The check is on the node's presence, not its text, so an existing but empty node
            // still yields a Local value from GetDateTime.
            if (ConfigFile.SelectSingleNode(ConfigurationPaths.AlternativeMapVersion) != null)
                AlternativeMapVersionValue.SetValue((int)ConfigurationPriority.Local, ConfigFile.GetDateTime(ConfigurationPaths.AlternativeMapVersion));

            // Uses the same remove-then-set-if-present steps as the version.
            AlternativeMapTileInCacheDaysLifeValue.RemoveValue((int)ConfigurationPriority.Local);
            if (ConfigFile.SelectSingleNode(ConfigurationPaths.AlternativeMapTileInCacheDaysLife) != null)
                AlternativeMapTileInCacheDaysLifeValue.SetValue((int)ConfigurationPriority.Local, ConfigFile.GetInt(ConfigurationPaths.AlternativeMapTileInCacheDaysLife));
        }

        internal void SetValues(ConfigurationPriority priority, IMapsConfiguration config)
        {
            // Clearing first means any field the source leaves unset is absent at this priority,
            // and the other levels decide it.
            ClearValues(priority);

            // An empty address, a port of 0 or less, and an empty format count as unset. For
            // example, a source with port 0 stores nothing here, and the port falls back to
            // another level or to 80.
            if (!String.IsNullOrEmpty(config.MapCenterAddress))
                MapCenterAddressValue.SetValue(priority, config.MapCenterAddress);
            if (config.MapCenterPort > 0)
                MapCenterPortValue.SetValue(priority, config.MapCenterPort);
            if (!String.IsNullOrEmpty(config.AlternativeMapQueryFormat))
                AlternativeMapQueryFormatValue.SetValue(priority, config.AlternativeMapQueryFormat);
            // A null or empty server list is not stored, which matches LoadLocalValues treating an
            // empty file section as absent.
            if (config.AlternativeMapServers != null && config.AlternativeMapServers.Count > 0)
                AlternativeMapServersValue.SetValue((int)priority, config.AlternativeMapServers);
            // Null version and cache-life values override nothing; only values that are present
            // are stored.
            if (config.AlternativeMapVersion.HasValue)
                AlternativeMapVersionValue.SetValue((int)priority, config.AlternativeMapVersion);
            if (config.AlternativeMapTileInCacheDaysLife.HasValue)
                AlternativeMapTileInCacheDaysLifeValue.SetValue((int)priority, config.AlternativeMapTileInCacheDaysLife);
        }

        internal void ClearValues(ConfigurationPriority priority)
        {
            // Drops every field at this priority, including those that SetValues skipped as unset.
            MapCenterAddressValue.RemoveValue((int)priority);
            MapCenterPortValue.RemoveValue((int)priority);
            AlternativeMapQueryFormatValue.RemoveValue((int)priority);
            AlternativeMapServersValue.RemoveValue((int)priority);
            AlternativeMapVersionValue.RemoveValue((int)priority);
            AlternativeMapTileInCacheDaysLifeValue.RemoveValue((int)priority);
        }

        #endregion

        #region | Configuration Paths |

        /// <summary>
        /// XPath locations inside the configuration file; the server path selects every Server
        /// child.
        /// </summary>
        static class ConfigurationPaths
        {
            public const string MapCenterAddress = @"/Main/Maps/MapCenterAddress";
            public const string MapCenterPort = @"/Main/Maps/MapCenterPort";
            public const string AlternativeMapQueryFormat = @"/Main/Maps/AlternativeMapQueryFormat";
            public const string AlternativeMapServers = @"/Main/Maps/AlternativeMapServers/Server";
            public const string AlternativeMapVersion = @"/Main/Maps/AlternativeMapVersion";
            public const string AlternativeMapTileInCacheDaysLife = @"/Main/Maps/AlternativeMapTileInCacheDaysLife";
        }

        /// <summary>
        /// These defaults apply when no level supplies a value, so the port falls back to 80.
        /// </summary>
        static class DefaultValues
        {
            public const string MapCenterAddress = "";
            public const int MapCenterPort = 80;
            public const string AlternativeMapQueryFormat = "";
        }

        #endregion
    }
}
