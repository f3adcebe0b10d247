using System.Collections.Generic;

using Torlafen.Kernel;
using Torlafen.MapInterface;

namespace Torlafen.Status
{
	/// <summary>
	/// The map service as the status engine uses it: degeocoding of vehicle positions and the
	/// route calculation of SimpleRoutePlan, passed through to IMapDataService.
	/// </summary>
	public class StatusMapDS
	{
		private IMapDataService mDataSource;

		public StatusMapDS(IMapDataService ds)
		{
			mDataSource = ds;
		}

		/// <summary>
		/// Gets degeocoded description for list of points.
		/// </summary>
		public List<PointDescription> Degeocode(List<PositionPoint> points)
		{
			return mDataSource.Degeocode(points, null);
		}

		/// <summary>
		/// Calculates a route through the points.
		/// </summary>
		public RouteInformation CalculateRoute(List<PositionPoint> points, RouteCalculateTypes type, ReturnDataTypes data, VehicleTypes vehType)
		{
			return mDataSource.CalculateRoute(points, type, data, vehType);
		}
	}
}
