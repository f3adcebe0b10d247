namespace Torlafen.Reports
{
    partial class RtrPrTable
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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MIReport1 = new System.Windows.Forms.ToolStripMenuItem();
            this.MIReport2 = new System.Windows.Forms.ToolStripMenuItem();
            this.MIReport3 = new System.Windows.Forms.ToolStripMenuItem();
            this.MIReport4 = new System.Windows.Forms.ToolStripMenuItem();
            this.Grid = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.RtrPrHead = new RepHeader();
            this.ColCar = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColOwnerName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.VehiclesCountCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColKm = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColStopTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColRoutesCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColRoutesTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColWorkStart = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColWorkStop = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MIReport1,
            this.MIReport2,
            this.MIReport3,
            this.MIReport4});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(119, 92);
            // 
            // MIReport1
            // 
            this.MIReport1.Name = "MIReport1";
            this.MIReport1.Size = new System.Drawing.Size(118, 22);
            this.MIReport1.Text = "Raport 1";
            // 
            // MIReport2
            // 
            this.MIReport2.Name = "MIReport2";
            this.MIReport2.Size = new System.Drawing.Size(118, 22);
            this.MIReport2.Text = "Raport 2";
            // 
            // MIReport3
            // 
            this.MIReport3.Name = "MIReport3";
            this.MIReport3.Size = new System.Drawing.Size(118, 22);
            this.MIReport3.Text = "Raport 3";
            // 
            // MIReport4
            // 
            this.MIReport4.Name = "MIReport4";
            this.MIReport4.Size = new System.Drawing.Size(118, 22);
            this.MIReport4.Text = "Raport 4";
            // 
            // Grid
            // 
            this.Grid.AllowUserToAddRows = false;
            this.Grid.AllowUserToDeleteRows = false;
            this.Grid.AllowUserToResizeRows = false;
            this.Grid.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.Green;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.Grid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.Grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.Grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColCar,
            this.ColOwnerName,
            this.VehiclesCountCol,
            this.ColKm,
            this.ColStopTime,
            this.ColRoutesCount,
            this.ColRoutesTime,
            this.ColWorkStart,
            this.ColWorkStop});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.Green;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.Grid.DefaultCellStyle = dataGridViewCellStyle2;
            this.Grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Grid.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(215)))), ((int)(((byte)(229)))));
            this.Grid.HighlightSelectedColumnHeaders = false;
            this.Grid.Location = new System.Drawing.Point(0, 26);
            this.Grid.MultiSelect = false;
            this.Grid.Name = "Grid";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.Green;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.Grid.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.Grid.RowHeadersVisible = false;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.Green;
            this.Grid.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.Grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.Grid.ShowCellToolTips = false;
            this.Grid.ShowEditingIcon = false;
            this.Grid.ShowRowErrors = false;
            this.Grid.Size = new System.Drawing.Size(935, 510);
            this.Grid.TabIndex = 6;
            this.Grid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.Grid_CellDoubleClick);
            this.Grid.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.Grid_CellPainting);
            this.Grid.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.Grid_ColumnHeaderMouseClick);
            // 
            // RtrPrHead
            // 
            this.RtrPrHead.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.RtrPrHead.BackColor = System.Drawing.Color.White;
            this.RtrPrHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.RtrPrHead.Location = new System.Drawing.Point(0, 0);
            this.RtrPrHead.MainDescName = "Jednostka";
            this.RtrPrHead.MinimumSize = new System.Drawing.Size(596, 26);
            this.RtrPrHead.Name = "RtrPrHead";
            this.RtrPrHead.ReportTitle = null;
            this.RtrPrHead.Size = new System.Drawing.Size(935, 26);
            this.RtrPrHead.TabIndex = 5;
            // 
            // ColCar
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.ColCar.DefaultCellStyle = dataGridViewCellStyle5;
            this.ColCar.Frozen = true;
            this.ColCar.HeaderText = "";
            this.ColCar.Name = "ColCar";
            this.ColCar.ReadOnly = true;
            this.ColCar.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColCar.Width = 140;
            // 
            // ColOwnerName
            // 
            this.ColOwnerName.HeaderText = "Jednostka organizacyjna";
            this.ColOwnerName.Name = "ColOwnerName";
            this.ColOwnerName.ReadOnly = true;
            this.ColOwnerName.Width = 140;
            // 
            // VehiclesCountCol
            // 
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.VehiclesCountCol.DefaultCellStyle = dataGridViewCellStyle6;
            this.VehiclesCountCol.HeaderText = "Liczba pojazdów";
            this.VehiclesCountCol.Name = "VehiclesCountCol";
            this.VehiclesCountCol.ReadOnly = true;
            this.VehiclesCountCol.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.VehiclesCountCol.Width = 80;
            // 
            // ColKm
            // 
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle7.Format = "F1";
            this.ColKm.DefaultCellStyle = dataGridViewCellStyle7;
            this.ColKm.HeaderText = "Ilość przejechanych kilometrów";
            this.ColKm.Name = "ColKm";
            this.ColKm.ReadOnly = true;
            this.ColKm.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // ColStopTime
            // 
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ColStopTime.DefaultCellStyle = dataGridViewCellStyle8;
            this.ColStopTime.HeaderText = "Czas postojów";
            this.ColStopTime.Name = "ColStopTime";
            this.ColStopTime.ReadOnly = true;
            this.ColStopTime.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColStopTime.Width = 80;
            // 
            // ColRoutesCount
            // 
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ColRoutesCount.DefaultCellStyle = dataGridViewCellStyle9;
            this.ColRoutesCount.HeaderText = "Liczba tras";
            this.ColRoutesCount.Name = "ColRoutesCount";
            this.ColRoutesCount.ReadOnly = true;
            this.ColRoutesCount.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColRoutesCount.Width = 70;
            // 
            // ColRoutesTime
            // 
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ColRoutesTime.DefaultCellStyle = dataGridViewCellStyle10;
            this.ColRoutesTime.HeaderText = "Czas tras";
            this.ColRoutesTime.Name = "ColRoutesTime";
            this.ColRoutesTime.ReadOnly = true;
            this.ColRoutesTime.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColRoutesTime.Width = 80;
            // 
            // ColWorkStart
            // 
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ColWorkStart.DefaultCellStyle = dataGridViewCellStyle11;
            this.ColWorkStart.HeaderText = "Początek pracy";
            this.ColWorkStart.Name = "ColWorkStart";
            this.ColWorkStart.ReadOnly = true;
            this.ColWorkStart.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColWorkStart.Width = 140;
            // 
            // ColWorkStop
            // 
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ColWorkStop.DefaultCellStyle = dataGridViewCellStyle12;
            this.ColWorkStop.HeaderText = "Koniec pracy";
            this.ColWorkStop.Name = "ColWorkStop";
            this.ColWorkStop.ReadOnly = true;
            this.ColWorkStop.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColWorkStop.Width = 140;
            // 
            // RtrPrTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(935, 536);
            this.Controls.Add(this.Grid);
            this.Controls.Add(this.RtrPrHead);
            this.DoubleBuffered = true;
            this.Name = "RtrPrTable";
            this.Text = "RtrPrTable";
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private RepHeader RtrPrHead;
        private DevComponents.DotNetBar.Controls.DataGridViewX Grid;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem MIReport1;
        private System.Windows.Forms.ToolStripMenuItem MIReport2;
        private System.Windows.Forms.ToolStripMenuItem MIReport3;
        private System.Windows.Forms.ToolStripMenuItem MIReport4;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColCar;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColOwnerName;
        private System.Windows.Forms.DataGridViewTextBoxColumn VehiclesCountCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColKm;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColStopTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColRoutesCount;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColRoutesTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColWorkStart;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColWorkStop;
    }
}
