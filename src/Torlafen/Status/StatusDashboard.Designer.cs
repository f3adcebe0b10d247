namespace Torlafen.Status
{
	partial class StatusDashboard
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Код, автоматически созданный конструктором форм Windows

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StatusDashboard));
			this.PBoxPhoto = new System.Windows.Forms.PictureBox();
			this.RefreshTimer = new System.Windows.Forms.Timer(this.components);
			this.TopPanel = new DevComponents.DotNetBar.PanelEx();
			this.dashBoard1 = new DashBoard();
			((System.ComponentModel.ISupportInitialize)(this.PBoxPhoto)).BeginInit();
			this.TopPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// PBoxPhoto
			// 
			this.PBoxPhoto.Location = new System.Drawing.Point(424, 28);
			this.PBoxPhoto.Name = "PBoxPhoto";
			this.PBoxPhoto.Size = new System.Drawing.Size(90, 135);
			this.PBoxPhoto.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.PBoxPhoto.TabIndex = 208;
			this.PBoxPhoto.TabStop = false;
			// 
			// RefreshTimer
			// 
			this.RefreshTimer.Interval = 2000;
			this.RefreshTimer.Tick += new System.EventHandler(this.RefreshTimer_Tick);
			// 
			// TopPanel
			// 
			this.TopPanel.CanvasColor = System.Drawing.SystemColors.Control;
			this.TopPanel.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.TopPanel.Controls.Add(this.dashBoard1);
			this.TopPanel.Controls.Add(this.PBoxPhoto);
			this.TopPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TopPanel.Location = new System.Drawing.Point(0, 0);
			this.TopPanel.Name = "TopPanel";
			this.TopPanel.Size = new System.Drawing.Size(552, 195);
			this.TopPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
			this.TopPanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.TopPanel.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.TopPanel.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.TopPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.TopPanel.Style.GradientAngle = 90;
			this.TopPanel.TabIndex = 209;
			// 
			// dashBoard1
			// 
			this.dashBoard1.BackColor = System.Drawing.Color.Transparent;
			this.dashBoard1.Dock = System.Windows.Forms.DockStyle.Left;
			this.dashBoard1.Location = new System.Drawing.Point(0, 0);
			this.dashBoard1.MinimumSize = new System.Drawing.Size(403, 167);
			this.dashBoard1.Name = "dashBoard1";
			this.dashBoard1.Size = new System.Drawing.Size(412, 195);
			this.dashBoard1.TabIndex = 0;
			// 
			// StatusDashboard
			// 
			this.AutoHidePortion = 270D;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ClientSize = new System.Drawing.Size(552, 195);
			this.CloseButton = false;
			this.CloseButtonVisible = false;
			this.Controls.Add(this.TopPanel);
			this.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)(((((WeifenLuo.WinFormsUI.Docking.DockAreas.Float | WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft) 
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight) 
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockTop) 
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom)));
			this.DoubleBuffered = true;
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "StatusDashboard";
			this.ShowInTaskbar = false;
			this.Text = "StatusDashboard";
			this.TransparencyKey = System.Drawing.Color.Transparent;
			((System.ComponentModel.ISupportInitialize)(this.PBoxPhoto)).EndInit();
			this.TopPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		private DashBoard dashBoard1;
		public System.Windows.Forms.PictureBox PBoxPhoto;
		private System.Windows.Forms.Timer RefreshTimer;
		public DevComponents.DotNetBar.PanelEx TopPanel;
	}
}
