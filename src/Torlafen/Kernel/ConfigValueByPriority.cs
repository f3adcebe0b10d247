using System;
using Torlafen.Utils;
using Torlafen.Utils.GlobalConfiguration.Connections;

namespace Torlafen.Kernel
{
    /// <summary>
    /// One configuration value: a built-in default, the local value kept at a path of the
    /// configuration file, and values the server sets at higher priorities.
    /// </summary>
    internal abstract class ConfigValueByPriority<T> : ValueByPriority<T>
    {
        protected readonly XMLDocSupport ConfigFile;
        protected readonly string Path;
        protected readonly T DefaultValue;

        protected ConfigValueByPriority(T defaultValue, XMLDocSupport configFile, string path)
        {
            DefaultValue = defaultValue;
            ConfigFile = configFile;
            Path = path;
            SetValue((int)ConfigurationPriority.Default, defaultValue);
        }

        /// <summary>Reads the local value from the file (a missing node is written with the default).</summary>
        public void LoadLocalValue()
        {
            T value;
            if (ReadLocal(out value))
                SetValue((int)ConfigurationPriority.Local, value);
            else
                RemoveValue((int)ConfigurationPriority.Local);
        }

        /// <summary>Sets the local value and writes it to the file; higher priorities still win.</summary>
        public void SetLocalValue(T value)
        {
            WriteLocal(value);
            LoadLocalValue();
        }

        public void SetValue(ConfigurationPriority priority, T value)
        {
            SetValue((int)priority, value);
        }

        /// <summary>False when the file holds no usable local value.</summary>
        protected abstract bool ReadLocal(out T value);

        protected abstract void WriteLocal(T value);
    }

    /// <summary>An empty text in the file counts as no local value.</summary>
    internal class StringConfigValueByPriority : ConfigValueByPriority<string>
    {
        public StringConfigValueByPriority(string defaultValue, XMLDocSupport configFile, string path)
            : base(defaultValue, configFile, path)
        {
        }

        protected override bool ReadLocal(out string value)
        {
            value = ConfigFile.GetValue(Path, DefaultValue ?? "");
            return !String.IsNullOrEmpty(value);
        }

        protected override void WriteLocal(string value)
        {
            ConfigFile.PutValue(Path, value ?? "");
        }
    }

    internal class IntConfigValueByPriority : ConfigValueByPriority<int>
    {
        public IntConfigValueByPriority(int defaultValue, XMLDocSupport configFile, string path)
            : base(defaultValue, configFile, path)
        {
        }

        protected override bool ReadLocal(out int value)
        {
            value = ConfigFile.GetValue(Path, DefaultValue);
            return true;
        }

        protected override void WriteLocal(int value)
        {
            ConfigFile.PutValue(Path, value);
        }
    }

    internal class BoolConfigValueByPriority : ConfigValueByPriority<bool>
    {
        public BoolConfigValueByPriority(bool defaultValue, XMLDocSupport configFile, string path)
            : base(defaultValue, configFile, path)
        {
        }

        protected override bool ReadLocal(out bool value)
        {
            value = ConfigFile.GetValue(Path, DefaultValue);
            return true;
        }

        protected override void WriteLocal(bool value)
        {
            ConfigFile.PutValue(Path, value);
        }
    }

    /// <summary>The protocol is stored by name (Ftp, Http).</summary>
    internal class UpdateProtocolConfigValueByPriority : ConfigValueByPriority<UpdateProtocol>
    {
        public UpdateProtocolConfigValueByPriority(UpdateProtocol defaultValue, XMLDocSupport configFile, string path)
            : base(defaultValue, configFile, path)
        {
        }

        protected override bool ReadLocal(out UpdateProtocol value)
        {
            return Enum.TryParse(ConfigFile.GetValue(Path, DefaultValue.ToString()), true, out value);
        }

        protected override void WriteLocal(UpdateProtocol value)
        {
            ConfigFile.PutValue(Path, value.ToString());
        }
    }
}
