/*
 * Represents an unidentified RFID alarm with no settings of its own: both text methods return
 * empty strings, and the XML holds only the base options under a Params root.
 */
using System.Xml;
using Torlafen.DataTypes;
using Torlafen.LangTools;

namespace Torlafen.Alarms
{
    public class StdUnidentifiedRFID : StandardAlarm
    {
        public StdUnidentifiedRFID()
            : base(EStandardAlarms.aUnidentifiedRfid) 
        { }

        public override string ParamsToString()
        {
            return "";
        }

        public override string TimeOptionsToString()
        {
            return "";
        }

        public override string ParamsToXml()
        {
            XmlDocument doc = new XmlDocument();
            XmlNode rootNode = doc.CreateNode(XmlNodeType.Element, "Params", null);
            StoreBaseOptions(rootNode);
            doc.AppendChild(rootNode);
            return doc.OuterXml;
        }

        /// <summary>
        /// Checks that the XML has a data root and reads back the base options written by ParamsToXml.
        /// </summary>
        public override bool ParamsFromXml(string xml)
        {
            // Returns false on empty input or when no data root is found, so callers can tell a
            // rejected document from a loaded one.
            if (xml == "") return false;
            XmlNode rootNode = GetDataRoot(xml);
            if (rootNode == null) return false;
            LoadBaseOptions(rootNode);
            return true;
        }
    }
}
