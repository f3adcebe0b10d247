/*
 * Shows a report chart of fuel sums per unit over a period: a header strip at the top with the
 * date range, and below it a chart bound to a table from the report's data set. Both constructors
 * run the same steps in the same order. InitializeComponent creates the header, Header is pointed
 * at it, Localize sets its caption, and ChartBuilder adds the chart, sizing it from the header's
 * height. SetContent copies the dates into the header and rebinds the chart. InitContent binds the
 * chart to DataSet.ChartTable, so DataSet must be assigned before it runs.
 */
using System;
using System.Windows.Forms;

using Dundas.Charting.WinControl;

using Torlafen.Reports;
using Torlafen.LangTools;
using Torlafen.Kernel;
using Torlafen.Plugins;

namespace Torlafen.UserReports
{
	//Raport wykresu sumy spalania wg jednostek, w okresie
	public class RzzpmtPoChart : ReportContent, ILocalizable, IFormInitialize 
	{
		private System.ComponentModel.IContainer components;
		//parametry
		private RzzpmtPoParamsObj mParams;
		//header raportu
		private RepHeader RzzpmtPoHead;
		private RzzpmtPoDataSet mDataSet;

		#region .: Constructors :.
		public RzzpmtPoChart():base()
		{
			InitializeComponent();
			// RzzpmtPoHead exists only after InitializeComponent, and ChartBuilder reads its
			// height, so this order must stay.
			Header = RzzpmtPoHead;
			Localize();
			ChartBuilder();
		}
		public RzzpmtPoChart(FBaseDockReport parent):base(parent,ContentType.ChartAndTable)
		{
			InitializeComponent();
			Header = RzzpmtPoHead;
			Localize();
			ChartBuilder();
		}
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		public RzzpmtPoDataSet DataSet
		{
			get { return mDataSet; }
			set { mDataSet = value; }
		}

		public RzzpmtPoParamsObj Params
		{
			get { return mParams; }
			set { mParams = value; }
		}

		#region .:Content management:.

		public override void ClearContent()
		{
		}

		public override void SetContent(IReportParameters param)//ustawia parametry
		{
			// A null argument leaves the header and chart unchanged; any argument that is not an
			// RzzpmtPoParamsObj makes the cast throw.
			if (param == null)
				return;
			mParams = (RzzpmtPoParamsObj)param;
			// ToLocalTime treats a DateTime of unspecified kind as UTC and returns one of local
			// kind unchanged.
			RzzpmtPoHead.DateFrom = mParams.DateStart.ToLocalTime();
			RzzpmtPoHead.DateTo = mParams.DateStop.ToLocalTime();
			ChartView.DataBind();
		}
		#endregion
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RzzpmtPoChart));
			this.RzzpmtPoHead = new Torlafen.Reports.RepHeader();
			this.SuspendLayout();
			// 
			// RzzpmtPoHead
			// 
			this.RzzpmtPoHead.BackColor = System.Drawing.Color.White;
			this.RzzpmtPoHead.DateFrom = new System.DateTime(0L);
			this.RzzpmtPoHead.DateTo = new System.DateTime(0L);
			this.RzzpmtPoHead.Dock = System.Windows.Forms.DockStyle.Top;
			this.RzzpmtPoHead.Location = new System.Drawing.Point(0, 0);
			this.RzzpmtPoHead.MainDescName = "Jednostka";
			this.RzzpmtPoHead.Name = "RzzpmtPoHead";
			this.RzzpmtPoHead.Size = new System.Drawing.Size(740, 79);
			this.RzzpmtPoHead.TabIndex = 3;
			// 
			// RzzpmtPoChart
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(740, 682);
			this.Controls.Add(this.RzzpmtPoHead);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "RzzpmtPoChart";
			this.ResumeLayout(false);
		}

		#region .: Chart :.
		private void ChartBuilder() 
		{
			this.ChartView = new Dundas.Charting.WinControl.Chart();

			this.ChartView.Palette = Dundas.Charting.WinControl.ChartColorPalette.SemiTransparent;

			// With the header at its designer height of 79, Margin is 89, so the chart starts 89
			// px down, leaves 10 px at each side, and ends 40 px above the bottom edge.
			int Margin = this.RzzpmtPoHead.Height+10;

			this.ChartView.Size = new System.Drawing.Size(this.Size.Width-20, this.Size.Height-Margin-40);

			this.ChartView.Location = new System.Drawing.Point(10, Margin);

			// Anchoring on all four sides keeps those gutters fixed when the form is resized.
			this.ChartView.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
				| System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;

			this.ChartView.AlwaysRecreateHotregions = true;

			// X values come from the MOName column and Y values from the FuelSum column of the
			// bound table; "F1" shows one decimal place, so 12.345 is shown as 12.3.
			Dundas.Charting.WinControl.Series ChFuelTankSeries = new Dundas.Charting.WinControl.Series();
			ChFuelTankSeries.Name = "FuelSum";
			ChFuelTankSeries.ValueMemberX = "MOName";
			ChFuelTankSeries.ValueMembersY = "FuelSum";
			ChFuelTankSeries.XValueType = Dundas.Charting.WinControl.ChartValueTypes.String;
			ChFuelTankSeries.YValueType = Dundas.Charting.WinControl.ChartValueTypes.Double;
			ChFuelTankSeries.PaletteCustomColors = new System.Drawing.Color[0];
			ChFuelTankSeries.LabelFormat = "F1";
			ChFuelTankSeries.ShowLabelAsValue = true;
			ChFuelTankSeries.BackGradientEndColor = System.Drawing.Color.FromArgb(((System.Byte)(162)), ((System.Byte)(164)), ((System.Byte)(255)));
			ChFuelTankSeries.CustomAttributes = "LabelStyle=Auto, DrawingStyle=Cylinder, EmptyPointValue=Average, ColumnLabelSt" +
				"yle=Horizontal, DrawSideBySide=Auto, PointWidth=0.8";
			ChFuelTankSeries.LegendText = LC.Localizer["StdReports.ChFuelTankSeries"];

			this.ChartView.Series.Add(ChFuelTankSeries);

			// This series matches the first except for the FuelSumD column, its gradient colour
			// and its legend text; DrawSideBySide lets the two columns share each unit's X slot.
			Dundas.Charting.WinControl.Series ChFuelTankSeries2 = new Dundas.Charting.WinControl.Series();
			ChFuelTankSeries2.Name = "FuelSumD";
			ChFuelTankSeries2.ValueMemberX = "MOName";
			ChFuelTankSeries2.ValueMembersY = "FuelSumD";
			ChFuelTankSeries2.XValueType = Dundas.Charting.WinControl.ChartValueTypes.String;
			ChFuelTankSeries2.YValueType = Dundas.Charting.WinControl.ChartValueTypes.Double;
			ChFuelTankSeries2.PaletteCustomColors = new System.Drawing.Color[0];
			ChFuelTankSeries2.LabelFormat = "F1";
			ChFuelTankSeries2.ShowLabelAsValue = true;
			ChFuelTankSeries2.BackGradientEndColor = System.Drawing.Color.FromArgb(((System.Byte)(188)), ((System.Byte)(255)), ((System.Byte)(255)));
			ChFuelTankSeries2.CustomAttributes = "LabelStyle=Auto, DrawingStyle=Cylinder, EmptyPointValue=Average, ColumnLabelSt" +
				"yle=Horizontal, DrawSideBySide=Auto, PointWidth=0.8";
			ChFuelTankSeries2.LegendText = LC.Localizer["StdReports.ChFuelSumDSeries"];

			this.ChartView.Series.Add(ChFuelTankSeries2);
			// Legend
			Dundas.Charting.WinControl.Legend myLegend = new Dundas.Charting.WinControl.Legend();
			myLegend.Name = "Default";
			myLegend.DockInsideChartArea = false;
			myLegend.LegendStyle = Dundas.Charting.WinControl.LegendStyle.Row;
			myLegend.AutoFitText = false;
			myLegend.AutoFitMinFontSize = 5;
			myLegend.BackColor = System.Drawing.Color.Transparent;
			myLegend.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
			myLegend.Docking = Dundas.Charting.WinControl.LegendDocking.Bottom;

			this.ChartView.Legends.Add(myLegend);

			// Positions are given in percent of the chart, and Auto = false keeps them fixed. The
			// legend starts at 92.09 % down, just below the chart area, which ends at 1.515 +
			// 90.487 ≈ 92.0 %.
			myLegend.Position.X = (float)13.50063514709473;
			myLegend.Position.Y = (float)92.09201049804688;
			myLegend.Position.Width = (float)70.30092620849609;
			myLegend.Position.Height = (float)4.968980312347412;
			myLegend.Position.Auto = false;

			Dundas.Charting.WinControl.ChartArea chAThermoPointsArea = new Dundas.Charting.WinControl.ChartArea();		

			chAThermoPointsArea.ShadowColor = System.Drawing.Color.Silver;
			chAThermoPointsArea.ShadowOffset = 2;
			chAThermoPointsArea.Name = "Default";

			this.ChartView.ChartAreas.Add(chAThermoPointsArea);

			chAThermoPointsArea.AxisY.Title = LC.Localizer["StdReports.AxisFuel"];

			chAThermoPointsArea.AxisY.MajorGrid.LineColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
			chAThermoPointsArea.AxisY.MajorGrid.LineStyle = Dundas.Charting.WinControl.ChartDashStyle.Dot;
			chAThermoPointsArea.AxisY.MinorGrid.LineStyle = Dundas.Charting.WinControl.ChartDashStyle.Dot;
			chAThermoPointsArea.AxisY.MajorTickMark.LineStyle = Dundas.Charting.WinControl.ChartDashStyle.Dot;
			chAThermoPointsArea.AxisY.MinorTickMark.LineStyle = Dundas.Charting.WinControl.ChartDashStyle.Dot;

			chAThermoPointsArea.AxisX.MajorGrid.LineColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
			chAThermoPointsArea.AxisX.MajorGrid.LineStyle = Dundas.Charting.WinControl.ChartDashStyle.Dot;
			chAThermoPointsArea.AxisX.MinorGrid.LineStyle = Dundas.Charting.WinControl.ChartDashStyle.Dot;
			chAThermoPointsArea.AxisX.MajorTickMark.LineStyle = Dundas.Charting.WinControl.ChartDashStyle.Dot;
			chAThermoPointsArea.AxisX.MinorTickMark.LineStyle = Dundas.Charting.WinControl.ChartDashStyle.Dot;

			// The area takes almost the full width, 0.78 % to 98.52 %, and the rows above the
			// legend, so the two do not overlap.
			chAThermoPointsArea.Position.X = (float)0.7786053419113159;
			chAThermoPointsArea.Position.Y = (float)1.5153794288635254;
			chAThermoPointsArea.Position.Width = (float)97.74311065673828;
			chAThermoPointsArea.Position.Height = (float)90.48663330078125;
			chAThermoPointsArea.Position.Auto = false;

			chAThermoPointsArea.Area3DStyle.RightAngleAxes = false;
			chAThermoPointsArea.Area3DStyle.Light = Dundas.Charting.WinControl.LightStyle.Realistic;

			this.ChartView.BorderSkin.SkinStyle = Dundas.Charting.WinControl.BorderSkinStyle.Emboss;

			this.Controls.Add(this.ChartView);
			// Index 0 puts the chart at the front of the z-order, so it is drawn above the form's
			// other controls.
			this.Controls.SetChildIndex(this.ChartView, 0);
		}
		#endregion
		
		/// <summary>
		/// If DataSet is null, this throws a NullReferenceException; once binding succeeds, it
		/// always returns true.
		/// </summary>
		public override bool InitContent()
		{
			ChartView.DataSource = mDataSet.ChartTable;
			ChartView.DataBind();
			ReportTitle = LC.Localizer["StdReports.RZZPMT_PO_Label"];
			return true;
		}

		#region ILocalizable Members

		public override void Localize()
		{
			// When no localizer is set, the header keeps its designer caption "Jednostka".
			if (LC.Localizer != null)
			{
				RzzpmtPoHead.MainDescName = LC.Localizer["StdReports.OrgUnitShort"];
			}
		}

		#endregion
	}
}
