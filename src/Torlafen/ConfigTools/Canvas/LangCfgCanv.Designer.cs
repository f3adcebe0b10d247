using Torlafen.Kernel;
namespace Torlafen.ConfigTools.Canvas
{
    partial class LangCfgCanv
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
            this.ListBoxLang = new System.Windows.Forms.ListBox();
            this.BevelLineActLang = new Torlafen.Kernel.BevelLine();
            this.SuspendLayout();
            // 
            // ListBoxLang
            // 
            this.ListBoxLang.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ListBoxLang.FormattingEnabled = true;
            this.ListBoxLang.Location = new System.Drawing.Point(16, 29);
            this.ListBoxLang.Name = "ListBoxLang";
            this.ListBoxLang.Size = new System.Drawing.Size(452, 121);
            this.ListBoxLang.TabIndex = 0;
            // 
            // BevelLineActLang
            // 
            this.BevelLineActLang.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BevelLineActLang.Angle = 90;
            this.BevelLineActLang.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BevelLineActLang.ForeColor = System.Drawing.Color.DarkBlue;
            this.BevelLineActLang.Location = new System.Drawing.Point(16, 6);
            this.BevelLineActLang.Name = "BevelLineActLang";
            this.BevelLineActLang.Size = new System.Drawing.Size(452, 18);
            this.BevelLineActLang.TabIndex = 12;
            this.BevelLineActLang.Text = "Język";
            // 
            // LangCfgCanv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.BevelLineActLang);
            this.Controls.Add(this.ListBoxLang);
            this.Name = "LangCfgCanv";
            this.Size = new System.Drawing.Size(484, 249);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListBox ListBoxLang;
        private BevelLine BevelLineActLang;
    }
}
