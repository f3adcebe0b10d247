/*
 * ROOT element of security.xml, pairing the FILES list with its SIGN text.
 */
using System.Xml.Serialization;

namespace Torlafen.TorlafenClient.Update
{
    [XmlRoot("ROOT")]
    public class UpdateSecurity
    {
        public UpdateFiles FILES { get; set; }

        [XmlElement("SIGN")]
        public string Sign { get; set; }
    }
}
