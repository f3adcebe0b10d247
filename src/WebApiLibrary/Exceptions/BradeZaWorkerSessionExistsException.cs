/*
 * Thrown for SESSION_EXISTS, so callers can tell an already active session apart from other
 * request failures.
 */
using BradeZaWebApi.Presentation.Http.Shared;

namespace WebApiLibrary.Exceptions
{
    public class BradeZaWorkerSessionExistsException : BradeZaRequestException
    {
        public BradeZaWorkerSessionExistsException(ResultCode errorCode, string message) : base(errorCode, message)
        {
           
        }
    }
    
}
