/*
 * Animated busy indicator that draws spokes placed along a lemniscate (figure-eight) curve around
 * the control's centre. A WinForms timer advances mProgressValue on each tick and invalidates.
 * OnPaint then draws every spoke, giving the spoke at that index the full Color; the spokes after
 * it get an alpha that starts low and rises back toward opaque, so the bright spot travels along
 * the curve. The colour array, the angle array and the centre point are cached fields rebuilt by
 * the setters and the Resize handler, and both arrays must have NumberSpoke entries. While
 * inactive the timer is stopped and every spoke uses RestColor.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Torlafen.CommonComp
{
    public class LemniscateIndicator : Control
    {
        #region designer stuff
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The timer is stopped before disposal so no further Tick calls Invalidate on a
            // disposed control.
            if (disposing && (this.mTimer != null))
            {
                this.mTimer.Stop();
                this.mTimer.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Member
        const double DEGINCIRCLE = 360;
        const double DEGINHALFCIRCLE = 180;

        private int mNumberOfSpoke = 35;
        private int mSpokeThickness = 3;
        /// <summary>
        /// Added to both x and y of the curve point in GetCoordinate rather than used as a true
        /// radius; with the defaults, a spoke's ends sit one pixel either side of the point on a
        /// diagonal.
        /// </summary>
        private int mOuterCircleRadius = 1;
        private int mInnerCircleRadius = -1;
        private System.Windows.Forms.Timer mTimer = null;
        private bool mIsTimerActive = false;
        private Color mColor = Color.DarkGreen;
        private Color mRestColor = Color.Gray;
        private int mProgressValue = 0;
        private PointF mCenterPoint;
        private Color[] mColors;
        private double[] mAngles;
        readonly double SQRT2 = Math.Sqrt(2.0f);
        /// <summary>
        /// Scale of the lemniscate: its tips lie mFocusA·√2 from the centre, about 14.1 pixels for
        /// the default 10.
        /// </summary>
        private double mFocusA = 10;
        #endregion // Member

        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        public LemniscateIndicator()
        {
            // User painting with double buffering avoids flicker on every timer tick, ResizeRedraw
            // repaints on size change, and a transparent back colour is allowed.
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            // Palette, angles and centre must exist before the first paint, since OnPaint indexes
            // mColors and mAngles without checks.
            this.GenerateColorsPallet(false);
            this.GetSpokesAngles();
            this.GetControlCenterPoint();

            this.mTimer = new System.Windows.Forms.Timer();
            this.mTimer.Tick +=new EventHandler(aTimer_Tick);
            // mIsTimerActive is still false here, so this stops the timer, sets progress to 0 and
            // leaves every spoke in RestColor; the timer must be created first because ActiveTimer
            // calls Stop on it.
            this.ActiveTimer();
            this.Resize += new EventHandler(LemniscateIndicator_Resize);
        }
        #endregion // Constructor

        #region Properties
        /// <summary>
        /// Gets or sets the color of spoke.
        /// </summary>
        [Category("LemniscateIndicator"), Description("Sets the color of spoke.")]
        [TypeConverter("System.Drawing.ColorConverter")]
        public Color Color
        {
            get { return this.mColor; }
            set
            {
                this.mColor = value;
                // Passing the current state means a new Color only shows while active; when
                // inactive the rest palette is rebuilt instead.
                this.GenerateColorsPallet(this.mIsTimerActive);
                this.Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the inactivity color of spoke.
        /// </summary>
        [Category("LemniscateIndicator"), Description("Sets the inactivity color of spoke.")]
        [TypeConverter("System.Drawing.ColorConverter")]
        public Color RestColor
        {
            get { return this.mRestColor; }
            set
            {
                this.mRestColor = value;
                this.GenerateColorsPallet(this.mIsTimerActive);
                this.Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the radius of outer circle.
        /// </summary>
        [Category("LemniscateIndicator"),Description("Gets or sets the radius of outer circle.")]
        public int OuterCircleRadius
        {
            get
            {
                return this.mOuterCircleRadius;
            }
            set
            {
                this.mOuterCircleRadius = value;
                this.Invalidate();
            }
        }
        /// <summary>
        /// Gets or sets the focus distans.
        /// </summary>
        [Category("LemniscateIndicator"),Description("Gets or sets the focus distans.")]        
        public int FocusDistans
        {
            get
            {
                return (int)mFocusA;
            }
            set
            {
                // Only scales the curve; no cached array depends on it, so a repaint is enough.
                mFocusA = (double)value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the radius of inner circle.
        /// </summary>
        [Category("LemniscateIndicator"), Description("Gets or sets the radius of inner circle.")]
        public int InnerCircleRadius
        {
            get
            {
                return this.mInnerCircleRadius;
            }
            set
            {
                this.mInnerCircleRadius = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the number of spoke.
        /// </summary>
        [Category("LemniscateIndicator"), Description("Gets or sets the number of spoke.")]
        public int NumberSpoke
        {
            get
            {
                return this.mNumberOfSpoke;
            }
            set
            {
                // Zero, negative and unchanged values are ignored; otherwise both arrays are
                // rebuilt so their length equals the new count, which OnPaint relies on.
                if ((this.mNumberOfSpoke != value) && (value > 0))
                {
                    this.mNumberOfSpoke = value;
                    this.GenerateColorsPallet(this.mIsTimerActive);
                    this.GetSpokesAngles();
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets the timer activity.
        /// </summary>
        [Category("LemniscateIndicator"), Description("Gets or sets the timer activity.")]
        public bool Active
        {
            get
            {
                return this.mIsTimerActive;
            }
            set
            {
                // Setting true starts the timer and builds the shaded palette from Color; setting
                // false also resets the head to spoke 0.
                this.mIsTimerActive = value;
                this.ActiveTimer();
            }
        }

        /// <summary>
        /// Gets or sets the thickness of a spoke.
        /// </summary>
        [Category("LemniscateIndicator"), Description("Gets or sets the thickness of a spoke.")]
        public int SpokeThickness
        {
            get
            {
                return this.mSpokeThickness;
            }
            set
            {
                this.mSpokeThickness = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the rotation speed. Higher the slower.
        /// </summary>
        [Category("LemniscateIndicator"), Description("Gets or sets the rotation speed. Higher the slower.")]
        public int RotationSpeed
        {
            get
            {
                return this.mTimer.Interval;
            }
            set
            {
                // Timer.Interval rejects values below 1, so those are ignored; the interval is the
                // milliseconds between steps, which is why higher is slower.
                if (value > 0)
                {
                    this.mTimer.Interval = value;
                }
            }
        }


        void LemniscateIndicator_Resize(object sender, EventArgs e)
        {
            this.GetControlCenterPoint();
        }
        #endregion // Properties

        #region Events
        void aTimer_Tick(object sender, EventArgs e)
        {
            // Pre-increment then modulo cycles the head through 0..N-1; with 35 spokes, 34 becomes
            // 0.
            this.mProgressValue = ++this.mProgressValue % this.mNumberOfSpoke;
            this.Invalidate();
        }

        /// <summary>
        /// Draws the image with spokes.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (this.mNumberOfSpoke > 0)
            {
                e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                // Drawing starts at the head and later items wrap round the ring, with item 0
                // always opaque. With progress 3 and 35 spokes, item 0 draws angle index 3, item 1
                // draws index 4 and item 34 draws index 2.
                int position = this.mProgressValue;
                for (int item = 0; item < this.mNumberOfSpoke; item++)
                {
                    // The modulo also keeps a progress value left from a larger spoke count inside
                    // the arrays.
                    position = position % this.mNumberOfSpoke;
                    this.DrawLine(e.Graphics,
                        this.GetCoordinate(this.mCenterPoint, this.mInnerCircleRadius, this.mAngles[position]),
                        this.GetCoordinate(this.mCenterPoint, this.mOuterCircleRadius, this.mAngles[position]),
                        this.mColors[item], this.mSpokeThickness);
                    position++;
                }
            }
            base.OnPaint(e);
        }
        public override Size GetPreferredSize(Size proposedSize)
        {
            // Only the width is set, to twice the sum of outer radius and thickness (8 with the
            // defaults); the proposed height is returned unchanged.
            proposedSize.Width = (this.mOuterCircleRadius + this.mSpokeThickness) * 2;
            return proposedSize;
        }

        #endregion //  Events


        #region Methods
        private Color Darken(Color objColor, int intPercent)
        {
            // Keeps the RGB channels and uses intPercent as the alpha, so lower values give a more
            // transparent spoke rather than a darker one.
            int red = objColor.R;
            int green = objColor.G;
            int blue = objColor.B;
            return Color.FromArgb(intPercent, (Math.Min(red, 255)),
                (Math.Min(green, 255)), (Math.Min(blue, 255)));
        }

        private void GenerateColorsPallet(bool active)
        {
            if (active)
            {
                this.mColors = GenerateColorsPallet(this.mColor, true, this.mNumberOfSpoke);
            }
            else
            {
                this.mColors = GenerateColorsPallet(this.mRestColor, false, this.mNumberOfSpoke);
            }
        }

        private Color[] GenerateColorsPallet(Color objColor, bool blnShadeColor, int intNbSpoke)
        {
            Color[] arrPalletSpoke = new Color[this.NumberSpoke];

            // Alpha step per spoke: 255/35 = 7 for the default, so items 1..34 get alpha 7, 14,
            // ..., 238; above 255 spokes the step is 0 and those spokes are fully transparent.
            byte bytPercentRange = (byte)(255 / this.NumberSpoke);
            byte bytPercentageValue = 0;

            for (int item = 0; item < this.NumberSpoke; item++)
            {
                if (blnShadeColor)
                {
                    // Callers pass NumberSpoke as intNbSpoke, so the second test is item < 0 and
                    // only item 0 keeps the full colour.
                    if ((item == 0) || (item < (this.NumberSpoke - intNbSpoke)))
                    {
                        arrPalletSpoke[item] = objColor;
                    }
                    else
                    {
                        bytPercentageValue += bytPercentRange;
                        if (bytPercentageValue > 255)
                        {
                            bytPercentageValue = 255;
                        }
                        arrPalletSpoke[item] = this.Darken(objColor, bytPercentageValue);
                    }
                }
                else
                {
                    arrPalletSpoke[item] = objColor;
                }
            }
            return arrPalletSpoke;
        }

        private void GetControlCenterPoint()
        {
            this.mCenterPoint = GetControlCenterPoint(this);
        }

        private PointF GetControlCenterPoint(Control objControl)
        {
            // Integer division happens before the cast: a 50×30 control gives (25, 14), with y
            // raised one pixel.
            return new PointF((float)(objControl.Width / 2), (float)(objControl.Height / 2 - 1));
        }

        private void DrawLine(Graphics objGraphics, PointF objPointOne, PointF objPointTwo, Color objColor, int intLineThickness)
        {
            // Round caps give each short spoke rounded ends, so with the default one-pixel offsets
            // a spoke looks like a small dot.
            using (Pen objPen = new Pen(new SolidBrush(objColor), intLineThickness))
            {
                objPen.StartCap = System.Drawing.Drawing2D.LineCap.Round;
                objPen.EndCap = System.Drawing.Drawing2D.LineCap.Round;
                objGraphics.DrawLine(objPen, objPointOne, objPointTwo);
            }
        }

        private PointF GetCoordinate(PointF objCircleCenter, int intRadius, double angle)
        {
            double angle_in_decimal = (Math.PI * angle) / DEGINHALFCIRCLE;

            // Lemniscate of Bernoulli in parametric form, x = a√2·cos t/(1+sin²t) and y = a√2·sin
            // t·cos t/(1+sin²t), then shifted by intRadius on both axes. At 360° this gives (14.14
            // + r, r) for a = 10, and at 90° just (r, r) at the centre.
            double x = mFocusA * SQRT2 *
                (float)Math.Cos(angle_in_decimal) /
                (1.0f + (float)Math.Pow((float)Math.Sin(angle_in_decimal), 2.0f)) + intRadius;

            double y = mFocusA * SQRT2 *
                (float)Math.Sin(angle_in_decimal) * (float)Math.Cos(angle_in_decimal) /
                (1.0f + (float)Math.Pow((float)Math.Sin(angle_in_decimal), 2.0f)) + intRadius;

            return new PointF(objCircleCenter.X + (float)x, objCircleCenter.Y + (float)y);
        }

        private void GetSpokesAngles()
        {
            this.mAngles = GetSpokesAngles(this.NumberSpoke);
        }

        private double[] GetSpokesAngles(int intNumberSpoke)
        {
            double[] arrAngle = new double[intNumberSpoke];
            // The step is 360/N and the first angle is one step, not 0. With 35 spokes the angles
            // run 10.29°, 20.57°, ... up to 360°, so one spoke sits at the right tip of the curve.
            double dblAngle = (LemniscateIndicator.DEGINCIRCLE / intNumberSpoke);
            for (int item = 0; item < intNumberSpoke; item++)
            {
                arrAngle[item] = (item == 0) ? dblAngle : arrAngle[item - 1] + dblAngle;
            }
            return arrAngle;
        }

        private void ActiveTimer()
        {
            if (this.mIsTimerActive)
            {
                this.mTimer.Start();
            }
            else
            {
                this.mTimer.Stop();
                // Resetting progress makes a restarted animation begin at spoke 0.
                this.mProgressValue = 0;
            }
            // The palette follows the state: shaded Color when running, flat RestColor when
            // stopped.
            this.GenerateColorsPallet(this.mIsTimerActive);
            this.Invalidate();
        }
        #endregion // Methods
        /// <summary>
        /// Customize the appearence of the circle.
        /// </summary>
        /// <param name="numberSpoke">The number of spokes.</param>
        /// <param name="spokeThickness">The thickness of a spoke.</param>
        /// <param name="innerCircleRadius">The radius of inner circle.Must be a any integer positive number.</param>
        /// <param name="outerCircleRadius">The radius of outer circle.Must be a any integer positive number.</param>
        public void SetCircleAppearance(int numberSpoke,
            int spokeThickness, int innerCircleRadius, int outerCircleRadius)
        {
            // Each setter applies its own checks, so a non-positive numberSpoke leaves the spoke
            // count unchanged.
            this.NumberSpoke = numberSpoke;
            this.SpokeThickness = spokeThickness;
            this.InnerCircleRadius = innerCircleRadius;
            this.OuterCircleRadius = outerCircleRadius;
            this.Invalidate();
        }
        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ResumeLayout(false);
        }
        #endregion // Component Designer generated code
    } // class LemniscateIndicator
}//namespace
