/*
 * XML-serializable list of offline client entries, each with a name and an integer version.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Torlafen.TorlafenClient.Update.FtpUpdate
{
    [Serializable]
    public class OfflineClients
    {
        /// <summary>
        /// Serializes as an Offlines element wrapping one Offline element per entry.
        /// </summary>
        [XmlArray("Offlines"), XmlArrayItem("Offline")]
        public List<OfflineClient> Clients { get; set; }
    }

    [Serializable]
    public class OfflineClient
    {
        public string Name { get; set; }

        public int Version { get; set; }
    }
}
