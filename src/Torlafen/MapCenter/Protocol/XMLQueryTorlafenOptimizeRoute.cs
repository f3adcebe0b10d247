/*
 * Serialises a route optimisation request to and from an XML document. Load first runs the base
 * header check, then the route point array, then reads the calculate, data, optimise and vehicle
 * options as integers cast to their enums. Save writes the same fields as integers. The properties
 * expose the fields directly, so callers can set them before Save or read them after Load.
 */
using System;
using Torlafen.Utils;
using Torlafen.MapInterface;

namespace Torlafen.MapCenter.Protocol
{
    /// <summary>
    /// Route optimisation request: same fields as route calculation plus the optimisation kind.
    /// </summary>
    public class XMLQueryTorlafenOptimizeRoute : XMLContent
    {
        private XMLLongLatArray mRoutePoints = new XMLLongLatArray("/RoutePoints");
        /// <summary>
        /// Until Load or a setter changes them, these initial values are what a new request saves:
        /// Quickest, RouteRepresentation, FromBestStartToBestEnd and PassengerCar.
        /// </summary>
        private RouteCalculateTypes mCalcType = RouteCalculateTypes.Quickest;
        private ReturnDataTypes mDataTypes = ReturnDataTypes.RouteRepresentation;
        private OptimizeOptions mRouteOptimizeType = OptimizeOptions.FromBestStartToBestEnd;
        private VehicleTypes mVehicleType = VehicleTypes.PassengerCar;

        public XMLQueryTorlafenOptimizeRoute()
            : base("TorlafenOptimizeRoute", QueryType.TorlafenOptimizeRoute,true)
        {
           
        }

        public override bool Load(XMLDocSupport doc)
        {
            // On failure Load returns before any field is touched, so the previous values remain.
            if (!base.Load(doc))
                return false;

            // Route points must load before the option fields are read.
            if (!mRoutePoints.Load(doc))
                return false;


            mCalcType = (RouteCalculateTypes)doc.GetInt("/CalculateType");
            mDataTypes = (ReturnDataTypes)doc.GetInt("/DataTypes");
            // OptimizeType uses GetInt with no default, while VehicleType falls back to zero.
            mRouteOptimizeType = (OptimizeOptions)doc.GetInt("/OptimizeType");
            // A missing VehicleType gives the enum value 0. That need not be PassengerCar, the
            // initial default.
            mVehicleType = (VehicleTypes)doc.GetValue("/VehicleType",0);

            // The casts to the enums do not check range, so an integer with no matching member is
            // kept as it is.
            return true;
        }

        /// <summary>
        /// Writes fields in the same order Load reads them.
        /// </summary>
        public override void Save(XMLDocSupport doc)
        {
            base.Save(doc);
            mRoutePoints.Save(doc);
            doc.PutValue("/CalculateType", (Int32)mCalcType);
            doc.PutValue("/DataTypes", (Int32)mDataTypes);
            // Each enum is written as Int32, so Load's integer reads get back exactly the stored
            // value.
            doc.PutValue("/OptimizeType", (Int32)mRouteOptimizeType);
            doc.PutValue("/VehicleType", (Int32)mVehicleType);
        }

        /// <summary>
        /// The setter replaces the array object, and later Load and Save calls use the replacement.
        /// </summary>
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

        public ReturnDataTypes ReturnDataType
        {
            get
            {
                return mDataTypes;
            }
            set
            {
                mDataTypes = value;
            }
        }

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
