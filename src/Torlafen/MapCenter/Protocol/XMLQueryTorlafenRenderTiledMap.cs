/*
 * Defines the tiled map rendering request and its answer. The request sends a zoom level and an
 * array of tiles under /Tiles. The answer carries rendered tiles, each stored under
 * /BitmapImages/ITEM as a PosX/PosY position and a Base64 GIF image in a CDATA section. Load
 * decodes every item into a MapTile with a bitmap and returns false at the first item whose Tile
 * child is not CDATA; Save rebuilds the whole /BitmapImages element from the tile list. The
 * internal constructors let subclasses reuse this format under another query name and type.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Torlafen.Utils;

namespace Torlafen.MapCenter.Protocol
{
    public class XMLQueryTorlafenRenderTiledMap : XMLContent
    {
        private int mZoom;
        private XMLTilesArray mTiles = new XMLTilesArray("/Tiles");

        internal XMLQueryTorlafenRenderTiledMap(string queryName, QueryType queryType)
            : base(queryName, queryType, true)
        {
        }

        public XMLQueryTorlafenRenderTiledMap()
            : this("TorlafenRenderTiledMap", QueryType.TorlafenRenderTiledMap)
        {
        }

        public override bool Load(XMLDocSupport doc)
        {
            if (!base.Load(doc))
                return false;


            // The zoom is read without a check, so Load's result depends only on the base content
            // and the tile array.
            mZoom = doc.GetInt("/Zoom");

            return mTiles.Load(doc);
        }

        public override void Save(XMLDocSupport doc)
        {
            base.Save(doc);

            doc.PutValue("/Zoom", mZoom);
            mTiles.Save(doc);
        }

        public int Zoom
        {
            get
            {
                return mZoom;
            }
            set
            {
                mZoom = value;
            }
        }

        public XMLTilesArray Tiles
        {
            get
            {
                return mTiles;
            }
            set
            {
                mTiles = value;
            }
        }
    }

    public class XMLAnswerTorlafenRenderTiledMap : XMLContent
    {
        private List<MapInterface.MapTile> mList = new List<MapInterface.MapTile>();

        internal XMLAnswerTorlafenRenderTiledMap(string queryName, QueryType queryType)
            : base(queryName, queryType, false)
        {
        }

        /// <summary>
        /// Calls the base constructor directly rather than going through the internal constructor,
        /// but both make the same base call with false.
        /// </summary>
        public XMLAnswerTorlafenRenderTiledMap()
            : base("TorlafenRenderTiledMap", QueryType.TorlafenRenderTiledMap, false)
        {
        }

        public override bool Load(XMLDocSupport doc)
        {
            if (!base.Load(doc))
                return false;

            return LoadBitmaps(doc);
        }

        public override void Save(XMLDocSupport doc)
        {
            base.Save(doc);
            SaveBitmaps(doc);
        }

        private bool LoadBitmaps(XMLDocSupport doc)
        {
            // The list is cleared first, so a second Load replaces the tiles instead of appending
            // to them. On a false return the list holds only the items decoded before the failing
            // one.
            mList.Clear();
            XmlNodeList tiles = doc.SelectNodes("/BitmapImages/ITEM");

            foreach (XmlNode node in tiles)
            {
                MapInterface.MapTile currentTile = new global::Torlafen.MapInterface.MapTile();

                XmlNode xCoord = node.SelectSingleNode("Position/PosX");
                XmlNode yCoord = node.SelectSingleNode("Position/PosY");
                currentTile.Position = new System.Drawing.Point();
                // Convert.ToInt32 parses the coordinate text, so "3" becomes 3, and text that is
                // not an integer throws instead of making Load return false.
                currentTile.Position.X = Convert.ToInt32(xCoord.InnerText);
                currentTile.Position.Y = Convert.ToInt32(yCoord.InnerText);


                XmlNode base64Image = node.SelectSingleNode("Tile");

                if (base64Image.FirstChild.NodeType == XmlNodeType.CDATA)
                {
                    // Convert.FromBase64String throws on malformed text rather than returning
                    // false.
                    byte[] arrImage = Convert.FromBase64String(base64Image.FirstChild.Value);
                    System.IO.MemoryStream mStream = new System.IO.MemoryStream(arrImage);

                    currentTile.MapImage = new System.Drawing.Bitmap(mStream);
                    
                }
                else
                    return false;


                mList.Add(currentTile);
            }

            return true;
        }

        private void SaveBitmaps(XMLDocSupport doc)
        {
            XmlNode node = doc.SelectSingleNode("/BitmapImages");
            // Existing items are removed so that the saved element reflects only the current list.
            if (node == null)
                node = doc.CreateNode("/BitmapImages");
            else
                node.RemoveAll();

            foreach (MapInterface.MapTile tile in mList)
            {
                XmlNode itemNode = doc.CreateNode(node, XmlNodeType.Element, "ITEM");
                XmlNode positionNode = doc.CreateNode(itemNode, XmlNodeType.Element, "Position");
                doc.CreateNode(positionNode, XmlNodeType.Element, "PosX", tile.Position.X.ToString());
                doc.CreateNode(positionNode, XmlNodeType.Element, "PosY", tile.Position.Y.ToString());
                XmlNode base64Image = doc.CreateNode(itemNode, XmlNodeType.Element, "Tile");
                System.IO.MemoryStream mStream = new System.IO.MemoryStream();
                // Every tile is re-encoded as GIF, whatever format it was loaded from, and then
                // Base64-encoded into the Tile CDATA section.
                tile.MapImage.Save(mStream, System.Drawing.Imaging.ImageFormat.Gif);

                string base64 = Convert.ToBase64String(mStream.ToArray());
                doc.CreateCDATASection(base64Image,base64);
            }
        }

        /// <summary>
        /// The setter replaces the list object, and LoadBitmaps clears and fills whichever list is
        /// held when it runs.
        /// </summary>
        public List<Torlafen.MapInterface.MapTile> Tiles
        {
            get
            {
                return mList;
            }
            set
            {
                mList = value;
            }
        }
    }
}
