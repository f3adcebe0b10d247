/*
 * Declares map operations that report success as a bool and hand their data back through an out
 * parameter, plus read-only state flags; GetTilesList alone returns its list directly with no
 * success flag.
 */
using Torlafen.Kernel;
using Torlafen.MapInterface;
using System.Collections.Generic;

namespace Torlafen.Maps.Resilience
{
	public interface IMapDataServiceResilience
	{
		/// <summary>
		/// Every caller in this program checks the bool first and either throws or substitutes a
		/// default value when it is false.
		/// </summary>
		bool GetMapOneTileImage(out MapTileExt result, OneTileRequest request);

		bool GetMapImage(out MapImage result, MapImageParams param);

		List<OneTileRequest> GetTilesList(MapImageParams param);

		bool Degeocode(out List<PointDescription> result, List<PositionPoint> points, List<string> layers = null);

		bool Geocode(out List<GeocodePositionPoint> result, List<PointToLocalize> points, bool asciiSearch = false);

		bool OptimizeRoute(out RouteOptimized result, List<PositionPoint> points, OptimizeOptions optimizeOptions, RouteCalculateTypes calculateTypes, ReturnDataTypes returnData, VehicleTypes vehicleType);

		bool CalculateRoute(out RouteInformation result, List<PositionPoint> points, RouteCalculateTypes type, ReturnDataTypes data, VehicleTypes vehType = VehicleTypes.TrucksStandard);

		bool OffLineMode { get; }

		bool UseAlternativeMap { get; }

		bool IsAvailable { get; }
	}
}
