/*
 * Thrown by FromResultCode for CLIENT_DOES_NOT_EXISTS, SESSION_DOES_NOT_EXISTS and ACCESS_DENIED.
 */
using BradeZaWebApi.Presentation.Http.Shared;

namespace WebApiLibrary.Exceptions
{
    public class BradeZaAccessException : BradeZaRequestException
    {
        public BradeZaAccessException(ResultCode errorCode, string message) : base(errorCode, message)
        {

        }
    }
}
