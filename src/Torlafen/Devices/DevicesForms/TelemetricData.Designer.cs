namespace Torlafen.Devices.DevicesForms
{
    partial class TelemetricData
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
            this.W0 = new DevComponents.DotNetBar.ButtonX();
            this.W1 = new DevComponents.DotNetBar.ButtonX();
            this.W2 = new DevComponents.DotNetBar.ButtonX();
            this.W3 = new DevComponents.DotNetBar.ButtonX();
            this.W4 = new DevComponents.DotNetBar.ButtonX();
            this.W5 = new DevComponents.DotNetBar.ButtonX();
            this.W6 = new DevComponents.DotNetBar.ButtonX();
            this.W7 = new DevComponents.DotNetBar.ButtonX();
            this.LabelPos = new System.Windows.Forms.Label();
            this.LabelLen = new System.Windows.Forms.Label();
            this.Pos = new System.Windows.Forms.Label();
            this.Len = new System.Windows.Forms.Label();
            this.W8 = new DevComponents.DotNetBar.ButtonX();
            this.W9 = new DevComponents.DotNetBar.ButtonX();
            this.W10 = new DevComponents.DotNetBar.ButtonX();
            this.W11 = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
            // 
            // W0
            // 
            this.W0.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
            this.W0.AntiAlias = true;
            this.W0.AutoCheckOnClick = true;
            this.W0.BackColor = System.Drawing.Color.White;
            this.W0.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.W0.CustomColorName = "MyColors";
            this.W0.HotTrackingStyle = DevComponents.DotNetBar.eHotTrackingStyle.Image;
            this.W0.Location = new System.Drawing.Point(10, 11);
            this.W0.Name = "W0";
            this.W0.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor();
            this.W0.Size = new System.Drawing.Size(38, 22);
            this.W0.TabIndex = 0;
            this.W0.Text = "0";
            this.W0.Click += new System.EventHandler(this.W1_Click);
            // 
            // W1
            // 
            this.W1.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
            this.W1.AntiAlias = true;
            this.W1.AutoCheckOnClick = true;
            this.W1.BackColor = System.Drawing.Color.White;
            this.W1.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.W1.CustomColorName = "MyColors";
            this.W1.HotTrackingStyle = DevComponents.DotNetBar.eHotTrackingStyle.Image;
            this.W1.Location = new System.Drawing.Point(51, 11);
            this.W1.Name = "W1";
            this.W1.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor();
            this.W1.Size = new System.Drawing.Size(38, 22);
            this.W1.TabIndex = 1;
            this.W1.Text = "1";
            this.W1.Click += new System.EventHandler(this.W1_Click);
            // 
            // W2
            // 
            this.W2.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
            this.W2.AntiAlias = true;
            this.W2.AutoCheckOnClick = true;
            this.W2.BackColor = System.Drawing.Color.White;
            this.W2.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.W2.CustomColorName = "MyColors";
            this.W2.HotTrackingStyle = DevComponents.DotNetBar.eHotTrackingStyle.Image;
            this.W2.Location = new System.Drawing.Point(92, 11);
            this.W2.Name = "W2";
            this.W2.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor();
            this.W2.Size = new System.Drawing.Size(38, 22);
            this.W2.TabIndex = 2;
            this.W2.Text = "2";
            this.W2.Click += new System.EventHandler(this.W1_Click);
            // 
            // W3
            // 
            this.W3.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
            this.W3.AntiAlias = true;
            this.W3.AutoCheckOnClick = true;
            this.W3.BackColor = System.Drawing.Color.White;
            this.W3.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.W3.CustomColorName = "MyColors";
            this.W3.HotTrackingStyle = DevComponents.DotNetBar.eHotTrackingStyle.Image;
            this.W3.Location = new System.Drawing.Point(133, 11);
            this.W3.Name = "W3";
            this.W3.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor();
            this.W3.Size = new System.Drawing.Size(38, 22);
            this.W3.TabIndex = 3;
            this.W3.Text = "3";
            this.W3.Click += new System.EventHandler(this.W1_Click);
            // 
            // W4
            // 
            this.W4.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
            this.W4.AntiAlias = true;
            this.W4.AutoCheckOnClick = true;
            this.W4.BackColor = System.Drawing.Color.White;
            this.W4.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.W4.CustomColorName = "MyColors";
            this.W4.HotTrackingStyle = DevComponents.DotNetBar.eHotTrackingStyle.Image;
            this.W4.Location = new System.Drawing.Point(174, 11);
            this.W4.Name = "W4";
            this.W4.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor();
            this.W4.Size = new System.Drawing.Size(38, 22);
            this.W4.TabIndex = 4;
            this.W4.Text = "4";
            this.W4.Click += new System.EventHandler(this.W1_Click);
            // 
            // W5
            // 
            this.W5.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
            this.W5.AntiAlias = true;
            this.W5.AutoCheckOnClick = true;
            this.W5.BackColor = System.Drawing.Color.White;
            this.W5.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.W5.CustomColorName = "MyColors";
            this.W5.HotTrackingStyle = DevComponents.DotNetBar.eHotTrackingStyle.Image;
            this.W5.Location = new System.Drawing.Point(215, 11);
            this.W5.Name = "W5";
            this.W5.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor();
            this.W5.Size = new System.Drawing.Size(38, 22);
            this.W5.TabIndex = 5;
            this.W5.Text = "5";
            this.W5.Click += new System.EventHandler(this.W1_Click);
            // 
            // W6
            // 
            this.W6.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
            this.W6.AntiAlias = true;
            this.W6.AutoCheckOnClick = true;
            this.W6.BackColor = System.Drawing.Color.White;
            this.W6.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.W6.CustomColorName = "MyColors";
            this.W6.HotTrackingStyle = DevComponents.DotNetBar.eHotTrackingStyle.Image;
            this.W6.Location = new System.Drawing.Point(256, 11);
            this.W6.Name = "W6";
            this.W6.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor();
            this.W6.Size = new System.Drawing.Size(38, 22);
            this.W6.TabIndex = 6;
            this.W6.Text = "6";
            this.W6.Click += new System.EventHandler(this.W1_Click);
            // 
            // W7
            // 
            this.W7.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
            this.W7.AntiAlias = true;
            this.W7.AutoCheckOnClick = true;
            this.W7.BackColor = System.Drawing.Color.White;
            this.W7.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.W7.CustomColorName = "MyColors";
            this.W7.HotTrackingStyle = DevComponents.DotNetBar.eHotTrackingStyle.Image;
            this.W7.Location = new System.Drawing.Point(297, 11);
            this.W7.Name = "W7";
            this.W7.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor();
            this.W7.Size = new System.Drawing.Size(38, 22);
            this.W7.TabIndex = 7;
            this.W7.Text = "7";
            this.W7.Click += new System.EventHandler(this.W1_Click);
            // 
            // LabelPos
            // 
            this.LabelPos.AutoSize = true;
            this.LabelPos.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.LabelPos.Location = new System.Drawing.Point(27, 51);
            this.LabelPos.Name = "LabelPos";
            this.LabelPos.Size = new System.Drawing.Size(51, 13);
            this.LabelPos.TabIndex = 12;
            this.LabelPos.Text = "LabelPos";
            this.LabelPos.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelLen
            // 
            this.LabelLen.AutoSize = true;
            this.LabelLen.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.LabelLen.Location = new System.Drawing.Point(27, 73);
            this.LabelLen.Name = "LabelLen";
            this.LabelLen.Size = new System.Drawing.Size(51, 13);
            this.LabelLen.TabIndex = 13;
            this.LabelLen.Text = "LabelLen";
            this.LabelLen.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Pos
            // 
            this.Pos.AutoSize = true;
            this.Pos.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Pos.Location = new System.Drawing.Point(104, 51);
            this.Pos.Name = "Pos";
            this.Pos.Size = new System.Drawing.Size(10, 13);
            this.Pos.TabIndex = 14;
            this.Pos.Text = "-";
            this.Pos.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Len
            // 
            this.Len.AutoSize = true;
            this.Len.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Len.Location = new System.Drawing.Point(104, 73);
            this.Len.Name = "Len";
            this.Len.Size = new System.Drawing.Size(10, 13);
            this.Len.TabIndex = 15;
            this.Len.Text = "-";
            this.Len.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // W8
            // 
            this.W8.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
            this.W8.AntiAlias = true;
            this.W8.AutoCheckOnClick = true;
            this.W8.BackColor = System.Drawing.Color.White;
            this.W8.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.W8.CustomColorName = "MyColors";
            this.W8.HotTrackingStyle = DevComponents.DotNetBar.eHotTrackingStyle.Image;
            this.W8.Location = new System.Drawing.Point(338, 11);
            this.W8.Name = "W8";
            this.W8.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor();
            this.W8.Size = new System.Drawing.Size(38, 22);
            this.W8.TabIndex = 8;
            this.W8.Text = "8";
            this.W8.Click += new System.EventHandler(this.W1_Click);
            // 
            // W9
            // 
            this.W9.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
            this.W9.AntiAlias = true;
            this.W9.AutoCheckOnClick = true;
            this.W9.BackColor = System.Drawing.Color.White;
            this.W9.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.W9.CustomColorName = "MyColors";
            this.W9.HotTrackingStyle = DevComponents.DotNetBar.eHotTrackingStyle.Image;
            this.W9.Location = new System.Drawing.Point(379, 11);
            this.W9.Name = "W9";
            this.W9.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor();
            this.W9.Size = new System.Drawing.Size(38, 22);
            this.W9.TabIndex = 9;
            this.W9.Text = "9";
            this.W9.Click += new System.EventHandler(this.W1_Click);
            // 
            // W10
            // 
            this.W10.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
            this.W10.AntiAlias = true;
            this.W10.AutoCheckOnClick = true;
            this.W10.BackColor = System.Drawing.Color.White;
            this.W10.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.W10.CustomColorName = "MyColors";
            this.W10.HotTrackingStyle = DevComponents.DotNetBar.eHotTrackingStyle.Image;
            this.W10.Location = new System.Drawing.Point(420, 11);
            this.W10.Name = "W10";
            this.W10.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor();
            this.W10.Size = new System.Drawing.Size(38, 22);
            this.W10.TabIndex = 10;
            this.W10.Text = "10";
            this.W10.Click += new System.EventHandler(this.W1_Click);
            // 
            // W11
            // 
            this.W11.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
            this.W11.AntiAlias = true;
            this.W11.AutoCheckOnClick = true;
            this.W11.BackColor = System.Drawing.Color.White;
            this.W11.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.W11.CustomColorName = "MyColors";
            this.W11.HotTrackingStyle = DevComponents.DotNetBar.eHotTrackingStyle.Image;
            this.W11.Location = new System.Drawing.Point(461, 11);
            this.W11.Name = "W11";
            this.W11.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor();
            this.W11.Size = new System.Drawing.Size(38, 22);
            this.W11.TabIndex = 11;
            this.W11.Text = "11";
            this.W11.Click += new System.EventHandler(this.W1_Click);
            // 
            // TelemetricData
            // 
            
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.W11);
            this.Controls.Add(this.W10);
            this.Controls.Add(this.W9);
            this.Controls.Add(this.W8);
            this.Controls.Add(this.Len);
            this.Controls.Add(this.LabelLen);
            this.Controls.Add(this.Pos);
            this.Controls.Add(this.LabelPos);
            this.Controls.Add(this.W7);
            this.Controls.Add(this.W6);
            this.Controls.Add(this.W5);
            this.Controls.Add(this.W4);
            this.Controls.Add(this.W3);
            this.Controls.Add(this.W2);
            this.Controls.Add(this.W1);
            this.Controls.Add(this.W0);
            this.Name = "TelemetricData";
            this.Size = new System.Drawing.Size(509, 96);
            this.Load += new System.EventHandler(this.TelemetricData_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
            
        }

        #endregion

        private DevComponents.DotNetBar.ButtonX W0;
        private DevComponents.DotNetBar.ButtonX W1;
        private DevComponents.DotNetBar.ButtonX W2;
        private DevComponents.DotNetBar.ButtonX W3;
        private DevComponents.DotNetBar.ButtonX W4;
        private DevComponents.DotNetBar.ButtonX W5;
        private DevComponents.DotNetBar.ButtonX W6;
        private DevComponents.DotNetBar.ButtonX W7;
        private System.Windows.Forms.Label LabelPos;
        private System.Windows.Forms.Label LabelLen;
        private System.Windows.Forms.Label Pos;
        private System.Windows.Forms.Label Len;
        private DevComponents.DotNetBar.ButtonX W8;
        private DevComponents.DotNetBar.ButtonX W9;
        private DevComponents.DotNetBar.ButtonX W10;
        private DevComponents.DotNetBar.ButtonX W11;
    }
}
