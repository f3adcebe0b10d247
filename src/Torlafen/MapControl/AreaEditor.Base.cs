/*
 * Holds the state and drawing helpers shared by the map area editors, and leaves the per-shape
 * work abstract: drawing, mouse handling, point lists and conversion to another area type.
 * Subclasses keep the area centre in mCenter and the view flags in the protected fields;
 * CenterPoint and MouseOnCenter both read that centre. Mouse-move feedback copies a clean
 * background bitmap, lets DrawShape paint the shape on the copy, then blits the result to the
 * control, so each move starts again from the untouched background. CrossSegments, Belong and
 * DetMatrix give integer geometry tests on screen points.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.DataTypes;
using Torlafen.ResData.Properties;

namespace Torlafen.MapControl
{
	public abstract class AreaEditor : IAreaEditor
	{
		protected MoveMode mMode = MoveMode.Default;
		/// <summary>
		/// Area centre as a geographic point; CenterPoint exposes it and MouseOnCenter converts it
		/// to screen coordinates for hit testing.
		/// </summary>
		protected LonLat mCenter = new LonLat();
		protected bool mHardDraw = true;
		protected bool mDefaultView = true;

		private readonly AreaTypes mType;
		private string mName, mDesc;
		private Image mAreaCenter = Resources.AreaCenter;

		public AreaEditor(AreaTypes type)
		{
			mType = type;
		}

		public AreaTypes ObjType
		{
			get { return mType; }
		}

		public string Name
		{
			set { mName = value; }
			get { return mName; }
		}

		public string Desc
		{
			set { mDesc = value; }
			get { return mDesc; }
		}

		public LonLat CenterPoint
		{
			get { return mCenter; }
		}

		public abstract void ShowDefault(Graphics g, MapCoordTransform coords);

		public abstract void ShowEditedArea(BaseArea area, Graphics g, MapCoordTransform coords);

		public abstract void Show(Graphics g, MapCoordTransform coords, LonLat[] points, double tolerance);

		public abstract void Show(Graphics g, MapCoordTransform coords);

		public abstract List<LonLat> GetPoints();

		public abstract bool MouseMove(MouseEventArgs e, Control ctrl, Bitmap bigOrgin);

		public abstract RefreshMode MouseUp(MouseEventArgs e, Control ctrl,
			MapCoordTransform coords, bool isMoved);

		public abstract void MouseDown(MouseEventArgs e, Control ctrl);

		public abstract void DrawShape(Graphics g, MouseEventArgs e, MoveMode drawMode);

		public abstract bool MouseDownOnAreaPoint(MouseEventArgs e);

		public abstract void SetDefaultList(MapCoordTransform coords);

		public abstract void SetOtherList(List<LonLat> lst);

		public void SetDefaultView(bool val)
		{
			// Only stores the flag; the subclasses' drawing code decides what it changes.
			this.mDefaultView = val;
		}

		public abstract IAreaEditor ConvertEditor(AreaTypes type);

		protected void DrawSquarePoint(Graphics g, Point c)
		{
			const int SquareSize = 3;

			// The square spans SquareSize pixels on each side of c plus the centre pixel: for c =
			// (10,10) it starts at (7,7) and is 7 x 7.
			Rectangle rct = new Rectangle(c.X - SquareSize, c.Y - SquareSize, SquareSize * 2 + 1, SquareSize * 2 + 1);
			g.FillRectangle(Brushes.Red, rct);
			g.DrawRectangle(Pens.Black, rct);
		}

		protected void DrawSquarePoint(Graphics g, Point c, int width)
		{
			// Integer halving centres odd widths exactly; for width 6, delta is 3 and the box
			// starts 3 pixels left of and above c.
			int delta = width / 2;
			Rectangle rct = new Rectangle(c.X - delta, c.Y - delta, width, width);

			g.FillRectangle(Brushes.Red, rct);
			g.DrawRectangle(Pens.Black, rct);
		}

		protected void DrawCenterMark(Graphics g, Point c)
		{
			// Offsetting by half the image size puts the image's middle on c.
			g.DrawImage(mAreaCenter, c.X - mAreaCenter.Width / 2, c.Y - mAreaCenter.Height / 2);
		}

		protected void DrawDelButton(Graphics g, Point pt, bool mouseOn)
		{
			SolidBrush bckBrush = new SolidBrush(Color.FromArgb(255, 255, 192, 192));
			Pen linePen = new Pen(Color.Black, 2.0f);
			System.Drawing.Font font = new Font("Courier new", 10.0f, FontStyle.Bold);
			// Uses the same rectangle GetDelRect returns, so callers can hit-test clicks against
			// exactly what was drawn.
			Rectangle rct = GetDelRect(pt);

			if (mouseOn)
			{
				g.FillRectangle(bckBrush, rct);
			}
			else
			{
				g.FillRectangle(Brushes.White, rct);
			}

			g.DrawRectangle(linePen, rct);
			g.DrawString("usuń", font, Brushes.Black, new Point(rct.X + 4, rct.Y + 1));

			font.Dispose();
			bckBrush.Dispose();
			linePen.Dispose();
		}

		protected Rectangle GetDelRect(Point pt)
		{
			Point cPt = pt;
			// Places the button up and to the right of the point: pt (100,100) gives a 45 x 18 box
			// whose top-left is (108,77).
			cPt.X += 8;
			cPt.Y -= 23;
			return new Rectangle(cPt, new Size(45, 18));
		}

		protected void DrawMouseMove(MouseEventArgs e, Control ctrl, Bitmap bigOrgin, MoveMode drawMode)
		{
			// Drawing on a copy keeps bigOrgin unchanged, so the next move repaints from the clean
			// background.
			Bitmap bmp = new Bitmap(bigOrgin);
			Graphics gBmp = ctrl.CreateGraphics();
			Graphics g = Graphics.FromImage(bmp);

			DrawShape(g, e, drawMode);
			
			gBmp.DrawImage(bmp, new Point(0, 0));
			gBmp.Dispose();
			g.Dispose();	
			bmp.Dispose();
		}

		protected bool CrossSegments(Point a, Point b, Point c, Point d)
		{
			int z1, z2, z3, z4;

			// An endpoint lying on the other segment counts as a crossing, so touching or
			// overlapping segments return true before the orientation tests.
			if (Belong(a, b, c)) return true;
			if (Belong(a, b, d)) return true;
			if (Belong(c, d, a)) return true;
			if (Belong(c, d, b)) return true;

			z1 = DetMatrix(a, b, c);
			if (z1 > 0) z1 = 1;
			if (z1 < 0) z1 = -1;

			z2 = DetMatrix(a, b, d);
			if (z2 > 0) z2 = 1;
			if (z2 < 0) z2 = -1;
			
			z3 = DetMatrix(c, d, a);
			if (z3 > 0) z3 = 1;
			if (z3 < 0) z3 = -1;

			z4 = DetMatrix(c, d, b);
			if (z4 > 0) z4 = 1;
			if (z4 < 0) z4 = -1;

			// After clamping to -1, 0 or 1, the segments cross only if c and d lie strictly on
			// opposite sides of ab and a and b strictly on opposite sides of cd; collinear
			// segments that do not touch give zero products and return false.
			if (z1 * z2 >= 0) return false;
			if (z3 * z4 >= 0) return false;

			return true;
		}

		protected int SegmentLen(Point p1, Point p2)
		{
			
			// Rounded Euclidean distance in pixels, e.g. (0,0) to (3,4) gives 5.
			return (int)Math.Round(Math.Sqrt(Math.Pow(Math.Abs(p1.X - p2.X), 2) + Math.Pow(Math.Abs(p1.Y - p2.Y), 2)));
		}

		protected bool MouseOnCenter(MouseEventArgs e)
		{
			Point pt = mCenter.GetPointXY();
			// Strict comparisons make the hit zone a square reaching 11 pixels from the centre on
			// each axis.
			if (pt.X > e.X - 12 && pt.X < e.X + 12 && pt.Y > e.Y - 12 && pt.Y < e.Y + 12)
			{
				return true;
			}
			return false;
		}

		private bool Belong(Point a, Point b, Point z)
		{
			// A zero determinant means z is collinear with a and b; the bounding-box test then
			// decides whether it falls between them.
			if (DetMatrix(a, b, z) != 0)
			{
				return false;
			}
			else
			{
				if (z.X >= Math.Min(a.X, b.X) && z.X <= Math.Max(a.X, b.X) && z.Y >= Math.Min(a.Y, b.Y) && z.Y <= Math.Max(a.Y, b.Y))
				{
					return true;
				}
			}
			return false;

		}

		private int DetMatrix(Point a, Point b, Point z)
		{
			// Twice the signed area of triangle a, b, z; its sign gives z's side of line ab, e.g.
			// a (0,0), b (2,0), z (1,1) gives 2 and z (1,-1) gives -2.
			return a.X * b.Y + b.X * z.Y + z.X * a.Y - z.X * b.Y - a.X * z.Y - b.X * a.Y;
		}
	}
}
