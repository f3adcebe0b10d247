/*
 * Defines the configuration request and its answer. The request has nothing beyond the base
 * content. The answer holds the configuration text as a CDATA section under /Config, which Load
 * accepts only when the element exists and its first child is CDATA.
 */
using System.Xml;
using Torlafen.Utils;
using Torlafen.MapInterface;

namespace Torlafen.MapCenter.Protocol
{
    public class XMLQueryTorlafenGetConfiguration : XMLContent
    {
        public XMLQueryTorlafenGetConfiguration()
            : base("TorlafenGetConfiguration", QueryType.TorlafenGetConfiguration,true)
        {
            
        }
    }

    public class XMLAnswerTorlafenGetConfiguration : XMLContent
    {
        /// <summary>
        /// Stays null until Load or the setter assigns it.
        /// </summary>
        private string mConfig;

        public XMLAnswerTorlafenGetConfiguration()
            : base("TorlafenGetConfiguration", QueryType.TorlafenGetConfiguration,false)
        {
        }

        public override bool Load(XMLDocSupport doc)
        {
            if (!base.Load(doc))
                return false;

            XmlNode config = doc.SelectSingleNode("/Config");

            if (config == null)
                return false;

            if (config.FirstChild.NodeType == XmlNodeType.CDATA)
            {
                mConfig = config.FirstChild.Value;
                return true;
            }

            return false;
        }

        public override void Save(XMLDocSupport doc)
        {
            base.Save(doc);

            XmlNode config = doc.SelectSingleNode("/Config");
            // An existing /Config element is emptied first so that it ends up with a single CDATA
            // child, the one Load reads.
            if (config == null)
                config = doc.CreateNode("/Config");
            else
                config.RemoveAll();

            doc.CreateCDATASection(config, mConfig);
        }

        public string Configuration
        {
            get
            {
                return mConfig;
            }
            set 
            {
                mConfig = value;
            }
        }
    }
}
