using System.Text;

using Torlafen.Utils;
using Torlafen.MapInterface;
using Torlafen.MapCenter;

namespace Torlafen.MapCenter.Protocol
{
	/// <summary>
	/// class encapsulates querying XML element RenderTiledMap
	/// </summary>
	public class XMLQueryRenderTiledMap : XMLContent
	{
		private int				mPositionX;
		private int				mPositionY;
		private int				mZoom;
		/// <summary>
		/// Defaults ask for antialiased GIF tiles at position 0, 0 and zoom 0.
		/// </summary>
		private bool			mAntialiasing = true;
		private string			mMimeType    = "image/gif";
		private XMLWideStringArray mLayers = new XMLWideStringArray("/TiledMapLayers");
		
		/// <summary>
		/// constructor
		/// </summary>
		public XMLQueryRenderTiledMap()
			: base( "RenderTiledMap", QueryType.RenderTiledMap, true )
		{
		}

		/// <summary>
		/// Load content from XML
		/// </summary>
		/// <param name="doc">source document</param>
		/// <returns>success</returns>
		public override bool Load( Torlafen.Utils.XMLDocSupport doc )
		{
			if( !base.Load( doc ) )                return false;

			// Only the layer list can fail the load; the mime type, position, zoom and
			// antialiasing values are taken as read.
			mMimeType            = doc.GetString( "/MimeType" );
			mPositionX           = doc.GetInt( "/PositionX" );
			mPositionY           = doc.GetInt( "/PositionY" );
			mZoom                = doc.GetInt( "/Zoom" );
			// Antialiasing sits one level down under /RenderParam, unlike the other fields.
			mAntialiasing        = doc.GetBool("/RenderParam/Antialiasing");
			
			return mLayers.Load(doc);
		}
		
		/// <summary>
		/// Save content to XML
		/// </summary>
		/// <param name="doc">target document</param>
		public override void Save( Torlafen.Utils.XMLDocSupport doc )
		{
			base.Save( doc );
			doc.PutValue( "/MimeType" , mMimeType );
			doc.PutValue( "/PositionX" , mPositionX );
			doc.PutValue( "/PositionY" , mPositionY );
			doc.PutValue( "/Zoom" , mZoom );
			doc.PutValue( "/RenderParam/Antialiasing", mAntialiasing );
			mLayers.Save(doc);
		}
		
		/// <summary>
		/// Format of the returned bitmaps
		/// possible values depends on
		/// XMLAnswerGetAvailableImageFormats
		/// </summary>
		public string MimeType
		{
			get{ return mMimeType; }
			set{ mMimeType = value; } 
		}
		
		/// <summary>
		/// X tile no
		/// </summary>
		public int PositionX
		{
			get{ return mPositionX; }
			set{ mPositionX = value; } 
		}
		
		/// <summary>
		/// Y tile no
		/// </summary>
		public int PositionY
		{
			get{ return mPositionY; }
			set{ mPositionY = value; } 
		}
		
		/// <summary>
		/// Zoom level
		/// </summary>
		public int Zoom
		{
			get{ return mZoom; }
			set{ mZoom = value; } 
		}

		/// <summary>
		/// antialiasing
		/// </summary>
		public bool Antialiasing
		{
			get{ return mAntialiasing;}
			set{ mAntialiasing = value;}
		}
		public XMLWideStringArray Layers
		{
			get
			{
				return mLayers;
			}
			set
			{
				mLayers = value;
			}
		}
	}
}
