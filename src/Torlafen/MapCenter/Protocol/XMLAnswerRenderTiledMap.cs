using System;
using System.Drawing;
using System.Collections.Generic;


using Torlafen.Utils;
using Torlafen.MapInterface;
using Torlafen.MapCenter;

namespace Torlafen.MapCenter.Protocol
{
	/// <summary>
	/// XML answer parser for AnswerRenderTiledMap
	/// </summary>
	public class XMLAnswerRenderTiledMap : XMLContent
	{
		private int                 mTilesX;
		private int                 mTilesY;
		private List<Bitmap>        mList = new List<Bitmap>();
		
		/// <summary>
		/// constructor
		/// </summary>
		public XMLAnswerRenderTiledMap()
			: base( "RenderTiledMap", QueryType.RenderTiledMap, false )
		{
		}
		
		/// <summary>
		/// Load content from XML
		/// </summary>
		/// <param name="doc">source document</param>
		/// <returns>success</returns>
		public override bool Load( Torlafen.Utils.XMLDocSupport doc )
		{
			// The tile counts are read before the bitmaps, and only the base part and the bitmap
			// step can fail the load.
			if( !base.Load( doc ) )                return false;
			mTilesX = doc.GetInt( "/TilesX" );
			mTilesY = doc.GetInt( "/TilesY" );
			return LoadBitmaps(doc);
		}
		
		/// <summary>
		/// Save content to XML
		/// </summary>
		/// <param name="doc">target document</param>
		public override void Save( Torlafen.Utils.XMLDocSupport doc )
		{
			base.Save( doc );
			// Both tile counts are written under /TilesX and /TilesY, where Load reads them back.
			doc.PutValue( "/TilesX" , mTilesX );
			doc.PutValue( "/TilesY" , mTilesY );
			SaveBitmaps(doc);
		}

		private bool LoadBitmaps(Torlafen.Utils.XMLDocSupport doc)
		{
			// The list is cleared first, so a second load replaces the bitmaps and does not add to
			// them.
			mList.Clear();

			System.Xml.XmlNodeList nodelist = doc.SelectNodes( "/BitmapImages/ITEM" );

			foreach( System.Xml.XmlNode n in nodelist )
			{
				// Only items whose first child is a CDATA section become bitmaps; other items are
				// skipped and do not stop the load.
				if( n.FirstChild.NodeType == System.Xml.XmlNodeType.CDATA )
				{
					// The CDATA text is base64 and decodes to the image bytes; the stream is kept
					// open because Bitmap reads from it after it is built.
					byte[] barr = System.Convert.FromBase64String(n.FirstChild.Value);
					System.IO.MemoryStream ms = new System.IO.MemoryStream(barr);
					mList.Add(new Bitmap(ms));
				}
			}

			return true;
		}

		private void SaveBitmaps(Torlafen.Utils.XMLDocSupport doc)
		{
			System.Xml.XmlNode parent = doc.SelectSingleNode("/BitmapImages");
			// An existing /BitmapImages node is emptied before writing, so repeat saves do not
			// pile up old items.
			if(parent == null) parent = doc.CreateNode("/BitmapImages");
			else parent.RemoveAll();

			foreach(Bitmap b in mList)
			{
				System.IO.MemoryStream ms = new System.IO.MemoryStream();
				// Every bitmap is written as GIF, whatever format it came in.
				b.Save(ms, System.Drawing.Imaging.ImageFormat.Gif);
				string val = System.Convert.ToBase64String(ms.ToArray());
				System.Xml.XmlNode chnode = doc.CreateNode(parent, System.Xml.XmlNodeType.Element, "ITEM");
				doc.CreateCDATASection(chnode, val);
			}
		}
		
		/// <summary>
		/// Number of tiles in X direction
		/// </summary>
		public int TilesX
		{
			get{ return mTilesX; }
			set{ mTilesX = value; }
		}
		/// <summary>
		/// Number of tiles in Y direction
		/// </summary>
		public int TilesY
		{
			get{ return mTilesY; }
			set{ mTilesY = value; }
		}
		/// <summary>
		/// Bitmap list
		/// </summary>
		public List<Bitmap> BitmapList
		{
			get{ return mList; }
			set{ mList = value; }
		}
	}
}
