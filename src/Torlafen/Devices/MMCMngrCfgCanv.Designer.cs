namespace Torlafen.Devices
{
    partial class MMCMngrCfgCanv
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
            this.BevelConnection = new Torlafen.Kernel.BevelLine();
            this.TBoxPort = new Torlafen.CommonComp.NumericTextBox();
            this.LabelPort = new System.Windows.Forms.Label();
            this.LabelWorkDir = new System.Windows.Forms.Label();
            this.BevelFolders = new Torlafen.Kernel.BevelLine();
            this.TBoxWorkDir = new System.Windows.Forms.TextBox();
            this.BtnChoseDir = new System.Windows.Forms.Button();
            this.ChbMoveFiles = new System.Windows.Forms.CheckBox();
            this.BtnChoseMoveDir = new System.Windows.Forms.Button();
            this.TBoxMoveDir = new System.Windows.Forms.TextBox();
            this.LabelMoveDir = new System.Windows.Forms.Label();
            this.FolderBrowserDlg = new System.Windows.Forms.FolderBrowserDialog();
            this.BevelOptionEx = new Torlafen.Kernel.BevelLine();
            this.ChbCompress = new System.Windows.Forms.CheckBox();
            this.BtnChoseCalibDir = new System.Windows.Forms.Button();
            this.TBoxCalibDir = new System.Windows.Forms.TextBox();
            this.LabelCalibDir = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // BevelConnection
            // 
            this.BevelConnection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BevelConnection.Angle = 90;
            this.BevelConnection.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BevelConnection.ForeColor = System.Drawing.Color.DarkBlue;
            this.BevelConnection.Location = new System.Drawing.Point(16, 6);
            this.BevelConnection.Name = "BevelConnection";
            this.BevelConnection.Size = new System.Drawing.Size(377, 18);
            this.BevelConnection.TabIndex = 17;
            this.BevelConnection.Text = "Połączenie";
            // 
            // TBoxPort
            // 
            this.TBoxPort.Location = new System.Drawing.Point(148, 30);
            this.TBoxPort.Name = "TBoxPort";
            this.TBoxPort.Size = new System.Drawing.Size(76, 20);
            this.TBoxPort.TabIndex = 25;
            this.TBoxPort.Text = "";
            // 
            // LabelPort
            // 
            this.LabelPort.AutoSize = true;
            this.LabelPort.Location = new System.Drawing.Point(26, 34);
            this.LabelPort.Name = "LabelPort";
            this.LabelPort.Size = new System.Drawing.Size(85, 13);
            this.LabelPort.TabIndex = 26;
            this.LabelPort.Text = "Port połączenia:";
            // 
            // LabelWorkDir
            // 
            this.LabelWorkDir.AutoSize = true;
            this.LabelWorkDir.Location = new System.Drawing.Point(26, 96);
            this.LabelWorkDir.Name = "LabelWorkDir";
            this.LabelWorkDir.Size = new System.Drawing.Size(107, 13);
            this.LabelWorkDir.TabIndex = 27;
            this.LabelWorkDir.Text = "Katalog plików MMC:";
            // 
            // BevelFolders
            // 
            this.BevelFolders.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BevelFolders.Angle = 90;
            this.BevelFolders.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BevelFolders.ForeColor = System.Drawing.Color.DarkBlue;
            this.BevelFolders.Location = new System.Drawing.Point(16, 64);
            this.BevelFolders.Name = "BevelFolders";
            this.BevelFolders.Size = new System.Drawing.Size(377, 18);
            this.BevelFolders.TabIndex = 28;
            this.BevelFolders.Text = "Ustawienia folderów";
            // 
            // TBoxWorkDir
            // 
            this.TBoxWorkDir.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TBoxWorkDir.Location = new System.Drawing.Point(148, 93);
            this.TBoxWorkDir.Name = "TBoxWorkDir";
            this.TBoxWorkDir.Size = new System.Drawing.Size(213, 20);
            this.TBoxWorkDir.TabIndex = 29;
            // 
            // BtnChoseDir
            // 
            this.BtnChoseDir.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnChoseDir.Location = new System.Drawing.Point(366, 91);
            this.BtnChoseDir.Name = "BtnChoseDir";
            this.BtnChoseDir.Size = new System.Drawing.Size(27, 23);
            this.BtnChoseDir.TabIndex = 30;
            this.BtnChoseDir.Text = "...";
            this.BtnChoseDir.UseVisualStyleBackColor = true;
            this.BtnChoseDir.Click += new System.EventHandler(this.OnBtnChoseWorkDirClick);
            // 
            // ChbMoveFiles
            // 
            this.ChbMoveFiles.AutoSize = true;
            this.ChbMoveFiles.Location = new System.Drawing.Point(29, 162);
            this.ChbMoveFiles.Name = "ChbMoveFiles";
            this.ChbMoveFiles.Size = new System.Drawing.Size(173, 17);
            this.ChbMoveFiles.TabIndex = 31;
            this.ChbMoveFiles.Text = "Przenoś pliki MMC po wysłaniu";
            this.ChbMoveFiles.UseVisualStyleBackColor = true;
            this.ChbMoveFiles.CheckedChanged += new System.EventHandler(this.OnMoveFilesCheckChanged);
            // 
            // BtnChoseMoveDir
            // 
            this.BtnChoseMoveDir.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnChoseMoveDir.Location = new System.Drawing.Point(366, 183);
            this.BtnChoseMoveDir.Name = "BtnChoseMoveDir";
            this.BtnChoseMoveDir.Size = new System.Drawing.Size(27, 23);
            this.BtnChoseMoveDir.TabIndex = 34;
            this.BtnChoseMoveDir.Text = "...";
            this.BtnChoseMoveDir.UseVisualStyleBackColor = true;
            this.BtnChoseMoveDir.Click += new System.EventHandler(this.OnBtnChoseMoveDirClick);
            // 
            // TBoxMoveDir
            // 
            this.TBoxMoveDir.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TBoxMoveDir.Location = new System.Drawing.Point(148, 185);
            this.TBoxMoveDir.Name = "TBoxMoveDir";
            this.TBoxMoveDir.Size = new System.Drawing.Size(213, 20);
            this.TBoxMoveDir.TabIndex = 33;
            // 
            // LabelMoveDir
            // 
            this.LabelMoveDir.AutoSize = true;
            this.LabelMoveDir.Location = new System.Drawing.Point(26, 188);
            this.LabelMoveDir.Name = "LabelMoveDir";
            this.LabelMoveDir.Size = new System.Drawing.Size(94, 13);
            this.LabelMoveDir.TabIndex = 32;
            this.LabelMoveDir.Text = "Katalog docelowy:";
            // 
            // BevelOptionEx
            // 
            this.BevelOptionEx.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BevelOptionEx.Angle = 90;
            this.BevelOptionEx.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BevelOptionEx.ForeColor = System.Drawing.Color.DarkBlue;
            this.BevelOptionEx.Location = new System.Drawing.Point(16, 221);
            this.BevelOptionEx.Name = "BevelOptionEx";
            this.BevelOptionEx.Size = new System.Drawing.Size(377, 18);
            this.BevelOptionEx.TabIndex = 35;
            this.BevelOptionEx.Text = "Opcje dodatkowe";
            // 
            // ChbCompress
            // 
            this.ChbCompress.AutoSize = true;
            this.ChbCompress.Location = new System.Drawing.Point(29, 248);
            this.ChbCompress.Name = "ChbCompress";
            this.ChbCompress.Size = new System.Drawing.Size(168, 17);
            this.ChbCompress.TabIndex = 36;
            this.ChbCompress.Text = "Kompresuj pliki przy wysyłaniu";
            this.ChbCompress.UseVisualStyleBackColor = true;
            // 
            // BtnChoseCalibDir
            // 
            this.BtnChoseCalibDir.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnChoseCalibDir.Location = new System.Drawing.Point(366, 126);
            this.BtnChoseCalibDir.Name = "BtnChoseCalibDir";
            this.BtnChoseCalibDir.Size = new System.Drawing.Size(27, 23);
            this.BtnChoseCalibDir.TabIndex = 39;
            this.BtnChoseCalibDir.Text = "...";
            this.BtnChoseCalibDir.UseVisualStyleBackColor = true;
            this.BtnChoseCalibDir.Click += new System.EventHandler(this.OnBtnChoseCalibDirClick);
            // 
            // TBoxCalibDir
            // 
            this.TBoxCalibDir.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TBoxCalibDir.Location = new System.Drawing.Point(148, 128);
            this.TBoxCalibDir.Name = "TBoxCalibDir";
            this.TBoxCalibDir.Size = new System.Drawing.Size(213, 20);
            this.TBoxCalibDir.TabIndex = 38;
            // 
            // LabelCalibDir
            // 
            this.LabelCalibDir.AutoSize = true;
            this.LabelCalibDir.Location = new System.Drawing.Point(26, 131);
            this.LabelCalibDir.Name = "LabelCalibDir";
            this.LabelCalibDir.Size = new System.Drawing.Size(90, 13);
            this.LabelCalibDir.TabIndex = 37;
            this.LabelCalibDir.Text = "Katalog kalibracji:";
            // 
            // MMCMngrCfgCanv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.BtnChoseCalibDir);
            this.Controls.Add(this.TBoxCalibDir);
            this.Controls.Add(this.LabelCalibDir);
            this.Controls.Add(this.ChbCompress);
            this.Controls.Add(this.BevelOptionEx);
            this.Controls.Add(this.BtnChoseMoveDir);
            this.Controls.Add(this.TBoxMoveDir);
            this.Controls.Add(this.LabelMoveDir);
            this.Controls.Add(this.ChbMoveFiles);
            this.Controls.Add(this.BtnChoseDir);
            this.Controls.Add(this.TBoxWorkDir);
            this.Controls.Add(this.BevelFolders);
            this.Controls.Add(this.LabelWorkDir);
            this.Controls.Add(this.TBoxPort);
            this.Controls.Add(this.LabelPort);
            this.Controls.Add(this.BevelConnection);
            this.Name = "MMCMngrCfgCanv";
            this.Size = new System.Drawing.Size(407, 279);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Torlafen.Kernel.BevelLine BevelConnection;
        private Torlafen.CommonComp.NumericTextBox TBoxPort;
        private System.Windows.Forms.Label LabelPort;
        private System.Windows.Forms.Label LabelWorkDir;
        private Torlafen.Kernel.BevelLine BevelFolders;
        private System.Windows.Forms.TextBox TBoxWorkDir;
        private System.Windows.Forms.Button BtnChoseDir;
        private System.Windows.Forms.CheckBox ChbMoveFiles;
        private System.Windows.Forms.Button BtnChoseMoveDir;
        private System.Windows.Forms.TextBox TBoxMoveDir;
        private System.Windows.Forms.Label LabelMoveDir;
        private System.Windows.Forms.FolderBrowserDialog FolderBrowserDlg;
        private Torlafen.Kernel.BevelLine BevelOptionEx;
        private System.Windows.Forms.CheckBox ChbCompress;
        private System.Windows.Forms.Button BtnChoseCalibDir;
        private System.Windows.Forms.TextBox TBoxCalibDir;
        private System.Windows.Forms.Label LabelCalibDir;
    }
}
