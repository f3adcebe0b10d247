/*
 * Describes a degeocoding request that asks for detailed descriptions of map points. Besides the
 * points it carries the map view (altitude, rotation, tilt, projection name and parameters), a
 * query radius, the layers to search, two flags and a maximum number of results. After the base
 * content, Load reads these in the same order Save writes them and returns false at the first
 * array or number that fails; fields read before that point keep their new values. The doubles
 * pass through the UICulture helpers, while strings, flags and the count are read and written
 * directly.
 */
using System;
using System.Text;
using Torlafen.Utils;
using Torlafen.MapInterface;

namespace Torlafen.MapCenter.Protocol
{
    public class XMLQueryTorlafenDegeocodeDetails : XMLContent
    {
        private XMLLongLatArray mMapPoints = new XMLLongLatArray("/MapPoints");
        private XMLWideStringArray mDegeocodeLayers = new XMLWideStringArray("/DegeocodeLayers");
        private double mMapAltitude = 0;
        private double mMapRotation = 0;
        private double mMapTilt = 0;
        /// <summary>
        /// A freshly built request defaults to the Mercator projection with empty parameters, a
        /// query radius of 30.0 and at most one result.
        /// </summary>
        private String mMapProjection = "Mercator";
        private String mMapProjectionParams = "";
        private double mQueryRadius = 30.0;
        private int mMaxElems = 1;
        /// <summary>
        /// Both flags default to false and are written with every request.
        /// </summary>
        private bool mOnlyNamedEntries = false;
        private bool mUseViewVisibility = false;
       

        public XMLQueryTorlafenDegeocodeDetails()
            : base("TorlafenDegeocodeDetails", QueryType.TorlafenDegeocodeDetails,true)
        {
            
        }
        
        public override bool Load(XMLDocSupport doc)
        {
            if (!base.Load(doc))
                return false;

            if (!mMapPoints.Load(doc))
                return false;

            // Altitude, rotation and tilt are parsed from strings by Sep2Local. A value it rejects
            // stops Load before the projection, radius, layers, flags and count are read.
            if (!UICulture.Sep2Local(doc.GetString("/MapAltitude"), out mMapAltitude))
                return false;
            if (!UICulture.Sep2Local(doc.GetString("/MapRotation"), out mMapRotation))
                return false;
            if (!UICulture.Sep2Local(doc.GetString("/MapTilt"), out mMapTilt))
                return false;

            // The projection strings are taken as they are, so the Mercator default is replaced by
            // whatever GetString returns.
            mMapProjection = doc.GetString("/MapProjection");
            mMapProjectionParams = doc.GetString("/MapProjectionParams");


            if (!UICulture.Sep2Local(doc.GetString("/QueryRadius"), out mQueryRadius))
                return false;

            if (!mDegeocodeLayers.Load(doc))
                return false;

            // The flags and the maximum count are read last, after the layers, so a failing layer
            // array leaves them at their previous values.
            mOnlyNamedEntries = doc.GetBool("/OnlyNamedEntries");
            mUseViewVisibility = doc.GetBool("/UseViewVisibility");
            mMaxElems = doc.GetInt("/MaxElems");

            return true;
        }

        public override void Save(XMLDocSupport doc)
        {
            base.Save(doc);

            mMapPoints.Save(doc);

            // Sep2MapCenter writes each double in the document's number format, which is the
            // reverse of Sep2Local in Load.
            doc.PutValue("/MapAltitude",UICulture.Sep2MapCenter(mMapAltitude));
            doc.PutValue("/MapRotation",UICulture.Sep2MapCenter(mMapRotation));
            doc.PutValue("/MapTilt",UICulture.Sep2MapCenter(mMapTilt));
            doc.PutValue("/MapProjection", mMapProjection);
            doc.PutValue("/MapProjectionParams", mMapProjectionParams);

            doc.PutValue("/QueryRadius",UICulture.Sep2MapCenter(mQueryRadius));
            
            mDegeocodeLayers.Save(doc);

            doc.PutValue("/OnlyNamedEntries", mOnlyNamedEntries);
            doc.PutValue("/UseViewVisibility", mUseViewVisibility);
            // The count is always written, so the default of 1 is sent unless the field has been
            // changed.
            doc.PutValue("/MaxElems", mMaxElems);
        }

        public XMLLongLatArray MapPoints
        {
            get
            {
                return mMapPoints;
            }
            set
            {
                mMapPoints = value;
            }
        }

        public XMLWideStringArray DegeocodeLayers
        {
            get
            {
                return mDegeocodeLayers;
            }
            set
            {
                mDegeocodeLayers = value;
            }
        }

        public double QueryRadius
        {
            get
            {
                return mQueryRadius;
            }
            set
            {
                mQueryRadius = value;
            }
        }

        public double MapAltitude
        {
            get
            {
                return mMapAltitude;
            }
            set
            {
                mMapAltitude = value;
            }
        }
      
        public double MapRotation
        {
            get
            {
                return mMapRotation;
            }
            set
            {
                mMapRotation = value;
            }
        }
       
        public double MapTilt
        {
            get
            {
                return mMapTilt;
            }
            set
            {
                mMapTilt = value;
            }
        }

        public string MapProjection
        {
            get
            {
                return mMapProjection;
            }
            set
            {
                mMapProjection = value;
            }
        }

        public string MapProjectionParams
        {
            get
            {
                return mMapProjectionParams;
            }
            set
            {
                mMapProjectionParams = value;
            }
        }

        public bool OnlyNamedEntries
        {
            get
            {
                return mOnlyNamedEntries;
            }
            set
            {
                mOnlyNamedEntries = value;
            }
        }

        public bool UseViewVisibility
        {
            get
            {
                return mUseViewVisibility;
            }
            set
            {
                mUseViewVisibility = value;
            }
        }
       
        /// <summary>
        /// MaxElems has no access modifier, which makes it private to this class, so code outside
        /// cannot change the default of 1 through it.
        /// </summary>
        int MaxElems
        {
            get
            {
                return mMaxElems;
            }
            set
            {
                mMaxElems = value;
            }
        }
    }
}
