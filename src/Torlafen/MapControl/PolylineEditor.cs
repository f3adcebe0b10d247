/*
 * Edits an open polyline on the map control in response to mouse events. The user can drag a
 * vertex, add a vertex inside a segment, extend the line past its first or last point, delete a
 * vertex through a delete button, or drag the center mark to move the whole line. The mode in
 * mMode is set while hovering and on mouse-down; MouseMove draws a preview and MouseUp commits the
 * change. IdxOnPoint, IdxBetween, IdxOnDelete and IdxFirstLast carry the chosen vertex, segment or
 * endpoint between those calls. Unlike the polygon, indexes do not wrap: Next and Prev throw at
 * the ends, so every segment loop stops one vertex short of Count. Each vertex is a LonLat that
 * also caches its pixel position; Show refreshes the cache from the current transform.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Torlafen.DataTypes;
using Torlafen.Kernel;

namespace Torlafen.MapControl
{
    public class PolyLineEditor : PolyEditor
    {
        /// <summary>
        /// Index of the endpoint under the cursor, either 0 or the last index, that a click extends
        /// from; -1 when none has been found yet.
        /// </summary>
        private int IdxFirstLast= -1;

        public PolyLineEditor()
            : base(AreaTypes.Polyline)
        {
        }

        /// <summary>
        /// Resets the mode. The default line replaces the vertices only when mDefaultView is set,
        /// and then the line is drawn.
        /// </summary>
        override public void ShowDefault(Graphics g, MapCoordTransform coords)
        {
            mMode = MoveMode.Default;
            if (mDefaultView) SetDefaultList(coords);
            Show(g, coords);
        }

        /// <summary>
        /// Loads the vertices of an existing area, which also computes the center, and then draws
        /// them.
        /// </summary>
        override public void ShowEditedArea(BaseArea area, Graphics g, MapCoordTransform coords)
        {
            mMode = MoveMode.Default;
            SetList(area, coords);
            Show(g, coords);
        }

        override public void Show(Graphics g, MapCoordTransform coords, LonLat[] points, double tolerance)
        {
        }
        /// <summary>
        /// Refreshes each vertex's cached pixel position and the center's before drawing, so the
        /// hit tests compare the mouse against the current view.
        /// </summary>
        override public void Show(Graphics g, MapCoordTransform coords)
        {
            g.SmoothingMode= SmoothingMode.AntiAlias;

            List<Point> list= new List<Point>();
            foreach (LonLat ll in mPList)
            {
                ll.SetPointXY(coords.LL2Pixel(ll));
                list.Add(ll.GetPointXY());
            }
            mCenter.SetPointXY(coords.LL2Pixel(mCenter));
            // mHardDraw is cleared while a vertex or the center is being dragged, so this call
            // then skips the line.
            if (mHardDraw) DrawMyPolyline(list, g, mCenter.GetPointXY());

            // In delete mode the button is drawn on vertex IdxOnDelete in its unhovered style.
            if (mMode == MoveMode.DelMode)
                DrawDelButton(g, mPList[IdxOnDelete].GetPointXY(), false);
        }

        /// <summary>
        /// With no button pressed, updates the hover state, the cursor and the preview. With the
        /// left button pressed, drags a vertex or the center. Returns false for a left-button move
        /// in the other modes.
        /// </summary>
        override public bool MouseMove(MouseEventArgs e, Control ctrl, Bitmap bigOrgin)
        {
            if (e.Button == MouseButtons.None)
            {	//nie wcisnięty żaden przcisk myszy
                if (mMode == MoveMode.DelMode)
                {
                    // The old hover state is kept so the button is redrawn only when the cursor
                    // enters or leaves it.
                    bool delOn= mOnDelete;
                    mOnDelete= MouseOnDelete(e);
                    Graphics g= ctrl.CreateGraphics();
                    if (mOnDelete)
                    {
                        ctrl.Cursor = Cursors.Hand;
                        if (!delOn) DrawDelButton(g, mPList[IdxOnDelete].GetPointXY(), true);
                    }
                    else
                    {
                        ctrl.Cursor= Cursors.Default;
                        if (delOn) ctrl.Refresh();
                    }

                    return true;
                }

                // Tests the path from mOld to the cursor against each segment; this must run
                // before mOld is updated below. FirstLastCheck runs next, so an endpoint under the
                // cursor takes priority over a crossed segment.
                BetweenPts(e);
                FirstLastCheck(e);
                if (MouseOnPoint(e, 4) >= 0 || MouseOnCenter(e))
                {
                    ctrl.Cursor= Cursors.Hand;
                    ctrl.Refresh();
                }
                else
                {
                    ctrl.Cursor= Cursors.Default;
                    // Previews the two segments that would replace the selected one, but only
                    // while they cross no other segment; otherwise the control is repainted to
                    // clear the old preview.
                    if (mMode == MoveMode.BetweenPts)
                    {
                        if (NoCrosing(e))
                            PaintLines(e, ctrl);
                        else
                            ctrl.Refresh();
                    }
                    // Draws a rubber-band line from the chosen endpoint to the cursor.
                    if (mMode == MoveMode.FirstLast)
                        PaintLine(e, ctrl);
                }
                // Becomes the start of the path tested by BetweenPts on the next move.
                mOld.X= e.X;
                mOld.Y= e.Y;
                return true;
            }

            if (e.Button == MouseButtons.Left)
            {
                if (mMode == MoveMode.OnPoint)
                {
                    DrawMouseMove(e, ctrl, bigOrgin, MoveMode.OnPoint);
                    return true;
                }
                else if (mMode == MoveMode.OnCenter)
                {
                    DrawMouseMove(e, ctrl, bigOrgin, MoveMode.OnCenter);
                    return true;
                }
                else if (mMode == MoveMode.BetweenPts || mMode == MoveMode.Default || mMode == MoveMode.DelMode || mMode == MoveMode.FirstLast)
                {
                    return false;	//nic nie rob - czekaj az zowne zdarzenie wyswietli kolo wyboru (kursor bez kolka)
                }
            }
            return true;
        }//public override void MouseMove(...

        /// <summary>
        /// Commits the gesture that mouse-down started. A drag moves a vertex or the whole line. A
        /// click adds a vertex inside a segment or past an endpoint, opens the delete button on a
        /// vertex, or presses that button. Returns the kind of repaint that is needed.
        /// </summary>
        override public RefreshMode MouseUp(MouseEventArgs e, Control ctrl, MapCoordTransform coords, bool isMoved)
        {	//pozyskaj numer puntu na ktorym MouseDown - brak punktu <0 ****
            mOld.X= e.X;
            mOld.Y= e.Y;

            mHardDraw= true;
            if (isMoved)
            {
                if (mMode == MoveMode.OnPoint)
                {
                    if (IdxOnPoint >= 0)
                    {
                        LonLat ll= new LonLat();
                        coords.Pix2LL(e.X, e.Y, ref ll);
                        ll.SetPointXY(coords.LL2Pixel(ll));
                        // Unlike the polygon editor, a dragged vertex is placed without any
                        // crossing test.
                        mPList[IdxOnPoint]= ll;
                        CalculateCenter(coords);
                        return RefreshMode.Refresh;
                    }
                    else
                        return RefreshMode.NoRefresh;
                }
                else if (mMode == MoveMode.OnCenter)
                {
                    SetMoveCenter(e, coords);
                    return RefreshMode.Refresh;
                }
                else
                    return RefreshMode.RefreshMove;
            }//if (this.isMoved)
            else
            {
                if (mMode == MoveMode.BetweenPts)
                {
                    if (IdxBetween < 0) return RefreshMode.NoRefresh;
                    if (!NoCrosing(e)) return RefreshMode.NoRefresh;

                        LonLat ll= new LonLat();
                        coords.Pix2LL(e.X, e.Y, ref ll);
                        ll.SetPointXY(coords.LL2Pixel(ll));
                        Point pt = ll.GetPointXY();

                        // Inserts between the segment's two ends. With IdxBetween 1 the new point
                        // becomes index 2 and the old index 2 shifts to 3.
                        mPList.Insert(Next(IdxBetween), ll);
                        CalculateCenter(coords);
                        return RefreshMode.Refresh;
                }//if (MoveMode.BetweenPts)
                // Extends the line at the chosen end. With 4 vertices and IdxFirstLast 3 the point
                // is appended as index 4. With IdxFirstLast 0 it is inserted at index 0 and
                // becomes the new first point.
                if (mMode == MoveMode.FirstLast)
                {
                    if (IdxFirstLast < 0) return RefreshMode.NoRefresh;
                    LonLat ll= new LonLat();
                    coords.Pix2LL(e.X, e.Y, ref ll);
                    ll.SetPointXY(coords.LL2Pixel(ll));
                    Point pt = ll.GetPointXY();
                    if (IdxFirstLast > 0)
                        this.mPList.Add(ll);
                    else
                        mPList.Insert(IdxFirstLast, ll);
                    CalculateCenter(coords);
                    return RefreshMode.Refresh;
                }
                // A click on a vertex without dragging opens the delete button for IdxOnDelete.
                if (mMode == MoveMode.OnPoint)
                {
                    mMode= MoveMode.DelMode;
                    return RefreshMode.Refresh;
                }
                else if (mMode == MoveMode.DelMode)
                {
                    mOnDelete= MouseOnDelete(e);
                    mMode= MoveMode.Default;
                    if (mOnDelete)
                    {
                        // Deletion is refused with a warning while the line has 3 or fewer
                        // vertices.
                        if (mPList.Count <= 3)
                            TorlafenMessageBox.Show("Nie można usunąć punktu.\nObszar musi posiadać conajmniej 3 punkty.", "Uwaga", 
                                MessageBoxButtons.OK, MessageBoxIconA.Warning);
                        else
                        {
                            mPList.RemoveAt(IdxOnDelete);
                            // Removing a vertex shifts the later indexes, so every stored index is
                            // cleared.
                            IdxOnPoint= -1;
                            IdxBetween= -1;
                            IdxOnDelete= -1;
                            CalculateCenter(coords);
                        }
                    }
                    return RefreshMode.Refresh;
                }
                return RefreshMode.NoRefresh;
            }//if (!this.isMoved)
        }

        /// <summary>
        /// Hit-tests a vertex first, with a 4-pixel tolerance, then the center mark. It sets the
        /// drag mode and suppresses the full redraw, or returns false when neither is hit.
        /// </summary>
        override public bool MouseDownOnAreaPoint(MouseEventArgs e)
        {
            mHardDraw= true;
            IdxOnPoint= MouseOnPoint(e, 4);
            if (IdxOnPoint >= 0)
            {
                mMode= MoveMode.OnPoint;
                mHardDraw= false;
                return true;
            }
            else if (MouseOnCenter(e))
            {
                mMode= MoveMode.OnCenter;;
                mHardDraw= false;
                return true;
            }
            return false;
        }

        override public void MouseDown(MouseEventArgs e, Control ctrl)
        {
            mHardDraw= true;
            // In delete mode the mode is left unchanged, so the following MouseUp can check
            // whether the delete button was pressed.
            if (mMode == MoveMode.DelMode) return;


            // Keeps a segment or endpoint mode chosen while hovering, so the click can insert
            // there; any other mode is reset.
            if (mMode != MoveMode.BetweenPts && mMode != MoveMode.FirstLast)
                mMode = MoveMode.Default;

            IdxOnPoint= MouseOnPoint(e, 4);
            if (IdxOnPoint >= 0)
            {
                // Remembers the vertex that gets the delete button if this press ends as a click.
                IdxOnDelete= IdxOnPoint;
                mMode= MoveMode.OnPoint;
                mHardDraw= false;
            }

            // Tested after the vertex, so when both are under the cursor the center wins.
            if (MouseOnCenter(e))
            {
                mMode= MoveMode.OnCenter;;
                mHardDraw= false;
                SetDeltaLst();
            }
        }

        /// <summary>
        /// Draws the line while it is being dragged. When the center is dragged, the center mark
        /// follows the cursor.
        /// </summary>
        override public void DrawShape(Graphics g, MouseEventArgs e, MoveMode drawMode)
        {
            Point c;
            if (drawMode == MoveMode.OnCenter)
                c= new Point(e.X, e.Y);
            else
                c= this.mCenter.GetPointXY();

            DrawMyPolyline(GetPolyPoints(e, drawMode), g, c);
        }

        /// <summary>
        /// Returns the editor's own list, not a copy, so changes made by callers change the edited
        /// line.
        /// </summary>
        override public List<LonLat> GetPoints()
        {
            return mPList;
        }

        /// <summary>
        /// Builds a four-point zigzag around the map midpoint, at pixel offsets (0,+100),
        /// (+20,+50), (-20,-50) and (0,-100). The stored segment index is cleared because it refers
        /// to the old vertices.
        /// </summary>
        override public void SetDefaultList(MapCoordTransform coords)
        {
            Point c =  coords.LL2Pixel(coords.MidPointLL);

            mCenter.SetLonLat(coords.MidPointLL);
            this.mPList.Clear();
            IdxBetween= -1;
            LonLat ll= new LonLat();
            coords.Pix2LL(c.X, c.Y + 100, ref ll);
            this.mPList.Add(ll);
            ll = new LonLat();
            coords.Pix2LL(c.X + 20, c.Y + 50, ref ll);
            this.mPList.Add(ll);
            ll = new LonLat();
            coords.Pix2LL(c.X - 20, c.Y - 50, ref ll);
            this.mPList.Add(ll);
            ll = new LonLat();
            coords.Pix2LL(c.X, c.Y - 100, ref ll);
            this.mPList.Add(ll);
        }

		/// <summary>
		/// A polyline request returns this editor. A circle or polygon request returns a new editor
		/// that carries the name, description and points. Any other type also returns this editor.
		/// </summary>
		override public IAreaEditor ConvertEditor(AreaTypes type)
		{
			switch (type)
			{
				case AreaTypes.Circle:
					return GetCircleEditor();
				case AreaTypes.Polygon:
					return GetPolygonEditor();
				case AreaTypes.Polyline:
					return this;
			}
			return this;
		}
		#region ------------ *** METODY WIRTUALNE *** ---------------
		//oblicza index nastepnego punktu do punktu idx
		override protected int Next(int idx)
		{
			// No wrap-around: with 4 vertices, Next(2) is 3, while Next(3) and any negative index
			// throw.
			if (idx < 0) throw new Exception("Nieprawidłowy index !");

			int newIdx = (idx >= mPList.Count - 1) ? -1 : idx + 1;
			if (newIdx < 0) throw new Exception("Nieprawidłowy index !");
			return newIdx;
		}

		//oblicza index poprzedniego punktu do punktu idx
		override protected int Prev(int idx)
		{
			// With 4 vertices, Prev(3) is 2, while Prev(0) and any index at or past Count throw.
			if (idx >= mPList.Count) throw new Exception("Nieprawidłowy index !");
			int newIdx = (idx <= 0) ? -1 : idx - 1;
			if (newIdx < 0) throw new Exception("Nieprawidłowy index !");
			return newIdx;
		}

		//jeśli odcinek od mOld do e przecina odcinek [ idx, next(idx) ]
		// to idx jest index początka odcinka idx i zapisuje w IdxBetween
		override protected void BetweenPts(MouseEventArgs e)
		{
			mNew.X= e.X;
			mNew.Y= e.Y;
			Point pt, po;
			// Covers the Count-1 segments i→i+1 and stops before the last vertex, for which Next
			// would throw. The first crossed segment wins; when none is crossed, the state is left
			// as it was.
			for (int i= 0, n= mPList.Count - 1; i < n; i++)
			{
				pt= mPList[i].GetPointXY();
				po= mPList[Next(i)].GetPointXY();
				if (CrossSegments(mNew, mOld, pt, po))
				{
					IdxBetween= i;;
					mMode= MoveMode.BetweenPts;
					return;
				}
			}
		}
		#endregion

		#region ------------ *** METODY PRYWATNE *** ---------------
		/// <summary>
		/// The circle is given the line's first and last vertices as its two points.
		/// </summary>
		private CircleEditor GetCircleEditor()
		{
			CircleEditor ed= new CircleEditor();
			ed.Name = this.Name;
			ed.Desc = this.Desc;
			List<LonLat> list= new List<LonLat>();
			list.Add(mPList[0]);
			list.Add(mPList[mPList.Count - 1]);
			ed.SetOtherList(list);
			return ed;
		}

		private PolygonEditor GetPolygonEditor()
		{
			PolygonEditor ed= new PolygonEditor();
			ed.Name = this.Name;
			ed.Desc = this.Desc;
			ed.SetOtherList(mPList);
			return ed;
		}

		private void DrawMyPolyline(List<Point> points, Graphics g, Point pt)
		{
			SolidBrush br = new SolidBrush(Color.FromArgb(80, 98, 91, 157));
			Pen pen = new Pen(Color.FromArgb(140, Color.Red), 4);
			// The line is drawn only with 3 or more points; the vertex squares and the center mark
			// are drawn for any count.
			if (points.Count > 2)
			{
				g.DrawLines(pen, points.ToArray());
			}
			br.Dispose();
			pen.Dispose();

			foreach (Point pt1 in points)
				DrawSquarePoint(g, pt1);

			DrawCenterMark(g, pt);
		}

		/// <summary>
		/// Checks that the segments start→cursor and cursor→next, which would replace the selected
		/// segment, cross no other segment. Segments that share an endpoint with a new segment are
		/// skipped.
		/// </summary>
		private bool NoCrosing(MouseEventArgs e)
		{
			if (IdxBetween < 0)
				return false;

			Point start= mPList[IdxBetween].GetPointXY();
			Point nextPt= mPList[Next(IdxBetween)].GetPointXY();
			Point pt= new Point(e.X, e.Y);
			Point st, nx;
			// Runs over segments 0 to Count-2 only, so Next(i) stays in range. Next(IdxBetween) is
			// also valid because BetweenPts never selects the last index.
			for (int i= 0, n= mPList.Count - 1; i < n; i++)
			{
				st= mPList[i].GetPointXY();
				nx= mPList[Next(i)].GetPointXY();
				if (i != IdxBetween && Next(i) != IdxBetween)	//Nie sprawdzaj tam gdzie segment przed IdxBetween i za IdxBetween
					if (CrossSegments(start, pt, st, nx))
						return false;
				if (i != Next(IdxBetween) && Next(i) != Next(IdxBetween)) //Nie sprawdzaj tam gdzie segment przed IdxBetween i za IdxBetween
					if (CrossSegments(nextPt, pt, st, nx))
						return false;
			}
			return true;
		}

		/// <summary>
		/// Tests a 4-pixel box around the first point, then the last one, so the first point wins
		/// when both are in range. A hit selects that endpoint and clears any selected segment.
		/// </summary>
		private void FirstLastCheck(MouseEventArgs e)
		{
			// A placeholder position is used when the list is empty.
			Point pt = new Point(100, 100);
			if (mPList.Count > 0) pt = mPList[0].GetPointXY();
			if (pt.X > e.X - 4 && pt.X < e.X + 4 && pt.Y > e.Y - 4 && pt.Y < e.Y + 4)
			{
				IdxFirstLast= 0;
				IdxBetween= -1;
				mMode = MoveMode.FirstLast;
				return;
			}
			int last= mPList.Count - 1;
			pt = mPList[last].GetPointXY();
			if (pt.X > e.X - 4 && pt.X < e.X + 4 && pt.Y > e.Y - 4 && pt.Y < e.Y + 4)
			{
				IdxFirstLast = last;
				IdxBetween = -1;
				mMode = MoveMode.FirstLast;
				return;
			}
		}

		/// <summary>
		/// Repaints the control first to erase the previous rubber-band line, then draws the new
		/// one straight onto the control's surface.
		/// </summary>
		private void PaintLine(MouseEventArgs e, Control ctrl)
		{
			if (IdxFirstLast < 0) return;
			Graphics g= ctrl.CreateGraphics();
			ctrl.Refresh();
			g.DrawLine(Pens.Blue, new Point(e.X, e.Y), mPList[IdxFirstLast].GetPointXY());
		}
		
		/// <summary>Ustawia parametry obszaru na podstawie istniejącgo</summary>
		/// <param name="area">Obszar źródłowy</param>
		/// <param name="coords">Transformacja współrzędnych mapy</param>
		private void SetList(BaseArea area, MapCoordTransform coords)
		{
			// The area's own LonLat instances are placed in the list, so the pixel positions
			// cached here are written onto those instances.
			mPList.Clear();
			IdxBetween= -1;

			foreach (LonLat lonlat in area.PointList)
			{
				lonlat.SetPointXY(coords.LL2Pixel(lonlat));
				mPList.Add(lonlat);
			}
			CalculateCenter(coords);
		}
		#endregion
    }
}
