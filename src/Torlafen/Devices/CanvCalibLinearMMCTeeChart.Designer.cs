namespace Torlafen.Devices
{
    partial class CanvCalibLinearMMCTeeChart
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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CanvCalibLinearMMCTeeChart));
            this.GridCalibLin = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.ColIn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColOut = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.OpenBtn = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.comboBoxEx1 = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.BLineActualCalib = new Torlafen.Kernel.BevelLine();
            this.panel2 = new System.Windows.Forms.Panel();
            this.AutoLevelsChBox = new System.Windows.Forms.CheckBox();
            this.LabelStartCalib = new System.Windows.Forms.Label();
            this.DtStart = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
            this.OpenFileDlg = new System.Windows.Forms.OpenFileDialog();
            this.ContextMenu1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MI_Add = new System.Windows.Forms.ToolStripMenuItem();
            this.MI_Del = new System.Windows.Forms.ToolStripMenuItem();
            this.BLineMMCKalib = new Torlafen.Kernel.BevelLine();
            this.BLineChart = new Torlafen.Kernel.BevelLine();
            this.BevelLineCalibType = new Torlafen.Kernel.BevelLine();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.LabelY = new DevComponents.DotNetBar.LabelX();
            this.LabelX = new DevComponents.DotNetBar.LabelX();
            ((System.ComponentModel.ISupportInitialize)(this.GridCalibLin)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DtStart)).BeginInit();
            this.ContextMenu1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // GridCalibLin
            // 
            this.GridCalibLin.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.GridCalibLin.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColIn,
            this.ColOut});
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.GridCalibLin.DefaultCellStyle = dataGridViewCellStyle1;
            this.GridCalibLin.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GridCalibLin.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(215)))), ((int)(((byte)(229)))));
            this.GridCalibLin.Location = new System.Drawing.Point(0, 38);
            this.GridCalibLin.MultiSelect = false;
            this.GridCalibLin.Name = "GridCalibLin";
            this.GridCalibLin.RowHeadersWidth = 20;
            this.GridCalibLin.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.GridCalibLin.Size = new System.Drawing.Size(169, 654);
            this.GridCalibLin.TabIndex = 1;
            this.GridCalibLin.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.GridCalibLin_CellBeginEdit);
            this.GridCalibLin.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.GridCalibLin_CellEndEdit);
            this.GridCalibLin.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.GridCalibLin_RowsRemoved);
            this.GridCalibLin.SelectionChanged += new System.EventHandler(this.GridCalibLin_SelectionChanged);
            // 
            // ColIn
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle2.Format = "N0";
            dataGridViewCellStyle2.NullValue = null;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.ColIn.DefaultCellStyle = dataGridViewCellStyle2;
            this.ColIn.FillWeight = 60F;
            this.ColIn.HeaderText = "WEJŚCIE";
            this.ColIn.MaxInputLength = 10;
            this.ColIn.Name = "ColIn";
            this.ColIn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColIn.Width = 60;
            // 
            // ColOut
            // 
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle3.Format = "N1";
            dataGridViewCellStyle3.NullValue = null;
            this.ColOut.DefaultCellStyle = dataGridViewCellStyle3;
            this.ColOut.FillWeight = 60F;
            this.ColOut.HeaderText = "WYJŚCIE";
            this.ColOut.MaxInputLength = 10;
            this.ColOut.Name = "ColOut";
            this.ColOut.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColOut.Width = 60;
            // 
            // OpenBtn
            // 
            this.OpenBtn.Location = new System.Drawing.Point(315, 17);
            this.OpenBtn.Name = "OpenBtn";
            this.OpenBtn.Size = new System.Drawing.Size(75, 23);
            this.OpenBtn.TabIndex = 16;
            this.OpenBtn.Text = "Open";
            this.OpenBtn.UseVisualStyleBackColor = true;
            this.OpenBtn.Click += new System.EventHandler(this.OpenBtn_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.GridCalibLin);
            this.panel1.Controls.Add(this.comboBoxEx1);
            this.panel1.Controls.Add(this.BLineActualCalib);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(0, 30);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(169, 692);
            this.panel1.TabIndex = 17;
            // 
            // comboBoxEx1
            // 
            this.comboBoxEx1.DisplayMember = "Text";
            this.comboBoxEx1.Dock = System.Windows.Forms.DockStyle.Top;
            this.comboBoxEx1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBoxEx1.FormattingEnabled = true;
            this.comboBoxEx1.ItemHeight = 14;
            this.comboBoxEx1.Location = new System.Drawing.Point(0, 18);
            this.comboBoxEx1.Name = "comboBoxEx1";
            this.comboBoxEx1.Size = new System.Drawing.Size(169, 20);
            this.comboBoxEx1.TabIndex = 185;
            this.comboBoxEx1.Visible = false;
            // 
            // BLineActualCalib
            // 
            this.BLineActualCalib.Angle = 90;
            this.BLineActualCalib.Dock = System.Windows.Forms.DockStyle.Top;
            this.BLineActualCalib.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BLineActualCalib.ForeColor = System.Drawing.Color.DarkBlue;
            this.BLineActualCalib.Location = new System.Drawing.Point(0, 0);
            this.BLineActualCalib.Name = "BLineActualCalib";
            this.BLineActualCalib.Size = new System.Drawing.Size(169, 18);
            this.BLineActualCalib.TabIndex = 182;
            this.BLineActualCalib.Text = "Aktualna kalibracja";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.AutoLevelsChBox);
            this.panel2.Controls.Add(this.LabelStartCalib);
            this.panel2.Controls.Add(this.DtStart);
            this.panel2.Controls.Add(this.OpenBtn);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(169, 48);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(521, 47);
            this.panel2.TabIndex = 183;
            // 
            // AutoLevelsChBox
            // 
            this.AutoLevelsChBox.AutoSize = true;
            this.AutoLevelsChBox.Location = new System.Drawing.Point(143, 22);
            this.AutoLevelsChBox.Name = "AutoLevelsChBox";
            this.AutoLevelsChBox.Size = new System.Drawing.Size(168, 17);
            this.AutoLevelsChBox.TabIndex = 186;
            this.AutoLevelsChBox.Text = "Automatycznie wykryj poziomy";
            this.AutoLevelsChBox.UseVisualStyleBackColor = true;
            // 
            // LabelStartCalib
            // 
            this.LabelStartCalib.Location = new System.Drawing.Point(11, 4);
            this.LabelStartCalib.Name = "LabelStartCalib";
            this.LabelStartCalib.Size = new System.Drawing.Size(101, 16);
            this.LabelStartCalib.TabIndex = 181;
            this.LabelStartCalib.Text = "Początek kalibracji";
            this.LabelStartCalib.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // DtStart
            // 
            this.DtStart.BackgroundStyle.Class = "DateTimeInputBackground";
            this.DtStart.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DtStart.ButtonDropDown.Shortcut = DevComponents.DotNetBar.eShortcut.AltDown;
            this.DtStart.ButtonDropDown.Visible = true;
            this.DtStart.CustomFormat = "yyyy-MM-dd  HH:mm";
            this.DtStart.Format = DevComponents.Editors.eDateTimePickerFormat.Custom;
            this.DtStart.Location = new System.Drawing.Point(14, 20);
            this.DtStart.MaxDate = new System.DateTime(3000, 12, 31, 0, 0, 0, 0);
            this.DtStart.MinDate = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
            this.DtStart.MonthCalendar.AnnuallyMarkedDates = new System.DateTime[0];
            this.DtStart.MonthCalendar.BackgroundStyle.BackColor = System.Drawing.SystemColors.Window;
            this.DtStart.MonthCalendar.BackgroundStyle.Class = "";
            this.DtStart.MonthCalendar.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DtStart.MonthCalendar.CommandsBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.DtStart.MonthCalendar.CommandsBackgroundStyle.BackColorGradientAngle = 90;
            this.DtStart.MonthCalendar.CommandsBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.DtStart.MonthCalendar.CommandsBackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.DtStart.MonthCalendar.CommandsBackgroundStyle.BorderTopColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.DtStart.MonthCalendar.CommandsBackgroundStyle.BorderTopWidth = 1;
            this.DtStart.MonthCalendar.CommandsBackgroundStyle.Class = "";
            this.DtStart.MonthCalendar.CommandsBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DtStart.MonthCalendar.DisplayMonth = new System.DateTime(2009, 8, 1, 0, 0, 0, 0);
            this.DtStart.MonthCalendar.FirstDayOfWeek = System.DayOfWeek.Monday;
            this.DtStart.MonthCalendar.MarkedDates = new System.DateTime[0];
            this.DtStart.MonthCalendar.MonthlyMarkedDates = new System.DateTime[0];
            this.DtStart.MonthCalendar.NavigationBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.DtStart.MonthCalendar.NavigationBackgroundStyle.BackColorGradientAngle = 90;
            this.DtStart.MonthCalendar.NavigationBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.DtStart.MonthCalendar.NavigationBackgroundStyle.Class = "";
            this.DtStart.MonthCalendar.NavigationBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DtStart.MonthCalendar.TodayButtonVisible = true;
            this.DtStart.MonthCalendar.WeeklyMarkedDays = new System.DayOfWeek[0];
            this.DtStart.MonthCalendar.WeekOfYearRule = System.Globalization.CalendarWeekRule.FirstFourDayWeek;
            this.DtStart.Name = "DtStart";
            this.DtStart.Size = new System.Drawing.Size(123, 20);
            this.DtStart.TabIndex = 18;
            this.DtStart.Value = new System.DateTime(2009, 1, 1, 6, 0, 0, 0);
            // 
            // OpenFileDlg
            // 
            this.OpenFileDlg.DefaultExt = "txt";
            this.OpenFileDlg.Filter = "Pliki danych (*.mmc)|*.mmc";
            this.OpenFileDlg.ShowReadOnly = true;
            // 
            // ContextMenu1
            // 
            this.ContextMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MI_Add,
            this.MI_Del});
            this.ContextMenu1.Name = "ContextMenu1";
            this.ContextMenu1.Size = new System.Drawing.Size(109, 48);
            this.ContextMenu1.Opening += new System.ComponentModel.CancelEventHandler(this.ContextMenu1_Opening);
            // 
            // MI_Add
            // 
            this.MI_Add.Image = ((System.Drawing.Image)(resources.GetObject("MI_Add.Image")));
            this.MI_Add.Name = "MI_Add";
            this.MI_Add.Size = new System.Drawing.Size(108, 22);
            this.MI_Add.Text = "_Dodaj";
            this.MI_Add.Click += new System.EventHandler(this.MI_Add_Click);
            // 
            // MI_Del
            // 
            this.MI_Del.Image = ((System.Drawing.Image)(resources.GetObject("MI_Del.Image")));
            this.MI_Del.Name = "MI_Del";
            this.MI_Del.Size = new System.Drawing.Size(108, 22);
            this.MI_Del.Text = "_Usuń";
            this.MI_Del.Click += new System.EventHandler(this.MI_Del_Click);
            // 
            // BLineMMCKalib
            // 
            this.BLineMMCKalib.Angle = 90;
            this.BLineMMCKalib.Dock = System.Windows.Forms.DockStyle.Top;
            this.BLineMMCKalib.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BLineMMCKalib.ForeColor = System.Drawing.Color.DarkBlue;
            this.BLineMMCKalib.Location = new System.Drawing.Point(169, 95);
            this.BLineMMCKalib.Name = "BLineMMCKalib";
            this.BLineMMCKalib.Size = new System.Drawing.Size(521, 18);
            this.BLineMMCKalib.TabIndex = 180;
            this.BLineMMCKalib.Text = "__Kalibracja z pliku mmc";
            this.BLineMMCKalib.Visible = false;
            // 
            // BLineChart
            // 
            this.BLineChart.Angle = 90;
            this.BLineChart.Dock = System.Windows.Forms.DockStyle.Top;
            this.BLineChart.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BLineChart.ForeColor = System.Drawing.Color.DarkBlue;
            this.BLineChart.Location = new System.Drawing.Point(169, 30);
            this.BLineChart.Name = "BLineChart";
            this.BLineChart.Size = new System.Drawing.Size(521, 18);
            this.BLineChart.TabIndex = 181;
            this.BLineChart.Text = "Wykres";
            // 
            // BevelLineCalibType
            // 
            this.BevelLineCalibType.Angle = 90;
            this.BevelLineCalibType.Dock = System.Windows.Forms.DockStyle.Top;
            this.BevelLineCalibType.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BevelLineCalibType.ForeColor = System.Drawing.Color.DarkBlue;
            this.BevelLineCalibType.Location = new System.Drawing.Point(0, 0);
            this.BevelLineCalibType.Name = "BevelLineCalibType";
            this.BevelLineCalibType.Size = new System.Drawing.Size(690, 30);
            this.BevelLineCalibType.TabIndex = 15;
            this.BevelLineCalibType.Text = "Calib type";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel1.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Outset;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Controls.Add(this.LabelY, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.LabelX, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(169, 113);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(521, 25);
            this.tableLayoutPanel1.TabIndex = 185;
            // 
            // LabelY
            // 
            this.LabelY.BackColor = System.Drawing.Color.Transparent;
            this.LabelY.BackgroundStyle.Class = "";
            this.LabelY.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.LabelY.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LabelY.Location = new System.Drawing.Point(127, 5);
            this.LabelY.Name = "LabelY";
            this.LabelY.Size = new System.Drawing.Size(400, 15);
            this.LabelY.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.LabelY.TabIndex = 2;
            this.LabelY.Text = "Y: ";
            // 
            // LabelX
            // 
            this.LabelX.BackColor = System.Drawing.Color.Transparent;
            this.LabelX.BackgroundStyle.Class = "";
            this.LabelX.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.LabelX.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LabelX.Location = new System.Drawing.Point(5, 5);
            this.LabelX.Name = "LabelX";
            this.LabelX.Size = new System.Drawing.Size(114, 15);
            this.LabelX.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.LabelX.TabIndex = 1;
            this.LabelX.Text = "X: ";
            // 
            // CanvCalibLinearMMCTeeChart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.BLineMMCKalib);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.BLineChart);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.BevelLineCalibType);
            this.Name = "CanvCalibLinearMMCTeeChart";
            this.Size = new System.Drawing.Size(690, 722);
            ((System.ComponentModel.ISupportInitialize)(this.GridCalibLin)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DtStart)).EndInit();
            this.ContextMenu1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private DevComponents.DotNetBar.Controls.DataGridViewX GridCalibLin;
        private Torlafen.Kernel.BevelLine BevelLineCalibType;
        private System.Windows.Forms.Button OpenBtn;
        private System.Windows.Forms.Panel panel1;
        private DevComponents.Editors.DateTimeAdv.DateTimeInput DtStart;
        private Torlafen.Kernel.BevelLine BLineMMCKalib;
        private Torlafen.Kernel.BevelLine BLineChart;
        private System.Windows.Forms.Label LabelStartCalib;
        private System.Windows.Forms.OpenFileDialog OpenFileDlg;
        private Torlafen.Kernel.BevelLine BLineActualCalib;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ContextMenuStrip ContextMenu1;
        private System.Windows.Forms.ToolStripMenuItem MI_Add;
        private System.Windows.Forms.ToolStripMenuItem MI_Del;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColIn;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColOut;
        private DevComponents.DotNetBar.Controls.ComboBoxEx comboBoxEx1;
        private System.Windows.Forms.CheckBox AutoLevelsChBox;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        public DevComponents.DotNetBar.LabelX LabelY;
        public DevComponents.DotNetBar.LabelX LabelX;
    }
}
