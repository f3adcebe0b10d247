/*
 * Decides whether the client may open a form by looking up its unique name in a deny list chosen
 * by priority. The Default level always holds an empty list. LoadLocalValues fills the Local level
 * from the configuration file, and SetValues and ClearValues replace or drop the list at any other
 * priority.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Torlafen.Utils;
using Torlafen.Utils.GlobalConfiguration.Connections;

namespace Torlafen.Kernel
{
    /// <summary>
    /// Forms the client may not open, by unique name; the list of the highest priority present
    /// applies.
    /// </summary>
    class FormAccessConfiguration : IFormAccessConfiguration
    {
        readonly XMLDocSupport ConfigFile;
        readonly ValueByPriority<List<string>> DeniedFormsValue = new ValueByPriority<List<string>>();

        public FormAccessConfiguration(XMLDocSupport configFile)
        {
            ConfigFile = configFile;
            // Because this empty Default list is always present, every form is allowed until some
            // priority supplies names.
            DeniedFormsValue.SetValue((int)ConfigurationPriority.Default, new List<string>());
        }

        public bool HasAccessToForm(string uniqueName)
        {
            // Names must match exactly, with the default string equality of List.Contains, so
            // "Orders" does not deny "orders".
            return !DeniedFormsValue.GetValue().Contains(uniqueName);
        }

        public void LoadLocalValues()
        {
            List<string> denied = new List<string>();
            foreach (XmlNode node in ConfigFile.SelectNodes(ConfigurationPaths.DeniedForm))
                denied.Add(node.InnerText.Trim());

            // When the file section has no entries, the Local level is removed instead of set to
            // an empty list, so an empty section hides no other level.
            if (denied.Count > 0)
                DeniedFormsValue.SetValue((int)ConfigurationPriority.Local, denied);
            else
                DeniedFormsValue.RemoveValue((int)ConfigurationPriority.Local);
        }

        internal void SetValues(ConfigurationPriority priority, FormAccessList config)
        {
            // Clearing first means a source whose DeniedForms is null leaves nothing at this
            // priority, and the other levels decide.
            ClearValues(priority);

            if (config.DeniedForms != null)
                DeniedFormsValue.SetValue((int)priority, new List<string>(config.DeniedForms));
        }

        internal void ClearValues(ConfigurationPriority priority)
        {
            DeniedFormsValue.RemoveValue((int)priority);
        }

        static class ConfigurationPaths
        {
            public const string DeniedForm = @"/Main/FormAccess/DeniedForms/Form";
        }
    }
}
