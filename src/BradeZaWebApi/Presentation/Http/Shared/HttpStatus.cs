/*
 * Names for HTTP status codes, each member holding its numeric code.
 */
namespace BradeZaWebApi.Presentation.Http.Shared
{
    public enum HttpStatus
    {
        Ok = 200,
        BadRequest = 400,
        Unauthorized = 401,
        Forbidden = 403,
        NotFound = 404,
        InternalServerError = 500
    };
}
