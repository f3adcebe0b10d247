namespace Torlafen.Analisys
{
    partial class AvFuelPoTable
    {
        private System.ComponentModel.IContainer components;
        private Torlafen.Reports.RepHeader AvFuelPoHead;
        private Torlafen.CommonComp.BrwsTableDs TableView;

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
            this.components = new System.ComponentModel.Container();
            this.AvFuelPoHead = new Torlafen.Reports.RepHeader();
            this.TableView = new Torlafen.CommonComp.BrwsTableDs(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.TableView)).BeginInit();
            this.SuspendLayout();
            // 
            // AvFuelPoHead
            // 
            this.AvFuelPoHead.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.AvFuelPoHead.BackColor = System.Drawing.Color.White;
            this.AvFuelPoHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.AvFuelPoHead.Location = new System.Drawing.Point(0, 0);
            this.AvFuelPoHead.MainDescName = "Jednostka";
            this.AvFuelPoHead.MinimumSize = new System.Drawing.Size(596, 35);
            this.AvFuelPoHead.Name = "AvFuelPoHead";
            this.AvFuelPoHead.Size = new System.Drawing.Size(596, 79);
            this.AvFuelPoHead.TabIndex = 5;
            // 
            // TableView
            // 
            this.TableView.AlternatingRowColor = System.Drawing.Color.WhiteSmoke;
            this.TableView.BackSummary = System.Drawing.Color.Gold;
            this.TableView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TableView.FontSummary = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.TableView.ForeSummary = System.Drawing.Color.Maroon;
            this.TableView.FullRowSelect = true;
            this.TableView.GridLines = XPTable.Models.GridLines.Both;
            this.TableView.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.TableView.IndexCol = -1;
            this.TableView.IndexNameCol = null;
            this.TableView.Location = new System.Drawing.Point(0, 79);
            this.TableView.Name = "TableView";
            this.TableView.NoItemsText = "";
            this.TableView.ShowSummary = true;
            this.TableView.Size = new System.Drawing.Size(562, 519);
            this.TableView.SortedColumnBackColor = System.Drawing.Color.Transparent;
            this.TableView.TabIndex = 6;
            this.TableView.Text = "brwsTableDs1";
            // 
            // AvFuelPoTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(562, 598);
            this.Controls.Add(this.TableView);
            this.Controls.Add(this.AvFuelPoHead);
            this.DoubleBuffered = true;
            this.Name = "AvFuelPoTable";
            this.Text = "AvFuelPoTable";
            ((System.ComponentModel.ISupportInitialize)(this.TableView)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
