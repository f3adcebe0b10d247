namespace Torlafen.UserReports
{
  partial class EppPoForm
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

    private void InitializeComponent()
    {
      ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).BeginInit();
      this.SuspendLayout();
      // 
      // ReportStatus
      // 
      this.ReportStatus.Size = new System.Drawing.Size(765, 25);
      // 
      // BItemChart
      // 
      this.BItemChart.Visible = false;
      // 
      // BItemHelp
      // 
      this.BItemHelp.BeginGroup = true;
      this.BItemHelp.Click += new System.EventHandler(this.BItemHelp_Click);
      // 
      // EppPoForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(765, 552);
      this.Name = "EppPoForm";
      this.Text = "EppPoForm";
      ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).EndInit();
      this.ResumeLayout(false);
    }
  }
}
