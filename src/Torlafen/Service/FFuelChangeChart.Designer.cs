namespace Torlafen.Service
{
    partial class FFuelChangeChart
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.okCancelLogo1 = new Torlafen.CommonComp.OkCancelLogo();
            this.SuspendLayout();
            // 
            // okCancelLogo1
            // 
            this.okCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.okCancelLogo1.Location = new System.Drawing.Point(0, 618);
            this.okCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
            this.okCancelLogo1.Name = "okCancelLogo1";
            this.okCancelLogo1.Size = new System.Drawing.Size(992, 48);
            this.okCancelLogo1.TabIndex = 1;
            // 
            // FFuelChangeChart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(992, 666);
            this.Controls.Add(this.okCancelLogo1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FFuelChangeChart";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "FFuelChangeChart";
            this.ResumeLayout(false);

        }

        #endregion

        private Torlafen.CommonComp.OkCancelLogo okCancelLogo1;
    }
}
