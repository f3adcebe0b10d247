namespace Torlafen.UserReports
{
  partial class RlokzdPoForm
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
      this.SuspendLayout();
      // 
      // ReportStatus
      // 
      this.ReportStatus.Size = new System.Drawing.Size(757, 25);
      // 
      // DocPanel
      // 
      this.DocPanel.Size = new System.Drawing.Size(757, 502);
      // 
      // RlokzdPoForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(757, 552);
      this.Name = "RlokzdPoForm";
      this.Text = "RlokzdPoForm";
      this.ResumeLayout(false);
    }

    #endregion
  }
}
