using System.Drawing;
using System;
using Torlafen.MapInterface;
using System.Collections.Generic;

namespace Torlafen.MapControl
{
  /// <summary>
  /// Base for converting between lon/lat, tile coordinates (tile index plus a 0..255 pixel offset
  /// inside a 256-pixel tile) and screen pixels; the default bodies do nothing or return fixed
  /// values.
  /// </summary>
  public abstract class MapCoordTransform
  {
    /// <summary>
    /// Współrzędne koordynatów geograficznych środkowego punktu mapy
    /// </summary>
    public LonLat MidPointLL = new LonLat(21.1501, 51.4276);
    /// <summary>
    /// Środkowy punkt mapy
    /// </summary>
    public TilePoint MidPoint = new TilePoint();

    /// <summary>
    /// Lewy górny kafelek, koordynaty geograficzne
    /// </summary>
    public LonLat LUPointLL = new LonLat();
    /// <summary>
    /// Współrzędne lewego górnego kafelka
    /// </summary>
    public TilePoint LUPoint = new TilePoint();

    protected int mOffsetX;
    protected int mOffsetY;

    /// <summary>
    /// Ustaw zoom
    /// </summary>
    /// <param name="zoom">Zoom, który chcesz ustawić</param>
    /// <returns>true, jeżeli zoom jest zmieniony, false w przeciwnym przypadku</returns>
    public abstract bool SetZoom(int zoom);

    /// <summary>
    /// Przesuwa (wzgledem stanu aktualnego) middle point mapy o podany parametr (wektor pix)
    /// </summary>
    /// <param name="x">Zmiana x w pikselach</param>
    /// <param name="y">Zmiana y w pikselach</param>
    /// <param name="zoom">Zoom</param>
    public virtual void MoveMiddlePoint(int x, int y, int zoom)
    {
    }

    /// <summary>
    /// Przesuwa middlePoint mapy do punktu zadanego parametrami
    /// </summary>
    /// <param name="ll">punkt geografczny</param>
    /// <param name="zoom">Zoom</param>
    public virtual void SetMiddlePoint(LonLat ll, int zoom)
    {
    }

    /// <summary>
    /// Transformacja z tilepoint do long lat
    /// </summary>
    /// <param name="t">Punkt kafelka</param>
    /// <param name="ll">Punkt long lat</param>
    public virtual void XY2LL(TilePoint t, ref LonLat ll)
    {
    }

    /// <summary>
    /// Konwersja za pomocy innych parametrów
    /// </summary>
    /// <param name="ll">Punkt long, lat</param>
    /// <param name="zoom">Poziom przybliżenia</param>
    /// <param name="x2">x2</param>
    /// <param name="x3">x3</param>
    /// <param name="y2">y2</param>
    /// <param name="y3">y3</param>
    public virtual void LL2XY(LonLat ll, int zoom, ref double x2, ref double x3, ref double y2, ref double y3)
    {
    }

    /// <summary>
    /// Konwersja z longlat do punktu y,x
    /// </summary>
    /// <param name="ll">Punkt long/lat</param>
    /// <param name="zoom">poziom przybliżenia</param>
    /// <param name="t">Obiekt Tile zwrócony</param>
    public virtual void LL2XY(LonLat ll, int zoom, ref Tile t)
    {
    }

    // jest to jakby punkt startowy; Jeszcze nie samo rysowanie
    public virtual void SetCoords(MapShowParams p, TilePoint t)
    {
    }

    public virtual void SetCoords(MapShowParams p)
    {
    }

    public virtual void Pix2LL(int x, int y, ref LonLat l)
    {
    }

    public virtual TilePoint Pix2LLAndTile(int x, int y, ref LonLat l)
    {
      return null;
    }

    public virtual GlobalTilePos[] NeededTiles(TilePoint mid, Res res, out Res rectRes, out Tile first)
    {
      first = new Tile(0, 0);
      rectRes = new Res();
      return null;
    }

    public virtual GlobalTilePos[] NeededTiles(GlobalTilePos t, int x, int y)
    {
      return null;
    }


    public virtual LonLat MiddleFromArea(LonLat upL, LonLat downR)
    {
      return new LonLat(21, 51);
    }

    public virtual int FindZoom(MapCtrlParams Params)
    {
      return 3;
    }

    public virtual Point LL2Pixel(LonLat l)
    {
      return new Point(0, 0);
    }

    public virtual Point LL2Pixel(LonLat l, int zoom)
    {
      return new Point(0, 0);
    }

    public virtual bool VisibleMapContainsLL(LonLat point, MapShowParams p)
    {
      return true;
    }
  };

  /// <summary>
  /// Web-Mercator transform with 256-pixel tiles; the world is 256 &lt;&lt; zoom pixels wide at
  /// each zoom.
  /// </summary>
  public class MapCenterCoordTr : MapCoordTransform
  {
    /// <summary>
    /// Odpytuje jakie kafelki są wymagane do całej mapy   
    /// </summary>
    /// <returns>Zwraca tablicę z koordynatami kafelków które są potrzebne</returns>
    public override GlobalTilePos[] NeededTiles(TilePoint mid, Res res, out Res rectRes, out Tile first)
    {
      // z którego pixela zaczynamy
      int xoff = res.X / 2;
      if (xoff > 1024)
        xoff = 1024;

      int yoff = res.Y / 2;
      if (yoff > 1024)
        yoff = 1024;

      var so = new TilePoint(mid);
      MoveCoord(ref so.XTile, ref so.XPos, -xoff);
      MoveCoord(ref so.YTile, ref so.YPos, -yoff);

      // The caller gets the top-left tile so it can place the returned tiles, which are listed
      // column by column (x outer, y inner).
      first = new Tile(so.XTile, so.YTile);

      TilePoint eo = new TilePoint(mid);
      MoveCoord(ref eo.XTile, ref eo.XPos, xoff);
      MoveCoord(ref eo.YTile, ref eo.YPos, yoff);

      var lt = new List<GlobalTilePos>();

      for (int x = so.XTile; x <= eo.XTile; x++)
        for (int y = so.YTile; y <= eo.YTile; y++)
          lt.Add(new GlobalTilePos(x, y, mid.Zoom));

      // Grid size in tiles, e.g. from tile 10 to tile 13 gives 4.
      var gridSize = new Res();
      gridSize.X = (Math.Abs(so.XTile - eo.XTile)) + 1;
      gridSize.Y = (Math.Abs(so.YTile - eo.YTile)) + 1;

      rectRes = gridSize;

      return lt.ToArray();
    }

    public override GlobalTilePos[] NeededTiles(GlobalTilePos t, int x, int y)
    {
      var lt = new List<GlobalTilePos>();

      // Enumerates an x by y block of tiles starting at t, column by column; zero or negative
      // counts give an empty array.
      for (int tx = t.XTile; tx <= t.XTile + x - 1; tx++)
        for (int ty = t.YTile; ty <= t.YTile + y - 1; ty++)
          lt.Add(new GlobalTilePos(tx, ty, t.Zoom));

      return lt.ToArray();
    }

    /// <summary>
    /// Ustaw zoom
    /// </summary>
    /// <param name="zoom">Zoom, który chcesz ustawić</param>
    /// <returns>true, jeżeli zoom jest zmieniony, false w przeciwnym przypadku</returns>
    public override bool SetZoom(int zoom)
    {
      // Zoom is clamped to 3..Def.ZoomMax, so this always returns true even when nothing changed.
      if (zoom < 3)
        zoom = 3;
      if (zoom > Def.ZoomMax)
        zoom = Def.ZoomMax;

      MidPoint.Zoom = zoom;
      LUPoint.Zoom = zoom;
      return true;
    }

    /// <summary>
    /// Przesuwa (wzgledem stanu aktualnego) middle point mapy o podany parametr (wektor pix)
    /// </summary>
    /// <param name="x">Zmiana x w pikselach</param>
    /// <param name="y">Zmiana y w pikselach</param>
    public override void MoveMiddlePoint(int x, int y, int zoom)
    {
      double x2 = 0;
      double x3 = 0;
      double y2 = 0;
      double y3 = 0;
      // The middle point is recomputed from MidPointLL at the requested zoom before moving, so a
      // change of zoom is applied first; the moved point is then written back to MidPointLL.
      LL2XY(MidPointLL, zoom, ref x2, ref x3, ref y2, ref y3);
      MidPoint.SetTilePoint(x2, y2, x3, y3, zoom);
      MoveCoord(ref MidPoint.XTile, ref MidPoint.XPos, x);
      MoveCoord(ref MidPoint.YTile, ref MidPoint.YPos, y);
      XY2LL(MidPoint, ref MidPointLL);
    }

    /// <summary>
    /// Przesuwa middlePoint mapy do punktu zadanego parametrami
    /// </summary>
    /// <param name="ll">punkt geografczny</param>
    public override void SetMiddlePoint(LonLat ll, int zoom)
    {
      double x2 = 0;
      double x3 = 0;
      double y2 = 0;
      double y3 = 0;
      LL2XY(ll, zoom, ref x2, ref x3, ref y2, ref y3);
      this.MidPoint.SetTilePoint(x2, y2, x3, y3, zoom);
      this.MidPointLL.SetLonLat(ll);
    }

   
    /// <summary>
    /// Zamiana on-screen pixel na koordynat geograficzny (long, lat)
    /// </summary>
    /// <param name="x">Współrzędna on-screen</param>
    /// <param name="y">Współrzędna on-screen</param>
    /// <param name="l">Zwracany obiekt przechowujący punkt long, lat</param>
    public override void Pix2LL(int x, int y, ref LonLat l)
    {
      // Pixels are counted from the top-left point LUPoint, so SetCoords must have run first.
      TilePoint t = new TilePoint();

      t.Zoom = this.LUPoint.Zoom;
      Pix2Tile(x, this.LUPoint.XTile, this.LUPoint.XPos, ref t.XTile, ref t.XPos);
      Pix2Tile(y, this.LUPoint.YTile, this.LUPoint.YPos, ref t.YTile, ref t.YPos);
      this.XY2LL(t, ref l);
    }

    public override TilePoint Pix2LLAndTile(int x, int y, ref LonLat l)
    {
      TilePoint t = new TilePoint();
      t.Zoom = this.LUPoint.Zoom;
      this.Pix2Tile(x, this.LUPoint.XTile, this.LUPoint.XPos, ref t.XTile, ref t.XPos);
      this.Pix2Tile(y, this.LUPoint.YTile, this.LUPoint.YPos, ref t.YTile, ref t.YPos);
      this.XY2LL(t, ref l);
      return t;
    }

    public override Point LL2Pixel(LonLat l)
    {
      Point point = new Point();
      double x2 = 0;
      double x3 = 0;
      double y2 = 0;
      double y3 = 0;
      LL2XY(l, this.LUPoint.Zoom, ref x2, ref x3, ref y2, ref y3);
      // The tile and pixel parts are cast to int before subtracting, so the result is exact to the
      // pixel.
      point.X = this.LL2PixelOneDim(this.LUPoint.XTile, this.LUPoint.XPos, (int)x2, (int)x3);
      point.Y = this.LL2PixelOneDim(this.LUPoint.YTile, this.LUPoint.YPos, (int)y2, (int)y3);
      return point;
    }

    /// <summary>
    /// Only the target point uses the given zoom; LUPoint keeps its own zoom, so the result makes
    /// sense only when the two are equal.
    /// </summary>
    public override Point LL2Pixel(LonLat l, int zoom)
    {
      Point point = new Point();
      double x2 = 0;
      double x3 = 0;
      double y2 = 0;
      double y3 = 0;
      LL2XY(l, zoom, ref x2, ref x3, ref y2, ref y3);
      point.X = this.LL2PixelOneDim(this.LUPoint.XTile, this.LUPoint.XPos, (int)x2, (int)x3);
      point.Y = this.LL2PixelOneDim(this.LUPoint.YTile, this.LUPoint.YPos, (int)y2, (int)y3);
      return point;
    }

    public override bool VisibleMapContainsLL(LonLat point, MapShowParams p)
    {
      var maxLeft = new LonLat();
      var maxRight = new LonLat();

      // mtp is moved by plus half the screen and mbp by minus half; the bounds below are compared
      // from these two corners.
      var mtp = new TilePoint(this.MidPoint);
      var mbp = new TilePoint(this.MidPoint);
      int x = p.Res.X / 2;
      int y = p.Res.Y / 2;

      MoveCoord(ref mtp.XTile, ref mtp.XPos, x);
      MoveCoord(ref mtp.YTile, ref mtp.YPos, y);
      this.XY2LL(mtp, ref maxLeft);

      MoveCoord(ref mbp.XTile, ref mbp.XPos, -x);
      MoveCoord(ref mbp.YTile, ref mbp.YPos, -y);
      this.XY2LL(mbp, ref maxRight);

      if (point.Latitude < maxLeft.Latitude)
        return false;
      if (point.Latitude > maxRight.Latitude)
        return false;
      if (point.Longitude > maxLeft.Longitude)
        return false;
      if (point.Longitude < maxRight.Longitude)
        return false;

      return true;
    }

    public override int FindZoom(MapCtrlParams Params)
    {
      // Screen size in tiles, e.g. 1024 pixels gives 4.
      double modX = Params.Res.X / (double)Def.TileSize;
      double modY = Params.Res.Y / (double)Def.TileSize;
      double tx1 = 0;
      double tx2 = 0;
      double ty1 = 0;
      double ty2 = 0;
      double x1 = 0;
      double x2 = 0;
      double y1 = 0;
      double y2 = 0;
      int z = Def.ZoomMax;
      // Tries zooms from the highest down and stops at the first one where the area fits the
      // screen; if none fits, the loop ends at 3.
      for (; z != Def.ZoomMin; z--)
      {
        this.LL2XY(Params.LeftUpCorner, z, ref tx1, ref ty1, ref x1, ref y1);
        this.LL2XY(Params.RightDownCorner, z, ref tx2, ref ty2, ref x2, ref y2);
        // Compares the width as whole tiles plus the fraction of a tile from the pixel offset with
        // the screen width in tiles.
        if ((tx2 - tx1) + ((ty2 - ty1) / (double)Def.TileSize) <= modX &&
            (x2 - x1) + ((y2 - y1) / (double)Def.TileSize) <= modY)
          break;
      }
      return z;
    }

    public override LonLat MiddleFromArea(LonLat upL, LonLat downR)
    {
      // A plain average of the degrees, not of the projected positions, so in latitude it drifts
      // from the visual centre of large areas.
      double lat = (upL.Latitude + downR.Latitude) / 2;
      double lon = (upL.Longitude + downR.Longitude) / 2;
      LonLat ll = new LonLat()
      {
        Latitude = lat,
        Longitude = lon
      };
      return ll;
    }

    /// <summary>
    /// Transformacja z tilepoint do long lat
    /// </summary>
    /// <param name="t">Punkt kafelka</param>
    /// <param name="ll">Punkt long lat</param>
    public override void XY2LL(TilePoint t, ref LonLat ll)
    {
      // Global pixel x goes to the angle 0..2π and is then moved to -180..180 degrees.
      double px1 = (t.XTile) * Def.TileSize + t.XPos;
      px1 = (2 * Math.PI * px1) / (Def.TileSize << t.Zoom);
      ll.Longitude = (px1 - Math.PI) * 180 / Math.PI;

      double px2 = (t.YTile) * Def.TileSize + t.YPos;
      px2 = (2 * Math.PI * px2) / (Def.TileSize << t.Zoom);
      // Inverse Mercator: the angle is measured from the top edge of the world, and both branches
      // compute the same gd function, split by sign.
      px2 = (Math.PI - px2);

      if (px2 > 0) px2 = 2 * Math.Atan(Math.Exp(px2)) - Math.PI / 2;
      else px2 = -(2 * Math.Atan(Math.Exp(-px2)) - Math.PI / 2);

      ll.Latitude = (px2 * 180 / Math.PI);
    }

    /// <summary>
    /// Konwersja z longlat do punktu y,x
    /// </summary>
    /// <param name="ll">Punkt long/lat</param>
    /// <param name="zoom">poziom przybliżenia</param>
    /// <param name="x2"></param>
    /// <param name="x3"></param>
    /// <param name="y2"></param>
    /// <param name="y3"></param>
    public override void LL2XY(LonLat ll, int zoom, ref double x2, ref double x3, ref double y2, ref double y3)
    {
      // Longitude -180..180 maps to 0..256<<zoom pixels; for example 0° at zoom 3 gives 1024,
      // which is tile 4 at pixel 0.
      double x = ((ll.Longitude * (Math.PI / 180) + Math.PI) / (2 * Math.PI)) * (Def.TileSize << zoom);
      x2 = Math.Floor(Math.Floor(x) / Def.TileSize);
      // x2 and y2 get the tile index, and x3 and y3 the pixel inside that tile.
      x3 = Math.Floor(Math.Floor(x) % Def.TileSize);

      double y = ll.Latitude * (Math.PI / 180);
      y = Math.Tan(Math.PI / 4 + y / 2);
      // tan(π/4 + φ/2) is positive for latitudes inside ±90°, so the log stays defined; the
      // negative branch only matters outside that range.
      if (y < 0)
        y = Math.Log(-y);
      else
        y = Math.Log(y);

      // Mercator y is flipped so that pixel 0 is at the top (north) and it grows southwards.
      y = (Math.PI - y) * (Def.TileSize << zoom) / (2 * Math.PI);
      y2 = Math.Floor(Math.Floor(y) / Def.TileSize);
      y3 = Math.Floor(Math.Floor(y) % Def.TileSize);
    }

    /// <summary>
    /// Konwersja z longlat do punktu y,x
    /// </summary>
    /// <param name="ll">Punkt long/lat</param>
    /// <param name="zoom">poziom przybliżenia</param>
    /// <param name="t">Obiekt Tile zwrócony</param>
    public override void LL2XY(LonLat ll, int zoom, ref Tile t)
    {
      double x = ((ll.Longitude * (Math.PI / 180) + Math.PI) / (2 * Math.PI)) * (Def.TileSize << zoom);
      double px2 = Math.Floor(Math.Floor(x) / Def.TileSize);

      double y = ll.Latitude * (Math.PI / 180);
      y = Math.Tan(Math.PI / 4 + y / 2);
      if (y < 0)
        y = Math.Log(-y);
      else
        y = Math.Log(y);

      y = (Math.PI - y) * (Def.TileSize << zoom) / (2 * Math.PI);
      double py2 = Math.Floor(Math.Floor(y) / Def.TileSize);
      t.X = (int)px2;
      t.Y = (int)py2;
    }

    /// <summary>
    /// ustawie współrzędne kafelków i punkty do rysowania - jest to jakby punkt startowy; Jeszcze nie samo 
    /// rysowanie etc
    /// </summary>
    /// <param name="p">Parametry do mapowania</param>
    public override void SetCoords(MapShowParams p, TilePoint t)
    {
      // The middle point is set first, then LUPoint is placed half a screen up and to the left of
      // it.
      this.SetMiddlePoint(p.MiddlePoint, p.Zoom);

      int xoff = p.Res.X / 2;
      int yoff = p.Res.Y / 2;

      this.LUPoint.SetTilePoint(this.MidPoint);
      MoveCoord(ref this.LUPoint.XTile, ref this.LUPoint.XPos, -xoff);
      MoveCoord(ref this.LUPoint.YTile, ref this.LUPoint.YPos, -yoff);

      // Stores the pixel distance from tile t to the top-left point, used to shift drawing.
      this.SetOffset(t);
    }

    public override void SetCoords(MapShowParams p)
    {
      this.SetMiddlePoint(p.MiddlePoint, p.Zoom);

      int xoff = p.Res.X / 2;
      int yoff = p.Res.Y / 2;

      this.LUPoint.SetTilePoint(this.MidPoint);
      MoveCoord(ref this.LUPoint.XTile, ref this.LUPoint.XPos, -xoff);
      MoveCoord(ref this.LUPoint.YTile, ref this.LUPoint.YPos, -yoff);
    }

    private void SetOffset(TilePoint t)
    {
      this.mOffsetX = ((this.LUPoint.XTile - t.XTile) * Def.TileSize + this.LUPoint.XPos);
      this.mOffsetY = ((this.LUPoint.YTile - t.YTile) * Def.TileSize + this.LUPoint.YPos);
    }

    /// <summary>
    /// Adds a non-negative screen offset to base tile bt and pixel bp. Example: bp=200, offset=100
    /// leaves tmp=56 and offset 44, giving tile bt+1 and pixel 44.
    /// </summary>
    private void Pix2Tile(int offset, int bt, int bp, ref int rt, ref int rp)
    {
      int tmp = Def.TileSize - bp;
      if (offset < tmp)
      {
        rt = bt;
        rp = bp + offset;
        return;
      }

      offset = offset - tmp;
      rt = bt + ((Def.TileSize + offset) / Def.TileSize);
      rp = offset % Def.TileSize;
    }

    /// <summary>
    /// Signed pixel distance from the base point to the result point; it can be negative or go
    /// beyond the screen.
    /// </summary>
    private int LL2PixelOneDim(int bt, int bp, int rt, int rp)
    {
      int _dt = rt - bt;
      int _dp = rp - bp;
      return _dt * Def.TileSize + _dp;
    }


    /// <summary>
    /// Moves a tile and pixel pair by a signed pixel offset and keeps pos in 0..255. C# % keeps the
    /// sign, e.g. -300 gives toff=-1 and poff=-44, which then borrows one more tile.
    /// </summary>
    private void MoveCoord(ref int tile, ref int pos, int offset)
    {
      int toff = offset / Def.TileSize;
      int poff = offset % Def.TileSize;
      tile += toff;
      pos += poff;
      if (pos < 0)
      {
        tile--;
        pos += Def.TileSize;
      }
      if (pos >= Def.TileSize)
      {
        tile++;
        pos -= Def.TileSize;
      }
      // Clamps at the top or left edge of the world; there is no upper clamp at 2^zoom tiles.
      if (tile < 0)
        tile = 0;
      if (pos < 0)
        pos = 0;
    }
  }
}
