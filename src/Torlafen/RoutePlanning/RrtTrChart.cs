/*
 * Shows a report chart with one X category per row of DataSet.ChartTable, taken from MoName.
 * EventTime is drawn as columns on the primary Y axis and EventCnt on the secondary axis. The
 * designer part creates only the header; ChartBuilder then builds the chart, both series, the
 * legend and the chart area in code, and places the chart below the header. The required call
 * order is: assign DataSet, then InitContent binds the chart to ChartTable, then SetContent fills
 * the header and binds again.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Dundas.Charting;
using Dundas.Charting.WinControl;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using Torlafen.Reports;
using Torlafen.Plugins;
using Torlafen.LangTools;

namespace Torlafen.RoutePlanning
{
	public class RrtTrChart : Torlafen.Reports.ReportContent, Torlafen.LangTools.ILocalizable, Torlafen.Plugins.IFormInitialize
	{
		private System.ComponentModel.IContainer components;
		private RrtTrParamsObj mParams;
		private RepHeader RrtTrHead;
		/// <summary>
		/// Must be assigned before InitContent, which reads ChartTable from it without a null
		/// check.
		/// </summary>
		private RrtTrDataSet mDataSet;

		/// <summary>
		/// Konstruktor
		/// </summary>
		public RrtTrChart()
		{
			// InitializeComponent creates RrtTrHead, which Localize labels and ChartBuilder
			// measures to place the chart, so it has to run first.
			InitializeComponent();
			base.Header = RrtTrHead;
			Localize();
			ChartBuilder();
		}
		
		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="parent">Dokujaca formatka</param>
		public RrtTrChart(Torlafen.Reports.FBaseDockReport parent) : base(parent, Torlafen.Reports.ContentType.Chart)
		{
			InitializeComponent();
			base.Header = RrtTrHead;
			Localize();
			ChartBuilder();
		}
		
		/// <summary>
		/// Dispozer
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		public RrtTrDataSet DataSet
		{
			get{ return mDataSet; }
			set{ mDataSet = value; }
		}
		public RrtTrParamsObj Params
		{
			get{ return mParams; }
			set{ mParams = value; }
		}

		/// <summary>
		/// Czyszczenie
		/// </summary>
		public override void ClearContent()
		{
		}
		/// <summary>
		/// Ustawia parametry (obiekt) iaktualna zawartosc
		/// </summary>
		public override void SetContent(IReportParameters param)
		{
			// A null parameter leaves the header, chart and title unchanged.
			if (param == null)
				return;
			mParams = (RrtTrParamsObj)param;
			RrtTrHead.DateFrom = mParams.DateStart.ToLocalTime();
			RrtTrHead.DateTo = mParams.DateStop.ToLocalTime();
			RrtTrHead.MainName = mParams.VehicleName;
			// DataBind re-reads the DataSource set in InitContent; the parameters only fill the
			// header and title and do not filter the chart data.
			ChartView.DataBind();
			SetReportTitle();
		}
		
		private void SetReportTitle()
		{
			// mParams is still null when InitContent builds the title before the first SetContent,
			// so the vehicle part is then empty.
			base.ReportTitle = string.Format("{0} {1}", LC.Localizer["StdReports.RRT_TR_Label"], mParams != null ? mParams.VehicleName : "");
		}

		#region Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RrtTrChart));
			this.RrtTrHead = new RepHeader();
			this.SuspendLayout();
			// 
			// RrtTrHead
			// 
			this.RrtTrHead.BackColor = System.Drawing.Color.White;
			this.RrtTrHead.DateFrom = new System.DateTime(((long)(0)));
			this.RrtTrHead.DateTo = new System.DateTime(((long)(0)));
			this.RrtTrHead.Dock = System.Windows.Forms.DockStyle.Top;
			this.RrtTrHead.Location = new System.Drawing.Point(0, 0);
			this.RrtTrHead.MainDescName = "Jednostka";
			this.RrtTrHead.Name = "RrtTrHead";
			this.RrtTrHead.Size = new System.Drawing.Size(732, 79);
			this.RrtTrHead.TabIndex = 3;
			// 
			// RrtTrChart
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(732, 682);
			this.Controls.Add(this.RrtTrHead);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "RrtTrChart";
			this.ResumeLayout(false);
		}
		#endregion Designer generated code

		/// <summary>
		/// Must run after InitializeComponent, because the chart's position and size are derived
		/// from the header and form sizes.
		/// </summary>
		private void ChartBuilder()
		{
			// 
			// ChartView
			// 
			ChartView = new Chart();
			ChartView.Palette = ChartColorPalette.SemiTransparent;
			ChartView.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(243)), ((System.Byte)(223)), ((System.Byte)(193)));
			// Places the chart 10 px below the header; with the designer's 79-px header, hHead is
			// 89.
			int hHead = this.RrtTrHead.Height + 10;
			// Subtracting 20 from the width, with X at 10, leaves a 10-px margin on each side. The
			// height leaves room for the header and 40 px at the bottom. Anchoring on all four
			// sides keeps these margins when the form is resized.
			ChartView.Size = new System.Drawing.Size(this.Size.Width - 20, this.Size.Height - hHead - 40);
			ChartView.Location = new System.Drawing.Point(10, hHead);
			ChartView.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) 
				| AnchorStyles.Left) 
				| AnchorStyles.Right));
			ChartView.BackGradientType = GradientType.TopBottom;
			ChartView.BorderLineColor = System.Drawing.Color.FromArgb(((System.Byte)(181)), ((System.Byte)(64)), ((System.Byte)(1)));
			ChartView.BorderLineWidth = 2;
			ChartView.BorderLineStyle = ChartDashStyle.Solid;
			ChartView.AlwaysRecreateHotregions = true;
			// 
			// EventTime
			// 
			Dundas.Charting.WinControl.Series sEventTime = new Dundas.Charting.WinControl.Series();
			sEventTime.Name = "EventTime";
			// Both series use MoName for X, so their columns share categories and are drawn side
			// by side.
			sEventTime.ValueMemberX = "MoName";
			sEventTime.ValueMembersY = "EventTime";
			sEventTime.XValueType = ChartValueTypes.String;
			sEventTime.YValueType = ChartValueTypes.Double;
			sEventTime.PaletteCustomColors = new System.Drawing.Color[0];
			// EventTime labels show one decimal; EventCnt has no LabelFormat, so its integer
			// values are labelled with the default format.
			sEventTime.LabelFormat = "F1";
			sEventTime.ShowLabelAsValue = true;
			sEventTime.CustomAttributes = "LabelStyle=Auto, DrawingStyle=Cylinder, EmptyPointValue=Average, ColumnLabelStyle=" +
				"Horizontal, DrawSideBySide=Auto, PointWidth=0.8";
			sEventTime.LegendText = LC.Localizer["StdReports.ChEventTimeSeries"];
			sEventTime.YAxisType = Dundas.Charting.WinControl.AxisType.Primary;
			ChartView.Series.Add(sEventTime);
			
			// 
			// EventCnt
			// 
			Dundas.Charting.WinControl.Series sEventCnt = new Dundas.Charting.WinControl.Series();
			sEventCnt.Name = "EventCnt";
			sEventCnt.ValueMemberX = "MoName";
			sEventCnt.ValueMembersY = "EventCnt";
			sEventCnt.XValueType = ChartValueTypes.String;
			sEventCnt.YValueType = ChartValueTypes.Int32;
			sEventCnt.PaletteCustomColors = new System.Drawing.Color[0];
			sEventCnt.ShowLabelAsValue = true;
			sEventCnt.CustomAttributes = "LabelStyle=Auto, DrawingStyle=Cylinder, EmptyPointValue=Average, ColumnLabelStyle=" +
				"Horizontal, DrawSideBySide=Auto, PointWidth=0.8";
			sEventCnt.LegendText = LC.Localizer["StdReports.ChEventCntSeries"];
			// The secondary axis gives event counts their own scale, separate from the time axis.
			sEventCnt.YAxisType = Dundas.Charting.WinControl.AxisType.Secondary;
			ChartView.Series.Add(sEventCnt);
			
			// 
			// Default
			// 
			Dundas.Charting.WinControl.Legend lgDefault = new Dundas.Charting.WinControl.Legend();
			lgDefault.Name = "Default";
			lgDefault.DockInsideChartArea = false;
			lgDefault.LegendStyle = LegendStyle.Row;
			lgDefault.AutoFitText = false;
			lgDefault.AutoFitMinFontSize = 5;
			lgDefault.BackColor = System.Drawing.Color.Transparent;
			lgDefault.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
			lgDefault.Docking = LegendDocking.Bottom;
			ChartView.Legends.Add(lgDefault);
			// With Position.Auto false, these fixed values are percentages of the chart. The
			// legend starts at Y 92.09, just below the chart area, which ends at 1.515 + 90.487 ≈
			// 92.00.
			lgDefault.Position.X = 13.500635F;
			lgDefault.Position.Y = 92.09201F;
			lgDefault.Position.Width = 70.30093F;
			lgDefault.Position.Height = 4.96898F;
			lgDefault.Position.Auto = false;
			// 
			// Default
			// 
			Dundas.Charting.WinControl.ChartArea caDefault = new Dundas.Charting.WinControl.ChartArea();
			caDefault.ShadowColor = System.Drawing.Color.Transparent;
			caDefault.BackColor = System.Drawing.Color.OldLace;
			caDefault.BackGradientType = GradientType.TopBottom;
			caDefault.BackGradientEndColor = System.Drawing.Color.White;
			caDefault.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
			caDefault.Name = "Default";
			ChartView.ChartAreas.Add(caDefault);
			
			caDefault.AxisY.Title = LC.Localizer["StdReports.AxisTimeH"];
			caDefault.AxisY.LineColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
			caDefault.AxisY.MajorGrid.LineColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
			caDefault.AxisY.LabelStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);

			caDefault.AxisY2.LabelsAutoFitStyle = LabelsAutoFitStyle.WordWrap;
			caDefault.AxisY2.LabelsAutoFit = false;
			caDefault.AxisY2.Title = LC.Localizer["StdReports.AxisEventCnt"];
			caDefault.AxisY2.StartFromZero = false;
			// Pins the count axis to a lower bound of 0, crossing at 0, instead of letting it
			// start from the smallest value.
			caDefault.AxisY2.Minimum = 0D;
			caDefault.AxisY2.Crossing = 0D;
			caDefault.AxisY2.MajorGrid.LineColor = System.Drawing.Color.Gray;
			caDefault.AxisY2.MinorGrid.LineColor = System.Drawing.Color.Gainsboro;
			caDefault.AxisY2.MinorGrid.Disabled = false;
			caDefault.AxisY2.MinorTickMark.Disabled = false;

			caDefault.AxisX.LineColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
			caDefault.AxisX.MajorGrid.LineColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));

			Dundas.Charting.WinControl.StripLine sl = new Dundas.Charting.WinControl.StripLine();
			sl.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);

			caDefault.AxisX.StripLines.Add(sl);
			caDefault.AxisX.LabelStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
			caDefault.Position.X = 0.7786053F;
			caDefault.Position.Y = 1.5153793F;
			caDefault.Position.Width = 97.74311F;
			caDefault.Position.Height = 90.48663F;
			caDefault.Position.Auto = false;
			// 
			// Default
			// 
			caDefault.Area3DStyle.RightAngleAxes = false;
			caDefault.Area3DStyle.Clustered = true;
			caDefault.Area3DStyle.Perspective = 10;
			caDefault.Area3DStyle.XAngle = 15;
			caDefault.Area3DStyle.YAngle = 10;
			caDefault.Area3DStyle.WallWidth = 0;

			
			ChartView.BorderSkin.SkinStyle = Dundas.Charting.WinControl.BorderSkinStyle.Emboss;
			
			// 
			// RrtTrChart
			// 
			this.Controls.Add(ChartView);
			// Index 0 brings the chart to the front of the z-order, so the header is not drawn
			// over it.
			this.Controls.SetChildIndex(ChartView, 0);
		}

		public override bool InitContent()
		{
			// Binding here needs DataSet to be set; SetContent later rebinds to the same table.
			ChartView.DataSource = mDataSet.ChartTable;
			ChartView.DataBind();
			SetReportTitle();
			return true;
		}

		public override void Localize()
		{
			if (LC.Localizer != null)
			{
				// Replaces the designer's default label, and only when a localizer is available.
				RrtTrHead.MainDescName = LC.Localizer["StdReports.OrgUnitShort"];
			}
		}
	}
}
