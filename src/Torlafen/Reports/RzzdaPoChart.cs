/*
 * Builds a Dundas chart that shows, for each measurement object, two columns: event time in hours
 * on the primary Y axis and event count on the secondary Y axis. Both constructors create the
 * header in InitializeComponent, localize it and then call ChartBuilder, which lays out the
 * series, legend and area but binds no data. Calls must come in this order: the owner assigns
 * DataSet, then calls InitContent, which binds ChartTable, then calls SetContent, which fills the
 * header from the parameters and binds again.
 */
using System;
using System.Windows.Forms;
using Dundas.Charting.WinControl;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;

namespace Torlafen.Reports
{
	public class RzzdaPoChart : ReportContent, ILocalizable, IFormInitialize
	{
		/// <summary>
		/// Set only by SetContent or the Params property. Nothing else in this class reads it apart
		/// from the header fill.
		/// </summary>
		RzzdaPoParamsObj mParams;
		private RepHeader RzzdaPoHead;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// InitContent dereferences this through ChartTable, so it must be assigned before
        /// InitContent runs.
        /// </summary>
        RzzdaPoDataSet mDataSet;
        
		public RzzdaPoChart()
		{
			InitializeComponent();

            // RzzdaPoHead only exists after InitializeComponent, so Header and Localize must
            // follow it.
            Header = RzzdaPoHead;
			Localize();

			// ChartBuilder places the chart below the header using the header's height, so it has
			// to run after InitializeComponent.
			ChartBuilder();
		}

        /// <summary>
        /// Same build steps as the parameterless constructor, but passes the owning form and
        /// ContentType.Chart to the base.
        /// </summary>
        public RzzdaPoChart(FBaseDockReport parent)
			: base(parent, ContentType.Chart)
		{
			InitializeComponent();

			Header = RzzdaPoHead;
			Localize();
            ChartBuilder();
		}

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Properties

        public RzzdaPoDataSet DataSet
        {
            get { return mDataSet; }
            set { mDataSet = value; }
        }

        public RzzdaPoParamsObj Params
        {
            get { return mParams; }
            set { mParams = value; }
        }

        #endregion

        #region IReportContent Members

		public override void ClearContent()
		{
		}

		/// <summary>
		/// A null argument leaves header and chart untouched. Any parameter object that is not a
		/// RzzdaPoParamsObj makes the cast throw.
		/// </summary>
		public override void SetContent(IReportParameters param)
		{
            if (param == null)
                return;

			mParams = (RzzdaPoParamsObj)param;
            // Both range ends pass through ToLocalTime before the header shows them.
            RzzdaPoHead.DateFrom = mParams.DateStart.ToLocalTime();
            RzzdaPoHead.DateTo = mParams.DateStop.ToLocalTime();
            RzzdaPoHead.MainName = mParams.SelParams;

			// Rebinds to whatever DataSource InitContent set, so the chart reflects the current
			// ChartTable rows.
			ChartView.DataBind();
		}
		#endregion

		#region code genereted by designer

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RzzdaPoChart));
            this.RzzdaPoHead = new Torlafen.Reports.RepHeader();
            this.SuspendLayout();
            // 
            // RzzdaPoHead
            // 
            this.RzzdaPoHead.DateFrom = new System.DateTime(((long)(0)));
            this.RzzdaPoHead.DateTo = new System.DateTime(((long)(0)));
            this.RzzdaPoHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.RzzdaPoHead.Location = new System.Drawing.Point(0, 29);
            this.RzzdaPoHead.Name = "RzzdaPoHead";
            this.RzzdaPoHead.Size = new System.Drawing.Size(741, 71);
            this.RzzdaPoHead.TabIndex = 3;
            this.RzzdaPoHead.MainDescName = "Jednostka";
            // 
            // RzzdaPoChart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(741, 682);
            this.Controls.Add(this.RzzdaPoHead);
            this.Icon = global::Torlafen.Reports.Properties.Resources.Graph16;
            this.Name = "RzzdaPoChart";
            this.Controls.SetChildIndex(this.RzzdaPoHead, 0);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Without a localizer the header keeps the designer's default MainDescName.
        /// </summary>
        public override void Localize()
        {
            if (LC.Localizer != null)
            {
                RzzdaPoHead.MainDescName = LC.Localizer["StdReports.OrgUnitShort"];
            }
        }

        private void ChartBuilder()
        {
            // Each call replaces ChartView with a new Chart, and each constructor calls this
            // exactly once.
            ChartView = new Chart();

            Series series1 = new Series();
            Series series2 = new Series();

            this.ChartView.Palette = ChartColorPalette.SemiTransparent;
            this.ChartView.BackColor = System.Drawing.Color.FromArgb(243, 223, 193);

			// Example: with the 71-pixel header, top is 81. A control Size of 761x720 then gives a
			// 741x599 chart at (10, 81).
			int top = RzzdaPoHead.Height + 10;
            this.ChartView.Size = new System.Drawing.Size(this.Size.Width-20, this.Size.Height-top-40);
			this.ChartView.Location = new System.Drawing.Point(10, top);
            // Anchored on all four sides, so the chart grows and shrinks with the report window.
            this.ChartView.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right;
            ChartView.BackGradientType = GradientType.TopBottom;
			ChartView.BorderLineColor = System.Drawing.Color.FromArgb(181, 64, 1);
			ChartView.BorderLineWidth = 2;
            ChartView.BorderLineStyle = ChartDashStyle.Solid;
			ChartView.AlwaysRecreateHotregions= true;

            // 
            // series1
            // 
            series1.Name = "EventTime";
            // ValueMemberX and ValueMembersY name ChartTable columns, so they must match the
            // column names RzzdaPoDataSet adds.
            series1.ValueMemberX = "MoName";
            series1.ValueMembersY = "EventTime";
            series1.XValueType = ChartValueTypes.String;
            series1.YValueType = ChartValueTypes.Double;
            series1.PaletteCustomColors = new System.Drawing.Color[0];
            // Shows the hour values with one decimal, for example 1.5.
            series1.Attributes.LabelFormat = "F1";
            series1.Attributes.ShowLabelAsValue = true;
            series1.Attributes.CustomAttributes = "LabelStyle=Auto, DrawingStyle=Cylinder, EmptyPointValue=Average, ColumnLabelStyle=" +
                "Horizontal, DrawSideBySide=Auto, PointWidth=0.8";
            series1.Attributes.LegendText = LC.Localizer["StdReports.ChEventTimeSeries"];
            // The two series sit on separate Y axes, so counts and hours each get their own scale.
            series1.YAxisType = AxisType.Primary;
            // 
            // series2
            // 
            series2.Name = "EventCnt";
            series2.ValueMemberX = "MoName";
            series2.ValueMembersY = "EventCnt";
            series2.XValueType = ChartValueTypes.String;
            series2.YValueType = ChartValueTypes.Int32;
            series2.PaletteCustomColors = new System.Drawing.Color[0];
            series2.Attributes.ShowLabelAsValue = true;
            series2.Attributes.CustomAttributes = "LabelStyle=Auto, DrawingStyle=Cylinder, EmptyPointValue=Average, ColumnLabelStyle=" +
                "Horizontal, DrawSideBySide=Auto, PointWidth=0.8";
            series2.Attributes.LegendText = LC.Localizer["StdReports.ChEventCntSeries"];
            series2.YAxisType = AxisType.Secondary;

            // The series are not given an area or legend by name, so they rely on the library
            // default name "Default", which the legend and area below use.
            this.ChartView.Series.Add(series1);
            this.ChartView.Series.Add(series2);

			// 
			// legend1
			// 
			Legend legend1 = new Legend();
			legend1.Name = "Default";
			legend1.DockInsideChartArea = false;
			legend1.LegendStyle = LegendStyle.Row;
			legend1.AutoFitText = false;
			legend1.AutoFitMinFontSize = 5;
			legend1.BackColor = System.Drawing.Color.Transparent;
			legend1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
			legend1.Docking = LegendDocking.Bottom;
			this.ChartView.Legends.Add(legend1);
			legend1.Position.X = (float)13.50063514709473;
			legend1.Position.Y = (float)92.09201049804688;
			legend1.Position.Width = (float)70.30093383789063;
			legend1.Position.Height = (float)4.96898;
			// Auto is switched off so the explicit percentage position above is used instead of
			// automatic layout.
			legend1.Position.Auto = false;
			// 
			// chartArea1
			// 
			ChartArea chartArea1 = new ChartArea();
			chartArea1.ShadowColor = System.Drawing.Color.Transparent;
			chartArea1.BackColor = System.Drawing.Color.OldLace;
            chartArea1.BackGradientType = GradientType.TopBottom;
            chartArea1.BackGradientEndColor = System.Drawing.Color.White;
			chartArea1.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
			chartArea1.Name = "Default";
			this.ChartView.ChartAreas.Add(chartArea1);

            // Setup primary and secondary Y axis
			chartArea1.AxisY.Title = LC.Localizer["StdReports.AxisTimeH"];
			chartArea1.AxisY.LineColor = System.Drawing.Color.FromArgb(64, 64, 64, 64);
			chartArea1.AxisY.MajorGrid.LineColor = System.Drawing.Color.FromArgb(64, 64, 64, 64);
			chartArea1.AxisY.LabelStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            chartArea1.AxisY2.LabelsAutoFitStyle = LabelsAutoFitStyle.WordWrap;
			chartArea1.AxisY2.LabelsAutoFit = false;
            chartArea1.AxisY2.Title = LC.Localizer["StdReports.AxisEventCnt"];
            // StartFromZero is off, but Minimum and Crossing are fixed at 0, so the count axis
            // still begins at zero.
            chartArea1.AxisY2.StartFromZero = false;
			chartArea1.AxisY2.Minimum = 0;
			chartArea1.AxisY2.Crossing = 0;
			chartArea1.AxisY2.MajorGrid.LineColor = System.Drawing.Color.Gray;
			chartArea1.AxisY2.MinorGrid.LineColor = System.Drawing.Color.Gainsboro;
			chartArea1.AxisY2.MinorGrid.Disabled = false;
			chartArea1.AxisY2.MinorTickMark.Disabled = false;

            // Setup X axis
			chartArea1.AxisX.LineColor = System.Drawing.Color.FromArgb(64, 64, 64, 64);
			chartArea1.AxisX.MajorGrid.LineColor = System.Drawing.Color.FromArgb(64, 64, 64, 64);
			StripLine stripLine1 = new StripLine();
			stripLine1.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
			chartArea1.AxisX.StripLines.Add(stripLine1);
			chartArea1.AxisX.LabelStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
			chartArea1.Position.X = (float)0.7786053419113159;
			chartArea1.Position.Y = (float)1.515379428863525;
			chartArea1.Position.Width = (float)97.74311065673828;
			chartArea1.Position.Height = (float)90.48663330078125;
			// Turns off automatic layout so the fixed percentage position of the area is kept.
			chartArea1.Position.Auto = false;

            // 3D chart
            chartArea1.Area3DStyle.RightAngleAxes = false;
            chartArea1.Area3DStyle.Clustered = true;
            chartArea1.Area3DStyle.Perspective = 10;
            chartArea1.Area3DStyle.XAngle = 15;
            chartArea1.Area3DStyle.YAngle = 10;
            chartArea1.Area3DStyle.WallWidth = 0;

			ChartView.BorderSkin.SkinStyle = BorderSkinStyle.Emboss;

            this.Controls.Add(this.ChartView); // Visual elements
            // Index 0 puts the chart in front of the header that InitializeComponent placed at
            // index 0 earlier.
            this.Controls.SetChildIndex(this.ChartView, 0);
        }

		/// <summary>
		/// Always returns true. The DataSet must already be set, or the first line throws.
		/// </summary>
		public override bool InitContent()
		{
            ChartView.DataSource = mDataSet.ChartTable; // Visual elements

			// if we bind inside SetContent method, then we can't GetCharThumbnailImage
			ChartView.DataBind();
			// The title comes from the localizer, not from the data set.
			ReportTitle = LC.Localizer["StdReports.RZZDA_PO_Label"];

            return true;
		}
		#endregion
	}
}
