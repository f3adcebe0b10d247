using System.Collections.Generic;

using Torlafen.Kernel;
using Torlafen.MapInterface;

namespace Torlafen.UserReports
{
	/// <summary>
	/// Pass-through to IMapDataService used by the dedicated reports to describe route points.
	/// </summary>
	public class UserRepsMapDS
	{
		private IMapDataService mDataSource;

		public UserRepsMapDS(IMapDataService ds)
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
	}
}
