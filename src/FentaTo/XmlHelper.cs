using System;
using System.Globalization;
using System.Xml;

namespace FentaTo
{
	/// <summary>
	/// Reads and writes an XmlDocument relative to a current node (the document itself while Node is null).
	/// Paths are relative to the current node; a leading '/' on a written path is taken as relative too.
	/// </summary>
	public class XmlHelper
	{
		public XmlDocument OwnerDoc { get; private set; }
		public XmlNode Node { get; set; }

		public XmlHelper(XmlDocument doc)
		{
			OwnerDoc = doc;
		}

		private XmlNode Current { get { return Node ?? OwnerDoc; } }

		public XmlNode SelectSingleNode(string xpath)
		{
			return Current.SelectSingleNode(xpath);
		}

		public XmlNodeList SelectNodes(string xpath)
		{
			return Current.SelectNodes(xpath);
		}

		/// <summary>
		/// Appends a new element under the current node and returns it; the current node stays.
		/// </summary>
		public XmlNode CreateNewNode(string name)
		{
			return Current.AppendChild(OwnerDoc.CreateElement(name));
		}

		/// <summary>
		/// Returns the node at path under the current node, creating each missing element on the way.
		/// </summary>
		public XmlNode CreateNodes(string path)
		{
			XmlNode node = Current;
			foreach (string name in path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
				node = node.SelectSingleNode(name) ?? node.AppendChild(OwnerDoc.CreateElement(name));
			return node;
		}

		public void CreateAttribute(string name, string value)
		{
			XmlAttribute attr = OwnerDoc.CreateAttribute(name);
			attr.Value = value;
			Current.Attributes.SetNamedItem(attr);
		}

		public void PutValue(string path, object value)
		{
			CreateNodes(path).InnerText = Convert.ToString(value, CultureInfo.InvariantCulture);
		}

		public string GetAttrValue(string path, string attrName)
		{
			XmlNode node = string.IsNullOrEmpty(path) ? Current : Current.SelectSingleNode(path);
			XmlAttribute attr = node == null || node.Attributes == null ? null : node.Attributes[attrName];
			return attr == null ? null : attr.Value;
		}

		public string GetString(string path, string defValue)
		{
			XmlNode node = Current.SelectSingleNode(path);
			return node == null ? defValue : node.InnerText;
		}

		public int GetInt(string path, int defValue)
		{
			int value;
			return int.TryParse(GetString(path, null), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defValue;
		}

		public bool GetBool(string path, bool defValue)
		{
			bool value;
			return bool.TryParse(GetString(path, null), out value) ? value : defValue;
		}
	}
}
