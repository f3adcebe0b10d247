/*
 * Draws a 3D column chart with two values per MoName, Distance on the primary Y axis and EventCnt
 * on the secondary one, beneath a header with the unit name and date range. The constructors run
 * InitializeComponent, Localize and then ChartBuilder, which creates the chart in code and places
 * it from the header height. InitContent binds the chart to DataSet.ChartTable, so DataSet must be
 * assigned before it runs. SetContent later fills the header from a RaztPoParamsObj and binds
 * again.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Torlafen.Kernel;
using Torlafen.Plugins;
using Torlafen.Reports;
using Torlafen.LangTools;

using Dundas.Charting.WinControl;

namespace Torlafen.Alarms
{
	public class RaztPoChart : ReportContent, ILocalizable, IFormInitialize
	{
		private System.ComponentModel.IContainer components = null;
		private RaztPoParamsObj mParams;
		private Torlafen.Reports.RepHeader RaztPoHead;
		private RaztPoDataSet mDataSet;

		//===================================================================

		public RaztPoChart()
		{
			// Order matters: ChartBuilder places the chart using RaztPoHead.Height and the form
			// size, which exist only after InitializeComponent.
			InitializeComponent();
			this.Header = RaztPoHead;
			Localize();
			ChartBuilder();
		}

		public RaztPoChart(Torlafen.Reports.FBaseDockReport parent)
            : base(parent, Torlafen.Reports.ContentType.Chart)
		{
			InitializeComponent();
			this.Header = RaztPoHead;
			Localize();
			ChartBuilder();
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
        protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		/// <summary>
		/// InitContent reads ChartTable from this property without a null check.
		/// </summary>
		public RaztPoDataSet DataSet
		{
			get { return this.mDataSet; }
			set { this.mDataSet = value; }
		}

		public RaztPoParamsObj Params
		{
			get { return this.mParams; }
			set { this.mParams = value; }
		}

		public override void ClearContent()
		{

		}

		public override void SetContent(IReportParameters param)
		{
			// A null parameter leaves the header and the chart unchanged.
			if (param == null)
			{
				return;
			}
			// Any other parameter type throws InvalidCastException here.
			this.mParams = (RaztPoParamsObj)param;

			RaztPoHead.DateFrom = mParams.DateStart.ToLocalTime();
			RaztPoHead.DateTo = mParams.DateStop.ToLocalTime();

			RaztPoHead.MainName = mParams.OrgUnitName;
			// Rebinding re-reads the DataSource set in InitContent, so the chart shows the table's
			// current rows.
			ChartView.DataBind();
		}

		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RaztPoChart));
            this.RaztPoHead = new Torlafen.Reports.RepHeader();
            this.SuspendLayout();
            // 
            // RaztPoHead
            // 
            this.RaztPoHead.DateFrom = new System.DateTime(((long)(0)));
            this.RaztPoHead.DateTo = new System.DateTime(((long)(0)));
            this.RaztPoHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.RaztPoHead.Location = new System.Drawing.Point(0, 29);
            this.RaztPoHead.Name = "RaztPoHead";
            this.RaztPoHead.Size = new System.Drawing.Size(741, 71);
            this.RaztPoHead.TabIndex = 3;
            this.RaztPoHead.MainDescName = "Jednostka";
            // 
            // RaztPoChart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(741, 682);
            this.Controls.Add(this.RaztPoHead);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "RaztPoChart";
            this.Controls.SetChildIndex(this.RaztPoHead, 0);
            this.ResumeLayout(false);
		}

		private void ChartBuilder()
		{
			// number and cost are only local names; the series themselves are named Distance and
			// EventCnt.
			Dundas.Charting.WinControl.Series number;
			Dundas.Charting.WinControl.Series cost;
			Dundas.Charting.WinControl.Legend legend;
			Dundas.Charting.WinControl.ChartArea chartArea;

			this.ChartView = new Dundas.Charting.WinControl.Chart();
            this.ChartView.Palette = Dundas.Charting.WinControl.ChartColorPalette.SemiTransparent;
            this.ChartView.BackColor = Color.FromArgb(243, 223, 193);
			// The chart starts 10 pixels below the header, 10 pixels from the left, and is 20
			// pixels narrower than the form and 40 pixels shorter than the space left below the
			// offset; with the 71-pixel header, topOffset is 81.
			var topOffset = this.RaztPoHead.Height + 10;
            this.ChartView.Size = new System.Drawing.Size(this.Size.Width - 20, this.Size.Height - topOffset - 40);
			this.ChartView.Location = new System.Drawing.Point(10, topOffset);

            // Anchoring on all four edges lets the chart resize with the form while keeping those
            // margins.
            this.ChartView.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
            this.ChartView.BackGradientType = Dundas.Charting.WinControl.GradientType.TopBottom;
            this.ChartView.BorderLineColor = Color.FromArgb(181, 64, 1);
            this.ChartView.BorderLineWidth = 2;
            this.ChartView.BorderLineStyle = Dundas.Charting.WinControl.ChartDashStyle.Solid;
            this.ChartView.AlwaysRecreateHotregions = true;
           
			// Data source details
            number = new Dundas.Charting.WinControl.Series();            
            number.Name = "Distance";
            // Both series take X from the MoName column, so each MoName gets a pair of columns; Y
            // comes from the Distance or EventCnt column of the bound table.
            number.ValueMemberX = "MoName";
            number.ValueMembersY = "Distance";
            number.XValueType = Dundas.Charting.WinControl.ChartValueTypes.String;
            number.YValueType = Dundas.Charting.WinControl.ChartValueTypes.Double;
            number.PaletteCustomColors = new System.Drawing.Color[0];
            number.CustomAttributes = "LabelStyle=Auto, DrawingStyle=Cylinder, EmptyPointValue=Average, ColumnLabelStyle=Horizontal, DrawSideBySide=Auto, PointWidth=0.8";
            // Distance labels show one decimal place (F1); the EventCnt series sets no format.
            number.LabelFormat = "F1";
            number.ShowLabelAsValue = true;
            number.LegendText = LC.Localizer["StdReports.ChRouteLenSeries"];
            number.YAxisType = Dundas.Charting.WinControl.AxisType.Primary;

            this.ChartView.Series.Add(number);                        

            cost = new Dundas.Charting.WinControl.Series();
            cost.Name = "EventCnt";
            cost.ValueMemberX = "MoName";
            cost.ValueMembersY = "EventCnt";
            cost.XValueType = Dundas.Charting.WinControl.ChartValueTypes.String;
            cost.YValueType = Dundas.Charting.WinControl.ChartValueTypes.Int32;
            cost.PaletteCustomColors = new System.Drawing.Color[0];
            cost.CustomAttributes = "LabelStyle=Auto, DrawingStyle=Cylinder, EmptyPointValue=Average, ColumnLabelStyle=Horizontal, DrawSideBySide=Auto, PointWidth=0.8";
            cost.ShowLabelAsValue = true;
            cost.LegendText = LC.Localizer["StdReports.ChEventCntSeries"];
            // Putting EventCnt on the secondary Y axis gives counts and distances separate scales.
            cost.YAxisType = Dundas.Charting.WinControl.AxisType.Secondary;

            this.ChartView.Series.Add(cost);

			// Legend details
			legend = new Dundas.Charting.WinControl.Legend();

			legend.Name = "Default";
			legend.DockInsideChartArea = false;
            legend.LegendStyle = Dundas.Charting.WinControl.LegendStyle.Row;

            legend.AutoFitText = false;
            legend.AutoFitMinFontSize = 5;
            legend.BackColor = Color.Transparent;
			legend.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            legend.Docking = Dundas.Charting.WinControl.LegendDocking.Bottom;
            
            this.ChartView.Legends.Add(legend);
            // Positions are percentages of the chart; with Auto off the legend sits fixed at
            // 92.09% down, just below the chart area, which ends at 1.52 + 90.49 = 92.0%.
            legend.Position.X = 13.500635F;
            legend.Position.Y = 92.09201F;
            legend.Position.Width = 70.30093F;
            legend.Position.Height = 4.96898F;
            legend.Position.Auto = false;
            
            chartArea = new Dundas.Charting.WinControl.ChartArea();            
            chartArea.ShadowColor = System.Drawing.Color.Transparent;
            chartArea.BackColor = System.Drawing.Color.OldLace;
            chartArea.BackGradientType = Dundas.Charting.WinControl.GradientType.TopBottom;
            chartArea.BackGradientEndColor = System.Drawing.Color.White;
            chartArea.BorderColor = System.Drawing.Color.FromArgb(64, 64, 64, 64);
            chartArea.Name = "Default";
            this.ChartView.ChartAreas.Add(chartArea);

            chartArea.AxisY.Title  = LC.Localizer["StdReports.AxisRouteLen"];
            chartArea.AxisY.LineColor = System.Drawing.Color.FromArgb(64, 64, 64, 64);
            chartArea.AxisY.MajorGrid.LineColor = System.Drawing.Color.FromArgb(64, 64, 64, 64);
            chartArea.AxisY.LabelStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);

            // The secondary axis is pinned at 0 by Minimum and Crossing, with StartFromZero off so
            // the explicit minimum decides; minor grid lines and tick marks are turned on for this
            // axis.
            chartArea.AxisY2.LabelsAutoFitStyle = 
                Dundas.Charting.WinControl.LabelsAutoFitStyle.WordWrap;
            chartArea.AxisY2.LabelsAutoFit = false;
            chartArea.AxisY2.Title = LC.Localizer["StdReports.AxisEventCnt"];
            chartArea.AxisY2.StartFromZero = false;
			chartArea.AxisY2.Minimum = 0;
			chartArea.AxisY2.Crossing = 0;
            chartArea.AxisY2.MajorGrid.LineColor = System.Drawing.Color.Gray;
            chartArea.AxisY2.MinorGrid.LineColor = System.Drawing.Color.Gainsboro;
            chartArea.AxisY2.MinorGrid.Disabled = false;
            chartArea.AxisY2.MinorTickMark.Disabled = false;

            chartArea.AxisX.LineColor = System.Drawing.Color.FromArgb(64, 64, 64, 64);
            chartArea.AxisX.MajorGrid.LineColor = System.Drawing.Color.FromArgb(64, 64, 64, 64);
            // A strip line with a light grey background is added to the X axis.
            Dundas.Charting.WinControl.StripLine line = new Dundas.Charting.WinControl.StripLine();
            line.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            chartArea.AxisX.StripLines.Add(line);            
            chartArea.AxisX.LabelStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            chartArea.Position.X = 0.77860534F;
            chartArea.Position.Y = 1.5153794F;
            chartArea.Position.Width = 97.74311F;
            chartArea.Position.Height = 90.48663F;
            chartArea.Position.Auto = false;
            // Clustered columns with 10 perspective, rotated 15 and 10 degrees, and walls of zero
            // width.
            chartArea.Area3DStyle.RightAngleAxes = false;
            chartArea.Area3DStyle.Clustered = true;
            chartArea.Area3DStyle.Perspective = 10;
            chartArea.Area3DStyle.XAngle = 15;
            chartArea.Area3DStyle.YAngle = 10;
            chartArea.Area3DStyle.WallWidth = 0;

            this.ChartView.BorderSkin.SkinStyle = Dundas.Charting.WinControl.BorderSkinStyle.Emboss;
            
            Controls.Add(this.ChartView);
            // Child index 0 moves the chart to the front of the control collection, ahead of the
            // header that InitializeComponent placed there.
            Controls.SetChildIndex(this.ChartView, 0);
		}

		public override bool InitContent()
		{
			// ChartTable becomes the data source that later DataBind calls in SetContent reuse.
			ChartView.DataSource = mDataSet.ChartTable;
			ChartView.DataBind();

			// The title is fixed by the localizer and does not include the unit name.
			ReportTitle = LC.Localizer["StdReports.RAZT_PO_Label"];

			return true;
		}

		public override void Localize()
		{
			if (LC.Localizer != null)
			{
				// Runs from the constructor after InitializeComponent, so the localized text
				// replaces the designer's MainDescName; without a localizer the designer text
				// stays.
				RaztPoHead.MainDescName = LC.Localizer["StdReports.OrgUnitShort"];
			}
		}
	}
}
