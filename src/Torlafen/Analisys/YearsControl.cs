/*
 * Draws one rounded button per year of a range onto a bitmap shown in a PictureBox, and paints the
 * part of each year covered by a selected period. SetYears lays out the buttons in rows from the
 * control's current width and repaints. SelectPeriod asks each button to compute its highlight
 * strip, then repaints. Clicking a button selects that whole year and raises OnClickYear with the
 * year number.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Torlafen.MapControl;

namespace Torlafen.Analisys
{
    public partial class YearsControl : UserControl
    {
        /// <summary>
        /// Raised after a click has already highlighted the clicked year.
        /// </summary>
        public event ClickYear OnClickYear;
        
        private DateTime mStart = new DateTime(2008, 1, 1);
        private DateTime mStop = new DateTime(2013, 7, 30);
        private DateTime mSelStart = new DateTime(2008, 1, 1);
        private DateTime mSelStop = new DateTime(2013, 7, 30);
        /// <summary>
        /// Layout settings that SetYears reads; changing them has no effect until SetYears runs
        /// again.
        /// </summary>
        private int mBtnsInRow = 3;
        private int mBtnsSpace = 4;
        private int mBtnHeight = 19;
        private Color mBtnColor = Color.LightSkyBlue;
        private Color mSelColor = Color.Yellow;
        private Color mFrameColor = Color.White;
        /// <summary>
        /// One entry per year, in ascending order, holding each button's rectangle and its
        /// selection strip.
        /// </summary>
        private List<YearBtnData> mList = new List<YearBtnData>();

        public YearsControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each button clips the period to its own year; years outside the period are left without
        /// a highlight.
        /// </summary>
        public void SelectPeriod(DateTime start, DateTime stop)
        {
            foreach (YearBtnData yb in mList)
            {
                yb.SetSelRect(start, stop);
            }
            PaintBtns();
        }

        /// <summary>
        /// Rebuilds the buttons from scratch, so any earlier selection is lost until SelectPeriod
        /// runs again. With the default Width 289, three per row and spacing 4, each button is 92
        /// px wide at x = 1, 97 and 193; the next x, 289, plus 4 reaches the width, so the fourth
        /// year starts a new row 22 px lower.
        /// </summary>
        public void SetYears(DateTime start, DateTime stop)
        {
            mStart = start;
            mStop = stop;
            mList.Clear();
            int stYear = start.Year;
            int spYear = stop.Year;
            // Computed from the current Width, so the control must already be sized when this
            // runs.
            int w = FindYearWidth();
            int x = 1;
            int y = 1;
            for (int years = stYear; years <= spYear; years++)
            {
                YearBtnData yb = new YearBtnData();
                yb.Year = years;
                yb.H = mBtnHeight;
                yb.W = w;
                yb.X = x;
                yb.Y = y;
                mList.Add(yb);
                x += w + mBtnsSpace;
                // Wraps once the next start, padded by the spacing, reaches the control width; the
                // row step is the button height plus 3 px.
                if (x + mBtnsSpace >= this.Width)
                {
                    x = 1;
                    y += mBtnHeight + 3;
                }
            }

            PaintBtns();
        }

        /// <summary>
        /// Redraws every button into a new bitmap the size of the PictureBox. The order is fill,
        /// then frame, then highlight strip, then year label, so the label stays readable over the
        /// highlight.
        /// </summary>
        private void PaintBtns()
        {
            Bitmap bmp = new Bitmap(PictureBox1.Width, PictureBox1.Height);
            Graphics g = Graphics.FromImage(bmp);
            Pen pFrame = new Pen(mFrameColor);
            pFrame.Width = 1.0f;
            SolidBrush btnbrush = new SolidBrush(mBtnColor);
            SolidBrush selbrush = new SolidBrush(mSelColor);
            ExtendedGraphics gext = new ExtendedGraphics(g);
            Font f = new Font("Courier new", 8.0f, FontStyle.Regular);
            foreach (YearBtnData yb in mList)
            {
                gext.FillRoundRectangle(btnbrush, yb.X, yb.Y, yb.W, yb.H, 4);
                PointF labelPos = LabelPosition(yb, f, g);
                gext.DrawRoundRectangle(pFrame, yb.X, yb.Y, yb.W, yb.H, 4);
                if (!yb.EmptyRect)
                    g.FillRectangle(selbrush, yb.SelRect);
                g.DrawString(yb.Year.ToString(), f, Brushes.Black, labelPos);
            }

            btnbrush.Dispose();
            selbrush.Dispose();
            f.Dispose();
            pFrame.Dispose();
            g.Dispose();

            // The new image is assigned before the old one is disposed, so the PictureBox never
            // holds a disposed image.
            Image oldImage = PictureBox1.Image;
            PictureBox1.Image = bmp;
            if (oldImage != null)
                oldImage.Dispose();
        }

        /// <summary>
        /// Centres the year text in its button; yb.W / 2 and yb.H / 2 are integer divisions before
        /// the float text size is subtracted.
        /// </summary>
        private PointF LabelPosition(YearBtnData yb, Font font, Graphics g)
        {
            PointF point = new PointF();
            SizeF size = g.MeasureString(yb.Year.ToString(), font);
            point.X = yb.X + yb.W / 2 - size.Width / 2;
            point.Y = yb.Y + yb.H / 2 - size.Height / 2;
            return point;
        }

        /// <summary>
        /// Splits the width, less one spacing per button, evenly: (289 - 3 * 4) / 3 = 92.33,
        /// truncated to 92.
        /// </summary>
        private int FindYearWidth()
        {
            return (int)((float)(this.Width - mBtnsInRow*mBtnsSpace) / (float)mBtnsInRow);
        }

        private void ClikYear(int year)
        {
            if (OnClickYear != null)
                OnClickYear(year);
        }


        /// <summary>
        /// The first button containing the point wins; its year is selected from its first to its
        /// last second before the event is raised.
        /// </summary>
        private void PictureBox1_MouseClick(object sender, MouseEventArgs e)
        {
            foreach (YearBtnData yb in mList)
            {
                if (YearClicked(e.Location, yb))
                {
                    DateTime start = new DateTime(yb.Year, 1, 1, 0, 0, 0);
                    DateTime stop = new DateTime(yb.Year, 12, 31, 23, 59, 59);
                    SelectPeriod(start, stop);
                    ClikYear(yb.Year);
                    return;
                }
            }
        }

        /// <summary>
        /// The right edge counts as inside the button but the bottom edge does not.
        /// </summary>
        bool YearClicked(Point p, YearBtnData yb)
        {
            bool result = false;
            if (p.X >= yb.X && p.X <= yb.X + yb.W
                && p.Y >= yb.Y && p.Y < yb.Y + yb.H)
                    return true;
            return result;
        }

        private void YearsControl_Resize(object sender, EventArgs e)
        {
            PaintBtns();
        }

        /// <summary>
        /// None of these setters repaints or re-lays out the buttons; they take effect on the next
        /// SetYears or PaintBtns.
        /// </summary>
        public int BtnsSpace
        {
            set { mBtnsSpace = value; }
            get { return mBtnsSpace; }
        }

        public int BtnsInRow
        {
            set { mBtnsInRow = value; }
            get { return mBtnsInRow; }
        }

        public int BtnHeight
        {
            set { mBtnHeight = value; }
            get { return mBtnHeight; }
        }

        public Color BtnColor
        {
            set { mBtnColor = value; }
            get { return mBtnColor; }
        }

        public Color SelColor
        {
            set { mSelColor = value; }
            get { return mSelColor; }
        }

        public Color FrameColor
        {
            set { mFrameColor = value; }
            get { return mFrameColor; }
        }


        /// <summary>
        /// Button geometry for one year plus the highlight strip, kept in control pixels.
        /// </summary>
        private class YearBtnData
        {
            public int X;
            public int Y;
            public int W;
            public int H;
            public int Year;
            public Rectangle SelRect;
            private bool mEmptyRect = true;
            public bool EmptyRect { get { return mEmptyRect; } }
            
            /// <summary>
            /// Clips the period to this year and turns the covered share into a strip. For example,
            /// with W = 92, a period from mid-year to beyond year end gives a shift of about 46 px
            /// and a width of about 46 px. A period that ends before the year or starts after it
            /// leaves the strip empty.
            /// </summary>
            public void SetSelRect(DateTime start, DateTime stop)
            {
                mEmptyRect = false;
                DateTime yearstart = new DateTime(Year, 1, 1, 0, 0, 0);
                DateTime yearstop = new DateTime(Year, 12, 31, 23, 59, 59);
                DateTime realStart = DateTime.Now;
                DateTime realStop = DateTime.Now;
                if (start < yearstart)
                {
                    realStart = yearstart;
                }
                if (start > yearstop)
                {
                    mEmptyRect = true;
                }
                if (start >= yearstart && start <= yearstop)
                {
                    realStart = start;
                }
                if (stop < yearstart)
                {
                    mEmptyRect = true;
                }
                if (stop > yearstop)
                {
                   realStop = yearstop; 
                }
                if (stop >= yearstart && stop <= yearstop)
                {
                    realStop = stop;
                }
                if (mEmptyRect)
                    return;

                // Measuring in hours makes the fractions independent of leap years, since the span
                // of the year itself is measured the same way.
                TimeSpan selspan = realStop - realStart;
                TimeSpan yearspan = yearstop - yearstart;
                TimeSpan shiftspan = realStart - yearstart;

                double selpcnt = (double)(selspan.TotalHours)*100.0 / (double)(yearspan.TotalHours);
                double shift = (double)W * (double)(shiftspan.TotalHours) / (double)(yearspan.TotalHours);
                double wsel = (double)W * selpcnt / 100.0;
                // Very short selections are widened to 2 px so they stay visible; an exactly zero
                // width stays zero.
                if (wsel > 0.0 && wsel < 2.0)
                    wsel = 2.0;
                // The strip is inset 1 px from the left edge and 3 px from the top and bottom, so
                // the button frame stays visible around it.
                SelRect.X = X + (int)shift + 1;
                SelRect.Y = Y + 3;
                SelRect.Height = H - 6;
                SelRect.Width = (int)wsel;
            }
        }

    }
}
