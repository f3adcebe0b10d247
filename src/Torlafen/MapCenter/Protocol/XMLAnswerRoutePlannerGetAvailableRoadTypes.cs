using Torlafen.Utils;
using Torlafen.MapInterface;

namespace Torlafen.MapCenter.Protocol
{
	/// <summary>
	/// XML answer parser for AnswerRoutePlannerGetAvailableRoadTypes
	/// </summary>
	public class XMLAnswerRoutePlannerGetAvailableRoadTypes : XMLContent
	{
		private XMLWideStringArray mRoadTypes = new XMLWideStringArray("/RoadTypes");
		
		/// <summary>
		/// constructor
		/// </summary>
		public XMLAnswerRoutePlannerGetAvailableRoadTypes()
			: base( "RoutePlannerGetAvailableRoadTypes", QueryType.RoutePlannerGetAvailableRoadTypes, false )
		{
		}

		/// <summary>
		/// Load content from XML
		/// </summary>
		/// <param name="doc">source document</param>
		/// <returns>success</returns>
		public override bool Load( Torlafen.Utils.XMLDocSupport doc )
		{
			// The road type names come back as a plain string list; the first failing part makes
			// the load false.
			if( !base.Load( doc ) )                return false;
			if( !mRoadTypes.Load( doc ) )          return false;
			return true;
		}
		
		/// <summary>
		/// Save content to XML
		/// </summary>
		/// <param name="doc">target document</param>
		public override void Save( Torlafen.Utils.XMLDocSupport doc )
		{
			base.Save( doc );
			mRoadTypes.Save( doc );
		}
		/// <summary>
		/// Available road types
		/// </summary>
		public XMLWideStringArray RoadTypes
		{
			get{ return mRoadTypes; }
			set{ mRoadTypes = value; }
		}
	}
}
