
/*
 * Defines a reply type that adds no data to its shared base.
 */
namespace BradeZaWebApi.Presentation.Http.Shared
{
    public class EmptyResponse : AbstractResponse
    {
    }
}
