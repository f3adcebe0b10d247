using System.ComponentModel;

namespace Torlafen.Reports
{
    partial class PeriodCanv
    {
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.CBoxPeriod = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.ButPrev = new DevComponents.DotNetBar.ButtonX();
            this.ButNext = new DevComponents.DotNetBar.ButtonX();
            this.ButPrevEq = new DevComponents.DotNetBar.ButtonX();
            this.ButNextEq = new DevComponents.DotNetBar.ButtonX();
            this.mTooltips = new DevComponents.DotNetBar.SuperTooltip();
            this.DtRange = new Torlafen.CommonComp.DateTimeVControl();
            this.BevelDatetime = new Torlafen.Kernel.BevelLine();
            this.SuspendLayout();
            // 
            // CBoxPeriod
            // 
            this.CBoxPeriod.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.CBoxPeriod.DisplayMember = "Text";
            this.CBoxPeriod.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.CBoxPeriod.DropDownHeight = 170;
            this.CBoxPeriod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBoxPeriod.FormattingEnabled = true;
            this.CBoxPeriod.IntegralHeight = false;
            this.CBoxPeriod.ItemHeight = 16;
            this.CBoxPeriod.Location = new System.Drawing.Point(49, 102);
            this.CBoxPeriod.Name = "CBoxPeriod";
            this.CBoxPeriod.Size = new System.Drawing.Size(237, 22);
            this.CBoxPeriod.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
            this.CBoxPeriod.TabIndex = 49;
            // 
            // ButPrev
            // 
            this.ButPrev.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.ButPrev.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.ButPrev.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.ButPrev.Location = new System.Drawing.Point(26, 102);
            this.ButPrev.Name = "ButPrev";
            this.ButPrev.Size = new System.Drawing.Size(22, 22);
            this.ButPrev.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
            this.ButPrev.TabIndex = 52;
            this.ButPrev.Text = "<<";
            this.ButPrev.Click += new System.EventHandler(this.ButPrev_Click);
            // 
            // ButNext
            // 
            this.ButNext.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.ButNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ButNext.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.ButNext.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.ButNext.Location = new System.Drawing.Point(287, 102);
            this.ButNext.Name = "ButNext";
            this.ButNext.Size = new System.Drawing.Size(22, 22);
            this.ButNext.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
            this.ButNext.TabIndex = 53;
            this.ButNext.Text = ">>";
            this.ButNext.Click += new System.EventHandler(this.ButNext_Click);
            // 
            // ButPrevEq
            // 
            this.ButPrevEq.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.ButPrevEq.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.ButPrevEq.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.ButPrevEq.Location = new System.Drawing.Point(3, 102);
            this.ButPrevEq.Name = "ButPrevEq";
            this.ButPrevEq.Size = new System.Drawing.Size(22, 22);
            this.ButPrevEq.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
            this.ButPrevEq.TabIndex = 54;
            this.ButPrevEq.Text = "|<";
            this.ButPrevEq.Click += new System.EventHandler(this.ButPrevEq_Click);
            // 
            // ButNextEq
            // 
            this.ButNextEq.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.ButNextEq.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ButNextEq.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.ButNextEq.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.ButNextEq.Location = new System.Drawing.Point(310, 102);
            this.ButNextEq.Name = "ButNextEq";
            this.ButNextEq.Size = new System.Drawing.Size(22, 22);
            this.ButNextEq.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
            this.ButNextEq.TabIndex = 55;
            this.ButNextEq.Text = ">|";
            this.ButNextEq.Click += new System.EventHandler(this.ButNextEq_Click);
            // 
            // mTooltips
            // 
            this.mTooltips.HoverDelayMultiplier = 1;
            this.mTooltips.IgnoreFormActiveState = true;
            this.mTooltips.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.mTooltips.MinimumTooltipSize = new System.Drawing.Size(130, 24);
            // 
            // DtRange
            // 
            this.DtRange.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.DtRange.BackColor = System.Drawing.Color.Transparent;
            this.DtRange.Location = new System.Drawing.Point(3, 28);
            this.DtRange.MinimumSize = new System.Drawing.Size(185, 47);
            this.DtRange.Name = "DtRange";
            this.DtRange.ShowOnlyOneDay = false;
            this.DtRange.ShowTime = true;
            this.DtRange.Size = new System.Drawing.Size(329, 58);
            this.DtRange.StartDateTime = new System.DateTime(2009, 8, 3, 0, 0, 0, 0);
            this.DtRange.StartUTC = new System.DateTime(2009, 8, 2, 22, 0, 0, 0);
            this.DtRange.StopDateTime = new System.DateTime(2009, 8, 10, 0, 0, 0, 0);
            this.DtRange.StopUTC = new System.DateTime(2009, 8, 9, 22, 0, 0, 0);
            this.DtRange.TabIndex = 48;
            // 
            // BevelDatetime
            // 
            this.BevelDatetime.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.BevelDatetime.Angle = 90;
            this.BevelDatetime.BackColor = System.Drawing.Color.Transparent;
            this.BevelDatetime.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BevelDatetime.ForeColor = System.Drawing.Color.DarkBlue;
            this.BevelDatetime.Location = new System.Drawing.Point(3, 3);
            this.BevelDatetime.Name = "BevelDatetime";
            this.BevelDatetime.Size = new System.Drawing.Size(329, 20);
            this.BevelDatetime.TabIndex = 47;
            this.BevelDatetime.Text = "Okres";
            // 
            // PeriodCanv
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.ButNextEq);
            this.Controls.Add(this.ButPrevEq);
            this.Controls.Add(this.ButNext);
            this.Controls.Add(this.ButPrev);
            this.Controls.Add(this.CBoxPeriod);
            this.Controls.Add(this.DtRange);
            this.Controls.Add(this.BevelDatetime);
            this.Name = "PeriodCanv";
            this.Size = new System.Drawing.Size(335, 138);
            this.ResumeLayout(false);
        }

        #endregion

        private System.ComponentModel.IContainer components;
        public Torlafen.CommonComp.DateTimeVControl DtRange;
        public Torlafen.Kernel.BevelLine BevelDatetime;
        private DevComponents.DotNetBar.Controls.ComboBoxEx CBoxPeriod;
        private DevComponents.DotNetBar.ButtonX ButPrev;
        private DevComponents.DotNetBar.ButtonX ButPrevEq;
        private DevComponents.DotNetBar.ButtonX ButNextEq;
        private DevComponents.DotNetBar.SuperTooltip mTooltips;
        private DevComponents.DotNetBar.ButtonX ButNext;
    }
}
