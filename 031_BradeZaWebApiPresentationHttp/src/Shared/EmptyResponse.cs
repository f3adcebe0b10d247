using BradeZaWebApi.Application.Shared.Error;

namespace BradeZaWebApi.Presentation.Http.Shared
{
    public class EmptyResponse : AbstractResponse
    {
    }
}
