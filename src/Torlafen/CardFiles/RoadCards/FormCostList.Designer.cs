namespace Torlafen.CardFiles.RoadCards
{
    partial class FormCostList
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
            System.Drawing.StringFormat stringFormat1 = new System.Drawing.StringFormat();
            this.Grid = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.DialogSaveFile = new System.Windows.Forms.SaveFileDialog();
            this.Table = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.BtnRemove = new DevComponents.DotNetBar.ButtonX();
            this.BtnExport = new DevComponents.DotNetBar.ButtonX();
            this.BtnImport = new DevComponents.DotNetBar.ButtonX();
            this.BtnAddCost = new DevComponents.DotNetBar.ButtonX();
            this.panel2 = new System.Windows.Forms.Panel();
            this.SearchBox = new Torlafen.CardFiles.RoadCards.Controls.SearchBox();
            this.Spinner = new Torlafen.CardFiles.RoadCards.Controls.Spinner();
            this.Worker = new System.ComponentModel.BackgroundWorker();
            this.BtnAddCostSpinner = new DevComponents.DotNetBar.ButtonX();
            this.BtnImportSpinner = new DevComponents.DotNetBar.ButtonX();
            this.SearchBoxTimer = new System.Windows.Forms.Timer(this.components);
            this.ColumnType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnCostNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnImportDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnUnit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
            this.Table.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // Grid
            // 
            this.Grid.AllowUserToAddRows = false;
            this.Grid.AllowUserToDeleteRows = false;
            this.Grid.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.White;
            this.Grid.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.Grid.BackgroundColor = System.Drawing.Color.White;
            this.Grid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.Grid.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.Cyan;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.Grid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.Grid.ColumnHeadersHeight = 30;
            this.Grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnType,
            this.ColumnCostNumber,
            this.ColumnImportDate,
            this.ColumnUnit,
            this.ColumnDescription});
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.Grid.DefaultCellStyle = dataGridViewCellStyle3;
            this.Grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Grid.EnableHeadersVisualStyles = false;
            this.Grid.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(225)))), ((int)(((byte)(225)))));
            this.Grid.Location = new System.Drawing.Point(0, 76);
            this.Grid.Margin = new System.Windows.Forms.Padding(0);
            this.Grid.Name = "Grid";
            this.Grid.ReadOnly = true;
            this.Grid.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.Grid.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.Grid.RowHeadersVisible = false;
            this.Grid.RowHeadersWidth = 50;
            this.Grid.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.Grid.RowTemplate.Height = 25;
            this.Grid.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.Grid.SelectAllSignVisible = false;
            this.Grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.Grid.ShowEditingIcon = false;
            this.Grid.Size = new System.Drawing.Size(834, 568);
            this.Grid.TabIndex = 1;
            this.Grid.VirtualMode = true;
            this.Grid.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.Grid_CellValueNeeded);
            this.Grid.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.Grid_ColumnWidthChanged);
            // 
            // DialogSaveFile
            // 
            this.DialogSaveFile.Filter = "Pliki csv|*.csv";
            // 
            // Table
            // 
            this.Table.ColumnCount = 1;
            this.Table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.Table.Controls.Add(this.Grid, 0, 2);
            this.Table.Controls.Add(this.panel1, 0, 0);
            this.Table.Controls.Add(this.panel2, 0, 1);
            this.Table.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Table.Location = new System.Drawing.Point(0, 0);
            this.Table.Name = "Table";
            this.Table.RowCount = 4;
            this.Table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 52F));
            this.Table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.Table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.Table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.Table.Size = new System.Drawing.Size(834, 664);
            this.Table.TabIndex = 3;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel1.Controls.Add(this.BtnRemove);
            this.panel1.Controls.Add(this.BtnExport);
            this.panel1.Controls.Add(this.BtnImport);
            this.panel1.Controls.Add(this.BtnAddCost);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(834, 52);
            this.panel1.TabIndex = 2;
            // 
            // BtnRemove
            // 
            this.BtnRemove.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BtnRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnRemove.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.BtnRemove.Location = new System.Drawing.Point(741, 12);
            this.BtnRemove.Margin = new System.Windows.Forms.Padding(12);
            this.BtnRemove.Name = "BtnRemove";
            this.BtnRemove.Size = new System.Drawing.Size(72, 28);
            this.BtnRemove.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.BtnRemove.TabIndex = 6;
            this.BtnRemove.Text = "Usuń";
            this.BtnRemove.Click += new System.EventHandler(this.BtnDeleteCost_Click);
            // 
            // BtnExport
            // 
            this.BtnExport.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BtnExport.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.BtnExport.Location = new System.Drawing.Point(267, 12);
            this.BtnExport.Margin = new System.Windows.Forms.Padding(0, 12, 0, 12);
            this.BtnExport.Name = "BtnExport";
            this.BtnExport.Size = new System.Drawing.Size(104, 28);
            this.BtnExport.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.BtnExport.TabIndex = 5;
            this.BtnExport.Text = "Eksportuj...";
            this.BtnExport.Click += new System.EventHandler(this.BtnExportCosts_Click);
            // 
            // BtnImport
            // 
            this.BtnImport.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BtnImport.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.BtnImport.Location = new System.Drawing.Point(161, 12);
            this.BtnImport.Margin = new System.Windows.Forms.Padding(20, 12, 2, 12);
            this.BtnImport.Name = "BtnImport";
            this.BtnImport.Size = new System.Drawing.Size(104, 28);
            this.BtnImport.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.BtnImport.TabIndex = 4;
            this.BtnImport.Text = "Importuj...";
            this.BtnImport.Click += new System.EventHandler(this.BtnImportCosts_Click);
            // 
            // BtnAddCost
            // 
            this.BtnAddCost.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BtnAddCost.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.BtnAddCost.Location = new System.Drawing.Point(21, 12);
            this.BtnAddCost.Margin = new System.Windows.Forms.Padding(12, 12, 0, 12);
            this.BtnAddCost.Name = "BtnAddCost";
            this.BtnAddCost.Size = new System.Drawing.Size(120, 28);
            this.BtnAddCost.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.BtnAddCost.TabIndex = 3;
            this.BtnAddCost.Text = "Dodaj koszt";
            this.BtnAddCost.Click += new System.EventHandler(this.BtnAddCost_Click);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(252)))), ((int)(((byte)(252)))));
            this.panel2.Controls.Add(this.SearchBox);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 52);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(834, 24);
            this.panel2.TabIndex = 3;
            this.panel2.Paint += new System.Windows.Forms.PaintEventHandler(this.panel2_Paint);
            // 
            // SearchBox
            // 
            this.SearchBox.BackColor = System.Drawing.Color.White;
            this.SearchBox.Location = new System.Drawing.Point(102, 2);
            this.SearchBox.Margin = new System.Windows.Forms.Padding(2);
            this.SearchBox.Name = "SearchBox";
            this.SearchBox.Size = new System.Drawing.Size(200, 20);
            this.SearchBox.TabIndex = 0;
            this.SearchBox.TextChanged += new System.EventHandler(this.FilterChanged);
            // 
            // Spinner
            // 
            this.Spinner.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.Spinner.BackColor = System.Drawing.Color.Transparent;
            this.Spinner.Font = new System.Drawing.Font("Microsoft Sans Serif", 23.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Spinner.ForeColor = System.Drawing.Color.Gray;
            stringFormat1.Alignment = System.Drawing.StringAlignment.Center;
            stringFormat1.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat1.LineAlignment = System.Drawing.StringAlignment.Center;
            stringFormat1.Trimming = System.Drawing.StringTrimming.Character;
            this.Spinner.Format = stringFormat1;
            this.Spinner.Location = new System.Drawing.Point(129, 138);
            this.Spinner.Name = "Spinner";
            this.Spinner.Size = new System.Drawing.Size(577, 148);
            this.Spinner.SpinnertToTextRatio = 0.33F;
            this.Spinner.TabIndex = 13;
            this.Spinner.Text = "Ładowanie";
            this.Spinner.Visible = false;
            // 
            // Worker
            // 
            this.Worker.WorkerSupportsCancellation = true;
            this.Worker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.Worker_DoWork);
            this.Worker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.Worker_RunWorkerCompleted);
            // 
            // BtnAddCostSpinner
            // 
            this.BtnAddCostSpinner.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BtnAddCostSpinner.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.BtnAddCostSpinner.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.BtnAddCostSpinner.Location = new System.Drawing.Point(291, 290);
            this.BtnAddCostSpinner.Margin = new System.Windows.Forms.Padding(12, 12, 0, 12);
            this.BtnAddCostSpinner.Name = "BtnAddCostSpinner";
            this.BtnAddCostSpinner.Size = new System.Drawing.Size(120, 28);
            this.BtnAddCostSpinner.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.BtnAddCostSpinner.TabIndex = 4;
            this.BtnAddCostSpinner.Text = "Dodaj koszt";
            this.BtnAddCostSpinner.Visible = false;
            this.BtnAddCostSpinner.Click += new System.EventHandler(this.BtnAddCost_Click);
            // 
            // BtnImportSpinner
            // 
            this.BtnImportSpinner.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BtnImportSpinner.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.BtnImportSpinner.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.BtnImportSpinner.Location = new System.Drawing.Point(423, 290);
            this.BtnImportSpinner.Margin = new System.Windows.Forms.Padding(20, 12, 2, 12);
            this.BtnImportSpinner.Name = "BtnImportSpinner";
            this.BtnImportSpinner.Size = new System.Drawing.Size(120, 28);
            this.BtnImportSpinner.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.BtnImportSpinner.TabIndex = 5;
            this.BtnImportSpinner.Text = "Importuj...";
            this.BtnImportSpinner.Visible = false;
            this.BtnImportSpinner.Click += new System.EventHandler(this.BtnImportCosts_Click);
            // 
            // SearchBoxTimer
            // 
            this.SearchBoxTimer.Interval = 500;
            this.SearchBoxTimer.Tick += new System.EventHandler(this.SearchBoxTimer_Tick);
            // 
            // ColumnType
            // 
            this.ColumnType.HeaderText = "Typ";
            this.ColumnType.Name = "ColumnType";
            this.ColumnType.ReadOnly = true;
            // 
            // ColumnCostNumber
            // 
            this.ColumnCostNumber.HeaderText = "Numer";
            this.ColumnCostNumber.Name = "ColumnCostNumber";
            this.ColumnCostNumber.ReadOnly = true;
            this.ColumnCostNumber.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnCostNumber.Width = 200;
            // 
            // ColumnImportDate
            // 
            this.ColumnImportDate.HeaderText = "Data importu";
            this.ColumnImportDate.Name = "ColumnImportDate";
            this.ColumnImportDate.ReadOnly = true;
            this.ColumnImportDate.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnImportDate.Width = 200;
            // 
            // ColumnUnit
            // 
            this.ColumnUnit.HeaderText = "Jednostka";
            this.ColumnUnit.Name = "ColumnUnit";
            this.ColumnUnit.ReadOnly = true;
            this.ColumnUnit.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColumnDescription
            // 
            this.ColumnDescription.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ColumnDescription.HeaderText = "Opis";
            this.ColumnDescription.Name = "ColumnDescription";
            this.ColumnDescription.ReadOnly = true;
            this.ColumnDescription.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // FormCostList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(834, 664);
            this.Controls.Add(this.BtnImportSpinner);
            this.Controls.Add(this.BtnAddCostSpinner);
            this.Controls.Add(this.Spinner);
            this.Controls.Add(this.Table);
            this.Name = "FormCostList";
            this.Text = "Kartoteka kosztów";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormCostList_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
            this.Table.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private DevComponents.DotNetBar.Controls.DataGridViewX Grid;
        private System.Windows.Forms.SaveFileDialog DialogSaveFile;
        private System.Windows.Forms.TableLayoutPanel Table;
        private System.Windows.Forms.Panel panel1;
        private DevComponents.DotNetBar.ButtonX BtnRemove;
        private DevComponents.DotNetBar.ButtonX BtnExport;
        private DevComponents.DotNetBar.ButtonX BtnImport;
        private DevComponents.DotNetBar.ButtonX BtnAddCost;
        private System.Windows.Forms.Panel panel2;
        private Torlafen.CardFiles.RoadCards.Controls.SearchBox SearchBox;
        private Torlafen.CardFiles.RoadCards.Controls.Spinner Spinner;
        private System.ComponentModel.BackgroundWorker Worker;
        private DevComponents.DotNetBar.ButtonX BtnAddCostSpinner;
        private DevComponents.DotNetBar.ButtonX BtnImportSpinner;
        private System.Windows.Forms.Timer SearchBoxTimer;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnType;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnCostNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnImportDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnUnit;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDescription;
    }
}
