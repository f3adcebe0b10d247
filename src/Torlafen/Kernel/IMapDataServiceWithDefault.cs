/*
 * Extends IMapDataService with an OrDefault variant for six of its seven calls; GetTilesList has
 * none. Each variant has the same parameters, defaults and return type as the call it pairs with.
 */
using System.Collections.Generic;
using Torlafen.MapInterface;

namespace Torlafen.Kernel
{
    /// <summary>
    /// Implementers must also supply every IMapDataService member, because this interface inherits
    /// them.
    /// </summary>
    public interface IMapDataServiceWithDefault : IMapDataService
    {
        List<PointDescription> DegeocodeOrDefault(List<PositionPoint> points, List<string> layers = null);
        MapImage GetMapImageOrDefault(MapImageParams param);
        MapTileExt GetMapOneTileImageOrDefault(OneTileRequest request);
        List<GeocodePositionPoint> GeocodeOrDefault(List<PointToLocalize> points, bool asciiSearch = false);
        RouteOptimized OptimizeRouteOrDefault(List<PositionPoint> points, OptimizeOptions optimizeOptions, RouteCalculateTypes calculateTypes,
            ReturnDataTypes returnData, VehicleTypes vehicleType);
        RouteInformation CalculateRouteOrDefault(List<PositionPoint> points, RouteCalculateTypes type, ReturnDataTypes data, VehicleTypes vehType = default(VehicleTypes));
    }
}
