/*
 * Turns the success-flag results of a resilience layer into the two calling styles of the map
 * service interface. Each plain method returns the data on success and throws a map exception on
 * failure. Each OrDefault method instead substitutes a harmless value: a light-gray tile or image,
 * point descriptions built from each point's formatted text, an empty geocode list or a new route
 * object. GetTilesList and the two mode flags pass through unchanged.
 */
using Torlafen.Kernel;
using Torlafen.MapInterface;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Torlafen.Maps.Resilience
{
	public class MapDataServiceWithDefault : IMapDataServiceWithDefault
	{
		private static readonly Color EmptyTileColor = Color.LightGray;
		/// <summary>
		/// Static initializers run in textual order, so EmptyTileColor is already set when this 256
		/// by 256 gray bitmap is drawn; this one bitmap is shared by every default tile.
		/// </summary>
		private static readonly Bitmap EmptyTile = GetEmptyBitmap(256, 256);
		/// <summary>
		/// Passed as-is to PositionPoint.ToString to label points that could not be degeocoded.
		/// </summary>
		private const string NotDegeocodePointDescriptionFormat = "{X}3{o} {k} - {x}3{o} {K}";

		IMapDataServiceResilience MapDataServiceResilience { get; }

		public MapDataServiceWithDefault(IMapDataServiceResilience mapDataServiceResilience)
		{
			MapDataServiceResilience = mapDataServiceResilience;
		}

		#region IMapDataService members

		public List<PointDescription> Degeocode(List<PositionPoint> points, List<string> layers = null)
		{
			if(MapDataServiceResilience.Degeocode(out List<PointDescription> result, points, layers))
			{
				return result;
			}
			else
			{
				throw new MapCommunicationException();
			}
		}

		public List<PointDescription> DegeocodeOrDefault(List<PositionPoint> points, List<string> layers = null)
		{
			return MapDataServiceResilience.Degeocode(out List<PointDescription> result, points, layers) ?
				result : GetNotDegeocodePointDescriptions(points);
		}

		public MapImage GetMapImage(MapImageParams param)
		{
			if(MapDataServiceResilience.GetMapImage(out MapImage image, param))
			{
				return image;
			}
			else
			{
				throw new MapCommunicationException();
			}
		}

		public MapImage GetMapImageOrDefault(MapImageParams param)
		{
			return MapDataServiceResilience.GetMapImage(out MapImage image, param) ?
				image : GetEmptyMapImage(param);
		}

		public MapTileExt GetMapOneTileImage(OneTileRequest request)
		{
			// A successful call can still yield a null tile from the resilience layer, and this
			// strict method passes that null through.
			if(MapDataServiceResilience.GetMapOneTileImage(out MapTileExt image, request))
			{
				return image;
			}
			else
			{
				throw new MapCommunicationException();
			}
		}

		public List<OneTileRequest> GetTilesList(MapImageParams param)
		{
			return MapDataServiceResilience.GetTilesList(param);
		}

		public MapTileExt GetMapOneTileImageOrDefault(OneTileRequest request)
		{
			// Both a failed call and a successful call that returned a null tile fall back to the
			// gray tile.
			return MapDataServiceResilience.GetMapOneTileImage(out MapTileExt image, request) && image != null ?
				image : GetEmptyTile(request);
		}

		public List<GeocodePositionPoint> Geocode(List<PointToLocalize> points, bool asciiSearch = false)
		{
			if(MapDataServiceResilience.Geocode(out List<GeocodePositionPoint> result, points, asciiSearch))
			{
				return result;
			}
			else
			{
				throw new MapCommunicationException();
			}
		}

		public List<GeocodePositionPoint> GeocodeOrDefault(List<PointToLocalize> points, bool asciiSearch = false)
		{
			// A failed geocode yields an empty list rather than null.
			return MapDataServiceResilience.Geocode(out List<GeocodePositionPoint> result, points, asciiSearch) ?
				result : new List<GeocodePositionPoint>();
		}

		public RouteOptimized OptimizeRoute(List<PositionPoint> points, OptimizeOptions optimizeOptions, RouteCalculateTypes calculateTypes, ReturnDataTypes returnData, VehicleTypes vehicleType)
		{
			if(MapDataServiceResilience.OptimizeRoute(out RouteOptimized result, points, optimizeOptions, calculateTypes, returnData, vehicleType))
			{
				return result;
			}
			else
			{
				throw new MapCommunicationException();
			}
		}

		public RouteOptimized OptimizeRouteOrDefault(List<PositionPoint> points, OptimizeOptions optimizeOptions, RouteCalculateTypes calculateTypes, ReturnDataTypes returnData, VehicleTypes vehicleType)
		{
			// A failure gives a freshly constructed RouteOptimized, not null.
			return MapDataServiceResilience.OptimizeRoute(out RouteOptimized result, points, optimizeOptions, calculateTypes, returnData, vehicleType) ?
				result : new RouteOptimized();
		}

		public RouteInformation CalculateRoute(List<PositionPoint> points, RouteCalculateTypes type, ReturnDataTypes data, VehicleTypes vehType = VehicleTypes.TrucksStandard)
		{
			if(MapDataServiceResilience.CalculateRoute(out RouteInformation result, points, type, data, vehType))
			{
				return result;
			}
			else
			{
				// The other strict methods throw MapCommunicationException, but a failed route
				// calculation raises MapNotConnectedException.
				throw new MapNotConnectedException();
			}
		}

		public RouteInformation CalculateRouteOrDefault(List<PositionPoint> points, RouteCalculateTypes type, ReturnDataTypes data, VehicleTypes vehType = VehicleTypes.TrucksStandard)
		{
			return MapDataServiceResilience.CalculateRoute(out RouteInformation result, points, type, data, vehType) ?
				result : new RouteInformation();
		}

		public bool OffLineMode => MapDataServiceResilience.OffLineMode;

		public bool UseAlternativeMap => MapDataServiceResilience.UseAlternativeMap;

		#endregion IMapDataService members


		/// <summary>
		/// Copies placement data from the request so the gray tile lands where the missing tile
		/// would have been drawn.
		/// </summary>
		private static MapTileExt GetEmptyTile(OneTileRequest request)
		{
			var tile = new MapTileExt();
			tile.Position = new Point(request.Tile.X, request.Tile.Y);
			tile.BaseTile = new Point(request.BaseTile.X, request.BaseTile.Y);
			tile.BaseOffset = new Size(request.Offset.Width, request.Offset.Height);
			tile.MapImage = EmptyTile;
			return tile;
		}

		/// <summary>
		/// Unlike tiles, each default image gets a freshly drawn bitmap sized to the requested
		/// width and height.
		/// </summary>
		private static MapImage GetEmptyMapImage(MapImageParams param)
		{
			return new MapImage
			{
				MapImg = GetEmptyBitmap(param.Size.Width, param.Size.Height)
			};
		}

		private static Bitmap GetEmptyBitmap(int width, int height)
		{
			Bitmap bitmap = new Bitmap(width, height);

			using(Graphics g = Graphics.FromImage(bitmap))
			{
				g.Clear(EmptyTileColor);
			}
			return bitmap;
		}

		/// <summary>
		/// Produces one description per input point, in the same order, with only AreaName0 filled
		/// in from the point's formatted text.
		/// </summary>
		private static List<PointDescription> GetNotDegeocodePointDescriptions(IEnumerable<PositionPoint> point)
		{
			return point.Select(x => new PointDescription
			{
				AreaName0 = x.ToString(NotDegeocodePointDescriptionFormat)
			}).ToList();
		}
	}
}
