/*
 * Edits and draws a circle on the map, stored as two geographic points: a center and a border
 * point on the rim. Mouse handlers decide a drag mode: MouseDown hit-tests the border handle and
 * the center mark. During the drag, DrawShape redraws a preview from pixel positions. MouseUp
 * writes the final position back into longitude/latitude. Each Show converts both points to pixels
 * with the current map transform before painting, and OnCircleMove reports the center and the
 * radius in kilometres after each committed change.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using System.Windows.Forms;

using Torlafen.DataTypes;

namespace Torlafen.MapControl {
    /// <summary>
    /// Редактирование, рисование окружности.
    /// </summary>
    public class CircleEditor : AreaEditor {
        public CircleEditor()
            : base(AreaTypes.Circle) {
        }

        /// <summary>
        /// Cached from the first Show call only; DrawShape and SetMoveCenter depend on it, so a
        /// Show overload must run before any drag.
        /// </summary>
        private MapCoordTransform mCoords;//координатные преобразования.
        public event CircleMoveDelegate OnCircleMove;//событие оповещающее, о изменении окружности.
        /// <summary>
        /// Absolute longitude/latitude offsets of the border from the center, taken in MouseDown
        /// when the center is grabbed; both are never negative, and a moved center gets its border
        /// at center plus these values.
        /// </summary>
        private double mLatDelta;//когда меняем центр, это смещение границы.
        private double mLonDelta;
        /// <summary>
        /// Rim point; its distance from mCenter is the radius in both the pixel drawing and the
        /// kilometre length.
        /// </summary>
        private LonLat mBorder = new LonLat();//второй конец для рисования.

        //показываем при загрузки.
        public override void ShowDefault(Graphics g, MapCoordTransform coords) {
            // Resets any leftover drag mode so the next mouse press starts fresh.
            mMode = MoveMode.Default;
            if (mDefaultView) {
                // Places the center at the map's middle point and the border 50 pixels below it on
                // screen.
                SetDefaultList(coords);
            }
            this.Show(g, coords);
            double r = this.GetLen();
            // Announces the initial geometry to any subscriber, as after an edit.
            CircleMove(this.mCenter, r);
        }

        //показывает выбранную существующую область.
        public override void ShowEditedArea(BaseArea area, Graphics g, MapCoordTransform coords) {
            mMode = MoveMode.Default;
            // Loads center and border from the area's first two points; with fewer than two points
            // the previous values stay.
            SetList(area, coords);
            Show(g, coords);
        }

        public override void Show(Graphics g, MapCoordTransform coords,
            LonLat[] points, double tolerance) {
            // This overload only caches the transform and draws nothing.
            if (mCoords == null) {
                mCoords = coords;
            }
        }

        //используется для отображения, для сохранения места - обертка для DrawMyCircle
        public override void Show(Graphics g, MapCoordTransform coords) {
            if (mCoords == null) {
                mCoords = coords;
            }
            g.SmoothingMode = SmoothingMode.AntiAlias;
            // Pixel positions are recomputed from longitude/latitude on every call, so pans and
            // zooms between calls are picked up.
            mCenter.SetPointXY(coords.LL2Pixel(mCenter));
            mBorder.SetPointXY(coords.LL2Pixel(mBorder));

            Point center = mCenter.GetPointXY();
            Point border = mBorder.GetPointXY();
            DrawMyCircle(g, center, border);
        }

        //движения мыши для рисования окружности
        public override bool MouseMove(MouseEventArgs e, Control ctrl, Bitmap bigOrgin) {
            if (e.Button == MouseButtons.None) {
                // A 4-pixel tolerance means the cursor must be within 3 pixels of the handle on
                // each axis.
                if (MouseOnPoint(e, 4) || MouseOnCenter(e)) {
                    ctrl.Cursor = Cursors.Hand;
                }
                else {
                    ctrl.Cursor = Cursors.Default;
                }
                return true;
            }
            else if (e.Button == MouseButtons.Left) {
                if (mMode == MoveMode.OnPoint) {
                    DrawMouseMove(e, ctrl, bigOrgin, MoveMode.OnPoint);
                    return true;
                }
                else if (mMode == MoveMode.OnCenter) {
                    DrawMouseMove(e, ctrl, bigOrgin, MoveMode.OnCenter);
                    return true;
                }
                else if (mMode == MoveMode.BetweenPts ||//эти варианты относятся к полигону
                    mMode == MoveMode.Default || mMode == MoveMode.DelMode ||
                    mMode == MoveMode.FirstLast) {
                    // Polygon-only modes: false tells the caller the circle did not handle this
                    // drag.
                    return false;
                }
            }
            return true;
        }

        //окончание движения мыши
        public override RefreshMode MouseUp(MouseEventArgs e, Control ctrl,
            MapCoordTransform coords, bool isMoved) {
            // Cleared again by MouseDown when a handle is hit; a release always sets it back.
            mHardDraw = true;
            if (isMoved) {
                if (mMode == MoveMode.OnPoint) {
                    // The release position becomes the new rim point; the center stays put.
                    coords.Pix2LL(e.X, e.Y, ref mBorder);
                    mBorder.SetPointXY(coords.LL2Pixel(mBorder));
                    double r = this.GetLen();
                    this.CircleMove(this.mCenter, r);
                    return RefreshMode.Refresh;
                }
                else if (mMode == MoveMode.OnCenter) {
                    SetMoveCenter(e, coords);
                    double r = this.GetLen();
                    this.CircleMove(this.mCenter, r);
                    return RefreshMode.Refresh;
                }
                else {
                    // Moved without grabbing a handle: the caller is asked for a move refresh
                    // instead of a shape change.
                    return RefreshMode.RefreshMove;
                }
            }
            return RefreshMode.NoRefresh;
        }

        //нажатие мыши
        public override void MouseDown(MouseEventArgs e, Control ctrl) {
            mHardDraw = true;
            // In delete mode the press is ignored and the mode is kept.
            if (mMode == MoveMode.DelMode) {
                return;
            }
            mMode = MoveMode.Default;
            if (MouseOnPoint(e, 4)) {
                mMode = MoveMode.OnPoint;
                mHardDraw = false;
            }
            // Checked after the border handle, so when both overlap the center wins.
            if (MouseOnCenter(e)) {
                mMode = MoveMode.OnCenter;
                mHardDraw = false;
                // Offsets are stored here so that DrawShape and SetMoveCenter can place the border
                // while the center follows the mouse.
                mLonDelta = Math.Abs(mBorder.Longitude - mCenter.Longitude);
                mLatDelta = Math.Abs(mBorder.Latitude - mCenter.Latitude);
            }
        }

        //нажатие на точку
        public override bool MouseDownOnAreaPoint(MouseEventArgs e) {
            mHardDraw = true;
            // Unlike MouseDown, the border handle wins here when both are hit, and the center
            // offsets are not recomputed.
            if (MouseOnPoint(e, 4)) {
                mMode = MoveMode.OnPoint;
                mHardDraw = false;
                return true;
            }
            else if (MouseOnCenter(e)) {
                mMode = MoveMode.OnCenter;
                mHardDraw = false;
                return true;
            }

            return false;
        }

        //перерисовка, в процессе движения мыши (кроме Refresh).
        public override void DrawShape(Graphics g, MouseEventArgs e, MoveMode drawMode) {
            Point center, border;
            // Center drag: the center follows the cursor and the border is rebuilt from the stored
            // offsets, e.g. center moved to (30.0, 60.0) with deltas (0.5, 0.2) puts the border at
            // (30.5, 60.2).
            if (drawMode == MoveMode.OnCenter) {
                center = mCenter.GetPointXY();

                center.X = e.X;
                center.Y = e.Y;
                mCoords.Pix2LL(center.X, center.Y, ref mCenter);
                mCenter.SetPointXY(center);

                mBorder.SetLonLat(mCenter.Longitude + mLonDelta, mCenter.Latitude + mLatDelta);
                mBorder.SetPointXY(mCoords.LL2Pixel(mBorder));

                border = mBorder.GetPointXY();
                mBorder.SetPointXY(border);
            }
            else {
                center = mCenter.GetPointXY();

                // Border drag: the rim point follows the cursor; the center keeps its pixel but
                // its longitude/latitude are re-read through the transform.
                border = new Point(e.X, e.Y);
                mCoords.Pix2LL(border.X, border.Y, ref mBorder);
                mBorder.SetPointXY(border);

                mCoords.Pix2LL(center.X, center.Y, ref mCenter);
                mCenter.SetPointXY(center);
            }

            DrawMyCircle(g, center, border);
        }

        public override List<LonLat> GetPoints() {
            // Order matters: index 0 is the center, index 1 the border, matching SetOtherList and
            // SetList.
            return new List<LonLat>() { mCenter, mBorder };
        }

        //покзать по умолчанию...
        public override void SetDefaultList(MapCoordTransform coords) {
            Point point = coords.LL2Pixel(coords.MidPointLL);

            mCenter.SetLonLat(coords.MidPointLL);
            coords.Pix2LL(point.X, point.Y + 50, ref mBorder);
        }

        //отобразить полученные точки...
        public override void SetOtherList(List<LonLat> lst) {
            // Fewer than two points leaves the current circle unchanged.
            if (lst.Count < 2) {
                return;
            }
            mCenter = lst[0];
            mBorder = lst[1];
        }

        //используется для преобразовывания окружности в другой тип (C->P, C->L)
        public override IAreaEditor ConvertEditor(AreaTypes type) {
            switch (type) {
                case AreaTypes.Circle:
                    return this;
                case AreaTypes.Polygon:
                    // The result is a new editor; this circle editor is left as it was.
                    return GetPolygonEditor();
                case AreaTypes.Polyline:
                    return GetPolylineEditor();
            }
            //вернуть хоть что-то..
            return this;
        }

        //преобразует окружность в полилинию
        private PolyLineEditor GetPolylineEditor() {
            PolyLineEditor plEditor = new PolyLineEditor();
            plEditor.Name = this.Name;
            plEditor.Desc = this.Desc;

            // Signed offsets, so the third point is the border mirrored through the center: center
            // (10, 50) and border (11, 51) give (9, 49), a three-point line across the diameter.
            double latDist = mCenter.Latitude - mBorder.Latitude;
            double lonDist = mCenter.Longitude - mBorder.Longitude;

            List<LonLat> cPoints = new List<LonLat>();
            cPoints.Add(mBorder);
            cPoints.Add(mCenter);

            LonLat third = new LonLat();
            third.Latitude = mCenter.Latitude + latDist;
            third.Longitude = mCenter.Longitude + lonDist;
            cPoints.Add(third);

            plEditor.SetOtherList(cPoints);

            return plEditor;
        }

        //преобразует окружность в полигон
        private PolygonEditor GetPolygonEditor() {
            PolygonEditor pgEditor = new PolygonEditor();
            pgEditor.Name = this.Name;
            pgEditor.Desc = this.Desc;

            double latDist = Math.Abs(mCenter.Latitude - mBorder.Latitude);
            double lonDist = Math.Abs(mCenter.Longitude - mBorder.Longitude);
            // Radius as a straight-line distance in degrees, not in kilometres.
            double dist = Math.Sqrt(latDist * latDist + lonDist * lonDist);

            List<LonLat> cPoints = new List<LonLat>();

            LonLat ll = new LonLat();
            // Builds a rectangle around the center, ±dist in latitude and ±1.4·dist in longitude,
            // corners in the order (+,+), (−,+), (−,−), (+,−); e.g. dist 0.5 gives ±0.5 latitude
            // and ±0.7 longitude.
            ll.Latitude = mCenter.Latitude + dist;
            ll.Longitude = mCenter.Longitude + dist * 1.4;
            cPoints.Add(ll);

            ll = new LonLat();
            ll.Latitude = mCenter.Latitude - dist;
            ll.Longitude = mCenter.Longitude + dist * 1.4;
            cPoints.Add(ll);

            ll = new LonLat();
            ll.Latitude = mCenter.Latitude - dist;
            ll.Longitude = mCenter.Longitude - dist * 1.4;
            cPoints.Add(ll);

            ll = new LonLat();
            ll.Latitude = mCenter.Latitude + dist;
            ll.Longitude = mCenter.Longitude - dist * 1.4;
            cPoints.Add(ll);

            pgEditor.SetOtherList(cPoints);

            return pgEditor;
        }

        //оповещение о изменении окружности
        private void CircleMove(LonLat center, double radius) {
            // Fires only when at least one handler is attached.
            if (OnCircleMove != null) {
                OnCircleMove(this, center, radius);
            }
        }

        //рисует окружность
        private void DrawMyCircle(Graphics g, Point center, Point border) {
            Brush shBrush = new SolidBrush(Color.FromArgb(80, 98, 91, 157));
            Pen pen = new Pen(Color.FromArgb(140, Color.Red), 1f);

            // Pixel distance center-to-border is the radius; radius below holds the diameter, e.g.
            // center (100,100) and len 30 give the box (70,70,60,60).
            int len = SegmentLen(border, center);
            int radius = 2 * len;
            g.FillEllipse(shBrush, center.X - len, center.Y - len,
                radius, radius);

            g.DrawEllipse(pen, center.X - len, center.Y - len,
                radius, radius);

            g.DrawLine(pen, center, border);

            // Brush and pen are created per draw and released here; the helpers below draw without
            // them.
            shBrush.Dispose();
            pen.Dispose();

            DrawSquarePoint(g, border);
            DrawCenterMark(g, center);// это центр круга
            DrawRadiusLen(g, center, border);
        }

        //проверка, нажатия мыши на конечную точку круга.
        private bool MouseOnPoint(MouseEventArgs e, int dist) {
            Point p = mBorder.GetPointXY();
            // Strict comparisons: a point exactly dist pixels away on an axis is not a hit.
            if (p.X > e.X - dist && p.X < e.X + dist
                    && p.Y > e.Y - dist && p.Y < e.Y + dist) {

                return true;
            }
            return false;
        }

        //установить новый центр
        private void SetMoveCenter(MouseEventArgs e, MapCoordTransform coords) {
            LonLat ll = new LonLat();
            coords.Pix2LL(e.X, e.Y, ref ll);

            // The center gets both the geographic position and the exact mouse pixel.
            mCenter.SetLonLat(ll.Longitude, ll.Latitude);
            mCenter.SetPointXY(new Point(e.X, e.Y));

            mBorder.SetLonLat(ll.Longitude + mLonDelta, ll.Latitude + mLatDelta);
            // The border pixel comes from the cached mCoords, not the coords passed in.
            mBorder.SetPointXY(mCoords.LL2Pixel(mBorder));
        }

        //есть возможность вычислить длину, которую занимает окружность, в Км.
        private double GetLen() {
            double arcRate = Math.PI / 180.0;
            // Spherical law of cosines: the central angle between center and border in radians.
            double centerLatRad = mCenter.Latitude * arcRate;
            double borderLatRad = mBorder.Latitude * arcRate;
            double dLongRad = (mCenter.Longitude - mBorder.Longitude) * arcRate;
            double radius = Math.Acos(Math.Sin(centerLatRad) * Math.Sin(borderLatRad)
                + Math.Cos(centerLatRad) * Math.Cos(borderLatRad) * Math.Cos(dLongRad));

            // Radians to degrees, then about 111.2 km per degree of arc; e.g. points 1° of
            // latitude apart on one meridian give 111.2.
            return radius * 180.0 / Math.PI * 111.196672d;
        }

        //рисуем радиус окружности, в км.
        private void DrawRadiusLen(Graphics g, Point center, Point border) {
            string len = Math.Round(this.GetLen(), 2).ToString();
            Font font = new Font("Courier new", 10, FontStyle.Bold);
            Point point = new Point();
            // Midpoint of the radius line whichever side the border is on, e.g. center.X 100,
            // border.X 60 gives 80.
            point.X = center.X > border.X ? border.X + (center.X - border.X) / 2 : center.X + (border.X - center.X) / 2;
            point.Y = center.Y > border.Y ? border.Y + (center.Y - border.Y) / 2 : center.Y + (border.Y - center.Y) / 2;
            g.DrawString(len, font, Brushes.Black, point);
            font.Dispose();
        }

        //заполняем мелкие подробно сти. Есть возможность показать окружность на карте
        //по правильным точкам.
        private void SetList(BaseArea area, MapCoordTransform coords) {
            // Fewer than two points leaves the current positions as they are.
            if (area.PointList.Count < 2) {
                return;
            }
            mCenter.SetPointXY(coords.LL2Pixel(area.PointList[0]));
            mCenter.SetLonLat(area.PointList[0]);
            mBorder.SetPointXY(coords.LL2Pixel(area.PointList[1]));
            mBorder.SetLonLat(area.PointList[1]);
        }
    }
}
