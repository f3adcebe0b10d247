/*
 * Holds the payload of a route optimisation answer. It has the optimised point sequence from
 * /CyclePoints followed by the same route parts as a route calculation answer: polyline, plan
 * entry descriptions, itinerary, road results, bounding rectangle, and total length and time. Load
 * reads the base content and then each part in turn, returning false at the first part that fails;
 * parts read before that one stay filled. Save writes the parts in the same order and converts the
 * two doubles with the UICulture helpers.
 */
using System.Text;
using Torlafen.Utils;
using Torlafen.MapInterface;

namespace Torlafen.MapCenter.Protocol
{
    public class XMLAnswerTorlafenOptimizeRoute : XMLContent
    {
        /// <summary>
        /// The optimised stop sequence under /CyclePoints is the one part this answer has beyond
        /// the route calculation answer, and it is read and written before the polyline.
        /// </summary>
        private XMLOptimizedSequence mSequence = new XMLOptimizedSequence("/CyclePoints");
        private XMLLongLatArray mRepresentation = new XMLLongLatArray("/RouteRepresentation");
        private XMLWideStringArray mPlanEntriesDesc = new XMLWideStringArray("/PlanEntriesDescription");
        private XMLRouteItineraryArray mItinerary = new XMLRouteItineraryArray("/RouteItinerary");
        private XMLRoadResultArray mRoadResults = new XMLRoadResultArray("/RoadResult");
        private XMLPositionRegion mBounds = new XMLPositionRegion("/BoundingRect");
        private double mTotalLength = 0;
        private double mTotalTime = 0;

        public XMLAnswerTorlafenOptimizeRoute()
            : base("TorlafenOptimizeRoute",QueryType.TorlafenOptimizeRoute,false)
        {
        }

        public override bool Load(XMLDocSupport doc)
        {
            if (!base.Load(doc))
                return false;

            if (!mSequence.Load(doc))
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

            // The totals are parsed from strings by Sep2Local, which decides whether the text is
            // acceptable. A false result fails Load after all array parts have already loaded.
            if (!UICulture.Sep2Local(doc.GetString("/TotalLength"), out mTotalLength))
                return false;
            if (!UICulture.Sep2Local(doc.GetString("/TotalTime"), out mTotalTime))
                return false;

            return true;
        }

        public override void Save(XMLDocSupport doc)
        {
            base.Save(doc);
            mSequence.Save(doc);
            mRepresentation.Save(doc);
            mPlanEntriesDesc.Save(doc);
            mItinerary.Save(doc);
            mRoadResults.Save(doc);
            mBounds.Save(doc);

            // Sep2MapCenter converts each double back into the document's number format, so a
            // value that is loaded and saved again passes through both helpers.
            doc.PutValue("/TotalLength",UICulture.Sep2MapCenter(mTotalLength));
            doc.PutValue("/TotalTime",UICulture.Sep2MapCenter(mTotalTime));
        }

        /// <summary>
        /// As with every part property here, the setter swaps the whole object, and the next Load
        /// or Save acts on the new one.
        /// </summary>
        public XMLOptimizedSequence Sequence
        {
            get
            {
                return mSequence;
            }
            set
            {
                mSequence = value;
            }
        }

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

        /// <summary>
        /// Both totals start at zero and keep that value until Load parses them or a setter changes
        /// them.
        /// </summary>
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
