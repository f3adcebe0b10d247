/*
 * Reads and writes a small connection description stored as attributes of a connInfo XML document:
 * kind code, device index, optional sub index, telemetry start and length, and bitmask. Readers
 * take the first attribute of a given name anywhere in the document, so it does not matter which
 * element carries it. GetConnInfoXml writes attributes on the root and returns the text, and the
 * static factories build a fresh document through AddAttribute.
 */
using System;
using System.Linq;
using System.Xml;

namespace Torlafen.Devices
{
    class XmlConnInfo : Xml
    {
        public XmlConnInfo(string xmlText) : base(xmlText, "connInfo") { }

        public XmlConnInfo() : base("connInfo") { }

        public string GetStringValue(string atrName)
        {
            // An absent attribute gives an empty string, not null.
            string XPath = string.Format("//@{0}", atrName);
            XmlNode node = Doc.SelectSingleNode(XPath);
            if (node == null)
                return "";
            return node.Value;
        }//GetStringValue

        public Kinds GetKind()
        {
            string retKind = GetStringValue("kind");
            if(retKind == null)
                return Kinds.Unknown;
            
            // Compares the lowercased text with the three-letter codes that GetConnInfoXml and the
            // factories write, so Int, INT and int all give Internal. Empty or other text gives
            // Unknown.
            if (retKind.ToLower() == "int")
                return Kinds.Internal;
            else if (retKind.ToLower() == "ext")
                return Kinds.Extension;
            else if (retKind.ToLower() == "com")
                return Kinds.Compound;

            return Kinds.Unknown;
        }//GetKind

        public int GetDevInIndex()
        {
            return GetIntValue("devInIndex");
        }//GetDevInIndex

        public int TlmStartPos()
        {
            return GetIntValue("tlmStartPos");
        }

        public int TlmLength()
        {
            return GetIntValue("tlmLength");
        }

        /// <summary>
        /// Returns -1 both when the attribute is absent and when Convert.ToInt32 rejects it, for
        /// example "abc" or a value above Int32.MaxValue. A stored -1 therefore cannot be told
        /// apart from a missing one.
        /// </summary>
        public int GetIntValue(string atrName)
        {
            string XPath = string.Format("//@{0}", atrName);
            XmlNode node = Doc.SelectSingleNode(XPath);
            if (node == null)
                return -1;
            int par = -1;
            try
            {
                par = Convert.ToInt32(node.Value);
            }
            catch(Exception)
            {
                return -1;
            }
            return par;
        }//GetIntValue

        protected void DelAttribute(string name)
        {
            // Removes the whole first connInfo element whose name attribute equals the argument,
            // not a single attribute.
            string XPath = string.Format("//connInfo[@name= \"{0}\"]",name);
            XmlNode node = Doc.SelectSingleNode(XPath);
            if (node != null)
                node.ParentNode.RemoveChild(node);
        }//DelAttribute

        protected void AddAttribute(string name, double value)
        {
            AddAttribute(name, value.ToString());
        }//AddAttribute

        protected void AddAttribute(string name, string value)
        {
            // Attributes go onto the first connInfo element, which is created under Root when none
            // exists.
            XmlNode el = Doc.SelectSingleNode(@"//connInfo");
            if (el == null)
            {
                el = Doc.CreateElement("connInfo");
                Root.AppendChild(el);
            }

            XmlAttribute attr = Doc.CreateAttribute(name);
            attr.Value = value;
            el.Attributes.Append(attr);
        }//AddAttribute

        public string GetConnInfoXml(Kinds kind, int devInIndex, int tlmStartPos, int tlmLength, UInt64 bitmask = 0)
        {
            XmlAttribute attr = Doc.CreateAttribute("kind");
            // The kind is shortened to the first three letters of the enum name, so Internal
            // becomes Int.
            attr.Value = kind.ToString().Substring(0, 3);
            Root.Attributes.Append(attr);

            if (devInIndex > 0)
            {
                attr = Doc.CreateAttribute("devInIndex");
                attr.Value = devInIndex.ToString();
                Root.Attributes.Append(attr);
            }

            // Start and length are written together or not at all, and only for a non-negative
            // start and a positive length.
            if (tlmStartPos >= 0 && tlmLength > 0)
            {
                attr = Doc.CreateAttribute("tlmStartPos");
                attr.Value = tlmStartPos.ToString();
                Root.Attributes.Append(attr);

                attr = Doc.CreateAttribute("tlmLength");
                attr.Value = tlmLength.ToString();
                Root.Attributes.Append(attr);
            }

            if (bitmask > 0)
            {
                attr = Doc.CreateAttribute("bitmask");
                attr.Value = bitmask.ToString();
                Root.Attributes.Append(attr);
            }
            return Doc.OuterXml;
        }//GetConnInfoXml

        public static XmlConnInfo CreateConnectionInfoXml(Kinds kind, int devIndex)
        {
            return CreateConnectionInfoXml(kind, devIndex, -1);
        }

        public static XmlConnInfo CreateConnectionInfoXml(Kinds kind, int devIndex, int subIndex)
        {
            XmlConnInfo connInfo = new XmlConnInfo();
            connInfo.AddAttribute("kind", kind.ToString().Substring(0, 3));
            // The int index converts to double and goes through the double overload, so 5 is
            // written as 5.
            connInfo.AddAttribute("devInIndex", devIndex);
            if (subIndex > 0)
            {
                connInfo.AddAttribute("devSubIndex", subIndex);
            }
            return connInfo;
        }
    }//XmlConnInfo
}//namespace Devices
