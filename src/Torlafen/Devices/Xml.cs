/*
 * Wraps an XmlDocument whose root element has a given name. The document is loaded from text or
 * from a file, or created empty. Static converters turn attribute text into nullable numbers,
 * dates and booleans, giving null or false when the text can't be read. After any of the
 * constructors, Root is an element named rootText inside Doc, and subclasses work on Doc and Root
 * directly.
 */
using System;
using System.Data.SqlTypes;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Torlafen.CommonComp;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Utils;
using FentaTo.Log;

namespace Torlafen.Devices
{
    public class Xml
    {
        protected XmlNode Root;
        protected XmlDocument Doc = new XmlDocument();
        private System.Text.Encoding mEncoding = System.Text.Encoding.UTF8;

        public Xml(string xmlText, string rootText)
        {
            try
            {
                Doc.LoadXml(xmlText);
                // Doc[rootText] returns the document element only when its name matches. The throw
                // sends a wrong root into the same fallback as malformed text.
                Root = Doc[rootText];
                if (Root == null)
                {
                    throw new IOException("Invalid params for this root. " + xmlText);
                }
            }
            catch (Exception)
            {
                // The fallback discards whatever was loaded and leaves a document holding only an
                // empty root element, so callers see missing data rather than an exception.
                Root = Doc.CreateNode(XmlNodeType.Element, rootText, "");
                Doc.RemoveAll();
                Doc.AppendChild(Root);
            }
        }

        public Xml(string xmlPath, string rootText, bool path)
        {
            try
            {
                Doc.Load(xmlPath);
                Root = Doc[rootText];
                if (Root == null)
                {
                    throw new IOException("Invalid xml template file format: \"" + xmlPath + "\". Error 113287.");
                }
            }
            catch (Exception)
            {
                Root = Doc.CreateNode(XmlNodeType.Element, rootText, "");
                Doc.RemoveAll();
                Doc.AppendChild(Root);
            }
        }

        public Xml(string rootText)
        {
            Root = Doc.CreateNode(XmlNodeType.Element, rootText, "");
            Doc.AppendChild(Root);
        }

        public static double? ConvertToMyDouble(string txt)
        {
            try
            {
                return Convert.ToDouble(txt, AGS.Nfi);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static int? ConvertToMyInt(string txt)
        {
            try
            {
                // Unlike ConvertToMyDouble, this parses with the current culture. Math.Round sends
                // halves to the even neighbour, so "2.5" gives 2 and "3.5" gives 4. A null string
                // gives 0.
                double? d = Convert.ToDouble(txt);
                d = Math.Round(d.Value, 0);
                return d.HasValue ? (int)d.GetValueOrDefault() : (int?)null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static DateTime? ConvertToMyDT(string txt)
        {
            if (string.IsNullOrEmpty(txt))
            {
                return null;
            }
            
            // Only the exact patterns in AGS.Const.KnownDateFormats are accepted, read with the
            // current culture; any other text gives null.
            if (DateTime.TryParseExact(txt, AGS.Const.KnownDateFormats, CultureInfo.CurrentCulture, DateTimeStyles.None, out var p))
            {
                return p;
            }

            return null;

        }

        public static bool ConvertToMyBool(string txt)
        {
            try
            {
                // Accepts True or False in any letter case, with surrounding spaces. A null
                // string, "1" or any other text gives false.
                return Convert.ToBoolean(txt);
            }
            catch (Exception)
            {
                return false;
            }
        }

        public string GetAtr(XmlNode n, string atrName)
        {
            // A missing attribute reads as an empty string, so callers can't tell it apart from an
            // attribute with an empty value.
            if (n.Attributes[atrName] != null)
            {
                return n.Attributes[atrName].Value;
            }
            return "";
        }

        public string GetValue(string xPath, string defaultValue)
        {
            // The default replaces only a missing node; a node with empty text still returns an
            // empty string.
            string value = GetValue(xPath);
            if (value != null)
            {
                return value;
            }
            return defaultValue;
        }

        public string GetValue(string xPath)
        {
            // The XPath is evaluated from the document node, so it must start at or above the root
            // element.
            XmlNode node = Doc.SelectSingleNode(xPath);
            if (node != null)
            {
                return node.InnerText;
            }
            return null;
        }

        public string XmlToString()
        {
            return Doc.OuterXml;
        }
    }
}
