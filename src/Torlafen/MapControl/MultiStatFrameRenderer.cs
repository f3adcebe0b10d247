/*
 * Draws the frame for a group of map objects: an image, Desc and Name at the top, and, when
 * DescVisible is set, the CarRefNr of each member below a separator, with selected members in
 * bold. The geometry comes straight from the object's FrameRect. GetFrameSize also stores
 * mListPos, the list's vertical start, which GetMapObject uses to turn a point's y into a list
 * index, so sizing must happen before hit-testing. PaintFrame draws the image without a null
 * check, so the group object needs a FrameImage.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Torlafen.MapControl
{
    /// <summary>
    /// Рисует рамку для группы объектов на карте.
    /// </summary>
    public class MultiStatFrameRenderer : IFrameRenderer 
    {
        private MapObject mMapObj;
       
        private const int mOfsetX = 0;
        private const int mOfsetY = 0;
       
        /// <summary>
        /// Offset from the frame top to the first list row; GetFrameSize sets it to 34, matching
        /// the row where DrawMyText starts the list.
        /// </summary>
        private int mListPos=0;

        public MultiStatFrameRenderer(MapObject ob)
        {
            mMapObj = ob;
        }

        /// <summary>
        /// Возвращает прямую фрейма.
        /// </summary>
        public Rectangle GetFrameRect(Graphics g)
        {
            return mMapObj.FrameRect;
        }

        /// <summary>
        /// Рисует кадр как надо.
        /// </summary>
        public void PaintFrame(Graphics g)
        {
            
            g.SmoothingMode = SmoothingMode.AntiAlias;
            Pen p = new Pen(Brushes.White);
            p.Width = 1;
            SolidBrush br=new SolidBrush(mMapObj.ColorFrame);
            Rectangle r = mMapObj.FrameRect;
            ExtendedGraphics eg = new ExtendedGraphics(g);
            eg.FillRoundRectangle(br, r.X, r.Y, r.Width, r.Height, 4);
            eg.DrawRoundRectangle(p, r.X, r.Y, r.Width, r.Height, 4);
            //картинка
            g.DrawImage(mMapObj.FrameImage, r.X + 4, r.Y + 4);
            //Рисуем линию к объекту.
            Point pt = mMapObj.ObjPoint;
            Pen p1 = new Pen(Brushes.Black);
            p1.Width = 1;
            g.DrawLine(p1, mMapObj.FrameCorner, pt);
            
            if (mMapObj.DescVisible)
            {
                // The separator at +32 lies just under the 34 px image and title row.
                g.DrawLine(p, r.X, r.Y + 32, r.X + r.Width, r.Y + 32);
            }
            
            
            DrawMyText(g, r.Location);
            p.Dispose();
            p1.Dispose();
            br.Dispose();
        }

        public Size GetFrameSize(Graphics g)
        {
            Font f = new Font("Microsoft Sans Serif", 8, FontStyle.Bold);
           
            String s = String.Format( "{0}",mMapObj.Desc);
            Size d1 = g.MeasureString(s, f).ToSize();

            // The height is fixed at 34 for the image row whatever the text is; the width is the
            // Desc width plus 36 for the image.
            d1.Height = 34; // иконка.
            d1.Width = d1.Width + 36;
            
            mListPos = d1.Height;
            //Расширяем окно, если можно выводить сам номер
            if (mMapObj.DescVisible)
            {
                f.Dispose();
                f = new Font("Microsoft Sans Serif", 7, FontStyle.Bold);
                // Sizing measures only the group's own CarRefNr plus 6 px, not each member's line,
                // while DrawMyText lists every member at 11 px per row.
                String ss = String.Format("{0}", mMapObj.CarRefNr);
                Size d2 = g.MeasureString(ss, f).ToSize();
                d2.Height += 6;
                d1.Height += d2.Height;
                
                if (d1.Width < d2.Width)
                {
                    d1.Width = d2.Width;
                }
            }

            f.Dispose();
            return d1;
        }

        /// <summary>
        /// Тут хитрый вычислитель.
        /// </summary>
        public MapObject GetMapObject(Point p)
        {
            if (!mMapObj.DescVisible) return null;
            // Rows are 11 px high, as in DrawMyText. Example: frame top 100, mListPos 34 and a
            // click at y 160 give (160 - 100 - 34) / 11 = 2.36, which becomes index 2. The cast
            // truncates toward zero, so a point less than 11 px above the list also gives 0.
            int cur = (int) ((p.Y - mMapObj.FrameRect.Y-mListPos)/11.0);
            
            PointsExtPos ppos = mMapObj as PointsExtPos;
            if (ppos != null)
            {
                if (ppos.MapObjList.Count > cur && cur>=0)
                {
                    return ppos.MapObjList[cur];
                }
                else
                {
                    // An index outside the list selects the group object itself.
                    return ppos;
                }
            }
            // Only PointsExtPos objects have a member list; any other object gives null.
            return null;
        }
        
        /// <summary>
        /// Выводит текст в рамке.
        /// </summary>
        private void DrawMyText(Graphics g, Point pt)
        {
            SolidBrush b = new SolidBrush(mMapObj.ColorFont);  
            Point p = new Point(pt.X, pt.Y);
            // The text starts 36 px in, to the right of the image.
            p.X += 36;
            p.Y += 2;
            Font f = new Font("Microsoft Sans Serif", 8, FontStyle.Regular);
            g.DrawString(mMapObj.Desc, f, b, p);
            p.Y += 14;
            f.Dispose();
            f = new Font("Microsoft Sans Serif", 8, FontStyle.Bold);
            g.DrawString(mMapObj.Name, f, b, p);
            if (mMapObj.DescVisible)
            {
                // The list starts at x = pt.X + 2 and y = pt.Y + 2 + 14 + 18 = pt.Y + 34, which
                // equals mListPos.
                p.X -= 34;
                p.Y += 18;
                PointsExtPos ppos = mMapObj as PointsExtPos;
                if (ppos != null)
                {
                    //У нас много объектов - пишем их номера на дополнительном экране.
                    if (ppos.MapObjList.Count > 1)
                    {
                        //Рисуем их номера - с выделением!
                        foreach (MapObject mo in ppos.MapObjList)
                        {
                            // The previous font is disposed before each member's font is chosen by
                            // its Selected flag.
                            f.Dispose();
                            if (mo.Selected)
                            {
                                f = new Font("Microsoft Sans Serif", 7, FontStyle.Bold);    
                            }
                            else
                            {
                                f = new Font("Microsoft Sans Serif", 7, FontStyle.Regular);    
                            }
                            
                            g.DrawString(mo.CarRefNr, f, b, p);
                            p.Y += 11;
                        }
                    }
                    else
                    {
                        // With one member or none, only the group's own CarRefNr is written.
                        f.Dispose();
                        f = new Font("Microsoft Sans Serif", 7, FontStyle.Regular);
                        g.DrawString(mMapObj.CarRefNr, f, b, p);
                    }

                }
            }
            f.Dispose();
            b.Dispose();
        }
    }
}
