/*
 * Draws a 3D-style column chart that compares effective time with work time for each worker, under
 * a header with the reporting period and the selection text. Each constructor runs ChartBuilder
 * after InitializeComponent to build the chart, its two series, the legend and the chart area in
 * code. This order matters because the chart's size and position depend on the header and form
 * sizes set there. DataSet must be assigned before InitContent, which binds ChartTable as the data
 * source. SetContent later fills the header from the parameters and rebinds the chart, so
 * InitContent has to run before it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Dundas.Charting.WinControl;


namespace Torlafen.Reports
{
	public class RzcpPrChart : ReportContent, ILocalizable, IFormInitialize
	{
		/// <summary>
		/// The designer container; it is disposed in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private RzcpPrParamsObj mParams;
        private RepHeader RzcpPrHead;

        /// <summary>
        /// Supplies ChartTable to InitContent, so it must be set before InitContent runs.
        /// </summary>
        private RzcpPrDataSet mDataSet;
        
        public RzcpPrChart()
		{
			InitializeComponent();

			Header = RzcpPrHead;

			Localize();
            // Runs last, so the header already has its designer height when the chart is placed
            // below it.
            ChartBuilder();
		}

        public RzcpPrChart(FBaseDockReport parent)
            : base(parent, ContentType.Chart)
        {
            InitializeComponent();

            Header = RzcpPrHead;
            Localize();
            
            ChartBuilder();
        }

		protected override void Dispose( bool disposing )
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

        public RzcpPrDataSet DataSet
        {
            get { return mDataSet; }
            set { mDataSet = value; }
        }
        public RzcpPrParamsObj Params { get { return mParams; } set { mParams = value; } }

        /// <summary>
        /// Leaves both the chart and the header unchanged.
        /// </summary>
        public override void ClearContent()
        {
        }

        public override void SetContent(IReportParameters param)
        {
            // A null parameter object leaves the header and the chart showing their previous
            // content.
            if (param == null)
            {
                return;
            }
            mParams = (RzcpPrParamsObj)param;

            RzcpPrHead.DateFrom = mParams.DateStart.ToLocalTime();
            RzcpPrHead.DateTo = mParams.DateStop.ToLocalTime();
            // The SelParams text becomes the header's main name.
            RzcpPrHead.MainName = mParams.SelParams;

            // Rebinds the series to the data source that InitContent assigned.
            ChartView.DataBind();
        }

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RzcpPrChart));
            this.RzcpPrHead = new Torlafen.Reports.RepHeader();
            this.SuspendLayout();
            // 
            // RzcpPrHead
            // 
            this.RzcpPrHead.DateFrom = new System.DateTime(((long)(0)));
            this.RzcpPrHead.DateTo = new System.DateTime(((long)(0)));
            this.RzcpPrHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.RzcpPrHead.Location = new System.Drawing.Point(0, 29);
            this.RzcpPrHead.Name = "RzcpPrHead";
            this.RzcpPrHead.Size = new System.Drawing.Size(741, 71);
            this.RzcpPrHead.TabIndex = 3;
            this.RzcpPrHead.MainDescName = "Jednostka";
            // 
            // RzcpPrChart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(741, 682);
            this.Controls.Add(this.RzcpPrHead);
            this.Icon = Torlafen.Reports.Properties.Resources.Graph16;
            this.Name = "RzcpPrChart";
            this.Controls.SetChildIndex(this.RzcpPrHead, 0);
            this.ResumeLayout(false);

		}
		#endregion

        #region char

        /// <summary>
        /// Builds the chart control with fixed margins. With the designer header height of 71,
        /// height is 81, so the chart starts 81 pixels down, is 20 pixels narrower than the form's
        /// Size width and is 121 pixels (81 plus 40) shorter than its height.
        /// </summary>
        void ChartBuilder()
        {
            ChartView = new Dundas.Charting.WinControl.Chart();
            ChartView.Palette = Dundas.Charting.WinControl.ChartColorPalette.Light;
            this.ChartView.BackColor = Color.FromArgb(243, 223, 193);

            int height = RzcpPrHead.Height + 10;
            // 
            // ChartView 
            // 
            ChartView.Size = new System.Drawing.Size((base.Size.Width - 20), (base.Size.Height - height - 40));
            ChartView.Location = new System.Drawing.Point(10, height);
            // Anchoring to all four sides keeps these margins when the form is resized.
            ChartView.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom)
                            | (AnchorStyles.Left | AnchorStyles.Right));
            ChartView.BackGradientType = GradientType.TopBottom;
            ChartView.BorderLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(181)))), ((int)(((byte)(64)))), ((int)(((byte)(1)))));
            ChartView.BorderLineWidth = 2;
            ChartView.BorderLineStyle = ChartDashStyle.Solid;

            ChartView.AlwaysRecreateHotregions = true;

            // Each series reads X from the WorkerName column and Y from its own column of
            // ChartTable, so these names must match the table's columns.
            Series series1 = new Series();
            series1.Name = "EffectiveTime";
            series1.ValueMemberX = "WorkerName";
            series1.ValueMembersY = "EffectiveTime";
            series1.XValueType = ChartValueTypes.String;
            series1.YValueType = ChartValueTypes.Double;
            series1.PaletteCustomColors = new System.Drawing.Color[] {};
            series1.LabelFormat = "F1";
            // Point labels show the Y value with one decimal place (F1).
            series1.ShowLabelAsValue = true;
            // Both series use the same drawing attributes, so their columns differ only in palette
            // colour and stand side by side for each worker.
            series1.CustomAttributes = "LabelStyle=Auto, DrawingStyle=Cylinder, EmptyPointValue=Average, ColumnLabelStyle=Horizontal, DrawSideBySide=Auto, PointWidth=0.8";
            series1.LegendText = LC.Localizer["StdReports.ChWorkTimeEffSeries"];
            ChartView.Series.Add(series1);

            Series series2 = new Series();
            series2.Name = "WorkTime";
            series2.ValueMemberX = "WorkerName";
            series2.ValueMembersY = "WorkTime";
            series2.XValueType = ChartValueTypes.String;
            series2.YValueType = ChartValueTypes.Double;
            series2.PaletteCustomColors = new System.Drawing.Color[] { };
            series2.LabelFormat = "F1";
            series2.ShowLabelAsValue = true;
            series2.CustomAttributes = "LabelStyle=Auto, DrawingStyle=Cylinder, EmptyPointValue=Average, ColumnLabelStyle=Horizontal, DrawSideBySide=Auto, PointWidth=0.8";
            series2.LegendText = LC.Localizer["StdReports.ChWorkTimeSeries"];
            ChartView.Series.Add(series2);

            Legend legend = new Legend();
            legend.Name = "Default";
            legend.DockInsideChartArea = false;
            legend.LegendStyle = LegendStyle.Row;
            legend.AutoFitText = false;
            legend.AutoFitMinFontSize = 5;
            legend.BackColor = System.Drawing.Color.Transparent;
            legend.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            legend.Docking = LegendDocking.Bottom;
            ChartView.Legends.Add(legend);

            // The positions are percentages of the chart. With Auto off, the legend stays in a
            // fixed band from about 92.1 % to 97.1 % of the chart height.
            legend.Position.X = 13.50064F;
            legend.Position.Y = 92.09201F;
            legend.Position.Width = 70.30093F;
            legend.Position.Height = 4.96898F;
            legend.Position.Auto = false;

            ChartArea area = new ChartArea();
            area.ShadowColor = System.Drawing.Color.Transparent;
            area.BackColor = System.Drawing.Color.OldLace;
            area.BackGradientType = GradientType.TopBottom;
            area.BackGradientEndColor = System.Drawing.Color.White;
            // An alpha of 64 makes this grey border, and the axis and grid lines below, partly
            // transparent.
            area.BorderColor = System.Drawing.Color.FromArgb(64, 64, 64, 64);
            
            area.Name = "Default";
            ChartView.ChartAreas.Add(area);
            
            area.AxisY.Title = LC.Localizer["StdReports.AxisWrkTimeH"];
            area.AxisY.LineColor = System.Drawing.Color.FromArgb(64, 64, 64, 64);
            area.AxisY.MajorGrid.LineColor = System.Drawing.Color.FromArgb(64, 64, 64, 64);
            area.AxisY.LabelStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);

            area.AxisX.LineColor = System.Drawing.Color.FromArgb(64, 64, 64, 64);
            area.AxisX.MajorGrid.LineColor = System.Drawing.Color.FromArgb(64, 64, 64, 64);
            StripLine stripLine1 = new StripLine();
            stripLine1.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            area.AxisX.StripLines.Add(stripLine1);
            area.AxisX.LabelStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);

            // The area spans from 1.5 % to about 92.0 % of the chart height (1.515 + 90.487),
            // which leaves the band below for the legend.
            area.Position.X = 0.7786053F;
            area.Position.Y = 1.515379F;
            area.Position.Width = 97.74311F;
            area.Position.Height = 90.48663F;
            area.Position.Auto = false;

            area.Area3DStyle.RightAngleAxes = false;
            area.Area3DStyle.Clustered = true;
            area.Area3DStyle.Perspective = 10;
            area.Area3DStyle.XAngle = 15;
            area.Area3DStyle.YAngle = 10;

            area.Area3DStyle.WallWidth = 0;

            ChartView.BorderSkin.SkinStyle = BorderSkinStyle.Emboss;

            // SetChildIndex 0 moves the chart to the front of the control z-order, above the
            // header.
            base.Controls.Add(this.ChartView);
            base.Controls.SetChildIndex(this.ChartView, 0);
        }

        #endregion


        public override bool InitContent()
        {
            // Binding here lets SetContent later just call DataBind again.
            ChartView.DataSource = mDataSet.ChartTable;
            ChartView.DataBind();

            ReportTitle = LC.Localizer["StdReports.RZCP_PR_Label"];
            
            return true;
        }

        public override void Localize()
		{
			if(LC.Localizer != null)
			{
				RzcpPrHead.MainDescName = LC.Localizer["StdReports.OrgUnitShort"];
			}
		}
	}
}
