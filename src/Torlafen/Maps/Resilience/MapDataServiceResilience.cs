/*
 * Guards each call to an underlying map service with a resilience policy chosen per map, one for
 * the main map and one for the alternative map. Tile and whole-image requests go through the
 * policy of whichever map the service currently reports as active, while degeocoding, geocoding
 * and both route operations always use the main-map policy. Each guarded call is wrapped so
 * exceptions are logged with the map's label and rethrown to the policy. Results travel out of the
 * lambdas through captured locals and are returned alongside the policy's success flag.
 */
using Torlafen.Kernel;
using Torlafen.MapInterface;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using FentaTo.Log;

[assembly: InternalsVisibleTo("Maps.Test")]

namespace Torlafen.Maps.Resilience
{
	public class MapDataServiceResilience : IMapDataServiceResilience
	{
		private readonly IMapDataService MapService;
		private readonly IResilienceExecution AlternativeMapResilience;
		private readonly IResilienceExecution MainMapResilience;

		/// <summary>
		/// Builds a separate breaker and retry wrapper for each map, labelled for logging, both
		/// with the same break time and retry count.
		/// </summary>
		public MapDataServiceResilience(IMapDataService mapService, TimeSpan breakTime, int retryCount = 1)
			: this(mapService, new ResilienceExecutionWithRetry(new CircuitBreaker(breakTime, "Main map"), retryCount),
				new ResilienceExecutionWithRetry(new CircuitBreaker(breakTime, "Alternative map"), retryCount))
		{ }

		public MapDataServiceResilience(IMapDataService mapService, IResilienceExecution mainMapResilience, IResilienceExecution alternativeMapResilience)
		{
			MapService = mapService ?? throw new ArgumentNullException(nameof(mapService));
			MainMapResilience = mainMapResilience ?? throw new ArgumentNullException(nameof(mainMapResilience));
			AlternativeMapResilience = alternativeMapResilience ?? throw new ArgumentNullException(nameof(alternativeMapResilience));
		}

		#region GetTilesList resilience

		public bool GetMapOneTileImage(out MapTileExt result, OneTileRequest request)
		{
			return ExecuteForCurrentMapIfAvailable(() =>
			{
				// A null tile counts as a failure, by throwing, only when the service is online
				// and on the alternative map; in any other mode the null is logged and returned as
				// a successful result, so callers must handle a null tile.
				MapTileExt tile = MapService.GetMapOneTileImage(request);

				if(tile == null)
				{
					if(!MapService.OffLineMode && MapService.UseAlternativeMap)
					{
						throw new InvalidOperationException($"Tail is null. Altrernative map {MapService.UseAlternativeMap}");
					}
					Logs.Log(Logs.LogLevel.Trace, "Tail from map Postion {0}, Zoom {1} not founded. Altrernative map {2}",
						request.Tile, request.Zoom, MapService.UseAlternativeMap);
				}
				else
				{
					Logs.Log(Logs.LogLevel.Trace, "Tail from map Postion {0}, Zoom {1}. Altrernative map {2}",
						request.Tile, request.Zoom, MapService.UseAlternativeMap);
				}
				return tile;
			}, out result);
		}

		#endregion GetTilesList resilience

		#region GetMapImage resilience

		public bool GetMapImage(out MapImage result, MapImageParams param)
		{
			return ExecuteForCurrentMapIfAvailable(() => MapService.GetMapImage(param), out result);
		}

		/// <summary>
		/// Computes the tile list directly, with no policy and no availability check.
		/// </summary>
		public List<OneTileRequest> GetTilesList(MapImageParams param)
		{
			return MapService.GetTilesList(param);
		}

		#endregion GetMapImage resilience

		#region Degeocode resilience

		public bool Degeocode(out List<PointDescription> result, List<PositionPoint> points, List<string> layers = null)
		{
			// Runs under the main-map policy even when the alternative map is active.
			return ExecuteForMainMapIfAvailable(() => MapService.Degeocode(points, layers), out result);
		}

		#endregion Degeocode resilience

		#region Geocode resilience

		public bool Geocode(out List<GeocodePositionPoint> result, List<PointToLocalize> points, bool asciiSearch = false)
		{
			return ExecuteForMainMapIfAvailable(() => MapService.Geocode(points, asciiSearch), out result);
		}

		#endregion Geocode resilience

		#region OptimizeRoute resilience

		public bool OptimizeRoute(out RouteOptimized result, List<PositionPoint> points, OptimizeOptions optimizeOptions, RouteCalculateTypes calculateTypes, ReturnDataTypes returnData, VehicleTypes vehicleType)
		{
			return ExecuteForMainMapIfAvailable(() => MapService.OptimizeRoute(points, optimizeOptions, calculateTypes, returnData, vehicleType), out result);
		}

		#endregion OptimizeRoute resilience

		#region ExecuteRoute resilience

		public bool CalculateRoute(out RouteInformation result, List<PositionPoint> points, RouteCalculateTypes type, ReturnDataTypes data, VehicleTypes vehType = VehicleTypes.TrucksStandard)
		{
			return ExecuteForMainMapIfAvailable(() => MapService.CalculateRoute(points, type, data, vehType), out result);
		}

		#endregion ExecuteRoute resilience

		#region MapService preporties resilience

		public bool OffLineMode
		{
			get
			{
				return MapService.OffLineMode;
			}
		}

		public bool UseAlternativeMap
		{
			get
			{
				return MapService.UseAlternativeMap;
			}
		}

		public bool IsAvailable
		{
			get
			{
				// Reports the breaker state of the map that is active at the moment of the call,
				// so the answer can change when the mode flag flips.
				return UseAlternativeMap ?
					AlternativeMapResilience.IsAvailable : MainMapResilience.IsAvailable;
			}
		}

		#endregion MapService preporties resilience

		#region Execute only if is avialable

		/// <summary>
		/// Adapts a value-returning call to the action-based path: the lambda stores into a
		/// captured local, so if the action is never run the out result stays null.
		/// </summary>
		private bool ExecuteForCurrentMapIfAvailable<TOut>(Func<TOut> func, out TOut result)
			where TOut : class
		{
			TOut funcResult = null;
			bool isComplited = ExecuteForCurrentMapIfAvailable(() =>
			{
				funcResult = func();
			});
			result = funcResult;
			return isComplited;
		}

		private bool ExecuteForMainMapIfAvailable<TOut>(Func<TOut> func, out TOut result)
			where TOut : class
		{
			TOut funcResult = null;
			bool isComplited = ExecuteForMainMapIfAvailable(() =>
			{
				funcResult = func();
			});
			result = funcResult;
			return isComplited;
		}

		/// <summary>
		/// The map is chosen at call time from the service's flag, not once at construction.
		/// </summary>
		private bool ExecuteForCurrentMapIfAvailable(Action action)
		{
			return UseAlternativeMap ?
				ExecuteForAlternativeMapIfAvailable(action) :
				ExecuteForMainMapIfAvailable(action);
		}

		private bool ExecuteForMainMapIfAvailable(Action action)
		{
			return ExecuteIfAvailable(MainMapResilience, action, "Main map");
		}

		private bool ExecuteForAlternativeMapIfAvailable(Action action)
		{
			return ExecuteIfAvailable(AlternativeMapResilience, action, "Alternative map");
		}

		private static bool ExecuteIfAvailable(IResilienceExecution resilience, Action action, string description)
		{
			// The logging wrapper sits inside the policy, so every attempt the policy makes,
			// retries included, is logged here before the policy sees the exception.
			return resilience.ExecuteIfAvailable(() => LogExceptionsAndRethrow(action, description));
		}

		/// <summary>
		/// Catch clauses go from most to least specific so each known map exception gets its own
		/// message; every branch uses a bare rethrow, which keeps the original stack trace.
		/// </summary>
		private static void LogExceptionsAndRethrow(Action action, string description)
		{
			try
			{
				action();
			}
			catch(MapNotConnectedException e)
			{
				Logs.Log(Logs.LogLevel.Error, e, $"Fail to connect with map. {description}");
				throw;
			}
			catch(MapCommunicationException e)
			{
				Logs.Log(Logs.LogLevel.Error, e, $"Fail to comunicate with map. {description}");
				throw;
			}
			catch(Exception e)
			{
				Logs.Log(Logs.LogLevel.Error, e, $"Fail to execute action on MapService. {description}");
				throw;
			}
		}

		#endregion Execute only if is avialable
	}
}
