namespace Torlafen.Reports.Eco_Heavy
{
    partial class EcoHeavyTable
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.grid = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.header = new Torlafen.Reports.RepHeader();
            this.columnOrdinal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnRating = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnDistance = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnDrivingTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnAverageFuelUsage = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnAverageSpeed = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnMaxSpeed = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnDeviceWorkTimeOnNeutral = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnWorkTimeOnNeutral = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnTimeOverMaxEngineRpm = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnKickDownTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnClutchBrakingTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnCruiseControlTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            this.SuspendLayout();
            // 
            // grid
            // 
            this.grid.AllowUserToAddRows = false;
            this.grid.AllowUserToDeleteRows = false;
            this.grid.AllowUserToResizeColumns = true;
            this.grid.AllowUserToResizeRows = false;
            this.grid.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.Green;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnOrdinal,
            this.columnName,
            this.columnRating,
            this.columnDistance,
            this.columnDrivingTime,
            this.columnAverageFuelUsage,
            this.columnAverageSpeed,
            this.columnMaxSpeed,
            this.columnDeviceWorkTimeOnNeutral,
            this.columnWorkTimeOnNeutral,
            this.columnTimeOverMaxEngineRpm,
            this.columnKickDownTime,
            this.columnClutchBrakingTime,
            this.columnCruiseControlTime});
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.Green;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.grid.DefaultCellStyle = dataGridViewCellStyle3;
            this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(198)))), ((int)(((byte)(218)))), ((int)(((byte)(234)))));
            this.grid.HighlightSelectedColumnHeaders = false;
            this.grid.Location = new System.Drawing.Point(0, 26);
            this.grid.MultiSelect = false;
            this.grid.Name = "grid";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.Color.Green;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grid.RowHeadersDefaultCellStyle = dataGridViewCellStyle5;
            this.grid.RowHeadersVisible = false;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.Color.Green;
            this.grid.RowsDefaultCellStyle = dataGridViewCellStyle6;
            this.grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grid.ShowCellToolTips = true;
            this.grid.ShowEditingIcon = false;
            this.grid.ShowRowErrors = false;
            this.grid.Size = new System.Drawing.Size(1559, 291);
            this.grid.TabIndex = 6;
            this.grid.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.Grid_CellPainting);
            // 
            // header
            // 
            this.header.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.header.BackColor = System.Drawing.Color.White;
            this.header.Dock = System.Windows.Forms.DockStyle.Top;
            this.header.Location = new System.Drawing.Point(0, 0);
            this.header.MainDescName = "Jednostka";
            this.header.MinimumSize = new System.Drawing.Size(596, 25);
            this.header.Name = "header";
            this.header.Size = new System.Drawing.Size(1559, 26);
            this.header.TabIndex = 5;
            // 
            // columnOrdinal
            // 
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.columnOrdinal.DefaultCellStyle = dataGridViewCellStyle7;
            this.columnOrdinal.Frozen = true;
            this.columnOrdinal.HeaderText = "Lp.";
            this.columnOrdinal.Name = "columnOrdinal";
            this.columnOrdinal.ReadOnly = true;
            this.columnOrdinal.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.columnOrdinal.Width = 30;
            // 
            // columnName
            // 
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.columnName.DefaultCellStyle = dataGridViewCellStyle7;
            this.columnName.Frozen = true;
            this.columnName.HeaderText = "Pojazd/kierowca";
            this.columnName.Name = "columnName";
            this.columnName.ReadOnly = true;
            this.columnName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.columnName.Width = 150;
            // 
            // columnRating
            // 
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.columnRating.DefaultCellStyle = dataGridViewCellStyle9;
            this.columnRating.HeaderText = "Ocena";
            this.columnRating.Name = "columnRating";
            this.columnRating.ReadOnly = true;
            this.columnRating.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.columnRating.Width = 80;
            // 
            // columnDistance
            // 
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.columnDistance.DefaultCellStyle = dataGridViewCellStyle10;
            this.columnDistance.HeaderText = "Dystans";
            this.columnDistance.Name = "columnDistance";
            this.columnDistance.ReadOnly = true;
            this.columnDistance.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.columnDistance.Width = 150;
            // 
            // columnDrivingTime
            // 
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.columnDrivingTime.DefaultCellStyle = dataGridViewCellStyle11;
            this.columnDrivingTime.HeaderText = "Czas jazdy";
            this.columnDrivingTime.Name = "columnDrivingTime";
            this.columnDrivingTime.ReadOnly = true;
            this.columnDrivingTime.Width = 70;
            // 
            // columnAverageFuelUsage
            // 
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.columnAverageFuelUsage.DefaultCellStyle = dataGridViewCellStyle12;
            this.columnAverageFuelUsage.HeaderText = "Średnie zużycie paliwa";
            this.columnAverageFuelUsage.Name = "columnAverageFuelUsage";
            this.columnAverageFuelUsage.ReadOnly = true;
            this.columnAverageFuelUsage.Width = 70;
            // 
            // columnAverageSpeed
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.columnAverageSpeed.DefaultCellStyle = dataGridViewCellStyle2;
            this.columnAverageSpeed.HeaderText = "Średnia prędkość";
            this.columnAverageSpeed.Name = "columnAverageSpeed";
            this.columnAverageSpeed.ReadOnly = true;
            this.columnAverageSpeed.Width = 70;
            // 
            // columnMaxSpeed
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.columnMaxSpeed.DefaultCellStyle = dataGridViewCellStyle2;
            this.columnMaxSpeed.HeaderText = "Maksymalna prędkość";
            this.columnMaxSpeed.Name = "columnMaxSpeed";
            this.columnMaxSpeed.ReadOnly = true;
            this.columnMaxSpeed.Width = 70;
            // 
            // columnDeviceWorkTimeOnNeutral
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.columnDeviceWorkTimeOnNeutral.DefaultCellStyle = dataGridViewCellStyle4;
            this.columnDeviceWorkTimeOnNeutral.HeaderText = "Czas pracy na biegu jałowym z przystawką";
            this.columnDeviceWorkTimeOnNeutral.Name = "columnDeviceWorkTimeOnNeutral";
            this.columnDeviceWorkTimeOnNeutral.ReadOnly = true;
            // 
            // columnWorkTimeOnNeutral
            // 
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.columnWorkTimeOnNeutral.DefaultCellStyle = dataGridViewCellStyle8;
            this.columnWorkTimeOnNeutral.HeaderText = "Czas pracy na biegu jałowym";
            this.columnWorkTimeOnNeutral.Name = "columnWorkTimeOnNeutral";
            this.columnWorkTimeOnNeutral.ReadOnly = true;
            this.columnWorkTimeOnNeutral.Width = 70;
            // 
            // columnTimeOverMaxEngineRpm
            // 
            this.columnTimeOverMaxEngineRpm.DefaultCellStyle = dataGridViewCellStyle8;
            this.columnTimeOverMaxEngineRpm.HeaderText = "Przekroczenie maksymalnych obrotów silnika";
            this.columnTimeOverMaxEngineRpm.Name = "columnTimeOverMaxEngineRpm";
            this.columnTimeOverMaxEngineRpm.ReadOnly = true;
            this.columnTimeOverMaxEngineRpm.Width = 80;
            // 
            // columnKickDownTime
            // 
            this.columnKickDownTime.DefaultCellStyle = dataGridViewCellStyle8;
            this.columnKickDownTime.HeaderText = "Przekroczenie pozycji pedału gazu";
            this.columnKickDownTime.Name = "columnKickDownTime";
            this.columnKickDownTime.ReadOnly = true;
            this.columnKickDownTime.Width = 80;
            // 
            // columnClutchBrakingTime
            // 
            this.columnClutchBrakingTime.DefaultCellStyle = dataGridViewCellStyle8;
            this.columnClutchBrakingTime.HeaderText = "Hamowanie silnikiem";
            this.columnClutchBrakingTime.Name = "columnClutchBrakingTime";
            this.columnClutchBrakingTime.ReadOnly = true;
            this.columnClutchBrakingTime.Width = 70;
            // 
            // columnCruiseControlTime
            // 
            this.columnCruiseControlTime.DefaultCellStyle = dataGridViewCellStyle8;
            this.columnCruiseControlTime.HeaderText = "Tempomat";
            this.columnCruiseControlTime.Name = "columnCruiseControlTime";
            this.columnCruiseControlTime.ReadOnly = true;
            this.columnCruiseControlTime.Width = 70;
            // 
            // EcoHeavyTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1559, 317);
            this.Controls.Add(this.grid);
            this.Controls.Add(this.header);
            this.DoubleBuffered = true;
            this.Name = "EcoHeavyTable";
            this.Text = "EcoHeavyTable";
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Torlafen.Reports.RepHeader header;
        private DevComponents.DotNetBar.Controls.DataGridViewX grid;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnOrdinal;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnName;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnRating;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnDistance;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnDrivingTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnAverageFuelUsage;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnAverageSpeed;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnMaxSpeed;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnDeviceWorkTimeOnNeutral;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnWorkTimeOnNeutral;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnTimeOverMaxEngineRpm;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnKickDownTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnClutchBrakingTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnCruiseControlTime;
    }
}
