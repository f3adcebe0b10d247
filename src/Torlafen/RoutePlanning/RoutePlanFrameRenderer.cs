/*
 * Draws the on-map label for route planning objects. The constructor keeps one MapObject.
 * PaintFrame reads its renderer flags to set the label offsets, skips Route objects, and uses the
 * object's Tag to pick a style: a number badge alone, or a rounded box holding the name, the name
 * plus description, or the name, description and car text. Each box style measures its text with
 * the matching GetSize method, adds the badge width, fills and outlines the box at the frame
 * corner shifted by the offsets, and draws its text. It then calls PaintNumber so the badge and
 * its leader line land on top. Fonts, pens and brushes are created per call and disposed before
 * returning.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.MapControl;
using Torlafen.ResData.Properties;
using Torlafen.RoutePlanning;

namespace Torlafen.RoutePlanning
{
    public class RoutePlanFrameRenderer : IFrameRenderer
    {
        public RoutePlanFrameRenderer(MapObject ob)
        {
            mMapObj = ob;
        }

        private bool FrameUp
        {
            // Any non-zero result of the mask counts as set.
            get { if ((mMapObj.RendererFlags & RendererFlags.DescUp) > 0) return true; else return false; }
        }

        private bool TelFlag
        {
            get { if ((mMapObj.RendererFlags & RendererFlags.Telephone) > 0) return true; else return false; }
        }

        private MapObject mMapObj;
        /// <summary>
        /// These offsets place the badge and box relative to the top-left of FrameRect. Every paint
        /// style reads them.
        /// </summary>
        private int mOfX = 28;
        private int mOfY = 20;
        /// <summary>
        /// The horizontal shift for the Courier line, used both in measuring and in drawing the car
        /// text.
        /// </summary>
        private int mDotOfset = 6;

        #region IFrameRenderer Members

        public Rectangle GetFrameRect(Graphics g)
        {
            return mMapObj.FrameRect;
        }

        public void PaintFrame(Graphics g)
        {
            // Offsets are set before any drawing. With DescUp the label moves 14 px lower (20 to
            // 34); with Telephone it moves 10 px further right (28 to 38), leaving room for the
            // phone icon.
            if (FrameUp)
                mOfY = 34;
            if (TelFlag)
                mOfX = 38;

            // Route objects get no label. The return comes before Tag is read as a style.
            if (mMapObj is Route)
                return;
                    
            EFrameTypeRoutePlan type = (EFrameTypeRoutePlan)mMapObj.Tag;
            // Antialiasing is set on the caller's Graphics and is not restored afterwards.
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            switch (type)
            {
                // None draws nothing, not even the number badge.
                case EFrameTypeRoutePlan.None:
                    break;
                
                case EFrameTypeRoutePlan.Number:
                    PaintNumber(g);
                    break;
                
                case EFrameTypeRoutePlan.Name:
                    PaintName(g);
                    break;
                
                case EFrameTypeRoutePlan.NameDesc:
                    PaintNameDesc(g);
                    break;
                
                case EFrameTypeRoutePlan.Details:
                    PaintDetails(g);
                    break;
            };
        }

        /// <summary>
        /// Always returns 50 x 30 whatever the content; the drawn box size comes from the GetSize
        /// methods instead.
        /// </summary>
        public Size GetFrameSize(Graphics g)
        {
            Size s = new Size();
            s.Height = 30;
            s.Width = 50;
            return s;
        }

        /// <summary>
        /// Returns null for any point, so no map object is found through the frame.
        /// </summary>
        public MapControl.MapObject GetMapObject(Point p)
        {            
            return null;
        }

        #endregion

        public Size GetSizeNumber(Graphics g)
        {
            Font fnt = new Font("Microsoft Sans Serif", 8, FontStyle.Bold);
            string str = string.Format("{0}", mMapObj.Number.ToString());
            Size size = g.MeasureString(str, fnt).ToSize();
            fnt.Dispose();

            // Adds 4 px of padding to the measured width, so text 14 px wide gives a badge 18 px
            // wide. The height stays as measured.
            size.Width += 4;

            return size;
        }

        private void PaintNumber(Graphics g)
        {
            Pen penWhite = new Pen(Brushes.White);
            penWhite.Width = 1;

            SolidBrush br = new SolidBrush(mMapObj.CenterPtColor);
            Size size = GetSizeNumber(g);
            Rectangle rc = mMapObj.FrameRect;

            // The badge sits at the frame corner plus the offsets, so a frame at (100,50) with
            // default offsets gives a badge at (128,70).
            Rectangle rcRectNum = new Rectangle(rc.X + mOfX, rc.Y + mOfY, size.Width, size.Height);
            g.FillRectangle(br, rcRectNum);
            Point pt = mMapObj.ObjPoint;
            Pen pen = new Pen(mMapObj.CenterPtColor);
            pen.Width = 1;

            // The leader line runs from the object's point to a spot 6 px left of and 6 px below
            // the badge's corner, then 6 px right to the badge edge. With a badge at (128,70),
            // that spot is (122,76) and the line ends at (128,76).
            Point pt1 = new Point(rcRectNum.Location.X - 6, rcRectNum.Location.Y + 6);
            Point pt2 = new Point(pt1.X + 6, pt1.Y);
            g.DrawLine(pen, pt, pt1);
            g.DrawLine(pen, pt1, pt2);

            SolidBrush brush = new SolidBrush(Color.White);
            Font fnt = new Font("Microsoft Sans Serif", 8, FontStyle.Bold);

            Point pNum = new Point(rcRectNum.Location.X + 1, rcRectNum.Location.Y);
            g.DrawString(mMapObj.Number.ToString(), fnt, brush, pNum);

            if (TelFlag)
            {
                // Moving up and left by 8 px centres the 16 px phone icon on the object's point.
                Point pTel = new Point(mMapObj.ObjPoint.X - 8, mMapObj.ObjPoint.Y - 8);
                g.DrawImage(Resources.phone16, pTel);
            }

            fnt.Dispose();
            brush.Dispose();
            penWhite.Dispose();
            pen.Dispose();
            br.Dispose();
        }

        public Size GetSizeName(Graphics g)
        {
            Font font = new Font("Microsoft Sans Serif", 8, FontStyle.Bold);

            string str = string.Format("{0}", mMapObj.Name);
            Size size = g.MeasureString(str, font).ToSize();

            font.Dispose();

            // The name is drawn 5 px below the box top, so the extra 10 px leaves 5 px above and 5
            // px below the text.
            size.Height += 10;

            return size;
        }

        private void PaintName(Graphics g)
        {
            Pen pen = new Pen(Brushes.White);
            pen.Width = 1;

            SolidBrush br = new SolidBrush(mMapObj.ColorFrame);
            
            Size size = GetSizeName(g);
            Size sizeNum = GetSizeNumber(g);
            // The box width includes the badge, because the text starts after it at r.X +
            // sizeNum.Width + 4.
            size.Width += sizeNum.Width;

            Rectangle rc = mMapObj.FrameRect;

            // The box starts 1 px left of and 5 px above the badge position, with 8 px extra
            // width. This puts the badge inside the box near its top-left corner.
            Rectangle r = new Rectangle(rc.X - 1 + mOfX, rc.Y + mOfY - 5, size.Width + 8, size.Height);
            g.FillRectangle(br, r);

            ExtendedGraphics gg = new ExtendedGraphics(g);

            int rRadius = 4;
            gg.FillRoundRectangle(br, r.X, r.Y, r.Width, r.Height, rRadius);
            gg.DrawRoundRectangle(pen, r.X, r.Y, r.Width, r.Height, rRadius);

            SolidBrush brFont = new SolidBrush(mMapObj.ColorFont);
            Font fnt = new Font("Microsoft Sans Serif", 8, FontStyle.Bold);

            Point p = new Point(r.Location.X + sizeNum.Width + 4, r.Location.Y + 5);
            g.DrawString(mMapObj.Name, fnt, brFont, p);

            fnt.Dispose();
            brFont.Dispose();
            pen.Dispose();
            br.Dispose();

            // The badge is drawn last so it appears over the filled box.
            PaintNumber(g);
        }

        public Size GetSizeNameDesc(Graphics g)
        {
            Font fntBold = new Font("Microsoft Sans Serif", 8, FontStyle.Bold);
            
            string str = string.Format("{0}", mMapObj.Name);
            Size sizeB = g.MeasureString(str, fntBold).ToSize();

            Font fntRegular = new Font("Microsoft Sans Serif", 7, FontStyle.Regular);

            string st = string.Format("{0}", mMapObj.Desc);
            Size sizeR = g.MeasureString(st, fntRegular).ToSize();

            fntBold.Dispose();
            fntRegular.Dispose();

            Size size = new Size();
            // A fixed height of 32 px holds the name line at +5 and the description line at +17.
            // The width is the wider of the two measured lines.
            size.Height = 32;
            size.Width = sizeB.Width > sizeR.Width ? sizeB.Width : sizeR.Width;

            return size;
        }

        private void PaintNameDesc(Graphics g)
        {
            Pen pen = new Pen(Brushes.White);
            pen.Width = 1;

            SolidBrush br = new SolidBrush(mMapObj.ColorFrame);

            Size size = GetSizeNameDesc(g);
            Size sizeNum = GetSizeNumber(g);
            size.Width += sizeNum.Width;

            Rectangle rc = mMapObj.FrameRect;

            Rectangle r = new Rectangle(rc.X - 1 + mOfX, rc.Y + mOfY - 5, size.Width + 8, size.Height);
            g.FillRectangle(br, r);

            ExtendedGraphics gg = new ExtendedGraphics(g);

            int rRadius = 4;
            gg.FillRoundRectangle(br, r.X, r.Y, r.Width, r.Height, rRadius);
            gg.DrawRoundRectangle(pen, r.X, r.Y, r.Width, r.Height, rRadius);

            SolidBrush brFont = new SolidBrush(mMapObj.ColorFont);
            Font fntBold = new Font("Microsoft Sans Serif", 8, FontStyle.Bold);

            Point pName = new Point(r.Location.X + sizeNum.Width + 4, r.Location.Y + 5);
            g.DrawString(mMapObj.Name, fntBold, brFont, pName);

            Font fntRegular = new Font("Microsoft Sans Serif", 7, FontStyle.Regular);

            Point pDesc = new Point(r.Location.X + sizeNum.Width + 4, r.Location.Y + 17);
            g.DrawString(mMapObj.Desc, fntRegular, brFont, pDesc);

            fntBold.Dispose();
            fntRegular.Dispose();
            brFont.Dispose();
            pen.Dispose();
            br.Dispose();
            
            PaintNumber(g);            
        }

        public Size GetSizeDetails(Graphics g)
        {
            Font fntBold = new Font("Microsoft Sans Serif", 8, FontStyle.Bold);

            string st = string.Format("{0}", mMapObj.Name);
            Size sizeB = g.MeasureString(st, fntBold).ToSize();

            Font fntRegular = new Font("Microsoft Sans Serif", 7, FontStyle.Regular);

            string stDesc = string.Format("{0}", mMapObj.Desc);
            Size sizeRegularDesc = g.MeasureString(stDesc, fntRegular).ToSize();

            Font fntMono= new Font("Courier New", 8, FontStyle.Regular);
            string stMon= string.Format("{0}", mMapObj.CarDesc);
           
            Size sizeMono = g.MeasureString(stMon, fntMono).ToSize();
            // The Courier line starts mDotOfset px further left when drawn, so subtracting that
            // amount here keeps its right end in the same place when sizing the box.
            sizeMono.Width -= mDotOfset;

            fntBold.Dispose();
            fntRegular.Dispose();
            fntMono.Dispose();

            Size size = new Size();
            // Adds the Courier line's height to the two-line height of 32, because the car text is
            // drawn at +30.
            size.Height = 32 + sizeMono.Height;
            int w = Math.Max(sizeB.Width, sizeRegularDesc.Width);
            w = Math.Max(w, sizeMono.Width);            
            size.Width = w;
            return size;
        }

        private void PaintDetails(Graphics g)
        {
            Pen pen = new Pen(Brushes.White);
            pen.Width = 1;

            SolidBrush br = new SolidBrush(mMapObj.ColorFrame);

            Size size = GetSizeDetails(g);
            Size sizeNum = GetSizeNumber(g);
            size.Width += sizeNum.Width;

            Rectangle rc = mMapObj.FrameRect;

            Rectangle r = new Rectangle(rc.X - 1 + mOfX, rc.Y + mOfY - 5, size.Width + 8, size.Height);
            g.FillRectangle(br, r);

            ExtendedGraphics gg = new ExtendedGraphics(g);

            int rRadius = 4;
            gg.FillRoundRectangle(br, r.X, r.Y, r.Width, r.Height, rRadius);
            gg.DrawRoundRectangle(pen, r.X, r.Y, r.Width, r.Height, rRadius);

            SolidBrush brFont = new SolidBrush(mMapObj.ColorFont);
            Font fntBold = new Font("Microsoft Sans Serif", 8, FontStyle.Bold);

            // PAINT NAME
            Point pName = new Point(r.Location.X + sizeNum.Width + 4, r.Location.Y + 5);
            g.DrawString(mMapObj.Name, fntBold, brFont, pName);

            Font fntRegular = new Font("Microsoft Sans Serif", 7, FontStyle.Regular);

            // PAINT DESCRIPTION
            Point pDesc = new Point(r.Location.X + sizeNum.Width + 4, r.Location.Y + 17);
            g.DrawString(mMapObj.Desc, fntRegular, brFont, pDesc);

            // PAINT CAR DESCRIPTION
            Font fntMono = new Font("Courier New", 8, FontStyle.Regular);            
                                    
            // Starts mDotOfset px left of the other text lines, matching the width reduction made
            // in GetSizeDetails.
            Point pSize = new Point(r.Location.X + sizeNum.Width + 4 - mDotOfset, r.Location.Y + 30);
            g.DrawString(mMapObj.CarDesc, fntMono, brFont, pSize);
            
            fntBold.Dispose();
            fntRegular.Dispose();
            fntMono.Dispose();
            brFont.Dispose();
            pen.Dispose();
            br.Dispose();

            // As in the other box styles, the badge and leader line go on top of the finished box.
            PaintNumber(g);            
        }

    }
}
