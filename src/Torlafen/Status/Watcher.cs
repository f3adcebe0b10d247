/*
 * Animates a gauge needle from its last value to a new one and draws the value as digits. Start
 * clamps the target to the range, and SetList precomputes needle points at fixed angle steps
 * between the old and new angles. Each DrawPoiner call paints the next point as a filled triangle
 * and moves the shown number by an equal share of the change. DrawPoiner returns true once the
 * last point is painted, and the shown number then equals the target. The constructor looks for
 * the digit font first among installed fonts, then in a font file, then in an embedded resource.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Collections.Generic;
using Torlafen.Kernel;
using Torlafen.Status.Properties;

namespace Torlafen.Status
{
    public class Watcher : IDisposable
    {
        Point mCenter = new Point();

        double mMin;
        double mMax;
        /// <summary>
        /// Uhel pro hodnotu min
        /// </summary>
        double mMinAngle;
        /// <summary>
        /// Uhel pro hodnotu max
        /// </summary>
        double mMaxAngle;

        /// <summary>
        /// mArrowLen is the distance of computed needle points from the centre and also the
        /// triangle's height. mArrowTick is the angle step in degrees between points. mRadious is
        /// the distance from the centre to the triangle's base.
        /// </summary>
        double mArrowLen;
        double mArrowTick;
        double mRadious;

        /// <summary>
        /// Polovina šírky základny trojuhelníka
        /// </summary>
        double mHTrBase;


        /// <summary>
        /// mActValue is the last target passed to Start after clamping, and each animation begins
        /// there; mNewValue is the target being animated to.
        /// </summary>
        double mActValue;
        double mNewValue;


        private Pen mPen;

        SolidBrush mBrush;
        SolidBrush mBrushGrey;

        Font mFontDigitTek;
        Font mFontDigitTek2;
        private StringFormat mStringFormat = new StringFormat();

        /// <summary>
        /// Needle positions precomputed by SetList. mLstIndex is the next one to paint.
        /// </summary>
        private List<Point> mList = new List<Point>();
        private int mLstIndex;
        /// <summary>
        /// +1 when the angle rises towards the target, -1 when it falls. It sets the sign of each
        /// digit step.
        /// </summary>
        private int mDirection = 1;
        /// <summary>
        /// mOffset is the value change per painted point. mActValueDigit is the number DrawText
        /// shows while the needle moves.
        /// </summary>
        private double mOffset;
        private double mActValueDigit;
        PrivateFontCollection mPrivFontsColl = new PrivateFontCollection();

        /// <summary>
        /// Angles are in degrees. FindPoint puts 0 straight below the centre, and larger angles
        /// turn clockwise on screen, so 90 points left of the centre.
        /// </summary>
        public Watcher(int xCenter, int yCenter, double min, double max, double minAngle, double maxAngle,
                        double arrowLen, double arrowTick, double radious, double hTrBase )
        {

            Color cFontColor = Color.FromArgb(255, 157, 0, 0);
            Color cFontColorGrey = Color.FromArgb(255, 99, 98, 98);

            mBrush = new SolidBrush(cFontColor);
            mBrushGrey = new SolidBrush(cFontColorGrey);

            mStringFormat.Alignment = StringAlignment.Far;
            mStringFormat.LineAlignment = StringAlignment.Center;

            mFontDigitTek = new Font("Tekom digits", 14, FontStyle.Bold, GraphicsUnit.Point);
            mFontDigitTek2 = new Font("Tekom digits", 12, FontStyle.Regular, GraphicsUnit.Point);

            // Kontroluj, jestli se font nacetl, pokud ne, pouzij jej z privatnich fontu
            if( mFontDigitTek.Name.ToLower() != "tekom digits")
            {
                string strFontPath = System.IO.Path.Combine(AGS.FontsDir, "Tekom Digits.ttf");
                if (System.IO.File.Exists(strFontPath) == true)
                {
                    // Families[0] is taken as the family this file added.
                    mPrivFontsColl.AddFontFile(strFontPath);
                    mFontDigitTek = new Font(mPrivFontsColl.Families[ 0 ], 14, FontStyle.Bold, GraphicsUnit.Point);
                    mFontDigitTek2 = new Font(mPrivFontsColl.Families[ 0 ], 12, FontStyle.Regular, GraphicsUnit.Point);
                }
            }

            // Checked again, so the embedded resource is used only when neither the installed font
            // nor the file supplied the family.
            if( mFontDigitTek.Name.ToLower() != "tekom digits")
            {

                byte[] fontData = Resources.Tekom_Digits;
                // The array is pinned so the garbage collector cannot move it while AddMemoryFont
                // reads through the raw pointer. The finally block unpins it even if the call
                // throws.
                System.Runtime.InteropServices.GCHandle pinnedArray =
                    System.Runtime.InteropServices.GCHandle.Alloc(fontData, System.Runtime.InteropServices.GCHandleType.Pinned);
                try
                {
                    IntPtr pFontData = pinnedArray.AddrOfPinnedObject();
                    mPrivFontsColl.AddMemoryFont(pFontData, fontData.Length);
                }
                finally
                {
                    pinnedArray.Free();
                }
                // If the resource added no family, the fonts stay as created above.
                if (mPrivFontsColl.Families.Length > 0)
                {
                    mFontDigitTek = new Font(mPrivFontsColl.Families[0], 14, FontStyle.Bold, GraphicsUnit.Point);
                    mFontDigitTek2 = new Font(mPrivFontsColl.Families[0], 12, FontStyle.Regular, GraphicsUnit.Point);
                }
            }
            
            mCenter.X = xCenter;
            mCenter.Y = yCenter;

            mMin = min;
            mMax = max;
            mMinAngle = minAngle;
            mMaxAngle = maxAngle;

            mArrowLen = arrowLen;
            mArrowTick = arrowTick;
            mRadious = radious;
            mHTrBase = hTrBase;

            mPen = new Pen(System.Drawing.Color.Black);
            mPen.Width = 1;
         }

        public void Dispose()
        {
            mFontDigitTek.Dispose();
            mBrush.Dispose();
            mBrushGrey.Dispose();
            mStringFormat.Dispose();
        }

        /// <summary>
        /// Clears the previous path and rebuilds it from mActValue, the previous target, not from
        /// the point the needle was last drawn at. Start must run before DrawPoiner, which indexes
        /// into mList.
        /// </summary>
        public void Start(double newValue)
        {
            mList.Clear();
            mNewValue = newValue;
            mLstIndex = 0;
            SetList();
        }

        /// <summary>
        /// Paints one step per call. On the last point, the index stays put and the shown number
        /// snaps to the exact target, so further calls redraw the final position and keep returning
        /// true.
        /// </summary>
        public bool DrawPoiner(Graphics g)
        {
            Point p = mList[mLstIndex];
            PaintArrow(g, p);
            mLstIndex++;
            if (mLstIndex == mList.Count)
            {
                mLstIndex--;
                mActValueDigit = mActValue;
                return true;
            }
            mActValueDigit += mOffset * mDirection;
            return false;
        }
        public void DrawText(Graphics g, Rectangle r)
        {
            // Math.Round without a mode rounds halves to even, so 12.5 shows as 12 and 13.5 as 14.
            double val = Math.Round(mActValueDigit, 0);
            g.DrawString(val.ToString(), mFontDigitTek, mBrushGrey, r, mStringFormat);
        }

        /// <summary>
        /// Shows an arbitrary value in the smaller regular digit font, independent of the animation
        /// state.
        /// </summary>
        public void DrawText(Graphics g, Rectangle r, double val)
        {
            val = Math.Round(val, 0);
            g.DrawString(val.ToString(), mFontDigitTek2, mBrushGrey, r, mStringFormat);
        }


        /// <summary>
        /// p1 gives only the direction. The triangle's base centre lies mRadious from the centre on
        /// the ray towards p1, the tip lies mArrowLen further out, and the base corners lie
        /// mHTrBase to each side.
        /// </summary>
        private void PaintArrow(Graphics g, Point p1)
        {
            Point[] shapePoints = new Point[3] { new Point(), new Point(), new Point() };

            // Atan only returns angles between -π/2 and π/2, covering half the circle, so sign
            // flips the result for points above the centre, or left of it when on the same row.
            int sign = 1;
            if (p1.Y == mCenter.Y)
            {
                sign = p1.X < mCenter.X ? -1 : 1;
            }
            else
            {
                sign = p1.Y < mCenter.Y ? -1 : 1;
            }

            double dt = 0;
            double a,b;
            int deltax = p1.X - mCenter.X;
            int deltay = p1.Y - mCenter.Y;
            if(deltay != 0 )
            {
                // a is the ray's angle from the vertical, used with Sin for x and Cos for y, and b
                // is perpendicular to it. When deltax is 0, -1/dt is negative infinity and Atan
                // gives -π/2, so the base lies horizontal.
                dt = (double)deltax / (double)deltay;
                a = Math.Atan(dt);
                b = Math.Atan(-1 / dt);
            }
            else
            {
                a = sign > 0 ? Math.PI / 2 : Math.PI / 2;
                b = sign > 0 ? Math.PI : -Math.PI;
            }

            Point pc = new Point();
            // Example: centre (100,100), mRadious 20, p1 (100,150). Then deltax is 0, sign is 1
            // and a is 0, so pc is (100,120) and the tip is (100,120+mArrowLen). With b equal to
            // -π/2, the corners are (100+mHTrBase,120) and (100-mHTrBase,120).
            pc.X = (int)Math.Round(sign * (Math.Sin(a) * mRadious ) + mCenter.X, 0);
            pc.Y = (int)Math.Round(sign * (Math.Cos(a) * mRadious) + mCenter.Y, 0);

            shapePoints[0].X = (int)Math.Round(sign * (Math.Sin(a) * mArrowLen) + pc.X, 0);
            shapePoints[0].Y = (int)Math.Round(sign * (Math.Cos(a) * mArrowLen) + pc.Y, 0);

            shapePoints[1].X = (int)Math.Round(sign * (Math.Sin(Math.PI + b) * mHTrBase) + pc.X, 0);
            shapePoints[1].Y = (int)Math.Round(sign * (Math.Cos(Math.PI + b) * mHTrBase) + pc.Y, 0);

            shapePoints[2].X = (int)Math.Round(sign * (Math.Sin(b) * mHTrBase) + pc.X, 0);
            shapePoints[2].Y = (int)Math.Round(sign * (Math.Cos(b) * mHTrBase) + pc.Y, 0);

            
            g.FillPolygon(mBrush, shapePoints);
        }

        private void SetList()
        {
            // Clamping keeps both the path and the stored mActValue within the value range.
            if (mNewValue < mMin)
                mNewValue = mMin;

            if (mNewValue > mMax)
                mNewValue = mMax;


            double actAngle = FindAngle(mActValue);
            double newAngle = FindAngle(mNewValue);
            if (actAngle > newAngle)
            {
                mDirection = -1;
                // Points start at the old angle and stop before reaching the new one. For example,
                // from -120 to 0 with a 10-degree tick, this gives -120, -110 up to -10: twelve
                // points.
                while (actAngle > newAngle)
                {
                    Point pt = FindPoint(actAngle);
                    mList.Add(pt);
                    actAngle -= mArrowTick;
                }

            }
            else
            {
                mDirection = 1;
                while (actAngle < newAngle)
                {
                    Point pt = FindPoint(actAngle);
                    mList.Add(pt);
                    actAngle += mArrowTick;
                }
            }

            if (mList.Count > 0)
            {
                // Spreads the value change evenly over the points. In the twelve-point example,
                // going from 0 to 100 gives about 8.33 per step.
                mOffset = Math.Abs((mActValue - mNewValue) / mList.Count);
            }
            else
            {
                mOffset = 0;
            }

            // mActValueDigit must take the old value before mActValue is overwritten with the
            // target, or the digits would start at the end value.
            mActValueDigit = mActValue;
            mActValue = mNewValue;

            // When both angles are equal, no loop runs. One point at the target is added so that
            // DrawPoiner still has something to paint.
            if (mList.Count == 0)
                mList.Add(FindPoint(newAngle));
                
        }

        /// <summary>
        /// Maps a value linearly onto the angle range. For example, with min 0, max 200 and angles
        /// -120..120, value 100 gives 0 degrees. The value is offset by min and then divided by
        /// the span.
        /// </summary>
        private double FindAngle(double value)
        {
            double dif = mMax - mMin;
            double procent = (value - mMin) / dif;
            double difAngle = (mMaxAngle - mMinAngle) * procent;
            return (mMinAngle + difAngle);
        }

        private Point FindPoint(double angle )
        {
            double radian = angle * Math.PI / 180;
            // Adding 0.5 before the int cast rounds the offset to the nearest pixel. X subtracts
            // and Y adds, which gives the clockwise-from-down layout.
            double dx = Math.Sin(radian) * mArrowLen + 0.5;
            double dy = Math.Cos(radian) * mArrowLen + 0.5;

            return new Point() { X = mCenter.X - (int)dx, Y = mCenter.Y + (int)dy };
        }
    }
}
