/*
 * Shows a borderless About window with system, module, license and producer text, and keeps an
 * extra panel hidden behind a typed key sequence. The constructor builds the controls and runs
 * Localize. Load then sets the background images, appends the version, and replaces the license
 * and module labels with data from the license key and the loaded plugins. Each child control
 * sends PreviewKeyDown to one handler that records letters into mHidden. A click on the version
 * label goes to SpecialClick, which compares that buffer with mPassword, and clicks on most other
 * areas close the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Text;
using static Torlafen.Kernel.AGS;
using Torlafen.LangTools;
using Torlafen.ResData.Properties;

namespace Torlafen.TorlafenClient
{
	/// <summary>
	/// Summary description for FormAbout.
	/// </summary>
	public class FormAbout : System.Windows.Forms.Form, ILocalizable
	{
    /// <summary>
    /// Uppercase because ConvertToChar yields only uppercase letters, whatever the Shift state.
    /// </summary>
    private const string mPassword = "SPRAWCY";

		private System.ComponentModel.IContainer components = null;
    private DevComponents.DotNetBar.LabelX LabelTModules;
    private DevComponents.DotNetBar.LabelX LabelTLicense;
    private DevComponents.DotNetBar.LabelX LabelTProducer;
    private System.Windows.Forms.LinkLabel linkLabel1;
    private DevComponents.DotNetBar.LabelX LabelVersion;
    private Torlafen.Kernel.GMarkupLabel LabelDSystem;
    private Torlafen.Kernel.GMarkupLabel LabelDModules;
    private Torlafen.Kernel.GMarkupLabel LabelDLicense;
    private Torlafen.Kernel.GMarkupLabel LabelDProducer;
    private DevComponents.DotNetBar.PanelEx PanelAbout;
    private DevComponents.DotNetBar.LabelX LabelTSystem;
    private System.Windows.Forms.Button BtnOk;
    private DevComponents.DotNetBar.PanelEx PanelFun;

    /// <summary>
    /// The capacity is only a starting size; the buffer keeps growing with every letter until
    /// Escape.
    /// </summary>
    private StringBuilder mHidden = new StringBuilder(10);

		public FormAbout()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

      // Keeps the extra panel hidden at start, which is the state SpecialClick checks before
      // showing it.
      PanelFun.Visible = false;

			Localize();
		}

    /// <summary>
    /// A click on the background or most labels closes the window.
    /// </summary>
    private void FormAbout_Click(object sender, EventArgs e)
    {
      Close();
    }

    private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      Process.Start("http://www.producer.example");
    }

    private void linkLabel1_Click(object sender, EventArgs e)
    {
      Process.Start("http://www.producer.example");
    }

    private void OnPreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
    {
      if (e.KeyCode == Keys.Escape)
      {
        // Escape is the only way to restart the sequence. It is never appended, because it is
        // outside the A–Z range.
        mHidden.Remove(0, mHidden.Length);
      }

      // Only A–Z keys are recorded, so digits, Shift and arrows neither break nor extend the
      // sequence.
      if ((int)e.KeyCode >= (int)Keys.A && (int)e.KeyCode <= (int)Keys.Z)
      {
        // KeyCode has the modifier bits stripped, so Shift+A arrives as Keys.A. Keys.A through
        // Keys.Z are contiguous, so the check above admits exactly these 26 keys and ConvertToChar
        // never reaches its default from here.
        mHidden.Append(ConvertToChar(e.KeyCode));
      }
    }

    /// <summary>
    /// Maps a letter key to its uppercase char, and any other key to '\0'.
    /// </summary>
    private char ConvertToChar(Keys k)
    {
      switch (k)
      {
        case Keys.A: return 'A';
        case Keys.B: return 'B';
        case Keys.C: return 'C';
        case Keys.D: return 'D';
        case Keys.E: return 'E';
        case Keys.F: return 'F';
        case Keys.G: return 'G';
        case Keys.H: return 'H';
        case Keys.I: return 'I';
        case Keys.J: return 'J';
        case Keys.K: return 'K';
        case Keys.L: return 'L';
        case Keys.M: return 'M';
        case Keys.N: return 'N';
        case Keys.O: return 'O';
        case Keys.P: return 'P';
        case Keys.Q: return 'Q';
        case Keys.R: return 'R';
        case Keys.S: return 'S';
        case Keys.T: return 'T';
        case Keys.U: return 'U';
        case Keys.V: return 'V';
        case Keys.W: return 'W';
        case Keys.X: return 'X';
        case Keys.Y: return 'Y';
        case Keys.Z: return 'Z';
        default:     return '\0';
      }
    }

    /// <summary>
    /// Example: Escape, then the seven letters of mPassword, then a click on the version label
    /// shows the panel. Typing one more letter afterwards, such as a trailing X, makes the buffer
    /// eight letters long, so the click closes the form instead.
    /// </summary>
    private void SpecialClick(object sender, EventArgs e)
    {
      // Exact match against the whole buffer, so any letter typed before the word blocks the match
      // until Escape clears it. Once the panel is shown, a further click closes the form.
      if (mHidden.ToString() == mPassword && !PanelFun.Visible)
      {
        // Filling the parent lets the 200x100 panel cover the whole About page.
        PanelFun.Dock = DockStyle.Fill;
        PanelFun.Visible = true;
      }
      else
      {
        Close();
      }
    }

    /// <summary>
    /// Runs after the constructor, so it overwrites the localized license and module texts and
    /// extends the localized version text.
    /// </summary>
    private void FormAbout_Load(object sender, EventArgs e)
    {
      // Images are assigned at load time from the resource assembly, and both panels tile them as
      // set in the designer style.
      PanelAbout.Style.BackgroundImage = Resources.about_layout;
      PanelFun.Style.BackgroundImage = Resources.about_fun;

			// Appends to the prefix that Localize set in the constructor, which runs before Load.
			LabelVersion.Text += Application.ProductVersion;

      // licencja
      LabelDLicense.Text = string.Format("{0} {1}", LicenseKey.ClientID, LicenseKey.LicenseID);

      // moduly
      var modules = LicenseKey.GetString("/Data/Modules").ToLower().Split(new string[] { ",", ";" }, StringSplitOptions.RemoveEmptyEntries);

      // Module names are lowercased on both sides, so matching ignores case. Entries with no
      // loaded plugin are skipped. An empty list leaves the label empty, replacing the localized
      // text.
      StringBuilder sb = new StringBuilder();

      // The output follows the order of the license string, not the plugin order, and a module
      // listed twice is shown twice. Entries are not trimmed, so "a, b" gives a second entry of "
      // b", which matches no plugin name.
      foreach (string m in modules)
      {
        foreach (Plugins.IModulePlugin plugin in Glob.ModuleList.Values)
        {
          if (plugin.UniqName.ToLower() == m)
          {
            // Uses the same line-break markup as the designer texts of these labels.
            sb.AppendFormat("{0}: {1}<br />", plugin.UniqName, plugin.Description);
            // Stops at the first plugin whose name matches, so each entry yields at most one line.
            break;
          }
        }
      }

      // moduly pokazywane w aboucie
      LabelDModules.Text = sb.ToString();
    }

    /// <summary>
    /// Called from the constructor. Calling it again after Load puts the localized version, license
    /// and module texts back over what Load wrote.
    /// </summary>
    public void Localize()
    {
      // Without a localizer, the designer texts stay in place.
      if (LC.Localizer != null)
      {
        LabelTModules.Text = LC.Localizer["TorlafenClient.AboutTModules"];
        LabelTLicense.Text = LC.Localizer["TorlafenClient.AboutTLicense"];
        LabelTProducer.Text = LC.Localizer["TorlafenClient.AboutTProducer"];
        LabelVersion.Text = LC.Localizer["TorlafenClient.AboutVersion"];
        BtnOk.Text = LC.Localizer["Common.Button_OK"];

        LabelTSystem.Text = LC.Localizer["TorlafenClient.AboutTSystem"];
        LabelDProducer.Text = LC.Localizer["TorlafenClient.AboutDProducer"];
        LabelDLicense.Text = LC.Localizer["TorlafenClient.AboutDLicense"];
        LabelDModules.Text = LC.Localizer["TorlafenClient.AboutDModules"];
        LabelDSystem.Text = LC.Localizer["TorlafenClient.AboutDSystem"];
      }
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			// Base disposal also releases the child controls that InitializeComponent added to the
			// form.
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
    private void InitializeComponent()
    {
      this.LabelTModules = new DevComponents.DotNetBar.LabelX();
      this.LabelTLicense = new DevComponents.DotNetBar.LabelX();
      this.LabelTProducer = new DevComponents.DotNetBar.LabelX();
      this.linkLabel1 = new System.Windows.Forms.LinkLabel();
      this.LabelVersion = new DevComponents.DotNetBar.LabelX();
      this.PanelAbout = new DevComponents.DotNetBar.PanelEx();
			this.PanelFun = new DevComponents.DotNetBar.PanelEx();
			this.BtnOk = new System.Windows.Forms.Button();
      this.LabelTSystem = new DevComponents.DotNetBar.LabelX();
      this.LabelDProducer = new Torlafen.Kernel.GMarkupLabel();
      this.LabelDLicense = new Torlafen.Kernel.GMarkupLabel();
      this.LabelDModules = new Torlafen.Kernel.GMarkupLabel();
      this.LabelDSystem = new Torlafen.Kernel.GMarkupLabel();
      this.PanelAbout.SuspendLayout();
      this.SuspendLayout();
      // 
      // LabelTModules
      // 
      this.LabelTModules.BackColor = System.Drawing.Color.Transparent;
      // 
      // 
      // 
      this.LabelTModules.BackgroundStyle.Class = "";
      this.LabelTModules.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.LabelTModules.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.LabelTModules.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
      this.LabelTModules.Location = new System.Drawing.Point(14, 220);
      this.LabelTModules.Name = "LabelTModules";
      this.LabelTModules.Size = new System.Drawing.Size(355, 23);
      this.LabelTModules.TabIndex = 1;
      this.LabelTModules.Text = "ZAINSTALOWANE i AKTYWOWANE MODUŁY";
      this.LabelTModules.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.OnPreviewKeyDown);
      this.LabelTModules.Click += new System.EventHandler(this.FormAbout_Click);
      // 
      // LabelTLicense
      // 
      this.LabelTLicense.BackColor = System.Drawing.Color.Transparent;
      // 
      // 
      // 
      this.LabelTLicense.BackgroundStyle.Class = "";
      this.LabelTLicense.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.LabelTLicense.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.LabelTLicense.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
      this.LabelTLicense.Location = new System.Drawing.Point(14, 368);
      this.LabelTLicense.Name = "LabelTLicense";
      this.LabelTLicense.Size = new System.Drawing.Size(355, 23);
      this.LabelTLicense.TabIndex = 2;
      this.LabelTLicense.Text = "LICENCJĘ NA TEN PRODUKT POSIADA:";
      this.LabelTLicense.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.OnPreviewKeyDown);
      this.LabelTLicense.Click += new System.EventHandler(this.FormAbout_Click);
      // 
      // LabelTProducer
      // 
      this.LabelTProducer.BackColor = System.Drawing.Color.Transparent;
      // 
      // 
      // 
      this.LabelTProducer.BackgroundStyle.Class = "";
      this.LabelTProducer.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.LabelTProducer.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.LabelTProducer.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
      this.LabelTProducer.Location = new System.Drawing.Point(14, 440);
      this.LabelTProducer.Name = "LabelTProducer";
      this.LabelTProducer.Size = new System.Drawing.Size(355, 23);
      this.LabelTProducer.TabIndex = 3;
      this.LabelTProducer.Text = "INFORMACJA O PRODUCENCIE";
      this.LabelTProducer.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.OnPreviewKeyDown);
      this.LabelTProducer.Click += new System.EventHandler(this.FormAbout_Click);
      // 
      // linkLabel1
      // 
      this.linkLabel1.BackColor = System.Drawing.Color.Transparent;
      this.linkLabel1.Cursor = System.Windows.Forms.Cursors.Hand;
      this.linkLabel1.Location = new System.Drawing.Point(578, 17);
      this.linkLabel1.Name = "linkLabel1";
      this.linkLabel1.Size = new System.Drawing.Size(153, 40);
      this.linkLabel1.TabIndex = 4;
      this.linkLabel1.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.OnPreviewKeyDown);
      this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
      this.linkLabel1.Click += new System.EventHandler(this.linkLabel1_Click);
      // 
      // LabelVersion
      // 
      this.LabelVersion.BackColor = System.Drawing.Color.Transparent;
      // 
      // 
      // 
      this.LabelVersion.BackgroundStyle.Class = "";
      this.LabelVersion.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.LabelVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.LabelVersion.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(95)))), ((int)(((byte)(178)))), ((int)(((byte)(233)))));
      this.LabelVersion.Location = new System.Drawing.Point(253, 74);
      this.LabelVersion.Name = "LabelVersion";
      this.LabelVersion.Size = new System.Drawing.Size(240, 24);
      this.LabelVersion.TabIndex = 5;
      this.LabelVersion.Text = "wersja 1.0.0.32";
      this.LabelVersion.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.OnPreviewKeyDown);
      this.LabelVersion.Click += new System.EventHandler(this.SpecialClick);
      // 
      // PanelAbout
      // 
      this.PanelAbout.CanvasColor = System.Drawing.SystemColors.Control;
      this.PanelAbout.Controls.Add(this.PanelFun);
      this.PanelAbout.Controls.Add(this.BtnOk);
      this.PanelAbout.Controls.Add(this.LabelTSystem);
      this.PanelAbout.Controls.Add(this.LabelDProducer);
      this.PanelAbout.Controls.Add(this.LabelDLicense);
      this.PanelAbout.Controls.Add(this.LabelDModules);
      this.PanelAbout.Controls.Add(this.LabelDSystem);
      this.PanelAbout.Controls.Add(this.LabelVersion);
      this.PanelAbout.Controls.Add(this.linkLabel1);
      this.PanelAbout.Controls.Add(this.LabelTProducer);
      this.PanelAbout.Controls.Add(this.LabelTLicense);
      this.PanelAbout.Controls.Add(this.LabelTModules);
      this.PanelAbout.Dock = System.Windows.Forms.DockStyle.Fill;
      this.PanelAbout.Location = new System.Drawing.Point(0, 0);
      this.PanelAbout.Name = "PanelAbout";
      this.PanelAbout.Size = new System.Drawing.Size(750, 550);
      // 
      // 
      // 
      this.PanelAbout.Style.Alignment = System.Drawing.StringAlignment.Center;
      this.PanelAbout.Style.BackColor1.Color = System.Drawing.Color.Transparent;
      this.PanelAbout.Style.BackColor2.Color = System.Drawing.Color.Transparent;
      this.PanelAbout.Style.BackgroundImagePosition = DevComponents.DotNetBar.eBackgroundImagePosition.Tile;
      this.PanelAbout.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
      this.PanelAbout.Style.BorderColor.Color = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
      this.PanelAbout.Style.BorderWidth = 2;
      this.PanelAbout.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
      this.PanelAbout.Style.GradientAngle = 90;
      this.PanelAbout.TabIndex = 10;
      this.PanelAbout.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.OnPreviewKeyDown);
      this.PanelAbout.Click += new System.EventHandler(this.FormAbout_Click);
      // 
      // PanelFun
      // 
      this.PanelFun.CanvasColor = System.Drawing.SystemColors.Control;
      this.PanelFun.Location = new System.Drawing.Point(360, 125);
      this.PanelFun.Name = "PanelFun";
      this.PanelFun.Size = new System.Drawing.Size(200, 100);
      // 
      // 
      // 
      this.PanelFun.Style.Alignment = System.Drawing.StringAlignment.Center;
      this.PanelFun.Style.BackColor1.Color = System.Drawing.Color.Transparent;
      this.PanelFun.Style.BackColor2.Color = System.Drawing.Color.Transparent;
      this.PanelFun.Style.BackgroundImagePosition = DevComponents.DotNetBar.eBackgroundImagePosition.Tile;
      this.PanelFun.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
      this.PanelFun.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
      this.PanelFun.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
      this.PanelFun.Style.GradientAngle = 90;
      this.PanelFun.TabIndex = 11;
      this.PanelFun.Visible = false;
      this.PanelFun.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.OnPreviewKeyDown);
      this.PanelFun.Click += new System.EventHandler(this.FormAbout_Click);
      // 
      // BtnOk
      // 
      this.BtnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.BtnOk.Location = new System.Drawing.Point(656, 515);
      this.BtnOk.Name = "BtnOk";
      this.BtnOk.Size = new System.Drawing.Size(75, 23);
      this.BtnOk.TabIndex = 10;
      this.BtnOk.Text = "OK";
      this.BtnOk.UseVisualStyleBackColor = true;
      this.BtnOk.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.OnPreviewKeyDown);
      // 
      // LabelTSystem
      // 
      this.LabelTSystem.BackColor = System.Drawing.Color.Transparent;
      // 
      // 
      // 
      this.LabelTSystem.BackgroundStyle.Class = "";
      this.LabelTSystem.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.LabelTSystem.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.LabelTSystem.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
      this.LabelTSystem.Location = new System.Drawing.Point(14, 131);
      this.LabelTSystem.Name = "LabelTSystem";
      this.LabelTSystem.Size = new System.Drawing.Size(355, 23);
      this.LabelTSystem.TabIndex = 1;
      this.LabelTSystem.Text = "INFORMACJA O SYSTEMIE";
      this.LabelTSystem.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.OnPreviewKeyDown);
      // 
      // LabelDProducer
      // 
      this.LabelDProducer.BackColor = System.Drawing.Color.Transparent;
      this.LabelDProducer.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.LabelDProducer.Location = new System.Drawing.Point(28, 465);
      this.LabelDProducer.Name = "LabelDProducer";
      this.LabelDProducer.RenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.LabelDProducer.Size = new System.Drawing.Size(696, 38);
      this.LabelDProducer.TabIndex = 9;
      this.LabelDProducer.Text = "gMarkupLabel4";
      this.LabelDProducer.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.OnPreviewKeyDown);
      this.LabelDProducer.Click += new System.EventHandler(this.FormAbout_Click);
      // 
      // LabelDLicense
      // 
      this.LabelDLicense.BackColor = System.Drawing.Color.Transparent;
      this.LabelDLicense.Location = new System.Drawing.Point(28, 393);
      this.LabelDLicense.Name = "LabelDLicense";
      this.LabelDLicense.RenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.LabelDLicense.Size = new System.Drawing.Size(696, 46);
      this.LabelDLicense.TabIndex = 8;
      this.LabelDLicense.Text = "gMarkupLabel3";
      this.LabelDLicense.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.OnPreviewKeyDown);
      this.LabelDLicense.Click += new System.EventHandler(this.FormAbout_Click);
      // 
      // LabelDModules
      // 
      this.LabelDModules.BackColor = System.Drawing.Color.Transparent;
      this.LabelDModules.Location = new System.Drawing.Point(28, 245);
      this.LabelDModules.Name = "LabelDModules";
      this.LabelDModules.RenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.LabelDModules.Size = new System.Drawing.Size(696, 119);
      this.LabelDModules.TabIndex = 7;
      this.LabelDModules.Text = "gMarkupLabel2";
      this.LabelDModules.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.OnPreviewKeyDown);
      this.LabelDModules.Click += new System.EventHandler(this.FormAbout_Click);
      // 
      // LabelDSystem
      // 
      this.LabelDSystem.BackColor = System.Drawing.Color.Transparent;
      this.LabelDSystem.Location = new System.Drawing.Point(28, 157);
      this.LabelDSystem.Name = "LabelDSystem";
      this.LabelDSystem.RenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
      this.LabelDSystem.Size = new System.Drawing.Size(534, 60);
      this.LabelDSystem.TabIndex = 6;
      this.LabelDSystem.Text = "gMarkupLabel1<br /><b>iueweirou</b>";
      this.LabelDSystem.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.OnPreviewKeyDown);
      this.LabelDSystem.Click += new System.EventHandler(this.FormAbout_Click);
      // 
      // FormAbout
      // 
      this.AcceptButton = this.BtnOk;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.OldLace;
      this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
      this.ClientSize = new System.Drawing.Size(750, 550);
      this.Controls.Add(this.PanelAbout);
      this.DoubleBuffered = true;
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "FormAbout";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "FAbout";
      this.Load += new System.EventHandler(this.FormAbout_Load);
      this.Click += new System.EventHandler(this.FormAbout_Click);
      this.PanelAbout.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion
  }
}
