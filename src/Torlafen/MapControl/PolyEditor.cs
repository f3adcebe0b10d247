/*
 * Shared base for editors of multi-point areas: a vertex list in longitude/latitude with cached
 * pixel positions, plus the indices of the vertex or segment under the mouse. Subclasses define
 * neighbour order through Next and Prev and the between-points behaviour. Whole-shape dragging
 * uses stored offsets. SetDeltaLst records each vertex's offset from mCenter. SetMoveCenter then
 * rebuilds every vertex from the new center plus its offset, so SetDeltaLst must run after any
 * change to the list and before the move. Preview helpers return pixel lists for drawing without
 * changing the stored points.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;

using Torlafen.DataTypes;

namespace Torlafen.MapControl {
    /// <summary>
    /// Работа с полигонами, полилиниями.
    /// </summary>
    public abstract class PolyEditor : AreaEditor {
        public PolyEditor(AreaTypes type)
            : base(type) {
        }

        protected Point mOld;//предыдущая точка карты, для вставки в ломанную
        protected Point mNew;//вычисленная точка песечени, для вставки в ломанную
        /// <summary>
        /// Vertices in drawing order; each keeps both longitude/latitude and a cached pixel point.
        /// </summary>
        protected List<LonLat> mPList = new List<LonLat>();
        //если мы на сегменте (один из сегментов полигона весь полигон.) то это будет его номер
        protected int IdxBetween = -1;//точка на сегменте, если мы на нее нажали
        protected int IdxOnPoint = -1;//точка на которую мы нажали
        protected int IdxOnDelete = -1;//точка на которую мы нажали

        /// <summary>
        /// One offset per vertex of mPList, index for index; valid only while both lists have the
        /// same length.
        /// </summary>
        protected List<LonLat> mDeltaLst = new List<LonLat>();//при установке нового центра.
        protected bool mOnDelete;

        /// <summary>
        /// Neighbour index; whether the last vertex wraps to the first is up to the subclass.
        /// </summary>
        protected abstract int Next(int idx);

        protected abstract int Prev(int idx);

        protected abstract void BetweenPts(MouseEventArgs e);

        /// <summary>
        /// Проверка попадании курсора мыши, на точку.
        /// </summary>
        protected int MouseOnPoint(MouseEventArgs e, int dist) {
            // Returns the first vertex in list order whose pixel lies strictly within dist on both
            // axes, or -1.
            int count = mPList.Count;
            for (int i = 0; i < count; i++) {
                Point p = mPList[i].GetPointXY();
                if (p.X > e.X - dist && p.X < e.X + dist
                    && p.Y > e.Y - dist && p.Y < e.Y + dist) {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Проверка попадания в удаление точки..
        /// </summary>
        protected bool MouseOnDelete(MouseEventArgs e) {
            // Requires IdxOnDelete to point at an existing vertex; the hit box comes from
            // GetDelRect and includes its edges.
            Point p = mPList[IdxOnDelete].GetPointXY();
            Rectangle r = GetDelRect(p);

            if (e.X >= r.Left && e.X <= r.Right && e.Y >= r.Top && e.Y <= r.Bottom) {
                return true;
            }
            return false;
        }

        protected List<Point> GetPolyPoints(MouseEventArgs e) {
            List<Point> lst = new List<Point>();

            int count = mPList.Count;
            for (int i = 0; i < count; i++) {
                // The dragged vertex is drawn at the cursor; all others keep their cached pixel
                // positions.
                if (i == IdxOnPoint) {
                    lst.Add(new Point(e.X, e.Y));
                }
                else {
                    lst.Add(mPList[i].GetPointXY());
                }
            }
            return lst;
        }

        //после установки нового центра, нужно рассчитать завивисмости сдвинутых точек.
        protected void SetDeltaLst() {
            mDeltaLst.Clear();
            LonLat ll;
            double dLon, dLat;
            foreach (LonLat item in mPList) {
                // Offsets in degrees from the current center, stored as (longitude, latitude).
                dLon = item.Longitude - mCenter.Longitude;
                dLat = item.Latitude - mCenter.Latitude;
                ll = new LonLat(dLon, dLat);
                mDeltaLst.Add(ll);
            }
        }

        protected List<Point> GetPolyPoints(MouseEventArgs e, MoveMode drawMode) {
            if (drawMode == MoveMode.OnPoint) {
                return GetPolyPoints(e);
            }
            else if (drawMode == MoveMode.OnCenter) {
                List<Point> lst = new List<Point>();

                int count = mPList.Count;
                // Every vertex is shifted by the same pixel step as the center: center (200,200)
                // and cursor (210,195) move vertex (100,100) to (110,95).
                Point p = mCenter.GetPointXY();
                int deltaX = p.X - e.X;
                int deltaY = p.Y - e.Y;
                for (int i = 0; i < count; i++) {
                    p = mPList[i].GetPointXY();
                    p.X -= deltaX;
                    p.Y -= deltaY;
                    lst.Add(p);
                }
                return lst;
            }

            // Any other mode gives null, so callers must check before drawing.
            return null;
        }


        //при перетаскивании центра, нужно и перетаскивать все содержимое....
        protected void SetMoveCenter(MouseEventArgs e, MapCoordTransform coords) {
            LonLat ll = new LonLat();
            coords.Pix2LL(e.X, e.Y, ref ll);
            mCenter.SetLonLat(ll.Longitude, ll.Latitude);
            mCenter.SetPointXY(new Point(e.X, e.Y));

            int count = mPList.Count;
            // A length mismatch means the offsets are stale; the move is abandoned after the
            // center itself has already moved.
            if (count != mDeltaLst.Count) {
                Kernel.TorlafenMessageBox.Show("Error 254627134", LangTools.LC.Localizer["TorlafenClient.AppTitle"], MessageBoxButtons.OK, Kernel.MessageBoxIconA.Error);
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, "Error 254627134, Count of mDeltaLst is different to point list. Movement all area, (center catching)");
                return;
            }

            LonLat dLL;
            for (int i = 0; i < count; i++) {
                dLL = mDeltaLst[i];
                mPList[i].SetLonLat(ll.Longitude + dLL.Longitude, ll.Latitude + dLL.Latitude);
                // Pixels are re-derived from the new longitude/latitude through the passed
                // transform.
                mPList[i].SetPointXY(coords.LL2Pixel(mPList[i]));
            }
        }

        //calculates center of the polygon, in pixels...
        protected void CalculateCenter(MapCoordTransform coords) {
            int count = mPList.Count;
            // An empty list falls back to pixel (100,100) as the center.
            Point point = new Point(100, 100);
            if (count > 0) {
                point = mPList[0].GetPointXY();
            }
            int minX = point.X, maxX = point.X, minY = point.Y, maxY = point.Y;
            for (int i = 1; i < count; i++) {
                point = mPList[i].GetPointXY();
                if (point.X < minX) {
                    minX = point.X;
                }
                if (point.X > maxX) {
                    maxX = point.X;
                }
                if (point.Y < minY) {
                    minY = point.Y;
                }
                if (point.Y > maxY) {
                    maxY = point.Y;
                }
            }

            // Midpoint of the pixel bounding box with integer division, e.g. X from 10 to 25 gives
            // 17.
            point.X = minX + (maxX - minX) / 2;
            point.Y = minY + (maxY - minY) / 2;

            LonLat ll = new LonLat();
            coords.Pix2LL(point.X, point.Y, ref ll);

            mCenter.SetLonLat(ll.Longitude, ll.Latitude);
            mCenter.SetPointXY(new Point(point.X, point.Y));
        }

        //calculates center of the polygon, in degrees.
        protected void CalculateCenter() {
            int count = mPList.Count;
            // An empty list falls back to these fixed coordinates.
            LonLat ll = new LonLat(20.0D, 50.0D);
            if (count > 0) {
                ll = mPList[0];
            }
            double minLon = ll.Longitude, 
                maxLon = ll.Longitude, 
                minLat = ll.Latitude, 
                maxLat = ll.Latitude;
            for (int i = 1; i < count; i++) {
                ll = mPList[i];
                if (ll.Longitude < minLon) {
                    minLon = ll.Longitude;
                }
                if (ll.Longitude > maxLon) {
                    maxLon = ll.Longitude;
                }
                if (ll.Latitude < minLat) {
                    minLat = ll.Latitude;
                }
                if (ll.Latitude > maxLat) {
                    maxLat = ll.Latitude;
                }
            }

            // Bounding-box midpoint in degrees; only longitude/latitude are set here, and the
            // center's pixel is not updated.
            mCenter.SetLonLat(minLon + (maxLon - minLon) / 2.0D, minLat + (maxLat - minLat) / 2.0D);
        }

        //передвижение точки, рисуем вспомогательные линии.
        protected void PaintLines(MouseEventArgs e, Control ctrl) {
            Graphics g = ctrl.CreateGraphics();
            // Refresh repaints the control first, so only the current pair of guide lines remains
            // visible.
            ctrl.Refresh();
            g.DrawLine(Pens.Red, new Point(e.X, e.Y), mPList[IdxBetween].GetPointXY());
            // Guide lines run from the cursor to both ends of segment IdxBetween; Next decides the
            // second end.
            g.DrawLine(Pens.Red, new Point(e.X, e.Y), mPList[Next(IdxBetween)].GetPointXY());
        }

        //задает список точек из вне, добавляет к имеющимся...
        public override void SetOtherList(List<LonLat> lst) {
            // Appends to the existing vertices rather than replacing them.
            mPList.AddRange(lst);
        }
    }
}
