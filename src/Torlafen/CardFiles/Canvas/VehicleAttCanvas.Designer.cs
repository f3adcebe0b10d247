namespace Torlafen.CardFiles.Canvas
{
  partial class VehicleAttCanvas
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

    #region Component Designer generated code

    private void InitializeComponent()
    {
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
      this.GridAtt = new DevComponents.DotNetBar.Controls.DataGridViewX();
      this.ColIcon = new System.Windows.Forms.DataGridViewImageColumn();
      this.ColNameAtt = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColDateAtt = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColFilesize = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColDeleteAttBtn = new DevComponents.DotNetBar.Controls.DataGridViewButtonXColumn();
      this.ColSaveAtt = new DevComponents.DotNetBar.Controls.DataGridViewButtonXColumn();
      this.panel1 = new System.Windows.Forms.Panel();
      this.BtnAttAdd = new System.Windows.Forms.Button();
      this.AttFileDlg = new System.Windows.Forms.OpenFileDialog();
      this.AttSaveDlg = new System.Windows.Forms.SaveFileDialog();
      ((System.ComponentModel.ISupportInitialize)(this.GridAtt)).BeginInit();
      this.panel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // GridAtt
      // 
      this.GridAtt.AllowUserToAddRows = false;
      this.GridAtt.AllowUserToDeleteRows = false;
      this.GridAtt.AllowUserToOrderColumns = true;
      this.GridAtt.AllowUserToResizeRows = false;
      this.GridAtt.BackgroundColor = System.Drawing.Color.FromArgb(225, 225, 225);
      this.GridAtt.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.GridAtt.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
      this.GridAtt.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
      dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      dataGridViewCellStyle1.BackColor = System.Drawing.Color.Cyan;
      dataGridViewCellStyle1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
      dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
      dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
      dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
      this.GridAtt.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
      this.GridAtt.ColumnHeadersHeight = 30;
      this.GridAtt.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColIcon,
            this.ColNameAtt,
            this.ColDateAtt,
            this.ColFilesize,
            this.ColDeleteAttBtn,
            this.ColSaveAtt});
      dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
      dataGridViewCellStyle2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
      dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
      dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.ControlText;
      dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
      this.GridAtt.DefaultCellStyle = dataGridViewCellStyle2;
      this.GridAtt.Dock = System.Windows.Forms.DockStyle.Fill;
      this.GridAtt.EnableHeadersVisualStyles = false;
      this.GridAtt.GridColor = System.Drawing.Color.FromArgb(225, 225, 225);
      this.GridAtt.Location = new System.Drawing.Point(0, 29);
      this.GridAtt.MultiSelect = false;
      this.GridAtt.Name = "GridAtt";
      this.GridAtt.ReadOnly = true;
      this.GridAtt.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
      this.GridAtt.RowHeadersVisible = false;
      this.GridAtt.RowHeadersWidth = 50;
      this.GridAtt.RowTemplate.DefaultCellStyle.BackColor = System.Drawing.SystemColors.Control;
      this.GridAtt.RowTemplate.Height = 25;
      this.GridAtt.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
      this.GridAtt.Size = new System.Drawing.Size(966, 488);
      this.GridAtt.TabIndex = 2;
      this.GridAtt.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.GridAtt_CellContentClick);
      this.GridAtt.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.GridAtt_CellPainting);
      this.GridAtt.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.GridAtt_ColumnHeaderMouseClick);
      // 
      // ColIcon
      // 
      this.ColIcon.HeaderText = "";
      this.ColIcon.Name = "ColIcon";
      this.ColIcon.ReadOnly = true;
      this.ColIcon.Width = 40;
      // 
      // ColNameAtt
      // 
      this.ColNameAtt.HeaderText = "Nazwa pliku";
      this.ColNameAtt.Name = "ColNameAtt";
      this.ColNameAtt.ReadOnly = true;
      this.ColNameAtt.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
      this.ColNameAtt.Width = 200;
      // 
      // ColDateAtt
      // 
      this.ColDateAtt.HeaderText = "Data dodania";
      this.ColDateAtt.Name = "ColDateAtt";
      this.ColDateAtt.ReadOnly = true;
      this.ColDateAtt.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
      this.ColDateAtt.Width = 120;
      // 
      // ColFilesize
      // 
      dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
      this.ColFilesize.DefaultCellStyle = dataGridViewCellStyle3;
      this.ColFilesize.HeaderText = "Rozmiar";
      this.ColFilesize.Name = "ColFilesize";
      this.ColFilesize.ReadOnly = true;
      this.ColFilesize.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
      this.ColFilesize.Width = 80;
      // 
      // ColDeleteAttBtn
      // 
      this.ColDeleteAttBtn.HeaderText = "";
      this.ColDeleteAttBtn.MinimumWidth = 30;
      this.ColDeleteAttBtn.Name = "ColDeleteAttBtn";
      this.ColDeleteAttBtn.ReadOnly = true;
      this.ColDeleteAttBtn.Text = null;
      this.ColDeleteAttBtn.Width = 30;
      // 
      // ColSaveAtt
      // 
      this.ColSaveAtt.HeaderText = "";
      this.ColSaveAtt.MinimumWidth = 30;
      this.ColSaveAtt.Name = "ColSaveAtt";
      this.ColSaveAtt.ReadOnly = true;
      this.ColSaveAtt.Text = null;
      this.ColSaveAtt.Width = 30;
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.BtnAttAdd);
      this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
      this.panel1.Location = new System.Drawing.Point(0, 0);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(966, 29);
      this.panel1.TabIndex = 3;
      // 
      // BtnAttAdd
      // 
      this.BtnAttAdd.Image = global::Torlafen.CardFiles.Properties.Resources.UserEdit16;
      this.BtnAttAdd.Location = new System.Drawing.Point(5, 3);
      this.BtnAttAdd.Name = "BtnAttAdd";
      this.BtnAttAdd.Size = new System.Drawing.Size(26, 21);
      this.BtnAttAdd.TabIndex = 0;
      this.BtnAttAdd.UseVisualStyleBackColor = true;
      this.BtnAttAdd.Click += new System.EventHandler(this.BtnAttAdd_Click);
      // 
      // AttFileDlg
      // 
      this.AttFileDlg.Filter = "AllFiles|";
      this.AttFileDlg.Title = "Wybierz plik";
      // 
      // VehicleAttCanvas
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.FromArgb(225, 225, 225);
      this.Controls.Add(this.GridAtt);
      this.Controls.Add(this.panel1);
      this.Name = "VehicleAttCanvas";
      this.Size = new System.Drawing.Size(966, 517);
      ((System.ComponentModel.ISupportInitialize)(this.GridAtt)).EndInit();
      this.panel1.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion

    private DevComponents.DotNetBar.Controls.DataGridViewX GridAtt;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Button BtnAttAdd;
    private System.Windows.Forms.OpenFileDialog AttFileDlg;
    private System.Windows.Forms.SaveFileDialog AttSaveDlg;
    private System.Windows.Forms.DataGridViewImageColumn ColIcon;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColNameAtt;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColDateAtt;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColFilesize;
    private DevComponents.DotNetBar.Controls.DataGridViewButtonXColumn ColDeleteAttBtn;
    private DevComponents.DotNetBar.Controls.DataGridViewButtonXColumn ColSaveAtt;
  }
}
