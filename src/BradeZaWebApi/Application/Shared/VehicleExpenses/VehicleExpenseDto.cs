/*
 * Abstract base for a vehicle expense. It holds the shared fields, while each subclass fixes the
 * expense type and unit and supplies name/value pairs through GetNodes. ExtraExpenseParams turns
 * those pairs into an XML fragment, so a subclass only overrides GetNodes to add parameters.
 */
namespace BradeZaWebApi.Application.Shared.VehicleExpenses
{
    using System;
    using System.Collections.Generic;
    using System.Xml;

    using Torlafen.DataTypes;

    public abstract class VehicleExpenseDto
    {
        private const string XmlRoot = "ExtraExpenseParams";

        public int Id { get; set; }

        public int VehicleId { get; set; }

        public int? WorkerId { get; set; }

        public abstract FMExpenseTypes Type { get; }

        public DateTime Date { get; set; }

        public float Value { get; set; }

        public decimal? Cost { get; set; }

        public abstract MeasureUnits Units { get; }

        /// <summary>
        /// Rebuilt on every read, with each GetNodes entry becoming a child element named by its
        /// key and holding its value as text. For example, {Full: True} gives
        /// &lt;ExtraExpenseParams&gt;&lt;Full&gt;True&lt;/Full&gt;&lt;/ExtraExpenseParams&gt;. Keys
        /// must be valid XML element names, or CreateNode throws.
        /// </summary>
        public string ExtraExpenseParams
        {
            get
            {
                var nodes = GetNodes();

                // A null or empty map gives an empty string instead of an empty root element.
                if (nodes == null || nodes.Count == 0)
                {
                    return "";
                }

                var xml = new XmlDocument();
                xml.LoadXml(string.Format("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<{0}></{0}>", XmlRoot));

                foreach (KeyValuePair<string, string> node in nodes)
                {
                    var newNode = xml.CreateNode(XmlNodeType.Element, node.Key, null);
                    newNode.InnerText = node.Value;
                    xml.DocumentElement.AppendChild(newNode);
                }
                
                // Returns only the root element's markup, so the XML declaration used for loading
                // is not part of the result.
                return xml.SelectSingleNode(XmlRoot).OuterXml;
            }
        }

        /// <summary>
        /// The base adds no parameters, and overrides start from this fresh dictionary.
        /// </summary>
        protected virtual IDictionary<string, string> GetNodes()
        {
            return new Dictionary<string, string>();
        }
    }
}
