using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms.Design;

namespace Torlafen.Kernel
{
    /// <summary>
    /// This is a basic divider that can be used to easily
    /// visually group data on a form. Both horizontal and vertical
    /// orientations are supported.
    /// </summary>

    [Designer(typeof(BevelLineDesigner))]
    public class BevelLine : Control
    {
        //bevel width field
        private int bevelLineWidth;
        //top color field
        private Color topLineColor;
        //bottom color field
        private Color bottomLineColor;
        //blend field
        private bool blend;
        //angle field
        private int angle;
        //orientatation field
        private Orientation orientation;
        //event for orientation changes
        public event EventHandler OrientationChanged;
        //margin in piksel from label to line
        private int textMargin;
        /// <summary>
        /// initialize the control
        /// </summary>
        public BevelLine()
        {
            //set some basic styles to optimize drawing
            SetStyle(ControlStyles.UserPaint
              |
              ControlStyles.SupportsTransparentBackColor |
              ControlStyles.AllPaintingInWmPaint |
              ControlStyles.OptimizedDoubleBuffer, true);
            //bevel line width
            bevelLineWidth = 1;
            //top color
            topLineColor = SystemColors.ControlDark;
            //bottom color
            bottomLineColor = SystemColors.ControlLightLight;
            //horizontal orientation
            orientation = Orientation.Horizontal;
            //do not blend color by default
            blend = false;
            //angle default is vertical
            angle = 90;
            //text margin
            textMargin = 10;
            //Font 
            this.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            //color of text
            this.ForeColor = Color.DarkBlue;
        }

        #region Properties(Designer)

        /// <summary>
        /// Thickness in pixels of each of the two lines. The control is kept at least twice this
        /// thick across the line, so a width of 3 forces at least 6 pixels. A width of 0 draws no
        /// line and removes the minimum.
        /// </summary>
        [Description("The width of each line.")]
        [DefaultValue(1)]
        public int BevelLineWidth
        {
            get { return bevelLineWidth; }
            // OnResize skips base resize handling for a null argument, so it is called directly
            // with null to grow the control to the new minimum and repaint.
            set
            {
                bevelLineWidth = value;
                //reset size
                OnResize(null);
            }
        }

        [Description("")]
        [DefaultValue(typeof(Color), "ControlDark")]
        public Color TopLineColor
        {
            get { return topLineColor; }
            set
            {
                //set color
                topLineColor = value;
                //invalidate
                this.Invalidate();
            }
        }

        [Description("")]
        [DefaultValue(typeof(Color), "ControlLightLight")]
        public Color BottomLineColor
        {
            get { return bottomLineColor; }
            set
            {
                //set color
                bottomLineColor = value;
                //redraw
                this.Invalidate();
            }
        }


        [Description("")]
        [DefaultValue(Orientation.Horizontal)]
        public Orientation Orientation
        {
            get { return orientation; }
            // Copying one side onto the other keeps the old length as the new length when the line
            // turns, e.g. a 6x100 vertical line becomes 100x100. Angle 90 makes a blend run top to
            // bottom across a horizontal line, and 0 runs left to right across a vertical one. The
            // event fires last, so handlers see the final size and angle.
            set
            {
                //set orientation
                orientation = value;
                //handle case-specific settings
                if (orientation == Orientation.Horizontal)
                {
                    //set width for use as height
                    Width = Height;
                    //set angle
                    Angle = 90;
                }
                else
                {
                    //set height for use as width
                    Height = Width;
                    //set angle
                    Angle = 0;
                }
                //reset size
                OnResize(null);
                //fire event
                if (OrientationChanged != null)
                {
                    OrientationChanged(this, new EventArgs());
                }
            }
        }

        [Description("If true then the two colors will be blended together.")]
        [DefaultValue(false)]
        public bool Blend
        {
            get { return blend; }
            set
            {
                blend = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Gradient direction in degrees, as taken by LinearGradientBrush. It is hidden from the
        /// designer because the Orientation setter overwrites it, so a manual value only lasts
        /// until the next orientation change.
        /// </summary>
        [Description("")]
        [Browsable(false)]
        public int Angle
        {
            get { return angle; }
            set
            {
                angle = value;
                Invalidate();
            }
        }


        /// <summary>
        /// Length in pixels of the line piece drawn before the caption. It is also the start of the
        /// caption gap.
        /// </summary>
        [Description("")]
        [DefaultValue(10)]
        public int TextMargin
        {
            get { return textMargin; }
            set
            {
                textMargin = value;
                //redraw
                this.Invalidate();
            }
        }

        #endregion

        #region Paint

        /// <summary>
        /// Any non-empty Text draws the line split around a caption. Null or an empty string draws
        /// a plain line.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            //call appropriate painting method
            if (this.Text != null && this.Text.Length > 0)
                PaintWithText(e);
            else
                PaintLineOnly(e);
        }

        /// <summary>
        /// Only the thickness across the line is clamped to twice BevelLineWidth; the length is
        /// left alone. Setting Height or Width here raises another resize, which finds the size
        /// large enough and stops.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            if (e != null)
                base.OnResize(e);

            //check orientation to set line height or line width
            if (orientation == Orientation.Horizontal)
            {
                //check to see if we are too small
                Height = Height < bevelLineWidth * 2 ? bevelLineWidth * 2 : Height;
            }
            else
            {
                //check to see if we are too small
                Width = Width < bevelLineWidth * 2 ? bevelLineWidth * 2 : Width;
            }

            Invalidate();
        }

        /// <summary>
        /// Both lines sit on the centre of the cross axis. The top line takes the w pixels before
        /// the centre and the bottom line the w after it. For example, Height 10 and w 2 fill rows
        /// 3-4 and 5-6. Integer division makes an odd Height such as 11 use the same centre, 5.
        /// </summary>
        private void PaintLineOnly(PaintEventArgs e)
        {

            Graphics g;

            //get graphics object
            g = e.Graphics;
            //set color
            SolidBrush topBrush = new SolidBrush(topLineColor);
            //set color
            SolidBrush bottomBrush = new SolidBrush(bottomLineColor);
            //create background brush
            g.FillRectangle(new SolidBrush(BackColor), new Rectangle(0, 0, Width, Height));
            //check orientation
            if (orientation == Orientation.Horizontal)
            {
                // Blending draws one 2w-thick rectangle whose colour moves from TopLineColor to
                // BottomLineColor along Angle. With the angles Orientation sets, the colours
                // change across the line, not along it.
                if (blend)
                {
                    //define rectangle
                    Rectangle r1 = new Rectangle(0, (Height / 2) - bevelLineWidth, Width, bevelLineWidth * 2);
                    //draw full line
                    g.FillRectangle(new LinearGradientBrush(r1, topLineColor, bottomLineColor, angle), r1);
                }
                else
                {

                    //define the rectangle for the top line
                    Rectangle topLineRectangle = new Rectangle(0, (Height / 2) - bevelLineWidth, Width, bevelLineWidth);
                    //define the rectangle for the bottom line
                    Rectangle bottomLineRectangle = new Rectangle(0, (Height / 2), Width, bevelLineWidth);
                    //draw the top and bottom lines
                    g.FillRectangle(topBrush, topLineRectangle);
                    g.FillRectangle(bottomBrush, bottomLineRectangle);
                }
            }
            else
            {
                // For a vertical line, "top" is left of the centre and "bottom" is right of it.
                if (blend)
                {
                    //define rectangle
                    Rectangle r1 = new Rectangle((Width / 2) - bevelLineWidth, 0, bevelLineWidth * 2, Height);
                    //draw full line
                    g.FillRectangle(new LinearGradientBrush(r1, topLineColor, bottomLineColor, angle), r1);
                }
                else
                {

                    //define the rectangle for the top line
                    Rectangle topLineRectangle = new Rectangle((Width / 2) - bevelLineWidth, 0, bevelLineWidth, Height);
                    //define the rectangle for the bottom line
                    Rectangle bottomLineRectangle = new Rectangle((Width / 2), 0, bevelLineWidth, Height);
                    //draw the top and bottom lines
                    g.FillRectangle(topBrush, topLineRectangle);
                    g.FillRectangle(bottomBrush, bottomLineRectangle);
                }
            }
            //dispose
            topBrush.Dispose();
            bottomBrush.Dispose();
        }

        /// <summary>
        /// The caption sits in a gap that is one space wide on each side. The line runs from 0 to
        /// TextMargin, then resumes after the gap and runs to the far edge.
        /// </summary>
        private void PaintWithText(PaintEventArgs e)
        {
            //graphics object
            Graphics gfx;
            //brushes
            SolidBrush topBrush = new SolidBrush(topLineColor);

            SolidBrush bottomBrush = new SolidBrush(bottomLineColor);
            SolidBrush fontBrush = new SolidBrush(ForeColor);
            //get graphics object
            gfx = e.Graphics;
            //measure string
            SizeF textSize = new SizeF();
            SizeF stringSize = new SizeF();
            StringFormat stringFormat = System.Drawing.StringFormat.GenericTypographic;
            // GenericTypographic measures without extra padding, and NoWrap keeps the caption on
            // one line, with Width as the layout limit.
            stringFormat.FormatFlags |= System.Drawing.StringFormatFlags.NoWrap;


            textSize = gfx.MeasureString(Text, Font, Width, stringFormat);
            // The width of a single space is the clearance left on each side of the caption.
            stringSize = gfx.MeasureString(" ", Font);
            gfx.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

            //create background brush
            gfx.FillRectangle(new SolidBrush(BackColor), new Rectangle(0, 0, Width, Height));
            //check orientation
            if (orientation == Orientation.Horizontal)
            {
                // Example: Width 200, margin 10, space 4 and caption 50 give a left piece covering
                // 0-10 and the caption starting at 14. The right piece starts at 68 with width
                // 132, so it ends exactly at 200. The caption is centred vertically on the line.
                if (blend)
                {
                    //define rectangle
                    Rectangle r1 = new Rectangle(0, (Height / 2) - bevelLineWidth, textMargin, bevelLineWidth * 2);
                    //draw left line
                    gfx.FillRectangle(new LinearGradientBrush(r1, topLineColor, bottomLineColor, angle), r1);
                    //define rectangle
                    r1 = new Rectangle(textMargin + Convert.ToInt32(stringSize.Width * 2 + textSize.Width), (Height / 2) - bevelLineWidth, Width - Convert.ToInt32(stringSize.Width * 2 + textSize.Width) - textMargin, bevelLineWidth * 2);
                    //draw full line
                    gfx.FillRectangle(new LinearGradientBrush(r1, topLineColor, bottomLineColor, angle), r1);
                }
                else
                {

                    //define the rectangle for the left top line
                    Rectangle topLineRectangle = new Rectangle(0, (Height / 2) - bevelLineWidth, textMargin, bevelLineWidth);
                    //define the rectangle for the left bottom line
                    Rectangle bottomLineRectangle = new Rectangle(0, (Height / 2), textMargin, bevelLineWidth);
                    //draw the left top and bottom lines
                    gfx.FillRectangle(topBrush, topLineRectangle);
                    gfx.FillRectangle(bottomBrush, bottomLineRectangle);
                    //define the rectangle for the right top line
                    topLineRectangle = new Rectangle(textMargin + Convert.ToInt32(stringSize.Width * 2 + textSize.Width), (Height / 2) - bevelLineWidth, Width - Convert.ToInt32(stringSize.Width * 2 + textSize.Width) - textMargin, bevelLineWidth);
                    //define the rectangle for the right bottom line
                    bottomLineRectangle = new Rectangle(textMargin + Convert.ToInt32(stringSize.Width * 2 + textSize.Width), (Height / 2), Width - Convert.ToInt32(stringSize.Width * 2 + textSize.Width) - textMargin, bevelLineWidth);
                    //draw the right top and bottom lines
                    gfx.FillRectangle(topBrush, topLineRectangle);
                    gfx.FillRectangle(bottomBrush, bottomLineRectangle);



                }
                //define text location
                Rectangle r = new Rectangle(textMargin + Convert.ToInt32(stringSize.Width), (Height - Convert.ToInt32(textSize.Height)) / 2, Convert.ToInt32(textSize.Width), Convert.ToInt32(textSize.Height));

                //draw string
                gfx.DrawString(Text, Font, fontBrush, r, stringFormat);
            }
            else
            {
                // Same layout as above along the height. The caption's measured width becomes its
                // length down the control because the text is rotated.
                if (blend)
                {
                    //define rectangle
                    Rectangle r1 = new Rectangle((Width / 2) - bevelLineWidth, 0, bevelLineWidth * 2, textMargin);
                    //draw top line
                    gfx.FillRectangle(new LinearGradientBrush(r1, topLineColor, bottomLineColor, angle), r1);
                    //define rectangle
                    r1 = new Rectangle((Width / 2) - bevelLineWidth, textMargin + Convert.ToInt32(stringSize.Width * 2 + textSize.Width), bevelLineWidth * 2, Height - Convert.ToInt32(stringSize.Width * 2 + textSize.Width) - textMargin);
                    //draw bottom line
                    gfx.FillRectangle(new LinearGradientBrush(r1, topLineColor, bottomLineColor, angle), r1);
                }
                else
                {
                    //define the rectangle for the top left line
                    Rectangle topLineRectangle = new Rectangle((Width / 2) - bevelLineWidth, 0, bevelLineWidth, textMargin);
                    //define the rectangle for the top right line
                    Rectangle bottomLineRectangle = new Rectangle((Width / 2), 0, bevelLineWidth, textMargin);
                    //draw the first and second lines
                    gfx.FillRectangle(topBrush, topLineRectangle);
                    gfx.FillRectangle(bottomBrush, bottomLineRectangle);
                    //define the rectangle for the bottom left line
                    topLineRectangle = new Rectangle((Width / 2) - bevelLineWidth, textMargin + Convert.ToInt32(stringSize.Width * 2 + textSize.Width), bevelLineWidth, Height - Convert.ToInt32(stringSize.Width * 2 + textSize.Width) - textMargin);
                    //define the rectangle for the botton right line
                    bottomLineRectangle = new Rectangle((Width / 2), textMargin + Convert.ToInt32(stringSize.Width * 2 + textSize.Width), bevelLineWidth, Height - Convert.ToInt32(stringSize.Width * 2 + textSize.Width) - textMargin);
                    //draw the third and fourth lines
                    gfx.FillRectangle(topBrush, topLineRectangle);
                    gfx.FillRectangle(bottomBrush, bottomLineRectangle);
                }
                //define text location
                Rectangle r = new Rectangle((Width - Convert.ToInt32(textSize.Height)) / 2, textMargin + Convert.ToInt32(stringSize.Width), Convert.ToInt32(textSize.Height), Convert.ToInt32(textSize.Width));

                //draw string
                gfx.TranslateTransform(r.Left, r.Top);
                // At 270 degrees the caption reads bottom to top and grows upward from its origin.
                // Drawing it at x = -1 - text width shifts it down so it fills r from just below
                // r.Top. The transform is not reset; this is the last drawing call, so nothing
                // else is affected.
                gfx.RotateTransform(270);
                gfx.DrawString(Text, Font, fontBrush, (-1 - Convert.ToInt32(textSize.Width)), 0.0f, stringFormat);

            }
            //dispose
            topBrush.Dispose();
            bottomBrush.Dispose();
            fontBrush.Dispose();
            stringFormat.Dispose();
        }

        #endregion


    }

    /// <summary>
    /// BevelLine用的Designer
    /// </summary>
    public class BevelLineDesigner : ControlDesigner
    {
        //Ctor
        public BevelLineDesigner() : base() { }

        //提供从设计时选择可用的Behavior
        public override SelectionRules SelectionRules
        {
            get
            {
                return base.SelectionRules;
            }
        }

    }

}
