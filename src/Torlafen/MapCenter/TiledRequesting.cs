/*
 * Keeps a map point's tile and pixel-in-tile coordinates alongside its latitude/longitude, filled
 * in by MapTransform.LL2XY. Move shifts the point in pixels, carries any overflow between tiles
 * and recomputes latitude/longitude with XY2LL. TiledRequest just bundles tile, count, offset and
 * progress callback fields.
 */
using System.Drawing;
using Torlafen.MapInterface;

namespace Torlafen.MapCenter
{
  class TiledRequest
  {
    public Point Tile;
    public Size TileCnt;
    public Size Offset;
    public PercentRenderDelegate PercentDone;
  }
  class MapCenterImagePoint : MapImagePoint
  {
    Point mTile;
    Point mPosInTile;

    public MapCenterImagePoint()
      : base()
    {}

    public MapCenterImagePoint(byte zoom, PositionPoint point)
      :base(zoom, point)
    {
      Transform();
    }
    public MapCenterImagePoint(MapImagePoint point)
      : base(point.Zoom, point.Point)
    {
      Transform();
    }

    public override MapImagePoint Move(int dx, int dy)
    {
      // The parameterless constructor skips Transform, so every field is copied by hand below.
      MapCenterImagePoint ret = new MapCenterImagePoint();
      ret.mZoom = this.mZoom;
      ret.mTile = mTile;
      ret.mPosInTile = mPosInTile;
      ret.mPosInTile.X += dx;
      ret.mPosInTile.Y += dy;
      ret.mTile.X += ret.mPosInTile.X / 256;
      ret.mTile.Y += ret.mPosInTile.Y / 256;

      // C# division and remainder truncate toward zero: X = 5 with dx = -10 gives -5, so the tile
      // drops by one and the pixel becomes 251.
      if (ret.mPosInTile.X % 256 < 0)
      {
        ret.mTile.X -= 1;
        ret.mPosInTile.X = 256 + (ret.mPosInTile.X % 256);
      }
      else ret.mPosInTile.X = ret.mPosInTile.X % 256;
      if (ret.mPosInTile.Y % 256 < 0)
      {
        ret.mTile.Y -= 1;
        ret.mPosInTile.Y = 256 + (ret.mPosInTile.Y % 256);
      }
      else ret.mPosInTile.Y = ret.mPosInTile.Y % 256;

      // Moving past tile 0 pins the point to the map's top or left edge.
      if (ret.mTile.X < 0)
      {
        ret.mTile.X = 0;
        ret.mPosInTile.X = 0;
      }
      if (ret.mTile.Y < 0)
      {
        ret.mTile.Y = 0;
        ret.mPosInTile.Y = 0;
      }

      MapTransform.XY2LL(ret.mTile, ret.mPosInTile, mZoom, ref ret.mPoint);
      return ret;
    }

    void Transform()
    {
      MapTransform.LL2XY(mPoint, mZoom, ref mTile, ref mPosInTile);
    }

    public Point Tile
    {
      get { return mTile; }
      set { mTile = value; }
    }
    public Point PosInTile
    {
      get { return mPosInTile; }
      set { mPosInTile = value; }
    }
  }
}
