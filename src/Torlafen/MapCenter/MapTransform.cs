/*
 * Converts between latitude/longitude in degrees and spherical Mercator tile coordinates with
 * 256-pixel tiles, where the world at a zoom level is TileSize << zoom pixels wide. XY2LL and
 * LL2XY are inverses of each other, up to the flooring to whole pixels.
 */
using System;
using System.Drawing;

namespace Torlafen.MapCenter
{
  public static class MapTransform
  {
    internal const int TileSize = 256;

    public static void XY2LL(Point tile, Point posInTile, byte zoom, ref Torlafen.MapInterface.PositionPoint position)
    {
      double x = tile.X * TileSize + posInTile.X;
      double y = tile.Y * TileSize + posInTile.Y;

      // Turns pixels into radians: at zoom 2 the world spans 256 << 2 = 1024 pixels, which is one
      // full turn.
      x *= (Math.PI * 2) / (TileSize << zoom);
      y *= (Math.PI * 2) / (TileSize << zoom);

      // Measures the distance from the equator in radians, then applies inverse Mercator; tile
      // (0,0), pixel (128,128) at zoom 0 gives latitude 0, longitude 0.
      y = Math.PI - y;
      if (y > 0)
        y = 2 * Math.Atan(Math.Exp(y)) - Math.PI / 2;
      else y = -(2 * Math.Atan(Math.Exp(-y)) - Math.PI / 2);

      position.Latitude = y * (180.0 / Math.PI);
      position.Longitude = (x - Math.PI) * (180.0 / Math.PI);
    }

    public static void LL2XY(Torlafen.MapInterface.PositionPoint position, byte zoom, ref Point tile, ref Point posInTile)
    {
      // http://ru.wikipedia.org/wiki/%D0%97%D0%B0%D0%BF%D1%80%D0%BE%D1%81:_%D0%9F%D1%80%D0%BE%D1%86%D0%B5%D1%81_%D0%BE%D1%82%D0%BE%D0%B1%D1%80%D0%B0%D0%B6%D0%B5%D0%BD%D0%B8%D1%8F_%D0%BD%D0%B5%D0%B1%D0%B5%D1%81%D0%BD%D0%BE%D0%B3%D0%BE_%D0%BE%D0%B1%D1%8A%D0%B5%D0%BA%D1%82%D0%B0_%D0%BD%D0%B0_%D0%BF%D0%BB%D0%BE%D1%81%D0%BA%D1%83%D1%8E_%D0%BF%D0%BE%D0%B2%D0%B5%D1%80%D1%85%D0%BD%D0%BE%D1%81%D1%82%D1%8C
      double x = position.Longitude * (Math.PI / 180.0);
      x = ((x + Math.PI) / (Math.PI * 2)) * (TileSize << zoom);
      double y = position.Latitude * (Math.PI / 180.0);
      y = Math.Tan((Math.PI / 4.0) + (y / 2));
      if (y < 0)
        y = Math.Log(-y);
      else y = Math.Log(y);
      y = ((Math.PI - y) * (TileSize << zoom)) / (Math.PI * 2);

      // Floors to whole pixels, then splits each axis into a tile index and a pixel within that
      // tile; for example x = 300 gives tile 1, pixel 44.
      tile.X = (int)(Math.Floor(Math.Floor(x) / TileSize));
      tile.Y = (int)(Math.Floor(Math.Floor(y) / TileSize));
      posInTile.X = (int)Math.Floor(Math.Floor(x) % TileSize);
      posInTile.Y = (int)Math.Floor(Math.Floor(y) % TileSize);
    }
  }
}
