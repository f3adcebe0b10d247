/*
 * Draws a rounded information frame for one map object, with an optional image at the top left,
 * the vehicle description, reference number and driver lines, and, when DescVisible is set, the
 * object's Name and Desc below a white separator. The frame's top-left corner comes from the
 * object's FrameRect location, but its size is measured again on every call by GetFrameSize, so
 * GetFrameRect and PaintFrame always work from the same geometry. PaintFrame also draws a black
 * leader line from FrameCorner to ObjPoint. GetMapObject returns null, so no item inside this
 * frame can be picked by a point.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Torlafen.MapControl
{
    /// <summary>
    /// Рисует рамку с описанием объекта на карте.
    /// </summary>
    public class DefaultFrameRenderer : IFrameRenderer
    {

        /// <summary>
        /// The map object that supplies position, colours, image and text; it is set once by the
        /// constructor.
        /// </summary>
        private MapObject mMapObj;

        public DefaultFrameRenderer(MapObject ob)
        {
            mMapObj = ob;
        }

        /// <summary>
        /// Возвращает прямую фрейма.
        /// </summary>
        public Rectangle GetFrameRect(Graphics g)
        {
            Point p = mMapObj.FrameRect.Location;
            // The size comes from the current text, not from FrameRect.Size, so the rectangle
            // follows text changes without FrameRect being updated.
            Size sz = GetFrameSize(g);
            return new Rectangle(p, sz);
        }

        /// <summary>
        /// Рисует кадр как надо.
        /// </summary>
        public void PaintFrame(Graphics g)
        {
            Point pt = mMapObj.FrameRect.Location;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            Pen p = new Pen(Brushes.White);
            p.Width = 1;
            SolidBrush br=new SolidBrush(mMapObj.ColorFrame);
            Size sz = GetFrameSize(g);
            Rectangle r = new Rectangle(pt, sz);
            
            ExtendedGraphics eg = new ExtendedGraphics(g);
            eg.FillRoundRectangle(br, r.X, r.Y, r.Width, r.Height, 4);
            eg.DrawRoundRectangle(p, r.X, r.Y, r.Width, r.Height, 4);
            //картинка
            if (mMapObj.FrameImage != null)
            {
                // The image sits 4 px inside the corner; GetFrameSize reserves 36 px on the left
                // for it and makes the frame at least 38 px tall.
                g.DrawImage(mMapObj.FrameImage, pt.X + 4, pt.Y + 4);
            }
            //Рисуем линию к объекту.
            Pen p1 = new Pen(Brushes.Black);
            p1.Width = 1;
            // This is drawn after the frame fill, so the leader line stays visible where it
            // crosses the frame.
            g.DrawLine(p1, mMapObj.FrameCorner, mMapObj.ObjPoint);
            
            if (mMapObj.DescVisible)
            {
                // The separator offsets follow the steps DrawMyText advances. Without a driver the
                // text ends at 2 + 14 + 18 = 34, and with a driver at 34 - 4 + 16 = 46, so the
                // line sits just above where Name and Desc begin.
                if (!string.IsNullOrEmpty(mMapObj.Driver))
                {
                    g.DrawLine(p, r.X, r.Y + 44, r.X + r.Width, r.Y + 44);   
                }
                else
                {
                    g.DrawLine(p, r.X, r.Y + 32, r.X + r.Width, r.Y + 32);
                }
                
            }
            DrawMyText(g, pt);
            p.Dispose();
            p1.Dispose();
            br.Dispose();
        }

        /// <summary>
        /// The width is the widest of the three single-line texts plus imageShift, with 4 px more
        /// when the reference number is widest. The height is that of all present lines in bold
        /// plus 8, raised to 38 when there is an image, plus the Name/Desc block. Example without
        /// an image: widths 60, 80 and 50 give 80 + 4 + 4 = 88.
        /// </summary>
        public Size GetFrameSize(Graphics g)
        {
            int imageShift = mMapObj.FrameImage != null ? 36 : 4;
            //Добавим номер авто.

            Font f = new Font("Microsoft Sans Serif", 8, FontStyle.Regular);
            Font f1 = new Font("Microsoft Sans Serif", 8, FontStyle.Bold);
            // full joins the non-empty CarDesc, CarRefNr and Driver with newlines, so its measured
            // height grows by one line for each field that is present.
            String full = mMapObj.CarDesc;
            if (String.IsNullOrEmpty(mMapObj.CarDesc))
            {
                full = mMapObj.CarRefNr;
            }
            else
            {
                if (!String.IsNullOrEmpty(mMapObj.CarRefNr))
                {
                    full += ("\n" + mMapObj.CarRefNr);
                }    
            }

            if (!string.IsNullOrEmpty(mMapObj.Driver))
            {
                 full = full + "\n" + mMapObj.Driver; 
            }
            
                
            String s1 = mMapObj.CarDesc;
            String s2 = mMapObj.CarRefNr;
            String s3 = mMapObj.Driver;

            Size d1 = g.MeasureString(s1,f).ToSize();
            Size d2 = g.MeasureString(s2,f1).ToSize();
            Size d3 = g.MeasureString(s3, f).ToSize();
            Size res = g.MeasureString(full, f1).ToSize();
            // This picks the widest of description (d1), reference number (d2) and driver (d3). A
            // tie between d1 and d2 falls into the reference-number branch.
            if (d1.Width > d2.Width)
            {
                if (d3.Width > d1.Width)
                {
                    res.Width = d3.Width = d3.Width + imageShift;
                }
                else
                {
                    res.Width = d1.Width = d1.Width + imageShift;    
                }
               
           }
            else
            {
                if (d3.Width > d2.Width)
                {
                    res.Width = d3.Width + imageShift;
                }
                else
                {
                    res.Width = d2.Width + imageShift + 4;
                }
                
            }
            // Adds 8 px of vertical padding around the text lines.
            res.Height += 8;
            
            if(mMapObj.FrameImage!=null&&res.Height<38) 
                res.Height = 38;
            //Расширяем окно, если можно выводить сам номер
            if (mMapObj.DescVisible)
            {
                f1.Dispose();
                f1 = new Font("Microsoft Sans Serif", 7, FontStyle.Regular);
                // Name and Desc are always measured as two lines, even when Desc is empty, because
                // DrawMyText reserves a 12 px step before Desc.
                String tt = String.Format("{0}\n{1}", mMapObj.Name, mMapObj.Desc);
                Size d4 = g.MeasureString(tt, f1).ToSize();
                d4.Height += 4;
                res.Height += d4.Height;
                // The frame widens when the smaller 7 pt description block is wider than the
                // vehicle text.
                if (res.Width < d4.Width)
                {
                    res.Width = d4.Width;
                }
            }

            f.Dispose();
            f1.Dispose();
            return res;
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
            // Here the offset without an image is 2, not 4 as in GetFrameSize, so the text starts
            // 2 px inside the frame's left edge.
            int imageShift = mMapObj.FrameImage != null ? 36 : 2;

            SolidBrush b = new SolidBrush(mMapObj.ColorFont);  
            Point p = new Point(pt.X, pt.Y);
            p.X += imageShift;
            p.Y += 2;
            //Вывод номера машины.
            if (!string.IsNullOrEmpty(mMapObj.CarDesc))
            {
                Font f = new Font("Microsoft Sans Serif", 8, FontStyle.Regular);
                g.DrawString(mMapObj.CarDesc, f, b, p);
                // Each field moves the pen down only when it is drawn, so empty fields leave no
                // gap.
                p.Y += 14;
                f.Dispose();
            }
            if (!string.IsNullOrEmpty(mMapObj.CarRefNr))
            {
                Font f = new Font("Microsoft Sans Serif", 8, FontStyle.Bold);
                g.DrawString(mMapObj.CarRefNr, f, b, p);
                p.Y += 18;
                f.Dispose();
            }
            //Вывод фамилии водителя
            if (!string.IsNullOrEmpty(mMapObj.Driver))
            {
                // The driver line is pulled up 4 px, which cancels part of the reference number's
                // 18 px step.
                p.Y -= 4;
                Font f = new Font("Microsoft Sans Serif", 8, FontStyle.Regular);
                g.DrawString(mMapObj.Driver, f, b, p);
                p.Y += 16;
                f.Dispose();
            }
            if (mMapObj.DescVisible)
            {
                // Subtracting imageShift - 2 brings x back to pt.X + 2, so Name and Desc start at
                // the left edge, under the image.
                p.X -= (imageShift - 2);
                Font f = new Font("Microsoft Sans Serif", 7, FontStyle.Regular);
                g.DrawString(mMapObj.Name, f, b, p);
                p.Y += 12;
                if (!string.IsNullOrEmpty(mMapObj.Desc))
                {
                    g.DrawString(mMapObj.Desc, f, b, p);
                }
                f.Dispose();
            }
            b.Dispose();
        }
    }
}
