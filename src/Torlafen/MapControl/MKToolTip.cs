/*
 * A Balloon-based tooltip that shows text in an auto-sized label. ShowMe sets the text, sizes the
 * balloon from the label, then SetTipSide chooses whether the nib points down or up and where it
 * sits horizontally, turning the given control point into screen coordinates. Any mouse movement
 * over the balloon hides it.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using DevComponents.DotNetBar;
using System.ComponentModel;

namespace Torlafen.MapControl
{
    /// <summary>
    /// Реализует тул-тип в карте.
    /// </summary>
    public class MKToolTip : Balloon
    {
        private DevComponents.DotNetBar.LabelX LabelX;
        private IContainer components;
        private Point mLocation;
        //сдвниг корректирующий точку вывода.
        private const int mCursorSpace = 4;
        private const int mDefTop = 10;
        private const int mNib = 16;
       
        /// <summary>
        /// Horizontal distance of the nib from the balloon's left edge when there is room on the
        /// right; both constructors set it to 32.
        /// </summary>
        private int mDefaultTipOffset;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MKToolTip));
            this.LabelX = new DevComponents.DotNetBar.LabelX();
            this.SuspendLayout();
            // 
            // LabelX
            // 
            this.LabelX.AutoSize = true;
            this.LabelX.BackColor = System.Drawing.Color.Transparent;
            this.LabelX.BackgroundStyle.Class = "";
            this.LabelX.Location = new System.Drawing.Point(9, 9);
            this.LabelX.Name = "LabelX";
            this.LabelX.Size = new System.Drawing.Size(165, 92);
            this.LabelX.TabIndex = 4;
            this.LabelX.Text = resources.GetString("LabelX.Text");
            this.LabelX.TextLineAlignment = System.Drawing.StringAlignment.Near;
            this.LabelX.WordWrap = true;
            // 
            // MKToolTip
            // 
            this.AlertAnimation = DevComponents.DotNetBar.eAlertAnimation.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ClientSize = new System.Drawing.Size(195, 124);
            this.Controls.Add(this.LabelX);
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "MKToolTip";
            this.ShowCloseButton = false;
            this.TipPosition = DevComponents.DotNetBar.eTipPosition.Bottom;
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MKToolTip_MouseMove);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public MKToolTip()
        {
            InitializeComponent();
            mDefaultTipOffset = 32;
        }

        public MKToolTip(IContainer container)
        {
            // Required for Windows.Forms Class Composition Designer support
            container.Add(this);
            
            // Required for Windows Form Designer support
            InitializeComponent();
            mDefaultTipOffset = 32;
        }

        /// <summary>
        /// Hiding on mouse move keeps the balloon from flickering under the cursor.
        /// </summary>
        private void MKToolTip_MouseMove(object sender, MouseEventArgs e)
        {
            //это для прекращения моргания.
            this.Hide();
        }


        /// <summary>
        /// Рисует тул типр.
        /// X - координаты куда указыывать нижним углом (без курсора).
        /// </summary>
        public void ShowMe(Control control, int x, int y, String desc)
        {
            //корректирует кавычки.
            desc = desc.Replace("&quot;", "\"");
            LabelX.Text = desc;
            // LabelX has AutoSize on, so after its text is set its width follows the text. The
            // balloon is the label's right edge plus 12, and never narrower than 70.
            this.Width = LabelX.Left + LabelX.Width + 12;
            if (this.Width < 70)
            {
                this.Width = 70;
            }
            this.Height = LabelX.Height+mDefTop;
            this.Location = SetTipSide(control, x, y);
            base.Show(false);
        }

        /// <summary>
        /// x and y are client coordinates of parent. If the balloon would pass the parent's right
        /// edge, the nib moves to Width - 32 so the body extends to the left. Example: Width 200
        /// gives TipOffset 168 and p.X = screenX - 172; otherwise p.X = screenX - 36.
        /// </summary>
        private Point SetTipSide(Control parent, int x, int y)
        {
            mLocation.X = x;
            mLocation.Y = y;
            // вычисляем координаты положения нижнего правого угла балуна
            Point p = parent.PointToScreen(mLocation);
            
            // если по горизонтали наш указатель не помещается то сдвигаем его
            if (x + this.Width > parent.Width)
            {
                this.TipOffset = this.Width - mDefaultTipOffset;
                p.X = p.X-this.TipOffset-mCursorSpace;
            }
            else
            {
                this.TipOffset = mDefaultTipOffset;
                p.X = p.X-this.TipOffset-mCursorSpace;
            }
                        
            // When there is no room above the point, the nib goes on top, the label drops to 26 to
            // clear it, and the balloon is placed 4 px below the point. Otherwise the balloon sits
            // Height + 4 px above it.
            if (y - this.Height < 0)
            {
                //Надо значить его делать вниз
                LabelX.Top = 26;
                this.TipPosition = eTipPosition.Top;
                p.Y = p.Y + mCursorSpace;
            }
            else
            {
                LabelX.Top = mDefTop;
                this.TipPosition = eTipPosition.Bottom;
                p.Y = p.Y - this.Height - mCursorSpace;
            }
            this.Invalidate();
            return p;
        }

        
    }
}
