/*
 * Dialog that shows an XML string as a fully expanded tree above an OK/Cancel strip, leaving the
 * tree empty for strings under two characters.
 */
using System.Windows.Forms;
using System.Xml.XPath;

namespace Torlafen.CommonComp
{
    public partial class FXMLViewer : Form
    {
        public FXMLViewer(string xml)
        {
            InitializeComponent();
            if (xml.Length < 2) return;
            XmlTreeView1.ExpandAllXml = true;
            XmlTreeView1.LoadXml(xml);
        }
    }
}
