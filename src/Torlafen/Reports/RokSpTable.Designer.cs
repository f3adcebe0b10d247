namespace Torlafen.Reports
{
  partial class RokSpTable
  {
    private System.ComponentModel.IContainer components;

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.RokSpHead = new RepHeader();
      this.TableView = new Torlafen.CommonComp.BrwsTableDs(this.components);
      ((System.ComponentModel.ISupportInitialize)(this.TableView)).BeginInit();
      this.SuspendLayout();
      // 
      // RokSpHead
      // 
      this.RokSpHead.BackColor = System.Drawing.Color.White;
      this.RokSpHead.Dock = System.Windows.Forms.DockStyle.Top;
      this.RokSpHead.Location = new System.Drawing.Point(0, 0);
      this.RokSpHead.MainDescName = "Jednostka";
      this.RokSpHead.Name = "RokSpHead";
      this.RokSpHead.Size = new System.Drawing.Size(564, 79);
      this.RokSpHead.TabIndex = 5;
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
      this.TableView.Size = new System.Drawing.Size(564, 519);
      this.TableView.SortedColumnBackColor = System.Drawing.Color.Transparent;
      this.TableView.TabIndex = 6;
      this.TableView.Text = "brwsTableDs1";
      // 
      // RokSpTable
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(564, 598);
      this.Controls.Add(this.TableView);
      this.Controls.Add(this.RokSpHead);
      this.DoubleBuffered = true;
      this.Name = "RokSpTable";
      this.Text = "RokSpTable";
      ((System.ComponentModel.ISupportInitialize)(this.TableView)).EndInit();
      this.ResumeLayout(false);
    }

    private RepHeader RokSpHead;
    private Torlafen.CommonComp.BrwsTableDs TableView;
  }
}
