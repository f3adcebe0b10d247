namespace Torlafen.ConfigTools
{
    partial class ModList
    {
        /// <summary>
        /// Kontener komponentów formularza.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Zwalnia używane zasoby.
        /// </summary>
        /// <param name="disposing">Wartość true jeżeli zasoby zarządzane mają zostać zwolnione.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.ListViewModules = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.TextBoxUniqName = new System.Windows.Forms.TextBox();
            this.TextBoxObjID = new System.Windows.Forms.MaskedTextBox();
            this.TextBoxInfo = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.ButtonAdd = new System.Windows.Forms.Button();
            this.TextBoxName = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.ComboBoxModType = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.bevelLine1 = new Torlafen.Kernel.BevelLine();
            this.okCancelLogo1 = new Torlafen.CommonComp.OkCancelLogo();
            this.brwsTable = new Torlafen.CommonComp.BrwsTable(this.components);
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.brwsTable)).BeginInit();
            this.SuspendLayout();
            // 
            // ListViewModules
            // 
            this.ListViewModules.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6});
            this.ListViewModules.FullRowSelect = true;
            this.ListViewModules.GridLines = true;
            this.ListViewModules.HideSelection = false;
            this.ListViewModules.Location = new System.Drawing.Point(12, 28);
            this.ListViewModules.MultiSelect = false;
            this.ListViewModules.Name = "ListViewModules";
            this.ListViewModules.ShowGroups = false;
            this.ListViewModules.ShowItemToolTips = true;
            this.ListViewModules.Size = new System.Drawing.Size(667, 122);
            this.ListViewModules.TabIndex = 2;
            this.ListViewModules.UseCompatibleStateImageBehavior = false;
            this.ListViewModules.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Lp.";
            this.columnHeader1.Width = 30;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Typ";
            this.columnHeader2.Width = 55;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "ID obiektu";
            this.columnHeader3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader3.Width = 70;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Nazwa unikalna";
            this.columnHeader4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader4.Width = 95;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Pełna nazwa";
            this.columnHeader5.Width = 150;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Opis";
            this.columnHeader6.Width = 260;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.TextBoxUniqName);
            this.groupBox1.Controls.Add(this.TextBoxObjID);
            this.groupBox1.Controls.Add(this.TextBoxInfo);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.ButtonAdd);
            this.groupBox1.Controls.Add(this.TextBoxName);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.ComboBoxModType);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(12, 340);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(667, 112);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Nowy moduł";
            // 
            // TextBoxUniqName
            // 
            this.TextBoxUniqName.Location = new System.Drawing.Point(303, 25);
            this.TextBoxUniqName.MaxLength = 60;
            this.TextBoxUniqName.Name = "TextBoxUniqName";
            this.TextBoxUniqName.Size = new System.Drawing.Size(272, 20);
            this.TextBoxUniqName.TabIndex = 10;
            // 
            // TextBoxObjID
            // 
            this.TextBoxObjID.Location = new System.Drawing.Point(70, 55);
            this.TextBoxObjID.Mask = "00000";
            this.TextBoxObjID.Name = "TextBoxObjID";
            this.TextBoxObjID.PromptChar = '.';
            this.TextBoxObjID.Size = new System.Drawing.Size(131, 20);
            this.TextBoxObjID.TabIndex = 2;
            this.TextBoxObjID.TextMaskFormat = System.Windows.Forms.MaskFormat.ExcludePromptAndLiterals;
            // 
            // TextBoxInfo
            // 
            this.TextBoxInfo.Location = new System.Drawing.Point(70, 81);
            this.TextBoxInfo.Multiline = true;
            this.TextBoxInfo.Name = "TextBoxInfo";
            this.TextBoxInfo.Size = new System.Drawing.Size(591, 23);
            this.TextBoxInfo.TabIndex = 4;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 91);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(28, 13);
            this.label5.TabIndex = 9;
            this.label5.Text = "Opis";
            // 
            // ButtonAdd
            // 
            this.ButtonAdd.Location = new System.Drawing.Point(586, 24);
            this.ButtonAdd.Name = "ButtonAdd";
            this.ButtonAdd.Size = new System.Drawing.Size(75, 23);
            this.ButtonAdd.TabIndex = 5;
            this.ButtonAdd.Text = "Dodaj";
            this.ButtonAdd.UseVisualStyleBackColor = true;
            this.ButtonAdd.Click += new System.EventHandler(this.ButtonAdd_Click);
            // 
            // TextBoxName
            // 
            this.TextBoxName.Location = new System.Drawing.Point(303, 55);
            this.TextBoxName.MaxLength = 60;
            this.TextBoxName.Name = "TextBoxName";
            this.TextBoxName.Size = new System.Drawing.Size(358, 20);
            this.TextBoxName.TabIndex = 3;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(214, 58);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(70, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Pełna nazwa";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(214, 28);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(83, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Nazwa unikalna";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 58);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(58, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "ID Obiektu";
            // 
            // ComboBoxModType
            // 
            this.ComboBoxModType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxModType.FormattingEnabled = true;
            this.ComboBoxModType.Location = new System.Drawing.Point(70, 25);
            this.ComboBoxModType.Name = "ComboBoxModType";
            this.ComboBoxModType.Size = new System.Drawing.Size(131, 21);
            this.ComboBoxModType.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 29);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(25, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Typ";
            // 
            // bevelLine1
            // 
            this.bevelLine1.Angle = 90;
            this.bevelLine1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.bevelLine1.ForeColor = System.Drawing.Color.DarkBlue;
            this.bevelLine1.Location = new System.Drawing.Point(12, 3);
            this.bevelLine1.Name = "bevelLine1";
            this.bevelLine1.Size = new System.Drawing.Size(667, 23);
            this.bevelLine1.TabIndex = 1;
            this.bevelLine1.Text = "Lista modułów i obiektów funkcjonalnych aplikacji";
            // 
            // okCancelLogo1
            // 
            this.okCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.okCancelLogo1.Location = new System.Drawing.Point(0, 464);
            this.okCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
            this.okCancelLogo1.Name = "okCancelLogo1";
            this.okCancelLogo1.Size = new System.Drawing.Size(691, 48);
            this.okCancelLogo1.TabIndex = 0;
            // 
            // brwsTable
            // 
            this.brwsTable.AlternatingRowColor = System.Drawing.Color.WhiteSmoke;
            this.brwsTable.FullRowSelect = true;
            this.brwsTable.GridLines = XPTable.Models.GridLines.Both;
            this.brwsTable.Location = new System.Drawing.Point(12, 165);
            this.brwsTable.Name = "brwsTable";
            this.brwsTable.Size = new System.Drawing.Size(667, 150);
            this.brwsTable.TabIndex = 0;
            // 
            // ModList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(691, 512);
            this.Controls.Add(this.brwsTable);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.ListViewModules);
            this.Controls.Add(this.bevelLine1);
            this.Controls.Add(this.okCancelLogo1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ModList";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Moduły TORLAFEN";
            this.Load += new System.EventHandler(this.ModList_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.brwsTable)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private Torlafen.CommonComp.OkCancelLogo okCancelLogo1;
        private Torlafen.Kernel.BevelLine bevelLine1;
        private System.Windows.Forms.ListView ListViewModules;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button ButtonAdd;
        private System.Windows.Forms.TextBox TextBoxName;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox ComboBoxModType;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox TextBoxInfo;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.MaskedTextBox TextBoxObjID;
        private System.Windows.Forms.TextBox TextBoxUniqName;
        private Torlafen.CommonComp.BrwsTable brwsTable;
    }
}
