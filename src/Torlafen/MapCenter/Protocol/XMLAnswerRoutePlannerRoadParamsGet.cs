using Torlafen.Utils;
using Torlafen.MapInterface;

namespace Torlafen.MapCenter.Protocol
{
	/// <summary>
	/// XML answer parser for AnswerRoutePlannerRoadParamsGet
	/// </summary>
	public class XMLAnswerRoutePlannerRoadParamsGet : XMLContent
	{
		private XMLRoadParamsArray mRoadParams = new XMLRoadParamsArray("/RoadParams");
		
		/// <summary>
		/// constructor
		/// </summary>
		public XMLAnswerRoutePlannerRoadParamsGet()
			: base( "RoutePlannerRoadParamsGet", QueryType.RoutePlannerRoadParamsGet, false )
		{
		}

		/// <summary>
		/// Load content from XML
		/// </summary>
		/// <param name="doc">source document</param>
		/// <returns>success</returns>
		public override bool Load( Torlafen.Utils.XMLDocSupport doc )
		{
			// The road settings share the /RoadParams path with the route optimizer request, so a
			// loaded list can be reused there.
			if( !base.Load( doc ) )                return false;
			if( !mRoadParams.Load( doc ) )          return false;
			return true;
		}
		
		/// <summary>
		/// Save content to XML
		/// </summary>
		/// <param name="doc">target document</param>
		public override void Save( Torlafen.Utils.XMLDocSupport doc )
		{
			base.Save( doc );
			mRoadParams.Save( doc );
		}

		public XMLRoadParamsArray RoadParams
		{
			get{ return mRoadParams; }
			set{ mRoadParams = value; }
		}
	}
}
