/*
 * Describes the XML form of update commands: each UpdateCommand is written as a COMMAND element
 * with its properties as attributes, and UdpateCommandsList is the COMMANDS root holding them in
 * list order. The exception reports that an installation run is already going.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Torlafen.TorlafenClient.Update
{   
    public class InstallationProcessAlreadyStartedException : System.Exception
    {
        public InstallationProcessAlreadyStartedException()
            : base("Updates installation process already running")
        {
        }
    }

    [XmlType("COMMAND")]
    public class UpdateCommand
    {        
        [XmlAttribute]
        public UpdateCommandType Type { get; set; }
        
        [XmlAttribute]
        public string ProcessName { get; set; }
        
        [XmlAttribute("Src")]
        public string Source { get; set; }
        
        [XmlAttribute("Dst")]
        public string Destination { get; set; }

        [XmlAttribute("Args")]
        public string LaunchParameters { get; set; }
    }

    [XmlRoot("COMMANDS")]
    public class UdpateCommandsList : List<UpdateCommand>
    {
        /// <summary>
        /// The parameterless constructor lets XmlSerializer write this list and create it
        /// when reading.
        /// </summary>
        public UdpateCommandsList() {}

        /// <summary>
        /// Copies the given commands into the list in their enumeration order.
        /// </summary>
        public UdpateCommandsList(IEnumerable<UpdateCommand> collection) : base(collection) {}
    }

}
