using Torlafen.Kernel;
namespace Torlafen.ConfigTools.Canvas
{
    partial class LocalDataCfgCanv
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.BevelLineLocalData = new Torlafen.Kernel.BevelLine();
            this.LComment = new System.Windows.Forms.Label();
            this.ChBoxAllowLocalData = new System.Windows.Forms.CheckBox();
            this.CLBoxLocalData = new System.Windows.Forms.CheckedListBox();
            this.TBoxLocalDataDir = new System.Windows.Forms.TextBox();
            this.LLocalDataDir = new System.Windows.Forms.Label();
            this.BtnClear = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // BevelLineLocalData
            // 
            this.BevelLineLocalData.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.BevelLineLocalData.Angle = 90;
            this.BevelLineLocalData.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BevelLineLocalData.ForeColor = System.Drawing.Color.DarkBlue;
            this.BevelLineLocalData.Location = new System.Drawing.Point(15, 7);
            this.BevelLineLocalData.Name = "BevelLineLocalData";
            this.BevelLineLocalData.Size = new System.Drawing.Size(381, 18);
            this.BevelLineLocalData.TabIndex = 13;
            this.BevelLineLocalData.Text = "Dane lokalne";
            // 
            // LComment
            // 
            this.LComment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LComment.Location = new System.Drawing.Point(15, 245);
            this.LComment.Name = "LComment";
            this.LComment.Size = new System.Drawing.Size(381, 41);
            this.LComment.TabIndex = 14;
            this.LComment.Text = "---";
            // 
            // ChBoxAllowLocalData
            // 
            this.ChBoxAllowLocalData.AutoSize = true;
            this.ChBoxAllowLocalData.Location = new System.Drawing.Point(29, 31);
            this.ChBoxAllowLocalData.Name = "ChBoxAllowLocalData";
            this.ChBoxAllowLocalData.Size = new System.Drawing.Size(193, 17);
            this.ChBoxAllowLocalData.TabIndex = 15;
            this.ChBoxAllowLocalData.Text = "-Przechowuj wybrane dane lokalnie";
            this.ChBoxAllowLocalData.UseVisualStyleBackColor = true;
            this.ChBoxAllowLocalData.CheckedChanged += new System.EventHandler(this.OnAllowDataChange);
            // 
            // CLBoxLocalData
            // 
            this.CLBoxLocalData.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.CLBoxLocalData.Enabled = false;
            this.CLBoxLocalData.FormattingEnabled = true;
            this.CLBoxLocalData.Location = new System.Drawing.Point(48, 54);
            this.CLBoxLocalData.MultiColumn = true;
            this.CLBoxLocalData.Name = "CLBoxLocalData";
            this.CLBoxLocalData.Size = new System.Drawing.Size(348, 94);
            this.CLBoxLocalData.Sorted = true;
            this.CLBoxLocalData.TabIndex = 16;
            // 
            // TBoxLocalDataDir
            // 
            this.TBoxLocalDataDir.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TBoxLocalDataDir.Location = new System.Drawing.Point(29, 183);
            this.TBoxLocalDataDir.Name = "TBoxLocalDataDir";
            this.TBoxLocalDataDir.ReadOnly = true;
            this.TBoxLocalDataDir.Size = new System.Drawing.Size(367, 20);
            this.TBoxLocalDataDir.TabIndex = 17;
            // 
            // LLocalDataDir
            // 
            this.LLocalDataDir.AutoSize = true;
            this.LLocalDataDir.Location = new System.Drawing.Point(26, 164);
            this.LLocalDataDir.Name = "LLocalDataDir";
            this.LLocalDataDir.Size = new System.Drawing.Size(148, 13);
            this.LLocalDataDir.TabIndex = 18;
            this.LLocalDataDir.Text = "-Ścieżka do katalogu danych:";
            // 
            // BtnClear
            // 
            this.BtnClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnClear.Location = new System.Drawing.Point(321, 209);
            this.BtnClear.Name = "BtnClear";
            this.BtnClear.Size = new System.Drawing.Size(75, 23);
            this.BtnClear.TabIndex = 19;
            this.BtnClear.Text = "-Czyść";
            this.BtnClear.UseVisualStyleBackColor = true;
            this.BtnClear.Click += new System.EventHandler(this.OnBtnClearClick);
            // 
            // LocalDataCfgCanv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.BtnClear);
            this.Controls.Add(this.LLocalDataDir);
            this.Controls.Add(this.TBoxLocalDataDir);
            this.Controls.Add(this.CLBoxLocalData);
            this.Controls.Add(this.ChBoxAllowLocalData);
            this.Controls.Add(this.LComment);
            this.Controls.Add(this.BevelLineLocalData);
            this.Name = "LocalDataCfgCanv";
            this.Size = new System.Drawing.Size(411, 296);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private BevelLine BevelLineLocalData;
        private System.Windows.Forms.Label LComment;
        private System.Windows.Forms.CheckBox ChBoxAllowLocalData;
        private System.Windows.Forms.CheckedListBox CLBoxLocalData;
        private System.Windows.Forms.TextBox TBoxLocalDataDir;
        private System.Windows.Forms.Label LLocalDataDir;
        private System.Windows.Forms.Button BtnClear;
    }
}
