/*
 * Loads version history from an XML file into VersionInfo entries, each with its number, creation
 * date and news lines, replacing earlier content and sorting the result.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Torlafen.Utils;

namespace Torlafen.TorlafenClient.Update
{
    class VersionInfoList : List<VersionInfo>
    {
        public void LoadXml(string fileName)
        {
            Clear();
            var xmlSupp = new XMLDocSupport("versions_history");
            xmlSupp.LoadFromFile(fileName);
            var versionNodes = xmlSupp.SelectNodes("/version");
            foreach (XmlNode versionNode in versionNodes)
            {
                // Anything not named version or lacking attributes is skipped.
                if (!versionNode.Name.Equals("version") || versionNode.Attributes == null)
                    continue;
                var versionInfo = new VersionInfo(versionNode.Attributes["number"].Value)
                    {
                        CreationDate = versionNode.Attributes["creation_date"].Value,
                    };
                var newsNodes = versionNode.SelectNodes("news/new");
                // A null news selection skips the whole version rather than adding it without
                // news.
                if (newsNodes == null)
                    continue;
                foreach (XmlNode newsNode in newsNodes)
                {
                    if (newsNode.Name.Equals("new"))
                        versionInfo.NewsList.Add(newsNode.InnerText);
                }
                Add(versionInfo);
            }
            // Sorted with the default comparer of VersionInfo.
            Sort();
        }
    }
}
