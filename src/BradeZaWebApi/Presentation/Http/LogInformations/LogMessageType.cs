/*
 * Categories for log messages: client kinds, an error kind, or none.
 */
namespace BradeZaWebApi.Presentation.Http.LogInformations
{
    public enum LogMessageType
    {
        None,
        Mobile,
        WebClient,
        DesktopClient,
        Error
    }
}
