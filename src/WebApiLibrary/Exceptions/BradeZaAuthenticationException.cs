/*
 * Thrown for AUTHENTICATION_FAILED replies, and by BradeZaApi when there is no login data or
 * session.
 */
using BradeZaWebApi.Presentation.Http.Shared;

namespace WebApiLibrary.Exceptions
{
    public class BradeZaAuthenticationException : BradeZaRequestException
    {
        public BradeZaAuthenticationException(ResultCode errorCode, string message) : base(errorCode, message)
        {

        }
    }
}
