namespace Torlafen.Reports
{
    partial class SpeedPPTable
    {
        /// <summary>
        ///  Wymagana zmienna projektanta.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Kod generowany przez Projektanta składników

        /// <summary>
        ///  Metoda wymagana do obsługi projektanta — nie należy modyfikować
        ///  jej zawartości w edytorze kodu.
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle19 = new System.Windows.Forms.DataGridViewCellStyle();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MIRep1 = new System.Windows.Forms.ToolStripMenuItem();
            this.MIRep2 = new System.Windows.Forms.ToolStripMenuItem();
            this.Grid = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.ColumnCar = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColWorker = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColOrgUnit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColDriveTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColRoutesLen = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColMaxSpeedCard = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColEventsCnt = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColEventsTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColEventsLen = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColEventsAvgSpeed = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColMaxSpeed = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColOverSpeedCnt20BA = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColOverSpeedLen20BA = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColOverSpeedCnt20nBA = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColOverSpeedLen20nBA = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SpeedPPHead = new Torlafen.Reports.RepHeader();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MIRep1,
            this.MIRep2});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(101, 48);
            // 
            // MIRep1
            // 
            this.MIRep1.Name = "MIRep1";
            this.MIRep1.Size = new System.Drawing.Size(100, 22);
            this.MIRep1.Text = "Rep1";
            // 
            // MIRep2
            // 
            this.MIRep2.Name = "MIRep2";
            this.MIRep2.Size = new System.Drawing.Size(100, 22);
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
            this.ColumnCar,
            this.ColWorker,
            this.ColOrgUnit,
            this.ColDriveTime,
            this.ColRoutesLen,
            this.ColMaxSpeedCard,
            this.ColEventsCnt,
            this.ColEventsTime,
            this.ColEventsLen,
            this.ColEventsAvgSpeed,
            this.ColMaxSpeed,
            this.ColOverSpeedCnt20BA,
            this.ColOverSpeedLen20BA,
            this.ColOverSpeedCnt20nBA,
            this.ColOverSpeedLen20nBA});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.Green;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.Grid.DefaultCellStyle = dataGridViewCellStyle2;
            this.Grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Grid.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(186)))), ((int)(((byte)(132)))), ((int)(((byte)(132)))));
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
            this.Grid.Size = new System.Drawing.Size(1493, 497);
            this.Grid.TabIndex = 6;
            this.Grid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.Grid_CellDoubleClick);
            this.Grid.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.Grid_ColumnHeaderMouseClick);
            this.Grid.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.Grid_CellPainting);
            // 
            // ColumnCar
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.ColumnCar.DefaultCellStyle = dataGridViewCellStyle5;
            this.ColumnCar.Frozen = true;
            this.ColumnCar.HeaderText = "Pojazd";
            this.ColumnCar.Name = "ColumnCar";
            this.ColumnCar.ReadOnly = true;
            this.ColumnCar.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColumnCar.Width = 160;
            // 
            // ColWorker
            // 
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.ColWorker.DefaultCellStyle = dataGridViewCellStyle6;
            this.ColWorker.HeaderText = "Kierowca";
            this.ColWorker.Name = "ColWorker";
            this.ColWorker.ReadOnly = true;
            this.ColWorker.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColWorker.Width = 120;
            // 
            // ColOrgUnit
            // 
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.ColOrgUnit.DefaultCellStyle = dataGridViewCellStyle7;
            this.ColOrgUnit.HeaderText = "Jednostka";
            this.ColOrgUnit.Name = "ColOrgUnit";
            this.ColOrgUnit.ReadOnly = true;
            this.ColOrgUnit.Width = 95;
            // 
            // ColDriveTime
            // 
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ColDriveTime.DefaultCellStyle = dataGridViewCellStyle8;
            this.ColDriveTime.HeaderText = "Czas jazdy";
            this.ColDriveTime.Name = "ColDriveTime";
            this.ColDriveTime.ReadOnly = true;
            this.ColDriveTime.Width = 61;
            // 
            // ColRoutesLen
            // 
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ColRoutesLen.DefaultCellStyle = dataGridViewCellStyle9;
            this.ColRoutesLen.HeaderText = "Długość tras [km]";
            this.ColRoutesLen.Name = "ColRoutesLen";
            this.ColRoutesLen.ReadOnly = true;
            this.ColRoutesLen.Width = 56;
            // 
            // ColMaxSpeedCard
            // 
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ColMaxSpeedCard.DefaultCellStyle = dataGridViewCellStyle10;
            this.ColMaxSpeedCard.HeaderText = "Ograniczenie prędkości maksymalnej [km/h]";
            this.ColMaxSpeedCard.Name = "ColMaxSpeedCard";
            this.ColMaxSpeedCard.ReadOnly = true;
            this.ColMaxSpeedCard.Width = 72;
            // 
            // ColEventsCnt
            // 
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ColEventsCnt.DefaultCellStyle = dataGridViewCellStyle11;
            this.ColEventsCnt.HeaderText = "Ilość zdarzeń";
            this.ColEventsCnt.Name = "ColEventsCnt";
            this.ColEventsCnt.ReadOnly = true;
            this.ColEventsCnt.Width = 48;
            // 
            // ColEventsTime
            // 
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ColEventsTime.DefaultCellStyle = dataGridViewCellStyle12;
            this.ColEventsTime.HeaderText = "Czas trwania zdarzeń";
            this.ColEventsTime.Name = "ColEventsTime";
            this.ColEventsTime.ReadOnly = true;
            this.ColEventsTime.Width = 56;
            // 
            // ColEventsLen
            // 
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ColEventsLen.DefaultCellStyle = dataGridViewCellStyle13;
            this.ColEventsLen.HeaderText = "Długość tras ze zdarzeniami [km]";
            this.ColEventsLen.Name = "ColEventsLen";
            this.ColEventsLen.ReadOnly = true;
            this.ColEventsLen.Width = 63;
            // 
            // ColEventsAvgSpeed
            // 
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ColEventsAvgSpeed.DefaultCellStyle = dataGridViewCellStyle14;
            this.ColEventsAvgSpeed.HeaderText = "Średnia prędkość podczas trwania zdarzenia [km/h]";
            this.ColEventsAvgSpeed.Name = "ColEventsAvgSpeed";
            this.ColEventsAvgSpeed.ReadOnly = true;
            this.ColEventsAvgSpeed.Width = 118;
            // 
            // ColMaxSpeed
            // 
            dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ColMaxSpeed.DefaultCellStyle = dataGridViewCellStyle15;
            this.ColMaxSpeed.HeaderText = "Prędkość maksymalna [km/h]";
            this.ColMaxSpeed.Name = "ColMaxSpeed";
            this.ColMaxSpeed.ReadOnly = true;
            this.ColMaxSpeed.Width = 67;
            // 
            // ColOverSpeedCnt20BA
            // 
            dataGridViewCellStyle16.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ColOverSpeedCnt20BA.DefaultCellStyle = dataGridViewCellStyle16;
            this.ColOverSpeedCnt20BA.HeaderText = "Ilość przekroczeń dozwolonej prędkości o ponad 20 km/h w terenie zabudowanym";
            this.ColOverSpeedCnt20BA.Name = "ColOverSpeedCnt20BA";
            this.ColOverSpeedCnt20BA.ReadOnly = true;
            this.ColOverSpeedCnt20BA.Width = 137;
            // 
            // ColOverSpeedLen20BA
            // 
            dataGridViewCellStyle17.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ColOverSpeedLen20BA.DefaultCellStyle = dataGridViewCellStyle17;
            this.ColOverSpeedLen20BA.HeaderText = "Dystans przekroczeń dozwolonej prędkości o ponad 20 km/h w terenie zabudowanym";
            this.ColOverSpeedLen20BA.Name = "ColOverSpeedLen20BA";
            this.ColOverSpeedLen20BA.ReadOnly = true;
            this.ColOverSpeedLen20BA.Width = 137;
            // 
            // ColOverSpeedCnt20nBA
            // 
            dataGridViewCellStyle18.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ColOverSpeedCnt20nBA.DefaultCellStyle = dataGridViewCellStyle18;
            this.ColOverSpeedCnt20nBA.HeaderText = "Ilość przekroczeń dozwolonej prędkości o ponad 20 km/h poza terenem zabudowanym";
            this.ColOverSpeedCnt20nBA.Name = "ColOverSpeedCnt20nBA";
            this.ColOverSpeedCnt20nBA.ReadOnly = true;
            this.ColOverSpeedCnt20nBA.Width = 145;
            // 
            // ColOverSpeedLen20nBA
            // 
            dataGridViewCellStyle19.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ColOverSpeedLen20nBA.DefaultCellStyle = dataGridViewCellStyle19;
            this.ColOverSpeedLen20nBA.HeaderText = "Dystans przekroczeń dozwolonej prędkości o ponad 20 km/h poza terenem zabudowanym";
            this.ColOverSpeedLen20nBA.Name = "ColOverSpeedLen20nBA";
            this.ColOverSpeedLen20nBA.ReadOnly = true;
            this.ColOverSpeedLen20nBA.Width = 145;
            // 
            // SpeedPPHead
            // 
            this.SpeedPPHead.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.SpeedPPHead.BackColor = System.Drawing.Color.White;
            this.SpeedPPHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.SpeedPPHead.Location = new System.Drawing.Point(0, 0);
            this.SpeedPPHead.MainDescName = "Jednostka";
            this.SpeedPPHead.MinimumSize = new System.Drawing.Size(596, 25);
            this.SpeedPPHead.Name = "SpeedPPHead";
            this.SpeedPPHead.Size = new System.Drawing.Size(1493, 26);
            this.SpeedPPHead.TabIndex = 5;
            // 
            // SpeedPPTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1493, 523);
            this.Controls.Add(this.Grid);
            this.Controls.Add(this.SpeedPPHead);
            this.DoubleBuffered = true;
            this.Name = "SpeedPPTable";
            this.Text = "SpeedPPTable";
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Torlafen.Reports.RepHeader SpeedPPHead;
        private DevComponents.DotNetBar.Controls.DataGridViewX Grid;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem MIRep1;
        private System.Windows.Forms.ToolStripMenuItem MIRep2;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnCar;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColWorker;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColOrgUnit;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColDriveTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColRoutesLen;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColMaxSpeedCard;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColEventsCnt;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColEventsTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColEventsLen;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColEventsAvgSpeed;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColMaxSpeed;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColOverSpeedCnt20BA;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColOverSpeedLen20BA;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColOverSpeedCnt20nBA;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColOverSpeedLen20nBA;
    }
}
