using Torlafen.Utils;
using Torlafen.MapInterface;

namespace Torlafen.MapCenter.Protocol
{
	/// <summary>
	/// XML answer parser for AnswerGetProjections
	/// </summary>
	public class XMLAnswerGetProjections : XMLContent
	{
		private XMLWideStringArray  mProjections  = new XMLWideStringArray("/Projections" );
		
		/// <summary>
		/// constructor
		/// </summary>
		public XMLAnswerGetProjections()
			: base( "GetProjections", QueryType.GetProjections, false )
		{
		}
		
		/// <summary>
		/// Load content from XML
		/// </summary>
		/// <param name="doc">source document</param>
		/// <returns>success</returns>
		public override bool Load( Torlafen.Utils.XMLDocSupport doc )
		{
			// Projection names read here are the values a degeocode query may set as
			// MapProjection.
			if( !base.Load( doc ) )                return false;
			return mProjections.Load( doc );
		}
		
		/// <summary>
		/// Save content to XML
		/// </summary>
		/// <param name="doc">target document</param>
		public override void Save( Torlafen.Utils.XMLDocSupport doc )
		{
			base.Save( doc );
			mProjections.Save( doc );
		}

		public XMLWideStringArray Projections
		{
			get{ return mProjections; }
			set{ mProjections = value; }
		}
	}
}
