namespace Torlafen.GpsReports
{
    partial class RztZzPoTable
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
        /// Metoda wymagana do obsługi projektanta — nie należy modyfikować
        /// jej zawartości w edytorze kodu.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.reportHeader = new Torlafen.Reports.RepHeader();
            this.tableView = new Torlafen.CommonComp.BrwsTableDs(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.tableView)).BeginInit();
            this.SuspendLayout();
            // 
            // reportHeader
            // 
            this.reportHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(250)))), ((int)(((byte)(255)))));
            this.reportHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.reportHeader.Location = new System.Drawing.Point(0, 0);
            this.reportHeader.MainDescName = "Jednostka";
            this.reportHeader.Name = "reportHeader";
            this.reportHeader.ReportTitle = null;
            this.reportHeader.Size = new System.Drawing.Size(563, 26);
            this.reportHeader.TabIndex = 5;
            // 
            // tableView
            // 
            this.tableView.AlternatingRowColor = System.Drawing.Color.WhiteSmoke;
            this.tableView.BackSummary = System.Drawing.Color.Yellow;
            this.tableView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableView.EnableToolTips = true;
            this.tableView.FontSummary = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.tableView.ForeSummary = System.Drawing.Color.Maroon;
            this.tableView.FullRowSelect = true;
            this.tableView.GridLines = XPTable.Models.GridLines.Both;
            this.tableView.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.tableView.IndexCol = -1;
            this.tableView.IndexNameCol = null;
            this.tableView.Location = new System.Drawing.Point(0, 26);
            this.tableView.MultiSelect = true;
            this.tableView.Name = "tableView";
            this.tableView.NoItemsText = "";
            this.tableView.ShowSummary = true;
            this.tableView.Size = new System.Drawing.Size(563, 572);
            this.tableView.SortedColumnBackColor = System.Drawing.Color.Transparent;
            this.tableView.TabIndex = 6;
            this.tableView.Text = "brwsTableDs1";
            this.tableView.ToolTipInitialDelay = 100;
            this.tableView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TableView_KeyDown);
            // 
            // RztZzPoTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(563, 598);
            this.Controls.Add(this.tableView);
            this.Controls.Add(this.reportHeader);
            this.DoubleBuffered = true;
            this.Name = "RztZzPoTable";
            this.Text = "RztZzPoTable";
            ((System.ComponentModel.ISupportInitialize)(this.tableView)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Torlafen.Reports.RepHeader reportHeader;
        private Torlafen.CommonComp.BrwsTableDs tableView;
    }
}
