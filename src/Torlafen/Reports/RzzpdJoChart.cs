/*
 * Builds a Dundas chart panel that plots two cylinder-style columns, FuelSum and FuelSumD, for
 * each OwnerName row of the data set's ChartTable, with a RepHeader strip above them. The
 * constructor creates the header first and then the chart, because the chart's position is
 * computed from the header's height. The owning form must assign DataSet and then call
 * InitContent, which binds ChartTable. After that, SetContent copies the period and selection text
 * from the parameters into the header and rebinds the chart.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Drawing;
using Dundas.Charting.WinControl;
using Torlafen.Kernel;
using Torlafen.Plugins;
using Torlafen.DBTools;
using Torlafen.LangTools;
using FentaTo.Log;

namespace Torlafen.Reports
{
	public class RzzpdJoChart : ReportContent, ILocalizable, IFormInitialize
	{
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Replaced by the cast in SetContent and null until then.
		/// </summary>
		private RzzpdJoParamsObj mParams = null;
		/// <summary>
		/// Assigned by the owning form. InitContent dereferences it, so it must be set before that
		/// call.
		/// </summary>
		private RzzpdJoDataSet mDataSet = null;

		private RepHeader RzzpdJoHead;

		#region Konstruktors
		/// <summary>
		/// konstruktors
		/// </summary>
		public RzzpdJoChart()
		{
			InitializeComponent();
			// Header can only be assigned after InitializeComponent, because that method creates
			// RzzpdJoHead.
			this.Header = RzzpdJoHead;
			// When a localizer is available, replaces the fixed MainDescName text set in
			// InitializeComponent with the localized label.
			Localize();
			// ChartBuilder must run last because it reads RzzpdJoHead.Height and the panel size,
			// both of which InitializeComponent sets.
			ChartBuilder();
		}

		/// <summary>
		/// konstruktors
		/// </summary>
		public RzzpdJoChart(FBaseDockReport parent)
			: base(parent, ContentType.Chart)
		{
			InitializeComponent();
			this.Header = RzzpdJoHead;
			//lokalizē pogu'tektus
			Localize();
			ChartBuilder();
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		public RzzpdJoDataSet DataSet
		{
			get
			{
				return mDataSet;
			}
			set
			{
				mDataSet = value;
			}
		}

		public RzzpdJoParamsObj Params
		{
			get
			{
				return mParams;
			}
			set
			{
				mParams = value;
			}
		}

		public override void ClearContent()
		{
		}

		public override void SetContent(IReportParameters param)
		{
			// A null parameter object leaves the header and the chart binding unchanged.
			if (param == null)
			{
				return;
			}
			// Any other IReportParameters implementation throws InvalidCastException here.
			mParams = (RzzpdJoParamsObj)param;

			// ToLocalTime treats a DateTime of Unspecified kind as UTC, so the header shows the
			// range converted to the machine's time zone.
			RzzpdJoHead.DateFrom = mParams.DateStart.ToLocalTime();
			RzzpdJoHead.DateTo = mParams.DateStop.ToLocalTime();
            RzzpdJoHead.MainName = mParams.SelParams;
            // Rebinds to the DataSource that InitContent set, so rows added to ChartTable since
            // then are drawn.
            ChartView.DataBind();
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RzzpdJoChart));
			this.RzzpdJoHead = new RepHeader();
			this.SuspendLayout();
			// 
			// RzzpdJoHead
			// 
			this.RzzpdJoHead.DateFrom = new System.DateTime(((long)(0)));
			this.RzzpdJoHead.DateTo = new System.DateTime(((long)(0)));
			this.RzzpdJoHead.Dock = System.Windows.Forms.DockStyle.Top;
			this.RzzpdJoHead.Location = new System.Drawing.Point(0, 29);
			this.RzzpdJoHead.Name = "RzzpdJoHead";
			this.RzzpdJoHead.Size = new System.Drawing.Size(741, 71);
			this.RzzpdJoHead.TabIndex = 3;
			RzzpdJoHead.MainDescName = "Jednostka";
			//
			// RzzpdJoChart
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(741, 682);
			this.Controls.Add(this.RzzpdJoHead);
            this.Icon = global::Torlafen.Reports.Properties.Resources.Graph16;
			this.Name = "RzzpdJoChart";
			this.Controls.SetChildIndex(this.RzzpdJoHead, 0);
			this.ResumeLayout(false);
		}
		#endregion

        private void ChartBuilder()
        {
            this.ChartView = new Chart();
            this.ChartView.Palette = ChartColorPalette.SemiTransparent;
            // The chart starts 10 pixels below the header. With the 71-pixel header, y is 81, and
            // a 741×682 size gives a 721×561 chart with 10-pixel side margins and 40 pixels below.
            // Anchoring on all four sides keeps these margins when the panel is resized.
            int y = RzzpdJoHead.Height + 10;
            this.ChartView.Size = new System.Drawing.Size(this.Size.Width - 20, this.Size.Height - y - 40);
            this.ChartView.Location = new System.Drawing.Point(10, y);
            this.ChartView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            ChartView.AlwaysRecreateHotregions = true; // to remove Dundas internal exception
            // Series x
            Series series1 = new Series();
            // ValueMemberX and ValueMembersY name ChartTable columns created by RzzpdJoDataSet, so
            // renaming a column on either side breaks the binding.
            series1.Name = "FuelSum";
            series1.ValueMemberX = "OwnerName";
            series1.ValueMembersY = "FuelSum";
            series1.XValueType = ChartValueTypes.String;
            series1.YValueType = ChartValueTypes.Double;
            series1.PaletteCustomColors = new System.Drawing.Color[0];
            series1.LabelFormat = "F1";
            series1.ShowLabelAsValue = true;
            series1.BackGradientEndColor = Color.FromArgb(162, 164, 255);
            // EmptyPointValue sets how DBNull values are drawn; such values occur when an owner
            // has only one of the two sums. DrawSideBySide places both series' columns next to
            // each other in each owner's category.
            series1.CustomAttributes = "LabelStyle=Auto, DrawingStyle=Cylinder, EmptyPointValue=Average, ColumnLabelStyle=Horizontal, DrawSideBySide=Auto, PointWidth=0.8";
            series1.LegendText = LC.Localizer["StdReports.ChFuelTankSeries"];
            this.ChartView.Series.Add(series1);


            // Series y
            Series series2 = new Series();
            // Uses the same X member as the first series, so both columns share one category per
            // owner.
            series2.Name = "FuelSumD";
            series2.ValueMemberX = "OwnerName";
            series2.ValueMembersY = "FuelSumD";
            series2.XValueType = ChartValueTypes.String;
            series2.YValueType = ChartValueTypes.Double;
            series2.PaletteCustomColors = new System.Drawing.Color[0];
            series2.LabelFormat = "F1";
            series2.ShowLabelAsValue = true;
            series2.BackGradientEndColor = Color.FromArgb(188, 255, 255);
            series2.CustomAttributes = "LabelStyle=Auto, DrawingStyle=Cylinder, EmptyPointValue=Average, ColumnLabelStyle=Horizontal, DrawSideBySide=Auto, PointWidth=0.8";
            series2.LegendText = LC.Localizer["StdReports.ChFuelSumDSeries"];
            this.ChartView.Series.Add(series2);

            Legend legend1 = new Legend();
            legend1.Name = "Default";
            legend1.DockInsideChartArea = false;
            legend1.LegendStyle = LegendStyle.Row;
            legend1.AutoFitText = false;
            legend1.AutoFitMinFontSize = 5;
            legend1.BackColor = Color.Transparent;
            legend1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            legend1.Docking = LegendDocking.Bottom;
            ChartView.Legends.Add(legend1);

            // Auto is turned off after these values are set, so the legend keeps fixed
            // coordinates. The chart area below ends at 1.5 + 90.5 ≈ 92.0, which is just above the
            // legend's Y of 92.09.
            legend1.Position.X = 13.500635f;
            legend1.Position.Y = 92.09201f;
            legend1.Position.Width = 70.30093f;
            legend1.Position.Height = 4.96898f;
            legend1.Position.Auto = false;

            ChartArea chartArea1 = new ChartArea();
            chartArea1.ShadowColor = Color.Silver;
            chartArea1.ShadowOffset = 2;
            chartArea1.Name = "Default";
            ChartView.ChartAreas.Add(chartArea1);
            chartArea1.AxisY.Title = LC.Localizer["StdReports.AxisFuel"];
            chartArea1.AxisY.MajorGrid.LineColor = Color.FromArgb(64, 64, 64, 64);
            chartArea1.AxisY.MajorGrid.LineStyle = ChartDashStyle.Dot;
            chartArea1.AxisY.MinorGrid.LineStyle = ChartDashStyle.Dot;
            chartArea1.AxisY.MajorTickMark.LineStyle = ChartDashStyle.Dot;
            chartArea1.AxisY.MinorTickMark.LineStyle = ChartDashStyle.Dot;
            chartArea1.AxisX.MajorGrid.LineColor = Color.FromArgb(64, 64, 64, 64);
            chartArea1.AxisX.MajorGrid.LineStyle = ChartDashStyle.Dot;
            chartArea1.AxisX.MinorGrid.LineStyle = ChartDashStyle.Dot;
            chartArea1.AxisX.MajorTickMark.LineStyle = ChartDashStyle.Dot;
            chartArea1.AxisX.MinorTickMark.LineStyle = ChartDashStyle.Dot;
            chartArea1.Position.X = 0.77860534F;
            chartArea1.Position.Y = 1.5153794F;
            chartArea1.Position.Width = 97.74311F;
            chartArea1.Position.Height = 90.48663F;
            chartArea1.Position.Auto = false;
            chartArea1.Area3DStyle.RightAngleAxes = false;
            chartArea1.Area3DStyle.Light = LightStyle.Realistic;

            ChartView.BorderSkin.SkinStyle = BorderSkinStyle.Emboss;
            // Adding the chart and moving it to child index 0 puts it ahead of the header, which
            // InitializeComponent had placed at index 0.
            this.Controls.Add(ChartView);
            this.Controls.SetChildIndex(ChartView, 0);
        }

        public override bool InitContent()
        {
            // Throws NullReferenceException if DataSet was not assigned first.
            ChartView.DataSource = mDataSet.ChartTable;
            ChartView.DataBind();
            ReportTitle = LC.Localizer["StdReports.RZZPD_JO_Label"];
            return true;
        }

        public override void Localize()
        {
            // Both constructors call this method; without a localizer the fixed text stays.
            if (LC.Localizer != null)
            {
                RzzpdJoHead.MainDescName = LC.Localizer["StdReports.OrgUnitShort"];
            }
        }
    }
}
