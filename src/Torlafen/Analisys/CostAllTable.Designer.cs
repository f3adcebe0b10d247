namespace Torlafen.Analisys
{
    partial class CostAllTable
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle16 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle17 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle18 = new System.Windows.Forms.DataGridViewCellStyle();
            this.CostAllHead = new Torlafen.Reports.RepHeader();
            this.Grid = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.ColumnCar = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnFuel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnServis = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnExpl = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnInsurance = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnInspection = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnLeasing = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnViatool = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnSalary = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnOther = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnSum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnProgressBar = new DevComponents.DotNetBar.Controls.DataGridViewProgressBarXColumn();
            this.ColumnKm = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column1kmCost = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnHCnt = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column1HCost = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MIReport1 = new System.Windows.Forms.ToolStripMenuItem();
            this.MIReport2 = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // CostAllHead
            // 
            this.CostAllHead.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CostAllHead.BackColor = System.Drawing.Color.White;
            this.CostAllHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.CostAllHead.Location = new System.Drawing.Point(0, 0);
            this.CostAllHead.MainDescName = "Jednostka";
            this.CostAllHead.MinimumSize = new System.Drawing.Size(596, 35);
            this.CostAllHead.Name = "CostAllHead";
            this.CostAllHead.Size = new System.Drawing.Size(1469, 35);
            this.CostAllHead.TabIndex = 5;
            // 
            // Grid
            // 
            this.Grid.AllowUserToAddRows = false;
            this.Grid.AllowUserToDeleteRows = false;
            this.Grid.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.Green;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.Grid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.Grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.Grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnCar,
            this.ColumnFuel,
            this.ColumnServis,
            this.ColumnExpl,
            this.ColumnInsurance,
            this.ColumnInspection,
            this.ColumnLeasing,
            this.ColumnViatool,
            this.ColumnSalary,
            this.ColumnOther,
            this.ColumnSum,
            this.ColumnProgressBar,
            this.ColumnKm,
            this.Column1kmCost,
            this.ColumnHCnt,
            this.Column1HCost});
            this.Grid.ContextMenuStrip = this.contextMenuStrip1;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.Green;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.Grid.DefaultCellStyle = dataGridViewCellStyle2;
            this.Grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Grid.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(215)))), ((int)(((byte)(229)))));
            this.Grid.HighlightSelectedColumnHeaders = false;
            this.Grid.Location = new System.Drawing.Point(0, 35);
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
            this.Grid.Size = new System.Drawing.Size(1469, 381);
            this.Grid.TabIndex = 6;
            this.Grid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.Grid_CellDoubleClick);
            this.Grid.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.Grid_ColumnHeaderMouseClick);
            // 
            // ColumnCar
            // 
            this.ColumnCar.Frozen = true;
            this.ColumnCar.HeaderText = "Pojazd";
            this.ColumnCar.Name = "ColumnCar";
            this.ColumnCar.ReadOnly = true;
            this.ColumnCar.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColumnCar.Width = 200;
            // 
            // ColumnFuel
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle5.Format = "F2";
            this.ColumnFuel.DefaultCellStyle = dataGridViewCellStyle5;
            this.ColumnFuel.Frozen = true;
            this.ColumnFuel.HeaderText = "Paliwo";
            this.ColumnFuel.Name = "ColumnFuel";
            this.ColumnFuel.ReadOnly = true;
            this.ColumnFuel.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ColumnFuel.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColumnFuel.Width = 80;
            // 
            // ColumnServis
            // 
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle6.Format = "F2";
            this.ColumnServis.DefaultCellStyle = dataGridViewCellStyle6;
            this.ColumnServis.HeaderText = "Serwis";
            this.ColumnServis.Name = "ColumnServis";
            this.ColumnServis.ReadOnly = true;
            this.ColumnServis.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColumnServis.Width = 80;
            // 
            // ColumnExpl
            // 
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle7.Format = "F2";
            this.ColumnExpl.DefaultCellStyle = dataGridViewCellStyle7;
            this.ColumnExpl.HeaderText = "Eksploatacja";
            this.ColumnExpl.Name = "ColumnExpl";
            this.ColumnExpl.ReadOnly = true;
            this.ColumnExpl.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColumnExpl.Width = 80;
            // 
            // ColumnInsurance
            // 
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle8.Format = "F2";
            this.ColumnInsurance.DefaultCellStyle = dataGridViewCellStyle8;
            this.ColumnInsurance.HeaderText = "Ubezpieczenia";
            this.ColumnInsurance.Name = "ColumnInsurance";
            this.ColumnInsurance.ReadOnly = true;
            this.ColumnInsurance.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColumnInsurance.Width = 80;
            // 
            // ColumnInspection
            // 
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle9.Format = "F2";
            this.ColumnInspection.DefaultCellStyle = dataGridViewCellStyle9;
            this.ColumnInspection.HeaderText = "Przeglądy";
            this.ColumnInspection.Name = "ColumnInspection";
            this.ColumnInspection.ReadOnly = true;
            this.ColumnInspection.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColumnInspection.Width = 80;
            // 
            // ColumnLeasing
            // 
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle10.Format = "F2";
            this.ColumnLeasing.DefaultCellStyle = dataGridViewCellStyle10;
            this.ColumnLeasing.HeaderText = "Raty / leasing";
            this.ColumnLeasing.Name = "ColumnLeasing";
            this.ColumnLeasing.ReadOnly = true;
            this.ColumnLeasing.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColumnLeasing.Width = 98;
            // 
            // ColumnViatool
            // 
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle11.Format = "F2";
            dataGridViewCellStyle11.NullValue = null;
            this.ColumnViatool.DefaultCellStyle = dataGridViewCellStyle11;
            this.ColumnViatool.HeaderText = "ViaTOOL / autostrady";
            this.ColumnViatool.Name = "ColumnViatool";
            this.ColumnViatool.ReadOnly = true;
            this.ColumnViatool.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColumnViatool.Width = 80;
            // 
            // ColumnSalary
            // 
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle12.Format = "F2";
            this.ColumnSalary.DefaultCellStyle = dataGridViewCellStyle12;
            this.ColumnSalary.HeaderText = "Pensja";
            this.ColumnSalary.Name = "ColumnSalary";
            this.ColumnSalary.ReadOnly = true;
            this.ColumnSalary.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColumnSalary.Width = 80;
            // 
            // ColumnOther
            // 
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle13.Format = "F2";
            this.ColumnOther.DefaultCellStyle = dataGridViewCellStyle13;
            this.ColumnOther.HeaderText = "Pozostałe";
            this.ColumnOther.Name = "ColumnOther";
            this.ColumnOther.ReadOnly = true;
            this.ColumnOther.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColumnOther.Width = 80;
            // 
            // ColumnSum
            // 
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle14.Format = "F2";
            this.ColumnSum.DefaultCellStyle = dataGridViewCellStyle14;
            this.ColumnSum.HeaderText = "Suma";
            this.ColumnSum.Name = "ColumnSum";
            this.ColumnSum.ReadOnly = true;
            this.ColumnSum.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // ColumnProgressBar
            // 
            this.ColumnProgressBar.HeaderText = "Procentowy udział w kosztach";
            this.ColumnProgressBar.Maximum = 1000;
            this.ColumnProgressBar.Name = "ColumnProgressBar";
            this.ColumnProgressBar.ReadOnly = true;
            this.ColumnProgressBar.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColumnProgressBar.Text = null;
            this.ColumnProgressBar.TextVisible = true;
            this.ColumnProgressBar.Width = 150;
            // 
            // ColumnKm
            // 
            dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle15.Format = "F1";
            this.ColumnKm.DefaultCellStyle = dataGridViewCellStyle15;
            this.ColumnKm.HeaderText = "Liczba km";
            this.ColumnKm.Name = "ColumnKm";
            this.ColumnKm.ReadOnly = true;
            this.ColumnKm.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // Column1kmCost
            // 
            dataGridViewCellStyle16.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle16.Format = "F2";
            this.Column1kmCost.DefaultCellStyle = dataGridViewCellStyle16;
            this.Column1kmCost.HeaderText = "Koszt 1 km";
            this.Column1kmCost.Name = "Column1kmCost";
            this.Column1kmCost.ReadOnly = true;
            this.Column1kmCost.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // ColumnHCnt
            // 
            dataGridViewCellStyle17.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle17.Format = "F1";
            this.ColumnHCnt.DefaultCellStyle = dataGridViewCellStyle17;
            this.ColumnHCnt.HeaderText = "Liczba h";
            this.ColumnHCnt.Name = "ColumnHCnt";
            this.ColumnHCnt.ReadOnly = true;
            this.ColumnHCnt.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // Column1HCost
            // 
            dataGridViewCellStyle18.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle18.Format = "F2";
            this.Column1HCost.DefaultCellStyle = dataGridViewCellStyle18;
            this.Column1HCost.HeaderText = "Koszt 1h";
            this.Column1HCost.Name = "Column1HCost";
            this.Column1HCost.ReadOnly = true;
            this.Column1HCost.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MIReport1,
            this.MIReport2});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(119, 48);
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
            // CostAllTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1469, 416);
            this.Controls.Add(this.Grid);
            this.Controls.Add(this.CostAllHead);
            this.DoubleBuffered = true;
            this.Name = "CostAllTable";
            this.Text = "CostAllTable";
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Torlafen.Reports.RepHeader CostAllHead;
        private DevComponents.DotNetBar.Controls.DataGridViewX Grid;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem MIReport1;
        private System.Windows.Forms.ToolStripMenuItem MIReport2;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnCar;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnFuel;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnServis;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnExpl;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnInsurance;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnInspection;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnLeasing;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnViatool;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnSalary;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnOther;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnSum;
        private DevComponents.DotNetBar.Controls.DataGridViewProgressBarXColumn ColumnProgressBar;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnKm;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1kmCost;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnHCnt;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1HCost;
    }
}
