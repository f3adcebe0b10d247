/*
 * Holds the DegeocodeAtPoint answer: four area names and a zip code as plain strings, plus seven
 * named-point or named-road arrays, each bound to its own XML path. Load checks the document
 * through the base class and then fills the strings and the arrays. Save writes the same items
 * back in the same order. GetPointDesc copies whatever is currently loaded into a new
 * PointDescriptionDet.
 */
using System.Text;

using Torlafen.Utils;
using Torlafen.MapInterface;

namespace Torlafen.MapCenter.Protocol
{
	/// <summary>
	/// XML answer parser for AnswerDegeocodeAtPoint
	/// </summary>
	public class XMLAnswerDegeocodeAtPoint : XMLContent
	{
		private string mAreaName0;
		private string mAreaName1;
		private string mAreaName2;
		private string mAreaName3;
		private string mZip;           // Zip code

		private XMLNamedPointArray mCities     			= new XMLNamedPointArray( "/City", false, false );
		private XMLNamedRoadArray  mRoads      			= new XMLNamedRoadArray( "/Road" );
		private XMLNamedRoadArray  mInternationalRoads  = new XMLNamedRoadArray( "/InternationalRoad" );
		private XMLNamedRoadArray  mStreets    			= new XMLNamedRoadArray( "/Street" );
		private XMLNamedPointArray mNaturals   			= new XMLNamedPointArray( "/Natural", true, false );
		private XMLNamedPointArray mOtherMapElements   	= new XMLNamedPointArray( "/OtherMapElements", true, false );
		private XMLNamedPointArray mDatabaseElements   	= new XMLNamedPointArray( "/DatabaseElements", true, true );
		
        
		/// <summary>
		/// constructor
		/// </summary>
		public XMLAnswerDegeocodeAtPoint()
			: base( "DegeocodeAtPoint", QueryType.DegeocodeAtPoint, false )
		{
		}
		
		/// <summary>
		/// Load content from XML
		/// </summary>
		/// <param name="doc">source document</param>
		/// <returns>success</returns>
		public override bool Load( Torlafen.Utils.XMLDocSupport doc )
		{
			// The base class must accept the document first; if it refuses, no field of this
			// object is touched.
			if( !base.Load( doc ) )                return false;

			mAreaName0                     = doc.GetString("/AreaName0");
			mAreaName1                     = doc.GetString("/AreaName1");
			mAreaName2                     = doc.GetString("/AreaName2");
			mAreaName3                     = doc.GetString("/AreaName3");
			mZip                           = doc.GetString("/Zip");

			// The arrays load in a fixed order and Load stops at the first one that fails. By then
			// the five strings and any earlier arrays are already replaced, so a false result can
			// leave the object partly updated.
			if( !mCities.Load( doc ) )                return false;
			if( !mRoads.Load( doc ) )                 return false;
			if( !mInternationalRoads.Load( doc ) )    return false;
			if( !mStreets.Load( doc ) )               return false;
			if( !mNaturals.Load( doc ) )              return false;
			if( !mOtherMapElements.Load( doc ) )      return false;
			if( !mDatabaseElements.Load( doc ) )      return false;

			return true;
		}
		
		/// <summary>
		/// Save content to XML
		/// </summary>
		/// <param name="doc">target document</param>
		public override void Save( Torlafen.Utils.XMLDocSupport doc )
		{
			// Save mirrors Load: the same paths are written in the same sequence, so a saved
			// document can be loaded back into another instance.
			base.Save( doc );

			doc.PutValue( "/AreaName0", mAreaName0 );
			doc.PutValue( "/AreaName1", mAreaName1 );
			doc.PutValue( "/AreaName2", mAreaName2 );
			doc.PutValue( "/AreaName3", mAreaName3 );
			doc.PutValue( "/Zip", mZip );

			mCities.Save( doc );
			mRoads.Save( doc );
			mInternationalRoads.Save( doc );
			mStreets.Save( doc );
			mNaturals.Save( doc );
			mOtherMapElements.Save( doc );
			mDatabaseElements.Save( doc );
		}

		/// <summary>
		/// convert loaded XML content to a point description
		/// </summary>
		public PointDescriptionDet GetPointDesc()
		{
			// A fresh PointDescriptionDet is built on each call. Calling GetPointDesc twice
			// therefore yields two separate objects whose lists do not pile up entries from both
			// calls.
			PointDescriptionDet pDesc = new PointDescriptionDet();

			pDesc.AreaName0 = mAreaName0;
			pDesc.AreaName1 = mAreaName1;
			pDesc.AreaName2 = mAreaName2;
			pDesc.AreaName3 = mAreaName3;
			pDesc.Zip = mZip;

			// Each array's list is appended with AddRange onto the matching list of the new
			// description. City, natural, other and database entries come from NamedPointsList,
			// while road, international road and street entries come from RoadPointsList.
			pDesc.Cities.AddRange( mCities.NamedPointsList );
			pDesc.Roads.AddRange( mRoads.RoadPointsList );
			pDesc.InternationalRoads.AddRange( mInternationalRoads.RoadPointsList );
			pDesc.Streets.AddRange( mStreets.RoadPointsList );
			pDesc.Naturals.AddRange( mNaturals.NamedPointsList );
			pDesc.OtherMapElements.AddRange( mOtherMapElements.NamedPointsList );
			pDesc.DatabaseElements.AddRange( mDatabaseElements.NamedPointsList );

			return pDesc;
		}
	}
}
