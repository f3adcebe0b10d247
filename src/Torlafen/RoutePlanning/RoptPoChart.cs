/*
 * Shows, for each measured object, a column chart with event time on the primary Y axis and event
 * count on the secondary Y axis, under a report header. Both constructors build the header,
 * localize it and build the chart in the same order. SetContent copies dates and the selection
 * name from the report parameters into the header. InitContent binds the chart to the ChartTable
 * of the assigned data set and sets the report title, so DataSet has to be assigned before
 * InitContent runs.
 */
using System;
using System.Windows.Forms;

using Dundas.Charting.WinControl;

using Torlafen.Kernel;
using Torlafen.Plugins;
using Torlafen.Reports;
using Torlafen.LangTools;

namespace Torlafen.RoutePlanning
{
	public class RoptPoChart: ReportContent, ILocalizable, IFormInitialize
	{
		private System.ComponentModel.IContainer components = null;
		private RoptPoParamsObj mParams;
		private RepHeader RoptPoHead;
		private RoptPoDataSet mDataSet;

		// konstruktory
		public RoptPoChart()
			:base()
		{
			//inicjalizacja kontrolek
			InitializeComponent();
			// RoptPoHead only exists once InitializeComponent has created it, so the base Header
			// can be assigned no earlier than this.
			Header = RoptPoHead;
			Localize();
			ChartBuilder();
		}

		/// <summary>
		/// Same setup as the parameterless constructor, but the base is told this content is a
		/// chart and which report window owns it.
		/// </summary>
		public RoptPoChart (FBaseDockReport parent)
			: base (parent, ContentType.Chart)
		{
			InitializeComponent();
			Header = RoptPoHead;
			Localize ();
			ChartBuilder ();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// InitContent reads ChartTable from this object without a null check, so it must be
		/// assigned before InitContent is called.
		/// </summary>
		public RoptPoDataSet DataSet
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
		
		/// <summary>
		/// SetContent also overwrites this with the parameters it receives.
		/// </summary>
		public RoptPoParamsObj Params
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

		public override void ClearContent ()
		{
		}

		/// <summary>
		/// A null argument is ignored and the header keeps its previous values; an argument of
		/// another parameter type makes the cast throw InvalidCastException.
		/// </summary>
		public override void SetContent(Kernel.IReportParameters param)
		{
			if (param == null)
				return;

			// pobranie parametrów oraz struktura chart'a
			mParams = (RoptPoParamsObj)param;
			// ToLocalTime leaves a Local DateTime unchanged and treats an Unspecified one as UTC,
			// so the header shows local times.
			RoptPoHead.DateFrom = mParams.DateStart.ToLocalTime();
			RoptPoHead.DateTo = mParams.DateStop.ToLocalTime();
			RoptPoHead.MainName = mParams.SelParams;

			// chart gotowy do powiązania z zabindowanym gridem
			this.ChartView.DataBind();
		}

		/// <summary>
		/// Designer layout: the header is docked at the top with a height of 79 and a literal
		/// description that Localize replaces when a localizer is available.
		/// </summary>
		private void InitializeComponent()
		{
			this.RoptPoHead = new RepHeader();
			this.SuspendLayout();
			this.RoptPoHead.BackColor = System.Drawing.Color.White;
			this.RoptPoHead.DateFrom = new System.DateTime(((long)(0)));
			this.RoptPoHead.DateTo = new System.DateTime(((long)(0)));
			this.RoptPoHead.Dock = System.Windows.Forms.DockStyle.Top;
			this.RoptPoHead.Location = new System.Drawing.Point(0, 0);
			this.RoptPoHead.MainDescName = "Jednostka";
			this.RoptPoHead.Name = "RoptPoHead";
			this.RoptPoHead.Size = new System.Drawing.Size(736, 79);
			this.RoptPoHead.TabIndex = 3;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(736, 682);
			this.Controls.Add(this.RoptPoHead);
			this.Icon = global::Torlafen.Reports.Properties.Resources.Graph16;
			this.Name = "RoptPoChart";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Creates the chart in code and places it under the header. With the header height of 79,
		/// hc is 89, so the chart starts at (10, 89) and is Width - 20 wide and Height - 129 high.
		/// Anchoring to all four sides makes it resize with the form.
		/// </summary>
		private void ChartBuilder()
		{
			this.ChartView = new Dundas.Charting.WinControl.Chart();
			this.ChartView.Palette = Dundas.Charting.WinControl.ChartColorPalette.SemiTransparent;
			this.ChartView.BackColor = System.Drawing.Color.FromArgb(243, 223, 193);
			int hc = RoptPoHead.Height + 10;
			this.ChartView.Size = new System.Drawing.Size(Size.Width - 20, Size.Height - hc - 40);
			this.ChartView.Location = new System.Drawing.Point(10, hc);
			this.ChartView.Anchor = (System.Windows.Forms.AnchorStyles) (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.ChartView.BackGradientType = Dundas.Charting.WinControl.GradientType.TopBottom;
			this.ChartView.BorderLineColor = System.Drawing.Color.FromArgb(181, 64, 1);
			this.ChartView.BorderLineWidth = 2;
			this.ChartView.BorderLineStyle = Dundas.Charting.WinControl.ChartDashStyle.Solid;
			this.ChartView.AlwaysRecreateHotregions = true;

			// chart Design

				// Charts

					Series series_1 = new Series ();

					// series_1
						series_1.Name = "EventTime";
						// At DataBind the data source needs columns named exactly MoName,
						// EventTime and EventCnt, because both series read their values by these
						// names.
						series_1.ValueMemberX = "MoName";
						series_1.ValueMembersY = "EventTime";
						series_1.XValueType = Dundas.Charting.WinControl.ChartValueTypes.String;
						series_1.YValueType = Dundas.Charting.WinControl.ChartValueTypes.Double;
						series_1.PaletteCustomColors = new System.Drawing.Color[0];
						// Event time labels are shown with one decimal; the count series has no
						// label format.
						series_1.LabelFormat = "F1";
						series_1.ShowLabelAsValue = true;
						// Columns are drawn as cylinders, and an empty point is drawn at an
						// average value instead of being dropped.
						series_1.CustomAttributes = "LabelStyle=Auto, DrawingStyle=Cylinder, EmptyPointValue=Average, ColumnLabelStyle=Horizontal, DrawSideBySide=Auto, PointWidth=0.8";
						series_1.LegendText = LC.Localizer ["StdReports.ChEventTimeSeries"];
						// The two series go on separate Y axes, so counts and times are scaled
						// independently; AxisY is titled for time and AxisY2 for the event count.
						series_1.YAxisType = Dundas.Charting.WinControl.AxisType.Primary;

					// series_2
						Series series_2 = new Series ();
						series_2.Name = "EventCnt";
						series_2.ValueMemberX = "MoName";
						series_2.ValueMembersY = "EventCnt";
						series_2.XValueType = ChartValueTypes.String;
						series_2.YValueType = ChartValueTypes.Int32;
						series_2.PaletteCustomColors = new System.Drawing.Color[0];
						series_2.ShowLabelAsValue = true;
						series_2.CustomAttributes = "LabelStyle=Auto, DrawingStyle=Cylinder, EmptyPointValue=Average, ColumnLabelStyle=Horizontal, DrawSideBySide=Auto, PointWidth=0.8";
						series_2.LegendText = LC.Localizer ["StdReports.ChEventCntSeries"];
						series_2.YAxisType = AxisType.Secondary;

						this.ChartView.Series.Add (series_1);
						this.ChartView.Series.Add (series_2);

				// Legends
					System.Drawing.Font legend_font = new System.Drawing.Font ("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, 
								System.Drawing.GraphicsUnit.Point);
					Legend legend_1 = new Legend();
					legend_1.Name = "Default";
					legend_1.DockInsideChartArea = false;
					legend_1.LegendStyle = LegendStyle.Row;
					legend_1.AutoFitText = false;
					legend_1.AutoFitMinFontSize = 5;
					legend_1.BackColor = System.Drawing.Color.Transparent;
					legend_1.Font = legend_font;
					legend_1.Docking = LegendDocking.Bottom;
					this.ChartView.Legends.Add(legend_1);
					// Positions are percentages of the chart and Auto is off, so they stay fixed.
					// The legend starts at Y 92.09, just under the chart area, which ends at 1.52
					// + 90.49 = 92.00.
					legend_1.Position.X = 13.500635f;
					legend_1.Position.Y = 92.09201f;
					legend_1.Position.Width = 70.30093f;
					legend_1.Position.Height = 4.96898f;
					legend_1.Position.Auto = false;

				// ChartAreas
					// time line format
					
						ChartArea area_1 = new ChartArea ();
						area_1.ShadowColor = System.Drawing.Color.Transparent;
						area_1.BackColor = System.Drawing.Color.OldLace;
						area_1.BackGradientType = Dundas.Charting.WinControl.GradientType.TopBottom;
						area_1.BackGradientEndColor = System.Drawing.Color.White;
						area_1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));

						area_1.Name = "Default";
						this.ChartView.ChartAreas.Add(area_1);

						area_1.AxisY.Title = LC.Localizer ["StdReports.AxisTimeH"];
						area_1.AxisY.LineColor = System.Drawing.Color.FromArgb (64, 64, 64, 64);
						area_1.AxisY.MajorGrid.LineColor = System.Drawing.Color.FromArgb (64, 64, 64, 64);
						area_1.AxisY.LabelStyle.Font = new System.Drawing.Font ("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, 
								System.Drawing.GraphicsUnit.Point);

						area_1.AxisY2.LabelsAutoFitStyle = LabelsAutoFitStyle.WordWrap;
						area_1.AxisY2.LabelsAutoFit = false;
						area_1.AxisY2.Title = LC.Localizer ["StdReports.AxisEventCnt"];
						// Minimum is fixed at 0 anyway, so the secondary axis starts at zero even
						// though StartFromZero is off.
						area_1.AxisY2.StartFromZero = false;
						area_1.AxisY2.Minimum = 0.0D;
						area_1.AxisY2.Crossing = 0.0D;
						area_1.AxisY2.MajorGrid.LineColor = System.Drawing.Color.Gray;
						area_1.AxisY2.MinorGrid.LineColor = System.Drawing.Color.Gainsboro;
						area_1.AxisY2.MinorGrid.Disabled = false;
						area_1.AxisY2.MinorTickMark.Disabled = false;

						area_1.AxisX.LineColor = System.Drawing.Color.FromArgb (64, 64, 64, 64);
						area_1.AxisX.MajorGrid.LineColor = System.Drawing.Color.FromArgb (64, 64, 64, 64);
						StripLine stripLine1 = new StripLine();
						stripLine1.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
						area_1.AxisX.StripLines.Add(stripLine1);
						area_1.AxisX.LabelStyle.Font = new System.Drawing.Font ("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, 
								System.Drawing.GraphicsUnit.Point);
						// The area covers about 0.78 to 98.52 percent horizontally and 1.52 to
						// 92.00 percent vertically, which leaves the bottom strip for the legend.
						area_1.Position.X = 0.77860534f;
						area_1.Position.Y = 1.5153794f;
						area_1.Position.Width = 97.74311f;
						area_1.Position.Height = 90.48663f;
						area_1.Position.Auto = false;
						area_1.Area3DStyle.RightAngleAxes = false;
						area_1.Area3DStyle.Clustered = true;
						area_1.Area3DStyle.Perspective = 10;
						area_1.Area3DStyle.XAngle = 15;
						area_1.Area3DStyle.YAngle = 10;
						area_1.Area3DStyle.WallWidth = 0;

				//Border
					this.ChartView.BorderSkin.SkinStyle = Dundas.Charting.WinControl.BorderSkinStyle.Emboss;

					// Add control to form

						this.Controls.Add( this.ChartView);
						// Child index 0 puts the chart at the front of the z-order, above the
						// docked header.
						this.Controls.SetChildIndex(this.ChartView,0);
		}

		/// <summary>
		/// Binding uses the ChartTable of the data set, not its ResultTable. The method always
		/// returns true.
		/// </summary>
		public override bool  InitContent()
		{
			ChartView.DataSource = mDataSet.ChartTable;
			ChartView.DataBind ();

			ReportTitle = LC.Localizer ["StdReports.ROPT_PO_Label"];
			return true;
		}

		/// <summary>
		/// Without a localizer the header keeps the literal description set in InitializeComponent.
		/// </summary>
		public override void Localize ()
		{
			if (LC.Localizer == null)
				return;

			RoptPoHead.MainDescName = LC.Localizer ["StdReports.OrgUnitShort"];
		}

	}
}
