/*
 * Holds the crash alarm, which has no settings of its own beyond the base options. Its summary and
 * time-options texts are empty, and its XML carries only what StoreBaseOptions writes.
 */
using Torlafen.Kernel;
using Torlafen.DataTypes;
using System.Xml.Serialization;
using System.Xml;
using System.Windows.Forms;

namespace Torlafen.Alarms
{
    public class StdAlarmCrash : StandardAlarm
    {
        public StdAlarmCrash()
            : base(EStandardAlarms.Crash)
        {

        }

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
            XmlNode root = doc.CreateNode(XmlNodeType.Element, "Params", null);

            StoreBaseOptions(root);
     
            doc.AppendChild(root);
            return doc.OuterXml;
        }

        /// <summary>
        /// Checks that the XML parses and reads back the base options
        /// written by ParamsToXml.
        /// </summary>
        public override bool ParamsFromXml(string xml)
        {
            // An empty string, or XML without a data root, returns false before any base option is
            // loaded.
            if (xml == "")
                return false;
            XmlNode root = GetDataRoot(xml);
            if (root == null)
                return false;

            LoadBaseOptions(root);
            return true;
        }
    }
}
