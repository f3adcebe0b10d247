/*
 * Draws two kinds of map marker, each built on the Points base, onto a Graphics surface. Each
 * converts its LonLat points to pixels with MapCoordTransform.LL2Pixel and stores the result on
 * each PointInfo through SetPointXY. PointsAnim draws one image at a chosen list index and
 * reprojects only when coords.LUPoint differs from the value saved after its last draw. PointsExt
 * holds at most two points when filled through AddPointExt, newest first. It draws the newest as
 * an image or a filled circle, optionally with an arrow from the older point, and answers hit
 * tests and tooltips around it. FindToolTip reads pixel positions stored by the last ShowObj or
 * SetFrame, so one of those must run first for it to match the current view.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Torlafen.Kernel;

namespace Torlafen.MapControl
{
  public class PointsAnim : Points
  {
    private Image mPointImage = null;
    /// <summary>
    /// Index into mPointList of the point that gets the image; a negative or too-large value draws
    /// nothing and makes GetCenterObject return (0,0).
    /// </summary>
    private int mIconPointNrumber = 0;

    public Image PointImage
    {
      get { return mPointImage; }
      set { mPointImage = value; }
    }

    public int IconPointNrumber
    {
      get { return mIconPointNrumber; }
      set { mIconPointNrumber = value; }
    }

    public override MapObject GetObjOnCursor(int x, int y)
    {
      return null;
    }

    public override void SetFrame(Graphics g, MapCoordTransform coords)
    {
      if (mPointList.Count > 0)
      {
        PointInfo p = (PointInfo)mPointList[0];
        p.SetPointXY(coords.LL2Pixel((LonLat)p));
        SetRect(ref mFrameRect, g, p.GetPointXY());
      }
    }

    public override void ShowObj(Graphics g, MapCoordTransform coords)
    {
      // Pixel positions are recomputed only when LUPoint has changed since the end of the previous
      // call; otherwise the cached ones are reused.
      if (!mTileLU.Equals(coords.LUPoint))
        foreach (PointInfo p in mPointList)
          p.SetPointXY(coords.LL2Pixel((LonLat)p));

      g.SmoothingMode = SmoothingMode.AntiAlias;
      int c = mPointList.Count;
      if (c == 0)
        return;
      
      if (mIconPointNrumber < c && mIconPointNrumber >= 0 && mPointImage != null)
      {
        PointInfo p = (PointInfo)mPointList[mIconPointNrumber];
        // Centres the image on the point using integer halves: a 32x24 image at pixel (100,80) is
        // drawn from (84,68).
        float x = p.GetPointXY().X - mPointImage.Width / 2;
        float y = p.GetPointXY().Y - mPointImage.Height / 2;
        g.DrawImage(mPointImage, x, y);
      }
      mTileLU.SetTilePoint(coords.LUPoint);
    }

    public override LonLat GetCenterObject()
    {
      int c = mPointList.Count;
      if (mIconPointNrumber < c && mIconPointNrumber >= 0)
        return (LonLat)mPointList[mIconPointNrumber];
      else
        return new LonLat(0, 0);
    }

    public override string FindToolTip(int x, int y)
    {
      return null;
    }
  }


  public class PointsExt : Points
  {
    private Image mPointImage = null;
    private bool mArrowVisible = true;
    /// <summary>
    /// Length in pixels of the arrow shaft drawn back from the head point.
    /// </summary>
    private int mArrowLen = 40;
    /// <summary>
    /// Diameter of the circle drawn when no image is set; it also sizes the hit box.
    /// </summary>
    private int mD = 10;
    private string mHtmlHint = @"<b>Pojazd: WR 34567 Opel Omega</b><br/>21.24355 E<br/>51.35363 N<br/><font color=""#C0504D"">stacyjka wyłączona</font><br/><font size=""16"" color=""#C0504D"">Alarm Uwaga !</font><br/><u><font color=""#BFBFBF"">Pojazd opuścił strefę zagrożenia</font></u>";

    public Image PointImage
    {
      get { return mPointImage; }
      set { mPointImage = value; }
    }

    public bool ArrowVisible
    {
      get { return mArrowVisible; }
      set { mArrowVisible = value; }
    }

    public int ArrowLen
    {
      get { return mArrowLen; }
      set { mArrowLen = value; }
    }

    public int Diameter
    {
      get { return mD; }
      set { mD = value; }
    }

    public string HtmlHint
    {
      get { return mHtmlHint; }
      set { mHtmlHint = value; }
    }

    public PointInfo PointInfo
    {
      get 
      {
        if (mPointList.Count > 0)
          return (PointInfo)mPointList[0];
        else
          return null;
      }
    }

    public override MapObject GetObjOnCursor(int x, int y)
    {
      // While FrameCumulative is set the marker is not drawn by ShowObj, so it also reports no
      // hit.
      if (FrameCumulative)
        return null;

      // Half-size of the hit box: with no image and mD = 10 this is 6, and the strict comparisons
      // below accept a cursor at most 5 pixels from ObjPoint on each axis.
      int xx = (mPointImage == null) ? mD / 2 + 1 : mPointImage.Width / 2 + 1;
      int yy = (mPointImage == null) ? mD / 2 + 1 : mPointImage.Height / 2 + 1;

      if (mPointList == null)
        return null;

      Point p = ObjPoint;
      if(p.X > x - xx && p.X < x + xx && p.Y > y - yy && p.Y < y + yy)
        return this;
      else
      {
        // A cursor outside the marker can still hit when it is strictly inside the visible frame
        // rectangle.
        if (FrameVisible)
        {
          Rectangle r = FrameRect;
          if(r.X < x && r.X + r.Width > x && r.Y < y && r.Y + r.Height > y)
            return this;
        }
      }
      return null;
    }

    public override void SetFrame(Graphics g, MapCoordTransform coords)
    {
      if (mPointList.Count > 0)
      {
        PointInfo p = (PointInfo)mPointList[0];
        p.SetPointXY(coords.LL2Pixel((LonLat)p));
        SetRect(ref mFrameRect, g, p.GetPointXY());
      }
    }

    /// <summary>
    /// Unlike ShowObj, this draws at ObjPoint in the object Color, ignores per-point colour and
    /// draws no arrow.
    /// </summary>
    public void ShowMultiPoint(Graphics g)
    {
      SolidBrush br = new SolidBrush(Color);
      g.SmoothingMode = SmoothingMode.AntiAlias;
      Point pt = ObjPoint;
      if (mPointImage != null)
      {
        float x = pt.X - mPointImage.Width / 2;
        float y = pt.Y - mPointImage.Height / 2;
        // When AGS.ExternMDS is non-null, a white box with a black outline is painted under the
        // image.
        if (AGS.ExternMDS != null)
        {
          SolidBrush sbr = new SolidBrush(Color.White);
          g.FillRectangle(sbr, x, y, mPointImage.Width, mPointImage.Height);
          Pen pn = new Pen(Color.Black, 1);
          g.DrawRectangle(pn, x, y, mPointImage.Width, mPointImage.Height);
        }
        if (mSelected)
          SelectionDraw(g, new Rectangle(new Point((int)x, (int)y), mPointImage.Size));

        g.DrawImage(mPointImage, x, y);
      }
      else
      {
        Rectangle rr = new Rectangle(pt.X - mD / 2, pt.Y - mD / 2, mD, mD);
        g.FillEllipse(br, rr);
      }
      br.Dispose();
    }

    public override void ShowObj(Graphics g, MapCoordTransform coords)
    {
      // All points are reprojected on every call, whatever LUPoint was last time.
      foreach (PointInfo p in mPointList)
        p.SetPointXY(coords.LL2Pixel((LonLat)p));

      Color c;
      SolidBrush br = new SolidBrush(Color.Green);
      g.SmoothingMode = SmoothingMode.AntiAlias;
      int n = mPointList.Count;
      if (n > 0)
      {
        PointInfo p = (PointInfo)mPointList[0];
        // A non-empty colour on the head point overrides the object's Color for the circle and
        // arrow.
        if (p.Color.IsEmpty)
          c = Color;
        else
          c = p.Color;
        br.Color = c;

        if (!FrameCumulative)
        {
          // The arrow runs from the second point, the older position under AddPointExt, toward the
          // head.
          if (n > 1 && mArrowVisible == true)
            PaintArrow(g, (PointInfo)(mPointList[1]), (PointInfo)(mPointList[0]), br, coords);

          if (mPointImage != null)
          {
            float x = p.GetPointXY().X - mPointImage.Width / 2;
            float y = p.GetPointXY().Y - mPointImage.Height / 2;
            if (AGS.ExternMDS != null)
            {
              SolidBrush sbr = new SolidBrush(Color.White);
              g.FillRectangle(sbr, x, y, mPointImage.Width, mPointImage.Height);
              Pen pn = new Pen(Color.Black, 1);
              g.DrawRectangle(pn, x, y, mPointImage.Width, mPointImage.Height);
            }
            if (mSelected)
              SelectionDraw(g, new Rectangle(new Point((int)x, (int)y), mPointImage.Size));
            
            g.DrawImage(mPointImage, x, y);
          }
          else
          {
            Rectangle rr = new Rectangle(p.GetPointXY().X - mD / 2, p.GetPointXY().Y - mD / 2, mD, mD);
            g.FillEllipse(br, rr);
          }
        }
      }
        br.Dispose();
      mTileLU.SetTilePoint(coords.LUPoint);
    }

    /// <summary>
    /// Returns false only when wCount is positive, the object is already watched and its head lies
    /// outside the clip; with wCount zero it starts watching once the head is visible. Every other
    /// case returns true.
    /// </summary>
    public override bool ShowWObj(Graphics g, MapCoordTransform coords, int wCount)
    {
      ShowObj(g, coords);
      if (mPointList.Count > 0)
      {
        Point pp = ((PointInfo)(mPointList[0])).GetPointXY();
        if (wCount > 0)
        {
          if (mWatchingObj && (!InsideRect(pp, g.VisibleClipBounds)))
            return false;
        }
        else
        {
          if (InsideRect(pp, g.VisibleClipBounds))
          {
            mWatchingObj = true;
            return true;
          }
        }
      }
      return true;
    }

    private bool InsideRect(Point point, System.Drawing.RectangleF r)
    {
      // Only the rectangle's size is used: the point is inside when 0 <= X <= Width and 0 <= Y <=
      // Height, edges included.
      if (point.X < 0 || point.X > r.Width)
        return false;
      if (point.Y < 0 || point.Y > r.Height)
        return false;
      return true;
    }

    public void AddPointExt(PointInfo point)
    {
      // With a head present, the list is rebuilt as new point then a copy of the old head, so it
      // never exceeds two entries; the copy is taken before Clear.
      if (mPointList.Count > 0)
      {
        // The new point is dropped when either its longitude or its latitude, rounded to six
        // decimals, equals the head's.
        if (System.Math.Round(point.Longitude, 6) == System.Math.Round(((PointInfo)(mPointList[0])).Longitude, 6))
          return;

        if (System.Math.Round(point.Latitude, 6) == System.Math.Round(((PointInfo)(mPointList[0])).Latitude, 6))
          return;

        PointInfo p = new PointInfo((PointInfo)mPointList[0]);
        mPointList.Clear();
        AddPoint(point);
        AddPoint(p);
      }
      else
        AddPoint(point);
    }

    public override string FindToolTip(int x, int y)
    {
      if (mPointList.Count > 0)
      {
        Point p = ((PointInfo)(mPointList[0])).GetPointXY();

        // Same hit box as GetObjOnCursor, but centred on the head's stored pixel position instead
        // of ObjPoint.
        int xx = (mPointImage == null) ? mD / 2 + 1 : mPointImage.Width / 2 + 1;
        int yy = (mPointImage == null) ? mD / 2 + 1 : mPointImage.Height / 2 + 1;
        if (p.X > x - xx && p.X < x + xx && p.Y > y - yy && p.Y < y + yy)
          return mHtmlHint;
      }
      return null;
    }

    private void PaintArrow(Graphics g, PointInfo p1, PointInfo p2, Brush br, MapCoordTransform coords)
    {
      double hd = 20;
      double phi = 5;
      Point[] p = new Point[3];
      p[0] = new Point();
      p[1] = p1.GetPointXY();
      p[2] = p2.GetPointXY();
      // Direction is measured on positions from LL2Pixel called with 19 as its second argument,
      // while drawing uses the stored pixel positions.
      Point rg1 = coords.LL2Pixel((LonLat)p1, 19);
      Point rg2 = coords.LL2Pixel((LonLat)p2, 19);
      // dir is the sign of the Y change, or of the X change when Y is equal.
      int dir = 1;
      if (rg2.Y == rg1.Y)
        dir = (rg2.X < rg1.X) ? -1 : 1;
      else
        dir = (rg2.Y < rg1.Y) ? -1 : 1;

      double m = 0, fi, phi1, dlon, dlat;
      dlon = rg2.X - rg1.X;
      dlat = rg2.Y - rg1.Y;
      Point pp;
      pp = new Point();
      if (dlat != 0)
      {
        // fi is the angle of the movement measured from the Y axis; phi1 is perpendicular to it.
        // When m is 0, -1/m is negative infinity and Atan returns -pi/2.
        m = dlon / dlat;
        fi = Math.Atan(m);
        phi1 = Math.Atan(-1 / m);
      }
      else
      { 
        fi = (dir > 0) ? Math.PI / 2 :  Math.PI / 2;
        phi1 = (dir > 0) ? Math.PI : -Math.PI;
      }

      // Shaft end pp lies mArrowLen pixels from the head: for rg1 (0,0), rg2 (0,100), fi = 0 and
      // dir = 1, so with length 40 pp is the head plus (0,40).
      pp.X = (int)Math.Round(dir * Math.Sin(fi) * mArrowLen + p[2].X, 0);
      pp.Y = (int)Math.Round(dir  * Math.Cos(fi) * mArrowLen + p[2].Y, 0);
      
      Pen pen = new Pen(br);
      pen.Width = 2;
      g.DrawLine(pen, pp, p[2]);
      pen.Dispose();
      // The array is reused for the arrowhead triangle: a tip hd pixels further along the shaft
      // and two base corners phi pixels either side of pp.
      p[0].X = (int)Math.Round(dir * Math.Sin(fi) * hd + pp.X, 0);
      p[0].Y = (int)Math.Round(dir  * Math.Cos(fi) * hd + pp.Y, 0);
      p[1].X = (int)Math.Round(dir * Math.Sin(Math.PI + phi1) * phi + pp.X, 0);
      p[1].Y = (int)Math.Round(dir * Math.Cos(Math.PI + phi1) * phi + pp.Y, 0);
      p[2].X = (int)Math.Round(dir * Math.Sin(phi1) * phi + pp.X, 0);
      p[2].Y = (int)Math.Round(dir * Math.Cos(phi1) * phi + pp.Y, 0);
      g.FillPolygon(br, p);
    }

    /// <summary>
    /// Draws a dashed black outline, then fills the rectangle with yellow at alpha 180; callers
    /// draw the image afterwards, over the fill.
    /// </summary>
    private void SelectionDraw(Graphics g, Rectangle r)
    {
      Pen pen = new Pen(System.Drawing.Color.Black, 1);
      pen.DashStyle = DashStyle.Dash;
      pen.Alignment = PenAlignment.Outset;
      pen.DashCap = DashCap.Round;
      pen.LineJoin = LineJoin.Bevel;
      g.DrawRectangle(pen, r.X, r.Y, r.Width, r.Height);
      SolidBrush br = new SolidBrush(System.Drawing.Color.FromArgb(180, 255, 255, 50));
      g.FillRectangle(br, r);
      pen.Dispose();
    }
  }
}
