/*
 * Edits a closed polygon on the map control in response to mouse events. The user can drag a
 * vertex, add a vertex on an edge, delete a vertex through a delete button, or drag the center
 * mark to move the whole shape. The mode in mMode is chosen on hover and on mouse-down, and it
 * decides what MouseMove previews and what MouseUp commits. IdxOnPoint, IdxBetween and IdxOnDelete
 * carry the chosen vertex or edge from one call to the next. Each vertex is a LonLat that also
 * caches its pixel position; Show refreshes that cache and the hit tests read it. Edge indexes
 * wrap, so the last vertex joins the first, and moves or inserts that would make edges cross are
 * refused.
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
	public class PolygonEditor: PolyEditor
	{
		public PolygonEditor()
			: base(AreaTypes.Polygon)
		{
		}

		/// <summary>
		/// Resets the mode. The vertices are replaced by the default rectangle only when
		/// mDefaultView is set, and then the shape is drawn.
		/// </summary>
		override public void ShowDefault(Graphics g, MapCoordTransform coords)
		{
			mMode= MoveMode.Default;
			if (mDefaultView) SetDefaultList(coords);
			Show(g, coords);
		}

		/// <summary>
		/// Loads the vertices of an existing area, which also computes the center, and then draws
		/// them.
		/// </summary>
		override public void ShowEditedArea(BaseArea area, Graphics g, MapCoordTransform coords)
		{
			mMode= MoveMode.Default;
			SetList(area, coords);
			Show(g, coords);
		}

		override public void Show(Graphics g, MapCoordTransform coords, LonLat[] points, double tolerance)
		{
		}

		/// <summary>
		/// Recomputes the pixel position of every vertex and of the center from the current
		/// transform before drawing, so the later hit tests compare the mouse against where the
		/// shape appears now.
		/// </summary>
		override public void Show(Graphics g, MapCoordTransform coords)
		{
			g.SmoothingMode= SmoothingMode.AntiAlias;

			List<Point> po= new List<Point>();
			foreach (LonLat pt in mPList)
			{
				pt.SetPointXY(coords.LL2Pixel(pt));
				po.Add(pt.GetPointXY());
			}
			mCenter.SetPointXY(coords.LL2Pixel(mCenter));
			// Mouse-down on a vertex or the center clears mHardDraw, and MouseUp sets it again.
			// During a drag this call therefore skips the shape and only the delete button can be
			// drawn.
			if (mHardDraw) DrawMyPolygon(po, g, mCenter.GetPointXY());

			// In delete mode the button sits on vertex IdxOnDelete, drawn in its unhovered style.
			if (mMode == MoveMode.DelMode)
				DrawDelButton(g, mPList[IdxOnDelete].GetPointXY(), false);
		}

		override public bool MouseMove(MouseEventArgs e, Control ctrl, Bitmap bigOrgin)
		{
			if (e.Button == MouseButtons.None)
			{	//nie wcisnięty żaden przcisk myszy
				if (mMode == MoveMode.DelMode)
				{
					// The previous hover state is kept so the button is redrawn only when the
					// cursor enters or leaves it, not on every move.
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
						ctrl.Cursor = Cursors.Default;
						if (delOn) ctrl.Refresh();
					}

					return true;
				}

				// Tests the path from the last mouse position (mOld) to the cursor against each
				// edge, so sweeping across an edge selects it. It must run before mOld is
				// overwritten below.
				BetweenPts(e);
				if (MouseOnPoint(e, 4) >= 0 || MouseOnCenter(e))
				{
					ctrl.Cursor= Cursors.Hand;
					ctrl.Refresh();
				}
				else
				{
					ctrl.Cursor= Cursors.Default;
					// While an edge is selected, the two new edges are previewed only if they
					// would cross no other edge; otherwise the control is repainted to clear the
					// old preview.
					if (IdxBetween >= 0)
					{
						if (NoCrosing(e))
							PaintLines(e, ctrl);
						else
							ctrl.Refresh();
					}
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
		/// Commits the gesture that mouse-down started. A drag moves a vertex or the whole shape. A
		/// click adds a vertex on the selected edge, opens the delete button on a vertex, or
		/// presses that button. Returns whether and how the control must repaint.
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
						// The dragged vertex is replaced only if its two new edges cross no other
						// edge; otherwise it keeps its old place. The center is recalculated in
						// both cases.
						if (NoCrosing2(e)) mPList[IdxOnPoint]= ll;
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

					// Inserts after the edge's start vertex. With 4 vertices and IdxBetween 3,
					// Next gives 0, so the new point goes first and still lies between the last
					// vertex and the old first one.
					mPList.Insert(Next(IdxBetween), ll);
					CalculateCenter(coords);
					return RefreshMode.Refresh;
				}//if (MoveMode.BetweenPts)
				// A click on a vertex without dragging switches to delete mode, which shows the
				// delete button for IdxOnDelete.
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
						// A polygon keeps at least 3 vertices, so the delete is refused with a
						// warning at 3 or fewer.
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
		/// drag mode and suppresses the full redraw. Returns false when neither is hit.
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

			// A hovered edge turns this press into an insert unless a vertex or the center below
			// takes priority.
			if (IdxBetween >= 0) mMode= MoveMode.BetweenPts;
			else mMode= MoveMode.Default;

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
		/// Draws the shape while it is being dragged. When the center is dragged, the center mark
		/// follows the cursor.
		/// </summary>
		override public void DrawShape(Graphics g, MouseEventArgs e, MoveMode drawMode)
		{
			Point c;
			if (drawMode == MoveMode.OnCenter)
				c= new Point(e.X, e.Y);
			else
				c= this.mCenter.GetPointXY();

			DrawMyPolygon(GetPolyPoints(e, drawMode), g, c);
		}

		/// <summary>
		/// Returns the editor's own list rather than a copy, so changes made by callers change the
		/// edited shape.
		/// </summary>
		override public List<LonLat> GetPoints()
		{
			return mPList;
		}

		/// <summary>
		/// Builds a 200 by 100 pixel rectangle around the map midpoint, in the order top-left,
		/// bottom-left, bottom-right, top-right. The stored edge index is cleared because it refers
		/// to the old vertices.
		/// </summary>
		override public void SetDefaultList(MapCoordTransform coords)
		{
			Point c =  coords.LL2Pixel(coords.MidPointLL);

			mCenter.SetLonLat(coords.MidPointLL);
			this.mPList.Clear();
			IdxBetween= -1;
			LonLat ll= new LonLat();
			coords.Pix2LL(c.X - 100, c.Y - 50, ref ll);
			this.mPList.Add(ll);
			ll = new LonLat();
			coords.Pix2LL(c.X - 100, c.Y + 50, ref ll);
			this.mPList.Add(ll);
			ll = new LonLat();
			coords.Pix2LL(c.X + 100, c.Y + 50, ref ll);
			this.mPList.Add(ll);
			ll = new LonLat();
			coords.Pix2LL(c.X + 100, c.Y - 50, ref ll);
			this.mPList.Add(ll);
		}

		/// <summary>
		/// A polygon request returns this editor. A circle or polyline request returns a new editor
		/// that carries the name, description and points. Any other type also returns this editor.
		/// </summary>
		override public IAreaEditor ConvertEditor(AreaTypes type)
		{
			switch (type)
			{
				case AreaTypes.Circle:
					return GetCircleEditor();
				case AreaTypes.Polygon:
					return this;
				case AreaTypes.Polyline:
					return GetPolylineEditor();
			}
			return this;
		}
		
		#region ------------ *** METODY WIRTUALNE *** ---------------
		//oblicza index nastepnego punktu do punktu idx
		override protected int Next(int idx)
		{
			// Cyclic successor: with 4 vertices, Next(3) is 0, and a negative index also gives 0.
			if (idx < 0) return 0;
			if (idx < mPList.Count - 1) return idx + 1;
			return 0;
		}

		//oblicza index poprzedniego punktu do punktu idx
		override protected int Prev(int idx)
		{
			// Cyclic predecessor: with 4 vertices, Prev(0) is 3, and an index at or past Count
			// also gives 3.
			if (idx >= mPList.Count) return mPList.Count - 1;
			if (idx > 0) return idx - 1;
			return mPList.Count - 1;
		}

		//jeśli odcinek od mOld do e przecina odcinek [ idx, next(idx) ]
		// to idx jest index początka odcinka idx i zapisuje w IdxBetween
		override protected void BetweenPts(MouseEventArgs e)
		{
			// The first crossed edge wins. When no edge is crossed, IdxBetween and mMode are left
			// as they were.
			mNew.X= e.X;
			mNew.Y= e.Y;
			Point pt, po;
			for (int i= 0, n= mPList.Count; i < n; i++)
			{
				pt= mPList[i].GetPointXY();
				po= mPList[Next(i)].GetPointXY();
				if (CrossSegments(mNew, mOld, pt, po))
				{
					IdxBetween= i;
					mMode= MoveMode.BetweenPts;
					return;
				}
			}
		}
		#endregion

		#region ------------ *** METODY PRYWATNE *** ---------------
		private PolyLineEditor GetPolylineEditor()
		{
			PolyLineEditor ed= new PolyLineEditor();
			ed.Name = this.Name;
			ed.Desc = this.Desc;
			ed.SetOtherList(mPList);
			return ed;
		}

		/// <summary>
		/// The circle is given the polygon's center and its first vertex. A fixed point is used
		/// when there are no vertices.
		/// </summary>
		private CircleEditor GetCircleEditor()
		{
			CircleEditor ed= new CircleEditor();
			ed.Name = this.Name;
			ed.Desc = this.Desc;
			// Refreshes mCenter before it is handed to the circle editor.
			CalculateCenter();
			List<LonLat> list= new List<LonLat>();
			list.Add(mCenter);
			LonLat pt= new LonLat(20.0, 50.0);
			if (mPList.Count > 0)
				pt= mPList[0];

			list.Add(pt);
			ed.SetOtherList(list);
			return ed;
		}

		/// <summary>
		/// Checks that the edges start→cursor and cursor→next, which would replace the selected
		/// edge, cross no other edge. Edges that share an endpoint with a new edge are skipped
		/// because they always touch it.
		/// </summary>
		private bool NoCrosing(MouseEventArgs e)
		{
			if (IdxBetween < 0) return false;
			//powstanie dodatkowy segment nowego linem. Posprawdza przecięcia ze wszystkimi segmentami obszaru
			Point start= mPList[IdxBetween].GetPointXY();
			Point nextPt= mPList[Next(IdxBetween)].GetPointXY();
			Point pt= new Point(e.X, e.Y);

			Point st, nx;
			for (int i= 0, n= mPList.Count; i < n; i++)
			{
				st= mPList[i].GetPointXY();
				nx= mPList[Next(i)].GetPointXY();
				// Example with 5 vertices and IdxBetween 2: the first new edge skips edges 1 and
				// 2, and the second skips edges 2 and 3.
				if (i != IdxBetween && Next(i) != IdxBetween)	//Nie sprawdzaj tam gdzie segment przed IdxBetween i za IdxBetween
					if (CrossSegments(start, pt, st, nx))
					{
						return false;
					}
				if (i != Next(IdxBetween) && Next(i) != Next(IdxBetween)) //Nie sprawdzaj tam gdzie segment przed IdxBetween i za IdxBetween
					if (CrossSegments(nextPt, pt, st, nx))
					{
						return false;
					}
			}
			return true;
		}

		/// <summary>
		/// The same check for a vertex moved to the cursor, using its new edges prev→cursor and
		/// cursor→next.
		/// </summary>
		private bool NoCrosing2(MouseEventArgs e)
		{
			if (IdxOnPoint < 0) return false;
			//powstanie dodatkowy segment nowego linem. Posprawdza przecięcia ze wszystkimi segmentami obszaru
			Point prev= mPList[Prev(IdxOnPoint)].GetPointXY();
			Point nextPt= mPList[Next(IdxOnPoint)].GetPointXY();
			Point pt= new Point(e.X, e.Y);

			Point st, nx;
			for (int i= 0, n= mPList.Count; i < n; i++)
			{
				st= mPList[i].GetPointXY();
				nx= mPList[Next(i)].GetPointXY();
				// Example with 6 vertices and IdxOnPoint 0 (prev 5, next 1): cursor→next skips
				// edges 5, 0 and 1, and prev→cursor skips edges 5, 0 and 4.
				if (i != Prev(IdxOnPoint) && i != IdxOnPoint && i != Next(IdxOnPoint))
					if (CrossSegments(nextPt, pt, st, nx))
					{
						return false;
					}
				if (i != Prev(IdxOnPoint) && i != IdxOnPoint && i != Prev(Prev(IdxOnPoint)))
					if (CrossSegments(prev, pt, st, nx))
					{
						return false;
					}
			}
			return true;
		}

		private void DrawMyPolygon(List<Point> points, Graphics g, Point pt)
		{
			SolidBrush br = new SolidBrush(Color.FromArgb(80, 98, 91, 157));
			Pen pen = new Pen(Color.FromArgb(140, Color.Red), 1);
			// Fill and outline need at least 3 points. The vertex squares and the center mark are
			// drawn for any count.
			if (points.Count > 2)
			{
				g.FillPolygon(br, points.ToArray());
				g.DrawPolygon(pen, points.ToArray());
			}
			br.Dispose();
			pen.Dispose();

			foreach (Point pt1 in points)
				DrawSquarePoint(g, pt1);

			DrawCenterMark(g, pt);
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
