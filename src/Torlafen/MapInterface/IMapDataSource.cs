/*
 * Declares the enums that map operations share and the IMapDataSource contract a map backend
 * provides: degeocoding positions, geocoding addresses, rendering tiles and images, calculating
 * and optimizing routes, choosing a zoom, and managing sessions, statistics, configuration, cache
 * and alternative map servers. Several enums give extra names for one value, so a value written
 * under either name compares equal.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Torlafen.MapInterface
{
    public enum CalculateRoadResult
    {
        /// <summary>
        /// OptimizeResult uses the same numbers 0 to 4 for its like-named outcomes.
        /// </summary>
        CalculateOk = 0,        
        RouteNotFound = 1,
        DuplicateEntryIndex = 2,
        RouteNotCalculated = 3,        
        Error = 4,
        // The spellings other callers use.
        NoError = CalculateOk, OK = CalculateOk
    }

    public enum RoadType
    {
        Highway,
		Speedway,
        NationalRoad,
        RegionalRoad,
        LocalRoad,
        MainStreet,
        Street,
        FerryPath,
        Unknown
	}

	public enum VehicleTypes
	{
		PassengerCar,
		TransportTruck,
		Motorcycle,
		Pedestrian,
		Bicycle,
		DeliveryTruck,
		ResidentalVehicle,
		Taxi,
		PublicBus, 
		/// <summary>
		/// Default and Car equal PassengerCar (0) and TrucksStandard equals TransportTruck (1), so
		/// default(VehicleTypes) is PassengerCar.
		/// </summary>
		Default = PassengerCar, Car = PassengerCar, TrucksStandard = TransportTruck,
	}

    public enum OptimizeResult
    {
        OptimizeOk = 0,
        RouteNotFound = 1,
        DuplicateEntryIndex = 2,
        RouteNotCalculated = 3,        
        Error = 4
    }

    /// <summary>
    /// Each level takes one bit so levels combine with |, e.g. City | ZipCode = 0x18; Undefined (0)
    /// is the empty set and NotFound uses the top bit of the byte.
    /// </summary>
    [FlagsAttribute]
    public enum GeocodeLevel : byte
    {
        Undefined   = 0x00,
        Country     = 0x01,
        County      = 0x02,
        District  = 0x04,
        City        = 0x08,
        ZipCode     = 0x10,
        Street      = 0x20,
        StreetNumber    = 0x40,
        NotFound    = 0x80
    }
        
	public enum OptimizeOptions
	{
		FromStartToEnd = 0,
		FromStartToBestEnd,
        FromBestStartToEnd,
		FromBestStartToBestEnd,
		CycleAllPoints
	}

	/// <summary>
	/// Flags combine, e.g. RouteRepresentation | RoadResults = 0x05; there is no zero member, so a
	/// request for nothing has no name.
	/// </summary>
	[FlagsAttribute]
	public enum ReturnDataTypes
	{
		RouteRepresentation = 0x01,
		RouteItinerary = 0x02,
		RoadResults = 0x04,
		RoutePlanEntriesDescription = 0x08,
		// The route's geometry and its instructions under the names other callers use.
		Points = RouteRepresentation, Polyline = RouteRepresentation, GeodeticPath = RouteRepresentation,
		Instructions = RouteItinerary, Itinerary = RouteItinerary
	}

	public enum RouteCalculateTypes
	{
		Shortest = 0,
		Quickest,
		Cheapest,
		/// <summary>
		/// Fastest and Safe are both 1, the same value as Quickest.
		/// </summary>
		Fastest = Quickest, Safe = Quickest
	}

    /// <summary>
    /// Members after OtherAction are numbered implicitly, as the trailing comments record, so
    /// inserting one shifts every later value, including the single-letter members.
    /// </summary>
    public enum ItineraryType
    {
        OtherAction = 0,
	
	    DepartWaypoint,     // start of the route
	    ArriveWaypoint,     // end of the route

	    TurnLeft,      // 3
	    TurnRight,     // 4
        BearLeft,      // 5
        BearRight,     // 6       
        A,             // 7
        B,             // 8
	    C,             // 9

	    TakeARoundabout,   // 10
	    D,                 // 11
	    E,                 // 12
	    F,                 // 13
	    G,                 // 14
	    H,                 // 15
	    I,                 // 16
	    J,                 // 17

	    TakeARamp,          // 18
	    TakeARampToTheLeft,      // 19
	    TakeARampToTheRight,     // 20
	    K,                       // 21

	    L,                       // 22
	    M,                       // 23
	    BorderCrossing,          // 24

	    N,                       // 25
	    O,                       // 26
	    TollRoadGate,            // 27
	    BeginTollRoad,           // 28
	    EndTollRoad,             // 29
	    BeginDriverRest,         // 30
	    EndDriverRest,           // 31
	    BeginFerryTravel,        // 32
	    EndFerryTravel,          // 33
        
        RefuelNeeded            // 34	

    }

	public delegate void PercentRenderDelegate(int percent);

	public interface IMapDataSource
	{
		List<PointDescription> Degeocode(List<PositionPoint> points, List<string> layers);
		/// <summary>
		/// Adds an onlyNamed argument to the overload above; DegeocodeEx takes the same three
		/// arguments but returns one DegeocodeExPoints.
		/// </summary>
		List<PointDescription> Degeocode(List<PositionPoint> points, List<string> layers, bool onlyNamed);
        DegeocodeExPoints DegeocodeEx(List<PositionPoint> points, List<string> layers, bool onlyNamed);
		PointDescriptionDet DegeocodeAtPoint(PositionPoint point, List<string> layers);
		List<PointDescriptionDet> DegeocodeDetails(List<PositionPoint> points, List<string> layers);
		
		Bitmap GetMapTile(int xPos, int yPos, byte zoom);			
		MapImage GetMapImage(MapImageParams param);
        MapTileExt GetMapOneTileImage(OneTileRequest req);
        /// <summary>
        /// Each OneTileRequest returned is the argument type GetMapOneTileImage takes, so an image
        /// request can be split into per-tile calls.
        /// </summary>
        List<OneTileRequest> GetTilesList(MapImageParams param);

		List<GeocodePositionPoint> Geocode(List<PointToLocalize> points, bool ASCIISearch);

		RouteOptimized OptimizeRoute(List<PositionPoint> points, OptimizeOptions opt, RouteCalculateTypes type, 
									 ReturnDataTypes data, VehicleTypes vehType);
		RouteInformation CalculateRoute(List<PositionPoint> points, RouteCalculateTypes type, ReturnDataTypes data, 
										VehicleTypes vehType);

		List<string> DefaultDegeocodeLayers 
		{
			get;
		}
		List<string> DefaultRenderLayers 
		{
			get;
		}

		int MaxZoomLevel 
		{
			get;
		}
	
		int MinZoomLevel 
		{
			get;
		}
	
		bool Connected 
		{
			get;
		}
		
		/// <summary>
		/// Unlike Connected, which is read-only, this mode can be set by callers.
		/// </summary>
		bool OffLineMode
		{			
			get; 
			set;
		}

        /// <summary>
        /// The two overloads pick a zoom either from a set of points or from a region, each for a
        /// given image size.
        /// </summary>
        int	GetZoom(List<PositionPoint> points, MapImageSize size);
        int GetZoom(PositionRegion region, MapImageSize size);
        
        List<MapSession> GetActiveSessions();
        bool AdminDropSession(MapSession session);
        
        string GetStatistics();
        string GetEffectiveStatistics(List<string> names, DateTime from);

        string GetConfiguration();
        bool SetConfiguration(string config);

        void ClearCache();

        /// <summary>
        /// Alternative servers are added one at a time and removed together by
        /// ClearAlternativeMapServer; UseAlternativeMap and AlternativeMapQueryFormat are separate
        /// settable properties.
        /// </summary>
        void AddAlternativeMapServer(string serverAddress);
        void ClearAlternativeMapServer();

        bool UseAlternativeMap { get; set; }
        string AlternativeMapQueryFormat { get; set; }
    }
}
