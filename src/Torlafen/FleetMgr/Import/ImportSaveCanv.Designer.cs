namespace Torlafen.FleetMgr.Import
{
    partial class ImportSaveCanv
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
            this.LabelSummaryText = new System.Windows.Forms.Label();
            this.LabelAllRecords = new System.Windows.Forms.Label();
            this.LabelFilterRecords = new System.Windows.Forms.Label();
            this.LabelSkipRecords = new System.Windows.Forms.Label();
            this.LabelOkRecords = new System.Windows.Forms.Label();
            this.ChBoxSaveFilter = new System.Windows.Forms.CheckBox();
            this.RBtnModExists = new System.Windows.Forms.RadioButton();
            this.RBtnSaveNew = new System.Windows.Forms.RadioButton();
            this.CBoxFilters = new System.Windows.Forms.ComboBox();
            this.TBoxName = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // LabelSummaryText
            // 
            this.LabelSummaryText.AutoSize = true;
            this.LabelSummaryText.Location = new System.Drawing.Point(58, 29);
            this.LabelSummaryText.Name = "LabelSummaryText";
            this.LabelSummaryText.Size = new System.Drawing.Size(35, 13);
            this.LabelSummaryText.TabIndex = 0;
            this.LabelSummaryText.Text = "label1";
            // 
            // LabelAllRecords
            // 
            this.LabelAllRecords.AutoSize = true;
            this.LabelAllRecords.Location = new System.Drawing.Point(80, 52);
            this.LabelAllRecords.Name = "LabelAllRecords";
            this.LabelAllRecords.Size = new System.Drawing.Size(35, 13);
            this.LabelAllRecords.TabIndex = 1;
            this.LabelAllRecords.Text = "label1";
            // 
            // LabelFilterRecords
            // 
            this.LabelFilterRecords.AutoSize = true;
            this.LabelFilterRecords.Location = new System.Drawing.Point(80, 71);
            this.LabelFilterRecords.Name = "LabelFilterRecords";
            this.LabelFilterRecords.Size = new System.Drawing.Size(35, 13);
            this.LabelFilterRecords.TabIndex = 2;
            this.LabelFilterRecords.Text = "label2";
            // 
            // LabelSkipRecords
            // 
            this.LabelSkipRecords.AutoSize = true;
            this.LabelSkipRecords.Location = new System.Drawing.Point(80, 90);
            this.LabelSkipRecords.Name = "LabelSkipRecords";
            this.LabelSkipRecords.Size = new System.Drawing.Size(35, 13);
            this.LabelSkipRecords.TabIndex = 3;
            this.LabelSkipRecords.Text = "label3";
            // 
            // LabelOkRecords
            // 
            this.LabelOkRecords.AutoSize = true;
            this.LabelOkRecords.Location = new System.Drawing.Point(80, 109);
            this.LabelOkRecords.Name = "LabelOkRecords";
            this.LabelOkRecords.Size = new System.Drawing.Size(35, 13);
            this.LabelOkRecords.TabIndex = 4;
            this.LabelOkRecords.Text = "label4";
            // 
            // ChBoxSaveFilter
            // 
            this.ChBoxSaveFilter.AutoSize = true;
            this.ChBoxSaveFilter.Location = new System.Drawing.Point(61, 136);
            this.ChBoxSaveFilter.Name = "ChBoxSaveFilter";
            this.ChBoxSaveFilter.Size = new System.Drawing.Size(80, 17);
            this.ChBoxSaveFilter.TabIndex = 5;
            this.ChBoxSaveFilter.Text = "checkBox1";
            this.ChBoxSaveFilter.UseVisualStyleBackColor = true;
            this.ChBoxSaveFilter.CheckedChanged += new System.EventHandler(this.OnSaveCheckChanged);
            // 
            // RBtnModExists
            // 
            this.RBtnModExists.AutoSize = true;
            this.RBtnModExists.Enabled = false;
            this.RBtnModExists.Location = new System.Drawing.Point(83, 159);
            this.RBtnModExists.Name = "RBtnModExists";
            this.RBtnModExists.Size = new System.Drawing.Size(85, 17);
            this.RBtnModExists.TabIndex = 6;
            this.RBtnModExists.TabStop = true;
            this.RBtnModExists.Text = "radioButton1";
            this.RBtnModExists.UseVisualStyleBackColor = true;
            this.RBtnModExists.CheckedChanged += new System.EventHandler(this.OnSaveCheckChanged);
            // 
            // RBtnSaveNew
            // 
            this.RBtnSaveNew.AutoSize = true;
            this.RBtnSaveNew.Enabled = false;
            this.RBtnSaveNew.Location = new System.Drawing.Point(83, 186);
            this.RBtnSaveNew.Name = "RBtnSaveNew";
            this.RBtnSaveNew.Size = new System.Drawing.Size(85, 17);
            this.RBtnSaveNew.TabIndex = 7;
            this.RBtnSaveNew.TabStop = true;
            this.RBtnSaveNew.Text = "radioButton2";
            this.RBtnSaveNew.UseVisualStyleBackColor = true;
            this.RBtnSaveNew.CheckedChanged += new System.EventHandler(this.OnSaveCheckChanged);
            // 
            // CBoxFilters
            // 
            this.CBoxFilters.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBoxFilters.Enabled = false;
            this.CBoxFilters.FormattingEnabled = true;
            this.CBoxFilters.Location = new System.Drawing.Point(243, 158);
            this.CBoxFilters.Name = "CBoxFilters";
            this.CBoxFilters.Size = new System.Drawing.Size(145, 21);
            this.CBoxFilters.TabIndex = 8;
            this.CBoxFilters.SelectedIndexChanged += new System.EventHandler(this.OnFilterChanged);
            // 
            // TBoxName
            // 
            this.TBoxName.Enabled = false;
            this.TBoxName.Location = new System.Drawing.Point(243, 185);
            this.TBoxName.MaxLength = 49;
            this.TBoxName.Name = "TBoxName";
            this.TBoxName.Size = new System.Drawing.Size(145, 20);
            this.TBoxName.TabIndex = 9;
            // 
            // ImportSaveCanv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.TBoxName);
            this.Controls.Add(this.CBoxFilters);
            this.Controls.Add(this.RBtnSaveNew);
            this.Controls.Add(this.RBtnModExists);
            this.Controls.Add(this.ChBoxSaveFilter);
            this.Controls.Add(this.LabelOkRecords);
            this.Controls.Add(this.LabelSkipRecords);
            this.Controls.Add(this.LabelFilterRecords);
            this.Controls.Add(this.LabelAllRecords);
            this.Controls.Add(this.LabelSummaryText);
            this.Name = "ImportSaveCanv";
            this.Size = new System.Drawing.Size(509, 231);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label LabelSummaryText;
        private System.Windows.Forms.Label LabelAllRecords;
        private System.Windows.Forms.Label LabelFilterRecords;
        private System.Windows.Forms.Label LabelSkipRecords;
        private System.Windows.Forms.Label LabelOkRecords;
        private System.Windows.Forms.CheckBox ChBoxSaveFilter;
        private System.Windows.Forms.RadioButton RBtnModExists;
        private System.Windows.Forms.RadioButton RBtnSaveNew;
        private System.Windows.Forms.ComboBox CBoxFilters;
        private System.Windows.Forms.TextBox TBoxName;
    }
}
