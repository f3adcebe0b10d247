/*
 * Holds the vector map objects fetched from AGS.ExternMDS for the current view and draws them onto
 * a Graphics. DrawDigitMapNewQuery turns the pixel corners of the requested image into a
 * longitude/latitude rectangle and replaces the list contents with the store's result for that
 * zoom. It then calls DrawDigitMap, which filters each object by its layer's Visible flag and
 * dispatches on its type to a per-shape drawing method. Each shape method converts geographic
 * points to pixels through MapCoordTransform and increments a static per-type counter, which
 * ClearCnt resets before each query.
 */
using System;
using System.Collections.Generic;
using Torlafen.ExternMap;
using System.Drawing;
using Torlafen.Kernel;


namespace Torlafen.MapControl
{
    public class DigitalMap : List<Torlafen.ExternMap.MapDigObject>
    {
        /// <summary>
        /// Per-type draw counters; because they are static, every DigitalMap instance shares them.
        /// </summary>
        private static int mLine = 0;
        private static int mCircle = 0;
        private static int mElipse = 0;
        private static int mPolyline = 0;
        private static int mArc = 0;
        private static int mText = 0;
        /// <summary>
        /// Layer list searched by LayerVisible; it stays empty when there is no store, and then no
        /// object is drawn.
        /// </summary>
        private List<Torlafen.ExternMap.MapDigLayer> mLayers = new List<Torlafen.ExternMap.MapDigLayer>();

        public DigitalMap()
            : base()
        {
            if (AGS.ExternMDS == null) return;
            mLayers.Clear();
            // Each store layer is wrapped in a new MapDigLayer built from it; these are the
            // entries whose Visible flag LayerVisible reads.
            foreach (Torlafen.ExternMap.MapDigLayer l in AGS.ExternMDS.Layers)
            {
                mLayers.Add(new MapDigLayer(l));
            }
        }

        public void DrawDigitMapNewQuery(Torlafen.MapInterface.MapImageParams p, Graphics g, MapCoordTransform coords)
        {
            if (AGS.ExternMDS == null) return;
            LonLat ltop = new LonLat(), rbot = new LonLat();
            // Pixel (0,0) and (Width, Height) are the image's upper-left and lower-right corners,
            // and their geographic positions bound the area requested from the store.
            coords.Pix2LL(0, 0, ref ltop);
            coords.Pix2LL(p.Size.Width, p.Size.Height, ref rbot);

            RectangleD r = new RectangleD();
            r.LeftUperCorner.X = ltop.Longitude;
            r.LeftUperCorner.Y = ltop.Latitude;
            r.RightDownCorner.X = rbot.Longitude;
            r.RightDownCorner.Y = rbot.Latitude;

            // The store is queried by zoom and geographic rectangle, and its result becomes this
            // list's entire contents.
            List<MapDigObject> list = AGS.ExternMDS.Get(p.Zoom, r);

            // Clearing first keeps objects from an earlier view out of the current drawing.
            this.Clear();
            this.AddRange(list);

            // Counters are reset before drawing, so after this call they reflect only the current
            // query.
            ClearCnt();

            DrawDigitMap(g, coords);

            ShowCnt();
        }

        public void DrawDigitMap(Graphics g, MapCoordTransform coords)
        {
            foreach (MapDigObject dig in this)
            {
                // An object is skipped when its layer ID is not in Layers or its layer is hidden.
                if (this.LayerVisible(dig.LayerID))
                {
                    DrawDigitObject(dig, g, coords);
                }
            }
        }

        /// <summary>
        /// The setter replaces the list LayerVisible searches, so visibility is then decided by the
        /// assigned layers.
        /// </summary>
        public List<Torlafen.ExternMap.MapDigLayer> Layers
        {
            get { return mLayers; }
            set { mLayers = value; }
        }

        /// <summary>
        /// Linear search in which the first layer with a matching ID decides; an unknown ID counts
        /// as hidden.
        /// </summary>
        private bool LayerVisible(int idLayer)
        {
            foreach (Torlafen.ExternMap.MapDigLayer l in mLayers)
            {
                if (l.ID == idLayer)
                {
                    return l.Visible;
                }
            }
            return false;
        }

        private void DrawDigitObject(MapDigObject dig, Graphics g, MapCoordTransform coords)
        {
            // Types without a case fall through to default and are not drawn.
            switch (dig.Type)
            {
                case MapDigObjectTypes.Line:
                    this.DrawLineObject(dig, g, coords);
                    break;
                case MapDigObjectTypes.Circle:
                    this.DrawCircleObject(dig, g, coords);
                    break;
                case MapDigObjectTypes.Elipse:
                    this.DrawElipseObject(dig, g, coords);
                    break;
                case MapDigObjectTypes.PolyLine:
                    this.DrawPolylineObject(dig, g, coords);
                    break;
                case MapDigObjectTypes.Arc:
                    this.DrawArcObject(dig, g, coords);
                    break;
                case MapDigObjectTypes.TextObject:
                    this.DrawTextObject(dig, g, coords);
                    break;
                default:
                    break;
            }
        }

        private void DrawLineObject(MapDigObject dig, Graphics g, MapCoordTransform coords)
        {
            // Each draw method casts to its concrete class and returns silently, without counting,
            // when the object's Type does not match its class.
            LineDigObject dg = dig as LineDigObject;
            if (dg == null) return;
            DigitalMap.mLine++;
            // Antialiasing is set on the shared Graphics and stays on for everything drawn
            // afterwards.
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            LonLat ll1 = new LonLat(dg.Start.X, dg.Start.Y);
            LonLat ll2 = new LonLat(dg.Stop.X, dg.Stop.Y);
            // The pixel position is stored in the LonLat itself and read back with GetPointXY.
            ll1.SetPointXY(coords.LL2Pixel(ll1));
            ll2.SetPointXY(coords.LL2Pixel(ll2));
            Pen pen = new Pen(dg.Color);
            pen.DashStyle = dg.LineType;
            pen.Width = dg.Width;
            g.DrawLine(pen, ll1.GetPointXY(), ll2.GetPointXY());
        }

        private void DrawCircleObject(MapDigObject dig, Graphics g, MapCoordTransform coords)
        {
            DigitalMap.mCircle++;
        }

        private void DrawElipseObject(MapDigObject dig, Graphics g, MapCoordTransform coords)
        {
            EllipseDigObject dg = dig as EllipseDigObject;
            if (dg == null) return;
            DigitalMap.mElipse++;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            LonLat ll1 = new LonLat(dg.Rect.LeftUperCorner.X, dg.Rect.LeftUperCorner.Y);
            ll1.SetPointXY(coords.LL2Pixel(ll1));
            LonLat ll2 = new LonLat(dg.Rect.RightDownCorner.X, dg.Rect.RightDownCorner.Y);
            ll2.SetPointXY(coords.LL2Pixel(ll2));
            Point P1 = ll1.GetPointXY();
            Point P2 = ll2.GetPointXY();
            // Width and height are plain corner differences, so the ellipse is bounded by the
            // pixel rectangle spanning the stored upper-left and lower-right corners.
            Rectangle er = new Rectangle(P1.X, P1.Y, P2.X - P1.X, P2.Y - P1.Y);
            Pen pen = new Pen(dg.Color);
            pen.DashStyle = dg.LineType;
            pen.Width = dg.Width;
            g.DrawEllipse(pen, er);
        }

        private void DrawPolylineObject(MapDigObject dig, Graphics g, MapCoordTransform coords)
        {
            PolyLineDigObject dg = dig as PolyLineDigObject;
            if (dg == null) return;
            DigitalMap.mPolyline++;
            // Polylines with fewer than two points are counted but not drawn, since DrawLines
            // needs at least two points.
            if (dg.Points.Count < 2) return;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            List<Point> pktList = new List<Point>();
            LonLat ll = new LonLat();
            foreach (PointD pd in dg.Points)
            {
                ll = new LonLat(pd.X, pd.Y);
                ll.SetPointXY(coords.LL2Pixel(ll));
                pktList.Add(ll.GetPointXY());
            }
            Pen pen = new Pen(dg.Color);
            pen.Width = dg.Width;
            pen.DashStyle = dg.LineType;

            if (pktList.Count > 1)
                g.DrawLines(pen, pktList.ToArray());
        }

        private void DrawArcObject(MapDigObject dig, Graphics g, MapCoordTransform coords)
        {
            ArcDigObject dg = dig as ArcDigObject;
            if (dg == null) return;
            DigitalMap.mArc++;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            LonLat ll1 = new LonLat(dg.Rect.LeftUperCorner.X, dg.Rect.LeftUperCorner.Y);
            ll1.SetPointXY(coords.LL2Pixel(ll1));
            LonLat ll2 = new LonLat(dg.Rect.RightDownCorner.X, dg.Rect.RightDownCorner.Y);
            ll2.SetPointXY(coords.LL2Pixel(ll2));
            PointF P1f = (PointF)ll1.GetPointXY();
            PointF P2f = (PointF)ll2.GetPointXY();
            RectangleF er = new RectangleF(P1f.X, P1f.Y, P2f.X - P1f.X, P2f.Y - P1f.Y);
            Pen pen = new Pen(dg.Color);
            pen.DashStyle = dg.LineType;
            // Arcs use a fixed one-pixel pen regardless of the object's Width.
            pen.Width = 1;
            // Any exception from DrawArc is discarded, so one arc cannot abort the loop in
            // DrawDigitMap and the remaining objects still draw.
            try
            {
                g.DrawArc(pen, er, dg.StartAngle, dg.SweepAngle);
            }
            catch (Exception) { }
        }

        private void DrawTextObject(MapDigObject dig, Graphics g, MapCoordTransform coords)
        {
            TextDigObject dg = dig as TextDigObject;
            if (dg == null) return;
            DigitalMap.mText++;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            LonLat ll1 = new LonLat(dg.Rect.LeftUperCorner.X, dg.Rect.LeftUperCorner.Y);
            ll1.SetPointXY(coords.LL2Pixel(ll1));
            LonLat ll2 = new LonLat(dg.Rect.RightDownCorner.X, dg.Rect.RightDownCorner.Y);
            ll2.SetPointXY(coords.LL2Pixel(ll2));
            // Text is anchored at the pixel position of the rectangle's upper-left corner, in a
            // fixed 8.25-point font and the object's colour.
            PointF P1f = (PointF)ll1.GetPointXY();
            SolidBrush br = new SolidBrush(dg.Color);
            g.DrawString(dg.Text, new Font("Microsoft Sans Serif", 8.25f), br, P1f);
        }

        /// <summary>
        /// Appends two objects on layer 45 to the given list: a black two-point line, and a red
        /// polyline of 100 random points inside longitude 20–21 and latitude 50–51.
        /// </summary>
        private void Simulator(List<MapDigObject> digObjs)
        {
            // Linia z punktu do punktu
            LineDigObject dug = new LineDigObject();
            dug.Color = Color.Black;
            dug.ID = 1234;
            dug.LayerID = 45;
            dug.Start.X = 11.689453125;
            dug.Start.Y = 56.8970039212726;
            dug.Stop.X = 28.32275390625;
            dug.Stop.Y = 46.5135155805974;
            dug.Type = MapDigObjectTypes.Line;
            dug.Width = 2;
            digObjs.Add(dug);
            // Polilinia
            Random random = new Random();
            PolyLineDigObject pu = new PolyLineDigObject();
            pu.Color = Color.Red;
            pu.ID = 1234;
            pu.LayerID = 45;
            for (int i = 0; i < 100; i++)
            {
                PointD p = new PointD();
                p.X = 20.0 + random.NextDouble();
                p.Y = 50.0 + random.NextDouble();
                pu.Points.Add(p);
            }
            pu.Type = MapDigObjectTypes.PolyLine;
            pu.Width = 4;

            digObjs.Add(pu);
        }


        /// <summary>
        /// Resets all six counters; since they are static, this also clears the counts seen by
        /// other instances.
        /// </summary>
        private void ClearCnt()
        {
            DigitalMap.mLine = 0;
            DigitalMap.mCircle = 0;
            DigitalMap.mElipse = 0;
            DigitalMap.mPolyline = 0;
            DigitalMap.mArc = 0;
            DigitalMap.mText = 0;
        }

        private static void ShowCnt()
        {
        }
    }
}
