using BradeZaWebApi.Presentation.Http.Shared;

namespace BradeZaWebAPIsrv.API.ResponseObjects
{
    /// <summary>
    /// Reply with no payload; the outcome is carried by the wrapping BradeZaWebResponse status and
    /// error code.
    /// </summary>
    public class SetSendToETollResponse : AbstractResponse
    {
    }
}
