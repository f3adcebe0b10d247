/*
 * Places start at 1, so the default zero is not a defined place.
 */
namespace Torlafen.UserReports
{
    public enum LeaderPlace
    {
        first = 1,
        second = 2,
        third = 3
    }
}
