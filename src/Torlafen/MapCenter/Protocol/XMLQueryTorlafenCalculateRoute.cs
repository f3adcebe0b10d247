/*
 * Describes a route calculation request: the route points in /RoutePoints plus the calculation
 * type, the kinds of data to return and the vehicle type, each stored as an integer. Load fails
 * only if the base content or the point array fails. The three enum values are cast from whatever
 * integers the document holds.
 */
using System;
using Torlafen.Utils;
using Torlafen.MapInterface;

namespace Torlafen.MapCenter.Protocol
{
    public class XMLQueryTorlafenCalculateRoute : XMLContent
    {
        private XMLLongLatArray mRoutePoints = new XMLLongLatArray("/RoutePoints");
        /// <summary>
        /// Defaults for a request built for sending are the quickest route, route representation
        /// data and a passenger car.
        /// </summary>
        private RouteCalculateTypes mCalcType = RouteCalculateTypes.Quickest;
        private ReturnDataTypes mDataTypes = ReturnDataTypes.RouteRepresentation;
        private VehicleTypes mVehicleType = VehicleTypes.PassengerCar;

        public XMLQueryTorlafenCalculateRoute()
            : base("TorlafenCalculateRoute",QueryType.TorlafenCalculateRoute,true)
        {
            
        }

        public override bool Load(XMLDocSupport doc)
        {
            if (!base.Load(doc))
                return false;

            if (!mRoutePoints.Load(doc))
                return false;


            // An enum cast in C# does not check its range, so an integer outside the declared
            // values yields an undeclared enum value. VehicleType is read through GetValue with 0
            // as its second argument, unlike the other two.
            mCalcType = (RouteCalculateTypes)doc.GetInt("/CalculateType");
            mDataTypes = (ReturnDataTypes)doc.GetInt("/DataTypes");
            mVehicleType = (VehicleTypes)doc.GetValue("/VehicleType",0);

            return true;
        }

        public override void Save(XMLDocSupport doc)
        {
            base.Save(doc);
            mRoutePoints.Save(doc);
            doc.PutValue("/CalculateType", (Int32)mCalcType);
            doc.PutValue("/DataTypes", (Int32)mDataTypes);
            doc.PutValue("/VehicleType", (Int32)mVehicleType);
        }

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
