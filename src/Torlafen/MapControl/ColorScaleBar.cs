/*
 * Paints a horizontal colour legend: a bordered strip filled column by column from
 * MyTools.ColorScale, with a row of numeric labels above it running from MinValue to MaxValue. All
 * drawing happens in OnPaint, which reads the three public properties on every repaint. Their
 * setters do not invalidate the control, so a change shows at the next repaint.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Torlafen.MapControl
{
    /// <summary>
    /// UserControl do wyświetlania paska skali koloru
    /// </summary>
    public partial class ColorScaleBar : UserControl
    {
        /// <summary>
        /// Minimalna wartość na skali. Domyślnie równa 0.
        /// </summary>
        [Description("Minimum"), DefaultValue(0)]
        public int MinValue { get; set; }
        /// <summary>
        /// Maksymalna wartość na skali. Domyślnie równa 100.
        /// </summary>
        [Description("Maksimum"), DefaultValue(100)]
        public int MaxValue { get; set; }
        /// <summary>
        /// Ilość podziałek na skali. Domyślnie równa 5.
        /// </summary>
        [Description("Ilość podziałek"), DefaultValue(5)]
        public int DivCount { get; set; }

        /// <summary>
        /// Konstruktor
        /// </summary>
        public ColorScaleBar()
        {
            InitializeComponent();

            // Double buffering keeps the per-column line drawing from flickering. ResizeRedraw
            // repaints the whole control on resize, because label positions and colour columns
            // both depend on Width.
            DoubleBuffered = true;
            ResizeRedraw = true;

            this.MinValue = 0;
            this.MaxValue = 100;
            this.DivCount = 5;
        }

        /// <summary>
        /// Rysowanie paska skali
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.Clear(this.BackColor);
            int Border = 2;
            using (Pen pen = new Pen(Color.Black))
            {
                g.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
                // The colour strip starts below the label row: one font height plus a border above
                // and below the text.
                int yStart = Font.Height + 2 * Border;
                int MaxX = Width - 2;

                // rysowanie kolorowej skali
                for (int x = MaxX; x > 0; x--)
                {
                    // Columns run from MaxX down to 1, mapping x/MaxX into ColorScale, so the
                    // right edge gets ColorScale(1.0) and the left edge approaches ColorScale(0).
                    pen.Color = MyTools.ColorScale((double)x / (double)MaxX);
                    g.DrawLine(pen, x, yStart, x, Height - 2);
                }

                // rysowanie podziałek
                using (Brush b = new SolidBrush(this.ForeColor))
                {
                    string Str;
                    int StrX;
                    int i = 1;
                    // MinValue is drawn at the left edge, then DivCount - 2 evenly spaced
                    // intermediate values, then MaxValue right-aligned at MaxX. With MinValue 0,
                    // MaxValue 100 and DivCount 5, the loop draws 25, 50 and 75 at fractions 0.25,
                    // 0.5 and 0.75; DivCount 1 draws only the minimum.
                    if (this.DivCount > 0)
                    {
                        g.DrawString(this.MinValue.ToString(), this.Font, b, 1, Border);
                        for (; i < this.DivCount - 1; i++)
                        {
                            double frac = (double)i / (double)(this.DivCount - 1);
                            Str = Math.Round(MinValue + (MaxValue - MinValue) * frac).ToString();
                            // Each intermediate label is shifted left by its own width times frac,
                            // so labels move from left-aligned towards right-aligned across the
                            // bar.
                            StrX = (int)Math.Round((MaxX - g.MeasureString(Str, this.Font).Width) * frac);
                            g.DrawString(Str, this.Font, b, StrX, Border);
                        }
                        // After the loop, i equals DivCount - 1 whenever DivCount is at least 2,
                        // which is exactly when the maximum label is drawn.
                        if (i == this.DivCount - 1)
                        {
                            Str = this.MaxValue.ToString();
                            StrX = (int)g.MeasureString(Str, this.Font).Width;
                            g.DrawString(Str, this.Font, b, MaxX - StrX, Border);
                        }
                    }
                }
            }
        }
    }
}
