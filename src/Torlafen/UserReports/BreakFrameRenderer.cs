/*
 * Draws a label for a map object: a box filled with the object's colour, offset from its frame, a
 * two-segment leader line from the object's point to the box, and white bold text inside. The box
 * is sized by measuring that same text, so GetSizeNumber and PaintFrame must use the same font and
 * string. BreakParams holds start and stop times, a LonLat position, info text and a number.
 */
using System;
using Torlafen.MapControl;
using System.Drawing;

namespace Torlafen.UserReports
{
    internal class BreakParams
    {
        DateTime mStart, mStop;
        LonLat mLonLat=new LonLat();
        string mInfo;
        int mNumber;
        public BreakParams() { }
        public DateTime Start { get { return mStart; } set { mStart=value; } }
        public DateTime Stop { get { return mStop; } set { mStop=value; } }
        public LonLat LonLat { get { return mLonLat; } set { mLonLat=value; } }
        public string Info { get { return mInfo; } set { mInfo=value; } }
        public int Number { get { return mNumber; } set { mNumber=value; } }
    }
    public class BreakFrameRenderer: IFrameRenderer
    {
        MapObject mMapObj;
        const int mOfX = 28;
        const int mOfY = 20;
        bool mOnlydesc;

        public BreakFrameRenderer(MapObject ob)
        {
            mMapObj = ob;
        }
        /// <summary>
        /// With onlyDesc true, the label shows NumberExtraDesc alone, without Number.
        /// </summary>
        public BreakFrameRenderer(MapObject ob,bool onlyDesc) : this(ob)
        {
            mOnlydesc = onlyDesc;
        }

        string NumberStr
        {
            get {
                if(mOnlydesc)
                {
                    return string.Format("{0}",mMapObj.NumberExtraDesc);
                }
                // Number 3 with NumberExtraDesc "a" gives "3a"; a null description formats as
                // empty, giving "3".
                return string.Format("{0}{1}",mMapObj.Number.ToString(),mMapObj.NumberExtraDesc); }
        }
        #region IFrameRenderer Members

        public Rectangle GetFrameRect(Graphics g)
        {
            return mMapObj.FrameRect;
        }

        public void PaintFrame(Graphics g)
        {
            Pen p = new Pen(Brushes.White);
            p.Width=1;
            SolidBrush sb = new SolidBrush(mMapObj.Color);
            Size sz = GetSizeNumber(g);
            Rectangle r = mMapObj.FrameRect;
            // The box sits 28 px right of and 20 px below the frame's corner: a frame at (100,50)
            // puts it at (128,70).
            Rectangle re = new Rectangle(r.X + mOfX, r.Y+mOfY, sz.Width, sz.Height);
            g.FillRectangle(sb,re);
            Point p1 = mMapObj.ObjPoint;
            Pen p2 = new Pen(mMapObj.Color);
            p2.Width = 1;
            // The line bends 6 px left of and 6 px below the box corner, then runs 6 px right to
            // the box's left edge.
            Point p3=new Point(re.Location.X-6,re.Location.Y+6);
            Point p4=new Point(p3.X+6,p3.Y);
            g.DrawLine(p2,p1,p3);
            g.DrawLine(p2, p3, p4);
            SolidBrush sb1 = new SolidBrush(Color.White);
            Font f = new Font("Microsoft Sans Serif", 8, FontStyle.Bold);
            Point p5 = new Point(re.Location.X+1,re.Location.Y);
            g.DrawString(NumberStr, f, sb1, p5);
            f.Dispose();
            sb1.Dispose();
            p.Dispose();
            p2.Dispose();
            sb.Dispose();
        }

        public Size GetFrameSize(Graphics g)
        {
            // This renderer reports no frame size and finds no object at any point.
            return new Size(0, 0);
        }
        public MapObject GetMapObject(Point p)
        {
            return null;
        }
        #endregion
        public Size GetSizeNumber(Graphics g)
        {
            Font f = new Font("Microsoft Sans Serif", 8, FontStyle.Bold);
            Size sz = g.MeasureString(NumberStr, f).ToSize();
            f.Dispose();
            // The 4 px pad lets text drawn 1 px in from the left edge fit inside the box.
            sz.Width += 4;
            return sz;
        }
    }
}
