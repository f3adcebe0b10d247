namespace Torlafen.Reports
{
    partial class RokPooTable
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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            this.RokPooHead = new Torlafen.Reports.RepHeader();
            this.Grid = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.ColArea = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColDayOfWeek = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColFirstEntryDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColLastDepartureDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColDiffTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColVisitDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColStopDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MItemRokSp = new System.Windows.Forms.ToolStripMenuItem();
            this.MItemRscpKpo = new System.Windows.Forms.ToolStripMenuItem();
            this.MItemRslotPo = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
            this.MenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // RokPooHead
            // 
            this.RokPooHead.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.RokPooHead.BackColor = System.Drawing.Color.White;
            this.RokPooHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.RokPooHead.Location = new System.Drawing.Point(0, 0);
            this.RokPooHead.MainDescName = "Jednostka";
            this.RokPooHead.Margin = new System.Windows.Forms.Padding(5);
            this.RokPooHead.Name = "RokPooHead";
            this.RokPooHead.ReportTitle = null;
            this.RokPooHead.Size = new System.Drawing.Size(677, 26);
            this.RokPooHead.TabIndex = 7;
            // 
            // Grid
            // 
            this.Grid.AllowUserToAddRows = false;
            this.Grid.AllowUserToDeleteRows = false;
            this.Grid.AllowUserToResizeRows = false;
            this.Grid.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.Green;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.Grid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.Grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.Grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColArea,
            this.ColDayOfWeek,
            this.ColDate,
            this.ColFirstEntryDate,
            this.ColLastDepartureDate,
            this.ColDiffTime,
            this.ColVisitDate,
            this.ColStopDate});
            this.Grid.ContextMenuStrip = this.MenuStrip;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.Green;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.Grid.DefaultCellStyle = dataGridViewCellStyle2;
            this.Grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Grid.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(215)))), ((int)(((byte)(229)))));
            this.Grid.HighlightSelectedColumnHeaders = false;
            this.Grid.Location = new System.Drawing.Point(0, 26);
            this.Grid.Margin = new System.Windows.Forms.Padding(4);
            this.Grid.MultiSelect = false;
            this.Grid.Name = "Grid";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.Green;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.Grid.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.Grid.RowHeadersVisible = false;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.Green;
            this.Grid.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.Grid.RowTemplate.Height = 20;
            this.Grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.Grid.ShowCellToolTips = false;
            this.Grid.ShowEditingIcon = false;
            this.Grid.ShowRowErrors = false;
            this.Grid.Size = new System.Drawing.Size(677, 308);
            this.Grid.TabIndex = 8;
            this.Grid.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.Grid_ColumnHeaderMouseClick);
            this.Grid.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.Grid_MouseDoubleClick);
            // 
            // ColArea
            // 
            this.ColArea.FillWeight = 250F;
            this.ColArea.Frozen = true;
            this.ColArea.HeaderText = "Obszar";
            this.ColArea.Name = "ColArea";
            this.ColArea.ReadOnly = true;
            this.ColArea.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColArea.Width = 250;
            // 
            // ColDayOfWeek
            // 
            this.ColDayOfWeek.Frozen = true;
            this.ColDayOfWeek.HeaderText = "Dzień tygodnia";
            this.ColDayOfWeek.Name = "ColDayOfWeek";
            this.ColDayOfWeek.ReadOnly = true;
            this.ColDayOfWeek.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // ColDate
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.ColDate.DefaultCellStyle = dataGridViewCellStyle5;
            this.ColDate.Frozen = true;
            this.ColDate.HeaderText = "Data";
            this.ColDate.Name = "ColDate";
            this.ColDate.ReadOnly = true;
            this.ColDate.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColDate.Width = 120;
            // 
            // ColFirstEntryDate
            // 
            this.ColFirstEntryDate.Frozen = true;
            this.ColFirstEntryDate.HeaderText = "Czas pierwszego wjazdu";
            this.ColFirstEntryDate.Name = "ColFirstEntryDate";
            this.ColFirstEntryDate.ReadOnly = true;
            this.ColFirstEntryDate.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // ColLastDepartureDate
            // 
            this.ColLastDepartureDate.Frozen = true;
            this.ColLastDepartureDate.HeaderText = "Czas ostatniego wyjazdu";
            this.ColLastDepartureDate.Name = "ColLastDepartureDate";
            this.ColLastDepartureDate.ReadOnly = true;
            this.ColLastDepartureDate.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // ColDiffTime
            // 
            this.ColDiffTime.Frozen = true;
            this.ColDiffTime.HeaderText = "Różnica czasu";
            this.ColDiffTime.Name = "ColDiffTime";
            this.ColDiffTime.ReadOnly = true;
            this.ColDiffTime.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // ColVisitDate
            // 
            this.ColVisitDate.Frozen = true;
            this.ColVisitDate.HeaderText = "Czas pobytu";
            this.ColVisitDate.Name = "ColVisitDate";
            this.ColVisitDate.ReadOnly = true;
            this.ColVisitDate.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // ColStopDate
            // 
            this.ColStopDate.Frozen = true;
            this.ColStopDate.HeaderText = "Czas postoju";
            this.ColStopDate.Name = "ColStopDate";
            this.ColStopDate.ReadOnly = true;
            this.ColStopDate.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // MenuStrip
            // 
            this.MenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MItemRokSp,
            this.MItemRscpKpo,
            this.MItemRslotPo});
            this.MenuStrip.Name = "MenuStrip";
            this.MenuStrip.Size = new System.Drawing.Size(236, 70);
            // 
            // MItemRokSp
            // 
            this.MItemRokSp.Name = "MItemRokSp";
            this.MItemRokSp.Size = new System.Drawing.Size(235, 22);
            this.MItemRokSp.Tag = "";
            this.MItemRokSp.Text = "Szczegóły odwiedzin obszarów";
            // 
            // MItemRscpKpo
            // 
            this.MItemRscpKpo.Name = "MItemRscpKpo";
            this.MItemRscpKpo.Size = new System.Drawing.Size(235, 22);
            this.MItemRscpKpo.Text = "Praca dzienna pojazdu";
            // 
            // MItemRslotPo
            // 
            this.MItemRslotPo.Name = "MItemRslotPo";
            this.MItemRslotPo.Size = new System.Drawing.Size(235, 22);
            this.MItemRslotPo.Text = "Odcinki tras dla pojazdu";
            // 
            // RokPooTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(677, 334);
            this.Controls.Add(this.Grid);
            this.Controls.Add(this.RokPooHead);
            this.DoubleBuffered = true;
            this.Name = "RokPooTable";
            this.Text = "RokPooTable";
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
            this.MenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Torlafen.Reports.RepHeader RokPooHead;
        private DevComponents.DotNetBar.Controls.DataGridViewX Grid;
        private System.Windows.Forms.ContextMenuStrip MenuStrip;
        private System.Windows.Forms.ToolStripMenuItem MItemRokSp;
        private System.Windows.Forms.ToolStripMenuItem MItemRscpKpo;
        private System.Windows.Forms.ToolStripMenuItem MItemRslotPo;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColArea;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColDayOfWeek;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColFirstEntryDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColLastDepartureDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColDiffTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColVisitDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColStopDate;

    }
}
