using Torlafen.CommonComp;
using System.Collections.Generic;

namespace Torlafen.Reports
{
    using Torlafen.Kernel;
    using System;

    partial class RztuPolTable
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        void InitializeComponent()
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle20 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle21 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle22 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle23 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle24 = new System.Windows.Forms.DataGridViewCellStyle();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MIMap = new System.Windows.Forms.ToolStripMenuItem();
            this.MIOutMap = new System.Windows.Forms.ToolStripMenuItem();
            this.MIParams = new System.Windows.Forms.ToolStripMenuItem();
            this.Grid = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.RztuPolHead = new Torlafen.Reports.RepHeader();
            this.ColumnCar = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColShift = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnCounter = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnWorkers = new DevComponents.DotNetBar.Controls.DataGridViewLabelXColumn();
            this.ColFuelStart = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColFuelStop = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColFuelTank = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColFuelTankFleet = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColTankDiff = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColTankDown = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColFuelUsed = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColRoutesLen = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColFuelUsageAvg100Km = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColFAvgUsageCardFleetKM = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColWorkTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColFuelUsageAvgH = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColFAvgUsageCardFleetPH = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColLocation = new DevComponents.DotNetBar.Controls.DataGridViewLabelXColumn();
            this.ColFuelTankFleetSum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColFleetLenBT = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColAvgUsedFuelFleetCounter = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MIMap,
            this.MIOutMap,
            this.MIParams});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(225, 70);
            // 
            // MIMap
            // 
            this.MIMap.Name = "MIMap";
            this.MIMap.Size = new System.Drawing.Size(224, 22);
            this.MIMap.Text = "Pokaż na mpie";
            this.MIMap.Click += new System.EventHandler(this.MIMap_Click);
            // 
            // MIOutMap
            // 
            this.MIOutMap.Name = "MIOutMap";
            this.MIOutMap.Size = new System.Drawing.Size(224, 22);
            this.MIOutMap.Text = "Pokaż na mapie zewnętrznej";
            this.MIOutMap.Click += new System.EventHandler(this.MIOutMap_Click);
            // 
            // MIParams
            // 
            this.MIParams.Name = "MIParams";
            this.MIParams.Size = new System.Drawing.Size(224, 22);
            this.MIParams.Text = "Analiza parametrów pojazdu";
            this.MIParams.Click += new System.EventHandler(this.MIParams_Click);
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
            this.ColShift,
            this.ColumnCounter,
            this.ColumnWorkers,
            this.ColFuelStart,
            this.ColFuelStop,
            this.ColFuelTank,
            this.ColFuelTankFleet,
            this.ColTankDiff,
            this.ColTankDown,
            this.ColFuelUsed,
            this.ColRoutesLen,
            this.ColFuelUsageAvg100Km,
            this.ColFAvgUsageCardFleetKM,
            this.ColWorkTime,
            this.ColFuelUsageAvgH,
            this.ColFAvgUsageCardFleetPH,
            this.ColLocation,
            this.ColFuelTankFleetSum,
            this.ColFleetLenBT,
            this.ColAvgUsedFuelFleetCounter});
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
            this.Grid.Size = new System.Drawing.Size(1717, 500);
            this.Grid.TabIndex = 6;
            this.Grid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.Grid_CellDoubleClick);
            this.Grid.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.Grid_CellPainting);
            this.Grid.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.Grid_ColumnHeaderMouseClick);
            // 
            // RztuPolHead
            // 
            this.RztuPolHead.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.RztuPolHead.BackColor = System.Drawing.Color.White;
            this.RztuPolHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.RztuPolHead.Location = new System.Drawing.Point(0, 0);
            this.RztuPolHead.MainDescName = "Jednostka";
            this.RztuPolHead.MinimumSize = new System.Drawing.Size(596, 26);
            this.RztuPolHead.Name = "RztuPolHead";
            this.RztuPolHead.Size = new System.Drawing.Size(1717, 26);
            this.RztuPolHead.TabIndex = 5;
            // 
            // ColumnCar
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.ColumnCar.DefaultCellStyle = dataGridViewCellStyle5;
            this.ColumnCar.Frozen = true;
            this.ColumnCar.HeaderText = "";
            this.ColumnCar.Name = "ColumnCar";
            this.ColumnCar.ReadOnly = true;
            this.ColumnCar.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColumnCar.Width = 120;
            // 
            // ColShift
            // 
            this.ColShift.HeaderText = "Zmiana";
            this.ColShift.Name = "ColShift";
            this.ColShift.ReadOnly = true;
            this.ColShift.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColShift.Width = 50;
            // 
            // ColumnCounter
            // 
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle6.Format = "F1";
            this.ColumnCounter.DefaultCellStyle = dataGridViewCellStyle6;
            this.ColumnCounter.HeaderText = "Stan licznika";
            this.ColumnCounter.Name = "ColumnCounter";
            this.ColumnCounter.ReadOnly = true;
            this.ColumnCounter.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColumnCounter.Width = 80;
            // 
            // ColumnWorkers
            // 
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.ColumnWorkers.DefaultCellStyle = dataGridViewCellStyle7;
            this.ColumnWorkers.HeaderText = "Kierowca";
            this.ColumnWorkers.Name = "ColumnWorkers";
            this.ColumnWorkers.ReadOnly = true;
            this.ColumnWorkers.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColumnWorkers.Width = 80;
            // 
            // ColFuelStart
            // 
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle8.Format = "F1";
            this.ColFuelStart.DefaultCellStyle = dataGridViewCellStyle8;
            this.ColFuelStart.HeaderText = "Stan początkowy [l]";
            this.ColFuelStart.Name = "ColFuelStart";
            this.ColFuelStart.ReadOnly = true;
            this.ColFuelStart.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColFuelStart.Width = 65;
            // 
            // ColFuelStop
            // 
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle9.Format = "F1";
            this.ColFuelStop.DefaultCellStyle = dataGridViewCellStyle9;
            this.ColFuelStop.HeaderText = "Stan końcowy [l]";
            this.ColFuelStop.Name = "ColFuelStop";
            this.ColFuelStop.ReadOnly = true;
            this.ColFuelStop.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColFuelStop.Width = 65;
            // 
            // ColFuelTank
            // 
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle10.Format = "F1";
            this.ColFuelTank.DefaultCellStyle = dataGridViewCellStyle10;
            this.ColFuelTank.HeaderText = "Tankowanie [l]";
            this.ColFuelTank.Name = "ColFuelTank";
            this.ColFuelTank.ReadOnly = true;
            this.ColFuelTank.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColFuelTank.Width = 70;
            // 
            // ColFuelTankFleet
            // 
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle11.Format = "F1";
            this.ColFuelTankFleet.DefaultCellStyle = dataGridViewCellStyle11;
            this.ColFuelTankFleet.HeaderText = "Tankowanie karty flotowe";
            this.ColFuelTankFleet.Name = "ColFuelTankFleet";
            this.ColFuelTankFleet.ReadOnly = true;
            this.ColFuelTankFleet.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColFuelTankFleet.Width = 80;
            // 
            // ColTankDiff
            // 
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle12.Format = "F1";
            this.ColTankDiff.DefaultCellStyle = dataGridViewCellStyle12;
            this.ColTankDiff.HeaderText = "Różnica";
            this.ColTankDiff.Name = "ColTankDiff";
            this.ColTankDiff.ReadOnly = true;
            this.ColTankDiff.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColTankDiff.Width = 65;
            // 
            // ColTankDown
            // 
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle13.Format = "F1";
            this.ColTankDown.DefaultCellStyle = dataGridViewCellStyle13;
            this.ColTankDown.HeaderText = "Ubytek [l]";
            this.ColTankDown.Name = "ColTankDown";
            this.ColTankDown.ReadOnly = true;
            this.ColTankDown.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColTankDown.Width = 70;
            // 
            // ColFuelUsed
            // 
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle14.Format = "F1";
            this.ColFuelUsed.DefaultCellStyle = dataGridViewCellStyle14;
            this.ColFuelUsed.HeaderText = "Zużyte paliwo pomiędzy tankowaniami [l]";
            this.ColFuelUsed.Name = "ColFuelUsed";
            this.ColFuelUsed.ReadOnly = true;
            this.ColFuelUsed.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColFuelUsed.Width = 120;
            // 
            // ColRoutesLen
            // 
            dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle15.Format = "F1";
            this.ColRoutesLen.DefaultCellStyle = dataGridViewCellStyle15;
            this.ColRoutesLen.HeaderText = "Odległość między tankowaniami [km]";
            this.ColRoutesLen.Name = "ColRoutesLen";
            this.ColRoutesLen.ReadOnly = true;
            this.ColRoutesLen.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColRoutesLen.Width = 130;
            // 
            // ColFuelUsageAvg100Km
            // 
            dataGridViewCellStyle16.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle16.Format = "F1";
            this.ColFuelUsageAvg100Km.DefaultCellStyle = dataGridViewCellStyle16;
            this.ColFuelUsageAvg100Km.HeaderText = "Średnie zużycie [l/100km]";
            this.ColFuelUsageAvg100Km.Name = "ColFuelUsageAvg100Km";
            this.ColFuelUsageAvg100Km.ReadOnly = true;
            this.ColFuelUsageAvg100Km.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColFuelUsageAvg100Km.Width = 65;
            // 
            // ColFAvgUsageCardFleetKM
            // 
            dataGridViewCellStyle17.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle17.Format = "F1";
            this.ColFAvgUsageCardFleetKM.DefaultCellStyle = dataGridViewCellStyle17;
            this.ColFAvgUsageCardFleetKM.HeaderText = "Średnie zużycie karty flotowe [l/100km]";
            this.ColFAvgUsageCardFleetKM.Name = "ColFAvgUsageCardFleetKM";
            this.ColFAvgUsageCardFleetKM.ReadOnly = true;
            // 
            // ColWorkTime
            // 
            dataGridViewCellStyle18.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ColWorkTime.DefaultCellStyle = dataGridViewCellStyle18;
            this.ColWorkTime.HeaderText = "Czas pracy silnika";
            this.ColWorkTime.Name = "ColWorkTime";
            this.ColWorkTime.ReadOnly = true;
            this.ColWorkTime.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColWorkTime.Width = 65;
            // 
            // ColFuelUsageAvgH
            // 
            dataGridViewCellStyle19.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle19.Format = "F1";
            this.ColFuelUsageAvgH.DefaultCellStyle = dataGridViewCellStyle19;
            this.ColFuelUsageAvgH.HeaderText = "Średnie zużycie [l/h]";
            this.ColFuelUsageAvgH.Name = "ColFuelUsageAvgH";
            this.ColFuelUsageAvgH.ReadOnly = true;
            this.ColFuelUsageAvgH.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColFuelUsageAvgH.Width = 65;
            // 
            // ColFAvgUsageCardFleetPH
            // 
            dataGridViewCellStyle20.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle20.Format = "F1";
            this.ColFAvgUsageCardFleetPH.DefaultCellStyle = dataGridViewCellStyle20;
            this.ColFAvgUsageCardFleetPH.HeaderText = "Średnie zużycie karty flotowe [l/h]";
            this.ColFAvgUsageCardFleetPH.Name = "ColFAvgUsageCardFleetPH";
            this.ColFAvgUsageCardFleetPH.ReadOnly = true;
            this.ColFAvgUsageCardFleetPH.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // ColLocation
            // 
            this.ColLocation.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle21.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle21.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.ColLocation.DefaultCellStyle = dataGridViewCellStyle21;
            this.ColLocation.HeaderText = "Lokalizacja";
            this.ColLocation.Name = "ColLocation";
            this.ColLocation.ReadOnly = true;
            this.ColLocation.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColLocation.TextLineAlignment = System.Drawing.StringAlignment.Near;
            // 
            // ColFuelTankFleetSum
            // 
            dataGridViewCellStyle22.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle22.Format = "F1";
            dataGridViewCellStyle22.NullValue = null;
            this.ColFuelTankFleetSum.DefaultCellStyle = dataGridViewCellStyle22;
            this.ColFuelTankFleetSum.HeaderText = "Tankowanie karty flotowe suma [l]";
            this.ColFuelTankFleetSum.Name = "ColFuelTankFleetSum";
            this.ColFuelTankFleetSum.ReadOnly = true;
            this.ColFuelTankFleetSum.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColFuelTankFleetSum.Visible = false;
            // 
            // ColFleetLenBT
            // 
            dataGridViewCellStyle23.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle23.Format = "F1";
            this.ColFleetLenBT.DefaultCellStyle = dataGridViewCellStyle23;
            this.ColFleetLenBT.HeaderText = "Odległość ze stanów licznika między tank. z kart flotowych";
            this.ColFleetLenBT.Name = "ColFleetLenBT";
            this.ColFleetLenBT.ReadOnly = true;
            this.ColFleetLenBT.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColFleetLenBT.Visible = false;
            this.ColFleetLenBT.Width = 150;
            // 
            // ColAvgUsedFuelFleetCounter
            // 
            dataGridViewCellStyle24.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle24.Format = "F1";
            this.ColAvgUsedFuelFleetCounter.DefaultCellStyle = dataGridViewCellStyle24;
            this.ColAvgUsedFuelFleetCounter.HeaderText = "Średnie zużycie karty flotowe stany licznika [l/100km]";
            this.ColAvgUsedFuelFleetCounter.Name = "ColAvgUsedFuelFleetCounter";
            this.ColAvgUsedFuelFleetCounter.ReadOnly = true;
            this.ColAvgUsedFuelFleetCounter.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColAvgUsedFuelFleetCounter.Visible = false;
            this.ColAvgUsedFuelFleetCounter.Width = 150;
            // 
            // RztuPolTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1717, 526);
            this.Controls.Add(this.Grid);
            this.Controls.Add(this.RztuPolHead);
            this.DoubleBuffered = true;
            this.Name = "RztuPolTable";
            this.Text = "RztuPolTable";
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private DevComponents.DotNetBar.Controls.DataGridViewX Grid;
        private RepHeader RztuPolHead;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem MIMap;
        private System.Windows.Forms.ToolStripMenuItem MIOutMap;
        private System.Windows.Forms.ToolStripMenuItem MIParams;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnCar;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColShift;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnCounter;
        private DevComponents.DotNetBar.Controls.DataGridViewLabelXColumn ColumnWorkers;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColFuelStart;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColFuelStop;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColFuelTank;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColFuelTankFleet;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColTankDiff;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColTankDown;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColFuelUsed;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColRoutesLen;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColFuelUsageAvg100Km;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColFAvgUsageCardFleetKM;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColWorkTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColFuelUsageAvgH;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColFAvgUsageCardFleetPH;
        private DevComponents.DotNetBar.Controls.DataGridViewLabelXColumn ColLocation;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColFuelTankFleetSum;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColFleetLenBT;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColAvgUsedFuelFleetCounter;
    }
}
