namespace Torlafen.CardFiles.ETollBalance
{
    partial class ETollBalanceEmptyStateCard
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
            this.pnlBig = new DevComponents.DotNetBar.PanelEx();
            this.lblInfoText2 = new DevComponents.DotNetBar.LabelX();
            this.lblInfoText1 = new DevComponents.DotNetBar.LabelX();
            this.pnlSmall = new DevComponents.DotNetBar.PanelEx();
            this.lblActivation = new DevComponents.DotNetBar.LabelX();
            this.lblSubscription = new DevComponents.DotNetBar.LabelX();
            this.llMailTo = new System.Windows.Forms.LinkLabel();
            this.pbLogo = new System.Windows.Forms.PictureBox();
            this.pnlBig.SuspendLayout();
            this.pnlSmall.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlBig
            // 
            this.pnlBig.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pnlBig.CanvasColor = System.Drawing.Color.Transparent;
            this.pnlBig.Controls.Add(this.lblInfoText2);
            this.pnlBig.Controls.Add(this.lblInfoText1);
            this.pnlBig.Controls.Add(this.pnlSmall);
            this.pnlBig.Controls.Add(this.llMailTo);
            this.pnlBig.Controls.Add(this.pbLogo);
            this.pnlBig.Location = new System.Drawing.Point(0, 0);
            this.pnlBig.Name = "pnlBig";
            this.pnlBig.Size = new System.Drawing.Size(328, 125);
            // 
            // 
            // 
            this.pnlBig.Style.BackColor1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(64)))), ((int)(((byte)(79)))));
            this.pnlBig.Style.BorderColor.Alpha = ((byte)(0));
            this.pnlBig.Style.BorderColor.Color = System.Drawing.SystemColors.ButtonHighlight;
            this.pnlBig.Style.BorderSide = DevComponents.DotNetBar.eBorderSide.Bottom;
            this.pnlBig.Style.BorderWidth = 0;
            this.pnlBig.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.pnlBig.TabIndex = 0;
            this.pnlBig.Text = "panelEx1";
            // 
            // lblInfoText2
            // 
            // 
            // 
            // 
            this.lblInfoText2.BackgroundStyle.Class = "";
            this.lblInfoText2.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Rectangular;
            this.lblInfoText2.ForeColor = System.Drawing.Color.White;
            this.lblInfoText2.Location = new System.Drawing.Point(0, 59);
            this.lblInfoText2.Name = "lblInfoText2";
            this.lblInfoText2.Size = new System.Drawing.Size(165, 23);
            this.lblInfoText2.TabIndex = 5;
            this.lblInfoText2.Text = "+48 000 000 000 lub";
            this.lblInfoText2.TextAlignment = System.Drawing.StringAlignment.Far;
            // 
            // lblInfoText1
            // 
            // 
            // 
            // 
            this.lblInfoText1.BackgroundStyle.Class = "";
            this.lblInfoText1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Rectangular;
            this.lblInfoText1.ForeColor = System.Drawing.Color.White;
            this.lblInfoText1.Location = new System.Drawing.Point(0, 41);
            this.lblInfoText1.Name = "lblInfoText1";
            this.lblInfoText1.Size = new System.Drawing.Size(328, 23);
            this.lblInfoText1.TabIndex = 4;
            this.lblInfoText1.Text = "W celu aktywacji usługi skontaktuj się z nami";
            this.lblInfoText1.TextAlignment = System.Drawing.StringAlignment.Center;
            // 
            // pnlSmall
            // 
            this.pnlSmall.Controls.Add(this.lblActivation);
            this.pnlSmall.Controls.Add(this.lblSubscription);
            this.pnlSmall.Location = new System.Drawing.Point(0, 93);
            this.pnlSmall.Name = "pnlSmall";
            this.pnlSmall.Size = new System.Drawing.Size(328, 32);
            // 
            // 
            // 
            this.pnlSmall.Style.BackColor1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(45)))), ((int)(((byte)(55)))), ((int)(((byte)(70)))));
            this.pnlSmall.Style.BorderSide = DevComponents.DotNetBar.eBorderSide.None;
            this.pnlSmall.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.pnlSmall.TabIndex = 1;
            this.pnlSmall.Text = "panelEx1";
            // 
            // lblActivation
            // 
            // 
            // 
            // 
            this.lblActivation.BackgroundStyle.Class = "";
            this.lblActivation.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Rectangular;
            this.lblActivation.ForeColor = System.Drawing.Color.White;
            this.lblActivation.Location = new System.Drawing.Point(164, 5);
            this.lblActivation.Name = "lblActivation";
            this.lblActivation.Size = new System.Drawing.Size(164, 23);
            this.lblActivation.TabIndex = 1;
            this.lblActivation.Text = "Aktywacja: 49 zł";
            this.lblActivation.TextAlignment = System.Drawing.StringAlignment.Center;
            // 
            // lblSubscription
            // 
            // 
            // 
            // 
            this.lblSubscription.BackgroundStyle.Class = "";
            this.lblSubscription.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Rectangular;
            this.lblSubscription.ForeColor = System.Drawing.Color.White;
            this.lblSubscription.Location = new System.Drawing.Point(0, 5);
            this.lblSubscription.Name = "lblSubscription";
            this.lblSubscription.Size = new System.Drawing.Size(164, 23);
            this.lblSubscription.TabIndex = 0;
            this.lblSubscription.Text = "Abonament: 9 zł/msc.";
            this.lblSubscription.TextAlignment = System.Drawing.StringAlignment.Center;
            // 
            // llMailTo
            // 
            this.llMailTo.AutoSize = true;
            this.llMailTo.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(45)))), ((int)(((byte)(120)))), ((int)(((byte)(255)))));
            this.llMailTo.Location = new System.Drawing.Point(166, 63);
            this.llMailTo.Name = "llMailTo";
            this.llMailTo.Size = new System.Drawing.Size(87, 13);
            this.llMailTo.TabIndex = 3;
            this.llMailTo.TabStop = true;
            this.llMailTo.Text = "serwis@helpdesk.example";
            this.llMailTo.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llMailTo_LinkClicked);
            // 
            // pbLogo
            // 
            this.pbLogo.Location = new System.Drawing.Point(130, 10);
            this.pbLogo.Name = "pbLogo";
            this.pbLogo.Size = new System.Drawing.Size(67, 25);
            this.pbLogo.TabIndex = 0;
            this.pbLogo.TabStop = false;
            // 
            // ETollBalanceEmptyStateCard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlBig);
            this.Name = "ETollBalanceEmptyStateCard";
            this.Size = new System.Drawing.Size(328, 125);
            this.pnlBig.ResumeLayout(false);
            this.pnlBig.PerformLayout();
            this.pnlSmall.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevComponents.DotNetBar.PanelEx pnlBig;
        private DevComponents.DotNetBar.PanelEx pnlSmall;
        private System.Windows.Forms.PictureBox pbLogo;
        private System.Windows.Forms.LinkLabel llMailTo;
        private DevComponents.DotNetBar.LabelX lblInfoText2;
        private DevComponents.DotNetBar.LabelX lblInfoText1;
        private DevComponents.DotNetBar.LabelX lblActivation;
        private DevComponents.DotNetBar.LabelX lblSubscription;

    }
}
