namespace Torlafen.Reports
{
    partial class Rco2PoTable
    {
        /// <summary>
        /// Wymagana zmienna projektanta.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Wyczyść wszystkie używane zasoby.
        /// </summary>
        /// <param name="disposing">prawda, jeżeli zarządzane zasoby powinny zostać zlikwidowane; Fałsz w przeciwnym wypadku.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Kod generowany przez Projektanta składników

        /// <summary>
        /// Wymagana metoda obsługi projektanta — nie należy modyfikować
        /// zawartość tej metody z edytorem kodu.
        /// </summary>
        private void InitializeComponent()
        {
			this.Rco2PoHead = new Torlafen.Reports.RepHeader();
			this.EmbeddedReportViewer1 = new Torlafen.CommonComp.EmbeddedReportViewer();
			this.SuspendLayout();
			// 
			// Rco2PoHead
			// 
			this.Rco2PoHead.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.Rco2PoHead.BackColor = System.Drawing.Color.White;
			this.Rco2PoHead.Dock = System.Windows.Forms.DockStyle.Top;
			this.Rco2PoHead.Location = new System.Drawing.Point(0, 0);
			this.Rco2PoHead.MainDescName = "Jednostka";
			this.Rco2PoHead.MinimumSize = new System.Drawing.Size(596, 25);
			this.Rco2PoHead.Name = "Rco2PoHead";
			this.Rco2PoHead.ReportTitle = null;
			this.Rco2PoHead.Size = new System.Drawing.Size(1051, 26);
			this.Rco2PoHead.TabIndex = 5;
			// 
			// EmbeddedReportViewer1
			// 
			this.EmbeddedReportViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.EmbeddedReportViewer1.Location = new System.Drawing.Point(0, 26);
			this.EmbeddedReportViewer1.Name = "EmbeddedReportViewer1";
			this.EmbeddedReportViewer1.Size = new System.Drawing.Size(1051, 500);
			this.EmbeddedReportViewer1.TabIndex = 6;
			// 
			// Rco2PoTable
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1051, 526);
			this.Controls.Add(this.EmbeddedReportViewer1);
			this.Controls.Add(this.Rco2PoHead);
			this.DoubleBuffered = true;
			this.Name = "Rco2PoTable";
			this.Text = "Rco2PoTable";
			this.ResumeLayout(false);

        }

        #endregion
		
		private Torlafen.CommonComp.EmbeddedReportViewer EmbeddedReportViewer1;
	}
}
