namespace Torlafen.TorlafenClient
{
    partial class FormTextMsg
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormTextMsg));
            this.TimerShowTime = new System.Windows.Forms.Timer(this.components);
            this.ButtonClose = new DevComponents.DotNetBar.ButtonX();
            this.panel1 = new System.Windows.Forms.Panel();
            this.bevelLine1 = new Torlafen.Kernel.BevelLine();
            this.logoTTsmall1 = new Torlafen.Kernel.LogoTTsmall();
            this.LabelTitle = new DevComponents.DotNetBar.LabelX();
            this.textBoxX1 = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.panel2 = new System.Windows.Forms.Panel();
            this.LabelMsg = new DevComponents.DotNetBar.LabelX();
            this.ChBoxNoShow = new System.Windows.Forms.CheckBox();
            this.IconBox = new System.Windows.Forms.PictureBox();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.logoTTsmall1)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.IconBox)).BeginInit();
            this.SuspendLayout();
            // 
            // TimerShowTime
            // 
            this.TimerShowTime.Interval = 1000;
            this.TimerShowTime.Tick += new System.EventHandler(this.TimerShowTime_Tick);
            // 
            // ButtonClose
            // 
            this.ButtonClose.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.ButtonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonClose.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.ButtonClose.Location = new System.Drawing.Point(528, 23);
            this.ButtonClose.Name = "ButtonClose";
            this.ButtonClose.Size = new System.Drawing.Size(75, 23);
            this.ButtonClose.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.ButtonClose.TabIndex = 41;
            this.ButtonClose.Text = "---&Zamknij";
            this.ButtonClose.Click += new System.EventHandler(this.ButtonClose_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.bevelLine1);
            this.panel1.Controls.Add(this.ButtonClose);
            this.panel1.Controls.Add(this.logoTTsmall1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 424);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(627, 59);
            this.panel1.TabIndex = 43;
            // 
            // bevelLine1
            // 
            this.bevelLine1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.bevelLine1.Angle = 90;
            this.bevelLine1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.bevelLine1.ForeColor = System.Drawing.Color.DarkBlue;
            this.bevelLine1.Location = new System.Drawing.Point(2, 4);
            this.bevelLine1.Name = "bevelLine1";
            this.bevelLine1.Size = new System.Drawing.Size(623, 2);
            this.bevelLine1.TabIndex = 43;
            // 
            // logoTTsmall1
            // 
            this.logoTTsmall1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.logoTTsmall1.Image = global::Torlafen.TorlafenClient.Properties.Resources.LogoTT_sm32;
            this.logoTTsmall1.Location = new System.Drawing.Point(15, 9);
            this.logoTTsmall1.Name = "logoTTsmall1";
            this.logoTTsmall1.Size = new System.Drawing.Size(150, 50);
            this.logoTTsmall1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.logoTTsmall1.TabIndex = 42;
            this.logoTTsmall1.TabStop = false;
            // 
            // LabelTitle
            // 
            this.LabelTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelTitle.BackgroundStyle.Class = "";
            this.LabelTitle.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.LabelTitle.BackgroundStyle.TextColorSchemePart = ((DevComponents.DotNetBar.eColorSchemePart)(33));
            this.LabelTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.LabelTitle.Location = new System.Drawing.Point(92, 7);
            this.LabelTitle.Name = "LabelTitle";
            this.LabelTitle.Size = new System.Drawing.Size(310, 18);
            this.LabelTitle.Style = ((DevComponents.DotNetBar.eDotNetBarStyle)(2));
            this.LabelTitle.TabIndex = 44;
            this.LabelTitle.Text = "---Treść komunikatu";
            // 
            // textBoxX1
            // 
            this.textBoxX1.BackColor = System.Drawing.SystemColors.Control;
            this.textBoxX1.Border.BorderColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.textBoxX1.Border.Class = "TextBoxBorder";
            this.textBoxX1.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.textBoxX1.Font = new System.Drawing.Font("Lucida Sans Unicode", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxX1.ForeColor = System.Drawing.Color.Gray;
            this.textBoxX1.HideSelection = false;
            this.textBoxX1.Location = new System.Drawing.Point(92, 297);
            this.textBoxX1.Multiline = true;
            this.textBoxX1.Name = "textBoxX1";
            this.textBoxX1.ReadOnly = true;
            this.textBoxX1.Size = new System.Drawing.Size(523, 94);
            this.textBoxX1.TabIndex = 47;
            this.textBoxX1.Text = "Example Software Sp z o.o.\r\nul. Przykładowa 1\r\n00-000 Przykładowo\r\ntel. / fax. (00 00) 000 00 00\r\nNIP 000-000-00-00";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.LabelMsg);
            this.panel2.Location = new System.Drawing.Point(92, 22);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(523, 257);
            this.panel2.TabIndex = 49;
            // 
            // LabelMsg
            // 
            this.LabelMsg.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelMsg.BackgroundStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.LabelMsg.BackgroundStyle.BorderBottomWidth = 1;
            this.LabelMsg.BackgroundStyle.BorderColor = System.Drawing.SystemColors.ControlText;
            this.LabelMsg.BackgroundStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.LabelMsg.BackgroundStyle.BorderLeftWidth = 1;
            this.LabelMsg.BackgroundStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.LabelMsg.BackgroundStyle.BorderRightWidth = 1;
            this.LabelMsg.BackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.LabelMsg.BackgroundStyle.BorderTopWidth = 1;
            this.LabelMsg.BackgroundStyle.Class = "";
            this.LabelMsg.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.LabelMsg.Location = new System.Drawing.Point(0, 4);
            this.LabelMsg.Name = "LabelMsg";
            this.LabelMsg.PaddingBottom = 5;
            this.LabelMsg.PaddingLeft = 5;
            this.LabelMsg.PaddingRight = 5;
            this.LabelMsg.PaddingTop = 5;
            this.LabelMsg.SingleLineColor = System.Drawing.Color.Red;
            this.LabelMsg.Size = new System.Drawing.Size(523, 250);
            this.LabelMsg.TabIndex = 52;
            this.LabelMsg.TextLineAlignment = System.Drawing.StringAlignment.Near;
            this.LabelMsg.WordWrap = true;
            this.LabelMsg.MarkupLinkClick += new DevComponents.DotNetBar.MarkupLinkClickEventHandler(this.LabelMsg_MarkupLinkClick);
            // 
            // ChBoxNoShow
            // 
            this.ChBoxNoShow.AutoSize = true;
            this.ChBoxNoShow.Location = new System.Drawing.Point(94, 396);
            this.ChBoxNoShow.Name = "ChBoxNoShow";
            this.ChBoxNoShow.Size = new System.Drawing.Size(197, 17);
            this.ChBoxNoShow.TabIndex = 50;
            this.ChBoxNoShow.Text = "Nie pokazuj więcej tego komunikatu";
            this.ChBoxNoShow.UseVisualStyleBackColor = true;
            this.ChBoxNoShow.Visible = false;
            this.ChBoxNoShow.CheckedChanged += new System.EventHandler(this.ChBoxNoShow_CheckedChanged);
            // 
            // IconBox
            // 
            this.IconBox.Image = ((System.Drawing.Image)(resources.GetObject("IconBox.Image")));
            this.IconBox.Location = new System.Drawing.Point(11, 21);
            this.IconBox.Name = "IconBox";
            this.IconBox.Size = new System.Drawing.Size(64, 64);
            this.IconBox.TabIndex = 48;
            this.IconBox.TabStop = false;
            // 
            // FormTextMsg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(627, 483);
            this.Controls.Add(this.ChBoxNoShow);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.IconBox);
            this.Controls.Add(this.textBoxX1);
            this.Controls.Add(this.LabelTitle);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormTextMsg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Komunikat";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormPaymentMsg_FormClosing);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.logoTTsmall1)).EndInit();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.IconBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Timer TimerShowTime;
        private Torlafen.Kernel.LogoTTsmall logoTTsmall1;
        private DevComponents.DotNetBar.ButtonX ButtonClose;
        private System.Windows.Forms.Panel panel1;
        private Torlafen.Kernel.BevelLine bevelLine1;
        internal DevComponents.DotNetBar.LabelX LabelTitle;
        private DevComponents.DotNetBar.Controls.TextBoxX textBoxX1;
        internal System.Windows.Forms.PictureBox IconBox;
        private System.Windows.Forms.Panel panel2;
        private DevComponents.DotNetBar.LabelX LabelMsg;
        private System.Windows.Forms.CheckBox ChBoxNoShow;
    }
}
