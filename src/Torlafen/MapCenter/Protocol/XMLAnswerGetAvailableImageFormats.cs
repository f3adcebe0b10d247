using Torlafen.Utils;
using Torlafen.MapInterface;

namespace Torlafen.MapCenter.Protocol
{
	/// <summary>
	/// XML answer parser for AnswerGetAvailableImageFormats
	/// </summary>
	public class XMLAnswerGetAvailableImageFormats : XMLContent
	{
		private XMLWideStringArray  mImageFormats  = new XMLWideStringArray("/ImageFormats" );
		
		/// <summary>
		/// constructor
		/// </summary>
		public XMLAnswerGetAvailableImageFormats()
			: base( "GetAvailableImageFormats", QueryType.GetAvailableImageFormats, false )
		{
		}

		/// <summary>
		/// Load content from XML
		/// </summary>
		/// <param name="doc">source document</param>
		/// <returns>success</returns>
		public override bool Load( Torlafen.Utils.XMLDocSupport doc )
		{
			// The answer holds only the format list; its strings are the values that a tile render
			// request may use as MimeType.
			if( !base.Load( doc ) )                return false;
			return mImageFormats.Load( doc );
		}
		
		/// <summary>
		/// Save content to XML
		/// </summary>
		/// <param name="doc">target document</param>
		public override void Save( Torlafen.Utils.XMLDocSupport doc )
		{
			base.Save( doc );
			mImageFormats.Save( doc );
		}

		/// <summary>
		/// Returned image formats
		/// </summary>
		public XMLWideStringArray ImageFormats
		{
			get{ return mImageFormats; }
			set{ mImageFormats = value; }
		}
	}
}
