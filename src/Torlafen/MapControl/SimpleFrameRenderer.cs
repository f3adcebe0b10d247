/*
 * Draws a one-line label frame centred horizontally above the object's anchor point, with text
 * built from the description or reference number plus the driver. The frame is derived from
 * FrameRect.Location, and PaintFrame writes the drawn rectangle back into FrameRect, so anyone
 * reading FrameRect after painting gets the frame's own bounds. GetMapObject returns null, so
 * nothing inside the frame can be picked.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Torlafen.MapControl
{
    /// <summary>
    /// Рисует простую однострочную рамку объекта на карте.
    /// </summary>
    public class SimpleFrameRenderer : IFrameRenderer 
    {
        private MapObject mMapObj;

        public SimpleFrameRenderer(MapObject ob)
        {
            mMapObj = ob;
        }

        /// <summary>
        /// Возвращает прямую фрейма.
        /// </summary>
        public Rectangle GetFrameRect(Graphics g)
        {
            Point pp = mMapObj.FrameRect.Location;
            Size sz = GetFrameSize(g);
            // Centres the frame on the anchor and lifts it 27 px. Example: anchor (200,100) and
            // text 60 x 12 give the rectangle (166,73,64,14).
            Point p = new Point(pp.X - sz.Width / 2 - 4, pp.Y - 27);
            return new Rectangle(p.X, p.Y, sz.Width+4, sz.Height+2);
        }

        /// <summary>
        /// Рисует кадр как надо.
        /// </summary>
        public void PaintFrame(Graphics g)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;
            SolidBrush b=new SolidBrush(mMapObj.ColorFrame);
            Rectangle r = GetFrameRect(g);
            g.FillRectangle(b,r);
            //Рисуем рамку - теперь уже тоже двойную :-)
            Pen p1 = new Pen(Brushes.White);
            p1.Width = 1;
            //Рисуем рамку - теперь уже тоже двойную :-)
            Pen p2 = new Pen(Brushes.Black);
            p1.Width = 2;
            // A white border 1 px outside the fill and a black one 2 px outside form the double
            // outline.
            g.DrawRectangle(p1, r.X - 1, r.Y - 1, r.Width + 2, r.Height + 2);
            g.DrawRectangle(p2, r.X - 2, r.Y - 2, r.Width + 4, r.Height + 4);
            //Рисуем сам текст.
            DrawMyText(g, r.Location);
            p1.Dispose();
            p2.Dispose();
            b.Dispose();
            // The stored rectangle is the filled area, without the two outline pixels.
            mMapObj.FrameRect = r;
        }

        public Size GetFrameSize(Graphics g)
        {
            String desc = GetText();
            Font f = new Font("Microsoft Sans Serif", 7, FontStyle.Bold);
            // Measures with the same 7 pt bold font that DrawOne uses, so the frame fits the drawn
            // text.
            return g.MeasureString(desc, f).ToSize();
        }

        public MapObject GetMapObject(Point p)
        {
            return null;
        }


        /// <summary>
        /// Выводит текст в рамке.
        /// </summary>
        private void DrawMyText(Graphics g, Point pt)
        {
            Point p = new Point(pt.X, pt.Y);
            p.Y += 1;
            p.X += 1;
            String s = GetText();
            DrawOne(g, p, s);
        }

        private String GetText()
        {
            String full="";
                        
            // With DescVisible the description comes first and the reference number is the
            // fallback; without it the order is reversed.
            if (mMapObj.DescVisible)
            {
                if (!String.IsNullOrEmpty(mMapObj.CarDesc))
                {
                    full = mMapObj.CarDesc;
                }
                else
                {
                    full = mMapObj.CarRefNr;
                }
            }
            else
            {
                if (!String.IsNullOrEmpty(mMapObj.CarRefNr))
                {
                    full = mMapObj.CarRefNr;
                }
                else
                {
                    full = mMapObj.CarDesc;
                }
            }
            // The driver is appended on the same line, after a space.
            if (!String.IsNullOrEmpty(mMapObj.Driver))
            {
                full += " " + mMapObj.Driver; 
            }
            return full;
        }

        private void DrawOne(Graphics g, Point p,String tekst)
        {
            SolidBrush b = new SolidBrush(mMapObj.ColorFont);  
            Font f = new Font("Microsoft Sans Serif", 7, FontStyle.Bold);
            g.DrawString(tekst, f, b, p);
            f.Dispose();
            b.Dispose();
        }
    }
}
