namespace Torlafen.UserReports
{
    partial class CountryTable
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
        /// Metoda wymagana do obsługi projektanta - nie należy modyfikować
        /// jej zawartości w edytorze kodu.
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
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MIRep1 = new System.Windows.Forms.ToolStripMenuItem();
            this.MIRep2 = new System.Windows.Forms.ToolStripMenuItem();
            this.MIRep3 = new System.Windows.Forms.ToolStripMenuItem();
            this.Grid = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.CountryHead = new Torlafen.Reports.RepHeader();
            this.ColWorker = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColCar = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColCountry = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColCountryInDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColCountryInTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColCountryOutDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColCountryOutTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColInLocalize = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColStayTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColWorkTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColStopTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColRoutesLen = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColDriveTimeTacho = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColWorkTacho = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColRedyTacho = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColRestTacho = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MIRep1,
            this.MIRep2,
            this.MIRep3});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(101, 70);
            // 
            // MIRep1
            // 
            this.MIRep1.Name = "MIRep1";
            this.MIRep1.Size = new System.Drawing.Size(100, 22);
            this.MIRep1.Text = "Rep1";
            this.MIRep1.Click += new System.EventHandler(this.MIMap_Click);
            // 
            // MIRep2
            // 
            this.MIRep2.Name = "MIRep2";
            this.MIRep2.Size = new System.Drawing.Size(100, 22);
            this.MIRep2.Text = "Rep2";
            // 
            // MIRep3
            // 
            this.MIRep3.Name = "MIRep3";
            this.MIRep3.Size = new System.Drawing.Size(100, 22);
            this.MIRep3.Text = "Rep3";
            this.MIRep3.Click += new System.EventHandler(this.MIParams_Click);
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
            this.ColWorker,
            this.ColCar,
            this.ColCountry,
            this.ColCountryInDate,
            this.ColCountryInTime,
            this.ColCountryOutDate,
            this.ColCountryOutTime,
            this.ColInLocalize,
            this.ColStayTime,
            this.ColWorkTime,
            this.ColStopTime,
            this.ColRoutesLen,
            this.ColDriveTimeTacho,
            this.ColWorkTacho,
            this.ColRedyTacho,
            this.ColRestTacho});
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
            this.Grid.Size = new System.Drawing.Size(1051, 500);
            this.Grid.TabIndex = 6;
            this.Grid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.Grid_CellDoubleClick);
            this.Grid.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.Grid_CellPainting);
            this.Grid.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.Grid_ColumnHeaderMouseClick);
            // 
            // CountryHead
            // 
            this.CountryHead.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CountryHead.BackColor = System.Drawing.Color.White;
            this.CountryHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.CountryHead.Location = new System.Drawing.Point(0, 0);
            this.CountryHead.MainDescName = "Jednostka";
            this.CountryHead.MinimumSize = new System.Drawing.Size(596, 25);
            this.CountryHead.Name = "CountryHead";
            this.CountryHead.ReportTitle = null;
            this.CountryHead.Size = new System.Drawing.Size(1051, 26);
            this.CountryHead.TabIndex = 5;
            // 
            // ColWorker
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.ColWorker.DefaultCellStyle = dataGridViewCellStyle5;
            this.ColWorker.HeaderText = "Kierowca";
            this.ColWorker.Name = "ColWorker";
            this.ColWorker.ReadOnly = true;
            this.ColWorker.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColWorker.Width = 150;
            // 
            // ColCar
            // 
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.ColCar.DefaultCellStyle = dataGridViewCellStyle6;
            this.ColCar.HeaderText = "Pojazd";
            this.ColCar.Name = "ColCar";
            this.ColCar.ReadOnly = true;
            this.ColCar.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColCar.Width = 180;
            // 
            // ColCountry
            // 
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.ColCountry.DefaultCellStyle = dataGridViewCellStyle7;
            this.ColCountry.HeaderText = "Państwo";
            this.ColCountry.Name = "ColCountry";
            this.ColCountry.ReadOnly = true;
            this.ColCountry.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.ColCountry.Width = 140;
            // 
            // ColCountryInDate
            // 
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ColCountryInDate.DefaultCellStyle = dataGridViewCellStyle8;
            this.ColCountryInDate.HeaderText = "Data wjazdu";
            this.ColCountryInDate.Name = "ColCountryInDate";
            this.ColCountryInDate.ReadOnly = true;
            this.ColCountryInDate.Width = 110;
            // 
            // ColCountryInTime
            // 
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ColCountryInTime.DefaultCellStyle = dataGridViewCellStyle8;
            this.ColCountryInTime.HeaderText = "Czas wjazdu";
            this.ColCountryInTime.Name = "ColCountryInTime";
            this.ColCountryInTime.ReadOnly = true;
            this.ColCountryInTime.Width = 110;
            // 
            // ColCountryOutDate
            // 
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ColCountryOutDate.DefaultCellStyle = dataGridViewCellStyle9;
            this.ColCountryOutDate.HeaderText = "Data wyjazdu";
            this.ColCountryOutDate.Name = "ColCountryOutDate";
            this.ColCountryOutDate.ReadOnly = true;
            this.ColCountryOutDate.Width = 110;
            // 
            // ColCountryOutTime
            // 
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ColCountryOutTime.DefaultCellStyle = dataGridViewCellStyle9;
            this.ColCountryOutTime.HeaderText = "Czas wyjazdu";
            this.ColCountryOutTime.Name = "ColCountryOutTime";
            this.ColCountryOutTime.ReadOnly = true;
            this.ColCountryOutTime.Width = 110;
            // 
            // ColInLocalize
            // 
            this.ColInLocalize.HeaderText = "Lokalizacja wjazdu";
            this.ColInLocalize.Name = "ColInLocalize";
            // 
            // ColStayTime
            // 
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ColStayTime.DefaultCellStyle = dataGridViewCellStyle10;
            this.ColStayTime.HeaderText = "Czas pobytu [h]";
            this.ColStayTime.Name = "ColStayTime";
            this.ColStayTime.ReadOnly = true;
            this.ColStayTime.Width = 80;
            // 
            // ColWorkTime
            // 
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ColWorkTime.DefaultCellStyle = dataGridViewCellStyle11;
            this.ColWorkTime.HeaderText = "Czas pracy zapłon [h]";
            this.ColWorkTime.Name = "ColWorkTime";
            this.ColWorkTime.ReadOnly = true;
            this.ColWorkTime.Width = 90;
            // 
            // ColStopTime
            // 
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ColStopTime.DefaultCellStyle = dataGridViewCellStyle12;
            this.ColStopTime.HeaderText = "Czas postoju [h]";
            this.ColStopTime.Name = "ColStopTime";
            this.ColStopTime.ReadOnly = true;
            this.ColStopTime.Width = 90;
            // 
            // ColRoutesLen
            // 
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ColRoutesLen.DefaultCellStyle = dataGridViewCellStyle13;
            this.ColRoutesLen.HeaderText = "Długość tras [km]";
            this.ColRoutesLen.Name = "ColRoutesLen";
            this.ColRoutesLen.ReadOnly = true;
            this.ColRoutesLen.Width = 80;
            // 
            // ColDriveTimeTacho
            // 
            this.ColDriveTimeTacho.HeaderText = "Czas jazdy z Tachografu";
            this.ColDriveTimeTacho.Name = "ColDriveTimeTacho";
            this.ColDriveTimeTacho.ReadOnly = true;
            // 
            // ColWorkTacho
            // 
            this.ColWorkTacho.HeaderText = "Czas pracy z tachografu";
            this.ColWorkTacho.Name = "ColWorkTacho";
            this.ColWorkTacho.ReadOnly = true;
            // 
            // ColRedyTacho
            // 
            this.ColRedyTacho.HeaderText = "Czas dyspozycyjności w tachografie";
            this.ColRedyTacho.Name = "ColRedyTacho";
            this.ColRedyTacho.ReadOnly = true;
            // 
            // ColRestTacho
            // 
            this.ColRestTacho.HeaderText = "Czas przerw z tachografu";
            this.ColRestTacho.Name = "ColRestTacho";
            this.ColRestTacho.ReadOnly = true;
            // 
            // CountryTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1051, 526);
            this.Controls.Add(this.Grid);
            this.Controls.Add(this.CountryHead);
            this.DoubleBuffered = true;
            this.Name = "CountryTable";
            this.Text = "CountryTable";
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private Torlafen.Reports.RepHeader CountryHead;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem MIRep1;
        private System.Windows.Forms.ToolStripMenuItem MIRep2;
        private System.Windows.Forms.ToolStripMenuItem MIRep3;
        private DevComponents.DotNetBar.Controls.DataGridViewX Grid;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColWorker;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColCar;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColCountry;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColCountryInDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColCountryInTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColCountryOutDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColCountryOutTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColInLocalize;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColStayTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColWorkTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColStopTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColRoutesLen;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColDriveTimeTacho;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColWorkTacho;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColRedyTacho;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColRestTacho;



    }
}
