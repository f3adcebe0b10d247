/*
 * Draws a rubber-band selection rectangle straight onto a control while the mouse drags. MouseDown
 * records the origin, MouseMove repaints the union of the previous and the new rectangle from a
 * copy of the full map image with the new rectangle on top, and MouseUp returns the ordered
 * rectangle and clears the origin. Point.Empty, (0,0), marks that no drag is in progress, so a
 * drag that starts exactly at (0,0) draws nothing.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Torlafen.MapControl
{
    /// <summary>
    /// Рисование области выделения. 
    /// </summary>
    internal class RectArea
    {
        private Point mOrgiPoint;
        private Point mLastPoint;
        private Rectangle mSelRect;
        public int mAlpha = 50;
        public bool Fill =true;
        public Color FrameColor = Color.BlueViolet;
        public Color FillColor = Color.Red;
        public DashStyle FrameStyle=DashStyle.Dash;
       
        /// <summary>
        /// Clamps to 0..255, the range Color.FromArgb in FillArea accepts. For example, 300 becomes
        /// 255 and -5 becomes 0.
        /// </summary>
        public int Alpha
        {
            get { return mAlpha;}
            set
            {
                mAlpha = value;
                if (value > 255)
                {
                    mAlpha = 255;
                }
                if (value < 0)
                {
                    mAlpha = 0;
                }
            }
        }
        /// <summary>
        /// Нажатие кнопки мыши.
        /// </summary>
        public void MouseDown(MouseEventArgs e,Control ctrl)
        {
            // Repaints the area of the last returned selection so its leftover outline is erased
            // before a new drag.
            if (mLastPoint != Point.Empty)
            {
                ctrl.Invalidate(mSelRect);
                ctrl.Update();
                
            }
            mOrgiPoint.X = e.X;
            mOrgiPoint.Y = e.Y;
            mLastPoint = mOrgiPoint;
        }
        /// <summary>
        /// Отпускание кнопки мыши.Возвраается прямоугольник.
        /// </summary>
        public Rectangle MouseUp(MouseEventArgs e)
        {
            // Orders the corners and makes the size inclusive. Example: origin (50,40) and release
            // at (20,70) give X 20, Y 40, width 31, height 31.
            int left = mOrgiPoint.X <= e.X ? mOrgiPoint.X : e.X;
            int right = mOrgiPoint.X > e.X ? mOrgiPoint.X : e.X;
            int top = mOrgiPoint.Y <= e.Y ? mOrgiPoint.Y : e.Y;
            int bottom = mOrgiPoint.Y > e.Y ? mOrgiPoint.Y : e.Y;
            mSelRect.X = left;
            mSelRect.Y = top;
            mSelRect.Width = (right - left) + 1;
            mSelRect.Height = (bottom - top) + 1;
            // Clearing the origin stops MouseMove from drawing until the next MouseDown.
            mOrgiPoint = Point.Empty;
            return mSelRect;
        }

        /// <summary>
        /// Двигаем мышку.
        /// </summary>
        public void MouseMove(MouseEventArgs e,Control ctrl, Image bigOrgin)
        {
            if (mOrgiPoint != Point.Empty)
            {
                Rectangle rOld, rNew;
                int left = mOrgiPoint.X <= mLastPoint.X ? mOrgiPoint.X : mLastPoint.X;
                int top = mOrgiPoint.Y <= mLastPoint.Y ? mOrgiPoint.Y : mLastPoint.Y;
                // The old rectangle is enlarged by 5 px so the previous dashed border is fully
                // covered when the area is repainted from the image.
                int width = Math.Abs(mOrgiPoint.X - mLastPoint.X) + 5;
                int height = Math.Abs(mOrgiPoint.Y - mLastPoint.Y) + 5;
                rOld = new Rectangle(left, top, width, height);
                left = mOrgiPoint.X <= e.X ? mOrgiPoint.X : e.X;
                top = mOrgiPoint.Y <= e.Y ? mOrgiPoint.Y : e.Y;
                width = Math.Abs(mOrgiPoint.X - e.X);
                height = Math.Abs(mOrgiPoint.Y - e.Y);
                rNew = new Rectangle(left, top, width, height);
                Graphics gr = ctrl.CreateGraphics();

                Rectangle both;
                both = new Rectangle();
                // bigOrgin is read with the same pixel coordinates as the control, so it must
                // match the control's surface one to one.
                Bitmap bmp = FillArea(bigOrgin, rNew, rOld, ref both);
                gr.DrawImage(bmp, new Point( both.X, both.Y));
                gr.Dispose();
                bmp.Dispose();
               
                mLastPoint.X = e.X;
                mLastPoint.Y = e.Y;
            }
        }

        /// <summary>
        /// both becomes the bounding box of the two rectangles, and the new rectangle is shifted
        /// into bitmap-local coordinates. Example: rNew (10,10,20,20) and rOld (5,15,30,10) give
        /// both (5,10,30,20) and rNewUp (5,0,20,20).
        /// </summary>
        private Bitmap FillArea(Image orginBig, Rectangle rNew, Rectangle rOld, ref Rectangle both)
        {
            Rectangle rNewUp = rNew;
            Rectangle rOldUp = rOld;
            both.X = rNewUp.X < rOldUp.X ? rNewUp.X : rOldUp.X;
            both.Y = rNewUp.Y < rOldUp.Y ? rNewUp.Y : rOldUp.Y;
            int x2 = (rNewUp.X + rNewUp.Width) > (rOldUp.X + rOldUp.Width) ? (rNewUp.X + rNewUp.Width) : (rOldUp.X + rOldUp.Width);
            int y2 = (rNewUp.Y + rNewUp.Height) > (rOldUp.Y + rOldUp.Height) ? (rNewUp.Y + rNewUp.Height) : (rOldUp.Y + rOldUp.Height);
            both.Width = x2 - both.X;
            both.Height = y2 - both.Y;
            rNewUp.X -= both.X;
            rNewUp.Y -= both.Y;
            rOldUp.X -= both.X;
            rOldUp.Y -= both.Y;
            
            Rectangle r = both;
            r.X = 0;
            r.Y = 0;
            Bitmap bmpTmpLDOwn = new Bitmap(r.Width, r.Height);
            Graphics gr2 = Graphics.FromImage(bmpTmpLDOwn);
            // Copying the region from the clean image erases the old overlay before the new
            // rectangle is drawn.
            gr2.DrawImage(orginBig, 0, 0, both, GraphicsUnit.Pixel);
            Pen p = new Pen(FrameColor);
            p.DashStyle = FrameStyle;
            if (Fill)
            {
                // The fill uses the clamped alpha, so the map shows through the selection.
                SolidBrush eraseBrush = new SolidBrush(Color.FromArgb(mAlpha, FillColor));
                gr2.FillRectangle(eraseBrush, rNewUp);
                eraseBrush.Dispose();
            }
            gr2.DrawRectangle(p, rNewUp);
            gr2.Dispose();
            p.Dispose();
            return bmpTmpLDOwn;
        }
    }
}
