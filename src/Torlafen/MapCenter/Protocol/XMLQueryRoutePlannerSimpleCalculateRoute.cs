using FentaTo.Log;

using Torlafen.Utils;
using Torlafen.MapInterface;

namespace Torlafen.MapCenter.Protocol
{
	/// <summary>
	/// Query Route Planner simple calculate route.
	/// </summary>
	public class XMLQueryRoutePlannerSimpleCalculateRoute : XMLContent
	{
		/// <summary>
		/// Points are read from and written under "/RoutePlanEntries"; Load fails as a whole if
		/// this array fails to load.
		/// </summary>
		private XMLLongLatArray mRoutePoints = new XMLLongLatArray("/RoutePlanEntries");
		/// <summary>
		/// Road parameters are only written by Save; Load never reads them back, so a loaded query
		/// keeps whatever this array held before.
		/// </summary>
		private XMLRoadParamsArray mRoadParams = new XMLRoadParamsArray("/RoadParams");
		/// <summary>
		/// Defaults below apply to a freshly built query; Load overwrites only some of them.
		/// </summary>
		private RouteCalculateTypes mCalcType = RouteCalculateTypes.Quickest;
		private VehicleTypes mVehicleType = VehicleTypes.PassengerCar;
		/// <summary>
		/// Always saved as "/CalculateRoute" but never loaded and has no property, so it stays
		/// true.
		/// </summary>
		private bool mCalcRoute = true;
		private bool mReturnRoutePlanEntriesDescription = false;
		private bool mReturnRouteRepresentation = true;
		private bool mReturnRouteItinerary = true;
		private bool mReturnRoadResults = false;
		/// <summary>
		/// The session flags are only written, never read by Load, and have no property, so every
		/// saved query sends false for all five.
		/// </summary>
		private bool mStoreDriverParamsInSession = false;
		private bool mStoreVehicleParamsInSession = false;
		private bool mStoreRoadParamsInSession = false;
		private bool mStoreRoutePlanEntriesInSession = false;
		private bool mStoreRouteInSession = false;
		
		/// <summary>
		/// Contructor.
		/// </summary>
		public XMLQueryRoutePlannerSimpleCalculateRoute() : base("RoutePlannerSimpleCalculateRoute", QueryType.RoutePlannerSimpleCalculateRoute, true) 
		{ }
		
		/// <summary>
		/// Loads the XML.
		/// </summary>
		/// <param name="doc">The document XMLDocSupport.</param>
		public override bool Load(XMLDocSupport doc)
		{
			// Base content must load first; a failure there stops loading before any route data is
			// touched.
			if (!base.Load(doc))
				return false;		
			
			if (!mRoutePoints.Load(doc))
				return false;

			// Cast without a range check, so an integer outside the enum's defined values is kept
			// as is.
			mCalcType = (RouteCalculateTypes) doc.GetInt("/RouteCalculateType");
			mReturnRoutePlanEntriesDescription = doc.GetBool("/ReturnRoutePlanEntriesDescription");
			mReturnRouteRepresentation = doc.GetBool("/ReturnRouteRepresentation");
			mReturnRouteItinerary= doc.GetBool("/ReturnRouteItinerary");
			mReturnRoadResults = doc.GetBool("/ReturnRoadResults");
            // Falls back to PassengerCar when the vehicle type element is absent, unlike the other fields
            // read above.
            mVehicleType = (VehicleTypes)doc.GetValue("/VehicleParams/VehicleType", (int) VehicleTypes.PassengerCar);
						
			return true;
		}

		/// <summary>
		/// Saves the XML.
		/// </summary>
		/// <param name="doc">The document XMLDocSupport.</param>
		public override void Save(XMLDocSupport doc)
		{
			// Base content is written before the route fields; the order mirrors Load.
			base.Save(doc);

			mRoutePoints.Save(doc);
			mRoadParams.Save(doc);
            doc.PutValue("/VehicleParams/VehicleType", (int)mVehicleType);

            //disable future extensions
            doc.PutValue("/VehicleParams/IgnoreFuel", "True");
            // Every vehicle and driver cost or limit is sent as zero and fuel as ignored, whatever
            // the caller set, so totals in the answer cannot reflect these parameters.
            doc.PutValue("/VehicleParams/FixedCost", "0");
            doc.PutValue("/VehicleParams/CostPerKilometer", "0");
            doc.PutValue("/VehicleParams/CostPerHour", "0");
            doc.PutValue("/VehicleParams/TollRoadPerKilometer", "0");
            doc.PutValue("/VehicleParams/TankCapacity", "0");
            doc.PutValue("/VehicleParams/FuelCost", "0");
            doc.PutValue("/VehicleParams/RefuelTime", "0");
            doc.PutValue("/VehicleParams/VehicleWeight", "0");
            doc.PutValue("/VehicleParams/VehicleLength", "0");
            doc.PutValue("/VehicleParams/VehicleHeight", "0");
            doc.PutValue("/VehicleParams/VehicleWidth", "0");
            doc.PutValue("/VehicleParams/VehicleCapacity", "0");
            doc.PutValue("/VehicleParams/VehicleLoadCapacity", "0");
            doc.PutValue("/VehicleParams/ShippingTime", "0");
            doc.PutValue("/VehicleParams/BorderPassTime", "0");
            doc.PutValue("/DriverParams/JourneyStartTime", "0");
            doc.PutValue("/DriverParams/DayWorkTime", "0");
            doc.PutValue("/DriverParams/ContinuousWorkTime", "0");
            doc.PutValue("/DriverParams/BreakTime", "0");
            doc.PutValue("/DriverParams/CostPerKilometer", "0");
            doc.PutValue("/DriverParams/CostPerHour", "0");
		    // Numeric and boolean settings are written after the fixed parameter block; the paths
		    // here must match those read in Load for a save and reload round trip.
		    doc.PutValue("/RouteCalculateType", (int) mCalcType);
		    doc.PutValue("/CalculateRoute", mCalcRoute);
		    doc.PutValue("/ReturnRoutePlanEntriesDescription", mReturnRoutePlanEntriesDescription);
		    doc.PutValue("/ReturnRouteRepresentation", mReturnRouteRepresentation);
		    doc.PutValue("/ReturnRouteItinerary", mReturnRouteItinerary);
		    doc.PutValue("/ReturnRoadResults", mReturnRoadResults);
		    doc.PutValue("/StoreDriverParamsInSession", mStoreDriverParamsInSession); 
   		    doc.PutValue("/StoreVehicleParamsInSession", mStoreVehicleParamsInSession); 
		    doc.PutValue("/StoreRoadParamsInSession", mStoreRoadParamsInSession); 
		    doc.PutValue("/StoreRoutePlanEntriesInSession", mStoreRoutePlanEntriesInSession); 
		    doc.PutValue("/StoreRouteInSession",mStoreRouteInSession); 
		}

		/// <summary>
		/// Gets or sets the route points.
		/// </summary>
		/// <value>The route points.</value>
		public XMLLongLatArray RoutePoints
		{
			get 
			{
				return mRoutePoints;
			}
			set 
			{
				mRoutePoints = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the road parameters.
		/// </summary>
		/// <value>The road params.</value>
		public XMLRoadParamsArray RoadParams
		{
			get 
			{
				return mRoadParams;
			}
			set 
			{
				mRoadParams = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the type of the route calculation.
		/// </summary>
		/// <value>The type of the calc.</value>
		public RouteCalculateTypes CalculateType
		{
			get {return mCalcType;}
			set {mCalcType = value;}
		}
		
        /// <summary>
        /// Gets or sets the vehicle type of the route calculation.
        /// </summary>
        /// <value>The type of the vehicle having info about the vehicle.</value>
        public VehicleTypes VehicleType
        {
            get { return mVehicleType; }
            set { mVehicleType = value; }
        }
        
		/// <summary>
		/// Gets or sets a value indicating whether return route plan entries description.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if return route plan entries description; otherwise, <c>false</c>.
		/// </value>
		public bool ReturnRoutePlanEntriesDescription
		{
			get {return mReturnRoutePlanEntriesDescription;}
			set {mReturnRoutePlanEntriesDescription = value;}
		}
		
		/// <summary>
		/// Gets or sets a value indicating whether return route representation.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if return route representation; otherwise, <c>false</c>.
		/// </value>
		public bool ReturnRouteRepresentation
		{
			get {return mReturnRouteRepresentation;}
			set {mReturnRouteRepresentation = value;}
		}
		
		/// <summary>
		/// Gets or sets a value indicating whether return route itinerary.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if return route itinerary; otherwise, <c>false</c>.
		/// </value>
		public bool ReturnRouteItinerary
		{
			get {return mReturnRouteItinerary;}
			set {mReturnRouteItinerary = value;}
		}

		/// <summary>
		/// Gets or sets a value indicating whether return road results.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if return road results; otherwise, <c>false</c>.
		/// </value>
		public bool ReturnRoadResults
		{
			get {return mReturnRoadResults;}
			set {mReturnRoadResults = value;}
		}
	}
	
	/// <summary>
	/// Answer Route Planner simple calculate route.
	/// </summary>
	public class XMLAnswerRoutePlannerSimpleCalculateRoute : XMLContent
	{
		/// <summary>
		/// Each array or region reads and writes its own element path, given here.
		/// </summary>
		private XMLLongLatArray mRepresentation = new XMLLongLatArray("/RouteRepresentation");
		private XMLRouteItineraryArray mItinerary = new XMLRouteItineraryArray("/RouteItinerary");
		private XMLRoadResultArray mRoadResults = new XMLRoadResultArray("/RoadResult");
		private XMLWideStringArray mPlanEntriesDesc = new XMLWideStringArray("/PlanEntriesDescription");
		private	XMLPositionRegion mBounds = new XMLPositionRegion("/BoundingRect");

		/// <summary>
		/// Totals stay 0 until a successful Load or an explicit set.
		/// </summary>
		private	double mTotalLength = 0;
		private	double mTotalTime = 0;
		private	double mTotalRouteCost = 0;
		private double mTotalFuelCost = 0;
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public XMLAnswerRoutePlannerSimpleCalculateRoute() : base("RoutePlannerSimpleCalculateRoute", QueryType.RoutePlannerSimpleCalculateRoute, false) 
		{ }

		
		/// <summary>
		/// Loads the XML.
		/// </summary>
		/// <param name="doc">The document XMLDocSupport.</param>
		public override bool Load(XMLDocSupport doc)
		{
			// Every part below is required: the first one that fails to load makes the whole
			// answer fail, leaving later fields with their previous values.
			if (!base.Load(doc))
				return false;		
			
			if (!mRepresentation.Load(doc))
				return false;

			if (!mPlanEntriesDesc.Load(doc))
				return false;

			if (!mItinerary.Load(doc))
				return false;

			if (!mRoadResults.Load(doc))
				return false;

			if (!mBounds.Load(doc))
				return false;

			// Totals arrive as text with the server's decimal separator and are converted to the
			// local culture; a missing or unparsable value fails the whole Load.
			if (!UICulture.Sep2Local(doc.GetString("/TotalRouteLength"), out mTotalLength))
				return false;

			if (!UICulture.Sep2Local(doc.GetString("/TotalRouteTime"), out mTotalTime))
				return false;

			if (!UICulture.Sep2Local(doc.GetString("/TotalRouteCost"), out mTotalRouteCost))
				return false;

            if (!UICulture.Sep2Local(doc.GetString("/TotalFuelCost"), out mTotalFuelCost))
				return false;

			return true;
		}

		/// <summary>
		/// Saves the XML.
		/// </summary>
		/// <param name="doc">The document XMLDocSupport.</param>
		public override void Save(XMLDocSupport doc)
		{
			// Parts are written in the same order Load reads them.
			base.Save(doc);
			mRepresentation.Save(doc);
			mPlanEntriesDesc.Save(doc);
			mItinerary.Save(doc);
			mRoadResults.Save(doc);			
			mBounds.Save(doc);
			// Totals are converted back to the server's decimal separator so the text parses on
			// the other side whatever the local culture.
			doc.PutValue("/TotalRouteLength", UICulture.Sep2MapCenter(mTotalLength));
			doc.PutValue("/TotalRouteTime", UICulture.Sep2MapCenter(mTotalTime));
			doc.PutValue("/TotalRouteCost", UICulture.Sep2MapCenter(mTotalRouteCost));
			doc.PutValue("/TotalFuelCost", UICulture.Sep2MapCenter(mTotalFuelCost));
		}
		
		/// <summary>
		/// Gets or sets the route representation.
		/// </summary>
		/// <value>The representation.</value>
		public XMLLongLatArray Representation
		{
			get 
			{
				return mRepresentation;
			}
			set 
			{
				mRepresentation = value;
			}
		}

		/// <summary>
		/// Gets or sets the plan entries description.
		/// </summary>
		/// <value>The plan entries description.</value>
		public XMLWideStringArray PlanEntriesDescription
		{
			get 
			{
				return mPlanEntriesDesc;
			}
			set 
			{
				mPlanEntriesDesc = value;
			}
		}

		/// <summary>
		/// Gets or sets the itinerary.
		/// </summary>
		/// <value>The itinerary.</value>
		public XMLRouteItineraryArray Itinerary
		{
			get 
			{
				return mItinerary;
			}
			set 
			{
				mItinerary = value;
			}
		}

		/// <summary>
		/// Gets or sets the road results.
		/// </summary>
		/// <value>The road results.</value>
		public XMLRoadResultArray RoadResults
		{
			get 
			{
				return mRoadResults;
			}
			set 
			{
				mRoadResults = value;
			}
		}

		/// <summary>
		/// Gets or sets the bounds.
		/// </summary>
		/// <value>The bounds.</value>
		public XMLPositionRegion Bounds
		{
			get 
			{
				return mBounds;
			}
			set 
			{
				mBounds = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the length of the total.
		/// </summary>
		/// <value>The length of the total.</value>
		public double TotalLength
		{
			get 
			{
				return mTotalLength;
			}
			set 
			{
				mTotalLength = value;
			}
		}

		/// <summary>
		/// Gets or sets the total time.
		/// </summary>
		/// <value>The total time.</value>
		public double TotalTime
		{
			get 
			{
				return mTotalTime;
			}
			set 
			{
				mTotalTime = value;
			}
		}

		/// <summary>
		/// Gets or sets the total route cost.
		/// </summary>
		/// <value>The total route cost.</value>
		public double TotalRouteCost
		{
			get 
			{
				return mTotalRouteCost;
			}
			set 
			{
				mTotalRouteCost = value;
			}
		}

        /// <summary>
        /// Gets or sets the total fuel cost.
        /// </summary>
        /// <value>The total fuel cost.</value>
        public double TotalFuelCost
        {
            get
            {
                return mTotalFuelCost;
            }
            set
            {
                mTotalFuelCost = value;
            }
        }
    }
}
