using System.Collections.Generic;

using Torlafen.Kernel;
using Torlafen.MapInterface;

namespace Torlafen.GpsReports
{
	/// <summary>
	/// Pass-through to IMapDataService that adds no caching or error handling.
	/// </summary>
	public class GpsRepsMapDS
	{
		private IMapDataService mDataSource;

		public GpsRepsMapDS(IMapDataService ds)
		{
			mDataSource = ds;
		}

		/// <summary>
		/// Gets degeocoded description for list of points.
		/// </summary>
		public List<PointDescription> Degeocode(List<PositionPoint> points)
		{
			// The second argument is always null.
			return mDataSource.Degeocode(points, null);
		}

		/// <summary>
		/// Gets static map image.
		/// </summary>
		public MapImage GetMapImage(MapImageParams param)
		{
			return mDataSource.GetMapImage(param);
		}
	}
}
