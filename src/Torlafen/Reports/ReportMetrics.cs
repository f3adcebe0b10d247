/*
 * Builds a fixed-height status strip that shows a code-name label, a status label, an animated
 * progress bar, a generation-date label and a time label in one row of a five-column table. The
 * constructor builds the controls and localizes the status text. It then replaces the progress
 * bar's color schema and timer setting chosen during construction.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.CommonComp;
using Torlafen.LangTools;
using DevComponents.DotNetBar;
using ProgressODoom;

namespace Torlafen.Reports
{
	public class ReportMetrics : UserControl, ILocalizable
	{
		#region Constructor
		public ReportMetrics()
		{
			// InitializeComponent must run before Localize, because Localize writes to
			// LabelStatus, which does not exist until InitializeComponent creates it.
			this.InitializeComponent();
			this.Localize();
			
			this.ProgressBar.ColorSchema = new Torlafen.CommonComp.ReportingProgressBar();
			this.ProgressBar.StartingColorSchema = new Torlafen.CommonComp.ReportingProgressBar2();
			this.ProgressBar.UseTimer = true;
		}
		#endregion
		
		#region Fields
		private IContainer components=null;
		#endregion
		#region Dispose
		protected override void Dispose( bool disposing )
		{
			if ( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion
		
		#region ILocalizable Members
		public void Localize()
		{
			if (LC.Localizer != null)
			{
				// With no localizer, the status label keeps its designer text.
				this.LabelStatus.Text = LC.Localizer["Common.Ready"];
			}
		}
		#endregion

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Torlafen.CommonComp.ConnectingProgressBar c = new ConnectingProgressBar();
			this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.LabelTime = new DevComponents.DotNetBar.LabelX();
			this.LabelDateGen = new DevComponents.DotNetBar.LabelX();
			this.LabelStatus = new DevComponents.DotNetBar.LabelX();
			this.LabelCodeName = new DevComponents.DotNetBar.LabelX();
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
			this.panelEx1.Size = new System.Drawing.Size(703, 25);
			this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
			this.panelEx1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.panelEx1.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
			this.panelEx1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
			this.panelEx1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.panelEx1.Style.GradientAngle = 90;
			this.panelEx1.TabIndex = 0;
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
			this.tableLayoutPanel1.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Outset;
			this.tableLayoutPanel1.ColumnCount = 5;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
			this.tableLayoutPanel1.Controls.Add(this.LabelTime, 4, 0);
			this.tableLayoutPanel1.Controls.Add(this.LabelDateGen, 3, 0);
			this.tableLayoutPanel1.Controls.Add(this.LabelStatus, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.LabelCodeName, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.ProgressBar, 2, 0);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 1;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(703, 25);
			this.tableLayoutPanel1.TabIndex = 1;
			// 
			// LabelTime
			// 
			this.LabelTime.BackgroundStyle.Class = "";
			this.LabelTime.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.LabelTime.Dock = System.Windows.Forms.DockStyle.Fill;
			this.LabelTime.Location = new System.Drawing.Point(644, 5);
			this.LabelTime.Name = "LabelTime";
			this.LabelTime.Size = new System.Drawing.Size(54, 15);
			this.LabelTime.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.LabelTime.TabIndex = 7;
			this.LabelTime.Text = "05:22:55";
			this.LabelTime.TextAlignment = System.Drawing.StringAlignment.Center;
			// 
			// LabelDateGen
			// 
			this.LabelDateGen.BackgroundStyle.Class = "";
			this.LabelDateGen.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.LabelDateGen.Dock = System.Windows.Forms.DockStyle.Fill;
			this.LabelDateGen.Location = new System.Drawing.Point(542, 5);
			this.LabelDateGen.Name = "LabelDateGen";
			this.LabelDateGen.Size = new System.Drawing.Size(94, 15);
			this.LabelDateGen.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.LabelDateGen.TabIndex = 6;
			this.LabelDateGen.Text = "2009-12-22 22:55";
			this.LabelDateGen.TextAlignment = System.Drawing.StringAlignment.Center;
			// 
			// LabelStatus
			// 
			this.LabelStatus.BackColor = System.Drawing.Color.Transparent;
			this.LabelStatus.BackgroundStyle.Class = "";
			this.LabelStatus.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.LabelStatus.Dock = System.Windows.Forms.DockStyle.Fill;
			this.LabelStatus.Location = new System.Drawing.Point(87, 5);
			this.LabelStatus.Name = "LabelStatus";
			this.LabelStatus.Size = new System.Drawing.Size(325, 15);
			this.LabelStatus.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.LabelStatus.TabIndex = 4;
			this.LabelStatus.Text = "Gotowe";
			// 
			// LabelCodeName
			// 
			this.LabelCodeName.BackColor = System.Drawing.Color.Transparent;
			this.LabelCodeName.BackgroundStyle.Class = "";
			this.LabelCodeName.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.LabelCodeName.Dock = System.Windows.Forms.DockStyle.Fill;
			this.LabelCodeName.Location = new System.Drawing.Point(5, 5);
			this.LabelCodeName.Name = "LabelCodeName";
			this.LabelCodeName.Size = new System.Drawing.Size(74, 15);
			this.LabelCodeName.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.LabelCodeName.TabIndex = 0;
			this.LabelCodeName.Text = "RST_ZZL_PO";
			// 
			// ProgressBar
			// 
			this.ProgressBar.AltForeColor = System.Drawing.Color.White;
			this.ProgressBar.ColorSchema = c;
			this.ProgressBar.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ProgressBar.Location = new System.Drawing.Point(420, 5);
			this.ProgressBar.MarqueePercentage = 25;
			this.ProgressBar.MarqueeSpeed = 10;
			this.ProgressBar.MarqueeStep = 1;
			this.ProgressBar.Maximum = 100;
			this.ProgressBar.Minimum = 0;
			this.ProgressBar.Name = "ProgressBar";
			this.ProgressBar.ProgressPadding = 0;
			this.ProgressBar.ProgressType = ProgressODoom.ProgressType.Default;
			this.ProgressBar.ShowPercentage = false;
			this.ProgressBar.Size = new System.Drawing.Size(114, 15);
			this.ProgressBar.TabIndex = 5;
			this.ProgressBar.UseTimer = false;
			this.ProgressBar.Value = 0;
			// 
			// ReportMetrics
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panelEx1);
			this.MaximumSize = new System.Drawing.Size(0, 25);
			this.MinimumSize = new System.Drawing.Size(100, 25);
			this.Name = "ReportMetrics";
			this.Size = new System.Drawing.Size(703, 25);
			this.panelEx1.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		internal LabelX LabelTime;
		internal LabelX LabelDateGen;
		internal LabelX LabelStatus;
		private PanelEx panelEx1;
		private TableLayoutPanel tableLayoutPanel1;
		public LabelX LabelCodeName;
		internal AnimatedProgressBar ProgressBar;
	}
}
