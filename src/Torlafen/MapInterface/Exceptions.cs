using System;

namespace Torlafen.MapInterface
{
    /// <summary>
    /// Występuje kiedy mamy probemy z komunikacją
    /// </summary>
    public class MapCommunicationException : Exception
    {
        /// <summary>
        /// This is thrown for communication failures. The message is fixed and carries no detail
        /// about the cause.
        /// </summary>
        public MapCommunicationException()
            : base("Communication exception occured")
        {
        }
    }

    /// <summary>
    /// Występuje kiedy jesteśmy rozłączeni z mapą
    /// </summary>
    public class MapNotConnectedException : Exception
    {
        /// <summary>
        /// This signals a closed connection, as opposed to a failed exchange on an open one.
        /// </summary>
        public MapNotConnectedException()
            : base("Connection closed")
        {
        }
    }
}
