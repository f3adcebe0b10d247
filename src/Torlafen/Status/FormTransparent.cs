/*
 * Lets the user change the alpha of a given color and previews the result. The slider holds 255
 * minus alpha, so a higher value means more transparent, and its label shows that value as a
 * percentage. Each slider change redraws a black-outlined 200x100 rectangle, centered on the
 * resource bitmap in the picture box, in the color with the new alpha, and records that color for
 * TrColor.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Torlafen.Kernel;
using Torlafen.LangTools;

namespace Torlafen.Status
{
  public class FormTransparent : System.Windows.Forms.Form, ILocalizable
  {
		private Color mInColor;
		private Color mOutColor;
		private Bitmap mBmp;
    private System.ComponentModel.IContainer components;
    private Torlafen.CommonComp.OkCancelLogo okCancelLogo1;
    private Torlafen.Kernel.BevelLine BLineSetTransparent;
    private DevComponents.DotNetBar.Controls.Slider slider1;
    private System.Windows.Forms.PictureBox PictureBox1;

    public FormTransparent(Color frameColor)
    {
      InitializeComponent();
			mBmp = Torlafen.ResData.Properties.Resources.mapBackground;
      PictureBox1.Image = mBmp;

      mInColor = frameColor;
      mOutColor = frameColor;
      DrawFrame(frameColor.A);
      slider1.Value = SliderValue(frameColor.A);
      slider1.Text = TransparentPercent(slider1.Value);

      Localize();
    }

    public void Localize()
    {
      if (LC.Localizer != null)
      {
        Text = LC.Localizer["StatusMod.FormTransparent"];
		    	BLineSetTransparent.Text = LC.Localizer["StatusMod.BLineSetTransparent"];
      }
    }

    /// <summary>
    /// Self-inverse mapping: alpha 200 gives slider 55, and slider 55 gives alpha 200 back.
    /// </summary>
    private int SliderValue(int a)
    {
      return 255 - a;
    }
    
    private void DrawFrame(Byte torlafen)
    {
			mBmp = Torlafen.ResData.Properties.Resources.mapBackground;

      Graphics g = Graphics.FromImage(mBmp);

      Color c = Color.FromArgb(torlafen, mInColor.R, mInColor.G, mInColor.B);
      SolidBrush fBrush = new SolidBrush(c);
      // Centers the rectangle using the picture box size; at the designer size 309x136 this gives
      // x 54, y 18.
      int x = PictureBox1.Width/2 - 100;
      int y = PictureBox1.Height/2 - 50;
      g.FillRectangle(fBrush, new Rectangle(x, y, 200, 100));

      Pen b = new Pen(Color.Black);
      b.Width = 2;
      g.DrawRectangle(b, new Rectangle(x, y, 200, 100));
     
      PictureBox1.Invalidate();

      // TrColor returns this, so it holds the color of the last preview drawn.
      mOutColor = c;

      PictureBox1.Image = mBmp;
    }

    private void slider1_ValueChanged(object sender, System.EventArgs e)
    {
      slider1.Text = TransparentPercent(slider1.Value);
      DrawFrame((byte)SliderValue(slider1.Value));
    }

    public Color TrColor
    {
      get { return mOutColor; }
    }

    private void okCancelLogo1_ClickOk(object sender, EventArgs e)
    {
    }

    private string TransparentPercent(int torlafen)
    {
       // Slider 51 gives 51/255*100 = 20, shown as "20.0 % ".
       double val = (double)torlafen / 255.0 * 100;
       return string.Format("{0:f1} % ", val);
    }


    #region Windows Form Designer generated code
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if(components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

    private void InitializeComponent()
    {
      this.slider1 = new DevComponents.DotNetBar.Controls.Slider();
      this.PictureBox1 = new System.Windows.Forms.PictureBox();
      this.BLineSetTransparent = new Torlafen.Kernel.BevelLine();
      this.okCancelLogo1 = new Torlafen.CommonComp.OkCancelLogo();
      ((System.ComponentModel.ISupportInitialize)(this.PictureBox1)).BeginInit();
      this.SuspendLayout();
      // 
      // slider1
      // 
      // 
      // 
      // 
      this.slider1.BackgroundStyle.Class = "";
      this.slider1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.slider1.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.slider1.LabelWidth = 46;
      this.slider1.Location = new System.Drawing.Point(0, 159);
      this.slider1.Maximum = 255;
      this.slider1.Name = "slider1";
      this.slider1.Size = new System.Drawing.Size(309, 23);
      this.slider1.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
      this.slider1.TabIndex = 2;
      this.slider1.Text = "222/2254";
      this.slider1.Value = 0;
      this.slider1.ValueChanged += new System.EventHandler(this.slider1_ValueChanged);
      // 
      // PictureBox1
      // 
      this.PictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.PictureBox1.InitialImage = null;
      this.PictureBox1.Location = new System.Drawing.Point(0, 23);
      this.PictureBox1.Name = "PictureBox1";
      this.PictureBox1.Size = new System.Drawing.Size(309, 136);
      this.PictureBox1.TabIndex = 3;
      this.PictureBox1.TabStop = false;
      // 
      // BLineSetTransparent
      // 
      this.BLineSetTransparent.Angle = 90;
      this.BLineSetTransparent.Dock = System.Windows.Forms.DockStyle.Top;
      this.BLineSetTransparent.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.BLineSetTransparent.ForeColor = System.Drawing.Color.DarkBlue;
      this.BLineSetTransparent.Location = new System.Drawing.Point(0, 0);
      this.BLineSetTransparent.Name = "BLineSetTransparent";
      this.BLineSetTransparent.Size = new System.Drawing.Size(309, 23);
      this.BLineSetTransparent.TabIndex = 1;
      this.BLineSetTransparent.Text = "---Ustaw stopień przezroczystości";
      // 
      // okCancelLogo1
      // 
      this.okCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.okCancelLogo1.Location = new System.Drawing.Point(0, 182);
      this.okCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
      this.okCancelLogo1.Name = "okCancelLogo1";
      this.okCancelLogo1.Size = new System.Drawing.Size(309, 48);
      this.okCancelLogo1.TabIndex = 0;
      this.okCancelLogo1.ClickOk += new Torlafen.CommonComp.OkCancelLogo.EventHandler(this.okCancelLogo1_ClickOk);
      // 
      // FormTransparent
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(309, 230);
      this.Controls.Add(this.PictureBox1);
      this.Controls.Add(this.slider1);
      this.Controls.Add(this.BLineSetTransparent);
      this.Controls.Add(this.okCancelLogo1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FormTransparent";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "---Przezroczystość";
      ((System.ComponentModel.ISupportInitialize)(this.PictureBox1)).EndInit();
      this.ResumeLayout(false);

    }
    #endregion
  }
}
