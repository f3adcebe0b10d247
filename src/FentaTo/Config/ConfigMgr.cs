/*
 * Copies settings between fields marked with ConfigInfo and an XML file, by default config.xml in
 * the application's base directory. Passing a Type handles only its static fields; passing an
 * object handles its static and instance fields. Paths are resolved relative to the document's
 * root node. Load falls back to the attribute's default when a node is missing or its text does
 * not parse, while Save creates missing elements and writes values in forms Load reads back.
 */
using System;
using System.Xml;
using System.IO;
using System.Reflection;
using System.Globalization;

namespace FentaTo.Config
{
    public static class ConfigMgr
    {
        public static void Load(object objectToSet)
        {
            Load(objectToSet, AppDomain.CurrentDomain.BaseDirectory + "config.xml");
        }
        public static void Load(object objectToSet, string configFilePath)
        {
            XmlDocument xDocConfig = new XmlDocument();
            // Clearing XmlResolver stops the parser from fetching external DTDs or entities while
            // loading.
            xDocConfig.XmlResolver = null;
            xDocConfig.Load(configFilePath);
            Load(objectToSet.GetType(), objectToSet, xDocConfig);
        }
        public static void Load(Type classTypeToSet)
        {
            Load(classTypeToSet, AppDomain.CurrentDomain.BaseDirectory + "config.xml");
        }
        public static void Load(Type classTypeToSet, string configFilePath)
        {
            XmlDocument xDocConfig = new XmlDocument();
            xDocConfig.XmlResolver = null;
            xDocConfig.Load(configFilePath);
            Load(classTypeToSet, null, xDocConfig);
        }
        /// <summary>
        /// Walks every field, public or not, and sets those carrying ConfigInfo from the XML text.
        /// A field is left untouched when its text is empty, when neither the text nor a default
        /// parses, or when its type is not listed below. Example: a static int with PathWithName
        /// "Net/Port" and DefaultReadValue "8080", read from
        /// &lt;Config&gt;&lt;Net&gt;&lt;Port&gt;abc&lt;/Port&gt;&lt;/Net&gt;&lt;/Config&gt;, fails
        /// on "abc" and gets 8080.
        /// </summary>
        static void Load(Type classTypeToSet, object objectToSet, XmlDocument xDocConfig)
        {
            // Float and double are parsed with en-US rules, so a dot is the decimal separator
            // whatever the machine's culture. The other numeric types and DateTime use the current
            // culture.
            NumberFormatInfo numberFormatInfoEN = new CultureInfo("en-US", false).NumberFormat;

            // The document's last top-level node serves as the root; with the declaration first,
            // that is the root element.
            var RootNode = xDocConfig.LastChild;

            string fieldPathWithName = "";
            string fieldDefValue = "";
            string valueToSet = "";

            FieldInfo[] fields = classTypeToSet.GetFields(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            foreach (FieldInfo field in fields)
            {
                // Instance fields need a target object, and SetValue with none would throw. A
                // Type-only load therefore touches static fields only.
                if( field.IsStatic || objectToSet != null )
                {
                    object[] attributes = field.GetCustomAttributes(typeof(ConfigInfo), false);
                    if (attributes.Length > 0)
                    {
                        var CI = ((ConfigInfo)attributes[0]);
                        fieldPathWithName = CI.PathWithName;
                        fieldDefValue = CI.DefaultReadValue;
                        // An empty PathWithName means the element is named after the field and
                        // sits directly under the root.
                        if (fieldPathWithName == "")
                        {
                            fieldPathWithName = field.Name;
                        }

                        // Leading and trailing slashes and spaces are stripped so the path stays
                        // relative to the root node: "/Net/Port/" becomes "Net/Port".
                        fieldPathWithName = fieldPathWithName.Trim(new char[] { '/', ' ' });

                        valueToSet = fieldDefValue; //default value

                        var xmlFieldNode = RootNode.SelectSingleNode(fieldPathWithName);
                        if (xmlFieldNode != null)
                        {
                            valueToSet = xmlFieldNode.InnerText;
                        }
                        // An existing node with empty text also lands here, so it leaves the field
                        // as it was without trying the default.
                        if (valueToSet == "")
                        {
                            continue;
                        }
                        ushort u16read;
                        uint u32read;
                        ulong u64read;

                        if (field.FieldType == typeof(bool))
                        {
                            // Only "1" or "true" in any letter case give true. Any other text sets
                            // false rather than falling back to the default.
                            field.SetValue(objectToSet, (valueToSet=="1" || valueToSet.ToUpper()=="TRUE")?true:false);
                        }
                        else if (field.FieldType == typeof(byte))
                        {
                            byte read;
                            // If the XML text does not parse, the default text is tried; if
                            // neither parses, the field keeps its value. The numeric branches
                            // below follow the same pattern.
                            if (byte.TryParse(valueToSet, out read) || byte.TryParse(fieldDefValue, out read))
                            {
                                field.SetValue(objectToSet, read);
                            }
                        }
                        else if (field.FieldType == typeof(short))
                        {
                            short read;
                            if (short.TryParse(valueToSet, out read) || short.TryParse(fieldDefValue, out read))
                            {
                                field.SetValue(objectToSet, read);
                            }
                        }
                        else if (field.FieldType == typeof(ushort))
                        {
                            if (ushort.TryParse(valueToSet, out u16read) || ushort.TryParse(fieldDefValue, out u16read))
                            {
                                field.SetValue(objectToSet, u16read);
                            }
                        }
                        else if (field.FieldType == typeof(int))
                        {
                            int read;
                            if (int.TryParse(valueToSet, out read) || int.TryParse(fieldDefValue, out read))
                            {
                                field.SetValue(objectToSet, read);
                            }
                        }
                        else if (field.FieldType == typeof(uint))
                        {
                            if (uint.TryParse(valueToSet, out u32read) || uint.TryParse(fieldDefValue, out u32read))
                            {
                                field.SetValue(objectToSet, u32read);
                            }
                        }
                        else if (field.FieldType == typeof(long))
                        {
                            long read;
                            if (long.TryParse(valueToSet, out read) || long.TryParse(fieldDefValue, out read))
                            {
                                field.SetValue(objectToSet, read);
                            }
                        }
                        else if (field.FieldType == typeof(ulong))
                        {
                            if (ulong.TryParse(valueToSet, out u64read) || ulong.TryParse(fieldDefValue, out u64read))
                            {
                                field.SetValue(objectToSet, u64read);
                            }
                        }
                        else if (field.FieldType == typeof(float))
                        {
                            float read;
                            if (float.TryParse(valueToSet, NumberStyles.Float, numberFormatInfoEN, out read) || float.TryParse(fieldDefValue, NumberStyles.Float, numberFormatInfoEN, out read))
                            {
                                field.SetValue(objectToSet, read);
                            }
                        }
                        else if (field.FieldType == typeof(double))
                        {
                            double read;
                            if (double.TryParse(valueToSet, NumberStyles.Float, numberFormatInfoEN, out read) || double.TryParse(fieldDefValue, NumberStyles.Float, numberFormatInfoEN, out read))
                            {
                                field.SetValue(objectToSet, read);
                            }
                        }
                        else if (field.FieldType == typeof(DateTime))
                        {
                            DateTime read;
                            if( DateTime.TryParse(valueToSet, out read) || DateTime.TryParse(fieldDefValue, out read) )
                            {
                                field.SetValue(objectToSet, read);
                            }
                        }
                        else if (field.FieldType == typeof(string))
                        {
                            field.SetValue(objectToSet, valueToSet);
                        }
                    }
                }
            }
        }

        public static void Save(object objectWithSettings)
        {
            Save(objectWithSettings, AppDomain.CurrentDomain.BaseDirectory + "config.xml");
        }
        public static void Save(object objectWithSettings, string configFilePath)
        {
            Save(objectWithSettings.GetType(), objectWithSettings, configFilePath);
        }
        public static void Save(Type classTypeWithSettings)
        {
            Save(classTypeWithSettings, AppDomain.CurrentDomain.BaseDirectory + "config.xml");
        }
        public static void Save(Type classTypeWithSettings, string configFilePath)
        {
            Save(classTypeWithSettings, null, configFilePath);
        }
        /// <summary>
        /// Writes every ConfigInfo field's value into the XML file. An existing file keeps its
        /// other content; a missing one is created with a &lt;Config&gt; root. Bools are written as
        /// True/False, float and double with en-US rules, and DateTime as yyyy-MM-dd HH:mm:ss, so
        /// Load can read them back.
        /// </summary>
        static void Save(Type classTypeWithSettings, object objectWithSettings, string configFilePath)
        {
            NumberFormatInfo numberFormatInfoEN = new CultureInfo("en-US", false).NumberFormat;

            XmlDocument xDocConfig = new XmlDocument();
            xDocConfig.XmlResolver = null;
            if (File.Exists(configFilePath))
            {
                xDocConfig.Load(configFilePath);
            }
            else //create xml from scratch
            {
                XmlDeclaration declaration = xDocConfig.CreateXmlDeclaration("1.0", "UTF-8", null);
                // A new document has no DocumentElement, so root is null and InsertBefore appends
                // the declaration as the first node.
                XmlElement root = xDocConfig.DocumentElement;
                xDocConfig.InsertBefore(declaration, root);

                XmlElement configElem = xDocConfig.CreateElement("Config");
                xDocConfig.AppendChild(configElem);
            }
            // Matches Load's choice of root, so both resolve the same paths.
            var RootNode = xDocConfig.LastChild;

            string valueToSet = "";

            FieldInfo[] fields = classTypeWithSettings.GetFields(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            foreach (FieldInfo field in fields)
            {
                if (field.IsStatic || objectWithSettings != null)
                {
                    object[] attributes = field.GetCustomAttributes(typeof(ConfigInfo), false);
                    if (attributes.Length > 0)
                    {
                        // Same path rules as Load: an empty PathWithName falls back to the field
                        // name, and outer slashes and spaces are trimmed.
                        valueToSet = ((ConfigInfo)attributes[0]).PathWithName;
                        if (valueToSet == "")
                        {
                            valueToSet = field.Name;
                        }

                        valueToSet = valueToSet.Trim(new char[] { '/', ' ' });

                        var xmlFieldNode = RootNode.SelectSingleNode(valueToSet);
                        if (xmlFieldNode == null)
                        {
                            // Missing elements along the path are created so the value has a node
                            // to go in.
                            xmlFieldNode = CreateXmlPath(xDocConfig, RootNode, valueToSet);
                        }

                        object valuetoSave = field.GetValue(objectWithSettings);
                        // A null value, which only a string field can hold here, leaves the node's
                        // existing text as it is, or a newly created node empty.
                        if (valuetoSave != null)
                        {
                            if (field.FieldType == typeof(bool))
                            {
                                xmlFieldNode.InnerText = ((bool)valuetoSave) == true ? "True" : "False";
                            }
                            else if (field.FieldType == typeof(byte))
                            {
                                xmlFieldNode.InnerText = ((byte)valuetoSave).ToString();
                            }
                            else if (field.FieldType == typeof(short))
                            {
                                xmlFieldNode.InnerText = ((short)valuetoSave).ToString();
                            }
                            else if (field.FieldType == typeof(ushort))
                            {
                                xmlFieldNode.InnerText = ((ushort)valuetoSave).ToString();
                            }
                            else if (field.FieldType == typeof(int))
                            {
                                xmlFieldNode.InnerText = ((int)valuetoSave).ToString();
                            }
                            else if (field.FieldType == typeof(uint))
                            {
                                xmlFieldNode.InnerText = ((uint)valuetoSave).ToString();
                            }
                            else if (field.FieldType == typeof(long))
                            {
                                xmlFieldNode.InnerText = ((long)valuetoSave).ToString();
                            }
                            else if (field.FieldType == typeof(ulong))
                            {
                                xmlFieldNode.InnerText = ((ulong)valuetoSave).ToString();
                            }
                            else if (field.FieldType == typeof(float))
                            {
                                xmlFieldNode.InnerText = ((float)valuetoSave).ToString(numberFormatInfoEN);
                            }
                            else if (field.FieldType == typeof(double))
                            {
                                xmlFieldNode.InnerText = ((double)valuetoSave).ToString(numberFormatInfoEN);
                            }
                            else if (field.FieldType == typeof(DateTime))
                            {
                                // Written to whole seconds.
                                xmlFieldNode.InnerText = ((DateTime)valuetoSave).ToString("yyyy-MM-dd HH:mm:ss");
                            }
                            else if (field.FieldType == typeof(string))
                            {
                                xmlFieldNode.InnerText = ((string)valuetoSave);
                            }
                        }
                    }
                }
            }

            // The whole document is written back to the path, including nodes this call did not
            // touch.
            xDocConfig.Save(configFilePath);
        }
        /// <summary>
        /// Walks path one '/'-separated step at a time from startNode, reusing existing children
        /// and appending missing elements, and returns the last one. For "Net/Port" under an empty
        /// root it appends &lt;Net&gt;, then &lt;Port&gt; inside it. Each step must be a valid
        /// element name, since CreateElement rejects anything else.
        /// </summary>
        static XmlNode CreateXmlPath(XmlDocument xDoc, XmlNode startNode, string path)
        {
            var pathElems = path.Split(new char[] { '/' });

            foreach (var pathElem in pathElems)
            {
                var currXmlNode = startNode.SelectSingleNode(pathElem);

                if (currXmlNode == null)
                {
                    XmlElement configElem = xDoc.CreateElement(pathElem);
                    currXmlNode = startNode.AppendChild(configElem);
                }
                startNode = currXmlNode;
            }
            return startNode;
        }
    }

    /// <summary>
    /// Marks a field for ConfigMgr. PathWithName is the element path below the root and defaults to
    /// the field name when empty. Load uses DefaultReadValue when the element is missing or its
    /// text does not parse; an empty default means no fallback.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field,Inherited=false,AllowMultiple=false)]
    public class ConfigInfo : Attribute
    {
        public string PathWithName = "";
        public string DefaultReadValue = "";
    }

}
