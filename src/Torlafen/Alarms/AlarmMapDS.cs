/*
 * Thin wrapper over an IMapDataService. It passes degeocoding and map-image requests straight to
 * the service, and it checks whether a region name is known by geocoding that name.
 */
using System.Collections.Generic;
using Torlafen.Kernel;
using Torlafen.MapInterface;
using Torlafen.DataTypes;

namespace Torlafen.Alarms
{
	/// <summary>
	/// Description of AlarmMapDS.
	/// </summary>
	class AlarmMapDS
	{
		IMapDataService mDataSource;
		
		public AlarmMapDS(IMapDataService ds)
		{
			mDataSource = ds;
		}

		public List<PointDescription> Degeocode(List<PositionPoint> points)
		{
			return mDataSource.Degeocode(points, null);
		}
	
		public MapImage GetMapImage(MapImageParams param)
		{
			return mDataSource.GetMapImage(param);
		}

		/// <summary>
		/// Puts the name into the one PointToLocalize field that matches rType and geocodes that
		/// single point. It returns true only when exactly one result comes back and its
		/// Information flags include the level for rType. An unlisted rType still geocodes an empty
		/// point and then ends in the default false.
		/// </summary>
		public bool FindRegion(string regionName, ERegionType rType)
		{
			var pts = new PointToLocalize();
			
			switch(rType){
				case ERegionType.RcCity:
					pts.City = regionName;
					break;	
				case ERegionType.RcCountry:
					pts.Country = regionName;
					break;
				case ERegionType.RcCounty:
					pts.County = regionName;
					break;			
				case ERegionType.RcDistrict:
					pts.District = regionName;
					break;			
			}
			List <PointToLocalize> src = new List<PointToLocalize>();
			
			src.Add(pts);
			var res = mDataSource.Geocode(src, true);
			
			if(res == null || res.Count != 1)
				return false;
			
			switch( rType ) {
				case ERegionType.RcCity:
					return (res[0].Information & GeocodeLevel.City) > 0;
				case ERegionType.RcCountry:
					return (res[0].Information & GeocodeLevel.Country) > 0;
				case ERegionType.RcCounty:
					return (res[0].Information & GeocodeLevel.County) > 0;
				case ERegionType.RcDistrict:
					return (res[0].Information & GeocodeLevel.District) > 0;
				default:
					return false;
			}
		}
	}
}
