/*
 * A map service contract covering geocoding and reverse geocoding of point lists, map tiles and
 * whole images, and route optimisation and calculation. OffLineMode and UseAlternativeMap are
 * read-only state flags.
 */
using System.Collections.Generic;
using Torlafen.MapInterface;

namespace Torlafen.Kernel
{
    public interface IMapDataService
    {
        List<GeocodePositionPoint> Geocode(List<PointToLocalize> points, bool asciiSearch = false);
        List<PointDescription> Degeocode(List<PositionPoint> points, List<string> layers = null);
        /// <summary>
        /// The OneTileRequest items returned here are what GetMapOneTileImage takes, one tile per
        /// call.
        /// </summary>
        List<OneTileRequest> GetTilesList(MapImageParams param);
        MapTileExt GetMapOneTileImage(OneTileRequest request);
        MapImage GetMapImage(MapImageParams param);
        RouteOptimized OptimizeRoute(List<PositionPoint> points, OptimizeOptions optimizeOptions, RouteCalculateTypes calculateTypes,
            ReturnDataTypes returnData, VehicleTypes vehicleType);
        RouteInformation CalculateRoute(List<PositionPoint> points, RouteCalculateTypes type, ReturnDataTypes data, VehicleTypes vehType = default(VehicleTypes));

        bool OffLineMode { get; }

        bool UseAlternativeMap { get; }
    }
}
