using System.Collections.Generic;
using Torlafen.Kernel;
using Torlafen.MapInterface;

namespace Torlafen.RoutePlanning
{
	/// <summary>
	/// The maps module's data source as the planners use it: routes are calculated and optimised
	/// with the calculation type and vehicle type chosen on the planner settings page
	/// (RoutePlannerCfgCanv), and always return the route's line and itinerary.
	/// </summary>
	public class RPlanDataSource
	{
		private const ReturnDataTypes RouteData = ReturnDataTypes.RouteRepresentation | ReturnDataTypes.RouteItinerary;

		private IMapDataServiceWithDefault mSource;

		public RPlanDataSource(IMapDataServiceWithDefault source)
		{
			mSource = source;
		}

		private static RouteCalculateTypes CalculateType
		{
			get { return (RouteCalculateTypes)AGS.Config.GetValue("/Main/RoutePlan/RouteCalculateType", (int)RouteCalculateTypes.Quickest); }
		}

		private static VehicleTypes CarType
		{
			get { return (VehicleTypes)AGS.Config.GetValue("/Main/RoutePlan/RouteCarType", (int)VehicleTypes.PassengerCar); }
		}

		/// <summary>
		/// The route through the points in the order given.
		/// </summary>
		public RouteInformation CalculateRoute(List<PositionPoint> points)
		{
			return mSource.CalculateRouteOrDefault(points, CalculateType, RouteData, CarType);
		}

		/// <summary>
		/// The best order of the points: the first point stays the start, the route may end at any
		/// point.
		/// </summary>
		public RouteOptimized OptimizeRoute(List<PositionPoint> points)
		{
			return mSource.OptimizeRouteOrDefault(points, OptimizeOptions.FromStartToBestEnd, CalculateType, RouteData, CarType);
		}

		/// <summary>
		/// The best order of the points between two fixed ends (anchors): the first and the last
		/// point stay where they are.
		/// </summary>
		public RouteOptimized OptimizeSegment(List<PositionPoint> points)
		{
			return mSource.OptimizeRouteOrDefault(points, OptimizeOptions.FromStartToEnd, CalculateType, RouteData, CarType);
		}
	}
}
