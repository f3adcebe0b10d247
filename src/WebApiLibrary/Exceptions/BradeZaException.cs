/*
 * Base of every exception the library throws, carrying the ResultCode so callers can branch on it;
 * message and inner exception behave as in Exception.
 */
using BradeZaWebApi.Presentation.Http.Shared;
using System;

namespace WebApiLibrary.Exceptions
{
    public class BradeZaException : Exception
    {
        public ResultCode ErrorCode { get; private set; }

        /// <summary>
        /// Leaves ErrorCode at the enum's default value.
        /// </summary>
        public BradeZaException()
        {

        }

        public BradeZaException(ResultCode errorCode, string  message) : base(message)
        {
            this.ErrorCode = errorCode;
        }

        public BradeZaException(ResultCode errorCode) : base("")
        {
            this.ErrorCode = errorCode;
        }

        public BradeZaException(ResultCode errorCode, string message, Exception innerException) : base(message, innerException)
        {
            this.ErrorCode = errorCode;
        }
    }
}
