/*
 * Carries an organizational unit's full name and its short name.
 */
namespace BradeZaWebApi.Application.Shared.RoadCards
{
    public class OrganizationalUnitDto
    {
        public string Name { get; set; }

        public string ShortName { get; set; }
    }
}
