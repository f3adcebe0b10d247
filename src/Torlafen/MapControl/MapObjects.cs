/*
 * Models what the map draws: an abstract MapObject with caption-frame and hit-test behaviour,
 * Points, Route and three geofence shapes, grouped into Layer and LayersList. Drawing projects
 * each geographic point to pixels through MapCoordTransform and stores that pixel on the point
 * with SetPointXY. Hit-testing, tooltips, frame anchoring and parking lookup later read those
 * stored pixels, so their answers match the last draw. LayersList draws layers in list order and
 * searches them in reverse, so the object drawn last is found first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using Torlafen.DataTypes;

namespace Torlafen.MapControl
{
    /// <summary>
    /// An object drawn on the map: its points in geographic coordinates, projected to pixels on
    /// every draw, an optional caption frame (name, description, vehicle) beside its anchor point,
    /// and what hit-testing and tooltips answer for it.
    /// </summary>
    public abstract class MapObject
    {
        /// <summary>
        /// Set by SetRect during SetFrame and used by the base GetObjOnCursor, so it reflects the
        /// last frame placement.
        /// </summary>
        protected Rectangle mFrameRect;
        protected bool mSelected;
        /// <summary>
        /// Cleared by StopWatching for every object through LayersList.ClearWatching.
        /// </summary>
        protected bool mWatchingObj;
        protected TilePoint mTileLU = new TilePoint();
        private IFrameRenderer mFrameRenderer;
        /// <summary>
        /// Backing value for ObjPoint. Subclasses override ObjPoint to read a stored point pixel
        /// and fall back to this only when they have no points.
        /// </summary>
        private Point mObjPoint;

        public string Name { get; set; } = "";
        public string Desc { get; set; } = "";
        public string CarDesc { get; set; } = "";
        public string CarRefNr { get; set; } = "";
        public string Driver { get; set; } = "";
        public Color Color { get; set; } = Color.Blue;
        public Color ColorFont { get; set; } = Color.Black;
        public Color ColorFrame { get; set; } = Color.FromArgb(150, Color.LightYellow);
        public Color CenterPtColor { get; set; } = Color.Red;
        public int CenterPtDiameter { get; set; } = 6;
        public bool CenterPtVisible { get; set; }
        public Image FrameImage { get; set; }
        public bool Visible { get; set; } = true;
        public bool NameVisible { get; set; }
        public bool DescVisible { get; set; }
        public bool FrameVisible { get; set; }
        public bool TooltipVisible { get; set; } = true;
        /// <summary>Set while the object's caption is drawn in a group frame (FramesPos).</summary>
        public bool FrameCumulative { get; set; }
        public bool Selected { get { return mSelected; } set { mSelected = value; } }
        public bool SelectedExtra { get; set; }
        /// <summary>Drawn after the other objects of its layer.</summary>
        public bool OnTop { get; set; }
        /// <summary>Left out when the map fits all objects in view.</summary>
        public bool NoGlobal { get; set; }
        public int IdArea { get; set; } = -1;
        public int IdMO { get; set; }
        public int IdMO2 { get; set; }
        public int Number { get; set; }
        public string NumberExtraDesc { get; set; } = "";
        public object Tag { get; set; }
        public object Tag2 { get; set; }
        public RendererFlags RendererFlags { get; set; }

        public IFrameRenderer FrameRenderer
        {
            // A DefaultFrameRenderer is created on the first read and kept, unless a renderer was
            // assigned earlier.
            get { return mFrameRenderer ?? (mFrameRenderer = new DefaultFrameRenderer(this)); }
            set { mFrameRenderer = value; }
        }

        public Rectangle FrameRect { get { return mFrameRect; } set { mFrameRect = value; } }
        public Rectangle FrameRectC { get; set; }
        public Point FrameCorner { get; set; }

        /// <summary>The pixel the caption frame points at.</summary>
        public virtual Point ObjPoint { get { return mObjPoint; } set { mObjPoint = value; } }

        public abstract void ShowObj(Graphics g, MapCoordTransform coords);

        internal void StopWatching()
        {
            mWatchingObj = false;
        }

        /// <summary>Draws the object; false when a watched object has left the view.</summary>
        public virtual bool ShowWObj(Graphics g, MapCoordTransform coords, int wCount)
        {
            ShowObj(g, coords);
            return true;
        }

        /// <summary>Places the caption frame beside the anchor point.</summary>
        public virtual void SetFrame(Graphics g, MapCoordTransform coords)
        {
            // Anchors the frame at ObjPoint, which for each subclass is the pixel of its first
            // point, last point or centre as stored in the last draw.
            SetRect(ref mFrameRect, g, ObjPoint);
        }

        public virtual void ShowFrame(Graphics g)
        {
            if (Visible && FrameVisible && !FrameCumulative)
                FrameRenderer.PaintFrame(g);
        }

        /// <summary>The mean of the object's points; (0,0) for an object without points.</summary>
        public virtual LonLat GetCenterObject()
        {
            // Materialised once because GetLonLats may be a generator (CircleArea's is). For
            // example, points (10,50) and (12,52) give a centre of (11,51).
            List<LonLat> points = GetLonLats().ToList();
            if (points.Count == 0)
                return new LonLat(0, 0);
            return new LonLat(points.Average(p => p.Longitude), points.Average(p => p.Latitude));
        }

        public abstract IEnumerable<LonLat> GetLonLats();

        /// <summary>The object's name while the cursor is on it.</summary>
        public virtual string FindToolTip(int x, int y)
        {
            // Null means "no tooltip" to LayersList.FindToolTip, which then asks the next object.
            return TooltipVisible && GetObjOnCursor(x, y) == this ? Name : null;
        }

        public virtual MapObject GetObjOnCursor(int x, int y)
        {
            // The base class is hit only through its caption frame, as placed by the last
            // SetFrame; cumulative frames never count.
            if (FrameVisible && !FrameCumulative && mFrameRect.Contains(x, y))
                return this;
            return null;
        }

        /// <summary>
        /// Widens the rectangle (upL: north-west, downR: south-east) to take in the object.
        /// </summary>
        public void GetRectFromObject(ref LonLat upL, ref LonLat downR)
        {
            // Latitude grows to the north, so upL takes the largest latitude and the smallest
            // longitude, and downR the opposite. The caller seeds both, as
            // LayersList.GetRectFromObjects does.
            foreach (LonLat p in GetLonLats())
            {
                upL.Latitude = Math.Max(upL.Latitude, p.Latitude);
                upL.Longitude = Math.Min(upL.Longitude, p.Longitude);
                downR.Latitude = Math.Min(downR.Latitude, p.Latitude);
                downR.Longitude = Math.Max(downR.Longitude, p.Longitude);
            }
        }

        /// <summary>The frame's size from its renderer, placed up and right of the point.</summary>
        protected void SetRect(ref Rectangle rect, Graphics g, Point p)
        {
            mObjPoint = p;
            Size size = FrameRenderer.GetFrameSize(g);
            // The frame sits 12 pixels right of the point and 12 above it. With p=(100,200) and a
            // 80×30 frame, rect is (112,158,80,30) and FrameCorner is (112,188), the corner
            // nearest the point.
            rect = new Rectangle(p.X + 12, p.Y - size.Height - 12, size.Width, size.Height);
            FrameCorner = new Point(rect.X, rect.Bottom);
        }

        protected void SelectionDraw(Graphics g, Rectangle r)
        {
            // A dashed red 2-pixel outline drawn 2 pixels outside r on every side.
            using (Pen pen = new Pen(Color.Red, 2) { DashStyle = DashStyle.Dash })
                g.DrawRectangle(pen, r.X - 2, r.Y - 2, r.Width + 4, r.Height + 4);
        }

        protected static bool Near(Point a, Point b, int d)
        {
            // A square box test, not a circle. With d=5, (10,10) is near (15,14) but not near
            // (16,10).
            return Math.Abs(a.X - b.X) <= d && Math.Abs(a.Y - b.Y) <= d;
        }

        /// <summary>Distance in pixels from p to the segment a-b.</summary>
        protected static double SegmentDistance(Point p, Point a, Point b)
        {
            double dx = b.X - a.X, dy = b.Y - a.Y;
            double len = dx * dx + dy * dy;
            // Projects p onto the segment and clamps t to [0,1], so points past an end measure to
            // that end. For p=(5,5), a=(0,0), b=(10,0): t=0.5, the nearest point is (5,0) and the
            // distance is 5. A zero-length segment gives t=0, the distance to a.
            double t = len == 0 ? 0 : Math.Max(0, Math.Min(1, ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / len));
            double x = a.X + t * dx - p.X, y = a.Y + t * dy - p.Y;
            return Math.Sqrt(x * x + y * y);
        }
    }

    /// <summary>Points drawn as dots (or their icons); the first one anchors the frame.</summary>
    public class Points : MapObject
    {
        /// <summary>
        /// Plain LonLat and PointInfo entries live side by side; icons, colours and descriptions
        /// come only from the PointInfo ones.
        /// </summary>
        protected List<LonLat> mPointList = new List<LonLat>();

        /// <summary>Diameter of a dot in pixels.</summary>
        public int PointDiag { get; set; } = 8;

        public int PtsCount { get { return mPointList.Count; } }

        public override Point ObjPoint
        {
            // The first point's pixel from the last draw anchors the caption frame.
            get { return mPointList.Count > 0 ? mPointList[0].GetPointXY() : base.ObjPoint; }
            set { base.ObjPoint = value; }
        }

        /// <summary>
        /// Returns the new PointInfo already in the list, so the caller fills in its icon, colour
        /// or description afterwards.
        /// </summary>
        public PointInfo AddPoint()
        {
            PointInfo p = new PointInfo();
            mPointList.Add(p);
            return p;
        }

        public void AddPoint(LonLat p)
        {
            mPointList.Add(p);
        }

        public void ClearPts()
        {
            mPointList.Clear();
        }

        public bool Contains(LonLat p)
        {
            return mPointList.Contains(p);
        }

        public override IEnumerable<LonLat> GetLonLats()
        {
            return mPointList;
        }

        public override void ShowObj(Graphics g, MapCoordTransform coords)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;
            foreach (LonLat p in mPointList)
            {
                Point xy = coords.LL2Pixel(p);
                // Stores the pixel on the point for later hit-tests and tooltips.
                p.SetPointXY(xy);
                PointInfo pi = p as PointInfo;
                // An icon is centred on the point and replaces the dot.
                if (pi != null && pi.Icon != null)
                {
                    g.DrawImage(pi.Icon, xy.X - pi.Icon.Width / 2, xy.Y - pi.Icon.Height / 2);
                    continue;
                }
                // The point's own colour wins unless it is empty, in which case the object's Color
                // is used.
                using (SolidBrush br = new SolidBrush(pi != null && !pi.Color.IsEmpty ? pi.Color : Color))
                    g.FillEllipse(br, xy.X - PointDiag / 2, xy.Y - PointDiag / 2, PointDiag, PointDiag);
            }
            // Only the first point gets the selection outline.
            if (mSelected && mPointList.Count > 0)
                SelectionDraw(g, new Rectangle(ObjPoint.X - PointDiag / 2, ObjPoint.Y - PointDiag / 2, PointDiag, PointDiag));
            mTileLU.SetTilePoint(coords.LUPoint);
        }

        public override string FindToolTip(int x, int y)
        {
            foreach (LonLat p in mPointList)
            {
                PointInfo pi = p as PointInfo;
                // Returns the description of the first described point within PointDiag/2+1 pixels
                // (5 for the default 8). Points without a description are skipped, and Name is
                // never used here.
                if (pi != null && !string.IsNullOrEmpty(pi.Desc) && Near(p.GetPointXY(), new Point(x, y), PointDiag / 2 + 1))
                    return pi.Desc;
            }
            return null;
        }

        public override MapObject GetObjOnCursor(int x, int y)
        {
            // Any point within the same tolerance hits the whole object before the frame is
            // tested.
            foreach (LonLat p in mPointList)
                if (Near(p.GetPointXY(), new Point(x, y), PointDiag / 2 + 1))
                    return this;
            return base.GetObjOnCursor(x, y);
        }
    }

    /// <summary>A route: a polyline of points, its trip data and its stops.</summary>
    public class Route : Points
    {
        /// <summary>
        /// The route's own list, not a copy: changes to it change the route.
        /// </summary>
        public List<LonLat> PointsLst { get { return mPointList; } }
        public DateTime Start { get; set; }
        public DateTime Stop { get; set; }
        public DateTime? NextStart { get; set; }
        public double? Distance { get; set; }
        public int Width { get; set; } = 2;
        public bool SpeedColor { get; set; }
        public Color NumberColor { get; set; } = Color.Black;
        public int NumberRoute { get; set; }
        public bool ParkingInArea { get; set; }
        public bool ParkingVisible { get; set; }
        public Image LastPointImage { get; set; }
        public int LastPointRadial { get; set; }
        public string LocationTxt { get; set; }
        public string ToolTipHeading { get; set; }

        public void AddPointsRange(IEnumerable<LonLat> points)
        {
            mPointList.AddRange(points);
        }

        /// <summary>The time of the route's stop, or null while the route has no points.</summary>
        public DateTime? GetStopRouteDate()
        {
            return mPointList.Count == 0 ? (DateTime?)null : Stop;
        }

        public override Point ObjPoint
        {
            // Unlike Points, a route anchors its frame at its last point, the stop.
            get { return mPointList.Count > 0 ? mPointList[mPointList.Count - 1].GetPointXY() : base.ObjPoint; }
            set { base.ObjPoint = value; }
        }

        public override void ShowObj(Graphics g, MapCoordTransform coords)
        {
            // An empty route draws nothing; the code below indexes the last projected point.
            if (mPointList.Count == 0)
                return;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            // Projects and stores every pixel in one pass.
            Point[] pts = mPointList.Select(p => { Point xy = coords.LL2Pixel(p); p.SetPointXY(xy); return xy; }).ToArray();
            // A single point has no line, but it still gets the stop dot and last-point image.
            if (pts.Length > 1)
                using (Pen pen = new Pen(Color, mSelected ? Width + 2 : Width))
                    g.DrawLines(pen, pts);
            // The stop is an 8-pixel dot at the last point.
            if (ParkingVisible)
                using (SolidBrush br = new SolidBrush(CenterPtColor))
                    g.FillEllipse(br, pts[pts.Length - 1].X - 4, pts[pts.Length - 1].Y - 4, 8, 8);
            if (LastPointImage != null)
                g.DrawImage(LastPointImage, pts[pts.Length - 1].X - LastPointImage.Width / 2, pts[pts.Length - 1].Y - LastPointImage.Height / 2);
            mTileLU.SetTilePoint(coords.LUPoint);
        }

        public override MapObject GetObjOnCursor(int x, int y)
        {
            Point p = new Point(x, y);
            // Hit when within Width/2+3 pixels of any segment, using integer division: 4 pixels
            // for width 2 and 5 for width 5.
            for (int i = 1; i < mPointList.Count; i++)
                if (SegmentDistance(p, mPointList[i - 1].GetPointXY(), mPointList[i].GetPointXY()) <= Width / 2 + 3)
                    return this;
            // A one-point route has no segment, so it uses a 4-pixel box around that point before
            // falling back to the frame.
            return mPointList.Count == 1 && Near(mPointList[0].GetPointXY(), p, 4) ? this : base.GetObjOnCursor(x, y);
        }

        public override string FindToolTip(int x, int y)
        {
            // ToolTipHeading replaces Name when set.
            return GetObjOnCursor(x, y) == this && TooltipVisible ? (ToolTipHeading ?? Name) : null;
        }
    }

    /// <summary>The outline of a geofence: a polygon, a corridor along a polyline, or a circle.</summary>
    public abstract class AreaObject : MapObject
    {
        public Color FillColor { get; set; } = Color.FromArgb(80, Color.Blue);
        public List<LonLat> LonLatList { get; set; } = new List<LonLat>();

        public void AddPoint(LonLat p)
        {
            LonLatList.Add(p);
        }

        public override IEnumerable<LonLat> GetLonLats()
        {
            return LonLatList;
        }

        public override Point ObjPoint
        {
            // Areas anchor their frame at the first outline point.
            get { return LonLatList.Count > 0 ? LonLatList[0].GetPointXY() : base.ObjPoint; }
            set { base.ObjPoint = value; }
        }

        protected Point[] Project(MapCoordTransform coords)
        {
            // Stores each pixel on its point, as the hit-tests of the subclasses read them back.
            return LonLatList.Select(p => { Point xy = coords.LL2Pixel(p); p.SetPointXY(xy); return xy; }).ToArray();
        }
    }

    public class PolygonArea : AreaObject
    {
        public override void ShowObj(Graphics g, MapCoordTransform coords)
        {
            Point[] pts = Project(coords);
            // Fewer than three points make no polygon, and nothing is drawn.
            if (pts.Length < 3)
                return;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            using (SolidBrush br = new SolidBrush(FillColor))
                g.FillPolygon(br, pts);
            using (Pen pen = new Pen(Color, mSelected ? 3 : 1))
                g.DrawPolygon(pen, pts);
        }

        public override MapObject GetObjOnCursor(int x, int y)
        {
            // Uses the pixels stored by the last draw. GraphicsPath.IsVisible tests the interior,
            // so any point inside counts, not only the edge.
            Point[] pts = LonLatList.Select(p => p.GetPointXY()).ToArray();
            if (pts.Length >= 3)
                using (GraphicsPath path = new GraphicsPath())
                {
                    path.AddPolygon(pts);
                    if (path.IsVisible(x, y))
                        return this;
                }
            return base.GetObjOnCursor(x, y);
        }
    }

    public class PolyLineArea : AreaObject
    {
        /// <summary>Half-width of the corridor in metres.</summary>
        public double RouteWidth { get; set; }

        public override void ShowObj(Graphics g, MapCoordTransform coords)
        {
            Point[] pts = Project(coords);
            if (pts.Length < 2)
                return;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            // The corridor pen is twice the half-width in pixels and at least 1. If 50 m maps to 7
            // pixels, the pen is 14 pixels, and its round caps and joins round off the ends and
            // bends.
            int w = Math.Max(1, Pixels(coords, RouteWidth) * 2);
            using (Pen corridor = new Pen(FillColor, w) { StartCap = LineCap.Round, EndCap = LineCap.Round, LineJoin = LineJoin.Round })
                g.DrawLines(corridor, pts);
            using (Pen pen = new Pen(Color, mSelected ? 3 : 1))
                g.DrawLines(pen, pts);
        }

        /// <summary>A length in metres as pixels at the first point, from the projection.</summary>
        private int Pixels(MapCoordTransform coords, double metres)
        {
            // With no points the width is 0, which the caller raises to 1.
            if (LonLatList.Count == 0)
                return 0;
            LonLat a = LonLatList[0];
            LonLat b = LonLat.GetHorizonLongidude(a, metres);
            // Measures only the horizontal pixel distance between the first point and the point
            // the helper returns for the given metres, so the scale is taken at that point.
            return Math.Abs(coords.LL2Pixel(b).X - coords.LL2Pixel(a).X);
        }

        public override MapObject GetObjOnCursor(int x, int y)
        {
            Point p = new Point(x, y);
            for (int i = 1; i < LonLatList.Count; i++)
                if (SegmentDistance(p, LonLatList[i - 1].GetPointXY(), LonLatList[i].GetPointXY()) <= 4)
                    return this;
            return base.GetObjOnCursor(x, y);
        }
    }

    public class CircleArea : MapObject
    {
        public Color FillColor { get; set; } = Color.FromArgb(80, Color.Blue);
        public LonLat CenterPoint { get; set; } = new LonLat();
        public LonLat BorderPoint { get; set; } = new LonLat();

        public override IEnumerable<LonLat> GetLonLats()
        {
            // Returns the corners of a square around the centre with the larger of the two offsets
            // as its half side. Centre (10,50) and border (10.02,50.01) give (9.98,50.02) and
            // (10.02,49.98).
            double dLon = Math.Abs(BorderPoint.Longitude - CenterPoint.Longitude), dLat = Math.Abs(BorderPoint.Latitude - CenterPoint.Latitude);
            double r = Math.Max(dLat, dLon);
            yield return new LonLat(CenterPoint.Longitude - r, CenterPoint.Latitude + r);
            yield return new LonLat(CenterPoint.Longitude + r, CenterPoint.Latitude - r);
        }

        public override LonLat GetCenterObject()
        {
            // Returns a new LonLat built from CenterPoint, not the mean of the two corners above.
            return new LonLat(CenterPoint);
        }

        public override Point ObjPoint
        {
            get { return CenterPoint.GetPointXY(); }
            set { base.ObjPoint = value; }
        }

        private int Radius()
        {
            Point c = CenterPoint.GetPointXY(), b = BorderPoint.GetPointXY();
            // Radius in pixels from the stored centre and border pixels. (100,100) and (103,104)
            // give 5.
            return (int)Math.Round(Math.Sqrt((c.X - b.X) * (c.X - b.X) + (c.Y - b.Y) * (c.Y - b.Y)));
        }

        public override void ShowObj(Graphics g, MapCoordTransform coords)
        {
            // Both pixels are stored first, because Radius reads them.
            CenterPoint.SetPointXY(coords.LL2Pixel(CenterPoint));
            BorderPoint.SetPointXY(coords.LL2Pixel(BorderPoint));
            Point c = CenterPoint.GetPointXY();
            int r = Radius();
            g.SmoothingMode = SmoothingMode.AntiAlias;
            using (SolidBrush br = new SolidBrush(FillColor))
                g.FillEllipse(br, c.X - r, c.Y - r, 2 * r, 2 * r);
            using (Pen pen = new Pen(Color, mSelected ? 3 : 1))
                g.DrawEllipse(pen, c.X - r, c.Y - r, 2 * r, 2 * r);
        }

        public override MapObject GetObjOnCursor(int x, int y)
        {
            Point c = CenterPoint.GetPointXY();
            int r = Radius();
            // Compares squared distances, so no square root is needed. The edge itself counts as
            // inside.
            if ((x - c.X) * (x - c.X) + (y - c.Y) * (y - c.Y) <= r * r)
                return this;
            return base.GetObjOnCursor(x, y);
        }
    }

    /// <summary>A named group of map objects, drawn together and shown or hidden together.</summary>
    public class Layer : List<MapObject>
    {
        public string LayerName { get; set; } = "";
        public string LayerDesc { get; set; } = "";
        public bool LayerVisible { get; set; } = true;

        public bool FindMapObject(MapObject obj)
        {
            return Contains(obj);
        }

        /// <summary>The object of the layer that shows the same thing: same type, id, name and centre.</summary>
        public MapObject FindMapObject2(MapObject obj)
        {
            LonLat c = obj.GetCenterObject();
            // The centre of obj is computed once. A match needs the same type, IdMO, IdArea, Name
            // and an equal centre, so the same vehicle at a new position is not found.
            return this.FirstOrDefault(o => o.GetType() == obj.GetType() && o.IdMO == obj.IdMO && o.IdArea == obj.IdArea
                && o.Name == obj.Name && o.GetCenterObject().Equals(c));
        }

        public bool FindMapObjIdArea(int idArea)
        {
            return this.Any(o => o.IdArea == idArea);
        }

        public MapObject FindPointsObj(PointInfo pi)
        {
            // Relies on the point list's Contains, so a Points object holding this PointInfo is
            // found.
            return this.OfType<Points>().FirstOrDefault(p => p.Contains(pi));
        }

        public void ClearOnTop()
        {
            foreach (MapObject o in this)
                o.OnTop = false;
        }

        public void SetInfoFrames(bool name, bool desc, bool frame)
        {
            foreach (MapObject o in this)
            {
                o.NameVisible = name;
                o.DescVisible = desc;
                o.FrameVisible = frame;
            }
        }

        public void FramesVisibility(MapObjType type, bool desc, bool frame)
        {
            foreach (MapObject o in this.Where(o => TypeOf(o) == type))
            {
                o.DescVisible = desc;
                o.FrameVisible = frame;
            }
        }

        internal static MapObjType TypeOf(MapObject o)
        {
            // Route is tested before Points because a Route is also a Points. Everything else,
            // CircleArea included, counts as an area.
            return o is Route ? MapObjType.Rout : o is Points ? MapObjType.Points : MapObjType.Area;
        }

        public void GetRectFromObjects(ref LonLat upL, ref LonLat downR)
        {
            foreach (MapObject o in this.Where(o => o.Visible))
                o.GetRectFromObject(ref upL, ref downR);
        }

        /// <summary>Objects first, the ones on top last, then the caption frames over all of them.</summary>
        public void ShowLayer(Graphics g, MapCoordTransform coords)
        {
            if (!LayerVisible)
                return;
            // OrderBy is stable and false sorts before true, so OnTop objects are drawn last and
            // the others keep their list order.
            List<MapObject> visible = this.Where(o => o.Visible).OrderBy(o => o.OnTop).ToList();
            foreach (MapObject o in visible)
                o.ShowObj(g, coords);
            // Frames are placed and drawn after every object so they lie over all shapes. SetFrame
            // runs first so the frame follows the pixels just drawn.
            foreach (MapObject o in visible.Where(o => o.FrameVisible))
            {
                o.SetFrame(g, coords);
                o.ShowFrame(g);
            }
        }
    }

    /// <summary>The map's layers, drawn in order; hit-testing asks the last drawn first.</summary>
    public class LayersList : List<Layer>
    {
        /// <summary>
        /// Holds the group-frame settings that the three properties below forward to.
        /// </summary>
        private readonly FramesPos mFramesPos = new FramesPos();

        public bool FramesPositioning { get; set; }
        public bool DebugBoard { get; set; }
        public Color MultiFrameColor { get { return mFramesPos.MultiFrameColor; } set { mFramesPos.MultiFrameColor = value; } }
        public Image MultiPointImg { get { return mFramesPos.MultiPointImg; } set { mFramesPos.MultiPointImg = value; } }
        public Image MultiFrameImg { get { return mFramesPos.MultiFrameImg; } set { mFramesPos.MultiFrameImg = value; } }

        public Layer FindLayer(string name)
        {
            return this.FirstOrDefault(l => l.LayerName == name);
        }

        /// <summary>The layer holding the object.</summary>
        public Layer FindLayer(MapObject obj)
        {
            // The first layer in list order that contains the object, or null.
            return this.FirstOrDefault(l => l.Contains(obj));
        }

        public void ShowLayers(Graphics g, MapCoordTransform coords)
        {
            foreach (Layer l in this)
                l.ShowLayer(g, coords);
        }

        /// <summary>Draws the layers; false when a watched vehicle has left the view.</summary>
        public bool ShowWatchLayers(Graphics g, MapCoordTransform coords)
        {
            bool ok = true;
            foreach (Layer l in this.Where(l => l.LayerVisible))
                foreach (MapObject o in l.Where(o => o.Visible))
                    ok &= o.ShowWObj(g, coords, 1);
            return ok;
        }

        public void ClearWatching()
        {
            foreach (Layer l in this)
                foreach (MapObject o in l)
                    o.StopWatching();
        }

        public void GetRectFromObjects(ref LonLat upL, ref LonLat downR)
        {
            GetRectFromObjects(null, ref upL, ref downR);
        }

        /// <summary>The rectangle of the visible objects of the given kinds (all kinds for null), not the NoGlobal ones.</summary>
        public void GetRectFromObjects(MapObjType[] types, ref LonLat upL, ref LonLat downR)
        {
            // Seeds an inverted rectangle that any real point replaces; for example, one point at
            // (20,45) makes both corners (20,45). With nothing matching, the seeds are returned
            // unchanged.
            upL.Latitude = -180; upL.Longitude = 180; downR.Latitude = 180; downR.Longitude = -180;
            foreach (Layer l in this.Where(l => l.LayerVisible))
                foreach (MapObject o in l.Where(o => o.Visible && !o.NoGlobal && (types == null || types.Contains(Layer.TypeOf(o)))))
                    o.GetRectFromObject(ref upL, ref downR);
        }

        public MapObject GetObjOnCursor(int x, int y, out MapObject second)
        {
            second = null;
            MapObject first = null;
            // Searches in reverse drawing order. The second result must be a different object and
            // ends the search; with only one hit, second stays null.
            foreach (Layer l in Enumerable.Reverse(this).Where(l => l.LayerVisible))
                foreach (MapObject o in Enumerable.Reverse(l).Where(o => o.Visible))
                {
                    MapObject hit = o.GetObjOnCursor(x, y);
                    if (hit == null) continue;
                    if (first == null) first = hit;
                    else if (second == null && hit != first) { second = hit; return first; }
                }
            return first;
        }

        public string FindToolTip(int x, int y)
        {
            return FindToolTip(x, y, o => true);
        }

        public string FindToolTipAreasOnly(int x, int y)
        {
            return FindToolTip(x, y, o => Layer.TypeOf(o) == MapObjType.Area);
        }

        /// <summary>The tooltip of the topmost visible object that the filter takes.</summary>
        private string FindToolTip(int x, int y, Func<MapObject, bool> filter)
        {
            // Objects are tested topmost first, and the first non-null tooltip wins.
            foreach (Layer l in Enumerable.Reverse(this).Where(l => l.LayerVisible))
                foreach (MapObject o in Enumerable.Reverse(l).Where(o => o.Visible && o.TooltipVisible && filter(o)))
                {
                    string tip = o.FindToolTip(x, y);
                    if (tip != null) return tip;
                }
            return null;
        }

        /// <summary>The stop (last point) of a route with visible stops under the cursor.</summary>
        public LonLat FindParking(int x, int y)
        {
            // Matches within a 5-pixel box around the last point's stored pixel, for routes that
            // show stops and have points.
            foreach (Layer l in this.Where(l => l.LayerVisible))
                foreach (Route r in l.OfType<Route>().Where(r => r.Visible && r.ParkingVisible && r.PtsCount > 0))
                {
                    LonLat last = r.PointsLst[r.PtsCount - 1];
                    Point p = last.GetPointXY();
                    if (Math.Abs(p.X - x) <= 5 && Math.Abs(p.Y - y) <= 5)
                        return last;
                }
            return null;
        }

        public void UnSelectAll()
        {
            foreach (Layer l in this)
                foreach (MapObject o in l)
                {
                    o.Selected = false;
                    o.SelectedExtra = false;
                }
        }

        public void SetInfoFrames(bool name, bool desc, bool frame)
        {
            foreach (Layer l in this)
                l.SetInfoFrames(name, desc, frame);
        }

        public void SetInfoFrames(bool name, bool desc, bool frame, bool areas)
        {
            foreach (Layer l in this)
                foreach (MapObject o in l.Where(o => areas || Layer.TypeOf(o) != MapObjType.Area))
                {
                    o.NameVisible = name;
                    o.DescVisible = desc;
                    o.FrameVisible = frame;
                }
        }

        public void SetInfoFrames(bool name, bool desc, bool frame, bool parking, bool parkingNumbers)
        {
            SetInfoFrames(name, desc, frame);
            SetParkingFrames(parking, parkingNumbers);
        }

        public void SetParkingFrames(bool parking, bool numbers)
        {
            foreach (Layer l in this)
                foreach (Route r in l.OfType<Route>())
                {
                    r.ParkingVisible = parking;
                    // Route numbers are shown by turning on the route's name.
                    r.NameVisible = numbers;
                }
        }

        public void SetAreasFrames(bool visible)
        {
            foreach (Layer l in this)
                foreach (MapObject o in l.Where(o => Layer.TypeOf(o) == MapObjType.Area))
                    o.FrameVisible = visible;
        }

        /// <summary>Shows the objects whose Tag is among the given ones, hides the others that carry a tag.</summary>
        public void SetTags(IEnumerable<object> tags)
        {
            // Membership follows the tags' Equals and GetHashCode. Objects with a null Tag keep
            // their visibility.
            HashSet<object> set = new HashSet<object>(tags);
            foreach (Layer l in this)
                foreach (MapObject o in l.Where(o => o.Tag != null))
                    o.Visible = set.Contains(o.Tag);
        }
    }

    public class AreaEditorEventArgs : EventArgs
    {
        public BaseArea Area { get; set; }
        public ModTypes ModType { get; set; }
    }
}
