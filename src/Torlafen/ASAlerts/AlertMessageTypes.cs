

/*
 * Kinds of alert message; AlertDefinition matches their int values against its Types list.
 */
namespace Torlafen.ASAlerts
{
    enum AlertMessageTypes : int
    {
        MOParams = 0,
        FuelChange = 1,
        RouteEnd = 2,
        Time = 3,
        FuelUsage = 4,
        AreaChange = 5,
        DistanceCounter = 6,
        OffDevices = 7,
        WorkTime = 8,

    }
}
