/*
 * Exception for initialization failures: the parameterless constructor uses a fixed message, and
 * the others pass the message and inner exception straight to Exception.
 */
using System;

namespace Torlafen.MMCModule
{
    public class InitializationException : Exception
    {
        public InitializationException()
            : base("Initialization fail!")
        { }

        public InitializationException(string message) : base(message)
        { }

        public InitializationException(string message, Exception innerException) 
            : base(message, innerException)
        { }
    }
}
