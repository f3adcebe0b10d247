namespace Torlafen.RoutePlanning
{
    partial class FChangeDocState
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

        private void InitializeComponent()
        {
            this.okCancelLogo1 = new Torlafen.CommonComp.OkCancelLogo();
            this.ComboDocSendState = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // okCancelLogo1
            // 
            this.okCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.okCancelLogo1.Location = new System.Drawing.Point(0, 111);
            this.okCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
            this.okCancelLogo1.Name = "okCancelLogo1";
            this.okCancelLogo1.Size = new System.Drawing.Size(344, 48);
            this.okCancelLogo1.TabIndex = 0;
            this.okCancelLogo1.ClickOk += new Torlafen.CommonComp.OkCancelLogo.EventHandler(this.okCancelLogo1_ClickOk);
            // 
            // ComboDocSendState
            // 
            this.ComboDocSendState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboDocSendState.FormattingEnabled = true;
            this.ComboDocSendState.Location = new System.Drawing.Point(28, 48);
            this.ComboDocSendState.Name = "ComboDocSendState";
            this.ComboDocSendState.Size = new System.Drawing.Size(291, 21);
            this.ComboDocSendState.TabIndex = 194;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(25, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(128, 13);
            this.label1.TabIndex = 195;
            this.label1.Text = "Zmień status realizacji na:";
            // 
            // FChangeDocState
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(344, 159);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ComboDocSendState);
            this.Controls.Add(this.okCancelLogo1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FChangeDocState";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Zmiana statusu realizacji dokumentów";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Torlafen.CommonComp.OkCancelLogo okCancelLogo1;
        private System.Windows.Forms.ComboBox ComboDocSendState;
        private System.Windows.Forms.Label label1;
    }
}
