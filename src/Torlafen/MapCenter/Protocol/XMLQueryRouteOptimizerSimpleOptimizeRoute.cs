/*
 * Builds and parses the RouteOptimizerSimpleOptimizeRoute query: route points, road parameters, a
 * calculation type, an optimize type and a vehicle type. Save also writes a fixed block of vehicle
 * and driver values, the CalculateRoute flag, and a row of return and store flags all set to
 * false. Load reads back only the two arrays and the three enum values.
 */
using Torlafen.Utils;
using Torlafen.MapInterface;
namespace Torlafen.MapCenter.Protocol
{
	/// <summary>
	/// class encapsulates querying XML element RouteOptimizerSimpleOptimizeRoute
	/// </summary>
	public class XMLQueryRouteOptimizerSimpleOptimizeRoute : XMLContent
	{
		private XMLLongLatArray mRoutePoints = new XMLLongLatArray("/RoutePlanEntries");
		private XMLRoadParamsArray mRoadParams = new XMLRoadParamsArray("/RoadParams");
		private RouteCalculateTypes mCalcType = RouteCalculateTypes.Shortest;
		private OptimizeOptions mRouteOptimizeType = OptimizeOptions.FromStartToEnd;
		private VehicleTypes mVehicleType = VehicleTypes.PassengerCar;
		/// <summary>
		/// No property exposes mCalcRoute and Load never reads it, so /CalculateRoute is always
		/// written as true.
		/// </summary>
		private bool mCalcRoute = true;
		
		/// <summary>
		/// constructor
		/// </summary>
		public XMLQueryRouteOptimizerSimpleOptimizeRoute()
			: base( "RouteOptimizerSimpleOptimizeRoute", QueryType.RouteOptimizerSimpleOptimizeRoute, true )
		{
		}
		
		/// <summary>
		/// Load content from XML
		/// </summary>
		/// <param name="doc">source document</param>
		/// <returns>success</returns>
		public override bool Load( Torlafen.Utils.XMLDocSupport doc )
		{
			// Any failure in the base class, the point array or the road parameters returns false
			// before the enum fields change.
			if( !base.Load( doc ) )                return false;
			if( !mRoutePoints.Load(doc) )          return false;
			if( !mRoadParams.Load(doc) )           return false;
			// The integers are cast straight to the enums. A number matching no enum member is
			// still stored without complaint.
			mCalcType = (RouteCalculateTypes)doc.GetInt("/RouteCalculateType");
			mRouteOptimizeType = (OptimizeOptions)doc.GetInt("/RouteOptimizeType");
			// The vehicle type is read with GetValue and a second argument of 0, unlike the two
			// GetInt reads above it.
			mVehicleType = (VehicleTypes)doc.GetValue("/VehicleParams/VehicleType",0);
			return true;
		}
		
		/// <summary>
		/// Save content to XML
		/// </summary>
		/// <param name="doc">target document</param>
		public override void Save( Torlafen.Utils.XMLDocSupport doc )
		{
			base.Save( doc );
			mRoutePoints.Save(doc);
			mRoadParams.Save(doc);

			// The vehicle type is written as an int so that Load's cast reads it back as the same
			// enum value.
			doc.PutValue("/VehicleParams/VehicleType",(int)mVehicleType);
			// The remaining vehicle and driver values are constants: IgnoreFuel is "True" and
			// every other one is the string "0", whatever this object holds.
			doc.PutValue("/VehicleParams/IgnoreFuel","True");
			doc.PutValue("/VehicleParams/FixedCost","0");
			doc.PutValue("/VehicleParams/CostPerKilometer","0");
			doc.PutValue("/VehicleParams/CostPerHour","0");
			doc.PutValue("/VehicleParams/TollRoadPerKilometer","0");
			doc.PutValue("/VehicleParams/TankCapacity","0");
			doc.PutValue("/VehicleParams/FuelCost","0");
			doc.PutValue("/VehicleParams/RefuelTime","0");
			doc.PutValue("/VehicleParams/VehicleWeight","0");
			doc.PutValue("/VehicleParams/VehicleLength","0");
			doc.PutValue("/VehicleParams/VehicleHeight","0");
			doc.PutValue("/VehicleParams/VehicleWidth","0");
			doc.PutValue("/VehicleParams/VehicleCapacity","0");
			doc.PutValue("/VehicleParams/VehicleLoadCapacity","0");
			doc.PutValue("/VehicleParams/ShippingTime","0");
			doc.PutValue("/VehicleParams/BorderPassTime","0");
			doc.PutValue("/DriverParams/JourneyStartTime","0");
			doc.PutValue("/DriverParams/DayWorkTime","0");
			doc.PutValue("/DriverParams/ContinuousWorkTime","0");
			doc.PutValue("/DriverParams/BreakTime","0");
			doc.PutValue("/DriverParams/CostPerKilometer","0");
			doc.PutValue("/DriverParams/CostPerHour","0");

			// Both enums are written as ints, matching the GetInt casts in Load.
			doc.PutValue("/RouteCalculateType",(int)mCalcType);
			doc.PutValue("/RouteOptimizeType",(int)mRouteOptimizeType);
			doc.PutValue("/CalculateRoute",mCalcRoute);

			// Every return and store flag is fixed at false; no member of this class can change
			// them.
			doc.PutValue("/ReturnRoutePlanEntriesDescription",false);
			doc.PutValue("/ReturnRouteRepresentation",false);
			doc.PutValue("/ReturnRouteItinerary",false);
			doc.PutValue("/ReturnRoadResults",false);
			doc.PutValue("/StoreDriverParamsInSession",false);
			doc.PutValue("/StoreVehicleParamsInSession",false);
			doc.PutValue("/StoreRoadParamsInSession",false);
			doc.PutValue("/StoreRoutePlanEntriesInSession",false);
			doc.PutValue("/StoreRouteInSession",false);
		}
		/// <summary>
		/// Route points
		/// </summary>
		public XMLLongLatArray RoutePoints
		{
			get{ return mRoutePoints;}
			set{ mRoutePoints = value;}
		}
		/// <summary>
		/// RoadParams
		/// </summary>
		public XMLRoadParamsArray RoadParams
		{
			get{ return mRoadParams;}
			set{ mRoadParams = value;}
		}


		public RouteCalculateTypes CalculateType
		{
			get
			{
				return mCalcType;
			}
			set
			{
				mCalcType = value;
			}
		}
		/// <summary>
		/// calculation on points or legs
		/// </summary>
		public OptimizeOptions RouteOptimizeType
		{
			get
			{
				return mRouteOptimizeType;	
			}
			set
			{
				mRouteOptimizeType = value;
			}
		}
		/// <summary>
		/// VehicleType
		/// value from VehicleTypes enum
		/// </summary>
		public VehicleTypes VehicleType
		{
			get
			{
				return mVehicleType;
			}
			set
			{
				mVehicleType = value;
			}
		}
	}
}
