namespace Torlafen.FleetMgr
{
    partial class FPrintPreview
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource2 = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource3 = new Microsoft.Reporting.WinForms.ReportDataSource();
            this.okCancelLogo1 = new Torlafen.CommonComp.OkCancelLogo();
            this.PrnViewer = new Microsoft.Reporting.WinForms.ReportViewer();
            this.SuspendLayout();
            // 
            // okCancelLogo1
            // 
            this.okCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.okCancelLogo1.Location = new System.Drawing.Point(0, 832);
            this.okCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
            this.okCancelLogo1.Name = "okCancelLogo1";
            this.okCancelLogo1.Size = new System.Drawing.Size(745, 48);
            this.okCancelLogo1.TabIndex = 0;
            this.okCancelLogo1.ClickOk += new Torlafen.CommonComp.OkCancelLogo.EventHandler(this.okCancelLogo1_ClickOk);
            // 
            // PrnViewer
            // 
            this.PrnViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            reportDataSource2.Name = "DataSet1_ParamTable";
            reportDataSource2.Value = null;
            reportDataSource3.Name = "DataSet1_HeadTable";
            reportDataSource3.Value = null;
            this.PrnViewer.LocalReport.DataSources.Add(reportDataSource2);
            this.PrnViewer.LocalReport.DataSources.Add(reportDataSource3);
            this.PrnViewer.LocalReport.ReportEmbeddedResource = "Schema1.Report1.rdlc";
            this.PrnViewer.LocalReport.EnableHyperlinks = true;
            this.PrnViewer.Location = new System.Drawing.Point(0, 0);
            this.PrnViewer.Name = "PrnViewer";
            this.PrnViewer.ShowBackButton = false;
            this.PrnViewer.ShowDocumentMapButton = false;
            this.PrnViewer.ShowExportButton = false;
            this.PrnViewer.ShowFindControls = false;
            this.PrnViewer.ShowPromptAreaButton = false;
            this.PrnViewer.ShowStopButton = false;
            this.PrnViewer.Size = new System.Drawing.Size(745, 832);
            this.PrnViewer.TabIndex = 1;
            // 
            // FPrintPreview
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(745, 880);
            this.Controls.Add(this.PrnViewer);
            this.Controls.Add(this.okCancelLogo1);
            this.Name = "FPrintPreview";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Podgląd wydruku";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.ResumeLayout(false);

        }

        #endregion

        private Torlafen.CommonComp.OkCancelLogo okCancelLogo1;
        private Microsoft.Reporting.WinForms.ReportViewer PrnViewer;
    }
}
