using Torlafen.CommonComp;
using Torlafen.Kernel;

namespace Torlafen.ConfigTools.Canvas
{
    partial class NetworkCfgCanv
    {
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.TBoxDBAddress = new System.Windows.Forms.TextBox();
            this.LabelDBAddress = new System.Windows.Forms.Label();
            this.TBoxTorlafenSrv = new System.Windows.Forms.TextBox();
            this.LabelTorlafenSrv = new System.Windows.Forms.Label();
            this.LabelPort = new System.Windows.Forms.Label();
            this.TBoxPort = new Torlafen.CommonComp.NumericTextBox();
            this.BevelTorlafen = new Torlafen.Kernel.BevelLine();
            this.BevelDatabase = new Torlafen.Kernel.BevelLine();
            this.BevelCrypt = new Torlafen.Kernel.BevelLine();
            this.ChBoxSSL = new System.Windows.Forms.CheckBox();
            this.TBoxDBName = new System.Windows.Forms.TextBox();
            this.LabelDBName = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // TBoxDBAddress
            // 
            this.TBoxDBAddress.Location = new System.Drawing.Point(134, 31);
            this.TBoxDBAddress.MaxLength = 50;
            this.TBoxDBAddress.Name = "TBoxDBAddress";
            this.TBoxDBAddress.Size = new System.Drawing.Size(132, 20);
            this.TBoxDBAddress.TabIndex = 0;
            // 
            // LabelDBAddress
            // 
            this.LabelDBAddress.AutoSize = true;
            this.LabelDBAddress.Location = new System.Drawing.Point(26, 34);
            this.LabelDBAddress.Name = "LabelDBAddress";
            this.LabelDBAddress.Size = new System.Drawing.Size(90, 13);
            this.LabelDBAddress.TabIndex = 12;
            this.LabelDBAddress.Text = "Adres IP serwera:";
            // 
            // TBoxTorlafenSrv
            // 
            this.TBoxTorlafenSrv.Location = new System.Drawing.Point(134, 118);
            this.TBoxTorlafenSrv.MaxLength = 50;
            this.TBoxTorlafenSrv.Name = "TBoxTorlafenSrv";
            this.TBoxTorlafenSrv.Size = new System.Drawing.Size(132, 20);
            this.TBoxTorlafenSrv.TabIndex = 2;
            // 
            // LabelTorlafenSrv
            // 
            this.LabelTorlafenSrv.AutoSize = true;
            this.LabelTorlafenSrv.Location = new System.Drawing.Point(26, 121);
            this.LabelTorlafenSrv.Name = "LabelTorlafenSrv";
            this.LabelTorlafenSrv.Size = new System.Drawing.Size(90, 13);
            this.LabelTorlafenSrv.TabIndex = 18;
            this.LabelTorlafenSrv.Text = "Adres IP serwera:";
            // 
            // LabelPort
            // 
            this.LabelPort.AutoSize = true;
            this.LabelPort.Location = new System.Drawing.Point(281, 121);
            this.LabelPort.Name = "LabelPort";
            this.LabelPort.Size = new System.Drawing.Size(29, 13);
            this.LabelPort.TabIndex = 24;
            this.LabelPort.Text = "Port:";
            // 
            // TBoxPort
            // 
            this.TBoxPort.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.TBoxPort.Location = new System.Drawing.Point(316, 118);
            this.TBoxPort.Name = "TBoxPort";
            this.TBoxPort.Size = new System.Drawing.Size(76, 20);
            this.TBoxPort.TabIndex = 3;
            this.TBoxPort.Text = "";
            // 
            // BevelTorlafen
            // 
            this.BevelTorlafen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.BevelTorlafen.Angle = 90;
            this.BevelTorlafen.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BevelTorlafen.ForeColor = System.Drawing.Color.DarkBlue;
            this.BevelTorlafen.Location = new System.Drawing.Point(16, 93);
            this.BevelTorlafen.Name = "BevelTorlafen";
            this.BevelTorlafen.Size = new System.Drawing.Size(376, 19);
            this.BevelTorlafen.TabIndex = 17;
            this.BevelTorlafen.Text = "Serwer Torlafen";
            // 
            // BevelDatabase
            // 
            this.BevelDatabase.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.BevelDatabase.Angle = 90;
            this.BevelDatabase.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BevelDatabase.ForeColor = System.Drawing.Color.DarkBlue;
            this.BevelDatabase.Location = new System.Drawing.Point(16, 6);
            this.BevelDatabase.Name = "BevelDatabase";
            this.BevelDatabase.Size = new System.Drawing.Size(377, 18);
            this.BevelDatabase.TabIndex = 16;
            this.BevelDatabase.Text = "Baza danych";
            // 
            // BevelCrypt
            // 
            this.BevelCrypt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.BevelCrypt.Angle = 90;
            this.BevelCrypt.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BevelCrypt.ForeColor = System.Drawing.Color.DarkBlue;
            this.BevelCrypt.Location = new System.Drawing.Point(15, 150);
            this.BevelCrypt.Name = "BevelCrypt";
            this.BevelCrypt.Size = new System.Drawing.Size(376, 19);
            this.BevelCrypt.TabIndex = 30;
            this.BevelCrypt.Text = "Połaczenie szyfrowane";
            // 
            // ChBoxSSL
            // 
            this.ChBoxSSL.AutoSize = true;
            this.ChBoxSSL.Location = new System.Drawing.Point(36, 175);
            this.ChBoxSSL.Name = "ChBoxSSL";
            this.ChBoxSSL.Size = new System.Drawing.Size(106, 17);
            this.ChBoxSSL.TabIndex = 31;
            this.ChBoxSSL.Text = "Szyfrowanie SSL";
            this.ChBoxSSL.UseVisualStyleBackColor = true;
            // 
            // TBoxDBName
            // 
            this.TBoxDBName.Location = new System.Drawing.Point(134, 57);
            this.TBoxDBName.MaxLength = 50;
            this.TBoxDBName.Name = "TBoxDBName";
            this.TBoxDBName.Size = new System.Drawing.Size(132, 20);
            this.TBoxDBName.TabIndex = 1;
            this.TBoxDBName.Visible = false;
            // 
            // LabelDBName
            // 
            this.LabelDBName.AutoSize = true;
            this.LabelDBName.Location = new System.Drawing.Point(26, 60);
            this.LabelDBName.Name = "LabelDBName";
            this.LabelDBName.Size = new System.Drawing.Size(106, 13);
            this.LabelDBName.TabIndex = 13;
            this.LabelDBName.Text = "Nazwa bazy danych:";
            this.LabelDBName.Visible = false;
            // 
            // NetworkCfgCanv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ChBoxSSL);
            this.Controls.Add(this.BevelCrypt);
            this.Controls.Add(this.TBoxPort);
            this.Controls.Add(this.LabelPort);
            this.Controls.Add(this.TBoxTorlafenSrv);
            this.Controls.Add(this.LabelTorlafenSrv);
            this.Controls.Add(this.BevelTorlafen);
            this.Controls.Add(this.BevelDatabase);
            this.Controls.Add(this.TBoxDBName);
            this.Controls.Add(this.TBoxDBAddress);
            this.Controls.Add(this.LabelDBName);
            this.Controls.Add(this.LabelDBAddress);
            this.Name = "NetworkCfgCanv";
            this.Size = new System.Drawing.Size(407, 216);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox TBoxDBAddress;
        private System.Windows.Forms.Label LabelDBAddress;
        private BevelLine BevelDatabase;
        private BevelLine BevelTorlafen;
        private System.Windows.Forms.TextBox TBoxTorlafenSrv;
        private System.Windows.Forms.Label LabelTorlafenSrv;
        private System.Windows.Forms.Label LabelPort;
        private NumericTextBox TBoxPort;
        private BevelLine BevelCrypt;
        private System.Windows.Forms.CheckBox ChBoxSSL;
        private System.Windows.Forms.TextBox TBoxDBName;
        private System.Windows.Forms.Label LabelDBName;

    }
}
