using Torlafen.Utils;
using Torlafen.MapInterface;

namespace Torlafen.MapCenter.Protocol
{
	/// <summary>
	/// XML answer parser for AnswerGetTiledMapLayers
	/// </summary>
	public class XMLAnswerGetTiledMapLayers : XMLContent
	{
		/// <summary>
		/// Reads and writes under /TiledMapLayers, the same path a render request uses for its
		/// Layers.
		/// </summary>
		XMLWideStringArray mLayers = new XMLWideStringArray("/TiledMapLayers" );
		
		/// <summary>
		/// constructor
		/// </summary>
		public XMLAnswerGetTiledMapLayers()
			: base( "GetTiledMapLayers", QueryType.GetTiledMapLayers, false )
		{
		}
		
		/// <summary>
		/// Load content from XML
		/// </summary>
		/// <param name="doc">source document</param>
		/// <returns>success</returns>
		public override bool Load( Torlafen.Utils.XMLDocSupport doc )
		{
			// The tiled layer list is the only content past the base, so its result is the load
			// result.
			if( !base.Load( doc ) )                return false;
			return mLayers.Load( doc );
		}
		
		/// <summary>
		/// Save content to XML
		/// </summary>
		/// <param name="doc">target document</param>
		public override void Save( Torlafen.Utils.XMLDocSupport doc )
		{
			base.Save( doc );
			mLayers.Save( doc );
		}

		public XMLWideStringArray Layers
		{
			get{ return mLayers; }
			set{ mLayers = value; }
		}
	}
}
