namespace Torlafen.TrackAreas
{
	partial class FNewAddressArea
	{
		private System.ComponentModel.IContainer components;
		private DevComponents.DotNetBar.PanelEx panelEx1;
		private Torlafen.MapControl.MapCtrl MapCtrl1;
		private DevComponents.DotNetBar.PanelEx panelEx3;
		private Torlafen.CommonComp.OkCancelLogo okCancelLogo1;
		private Torlafen.Maps.MapStatusBar MapStatusBar1;
		private System.Windows.Forms.Timer Timer1;
		internal DevComponents.DotNetBar.Bar bar2;
		private DevComponents.DotNetBar.LabelItem labelItem1;
		private DevComponents.DotNetBar.LabelItem labelItem2;
		private DevComponents.DotNetBar.LabelItem labelItem3;
		private DevComponents.DotNetBar.ButtonItem BtnFind;
		private DevComponents.DotNetBar.SuperTooltip Tooltips;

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
			this.components = new System.ComponentModel.Container();
			this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
			this.MapCtrl1 = new Torlafen.MapControl.MapCtrl();
			this.MapStatusBar1 = new Torlafen.Maps.MapStatusBar();
			this.panelEx3 = new DevComponents.DotNetBar.PanelEx();
			this.okCancelLogo1 = new Torlafen.CommonComp.OkCancelLogo();
			this.Timer1 = new System.Windows.Forms.Timer(this.components);
			this.bar2 = new DevComponents.DotNetBar.Bar();
			this.labelItem1 = new DevComponents.DotNetBar.LabelItem();
			this.labelItem2 = new DevComponents.DotNetBar.LabelItem();
			this.labelItem3 = new DevComponents.DotNetBar.LabelItem();
			this.BtnFind = new DevComponents.DotNetBar.ButtonItem();
			this.Tooltips = new DevComponents.DotNetBar.SuperTooltip();
			this.panelEx1.SuspendLayout();
			this.panelEx3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.bar2)).BeginInit();
			this.SuspendLayout();
			// 
			// panelEx1
			// 
			this.panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
			this.panelEx1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.panelEx1.Controls.Add(this.MapCtrl1);
			this.panelEx1.Controls.Add(this.MapStatusBar1);
			this.panelEx1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelEx1.Location = new System.Drawing.Point(0, 25);
			this.panelEx1.Name = "panelEx1";
			this.panelEx1.Size = new System.Drawing.Size(841, 441);
			this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
			this.panelEx1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.panelEx1.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.panelEx1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
			this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.panelEx1.Style.GradientAngle = 90;
			this.panelEx1.TabIndex = 116;
			// 
			// MapCtrl1
			// 
			this.MapCtrl1.AnimationPanelVisible = false;
			this.MapCtrl1.Cursor = System.Windows.Forms.Cursors.Default;
			this.MapCtrl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.MapCtrl1.EditedArea = null;
			this.MapCtrl1.EditorObj = null;
			this.MapCtrl1.Location = new System.Drawing.Point(0, 0);
			this.MapCtrl1.MapZoomBkgColor = System.Drawing.Color.FromArgb(59, 100, 149, 237);
			this.MapCtrl1.Name = "MapCtrl1";
			this.MapCtrl1.Size = new System.Drawing.Size(841, 416);
			this.MapCtrl1.TabIndex = 0;
			this.MapCtrl1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MapCtrl1_KeyDown);
			// 
			// MapStatusBar1
			// 
			this.MapStatusBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.MapStatusBar1.Location = new System.Drawing.Point(0, 416);
			this.MapStatusBar1.Name = "MapStatusBar1";
			this.MapStatusBar1.Size = new System.Drawing.Size(841, 25);
			this.MapStatusBar1.TabIndex = 1;
			// 
			// panelEx3
			// 
			this.panelEx3.CanvasColor = System.Drawing.SystemColors.Control;
			this.panelEx3.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.panelEx3.Controls.Add(this.okCancelLogo1);
			this.panelEx3.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelEx3.Location = new System.Drawing.Point(0, 466);
			this.panelEx3.Name = "panelEx3";
			this.panelEx3.Size = new System.Drawing.Size(841, 49);
			this.panelEx3.Style.Alignment = System.Drawing.StringAlignment.Center;
			this.panelEx3.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.panelEx3.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.panelEx3.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
			this.panelEx3.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.panelEx3.Style.GradientAngle = 90;
			this.panelEx3.TabIndex = 118;
			// 
			// okCancelLogo1
			// 
			this.okCancelLogo1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.okCancelLogo1.Location = new System.Drawing.Point(0, 0);
			this.okCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
			this.okCancelLogo1.Name = "okCancelLogo1";
			this.okCancelLogo1.Size = new System.Drawing.Size(841, 49);
			this.okCancelLogo1.TabIndex = 0;
			this.okCancelLogo1.ClickOk += new Torlafen.CommonComp.OkCancelLogo.EventHandler(this.okCancelLogo1_ClickOk);
			// 
			// Timer1
			// 
			this.Timer1.Interval = 1500;
			this.Timer1.Tick += new System.EventHandler(this.Timer1_Tick);
			// 
			// bar2
			// 
			this.bar2.AccessibleDescription = "bar2 (bar2)";
			this.bar2.AccessibleName = "bar2";
			this.bar2.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
			this.bar2.Dock = System.Windows.Forms.DockStyle.Top;
			this.bar2.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
			this.labelItem1,
			this.labelItem2,
			this.labelItem3,
			this.BtnFind});
			this.bar2.Location = new System.Drawing.Point(0, 0);
			this.bar2.Name = "bar2";
			this.bar2.RoundCorners = false;
			this.bar2.Size = new System.Drawing.Size(841, 25);
			this.bar2.Stretch = true;
			this.bar2.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.bar2.TabIndex = 119;
			this.bar2.TabStop = false;
			this.bar2.Text = "bar2";
			// 
			// labelItem1
			// 
			this.labelItem1.Name = "labelItem1";
			this.labelItem1.Width = 1;
			// 
			// labelItem2
			// 
			this.labelItem2.Name = "labelItem2";
			this.labelItem2.Width = 1;
			// 
			// labelItem3
			// 
			this.labelItem3.Name = "labelItem3";
			this.labelItem3.Width = 1;
			// 
			// BtnFind
			// 
			this.BtnFind.Name = "BtnFind";
			this.BtnFind.Text = "BtnFind";
			this.BtnFind.Click += new System.EventHandler(this.BtnFind_Click);
			// 
			// Tooltips
			// 
			this.Tooltips.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
			// 
			// FNewAddressArea
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(841, 515);
			this.Controls.Add(this.panelEx1);
			this.Controls.Add(this.panelEx3);
			this.Controls.Add(this.bar2);
			this.Name = "FNewAddressArea";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Wybór obszaru";
			this.Load += new System.EventHandler(this.FNewAddressArea_Load);
			this.ResizeBegin += new System.EventHandler(this.FNewAddressArea_ResizeBegin);
			this.Resize += new System.EventHandler(this.FNewAddressArea_Resize);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FNewAddressArea_KeyDown);
			this.ResizeEnd += new System.EventHandler(this.FNewAddressArea_ResizeEnd);
			this.panelEx1.ResumeLayout(false);
			this.panelEx3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.bar2)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
