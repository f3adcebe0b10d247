/*
 * Represents a failed API call and maps server result codes to exception subtypes, so callers can
 * catch access, authentication and existing-session failures by type.
 */
using BradeZaWebApi.Presentation.Http.Shared;
using System;

namespace WebApiLibrary.Exceptions
{
    public class BradeZaRequestException : BradeZaException
    {
        public BradeZaRequestException(ResultCode errorCode, string message) : base(errorCode, message)
        {

        }

        public BradeZaRequestException(ResultCode errorCode, string message, Exception innerException) : base(errorCode, message, innerException)
        {
        }

        /// <summary>
        /// Known codes get fixed messages and ignore errorDescription; only RESOURCE_NOT_FOUND and
        /// unlisted codes include it. With description "x" and code RESOURCE_NOT_FOUND the message
        /// is "x\n\rResult code:N [RESOURCE_NOT_FOUND]", with N the numeric code.
        /// </summary>
        internal static BradeZaRequestException FromResultCode(ResultCode code, string errorDescription)
        {
            switch (code)
            {
                // ERROR and INVALID_INPUT share one generic message and stay the plain request
                // type.
                case ResultCode.ERROR:
                case ResultCode.INVALID_INPUT:
                    return new BradeZaRequestException(code, "Wystąpił wewnętrzny błąd usługi");

                case ResultCode.CLIENT_DOES_NOT_EXISTS:
                    return new BradeZaAccessException(code, "Nie odnaleziono klienta");

                case ResultCode.SESSION_DOES_NOT_EXISTS:
                    return new BradeZaAccessException(code, "Pracownik nie ma juz dostępu do aplikacji");

                case ResultCode.SESSION_EXISTS:
                    return new BradeZaWorkerSessionExistsException(code, "Pracownik posiada juz dostęp do aplikacji mobilnej");

                case ResultCode.AUTHENTICATION_FAILED:
                    return new BradeZaAuthenticationException(code, "Wystąpił problem podczas próby autoryzacji.");

                case ResultCode.ACCESS_DENIED:
                    return new BradeZaAccessException(code, "Brak dostępu");

                case ResultCode.RESOURCE_NOT_FOUND:
                // Without a description, the message is only the "Result code:N [name]" part.
                default:
                    var msf = string.Format("Result code:{0} [{1}]", (int)code, code.ToString());
                    if (!string.IsNullOrEmpty(errorDescription))
                    {
                        msf = string.Format("{0}\n\r{1}", errorDescription, msf);
                    }
                    return new BradeZaRequestException(code, msf);
            }
        }
    }
}
