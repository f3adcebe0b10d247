namespace Torlafen.FleetMgr.Import
{
    partial class ImportSourceCanv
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
            this.BtnChoseFile = new System.Windows.Forms.Button();
            this.LabelFileName = new System.Windows.Forms.Label();
            this.TBoxFileName = new System.Windows.Forms.TextBox();
            this.OpenFileDlg = new System.Windows.Forms.OpenFileDialog();
            this.LabelFileInfo = new System.Windows.Forms.Label();
            this.LabelRecLines = new System.Windows.Forms.Label();
            this.LabelRecCol = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // BtnChoseFile
            // 
            this.BtnChoseFile.Location = new System.Drawing.Point(379, 44);
            this.BtnChoseFile.Name = "BtnChoseFile";
            this.BtnChoseFile.Size = new System.Drawing.Size(26, 23);
            this.BtnChoseFile.TabIndex = 0;
            this.BtnChoseFile.Text = "...";
            this.BtnChoseFile.UseVisualStyleBackColor = true;
            this.BtnChoseFile.Click += new System.EventHandler(this.OnBtnChoseFileClick);
            // 
            // LabelFileName
            // 
            this.LabelFileName.AutoSize = true;
            this.LabelFileName.Location = new System.Drawing.Point(58, 29);
            this.LabelFileName.Name = "LabelFileName";
            this.LabelFileName.Size = new System.Drawing.Size(74, 13);
            this.LabelFileName.TabIndex = 1;
            this.LabelFileName.Text = "-Plik z danymi:";
            // 
            // TBoxFileName
            // 
            this.TBoxFileName.Location = new System.Drawing.Point(61, 45);
            this.TBoxFileName.Name = "TBoxFileName";
            this.TBoxFileName.ReadOnly = true;
            this.TBoxFileName.Size = new System.Drawing.Size(312, 20);
            this.TBoxFileName.TabIndex = 2;
            // 
            // OpenFileDlg
            // 
            this.OpenFileDlg.DefaultExt = "*.csv";
            this.OpenFileDlg.Filter = "Plik csv (*.csv)|*.csv|Plik tekstowy (*.txt)|*.txt";
            // 
            // LabelFileInfo
            // 
            this.LabelFileInfo.AutoSize = true;
            this.LabelFileInfo.Location = new System.Drawing.Point(58, 80);
            this.LabelFileInfo.Name = "LabelFileInfo";
            this.LabelFileInfo.Size = new System.Drawing.Size(90, 13);
            this.LabelFileInfo.TabIndex = 3;
            this.LabelFileInfo.Text = "-Informaja o pliku:";
            // 
            // LabelRecLines
            // 
            this.LabelRecLines.AutoSize = true;
            this.LabelRecLines.Location = new System.Drawing.Point(81, 102);
            this.LabelRecLines.Name = "LabelRecLines";
            this.LabelRecLines.Size = new System.Drawing.Size(79, 13);
            this.LabelRecLines.TabIndex = 4;
            this.LabelRecLines.Text = "-Ilość rekordów";
            // 
            // LabelRecCol
            // 
            this.LabelRecCol.AutoSize = true;
            this.LabelRecCol.Location = new System.Drawing.Point(81, 124);
            this.LabelRecCol.Name = "LabelRecCol";
            this.LabelRecCol.Size = new System.Drawing.Size(105, 13);
            this.LabelRecCol.TabIndex = 5;
            this.LabelRecCol.Text = "-Ilość pozycji danych";
            // 
            // ImportSourceCanv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.LabelRecCol);
            this.Controls.Add(this.LabelRecLines);
            this.Controls.Add(this.LabelFileInfo);
            this.Controls.Add(this.TBoxFileName);
            this.Controls.Add(this.LabelFileName);
            this.Controls.Add(this.BtnChoseFile);
            this.Name = "ImportSourceCanv";
            this.Size = new System.Drawing.Size(457, 160);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button BtnChoseFile;
        private System.Windows.Forms.Label LabelFileName;
        private System.Windows.Forms.TextBox TBoxFileName;
        private System.Windows.Forms.OpenFileDialog OpenFileDlg;
        private System.Windows.Forms.Label LabelFileInfo;
        private System.Windows.Forms.Label LabelRecLines;
        private System.Windows.Forms.Label LabelRecCol;
    }
}
