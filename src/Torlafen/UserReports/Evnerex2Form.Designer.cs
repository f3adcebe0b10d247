namespace Torlafen.UserReports
{
    partial class Evnerex2Form
    {
        /// <summary>
        /// Kontener komponentów
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Zwolnienie zasobów
        /// </summary>
        /// <param name="disposing">Czy zwalniać zasoby zarządzane?</param>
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
            this.ReportStatus.Size = new System.Drawing.Size(754, 25);
            // 
            // DocPanel
            // 
            this.DocPanel.Size = new System.Drawing.Size(754, 502);
            // 
            // Evnerex2Form
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(754, 552);
            this.Name = "Evnerex2Form";
            this.Text = "Evnerex2Form";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
