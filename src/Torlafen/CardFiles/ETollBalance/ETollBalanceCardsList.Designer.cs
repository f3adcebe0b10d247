namespace Torlafen.CardFiles.ETollBalance
{
    partial class ETollBalanceCardsList
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.flpETollBalanceCardsList = new System.Windows.Forms.FlowLayoutPanel();
            this.etbdDisclaimer = new ETollBalanceDisclaimer();
            this.pnlDisclaimerAndAlert = new System.Windows.Forms.Panel();
            this.btnDefineAlerts = new DevComponents.DotNetBar.ButtonX();
            this.pnlDisclaimerAndAlert.SuspendLayout();
            this.SuspendLayout();
            // 
            // flpETollBalanceCardsList
            // 
            this.flpETollBalanceCardsList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flpETollBalanceCardsList.AutoScroll = true;
            this.flpETollBalanceCardsList.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flpETollBalanceCardsList.BackColor = System.Drawing.SystemColors.Window;
            this.flpETollBalanceCardsList.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpETollBalanceCardsList.Location = new System.Drawing.Point(10, 0);
            this.flpETollBalanceCardsList.Name = "flpETollBalanceCardsList";
            this.flpETollBalanceCardsList.Size = new System.Drawing.Size(354, 266);
            this.flpETollBalanceCardsList.TabIndex = 0;
            this.flpETollBalanceCardsList.WrapContents = false;
            // 
            // etbdDisclaimer
            // 
            this.etbdDisclaimer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.etbdDisclaimer.Location = new System.Drawing.Point(20, 3);
            this.etbdDisclaimer.Name = "etbdDisclaimer";
            this.etbdDisclaimer.Size = new System.Drawing.Size(290, 43);
            this.etbdDisclaimer.TabIndex = 4;
            this.etbdDisclaimer.Visible = false;
            // 
            // pnlDisclaimerAndAlert
            // 
            this.pnlDisclaimerAndAlert.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.pnlDisclaimerAndAlert.Controls.Add(this.btnDefineAlerts);
            this.pnlDisclaimerAndAlert.Controls.Add(this.etbdDisclaimer);
            this.pnlDisclaimerAndAlert.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(230)))), ((int)(((byte)(230)))));
            this.pnlDisclaimerAndAlert.Location = new System.Drawing.Point(10, 292);
            this.pnlDisclaimerAndAlert.Name = "pnlDisclaimerAndAlert";
            this.pnlDisclaimerAndAlert.Size = new System.Drawing.Size(337, 77);
            this.pnlDisclaimerAndAlert.TabIndex = 5;
            // 
            // btnDefineAlerts
            // 
            this.btnDefineAlerts.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnDefineAlerts.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(45)))), ((int)(((byte)(120)))), ((int)(((byte)(255)))));
            this.btnDefineAlerts.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            this.btnDefineAlerts.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.btnDefineAlerts.Location = new System.Drawing.Point(20, 47);
            this.btnDefineAlerts.Name = "btnDefineAlerts";
            this.btnDefineAlerts.Size = new System.Drawing.Size(290, 25);
            this.btnDefineAlerts.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnDefineAlerts.TabIndex = 5;
            this.btnDefineAlerts.Text = "Zdefiniuj powiadomienia o stanie konta";
            this.btnDefineAlerts.Click += new System.EventHandler(this.btnDefineAlerts_Click);
            // 
            // ETollBalanceCardsList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.Controls.Add(this.pnlDisclaimerAndAlert);
            this.Controls.Add(this.flpETollBalanceCardsList);
            this.MinimumSize = new System.Drawing.Size(320, 370);
            this.Name = "ETollBalanceCardsList";
            this.Size = new System.Drawing.Size(364, 372);
            this.Resize += new System.EventHandler(this.ETollBalanceCardsList_Resize);
            this.pnlDisclaimerAndAlert.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.FlowLayoutPanel flpETollBalanceCardsList;
        private ETollBalanceDisclaimer etbdDisclaimer;
        private System.Windows.Forms.Panel pnlDisclaimerAndAlert;
        private DevComponents.DotNetBar.ButtonX btnDefineAlerts;
    }
}
