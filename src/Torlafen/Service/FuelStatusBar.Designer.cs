namespace Torlafen.Service
{
    partial class FuelStatusBar
    {
        /// <summary> 
        /// Wymagana zmienna projektanta.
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

        #region Kod generowany przez Projektanta składników

        /// <summary> 
        /// Wymagana metoda obsługi projektanta — nie należy modyfikować 
        /// zawartość tej metody z edytorem kodu.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Torlafen.CommonComp.ConnectingProgressBar connectingProgressBar1 = new Torlafen.CommonComp.ConnectingProgressBar();
            this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.LabelIndex = new DevComponents.DotNetBar.LabelX();
            this.LabelLastDate = new DevComponents.DotNetBar.LabelX();
            this.LabelStatus = new DevComponents.DotNetBar.LabelX();
            this.LabelStateIcon = new DevComponents.DotNetBar.LabelX();
            this.ProgressBar = new Torlafen.CommonComp.AnimatedProgressBar(this.components);
            this.panelEx1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelEx1
            // 
            this.panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.panelEx1.Controls.Add(this.tableLayoutPanel1);
            this.panelEx1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelEx1.Location = new System.Drawing.Point(0, 0);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(460, 25);
            this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx1.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.panelEx1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelEx1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx1.Style.GradientAngle = 90;
            this.panelEx1.TabIndex = 1;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel1.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Outset;
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 125F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 111F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 44F));
            this.tableLayoutPanel1.Controls.Add(this.LabelIndex, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.LabelLastDate, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.LabelStatus, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.LabelStateIcon, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.ProgressBar, 2, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(460, 25);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // LabelIndex
            // 
            this.LabelIndex.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.LabelIndex.BackgroundStyle.Class = "";
            this.LabelIndex.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.LabelIndex.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LabelIndex.Location = new System.Drawing.Point(417, 5);
            this.LabelIndex.Name = "LabelIndex";
            this.LabelIndex.Size = new System.Drawing.Size(38, 15);
            this.LabelIndex.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.LabelIndex.TabIndex = 7;
            this.LabelIndex.Text = "#00000";
            this.LabelIndex.TextAlignment = System.Drawing.StringAlignment.Center;
            // 
            // LabelLastDate
            // 
            this.LabelLastDate.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.LabelLastDate.BackgroundStyle.Class = "";
            this.LabelLastDate.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.LabelLastDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LabelLastDate.Location = new System.Drawing.Point(304, 5);
            this.LabelLastDate.Name = "LabelLastDate";
            this.LabelLastDate.Size = new System.Drawing.Size(105, 15);
            this.LabelLastDate.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.LabelLastDate.TabIndex = 6;
            this.LabelLastDate.Text = "2009-12-22 22:55:44";
            this.LabelLastDate.TextAlignment = System.Drawing.StringAlignment.Center;
            // 
            // LabelStatus
            // 
            this.LabelStatus.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.LabelStatus.BackgroundStyle.Class = "";
            this.LabelStatus.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.LabelStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LabelStatus.Location = new System.Drawing.Point(34, 5);
            this.LabelStatus.Name = "LabelStatus";
            this.LabelStatus.Size = new System.Drawing.Size(135, 15);
            this.LabelStatus.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.LabelStatus.TabIndex = 4;
            this.LabelStatus.Text = "Gotowe";
            // 
            // LabelStateIcon
            // 
            this.LabelStateIcon.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.LabelStateIcon.BackgroundStyle.Class = "";
            this.LabelStateIcon.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.LabelStateIcon.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LabelStateIcon.Image = global::Torlafen.Service.Properties.Resources.FStatus16;
            this.LabelStateIcon.Location = new System.Drawing.Point(5, 5);
            this.LabelStateIcon.Name = "LabelStateIcon";
            this.LabelStateIcon.Size = new System.Drawing.Size(21, 15);
            this.LabelStateIcon.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.LabelStateIcon.TabIndex = 0;
            // 
            // ProgressBar
            // 
            this.ProgressBar.AltForeColor = System.Drawing.Color.White;
            this.ProgressBar.ColorSchema = connectingProgressBar1;
            this.ProgressBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ProgressBar.Location = new System.Drawing.Point(177, 5);
            this.ProgressBar.MarqueePercentage = 25;
            this.ProgressBar.MarqueeSpeed = 10;
            this.ProgressBar.MarqueeStep = 1;
            this.ProgressBar.Maximum = 100;
            this.ProgressBar.Minimum = 0;
            this.ProgressBar.Name = "ProgressBar";
            this.ProgressBar.ProgressPadding = 0;
            this.ProgressBar.ProgressType = ProgressODoom.ProgressType.Smooth;
            this.ProgressBar.ShowPercentage = false;
            this.ProgressBar.Size = new System.Drawing.Size(119, 15);
            this.ProgressBar.TabIndex = 5;
            this.ProgressBar.UseTimer = false;
            this.ProgressBar.Value = 0;
            // 
            // FuelStatusBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelEx1);
            this.MinimumSize = new System.Drawing.Size(100, 25);
            this.Name = "FuelStatusBar";
            this.Size = new System.Drawing.Size(460, 25);
            this.panelEx1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private DevComponents.DotNetBar.PanelEx panelEx1;
        internal DevComponents.DotNetBar.LabelX LabelIndex;
        internal DevComponents.DotNetBar.LabelX LabelLastDate;
        internal DevComponents.DotNetBar.LabelX LabelStatus;
        internal DevComponents.DotNetBar.LabelX LabelStateIcon;
        internal Torlafen.CommonComp.AnimatedProgressBar ProgressBar;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    }
}
