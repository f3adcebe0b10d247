/*
 * Exception for a failed authorization that can carry the status behind it; StartJob in MMCSender2
 * throws it with the state reached when authorization timed out or did not end in Ok.
 */
using System;

namespace Torlafen.MMCModule
{
    public class AuthorizationException : Exception
    {
        /// <summary>
        /// Set only by the status constructor; the other constructors leave it at the enum's
        /// default value.
        /// </summary>
        private Shared.Communication3.AuthorizationStatus mStatus;

        public AuthorizationException()
            : base("Authorization fail!")
        { }

        public AuthorizationException(string message) : base(message)
        {}

        public AuthorizationException(string message, Exception innerException) 
            : base(message, innerException)
        {}

        public AuthorizationException(Shared.Communication3.AuthorizationStatus status)
            : base(String.Format("Authorization fail: {0}", status))
        {
            mStatus = status;
        }

        public Shared.Communication3.AuthorizationStatus Status
        { get { return mStatus; } }
    }
}
