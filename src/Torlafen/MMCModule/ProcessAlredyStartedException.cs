using System;

namespace Torlafen.MMCModule
{
    /// <summary>
    /// Thrown by either StartSendFiles when a previous run has not yet finished or been stopped.
    /// </summary>
    public class ProcessAlredyStartedException : Exception
    {
        public ProcessAlredyStartedException()
            : base("Process have been started earlier!")
        { }

        public ProcessAlredyStartedException(string message) : base(message)
        { }

        public ProcessAlredyStartedException(string message, Exception innerException) 
            : base(message, innerException)
        { }
    }
}
