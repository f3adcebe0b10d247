namespace Torlafen.CommonComp
{
	partial class SaveCancelLogo
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.ButtonSave = new DevComponents.DotNetBar.ButtonX();
			this.ButtonCancel = new DevComponents.DotNetBar.ButtonX();
			this.ButtonHelp = new DevComponents.DotNetBar.ButtonX();
			this.bevelLine1 = new Torlafen.Kernel.BevelLine();
			this.logoTTsmall1 = new Torlafen.Kernel.LogoTTsmall();
			((System.ComponentModel.ISupportInitialize)(this.logoTTsmall1)).BeginInit();
			this.SuspendLayout();
			// 
			// ButtonSave
			// 
			this.ButtonSave.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.ButtonSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ButtonSave.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
			this.ButtonSave.Location = new System.Drawing.Point(300, 19);
			this.ButtonSave.Name = "ButtonSave";
			this.ButtonSave.Size = new System.Drawing.Size(75, 23);
			this.ButtonSave.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.ButtonSave.TabIndex = 0;
			this.ButtonSave.Text = "&Zapisz";
			this.ButtonSave.Click += new System.EventHandler(this.onButtonClickSave);
			// 
			// ButtonCancel
			// 
			this.ButtonCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.ButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ButtonCancel.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
			this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.ButtonCancel.Location = new System.Drawing.Point(381, 19);
			this.ButtonCancel.Name = "ButtonCancel";
			this.ButtonCancel.Size = new System.Drawing.Size(75, 23);
			this.ButtonCancel.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.ButtonCancel.TabIndex = 1;
			this.ButtonCancel.Text = "&Anuluj";
			this.ButtonCancel.Click += new System.EventHandler(this.onButtonClickCancel);
			// 
			// ButtonHelp
			// 
			this.ButtonHelp.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.ButtonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ButtonHelp.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
			this.ButtonHelp.Location = new System.Drawing.Point(462, 19);
			this.ButtonHelp.Name = "ButtonHelp";
			this.ButtonHelp.Size = new System.Drawing.Size(75, 23);
			this.ButtonHelp.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.ButtonHelp.TabIndex = 2;
			this.ButtonHelp.Text = "&Pomoc";
			this.ButtonHelp.Click += new System.EventHandler(this.onButtonClickHelp);
			// 
			// bevelLine1
			// 
			this.bevelLine1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.bevelLine1.Angle = 90;
			this.bevelLine1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.bevelLine1.ForeColor = System.Drawing.Color.DarkBlue;
			this.bevelLine1.Location = new System.Drawing.Point(0, -1);
			this.bevelLine1.Name = "bevelLine1";
			this.bevelLine1.Size = new System.Drawing.Size(549, 10);
			this.bevelLine1.TabIndex = 39;
			// 
			// logoTTsmall1
			// 
			this.logoTTsmall1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.logoTTsmall1.Image = global::Torlafen.CommonComp.Properties.Resources.LogoTT_sm32;
			this.logoTTsmall1.Location = new System.Drawing.Point(12, 7);
			this.logoTTsmall1.Name = "logoTTsmall1";
			this.logoTTsmall1.Size = new System.Drawing.Size(150, 50);
			this.logoTTsmall1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.logoTTsmall1.TabIndex = 40;
			this.logoTTsmall1.TabStop = false;
			// 
			// SaveCancelLogo
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.logoTTsmall1);
			this.Controls.Add(this.bevelLine1);
			this.Controls.Add(this.ButtonHelp);
			this.Controls.Add(this.ButtonSave);
			this.Controls.Add(this.ButtonCancel);
			this.MinimumSize = new System.Drawing.Size(0, 48);
			this.Name = "SaveCancelLogo";
			this.Size = new System.Drawing.Size(549, 55);
			((System.ComponentModel.ISupportInitialize)(this.logoTTsmall1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private DevComponents.DotNetBar.ButtonX ButtonSave;
		private DevComponents.DotNetBar.ButtonX ButtonCancel;
		private DevComponents.DotNetBar.ButtonX ButtonHelp;
		private Torlafen.Kernel.BevelLine bevelLine1;
		private Torlafen.Kernel.LogoTTsmall logoTTsmall1;
	}
}
