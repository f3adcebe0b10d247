namespace Torlafen.UserReports
{
    partial class Evnerex1Table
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
            this.components = new System.ComponentModel.Container();
            this.Evnerex1Head = new Torlafen.Reports.RepHeader();
            this.TableView = new Torlafen.CommonComp.BrwsTableDs(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.TableView)).BeginInit();
            this.SuspendLayout();
            // 
            // Evnerex1Head
            // 
            this.Evnerex1Head.BackColor = System.Drawing.Color.White;
            this.Evnerex1Head.Dock = System.Windows.Forms.DockStyle.Top;
            this.Evnerex1Head.Location = new System.Drawing.Point(0, 0);
            this.Evnerex1Head.MainDescName = "Pojazd";
            this.Evnerex1Head.Name = "Evnerex1Head";
            this.Evnerex1Head.Size = new System.Drawing.Size(561, 79);
            this.Evnerex1Head.TabIndex = 5;
            // 
            // TableView
            // 
            this.TableView.AlternatingRowColor = System.Drawing.Color.WhiteSmoke;
            this.TableView.BackSummary = System.Drawing.Color.Beige;
            this.TableView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TableView.FontSummary = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.TableView.ForeSummary = System.Drawing.SystemColors.WindowText;
            this.TableView.FullRowSelect = true;
            this.TableView.GridLines = XPTable.Models.GridLines.Both;
            this.TableView.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.TableView.IndexCol = -1;
            this.TableView.IndexNameCol = null;
            this.TableView.Location = new System.Drawing.Point(0, 79);
            this.TableView.Name = "TableView";
            this.TableView.NoItemsText = "";
            this.TableView.ShowSummary = true;
            this.TableView.Size = new System.Drawing.Size(561, 475);
            this.TableView.SortedColumnBackColor = System.Drawing.Color.Transparent;
            this.TableView.TabIndex = 6;
            this.TableView.Text = "brwsTableDs1";
            // 
            // Evnerex1Table
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(561, 554);
            this.Controls.Add(this.TableView);
            this.Controls.Add(this.Evnerex1Head);
            this.DoubleBuffered = true;
            this.Name = "Evnerex1Table";
            ((System.ComponentModel.ISupportInitialize)(this.TableView)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private Torlafen.Reports.RepHeader Evnerex1Head;
        private Torlafen.CommonComp.BrwsTableDs TableView;
    }
}
