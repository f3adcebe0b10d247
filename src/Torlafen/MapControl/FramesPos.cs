/*
 * Groups map points that lie close together and places a label frame for each group on a grid of
 * 36-pixel cells, so that frames avoid the points and each other. Callers call Initialize with the
 * target Graphics, feed points through AddObj, then call FramesPositioning. CalculateFrames builds
 * groups by growing a rectangle around a seed point and absorbing every ungrouped point that falls
 * inside it. Board then reserves the cells under each group and searches outward for free cells
 * where the frame fits. Groups that end up with a single point are dropped before the list is
 * returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace Torlafen.MapControl
{
    public class FramesPos
    {
        /// <summary>
        /// Candidate points accepted by AddObj; a point's FrameCumulative flag marks it as already
        /// taken into a group.
        /// </summary>
        private List<PointsExt> mList = new List<PointsExt>();
        /// <summary>
        /// Groups built from mList and returned by FramesPositioning; the same list instance is
        /// cleared and refilled on each Initialize.
        /// </summary>
        private List<PointsExtPos> mRetList = new List<PointsExtPos>();
        /// <summary>
        /// Half of the 30-pixel square placed around each point, both when a group is seeded and
        /// when it is grown.
        /// </summary>
        private const int mOfset = 15;
        private Board mTab = new Board();
        private Size mClipSize;
        private bool mDebugView;
        private Color mMultiFrameColor = Color.DarkRed;
        private Image mMultiPointImg;
        private Image mMultiFrameImg;
        private IFrameRenderer mMultiFrameRenderer;

        public FramesPos()
        {
        }

        #region Properties
        public Color MultiFrameColor
        {
            get { return mMultiFrameColor; }
            set { mMultiFrameColor = value; }
        }

        public Image MultiPointImg
        {
            get { return mMultiPointImg; }
            set { mMultiPointImg = value; }
        }

        public Image MultiFrameImg
        {
            get { return mMultiFrameImg; }
            set { mMultiFrameImg = value; }
        }

        public IFrameRenderer MultiFrameRenderer
        {
            get { return mMultiFrameRenderer; }
            set { mMultiFrameRenderer = value; }
        }
        #endregion

        /// <summary>
        /// Points more than 60 pixels outside the clip size recorded by Initialize are ignored, so
        /// Initialize must run first or the clip size is still zero.
        /// </summary>
        public void AddObj(PointsExt p)
        {
            // Nie umieszczam obiektów poza względnym oknem. 
                 if (p.ObjPoint.X < -60 || p.ObjPoint.X > mClipSize.Width + 60) 
                     return;
                 if (p.ObjPoint.Y < -60 || p.ObjPoint.Y > mClipSize.Height + 60) 
                     return;

            mList.Add(p);
        }

        /// <summary>
        /// Resets both lists and rebuilds the cell grid for the current visible clip, so each
        /// redraw starts with an empty board.
        /// </summary>
        public void Initialize(Graphics g, bool debugView)
        {
            mList.Clear();
            mRetList.Clear();
            Size size = g.VisibleClipBounds.Size.ToSize();
            mClipSize.Height = size.Height;
            mClipSize.Width = size.Width;
            mTab.CreateTable(size, g);
            mDebugView = debugView;
        }

        public List<PointsExtPos> FramesPositioning()
        {
            CalculateFrames();
            return mRetList;
        }

        /// <summary>
        /// Sorts descending by board column, then descending by row within a column; null entries
        /// compare as equal.
        /// </summary>
        private static int CompareByColRow(PointsExtPos x, PointsExtPos y)
        {
            if (x == null || y == null)
                return 0;

            if (y.BP.X == x.BP.X)
                return y.BP.Y.CompareTo(x.BP.Y);

            return y.BP.X.CompareTo(x.BP.X);
        }

        /// <summary>
        /// With no candidate points nothing is grouped and FramesPositioning returns the empty
        /// list.
        /// </summary>
        private void CalculateFrames()
        {
            if (mList.Count < 1)
                return;

            // Listę ramek pakuję najpierw do listy powiązanej z ramkami.
            bool sw = true;
            // Each pass seeds one group from the first ungrouped point and lets Miel absorb its
            // neighbours, then restarts the scan because mList was walked while flags changed; sw
            // stays false only after a full scan finds no ungrouped point.
            while (sw)
            {
                foreach (PointsExt item in mList)
                {
                    sw = false;

                    if (!item.FrameCumulative)
                    {
                        PointsExtPos pep = AddToRetList(item);
                        Miel(pep);
                        sw = true;
                        break;
                    }
                }
            }

            // Listę punktów umieszczam na tablicy 2 wymiarowej.
            mTab.TakePlace(mRetList);
            mRetList.Sort(CompareByColRow);                                                               // Ramki rozmieszczane są od prawej do  lewej i od dołu do góry.
            // Runs after TakePlace so every group's own cells are already reserved before any
            // frame looks for room.
            mTab.FindFramePlace(mRetList);

            if (mDebugView)
                mTab.DrawBoard();

            // Runs last, so single-point groups have already taken board cells for their frames
            // before they are removed.
            Untie();
        }

        // Rozwiązuje ramki, które tworzą się o tej samej ilości punktów.
        private void Untie()
        {
            // Removing at i and then decrementing i keeps the next entry from being skipped; the
            // group's first point has FrameCumulative cleared so it no longer counts as grouped.
            for (int i = 0; i < mRetList.Count; i++)
            {
                PointsExtPos pep = mRetList[i];

                if (pep.CC <= 1)
                {
                    pep.MapObj.FrameCumulative = false;
                    mRetList.RemoveAt(i);
                    i--;
                }
            }
        }

        /// <summary>
        /// Absorbs p when its point lies inside the group's rectangle (edges included), grows the
        /// rectangle, appends p's reference on a new line, and redraws the count image. Raising CC
        /// above 1 also switches the group to MultiStatFrameRenderer through the CC setter.
        /// </summary>
        private bool Join(PointsExt p, PointsExtPos pep)
        {
            bool ret = false;


            if (Belong(pep.FrameRectC, p.ObjPoint))
            {
                ret = true;
                Rectangle r = GetNewRect(pep.FrameRectC, p.ObjPoint);
                pep.FrameRectC = r;
                string txt = string.Format("\n{0}", p.CarRefNr);
                pep.CarRefNr += txt;

                p.FrameCumulative = true;
                pep.CC++;
                if (p.Selected) pep.Selected = true;
                pep.Desc = LangTools.LC.Localizer["Maps.CarsInOnePoint"];
                pep.Name = string.Format("Ilość: {0} ", pep.CC);

                pep.MapObjList.Add(p);

                // Wygenerowanie wyglądu punktu.
                pep.PointImage = DrawImage(pep.CC);
            }
            return ret;
        }

        /// <summary>
        /// Copies MultiPointImg and writes the count centred in white bold text, so MultiPointImg
        /// has to be set before any group reaches two points. Font size shrinks as digits grow: 14
        /// up to 10, 12 from 11 to 100, 10 above 100.
        /// </summary>
        private Image DrawImage(int cnt)
        {
            Bitmap bmp = new Bitmap(mMultiPointImg);
            Graphics g = Graphics.FromImage(bmp);

            string s = cnt.ToString();
            Font f = null;
            if (cnt > 100)
            {
                f = new Font("Microsoft Sans Serif", 10, FontStyle.Bold);
            }
            else if (cnt > 10)
            {
                f = new Font("Microsoft Sans Serif", 12, FontStyle.Bold);
            }
            else
            {
                f = new Font("Microsoft Sans Serif", 14, FontStyle.Bold);
            }
            StringFormat sf = new StringFormat(StringFormatFlags.NoWrap);
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;

            SizeF sf1 = g.MeasureString(s, f, 32, sf);
            Brush b = new SolidBrush(Color.White);
            RectangleF r = new RectangleF(0, 0, bmp.Width, bmp.Height);
            g.DrawString(s, f, b, r, sf);
            g.Dispose();
            return bmp;
        }

        /// <summary>
        /// Joining widens the rectangle, which can bring in points an earlier sweep skipped, so
        /// sweeps repeat until one adds nothing; for example, points 20 px apart in a line are
        /// chained one by one.
        /// </summary>
        private void Miel(PointsExtPos pep)
        {
            int cnt = 1;

            while (cnt > 0)
            {
                cnt = 0;
                foreach (PointsExt item in mList)
                {
                    if (!item.FrameCumulative)
                        if (Join(item, pep))
                            cnt++;
                }
            }
        }

        private Rectangle GetNewRect(Rectangle r, Point p)
        {
            Rectangle Ret = new Rectangle();

            // Union of the box with a 2*mOfset square around p; for example r=(0,0,30,30) and
            // p=(40,10) give (0,-5,55,35).
            Ret.X = r.X < p.X - mOfset ? r.X : p.X - mOfset;
            Ret.Y = r.Y < p.Y - mOfset ? r.Y : p.Y - mOfset;
            int x = r.X + r.Width;
            int px = p.X + mOfset;
            Ret.Width = (x > px ? x : px) - Ret.X;
            int y = r.Y + r.Height;
            int py = p.Y + mOfset;
            Ret.Height = (y > py ? y : py) - Ret.Y;

            return Ret;
        }

        /// <summary>
        /// Inclusive on all four edges, so a point exactly on the border belongs.
        /// </summary>
        private bool Belong(Rectangle r, Point p)
        {
            if (p.X < r.X || p.X > r.X + r.Width) return false;
            if (p.Y < r.Y || p.Y > r.Y + r.Height) return false;

            return true;
        }

        /// <summary>
        /// Starts a group from one point: marks it taken, copies its display settings, and sets a
        /// 30x30 rectangle centred on it, e.g. a point at (100,50) gives (85,35,30,30).
        /// </summary>
        private PointsExtPos AddToRetList(PointsExt p)
        {
            p.FrameCumulative = true;
            PointsExtPos pep = new PointsExtPos();
            pep.MapObjList.Add(p);
            if (p.Selected) pep.Selected = true;
            pep.MapObj = p;

            pep.NameVisible     = p.NameVisible;
            pep.DescVisible     = p.DescVisible;
            pep.FrameVisible    = p.FrameVisible;
            pep.Color           = p.Color;
            pep.ColorFont       = p.ColorFont;
            pep.ColorFrame      = mMultiFrameColor;

            pep.Desc            = p.Desc;
            pep.Name            = p.Name;
            pep.CarDesc         = p.CarDesc;
            pep.CarRefNr        = p.CarRefNr;

            pep.Visible         = true;
            pep.FrameImage      = mMultiFrameImg;
            pep.PointImage      = mMultiPointImg;

            Rectangle r = new Rectangle();
            r.X = p.ObjPoint.X - mOfset;
            r.Y = p.ObjPoint.Y - mOfset;
            r.Width = 30;
            r.Height = 30;

            pep.FrameRectC = r;

            // Jeżeli to pierwszy element w ramce, to rysuj ramkę DefaultFrameRenderer lub 
            // użytkownik określi renderer.
            if (mMultiFrameRenderer == null)
                pep.FrameRenderer = new DefaultFrameRenderer(pep);
            else
                pep.FrameRenderer = mMultiFrameRenderer;


            mRetList.Add(pep);
            return pep;
        }
    }

    /// <summary>
    /// Grid of 36-pixel cells over the visible clip that tracks which cells are taken by points or
    /// frames; the Graphics kept from CreateTable is used to size frames and to draw the debug
    /// view.
    /// </summary>
    public class Board
    {
        Field[,] mBoard;
        int mRows;
        int mCols;
        const int mField = 36;
        Graphics mG;

        public Board()
        {
        }

        private Point GetPoint(Rectangle rect)
        {
            return new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
        }

        /// <summary>
        /// Checks rings of growing radius around the group's cell until FindInCircle reports
        /// success.
        /// </summary>
        public void FindPlace(PointsExtPos pep)
        {
            bool ret = false;
            int cnt = 1;

            while (!ret)
            {
                ret = FindInCircle(cnt, pep);
                cnt++;
            }
        }

        /// <summary>
        /// Only single-point groups are handled. The first entry with a different reference whose
        /// frame overlaps or touches this one makes the frame take the renderer's own rectangle.
        /// </summary>
        public void FindPlaceShort(PointsExtPos pep, List<PointsExtPos> lst)
        {
            Rectangle rect = pep.FrameRenderer.GetFrameRect(mG);

            if (pep.CC > 1) return;

            foreach (PointsExtPos p in lst)
            {
                Rectangle r2 = p.FrameRenderer.GetFrameRect(mG);

                if (!pep.CarRefNr.Equals(p.CarRefNr) && PutOnRects(rect, r2))
                {
                    pep.FrameRect = rect;
                    pep.MapObj.FrameRect = rect;
                    pep.FrameCorner = rect.Location;
                    pep.MapObj.FrameCorner = rect.Location;
                    return;
                }
            }
        }

        /// <summary>
        /// True when the bounding box of both rectangles is no wider and no taller than their
        /// summed sizes, i.e. they overlap or touch. For example (0,0,10,10) and (10,0,10,10) span
        /// 20 = 10+10 and give true, while (15,0,10,10) spans 25 and gives false.
        /// </summary>
        private bool PutOnRects(Rectangle r1, Rectangle r2)
        {
            int x = r1.X < r2.X ? r1.X : r2.X;
            int nx = (r1.X + r1.Width) > (r2.X + r2.Width) ? (r1.X + r1.Width) : (r2.X + r2.Width);
            int y = r1.Y < r2.Y ? r1.Y : r2.Y;
            int ny = (r1.Y + r1.Height) > (r2.Y + r2.Height) ? (r1.Y + r1.Height) : (r2.Y + r2.Height);

            if ((nx - x) > (r1.Width + r2.Width))
                return false;

            if ((ny - y) > (r1.Height + r2.Height))
                return false;

            return true;
        }

        /// <summary>
        /// Walks the square ring at distance c: the right column from bottom to top, the top row
        /// from right to left, the left column from top to bottom, then the bottom row from left to
        /// right, with corner cells tried twice. ret starts true and becomes false once any ring
        /// cell is inside the grid, so a ring lying wholly off the board also returns true; that
        /// ends the search and leaves FrameRect at its offset from FindFramePlace.
        /// </summary>
        public bool FindInCircle(int c, PointsExtPos pep)
        {
            int x = c;
            int y = c;

            int xp = pep.BP.X + x;
            bool ret = true;

            if (xp >= 0 && xp < mCols)
            {
                for (; y >= (-c); y--)
                {
                    int yp = pep.BP.Y + y;
                    if (yp >= 0 && yp < mRows)
                    {
                        ret = false;
                        if (FindHere(pep, xp, yp)) return true;
                    }
                }
            }
            int yp1 = pep.BP.Y - c;
            if (yp1 >= 0 && yp1 < mRows)
            {
                for (x = c; x >= (-c); x--)
                {
                    int xp1 = pep.BP.X + x;
                    if (xp1 >= 0 && xp1 < mCols)
                    {
                        ret = false;
                        if (FindHere(pep, xp1, yp1)) return true;
                    }
                }
            }
            int xp2 = pep.BP.X - c;
            if (xp2 >= 0 && xp2 < mCols)
            {
                for (y = -c; y <= c; y++)
                {
                    int yp = pep.BP.Y + y;
                    if (yp >= 0 && yp < mRows)
                    {
                        ret = false;
                        if (FindHere(pep, xp2, yp)) return true;
                    }
                }
            }
            int yp2 = pep.BP.Y + c;
            if (yp2 >= 0 && yp2 < mRows)
            {
                for (x = -c; x <= c; x++)
                {
                    xp = pep.BP.X + x;
                    if (xp >= 0 && xp < mCols)
                    {
                        ret = false;
                        if (FindHere(pep, xp, yp2)) return true;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// First checks that every cell of the FrSize block starting at (x,y) is on the board and
        /// free; only then reserves them all. This keeps a rejected spot from leaving partial
        /// reservations. The frame moves to the block's top-left pixel and keeps the pixel size set
        /// by FindFramePlace.
        /// </summary>
        public bool FindHere(PointsExtPos pep, int x, int y)
        {
            int hereX, hereY;

            for (int xl = 0; xl < pep.FrSize.Width; xl++)
            {
                hereX = x + xl;
                for (int yl = 0; yl < pep.FrSize.Height; yl++)
                {
                    hereY = y + yl;


                    if (hereX < 0 || hereX >= mCols) return false;
                    if (hereY < 0 || hereY >= mRows) return false;
                    if (!mBoard[hereX, hereY].FreeSlot) return false;
                }
            }

            for (int xl = 0; xl < pep.FrSize.Width; xl++)
            {
                hereX = x + xl;
                for (int yl = 0; yl < pep.FrSize.Height; yl++)
                {
                    hereY = y + yl;
                    mBoard[hereX, hereY].FreeSlot = false;
                }
            }
            Rectangle rect = new Rectangle();
            rect.X = mBoard[x, y].Coords.X;
            rect.Y = mBoard[x, y].Coords.Y;
            rect.Width = pep.FrameRect.Width;
            rect.Height = pep.FrameRect.Height;

            pep.FrameRect = rect;
            pep.MapObj.FrameRect = rect;
            pep.FrameCorner = rect.Location;
            pep.MapObj.FrameCorner = rect.Location;
            return true;
        }

        /// <summary>
        /// Picks the frame point nearest the object, inset from the edge. If the object is above or
        /// below the frame, the inset is 8 px horizontally and 1 px vertically; otherwise it is 1
        /// and 8. Example: frame (100,100,80,40) with object (50,200) is below, left of centre 140,
        /// so the corner is (108,139).
        /// </summary>
        public void SetCorner(PointsExtPos pep)
        {
            Point center = new Point();
            center.X = pep.FrameRect.X + pep.FrameRect.Width / 2;
            center.Y = pep.FrameRect.Y + pep.FrameRect.Height / 2;

            int offsetX;
            int offsetY;
            if (pep.ObjPoint.Y < pep.FrameRect.Y || pep.ObjPoint.Y > (pep.FrameRect.Y + pep.FrameRect.Height))
            {
                offsetX = 8;
                offsetY = 1;
            }
            else
            {
                offsetX = 1;
                offsetY = 8;
            }
            Point cor = new Point();
            cor.X = pep.ObjPoint.X > center.X ? pep.FrameRect.X + pep.FrameRect.Width - offsetX : pep.FrameRect.X + offsetX;
            cor.Y = pep.ObjPoint.Y > center.Y ? pep.FrameRect.Y + pep.FrameRect.Height - offsetY : pep.FrameRect.Y + offsetY;
            pep.FrameCorner = cor;
            pep.MapObj.FrameCorner = cor;
        }

        /// <summary>
        /// Debug view: draws the grid through the cell origins, fills reserved cells yellow and
        /// labels each cell with its column and row.
        /// </summary>
        public void DrawBoard()
        {
            // Linie
            Pen p = new Pen(Brushes.Black);
            p.Width = 1;
            for (int x = 0; x < mCols; x++)
            {
                // Pionowe
                mG.DrawLine(p, mBoard[x, 0].Coords, mBoard[x, mRows - 1].Coords);
            }
            for (int y = 0; y < mRows; y++)
            {
                // Horyzontalne
                mG.DrawLine(p, mBoard[0, y].Coords, mBoard[mCols - 1, y].Coords);
            }
            p.Dispose();

            SolidBrush black = new SolidBrush(Color.Black);
            SolidBrush yellow = new SolidBrush(Color.Yellow);
            Font f = new Font("Microsoft Sans Serif", 6, FontStyle.Regular);

            for (int x = 0; x < mCols; x++)
                for (int y = 0; y < mRows; y++)
                {
                    if (!mBoard[x, y].FreeSlot)
                        mG.FillRectangle(yellow, mBoard[x, y].Coords.X, mBoard[x, y].Coords.Y, mField, mField);

                    mG.DrawString(string.Format("{0}x{1}", x, y), f, black, mBoard[x, y].Coords);
                }
            black.Dispose();
            yellow.Dispose();
        }

        /// <summary>
        /// One extra column and row cover the remainder; for example a width of 800 gives 800/36+1
        /// = 23 columns with origins 0 to 792. Each cell stores its top-left pixel in Coords.
        /// </summary>
        public void CreateTable(Size size, Graphics g)
        {
            mG = g;

            mCols = (size.Width / mField) + 1;
            mRows = (size.Height / mField) + 1;

            mBoard = new Field[mCols, mRows];

            int posX = -mField;
            int posY = -mField;
            for (int x = 0; x < mCols; x++)
            {
                posX += mField;
                posY = -mField;
                for (int y = 0; y < mRows; y++)
                {
                    posY += mField;
                    mBoard[x, y] = new Field();
                    mBoard[x, y].Coords.X = posX;
                    mBoard[x, y].Coords.Y = posY;
                }
            }
        }

        /// <summary>
        /// Each group's point becomes the centre of its grown rectangle, and BP its cell. For
        /// example, centre (100,50) gives cell (2,1). Integer division truncates toward zero, so
        /// centres from -35 to -1 also map to cell 0.
        /// </summary>
        public void TakePlace(List<PointsExtPos> lst)
        {
            foreach (PointsExtPos item in lst)
            {
                Point p = GetPoint(item.FrameRectC);
                item.ObjPoint = p;
                int x = p.X / mField;
                int y = p.Y / mField;
                item.BP.X = x;
                item.BP.Y = y;

                CheckObjsOnBoard(item);
            }
        }

        // Zarezerwowanie punktów w start  (mCols, mRows).
        private void CheckObjsOnBoard(PointsExtPos pep)
        {
            int sx = pep.FrameRectC.X;
            int sy = pep.FrameRectC.Y;
            int ex = pep.FrameRectC.X + pep.FrameRectC.Width;
            int ey = pep.FrameRectC.Y + pep.FrameRectC.Height;

            int startX = sx / mField;
            int endX = ex / mField;
            int startY = sy / mField;
            int endY = ey / mField;

            for (int x = startX; x <= endX; x++)
                for (int y = startY; y <= endY; y++)
                {
                    if (x >= 0 && x < mCols)
                        if (y >= 0 && y < mRows)
                            mBoard[x, y].FreeSlot = false;
                }
        }

        // Zmiana size.width     => x, col.       Zmiana size.height      => y, row.
        public void FindFramePlace(List<PointsExtPos> lst)
        {
            foreach (PointsExtPos item in lst)
            {
                // Adding 0.99 before truncating rounds up to whole cells: 80 px gives 3.21, so 3
                // cells, while 72 px gives exactly 2.
                Size size = item.FrameRenderer.GetFrameSize(mG);

                Size sz = new Size();
                double h = ((double)size.Height / (double)mField) + 0.99;
                double w = ((double)size.Width / (double)mField) + 0.99;
                sz.Height = (int)h;
                sz.Width = (int)w;

                item.FrSize = sz;

                Rectangle r = new Rectangle();
                // The starting frame is 30 px right and down from the rectangle's corner. It stays
                // there when the short-frames flag is on or no free place is found.
                r.X = item.FrameRectC.X + 30;
                r.Y = item.FrameRectC.Y + 30;
                r.Width = size.Width;
                r.Height = size.Height;
                item.FrameRect = r;

                if (!Kernel.AGS.StatusShortFrames)
                    FindPlace(item);

                SetCorner(item);
            }
        }
    }
    public class Field
    {
        public Point Coords;
        /// <summary>
        /// Starts true; only Board.CheckObjsOnBoard and Board.FindHere clear it.
        /// </summary>
        public bool FreeSlot
        {
            get { return mFreeSlot; }
            set { mFreeSlot = value; }
        }
        private bool mFreeSlot = true;

        public Field()
        {
        }
    }


    /// <summary>
    /// One group of map points. MapObj is the seed point, BP its board cell, MapObjList every
    /// member, and FrSize the frame size in cells.
    /// </summary>
    public class PointsExtPos : PointsExt
    {
        public MapObject MapObj;
        public Point BP;
        private int mCC = 1;
        public List<MapObject> MapObjList = new List<MapObject>();

        public int CC
        {
            // Setting a count above 1 replaces the renderer with MultiStatFrameRenderer only once;
            // the type check stops later increments from creating new renderers.
            set
            {
                mCC = value;
                if (mCC > 1)
                    if (!(FrameRenderer is MultiStatFrameRenderer))
                        FrameRenderer = new MultiStatFrameRenderer(this);
            }
            get
            {
                return mCC;
            }
        }
        public Size FrSize = new Size(0, 0);
    }
}
