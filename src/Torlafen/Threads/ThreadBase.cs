using Torlafen.Log;

namespace Torlafen.Threads
{
    /// <summary>
    /// FentaTo.Threads.ThreadBase under the name the server modules use, with the log object they
    /// hand it.
    /// </summary>
    public class ThreadBase : FentaTo.Threads.ThreadBase
    {
        protected ILogBase Log;

        public void SetLogingObject(ILogBase log)
        {
            Log = log;
        }
    }
}
