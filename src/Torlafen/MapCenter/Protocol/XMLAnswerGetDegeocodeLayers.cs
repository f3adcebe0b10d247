using Torlafen.Utils;
using Torlafen.MapInterface;

namespace Torlafen.MapCenter.Protocol
{
	/// <summary>
	/// XML answer parser for AnswerGetDegeocodeLayers
	/// </summary>
	public class XMLAnswerGetDegeocodeLayers : XMLContent
	{
		XMLWideStringArray mLayers = new XMLWideStringArray("/DegeocodeLayers" );
		
		/// <summary>
		/// constructor
		/// </summary>
		public XMLAnswerGetDegeocodeLayers()
			: base( "GetDegeocodeLayers", QueryType.GetDegeocodeLayers, false )
		{
		}

		/// <summary>
		/// Load content from XML
		/// </summary>
		/// <param name="doc">source document</param>
		/// <returns>success</returns>
		public override bool Load( Torlafen.Utils.XMLDocSupport doc )
		{
			// Loads the layer names that a degeocode query may place in its DegeocodeLayers list.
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
