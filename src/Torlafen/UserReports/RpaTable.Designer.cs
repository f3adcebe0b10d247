namespace Torlafen.UserReports
{
    partial class RpaTable
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region // Component Designer generated code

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

        #endregion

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
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MIRep1 = new System.Windows.Forms.ToolStripMenuItem();
            this.MIRep2 = new System.Windows.Forms.ToolStripMenuItem();
            this.Grid = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.ColOrgUnit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColCar = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColFuelMeasureType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColOdometerStart = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColOdometerStop = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColWorkTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColWorkTimeEngine = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColStopTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColFuelUsageNorm = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColFuelUsageByNorm = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColFuelUsage = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColFuelUsageAvg = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RpaHead = new Torlafen.Reports.RepHeader();
            this.MIRep3 = new System.Windows.Forms.ToolStripMenuItem();
            this.MIRep4 = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MIRep1,
            this.MIRep2,
            this.MIRep3,
            this.MIRep4});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(153, 114);
            // 
            // MIRep1
            // 
            this.MIRep1.Name = "MIRep1";
            this.MIRep1.Size = new System.Drawing.Size(152, 22);
            this.MIRep1.Text = "Rep1";
            // 
            // MIRep2
            // 
            this.MIRep2.Name = "MIRep2";
            this.MIRep2.Size = new System.Drawing.Size(152, 22);
            this.MIRep2.Text = "Rep2";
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
            this.ColOrgUnit,
            this.ColCar,
            this.ColFuelMeasureType,
            this.ColOdometerStart,
            this.ColOdometerStop,
            this.ColWorkTime,
            this.ColWorkTimeEngine,
            this.ColStopTime,
            this.ColFuelUsageNorm,
            this.ColFuelUsageByNorm,
            this.ColFuelUsage,
            this.ColFuelUsageAvg});
            this.Grid.ContextMenuStrip = this.contextMenuStrip1;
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
            this.Grid.Size = new System.Drawing.Size(1609, 500);
            this.Grid.TabIndex = 6;
            this.Grid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.Grid_CellDoubleClick);
            this.Grid.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.Grid_CellPainting);
            this.Grid.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.Grid_ColumnHeaderMouseClick);
            // 
            // ColOrgUnit
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ColOrgUnit.DefaultCellStyle = dataGridViewCellStyle5;
            this.ColOrgUnit.HeaderText = "Jednostka";
            this.ColOrgUnit.Name = "ColOrgUnit";
            this.ColOrgUnit.ReadOnly = true;
            this.ColOrgUnit.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColOrgUnit.Width = 200;
            // 
            // ColCar
            // 
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ColCar.DefaultCellStyle = dataGridViewCellStyle6;
            this.ColCar.HeaderText = "Unikalna nazwa";
            this.ColCar.Name = "ColCar";
            this.ColCar.ReadOnly = true;
            this.ColCar.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColCar.Width = 200;
            // 
            // ColFuelMeasureType
            // 
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ColFuelMeasureType.DefaultCellStyle = dataGridViewCellStyle7;
            this.ColFuelMeasureType.HeaderText = "Sposób pomiaru zużycia paliwa";
            this.ColFuelMeasureType.Name = "ColFuelMeasureType";
            this.ColFuelMeasureType.ReadOnly = true;
            this.ColFuelMeasureType.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColFuelMeasureType.Width = 200;
            // 
            // ColOdometerStart
            // 
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ColOdometerStart.DefaultCellStyle = dataGridViewCellStyle8;
            this.ColOdometerStart.HeaderText = "Stan licznika początkowy";
            this.ColOdometerStart.Name = "ColOdometerStart";
            this.ColOdometerStart.ReadOnly = true;
            this.ColOdometerStart.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // ColOdometerStop
            // 
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ColOdometerStop.DefaultCellStyle = dataGridViewCellStyle9;
            this.ColOdometerStop.HeaderText = "Stan licznika końcowy";
            this.ColOdometerStop.Name = "ColOdometerStop";
            this.ColOdometerStop.ReadOnly = true;
            this.ColOdometerStop.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // ColWorkTime
            // 
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ColWorkTime.DefaultCellStyle = dataGridViewCellStyle10;
            this.ColWorkTime.HeaderText = "Czas pracy [h]";
            this.ColWorkTime.Name = "ColWorkTime";
            this.ColWorkTime.ReadOnly = true;
            this.ColWorkTime.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // ColWorkTimeEngine
            // 
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ColWorkTimeEngine.DefaultCellStyle = dataGridViewCellStyle11;
            this.ColWorkTimeEngine.HeaderText = "Czas pracy silnika [h]";
            this.ColWorkTimeEngine.Name = "ColWorkTimeEngine";
            this.ColWorkTimeEngine.ReadOnly = true;
            this.ColWorkTimeEngine.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // ColStopTime
            // 
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ColStopTime.DefaultCellStyle = dataGridViewCellStyle12;
            this.ColStopTime.HeaderText = "Czas postoju [h]";
            this.ColStopTime.Name = "ColStopTime";
            this.ColStopTime.ReadOnly = true;
            this.ColStopTime.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // ColFuelUsageNorm
            // 
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ColFuelUsageNorm.DefaultCellStyle = dataGridViewCellStyle13;
            this.ColFuelUsageNorm.HeaderText = "Norma zużycia paliwa [l/h]";
            this.ColFuelUsageNorm.Name = "ColFuelUsageNorm";
            this.ColFuelUsageNorm.ReadOnly = true;
            this.ColFuelUsageNorm.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // ColFuelUsageByNorm
            // 
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ColFuelUsageByNorm.DefaultCellStyle = dataGridViewCellStyle14;
            this.ColFuelUsageByNorm.HeaderText = "Zużycie paliwa wg. normy [l]";
            this.ColFuelUsageByNorm.Name = "ColFuelUsageByNorm";
            this.ColFuelUsageByNorm.ReadOnly = true;
            this.ColFuelUsageByNorm.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // ColFuelUsage
            // 
            dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ColFuelUsage.DefaultCellStyle = dataGridViewCellStyle15;
            this.ColFuelUsage.HeaderText = "Zużyte paliwo [l]";
            this.ColFuelUsage.Name = "ColFuelUsage";
            this.ColFuelUsage.ReadOnly = true;
            this.ColFuelUsage.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // ColFuelUsageAvg
            // 
            dataGridViewCellStyle16.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ColFuelUsageAvg.DefaultCellStyle = dataGridViewCellStyle16;
            this.ColFuelUsageAvg.HeaderText = "Średnie zużycie paliwa [l/h]";
            this.ColFuelUsageAvg.Name = "ColFuelUsageAvg";
            this.ColFuelUsageAvg.ReadOnly = true;
            this.ColFuelUsageAvg.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // RpaHead
            // 
            this.RpaHead.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.RpaHead.BackColor = System.Drawing.Color.White;
            this.RpaHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.RpaHead.Location = new System.Drawing.Point(0, 0);
            this.RpaHead.MainDescName = "Jednostka";
            this.RpaHead.MinimumSize = new System.Drawing.Size(596, 25);
            this.RpaHead.Name = "RpaHead";
            this.RpaHead.ReportTitle = null;
            this.RpaHead.Size = new System.Drawing.Size(1609, 26);
            this.RpaHead.TabIndex = 5;
            // 
            // MIRep3
            // 
            this.MIRep3.Name = "MIRep3";
            this.MIRep3.Size = new System.Drawing.Size(152, 22);
            this.MIRep3.Text = "Rep3";
            // 
            // MIRep4
            // 
            this.MIRep4.Name = "MIRep4";
            this.MIRep4.Size = new System.Drawing.Size(152, 22);
            this.MIRep4.Text = "Rep4";
            // 
            // RpaTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1609, 526);
            this.Controls.Add(this.Grid);
            this.Controls.Add(this.RpaHead);
            this.DoubleBuffered = true;
            this.Name = "RpaTable";
            this.Text = "RpaTable";
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private Torlafen.Reports.RepHeader RpaHead;
        private DevComponents.DotNetBar.Controls.DataGridViewX Grid;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem MIRep1;
        private System.Windows.Forms.ToolStripMenuItem MIRep2;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColOrgUnit;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColCar;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColFuelMeasureType;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColOdometerStart;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColOdometerStop;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColWorkTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColWorkTimeEngine;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColStopTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColFuelUsageNorm;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColFuelUsageByNorm;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColFuelUsage;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColFuelUsageAvg;
        private System.Windows.Forms.ToolStripMenuItem MIRep3;
        private System.Windows.Forms.ToolStripMenuItem MIRep4;

        #region Properties

        public RpaDataSet ReportData
        {
            get { return mReportData; }
            set { mReportData = value; }
        }

        public RpaParamsObj Params
        {
            get
            {
                return mParams;
            }
            set
            {
                mParams = value;
            }
        }
        #endregion
    }
}
