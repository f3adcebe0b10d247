namespace Torlafen.UserReports
{
	partial class LordalinForm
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

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)(this.ToolBar)).BeginInit();
			this.SuspendLayout();
			// 
			// ReportStatus
			// 
			this.ReportStatus.Size = new System.Drawing.Size(771, 25);
			// 
			// ToolBar
			// 
			this.ToolBar.Size = new System.Drawing.Size(771, 25);
			// 
			// DocPanel
			// 
			this.DocPanel.Size = new System.Drawing.Size(771, 502);
			// 
			// LordalinForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(771, 552);
			this.Name = "LordalinForm";
			this.Text = "LordalinForm";
			((System.ComponentModel.ISupportInitialize)(this.ToolBar)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
