/*
 * Carries the license text of a session creation request as a CDATA section under /License. Load
 * succeeds only when that element exists and its first child is CDATA. Save clears or creates the
 * element and then writes the license as a new CDATA section.
 */
using System.Xml;
using Torlafen.Utils;

namespace Torlafen.MapCenter.Protocol
{
    public class XMLQueryTorlafenCreateSessionID : XMLContent
    {
        private string mLicense;

        public XMLQueryTorlafenCreateSessionID()
            : base("TorlafenCreateSessionID",QueryType.TorlafenCreateSessionID,true)
        {
        }

        public override bool Load(XMLDocSupport doc)
        {
            if (!base.Load(doc))
                return false;

            XmlNode license = doc.SelectSingleNode("/License");

            if (license == null)
                return false;

            if(license.FirstChild.NodeType == XmlNodeType.CDATA)
            {
                mLicense = license.FirstChild.Value;
                return true;   
            }

            return false;
        }

        public override void Save(XMLDocSupport doc)
        {
            base.Save(doc);

            XmlNode license = doc.SelectSingleNode("/License");
            // Clearing an existing element before adding the section leaves one CDATA child, which
            // is the child Load reads back.
            if (license == null)
                license = doc.CreateNode("/License");
            else
                license.RemoveAll();

            doc.CreateCDATASection(license,mLicense);
        }

        public string License
        {
            get
            {
                return mLicense;
            }
            set
            {
                mLicense = value;
            }
        }
    }
}
