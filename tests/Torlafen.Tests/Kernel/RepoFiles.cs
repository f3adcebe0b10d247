using System.IO;
using System.Runtime.CompilerServices;

namespace Torlafen.Tests.Kernel
{
    /// <summary>Files that ship with the client, found from this source file's place in the tree.</summary>
    static class RepoFiles
    {
        public static string Root
        {
            get { return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(SourcePath()), "..", "..", "..")); }
        }

        public static string ClientDir
        {
            get { return Path.Combine(Root, "src", "Torlafen", "TorlafenClient"); }
        }

        private static string SourcePath([CallerFilePath] string path = "")
        {
            return path;
        }
    }
}
