/*
 * Builds and hosts the chart page of a report on fuel-level decreases for one vehicle. The page
 * has a header panel that shows the period and the vehicle, and a column chart with two series
 * bound to the data set's ChartTable. Both constructors lay out the designer controls first and
 * then build the chart in code, so the chart can be sized to sit below the header. The owning form
 * assigns DataSet, calls InitContent to bind the table, and then calls SetContent with the report
 * parameters to fill the header and rebind.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Torlafen.Kernel;
using Torlafen.LangTools;
using Dundas.Charting.WinControl;

namespace Torlafen.Reports
{
	public class RsluPoChart : ReportContent, ILocalizable, Torlafen.Plugins.IFormInitialize
	{
        private IContainer components;

		/// <summary>
		/// Assigned by SetContent or through Params. Within this class it is only read by
		/// SetContent, to fill the header fields.
		/// </summary>
		private RsluPoParamsObj mParams=null;
        private RepHeader RsluPoHead;
        /// <summary>
        /// Supplies ChartTable as the chart's data source. It must be assigned before InitContent,
        /// which dereferences it without a null check.
        /// </summary>
        private RsluPoDataSet mDataSet;

        #region | constructors |

		/// <summary>
		/// InitializeComponent must run before ChartBuilder, because the chart's top offset is
		/// computed from RsluPoHead.Height. Localize runs before the chart exists, so it only
		/// touches the header.
		/// </summary>
		public RsluPoChart()
		{
			InitializeComponent();
			Icon = Properties.Resources.Graph16;

            Header = RsluPoHead;

			Localize();

            ChartBuilder();
		}

        /// <summary>
        /// Runs the same sequence as the parameterless constructor, passing the parent report form
        /// and the chart content type to the base.
        /// </summary>
        public RsluPoChart(FBaseDockReport parent)
            : base(parent,ContentType.Chart)
        {
            InitializeComponent();
            Icon = Properties.Resources.Graph16;

            Header = RsluPoHead;

            Localize();

            ChartBuilder();
        }

		#endregion

		#region | public |
        protected override void Dispose(bool disposing)
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

		public RsluPoDataSet DataSet
		{
			get { return mDataSet; }
			set { mDataSet = value; }
		}
		public RsluPoParamsObj Params
		{
			get {return mParams;}
			set {mParams=value;}
		}

		public override void ClearContent()
		{
		}

		/// <summary>
		/// A null argument leaves the header and chart unchanged. An argument of any type other
		/// than RsluPoParamsObj throws InvalidCastException on the cast. The stored dates are
		/// converted to local time before display.
		/// </summary>
		public override void SetContent(IReportParameters param)
		{
            if (param == null)
                return;
			mParams=(RsluPoParamsObj) param;
            RsluPoHead.DateFrom = mParams.DateStart.ToLocalTime();
            RsluPoHead.DateTo = mParams.DateStop.ToLocalTime();
            RsluPoHead.MainName = mParams.VehicleName;

            // Rebinds against the DataSource that InitContent set, so the chart reflects any rows
            // added to ChartTable since the last bind.
            ChartView.DataBind();
		}

		#endregion

		#region | Component Designer generated code |
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RsluPoChart));
            this.RsluPoHead = new Torlafen.Reports.RepHeader();
            this.SuspendLayout();
            // RsluPoHead
            this.RsluPoHead.DateFrom = new System.DateTime(0L);
            this.RsluPoHead.DateTo = new System.DateTime(0L);
            this.RsluPoHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.RsluPoHead.Location = new System.Drawing.Point(0, 29);
            this.RsluPoHead.Name = "RsluPoHead";
            this.RsluPoHead.Size = new System.Drawing.Size(741, 71);
            this.RsluPoHead.TabIndex = 3;
            this.RsluPoHead.MainDescName = "Pojazd";
            // RsluPoChart
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(741, 682);
            this.Controls.Add(this.RsluPoHead);
            this.Icon = Torlafen.Reports.Properties.Resources.Graph16;
            this.Name = "RsluPoChart";
            this.Controls.SetChildIndex(this.RsluPoHead, 0);
            this.ResumeLayout(false);

        }


		#endregion

        /// <summary>
        /// Creates the chart control in code rather than in InitializeComponent. It configures two
        /// column series bound to ChartTable by column name, a legend below the plot, and one chart
        /// area with 3D settings, then adds the chart to the form's controls.
        /// </summary>
        private void ChartBuilder()
        {
            ChartView = new Dundas.Charting.WinControl.Chart();
            ChartView.Palette = ChartColorPalette.SemiTransparent;

            ChartView.BackColor = Color.FromArgb(((System.Byte)(243)), ((System.Byte)(223)), ((System.Byte)(193)));

            // With the designer's 741×682 size and a 71-pixel header, topHeight is 81, and the
            // chart is 721 wide and 682 − 81 − 40 = 561 tall at (10, 81). The anchors keep those
            // margins when the page is resized.
            int topHeight = RsluPoHead.Height + 10;
            ChartView.Size = new System.Drawing.Size(Size.Width - 20, Size.Height - topHeight - 40);
            ChartView.Location = new System.Drawing.Point(10, topHeight);
            ChartView.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;

            ChartView.BackGradientType = GradientType.TopBottom;
            ChartView.BorderLineColor = Color.FromArgb(((System.Byte)(181)), ((System.Byte)(64)), ((System.Byte)(1)));
            ChartView.BorderLineWidth = 2;
            ChartView.BorderLineStyle = ChartDashStyle.Solid;
            ChartView.AlwaysRecreateHotregions = true;
            // Series 1
            Dundas.Charting.WinControl.Series series1 = new Dundas.Charting.WinControl.Series();
            series1.Name = "LevelSeries";
            // The X member is the local-time string that Recalculate formats, hence XValueType
            // String. Each point is treated as a category label, not as a time position.
            series1.ValueMemberX = "start";
            series1.ValueMembersY = "levelStart";
            series1.XValueType = Dundas.Charting.WinControl.ChartValueTypes.String;
            series1.YValueType = Dundas.Charting.WinControl.ChartValueTypes.Double;
            series1.PaletteCustomColors = new System.Drawing.Color[] {};
            series1.LabelFormat = "F1";
            series1.ShowLabelAsValue = true;
            series1.CustomAttributes = "LabelStyle=Auto, DrawingStyle=Cylinder, EmptyPointValue=Average, ColumnLabelStyle=Horizontal, DrawSideBySide=Auto, PointWidth=0.8";
            series1.LegendText = LC.Localizer["StdReports.ChLevelSeries"];
            // Series 2
            Dundas.Charting.WinControl.Series series2 = new Dundas.Charting.WinControl.Series();
            series2.Name = "LossSeries";
            series2.ValueMemberX = "start";
            // ChartTable holds changeVal already negated by Recalculate. The database values are
            // negative, so the loss columns plot upward next to the level columns.
            series2.ValueMembersY = "changeVal";
            series2.XValueType = Dundas.Charting.WinControl.ChartValueTypes.String;
            series2.YValueType = Dundas.Charting.WinControl.ChartValueTypes.Double;
            series2.PaletteCustomColors = new System.Drawing.Color[] {};
            series2.LabelFormat = "F1";
            series2.ShowLabelAsValue = true;
            series2.CustomAttributes = "LabelStyle=Auto, DrawingStyle=Cylinder, EmptyPointValue=Average, ColumnLabelStyle=Horizontal, DrawSideBySide=Auto, PointWidth=0.8";
            series2.LegendText = LC.Localizer["StdReports.ChLossSeries"];
            // Series
            ChartView.Series.Add(series1);
            ChartView.Series.Add(series2);
			// Legends 1
			Dundas.Charting.WinControl.Legend legend1 = new Dundas.Charting.WinControl.Legend();
            legend1.Name = "Default";
            legend1.DockInsideChartArea = false;
            legend1.LegendStyle = Dundas.Charting.WinControl.LegendStyle.Row;
            legend1.AutoFitText = false;
			legend1.AutoFitMinFontSize = 5;
			legend1.BackColor = System.Drawing.Color.Transparent;
            legend1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
			legend1.Docking = Dundas.Charting.WinControl.LegendDocking.Bottom;
			// Legends
			ChartView.Legends.Add( legend1 );
			// Position values are percentages of the chart's size. Auto is turned off so that
			// these fixed values are used instead of automatic layout.
			legend1.Position.X = (float)13.500635;
			legend1.Position.Y = (float)92.09201;
			legend1.Position.Width = (float)70.30093;
            legend1.Position.Height = (float)4.96898;
			legend1.Position.Auto = false;
			// ChartArea 1
			Dundas.Charting.WinControl.ChartArea testChartArea = new Dundas.Charting.WinControl.ChartArea();
			testChartArea.ShadowColor = System.Drawing.Color.Transparent;
			testChartArea.BackColor = System.Drawing.Color.OldLace;
			testChartArea.BackGradientType = Dundas.Charting.WinControl.GradientType.TopBottom;
			testChartArea.BackGradientEndColor = System.Drawing.Color.White;
			testChartArea.BorderColor = System.Drawing.Color.FromArgb(64, 64, 64, 64);
			testChartArea.Name = "Default";
			// ChartAreas
			ChartView.ChartAreas.Add( testChartArea );

            testChartArea.AxisY.Title = LC.Localizer["StdReports.AxisFuel"];
            testChartArea.AxisY.LineColor = Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
            testChartArea.AxisY.MajorGrid.LineColor = Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
            testChartArea.AxisY.LabelStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            
            testChartArea.AxisX.LineColor = Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
            testChartArea.AxisX.MajorGrid.LineColor = Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
            testChartArea.AxisX.LabelStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);

			Dundas.Charting.WinControl.StripLine strip = new Dundas.Charting.WinControl.StripLine();
			strip.BackColor = Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));

			testChartArea.AxisX.StripLines.Add( strip );

			// The area spans Y from about 1.5 to 1.5 + 90.5 ≈ 92.0, which leaves the strip from
			// about 92.09 down free for the legend placed there.
			testChartArea.Position.X = (float)0.77860534;
			testChartArea.Position.Y = (float)1.5153794;
			testChartArea.Position.Width = (float)97.74311;
			testChartArea.Position.Height = (float)90.48663;
			testChartArea.Position.Auto = false;
			// These 3D angles, the perspective and Clustered only take visible effect if 3D is
			// enabled on Area3DStyle. The Cylinder drawing style set on the series applies to its
			// columns.
			testChartArea.Area3DStyle.RightAngleAxes = false;
			testChartArea.Area3DStyle.Clustered = true;
			testChartArea.Area3DStyle.Perspective = 10;
			testChartArea.Area3DStyle.XAngle = 15;
			testChartArea.Area3DStyle.YAngle = 10;
			testChartArea.Area3DStyle.WallWidth = 0;
			// BorderSkin
            ChartView.BorderSkin.SkinStyle = Dundas.Charting.WinControl.BorderSkinStyle.Emboss;

            Controls.Add(ChartView);
            // Index 0 brings the chart to the front of the z-order, above the docked header.
            Controls.SetChildIndex(ChartView, 0);
        }

        /// <summary>
        /// Requires DataSet to be assigned. It always returns true; an empty ChartTable simply
        /// produces an empty chart.
        /// </summary>
        public override bool InitContent()
        {
            ChartView.DataSource = mDataSet.ChartTable;
            ChartView.DataBind();
			ReportTitle=LC.Localizer["StdReports.RSLU_PO_Label"];
            return true;
        }

		/// <summary>
		/// If no localizer is available, the header keeps the description text that the designer
		/// assigned.
		/// </summary>
		public override void  Localize()
		{
			if (LC.Localizer!=null)
			{
				RsluPoHead.MainDescName=LC.Localizer["StdReports.Vehicle"];
			}
		}
	}
}
