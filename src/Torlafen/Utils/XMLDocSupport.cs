using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;

namespace Torlafen.Utils
{
    /// <summary>
    /// An XML document with one root element, read and written by paths under that root
    /// ("/Main/Language" is the node Main/Language under the root). Base of the configuration, the
    /// licence and the report parameter documents.
    /// Get* without a default throw when the node is missing or its text does not convert;
    /// GetValue with a default returns the default then, and a missing node is created with the
    /// default (the document is then modified, so a later save writes the defaults out).
    /// </summary>
    public class XMLDocSupport
    {
        protected XmlDocument mXmlDoc;
        /// <summary>Absolute path of the root element, e.g. "/Config".</summary>
        protected string mRootName;
        protected bool mIsLoaded;
        protected string mDocumentPath = "";

        private bool mIsModified;

        private static readonly CultureInfo PlCulture = new CultureInfo("pl-PL");
        private const string PlDateFormat = "yyyy-MM-dd HH:mm:ss";

        public XMLDocSupport() : this("Root")
        {
        }

        public XMLDocSupport(string rootName)
        {
            mRootName = "/" + rootName.Trim('/');
            InitDocument();
        }

        #region Properties

        public bool IsModified
        {
            get { return mIsModified; }
            set { mIsModified = value; }
        }

        /// <summary>File the document was last loaded from or saved to.</summary>
        public string DocumentPath
        {
            get { return mDocumentPath; }
        }

        public XmlDocument XMLDocument
        {
            get { return mXmlDoc; }
        }

        /// <summary>The whole document as text.</summary>
        public string DocumentText
        {
            get { return mXmlDoc.OuterXml; }
        }

        /// <summary>The root element as text, without the XML declaration.</summary>
        public string DocumentRootXML
        {
            get { return mXmlDoc.DocumentElement != null ? mXmlDoc.DocumentElement.OuterXml : ""; }
        }

        #endregion

        #region Load and save

        /// <summary>
        /// Empties the document and leaves only the root element.
        /// </summary>
        public void InitDocument()
        {
            mXmlDoc = new XmlDocument();
            mXmlDoc.AppendChild(mXmlDoc.CreateXmlDeclaration("1.0", "utf-8", null));
            mXmlDoc.AppendChild(mXmlDoc.CreateElement(mRootName.Substring(1)));
            mIsLoaded = false;
            mIsModified = false;
        }

        /// <summary>
        /// Paths are taken under the root element of what was loaded.
        /// </summary>
        private void AfterLoad(XmlDocument doc)
        {
            mXmlDoc = doc;
            if (doc.DocumentElement == null)
                doc.AppendChild(doc.CreateElement(mRootName.Substring(1)));
            mRootName = "/" + doc.DocumentElement.Name;
            mIsLoaded = true;
            mIsModified = false;
        }

        /// <summary>
        /// Throws XmlException when the text is not XML.
        /// </summary>
        public bool LoadXML(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            AfterLoad(doc);
            return true;
        }

        /// <summary>
        /// A missing file leaves an empty document and returns false; a file that is not XML
        /// throws.
        /// </summary>
        public bool LoadFromFile(string fileName)
        {
            mDocumentPath = fileName;
            if (!File.Exists(fileName))
            {
                InitDocument();
                return false;
            }
            XmlDocument doc = new XmlDocument();
            // Read through a stream: a path string would be taken as a URI.
            using (FileStream stream = File.OpenRead(fileName))
                doc.Load(stream);
            AfterLoad(doc);
            return true;
        }

        /// <summary>
        /// Returns false when the stream does not hold an XML document.
        /// </summary>
        public bool LoadFromStream(Stream stream)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(stream);
                AfterLoad(doc);
                return true;
            }
            catch (XmlException)
            {
                return false;
            }
        }

        /// <summary>
        /// Writes the document unless nothing changed since the last load or save and the file
        /// is already there.
        /// </summary>
        public bool SaveToFile(string fileName)
        {
            mDocumentPath = fileName;
            if (!mIsModified && File.Exists(fileName))
                return true;
            using (XmlTextWriter writer = new XmlTextWriter(fileName, Encoding.UTF8))
            {
                writer.Formatting = Formatting.Indented;
                mXmlDoc.Save(writer);
            }
            mIsModified = false;
            return true;
        }

        #endregion

        #region Nodes

        /// <summary>Path under the root: "" is the root itself, "a/b" and "/a/b" are the same.</summary>
        protected string FullPath(string path)
        {
            if (String.IsNullOrEmpty(path))
                return mRootName;
            return path.StartsWith("/") ? mRootName + path : mRootName + "/" + path;
        }

        public XmlNode SelectSingleNode(string path)
        {
            return mXmlDoc.SelectSingleNode(FullPath(path));
        }

        public XmlNodeList SelectNodes(string path)
        {
            return mXmlDoc.SelectNodes(FullPath(path));
        }

        /// <summary>
        /// Returns the node at the absolute path, creating every missing element on the way.
        /// </summary>
        protected XmlNode CreateMissingNode(string fullPath)
        {
            XmlNode node = mXmlDoc.SelectSingleNode(fullPath);
            if (node != null)
                return node;

            string[] parts = fullPath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            XmlNode current = mXmlDoc;
            foreach (string part in parts)
            {
                XmlNode next = current.SelectSingleNode(part);
                if (next == null)
                {
                    next = mXmlDoc.CreateElement(part);
                    current.AppendChild(next);
                }
                current = next;
            }
            mIsModified = true;
            return current;
        }

        /// <summary>The node at the path under the root, created when missing.</summary>
        public XmlNode CreateNode(string path)
        {
            return CreateMissingNode(FullPath(path));
        }

        /// <summary>A new child of parent.</summary>
        public XmlNode CreateNode(XmlNode parent, XmlNodeType type, string name)
        {
            XmlNode node = mXmlDoc.CreateNode(type, name, null);
            parent.AppendChild(node);
            mIsModified = true;
            return node;
        }

        public XmlNode CreateNode(XmlNode parent, XmlNodeType type, string name, string value)
        {
            XmlNode node = CreateNode(parent, type, name);
            node.InnerText = value;
            return node;
        }

        /// <summary>Sets the attribute name of node to value.</summary>
        public XmlAttribute CreateAttribute(XmlNode node, string name, string value)
        {
            XmlAttribute attr = mXmlDoc.CreateAttribute(name);
            attr.Value = value;
            node.Attributes.Append(attr);
            mIsModified = true;
            return attr;
        }

        /// <summary>Puts the text into node as a CDATA section.</summary>
        public XmlNode CreateCDATASection(XmlNode node, string value)
        {
            XmlCDataSection cdata = mXmlDoc.CreateCDataSection(value);
            node.AppendChild(cdata);
            mIsModified = true;
            return cdata;
        }

        #endregion

        #region Reading

        /// <summary>Text of the node; throws when it is missing.</summary>
        protected string GetText(string path)
        {
            XmlNode node = SelectSingleNode(path);
            if (node == null)
                throw new XmlException("Node not found: " + FullPath(path));
            return node.InnerText;
        }

        /// <summary>Text of the node, or null when it is missing (then created with the default).</summary>
        private string GetTextOrCreate(string path, string defaultText)
        {
            XmlNode node = SelectSingleNode(path);
            if (node == null)
            {
                CreateMissingNode(FullPath(path)).InnerText = defaultText;
                return null;
            }
            return node.InnerText;
        }

        private static string NumberText(string text)
        {
            return text.Trim().Replace(',', '.');
        }

        private static bool TryBool(string text, out bool value)
        {
            text = text.Trim();
            if (bool.TryParse(text, out value))
                return true;
            int i;
            if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
            {
                value = i != 0;
                return true;
            }
            return false;
        }

        private static bool TryDateTime(string text, out DateTime value)
        {
            text = text.Trim();
            return DateTime.TryParseExact(text, PlDateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out value)
                || DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out value)
                || DateTime.TryParse(text, PlCulture, DateTimeStyles.None, out value)
                || DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out value);
        }

        public string GetString(string path)
        {
            return GetText(path);
        }

        /// <summary>Text of the node; throws when it is missing.</summary>
        public string GetValue(string path)
        {
            return GetText(path);
        }

        public int GetInt(string path)
        {
            return int.Parse(NumberText(GetText(path)), CultureInfo.InvariantCulture);
        }

        public long GetLong(string path)
        {
            return long.Parse(NumberText(GetText(path)), CultureInfo.InvariantCulture);
        }

        public double GetDouble(string path)
        {
            return double.Parse(NumberText(GetText(path)), CultureInfo.InvariantCulture);
        }

        public bool GetBool(string path)
        {
            bool value;
            if (!TryBool(GetText(path), out value))
                throw new FormatException("Not a boolean: " + FullPath(path));
            return value;
        }

        public DateTime GetDateTime(string path)
        {
            DateTime value;
            if (!TryDateTime(GetText(path), out value))
                throw new FormatException("Not a date: " + FullPath(path));
            return value;
        }

        public string GetValue(string path, string defaultValue)
        {
            string text = GetTextOrCreate(path, defaultValue);
            return text ?? defaultValue;
        }

        public int GetValue(string path, int defaultValue)
        {
            string text = GetTextOrCreate(path, defaultValue.ToString(CultureInfo.InvariantCulture));
            int value;
            return text != null && int.TryParse(NumberText(text), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        public long GetValue(string path, long defaultValue)
        {
            string text = GetTextOrCreate(path, defaultValue.ToString(CultureInfo.InvariantCulture));
            long value;
            return text != null && long.TryParse(NumberText(text), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        public double GetValue(string path, double defaultValue)
        {
            string text = GetTextOrCreate(path, defaultValue.ToString(CultureInfo.InvariantCulture));
            double value;
            return text != null && double.TryParse(NumberText(text), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        public decimal GetValue(string path, decimal defaultValue)
        {
            string text = GetTextOrCreate(path, defaultValue.ToString(CultureInfo.InvariantCulture));
            decimal value;
            return text != null && decimal.TryParse(NumberText(text), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        public bool GetValue(string path, bool defaultValue)
        {
            string text = GetTextOrCreate(path, defaultValue.ToString());
            bool value;
            return text != null && TryBool(text, out value) ? value : defaultValue;
        }

        public DateTime GetValue(string path, DateTime defaultValue)
        {
            string text = GetTextOrCreate(path, XmlConvert.ToString(defaultValue, XmlDateTimeSerializationMode.RoundtripKind));
            DateTime value;
            return text != null && TryDateTime(text, out value) ? value : defaultValue;
        }

        #endregion

        #region Writing

        public void PutValue(string path, string value)
        {
            XmlNode node = CreateMissingNode(FullPath(path));
            string text = value ?? "";
            if (node.InnerText != text || node.ChildNodes.Count > 1)
            {
                node.InnerText = text;
                mIsModified = true;
            }
        }

        public void PutValue(string path, int value)
        {
            PutValue(path, value.ToString(CultureInfo.InvariantCulture));
        }

        public void PutValue(string path, long value)
        {
            PutValue(path, value.ToString(CultureInfo.InvariantCulture));
        }

        public void PutValue(string path, double value)
        {
            PutValue(path, value.ToString(CultureInfo.InvariantCulture));
        }

        public void PutValue(string path, decimal value)
        {
            PutValue(path, value.ToString(CultureInfo.InvariantCulture));
        }

        public void PutValue(string path, bool value)
        {
            PutValue(path, value.ToString());
        }

        public void PutValue(string path, DateTime value)
        {
            PutValue(path, XmlConvert.ToString(value, XmlDateTimeSerializationMode.RoundtripKind));
        }

        /// <summary>Any other value by its invariant text (enums by name).</summary>
        public void PutValue(string path, object value)
        {
            PutValue(path, value == null ? "" : Convert.ToString(value, CultureInfo.InvariantCulture));
        }

        /// <summary>The typed forms callers write as GetValue&lt;T&gt; / PutValue&lt;T&gt;: the overload of T's type.</summary>
        public T GetValue<T>(string path, T defaultValue)
        {
            return GetValue(path, (dynamic)defaultValue);
        }

        public void PutValue<T>(string path, T value)
        {
            PutValue(path, (dynamic)value);
        }

        /// <summary>A date in the Polish form "yyyy-MM-dd HH:mm:ss".</summary>
        public void PutValuePL(string path, DateTime value)
        {
            PutValue(path, value.ToString(PlDateFormat, PlCulture));
        }

        #endregion
    }
}
