/*
 * Defines the statistics request and its answer. The request carries only the base content. The
 * answer holds the statistics text as a CDATA section under /Statistics, which Load reads back
 * only when the element exists and its first child is CDATA.
 */
using System;
using System.Xml;
using Torlafen.Utils;

namespace Torlafen.MapCenter.Protocol
{
    public class XMLQueryTorlafenMTStatistics : XMLContent
    {
        public XMLQueryTorlafenMTStatistics()
            : base("TorlafenMTStatistics", QueryType.TorlafenMTStatistics, true)
        {

        }
    }

   
    public class XMLAnswerTorlafenMTStatistics : XMLContent
    {
        private String mStatistics;

        public XMLAnswerTorlafenMTStatistics()
            : base("TorlafenMTStatistics", QueryType.TorlafenMTStatistics, false)
        {
            // Starts as an empty string, so saving without setting it writes an empty CDATA
            // section.
            mStatistics = "";
        }

        public override bool Load(XMLDocSupport doc)
        {
            if (!base.Load(doc))
                return false;

            XmlNode Stats = doc.SelectSingleNode("/Statistics");

            if (Stats == null)
                return false;

            // Only CDATA is accepted; an empty element has no first child and is rejected.
            if (Stats.FirstChild != null && Stats.FirstChild.NodeType == XmlNodeType.CDATA)
            {
                mStatistics = Stats.FirstChild.Value;
                return true;
            }

            return false;
        }

        public override void Save(XMLDocSupport doc)
        {
            base.Save(doc);

            // Any existing /Statistics content is removed before the new section is added, which
            // keeps one CDATA child for Load to find.
            XmlNode license = doc.SelectSingleNode("/Statistics");
            if (license == null)
                license = doc.CreateNode("/Statistics");
            else
                license.RemoveAll();

            doc.CreateCDATASection(license, mStatistics);
        }

        public string Statistics
        {
            get
            {
                return mStatistics;
            }
            set
            {
                mStatistics = value;
            }
        }
    }
}
