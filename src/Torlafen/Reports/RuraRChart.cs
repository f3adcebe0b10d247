/*
 * Builds a Dundas column chart of report generation counts and shows it below a date header as a
 * report view. The constructors create the header, localize it and then build the chart in code.
 * InitContent binds the chart to the data set's ChartTable and sets the title. SetContent fills
 * the header's dates and name from the search parameters and rebinds the chart. DataSet must be
 * assigned before InitContent, because the binding reads its ChartTable directly.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

using Torlafen.Kernel;
using Torlafen.LangTools;
using Dundas.Charting.WinControl;
using Torlafen.Plugins;


namespace Torlafen.Reports
{
	/// <summary>
	/// Wykres informacje o raporcie
	/// </summary>
	public class RuraRChart : ReportContent, ILocalizable,IFormInitialize
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Last parameters given to SetContent; they supply the header's date range.
		/// </summary>
		RuraRParamsObj mParams = null;
		private RepHeader RuraRHead = null;

		/// <summary>
		/// Źródło danych do raportu.
		/// </summary>
		private RuraRDataSet mDataSet = null;

		#region Constructors

		/// <summary>
		/// Konstruktor bezparametrowy dla okna jako kontrolki zwykłej.
		/// </summary>
		public RuraRChart()
		{
			InitializeComponent();
			// Header is assigned only after InitializeComponent, since RuraRHead is null until the
			// designer code creates it.
			Header = RuraRHead;
			Localize();
			// ChartBuilder runs last because it sizes the chart from the header's height and the
			// control's size, and InitializeComponent sets both.
			ChartBuilder();
		}

		/// <summary>
		/// Konstruktor dla okna jako kontrolki dokowalnej.
		/// </summary>
		/// <param name="parent">Okno nadrzędne będące oknem dokowalnym.</param>
		public RuraRChart(FBaseDockReport parent) : base (parent, ContentType.Chart)
		{
			InitializeComponent();
			Header = RuraRHead;
			Localize();
			ChartBuilder();
		}
		#endregion

		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Properties

		/// <summary>
		/// Reference to the source of data for this report.
		/// </summary>
		public RuraRDataSet DataSet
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

		public RuraRParamsObj Params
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


		#region IReportContent Members

		public override void ClearContent()
		{
			
		}

		/// <summary>
		/// Ustawienie danych na kontrolce.
		/// </summary>
		/// <param name="param">Parametry szukania</param>
		public override void SetContent(IReportParameters param)
		{
			// A null argument leaves the header and chart unchanged. Any parameter type other than
			// RuraRParamsObj throws InvalidCastException in the cast below.
			if (param==null)
				return;

			mParams = (RuraRParamsObj)param;

			// Parameter dates are held in UTC and are shown in local time.
			RuraRHead.DateFrom = mParams.DateStart.ToLocalTime();
			RuraRHead.DateTo = mParams.DateStop.ToLocalTime();
			RuraRHead.MainName = LC.Localizer["StdReports.AllReports"];

			// Rebinds to the DataSource set in InitContent, so the chart reflects the table's
			// current rows.
			ChartView.DataBind();
			
		}

		private void InitializeComponent()
		{
			this.RuraRHead = new Torlafen.Reports.RepHeader();
			this.SuspendLayout();
			// 
			// RuraRHead
			// 
			this.RuraRHead.BackColor = System.Drawing.Color.White;
			this.RuraRHead.DateFrom = new System.DateTime(0L);
			this.RuraRHead.DateTo = new System.DateTime(0L);
			this.RuraRHead.Dock = System.Windows.Forms.DockStyle.Top;
			this.RuraRHead.Location = new System.Drawing.Point(0, 0);
			this.RuraRHead.MainDescName = "Raport";
			this.RuraRHead.Name = "RuraRHead";
			this.RuraRHead.Size = new System.Drawing.Size(738, 79);
			this.RuraRHead.TabIndex = 3;
			// 
			// RuraRChart
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(738, 682);
			this.Controls.Add(this.RuraRHead);
			this.Icon = global::Torlafen.Reports.Properties.Resources.Graph16;
			this.Name = "RuraRChart";
			this.ResumeLayout(false);

		}
		#endregion

		#region Chart View
		private void ChartBuilder()
		{
			

			ChartView = new Dundas.Charting.WinControl.Chart();
			ChartView.Palette = Dundas.Charting.WinControl.ChartColorPalette.SemiTransparent;

			ChartView.BackColor = Color.FromArgb(243, 223, 193);

			// The chart starts 10 pixels below the header: with the designer's header height of
			// 79, h is 89, and the height leaves 40 pixels under the chart. The Anchor below then
			// keeps these margins as the control resizes.
			int h = RuraRHead.Height + 10;
			ChartView.Size = new Size(Size.Width - 20, Size.Height - h - 40); 
			ChartView.Location = new Point(10, h);
			ChartView.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			ChartView.BackGradientType = GradientType.TopBottom;
			ChartView.BorderLineColor = Color.FromArgb(181, 64, 1);
			ChartView.BorderLineWidth = 2;
			ChartView.BorderLineStyle = ChartDashStyle.Solid;
			ChartView.AlwaysRecreateHotregions = true;


			// main series
			Series s1 = new Series();

			// Values come from the bound table: RepSymbol gives each column's category label and
			// GenCnt its integer height.
			s1.Name = "GenCnt";
			s1.ValueMemberX = "RepSymbol";
			s1.ValueMembersY = "GenCnt";
			s1.XValueType = Dundas.Charting.WinControl.ChartValueTypes.String;
			s1.YValueType = Dundas.Charting.WinControl.ChartValueTypes.Int;
			s1.PaletteCustomColors = new Color[0];
			// F0 prints each count as a whole number on its column.
			s1.LabelFormat = "F0";
			s1.ShowLabelAsValue = true;
			s1.CustomAttributes = "LabelStyle=Auto, DrawingStyle=Cylinder, EmptyPointValue=Average, ColumnLabelStyle=Horizontal, DrawSideBySide=Auto, PointWidth=0.8";
			s1.LegendText = LC.Localizer["StdReports.ColGenCnt"];
			ChartView.Series.Add(s1);


			// legend
			Legend legend1 = new Legend();

			// Position values are percentages of the chart. Auto is set to false so the legend
			// stays pinned in the strip under the chart area.
			legend1.Name = "Default";
			legend1.DockInsideChartArea = false;
			legend1.LegendStyle = Dundas.Charting.WinControl.LegendStyle.Row;
			legend1.AutoFitText = false;
			legend1.AutoFitMinFontSize = 5;
			legend1.BackColor = Color.Transparent;
			legend1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
			legend1.Docking = Dundas.Charting.WinControl.LegendDocking.Bottom;
			ChartView.Legends.Add(legend1);
			legend1.Position.X = 13.500635F;
			legend1.Position.Y = 92.09201F;
			legend1.Position.Width = 70.30093F;
			legend1.Position.Height = 4.96898F;
			legend1.Position.Auto = false;


			// chart area
			ChartArea ca = new Dundas.Charting.WinControl.ChartArea();

			ca.ShadowColor = Color.Transparent;
			ca.BackColor = System.Drawing.Color.OldLace;
			ca.BackGradientType = GradientType.TopBottom;
			ca.BackGradientEndColor = Color.White;
			ca.BorderColor = Color.FromArgb(64, 64, 64, 64);
			ca.Name = "Default";
			ChartView.ChartAreas.Add(ca);

			// style axis y
			ca.AxisY.Title = LC.Localizer["StdReports.ColGenCnt"];
			ca.AxisY.LineColor = Color.FromArgb(64, 64, 64, 64);
			ca.AxisY.MajorGrid.LineColor = Color.FromArgb(64, 64, 64, 64);
			ca.AxisY.LabelStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);

			// style axis x & strip axis
            ca.AxisX.LineColor = Color.FromArgb(64, 64, 64, 64);
            ca.AxisX.MajorGrid.LineColor = Color.FromArgb(64, 64, 64, 64);

            // Interval 1 draws a label for every report symbol, and the -60 degree angle tilts
            // long symbols so neighbours don't overlap.
            Dundas.Charting.WinControl.Label lab = new Dundas.Charting.WinControl.Label();
            lab.FontAngle = -60;
            lab.Interval = 1;
            ca.AxisX.LabelStyle = lab;
            StripLine stripXOdd = new StripLine();
            stripXOdd.BackColor = Color.FromArgb(224, 224, 224);
            ca.AxisX.StripLines.Add(stripXOdd);

			ca.AxisX.LabelStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point);

			// The area ends at 1.5 + 90.5 = 92 percent of the chart height, just above the legend,
			// which starts at 92.09 percent.
			ca.Position.X = 0.77860534F;
			ca.Position.Y = 1.5153794F;
			ca.Position.Width = 97.74311F;
			ca.Position.Height = 90.48663F;
			ca.Position.Auto = false;

			// style 3D
			ca.Area3DStyle.RightAngleAxes = false;
			ca.Area3DStyle.Clustered = true;
			ca.Area3DStyle.Perspective = 10;
			ca.Area3DStyle.XAngle = 15;
			ca.Area3DStyle.YAngle = 10;
			ca.Area3DStyle.WallWidth = 0;

			ChartView.BorderSkin.SkinStyle = BorderSkinStyle.Emboss;

			// Index 0 brings the chart to the front of the z-order.
			this.Controls.Add(ChartView);
			this.Controls.SetChildIndex(ChartView,0);
		}
		#endregion


		public override bool InitContent()
		{
			// Throws NullReferenceException if DataSet was never assigned.
			ChartView.DataSource = mDataSet.ChartTable;
			ChartView.DataBind();


			ReportTitle = LC.Localizer["StdReports.RURA_R_Label"];

			return true;
		}

		#region ILocalizable Members

		/// <summary>
		/// Localizing all controls in window.
		/// </summary>
		public override void Localize()
		{
			// Without a localizer the header keeps its designer text.
			if (LC.Localizer!=null)
			{
				RuraRHead.MainDescName = LC.Localizer["Common.Button_Report"];
			}
		}

		#endregion
	}
}
