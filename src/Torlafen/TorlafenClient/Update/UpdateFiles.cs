/*
 * XML-serializable shapes for the signed file list: each FILE element carries a file name, its
 * Base64 hash and an optional relative folder, and the list serializes under a FILES root.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Torlafen.TorlafenClient.Update
{
    [XmlType("FILE")]
    public class SecurityUpdateFileInfo
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public string Hash { get; set; }

        [XmlAttribute]
        public string RelPath { get; set; }

        public string GetFullPath(string directory)
        {
            var relPath = RelPath ?? string.Empty;
            // A leading backslash would make Path.Combine treat the path as rooted and drop
            // directory.
            if (relPath.StartsWith("\\"))
                relPath = relPath.Substring(1);

            return string.IsNullOrEmpty(relPath)
                ? Path.Combine(directory, Name)
                : Path.Combine(directory, relPath + Name);
        }
    }

    [XmlRoot("FILES")]
    public class UpdateFiles : List<SecurityUpdateFileInfo>
    {
    }
}
