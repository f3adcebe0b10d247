/*
 * Request body naming a client identifier and a numeric admin access type.
 */
using BradeZaWebApi.Presentation.Http.Shared;

namespace BradeZaWebApi.Presentation.Http.Admin
{
    public class GetAdminAccessDataRequest : AbstractRequest
    {
        public int AdminAccessType { get; set; }
        public string ClientId { get; set; }
    }
}
