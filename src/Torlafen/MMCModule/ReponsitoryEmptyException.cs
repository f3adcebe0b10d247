/*
 * Exception that the delete-mode StartSendFiles throws when the repository folder has no top-level
 * .mmc files; the parameterless constructor supplies a fixed message.
 */
using System;

namespace Torlafen.MMCModule
{
    public class ReponsitoryEmptyException : Exception
    {
        public ReponsitoryEmptyException()
            : base("MMC reponsitory are empty!")
        { }

        public ReponsitoryEmptyException(string message) : base(message)
        { }

        public ReponsitoryEmptyException(string message, Exception innerException) 
            : base(message, innerException)
        { }
    }
}
