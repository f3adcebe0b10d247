namespace Torlafen.CardFiles.ETollBalance
{
    partial class ETollBalanceInformationStateCard
    {
        /// <summary> 
        /// Wymagana zmienna projektanta.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Wyczyść wszystkie używane zasoby.
        /// </summary>
        /// <param name="disposing">prawda, jeżeli zarządzane zasoby powinny zostać zlikwidowane; Fałsz w przeciwnym wypadku.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Kod generowany przez Projektanta składników

        /// <summary> 
        /// Metoda wymagana do obsługi projektanta — nie należy modyfikować 
        /// zawartość tej metody z edytorem kodu.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlBig = new DevComponents.DotNetBar.PanelEx();
            this.lblTitle = new DevComponents.DotNetBar.LabelX();
            this.pnlSmall = new DevComponents.DotNetBar.PanelEx();
            this.pbDisclaimerIcon = new System.Windows.Forms.PictureBox();
            this.lblInfoText2 = new DevComponents.DotNetBar.LabelX();
            this.lblInfoText1 = new DevComponents.DotNetBar.LabelX();
            this.llMailTo = new System.Windows.Forms.LinkLabel();
            this.pnlBig.SuspendLayout();
            this.pnlSmall.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbDisclaimerIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlBig
            // 
            this.pnlBig.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlBig.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pnlBig.CanvasColor = System.Drawing.Color.Transparent;
            this.pnlBig.Controls.Add(this.lblTitle);
            this.pnlBig.Controls.Add(this.pnlSmall);
            this.pnlBig.Controls.Add(this.llMailTo);
            this.pnlBig.Location = new System.Drawing.Point(0, 0);
            this.pnlBig.Name = "pnlBig";
            this.pnlBig.Size = new System.Drawing.Size(298, 80);
            this.pnlBig.Style.BackColor1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(64)))), ((int)(((byte)(79)))));
            this.pnlBig.Style.BorderColor.Alpha = ((byte)(0));
            this.pnlBig.Style.BorderColor.Color = System.Drawing.SystemColors.ButtonHighlight;
            this.pnlBig.Style.BorderSide = DevComponents.DotNetBar.eBorderSide.Top;
            this.pnlBig.Style.BorderWidth = 0;
            this.pnlBig.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.pnlBig.TabIndex = 0;
            this.pnlBig.Text = "panelEx1";
            // 
            // lblTitle
            // 
            // 
            // 
            // 
            this.lblTitle.BackgroundStyle.Class = "";
            this.lblTitle.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblTitle.ForeColor = System.Drawing.Color.White;
            this.lblTitle.Location = new System.Drawing.Point(33, 3);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(262, 23);
            this.lblTitle.TabIndex = 4;
            this.lblTitle.Text = "Saldo e-TOLL   (tylko przedpłata)";
            // 
            // pnlSmall
            // 
            this.pnlSmall.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlSmall.Controls.Add(this.pbDisclaimerIcon);
            this.pnlSmall.Controls.Add(this.lblInfoText2);
            this.pnlSmall.Controls.Add(this.lblInfoText1);
            this.pnlSmall.Location = new System.Drawing.Point(0, 25);
            this.pnlSmall.Name = "pnlSmall";
            this.pnlSmall.Size = new System.Drawing.Size(298, 55);
            this.pnlSmall.Style.BackColor1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(45)))), ((int)(((byte)(55)))), ((int)(((byte)(70)))));
            this.pnlSmall.Style.BorderSide = DevComponents.DotNetBar.eBorderSide.None;
            this.pnlSmall.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.pnlSmall.TabIndex = 1;
            this.pnlSmall.Text = "panelEx1";
            // 
            // pbDisclaimerIcon
            // 
            this.pbDisclaimerIcon.Location = new System.Drawing.Point(25, 15);
            this.pbDisclaimerIcon.Name = "pbDisclaimerIcon";
            this.pbDisclaimerIcon.Size = new System.Drawing.Size(25, 25);
            this.pbDisclaimerIcon.TabIndex = 7;
            this.pbDisclaimerIcon.TabStop = false;
            // 
            // lblInfoText2
            // 
            // 
            // 
            // 
            this.lblInfoText2.BackgroundStyle.Class = "";
            this.lblInfoText2.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblInfoText2.ForeColor = System.Drawing.Color.White;
            this.lblInfoText2.Location = new System.Drawing.Point(64, 25);
            this.lblInfoText2.Name = "lblInfoText2";
            this.lblInfoText2.Size = new System.Drawing.Size(237, 23);
            this.lblInfoText2.TabIndex = 6;
            this.lblInfoText2.Text = "gdy auto wyjedzie na drogę płatną.";
            // 
            // lblInfoText1
            // 
            // 
            // 
            // 
            this.lblInfoText1.BackgroundStyle.Class = "";
            this.lblInfoText1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblInfoText1.ForeColor = System.Drawing.Color.White;
            this.lblInfoText1.Location = new System.Drawing.Point(64, 6);
            this.lblInfoText1.Name = "lblInfoText1";
            this.lblInfoText1.Size = new System.Drawing.Size(237, 23);
            this.lblInfoText1.TabIndex = 5;
            this.lblInfoText1.Text = "Dane konta przedpłaconego pojawią się,";
            // 
            // llMailTo
            // 
            this.llMailTo.Location = new System.Drawing.Point(0, 0);
            this.llMailTo.Name = "llMailTo";
            this.llMailTo.Size = new System.Drawing.Size(100, 23);
            this.llMailTo.TabIndex = 5;
            // 
            // ETollBalanceEnabledButNoDataStateCard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlBig);
            this.Name = "ETollBalanceEnabledButNoDataStateCard";
            this.Size = new System.Drawing.Size(298, 80);
            this.pnlBig.ResumeLayout(false);
            this.pnlSmall.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbDisclaimerIcon)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevComponents.DotNetBar.PanelEx pnlBig;
        private DevComponents.DotNetBar.PanelEx pnlSmall;
        private System.Windows.Forms.LinkLabel llMailTo;
        private DevComponents.DotNetBar.LabelX lblInfoText1;
        private DevComponents.DotNetBar.LabelX lblTitle;
        private DevComponents.DotNetBar.LabelX lblInfoText2;
        private System.Windows.Forms.PictureBox pbDisclaimerIcon;
    }
}
