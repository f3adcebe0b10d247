/*
 * Holds the alarm mapped to EStandardAlarms.Zazigan, which has no settings beyond the base
 * options. Its summary is empty, its XML holds only the base options, and loading restores only
 * those.
 */
using Torlafen.Kernel;
using Torlafen.DataTypes;
using System.Xml.Serialization;
using System.Xml;
using System.Windows.Forms;

namespace Torlafen.Alarms
{
    /// <summary>
    /// Несанкционированный запуск
    /// </summary>
    public class StdAlarmIllegalStart : StandardAlarm
    {
        public StdAlarmIllegalStart()
            : base(EStandardAlarms.Zazigan)
        {

        }

        public override string ParamsToString()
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

        public override bool ParamsFromXml(string xml)
        {
            // Empty input, or XML without a data root, returns false before any base option is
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
