/*
 * Draws the drill-down chart for one vehicle: a column series of time values and one of event
 * counts for each MoName row of DataSet.ChartTable, on the primary and secondary Y axes. The
 * constructors run InitializeComponent, then Localize, then ChartBuilder, which creates ChartView
 * in code and sizes it from the header. InitContent binds ChartView to DataSet.ChartTable, so
 * DataSet must be set before it. SetContent then fills the header from a RokSpParamsObj and
 * rebinds.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.LangTools;
using Torlafen.Kernel;
using Torlafen.Plugins;
using Torlafen.Reports.Properties;

namespace Torlafen.Reports
{
		/// <summary>
		/// Wykres raportu "Czas roku spędzony w poszczególnych strefach"
		/// </summary>
		public class RokSpChart : ReportContent, ILocalizable, IFormInitialize
		{
				#region Zmienne i sta³e
				private IContainer components;
				private RokSpParamsObj mParams;
				private RepHeader RokSpHead;

				private RokSpDataSet mDataSet;
				#endregion

				public RokSpChart()
				{
						// This call is required by the Windows.Forms Designer.
						InitializeComponent();
						// ChartBuilder reads RokSpHead.Height, so it must run after
						// InitializeComponent has created the header.
						Header = RokSpHead;
						Localize();
						ChartBuilder();
				}

				public RokSpChart(FBaseDockReport parent)
						: base(parent, ContentType.Chart)
				{
						// This call is required by the Windows.Forms Designer.
						InitializeComponent();
						Header = RokSpHead;
						Localize();
						ChartBuilder();
				}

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

				#region Zak³adka
				public RokSpDataSet DataSet
				{
						get { return mDataSet; }
						set { mDataSet = value; }
				}

				public RokSpParamsObj Params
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
				#endregion

				/// <summary>
				/// Nothing is cleared here; the chart keeps its bound data until the next DataBind.
				/// </summary>
				public override void ClearContent()
				{
				}

				public override void SetContent(IReportParameters param)
				{
						if (param == null)
						{
								return;
						}
						mParams = (RokSpParamsObj)param;
						RokSpHead.DateFrom = mParams.DateStart.ToLocalTime();
						RokSpHead.DateTo = mParams.DateStop.ToLocalTime();
						RokSpHead.MainName = mParams.VehicleName;
						// DataBind re-reads DataSource, so rows changed in DataSet.ChartTable
						// since InitContent appear on the chart.
						ChartView.DataBind();
				}

				#region Windows Form Designer generated code
				/// <summary>
				/// Required method for Designer support - do not modify
				/// the contents of this method with the code editor.
				/// </summary>
				private void InitializeComponent()
				{
						this.RokSpHead = new Torlafen.Reports.RepHeader();
						this.SuspendLayout();
						//
						// RokSpHead
						//
						this.RokSpHead.BackColor = System.Drawing.Color.White;
						this.RokSpHead.DateFrom = new DateTime(0);
						this.RokSpHead.DateTo = new DateTime(0);
						this.RokSpHead.Dock = System.Windows.Forms.DockStyle.Top;
						this.RokSpHead.Location = new System.Drawing.Point(0, 0);
						this.RokSpHead.MainDescName = "Jednostka";
						this.RokSpHead.Name = "RokSpHead";
						this.RokSpHead.Size = new System.Drawing.Size(739, 79);
						this.RokSpHead.TabIndex = 3;
						//
						// RokSpChart
						//
						this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
						this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
						this.BackColor = System.Drawing.Color.White;
						this.ClientSize = new System.Drawing.Size(739, 682);
						this.Controls.Add(this.RokSpHead);
						this.Icon = global::Torlafen.Reports.Properties.Resources.Graph16;
						this.Name = "RokSpChart";
						this.ResumeLayout(false);

				}
				#endregion

				/// <summary>
				/// Builds ChartView in code with two series, a legend and one chart area, then
				/// places it below the header. The bound table must supply the MoName, EventTime
				/// and EventCnt columns named by the series.
				/// </summary>
				private void ChartBuilder()
				{
						this.ChartView = new Dundas.Charting.WinControl.Chart();
						this.ChartView.Palette = Dundas.Charting.WinControl.ChartColorPalette.DundasDefault;
						this.ChartView.BackColor = System.Drawing.Color.FromArgb(243, 223, 193);
						// The chart starts 10 pixels below the header and keeps 10-pixel side
						// margins and 40 pixels at the bottom. For a 739 by 682 size and the
						// 79-pixel header, headerHeight is 89 and the chart is 719 by 553 at (10,
						// 89).
						int headerHeight = RokSpHead.Height + 10/*offset*/;
						this.ChartView.Size = new System.Drawing.Size(this.Size.Width - 20, this.Size.Height - headerHeight - 40);
						this.ChartView.Location = new System.Drawing.Point(10, headerHeight);
						// Anchoring on all four sides keeps these margins when the report is
						// resized.
						this.ChartView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
						this.ChartView.BackGradientType = Dundas.Charting.WinControl.GradientType.TopBottom;
						this.ChartView.BorderLineColor = System.Drawing.Color.FromArgb(181, 64, 1);
						this.ChartView.BorderLineWidth = 2;
						this.ChartView.BorderLineStyle = Dundas.Charting.WinControl.ChartDashStyle.Solid;
						this.ChartView.AlwaysRecreateHotregions = true;
						//
						// EventTimeSeries
						//
						Dundas.Charting.WinControl.Series EventTimeSeries = new Dundas.Charting.WinControl.Series();
						EventTimeSeries.Name = "EventTime";
						EventTimeSeries.ValueMemberX = "MoName";
						EventTimeSeries.ValueMembersY = "EventTime";
						EventTimeSeries.XValueType = Dundas.Charting.WinControl.ChartValueTypes.String;
						EventTimeSeries.YValueType = Dundas.Charting.WinControl.ChartValueTypes.Double;
						EventTimeSeries.PaletteCustomColors = new System.Drawing.Color[0];
						// F1 shows the time labels with one decimal place; the count series below
						// has no LabelFormat.
						EventTimeSeries.LabelFormat = "F1";
						EventTimeSeries.ShowLabelAsValue = true;
						EventTimeSeries.CustomAttributes = "LabelStyle=Auto, DrawingStyle=Cylinder, EmptyPointValue=Average, ColumnLabelStyle=Horizontal, DrawSideBySide=Auto, PointWidth=0.8";
						EventTimeSeries.LegendText = LC.Localizer["StdReports.ChEventTimeSeries"];
						// The time series, a double, uses the primary Y axis, and the integer
						// counts use the secondary one, so each gets its own scale.
						EventTimeSeries.YAxisType = Dundas.Charting.WinControl.AxisType.Primary;

						this.ChartView.Series.Add(EventTimeSeries);
						//
						// EventCntSeries
						//
						Dundas.Charting.WinControl.Series EventCntSeries = new Dundas.Charting.WinControl.Series();
						EventCntSeries.Name = "EventCnt";
						EventCntSeries.ValueMemberX = "MoName";
						EventCntSeries.ValueMembersY = "EventCnt";
						EventCntSeries.XValueType = Dundas.Charting.WinControl.ChartValueTypes.String;
						EventCntSeries.YValueType = Dundas.Charting.WinControl.ChartValueTypes.Int;
						EventCntSeries.PaletteCustomColors = new System.Drawing.Color[0];
						EventCntSeries.ShowLabelAsValue = true;
						EventCntSeries.CustomAttributes = "LabelStyle=Auto, DrawingStyle=Cylinder, EmptyPointValue=Average, ColumnLabelStyle=Horizontal, DrawSideBySide=Auto, PointWidth=0.8";
						EventCntSeries.LegendText = LC.Localizer["StdReports.ChEventCntSeries"];
						EventCntSeries.YAxisType = Dundas.Charting.WinControl.AxisType.Secondary;

						this.ChartView.Series.Add(EventCntSeries);

						//
						// ChartView legend
						//          
						string legendName = "Default";
						Dundas.Charting.WinControl.Legend legend = new Dundas.Charting.WinControl.Legend();
						legend.Name = legendName;
						legend.DockInsideChartArea = false;
						legend.LegendStyle = Dundas.Charting.WinControl.LegendStyle.Row;
						legend.AutoFitText = false;
						legend.AutoFitMinFontSize = 5;
						legend.BackColor = Color.Transparent;
						legend.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
						legend.Docking = Dundas.Charting.WinControl.LegendDocking.Bottom;
						ChartView.Legends.Add(legend);
						// With Position.Auto false, these relative coordinates fix the legend
						// rather than Docking. Y 92.09 sits just under the chart area, whose
						// bottom is at 1.515 + 90.487 = 92.00.
						legend.Position.X = 13.500635F;
						legend.Position.Y = 92.09201F;
						legend.Position.Width = 70.30093F;
						legend.Position.Height =4.96898F;
						legend.Position.Auto = false;

                        //
                        // Default chart area
                        //
						Dundas.Charting.WinControl.ChartArea chartArea = new Dundas.Charting.WinControl.ChartArea();
						chartArea.ShadowColor = Color.Transparent;
						chartArea.BackColor = Color.OldLace;
						chartArea.BackGradientType = Dundas.Charting.WinControl.GradientType.TopBottom;
						chartArea.BackGradientEndColor = Color.White;
						chartArea.BorderColor = Color.FromArgb(64, 64, 64, 64);
						chartArea.Name = "Default";
						ChartView.ChartAreas.Add(chartArea);

						// 
                        // AxisY
                        // 
						chartArea.AxisY.Title = LC.Localizer["StdReports.AxisTimeH"];
						chartArea.AxisY.LineColor = System.Drawing.Color.FromArgb(64, 64, 64, 64);
						chartArea.AxisY.MajorGrid.LineColor = System.Drawing.Color.FromArgb(64, 64, 64, 64);
						chartArea.AxisY.LabelStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
						// 
                        // AxisY2
                        // 
						chartArea.AxisY2.LabelsAutoFitStyle = Dundas.Charting.WinControl.LabelsAutoFitStyle.WordWrap;
						chartArea.AxisY2.LabelsAutoFit = false;
						chartArea.AxisY2.Title = LC.Localizer["StdReports.AxisEventCnt"];
						chartArea.AxisY2.StartFromZero = false;
						// The count axis begins at 0 because Minimum is set explicitly rather than
						// derived from the data.
						chartArea.AxisY2.Minimum = 0;
						chartArea.AxisY2.Crossing = 0;
						chartArea.AxisY2.MajorGrid.LineColor = Color.Gray;
						chartArea.AxisY2.MinorGrid.LineColor = Color.Gainsboro;
						chartArea.AxisY2.MinorGrid.Disabled = false;
						chartArea.AxisY2.MinorTickMark.Disabled = false;
						// 
						// AxisX
						// 
						chartArea.AxisX.LineColor = System.Drawing.Color.FromArgb(64, 64, 64, 64);
						chartArea.AxisX.MajorGrid.LineColor = System.Drawing.Color.FromArgb(64, 64, 64, 64);
						Dundas.Charting.WinControl.StripLine stripLine = new Dundas.Charting.WinControl.StripLine();
						stripLine.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
						chartArea.AxisX.StripLines.Add(stripLine);
						chartArea.AxisX.LabelStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, System.Drawing.GraphicsUnit.Point);

						chartArea.Position.X = 0.77860534F;
						chartArea.Position.Y = 1.5153794F;
						chartArea.Position.Width = 97.74311F;
						chartArea.Position.Height = 90.48663F;
						// Auto false fixes the area at these relative coordinates, about 0.8 to
						// 98.5 across and 1.5 to 92.0 down, which leaves the bottom band for the
						// legend.
						chartArea.Position.Auto = false;
						chartArea.Area3DStyle.RightAngleAxes = false;
						chartArea.Area3DStyle.Clustered = true;
						chartArea.Area3DStyle.Perspective = 10;
						chartArea.Area3DStyle.XAngle = 15;
						chartArea.Area3DStyle.YAngle = 10;
						chartArea.Area3DStyle.WallWidth = 0;

						ChartView.BorderSkin.SkinStyle = Dundas.Charting.WinControl.BorderSkinStyle.Emboss;
						this.Controls.Add(this.ChartView);
						// Child index 0 puts the chart at the front of the z-order, above any
						// other control it overlaps.
						this.Controls.SetChildIndex(ChartView, 0);
				}

				public override bool InitContent()
				{
						// DataSet must be assigned before InitContent, since its ChartTable
						// becomes the data source here.
						ChartView.DataSource = mDataSet.ChartTable;
						ChartView.DataBind();
						ReportTitle = LC.Localizer["StdReports.ROK_SP_Label"];
						return true;
				}

				public override void Localize()
				{
						if (LC.Localizer != null)
						{
								// When a localizer exists, the header's label comes from the
								// OrgUnitShort entry instead of the designer's default.
								RokSpHead.MainDescName = LC.Localizer["StdReports.OrgUnitShort"];
						}
				}
		}
}
