/*
 * Holds the payload of a route calculation answer: the route polyline, plan entry descriptions,
 * itinerary, road results, bounding rectangle, and total length and time. Load reads the base
 * content and then each part in a fixed order, stopping at the first part that fails, so parts
 * read before the failure stay filled after a false return. Save writes the same parts in the same
 * order. Both doubles pass through UICulture helpers that convert between the local number format
 * and the format used in the document.
 */
using System.Text;
using Torlafen.Utils;
using Torlafen.MapInterface;

namespace Torlafen.MapCenter.Protocol
{
    public class XMLAnswerTorlafenCalculateRoute : XMLContent
    {
        /// <summary>
        /// Each part object is constructed with its element path. A replacement assigned through a
        /// setter brings its own path along.
        /// </summary>
        private XMLLongLatArray mRepresentation = new XMLLongLatArray("/RouteRepresentation");
        private XMLWideStringArray mPlanEntriesDesc = new XMLWideStringArray("/PlanEntriesDescription");
        private XMLRouteItineraryArray mItinerary = new XMLRouteItineraryArray("/RouteItinerary");
        private XMLRoadResultArray mRoadResults = new XMLRoadResultArray("/RoadResult");
        private XMLPositionRegion mBounds = new XMLPositionRegion("/BoundingRect");
        private double mTotalLength = 0;
        private double mTotalTime = 0;

        public XMLAnswerTorlafenCalculateRoute()
            : base("TorlafenCalculateRoute",QueryType.TorlafenCalculateRoute,false)
        {
            
        }

        public override bool Load(XMLDocSupport doc)
        {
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

            // The totals are read as strings and converted by Sep2Local. A value it cannot convert
            // makes Load fail after every array part has already loaded.
            if (!UICulture.Sep2Local(doc.GetString("/TotalLength"), out mTotalLength))
                return false;
            if (!UICulture.Sep2Local(doc.GetString("/TotalTime"), out mTotalTime))
                return false;

            return true;
        }

        public override void Save(XMLDocSupport doc)
        {
            base.Save(doc);
            mRepresentation.Save(doc);
            mPlanEntriesDesc.Save(doc);
            mItinerary.Save(doc);
            mRoadResults.Save(doc);
            mBounds.Save(doc);
            
            // Sep2MapCenter formats each double for the document and is the counterpart of
            // Sep2Local in Load.
            doc.PutValue("/TotalLength",UICulture.Sep2MapCenter(mTotalLength));
            doc.PutValue("/TotalTime",UICulture.Sep2MapCenter(mTotalTime));
        }

        /// <summary>
        /// The setters replace the part objects outright, and Load and Save act on whichever object
        /// is held at the time.
        /// </summary>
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

    }
}
