/*
 * Thrown by CombineUrl for a missing endpoint; it derives from BradeZaException, not
 * BradeZaRequestException.
 */
using BradeZaWebApi.Presentation.Http.Shared;

namespace WebApiLibrary.Exceptions
{
    internal class BradeZaConfigException : BradeZaException
    {
        public BradeZaConfigException(ResultCode errorCode, string message) : base(errorCode, message)
        {

        }
    }
}
