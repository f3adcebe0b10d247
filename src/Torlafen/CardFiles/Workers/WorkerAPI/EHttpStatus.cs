namespace Torlafen.CardFiles.Workers.WorkerAPI
{
    /// <summary>The HTTP status of a web API reply; the numbers are the HTTP codes.</summary>
    public enum EHttpStatus
    {
        Ok = 200,
        BadRequest = 400,
        Unauthorized = 401,
        Forbidden = 403,
        NotFound = 404,
        InternalServerError = 500
    }
}
