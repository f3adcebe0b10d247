/*
 * Builds and parses the DegeocodeAtPoint query: a middle point, a point to look up, a layer list,
 * map altitude, rotation, tilt and projection, a query radius, two flags and an element limit,
 * each under its own XML path. Save converts the four doubles with UICulture.Sep2MapCenter, and
 * Load parses them back with UICulture.Sep2Local. Load returns false at the first point, number or
 * layer list that fails.
 */
using System.Text;

using Torlafen.Utils;
using Torlafen.MapInterface;

namespace Torlafen.MapCenter.Protocol
{
	/// <summary>
	/// class encapsulates querying XML element DegeocodeAtPoint
	/// </summary>
	public class XMLQueryDegeocodeAtPoint : XMLContent
	{
		private XMLLongLatPoint   mMiddlePoint     = new XMLLongLatPoint( "/MiddlePoint" );
		private XMLLongLatPoint   mDegeocodePoint  = new XMLLongLatPoint( "/DegeocodePoint" );
		private XMLWideStringArray mDegeocodeLayers = new XMLWideStringArray( "/DegeocodeLayers" );
		
		/// <summary>
		/// These defaults only matter for an object that is filled by hand and then saved. Load
		/// overwrites every one of them.
		/// </summary>
		private double            mMapAltitude     = 0;
		private double            mMapRotation     = 0;
		private double            mMapTilt         = 0;
		private string			  mMapProjection       = "Mercator";
		private string			  mMapProjectionParams = "";
		/// <summary>
		/// With nothing set, Save sends a radius of 30, projection "Mercator" with empty
		/// parameters, and zero altitude, rotation and tilt.
		/// </summary>
		private double            mQueryRadius     = 30;
		/// <summary>
		/// The default of 1 goes out as /MaxElems whenever the caller never changes it.
		/// </summary>
		private int				mMaxElems		   = 1;
		private bool              mOnlyNamedEntries = false;
		private bool              mUseViewVisibility = false;
	
		/// <summary>
		/// constructor
		/// </summary>
		public XMLQueryDegeocodeAtPoint()
			: base( "DegeocodeAtPoint", QueryType.DegeocodeAtPoint, true )
		{
		}
		/// <summary>
		/// Queried midlepoint
		/// </summary>
		public XMLLongLatPoint MiddlePoint
		{
			get{ return mMiddlePoint; }
			set{ mMiddlePoint = value; }
		}
		/// <summary>
		/// DegeoCode point
		/// </summary>
		public XMLLongLatPoint DegeocodePoint
		{
			get{ return mDegeocodePoint; }
			set{ mDegeocodePoint = value; } 
		}
		/// <summary>
		/// List of DeGeoCode layers
		/// </summary>
		public XMLWideStringArray DegeocodeLayers
		{
			get{ return mDegeocodeLayers; }
			set{ mDegeocodeLayers = value; } 
		}
		/// <summary>
		/// Radius
		/// </summary>
		public double QueryRadius
		{
			get{ return mQueryRadius; }
			set{ mQueryRadius = value; } 
		}
		/// <summary>
		/// Map Altitude
		/// </summary>
		public double MapAltitude
		{
			get{ return mMapAltitude; }
			set{ mMapAltitude = value; }
		}
		/// <summary>
		/// Map Rotation
		/// </summary>
		public double MapRotation
		{
			get{ return mMapRotation; }
			set{ mMapRotation = value; }
		}
		/// <summary>
		/// Map Tilt
		/// </summary>
		public double MapTilt
		{
			get{ return mMapTilt; }
			set{ mMapTilt = value; }
		}
		/// <summary>
		/// Map Projection
		/// </summary>
		public string MapProjection
		{
			get{ return mMapProjection; }
			set{ mMapProjection = value; }
		}
		/// <summary>
		/// Map Projection parameters
		/// </summary>
		public string MapProjectionParams
		{
			get{ return mMapProjectionParams; }
			set{ mMapProjectionParams = value; }
		}
		/// <summary>
		/// OnlyNamedEntries
		/// </summary>
		public bool OnlyNamedEntries
		{
			get{ return mOnlyNamedEntries; }
			set{ mOnlyNamedEntries = value; } 
		}
		/// <summary>
		/// UseViewVisibility
		/// </summary>
		public bool UseViewVisibility
		{
			get{ return mUseViewVisibility; }
			set{ mUseViewVisibility = value; } 
		}
		/// <summary>
		/// Maximal number of elements
		/// </summary>
		int MaxElems
		{
			// MaxElems carries no access modifier, so it is private. Outside this class, the
			// element limit changes only through Load.
			get{ return mMaxElems; }
			set{ mMaxElems = value; } 
		}


		/// <summary>
		/// Load content from XML
		/// </summary>
		/// <param name="doc">source document</param>
		/// <returns>success</returns>
		public override bool Load( Torlafen.Utils.XMLDocSupport doc )
		{
			// Both points load before any number, so a bad point fails Load before the map values
			// are touched.
			if( !base.Load( doc ) )                return false;
			if( !mMiddlePoint.Load( doc ) )        return false;
			if( !mDegeocodePoint.Load( doc ) )     return false;
			// Sep2Local writes its out argument even when it reports failure, so mMapAltitude is
			// already overwritten when Load returns false here. The same holds for rotation, tilt
			// and radius.
			if (!UICulture.Sep2Local(doc.GetString("/MapAltitude"), out mMapAltitude)) return false;
			if (!UICulture.Sep2Local(doc.GetString("/MapRotation"), out mMapRotation)) return false;
			if (!UICulture.Sep2Local(doc.GetString("/MapTilt"), out mMapTilt)) return false;
			// The projection strings are taken as GetString returns them, with no success test.
			mMapProjection          = doc.GetString("/MapProjection");
			mMapProjectionParams    = doc.GetString("/MapProjectionParams");
			if (!UICulture.Sep2Local(doc.GetString("/QueryRadius"), out mQueryRadius)) return false;
			if( !mDegeocodeLayers.Load( doc ) )    return false;
			// The two flags and the element limit are read with no success test. Once the layer
			// list loads, Load returns true.
			mOnlyNamedEntries       = doc.GetBool("/OnlyNamedEntries");			
			mUseViewVisibility      = doc.GetBool("/UseViewVisibility");			
			mMaxElems				= doc.GetInt("/MaxElems");
			return true;
		}
		
		/// <summary>
		/// Save content to XML
		/// </summary>
		/// <param name="doc">target document</param>
		public override void Save( Torlafen.Utils.XMLDocSupport doc )
		{
			base.Save( doc );
			mMiddlePoint.Save( doc );
			mDegeocodePoint.Save( doc );
			// Each double goes through Sep2MapCenter before PutValue. The written form is
			// therefore what Load's Sep2Local has to parse back.
			doc.PutValue("/MapAltitude", UICulture.Sep2MapCenter(mMapAltitude));
			doc.PutValue("/MapRotation", UICulture.Sep2MapCenter(mMapRotation));
			doc.PutValue("/MapTilt", UICulture.Sep2MapCenter(mMapTilt));
			doc.PutValue("/MapProjection" , mMapProjection);
			doc.PutValue("/MapProjectionParams" , mMapProjectionParams);
			doc.PutValue("/QueryRadius", UICulture.Sep2MapCenter(mQueryRadius));
			mDegeocodeLayers.Save( doc );
			doc.PutValue( "/OnlyNamedEntries" , mOnlyNamedEntries );
			doc.PutValue( "/UseViewVisibility" , mUseViewVisibility );
			doc.PutValue( "/MaxElems" , mMaxElems );
		}
	}
}
