using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml;

namespace BradeZaUpdateSvc
{
    #region Command
    /// <summary>
    /// One COMMAND of commands.xml. Execute returns false while the command can't be done yet; the
    /// executor then retries it on its next pass.
    /// </summary>
    public abstract class Command
    {
        protected Logger Logger = Logger.GetInstance();

        public abstract bool Execute();
    }

    /// <summary>
    /// Done when no process runs the executable named by ProcessName (a path or a bare name).
    /// </summary>
    public class WaitForEndProcessCommand : Command
    {
        private readonly string ProcessName;

        public WaitForEndProcessCommand(string processName)
        {
            ProcessName = processName;
        }

        public override bool Execute()
        {
            string name = Path.GetFileNameWithoutExtension(ProcessName);
            foreach (Process process in Process.GetProcessesByName(name))
            {
                try
                {
                    if (!Path.IsPathRooted(ProcessName) ||
                        string.Equals(process.MainModule.FileName, ProcessName, StringComparison.OrdinalIgnoreCase))
                        return false;
                }
                catch (Exception)
                {
                    // A process whose module can't be read is not ours.
                }
            }
            return true;
        }

        public override string ToString()
        {
            return string.Format("WaitForEndProcess ProcessName='{0}'", ProcessName);
        }
    }

    /// <summary>
    /// Copies Src to Dst when Src is listed with its hash in a verified update list; a file that is
    /// not listed is refused and dropped. A copy that fails (file in use) is retried.
    /// </summary>
    public class CopyFileCommand : Command
    {
        private readonly string Source;
        private readonly string Destination;

        public CopyFileCommand(string source, string destination)
        {
            Source = source;
            Destination = destination;
        }

        public override bool Execute()
        {
            if (!SecurityInfoStore.GetInstance().CanUseFile(Source))
            {
                Logger.LogError(string.Format("CopyFile refused, file not verified. Src='{0}'", Source));
                return true;
            }
            try
            {
                string dir = Path.GetDirectoryName(Destination);
                if (!string.IsNullOrEmpty(dir))
                    Directory.CreateDirectory(dir);
                File.Copy(Source, Destination, true);
                Logger.LogInfo(string.Format("File copied. Src='{0}' Dst='{1}'", Source, Destination));
                return true;
            }
            catch (Exception ex)
            {
                Logger.LogError(string.Format("CopyFile fail. Src='{0}' ExceptionMsg='{1}'", Source, ex.Message));
                return false;
            }
        }

        public override string ToString()
        {
            return string.Format("CopyFile Src='{0}' Dst='{1}'", Source, Destination);
        }
    }

    /// <summary>
    /// Starts Src with Args when Src is listed with its hash in a verified update list.
    /// </summary>
    public class ExecuteCommand : Command
    {
        private readonly string Source;
        private readonly string Arguments;

        public ExecuteCommand(string source, string arguments)
        {
            Source = source;
            Arguments = arguments;
        }

        public override bool Execute()
        {
            if (!SecurityInfoStore.GetInstance().CanUseFile(Source))
            {
                Logger.LogError(string.Format("Execute refused, file not verified. Src='{0}'", Source));
                return true;
            }
            Process.Start(new ProcessStartInfo(Source, Arguments ?? string.Empty) { UseShellExecute = false });
            Logger.LogInfo(string.Format("Process started. Src='{0}' Args='{1}'", Source, Arguments));
            return true;
        }

        public override string ToString()
        {
            return string.Format("Execute Src='{0}' Args='{1}'", Source, Arguments);
        }
    }
    #endregion

    #region CommandsFactory
    public class CommandsFactory
    {
        /// <summary>
        /// Builds the command named by the Type attribute; null for an unknown or missing type.
        /// </summary>
        public Command CreateCommand(XmlNode xnCommand)
        {
            switch (Attr(xnCommand, "Type"))
            {
                case "WaitForEndProcess":
                    return new WaitForEndProcessCommand(Attr(xnCommand, "ProcessName"));
                case "CopyFile":
                    return new CopyFileCommand(Attr(xnCommand, "Src"), Attr(xnCommand, "Dst"));
                case "Execute":
                    return new ExecuteCommand(Attr(xnCommand, "Src"), Attr(xnCommand, "Args"));
                default:
                    return null;
            }
        }

        private static string Attr(XmlNode node, string name)
        {
            XmlAttribute attr = node.Attributes[name];
            return attr == null ? null : attr.Value;
        }
    }
    #endregion
}
