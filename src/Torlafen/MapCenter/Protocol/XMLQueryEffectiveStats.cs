/*
 * Defines the query and answer for effective statistics. The query names the statistics wanted in
 * /NameOfStats and gives a start time in /From. The answer returns the statistics as one string,
 * stored as a CDATA section under /Statistics. The answer's Save replaces any existing /Statistics
 * content, so saving twice still leaves a single CDATA section.
 */
using System;
using System.Xml;
using Torlafen.Utils;

namespace Torlafen.MapCenter.Protocol
{
    public class XMLQueryEffectiveStats: XMLContent
    {
        public XMLWideStringArray NameOfStats = new XMLWideStringArray("/NameOfStats");
		/// <summary>
		/// Defaults to the current UTC time at construction, and Load overwrites it with the /From
		/// value.
		/// </summary>
		public DateTime From = DateTime.UtcNow;

        public XMLQueryEffectiveStats()
            : base("TorlafenEffectiveStats", QueryType.TorlafenEffectiveStats, true)
        {

        }

        public override bool Load(XMLDocSupport doc)
        {
            if (!base.Load(doc))
                return false;

            // From is read before the name array, so it has already been replaced when the array
            // fails and Load returns false.
            From = doc.GetDateTime("/From");

            if (!NameOfStats.Load(doc))
                return false;

            return true;
        }

        public override void Save(XMLDocSupport doc)
        {
            base.Save(doc);
            doc.PutValue("/From", From);

            NameOfStats.Save(doc);
        }

    }


    public class XMLAnswerEffectiveStats : XMLContent
    {
        private String mStatistics;

        public XMLAnswerEffectiveStats()
            : base("TorlafenEffectiveStats", QueryType.TorlafenEffectiveStats, false)
        {
            // Starts empty, so Save writes an empty CDATA section when nothing was set.
            mStatistics = "";
        }

        public override bool Load(XMLDocSupport doc)
        {
            if (!base.Load(doc))
                return false;

            XmlNode Stats = doc.SelectSingleNode("/Statistics");

            if (Stats == null)
                return false;

            // Only CDATA is accepted. An empty Statistics element has no first child and is
            // rejected.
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
