/*
 * Interactive tool for measuring distance along a polyline on the map: clicks append vertices, a
 * vertex can be dragged, and clicking it without moving shows a delete button. Vertices are kept
 * as LonLat values in mPList. Show reprojects them to pixels through the current transform and
 * draws the line with a kilometre label on each segment. While the mouse hovers, PaintLine draws a
 * line from the last vertex to the cursor with that leg's length and the running total. mMode
 * drives the flow: FirstLast appends, OnPoint drags, DelMode waits for the delete click.
 */
using Torlafen.DataTypes;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Torlafen.MapControl
{
    public class PolyLineMeasure : PolyEditor
    {
        MapCoordTransform mCoords;
        /// <summary>
        /// Holds the last vertex index once any vertex exists, else -1; PaintLine draws nothing
        /// while it is negative.
        /// </summary>
        private int IdxFirstLast = -1;                  // Czy jest w trakcje czy mysz mieści się na ostatnim punkcie. W drugim przypadku wskazuje na : mPlist.Count - 1.

        public PolyLineMeasure()
            : base(AreaTypes.Polyline)
        {
        }

        /// <summary>
        /// Forces append mode so the first clicks add vertices.
        /// </summary>
        public override void ShowDefault(Graphics g, MapCoordTransform coords)
        {
            mMode = MoveMode.FirstLast;
            Show(g, coords);
        }

        public override void ShowEditedArea(BaseArea area, Graphics g, MapCoordTransform coords)
        {
            mMode = MoveMode.Default;                   // Tak, Default, bez znaczenia. 
            SetList(area, coords);
            Show(g, coords);
        }

        /// <summary>
        /// Refreshes each vertex's cached pixel position before drawing, so hit tests in the mouse
        /// handlers match the current view. Drawing is skipped while mHardDraw is false, which
        /// MouseDown sets when a vertex is grabbed.
        /// </summary>
        public override void Show(Graphics g, MapCoordTransform coords)
        {
            mCoords = coords;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            List<Point> points = new List<Point>();

            foreach (LonLat ll in mPList)
            {
                ll.SetPointXY(coords.LL2Pixel(ll));
                points.Add(ll.GetPointXY());
            }
            mCenter.SetPointXY(coords.LL2Pixel(mCenter));

            if (mHardDraw) DrawMyPolyline(points, g);


            if (mMode == MoveMode.DelMode)
                DrawDelButton(g, mPList[IdxOnDelete].GetPointXY(), false);
        }

        public override void Show(Graphics g, MapCoordTransform coords, LonLat[] points, double tolerance)
        {
        }


        /// <summary>
        /// Returns true when this editor handled the event. With a left-button drag, only OnPoint
        /// mode is handled; every other mode returns false.
        /// </summary>
        public override bool MouseMove(MouseEventArgs e, Control ctrl, Bitmap bigOrgin)
        {
            if (e.Button == MouseButtons.None)
            {
                // In delete mode the button is drawn highlighted only when the pointer first
                // enters it, and the control is refreshed when the pointer leaves, to erase that
                // highlight.
                if (mMode == MoveMode.DelMode)
                {
                    bool old = mOnDelete;
                    mOnDelete = MouseOnDelete(e);
                    Graphics g = ctrl.CreateGraphics();

                    if (mOnDelete)
                        ctrl.Cursor = Cursors.Hand;
                    else
                        ctrl.Cursor = Cursors.Default;

                    if (mOnDelete && !old)
                        DrawDelButton(g, mPList[IdxOnDelete].GetPointXY(), true);

                    if (!mOnDelete) if (old) ctrl.Refresh();            // Odświeżam obrazek w kontrolce aby wymazać przycik usunięcia.

                    return true;
                }

                // Any hover with at least one vertex puts the editor back into append mode, which
                // also leaves the mode set by an earlier drag.
                FirstLastCheck(e);
                // A tolerance of 4 around a vertex counts as on it, and the control is refreshed
                // to show the hand cursor state; elsewhere in append mode the preview line follows
                // the cursor.
                if (MouseOnPoint(e, 4) >= 0)
                {
                    ctrl.Cursor = Cursors.Hand;
                    ctrl.Refresh();
                }
                else
                {
                    ctrl.Cursor = Cursors.Cross;
                    if (mMode == MoveMode.FirstLast)
                        DrawMouseMove(e, ctrl, bigOrgin, MoveMode.FirstLast);
                }

                mOld.X = e.X;
                mOld.Y = e.Y;
                return true;
            }
            else if (e.Button == MouseButtons.Left)
            {
                switch (mMode)
                {
                    case MoveMode.OnPoint:
                        {
                            DrawMouseMove(e, ctrl, bigOrgin, MoveMode.OnPoint);
                            return true;
                        }
                    case MoveMode.BetweenPts:
                    case MoveMode.Default:
                    case MoveMode.DelMode:
                    case MoveMode.FirstLast:
                        {
                            return false;
                        }
                }
            }
            return true;
        }

        /// <summary>
        /// Returns how the control should redraw after a button release. A drag on a vertex moves
        /// it, a plain click in append mode adds a vertex, and a plain click on a vertex shows its
        /// delete button. The next click removes the vertex only if it lands on that button, and
        /// leaves delete mode either way.
        /// </summary>
        public override RefreshMode MouseUp(MouseEventArgs e, Control ctrl, MapCoordTransform coords, bool isMoved)
        {
            mOld.X = e.X;
            mOld.Y = e.Y;
            mHardDraw = true;

            if (isMoved)
            {
                if (mMode == MoveMode.OnPoint)
                {
                    if (IdxOnPoint >= 0)
                    {
                        LonLat newLll = new LonLat();
                        coords.Pix2LL(e.X, e.Y, ref newLll);
                        newLll.SetPointXY(coords.LL2Pixel(newLll));                       // Wyliczam na nowo wartość Pointxy, ponieważ może ona być używana w innych wierzchołkach.
                        // The moved vertex is replaced by a new LonLat at the release position
                        // rather than being edited in place.
                        mPList[IdxOnPoint] = newLll;
                        return RefreshMode.Refresh;
                    }
                    return RefreshMode.NoRefresh;
                }
                return RefreshMode.RefreshMove;
            }

            if (mMode == MoveMode.FirstLast)
            {
                LonLat ll = new LonLat();
                coords.Pix2LL(e.X, e.Y, ref ll);                               // Punkt na którym wciśnięto myszkę.
                ll.SetPointXY(coords.LL2Pixel(ll));
                Point pt = ll.GetPointXY();
                mPList.Add(ll);
                return RefreshMode.Refresh;
            }
            if (mMode == MoveMode.OnPoint)
            {
                mMode = MoveMode.DelMode;
                return RefreshMode.Refresh;
            }
            if (mMode == MoveMode.DelMode)
            {
                mOnDelete = MouseOnDelete(e);
                mMode = MoveMode.Default;
                if (mOnDelete)
                {
                    mPList.RemoveAt(IdxOnDelete);
                    IdxOnPoint = -1;                            // Gdyby przy usuwaniu myszka wciąż znajdowała na punkcie ....
                    IdxBetween = -1;                            // .....to tryb "mode" zmienia wciąż na "OnPoint" i uniemożliwia rysowanie.
                    IdxOnDelete = -1;
                }
                return RefreshMode.Refresh;
            }
            return RefreshMode.NoRefresh;
        }

        public override bool MouseDownOnAreaPoint(MouseEventArgs e)
        {
            mHardDraw = true;
            IdxOnPoint = MouseOnPoint(e, 4);
            if (IdxOnPoint >= 0)
            {
                mMode = MoveMode.OnPoint;
                mHardDraw = false;
                return true;
            }
            return false;
        }

        /// <summary>
        /// In delete mode the mode is kept so that MouseUp can test whether the click hit the
        /// button. Grabbing a vertex remembers it as the one a later delete removes.
        /// </summary>
        public override void MouseDown(MouseEventArgs e, Control ctrl)
        {
            mHardDraw = true;
            if (mMode == MoveMode.DelMode)
                return;
            if (mMode != MoveMode.FirstLast)
                mMode = MoveMode.Default;

            IdxOnPoint = MouseOnPoint(e, 4);
            if (IdxOnPoint >= 0)
            {
                IdxOnDelete = IdxOnPoint;
                mMode = MoveMode.OnPoint;
                mHardDraw = false;
            }
        }

        public override void DrawShape(Graphics g, MouseEventArgs e, MoveMode drawMode)
        {
            DrawMyPolyline(GetPolyPoints(e, drawMode), g);
            PaintLine(e, g);
        }


        public override List<LonLat> GetPoints()
        {
            return mPList;
        }

        public override void SetDefaultList(MapCoordTransform coords)
        {
        }

        public override IAreaEditor ConvertEditor(AreaTypes type)
        {
            return this;
        }

        protected override void BetweenPts(MouseEventArgs e)
        {
        }

        /// <summary>
        /// The polyline is open, so there is no wrap-around: with 3 vertices Next(1) is 2, while
        /// Next(2) and any negative index throw.
        /// </summary>
        protected override int Next(int idx)
        {
            if (idx < 0)
                throw new System.Exception("Nieprawidłowy index !");

            int next = idx >= mPList.Count - 1 ? -1 : idx + 1;

            if (next < 0)
                throw new System.Exception("Nieprawidłowy index !");

            return next;
        }

        /// <summary>
        /// Mirror of Next: Prev(0) and any index at or past Count throw.
        /// </summary>
        protected override int Prev(int idx)
        {
            if (idx >= mPList.Count)
                throw new System.Exception("Nieprawidłowy index !");

            int prev = idx <= 0 ? -1 : idx - 1;

            if (prev < 0)
                throw new System.Exception("Nieprawidłowy index !");

            return prev;
        }

        /// <summary>
        /// Draws the segments in semi-transparent red only when there are at least two points, then
        /// a square on every vertex and the length labels.
        /// </summary>
        private void DrawMyPolyline(List<Point> points, Graphics g)
        {
            if (points == null) return;

            SolidBrush sb = new SolidBrush(Color.FromArgb(80, 98, 91, 157));
            Pen p = new Pen(Color.FromArgb(140, Color.Red), 1);

            if (points.Count > 1)
                g.DrawLines(p, points.ToArray());

            sb.Dispose();
            p.Dispose();

            foreach (Point gp in points)
            {
                DrawSquarePoint(g, gp, 5);
            }

            DrawAllSegLen(points, g);
        }

        /// <summary>
        /// Labels need points to line up index by index with mPList; on a mismatch a message is
        /// shown and no label is drawn.
        /// </summary>
        private void DrawAllSegLen(List<Point> points, Graphics g)
        {
            if (points.Count != mPList.Count)
            {
                Kernel.TorlafenMessageBox.Show("DrawAllSegLen", "Błąd");
                return;
            }
            int cnt = mPList.Count;

            for (int i = 0; i < cnt - 1; i++)
            {
                LonLat ll1 = mPList[i];
                LonLat ll2 = mPList[i + 1];
                Point p1 = points[i];
                Point p2 = points[i + 1];

                DrawSegLen(g, p1, p2, ll1, ll2);
            }
        }


        private void DrawSegLen(Graphics g, Point p1, Point p2, LonLat ll1, LonLat ll2)
        {
            double len = GetLen(ll1, ll2);
            string str = string.Format("{0:F3}km", len);
            Font f = new Font("Microsoft Sans Serif", 8, FontStyle.Bold);
            SizeF sf = g.MeasureString(str, f);

            // The angle in degrees is taken from the pixel positions, with y pointing down, and is
            // passed unflipped to GetStartCaption.
            float arc = (float)(Math.Atan2(p2.Y - p1.Y, p2.X - p1.X) * 180 / Math.PI);               // Odwracam co 180. Działa dla stopni max 90 stopni - 1 i 4 ćwiartka.
            Point start = GetStartCaption(p1, p2, sf, arc);

            // Turns angles in the left half by 180 so text never reads upside down; for example
            // 135 becomes -45 and -120 becomes 60.
            if (arc >= 90 && arc <= 180)
                arc -= 180;
            if (arc >= -180 && arc <= -90)
                arc += 180;

            // Rotation applies around the caption start; ResetTransform afterwards keeps it from
            // affecting later drawing on the same Graphics.
            g.TranslateTransform((float)(start.X), (float)(start.Y));
            g.RotateTransform(arc);
            g.SmoothingMode = SmoothingMode.Default;
            g.DrawString(str, f, Brushes.Blue, 0, 0);
            g.ResetTransform();
            f.Dispose();
        }

        /// <summary>
        /// Start of caption in first quadrant.
        /// </summary>
        public Point GetStartCaption(Point p1, Point p2, SizeF size, double arc1)
        {
            Point mPofCaption = new Point();
            Point mPofLabel = new Point();

            mPofCaption.X = p1.X > p2.X ? p2.X + (p1.X - p2.X) / 2 : p1.X + (p2.X - p1.X) / 2;
            mPofCaption.Y = p1.Y > p2.Y ? p2.Y + (p1.Y - p2.Y) / 2 : p1.Y + (p2.Y - p1.Y) / 2;

            mPofLabel.X = (int)(Math.Abs((mPofCaption.X - p1.X) * (size.Width / 2) / LonLat.GetLen(p1, mPofCaption)));
            mPofLabel.Y = (int)(Math.Abs((mPofCaption.Y - p1.Y) * (size.Width / 2) / LonLat.GetLen(p1, mPofCaption)));

            if (arc1 > 90 && arc1 <= 180)
            {
                mPofCaption.X += -mPofLabel.X;
                mPofCaption.Y += +mPofLabel.Y;
            }
            ;
            if (arc1 > -180 && arc1 <= -90)
            {
                mPofCaption.X += -mPofLabel.X;
                mPofCaption.Y += -mPofLabel.Y;
            }
            ;
            if (arc1 > -90 && arc1 <= 0)
            {
                mPofCaption.X += -mPofLabel.X;
                mPofCaption.Y += +mPofLabel.Y;
            }
            ;
            if (arc1 > 0 && arc1 <= 90)
            {
                mPofCaption.X += -mPofLabel.X;
                mPofCaption.Y += -mPofLabel.Y;
            }
            ;

            return mPofCaption;
        }

        /// <summary>
        /// Great-circle distance in km from the spherical law of cosines: the central angle in
        /// degrees times 111.196672 km per degree. For example, two equator points 1 degree apart
        /// give about 111.197 km.
        /// </summary>
        public static double GetLen(LonLat a, LonLat b)
        {
            double pi = Math.PI / 180;
            double latA = a.Latitude * pi;
            double latB = b.Latitude * pi;
            double lonX = (a.Longitude - b.Longitude) * pi;
            return Math.Acos(Math.Sin(latA) * Math.Sin(latB) + Math.Cos(latA) * Math.Cos(latB) * Math.Cos(lonX)) / pi * 111.196672;
        }

        private void FirstLastCheck(MouseEventArgs e)
        {
            if (mPList.Count > 0)
            {
                IdxFirstLast = mPList.Count - 1;
                IdxBetween = -1;
                mMode = MoveMode.FirstLast;
                return;
            }
            IdxFirstLast = -1;
        }

        /// <summary>
        /// Draws the line from the cursor back to the last vertex with its label. The red total
        /// printed at the cursor adds that leg to the length of all placed segments.
        /// </summary>
        private void PaintLine(MouseEventArgs e, Graphics g)
        {
            if (IdxFirstLast < 0) return;
            LonLat mLL = new LonLat();
            
            mCoords.Pix2LL(e.X, e.Y, ref mLL);
            LonLat lleft = mPList[IdxFirstLast];
            Point p1 = new Point(e.X, e.Y);
            Point p2 = lleft.GetPointXY();
            g.DrawLine(Pens.Blue, p1, p2);
            DrawSegLen(g, p1, p2, mLL, lleft);


            double len = SumLen();
            len += LonLat.GetLen(mLL, lleft);
            string str = string.Format("Suma: {0:F3}km", len);
            Font f = new Font("Microsoft Sans Serif", 10, FontStyle.Bold);
            g.DrawString(str, f, Brushes.Red, e.X, e.Y);
        }

        /// <summary>
        /// Sums consecutive legs; zero or one vertex gives 0.
        /// </summary>
        private double SumLen()
        {
            double len = 0;             // km.
            int cnt = mPList.Count;

            for (int i = 0; i < cnt - 1; i++)
            {
                LonLat ll1 = mPList[i];
                LonLat ll2 = mPList[i + 1];
                len += LonLat.GetLen(ll1, ll2);
            }

            return len;
        }

        // Wypełnia listę Tą wartością.
        private void SetList(BaseArea area, MapCoordTransform coords)
        {
            mPList.Clear();
            IdxBetween = -1;

            foreach (LonLat item in area.PointList)
            {
                item.SetPointXY(coords.LL2Pixel(item));
                mPList.Add(item);
            }
        }

    }

}
