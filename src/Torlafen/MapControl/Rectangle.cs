/*
 * Small value holders for map geometry. Res is a pixel width and height, Tile a tile's column and
 * row, TilePoint a tile plus a pixel offset inside it and a zoom level, and GlobalTilePos a tile
 * at a zoom with a cache-presence flag. Tile, TilePoint and GlobalTilePos define value equality
 * with matching hash codes, so they can key hash-based collections. Tile can also be parsed from a
 * cache file name.
 */
using System;

namespace Torlafen.MapControl
{
    public class Res
    {
        public int X, Y;

        public void SetRes(int x, int y)
        {
            X = x;
            Y = y;
        }
    }

    [Serializable]
    public class Tile
    {
        public int X;
        public int Y;

        public Tile(int x, int y)
        {
            this.X = x;
            this.Y = y;
        }

        public Tile()
        {}

        public override bool Equals(object obj)
        {
            // obj must be null or a Tile; the direct cast throws for any other type.
            Tile t = (Tile)obj;
            if (t == null)
                return false;
            if (this.X != t.X)
                return false;
            if (this.Y != t.Y)
                return false;

            return true;
        }

        public override int GetHashCode()
        {
            // XOR is symmetric, so (1,2) and (2,1) share a hash, while Equals still tells them
            // apart.
            return this.X ^ this.Y;
        }

        /// <summary>
        /// Parses names of the form X{sep}Y; e.g. "12x34" with sep "x" gives X 12 and Y 34. Returns
        /// false when the separator is missing or at position 0, or when either part is not an
        /// integer. If only Y fails, X has already been overwritten.
        /// </summary>
        public bool SetTile(string fName, string sep)
        {
            int pos = fName.IndexOf(sep);
            if (pos <= 0)
                return false;
            string sX = fName.Substring(0, pos);    // pobranie sX
            // Everything after the first separator becomes Y, so "12x34.gif" fails to parse.
            string sY = fName.Substring(pos + sep.Length,
                        (fName.Length - (pos + sep.Length)));   // pobranie sY
            //zamiana na int
            try
            {
                this.X = Convert.ToInt32(sX);
                this.Y = Convert.ToInt32(sY);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// Informacja o konkretnym miejscu na mapie.
    /// </summary>
    /// <remarks>
    /// Struktura odpowiadająca miejscu na mapie. Informacja anie
    /// tylko o konkretnym kwadracie mapy, ale też położeniu
    /// wewnątrz kwadratu i poziomie zbliżenia, na którym xTile
    /// i yTile należy interpretować.
    /// </remarks>
    public class TilePoint
    {
        public int XTile;
        public int YTile;
        public int XPos;
        public int YPos;
        public int Zoom;

        public TilePoint()
        { }

        public TilePoint(int x, int y)
        {
            this.XTile = x;
            this.YTile = y;
            this.XPos = 0;
            this.YPos = 0;
            this.Zoom = 0;
        }
        /// <summary>
        /// replikuje t.
        /// </summary>
        /// <param name="t"></param>
        public TilePoint(TilePoint t)
        {
            this.XTile = t.XTile;
            this.YTile = t.YTile;
            this.XPos = t.XPos;
            this.YPos = t.YPos;
            this.Zoom = t.Zoom;
        }

        public TilePoint(int x, int y, int px, int py, int z)
        {
            this.XTile = x;
            this.YTile = y;
            this.XPos = px;
            this.YPos = py;
            this.Zoom = z;
        }

        public void SetTilePoint(Double x, Double y, Double px, Double py, int z)
        {
            // The casts truncate toward zero, so 3.9 becomes 3 and -0.5 becomes 0.
            this.XTile = (int)x;
            this.YTile = (int)y;
            this.XPos = (int)px;
            this.YPos = (int)py;
            this.Zoom = z;
        }

        public void SetTilePoint(TilePoint p)
        {
            this.XTile = p.XTile;
            this.YTile = p.YTile;
            this.XPos = p.XPos;
            this.YPos = p.YPos;
            this.Zoom = p.Zoom;
        }

        public override bool Equals(object obj)
        {
            // As in Tile.Equals, obj must be null or a TilePoint, or the cast throws.
            TilePoint tp = (TilePoint)obj;

            if (tp == null)
                return false;
            if (this.XPos != tp.XPos)
                return false;
            if (this.XTile != tp.XTile)
                return false;
            if (this.YPos != tp.YPos)
                return false;
            if (this.YTile != tp.YTile)
                return false;
            if (this.Zoom != tp.Zoom)
                return false;

            return true;
        }

        public override int GetHashCode()
        {
            // Combines all five fields with multiplier 31; unchecked lets the result wrap on
            // overflow instead of throwing.
            return unchecked((((XTile * 31 + YTile) * 31 + XPos) * 31 + YPos) * 31 + Zoom);
        }

        public override string ToString()
        {
            return "XTile: " + XTile + "   YTile: " + YTile + "   XPos: " + XPos + "   YPos: " + YPos + "   Zoom: " + Zoom;
        }
    }

    public class GlobalTilePos : IEquatable<GlobalTilePos>
    {
        public int XTile;
        public int YTile;
        public int Zoom;
        public bool ExistInCache;

        public GlobalTilePos()
        { }

        public GlobalTilePos(GlobalTilePos t)
        {
            this.XTile = t.XTile;
            this.YTile = t.YTile;
            this.Zoom = t.Zoom;
            this.ExistInCache = t.ExistInCache;
        }

        public GlobalTilePos(int xTile, int yTile, int zoom)
        {
            this.XTile = xTile;
            this.YTile = yTile;
            this.Zoom = zoom;
        }

        #region IEquatable<GlobalTilePos> Members

        /// <summary>
        /// Equality covers Zoom, XTile and YTile only; ExistInCache is ignored, so a cached and an
        /// uncached entry for the same tile compare equal.
        /// </summary>
        public bool Equals(GlobalTilePos other)
        {
            if (other == null)
                return false;

            if (this.Zoom != other.Zoom)
                return false;
            if (this.XTile != other.XTile)
                return false;
            if (this.YTile != other.YTile)
                return false;

            return true;
        }

        public override int GetHashCode()
        {
            // Uses the same three fields as Equals, so equal positions always get equal hashes.
            return this.Zoom ^ this.XTile ^ this.YTile;
        }

        #endregion
    }
}
