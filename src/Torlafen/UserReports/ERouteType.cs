/*
 * Classifies a route as business, private or unknown; Business is the default zero value.
 */
namespace Torlafen.UserReports
{
    public enum ERouteType
    {
        Business,
        Private,
        Unknown
    }
}
