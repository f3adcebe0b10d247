/*
 * Puts a tile cache in front of another map service of the same interface. A single-tile request
 * is answered from the cache when the cache holds a bitmap for that tile and zoom, and only a miss
 * reaches the wrapped service. Every other operation and both mode flags pass straight through
 * unchanged. The strict and OrDefault tile methods share one cache lookup, so a hit bypasses both
 * the wrapped service's failure exception and its default tile. Nothing in this class writes into
 * the cache; it only reads from it.
 */
using System.Collections.Generic;
using System.Drawing;
using Torlafen.Kernel;
using Torlafen.MapInterface;
using FentaTo.Log;

namespace Torlafen.Maps.Resilience
{
	public class MapDataServiceCacheDecorator : IMapDataServiceWithDefault
	{
		/// <summary>
		/// Inner service that receives every call the cache does not answer.
		/// </summary>
		IMapDataServiceWithDefault MapDataServiceWithDefault { get; }

		IMapTileCache MapTileCache { get; }

		public MapDataServiceCacheDecorator(IMapDataServiceWithDefault mapDataServiceWithDefault, IMapTileCache mapTileCache)
		{
			MapDataServiceWithDefault = mapDataServiceWithDefault;
			MapTileCache = mapTileCache;
		}

		#region IMapDataService members

		public List<PointDescription> Degeocode(List<PositionPoint> points, List<string> layers = null)
		{
			return MapDataServiceWithDefault.Degeocode(points, layers);
		}

		public MapImage GetMapImage(MapImageParams param)
		{
			return MapDataServiceWithDefault.GetMapImage(param);
		}

		/// <summary>
		/// A hit returns the cached tile; on a miss the inner service decides whether to return a
		/// tile or throw.
		/// </summary>
		public MapTileExt GetMapOneTileImage(OneTileRequest request)
		{
			return TryGetTileFromCache(request, out MapTileExt resultTile) ?
				resultTile : MapDataServiceWithDefault.GetMapOneTileImage(request);
		}

		/// <summary>
		/// Looks up the bitmap by the request's tile coordinates and zoom, then builds a tile that
		/// copies position, base tile and offset from the request so it is placed like a tile from
		/// the service.
		/// </summary>
		private bool TryGetTileFromCache(OneTileRequest request, out MapTileExt tile)
		{
			if (MapTileCache.TryGetTile(request.Tile, request.Zoom, out Bitmap bitmap))
			{
				tile = new MapTileExt
				{
					Position = new Point(request.Tile.X, request.Tile.Y),
					BaseTile = new Point(request.BaseTile.X, request.BaseTile.Y),
					BaseOffset = new Size(request.Offset.Width, request.Offset.Height),
					MapImage = bitmap,
				};
				// The trace includes the inner service's current alternative-map flag, although
				// the cache key itself is only tile and zoom.
				Logs.Log(Logs.LogLevel.Trace, "Tail from cache Postion {0}, Zoom {1}, Alternative map {2}",
					request.Tile, request.Zoom, MapDataServiceWithDefault.UseAlternativeMap);
				return true;
			}
			else
			{
				// On a miss the out tile is an empty placeholder; both callers discard it and use
				// the inner service's result instead.
				tile = new MapTileExt();
				return false;
			}
		}

		public List<OneTileRequest> GetTilesList(MapImageParams param)
		{
			return MapDataServiceWithDefault.GetTilesList(param);
		}

		public List<GeocodePositionPoint> Geocode(List<PointToLocalize> points, bool asciiSearch = false)
		{
			return MapDataServiceWithDefault.Geocode(points, asciiSearch);
		}

		public RouteOptimized OptimizeRoute(List<PositionPoint> points, OptimizeOptions optimizeOptions, RouteCalculateTypes calculateTypes, ReturnDataTypes returnData, VehicleTypes vehicleType)
		{
			return MapDataServiceWithDefault.OptimizeRoute(points, optimizeOptions, calculateTypes, returnData, vehicleType);
		}

		public RouteInformation CalculateRoute(List<PositionPoint> points, RouteCalculateTypes type, ReturnDataTypes data, VehicleTypes vehType = VehicleTypes.TrucksStandard)
		{
			return MapDataServiceWithDefault.CalculateRoute(points, type, data, vehType);
		}

		public bool OffLineMode => MapDataServiceWithDefault.OffLineMode;

		public bool UseAlternativeMap => MapDataServiceWithDefault.UseAlternativeMap;

		#endregion IMapDataService members

		#region IMapDataWithDefaultService members

		public List<PointDescription> DegeocodeOrDefault(List<PositionPoint> points, List<string> layers = null)
		{
			return MapDataServiceWithDefault.DegeocodeOrDefault(points, layers);
		}

		public MapImage GetMapImageOrDefault(MapImageParams param)
		{
			return MapDataServiceWithDefault.GetMapImageOrDefault(param);
		}

		/// <summary>
		/// Same lookup as the strict variant; the inner default tile is produced only on a miss.
		/// </summary>
		public MapTileExt GetMapOneTileImageOrDefault(OneTileRequest request)
		{
			return TryGetTileFromCache(request, out MapTileExt resultTile) ?
				resultTile : MapDataServiceWithDefault.GetMapOneTileImageOrDefault(request);
		}

		public List<GeocodePositionPoint> GeocodeOrDefault(List<PointToLocalize> points, bool asciiSearch = false)
		{
			return MapDataServiceWithDefault.GeocodeOrDefault(points, asciiSearch);
		}

		public RouteOptimized OptimizeRouteOrDefault(List<PositionPoint> points, OptimizeOptions optimizeOptions, RouteCalculateTypes calculateTypes, ReturnDataTypes returnData, VehicleTypes vehicleType)
		{
			return MapDataServiceWithDefault.OptimizeRouteOrDefault(points, optimizeOptions, calculateTypes, returnData, vehicleType);
		}

		public RouteInformation CalculateRouteOrDefault(List<PositionPoint> points, RouteCalculateTypes type, ReturnDataTypes data, VehicleTypes vehType = VehicleTypes.TrucksStandard)
		{
			return MapDataServiceWithDefault.CalculateRouteOrDefault(points, type, data, vehType);
		}

		#endregion IMapDataWithDefaultService members
	}
}
