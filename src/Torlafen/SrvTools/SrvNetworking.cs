/*
 * Four exception types, each deriving directly from Exception with the usual three constructors:
 * one without arguments that supplies a fixed default message, one taking a custom message, and
 * one that also wraps an inner exception.
 */
namespace Torlafen.SrvTools
{
    using System;
    using System.Net.Sockets;
    using Torlafen;

    public class SendReplyException : Exception
    {
        /// <summary>
        /// The default text applies only here; the other overloads replace it entirely with the
        /// caller's message.
        /// </summary>
        public SendReplyException() : base("Fail to send reply!") { }
        public SendReplyException(string message) : base(message) { }
        /// <summary>
        /// The underlying failure is kept as InnerException, so its own stack trace stays available
        /// to handlers.
        /// </summary>
        public SendReplyException(string message, Exception innerException) : base(message, innerException) { }
    }

    public class AuthClientFail : Exception
    {
        public AuthClientFail() : base("Client authorization process fail!") { }
        public AuthClientFail(string message) : base(message) { }
        public AuthClientFail(string message, Exception innerException) : base(message, innerException) { }
    }

    public class UnexceptedPacketException : Exception
    {
        public UnexceptedPacketException() : base("Receive unexpected packet!") { }
        public UnexceptedPacketException(string message) : base(message) { }
        public UnexceptedPacketException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// Has no shared base with the other three, so a handler must catch each type by name to tell
    /// them apart.
    /// </summary>
    public class ClientDiscardException : Exception
    {
        public ClientDiscardException() : base("Process discard client connection.") { }
        public ClientDiscardException(string message) : base(message) { }
        public ClientDiscardException(string message, Exception innerException) : base(message, innerException) { }
    }
}
