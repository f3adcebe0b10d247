/*
 * Holds the outcome of one request. Each constructor sets exactly one of Response or Error and
 * leaves the other null, and neither can be changed from outside afterwards.
 */
using BradeZaWebApi.Presentation.Http.Shared;
using WebApiLibrary.Exceptions;

namespace WebApiLibrary.Common {
    internal class RequestResult<T> where T : AbstractResponse {

        public BradeZaWebResponse<T> Response { get; private set; }
        public BradeZaException Error { get; private set; }

        public RequestResult(BradeZaWebResponse<T> response) {
            Response = response;
        }

        public RequestResult(BradeZaException error) {
            Error = error;
        }

    }
}
