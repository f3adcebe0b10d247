/*
 * Three day kinds: Sunday, Saturday and Holiday; Sunday is the default zero value.
 */
namespace Torlafen.UserReports
{
    public enum HolidayType
    {
        Sunday,
        Saturday,
        Holiday
    }
}
