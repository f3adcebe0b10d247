/*
 * Names seven event kinds; Route is the first, so it is the default zero value.
 */
namespace Torlafen.UserReports
{
    public enum EEventType
    {
        Route,
        Stop,
        FuelDown,
        Refueling,
        Summary,

        Empty,
        Header
    }
}
