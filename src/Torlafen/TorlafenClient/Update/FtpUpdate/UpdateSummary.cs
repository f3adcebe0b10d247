/*
 * XML model of an update summary: a version number plus a list of files, each with name,
 * extension, version, size and hash. The computed properties split PathAndName at the last
 * platform directory separator to give the folder and the file name. A null PathAndName makes them
 * throw.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Torlafen.TorlafenClient.Update.FtpUpdate
{
    [Serializable, XmlRoot("Summary")]
    public class UpdateSummary
    {
        public int Version { get; set; }

        [XmlArrayItem("File")]
        public List<UpdateFileInfo> Files { get; set; }
    }

    [Serializable]
    public class UpdateFileInfo
    {
        [XmlElement("Name")]
        public string PathAndName { get; set; }

        public string Extension { get; set; }

        public string Version { get; set; }

        public int Size { get; set; }

        public string Hash { get; set; }

        [XmlIgnore]
        public string RelPath
        {
            get
            {
                int indexOfLastSep = PathAndName.LastIndexOf(Path.DirectorySeparatorChar);
                // With '\' as separator, "bin\lib\app" gives "\bin\lib\"; when there is no
                // separator, or it is at index 0, only "\" is returned.
                return Path.DirectorySeparatorChar + (indexOfLastSep > 0 ? PathAndName.Substring(0, indexOfLastSep + 1) : string.Empty);
            }
        }

        [XmlIgnore]
        public string NameWithExtension
        {

            get
            {
                int indexOfLastSep = PathAndName.LastIndexOf(Path.DirectorySeparatorChar);
                // "bin\lib\app" with extension "dll" gives "app.dll"; "\app" keeps its leading
                // separator and gives "\app.dll".
                return string.Format("{0}.{1}", indexOfLastSep > 0 ? PathAndName.Substring(indexOfLastSep + 1) : PathAndName, Extension);
            }
        }

        public string PathAndNameWithExtension
        {
            get { return string.Format("{0}.{1}", PathAndName, Extension); }
        }
    }
}
