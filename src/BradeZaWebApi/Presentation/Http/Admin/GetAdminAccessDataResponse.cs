/*
 * Response body returning one admin access record: an address, a database server and name, and a
 * login with its password.
 */
using BradeZaWebApi.Presentation.Http.Shared;

namespace BradeZaWebApi.Presentation.Http.Admin
{
    public class GetAdminAccessDataResponse : AbstractResponse
    {
        public string ACAddress { get; set; }
        public string DatabaseServerAddress { get; set; }
        public string DatabaseName { get; set; }
        public string Login { get; set; }
        public string Password { get; set; }
    }
}
