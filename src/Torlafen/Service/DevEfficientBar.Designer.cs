namespace Torlafen.Service
{
    partial class DevEfficientBar
    {
        /// <summary> 
        /// Wymagana zmienna projektanta.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Wyczyść wszelkie używane zasoby.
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
        /// Metoda wymagana do obsługi projektanta - nie należy modyfikować 
        /// jej zawartości w edytorze kodu.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Torlafen.CommonComp.ConnectingProgressBar connectingProgressBar1 = new Torlafen.CommonComp.ConnectingProgressBar();
            Torlafen.CommonComp.StandardProgressBar standardProgressBar1 = new Torlafen.CommonComp.StandardProgressBar();
            this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.LabelStatus = new DevComponents.DotNetBar.LabelX();
            this.LabelTime = new DevComponents.DotNetBar.LabelX();
            this.LabelDateGen = new DevComponents.DotNetBar.LabelX();
            this.ProgressBar = new Torlafen.CommonComp.AnimatedProgressBar(this.components);
            this.CurrentPartProgress = new Torlafen.CommonComp.StdProgressBar(this.components);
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
            this.panelEx1.Size = new System.Drawing.Size(760, 25);
            this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx1.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.panelEx1.Style.Border = DevComponents.DotNetBar.eBorderType.Etched;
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
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 250F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Controls.Add(this.LabelStatus, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.LabelTime, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.LabelDateGen, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.ProgressBar, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.CurrentPartProgress, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(760, 25);
            this.tableLayoutPanel1.TabIndex = 1;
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
            this.LabelStatus.Location = new System.Drawing.Point(5, 5);
            this.LabelStatus.Name = "LabelStatus";
            this.LabelStatus.Size = new System.Drawing.Size(244, 15);
            this.LabelStatus.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.LabelStatus.TabIndex = 8;
            this.LabelStatus.Text = "Gotowe";
            // 
            // LabelTime
            // 
            // 
            // 
            // 
            this.LabelTime.BackgroundStyle.Class = "";
            this.LabelTime.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.LabelTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LabelTime.Location = new System.Drawing.Point(701, 5);
            this.LabelTime.Name = "LabelTime";
            this.LabelTime.Size = new System.Drawing.Size(54, 15);
            this.LabelTime.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.LabelTime.TabIndex = 7;
            this.LabelTime.Text = "05:22:55";
            this.LabelTime.TextAlignment = System.Drawing.StringAlignment.Center;
            // 
            // LabelDateGen
            // 
            // 
            // 
            // 
            this.LabelDateGen.BackgroundStyle.Class = "";
            this.LabelDateGen.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.LabelDateGen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LabelDateGen.Location = new System.Drawing.Point(599, 5);
            this.LabelDateGen.Name = "LabelDateGen";
            this.LabelDateGen.Size = new System.Drawing.Size(94, 15);
            this.LabelDateGen.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.LabelDateGen.TabIndex = 6;
            this.LabelDateGen.Text = "2009-12-22 22:55";
            this.LabelDateGen.TextAlignment = System.Drawing.StringAlignment.Center;
            // 
            // ProgressBar
            // 
            this.ProgressBar.AltForeColor = System.Drawing.Color.White;
            this.ProgressBar.ColorSchema = connectingProgressBar1;
            this.ProgressBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ProgressBar.Location = new System.Drawing.Point(477, 5);
            this.ProgressBar.MarqueePercentage = 25;
            this.ProgressBar.MarqueeSpeed = 10;
            this.ProgressBar.MarqueeStep = 1;
            this.ProgressBar.Maximum = 100;
            this.ProgressBar.Minimum = 0;
            this.ProgressBar.Name = "ProgressBar";
            this.ProgressBar.ProgressPadding = 0;
            this.ProgressBar.ProgressType = ProgressODoom.ProgressType.Standard;
            this.ProgressBar.ShowPercentage = false;
            this.ProgressBar.Size = new System.Drawing.Size(114, 15);
            this.ProgressBar.TabIndex = 5;
            this.ProgressBar.UseTimer = false;
            this.ProgressBar.Value = 0;
            // 
            // CurrentPartProgress
            // 
            this.CurrentPartProgress.AltForeColor = System.Drawing.Color.White;
            this.CurrentPartProgress.ColorSchema = standardProgressBar1;
            this.CurrentPartProgress.Location = new System.Drawing.Point(257, 5);
            this.CurrentPartProgress.MarqueePercentage = 25;
            this.CurrentPartProgress.MarqueeSpeed = 30;
            this.CurrentPartProgress.MarqueeStep = 1;
            this.CurrentPartProgress.Maximum = 100;
            this.CurrentPartProgress.Minimum = 0;
            this.CurrentPartProgress.Name = "CurrentPartProgress";
            this.CurrentPartProgress.ProgressPadding = 0;
            this.CurrentPartProgress.ProgressType = ProgressODoom.ProgressType.Standard;
            this.CurrentPartProgress.ShowPercentage = false;
            this.CurrentPartProgress.Size = new System.Drawing.Size(132, 15);
            this.CurrentPartProgress.TabIndex = 9;
            this.CurrentPartProgress.Value = 0;
            // 
            // DevEfficientBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelEx1);
            this.Name = "DevEfficientBar";
            this.Size = new System.Drawing.Size(760, 25);
            this.panelEx1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
       
        #endregion

        private DevComponents.DotNetBar.PanelEx panelEx1;
        internal DevComponents.DotNetBar.LabelX LabelTime;
        internal DevComponents.DotNetBar.LabelX LabelDateGen;
        internal Torlafen.CommonComp.AnimatedProgressBar ProgressBar;
        internal DevComponents.DotNetBar.LabelX LabelStatus;
        internal Torlafen.CommonComp.StdProgressBar CurrentPartProgress;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    }
}
